/*
 * Fills one antique cell from a CAntiqueItemInfo and reports clicks on its toggle to whoever
 * subscribes to EventAntiqueItemPanel. Init must run first, because it stores the CMoudlePlay that
 * the recommendation check needs. SetAntiqueData then hides the optional markers and redraws the
 * icon, name, quality, bind, recommended and real/fake state. RefreshItemState redraws only the
 * real/fake, recommended and identify markers, and ShowNoIdentity chooses between the unidentified
 * overlay and the cannot-use overlay. Release detaches the click hook and the subscriber.
 */
using System;

using LiteExtra;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古董物品面板
    /// </summary>
    public class UiAntiqueAllDoItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// 古董icon
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("icon")]
        public RenlabexUISprite m_uiAntiqueIcon;
        /// <summary>
        /// 古董名称
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("name")]
        public UILabel m_uiAntiqueName;
        /// <summary>
        /// 古董数量
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("古董数量")]
        public UILabel m_uiAntiqueNum;
        /// <summary>
        /// 古董品质
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("品质")]
        public RenlabexUISprite m_uiAntiqueQuality;
        /// <summary>
        /// 绑定图标
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("绑定")]
        public UnityEngine.GameObject m_objBind;
        /// <summary>
        /// 点击碰撞对象
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("点击碰撞")]
        public UIToggle m_uiAntiqueToggle;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("真品赝品 的父挂点")]
        private UnityEngine.GameObject m_uiSpriteRealOrFakeRoot;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("真品赝品的文字")]
        private UILabel m_uiLabelRealOrFakeText;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("推荐")]
        private UnityEngine.Transform m_uiSpriteRecommedRoot;
        /// <summary>
        /// Receives the item last passed to SetAntiqueData and the toggle's value as read when the
        /// click is handled.
        /// </summary>
        public delegate void DelegateAntiqueAllDoItemPanel(CAntiqueItemInfo info, bool selected);
        public DelegateAntiqueAllDoItemPanel EventAntiqueItemPanel;
        private string m_strAntiqueId;
        private int m_nIndex;
        /// <summary>
        /// Last index given to RefreshItemState, used to skip repeat calls; -1 means none, and
        /// Init, SetAntiqueData, ShowNoIdentity and Release all reset it to -1.
        /// </summary>
        private int m_nRealOrDFakeIndex = -1;

        /// <summary>
        /// Set by Init; while it is null, SetAntiqueData never evaluates recommendations, so the
        /// recommended marker stays hidden by SetDefalut.
        /// </summary>
        private CMoudlePlay m_IMoudlePlay = null;
        public string strAntiqueId
        {
            get { return this.m_strAntiqueId; }
        }

        public CAntiqueItemInfo AntiqueItemInfo { get; private set; }

        public int nIndex
        {
            get { return m_nIndex; }
        }

        [UnityEngine.Header("新增")]
        [UnityEngine.SerializeField, UnityEngine.Tooltip("未鉴定的开关")]
        public UnityEngine.GameObject m_uiObjNoIdentify;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("不满足使用的开关")]
        public UnityEngine.GameObject m_uiDissatisfyUseSwitch;

        public void Init(CMoudlePlay iMoudlePlay)
        {
            m_IMoudlePlay = iMoudlePlay;

            // Hides the optional markers and unchecks the toggle before the base setup, so a
            // reused cell starts blank.
            SetDefalut();
            SetToggle(false);
            m_nRealOrDFakeIndex = -1;

            base.Init();
        }

        /// <summary>
        /// Hides the real/fake, recommended and count markers, skipping any that is not assigned in
        /// the inspector; every redraw starts here so markers from a previous item don't linger.
        /// </summary>
        private void SetDefalut()
        {
            if (m_uiSpriteRealOrFakeRoot != null)
                CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
            if (m_uiSpriteRecommedRoot != null)
                CommonDesigner.SetObjectVisable(m_uiSpriteRecommedRoot.gameObject, false);
            if (m_uiAntiqueNum != null)
                CommonDesigner.SetObjectVisable(m_uiAntiqueNum.gameObject, false);
        }

        /// <summary>
        /// 设置古董信息
        /// </summary>
        /// <param name="aAntiqueItemInfo"></param>
        /// <param name="nIndex"></param>
        public void SetAntiqueData(CAntiqueItemInfo aAntiqueItemInfo, int nIndex, bool IsSell = false, int[] arrTraitIds = null, int nAssignId = 0)
        {
            // Drops the cached refresh index, so a later RefreshItemState with any index other
            // than -1 redraws.
            m_nRealOrDFakeIndex = -1;

            SetDefalut();

            m_nIndex = nIndex;
            AntiqueItemInfo = aAntiqueItemInfo;
            // With null input the index and info are still stored, but icon, name, quality and
            // bind keep whatever the previous item set, and the click hook is not reattached.
            if (aAntiqueItemInfo != null)
            {
                ShowNoIdentity(AntiqueItemInfo);

                m_strAntiqueId = aAntiqueItemInfo.strUid;
                if (m_uiAntiqueIcon != null)
                    SetIcon(m_uiAntiqueIcon, aAntiqueItemInfo.aModelData.icon);

                if (m_uiAntiqueName != null)
                {
                    // An empty table name falls back to GetName(); otherwise the name is shortened
                    // by ToolsForUI.GetTxtByWordMaxNum with a limit of 20.
                    if (String.IsNullOrEmpty(aAntiqueItemInfo.aModelData.name))
                        m_uiAntiqueName.text = aAntiqueItemInfo.GetName();
                    else
                        m_uiAntiqueName.text = ToolsForUI.GetTxtByWordMaxNum(aAntiqueItemInfo.aModelData.name, 20);
                }

                if (m_uiAntiqueQuality != null)
                    SetQualityIcon(m_uiAntiqueQuality, aAntiqueItemInfo.nQuality);

                if (m_objBind != null)
                    m_objBind.gameObject.SetActive(aAntiqueItemInfo.bIsBind);

                // Counts as appraised only when the degree info exists and its nComplateState is
                // 0.
                bool bIsAppraised = aAntiqueItemInfo.VislbleDegressInfo != null && aAntiqueItemInfo.VislbleDegressInfo.nComplateState == 0;
                bool bIsRecommend = false;
                // Runs only in sell mode with a marker root and a CMoudlePlay; it stops at the
                // first trait id that LogicAntique.IsRecommoned accepts, so for traits {3, 7}
                // where 3 matches, 7 is never checked, and a null trait array leaves the marker
                // hidden.
                if (IsSell && m_uiSpriteRecommedRoot != null && m_IMoudlePlay != null)
                {
                    if (arrTraitIds != null)
                    {
                        for (int i = 0; i < arrTraitIds.Length; i++)
                        {
                            bIsRecommend = m_IMoudlePlay.LogicAntique.IsRecommoned(aAntiqueItemInfo, arrTraitIds[i], nAssignId);
                            if (bIsRecommend)
                                break;
                        }
                    }
                    m_uiSpriteRecommedRoot.gameObject.SetActive(bIsRecommend);
                }

                // Recommended takes the place of the real/fake marker: the marker shows only for
                // an appraised item that isn't recommended.
                if (m_uiSpriteRealOrFakeRoot != null)
                    CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, !bIsRecommend && bIsAppraised);
                if (!bIsRecommend && bIsAppraised && m_uiLabelRealOrFakeText != null)
                {
                    // nRealOrFake 0 selects the first text id and any other value selects the
                    // second.
                    m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(aAntiqueItemInfo.nRealOrFake == 0 ? 90098352 : 90098353);
                }

                // Assigning onClick replaces any earlier handler, so repeated SetAntiqueData calls
                // keep a single callback.
                if (m_uiAntiqueToggle != null)
                    UIEventListener.Get(m_uiAntiqueToggle.gameObject).onClick = OnClickToggle;
            }
        }

        public void RefreshItemState(CAntiqueItemInfo antiqueItemInfo, int nRealOrDFakeIndex)
        {
            // A repeat call with the cached index returns without touching the markers.
            if (nRealOrDFakeIndex == this.m_nRealOrDFakeIndex)
                return;
            // The index is cached even when antiqueItemInfo is null, and in that case nothing is
            // redrawn.
            this.m_nRealOrDFakeIndex = nRealOrDFakeIndex;

            if (antiqueItemInfo != null)
            {
                SetDefalut();

                bool bIsAppraised = antiqueItemInfo.VislbleDegressInfo != null && antiqueItemInfo.VislbleDegressInfo.nComplateState == 0;
                // Unlike SetAntiqueData, the real/fake marker here depends only on the appraised
                // state, and the recommended marker is forced off.
                if (this.m_uiSpriteRealOrFakeRoot != null)
                    CommonDesigner.SetObjectVisable(this.m_uiSpriteRealOrFakeRoot, bIsAppraised);
                if (bIsAppraised && m_uiLabelRealOrFakeText != null)
                    m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(antiqueItemInfo.nRealOrFake == 0 ? 90098352 : 90098353);

                if (m_uiSpriteRecommedRoot != null)
                    CommonDesigner.SetObjectVisable(m_uiSpriteRecommedRoot.gameObject, false);

                // This also sets the cached index back to -1.
                ShowNoIdentity(antiqueItemInfo);
            }
        }


        /// <summary>
        /// Equipment shows the unidentified overlay unless its eAuthenticateType is
        /// AUTHENTICATE_REAL. An antique that isn't authenticated shows the unidentified overlay
        /// when bIsOpenCollect is true and the cannot-use overlay otherwise. Every other case hides
        /// both overlays, including bIsShow false, a failed antique cast and an authenticated
        /// antique.
        /// </summary>
        private void ShowNoIdentity(CItemBaseInfo aItemInfo, bool bIsShow = true)
        {
            m_nRealOrDFakeIndex = -1;

            if (bIsShow)
            {
                if (aItemInfo.GetItemType() == ItemType.ITEM_TYPE_EQUIP)
                {
                    CEquipItemInfo aefi = (CEquipItemInfo)aItemInfo;
                    if (m_uiObjNoIdentify != null)
                        m_uiObjNoIdentify.gameObject.SetActive(aefi.eAuthenticateType != AuthenticateType.AUTHENTICATE_REAL);
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
                    return;
                }
                else if (aItemInfo.GetItemType() == ItemType.Item_Type_Antique)
                {
                    CAntiqueItemInfo aaitem = aItemInfo as CAntiqueItemInfo;

                    bool bIsNoShow = false;
                    bool bIsNoIdentity = false;
                    if (aaitem != null)
                    {
                        if (!aaitem.bAuthenticate)
                        {
                            bIsNoShow = !aaitem.bIsOpenCollect;
                            if (!bIsNoShow)
                                bIsNoIdentity = true;
                        }
                    }

                    if (m_uiObjNoIdentify != null)
                        CommonDesigner.SetObjectVisable(m_uiObjNoIdentify.gameObject, bIsNoIdentity);
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, bIsNoShow);
                }
                else
                {
                    if (m_uiObjNoIdentify != null)
                        m_uiObjNoIdentify.gameObject.SetActive(false);
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
                }
            }
            else
            {
                if (m_uiObjNoIdentify != null)
                    m_uiObjNoIdentify.gameObject.SetActive(false);
                CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
            }
        }

        /// <summary>
        /// 设置toggle值
        /// </summary>
        /// <param name="IsTrue"></param>
        public void SetToggle(bool IsTrue)
        {
            if (m_uiAntiqueToggle != null)
                m_uiAntiqueToggle.Set(IsTrue);
        }

        /// <summary>
        /// Forwards the stored item and the toggle's current value; nothing is sent while no
        /// subscriber is set.
        /// </summary>
        private void OnClickToggle(UnityEngine.GameObject go)
        {
            if (this.EventAntiqueItemPanel != null)
                EventAntiqueItemPanel(this.AntiqueItemInfo, m_uiAntiqueToggle.value);
        }

        /// <summary>
        /// Clears the click hook and the subscriber so the cell stops reporting clicks, then resets
        /// the id and cache before the base release.
        /// </summary>
        public override void Release()
        {
            m_nRealOrDFakeIndex = -1;
            if (this.m_uiAntiqueToggle != null)
                UIEventListener.Get(this.m_uiAntiqueToggle.gameObject).onClick = null;
            EventAntiqueItemPanel = null;
            m_strAntiqueId = null;
            base.Release();
        }
    }
}
