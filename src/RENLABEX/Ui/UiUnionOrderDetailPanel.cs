/*
 * Shows the detail view of one union order: the remaining help count, the order's expiry
 * countdown, one panel per cargo item to supply, and the fixed and random reward icons. Init
 * caches the UiUnionOrderLogic and wires the four buttons to its Send methods. SetupOrderCargo
 * reads UnionOrderInfo from that logic, resets every state root, then lets SetOrderCurState show
 * the controls for the current order state. Update then redraws the adventure or expiry countdown
 * about once per second. Release clears the created panels, stops the timers and removes the three
 * UI effects loaded during display.
 */
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiUnionOrderDetailPanel : NGUIPanelBase
    {
        #region 成员参数

        [SerializeField]
        [TooltipAttribute("帮助剩余次数")]
        private UILabel m_uiLabelHelpCount;

        [SerializeField]
        [TooltipAttribute("订单剩余时间")]
        private UILabel m_uiLabelLastTime;

        [SerializeField]
        [TooltipAttribute("订单物资table")]
        private UITable m_uiTabelOrderCargo;

        [SerializeField]
        [TooltipAttribute("放弃资助")]
        private UIButton m_uiBtnGiveupOrder;

        [SerializeField]
        [TooltipAttribute("完成资助")]
        private UIButton m_uiBtnFinishOrder;

        [SerializeField]
        [TooltipAttribute("完成资助红点")]
        private RenlabexUISprite m_uiSpriteFinishRedPoint;

        [SerializeField]
        [TooltipAttribute("完成资助bg")]
        private RenlabexUISprite m_uiSpriteFinishOrderBg;

        [SerializeField]
        [TooltipAttribute("探险奖励tabel")]
        private UITable m_uiTabelOrderReward;

        [SerializeField]
        [TooltipAttribute("放弃和完成资助按钮root")]
        private Transform m_traBtnRoot;

        [SerializeField]
        [TooltipAttribute("剩余次数信息")]
        private Transform m_traLastTime;

        [Header("探宝相关")]
        [SerializeField]
        [TooltipAttribute("探宝倒计时")]
        private Transform m_traTreasureDownCount;

        [SerializeField]
        [TooltipAttribute("倒计时进度条")]
        private UIProgressBar m_uiProgressTreasureDownCount;

        [SerializeField]
        [TooltipAttribute("倒计时label")]
        private UILabel m_uiLabelTreasureDownCount;

        [SerializeField]
        [TooltipAttribute("加速按钮")]
        private UIButton m_uiBtnAcelerate;

        [SerializeField]
        [TooltipAttribute("探险特效")]
        private Transform m_traAdventureEffect;

        [Header("收取回报")]
        [SerializeField]
        [TooltipAttribute("收取回报按钮")]
        private UIButton m_uiBtnGetReward;

        [Header("已领取root")]
        [SerializeField]
        [TooltipAttribute("已领取root")]
        private Transform m_traReceivedRoot;

        [Header("界面特效")]
        [SerializeField]
        [TooltipAttribute("合约结束特效")]
        private Transform m_traOrderFinishEffect;

        [SerializeField]
        [TooltipAttribute("完成合约特效特效")]
        private Transform m_traOrderFinishCargoEffect;


        /// <summary>
        /// Cached cast of UiLogic set in Init; almost every method checks it for null before use,
        /// so a panel whose UiLogic is not a UiUnionOrderLogic stays inert.
        /// </summary>
        private UiUnionOrderLogic         m_iUiLogic;

        private TimeCallBack.Timer                  m_uiLastTimer = new TimeCallBack.Timer();
        /// <summary>
        /// The three effect flags are passed by ref to LoadUiEffect and later to RemoveUiEffect
        /// with the same effect id, so each load and its removal share one flag.
        /// </summary>
        private bool AdventureEffectKey;

        private bool OrderFinishEffectKey;

        private bool OrderFinishCargoEffectKey;

        /// <summary>
        /// Drives the one-shot delay after an adventure completes; it is stopped before each
        /// restart and again in RemoveEffect and Release.
        /// </summary>
        private TimeCallBack.Timer                  m_uiEffectTimer = new TimeCallBack.Timer();


        //订单物资显示物品
        private int                                 m_nCheckTime = 1;
        private List<UiCommonSmallItemPanel>        m_ltCommonRewardItem;
        private List<UiCommonSmallItemPanel>        m_ltCommonRandomRewardItem;

        private List<UiUnionOrderItemPanel>         m_ltUiUnionOrderItemPanel;

        private List<CAdventureSupportOfferItemInfo>m_ltOrderOfferItemInfo;

        private CUnionOrderInfo                     m_aUnionOrderInfo;
        /// <summary>
        /// Index of the selected cargo item, -1 meaning none; Release resets it so the first item
        /// is selected again the next time cargo is set up.
        /// </summary>
        private int                                 m_nSelectIndex = -1;

        /// <summary>
        /// Absolute expiry tick of the order in the same millisecond units as CTools.TickCount,
        /// read from OrderDownCount; m_nOrderTickCount is the tick of the last expiry redraw.
        /// </summary>
        private int                                 m_nOrerDownCount = 0;
        private int                                 m_nOrderTickCount = 0;


        private GameObject                          m_objEffect;
        /// <summary>
        /// Tick of the last adventure countdown redraw, used by Update to throttle
        /// SetAdventureTime.
        /// </summary>
        private int                                 m_nCurTickCount = 0;

        /// <summary>
        /// Delays filling in the random rewards until their reveal effect has started; stopped on
        /// each refresh so only the latest fill runs.
        /// </summary>
        private TimeCallBack.Timer                  m_uiOrderRandomRedwardTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Adventure deadline tick and total adventure time in seconds, cached by
        /// SetTresureDownCount for SetAdventureTime to recompute progress.
        /// </summary>
        int  nAdventureDownCount = 0;
        int nAdventureTime = 0;
        #endregion

        #region 初始化
        public UiUnionOrderDetailPanel()
        {
        }

        /// <summary>
        /// UiLogic must already be assigned when Init runs, or m_iUiLogic stays null and the setup
        /// and button methods do nothing.
        /// </summary>
        public override void Init()
        {
            if (UiLogic!=null)
            {
                m_iUiLogic = (UiUnionOrderLogic)UiLogic;
            }

            if (m_uiBtnGiveupOrder != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnGiveupOrder.gameObject, OnClickGiveup);
            }

            if (m_uiBtnFinishOrder != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnFinishOrder.gameObject, OnClickFinish);
            }

            if (m_uiBtnAcelerate !=null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnAcelerate.gameObject, OnClickAccelerate);
            }

            if (m_uiBtnGetReward != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnGetReward.gameObject, OnClickGetReward);
            }

            // Hides every state root so nothing shows until a state is applied.
            SetDefalutOrderState();

            base.Init();
        }

        /// <summary>
        /// Hides every root that only one order state uses; SetOrderCurState calls it first, so
        /// each state starts from a blank view and turns on only its own parts.
        /// </summary>
        private void SetDefalutOrderState()
        {
            if (m_traBtnRoot!=null)
            {
                m_traBtnRoot.gameObject.SetActive(false);
            }

            if (m_traTreasureDownCount!=null)
            {
                m_traTreasureDownCount.gameObject.SetActive(false);
            }

            if (m_uiBtnGetReward!=null)
            {
                m_uiBtnGetReward.gameObject.SetActive(false);
            }

            if (m_traReceivedRoot!=null)
            {
                m_traReceivedRoot.gameObject.SetActive(false);
            }

            if (m_traAdventureEffect!=null)
            {
                m_traAdventureEffect.gameObject.SetActive(false);
            }

            if (m_traOrderFinishEffect != null)
            {
                m_traOrderFinishEffect.gameObject.SetActive(false);
            }

            if (m_traOrderFinishCargoEffect != null)
            {
                // The cargo-finish effect is hidden through CommonDesigner.SetObjectVisable rather
                // than SetActive, matching how SetFinishOrderEffectifo shows it.
                CommonDesigner.SetObjectVisable(m_traOrderFinishCargoEffect.gameObject, false);
            }

        }
        #endregion

        #region 设置界面显示
        /// <summary>
        /// Entry point for filling the panel: refreshes the help count and expiry label, applies
        /// the current order state, then creates one cargo panel per entry of ltOrderOfferItemInfo.
        /// </summary>
        public void SetupOrderCargo(List<CAdventureSupportOfferItemInfo> ltOrderOfferItemInfo)
        {
            if (null!= m_iUiLogic)
            {
                // The reset runs again here so a panel reused for another order does not keep the
                // previous state's roots visible.
                SetDefalutOrderState();

                //设置界面
                m_aUnionOrderInfo = m_iUiLogic.UnionOrderInfo;
                if (null!=m_aUnionOrderInfo&&null!=m_aUnionOrderInfo.aUnionAdventureOrderInfo)
                {
                    RefreshHelpCount();
                   //设置订单剩余时间
                    if (m_uiLabelLastTime != null)
                    {
                        m_nOrerDownCount = m_aUnionOrderInfo.aUnionAdventureOrderInfo.OrderDownCount;
                        SetOrderDownCount();
                    }
                }

                //设置订单状态
                SetOrderCurState(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);


                //初始化物品
                if (m_uiTabelOrderCargo!=null&&null!= ltOrderOfferItemInfo)
                {
                    // Stored before AddPanelList runs because OnSetOrderCargo reads this list by
                    // index for every created panel.
                    this.m_ltOrderOfferItemInfo = ltOrderOfferItemInfo;
                    // AddPanelList creates or reuses one cargo panel per item under the cargo
                    // table and calls OnSetOrderCargo for each with its index; Reposition then
                    // lays the table out again.
                    ToolsForUI.AddPanelList(ref m_ltUiUnionOrderItemPanel,
                    UiLogic, ltOrderOfferItemInfo.Count,
                     "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseDetailsWindow_IconModel.prefab",
                     m_uiTabelOrderCargo.transform, OnSetOrderCargo);
                    m_uiTabelOrderCargo.Reposition();
                }
            }
        }

          //订单过期时间的定时器
        void SetOrderDownCount()
        {
            // Stamped before the check so Update waits another m_nCheckTime seconds before the
            // next redraw.
            m_nOrderTickCount = CTools.TickCount();
            int nPastTime = m_nOrerDownCount - CTools.TickCount();

            if (nPastTime/1000.0<=0)
            {
                if (null!= m_iUiLogic)
                {
                    m_iUiLogic.Close();
                }
            }
            else
            {
                if (m_uiLabelLastTime != null)
                {
                    //显示剩余时间
                    m_uiLabelLastTime.text = CTools.Get00_00_00TimeFormat(m_nOrerDownCount - CTools.TickCount());
                }
            }
        }

        /// <summary>
        /// Shows remaining help requests as left/total, where total is the template's seek_help_num
        /// plus the VIP bonus. For example, 3 plus 2 gives 5; with 5 already requested, left is 0
        /// and "0/5" is drawn with the 0 in NGUI color markup.
        /// </summary>
        void RefreshHelpCount()
        {
            if (m_uiLabelHelpCount!=null&&null!= m_aUnionOrderInfo)
            {
                //设置剩余帮助数量
                int nHelpedNum = m_aUnionOrderInfo.aUnionAdventureOrderInfo.nReqHelpNum;
                int nHelpNum = m_aUnionOrderInfo.UnionOrderTempData.seek_help_num + CTools.GetVipPrivilege().eachadven_forhelp;
                int nLeftCount = nHelpNum - nHelpedNum;


                string iStr = string.Empty;
                if (nLeftCount<=0)
                {
                    // Colour markup is used only when no requests are left, including a negative
                    // count if more were requested than allowed.
                    iStr = "[c][fe4366]{0}[-][/c]/{1}";
                }
                else
                {
                    iStr = "{0}/{1}";
                }

                m_uiLabelHelpCount.text = string.Format(iStr, nLeftCount, nHelpNum);
            }
        }

        /// <summary>
        /// Loads and shows the cargo-finish effect; the logic calls it from outside this panel,
        /// since no method here calls it.
        /// </summary>
        public void SetFinishOrderEffectifo()
        {
            if (m_traOrderFinishCargoEffect != null)
            {
                this.LoadUiEffect(91101084, m_traOrderFinishCargoEffect.transform, ref OrderFinishCargoEffectKey);
                CommonDesigner.SetObjectVisable(m_traOrderFinishCargoEffect.gameObject, true);
            }
        }

        /// <summary>
        /// Applies one order state to the view after hiding all state roots and the expiry info.
        /// IsFirst false is used when the state changes while the panel is open, so the completed
        /// adventure plays its transition first.
        /// </summary>
        public void SetOrderCurState(E_OrderState eState, bool IsFirst = true)
        {
            SetDefalutOrderState();

            // The expiry info is turned back on only for the Finished and Voild states, the two
            // states in which Update keeps the expiry countdown running.
            if (m_traLastTime != null) { m_traLastTime.gameObject.SetActive(false); }

            if (m_aUnionOrderInfo!=null&&null!= m_aUnionOrderInfo.aUnionAdventureOrderInfo)
            {
                switch (eState)
                {
                    // Received: shows the received root, plays the finish effect and marks every
                    // cargo panel as finished.
                    case E_OrderState.E_Order_Received:
                        //已领取的状态
                        if (m_traReceivedRoot != null) { m_traReceivedRoot.gameObject.SetActive(true); }
                        //播放完成领取订单的特效
                        if (m_traOrderFinishEffect != null)
                        {
                            this.LoadUiEffect(91101085, m_traOrderFinishEffect.transform, ref OrderFinishEffectKey);
                            m_traOrderFinishEffect.gameObject.SetActive(true);
                        }
                        RefreshFinishedCargoState();
                        break;
                    // AdventureSeek: shows the countdown root and draws the first frame; Update
                    // keeps it moving afterwards.
                    case E_OrderState.E_Order_AdventureSeek:
                        if (m_traTreasureDownCount != null) { m_traTreasureDownCount.gameObject.SetActive(true); }
                        SetTresureDownCount();
                        break;
                    // Finished: shows the give up and finish buttons with the finish button
                    // enabled; Voild shows the same buttons with finish greyed out and not
                    // clickable.
                    case E_OrderState.E_Order_Finished:
                        if (m_traBtnRoot != null) { m_traBtnRoot.gameObject.SetActive(true); }
                        if (m_traLastTime != null) { m_traLastTime.gameObject.SetActive(true); }
                        SetFinishState(true);
                        break;
                    case E_OrderState.E_Order_AdventureComplend:
                        if (!IsFirst)
                        {
                            // Transition path. It keeps the countdown visible at a full bar, plays
                            // the adventure effect, and after a delay of 1 on m_uiEffectTimer
                            // hides both, shows the reward button and reveals the random rewards.
                            if (m_traAdventureEffect!=null&&m_traTreasureDownCount!=null)
                            {
                                // The timer is stopped before restarting so a callback pending
                                // from an earlier state change does not also run.
                                TimeCallBack.StopAllSelf(m_uiEffectTimer);

                                m_traTreasureDownCount.gameObject.SetActive(true);
                                TimeCallBack.DelegateNormalCallBack Decall =
                                                        delegate (object obj)
                                                        {
                                                            // The callback stops its own timer so it fires once
                                                            // and does not repeat.
                                                            TimeCallBack.StopAllSelf(m_uiEffectTimer);
                                                            m_traTreasureDownCount.gameObject.SetActive(false);
                                                            m_traAdventureEffect.gameObject.SetActive(false);
                                                            if (m_uiBtnGetReward!=null)
                                                            {
                                                                m_uiBtnGetReward.gameObject.SetActive(true);
                                                            }

                                                            RefreshRandomRewards();
                                                        };

                                TimeCallBack.BeginForNormalCallBack(m_uiEffectTimer, 1, Decall);

                                if (m_uiProgressTreasureDownCount != null)
                                {
                                    // Forces the bar to full, since Update stops redrawing it once
                                    // the state is no longer AdventureSeek.
                                    m_uiProgressTreasureDownCount.value = 1;
                                }


                                this.LoadUiEffect(91101083, m_traAdventureEffect.transform, ref AdventureEffectKey);
                                m_traAdventureEffect.gameObject.SetActive(true);
                            }
                        }
                        else
                        {       
                            if (m_uiBtnGetReward != null)
                            {
                                m_uiBtnGetReward.gameObject.SetActive(true);
                            }

                            RefreshRandomRewards();
                        }                      
                        break;
                    case E_OrderState.E_Order_Voild:                   
                        if (m_traBtnRoot != null) { m_traBtnRoot.gameObject.SetActive(true); }
                        if (m_traLastTime != null) { m_traLastTime.gameObject.SetActive(true); }
                        SetFinishState(false);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Removes m_objEffect through the logic when one is set, then stops the effect timer;
        /// Release calls it during teardown.
        /// </summary>
        private void RemoveEffect()
        {
            if (null != m_iUiLogic && m_objEffect != null)
            {
                m_iUiLogic.RemovePanel(m_objEffect);
                m_objEffect = null;
            }

            TimeCallBack.StopAllSelf(m_uiEffectTimer);
        }

        /// <summary>
        /// IsTrue enables the finish button, turns off the grey on its background and shows the red
        /// point; false greys it out and disables its collider so clicks are ignored.
        /// </summary>
        void SetFinishState(bool IsTrue)
        {
            if (m_uiSpriteFinishOrderBg != null)
            {
                m_uiSpriteFinishOrderBg.gray = !IsTrue;
            }

            if (m_uiSpriteFinishRedPoint != null)
            {
                m_uiSpriteFinishRedPoint.gameObject.SetActive(IsTrue);
            }

            if (m_uiBtnFinishOrder!= null)
            {
                Collider aCollider = m_uiBtnFinishOrder.GetComponent<Collider>();
                if (aCollider != null)
                {
                    aCollider.enabled = IsTrue;
                }
            }
        }

        /// <summary>
        /// Refreshes the count only on the cargo panels whose cost item id equals nItemId, skipping
        /// panels without cargo data.
        /// </summary>
        public void RefreshItemCount(int nItemId)
        {
            if (null!= m_ltUiUnionOrderItemPanel)
            {
                for (int i = 0; i < m_ltUiUnionOrderItemPanel.Count; i++)
                {
                    if (null!= m_ltUiUnionOrderItemPanel[i].aUnionOrderCargoData&& null!= m_ltUiUnionOrderItemPanel[i].aUnionOrderCargoData.arrCargoCosts)
                    {
                        int Id = m_ltUiUnionOrderItemPanel[i].aUnionOrderCargoData.arrCargoCosts.nItemd;
                        if (Id== nItemId)
                        {
                            m_ltUiUnionOrderItemPanel[i].SetItemCount(nItemId);
                        }
                    }
                }
            }
        }

        //探险倒计时
        void SetTresureDownCount()
        {
            if (null== m_aUnionOrderInfo)
            {
                m_aUnionOrderInfo = m_iUiLogic.UnionOrderInfo;
            }


            if (null!=m_aUnionOrderInfo && null!= m_aUnionOrderInfo.aUnionAdventureOrderInfo)
            {
                 nAdventureTime = m_aUnionOrderInfo.UnionOrderTempData.adventure_timeS;
                 nAdventureDownCount = m_aUnionOrderInfo.aUnionAdventureOrderInfo.nAdventureDownCount;

                SetAdventureTime();            
            }         
        }

        /// <summary>
        /// Computes remaining milliseconds against the cached deadline and fills the bar by elapsed
        /// share. For example, with a total of 600 s and 150000 ms left, fTime is 150 / 600 = 0.25
        /// and the bar shows 0.75.
        /// </summary>
        private void SetAdventureTime()
        {
            // Stamped first so Update's throttle counts from this redraw.
            m_nCurTickCount = CTools.TickCount();


            int nCurTime = nAdventureDownCount - CTools.TickCount();
            float fTime = (nCurTime / 1000.0f) / nAdventureTime;

            if (m_uiProgressTreasureDownCount != null)
            {
                //显示剩余时间
                m_uiProgressTreasureDownCount.value = 1 - fTime;
            }

            if (m_uiLabelTreasureDownCount != null)
            {
                //显示剩余时间
                m_uiLabelTreasureDownCount.text = CTools.Get00_00TimeFormat(nCurTime);
            }
        }

        /// <summary>
        /// Polls the live order state each call and redraws at most once per m_nCheckTime seconds:
        /// the adventure countdown while seeking, the expiry countdown while Finished or Voild;
        /// other states redraw nothing.
        /// </summary>
        private void Update()
        {
            if (null != m_aUnionOrderInfo && null != m_aUnionOrderInfo.aUnionAdventureOrderInfo)
            {
                E_OrderState eState = m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState;
                if (eState == E_OrderState.E_Order_AdventureSeek)
                {
                    // The difference against the stored stamp keeps redraws to about one per
                    // second rather than one per call.
                    if (CTools.TickCount() - m_nCurTickCount > m_nCheckTime * 1000)
                    {

                        SetAdventureTime();
                    }
                }
                else if (eState == E_OrderState.E_Order_Finished || eState == E_OrderState.E_Order_Voild)
                {
                    if (CTools.TickCount() - m_nOrderTickCount > m_nCheckTime * 1000)
                    {
                        SetOrderDownCount();
                    }
                }
            }
        }

        /// <summary>
        /// Switches every created cargo panel to its finished look; used when the order reaches the
        /// Received state.
        /// </summary>
        void RefreshFinishedCargoState()
        {
            if (null != m_ltUiUnionOrderItemPanel)
            {
                for (int i = 0; i < m_ltUiUnionOrderItemPanel.Count; i++)
                {
                    m_ltUiUnionOrderItemPanel[i].SetFinishOrderState();
                }
            }
        }
        //订单物资
        private void OnSetOrderCargo(UiUnionOrderItemPanel aPanel, int nIndex)
        {
            if (null != m_ltOrderOfferItemInfo && m_ltOrderOfferItemInfo.Count > nIndex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetupCargoItem(m_ltOrderOfferItemInfo[nIndex], nIndex, OnClickItem);
                }

                //初始化第一个订单物资
                if (nIndex == 0)
                {
                    OnClickItem(nIndex);
                }
            }
        }

        /// <summary>
        /// Selects a cargo item and opens its detail through the logic; a repeated click on the
        /// selected index returns at once, so the detail is not reopened.
        /// </summary>
        void OnClickItem(int nIndex)
        {
            if (m_nSelectIndex == nIndex)
            {
                return;
            }

            // The index is stored even if the checks below fail, so a later click on the same
            // index is still ignored.
            m_nSelectIndex = nIndex;
            if (null != m_iUiLogic && m_ltOrderOfferItemInfo != null && m_ltOrderOfferItemInfo.Count > nIndex)
            {
                // The logic receives a one-based position, nIndex + 1, next to the cargo entry.
                m_iUiLogic.OpenOrderCargo(m_ltOrderOfferItemInfo[nIndex], nIndex + 1);

                if (null != m_ltUiUnionOrderItemPanel && m_ltUiUnionOrderItemPanel.Count > nIndex)
                {
                    m_ltUiUnionOrderItemPanel[nIndex].SetSelectState();
                }
            }
        }
        #endregion

        #region 订单奖励

        /// <summary>
        /// Builds the reward icons into one table: fixed rewards first, then random ones. Random
        /// icons are created only when the template array is non-empty and its first entry is not
        /// 0.
        /// </summary>
        public void SetupOrderRewards()
        {
            if (m_uiTabelOrderReward != null && m_iUiLogic != null)
            {
                var orderTempData = m_iUiLogic.UnionOrderInfo.UnionOrderTempData;
                if (orderTempData != null)
                {
                    if (orderTempData.arrOrderfixedRewards!=null)
                    {
                        ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRewardItem,
    m_iUiLogic, orderTempData.arrOrderfixedRewards.Length,
     "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
    m_uiTabelOrderReward.transform, OnSetupUnionOrderRewardItem);
                    }                


                    // An empty array or a first entry of 0 leaves m_ltCommonRandomRewardItem null,
                    // which later makes RefreshRandomRewards skip the reveal.
                    if (orderTempData != null && (orderTempData.arrOrderRandomRewards!=null && orderTempData.arrOrderRandomRewards.Length>0&&orderTempData.arrOrderRandomRewards[0]!=0))
                    {
                        ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRandomRewardItem,
    m_iUiLogic, orderTempData.arrOrderRandomRewards.Length,
     "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
    m_uiTabelOrderReward.transform, OnSetupUnionOrderRandomRewardItem);
                    }

                    m_uiTabelOrderReward.Reposition();
                }
            }
        }

        /// <summary>
        /// Random reward icons start with SetItemQueMarke only; their real item and count are set
        /// later by RefreshRandomRewards, once the server results exist.
        /// </summary>
        void OnSetupUnionOrderRandomRewardItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (m_iUiLogic != null && aPanel != null)
            {
                var orderTempData = m_iUiLogic.UnionOrderInfo.UnionOrderTempData;
                if (null != orderTempData && orderTempData.arrOrderRandomRewards!=null &&  orderTempData.arrOrderRandomRewards.Length > nIndex)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();

                    aPanel.SetItemQueMarke();               
                }
            }
        }

        /// <summary>
        /// Reveals the random rewards the server returned. It plays SetOrderRewardsItemEffect on
        /// each icon, then after a delay of 0.5 fills in item and count. The server list must have
        /// exactly as many entries as there are icons, or an error is logged and nothing is
        /// revealed.
        /// </summary>
        public void RefreshRandomRewards()
        {
            if (m_aUnionOrderInfo==null)
            { m_aUnionOrderInfo = m_iUiLogic.UnionOrderInfo; }

            // Stopping first cancels a reveal pending from an earlier call, so only the newest
            // list is filled in.
            TimeCallBack.StopAllSelf(m_uiOrderRandomRedwardTimer);
            if (null != m_aUnionOrderInfo && null != m_ltCommonRandomRewardItem && null != m_aUnionOrderInfo.aUnionAdventureOrderInfo)
            {
                List<COrdertemInfo> m_ltOrderItemInfo = m_aUnionOrderInfo.aUnionAdventureOrderInfo.ltOrderRanomRewardInfo;
                // Icons are matched to server entries by position, which is why the counts must be
                // equal.
                if (null != m_ltOrderItemInfo && m_ltOrderItemInfo.Count == m_ltCommonRandomRewardItem.Count)
                {
                    for (int i = 0; i < m_ltOrderItemInfo.Count; i++)
                    {
                        m_ltCommonRandomRewardItem[i].SetOrderRewardsItemEffect();
                    }

                    TimeCallBack.DelegateNormalCallBack Decall =
                    delegate (object obj)
                    {
                        TimeCallBack.StopAllSelf(m_uiOrderRandomRedwardTimer);
                        for (int i = 0; i < m_ltOrderItemInfo.Count; i++)
                        {
                            //设置随机奖励显示
                            int nItemid = m_ltOrderItemInfo[i].nItemId;
                            int nItemNum = m_ltOrderItemInfo[i].nItemNum;
                            // The item definition is looked up by id in the static item table; the
                            // icon is then drawn using the player's nWeight.
                            ItemBaseData aItemItemBas = AData<ItemBaseData>.Dict[nItemid];
                            m_ltCommonRandomRewardItem[i].SetNomalItemNums(E_WeightOrLevel.eOCom_Weight, m_iUiLogic.MoudlePlay.RoleInfo.nWeight, aItemItemBas, nItemNum);
                        }
                    };

                    TimeCallBack.BeginForNormalCallBack(m_uiOrderRandomRedwardTimer, 0.5f, Decall);
                }
                else
                {
                    BLog.E("订单表的随机奖励长度与服务器不一致");
                }
            }

            // Repositioned on every call, including the mismatch case, so the table layout stays
            // current.
            if (m_uiTabelOrderReward != null)
            {
                m_uiTabelOrderReward.Reposition();
            }
        }

        //订单奖励显示
        void OnSetupUnionOrderRewardItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (m_iUiLogic != null && aPanel != null)
            {
                var orderTempData = m_iUiLogic.UnionOrderInfo.UnionOrderTempData;
                if (null != orderTempData && orderTempData.arrOrderfixedRewards != null &&  orderTempData.arrOrderfixedRewards.Length > nIndex)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();

                    int nItemid = orderTempData.arrOrderfixedRewards[nIndex].nRewardId;
                    int nItemNum = orderTempData.arrOrderfixedRewards[nIndex].nRewardNum;
                    ItemBaseData aItemItemBas = AData<ItemBaseData>.Dict[nItemid];
                    aPanel.SetNomalItemNums(E_WeightOrLevel.eOCom_Weight, m_iUiLogic.MoudlePlay.RoleInfo.nWeight, aItemItemBas, nItemNum);
                }
            }
        }
        #endregion

        #region 移除物体

        /// <summary>
        /// Clears the three panel lists through ToolsForUI and nulls them, so a later setup starts
        /// from fresh lists; nothing is cleared when m_iUiLogic is null.
        /// </summary>
        void RemoveItemList()
        {
            if (null != m_iUiLogic)
            {
                if (null != m_ltCommonRewardItem)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRewardItem, m_iUiLogic);
                    m_ltCommonRewardItem = null;
                }

                if (null != m_ltCommonRandomRewardItem)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRandomRewardItem, m_iUiLogic);
                    m_ltCommonRandomRewardItem = null;
                }

                if (null != m_ltUiUnionOrderItemPanel)
                {
                    ToolsForUI.ClearPanelList<UiUnionOrderItemPanel>(ref m_ltUiUnionOrderItemPanel, m_iUiLogic);
                    m_ltUiUnionOrderItemPanel = null;
                }
            }
        }
        #endregion



        #region 刷新订单物资
        /// <summary>
        /// Refreshes one cargo panel from the logic's live offer list after a contribution changes
        /// it, then redraws the help count; it does nothing unless both lists hold nIndex.
        /// </summary>
        public void REfreshUnionOrderCargoInfo(int nIndex)
        {
            var ltOrderOfferItemInfo = m_iUiLogic.UnionOrderInfo.aUnionAdventureOrderInfo.ltOfferItemInfo;

            if (null != m_ltUiUnionOrderItemPanel && m_ltUiUnionOrderItemPanel.Count > nIndex && ltOrderOfferItemInfo!=null && ltOrderOfferItemInfo.Count>nIndex)
            {
                if (m_ltUiUnionOrderItemPanel[nIndex] != null)
                {
                    m_ltUiUnionOrderItemPanel[nIndex].SetOrderCargoState(ltOrderOfferItemInfo[nIndex]);
                }

                RefreshHelpCount();
            }
        }
        #endregion

        #region 响应按钮事件
        /// <summary>
        /// The four click handlers only forward to the logic's Send methods; replies come back
        /// through the logic.
        /// </summary>
        void OnClickGiveup(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.SendGiveupOrder();
            }
        }

        void OnClickFinish(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.SendFinishOrder();
            }
        }
        //加速订单
        void OnClickAccelerate(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.SendAccelerateMsg();
            }
        }
        //领取随机奖励
        void OnClickGetReward(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.SendGetRewardMsg();
            }
        }
        #endregion

        #region 释放
        /// <summary>
        /// Teardown order: created panels first, then the cached cargo list, selection, every timer
        /// and the three effects. Each effect is removed with the same id and flag used when it was
        /// loaded.
        /// </summary>
        public override void Release()
        {
            RemoveItemList();

            if (null != m_ltOrderOfferItemInfo)
            {
                // Clear runs on the list handed to SetupOrderCargo, so the caller's list is
                // emptied too, not only this field.
                m_ltOrderOfferItemInfo.Clear();
                m_ltOrderOfferItemInfo = null;
            }

            // Back to no selection, so the next OnSetOrderCargo call for index 0 selects it again.
            m_nSelectIndex = -1;


            RemoveEffect();
            TimeCallBack.StopAllSelf(m_uiLastTimer);
            TimeCallBack.StopAllSelf(m_uiEffectTimer);

            TimeCallBack.StopAllSelf(m_uiOrderRandomRedwardTimer);


            if (m_traAdventureEffect != null)
            {
                RemoveUiEffect(91101083, m_traAdventureEffect.transform, ref AdventureEffectKey);
            }
            if (m_traOrderFinishCargoEffect != null)
            {
                RemoveUiEffect(91101084, m_traOrderFinishCargoEffect.transform, ref OrderFinishCargoEffectKey);
            }
            if (m_traOrderFinishEffect != null)
            {
                RemoveUiEffect(91101085, m_traOrderFinishEffect.transform, ref OrderFinishEffectKey);
            }


            // The base Release runs last, after everything this panel created is gone.
            base.Release();
        }
        #endregion
    }

}
