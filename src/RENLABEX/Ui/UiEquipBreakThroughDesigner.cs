/*
 * Drives an NGUI window that feeds spare equipment into a chosen item to raise its devour
 * experience, and breaks that item through to its next level once it qualifies. The left list
 * shows the items of one part type, or only those flagged as ready when the toggle is on. Picking
 * one fills the centre with its icon, properties and experience bar, and the right side shows
 * either candidate food items or the break-through materials. Picked food is kept as a list of
 * uids while a preview model animates the bar step by step. The infuse and break-through buttons
 * send requests, and the logic events that answer them play effects and then rebuild the view.
 * Init must run before ShowFinished, and Release undoes Init's event subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Two UiEquipParamModel instances track the selected item: m_uiCurrEquipParam stays at its
    /// confirmed experience, while m_uiLaterParam also takes the experience of the food picked so
    /// far, and the two bars show the gap between them.
    /// </summary>
    public class UiEquipBreakThroughDesigner : NGUIDesignerBase
    {
        #region 公共变量
        /// <summary>
        /// 左侧装备列表GCDListControl
        /// </summary>
        [SerializeField]
        [Tooltip("左侧装备列表GCDListControl")]
        private RENLABEXListControl m_equipListControl;

        /// <summary>
        /// 左侧装备列表滚动区域
        /// </summary>
        [SerializeField]
        [Tooltip("左侧装备列表滚动区域")]
        private UIScrollView m_equipListScroll;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        [SerializeField]
        [HeaderAttribute("帮助按钮")]
        private GameObject m_objHelp;

        /// <summary>
        /// 装备类型列表
        /// </summary>

        [SerializeField]
        [Tooltip("装备类型列表")]
        private RENLABEXPopupList m_EquipType;

        /// <summary>
        /// 上面选择列表显示
        /// </summary>
        [SerializeField]
        [Tooltip("上面选择列表显示")]
        private UILabel m_ShowTypeLabel;

        /// <summary>
        /// 当前可突破装备按钮
        /// </summary>
        [SerializeField]
        [HeaderAttribute("当前可突破装备按钮")]
        private UIToggle m_CurrCanBreakThroughToggle;

        /// <summary>
        /// 吞噬根节点
        /// </summary>
        [SerializeField]
        [HeaderAttribute("吞噬根节点")]
        GameObject m_rightCenterPhagocytosisRoot;

        /// <summary>
        /// 上面icon根节点
        /// </summary>
        [SerializeField]
        [HeaderAttribute("上面icon根节点")]
        GameObject m_TopIconRoot;

        /// <summary>
        /// 突破根节点
        /// </summary>
        [SerializeField]
        [HeaderAttribute("突破根节点")]
        GameObject m_rightCenterBrekThroughRoot;

        /// <summary>
        /// 没有可用来突破的装备
        /// </summary>
        [SerializeField]
        [HeaderAttribute("没有可用来突破的装备")]
        GameObject m_notHaveCanBreakThroughEuqip;

        /// <summary>
        /// 有可用来突破的装备
        /// </summary>
        [SerializeField]
        [HeaderAttribute("有可用来突破的装备")]
        GameObject m_haveCanBreakThroughEuqip;

        /// <summary>
        /// 升级消耗的材料
        /// </summary>
        [SerializeField]
        [HeaderAttribute("升级消耗的材料")]
        UITable m_tableMaterials;

        /// <summary>
        /// 一键添加
        /// </summary>
        [SerializeField]
        [HeaderAttribute("一键添加")]
        GameObject m_oneKeyAddBtn;

        /// <summary>
        /// 注入重置
        /// </summary>
        [SerializeField]
        [HeaderAttribute("注入重置")]
        GameObject m_infuseResetBtn;

        /// <summary>
        /// 注入按钮
        /// </summary>
        [SerializeField]
        [HeaderAttribute("注入按钮")]
        GameObject m_infuseBtn;

        /// <summary>
        /// 突破按钮
        /// </summary>
        [SerializeField]
        [HeaderAttribute("突破按钮")]
        GameObject m_breakThroughBtn;

        /// <summary>
        /// 右侧吞噬装备Table
        /// </summary>
        [SerializeField]
        [Tooltip("右侧吞噬装备Table")]
        RENLABEXListControl m_eatEquipTable;

        /// <summary>
        /// 左侧没有装备
        /// </summary>
        [SerializeField]
        [Tooltip("左侧没有装备")]
        GameObject m_leftNotHaveEquip;

        /// <summary>
        /// 右侧没有装备
        /// </summary>
        [SerializeField]
        [Tooltip("右侧没有装备")]
        GameObject m_rightNotHaveEquip;

        /// <summary>
        /// 进度条数字
        /// </summary>
        [SerializeField]
        [Tooltip("进度条数字")]
        UILabel m_scorllLabel;

        /// <summary>
        /// 中间装备图标
        /// </summary>
        [SerializeField]
        [Tooltip("中间装备图标")]
        UISprite m_centerEquipIcon;

        /// <summary>
        /// 中间装备背景
        /// </summary>
        [SerializeField]
        [Tooltip("中间装备背景")]
        RenlabexUISprite m_centerEquipiconBg;

        /// <summary>
        /// 中间装备Tag
        /// </summary>
        [SerializeField]
        [Tooltip("中间装备Tag")]
        RenlabexUISprite m_sprTagIcon;

        /// <summary>
        /// 中间装备下一突破等级
        /// </summary>
        [SerializeField]
        [Tooltip("中间装备下一突破等级")]
        UILabel m_centerEquipNextBreakThroughLevelLabel;

        /// <summary>
        /// 中间属性的Table
        /// </summary>
        [SerializeField]
        [Tooltip("中间属性的Table")]
        UITable m_centerProptyTable;

        /// <summary>
        /// 当前经验的进度条
        /// </summary>
        [SerializeField]
        [Tooltip("当前经验的进度条")]
        UIProgressBar m_uiTopExp;

        /// <summary>
        /// 吞噬之后进度条
        /// </summary>
        [SerializeField]
        [Tooltip("吞噬之后进度条")]
        UIProgressBar m_uiFuseLateExp;

        /// <summary>
        /// 吞噬特效
        /// </summary>
        [Header("特效挂点")]
        [SerializeField]
        [Tooltip("吞噬特效")]
        Transform m_uiEquipFuseTraPoint;

        /// <summary>
        /// 突破特效
        /// </summary>
        [SerializeField]
        [Tooltip("突破特效")]
        Transform m_uiBreakThroughTraPoint;

        /// <summary>
        /// 最大等级
        /// </summary>
        [SerializeField]
        [Tooltip("最大等级")]
        GameObject m_uiMaxLevel;

        #endregion
        #region 私有变量

        /// <summary>
        /// 装备类型
        /// </summary>
        EEquipType Equip;
        /// <summary>
        /// 吞噬突破逻辑
        /// </summary>
        UiEquipBreakThroughLogic m_logic;
        //全部装备
        List<CEquipItemInfo> allEquips;
        //当前选中装备
        CEquipItemInfo curEquip;

        /// <summary>
        ///当前选中装备类型
        /// </summary>
        int m_currChooseEuqipParts = 0;

        /// <summary>
        /// 吞噬装备列表队列
        /// </summary>
        List<string> m_arrEatEquipSpriteId;

        /// <summary>
        /// 当前装备属性数据。
        /// </summary>
        UiEquipParamModel m_uiCurrEquipParam;

        /// <summary>
        /// 吞噬之后装备属性数据。
        /// </summary>
        UiEquipParamModel m_uiLaterParam;

        /// <summary>
        /// 中间装备属性列表
        /// </summary>

        List<UiEquipBreakThroughProptyItemPanel> ltEuqipPropItemPanel;

        /// <summary>
        /// 升级需要消耗的材料
        /// </summary>
        List<UiEffectItemPanel> ltEquipConsumeMaterials;

        /// <summary>
        /// 能突破装备列表
        /// </summary>
        List<CEquipItemInfo> canBreakThroughList = new List<CEquipItemInfo>();

        /// <summary>
        /// 吞噬获得的全部经验。
        /// </summary>
        int curAddAllExp = 0;

        /// <summary>
        /// 经验条增长一帧速度。
        /// </summary>
        int fAddProValue = 0;

        /// <summary>
        /// 经验条距离定位点差值。
        /// </summary>
        int nAddExp = 0;

        /// <summary>
        /// 速度
        /// </summary>
        const float fExpAddSpeed = 0.01f;

        /// <summary>
        /// 经验条每帧比例系数参数。
        /// </summary>
        const int nMaxMultiple = 5;

        /// <summary>
        /// 经验条每帧比例系数
        /// </summary>
        const float fMultipleScale = 0.1f;

        /// <summary>
        /// 协程对象。
        /// </summary>
        object objEatItem = new object();
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The cast yields null if UiLogic is another type, and many later steps dereference
            // m_logic without a check, so this designer must be paired with a
            // UiEquipBreakThroughLogic.
            m_logic = (UiLogic as UiEquipBreakThroughLogic);

            allEquips = new List<CEquipItemInfo>();
            m_arrEatEquipSpriteId = new List<string>();
           

            // The toggle starts off, so the first list holds every item of the part type and not
            // only those ready to break through; GetAllEquip reads its value on every fetch.
            if (m_CurrCanBreakThroughToggle != null)
            {
                m_CurrCanBreakThroughToggle.value = false;
            }

            // m_currChooseEuqipParts is 0 on the first open and after Release, so the initial list
            // is for part type 0.
            GetAllEquip(m_currChooseEuqipParts);

            // Passed by ref because the helper works on the list variable itself; on a first open
            // ltEquipConsumeMaterials is still null here, and it is created just below if it is.
            ToolsForUI.ClearPanelList(ref ltEquipConsumeMaterials,m_logic);
            if (allEquips != null)
            {
                if (allEquips.Count > 0)
                {
                    // Selects the first item early so that the candidate list and both experience
                    // models exist before ShowFinished builds the cells; with an empty list,
                    // curEquip and the models stay as they were.
                    curEquip = allEquips[0];
                    canBreakThroughList = m_logic.GetCanUseBreakThroughEquip(curEquip);
                    UpdateEquipFuseIcon();
                }
            }
            if (ltEuqipPropItemPanel == null)
                ltEuqipPropItemPanel = new List<UiEquipBreakThroughProptyItemPanel>();
            if (ltEquipConsumeMaterials == null)
                ltEquipConsumeMaterials = new List<UiEffectItemPanel>();

            // These handlers answer the infuse and break-through requests. Release removes them;
            // without that, a reopened window would run each handler twice per reply.
            m_logic.MoudlePlay.LogicEquipBreakThrough.EventRefreshEquipExp += EquipEatCallBack;
            m_logic.MoudlePlay.LogicEquipBreakThrough.EventRefreshEquipBreakInfo += EquipBreakThroughCallBack;
            ToolsForUI.AddClickEvent(m_CurrCanBreakThroughToggle, OnClickToggle);//点击能够升级开关
            ToolsForUI.AddClickEvent(m_breakThroughBtn, OnClickBreakThrough);//点击突破
            ToolsForUI.AddClickEvent(m_oneKeyAddBtn, OnClickOneKeyAddEquip);//点击一键添加
            ToolsForUI.AddClickEvent(m_infuseResetBtn, OnClickResetEquip);//点击重置
            ToolsForUI.AddClickEvent(m_infuseBtn, OnClickInfuse);//点击注入
            ToolsForUI.AddClickEvent(m_objHelp, OnClickHelp);//点击帮助

            // Both effect anchors start hidden and are shown only by the effect methods after a
            // server reply.
            CommonDesigner.SetObjectVisable(m_uiEquipFuseTraPoint, false);
            CommonDesigner.SetObjectVisable(m_uiBreakThroughTraPoint, false);

            base.Init();
        }

        /// <summary>
        /// 面板打开时摄像机层级显示完毕调用
        /// </summary>
        public override void ShowFinished()
        {
          
           
                // The left list and the food table get their cell callbacks before
                // InterfaceDisplay refreshes cell counts, and InitEquipTypes selects index 0 in
                // the type popup last.
                SetLeftEuqipListInfo();
                InitCanUseEquip();
                InterfaceDisplay();
                InitEquipTypes();
            // The bars are zeroed first so that an empty list leaves them blank; when items are
            // present, SetUpEquipInfo overwrites them with the real ratio.
            curAddAllExp = 0;
            if (m_uiFuseLateExp != null)
                m_uiFuseLateExp.value = 0;
            if (m_uiTopExp != null)
                m_uiTopExp.value = 0;
            if (allEquips != null)
            {
                if (allEquips.Count>0)
                {
                    // DefaultEquipShow(0) picks the first item again, and IsEatEquipOrBreakThrough
                    // repeats SetUpEquipInfo before choosing which right-hand panel to show.
                    DefaultEquipShow(0);
                    SetUpEquipInfo();
                    CommonDesigner.SetObjectVisable(m_leftNotHaveEquip, false);
                    IsEatEquipOrBreakThrough(curEquip);
                }
            }
            base.ShowFinished();
        }
        #endregion

        #region 初始化设置装备信息
        /// <summary>
        /// 设置装备信息
        /// </summary>
        private void SetUpEquipInfo()
        {
            // Fills the centre panel from curEquip, which must be non-null here.
            if (m_centerEquipIcon != null)
            {
                SetIcon(m_centerEquipIcon, curEquip.aModelData.icon, null, false);
            }
            SetEquipTag(m_sprTagIcon, curEquip.aModelData);
            if (m_centerEquipiconBg != null)
            {
                SetQualityIcon(m_centerEquipiconBg, curEquip.aModelData.quality);
            }
            if (m_centerEquipNextBreakThroughLevelLabel != null)
            {
                // At the top break-through level the label shows the current level, otherwise the
                // next one; for example, nDevourLevel 3 shows +4 unless 3 is already the top.
                bool maxLevel = m_logic.IsBreakThroughMaxLevel(curEquip);
                if (maxLevel)
                {
                    m_centerEquipNextBreakThroughLevelLabel.text = "+" + curEquip.nDevourLevel.ToString();
                }
                else
                {
                    m_centerEquipNextBreakThroughLevelLabel.text = "+" + (curEquip.nDevourLevel+1).ToString();
                }
            }

            //进度
            float maxExp =  m_logic.GetCurrBreakThroughLevelMaxExp(curEquip);
            // Both bars start at the same ratio, so no preview gap shows until food is picked; for
            // example, 150 experience against a 300 cap gives 0.5 on each bar.
            float factor =(float)curEquip.nDevourExp / maxExp;
            if (m_scorllLabel != null)
            {
                m_scorllLabel.text = curEquip.nDevourExp + "/" + m_logic.GetCurrBreakThroughLevelMaxExp(curEquip);
            }
            if (m_uiTopExp!=null)
            {
                m_uiTopExp.value = factor;
            }
            if (m_uiFuseLateExp!=null)
            {
                m_uiFuseLateExp.value = factor;
            }

            if (m_centerProptyTable != null)
            {
                // Builds one row per property of the current level, and the row callback reads the
                // same list again by index. A null list returns at once, which also skips the
                // table reposition and the reset-button update below.
                List<PropertyRndData> currentEquipPropty = m_logic.GetEquipPropty(curEquip, curEquip.nDevourLevel);
                if (currentEquipPropty == null) return;
                ToolsForUI.ClearPanelList(ref ltEuqipPropItemPanel, UiLogic);
                ToolsForUI.AddPanelList(ref ltEuqipPropItemPanel, m_logic, currentEquipPropty.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_propertyModel.prefab", m_centerProptyTable.transform, CenterPropTalbe);
            }
            if (null != m_centerProptyTable)
            {
                m_centerProptyTable.Reposition();
            }
            // The reset button shows only while at least one food item is picked.
            CommonDesigner.SetObjectVisable(m_infuseResetBtn,m_arrEatEquipSpriteId.Count>0);
        }
        /// <summary>
        /// 中间属性table
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="index"></param>
        void CenterPropTalbe(UiEquipBreakThroughProptyItemPanel aPanel, int index)
        {
            // Each row compares the property at index in the current level's list with the same
            // index at the next level, so both lists must be in the same order; if either list is
            // null, the row is left unset.
            if (aPanel != null)
            {
                List<PropertyRndData> currentEquipPropty = m_logic.GetEquipPropty(curEquip, curEquip.nDevourLevel);
                if (currentEquipPropty == null) return;
                List<PropertyRndData> lastEquipPropty = m_logic.GetEquipPropty(curEquip, curEquip.nDevourLevel + 1);
                if (lastEquipPropty == null) return;
                aPanel.Init();
                aPanel.SetUp(currentEquipPropty[index].prop_id, currentEquipPropty[index].propMax, lastEquipPropty[index].propMax);
            }

        }
        /// <summary>
        /// 点击帮助打开帮助窗口
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_HelpEquipBreakThrough);
        }
        /// <summary>
        /// 初始化种类型选择菜单
        /// </summary>
        private void InitEquipTypes()
        {
            // Items are cleared before being re-added, so reopening the window doesn't duplicate
            // the type entries.
            if (m_EquipType != null)
            {
                m_EquipType.Clear();//清除列表
                m_EquipType.EventCallBack = null;//清除事件	
            }

            for (int i = 0; i < m_logic.ALLEquipTypes.Count; i++)
            {
                // Each entry's data is its index, and ChangeEquipType casts that index to
                // EEquipType, so the order of ALLEquipTypes must match the enum's numbering.
                m_EquipType.AddItem(m_logic.ALLEquipTypes[i], i);//添加一个成员
            }
            m_EquipType.EventCallBack = ChangeEquipType;//设置列表事件
            // The callback is assigned before this selection so that ChangeEquipType is in place
            // if the selection fires it.
            m_EquipType.DirectSelect(0);
            m_EquipType.AddPopUpListDepth(1);//设置列表层级
        }

        /// <summary>
        /// 切换类型
        /// </summary>
        private void ChangeEquipType()
        {
            int iType = 0;
            // If the data isn't an integer string, TryParse leaves iType at 0 and the first type
            // is used.
            int.TryParse(m_EquipType.data.ToString(), out iType);
            Equip = (EEquipType)(iType);
            // The list and panels are refreshed for the new type before the label text changes.
            OnValueChange();
            m_ShowTypeLabel.text = CommonLogicDesigner.GetEquipTypeLabel(Equip);
        }

        /// <summary>
        /// 装备类型改变
        /// </summary>
        private void OnValueChange()
        {
            //刷新左侧列表
            GetAllEquip((int)(Equip));
            // A type switch drops any picked food and pending preview experience. When the result
            // is empty, the previous curEquip remains, but InterfaceDisplay hides the panels that
            // would show it.
            curAddAllExp = 0;
            m_currChooseEuqipParts = (int)Equip;
            if (allEquips.Count>0)
            {
                ChangeSelectEquip();
                m_arrEatEquipSpriteId.Clear();
                UpdateEquipFuseIcon();
            }
            InterfaceDisplay();
           
            if (m_equipListControl!=null)
            {
                m_equipListControl.RefreshCellCount (allEquips.Count,true,true);
            }

        }
        /// <summary>
        /// 切换选中装备
        /// </summary>
        private void ChangeSelectEquip()
        {
            // Always falls back to the first item; callers check that allEquips isn't empty first.
            curEquip = allEquips[0];
            IsEatEquipOrBreakThrough(curEquip);
        }
        /// <summary>
        /// 获得装备列表
        /// </summary>
        /// <param name="Equiptype"></param>
        private void GetAllEquip(int Equiptype)
        {
            // With the toggle on, the logic is asked only for items of this type that can break
            // through.
            allEquips = m_logic.GetAllEquipByTypeAndCanBreakthrough(Equiptype, m_CurrCanBreakThroughToggle.value);
        }
     

        /// <summary>
        /// 是否能突破开关
        /// </summary>
        /// <param name="go"></param>
        void OnClickToggle(GameObject go)
        {
            // Re-filters the current part type after the toggle changes. Like a type switch, it
            // selects the first item and drops picked food; when nothing matches, the old curEquip
            // stays hidden behind the empty-state panels.
            GetAllEquip(m_currChooseEuqipParts);
            if (allEquips.Count>0)
            {
                ChangeSelectEquip();
                m_arrEatEquipSpriteId.Clear();
                UpdateEquipFuseIcon();
            }
            curAddAllExp = 0;
            InterfaceDisplay();
            if (m_centerProptyTable != null)
            {
                m_centerProptyTable.Reposition();
            }
            if (m_equipListControl != null)
            {
                m_equipListControl.RefreshCellCount(allEquips.Count, true, true);
            }
        }
        #endregion

        #region 布置左侧装备列表信息
        /// <summary>
        /// 左侧装备队列设置
        /// </summary>
        void SetLeftEuqipListInfo()
        {
            if (m_equipListControl != null)
            {
                m_equipListControl.EventSetupObj = SetupEquipListObjs;
                m_equipListControl.RefreshCellCount(allEquips.Count, true, true);
            }
        }
        /// <summary>
        /// 安装对象
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        GameObject SetupEquipListObjs(int nIndex)
        {
            // Reuses a cell from the list's queue when one is waiting, and loads the prefab only
            // when the queue is empty.
            GameObject obj = null;
            if (m_equipListControl.CellQueue.Count > 0)
            {
                obj = m_equipListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_EquitmentpartModel.prefab",
                    m_equipListControl.transform);
            }
            if (obj != null)
            {
                //为单个对象赋值
                UiEquipBreakThroughItem aItem = obj.GetComponent<UiEquipBreakThroughItem>();
                if (aItem != null && m_logic != null)
                {
                    aItem.UiLogic = m_logic;
                    aItem.Desitory();//清空东西
                    // Setup receives the item and its nIsCanBreakThrough flag, and SetLabelInfo is
                    // told whether the item is already at its top break-through level.
                    aItem.Setup(allEquips[nIndex], allEquips[nIndex].nIsCanBreakThrough);
                    aItem.SetLabelInfo(m_logic.IsBreakThroughMaxLevel(allEquips[nIndex]));
                    aItem.EventOnClickEquip += OnClickEquip;//添加点击时间
                    //当前选择的时候
                    if (allEquips[nIndex] == curEquip)
                    {
                        // The cell for curEquip is drawn checked and every other cell unchecked,
                        // so the list's highlight follows curEquip after each rebuild.
                        aItem.toggle.Set(true);
                    }
                    else
                    {
                        aItem.toggle.Set(false);
                    }

                }
                return obj;
            }
            // Reached only when neither the queue nor the prefab load produced an object.
            throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
        }
        /// <summary>
        /// 点击装备事件
        /// </summary>
        /// <param name="aEquip"></param>
        /// <param name="item"></param>
        void OnClickEquip(CEquipItemInfo aEquip, UiEquipBreakThroughItem item)
        {
            // Selecting another item discards the food picked for the previous one, since the uid
            // list, the running total and the preview model all belong to curEquip.
            if (allEquips.Count>0&&aEquip!=null)
            {
                curEquip = aEquip;
                //点击后经验条重置
                curAddAllExp = 0;

                m_arrEatEquipSpriteId.Clear();
                IsEatEquipOrBreakThrough(curEquip);
                UpdateEquipFuseIcon();
                // Zeroing nAddExp makes Update stop stepping the bar animation that was running
                // for the previous item.
                nAddExp = 0;
                //重置按钮是否显示
                CommonDesigner.SetObjectVisable(m_infuseResetBtn, !(m_arrEatEquipSpriteId.Count == 0));
            }
        }

        /// <summary>
        /// 是否是吞噬还是突破界面
        /// </summary>
        /// <param name="curEquip"></param>
        void IsEatEquipOrBreakThrough(CEquipItemInfo curEquip)
        {
            // Redraws the centre panel, then lets InterfaceDisplay choose the right-hand state for
            // curEquip.
            SetUpEquipInfo();
            InterfaceDisplay();
        }
        /// <summary>
        /// 界面显示
        /// </summary>
        void InterfaceDisplay()
        {
           
                // Picks one of four states: no items (empty prompts only); the selected item at
                // its top level (food panel with the max-level mark, bars and infuse buttons
                // hidden); an item ready to break through (materials panel); or an item still
                // gaining experience (food panel, with an empty prompt when there are no
                // candidates).
                if (allEquips.Count <= 0)
                {
                    CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, false);
                    CommonDesigner.SetObjectVisable(m_notHaveCanBreakThroughEuqip, true);
                    CommonDesigner.SetObjectVisable(m_leftNotHaveEquip, true);
                    CommonDesigner.SetObjectVisable(m_rightCenterPhagocytosisRoot, false);
                    CommonDesigner.SetObjectVisable(m_rightCenterBrekThroughRoot, false);
                    CommonDesigner.SetObjectVisable(m_TopIconRoot, false);
                    CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, false);
                    CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, false);
                    CommonDesigner.SetObjectVisable(m_uiMaxLevel, false);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_notHaveCanBreakThroughEuqip, false);
                    CommonDesigner.SetObjectVisable(m_leftNotHaveEquip, false);
                    if (curEquip != null)
                    {
                        // The top-level case returns early, so the break-through check below never
                        // runs for such an item.
                        if (m_logic.IsBreakThroughMaxLevel(curEquip))
                        {
                            //显示所有 
                            CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, true);
                            CommonDesigner.SetObjectVisable(m_rightCenterPhagocytosisRoot, true);
                            CommonDesigner.SetObjectVisable(m_rightCenterBrekThroughRoot, false);
                            CommonDesigner.SetObjectVisable(m_uiTopExp, false);
                            CommonDesigner.SetObjectVisable(m_uiFuseLateExp, false);
                            CommonDesigner.SetObjectVisable(m_scorllLabel, false);
                            CommonDesigner.SetObjectVisable(m_TopIconRoot, true);
                            CommonDesigner.SetObjectVisable(m_infuseBtn, false);
                            CommonDesigner.SetObjectVisable(m_oneKeyAddBtn, false);
                            CommonDesigner.SetObjectVisable(m_infuseResetBtn, false);
                            InitBreakThroughCanEatEquipList(true);
                            return;
                        }
                        else
                        {
                            // Below the top level the bars and infuse buttons are shown; in the
                            // food-panel branch the reset button's visibility is set again from
                            // the pick count.
                            CommonDesigner.SetObjectVisable(m_uiTopExp, true);
                            CommonDesigner.SetObjectVisable(m_uiFuseLateExp, true);
                            CommonDesigner.SetObjectVisable(m_scorllLabel, true);
                            CommonDesigner.SetObjectVisable(m_infuseBtn, true);
                            CommonDesigner.SetObjectVisable(m_oneKeyAddBtn, true);
                            CommonDesigner.SetObjectVisable(m_infuseResetBtn, true);
                            CommonDesigner.SetObjectVisable(m_uiMaxLevel, false);
                        }
                    }
                    //是否可以突破
                    if (curEquip != null && m_logic.IsCanBreakThrough(curEquip))
                    {
                        // An item ready to break through shows the materials panel instead of the
                        // food panel, and its material rows are rebuilt for its current level.
                        CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, true);
                        //突破的时候隐藏
                        CommonDesigner.SetObjectVisable(m_rightCenterPhagocytosisRoot, false);
                        //显示突破
                        CommonDesigner.SetObjectVisable(m_rightCenterBrekThroughRoot, true);
                        CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, false);
                        CommonDesigner.SetObjectVisable(m_TopIconRoot, true);
                        BreakThroughMaterialList();
                        if (m_centerProptyTable!=null)
                        {
                            m_centerProptyTable.Reposition();
                        }
                    }
                    else
                    {
                        // canBreakThroughList here is the list from the last fetch;
                        // InitBreakThroughCanEatEquipList below fetches it again and sets the
                        // empty prompt from the fresh result.
                        if (canBreakThroughList.Count > 0)
                        {
                            CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, true);
                            //突破隐藏
                            CommonDesigner.SetObjectVisable(m_rightCenterPhagocytosisRoot, true);
                            CommonDesigner.SetObjectVisable(m_rightCenterBrekThroughRoot, false);
                            CommonDesigner.SetObjectVisable(m_TopIconRoot, true);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_haveCanBreakThroughEuqip, true);
                            CommonDesigner.SetObjectVisable(m_rightCenterPhagocytosisRoot, true);
                            CommonDesigner.SetObjectVisable(m_rightCenterBrekThroughRoot, false);
                            CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, true);
                            CommonDesigner.SetObjectVisable(m_TopIconRoot, true);
                        }
                        CommonDesigner.SetObjectVisable(m_infuseResetBtn, (m_arrEatEquipSpriteId.Count > 0));
                        InitBreakThroughCanEatEquipList(false);
                    }
                }
            
        }
        /// <summary>
        /// 初始化呢突破右方吞噬装备队列组件
        /// </summary>
        void InitBreakThroughCanEatEquipList(bool isMaxLevel=false)
        {
            // The max-level mark is hidden first and shown only in the top-level case, which also
            // empties the food table.
            CommonDesigner.SetObjectVisable(m_uiMaxLevel, false);
            if (isMaxLevel)
            {
                CommonDesigner.SetObjectVisable(m_uiMaxLevel, true);
                CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, false);
                if (m_eatEquipTable != null)
                {
                    m_eatEquipTable.RefreshCellCount(0, true, true);
                }
                return;
            }
            // The candidate list is rebuilt from the logic for curEquip on every call, so the food
            // cells index into the latest list.
            canBreakThroughList.Clear();
            canBreakThroughList = m_logic.GetCanUseBreakThroughEquip(curEquip);
            if (canBreakThroughList == null||canBreakThroughList.Count<=0)
            {
                CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_rightNotHaveEquip, false);
            }
            if (m_eatEquipTable != null)
            {
                m_eatEquipTable.RefreshCellCount(canBreakThroughList.Count, true, true);
            }
        }
        #endregion

        #region 初始化设置吞噬背包信息
        /// <summary>
        /// 装备背包设置
        /// </summary>
        void InitCanUseEquip()
        {
            // Hooks the food-cell builder and sizes the table from the candidate list fetched in
            // Init.
            if (m_eatEquipTable != null)
            {
                m_eatEquipTable.EventSetupObj = SetUpCells;
                m_eatEquipTable.RefreshCellCount(canBreakThroughList.Count, true, true);
            }
        }
        /// <summary>
        /// 设置Cell的显示
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        GameObject SetUpCells(int nIndex)
        {
            // Reuses queued cells the same way as the left list, loading the prefab only when the
            // queue is empty.
            GameObject obj = null;
            if (m_eatEquipTable.CellQueue.Count > 0)
            {
                obj = m_eatEquipTable.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_MaterialModel.prefab",
                    m_eatEquipTable.transform);
            }
            if (obj != null)
            {
                //为单个对象赋值
                UiEquipBreakThroughIconPanel aItem = obj.GetComponent<UiEquipBreakThroughIconPanel>();
                if (aItem != null && m_logic != null)
                {
                    aItem.UiLogic = m_logic;
                    bool bTakeEquip = m_arrEatEquipSpriteId.Contains(canBreakThroughList[nIndex].strUid);
                    aItem.Init();
                    // A cell is drawn selected when its uid is in m_arrEatEquipSpriteId, which
                    // lets a table refresh restore the highlights after one-key add or reset.
                    aItem.SetUp(curEquip, canBreakThroughList[nIndex], !(m_arrEatEquipSpriteId.IndexOf(canBreakThroughList[nIndex].strUid) == -1));
                    // SetUpPower gets the result of comparing this candidate with what is
                    // currently equipped.
                    aItem.SetUpPower(m_logic.ComparePowerWithEquiped(canBreakThroughList[nIndex]));
                    // Assigned with = rather than +=, so a recycled cell holds only this one
                    // handler.
                    aItem.EventOnClickEquip = OnClickCanEatEquip;//添加点击事件
                }
                return obj;
            }
            throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
        }
        /// <summary>
        /// 点击能够吞噬的装备事件
        /// </summary>
        /// <param name="aEquip"></param>
        /// <param name="aPanel"></param>
        void OnClickCanEatEquip(CEquipItemInfo aEquip, UiEquipBreakThroughIconPanel aPanel)
        {
            // Clicks on a food cell toggle its pick; bAdd false lets a second click remove it.
            OnClickEquipModel(aEquip,aPanel,false);
        }
        /// <summary>
        /// 选中装备
        /// </summary>
        /// <param name="aEquip">装备对象</param>
        /// <param name="panel">当前点击panel</param>
        /// <param name="bAdd">是否加号点击</param>
        void OnClickEquipModel(CEquipItemInfo aEquip, UiEquipBreakThroughIconPanel panel, bool bAdd)
        {
            // Toggles one food item. An unpicked uid is added if the preview isn't at its top
            // level and the experience fits. A picked uid is removed unless the call comes from
            // one-key add (bAdd true), which only ever adds.
            if (aEquip == null)
                return;
            if (m_arrEatEquipSpriteId.IndexOf(aEquip.strUid) == -1)
            {
                if (m_uiLaterParam.IsMaxLevel())
                {
                    m_logic.MoudlePlay.ShowNotice(90173183);
                    return;
                }
                // The running total is raised before the check so that CanAddFuseExp sees it with
                // this item included, and it is lowered again if the item is refused. For a 300
                // cap, 100 current and 250 already picked, an 80 item gives 430; the 350 before it
                // already reaches 300, so the item is refused.
                int addExp = m_logic.GetEquipBreakDevourExp(aEquip);
                curAddAllExp += addExp;
                if (!m_uiLaterParam.CanAddFuseExp(addExp, curAddAllExp + curEquip.nDevourExp))
                {
                    curAddAllExp -= addExp;
                    m_logic.MoudlePlay.ShowNotice(90173369);
                    return;
                }

                m_arrEatEquipSpriteId.Add(aEquip.strUid);
                if (panel != null)
                {
                    panel.SelectThisEquip(true);
                }
                // The bar animation gets the same amount as the running total, so the two stay in
                // step.
                AddFuseExp(m_logic.GetEquipBreakDevourExp(aEquip));
            }
            else if (!bAdd)
            {
                // Removal subtracts the same experience and animates the bar backwards with a
                // negative amount.
                m_arrEatEquipSpriteId.Remove(aEquip.strUid);
                if (panel != null)
                {
                    panel.SelectThisEquip(false);
                }
                int removeExp = m_logic.GetEquipBreakDevourExp(aEquip);
                curAddAllExp -= removeExp;
                AddFuseExp(-m_logic.GetEquipBreakDevourExp(aEquip));
            }
            CommonDesigner.SetObjectVisable(m_infuseResetBtn, m_arrEatEquipSpriteId.Count>0);
        }
        #endregion

        #region 吞噬管理方法
        /// <summary>
        /// 更新装备与装备基础经验值模板
        /// </summary>
        private void UpdateEquipFuseIcon()
        {
            // Creates both models on first use and otherwise re-points them at curEquip, which
            // resets their experience to its stored value; curEquip must be non-null.
            if (m_uiCurrEquipParam == null)
            {
                m_uiCurrEquipParam = new UiEquipParamModel(curEquip);
            }
            else
            {
                m_uiCurrEquipParam.SetUp(curEquip);
            }
            if (m_uiLaterParam == null)
            {
                m_uiLaterParam = new UiEquipParamModel(curEquip);
            }
            else
            {
                m_uiLaterParam.SetUp(curEquip);
            }
        }
        /// <summary>
        /// 吞噬经验操作。
        /// </summary>
        /// <param name="nFuseExp"></param>
        private void AddFuseExp(int nFuseExp)
        {
            // nAddExp is the amount still to animate. New picks add to it while an animation runs,
            // and the step size is recomputed from the new total.
            nAddExp += nFuseExp;

            if (nFuseExp != 0)
            {
                // The step grows with how many full levels are pending, capped at nMaxMultiple.
                // With nMaxExp 250 and 600 pending, beishu is 2 and each step is ceil(250 × 0.21)
                // = 53; with 100 pending it is ceil(2.5) = 3.
                float beishu = (int)(Mathf.Abs(nAddExp) / m_uiLaterParam.nMaxExp);
                int cha = Mathf.Abs(nAddExp);
                beishu = beishu > nMaxMultiple ? nMaxMultiple : beishu;
                fAddProValue = Mathf.CeilToInt(m_uiLaterParam.nMaxExp * (fExpAddSpeed + beishu * fMultipleScale));
                // The sign follows the pending total, so removals drain the bar.
                if (nAddExp < 0)
                {
                    fAddProValue = -fAddProValue;
                }

            }
            // When nothing was pending before this call, the first step runs at once; otherwise
            // Update carries on the animation already under way. AddFuseExp(0) from reset also
            // lands here and just redraws the bars.
            if (nAddExp == nFuseExp)
            {
                UpdateEquipExpPro(null);
            }
        }
        public void Update()
        {
            // Does nothing until a pick leaves experience pending; each call then moves the
            // preview by one step.
            if (nAddExp == 0 || fAddProValue == 0)
            {
                return;
            }
            else
            {
                UpdateEquipExpPro(null);
            }
        }
        /// <summary>
        /// 停止不必要的经验新规投入动效。
        /// </summary>
        private void ClearFuseAddExpAnimator()
        {
            // Zeroing nAddExp is what stops Update; the timer stop covers callbacks registered
            // under objEatItem.
            nAddExp = 0;
            TimeCallBack.StopAllSelf(objEatItem);
        }
        /// <summary>
        /// 定时设置值。
        /// </summary>
        /// <param name="p"></param>
        private void UpdateEquipExpPro(object p)
        {
            // Moves a full step while at least one remains, otherwise the remainder, and then ends
            // the animation. With 100 pending and a step of 63, the first call adds 63 and the
            // second adds 37.
            int steps = 0;
            if (Mathf.Abs(nAddExp) >= Mathf.Abs(fAddProValue))
            {
                nAddExp -= fAddProValue;
                steps = fAddProValue;
            }
            else
            {
                steps = nAddExp;
                nAddExp = 0;
                TimeCallBack.StopAllSelf(objEatItem);
            }
            // Only the preview model changes; m_uiCurrEquipParam keeps the confirmed value for the
            // top bar.
            m_uiLaterParam.AddExp(steps);
            UpdateProgress();
        }
        /// <summary>
        /// 更新进度条。
        /// </summary>
        private void UpdateProgress()
        {
            // A preview already at its top level shows a full bar and a max/max label.
            if (m_uiLaterParam.IsMaxLevel())
            {
                if (m_uiTopExp != null)
                {
                    m_uiTopExp.value = m_uiCurrEquipParam.nNowExp / m_uiCurrEquipParam.nMaxExp;
                }
                if (m_uiFuseLateExp != null)
                {
                    m_uiFuseLateExp.value = m_uiLaterParam.nMaxLevelExp / m_uiLaterParam.nMaxLevelExp;
                }
                if (m_scorllLabel != null)
                {
                    m_scorllLabel.text = m_uiLaterParam.nMaxLevelExp + "/" + m_uiLaterParam.nMaxLevelExp;
                }
            }
            else
            {
                if (m_uiTopExp != null)
                {
                    m_uiTopExp.value = m_uiCurrEquipParam.nNowExp / m_uiCurrEquipParam.nMaxExp;
                }
                if (m_uiFuseLateExp != null)
                {
                    // The preview model wraps its experience into the level range, so once the
                    // picked total reaches the cap, the bar is pinned full instead of drawn from
                    // the wrapped value. For a 300 cap, 100 current and 250 added, nNowExp is 50
                    // but the bar shows 300/300.
                    if (m_uiLaterParam.nAddExp + m_uiCurrEquipParam.nNowExp >= m_uiLaterParam.nMaxExp)
                    {
                        m_uiFuseLateExp.value = m_uiLaterParam.nMaxExp / m_uiLaterParam.nMaxExp;
                    }
                    else
                    {
                        m_uiFuseLateExp.value = m_uiLaterParam.nNowExp / m_uiLaterParam.nMaxExp;
                    }
                }

                if (m_scorllLabel != null)
                {
                    if (m_uiLaterParam.nAddExp + m_uiCurrEquipParam.nNowExp >= m_uiLaterParam.nMaxExp)
                    {
                        m_scorllLabel.text = m_uiLaterParam.nMaxExp + "/" + m_uiLaterParam.nMaxExp;
                    }
                    else
                    {
                        m_scorllLabel.text = m_uiLaterParam.nNowExp + "/" + m_uiLaterParam.nMaxExp;
                    }
                }
            }
        }
        #endregion
        #region 突破消耗材料

        /// <summary>
        /// 突破物品列表
        /// </summary>
        void BreakThroughMaterialList()
        {
            // Rebuilds one row per required material for curEquip's current level; OnSetupMaterial
            // fetches the same list again by index for each row.
            if (m_tableMaterials != null)
            {
                List<IdAndIntValue> creteria = m_logic.GetCurrBreakThroughMaterial(curEquip);
                ToolsForUI.ClearPanelList(ref ltEquipConsumeMaterials, UiLogic);
                ToolsForUI.AddPanelList(ref ltEquipConsumeMaterials, m_logic, creteria.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_itemModel.prefab", m_tableMaterials.transform,
                    OnSetupMaterial);
            }
            if (null != m_tableMaterials)
            {
                m_tableMaterials.Reposition();
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        void OnSetupMaterial(UiEffectItemPanel aPanel, int nIndex)
        {
            // A row whose item id is missing from the item table keeps its click event but gets no
            // item data; its effect is switched off in every case.
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            List<IdAndIntValue> creteria = m_logic.GetCurrBreakThroughMaterial(curEquip);
            ItemBaseData data = null;
            AData<ItemBaseData>.Dict.TryGetValue(creteria[nIndex].nID, out data);
            if (data != null)
            {
                aPanel.SetItemData(data, creteria[nIndex].nValue);
            }
            aPanel.SetEffectActive(false);
        }
        #endregion

        #region 按钮操作
        /// <summary>
        /// 点击突破装设计按钮操作
        /// </summary>
        /// <param name="go"></param>
        void OnClickBreakThrough(GameObject go)
        {
            // Materials are checked locally before sending; the result comes back through
            // EventRefreshEquipBreakInfo to EquipBreakThroughCallBack.
            if (!m_logic.IsCurrBreakThroughMaterialEnough(curEquip))
            {
                m_logic.MoudlePlay.ShowNotice(90173181);
                return;
            }
            m_logic.SendEqiupBreakThrough(curEquip);
        }
        /// <summary>
        /// 点击注入吞噬装备操作
        /// </summary>
        void OnClickInfuse(GameObject go)
        {

            // An empty pick list is refused with a notice. Otherwise the target's uid and all
            // picked uids are sent, and the reply arrives as EventRefreshEquipExp in
            // EquipEatCallBack.
            if (m_arrEatEquipSpriteId.Count <= 0)
            {
                m_logic.MoudlePlay.ShowNotice(90173178);
                return;
            }
            m_logic.SendEatEqip(curEquip.strUid, m_arrEatEquipSpriteId);
        }
        /// <summary>
        /// 一键添加装备按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickOneKeyAddEquip(GameObject go)
        {
            // Refused when the preview is already at its top level; the null check covers the case
            // where no item was ever selected, since the models are created only on selection.
            if (m_uiLaterParam != null && m_uiLaterParam.IsMaxLevel())
            {
                m_logic.MoudlePlay.ShowNotice(90098075);
                return;
            }
            List<CEquipItemInfo> keyAddCanUseEquip = m_logic.OnKeyAddCanUseEatEquip(curEquip);
            if (keyAddCanUseEquip.Count <= 0)
            {
                m_logic.MoudlePlay.ShowNotice(90173419);
                return;
            }
            // Earlier picks are dropped first, so the result is the logic's suggested set as far
            // as CanAddFuseExp accepts it. Each refused item shows its notice and the loop moves
            // on.
            OnClickResetEquip(null);
            for (int i = 0; i < keyAddCanUseEquip.Count; i++)
            {
                if (keyAddCanUseEquip[i] != null)
                {
                    // The panel is null and bAdd is true, so nothing is deselected here, and the
                    // highlights come from the table refresh below.
                    OnClickEquipModel(keyAddCanUseEquip[i], null, true);
                }
            }
            if (m_eatEquipTable != null)
            {
                m_eatEquipTable.Refresh();
            }
            CommonDesigner.SetObjectVisable(m_infuseResetBtn, m_arrEatEquipSpriteId.Count!=0);
        }
        /// <summary>
        /// 重置装备吞噬队列
        /// </summary>
        /// <param name="go"></param>
        private void OnClickResetEquip(GameObject go)
        {

            // Clears the picks, the running total and any running animation, and restores the
            // preview model to the item's stored experience; AddFuseExp(0) then redraws the bars
            // with no pending gap.
            curAddAllExp = 0;
            ClearFuseAddExpAnimator();
            m_arrEatEquipSpriteId.Clear();
            if (m_eatEquipTable != null)
            {
                m_eatEquipTable.Refresh();
            }
            if (m_uiLaterParam != null)
            {
                m_uiLaterParam.InitExp();
            }
            AddFuseExp(0);
            CommonDesigner.SetObjectVisable(m_infuseResetBtn, m_arrEatEquipSpriteId.Count != 0);
        }
        #endregion

        #region 默认选中第一装备，选中装备操作，吞噬装备动画及EFFECT处理

        /// <summary>
        /// 默认选择第一个装备
        /// </summary>
        /// <param name="index"></param>
        void DefaultEquipShow(int index)
        {
            // Indexes out of range leave curEquip unchanged.
            if (allEquips!=null && index>=0 && index < allEquips.Count)
            {
                curEquip = allEquips[index];
            }
        }
        /// <summary>
        /// 吞噬装备特效播放
        /// </summary>
        /// <param name="aEquip"></param>
        void EquipEatCallBack(CEquipItemInfo aEquip)
        {
            // The effect plays for any reply, but state changes only when the reply is for the
            // selected item. Its new experience is copied in, and the view is rebuilt three
            // seconds later so the effect shows first.
            PlayEquipFuseEffect();
            if (curEquip.strUid == aEquip.strUid)
            {
                curEquip.nDevourExp = aEquip.nDevourExp;
                m_arrEatEquipSpriteId.Clear();
                TimeCallBack.BeginForNormalCallBack(this, 3f, TurnToNextStage);
            }
        }
        /// <summary>
        /// 突破特效播放
        /// </summary>
        /// <param name="aEquip"></param>
        void EquipBreakThroughCallBack(CEquipItemInfo aEquip)
        {
            //延迟0.5秒播放突破特效
            TimeCallBack.BeginForNormalCallBack(this, 0.5f, PlayEquipBreakEffect);

            // curEquip is replaced by the reply's object, so the centre reads the new level. The
            // effect starts at half a second and the rebuild follows at two seconds; both timers
            // are owned by this and are cancelled in Release.
            if (curEquip.strUid == aEquip.strUid)
            {
                curEquip = aEquip;
                TimeCallBack.BeginForNormalCallBack(this, 2, TurnToNextStage);

            }
        }
        /// <summary>
        /// 下一步
        /// </summary>
        void TurnToNextStage(object target)
        {
            // Refetches the list so that consumed or no longer matching items drop out, keeps the
            // selection when it is still listed, and scrolls the left list to it.
            curAddAllExp = 0;
            CommonDesigner.SetObjectVisable(m_infuseResetBtn,m_arrEatEquipSpriteId.Count!=0);
            GetAllEquip(m_currChooseEuqipParts);
            int count = 0;
            if (allEquips.Count > 0)
            {
                #region 突破时候还要查看当前选择的装备是否还在列表中
                // If curEquip isn't found, the code falls back to the first item, whose index 0
                // matches count's default; the loop keeps the last index whose uid matches.
                if (!allEquips.Contains(curEquip))
                {
                    curEquip = allEquips[0];
                }
                else
                {
                    for (int i = 0; i < allEquips.Count; i++)
                    {
                        if (curEquip.strUid == allEquips[i].strUid)
                        {
                            count = i;
                        }
                    }
                }
                #endregion
            }
            // Everything after this rebuilds from curEquip: both models, the left list, the
            // candidate list and the panels, and finally a reset that redraws the bars with no
            // picks.
            m_arrEatEquipSpriteId.Clear();
            if (m_uiCurrEquipParam != null)
            {
                m_uiCurrEquipParam.SetUp(curEquip);
            }
            if (m_uiLaterParam != null)
            {
                m_uiLaterParam.SetUp(curEquip);
            }
            if (m_equipListControl != null)
            {
                //设置装备个数刷新左侧列表
                m_equipListControl.RefreshCellCount(allEquips.Count, true, true);
                //到达选中的装备
                m_equipListControl.GotoIndex(count);
            }
            canBreakThroughList.Clear();
            canBreakThroughList = m_logic.GetCanUseBreakThroughEquip(curEquip);
            if (m_eatEquipTable != null)
            {
                m_eatEquipTable.RefreshCellCount(canBreakThroughList.Count, true, true);
            }
            IsEatEquipOrBreakThrough(curEquip);
            //点击后经验条重置
            OnClickResetEquip(null);
            // The effect anchors are hidden again once the rebuilt view is shown.
            CommonDesigner.SetObjectVisable(m_uiEquipFuseTraPoint, false);
            CommonDesigner.SetObjectVisable(m_uiBreakThroughTraPoint, false);

        }
        /// <summary>
        /// 播放吞噬特效
        /// </summary>
        public void PlayEquipFuseEffect()
        {
            // Shows the anchor and activates its UiEffectLoadPanel if one is attached;
            // TurnToNextStage hides the anchor again later.
            CommonDesigner.SetObjectVisable(m_uiEquipFuseTraPoint, true);
            if (m_uiEquipFuseTraPoint != null)
            {
                if (m_uiEquipFuseTraPoint.GetComponent<UiEffectLoadPanel>()!= null)
                {
                    UiEffectLoadPanel panel = m_uiEquipFuseTraPoint.GetComponent<UiEffectLoadPanel>();
                    panel.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 播放突破特效升级特效
        /// </summary>
        public void PlayEquipBreakEffect(object target)
        {
            // Runs from the half-second timer set in EquipBreakThroughCallBack, so its object
            // argument is ignored.
            CommonDesigner.SetObjectVisable(m_uiBreakThroughTraPoint, true);
            if (m_uiBreakThroughTraPoint != null)
            {
                if (m_uiBreakThroughTraPoint.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel panel = m_uiBreakThroughTraPoint.GetComponent<UiEffectLoadPanel>();
                    panel.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 释放特效
        /// </summary>
        public void ReleaseEffect()
        {
            // Hides both anchors and releases any effect loaded on them.
            CommonDesigner.SetObjectVisable(m_uiEquipFuseTraPoint, false);
            CommonDesigner.SetObjectVisable(m_uiBreakThroughTraPoint, false);
            if (m_uiEquipFuseTraPoint != null)
            {
                if (m_uiEquipFuseTraPoint.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel panel = m_uiEquipFuseTraPoint.GetComponent<UiEffectLoadPanel>();
                    panel.Release();
                }
            }
            if (m_uiBreakThroughTraPoint != null)
            {
                if (m_uiBreakThroughTraPoint.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel panel = m_uiBreakThroughTraPoint.GetComponent<UiEffectLoadPanel>();
                    panel.Release();
                }
            }
        }
        #endregion
        #region Release
        /// <summary>
        /// 释放数据
        /// </summary>
        public override void Release()
        {
            // Reverses Init. The pick list is set to null here and recreated only in Init, so Init
            // must run before this is called again.
            m_arrEatEquipSpriteId.Clear();
            m_arrEatEquipSpriteId = null;
            m_uiCurrEquipParam = null;
            m_uiLaterParam = null;
            curEquip = null;
            m_currChooseEuqipParts = 0;
            curAddAllExp = 0;
            ClearFuseAddExpAnimator();
            // Cancels the delayed TurnToNextStage and effect calls, which were registered with
            // this as their owner.
            TimeCallBack.StopAllSelf(this);
            if (m_CurrCanBreakThroughToggle != null)
            {
                m_CurrCanBreakThroughToggle.value =false;
            }
            ToolsForUI.ClearPanelList(ref ltEquipConsumeMaterials, m_logic);
            ToolsForUI.ClearPanelList(ref ltEuqipPropItemPanel, m_logic);
            // These match the subscriptions made in Init.
            m_logic.MoudlePlay.LogicEquipBreakThrough.EventRefreshEquipExp -= EquipEatCallBack;
            m_logic.MoudlePlay.LogicEquipBreakThrough.EventRefreshEquipBreakInfo -= EquipBreakThroughCallBack;
            //经验条重置
            if (m_uiFuseLateExp != null)
                m_uiFuseLateExp.value = 0;
            if (m_uiTopExp != null)
                m_uiTopExp.value = 0;
            ReleaseEffect();

            base.Release();
        }
        #endregion
        #region  属性类
        /// <summary>
        /// 装备属性模型
        /// </summary>
        class UiEquipParamModel
        {
            /// <summary>
            /// Starts from the item's stored experience with no added amount.
            /// </summary>
            public UiEquipParamModel(CEquipItemInfo _aEquipModel)
            {
                SetUp(_aEquipModel);
            }
            /// <summary>
            /// 初始化模型。
            /// </summary>
            /// <param name="_aEquipModel"></param>
            public void SetUp(CEquipItemInfo _aEquipModel)
            {
                // Order matters: bMaxLevel is set before UpdateMaxExp reads it, and nNowExp is set
                // before UpdateMaxExp compares it with the item's stored experience.
                aEquipModel = _aEquipModel;
                InitMaxLevel();
                nNowExp = aEquipModel.nDevourExp;
                UpdateMaxExp();
                InitExp();
            }
            /// <summary>
            /// 初始化经验属性。
            /// </summary>
            public void InitExp()
            {
                // Drops any preview experience and returns the model to the item's stored
                // experience.
                nNowExp = aEquipModel.nDevourExp;
                nAddExp = 0;
                UpdateMaxExp();
            }
            /// <summary>
            /// 增加经验。
            /// </summary>
            /// <param name="exp"></param>
            public void AddExp(int exp)
            {
                // nNowExp is kept within one level's range by wrapping: adding 250 to 100 with a
                // 300 cap gives 350, then 50. nAddExp keeps the unwrapped total, which
                // UpdateProgress uses to tell that the cap was reached.
                nNowExp += exp;
                nAddExp += exp;
                // UpdateMaxExp uses the item's stored level, which doesn't change here, so nMaxExp
                // stays the same and the loop only subtracts until the value is below the cap.
                while (nNowExp >= nMaxExp)
                {
                    nNowExp -= nMaxExp;
                    if (IsMaxLevel())
                    {
                        nMaxLevelExp = nMaxExp;
                    }
                    if (!UpdateMaxExp())
                        break;
                }
                // Negative values wrap the other way: removing 250 from that 50 gives -200, then
                // 100, the starting value.
                while (nNowExp < 0)
                {
                    if (!UpdateMaxExp())
                        break;
                    nNowExp += nMaxExp;
                }
            }
            /// <summary>
            /// 升级时刷新进度条经验。
            /// </summary>
            /// <returns></returns>
            private bool UpdateMaxExp()
            {
                // Reads the cap for the item's stored break-through level. Returns false when the
                // item has no equip data, which ends the wrapping loops in AddExp.
                EquipBaseData aEquipData = null;
                // In the top-level case nMaxExp is left as it was. nMaxLevelExp is read from the
                // level table only while nNowExp equals the stored experience; otherwise nNowExp
                // is pulled back to it. The final check then copies nMaxExp into nMaxLevelExp.
                if (bMaxLevel)
                {
                    aEquipData = aEquipModel.aModelData.equip;
                    if (aEquipData != null)
                    {
                        if (nNowExp == aEquipModel.nDevourExp)
                        {
                            nMaxLevelExp = aEquipData.GetEquipCurrEquipBreakThroughLevelExp(aEquipModel.nDevourLevel);
                        }
                        else
                        {
                            nNowExp = aEquipModel.nDevourExp;
                        }
                    }
                }
                else
                {
                    aEquipData = aEquipModel.aModelData.equip;
                    if (aEquipData != null)
                    {
                        nMaxExp = aEquipData.GetEquipCurrEquipBreakThroughLevelExp(aEquipModel.nDevourLevel);
                    }
                }
                if (IsMaxLevel())
                {
                    nMaxLevelExp = nMaxExp;
                }
                return (aEquipData != null);
            }
            /// <summary>
            /// 设定当前最高级。
            /// </summary>
            private void InitMaxLevel()
            {
                // The item is at its top level once its level reaches the breakthrough array's
                // length; for a length of 5, level 5 counts as the top. Without equip data, the
                // previous flag is kept.
                EquipBaseData aEquipData = aEquipModel.aModelData.equip;
                if (aEquipData != null)
                {
                    bMaxLevel = aEquipModel.nDevourLevel >= aEquipData.breakthrough.Length;
                }

            }
            /// <summary>
            /// 判断当前装备是否为该所在突破等级最高级。
            /// </summary>
            /// <returns></returns>
            public bool IsMaxLevel()
            {
                // Repeats the test from InitMaxLevel on each call, and returns false when there is
                // no equip data.
                EquipBaseData aEquipData = aEquipModel.aModelData.equip;
                if (aEquipData != null)
                {
                    return (aEquipModel.nDevourLevel >= aEquipData.breakthrough.Length);
                }
                return false;
            }
            /// <summary>
            /// 当前要增加的经验是否能加
            /// </summary>
            /// <returns></returns>
            public bool CanAddFuseExp(int nNowAddExp, int nAllExp)
            {
                // nAllExp already includes nNowAddExp, so the last test refuses an item exactly
                // when the experience before it had reached the cap: nNowAddExp <= nAllExp -
                // nMaxExp is the same as nAllExp - nNowAddExp >= nMaxExp. An item that crosses the
                // cap is allowed, and any item after it is refused. A zero-experience item passes
                // while the item is below its top level.
                if (nNowAddExp == 0 && !IsMaxLevel())
                {
                    return true;
                }
                if (nAllExp < nMaxExp)
                {
                    return true;
                }
                if (nNowAddExp <= nAllExp - nMaxExp)
                    return false;
                return true;
            }
            /// <summary>
            /// Experience within the current level, kept in range by the wrapping in AddExp.
            /// </summary>
            public float nNowExp;
            public float nMaxExp;//最大经验条
            public CEquipItemInfo aEquipModel;//装备数据模块
            public bool bMaxLevel;//判断吞噬玩是否为突破最高等级
            public float nAddExp;//当前吞噬增加的数值
            public float nMaxLevelExp;//突破到下一级所需经验
            public float nAllExp;//当前装备总经验值
        }
        #endregion
    }
}
