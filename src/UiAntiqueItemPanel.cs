/*
 * Displays one antique or item cell with icon, name, quality, bind mark, recommendation mark, a
 * real-or-fake tag and identification overlays. Init stores the play module used for
 * recommendation checks and resets the overlays. SetAntiqueData then fills everything from a
 * CAntiqueItemInfo, and RefreshItemState later redraws only the tag and the overlays. Toggle
 * clicks call EventAntiqueItemPanel with this panel and the index given to SetAntiqueData.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

/// <summary>
/// 古董item
/// </summary> 
public class UiAntiqueItemPanel : UiItemCommonPanelBase
{
    [SerializeField, Tooltip("icon")] public RenlabexUISprite m_uiAntiqueIcon;
    [SerializeField, Tooltip("name")] public UILabel m_uiAntiqueName;
    [SerializeField, Tooltip("古董数量")] public UILabel m_uiAntiqueNum;
    [SerializeField, Tooltip("品质")] public RenlabexUISprite m_uiAntiqueQuality;
    [SerializeField, Tooltip("绑定")] public GameObject m_objBind;
    [SerializeField, Tooltip("点击碰撞")] public UIToggle m_uiAntiqueToggle;
    [SerializeField, Tooltip("真品赝品 的父挂点")] GameObject m_uiSpriteRealOrFakeRoot;
    [SerializeField, Tooltip("真品赝品的文字")] UILabel m_uiLabelRealOrFakeText;
    [SerializeField, Tooltip("推荐")] Transform m_uiSpriteRecommedRoot;

    [Header("新增")]
    [SerializeField, Tooltip("未鉴定的开关")] public GameObject m_uiObjNoIdentify;
    [SerializeField, Tooltip("不满足使用的开关")] public GameObject m_uiDissatisfyUseSwitch;

    public delegate void DelegateAntiqueItemPanel(UiAntiqueItemPanel panel, int nIndex);
    /// <summary>
    /// Raised from OnClickToggle with the index stored by the last SetAntiqueData call.
    /// </summary>
    public DelegateAntiqueItemPanel EventAntiqueItemPanel;

    string m_strAntiqueId;
    int m_nIndex;
    int m_nRealOrDFakeIndex = -1;
    /// <summary>
    /// Needed for the recommendation check; while it is null, SetAntiqueData never shows the
    /// recommendation mark.
    /// </summary>
    CMoudlePlay m_IMoudlePlay;

    public string strAntiqueId { get { return m_strAntiqueId; } }

    public CAntiqueItemInfo AntiqueItemInfo { get; private set; }

    public int nIndex { get { return m_nIndex; } }

    /// <summary>
    /// Must run before SetAntiqueData so the recommendation check has its module; it also hides the
    /// overlays and unchecks the toggle.
    /// </summary>
    public void Init(CMoudlePlay iMoudlePlay)
    {
        m_IMoudlePlay = iMoudlePlay;
        SetDefalut();
        SetToggle(false);
        m_nRealOrDFakeIndex = -1;
        base.Init();
    }

    /// <summary>
    /// 设置默认
    /// </summary>
    void SetDefalut()
    {
        // Hides the real-or-fake tag, the recommendation mark and the count label; SetAntiqueData
        // and RefreshItemState start here so marks from a previous item do not remain.
        if (m_uiSpriteRealOrFakeRoot != null)
        {
            CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
        }

        if (m_uiSpriteRecommedRoot != null)
        {
            CommonDesigner.SetObjectVisable(m_uiSpriteRecommedRoot.gameObject, false);
        }

        if (m_uiAntiqueNum != null)
        {
            CommonDesigner.SetObjectVisable(m_uiAntiqueNum.gameObject, false);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary> 
    public void SetAntiqueData(CAntiqueItemInfo aAntiqueItemInfo, int nIndex, bool IsSell = false, int[] arrTraitIds = null, int nAssignId = 0)
    {
        m_nRealOrDFakeIndex = -1;
        SetDefalut();
        m_nIndex = nIndex;
        // A null item still overwrites the index and AntiqueItemInfo, but the other widgets stay
        // as they were after SetDefalut.
        AntiqueItemInfo = aAntiqueItemInfo;
        if (aAntiqueItemInfo != null)
        {
            
            ShowNoIdentity(AntiqueItemInfo, true);
            m_strAntiqueId = aAntiqueItemInfo.strUid;

            if (m_uiAntiqueIcon != null)
            {
                SetIcon(m_uiAntiqueIcon, aAntiqueItemInfo.aModelData.icon);
            }

            if (m_uiAntiqueName != null)
            {
                // Without a model name the item's GetName result is shown; a model name is passed
                // through GetTxtByWordMaxNum with a limit of 20 and an ellipsis marker.
                if (string.IsNullOrEmpty(aAntiqueItemInfo.aModelData.name))
                {
                    m_uiAntiqueName.text = aAntiqueItemInfo.GetName();
                }
                else
                {
                    m_uiAntiqueName.text = ToolsForUI.GetTxtByWordMaxNum(aAntiqueItemInfo.aModelData.name, 20, "…");
                }
            }

            if (m_uiAntiqueQuality != null)
            {
                SetQualityIcon(m_uiAntiqueQuality, aAntiqueItemInfo.nQuality);
            }

            if (m_objBind != null)
            {
                m_objBind.gameObject.SetActive(aAntiqueItemInfo.bIsBind);
            }

            // The tag needs both degree info and state 0; a missing VislbleDegressInfo hides it.
            bool bIsVisibleDegress = (aAntiqueItemInfo.VislbleDegressInfo != null && aAntiqueItemInfo.VislbleDegressInfo.nComplateState == 0 /*表示未鉴定,1表示已鉴定*/);
            bool bIsReCommond = false;
            // Recommendation is checked only for sale lists that have a module and a mark to show.
            // Trait IDs are tried in order and the first match stops the loop, so with traits [4,
            // 7] a match on 4 never checks 7.
            if (IsSell && m_uiSpriteRecommedRoot != null && m_IMoudlePlay != null)
            {
                if (arrTraitIds != null)
                {
                    for (int i = 0, max = arrTraitIds.Length; i < max; i++)
                    {
                        bIsReCommond = m_IMoudlePlay.LogicAntique.IsRecommoned(aAntiqueItemInfo, arrTraitIds[i], nAssignId);
                        if (bIsReCommond)
                        {
                            break;
                        }
                    }
                }
                // A null trait array leaves bIsReCommond false, which hides the mark.
                m_uiSpriteRecommedRoot.gameObject.SetActive(bIsReCommond);
            }

            if (m_uiSpriteRealOrFakeRoot != null)
            {
                // Recommendation takes priority over the tag: a recommended item never shows the
                // real-or-fake tag, even when it is unidentified.
                CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, !bIsReCommond && bIsVisibleDegress);
            }

            if (!bIsReCommond && bIsVisibleDegress && m_uiLabelRealOrFakeText != null)
            {
                // An nRealOrFake of 0 selects one text ID and any other value selects the second.
                m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(aAntiqueItemInfo.nRealOrFake == 0 ? 90098352 : 90098353);
            }

            if (m_uiAntiqueToggle != null)
            {
                // The click handler is attached here rather than in Init, so a cell takes clicks
                // only after it has first been given an item.
                UIEventListener.Get(m_uiAntiqueToggle.gameObject).onClick = OnClickToggle;
            }
        }
    }

    /// <summary>
    /// Redraws the real-or-fake tag and the overlays for an item without touching the icon, the
    /// name or click handling. Unlike SetAntiqueData, it always hides the recommendation mark and
    /// shows the tag for any unidentified item.
    /// </summary>
    public void RefreshItemState(CAntiqueItemInfo antiqueItemInfo, int nRealOrDFakeIndex)
    {
        if (nRealOrDFakeIndex == m_nRealOrDFakeIndex)
        {
            return;
        }
        m_nRealOrDFakeIndex = nRealOrDFakeIndex;
        if (antiqueItemInfo != null)
        {
            SetDefalut();

            bool bIsVisibleDegress = (antiqueItemInfo.VislbleDegressInfo != null &&
                antiqueItemInfo.VislbleDegressInfo.nComplateState == 0 /*表示未鉴定,1表示已鉴定*/);

            if (m_uiSpriteRealOrFakeRoot != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, bIsVisibleDegress);
            }

            if (bIsVisibleDegress && m_uiLabelRealOrFakeText != null)
            {
                m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(antiqueItemInfo.nRealOrFake == 0 ? 90098352 : 90098353);
            }

            if (m_uiSpriteRecommedRoot != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteRecommedRoot.gameObject, false);
            }

            ShowNoIdentity(antiqueItemInfo, true);
        }
    }

    /// <summary>
    /// Requires a non-null item, since its type is read before any check; both callers pass one
    /// they have already tested.
    /// </summary>
    void ShowNoIdentity(CItemBaseInfo aItemInfo, bool bIsShow = true)
    {
        m_nRealOrDFakeIndex = -1;
        if (bIsShow)
        {
            if (aItemInfo.GetItemType() == ItemType.Equip)
            {
                CEquipItemInfo aEquipItemInfo = (CEquipItemInfo)aItemInfo;
                if (m_uiObjNoIdentify != null)
                {
                    // Equipment shows the not-identified marker whenever its authenticate type is
                    // anything other than eAT_Authenticate, and never shows the unusable marker.
                    m_uiObjNoIdentify.gameObject.SetActive(aEquipItemInfo.eAuthenticateType != AuthenticateType.eAT_Authenticate);
                }
                CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
            }
            else if (aItemInfo.GetItemType() == ItemType.Antique)
            {
                CAntiqueItemInfo aAntiqueItemInfo = aItemInfo as CAntiqueItemInfo;
                bool bIsDissatisfyUse = false;
                bool bIsShowObjNoIdentify = false;
                // An unauthenticated antique shows exactly one marker: the unusable one when its
                // collection is not open, otherwise the not-identified one. An authenticated
                // antique shows neither.
                if (aAntiqueItemInfo != null && !aAntiqueItemInfo.bAuthenticate)
                {
                    bIsDissatisfyUse = !aAntiqueItemInfo.bIsOpenCollect;
                    if (!bIsDissatisfyUse)
                    {
                        bIsShowObjNoIdentify = true;
                    }
                }

                if (m_uiObjNoIdentify != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiObjNoIdentify.gameObject, bIsShowObjNoIdentify);
                }

                CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, bIsDissatisfyUse);
            }
            else
            {
                if (m_uiObjNoIdentify != null)
                {
                    m_uiObjNoIdentify.gameObject.SetActive(false);
                }
                CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
            }
        }
        else
        {
            if (m_uiObjNoIdentify != null)
            {
                m_uiObjNoIdentify.gameObject.SetActive(false);
            }
            CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
        }
    }

    /// <summary>
    /// 设置选中还是未选中
    /// </summary>
    public void SetToggle(bool IsTrue)
    {
        if (m_uiAntiqueToggle != null)
        {
            // Uses UIToggle.Set, which changes the state without going through OnClickToggle.
            m_uiAntiqueToggle.Set(IsTrue);
        }
    }

    void OnClickToggle(GameObject go)
    {
        if (EventAntiqueItemPanel != null)
        {
            EventAntiqueItemPanel(this, m_nIndex);
        }
    }

    public override void Release()
    {
        // Clearing the toggle's onClick and the listener means a released cell raises no further
        // item events.
        m_nRealOrDFakeIndex = -1;
        if (m_uiAntiqueToggle != null)
        {
            UIEventListener.Get(m_uiAntiqueToggle.gameObject).onClick = null;
        }
        EventAntiqueItemPanel = null;
        m_strAntiqueId = null;
        base.Release();
    }
}
