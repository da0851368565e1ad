/*
 * Drives a collection-suit screen: a paged bottom list of suits and a right-hand detail area for
 * the selected suit. Init caches the logic object, the system's suit list and the current suit,
 * then subscribes to the collection system's list, upgrade, devour and recast events. ShowFinished
 * fills the list with only the suits that are unlocked, fully collected and have nothing left to
 * activate. It then selects the current suit and scrolls to its page. Each event handler plays a
 * matching effect and redraws the right side, and Release removes those subscriptions and clears
 * the pooled child panels.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiEquipCollectionSystemDesigner : NGUIDesignerBase
    {
        #region  UI Display

        [SerializeField]
        [Header("问号按钮")]
        public GameObject questionBtn;
        [SerializeField]
        [Header("套装标签ListControl")]
        public RENLABEXListControl SuitListControl;
        [SerializeField]
        [Header("已解锁Root")]
        public GameObject unLockRoot;
        [SerializeField]
        [Tooltip("右侧属性信息ScrollView")]
        public UIScrollView m_uiRightScrollView;

        [SerializeField]
        [Header("右侧整体大Table")]
        public UITable rightTable;
        [SerializeField]
        [Header("当前等级属性Table")]
        public UITable starPropTable;
        [SerializeField]
        [Header("下一级属性Table")]
        public UITable objectPropTable;
        [SerializeField]
        [Header("右侧套装名称")]
        public UILabel suitName;
        [SerializeField]
        [Header("右侧套装战力")]
        public UILabel suitGSValue;
        [SerializeField]
        [Header("升级根节点")]
        public GameObject upgradeRoot;
        [SerializeField]
        [Header("全部收集可熔炼或升级说明")]
        public GameObject allCollectionTips;
        [SerializeField]
        [Header("已达最大藏品等级Obj")]
        public GameObject maxObj;

        [Header("新添加挂点")]
        [SerializeField]
        [Header("帮助按钮")]
        public GameObject helpBtn;
        [SerializeField]
        [Header("向左切换按钮")]
        public GameObject buttomLeftBtn;
        [SerializeField]
        [Header("向右切换按钮")]
        public GameObject buttomRightBtn;
        [SerializeField]
        [Tooltip("左边箭头按钮红点")]
        GameObject btnLeftRedPoint;
        [SerializeField]
        [Tooltip("右边箭头按钮红点")]
        GameObject btnRightRedPoint;
        [SerializeField]
        [Header("当前等级属性Root")]
        public GameObject curLevelPropRoot;
        [SerializeField]
        [Header("下一级属性Root")]
        public GameObject nextLevelPropRoot;
        [SerializeField]
        [Header("熔炼经验条Label")]
        public UILabel expLabel;
        [SerializeField]
        [Header("熔炼经验条Slider")]
        public UISlider expSlider;
        [SerializeField]
        [Header("熔炼按钮")]
        public GameObject rongLianBtn;
        [SerializeField]
        [Header("右下角升级Root")]
        public GameObject upGradeRoot;
        [SerializeField]
        [Header("套装升级需求道具Table")]
        public UITable upGradeNeedGoodsTable;
        [SerializeField]
        [Header("套装升级按钮")]
        public GameObject upGradeBtn;
        [SerializeField]
        [Header("重铸特效")]
        public Transform suitCZEffect;
        [SerializeField]
        [Header("升级特效")]
        public Transform suitSJEffect;
        [SerializeField]
        [Header("吞噬特效")]
        public Transform suitTSEffect;
        [SerializeField]
        [Header("重铸按钮")]
        public GameObject recastBtn;
        [SerializeField]
        [Header("熔炼按钮红点")]
        public GameObject rongLianBtnRedPoint;
        [SerializeField]
        [Header("套装升级按钮红点")]
        public GameObject upGradeBtnRedPoint;
        [SerializeField]
        [Header("已重铸Root")]
        public GameObject yiChongZhuRoot;
        [SerializeField]
        [Header("未重铸Root")]
        public GameObject weiChongZhuRoot;

        #endregion

        #region Logic

        /// <summary>
        /// Cast from UiLogic in Init; every later method reaches the collection system through it,
        /// so UiLogic must be a UiEquipCollectionSystemLogic and Init must run before any handler.
        /// </summary>
        UiEquipCollectionSystemLogic m_iLogic;
        /// <summary>
        /// Pooled property rows for the current star level, rebuilt on every redraw and cleared in
        /// Release.
        /// </summary>
        List<UiSuitItemPropertyPanel> m_starPropList = null;
        /// <summary>
        /// Pooled property rows for the next star level, filled only while the suit is not at full
        /// level.
        /// </summary>
        List<UiSuitItemPropertyPanel> m_nextStarPropList = null;
        /// <summary>
        /// Pooled item panels that show what an upgrade costs, filled by AddUpgradeNeedGoods.
        /// </summary>
        List<UiCommonSmallItemPanel>  m_ltLevelUpConsumeItemPanel = null;
        /// <summary>
        /// 当前选中的套装Item
        /// </summary>
        CCollectionSystemSuitItem m_curSuitItem;
        /// <summary>
        /// 当前系统所有的套装列表
        /// </summary>
        List<CCollectionSystemSuitItem> m_curSuitList;
        //当前页码
        private int m_curShowPage = 0;
        //一行显示条数
        private int m_rowNum = 4;
        //最大页码
        private int m_maxShowPage = 0;
        //能显示在上边的套装
        private List<CCollectionSystemSuitItem> m_mList;
        #endregion

        #region UI Designer Logic

        #region Base
        /// <summary>
        /// Hides all three effect roots first, so nothing from a previous opening is visible, and
        /// then caches state. InitEvent comes after the cast because the event handlers and the
        /// click callbacks use m_iLogic.
        /// </summary>
        public override void Init()
        {
            CommonDesigner.SetObjectVisable(suitCZEffect, false);
            CommonDesigner.SetObjectVisable(suitSJEffect, false);
            CommonDesigner.SetObjectVisable(suitTSEffect, false);
            m_iLogic = UiLogic as UiEquipCollectionSystemLogic;
            // This is the system's full list, which is the source that SetSuitListInfo filters
            // into m_mList on first show.
            m_curSuitList = m_iLogic.SystemInfo.CollectionSystemSuitList;
            m_curSuitItem = m_iLogic.GetCurSuitInfo();
            InitEvent();
            base.Init();
        }

        /// <summary>
        /// The cell setup callback is assigned before SetSuitListInfo, so it is in place when the
        /// list control is asked to refresh its cells.
        /// </summary>
        public override void ShowFinished()
        {
            if (SuitListControl != null)
            {
                SuitListControl.EventSetupObj = OnSetupSuitCell;
            }
            SetSuitListInfo(m_curSuitList);
            // Selecting the cached suit fills the right side before the list is scrolled.
            OnClickSuitItem(m_curSuitItem);

            if (m_mList != null)
            {
                // The page number is 1-based. If the suit is at index 5 with 4 per row, the page
                // is 5/4+1 = 2 and GotoIndexPage(1) is called. If the suit was filtered out,
                // IndexOf gives -1, and -1/4 truncates to 0, which gives page 1 and
                // GotoIndexPage(0).
                var tempIndex = m_mList.IndexOf(m_curSuitItem);
                m_curShowPage = tempIndex / m_rowNum + 1;
                GotoIndexPage(m_curShowPage - 1);
            }

            base.ShowFinished();
        }
        /// <summary>
        /// 滑动到指定页面
        /// </summary>
        /// <param name="pageIndex">指定的页码</param>
        void GotoIndexPage(int pageIndex)
        {
            // The argument goes to the scroll view unchanged. ShowFinished passes the page index
            // minus one, while the arrow buttons pass -1 or +1. The flag is false only when the
            // argument is 0.
            if (SuitListControl != null && SuitListControl.m_uiScrollView != null)
            {
                SuitListControl.m_uiScrollView.ChangePageByNowPage(pageIndex, pageIndex == 0 ? false : true);
            }
            // The arrow red dots depend on m_curShowPage, so they are recomputed after every page
            // change.
            RefreshBtnRedPoint();
        }

        /// <summary>
        /// 刷新左右箭头的红点
        /// </summary>
        public void RefreshBtnRedPoint()
        {
            // Before the first SetSuitListInfo, m_mList is null, so both dots keep their current
            // state.
            if (m_mList == null)
                return;

            // This is a ceiling division. With 4 per row, 9 suits give 2+1 = 3 pages, 8 suits give
            // 2 pages, and an empty list gives 0 pages.
            m_maxShowPage = m_mList.Count % m_rowNum == 0 ? m_mList.Count / m_rowNum : m_mList.Count / m_rowNum + 1;

            bool isShowLeftRedPoint = false;
            bool isShowRightRedPoint = false;
            for (int i = 0; i < m_mList.Count; i++)
            {
                // The left dot looks only at suits on earlier pages. On page 3 with 4 per row,
                // those are indices 0 to 7. Once a match is found, the !isShowLeftRedPoint test
                // fails and the later indices fall through to the right-side check.
                if (m_curShowPage > 1 && i < (m_curShowPage - 1) * m_rowNum && !isShowLeftRedPoint)
                {
                    if (m_mList[i].DevourSuitIsRed)
                    {
                        isShowLeftRedPoint = true;
                    }
                }
                else
                {
                    // The right dot looks only at indices at or beyond the end of the current
                    // page, and only when a later page exists. On page 2 of 3 with 10 suits, that
                    // is indices 8 and 9. Suits on the current page never light either dot.
                    if (m_curShowPage < m_maxShowPage && i >= m_curShowPage * m_rowNum && !isShowRightRedPoint)
                    {
                        if (m_mList[i].DevourSuitIsRed)
                        {
                            isShowRightRedPoint = true;
                        }
                    }
                }
            }
            // Both dots are always written, so a dot that was lit earlier turns off when no suit
            // qualifies any more.
            CommonDesigner.SetObjectVisable(btnLeftRedPoint, isShowLeftRedPoint);
            CommonDesigner.SetObjectVisable(btnRightRedPoint, isShowRightRedPoint);
        }

        #endregion
        #region Event
        /// <summary>
        /// Every += on the collection system here has a matching -= in Release. The two lists must
        /// be changed together, or handlers stay attached after the screen closes.
        /// </summary>
        public void InitEvent()
        {   //事件注册
            ToolsForUI.AddClickEvent(questionBtn, OnClickQuestionBtn);
            ToolsForUI.AddClickEvent(helpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(buttomLeftBtn, OnClickButtomLeftBtn);
            ToolsForUI.AddClickEvent(buttomRightBtn, OnClickButtomRightBtn);
            ToolsForUI.AddClickEvent(rongLianBtn, OnClickRongLianBtn);
            ToolsForUI.AddClickEvent(upGradeBtn, OnClickUpgradeBtn);
            ToolsForUI.AddClickEvent(recastBtn, OnClickRecastBtn);
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventRefreshSuitList += SetSuitListInfo;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitUpgrade += SuitUpgradeRefresh;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitDevour += SuitDevourRefresh;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitRecast += SuitRecastRefresh;
        }
        /// <summary>
        /// 点击问号按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickQuestionBtn(GameObject go)
        {
            // Opens the suit property tips for this screen's system type. The boolean is passed as
            // it stands.
            m_iLogic.MoudlePlay.LogicCollectionSystem.UiSuitPropTipsLogic.Open(m_iLogic.SystemInfo.SystemType, false);
        }
        /// <summary>
        /// 点击帮助按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickHelpBtn(GameObject go)
        {
            // Opens the shared explanation window with a fixed text id.
            m_iLogic.MoudlePlay.UICommonExplainLogic.Open(95000149);
        }

        public void OnClickButtomLeftBtn(GameObject go)
        {
            // Pages are 1-based, so the left arrow does nothing on page 1. Otherwise the page
            // drops by one and the scroll view is told to move by -1.
            if (m_curShowPage - 1 >= 1)
            {
                m_curShowPage = m_curShowPage - 1;
                GotoIndexPage(-1);
            }
        }

        public void OnClickButtomRightBtn(GameObject go)
        {
            // The limit m_maxShowPage is last set by RefreshBtnRedPoint. With an empty list it is
            // 0, so the right arrow never moves.
            if (m_curShowPage + 1 <= m_maxShowPage)
            {
                m_curShowPage = m_curShowPage + 1;
                GotoIndexPage(1);
            }
        }

        public void OnClickRongLianBtn(GameObject go)
        {
            // The smelting flow lives in the collection bag opened by the logic object; this
            // screen only refreshes when it gets events back.
            m_iLogic.OpenCollectionSystemBag();
        }

        /// <summary>
        /// 点击套装升级按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickUpgradeBtn(GameObject go)
        {
            // The cost check is done on the client first. If the goods are short, a notice is
            // shown and no request is sent.
            if (!m_curSuitItem.JudgeUpgradeNeedGoodsIsEnough())
            {
                m_iLogic.MoudlePlay.ShowNotice(90090148);
                return;
            }
            // Only the request is sent here. Any redraw comes through the handlers that InitEvent
            // subscribed.
            m_iLogic.MoudlePlay.LogicCollectionSystem.SendCEmboitementUpLevel2305(m_iLogic.SystemInfo.SystemType, m_curSuitItem.SuitId);
        }
        /// <summary>
        /// 点击重铸按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickRecastBtn(GameObject go)
        {
            // No check is made on the client. The recast button is shown only for suits in the
            // wait-recast state, see SetRightSuitInfo.
            m_iLogic.MoudlePlay.LogicCollectionSystem.SendCEmboitementRecast2441(m_iLogic.SystemInfo.SystemType, m_curSuitItem.SuitId);
        }
        /// <summary>
        /// 重铸刷新
        /// </summary>
        public void SuitRecastRefresh(CCollectionSystemSuitItem aSuitInfo)
        {
            // The effect is started before the redraw. SetRightSuitInfo also makes the pushed suit
            // the selection on this screen, but not in m_iLogic.CurSuitInfo.
            PlayCZBigEffect();
            SetRightSuitInfo(aSuitInfo);
        }
        /// <summary>
        /// 吞噬刷新
        /// </summary>
        public void SuitDevourRefresh(CCollectionSystemSuitItem aSuitInfo)
        {
            // Same pattern as recast, using the devour effect.
            PlayTSBigEffect();
            SetRightSuitInfo(aSuitInfo);
        }
        /// <summary>
        /// 升级刷新
        /// </summary>
        public void SuitUpgradeRefresh(CCollectionSystemSuitItem aSuitInfo, bool IsUpgrade = false)
        {
            // The IsUpgrade flag plays no part here; every call plays the upgrade effect and
            // redraws.
            PlaySJBigEffect();
            SetRightSuitInfo(aSuitInfo);
        }


        #endregion

        #region Set UI Info

        /// <summary>
        /// 设置套装列表
        /// </summary>
        /// <param name="suitList"></param>
        public void SetSuitListInfo(List<CCollectionSystemSuitItem> suitList, bool Isreposition = true)
        {
            // m_mList is created once and then cleared and refilled, so the list cells, which
            // index into it, always match the latest filter. Null entries are skipped. A suit is
            // kept only if it is unlocked, fully collected and CheckHasCanActive reports nothing
            // to activate.
            if(m_mList == null)
            {
                m_mList = new List<CCollectionSystemSuitItem>();
            }
            m_mList.Clear();
            if (suitList != null)
            {
                for(int i = 0; i < suitList.Count; i++)
                {
                    if (suitList[i] != null)
                    {
                        if (suitList[i].IsUnLock && suitList[i].IsAllCollected && !m_iLogic.MoudlePlay.LogicCollectionSystem.CheckHasCanActive(suitList[i]))
                        {
                            m_mList.Add(suitList[i]);
                        }
                    }
                }
            }
            if(SuitListControl != null)
            {
                // The cell count comes from the filtered list, not the full list. Isreposition
                // defaults to true, so event-driven refreshes reposition too.
                SuitListControl.RefreshCellCount(m_mList.Count, Isreposition);
                SuitListControl.Refresh(false);
            }
            // The page count and the dots are recomputed for the new list. m_curShowPage itself is
            // left as it is.
            RefreshBtnRedPoint();
        }
        /// <summary>
        /// 设置右侧套装信息
        /// </summary>
        public void SetRightSuitInfo(CCollectionSystemSuitItem suitInfo)
        {
            // A null suit hides only the unlocked root. m_curSuitItem keeps the previous suit.
            if (suitInfo == null)
            {
                CommonDesigner.SetObjectVisable(unLockRoot, false);
                return;
            }
            // Stored here so that the upgrade button, the recast button and AddUpgradeNeedGoods
            // act on the suit being shown.
            m_curSuitItem = suitInfo;
            CommonDesigner.SetObjectVisable(unLockRoot, suitInfo.IsUnLock);
            CommonDesigner.SetObjectVisable(maxObj, suitInfo.IsFullLevel);
            CommonDesigner.SetObjectVisable(yiChongZhuRoot, suitInfo.IsRecast);
            CommonDesigner.SetObjectVisable(weiChongZhuRoot, !suitInfo.IsRecast);
            if (suitInfo.IsUnLock == true)
            {
                if (suitName != null && suitInfo.SuitData != null)
                {
                    suitName.text = CTools.GetTextByStrID(suitInfo.SuitData.suit_name);
                }
                if (suitGSValue != null)
                {
                    // The power label shows DevourGSValue, not a value worked out on this screen.
                    suitGSValue.text = suitInfo.DevourGSValue.ToString();
                }
                if (suitInfo.IsAllCollected == true)
                {
                    CommonDesigner.SetObjectVisable(curLevelPropRoot, true);
                    CommonDesigner.SetObjectVisable(nextLevelPropRoot, !suitInfo.IsFullLevel);
                    CommonDesigner.SetObjectVisable(allCollectionTips, false);
                    // Both property lists are read, for the current star and for star+1, even at
                    // full level. The next list is used only when IsFullLevel is false.
                    List<IdAndIntValue> tempCurProp = suitInfo.SuitData.UpGradeAddProp(suitInfo.SuitStar);
                    List<IdAndIntValue> tempNextProp = suitInfo.SuitData.UpGradeAddProp(suitInfo.SuitStar + 1);
                    if (starPropTable != null && tempCurProp != null && tempCurProp.Count > 0)
                    {
                        //模型根节点预先处理
                        ToolsForUI.ClearPanelList(ref m_starPropList, m_iLogic);
                        // Old rows are removed first, and then one row is loaded per property and
                        // filled by index from tempCurProp. The final true argument marks these as
                        // current-level rows.
                        ToolsForUI.AddPanelList(ref m_starPropList, m_iLogic, tempCurProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_SiutLevelModel.prefab",
                                                starPropTable.transform, delegate (UiSuitItemPropertyPanel item, int idx)
                        {
                            // 模型与父节点的绑定
                            item.UiLogic = m_iLogic;
                            // 初始化模型
                            item.Init();
                            item.SetData(0, tempCurProp[idx].nID, tempCurProp[idx].nValue, Property_Type.Level, true);
                        });
                        // UITable needs Reposition after children are added, or the new rows
                        // overlap.
                        starPropTable.Reposition();
                    }
                    if (suitInfo.IsFullLevel == false && objectPropTable != null && tempNextProp != null && tempNextProp.Count > 0)
                    {
                        //模型根节点预先处理
                        ToolsForUI.ClearPanelList(ref m_nextStarPropList, m_iLogic);
                        // Same pooled rebuild for the next level, with false as the final
                        // argument.
                        ToolsForUI.AddPanelList(ref m_nextStarPropList, m_iLogic, tempNextProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_SiutLevelModel.prefab",
                                                objectPropTable.transform, delegate (UiSuitItemPropertyPanel item, int idx) {
                            // 模型与父节点的绑定
                            item.UiLogic = m_iLogic;
                            // 初始化模型
                            item.Init();                            
                            item.SetData(0, tempNextProp[idx].nID, tempNextProp[idx].nValue, Property_Type.Level, false);
                        });
                        objectPropTable.Reposition();
                    }
                }
                else
                {
                    // When collection is incomplete, both property areas are hidden. The tip shown
                    // here is turned off again by the reset below unless the suit is in the
                    // not-activated state.
                    CommonDesigner.SetObjectVisable(curLevelPropRoot, false);
                    CommonDesigner.SetObjectVisable(nextLevelPropRoot, false);                    
                    CommonDesigner.SetObjectVisable(allCollectionTips, true);
                }
                if (rightTable != null)
                {
                    // The outer table is repositioned after the inner tables, so its layout uses
                    // their new sizes.
                    rightTable.Reposition();
                }
                // All bottom controls are reset to hidden, and then exactly one state branch below
                // turns on the ones it needs.
                CommonDesigner.SetObjectVisable(expSlider, false);
                CommonDesigner.SetObjectVisable(rongLianBtn, false);
                CommonDesigner.SetObjectVisable(upGradeRoot, false);
                CommonDesigner.SetObjectVisable(allCollectionTips, false);
                CommonDesigner.SetObjectVisable(recastBtn, false);
                //未激活, 提示未激活
                if (suitInfo.SuitState == CollecionSuit_State.COLLECTION_NOT_ACTIVATED)
                {
                    // In the not-activated state, the tip is shown and recast stays hidden.
                    CommonDesigner.SetObjectVisable(allCollectionTips, true);
                    CommonDesigner.SetObjectVisable(recastBtn, false);
                    var tipStr = string.Empty;
                    // suit_eat[0] is compared with the role level and suit_eat[1] with the peak
                    // level, so suit_eat needs at least two entries. The first unmet requirement
                    // picks the text. If both are met, tipStr stays empty and the label is
                    // cleared.
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < suitInfo.SuitData.suit_eat[0])
                    {
                        tipStr = CTools.GetTextByStrID(90200526, suitInfo.SuitData.suit_eat[0]);
                    }
                    else if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < suitInfo.SuitData.suit_eat[1])
                    {
                        tipStr = CTools.GetTextByStrID(90200527, suitInfo.SuitData.suit_eat[1]);
                    }
                    // allCollectionTips is dereferenced here without a null test. The tip text
                    // goes into the UILabel on its first child.
                    if (allCollectionTips.transform.childCount > 0)
                    { 
                        allCollectionTips.transform.GetChild(0).GetComponent<UILabel>().text = tipStr;
                    }
                }
                //待重铸
                else if (suitInfo.SuitState == CollecionSuit_State.COLLECTION_WAIT_RECAST)
                {
                    CommonDesigner.SetObjectVisable(expSlider, false);
                    CommonDesigner.SetObjectVisable(allCollectionTips, false);
                    // In the wait-recast state, only the recast button is shown. The experience
                    // bar and the tip stay hidden.
                    CommonDesigner.SetObjectVisable(recastBtn, true);
                }
                else
                {
                    // The experience bar appears only for a suit that is collected, recast and
                    // below full level. Otherwise the branch below hides all three controls.
                    if (suitInfo.IsAllCollected == true && suitInfo.IsRecast == true && suitInfo.IsFullLevel == false)
                    {
                        if (expLabel != null)
                        {
                            // The label reads stored experience over the need for the current
                            // star. For example, 30 and 100 give "30/100" and a slider value of
                            // 0.3.
                            expLabel.text = suitInfo.EmboitementExp.ToString() + "/" + suitInfo.SuitData.RongLianNeedExp(suitInfo.SuitStar).ToString();
                        }
                        if (expSlider != null)
                        {
                            expSlider.value = (float)suitInfo.EmboitementExp / (float)suitInfo.SuitData.RongLianNeedExp(suitInfo.SuitStar);
                        }
                        // Below the need, the smelt button is shown. At or above it, for example
                        // 100/100, the upgrade root and its cost items are shown instead.
                        if (suitInfo.EmboitementExp < suitInfo.SuitData.RongLianNeedExp(suitInfo.SuitStar))//如果经验不满足当前等级升级条件
                        {
                            CommonDesigner.SetObjectVisable(expSlider, true);
                            CommonDesigner.SetObjectVisable(rongLianBtn, true);
                            CommonDesigner.SetObjectVisable(upGradeRoot, false);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(expSlider, true);
                            CommonDesigner.SetObjectVisable(rongLianBtn, false);
                            CommonDesigner.SetObjectVisable(upGradeRoot, true);
                            AddUpgradeNeedGoods();//添加升级需要的道具
                        }
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(expSlider, false);
                        CommonDesigner.SetObjectVisable(rongLianBtn, false);
                        CommonDesigner.SetObjectVisable(upGradeRoot, false);
                    }
                    // The smelt button's red dot follows the state alone, apart from whether the
                    // button itself is visible.
                    if (suitInfo.SuitState == CollecionSuit_State.COLLECTION_CAN_RONGLIAN)
                    {
                        CommonDesigner.SetObjectVisable(rongLianBtnRedPoint, true);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(rongLianBtnRedPoint, false);
                    }
                    // The upgrade red dot is lit only in the can-upgrade state.
                    if (suitInfo.SuitState == CollecionSuit_State.COLLECTION_CAN_UPLEVEL)
                    {
                        CommonDesigner.SetObjectVisable(upGradeBtnRedPoint, true);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(upGradeBtnRedPoint, false);
                    }
                }
            }
            if (m_uiRightScrollView != null)
            {
                // Content height changes with the suit, so the right scroll view is reset after
                // every redraw.
                m_uiRightScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// 添加道具出来
        /// </summary>
        void AddUpgradeNeedGoods()
        {
            // Reads m_curSuitItem, which SetRightSuitInfo has just set. The goods list is for the
            // current star, which is the cost of the next upgrade.
            List<IdAndIntValue> arrSoulUpgradeNeed = m_curSuitItem.SuitData.UpGradeNeedGoods(m_curSuitItem.SuitStar);
            if (upGradeNeedGoodsTable != null && arrSoulUpgradeNeed != null && arrSoulUpgradeNeed.Count > 0)
            {
                int length = arrSoulUpgradeNeed.Count;
                ToolsForUI.ClearPanelList(ref m_ltLevelUpConsumeItemPanel, m_iLogic);
                // One small item panel is loaded per cost entry and filled from the same index in
                // arrSoulUpgradeNeed.
                ToolsForUI.AddPanelList(ref m_ltLevelUpConsumeItemPanel, UiLogic, length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", 
                                        upGradeNeedGoodsTable.transform, delegate (UiCommonSmallItemPanel item, int idx) {
                    // 模型与父节点的绑定
                    item.UiLogic = UiLogic;
                    // 初始化模型
                    item.Init();
                    item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                    ItemBaseData itemData = null;
                    // An id missing from ItemBaseData.Dict leaves that panel without item data.
                    if (ItemBaseData.Dict.TryGetValue(arrSoulUpgradeNeed[idx].nID, out itemData))
                    {
                        item.SetItemData(itemData, arrSoulUpgradeNeed[idx].nValue);
                    }
                });
                upGradeNeedGoodsTable.Reposition();
            }
        }

        /// <summary>
        /// The list control calls this for each visible cell. nIndex must be inside m_mList, whose
        /// count was given to RefreshCellCount.
        /// </summary>
        private GameObject OnSetupSuitCell(int nIndex)
        {
            GameObject gObj = null;
            if (SuitListControl != null)
            {
                // Recycled cells from CellQueue are used first. The prefab is loaded only when the
                // queue is empty.
                if (SuitListControl.CellQueue.Count > 0)
                {
                    gObj = SuitListControl.CellQueue.Dequeue();
                }
            }
            if (gObj == null)
            {
                gObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_Main_DownModel.prefab", SuitListControl.transform);
            }
            if (gObj != null)
            {
                UiCollectionSuitItemPanel itemPanel = gObj.GetComponent<UiCollectionSuitItemPanel>();
                // A cell without UiCollectionSuitItemPanel is removed, and null is returned to the
                // control.
                if (itemPanel == null)
                {
                    UiLogic.RemovePanel(gObj);
                    return null;
                }
                itemPanel.UiLogic = UiLogic;
                itemPanel.Init();
                itemPanel.SetData(m_mList[nIndex]);
                // The handler is reassigned on every setup, so a recycled cell binds its new suit
                // and this designer.
                itemPanel.EventClickSuitItem = OnClickSuitItem;
            }
            return gObj;
        }
        /// <summary>
        /// 点击套装Item
        /// </summary>
        public void OnClickSuitItem(CCollectionSystemSuitItem aSuitInfo)
        {
            // Null clicks are ignored, and the right side keeps the previous suit.
            if (aSuitInfo == null)
            {
                return;
            }
            if (m_iLogic.CurSuitInfo != aSuitInfo)
            {
                // The selection is written back to the logic object, so code reading CurSuitInfo
                // there sees the clicked suit.
                m_iLogic.CurSuitInfo = aSuitInfo;
            }
            m_curSuitItem = aSuitInfo;
            SetRightSuitInfo(aSuitInfo);
        }

        #endregion

        #region  Other Public Func

        /// <summary>
        /// The effect root is made visible, and then the panel is turned off and on, so a repeated
        /// event goes through activation again even when the effect is already showing.
        /// </summary>
        void PlayCZBigEffect()
        {
            CommonDesigner.SetObjectVisable(suitCZEffect, true);
            if (suitCZEffect != null && suitCZEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel effectLoadPanel = suitCZEffect.GetComponent<UiEffectLoadPanel>();
                effectLoadPanel.SetActive(false);
                effectLoadPanel.SetActive(true);
            }
        }
        void PlaySJBigEffect()
        {
            CommonDesigner.SetObjectVisable(suitSJEffect, true);
            if (suitSJEffect != null && suitSJEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel effectLoadPanel = suitSJEffect.GetComponent<UiEffectLoadPanel>();
                effectLoadPanel.SetActive(false);
                effectLoadPanel.SetActive(true);
            }
        }
        void PlayTSBigEffect()
        {
            CommonDesigner.SetObjectVisable(suitTSEffect, true);
            if (suitTSEffect != null && suitTSEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel effectLoadPanel = suitTSEffect.GetComponent<UiEffectLoadPanel>();
                effectLoadPanel.SetActive(false);
                effectLoadPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Hides all three effect roots and releases any UiEffectLoadPanel found on them. Release
        /// calls it.
        /// </summary>
        public void ReleaseEffect()
        {
            CommonDesigner.SetObjectVisable(suitCZEffect, false);
            CommonDesigner.SetObjectVisable(suitSJEffect, false);
            CommonDesigner.SetObjectVisable(suitTSEffect, false);
            if (suitCZEffect != null && suitCZEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitCZEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
            if (suitSJEffect != null && suitSJEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitSJEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
            if (suitTSEffect != null && suitTSEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                suitTSEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        #endregion       

        /// <summary>
        /// Clears the three pooled panel lists, removes the four subscriptions made in InitEvent,
        /// and releases the list control's cells. It then drops the selected suit and the effects,
        /// and calls base.Release last.
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_starPropList, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_nextStarPropList, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltLevelUpConsumeItemPanel, m_iLogic);
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventRefreshSuitList -= SetSuitListInfo;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitUpgrade -= SuitUpgradeRefresh;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitDevour -= SuitDevourRefresh;
            m_iLogic.MoudlePlay.LogicCollectionSystem.EventSuitRecast -= SuitRecastRefresh;
            if (SuitListControl != null)
            {
                SuitListControl.Release(UiLogic);
            }
            m_curSuitItem = null;
            ReleaseEffect();
            base.Release();
        }

        #endregion
    }
}
