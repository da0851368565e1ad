/*
 * Drives three NGUI views: another player's title, one chat-bubble cell, and the chat-bubble
 * collection panel. UiOtherTitleIconDesigner hides every title widget in Init and subscribes to
 * the role's title-change event. ShowFinished turns the other player's info into a
 * RoleTitleUpdateModel, and UpdateRoleTitleInfo shows widgets according to the table row's
 * title_type1. UiTitleChatPopPartPanel builds type tabs from config and fills a recycling list
 * with UiTitleChatPopItemPanel cells of the selected type. Those cells report clicks back through
 * EventOnClick, and the panel shows the selected bubble's details with a once-per-second countdown
 * and sends equip or unequip requests.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Ui;


/// <summary>
/// Shows a title as a text label, a sprite and texture pair, a mix of label and images, or a prefab
/// instance, depending on the TitleData row.
/// </summary>
public class UiOtherTitleIconDesigner : NGUIDesignerBase
{
    /// <summary>
    /// Used by title_type1 1 and 3; for type 1 its outline colour comes from m_ltOutLineColor.
    /// </summary>
    [Tooltip("称号type1形式"), SerializeField]
    private UILabel m_uiLabelTitle;

    [Tooltip("称号图片特效混排形式"), SerializeField]
    private GameObject m_objTitleType2;

    [Tooltip("称号sprite"), SerializeField]
    private RenlabexUISprite m_uiSpriteTitleType;

    [Tooltip("称号texture"), SerializeField]
    private UITexture m_uiTextureTitle;
    [Tooltip("描边颜色数组"), SerializeField]
    private List<Color> m_ltOutLineColor = new List<Color>();

    /// <summary>
    /// Stays null when UiLogic is null, and then UpdateRoleTitleInfo and Release skip their work.
    /// </summary>
    private UiOtherTitleIconLogic m_iUiLogic;
    /// <summary>
    /// Prefab instance created for title_type1 4, kept so DestoryTitle can remove it before another
    /// title is built.
    /// </summary>
    private GameObject m_objRoleTitle = null;

    #region 初始化
    /// <summary>
    /// Subscribes before hiding the widgets; Release removes the same handler, so Init and Release
    /// must stay paired.
    /// </summary>
    public override void Init()
    {
        if (UiLogic != null)
        {
            m_iUiLogic = (UiOtherTitleIconLogic)UiLogic;
            if (m_iUiLogic != null)
            {
                CRoleInfo roleInfo = m_iUiLogic.MoudlePlay.RoleInfo;
                // Later title changes raised by this RoleInfo go straight to UpdateRoleTitleInfo,
                // so the shown title can be replaced after the view opens.
                roleInfo.EventUpdateChangeTitleState += UpdateRoleTitleInfo;
            }
        }
        // Starts with all four widgets hidden, so nothing shows until a title is applied.
        SetTitleDefault();
        base.Init();
    }

    public override void ShowFinished()
    {
        // The title is applied only after showing completes, using the other player's info held by
        // SocialLogic.
        SetOtherTitle();
        base.ShowFinished();
    }
    //重置称号
    private void SetTitleDefault()
    {
        if (m_uiLabelTitle != null)
            m_uiLabelTitle.gameObject.SetActive(false);

        if (m_objTitleType2 != null)
            m_objTitleType2.gameObject.SetActive(false);

        if (m_uiSpriteTitleType != null)
            m_uiSpriteTitleType.gameObject.SetActive(false);

        if (m_uiTextureTitle != null)
            m_uiTextureTitle.gameObject.SetActive(false);
    }

    //设置称号部分
    private void SetOtherTitle()
    {
        OtherPlayerBasicInfo data = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
        if (data != null)
        {
            int titleid = data.nTitleId;
            // A title id of 0 means the player has no title, and the view closes instead of
            // showing empty widgets.
            if (titleid != 0)
            {
                RoleTitleUpdateModel model = new RoleTitleUpdateModel();
                model.type = E_TitleType.TITLE_TYPE_DATA;
                model.titleId = titleid;
                model.titleName = data.strTitleName;
                UpdateRoleTitleInfo(model);
            }
            else
            {
                if (m_iUiLogic != null)
                    m_iUiLogic.Close();
            }
        }
    }

    //称号信息更新
    private void UpdateRoleTitleInfo(RoleTitleUpdateModel aModel)
    {
        //重置称号
        SetTitleDefault();

        if (m_iUiLogic != null)
        {
            TitleData data = AData<TitleData>.Dict[aModel.titleId];

            if (data != null)
            {
                // TITLE_TYPE_DATA renders from the table, TITLE_TYPE_RANK only clears, and any
                // other type keeps just the reset from above.
                switch (aModel.type)
                {
                    case E_TitleType.TITLE_TYPE_DATA://静态表称号
                        {
                            // Removes any earlier prefab instance before a new one may be created,
                            // so at most one stays under m_objTitleType2.
                            DestoryTitle();
                            if (aModel.titleId != 0)
                            {
                                // Type 1 is a text title: title_name holds a numeric text id as a
                                // string, and int.Parse throws if it is not a number.
                                if (data.title_type1 == 1)
                                {
                                    if (m_uiLabelTitle != null)
                                    {
                                        // Reset to white first so a title_color with no outline
                                        // entry does not keep the previous title's colour.
                                        m_uiLabelTitle.effectColor = Color.white;
                                        m_uiLabelTitle.gameObject.SetActive(true);
                                        int m_iTempTextID = int.Parse(data.title_name);
                                        m_uiLabelTitle.text = TxtData.GetItemNameFormatedByQuality(data.title_color, CTools.GetTextByStrID(m_iTempTextID));
                                        if (m_ltOutLineColor != null)
                                        {
                                            // Example: with five outline colours, title_color 5
                                            // reads index 4, while title_color 6 fails this check
                                            // and stays white.
                                            if (data.title_color - 1 < m_ltOutLineColor.Count)
                                            { m_uiLabelTitle.effectColor = m_ltOutLineColor[data.title_color - 1]; }
                                        }
                                    }
                                }
                                else if (data.title_type1 == 2)
                                {
                                    // Type 2 shows both images from the same title_performance id
                                    // and keeps them visible whatever the set calls return.
                                    if (m_uiSpriteTitleType != null)
                                    {
                                        m_uiSpriteTitleType.gameObject.SetActive(true);
                                        int id = data.title_performance;
                                        SetIcon(m_uiSpriteTitleType, id);
                                    }

                                    if (m_uiTextureTitle != null)
                                    {
                                        m_uiTextureTitle.gameObject.SetActive(true);
                                        int texture = data.title_performance;
                                        SetTexture(m_uiTextureTitle, texture);
                                    }
                                }
                                else if (data.title_type1 == 3)
                                {
                                    // Type 3 writes the label from GetTitleHeadName with the
                                    // model's title name, then shows each image only when its set
                                    // call returns true.
                                    if (m_uiLabelTitle != null)
                                    {
                                        m_uiLabelTitle.gameObject.SetActive(true);
                                        m_uiLabelTitle.text = data.GetTitleHeadName(aModel.titleName);
                                    }

                                    if (m_uiSpriteTitleType != null)
                                    {
                                        int id = data.title_performance;
                                        CommonDesigner.SetObjectVisable(m_uiSpriteTitleType.gameObject, SetIcon(m_uiSpriteTitleType, id));
                                    }

                                    if (m_uiTextureTitle != null)
                                    {
                                        int texture = data.title_performance;
                                        CommonDesigner.SetObjectVisable(m_uiTextureTitle.gameObject, SetTexture(m_uiTextureTitle, texture));
                                    }
                                }
                                else if (data.title_type1 == 4)
                                {
                                    // Type 4 treats title_performance as a SourceData id; its path
                                    // is registered with AddResource before the prefab is
                                    // instantiated under m_objTitleType2.
                                    if (m_objTitleType2 != null)
                                    {
                                        SourceData source = AData<SourceData>.Dict[data.title_performance];
                                        if (source != null)
                                        {
                                            m_iUiLogic.AddResource(source.SourcePath);
                                            m_objRoleTitle = m_iUiLogic.AddPanelWithPathAndLoacalData(source.SourcePath, m_objTitleType2.transform);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Rank titles only clear the current display here.
                    case E_TitleType.TITLE_TYPE_RANK://服务器排名
                        {
                            DestoryTitle();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the type-4 instance and hides the label; called before each data title is drawn and
    /// on Release.
    /// </summary>
    void DestoryTitle()
    {
        if (m_objRoleTitle != null)
        {
            GameObject.Destroy(m_objRoleTitle);
        }
        if (m_uiLabelTitle != null)
            m_uiLabelTitle.gameObject.SetActive(false);
    }

    #endregion

    #region 释放
    /// <summary>
    /// Destroys the built title and drops the event handler added in Init before the base release.
    /// </summary>
    public override void Release()
    {
        DestoryTitle();

        if (m_iUiLogic != null)
        {
            CRoleInfo roleInfo = m_iUiLogic.MoudlePlay.RoleInfo;
            roleInfo.EventUpdateChangeTitleState -= UpdateRoleTitleInfo;
        }
        base.Release();
    }
    #endregion

}

/// <summary>
/// One selectable chat-bubble cell, filled by Setup and reporting clicks to its owner.
/// </summary>
public class UiTitleChatPopItemPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("气泡文字")]
    private UILabel m_uiLabelShow;

    [SerializeField]
    [Tooltip("气泡sprite")]
    private RenlabexUISprite m_uiSpriteShow;

    [SerializeField]
    [Tooltip("品质底图")]
    RenlabexUISprite m_uiSpriteQualityBg;

    [SerializeField]
    [Tooltip("点击Toggle")]
    private UIToggle m_uiToggle;

    [SerializeField]
    [Tooltip("新获得提示")]
    private GameObject m_traNewSprite;

    [SerializeField]
    [Tooltip("使用中提示")]
    private GameObject m_uiUseObj;

    [SerializeField]
    [Tooltip("未获得提示")]
    private GameObject m_uiNotHaveObj;

    UiTitleMainLogic m_iUiLogic = null;

    /// <summary>
    /// Set by the owning panel; receives this cell on click and is cleared in Release.
    /// </summary>
    public System.Action<UiTitleChatPopItemPanel> EventOnClick = null;

    private CChatPopItemInfo m_aInfo;

    /// <summary>
    /// Read-only access to the item last passed to Setup; the owner compares its nDataId to sync
    /// selection.
    /// </summary>
    public CChatPopItemInfo DataInfo
    {
        get { return m_aInfo; }
      
    }

    /// <summary>
    /// Routes the toggle's click to OnClickMe, so a click is reported even when the toggle state
    /// does not change.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_iUiLogic = (UiTitleMainLogic)UiLogic;

        ToolsForUI.AddClickEvent(m_uiToggle, OnClickMe);
    }

    public override void Release()
    {
        m_aInfo = null;
        EventOnClick = null;
        m_iUiLogic = null;
        base.Release();
    }

    /// <summary>
    /// Must run after Init, because the in-use check reads m_iUiLogic, which Init sets.
    /// </summary>
    public void Setup(CChatPopItemInfo info)
    {
        m_aInfo = info;
        if (m_uiLabelShow != null)
        {
            // The bubble text joins two text entries: a formatted one that takes pop_title_color
            // and a fixed one appended after it.
            m_uiLabelShow.text = CTools.GetTextByStrID(90201134,new object[]{info.TempData. pop_title_color}) + CTools.GetTextByStrID(90201130);
        }

        if (m_uiToggle != null)
        {
            // Group 0 keeps the toggle outside any NGUI radio group; the owner sets selection
            // itself through SetToggleSelect.
            m_uiToggle.group = 0; 
        }
        SetIcon(m_uiSpriteShow, info.TempData.pop_self_resource);
        SetIcon(m_uiSpriteQualityBg, GetTitleQualityBg(info.TempData.nQuality));
        CTools.SetActive(m_traNewSprite, info.bIsShowNew);
        // The in-use marker shows only for the bubble whose id matches the role's nChatPopId.
        CTools.SetActive(m_uiUseObj, info.nDataId == m_iUiLogic.MoudlePlay.RoleInfo.nChatPopId);
        // nLastTime 0 is the not-owned state, shown by the not-have marker.
        CTools.SetActive(m_uiNotHaveObj, info.nLastTime == 0);
    }

    /// <summary>
    /// 获得底图资源ID
    /// </summary>
    private int GetTitleQualityBg(int nQuality)
    {
        int nReturnResId = 0;
        switch (nQuality)
        {
            case 1:
                nReturnResId = 91202915;
                break;
            case 2:
                nReturnResId = 91202916;
                break;
            case 3:
                nReturnResId = 91202917;
                break;
            case 4:
                nReturnResId = 91202918;
                break;
            case 5:
                nReturnResId = 91202919;
                break;
            default:
                break;
        }
        return nReturnResId;
    }

    /// <summary>
    /// Sets the toggle state from code, which is how the owner keeps a single cell selected.
    /// </summary>
    public void SetToggleSelect(bool bIsSelect)
    {
        if (m_uiToggle != null)
        {
            m_uiToggle.Set(bIsSelect);
        }
    }

    void OnClickMe(GameObject go)
    {
        if (EventOnClick != null) EventOnClick(this);
    }
}
namespace RENLABEX.Ui
{
    /// <summary>
    /// Bubble collection page with type tabs, a recycling item list, a detail pane, and equip and
    /// unequip buttons.
    /// </summary>
    public class UiTitleChatPopPartPanel : NGUIPanelBase
    {
        #region 成员对象
        [SerializeField]
        [Tooltip("类型scrollView")]
        private UIScrollView m_uiScrollViewType;
        [SerializeField]
        [Tooltip("类型table")]
        private UITable m_uiTableType;
        [SerializeField]
        [Tooltip("总战力")]
        private UILabel m_uiLabelTitlePower;

        [SerializeField]
        [Tooltip("ListControl ")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Tooltip("当前拥有Toggle")]
        private UIToggle m_traCurExist;
        [SerializeField]
        [Tooltip("当前拥有红点")]
        private GameObject m_aCurExistRedPoint;

        [SerializeField]
        [Tooltip("属性按钮")]
        private GameObject m_objProperty;

        [SerializeField]
        [Tooltip("当前拥有为空显示")]
        private GameObject m_objCurTitleTips;

        [Header("右侧详情面板"), SerializeField]
        [Tooltip("详情Root")]
        private GameObject m_uiDetailRoot;
        [SerializeField]
        [Tooltip("名称")]
        private UILabel m_uiLabelTitleName;
        [SerializeField]
        [Tooltip("气泡文字")]
        private UILabel m_uiLabelShow;

        [SerializeField]
        [Tooltip("气泡sprite")]
        private RenlabexUISprite m_uiSpriteShow;

        [SerializeField]
        [Tooltip("加成属性table")]
        private UITable m_uiTableAddProperty;
        [SerializeField]
        [Tooltip("没有属性时显示文字")]
        private UILabel m_uiLabelNoProp;
        [SerializeField]
        [Tooltip("未获得提示")]
        private UILabel m_uiLabelNotHave;
        [SerializeField]
        [Tooltip("获取条件")]
        private UILabel m_uiLabelTitleGetTerm;
        [SerializeField]
        [Tooltip("时效")]
        private UILabel m_uiLabelTime;

        [SerializeField]
        [Tooltip("穿戴按钮")]
        private GameObject m_uiBtnUse;

        [SerializeField]
        [Tooltip("卸下按钮")]
        private GameObject m_uiBtnRelease;
        #endregion

        #region 成员变量
        UiTitleMainLogic m_iUiLogic = null;

        /// <summary>
        /// One tab panel per entry of m_ltTypeDisplay, rebuilt by SetUi.
        /// </summary>
        private List<UiTitleChatPopTypePanel> m_ltTypes = null;

        /// <summary>
        /// Property rows for the selected bubble, rebuilt in RefreshDetailUi.
        /// </summary>
        List<UiNewTittlePropItemPanel> m_ltPropItemPanel = null;

        /// <summary>
        /// 显示的分类信息
        /// </summary>
        private List<TitleName> m_ltTypeDisplay = new List<TitleName>();

        /// <summary>
        /// 当前选择的类型
        /// </summary>
        private int m_nCurSelectType = -1;

        /// <summary>
        /// 当前选择类型的显示物品列表
        /// </summary>
        private List<CChatPopItemInfo> m_ltCurTypeItemInfos = null;

        /// <summary>
        /// 当前选中称号数据信息
        /// </summary>
        CChatPopItemInfo m_nCurSelectInfo = null;

        /// <summary>
        /// Repeating one-second timer that drives RefreshTime while a timed bubble is selected.
        /// </summary>
        TimeCallBack.Timer m_uiLastTimer = new TimeCallBack.Timer();
        #endregion


        #region 面板重写
        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiTitleMainLogic)UiLogic;

            // Removing before adding keeps one subscription even if Init runs more than once.
            m_iUiLogic.EventRefreshPopChatItem -= OnRefreshPopChatItem;
            m_iUiLogic.EventRefreshPopChatItem += OnRefreshPopChatItem;


            if (m_uiListControl != null)
            {
                // The list control asks SetUpObj for a cell object at each visible index.
                m_uiListControl.EventSetupObj = SetUpObj;
            }

            
            ToolsForUI.AddClickEvent(m_traCurExist, OnClickCurToggle);
            ToolsForUI.AddClickEvent(m_objProperty, OnClickPropBtn);
            
            ToolsForUI.AddClickEvent(m_uiBtnUse, OnClickBtnUse);
            ToolsForUI.AddClickEvent(m_uiBtnRelease, OnClickBtnRelease);
        }

        /// <summary>
        /// Stops the event and the timer, resets the selection state and frees the tab and property
        /// panels; m_iUiLogic is cleared last because the first line still uses it.
        /// </summary>
        public override void Release()
        {
            m_iUiLogic.EventRefreshPopChatItem -= OnRefreshPopChatItem;
            TimeCallBack.StopAllSelf(m_uiLastTimer);
            m_ltTypeDisplay.Clear();
            m_nCurSelectInfo = null;
            m_nCurSelectType = -1;
            m_ltCurTypeItemInfos = null;
            ToolsForUI.ClearPanelList(ref m_ltTypes, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, UiLogic);

            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = null;
                m_uiListControl.Release(UiLogic);
            }

            m_iUiLogic = null;
            base.Release();
        }
        #endregion

        #region 面板操作
        /// <summary>
        /// 面板界面显示
        /// </summary>
        public void SetUi()
        {
            //清除选项
            m_nCurSelectType = -1;
            TitleName[] m_arrTypes = GameConfigData.Get().arrTitleTypeName;

            m_ltTypeDisplay.Clear();
            //取得有气泡的Type
            for (int i = 0; i < m_arrTypes.Length; i++)
            {
                // Example: config types 1, 2 and 3 with bubbles only of type 2 give a single tab
                // for type 2; items with null TempData never count.
                if (m_iUiLogic.LtChatPopItemInfos.Find(p => p.TempData != null && p.TempData.nType == m_arrTypes[i].nType) != null)
                {
                    m_ltTypeDisplay.Add(m_arrTypes[i]);
                }
            }

            //类型列表和Toggle
            if (m_uiTableType != null)
            {
                // Each new tab is given the shared logic, initialised, wired to OnClickTypePanel
                // and set up from its matching display entry.
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiTitleChatPopTypePanel> tUpdatePanel = (aPanel, nIndex) =>
                {
                    aPanel.UiLogic = UiLogic; aPanel.Init();
                    aPanel.EventOnClick = OnClickTypePanel;
                    aPanel.Setup(m_ltTypeDisplay[nIndex]);
                };
                ToolsForUI.AddPanelList(ref m_ltTypes, UiLogic, m_ltTypeDisplay.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel6.prefab", m_uiTableType.transform, tUpdatePanel);
                // The table is repositioned after the panel count changes so the tabs are laid out
                // again.
                m_uiTableType.Reposition();
                if (m_uiScrollViewType != null)
                {
                    m_uiScrollViewType.ResetPosition();
                }
            }
            
            RefreshSelectToggles();

            //刷新选取了的Type
            RefreshSelectType();

            CTools.SetActive(m_aCurExistRedPoint, this.m_iUiLogic.MoudlePlay.RoleInfo.IsHaveChatPopRedPoint());
            if (m_uiLabelTitlePower != null)
            {
                // Total power is computed from all chat-bubble properties together with the role's
                // career type.
                float tPower = CTools.GetGsValueByProperty(m_iUiLogic.GetChatPopProperties(), m_iUiLogic.MoudlePlay.RoleInfo.CareerType);
                m_uiLabelTitlePower.text = tPower.ToString();
            }
        }

        /// <summary>
        /// 刷新当前类型，并设置界面
        /// </summary>
        void RefreshSelectType()
        {
            m_ltCurTypeItemInfos = m_iUiLogic.GetChatPopItemInfosByType(m_nCurSelectType);
            m_nCurSelectInfo = m_ltCurTypeItemInfos != null && m_ltCurTypeItemInfos.Count > 0 ? m_ltCurTypeItemInfos[0] : null;
            int tCount = m_ltCurTypeItemInfos != null ? m_ltCurTypeItemInfos.Count : 0;
            //列表里称号更改
            if (m_uiListControl != null)
            {
                m_uiListControl.RefreshCellCount(tCount);
            }
            CTools.SetActive(m_objCurTitleTips, tCount==0);
            RefreshDetailUi();
        }

        /// <summary>
        /// 刷新Toggle组
        /// </summary>
        void RefreshSelectToggles()
        {
            // Each tab is selected only if its TypeId equals the current type; the owned toggle is
            // on only for -1.
            if (m_ltTypes != null)
            {
                for (int i = 0; i < m_ltTypes.Count; i++)
                {
                    m_ltTypes[i].SetToggleSelect(m_ltTypes[i].TypeId == this.m_nCurSelectType);
                }
            }
            if (m_traCurExist != null)
            {
                m_traCurExist.Set(m_nCurSelectType == -1);
            }
        }

        /// <summary>
        /// 刷新选择属性面板
        /// </summary>
        void RefreshDetailUi()
        {
            CTools.SetActive(m_uiDetailRoot, m_nCurSelectInfo != null);
            if (m_nCurSelectInfo != null)
            {
                if (m_uiLabelTitleName != null)
                {
                    m_uiLabelTitleName.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.nNameId);
                }
                if (m_uiLabelShow != null)
                {
                    m_uiLabelShow.text = CTools.GetTextByStrID(90201134, new object[] { m_nCurSelectInfo.TempData.pop_title_color }) + CTools.GetTextByStrID(90201130);
                }
                SetIcon(m_uiSpriteShow, m_nCurSelectInfo.TempData.pop_self_resource);

                // Property rows are rebuilt only when the template has a property list; a null
                // list clears the old rows and shows the "no property" label.
                if (m_uiTableAddProperty != null && m_nCurSelectInfo.TempData.lt_addProperty != null)
                {
                    //清空下面数据
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiNewTittlePropItemPanel> tUpdate = (aPanel, nIndex) =>
                    {
                        aPanel.UiLogic = UiLogic; aPanel.Init();
                        IdAndIntValue itemValue = m_nCurSelectInfo.TempData.lt_addProperty[nIndex];
                        aPanel.SetUpInfo(itemValue.nID, itemValue.nValue, 0);
                    };
                    ToolsForUI.AddPanelList(ref m_ltPropItemPanel, UiLogic, m_nCurSelectInfo.TempData.lt_addProperty.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PropModel.prefab", m_uiTableAddProperty.transform, tUpdate);
                    m_uiTableAddProperty.Reposition();
                }
                else
                {
                    ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, UiLogic);
                }

                // The no-property label shows for both a null and an empty property list.
                CommonDesigner.SetObjectVisable(m_uiLabelNoProp, m_nCurSelectInfo.TempData.lt_addProperty == null || m_nCurSelectInfo.TempData.lt_addProperty.Count == 0);

                if (m_uiLabelNotHave != null)
                {
                    // A not-owned bubble (nLastTime 0) shows the not-have label with its text.
                    ToolsForUI.FastSetActive(m_uiLabelNotHave, m_nCurSelectInfo.nLastTime == 0);
                    if (m_nCurSelectInfo.nLastTime == 0)
                    {
                        m_uiLabelNotHave.text = CTools.GetTextByStrID(90092305);
                    }
                }

                if (m_uiLabelTitleGetTerm != null)
                {
                    m_uiLabelTitleGetTerm.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.nConditionTxtId);
                }
                if (m_uiLabelTime != null)
                {
                    // Draws the time once at once, stops any earlier countdown, and repeats every
                    // second only if time remains. Example: an end time 90 seconds after server
                    // time starts the timer, while -1 or 0 gives a negative value and no timer.
                    RefreshTime(null);
                    TimeCallBack.StopAllSelf(m_uiLastTimer);
                    int nTime = m_nCurSelectInfo.nLastTime - (int)CGameMaster.Instance.CurServerTime;
                    if (nTime > 0)
                    {
                        TimeCallBack.BeginForNormalCallBack(m_uiLastTimer, 1f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
                    }
                }

                // Use shows for an owned bubble that is not the one equipped; Release shows only
                // for the equipped one.
                CTools.SetActive(m_uiBtnUse, m_nCurSelectInfo.nLastTime != 0 && (m_nCurSelectInfo.nDataId != m_iUiLogic.MoudlePlay.RoleInfo.nChatPopId));
                CTools.SetActive(m_uiBtnRelease, m_nCurSelectInfo.nDataId == m_iUiLogic.MoudlePlay.RoleInfo.nChatPopId);
            }
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        void RefreshTime(object iTarget)
        {
            if (m_uiLabelTime != null)
            {
                if (m_nCurSelectInfo.nLastTime == -1)
                {
                    m_uiLabelTime.text = CTools.GetTextByStrID(90095900);
                }
                else if (m_nCurSelectInfo.nLastTime == 0)
                {
                    m_uiLabelTime.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.IsLimitTime ? 90095899 : 90095900);
                }
                else
                {
                    int tTime = m_nCurSelectInfo.nLastTime - (int)CGameMaster.Instance.CurServerTime;
                    if (tTime < 0)
                    {
                        tTime = 0;
                        TimeCallBack.StopAllSelf(m_uiLastTimer);
                    }
                    m_uiLabelTime.text = CTools.GetTextByStrID(90201143, new object[] { CTools.Get00_00TimeFormatBySeconds(tTime) });
                }
            }
        }

        /// <summary>
        /// 刷新气泡Item事件
        /// </summary>
        void OnRefreshPopChatItem()
        {
            if (m_uiListControl != null)
            {
                m_uiListControl.Refresh(false);
            }
            RefreshDetailUi();
        }
        /// <summary>
        /// 类型Panel点击事件
        /// </summary>
        void OnClickTypePanel(int nTypeId)
        {
            if (m_nCurSelectType != nTypeId)
            {
                m_nCurSelectType = nTypeId;
                RefreshSelectType();
            }
            RefreshSelectToggles();
        }

        /// <summary>
        /// Selection changes only when a current selection exists and the id differs; every used
        /// cell's toggle is then re-synced, so tapping the selected cell keeps it on.
        /// </summary>
        void OnClickItemPanel(UiTitleChatPopItemPanel aPanel)
        {
            if (m_nCurSelectInfo != null && m_nCurSelectInfo.nDataId != aPanel.DataInfo.nDataId)
            {
                m_nCurSelectInfo = aPanel.DataInfo;
                RefreshDetailUi();
            }
            if (m_uiListControl != null)
            {
                for (int i = 0; i < m_uiListControl.LtUsed.Count; i++)
                {
                    UiTitleChatPopItemPanel tPanel = m_uiListControl.LtUsed[i].GetComponent<UiTitleChatPopItemPanel>();
                    if (tPanel != null)
                    {
                        tPanel.SetToggleSelect(m_nCurSelectInfo != null && tPanel.DataInfo.nDataId == m_nCurSelectInfo.nDataId);
                    }
                }
            }
        }
        #endregion

        #region 对象处理方法
        /// <summary>
        /// Obj列表回调方法
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            GameObject tObj = null;
            if (m_uiListControl.CellQueue.Count > 0)
            {
                tObj = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                tObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PopChatModel.prefab", m_uiListControl.transform);
            }
            if (tObj == null) return null;
            UiTitleChatPopItemPanel tPanel = tObj.GetComponent<UiTitleChatPopItemPanel>();
            if (tPanel == null)
            {
                UiLogic.RemovePanel(tObj);
                return null;
            }
            tPanel.UiLogic = UiLogic; tPanel.Init();
            tPanel.EventOnClick = OnClickItemPanel;
            tPanel.Setup(m_ltCurTypeItemInfos[nIndex]);
            tPanel.SetToggleSelect(m_nCurSelectInfo != null && m_ltCurTypeItemInfos[nIndex].nDataId == m_nCurSelectInfo.nDataId);
            return tObj;
        }
        #endregion

        #region UI监听事件
        /// <summary>
        /// The owned toggle is handled as a type click with -1.
        /// </summary>
        void OnClickCurToggle(GameObject go)
        {
            this.OnClickTypePanel(-1);
        }

        void OnClickPropBtn(GameObject go)
        {
            m_iUiLogic.OpenTitleTips(E_TitlePanelType.AttributeExplain);
        }

        /// <summary>
        /// Sends an equip request for the selected bubble; the display updates later through the
        /// refresh event.
        /// </summary>
        void OnClickBtnUse(GameObject go)
        {
            if (m_nCurSelectInfo != null)
            {
                m_iUiLogic.SendCChatPopEquipMsg2724(true, m_nCurSelectInfo.nDataId);
            }
        }

        /// <summary>
        /// Sends the same message with false to take off the selected bubble.
        /// </summary>
        void OnClickBtnRelease(GameObject go)
        {
            if (m_nCurSelectInfo != null)
            {
                m_iUiLogic.SendCChatPopEquipMsg2724(false, m_nCurSelectInfo.nDataId);
            }
        }
        #endregion
    }
}
