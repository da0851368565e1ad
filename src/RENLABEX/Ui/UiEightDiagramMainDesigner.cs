/*
 * Drives a two-page window for eight-diagram boards: a first page (status Modif) with a left list
 * of boards, a centre ring of slot icons and a right column of awarded and count-based set
 * properties, and a second page (status Check) where the candidate equipment for one slot can be
 * inlaid, removed, strengthened or refined. Init subscribes to logic events and wires the buttons;
 * when the logic raises EventEDOpenRefreshAllUi, Setup selects the first board and PlayUIPopUp
 * shows the page for CurrentUiStatus, which then runs SetUpLeftList to fill the list, centre,
 * right side and effect. The selected board, slot and equipment live in m_iLogic and are read and
 * written through three forwarding properties, so a selection made here is the one the logic
 * object holds. Server results come back through the equip, strengthen and refine events and
 * redraw only the parts they touch, and Release undoes the subscriptions and tears down pooled
 * rows, property panels and tweeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENLABEX.Game;
using static RENLABEX.Ui.CommonDesigner;

namespace RENLABEX.Ui
{
public class UiEightDiagramMainDesigner : NGUIDesignerBase
{
    #region 通用挂点
    /// <summary>
    /// Clicks go to OnClickClose, which closes the window on the first page and steps back to the
    /// first page from the second.
    /// </summary>
    [SerializeField]
    [Header("关闭按钮")]
    private GameObject m_CloseBtn;
    /// <summary>
    /// Initialised in Setup with m_iLogic.ShowCurrency and released in Release.
    /// </summary>
    [SerializeField]
    [Tooltip("货币挂点")]
    private UiCommonCurrencyPanel m_CommonCurrencyPanel;
    #endregion

    #region ↓八卦盘界面↓
    /// <summary>
    /// Shown for Modif and hidden for Check by SetUpLeftList; EDQH_Root below is switched the
    /// opposite way.
    /// </summary>
    [SerializeField]
    [Header("八卦盘界面 总根节点")]
    public GameObject ED_Root;
    [SerializeField]
    [Header("八卦牌强化界面 总根节点")]
    public GameObject EDQH_Root;
    /// <summary>
    /// Its UITweener components are collected by InitUITweener and played forward whenever the
    /// first page is shown.
    /// </summary>
    [Header("↓八卦盘界面↓")]
    [SerializeField]
    [Header("左侧Root")]
    public GameObject ED_LeftRoot;
    [SerializeField]
    [Header("右侧Root")]
    public GameObject ED_RightRoot;

    /// <summary>
    /// Virtual list with one row per board in m_iLogic.EightDiagramInfoList; rows are built by
    /// SetUpObj and torn down through OnItemRelease.
    /// </summary>
    [SerializeField]
    [Header("左侧ListControl")]
    public RENLABEXListControl ED_ListControl;

    [SerializeField]
    [Header("右侧八卦盘名称")]
    public UILabel ED_Name;
    /// <summary>
    /// Set directly in Setup, then animated by RefreshGsValue each time the eight-diagram power
    /// type changes.
    /// </summary>
    [SerializeField]
    [Header("八卦盘总战力")]
    public UILabel ED_GSValue;

    [SerializeField]
    [Header("右侧属性大ScrollView")]
    public UIScrollView ED_RightBigScrollView;
    [SerializeField]
    [Header("右侧属性总Table")]
    public UITable ED_RightBigTable;
    /// <summary>
    /// Parent of one property panel per awarded property; if it is null no awarded-property panels
    /// are built.
    /// </summary>
    [SerializeField]
    [Header("激活属性Table")]
    public UITable ED_RightTopTable;
    /// <summary>
    /// Parent of one condition panel per activation threshold of the board template.
    /// </summary>
    [SerializeField]
    [Header("装备相应件数 激活属性Table")]
    public UITable ED_RightButtomTable;
    /// <summary>
    /// Shown only when the selected board awards no properties at all.
    /// </summary>
    [SerializeField]
    [Header("没有属性文字")]
    public GameObject ED_NoPropRoot;
    /// <summary>
    /// Filled from the nDescId of the selected board's template in SetUpCenterInfo.
    /// </summary>
    [SerializeField]
    [Header("掉落来源描述文字")]
    public UILabel ED_DropDesc;
    #endregion

    #region ↓八卦盘强化界面↓
    [Header("↓八卦盘强化界面↓")]
    [SerializeField]
    [Header("左侧动画Root")]
    public GameObject EDQH_LeftRoot;
    [SerializeField]
    [Header("右侧动画Root")]
    public GameObject EDQH_RightRoot;
    /// <summary>
    /// Shown, together with EDQH_RightNotShowRoot, when the selected slot has no candidate
    /// equipment.
    /// </summary>
    [SerializeField]
    [Header("左侧无内容提示")]
    public GameObject EDQH_LeftNotShowRoot;
    [SerializeField]
    [Header("右侧有内容Obj")]
    public GameObject EDQH_RightShowRoot;
    [SerializeField]
    [Header("右侧无内容Obj")]
    public GameObject EDQH_RightNotShowRoot;

    /// <summary>
    /// Lists m_iLogic.CurSelectLeftGoodsItemList for the selected slot; rows come from
    /// SetUpGoodsItenObj and are torn down through OnGoodsItemRelease.
    /// </summary>
    [SerializeField]
    [Header("左侧ListControl")]
    public RENLABEXListControl EDQH_ListControl;

    /// <summary>
    /// Sends put type 1; SetUpCenterBtnStatus shows it only when the selected equipment is not the
    /// object already in the slot.
    /// </summary>
    [SerializeField]
    [Header("镶嵌按钮")]
    public GameObject EDQH_XiangQianBtn;
    [SerializeField]
    [Header("镶嵌按钮红点")]
    public GameObject EDQH_XiangQianRedPoint;
    /// <summary>
    /// Sends put type 2; shown instead of the inlay button when the selected equipment is the
    /// object in the slot.
    /// </summary>
    [SerializeField]
    [Header("卸下按钮")]
    public GameObject EDQH_XieXiaBtn;

    /// <summary>
    /// Both toggles switch the right side through SetUpRightQiangHua with the success flag false,
    /// so the target panel is released and set up fresh.
    /// </summary>
    [SerializeField]
    [Header("强化toggle")]
    private UIToggle EDQH_ToggleQiangHua;
    [SerializeField]
    [Header("炼化toggle")]
    private UIToggle EDQH_ToggleLianHua;

    /// <summary>
    /// Setup fetches the panel components from this root and the refining root into m_qianghuaPanel
    /// and m_xiLianPanel.
    /// </summary>
    [SerializeField]
    [Header("强化界面Root")]
    private Transform EDQH_QianghuaPanelRoot;
    [SerializeField]
    [Header("洗练界面Root")]
    private Transform EDQH_XilianPanelRoot;
    #endregion

    #region ↓通用中部挂点↓

    [Header("↓通用中部挂点↓")]
    [SerializeField]
    [Header("八卦牌强化界面 中间根节点")]
    public GameObject ED_CenterRoot;
    [SerializeField]
    [Header("帮助按钮")]
    public GameObject ED_HelpBtn;

    /// <summary>
    /// Fixed icon panels paired by index with the board's slots; SetUpCenterInfo fills them only
    /// when both counts are equal.
    /// </summary>
    [SerializeField]
    [Header("中部八卦牌列表")]
    public List<UiEightDiagramCenterIconPanel> ED_EightDiagramList;
    /// <summary>
    /// Hidden in Init and shown with the board's effect id only on the first page when every slot
    /// of the board is filled.
    /// </summary>
    [SerializeField]
    [Header("装满特效")]
    public Transform ED_FullEffect;
    #endregion

    #region 通用变量
    // 动画来控制UI弹出
    private UITweener[] m_uiEDLeftArr;
    /// <summary>
    /// These arrays are filled by InitUITweener from the roots' components and stay null until
    /// Setup runs; PlayTweeners skips a null array.
    /// </summary>
    private UITweener[] m_uiEDRightArr;
    private UITweener[] m_uiEDQHLeftArr;
    private UITweener[] m_uiEDQHRightArr;

    /// <summary>
    /// Cast from UiLogic in Init; holds the board list, candidate list, page status and the three
    /// selections, and most methods dereference it directly, so Init must have found a non-null
    /// UiLogic.
    /// </summary>
    private UiEightDiagramMainLogic m_iLogic;
    // logic 
    private CEightDiagramInfo m_aCurSelectEightDiagramInfo
    {
        // None of the three properties store anything locally; assigning one changes the selection
        // on m_iLogic at once.
        get
        {
            return m_iLogic.CurSelectEightDiagramInfo;
        }
        set
        {
            m_iLogic.CurSelectEightDiagramInfo = value;
        }
    }
    private CEightDiagramPosInfo m_aCurSelectEightDiagramPosInfo
    {
        get
        {
            return m_iLogic.CurSelectEightDiagramPosInfo;
        }
        set
        {
            m_iLogic.CurSelectEightDiagramPosInfo = value;
        }
    }
    private CEightDiagramEquipInfo m_aCurSelectEightDiagramEquipInfo
    {
        get
        {
            return m_iLogic.CurSelectEightDiagramEquipInfo;
        }
        set
        {
            m_iLogic.CurSelectEightDiagramEquipInfo = value;
        }
    }
    #endregion

    #region 释放相关
    /// <summary>
    /// Panels under ED_RightTopTable, cleared and rebuilt on every SetUpRightPropInfo call;
    /// m_conditionPropList does the same for ED_RightButtomTable.
    /// </summary>
    private List<UiEightDiagramPropertyPanel> m_allPropList;//右侧属性列表
    private List<UiEightDiagramPropertyPanel> m_conditionPropList;
    private List<UiEightDiagramCheckLevelItemPanel> m_checkLevelItemPanelList;
    #endregion

    #region 锁定属性ID记录(切换洗练界面前需要清空)
    //强化、洗练面板
    private UiEightDiagramQianghuaPanel m_qianghuaPanel;
    /// <summary>
    /// Lock ids last returned by a refine result; passed to the refining panel when it is set up
    /// after a success and cleared when that panel is opened fresh.
    /// </summary>
    private UiEightDiagramLianhuaPanel m_xiLianPanel;
    // 相应洗练的回传数值
    private List<int> m_lockPropId = new List<int>();

    #endregion
    /// <summary>
    /// The five event subscriptions here are removed one for one in Release; since += on a C# event
    /// adds a handler again each time, every Init needs a matching Release or results would be
    /// handled twice.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (UiLogic != null)
        {
            m_iLogic = (UiEightDiagramMainLogic)UiLogic;
            CLogicEightDiagram logic = m_iLogic.MoudlePlay.LogicEightDiagram;
            logic.EventEDOpenRefreshAllUi += OpenRefreshAllUi;
            m_iLogic.MoudlePlay.RoleInfo.OnTypeGSChanged += RefreshEDGsValue;
            logic.EventEDEquipResult += EDEquipResultRefresh;
            logic.EventStrengthenEDEquipResult += StrengthenEDEquipResult;
            logic.EventXilianEDEquipResult += XilianEDEquipResult;
        }

        ToolsForUI.AddClickEvent(m_CloseBtn, OnClickClose);
        ToolsForUI.AddClickEvent(EDQH_XiangQianBtn, OnClickXiangQian);
        ToolsForUI.AddClickEvent(EDQH_XieXiaBtn, OnClickXieXia);

        ToolsForUI.AddClickEvent(this.EDQH_ToggleQiangHua, OnClickToggleQiangHua);
        ToolsForUI.AddClickEvent(this.EDQH_ToggleLianHua, OnClickToggleLianHua);
        ToolsForUI.AddClickEvent(this.ED_HelpBtn, OnClickHelp);

        // Kept hidden until a fully filled board is shown on the first page.
        SetObjectVisable(ED_FullEffect, false);
    }

    #region 事件注册
    // 初始化面板(重新打开或者刷新)
    private void OpenRefreshAllUi()
    {
        Setup();//初始化面板
    }
    /// <summary>
    /// Finds the centre icon whose PosId matches, stores the new equipment on its info and redraws
    /// it, stopping at the first match; put type 1 (the type sent by the inlay button) also plays
    /// the inlay effect. The left candidate list is then rebuilt with bNotRefreshPos true, which
    /// also resets the selection to the first candidate.
    /// </summary>
    private void EDEquipResultRefresh(int aPutType, int aPosId, CEightDiagramEquipInfo aInfo)
    {
        for(int i=0;i< ED_EightDiagramList.Count;i++)
        {
            if(ED_EightDiagramList[i].m_aInfo.PosId == aPosId)
            {
                ED_EightDiagramList[i].m_aInfo.EDEquipInfo = aInfo;
                ED_EightDiagramList[i].RefreshIcon();
                if(aPutType == 1)
                {
                    ED_EightDiagramList[i].PlayXiangQianEffect();
                }
                break;
            }
        }
        SetUpQianghuaLeft(true);
    }
    /// <summary>
    /// Updates the matching candidate row, then reloads the strengthening panel with the success
    /// flag true so it is not released first. When bNew is set a two-button message box opens: the
    /// left button only closes it, the right one switches to the refining panel as a fresh open,
    /// which clears the lock ids.
    /// </summary>
    private void StrengthenEDEquipResult(bool bNew)
    {
        QianghuaXilianRefreshGoodsItem();
        SetUpRightQiangHua(E_EDQianghuaStatus.QiangHua, true);
        if (bNew)
        {
            CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90200766, 90200767, 90200768, 90200769, delegate
            {//左按钮
                CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.Close();
            }, delegate
            {//右按钮
                SetUpRightQiangHua(E_EDQianghuaStatus.XiLian, false);
            });
        }
    }
    /// <summary>
    /// The ids are copied into m_lockPropId instead of keeping the caller's list, then the refine
    /// panel is set up with the success flag true so these ids survive and are handed to it.
    /// </summary>
    private void XilianEDEquipResult(List<int> lockPropId)
    {
        this.m_lockPropId.Clear();
        this.m_lockPropId.AddRange(lockPropId);
        QianghuaXilianRefreshGoodsItem();
        SetUpRightQiangHua(E_EDQianghuaStatus.XiLian, true);
    }
    /// <summary>
    /// Scans the rows in use for the first whose equipment strUid equals the current selection's
    /// and updates only that row's level and power; it needs a selected equipment, as it reads its
    /// strUid with no check.
    /// </summary>
    private void QianghuaXilianRefreshGoodsItem()
    {
        UiEightDiagramGoodsItemPanel one = null;
        for (int i = 0; i < EDQH_ListControl.LtUsed.Count; i++)
        {
            if (EDQH_ListControl.LtUsed[i] != null)
            {
                one = EDQH_ListControl.LtUsed[i].GetComponent<UiEightDiagramGoodsItemPanel>();
                if (one != null && one.m_aEightDiagramEquipInfo != null &&
                    one.m_aEightDiagramEquipInfo.strUid == m_iLogic.CurSelectEightDiagramEquipInfo.strUid)
                {
                    one.UpDateLevelGs(m_iLogic.CurSelectEightDiagramEquipInfo);
                    break;
                }

            }
        }
    }
    /// <summary>
    /// Only changes of type RGST_EIGHT_DIAGRA reach the board power label; other power types are
    /// ignored.
    /// </summary>
    private void RefreshEDGsValue(CRoleInfo.EGSType type, int nOld, int nNowGsValue)
    {
        if (type == CRoleInfo.EGSType.RGST_EIGHT_DIAGRA)
        {
            RefreshGsValue(nOld, nNowGsValue);
        }
    }
    /// <summary>
    /// 刷新战力值
    /// </summary>
    /// <param name="nOldValue"></param>
    /// <param name="nNowGsValue"></param>
    public void RefreshGsValue(int nOldValue, int nNowGsValue)
    {
        // Stopping earlier callbacks on the same label keeps two quick changes from writing over
        // each other; the new run starts again from nOldValue.
        TimeCallBack.StopAllSelf(this.ED_GSValue);
        TimeCallBack.DelegateFactorCallBack thisCallFactor = delegate(object obj, float fFactor)
        {
            if(this.ED_GSValue != null)
            {
                // The cast truncates the lerped value: for 1000 to 1200 a factor of 0.5 shows
                // 1100, and for 1000 to 1003 a factor of 0.25 gives 1000.75, shown as 1000.
                this.ED_GSValue.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
            }
        };
        TimeCallBack.BeginForFactorCallBack(this.ED_GSValue, 1, thisCallFactor);
    }
    #endregion

    #region 点击事件
    /// <summary>
    /// 点击关闭
    /// </summary>
    /// <param name="go"></param>
    private void OnClickClose(GameObject go)
    {
        // On the second page the status is set back to Modif before PlayUIPopUp, which then runs
        // the first-page branch of SetUpLeftList and rebuilds the board list; any other status
        // does nothing.
        switch (m_iLogic.CurrentUiStatus)
        {
            case E_EightDiagramUiStatus.Modif:
                m_iLogic.Close();
                break;
            case E_EightDiagramUiStatus.Check:
                m_iLogic.CurrentUiStatus = E_EightDiagramUiStatus.Modif;
                PlayUIPopUp(m_iLogic.CurrentUiStatus);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 强化页面今日已提升功力
    /// </summary>
    /// <param name="go"></param>
    private void OnClickQiangHua(GameObject go)
    {

    }

    /// <summary>
    /// 查看等级属性
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCheckLevel(GameObject go)
    {

    }
    /// <summary>
    /// 关闭突破等级
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCheckLevelClose(GameObject go)
    {

    }

    /// <summary>
    /// 点击镶嵌
    /// </summary>
    /// <param name="go"></param>
    private void OnClickXiangQian(GameObject go)
    {
        // Needs the selected slot, equipment and board to be non-null; sends the slot's PosId, the
        // equipment's strUid and bag_type and the board's ModeID, and the outcome returns through
        // EventEDEquipResult.
        m_iLogic.MoudlePlay.LogicEightDiagram.SendCPutOnOffEightDiagramEquipMsg2488(1,
                                             m_aCurSelectEightDiagramPosInfo.PosId, m_aCurSelectEightDiagramEquipInfo.strUid, m_aCurSelectEightDiagramEquipInfo.aModelData.bag_type,
                                             m_aCurSelectEightDiagramInfo.ModeID);
    }
    /// <summary>
    /// 点击卸下
    /// </summary>
    /// <param name="go"></param>
    private void OnClickXieXia(GameObject go)
    {
        // Same arguments as the inlay button, with put type 2.
        m_iLogic.MoudlePlay.LogicEightDiagram.SendCPutOnOffEightDiagramEquipMsg2488(2,
                                    m_aCurSelectEightDiagramPosInfo.PosId, m_aCurSelectEightDiagramEquipInfo.strUid, m_aCurSelectEightDiagramEquipInfo.aModelData.bag_type,
                                    m_aCurSelectEightDiagramInfo.ModeID);
    }
    /// <summary>
    /// 强化toggle
    /// </summary>
    /// <param name="go"></param>
    private void OnClickToggleQiangHua(GameObject go)
    {
        // A false success flag means the strengthening panel is released and set up again from the
        // current equipment.
        SetUpRightQiangHua(E_EDQianghuaStatus.QiangHua, false);
    }
    /// <summary>
    /// 洗练toggle
    /// </summary>
    /// <param name="go"></param>
    private void OnClickToggleLianHua(GameObject go)
    {
        // A false success flag here also empties m_lockPropId before the refining panel is set up.
        SetUpRightQiangHua(E_EDQianghuaStatus.XiLian, false);
    }
    /// <summary>
    /// 帮助按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnClickHelp(GameObject go)
    {
        m_iLogic.MoudlePlay.UICommonExplainLogic.Open(95000154);
    }
    #endregion

    public override void ShowFinished()
    {
        base.ShowFinished();
    }
    // 初始化面板(重新打开或者刷新)
    private void Setup()
    {
        // With no boards Setup leaves everything as it was, including tweeners, currency panel and
        // the previous selection.
        if (m_iLogic.EightDiagramInfoList.Count <= 0)
        {
            return;
        }
        // Resets all four tweener groups to their start and disables them, so both pages begin
        // hidden before PlayUIPopUp plays the needed pair forward.
        InitUITweener();

        // 初始化通用货币面板
        if (m_CommonCurrencyPanel != null)
        {
            m_CommonCurrencyPanel.Init(UiLogic);
            m_CommonCurrencyPanel.Setup(m_iLogic.ShowCurrency);
        }
        //初始化强化和洗练面板
        if (this.EDQH_QianghuaPanelRoot != null)
        {
            m_qianghuaPanel = this.EDQH_QianghuaPanelRoot.GetComponent<UiEightDiagramQianghuaPanel>();
        }
        if (this.EDQH_XilianPanelRoot != null)
        {
            m_xiLianPanel = this.EDQH_XilianPanelRoot.GetComponent<UiEightDiagramLianhuaPanel>();
        }
        //默认选中第一个
        if (m_iLogic.EightDiagramInfoList != null && m_iLogic.EightDiagramInfoList.Count > 0)
        {
            // Every refresh selects the first board, dropping whatever was selected before.
            m_aCurSelectEightDiagramInfo = m_iLogic.EightDiagramInfoList[0];
        }
        PlayUIPopUp(m_iLogic.CurrentUiStatus);
        // Writes the current power value with no animation; later changes animate through
        // RefreshGsValue.
        SetLabelText(ED_GSValue, m_iLogic.MoudlePlay.RoleInfo.GetSelfFightByType(CRoleInfo.EGSType.RGST_EIGHT_DIAGRA).ToString());
    }

    #region UI弹出动画
    /// <summary>
    /// Unity's GetComponents returns an empty array when a root has no tweeners, so the null checks
    /// pass and PlayTweeners simply does nothing for that group.
    /// </summary>
    private void InitUITweener()
    {
        if (ED_LeftRoot != null)
        {
            m_uiEDLeftArr = ED_LeftRoot.GetComponents<UITweener>();
            if (m_uiEDLeftArr != null)
            {
                PlayTweeners(m_uiEDLeftArr, false, true, false);
            }
        }
        if (ED_RightRoot != null)
        {
            m_uiEDRightArr = ED_RightRoot.GetComponents<UITweener>();
            if (m_uiEDRightArr != null)
            {
                PlayTweeners(m_uiEDRightArr, false, true, false);
            }
        }

        if (EDQH_LeftRoot != null)
        {
            m_uiEDQHLeftArr = EDQH_LeftRoot.GetComponents<UITweener>();
            if (m_uiEDQHLeftArr != null)
            {
                PlayTweeners(m_uiEDQHLeftArr, false, true, false);
            }
        }
        //切换到强化界面的右侧动画
        if (this.EDQH_RightRoot != null)
        {
            m_uiEDQHRightArr = this.EDQH_RightRoot.GetComponents<UITweener>();
            if (m_uiEDQHRightArr != null)
            {
                PlayTweeners(m_uiEDQHRightArr, false, true, false);
            }
        }
    }
    /// <summary>
    /// 播动画
    /// </summary>
    private void PlayUIPopUp(E_EightDiagramUiStatus eUiStatus)
    {
        // Each branch resets and disables the other page's tweeners before playing its own
        // forward, then SetUpLeftList fills the page that is now shown.
        switch (eUiStatus)
        {
            case E_EightDiagramUiStatus.Modif://一级页面
                PlayTweeners(m_uiEDQHLeftArr, false, true, false);//强化界面隐藏
                PlayTweeners(m_uiEDQHRightArr, false, true, false);
                PlayTweeners(m_uiEDLeftArr, true, false, false);
                PlayTweeners(m_uiEDRightArr, true, false, false);
                break;
            case E_EightDiagramUiStatus.Check://查看或者强化页面
                PlayTweeners(m_uiEDLeftArr, false, true, false);//一级页面隐藏
                PlayTweeners(m_uiEDRightArr, false, true, false);
                PlayTweeners(m_uiEDQHLeftArr, true, false, false);
                PlayTweeners(m_uiEDQHRightArr, true, false, false);
                break;
            default:
                break;
        }
        SetUpLeftList();
    }
    #endregion

    #region 左侧列表
    /// <summary>
    /// 设置左侧列表
    /// </summary>
    private void SetUpLeftList()
    {
        // Chosen by m_iLogic.CurrentUiStatus rather than by the status PlayUIPopUp received; both
        // callers set the status first, so the two agree.
        switch (m_iLogic.CurrentUiStatus)
        {
            case E_EightDiagramUiStatus.Modif://一级页面
                SetObjectVisable(ED_Root, true);
                SetObjectVisable(EDQH_Root, false);
                // Only the first page rebuilds the board list; the second page keeps it as it was.
                InitLeftEDList();
                SetUpCenterInfo(false);//中间部分
                SetUpRightPropInfo();//右侧有边信息1
                SetFullEffect(true);
                break;
            case E_EightDiagramUiStatus.Check://查看或者强化页面
                SetObjectVisable(ED_Root, false);
                SetObjectVisable(EDQH_Root, true);
                // True makes the centre icons selectable and highlights the icon of the current
                // slot, which must already be chosen.
                SetUpCenterInfo(true);//中间部分 全部选中状态
                SetUpQianghuaLeft();//左侧切换强化界面
                SetFullEffect(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 初始化左侧列表
    /// </summary>
    public void InitLeftEDList(bool bRefresh = false)
    {
        // With bRefresh false RefreshCellCount gets true for both flags, and with true it gets
        // false for both and is followed by an explicit Refresh; the row builder is set again on
        // each call.
        if (ED_ListControl != null)
        {
            ED_ListControl.EventSetupObj = SetUpObj;
            ED_ListControl.RefreshCellCount(m_iLogic.EightDiagramInfoList.Count, !bRefresh, !bRefresh);

            if (bRefresh)
            {
                ED_ListControl.Refresh(bRefresh);
            }
        }
    }
    /// <summary>
    /// 设置好Item
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    private GameObject SetUpObj(int nIndex)
    {
        // Reuses a queued cell when one is waiting, otherwise instantiates the row prefab under
        // the list control; an object without the suit component is removed and null returned. Any
        // exception is caught and logged with the index and list length, and whatever aObj holds
        // at that point is still returned.
        GameObject aObj = null;
        try
        {
            if (ED_ListControl.CellQueue.Count > 0)
            {
                aObj = ED_ListControl.CellQueue.Dequeue();
            }
            else
            {
                aObj = UiLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiCheckWindow_LeftModel.prefab"
                            , ED_ListControl.transform);
            }
            if (aObj == null)
            {
                return null;
            }
            UiEightDiagramSuitItemPanel item = aObj.GetComponent<UiEightDiagramSuitItemPanel>();
            if (item == null)
            {
                UiLogic.RemovePanel(aObj);
                return null;
            }
            item.UiLogic = UiLogic;
            item.Init();
            item.SetUp(m_iLogic.EightDiagramInfoList[nIndex], OnClickEDSuitItem);
            // Reference equality with the selected board decides which row shows as selected.
            if (m_iLogic.EightDiagramInfoList[nIndex] == m_aCurSelectEightDiagramInfo)
            {
                item.SetUpSelectToggle();
            }
            item.transform.localPosition = Vector3.zero;
        }
        catch (Exception)
        {

            Debug.LogError("  nIndex: " + nIndex + "  m_iLogic.EightDiagramInfoList.length:" + m_iLogic.EightDiagramInfoList.Count);
        }
        return aObj;
    }
    /// <summary>
    /// 点击左侧的八卦盘Item
    /// </summary>
    /// <param name="aEightDiagramInfo"></param>
    private void OnClickEDSuitItem(CEightDiagramInfo aEightDiagramInfo)
    {
        // Ignores null and any board whose ModeID equals the selected one, so a new info object
        // with the same ModeID does not trigger a redraw either.
        if (aEightDiagramInfo == null || (m_aCurSelectEightDiagramInfo != null && aEightDiagramInfo.ModeID == m_aCurSelectEightDiagramInfo.ModeID))
        {
            return;
        }
        m_aCurSelectEightDiagramInfo = aEightDiagramInfo;
        SetUpCenterInfo(false);
        SetUpRightPropInfo();
        // Only centre, right side and effect are redrawn; the left list is not rebuilt for a new
        // selection.
        SetFullEffect(true);
    }
    #endregion

    #region 中部
    /// <summary>
    /// 设置中部信息
    /// </summary>
    private void SetUpCenterInfo(bool bSelect)
    {
        // If nothing is selected or the slot count differs from the icon count, nothing is
        // updated, not even the drop text: a board with 8 slots and 8 icons is drawn, one with 7
        // slots leaves the icons showing the previous board.
        if (m_aCurSelectEightDiagramInfo == null || ED_EightDiagramList == null || m_aCurSelectEightDiagramInfo.GetEightDiagramPosInfos.Count != ED_EightDiagramList.Count)
        {
            return;
        }
        for (int i = 0; i < ED_EightDiagramList.Count; i++)
        {
            UiEightDiagramCenterIconPanel p = ED_EightDiagramList[i];
            if (p != null)
            {
                p.UiLogic = UiLogic;
                p.Init();
                p.SetUp(m_aCurSelectEightDiagramInfo.GetEightDiagramPosInfos[i], OnClickCenterIcon, bSelect);
                // Only reached with bSelect true, and then the selected slot must be non-null
                // since its PosId is read with no check.
                if (bSelect && m_aCurSelectEightDiagramPosInfo.PosId == m_aCurSelectEightDiagramInfo.GetEightDiagramPosInfos[i].PosId)
                {
                    p.SetUpSelectToggle();
                }
            }
        }
        if (ED_DropDesc != null)
        {
            ED_DropDesc.text = CTools.GetTextByStrID(m_aCurSelectEightDiagramInfo.BaGuaPanTempData.nDescId);
        }

    }
    /// <summary>
    /// 点击中部Icon
    /// </summary>
    private void OnClickCenterIcon(CEightDiagramPosInfo aEightDiagramPosInfo)
    {
        // On the first page the slot is stored before PlayUIPopUp runs, because the Check branch
        // of SetUpLeftList reads it to highlight the icon and build the candidate list; on the
        // second page only the slot and its left list change.
        switch (m_iLogic.CurrentUiStatus)
        {
            case E_EightDiagramUiStatus.Modif://一级页面
                m_iLogic.CurrentUiStatus = E_EightDiagramUiStatus.Check;
                m_aCurSelectEightDiagramPosInfo = aEightDiagramPosInfo;
                PlayUIPopUp(m_iLogic.CurrentUiStatus);
                break;
            case E_EightDiagramUiStatus.Check://查看或者强化页面
                m_aCurSelectEightDiagramPosInfo = aEightDiagramPosInfo;
                SetUpQianghuaLeft();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 右侧
    /// <summary>
    /// 右侧属性信息
    /// </summary>
    private void SetUpRightPropInfo()
    {
        SetLabelText(ED_Name, m_aCurSelectEightDiagramInfo.BaGuaPanTempData.Name);
        //右侧属性列表信息(_仅供显示 走策划表—数据表分属两个位置_)
        Dictionary<int, float> allPropDict = m_aCurSelectEightDiagramInfo.GetAllPropertiesAwarded();
        // Rebuilds the dictionary in ascending key order and ltDictKey is read from its keys, so
        // panel idx maps to that order: keys 5, 2 and 9 give panels for 2, 5 and 9.
        allPropDict = allPropDict.OrderBy(objDict => objDict.Key).ToDictionary(p => p.Key, p => p.Value);
        if (allPropDict.Count <= 0)
        {
            SetObjectVisable(ED_NoPropRoot, true);
            // With no awarded properties the old panels are cleared and only the empty-state text
            // stays.
            ToolsForUI.ClearPanelList(ref m_allPropList, m_iLogic);
        }
        else
        {
            SetObjectVisable(ED_NoPropRoot, false);
            List<int> ltDictKey = new List<int>();
            foreach (int key in allPropDict.Keys)
            {
                ltDictKey.Add(key);
            }
            if (ED_RightTopTable != null)
            {
                ToolsForUI.ClearPanelList(ref m_allPropList, m_iLogic);
                ToolsForUI.AddPanelList(ref m_allPropList, m_iLogic, allPropDict.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_PropertyModel.prefab",
                    ED_RightTopTable.transform, delegate(UiEightDiagramPropertyPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        // The float value is cast to int and so truncated, 12.7 showing as 12; the
                        // count argument is 0 for plain awarded properties.
                        item.SetData(0, ltDictKey[idx], (int)allPropDict[ltDictKey[idx]], EDProperty_Type.NormalAllProp, true);
                    });
                ED_RightTopTable.Reposition();
            }
        }
        // Condition panels are built only when thresholds and activation properties have the same
        // length, pairing them by index; otherwise this table is not touched.
        if (ED_RightButtomTable != null && m_aCurSelectEightDiagramInfo.BaGuaPanTempData.nActiveNum.Length == m_aCurSelectEightDiagramInfo.BaGuaPanTempData.aActiveProp.Count)
        {
            List<int> itemCountList = m_aCurSelectEightDiagramInfo.BaGuaPanTempData.nActiveNum.ToList();
            ToolsForUI.ClearPanelList(ref m_conditionPropList, m_iLogic);
            ToolsForUI.AddPanelList(ref m_conditionPropList, m_iLogic, itemCountList.Count,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_ConditionModel.prefab",
                ED_RightButtomTable.transform, delegate(UiEightDiagramPropertyPanel item, int idx)
                {
                    item.UiLogic = m_iLogic;
                    item.Init();
                    item.SetData(itemCountList[idx], m_aCurSelectEightDiagramInfo.BaGuaPanTempData.aActiveProp[idx].nID
                        , m_aCurSelectEightDiagramInfo.BaGuaPanTempData.aActiveProp[idx].nValue, EDProperty_Type.ConditionSuitProp, itemCountList[idx] <= m_aCurSelectEightDiagramInfo.InstalledCount);
                });
            ED_RightButtomTable.Reposition();
        }
        if (ED_RightBigTable != null)
        {
            // The outer table is repositioned after the two inner ones so it lays out with their
            // new sizes, then the scroll view is reset.
            ED_RightBigTable.Reposition();
        }
        if (ED_RightBigScrollView != null)
        {
            ED_RightBigScrollView.ResetPosition();
        }
    }
    /// <summary>
    /// 设置红点
    /// </summary>
    void SetSwitchBtnRedPoint()
    {

    }
    #endregion

    #region 红点
    /// <summary>
    /// 设置镶嵌红点
    /// </summary>
    void SetXiangQianBtnRedPoint()
    {
        // Reads IsShowRedPoint of the selected slot, which must be non-null.
        SetObjectVisable(EDQH_XiangQianRedPoint, m_aCurSelectEightDiagramPosInfo.IsShowRedPoint);
    }
    #endregion

    private void SetFullEffect(bool bShowEffect)
    {
        // Needs the caller's request and a fully filled board; otherwise the effect is hidden,
        // which is how the second page, called with false, always hides it.
        if (bShowEffect && m_aCurSelectEightDiagramInfo != null && m_aCurSelectEightDiagramInfo.IsAllInstalled)
        {
            SetObjectVisable(ED_FullEffect, true);
            if (ED_FullEffect != null && ED_FullEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel uiEffect = ED_FullEffect.GetComponent<UiEffectLoadPanel>();
                uiEffect.SetEffectIdAndParent(m_aCurSelectEightDiagramInfo.BaGuaPanTempData.nEffectId);
                // Switching the effect inactive and then active makes it go through a full
                // deactivate and activate cycle with the new effect id each time it is shown.
                uiEffect.SetActive(false);
                uiEffect.SetActive(true);
            }
        }
        else
        {
            SetObjectVisable(ED_FullEffect, false);
        }
    }

    #region 强化和洗练

    /// <summary>
    ///设计强化和洗练左侧界面
    /// </summary>
    private void SetUpQianghuaLeft(bool bNotRefreshPos = false)
    {
        // With no slot selected the candidate side is left as it was.
        if (m_aCurSelectEightDiagramPosInfo != null)
        {
            if (m_iLogic.CurSelectLeftGoodsItemList != null && m_iLogic.CurSelectLeftGoodsItemList.Count > 0)
            {
                SetObjectVisable(EDQH_LeftNotShowRoot, false);
                SetObjectVisable(EDQH_RightNotShowRoot, false);
                SetObjectVisable(EDQH_RightShowRoot, true);
                //默认选择第一个
                m_aCurSelectEightDiagramEquipInfo = m_iLogic.CurSelectLeftGoodsItemList[0];
                InitLeftEDQHGoodsItemList(bNotRefreshPos);
                SetUpCenterBtnStatus();
                SetUpRightQiangHua(E_EDQianghuaStatus.QiangHua);
            }
            else
            {
                SetObjectVisable(EDQH_LeftNotShowRoot, true);
                SetObjectVisable(EDQH_RightNotShowRoot, true);
                SetObjectVisable(EDQH_RightShowRoot, false);
                SetObjectVisable(EDQH_XiangQianBtn, false);
                SetObjectVisable(EDQH_XieXiaBtn, false);
                // The list is still rebuilt with a count of zero so rows from the previous slot
                // are cleared.
                InitLeftEDQHGoodsItemList(bNotRefreshPos);
            }
            SetXiangQianBtnRedPoint();//设置镶嵌红点
        }
    }
    /// <summary>
    /// 设置强化右侧界面
    /// </summary>
    /// <param name="eUiStatus"></param>
    private void SetUpRightQiangHua(E_EDQianghuaStatus eUiStatus, bool isQianghuaOrXilianSucceed = false)
    {
        // Setting the toggle here keeps it in step when the tab changes from code, as with the
        // message box button after a strengthen result.
        switch (eUiStatus)
        {
            case E_EDQianghuaStatus.QiangHua:
                SetObjectVisable(this.EDQH_QianghuaPanelRoot, true);
                SetObjectVisable(this.EDQH_XilianPanelRoot, false);
                if (this.EDQH_ToggleQiangHua != null)
                {
                    this.EDQH_ToggleQiangHua.Set(true);
                }
                if (!isQianghuaOrXilianSucceed)
                {//如果是强化成功或者失败是会刷新界面的 这里提前释放可能造成数据没有发回来记录
                    //强化
                    m_qianghuaPanel.Release();
                }

                // Init and Setup run on every call, after a release on fresh opens; with the
                // success flag true the panel keeps its state and is given the flag.
                if (m_qianghuaPanel != null)
                {
                    m_qianghuaPanel.UiLogic = UiLogic;
                    m_qianghuaPanel.Init();
                    m_qianghuaPanel.Setup(m_aCurSelectEightDiagramEquipInfo, isQianghuaOrXilianSucceed);
                }
                break;
            case E_EDQianghuaStatus.XiLian:
                SetObjectVisable(this.EDQH_QianghuaPanelRoot, false);
                SetObjectVisable(this.EDQH_XilianPanelRoot, true);
                if (this.EDQH_ToggleLianHua != null)
                {
                    this.EDQH_ToggleLianHua.Set(true);
                }
                if (!isQianghuaOrXilianSucceed)
                {//如果是强化成功或者失败是会刷新界面的 这里提前释放可能造成数据没有发回来记录
                    //洗炼
                    this.m_lockPropId.Clear();
                    this.m_xiLianPanel.Release();
                }
                if (m_xiLianPanel != null)
                {
                    m_xiLianPanel.UiLogic = UiLogic;
                    m_xiLianPanel.Init();
                    m_xiLianPanel.Setup(m_aCurSelectEightDiagramEquipInfo, isQianghuaOrXilianSucceed,this.m_lockPropId);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 设置镶嵌和卸下按钮状态
    /// </summary>
    private void SetUpCenterBtnStatus()
    {
        // Reference comparison: the same object as the one in the slot shows the remove button,
        // anything else shows inlay, including when the slot is empty.
        if (m_aCurSelectEightDiagramPosInfo.EDEquipInfo == m_aCurSelectEightDiagramEquipInfo)
        {
            SetObjectVisable(EDQH_XiangQianBtn, false);
            SetObjectVisable(EDQH_XieXiaBtn, true);
        }
        else
        {
            SetObjectVisable(EDQH_XiangQianBtn, true);
            SetObjectVisable(EDQH_XieXiaBtn, false);
        }
    }
    /// <summary>
    /// 初始化强化和洗炼左侧列表
    /// </summary>
    public void InitLeftEDQHGoodsItemList(bool bRefresh = false)
    {
        // Same pattern as InitLeftEDList, with the candidate list count and SetUpGoodsItenObj as
        // row builder.
        if (EDQH_ListControl != null)
        {
            EDQH_ListControl.EventSetupObj = SetUpGoodsItenObj;
            EDQH_ListControl.RefreshCellCount(m_iLogic.CurSelectLeftGoodsItemList.Count, !bRefresh, !bRefresh);

            if (bRefresh)
            {
                EDQH_ListControl.Refresh(bRefresh);
            }
        }
    }
    /// <summary>
    /// 设置好Item
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    private GameObject SetUpGoodsItenObj(int nIndex)
    {
        // Builds candidate rows the same way as SetUpObj, with its own prefab and the goods item
        // component.
        GameObject aObj = null;
        try
        {
            if (EDQH_ListControl.CellQueue.Count > 0)
            {
                aObj = EDQH_ListControl.CellQueue.Dequeue();
            }
            else
            {
                aObj = UiLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiStrengthenWindow_LeftModel.prefab"
                            , EDQH_ListControl.transform);
            }
            if (aObj == null)
            {
                return null;
            }
            UiEightDiagramGoodsItemPanel item = aObj.GetComponent<UiEightDiagramGoodsItemPanel>();
            if (item == null)
            {
                UiLogic.RemovePanel(aObj);
                return null;
            }
            item.UiLogic = UiLogic;
            item.Init();
            // The third argument marks the row whose equipment is the object currently in the
            // selected slot.
            item.SetUp(m_iLogic.CurSelectLeftGoodsItemList[nIndex], OnClickEDQHGoodsItem,
                m_iLogic.CurSelectLeftGoodsItemList[nIndex] == m_aCurSelectEightDiagramPosInfo.EDEquipInfo);
            // Reference equality with the selected equipment decides which row shows as selected.
            if (m_iLogic.CurSelectLeftGoodsItemList[nIndex] == m_aCurSelectEightDiagramEquipInfo)
            {
                item.SetUpSelectToggle();
            }
            item.transform.localPosition = Vector3.zero;
        }
        catch (Exception)
        {

            Debug.LogError("  nIndex: " + nIndex + "  m_iLogic.EightDiagramInfoList.length:" + m_iLogic.EightDiagramInfoList.Count);
        }

        return aObj;
    }
    /// <summary>
    /// 点击左侧的八卦盘Item
    /// </summary>
    /// <param name="aEightDiagramEquipInfo"></param>
    private void OnClickEDQHGoodsItem(CEightDiagramEquipInfo aEightDiagramEquipInfo)
    {
        // Compares by strUid, so picking the already selected equipment again does nothing.
        if (aEightDiagramEquipInfo == null ||
            (m_aCurSelectEightDiagramEquipInfo != null && aEightDiagramEquipInfo.strUid == m_aCurSelectEightDiagramEquipInfo.strUid))
        {
            return;
        }
        m_aCurSelectEightDiagramEquipInfo = aEightDiagramEquipInfo;
        SetUpCenterBtnStatus();
        // A new pick always returns the right side to the strengthening tab as a fresh open.
        SetUpRightQiangHua(E_EDQianghuaStatus.QiangHua);
    }
    #endregion

    #region Release
    /// <summary>
    /// Handlers are removed first so no result event reaches this object while its parts are being
    /// torn down; base.Release runs last, after every child panel is released.
    /// </summary>
    public override void Release()
    {
        #region 事件
        if (m_iLogic != null)
        {
            CLogicEightDiagram logic = m_iLogic.MoudlePlay.LogicEightDiagram;
            logic.EventEDOpenRefreshAllUi -= OpenRefreshAllUi;
            m_iLogic.MoudlePlay.RoleInfo.OnTypeGSChanged -= RefreshEDGsValue;
            logic.EventEDEquipResult -= EDEquipResultRefresh;
            logic.EventStrengthenEDEquipResult -= StrengthenEDEquipResult;
            logic.EventXilianEDEquipResult -= XilianEDEquipResult;
        }
        #endregion
        #region 通用控件
        if (m_CommonCurrencyPanel != null)
        {
            m_CommonCurrencyPanel.Release();
        }
        #endregion
        #region 数据部分
        // Clears the board selection on m_iLogic; the slot and equipment selections are left as
        // they are.
        m_aCurSelectEightDiagramInfo = null;
        #endregion
        #region UI
        if (m_qianghuaPanel != null)
        {
            m_qianghuaPanel.Release();
        }
        if (m_xiLianPanel != null)
        {
            m_xiLianPanel.Release();
        }
        ToolsForUI.ClearPanelList(ref m_allPropList, m_iLogic);
        ToolsForUI.ClearPanelList(ref m_conditionPropList, m_iLogic);
        ToolsForUI.ClearPanelList(ref m_checkLevelItemPanelList, m_iLogic);

        // Tweeners are put back at their start and disabled, so a later Setup begins from the
        // hidden state.
        PlayTweeners(m_uiEDLeftArr, false, true, false);
        PlayTweeners(m_uiEDRightArr, false, true, false);
        PlayTweeners(m_uiEDQHLeftArr, false, true, false);
        PlayTweeners(m_uiEDQHRightArr, false, true, false);

        ReleaseListControl();

        if (ED_FullEffect != null && ED_FullEffect.GetComponent<UiEffectLoadPanel>() != null)
        {
            ED_FullEffect.GetComponent<UiEffectLoadPanel>().Release();
        }

        for (int i = 0; i < ED_EightDiagramList.Count; i++)
        {
            UiEightDiagramCenterIconPanel p = ED_EightDiagramList[i];
            if (p != null)
            {
                p.Release();
            }
        }
        #endregion
        base.Release();
    }

    /// <summary>
    /// Each list control's release takes a callback that tears down one row object.
    /// </summary>
    private void ReleaseListControl()
    {
        if (ED_ListControl != null)
        {
            ED_ListControl.Release(OnItemRelease);
        }

        if (EDQH_ListControl != null)
        {
            EDQH_ListControl.Release(OnGoodsItemRelease);
        }
    }

    /// <summary>
    /// Releases the row component when present, then removes the object through UiLogic in both
    /// cases.
    /// </summary>
    private void OnItemRelease(GameObject aObj)
    {
        UiEightDiagramSuitItemPanel item = aObj.GetComponent<UiEightDiagramSuitItemPanel>();
        if (item != null)
        {
            item.Release();
        }
        UiLogic.RemovePanel(aObj);
    }
    private void OnGoodsItemRelease(GameObject aObj)
    {
        UiEightDiagramGoodsItemPanel item = aObj.GetComponent<UiEightDiagramGoodsItemPanel>();
        if (item != null)
        {
            item.Release();
        }
        UiLogic.RemovePanel(aObj);
    }
    #endregion

    #region tweener
    /// <summary>
    /// Flags act in the order forward, reset, reverse on every non-null tweener; the (false, true,
    /// false) used across this class resets each tween to its start and disables it, while (true,
    /// false, false) plays it forward.
    /// </summary>
    private void PlayTweeners(UITweener[] arrTween, bool bForward = false, bool bReset = false, bool bReverse = false)
    {
        if (arrTween == null)
        {
            return;
        }
        for (int i = 0; i < arrTween.Length; i++)
        {
            if (arrTween[i] == null)
            {
                continue;
            }
            if (bForward)
            {
                arrTween[i].PlayForward();
            }
            if (bReset)
            {
                arrTween[i].ResetToBeginning();
                arrTween[i].enabled = false;
            }
            if (bReverse)
            {
                arrTween[i].PlayReverse();
            }
        }
    }
    #endregion

}
}
