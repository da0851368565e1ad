/*
 * Drives the guild icon editor. Init copies the player's current icon (mark text, base shape id,
 * colour id) into a working CUnionIconInfo, wires the buttons and the text input, and builds the
 * shape and colour lists through RefreshAll. Choosing a shape, choosing a colour or typing a mark
 * changes only that working object and redraws the preview through RefreshPreviewIcon. Save checks
 * that the chosen shape is unlocked and the mark is non-empty before it passes the object to the
 * logic's OnClickSureBtn. The logic's EventRefreshIconList rebuilds everything, and Release
 * unhooks it and clears the spawned panels.
 */
using System.Collections.Generic;
using LiteCommon;
using UnityEngine;

/// <summary>
/// 公会选择图标(编辑界面)设计器
/// </summary>
public class UiUnionSelectIconDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    [SerializeField]
    [Tooltip("公会图标文字")]
    public UIInput m_uiUnionIconName;

    [SerializeField]
    [Tooltip("公会预览图标文字")]
    public UILabel m_uiPreviewLabel;

    [SerializeField]
    [Tooltip("预览背景图")]
    public UITexture m_uiPreviewBackgroundTex;

    [SerializeField]
    [Tooltip("预览前景图")]
    public UITexture m_uiPreviewForegroundTex;

    [SerializeField]
    [Tooltip("列表ScrollView")]
    public UIScrollView m_uiUnionIconBaseView;

    [SerializeField]
    [Tooltip("列表Table")]
    public UITable m_uiUnioniconBaseTable;

    [SerializeField]
    [Tooltip("颜色列表ScrollView")]
    public UIScrollView m_uiColorScrollView;

    [SerializeField]
    [Tooltip("颜色列表Table")]
    public UITable m_uiColorTable;

    [SerializeField]
    [Tooltip("Table列表上加的UICenterOnChild")]
    public UICenterOnChild m_uiColorCenterOnChild;

    [SerializeField]
    [Tooltip("保存")]
    public GameObject m_uiSaveBtn;

    [SerializeField]
    [Tooltip("关闭按钮")]
    public GameObject m_uiCloseBtn;

    [SerializeField]
    [Tooltip("帮助按钮")]
    public GameObject m_uiHelpBtn;

    [SerializeField]
    [Tooltip("修改消耗价钱Label")]
    public UILabel m_uiChangeIconConsumeNum;

    [SerializeField]
    [Tooltip("未解锁总节点")]
    public GameObject m_uiUnLockTipsGo;

    [SerializeField]
    [Tooltip("未解锁文字")]
    public UILabel m_uiUnLockTipsLabel;

    /// <summary>
    /// Cast from the base UiLogic in Init, and every handler here goes through it, so UiLogic must
    /// be a UiUnionSelectIconLogic and must be set before Init.
    /// </summary>
    private RENLABEX.Ui.UiUnionSelectIconLogic m_uiSelectIconLogic = null;
    /// <summary>
    /// Shape panels spawned into the table, in list order; each rebuild clears them and replaces
    /// them with a new list.
    /// </summary>
    public List<RENLABEX.Ui.UiUnionIconBaseModelPanel> ltSpriteIcons = null;
    public List<RENLABEX.Ui.UiUnionChangeIconColorPanel> ltSpriteColor = null;

    /// <summary>
    /// The icon being edited. Only OnClickSave hands it to the logic.
    /// </summary>
    private RENLABEX.Game.CUnionIconInfo m_aIconInfo = null;
    bool bIsTrue;

    public override void Init()
    {
        base.Init();
        if (UiLogic != null)
        {
            m_uiSelectIconLogic = (RENLABEX.Ui.UiUnionSelectIconLogic)UiLogic;
        }
        // Lets the logic request a full rebuild; Release removes this handler.
        m_uiSelectIconLogic.EventRefreshIconList += RefreshAll;
        ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
        ToolsForUI.AddClickEvent(m_uiSaveBtn, OnClickSave);
        ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelp);

        if (m_uiColorCenterOnChild != null)
            m_uiColorCenterOnChild.onCenter = OnSelectIconColor;

        var _map = m_uiSelectIconLogic.GetPlayerUnionIconInfo();
        // A new object is built from the three stored values, so edits made in this window change
        // this object and not the one returned by GetPlayerUnionIconInfo.
        m_aIconInfo = new RENLABEX.Game.CUnionIconInfo(_map.m_strIconMarkName, _map.m_nIconFloorId, _map.m_nFloorColor);

        if (m_uiUnionIconName != null)
        {
            m_uiUnionIconName.value = m_aIconInfo.m_strIconMarkName;
            // One branch of the platform test updates the mark on every edit through onChange; the
            // other updates it only when the input is submitted with Return.
            if (ToolsForUI.JudgeBelongPlatform() == false)
            {
                m_uiUnionIconName.onReturnKey = UIInput.OnReturnKey.Submit;
                EventDelegate.Add(m_uiUnionIconName.onSubmit, OnClickUnionInputName);
            }
            else
            {
                EventDelegate.Add(m_uiUnionIconName.onChange, OnClickUnionInputName);
            }
           }

        if (m_uiChangeIconConsumeNum != null)
            m_uiChangeIconConsumeNum.text = RENLABEX.Data.UnionConfigData.GetData().reviseicon_spend.ToString();

        // With no open icon ids, both lists stay empty until EventRefreshIconList fires.
        if (m_uiSelectIconLogic.OpenIconIds == null || m_uiSelectIconLogic.OpenIconIds.Count == 0)
        {
            return;
        }
        RefreshAll(m_uiSelectIconLogic.UnionIconListInfo);
    }

    /// <summary>
    /// 刷新所有
    /// </summary>
    void RefreshAll(List<RENLABEX.Ui.UnionIconState> IconListInfo)
    {
        // The order matters: the colour panels must exist before SelectOneColor can find the
        // stored colour, and the shape rebuild settles m_nIconFloorId before the preview reads it.
        RefreshIconList(IconListInfo);
        RefreshColorList();
        SelectOneColor(m_aIconInfo.m_nFloorColor);
        RefreshPreviewIcon();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    void RefreshIconList(List<RENLABEX.Ui.UnionIconState> IconListInfo)
    {
        // A null list or a missing table leaves the old panels in place.
        if (IconListInfo == null || m_uiUnioniconBaseTable == null) return;

        RemoveUnionBaseTableList();

        RENLABEX.Ui.UiUnionIconBaseModelPanel aPanel = null;
        ltSpriteIcons = new List<RENLABEX.Ui.UiUnionIconBaseModelPanel>();
        if (m_uiUnioniconBaseTable != null)
        {
            for (int i = 0; i < IconListInfo.Count; ++i)
            {
                // One shape panel is spawned per entry, and each one reports clicks to
                // OnSelectIcon.
                var obj = m_uiSelectIconLogic.AddPanelWithPathAndLoacalData
                    ("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/BigFlagWindow_BigFlagModel.prefab", m_uiUnioniconBaseTable.transform);
                aPanel = obj.GetComponent<RENLABEX.Ui.UiUnionIconBaseModelPanel>();
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;   // 没写Logic的在这赋值
                    aPanel.Init();
                    aPanel.Setup(IconListInfo[i]);
                    aPanel.EventOnSelectIconBase = OnSelectIcon;


                    ltSpriteIcons.Add(aPanel);
                }
            }

            // Lays out the new children, then moves the scroll view back to its start.
            m_uiUnioniconBaseTable.Reposition();
            if (m_uiUnionIconBaseView != null)
            {
                m_uiUnionIconBaseView.ResetPosition();
            }

            // A rebuild keeps the chosen base shape if it is in the list, else falls back to the
            // first entry, and shows or hides the unlock tip to match it.
            if (ltSpriteIcons.Count > 0 && m_aIconInfo != null)
            {
                // For example, a stored floor id of 3 with list ids 1, 2 and 3 selects the third
                // panel. If 3 is absent, id 1 is written back into the working icon.
                var aUnionIconBasePanel = ltSpriteIcons[0];
                for (int i = 0; i < ltSpriteIcons.Count; ++i)
                {
                    if (ltSpriteIcons[i].NIconBaseId == m_aIconInfo.m_nIconFloorId)
                    {
                        aUnionIconBasePanel = ltSpriteIcons[i];
                        break;
                    }
                }
                m_aIconInfo.m_nIconFloorId = aUnionIconBasePanel.NIconBaseId;

                // The tip is shown only for a locked shape, with its unlock text looked up by
                // string id.
                CTools.SetActive(m_uiUnLockTipsGo, !aUnionIconBasePanel.IconState.UnlockState);
                if (!aUnionIconBasePanel.IconState.UnlockState)
                {
                    m_uiUnLockTipsLabel.text = CTools.GetTextByStrID(aUnionIconBasePanel.IconState.IconData.Unlock_condition_text);
                }
            }
        }
    }
    /// <summary>
    /// 刷新颜色列表
    /// </summary>
    void RefreshColorList()
    {
        // A null colour list leaves the old colour panels untouched.
        var ColorIds = m_uiSelectIconLogic.UnionIconColorListInfo;
        if (ColorIds == null) return;

        int nCount = ColorIds.Count;
        // Old colour panels are cleared first so a repeated refresh does not leave earlier
        // panels in the table.
        RemoveIconColorTableList();
        ltSpriteColor = new List<RENLABEX.Ui.UiUnionChangeIconColorPanel>();
        RENLABEX.Ui.UiUnionChangeIconColorPanel aPanel = null;
        if (m_uiColorTable != null)
        {
            // One colour panel is spawned per colour id, and each panel's selection goes to
            // OnSelectIconColor.
            for (int i = 0; i < nCount; ++i)
            {
                var obj = m_uiSelectIconLogic.AddPanelWithPathAndLoacalData
                    ("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/SurfaceMainWindow2_colorpalette_model.prefab", m_uiColorTable.transform);
                aPanel = obj.GetComponent<RENLABEX.Ui.UiUnionChangeIconColorPanel>();
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;   // 没写Logic的在这赋值
                    aPanel.Init();
                    aPanel.SetUp(ColorIds[i]);
                    aPanel.EventOnSelectColor = OnSelectIconColor;

                    ltSpriteColor.Add(aPanel);
                }
            }
            m_uiColorTable.Reposition();
        }
        if (m_uiColorScrollView != null)
        {
            m_uiColorScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 当在图标颜色列表选择某个背景色
    /// </summary>
    private void OnSelectIconColor(GameObject obj)
    {
        // Receives centring callbacks from m_uiColorCenterOnChild as well as colour panel
        // selections, so either way the GameObject must carry a UiUnionChangeIconColorPanel.
        var aColorPanel = obj.GetComponent<RENLABEX.Ui.UiUnionChangeIconColorPanel>();
        m_aIconInfo.m_nFloorColor = aColorPanel.m_nColorId;
        RefreshPreviewIcon();
    }
    private void SelectOneColor(int colorId)
    {
        // Does nothing before the colour list is built. A colour id that is not in the list leaves
        // the centring as it was.
        if (ltSpriteColor == null)
            return;

        int count = ltSpriteColor.Count;
        for (int i = 0; i < count; ++i)
        {
            if (ltSpriteColor[i].m_nColorId == colorId)
            {
                // Stops at the first panel whose id matches.
                ltSpriteColor[i].SetupItemMoveToCentre();
                break;
            }
        }
    }

    /// <summary>
    /// 当在图标列表选择某个图标时
    /// </summary>
    void OnSelectIcon(GameObject Obj)
    {
        var aUnionIconBasePanel = Obj.GetComponent<RENLABEX.Ui.UiUnionIconBaseModelPanel>();
        // A locked shape can still be chosen and previewed; the lock is enforced only in
        // OnClickSave.
        m_aIconInfo.m_nIconFloorId = aUnionIconBasePanel.NIconBaseId;

        CTools.SetActive(m_uiUnLockTipsGo, !aUnionIconBasePanel.IconState.UnlockState);
        if (!aUnionIconBasePanel.IconState.UnlockState)
        {
            m_uiUnLockTipsLabel.text = CTools.GetTextByStrID(aUnionIconBasePanel.IconState.IconData.Unlock_condition_text);
        }

        RefreshPreviewIcon();
    }

    /// <summary>
    /// 点击选择公会名字输入框
    /// </summary>
    void OnClickUnionInputName()
    {
        // Keeps only the first character: typing "AB" leaves "A" both in the field and in the
        // mark. selectAllTextOnFocus lets the next input replace it.
        if (m_uiUnionIconName.value.Length > 0)
        {
            m_uiUnionIconName.selectAllTextOnFocus = true;
            m_uiUnionIconName.value = m_uiUnionIconName.value.Substring(0, 1);
        }
        // An empty field clears the mark, and Save then rejects it.
        m_aIconInfo.m_strIconMarkName = m_uiUnionIconName.value;
        RefreshPreviewIcon();
    }

    /// <summary>
    /// 刷新公会图标的预览
    /// </summary>
    void RefreshPreviewIcon()
    {
        // Guards a preview requested before Init has built the working icon.
        if (m_aIconInfo == null)
        {
            BLog.E("数据有错");
            return;
        }

        if (m_uiPreviewLabel != null)
        {
            m_uiPreviewLabel.text = m_aIconInfo.m_strIconMarkName;
        }
        if (m_uiPreviewBackgroundTex != null)
        {
            // Both textures come from the working icon's shape data, and only the background is
            // tinted with the chosen colour.
            SetTexture(m_uiPreviewBackgroundTex, m_aIconInfo.m_aIconData.BigIconId_Background, false);
            m_uiPreviewBackgroundTex.color = m_aIconInfo.m_aColorData.color;
        }
        if (m_uiPreviewForegroundTex != null)
        {
            SetTexture(m_uiPreviewForegroundTex, m_aIconInfo.m_aIconData.BigIconId_Foreground, false);
        }
        return;
    }

    void OnClickHelp(GameObject go)
    {
        m_uiSelectIconLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionIcon);
    }

    /// <summary>
    /// 保存
    /// </summary>
    void OnClickSave(GameObject go)
    {
        // Blocks saving when the chosen shape id matches a locked entry. A shape id that is not
        // found in the list passes this check.
        for (int i = 0; i < m_uiSelectIconLogic.UnionIconListInfo.Count; i++)
        {
            if (m_uiSelectIconLogic.UnionIconListInfo[i].IconData.iId == m_aIconInfo.m_nIconFloorId
                && m_uiSelectIconLogic.UnionIconListInfo[i].UnlockState == false)
            {
                m_uiSelectIconLogic.MoudlePlay.ShowNotice(90162766);
                return;
            }
        }

        // An empty mark shows a different notice and sends nothing.
        if (string.IsNullOrEmpty(m_aIconInfo.m_strIconMarkName))
        {
            m_uiSelectIconLogic.MoudlePlay.ShowNotice(90090583);
            return;
        }
        else if (!string.IsNullOrEmpty(m_aIconInfo.m_strIconMarkName))
        {
            m_uiSelectIconLogic.OnClickSureBtn(m_aIconInfo);
        }
    }

    void OnClickCloseBtn(GameObject go)
    {
        m_uiSelectIconLogic.Close();
    }

    public bool CheckIsChinses(string strText)
    {
        bool temp = false;
        if (System.Text.RegularExpressions.Regex.IsMatch(strText, @"[\u4e00-\u9fbb]"))
        {
            temp = true;
        }
        return temp;
    }
    public override void Release()
    {
        // Mirrors Init. The same platform test chooses which input event to unhook, so both places
        // must stay in step.
        m_uiSelectIconLogic.EventRefreshIconList -= RefreshAll;
        RemoveUnionBaseTableList();
        RemoveIconColorTableList();
        if (ToolsForUI.JudgeBelongPlatform() == false)
        {
            m_uiUnionIconName.onReturnKey = UIInput.OnReturnKey.Submit;
            EventDelegate.Remove(m_uiUnionIconName.onSubmit, OnClickUnionInputName);
        }
        else
        {
            EventDelegate.Remove(m_uiUnionIconName.onChange, OnClickUnionInputName);
        }
        base.Release();    
    }

    void RemoveUnionBaseTableList()
    {
        // The list is passed by ref so the helper can replace the field itself.
        ToolsForUI.ClearPanelList(ref ltSpriteIcons, UiLogic);
    }

    void RemoveIconColorTableList()
    {
        // Same clearing as for the shape panels, applied to the colour panels.
        ToolsForUI.ClearPanelList(ref ltSpriteColor, UiLogic);
    }
}
