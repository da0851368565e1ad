/*
 * Drives the union order window: it binds the order data exposed by UiUnionOrderLogic to labels,
 * item tables, a tinted texture and effects, and turns button clicks into requests on that logic
 * object. Init subscribes eight handlers to events of MoudlePlay, its union order logic and its
 * item logic, and Release removes the same eight, so the two lists must stay paired. Setup is the
 * central redraw: it reads UnionOrderInfo, fills the shared header, then shows either the contract
 * view with cost and reward tables when IsNewOrder is set, or the detail panel otherwise. Server
 * events come back through the Refresh handlers, several of which defer work through TimeCallBack
 * timers so an effect can play first. The flags IsAcceptOrderSuccess and bIsGiveupUnionOrder carry
 * accept and give-up progress across clicks, timer callbacks and reconnects.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

#endregion

namespace RENLABEX.Ui
{
    public class UiUnionOrderDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("甲方name")] UILabel m_uiLabelPartAName;
        [SerializeField, Tooltip("乙方name")] UILabel m_uiLabelPartBName;
        [SerializeField, Tooltip("合约内容")] UILabel m_uiLabelContent;
        [SerializeField, Tooltip("需求物资")] UITable m_uiTableNeedMateial;
        [SerializeField, Tooltip("奖励")] UITable m_uiTabelReward;
        [SerializeField, Tooltip("今日免费刷新次数")] UILabel m_uiLabelLastTime;
        [SerializeField, Tooltip("今日刷新次数root")] Transform m_traRefreshTimeRoot;
        [SerializeField, Tooltip("花费刷新钱数Root")] Transform m_traRefreshMoneyRoot;
        [SerializeField, Tooltip("花费刷新r钱数")] UILabel m_uiLabelRefreshMoney;
        [SerializeField, Tooltip("刷新按钮")] UIButton m_uiBtnRefreshOrder;
        [SerializeField, Tooltip("接受合约")] UIButton m_uiBtnAcceptOrder;
        /// <summary>
        /// Shown at once on a plain Setup, but hidden during a refresh and only revealed by the
        /// delayed callback in SetRefreshEffect.
        /// </summary>
        [SerializeField, Tooltip("订单品质信息")] RenlabexUISprite m_uiSpriteOrderQuality;
        [SerializeField, Tooltip("查看求助按钮")] UIButton m_uiBtnCheckHelp;
        [SerializeField, Tooltip("已拥有金币")] UILabel m_uiLabelHaveMoney;
        [SerializeField, Tooltip("关闭按钮")] UIButton m_uiBtnClose;
        [SerializeField, Tooltip("合约title")] UILabel m_uiLabelOrderTitle;
        /// <summary>
        /// Receives this designer's UiLogic and Init in Init, is released from Release, and Setup
        /// shows it only when the order is not new.
        /// </summary>
        [SerializeField, Tooltip("订单详情界面")] UiUnionOrderDetailPanel m_uiUnionOrderDetailPanel;
        /// <summary>
        /// Contract view for a new order; SetDefault hides it and Setup turns it back on only when
        /// IsNewOrder is true.
        /// </summary>
        [SerializeField, Tooltip("订单合约界面")] Transform m_traUnionOrderContract;
        /// <summary>
        /// Tinted per order quality in Setup from the colour arrays in UnionConfigData.
        /// </summary>
        [SerializeField, Tooltip("龙纹texture")] UITexture m_uiTextureDragonPattern;
        [SerializeField, Tooltip("缩放动画")] UITweener m_uiTweenScale;

        [Header("特效")]
        [SerializeField, Tooltip("刷新合约特效")] Transform m_traRefreshUnionOrderEffect;
        [SerializeField, Tooltip("接受合约特效")] Transform m_traAcceptUnioinOrderEffect;
        [SerializeField, Tooltip("放弃合约特效")] Transform m_traUnioinOrderFailEffect;
        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect together with the accept effect id;
        /// Release must pass the same id and flag that RefreshCurOrderInfo used.
        /// </summary>
        private bool AcceptUnioinOrderEffectKey;
        private bool UnioinOrderFailEffectKey;
        UiUnionOrderLogic m_iUiLogic;
        /// <summary>
        /// Set each time SetRefreshEffect loads the effect prefab and cleared by
        /// RemoveRefreshEffect, which also removes its game object.
        /// </summary>
        UiUnionOrderRefreshEffectPanel m_uiOrderRefreshEffectPanel;
        TweenScale tweenScale;
        /// <summary>
        /// Reference taken from m_iUiLogic.UnionOrderInfo on every Setup; item callbacks and timer
        /// callbacks read it later, so they see whatever the latest Setup stored.
        /// </summary>
        CUnionOrderInfo m_aUnionOrderInfo;
        /// <summary>
        /// Cost panels; together with the two reward lists below they are emptied and set to null
        /// by RemoveItemList.
        /// </summary>
        System.Collections.Generic.List<UiCommonSmallItemPanel> m_ltCommonSmallItem;
        System.Collections.Generic.List<UiCommonSmallItemPanel> m_ltCommonRewardItem;
        System.Collections.Generic.List<UiCommonSmallItemPanel> m_ltCommonRandomRewardItem;
        /// <summary>
        /// Each delayed action has its own timer, so stopping one (for example the refresh reveal)
        /// leaves the accept and give-up callbacks pending.
        /// </summary>
        TimeCallBack.Timer m_uiRefreshEffectTimer = new TimeCallBack.Timer();
        TimeCallBack.Timer m_uiEffectTimer = new TimeCallBack.Timer();
        TimeCallBack.Timer m_uiFaillEffectTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Set when accept is clicked; OnClickRefresh returns early while it is true, and it is
        /// cleared only by the delayed accept callback, ReconnectRefresh or Release.
        /// </summary>
        private bool IsAcceptOrderSuccess;     //是否接受成功
        /// <summary>
        /// Kept so TweenFinish can remove exactly the delegate that SetOrderScale added.
        /// </summary>
        private EventDelegate aEventOrderScale;
        /// <summary>
        /// Set when the give-up event arrives; ReconnectRefresh uses it to close the window even if
        /// the one-second close timer was interrupted.
        /// </summary>
        private bool bIsGiveupUnionOrder;      //是否放弃合约
        /// <summary>
        /// Created lazily by OnClickRefresh and nulled by OnCloseMessageBox, so each confirmation
        /// after a close uses a fresh box.
        /// </summary>
        UiMessageBoxLogic m_aMessage;
        public override void Init()
        {
            //初始化代理
            if (UiLogic != null)
            {
                // Explicit cast: a UiLogic of any other type throws InvalidCastException here.
                m_iUiLogic = (UiUnionOrderLogic)UiLogic;
                // Every += below has a matching -= in Release; adding a handler here without
                // removing it there leaves the event source calling into a released designer.
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshUnionOrder += RefreshUnionOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshOrderUseIndex += RefreshUnionUseOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventFinshOrderInfo += RefreshFinishOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventGiveupOrderInfo += RefreshGiveupOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshUnionOrderDetailInfo += RefreshCurOrderInfo;
                
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderCurStateChange += RefreshOrderCurState;
                m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += RefreshItemCount;

            }

            if (m_uiBtnRefreshOrder != null)
            {
                // Each button is optional; a missing reference just leaves that action
                // unavailable.
                ToolsForUI.AddClickEvent(m_uiBtnRefreshOrder.gameObject, OnClickRefresh);
            }

            if (m_uiBtnAcceptOrder != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnAcceptOrder.gameObject, OnClickAccept);
            }

            if (m_uiBtnCheckHelp != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnCheckHelp.gameObject, OnClickCheckHelp);
            }

            if (m_uiBtnClose != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnClose.gameObject, OnClickClose);
            }

            if (m_uiUnionOrderDetailPanel != null)
            {
                // The detail panel must get UiLogic before its Init, since it shares this window's
                // logic object.
                m_uiUnionOrderDetailPanel.UiLogic = UiLogic;
                m_uiUnionOrderDetailPanel.Init();
            }

            if (m_uiTweenScale != null)
            {
                // Resets the tweened root to full size so the window does not open at a scale left
                // over from an earlier tween.
                m_uiTweenScale.transform.localScale = Vector3.one;
                tweenScale = m_uiTweenScale.GetComponent<TweenScale>();
            }

            //设置默认设计
            SetDefault();
            // Base Init runs after the handlers, buttons and default visibility are set up.
            base.Init();
        }


        //刷新合约信息
        void RefreshUnionOrderInfo()
        {
            // Passing true keeps the quality icon hidden so SetRefreshEffect can reveal it after
            // its effect.
            Setup(true);
            SetRefreshEffect();
        }

        //播放刷新特效
        private void SetRefreshEffect()
        {
            // Cancels any reveal still pending from an earlier refresh before a new one is
            // scheduled.
            TimeCallBack.StopAllSelf(m_uiRefreshEffectTimer);
            if (m_traRefreshUnionOrderEffect != null && m_aUnionOrderInfo != null &&
                m_aUnionOrderInfo.UnionOrderTempData != null)
            {
                GameObject go = null;
                // The effect prefab is parented under m_traRefreshUnionOrderEffect; if loading
                // fails, the icon reveal below is still scheduled.
                go = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.const_StrUnionOrderRefreshEffectPath,
                    m_traRefreshUnionOrderEffect);
                if (go != null)
                {
                    m_uiOrderRefreshEffectPanel =
                        go.GetComponent<UiUnionOrderRefreshEffectPanel>();
                    if (m_uiOrderRefreshEffectPanel != null)
                    {
                        m_uiOrderRefreshEffectPanel.UiLogic = UiLogic;
                        m_uiOrderRefreshEffectPanel.Init();
                        // The effect is set up with order_quality, while the icon revealed later
                        // uses quality_to_show.
                        m_uiOrderRefreshEffectPanel.Setup(m_aUnionOrderInfo.UnionOrderTempData.order_quality);
                    }
                }
                //延迟显示
                TimeCallBack.DelegateNormalCallBack aCallBack = obj =>
                {
                    //关闭计时器
                    TimeCallBack.StopAllSelf(m_uiRefreshEffectTimer);
                    if (m_uiSpriteOrderQuality != null)
                    {
                        // Read when the callback fires, so if a newer Setup replaced
                        // m_aUnionOrderInfo within the delay, the newer order's icon is shown.
                        UnionOrderTemplateData aQualityTem = m_aUnionOrderInfo.UnionOrderTempData;
                        m_uiSpriteOrderQuality.gameObject.SetActive(true);
                        SetIcon(m_uiSpriteOrderQuality, aQualityTem.quality_to_show);
                    }
                };
                // One-shot callback 0.6 seconds after scheduling.
                TimeCallBack.BeginForNormalCallBack(m_uiRefreshEffectTimer, 0.6f,
                    aCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        //关闭刷新的特效
        private void RemoveRefreshEffect()
        {
            // The panel reference is cleared after removal, so a second call only stops the timer.
            if (m_iUiLogic != null && m_uiOrderRefreshEffectPanel != null)
            {
                m_iUiLogic.RemovePanel(m_uiOrderRefreshEffectPanel.gameObject);
                m_uiOrderRefreshEffectPanel = null;
            }
            TimeCallBack.StopAllSelf(m_uiRefreshEffectTimer);
        }

        /// <summary>
        /// Setup without the refresh flag shows the quality icon immediately; the effect then plays
        /// over it and the reveal just re-applies the icon.
        /// </summary>
        public override void ShowFinished()
        {
            Setup();
            SetRefreshEffect();
            base.ShowFinished();
        }

        //设置默认
        void SetDefault()
        {
            // Hides both views and the accept effect; Setup or the accept callback then turns on
            // exactly the view that applies.
            if (m_traUnionOrderContract != null)
            {
                m_traUnionOrderContract.gameObject.SetActive(false);
            }
            if (m_uiUnionOrderDetailPanel != null)
            {
                m_uiUnionOrderDetailPanel.gameObject.SetActive(false);
            }

            if (m_traAcceptUnioinOrderEffect != null)
            {
                m_traAcceptUnioinOrderEffect.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// IsRefresh only decides whether the quality icon is shown now or left for the delayed
        /// reveal.
        /// </summary>
        void Setup(bool IsRefresh = false)
        {
            if (m_iUiLogic != null)
            {
                // Clears the previous effect panel and pending reveal first; callers that want a
                // new effect call SetRefreshEffect after Setup returns.
                RemoveRefreshEffect();
                SetDefault();
                m_aUnionOrderInfo = m_iUiLogic.UnionOrderInfo;
                var aUnionOrderTemp = m_aUnionOrderInfo.UnionOrderTempData;
                // With no template data nothing is redrawn beyond the reset above.
                if (aUnionOrderTemp != null)
                {
                    if (m_uiLabelPartAName != null)
                    {
                        m_uiLabelPartAName.text = aUnionOrderTemp.order_name;
                    }
                    if (m_uiLabelPartBName != null)
                    {
                        // Part B is always the current player's role name, not a field of the
                        // order.
                        string aName = m_iUiLogic.MoudlePlay.RoleInfo.RoleName;
                        m_uiLabelPartBName.text = aName;
                    }
                    if (m_uiLabelContent != null)
                    {
                        m_uiLabelContent.text = aUnionOrderTemp.order_content;
                    }

                    //如果是使用货币刷新则显示花的货币，免费则显示 免费多少次
                    int nCostMoney = m_aUnionOrderInfo.nRefreshOrderMoney;
                    // A cost of zero or less means a free refresh: cost 0 shows nfreeTimes in
                    // m_uiLabelLastTime, while cost 20 writes "20" to m_uiLabelRefreshMoney.
                    bool bIsFree = nCostMoney <= 0;
                    if (bIsFree)
                    {
                        if (m_uiLabelLastTime != null)
                        {
                            m_uiLabelLastTime.text = m_aUnionOrderInfo.nfreeTimes.ToString();
                        }
                    }
                    else if (m_uiLabelRefreshMoney != null)
                    {
                        m_uiLabelRefreshMoney.text = nCostMoney.ToString();
                    }

                    if (m_traRefreshMoneyRoot != null)
                    {
                        // The money and free-count roots are toggled to opposite states, so
                        // exactly one is visible when both exist.
                        m_traRefreshMoneyRoot.gameObject.SetActive(!bIsFree);
                    }
                    if (m_traRefreshTimeRoot != null)
                    {
                        m_traRefreshTimeRoot.gameObject.SetActive(bIsFree);
                    }
                    if (m_uiSpriteOrderQuality != null)
                    {
                        //刷新时先隐藏,特效播放后再显示图标
                        if (!IsRefresh)
                        {
                            m_uiSpriteOrderQuality.gameObject.SetActive(true);
                            SetIcon(m_uiSpriteOrderQuality, aUnionOrderTemp.quality_to_show); 
                        }
                        else
                        {
                            m_uiSpriteOrderQuality.gameObject.SetActive(false);
                        }
                        
                    }

                    if (m_uiTextureDragonPattern != null)
                    {
                        // order_quality is stored as an int and cast to E_Quality to choose the
                        // contract colour array.
                        E_Quality aQuality = (E_Quality)aUnionOrderTemp.order_quality;
                        int[] arrIntColor = null;
                        switch (aQuality)
                        {
                            case E_Quality.E_Quality_Blue:
                                {
                                    arrIntColor = UnionConfigData.GetData().m_arrIntermediateContractValue;
                                }
                                break;

                            case E_Quality.E_Quality_White:
                                {
                                    arrIntColor = UnionConfigData.GetData().m_arrLowerContractValue;
                                }
                                break;

                            case E_Quality.E_Quality_Gold:
                                {
                                    arrIntColor = UnionConfigData.GetData().m_arrNonsuchContractValue;
                                }
                                break;

                            case E_Quality.E_Quality_Purple:
                                {
                                    arrIntColor = UnionConfigData.GetData().m_arrSeniorContractValue;
                                }
                                break;

                            // Any other quality leaves arrIntColor null, so the texture keeps its
                            // previous colour.
                            default:
                                {

                                }
                                break;
                        }

                        // Arrays shorter than three entries are skipped; entries past the third
                        // are ignored.
                        if (arrIntColor != null && arrIntColor.Length >= 3)
                        {
                            // Config values are 0–255 per channel, scaled to Unity's 0–1 range
                            // with full alpha: {255, 128, 0} gives (1, 0.502, 0, 1).
                            m_uiTextureDragonPattern.color = new Color((arrIntColor[0] / 255f), (arrIntColor[1] / 255f), (arrIntColor[2] / 255f), 1f);
                        }

                    }

                    if (m_uiLabelHaveMoney != null)
                    {
                        // Initial count comes from the item inventory, ignoring bind state;
                        // RefreshCoinInfo keeps it current afterwards.
                        int aHaveCoinCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                            50000002, true);
                        m_uiLabelHaveMoney.text = (aHaveCoinCount).ToString();
                    }

                    // A new order shows the contract with its cost and reward tables; otherwise
                    // the already accepted order is shown in the detail panel.
                    if (m_iUiLogic.IsNewOrder)
                    {
                        if (m_traUnionOrderContract != null)
                        {
                            m_traUnionOrderContract.gameObject.SetActive(true);
                        }

                        if (m_uiLabelOrderTitle != null)
                        {
                            // Title text is coloured by quality; the detail view uses a different
                            // text id for its title.
                            m_uiLabelOrderTitle.text = TxtData.GetItemNameFormatedByQuality(
                                                                aUnionOrderTemp.order_quality, CTools.GetTextByStrID(90097302));
                        }
                        // Panels from the previous Setup must be cleared before the tables are
                        // rebuilt, since SetOrderCosts starts a new list and would lose the old
                        // panels.
                        RemoveItemList();
                        SetOrderCosts();
                        SetOrderReward();
                    }
                    else 
                    {
                        SetOrderDetailInfo();
                    }
                }
            }
        }

        #region 设置货单信息

        private void SetOrderCosts()
        {
            // A fresh list on every call; the panels of the old list must already have been
            // cleared by RemoveItemList.
            m_ltCommonSmallItem = new List<UiCommonSmallItemPanel>();
            if (m_aUnionOrderInfo != null && m_uiTableNeedMateial != null)
            {
                System.Collections.Generic.List<CAdventureSupportOfferItemInfo> ltAdventureSupportOfferItemInfo 
                    = m_aUnionOrderInfo.ltAdventureOfferItemInfo;
                if (ltAdventureSupportOfferItemInfo != null)
                {
                    // One panel per offer item, each filled by OnSetupUnionOrderCargoItem with its
                    // index into ltAdventureOfferItemInfo.
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItem, m_iUiLogic,
                        ltAdventureSupportOfferItemInfo.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                        m_uiTableNeedMateial.transform, OnSetupUnionOrderCargoItem);
                }
                //刷新tabel
                m_uiTableNeedMateial.Reposition();
            }
        }

        //订单详情信息
        public void SetOrderDetailInfo()
        {
            // Fills cargo and rewards only once aUnionAdventureOrderInfo exists, but shows the
            // panel and sets the title either way.
            if (m_uiUnionOrderDetailPanel != null)
            {
                m_uiUnionOrderDetailPanel.gameObject.SetActive(true);
                if (m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                {
                    m_uiUnionOrderDetailPanel.SetupOrderRewards();
                    
                    m_uiUnionOrderDetailPanel.SetupOrderCargo(
                        m_aUnionOrderInfo.aUnionAdventureOrderInfo.ltOfferItemInfo);
                }

            }
            if (m_uiLabelOrderTitle != null)
            {
                    m_uiLabelOrderTitle.text = TxtData.GetItemNameFormatedByQuality(m_aUnionOrderInfo.UnionOrderTempData.order_quality,
                                                        CTools.GetTextByStrID(90097303));
            }
        }
        //需求物资
        private void OnSetupUnionOrderCargoItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (m_aUnionOrderInfo != null && aPanel != null)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                // nIndex matches the position in ltAdventureOfferItemInfo, because SetOrderCosts
                // created one panel per entry of that list.
                UnionOrderCargoData aUnionOrderCargoDataTemp =
                    m_aUnionOrderInfo.ltAdventureOfferItemInfo[nIndex].UnionOrderCargoData;
                if (aUnionOrderCargoDataTemp != null && aUnionOrderCargoDataTemp.arrCargoCosts != null)
                {
                    int nItemID = aUnionOrderCargoDataTemp.arrCargoCosts.nItemd;
                    // The item id comes from the cargo costs; the panel shows that item's base
                    // data only, with no count.
                    ItemBaseData aItemBaseData = ItemBaseData.Dict[nItemID];
                    aPanel.SetData(aItemBaseData);
                    aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                }
            }
        }

        //需求奖励
        private void SetOrderReward()
        {
            // Fixed and random reward panels go into the same table and are laid out together by
            // the Reposition at the end.
            if (m_uiTabelReward != null && m_aUnionOrderInfo != null)
            {
                UnionOrderTemplateData aUnionOrderTemplateData = m_aUnionOrderInfo.UnionOrderTempData;
                if (aUnionOrderTemplateData != null)
                {
                    if (aUnionOrderTemplateData.arrOrderfixedRewards != null)
                    {
                        // One panel per fixed reward, filled by OnSetupUnionOrderRewardItem.
                        ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRewardItem, m_iUiLogic,
                            aUnionOrderTemplateData.arrOrderfixedRewards.Length,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                            m_uiTabelReward.transform, OnSetupUnionOrderRewardItem);
                    }

                    if (aUnionOrderTemplateData != null)
                    {
                        // Random slots are added only when the first entry is non-zero: {0} or {0,
                        // 5} add none, {7, 0} adds two.
                        int nRandomRewardCount = aUnionOrderTemplateData.arrOrderRandomRewards.Length;
                        if (nRandomRewardCount > 0 &&  aUnionOrderTemplateData.arrOrderRandomRewards[0] != 0)
                        {
                            ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRandomRewardItem, m_iUiLogic,
                           aUnionOrderTemplateData.arrOrderRandomRewards.Length,
                           "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                           m_uiTabelReward.transform, OnSetupUnionOrderRandomRewardItem);
                        }
                    }
                }
                m_uiTabelReward.Reposition();
            }
        }

        /// <summary>
        /// Random rewards are not resolved to items; each slot gets the marker from SetItemQueMarke
        /// instead of item data.
        /// </summary>
        private void OnSetupUnionOrderRandomRewardItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                UnionOrderTemplateData aUnionOrderTemplateData = m_aUnionOrderInfo.UnionOrderTempData;
                // The bounds check keeps the callback from reading past the reward array if it
                // gets more panels than entries.
                if (aUnionOrderTemplateData != null && aUnionOrderTemplateData.arrOrderRandomRewards != null &&
                    aUnionOrderTemplateData.arrOrderRandomRewards.Length > nIndex)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    //显示随机物品
                    aPanel.SetItemQueMarke();
                }
            }
        }

        private void OnSetupUnionOrderRewardItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                UnionOrderTemplateData aUnionOrderTemplateData = m_aUnionOrderInfo.UnionOrderTempData;
                if (aUnionOrderTemplateData != null && aUnionOrderTemplateData.arrOrderfixedRewards != null &&
                    aUnionOrderTemplateData.arrOrderfixedRewards.Length > nIndex)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    // Id and count come from the same fixed reward entry; the count is passed as
                    // the number shown on the panel.
                    int nItemID = aUnionOrderTemplateData.arrOrderfixedRewards[nIndex].nRewardId;
                    int nShowNum = aUnionOrderTemplateData.arrOrderfixedRewards[nIndex].nRewardNum;
                    ItemBaseData aItemBaseData = ItemBaseData.Dict[nItemID];
                    //物品数量
                    aPanel.SetNomalItemNums(E_WeightOrLevel.Level, m_iUiLogic.MoudlePlay.RoleInfo.nWeight,
                                            aItemBaseData, nShowNum);
                    // The same click wiring as cost items, with the two extra arguments given as
                    // null and false.
                    aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null,
                        false);

                }

            }
        }

        #endregion 设置订单面板信息

        #region 刷新合约信息

        //删除合约列表数据
        private void RemoveItemList()
        {

            // The lists are cleared only while the logic object exists, since ClearPanelList needs
            // it; each list is then nulled.
            if (m_iUiLogic != null)
            {
                if (m_ltCommonSmallItem != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItem, m_iUiLogic);
                    m_ltCommonSmallItem = null;
                }

                if (m_ltCommonRewardItem != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRewardItem, m_iUiLogic);
                    m_ltCommonRewardItem = null;
                }

                if (m_ltCommonRandomRewardItem != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonRandomRewardItem, m_iUiLogic);
                    m_ltCommonRandomRewardItem = null;
                }
            }

        }
        
        //刷新提供合约物品
        private void RefreshUnionUseOrderInfo(int nIndex)
        {
            if (m_uiUnionOrderDetailPanel != null)
            {
                // The index comes from EventRefreshOrderUseIndex and is handed to the detail panel
                // unchanged.
                m_uiUnionOrderDetailPanel.REfreshUnionOrderCargoInfo(nIndex);
            } 
        }

        //接受合约后 刷新合约信息
        private void RefreshCurOrderInfo()
        {
            // Runs when the accepted order's details arrive: the accept effect plays now, and the
            // switch to the detail view follows 1.5 seconds later.
            if (m_traAcceptUnioinOrderEffect != null && m_iUiLogic != null)
            {
                TimeCallBack.StopAllSelf(m_uiEffectTimer);
                if (m_traAcceptUnioinOrderEffect != null)
                {
                    //延迟显示
                    TimeCallBack.DelegateNormalCallBack aCallBack = obj =>
                    {
                        //关闭计时器
                        TimeCallBack.StopAllSelf(m_uiEffectTimer);
                        // Clearing the flag here re-enables the refresh button once the accept
                        // sequence is complete.
                        IsAcceptOrderSuccess = false;
                        SetOrderScale();
                        // SetDefault must come before SetOrderDetailInfo: it hides the contract
                        // view and the accept effect, and running it afterwards would hide the
                        // detail panel again.
                        SetDefault();
                        SetOrderDetailInfo();
                    };
                    TimeCallBack.BeginForNormalCallBack(m_uiEffectTimer, 1.5f,
                        aCallBack, TimeCallBack.E_Style.E_Style_Once);
                    
                }

                // The effect is loaded and shown immediately; the delayed SetDefault hides its
                // root.
                LoadUiEffect(91101081, m_traAcceptUnioinOrderEffect.transform, ref AcceptUnioinOrderEffectKey);

                m_traAcceptUnioinOrderEffect.gameObject.SetActive(true);
            }   
        }

        //合约缩放
        private void SetOrderScale()
        {
            // Adds TweenFinish to onFinished before the tween starts, so the finish of this run
            // triggers one more play.
            if (m_uiTweenScale != null)
            {
                //UI事件
                aEventOrderScale = new EventDelegate(TweenFinish);
                // A new delegate is added on every call; TweenFinish removes it, so each call
                // produces only one follow-up play.
                EventDelegate.Add(m_uiTweenScale.onFinished, aEventOrderScale);
                if (tweenScale == null)
                {
                    tweenScale = m_uiTweenScale.GetComponent<TweenScale>();
                }
                if (tweenScale != null)
                {
                    // Plays forward and then resets to the start, as TweenFinish does too.
                    tweenScale.PlayForward();
                    tweenScale.ResetToBeginning();
                }
            }
        }

        /// <summary>
        /// Removes its own listener first, so the play it starts does not call TweenFinish again.
        /// </summary>
        private void TweenFinish()
        {
            if (m_uiTweenScale != null)
            {
                m_uiTweenScale.RemoveOnFinished(aEventOrderScale);
                aEventOrderScale = null;
                if (tweenScale == null)
                {
                    tweenScale = m_uiTweenScale.GetComponent<TweenScale>();
                }
                if (tweenScale != null)
                {
                    tweenScale.enabled = true;
                    tweenScale.PlayForward();
                    tweenScale.ResetToBeginning();
                }
            }
        }

        //刷新货币信息
        private void RefreshCoinInfo(E_CoinType eCoinType, int nChange, int nSum)
        {
            // Only gold changes update the label, using nSum, the new total, rather than the
            // change amount.
            if (eCoinType == E_CoinType.Gold && m_uiLabelHaveMoney != null)
            {
                m_uiLabelHaveMoney.text = nSum.ToString();
            }
        }

        private void RefreshGiveupOrderInfo()
        {
            // Without a fail-effect root nothing happens at all, neither the flag nor the close.
            if (m_traUnioinOrderFailEffect != null)
            {
                // Set before the timer so a reconnect during the one-second delay still closes the
                // window through ReconnectRefresh.
                bIsGiveupUnionOrder = true;
                LoadUiEffect(91101082, m_traUnioinOrderFailEffect.transform, ref UnioinOrderFailEffectKey);

                CommonDesigner.SetObjectVisable(m_traUnioinOrderFailEffect.gameObject, true);

                TimeCallBack.StopAllSelf(m_uiFaillEffectTimer);
                TimeCallBack.DelegateNormalCallBack aCallBack = obj =>
                {
                    TimeCallBack.StopAllSelf(m_uiFaillEffectTimer);

                    // After one second the effect is hidden and the window closes.
                    CommonDesigner.SetObjectVisable(m_traUnioinOrderFailEffect.gameObject, false);
                    if (m_iUiLogic != null)
                    {
                        m_iUiLogic.Close();
                    }

                };
                TimeCallBack.BeginForNormalCallBack(m_uiFaillEffectTimer, 1f,
                    aCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
        }


        private void RefreshFinishOrderInfo(int nLastTime)
        {
            if (m_iUiLogic != null && m_aUnionOrderInfo != null &&
                m_aUnionOrderInfo.UnionOrderTempData != null)
            {
                if (m_uiUnionOrderDetailPanel != null)
                {
                    // The detail panel plays its finish effect, then gets the order's current
                    // state as if the state-change event had fired.
                    m_uiUnionOrderDetailPanel.SetFinishOrderEffectifo();
                    if (m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                    {
                        RefreshOrderCurState(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
                    }
                }
            }
        }

        //刷新合约状态
        private void RefreshOrderCurState(E_OrderState eState)
        {
            if (m_uiUnionOrderDetailPanel != null)
            {
                // Forwarded unchanged; the detail panel decides how each state is shown.
                m_uiUnionOrderDetailPanel.SetOrderCurState(eState);
            }
        }

	    //刷新提交需求物资
	    public void RefreshItemCount(int nItemId)
	    {
	        if (m_uiUnionOrderDetailPanel != null)
	        {
                // Item updates are forwarded so the detail panel can refresh the count of the
                // submitted material.
                m_uiUnionOrderDetailPanel.RefreshItemCount(nItemId);
            }
	    }
        #endregion

        #region 按钮回调

        /// <summary>
        /// 刷新订单
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRefresh(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Refresh clicks are ignored between the accept click and the delayed accept
                // callback.
                if (IsAcceptOrderSuccess) return;
                if (m_aUnionOrderInfo != null && m_aUnionOrderInfo.UnionOrderTempData != null)
                {
                    // Gold-quality orders need confirmation before they are refreshed; other
                    // qualities refresh at once.
                    if (m_aUnionOrderInfo.UnionOrderTempData.order_quality == (int)E_Quality.E_Quality_Gold)
                    {
                        // Confirm callback: sends the refresh, then closes and drops the box.
                        UiMessageBoxLogic.DelegateBtnCallBack aSendOrder = ()=>
                        {
                            if (m_iUiLogic != null)
                            {
                                SendRefreshOrderInfo();
                                OnCloseMessageBox();
                            }
                        };

                        // An open box is reused, so repeated clicks do not create a second one.
                        if (m_aMessage == null)
                        {
                            m_aMessage = new UiMessageBoxLogic();
                        }
                        // Four text ids for the box, then the close callback followed by the send
                        // callback.
                        m_aMessage.OpenForLeftAndRightBtn(90094147, 90094148, 90090047, 
                                90098221, OnCloseMessageBox, aSendOrder);
                    }
                    else
                    {
                        SendRefreshOrderInfo();
                    }
                }
            }
        }

        //关闭再次刷新提示
        private void OnCloseMessageBox()
        {
            if (m_aMessage != null)
            {
                // Nulled after closing so the next gold-quality refresh builds a new box.
                m_aMessage.Close();
                m_aMessage = null;
            }
        }

        //发送刷新订单信息
        private void SendRefreshOrderInfo()
        {
            // The gold check runs before every send, free or paid: with 15 gold and a cost of 20
            // the player sees a notice and the exchange or recharge view for 20, and no request is
            // sent.
            if (m_iUiLogic == null || m_aUnionOrderInfo == null) return;
            int nCurrencyIdType = CTools.GetCurrencyId(E_CoinType.Gold);
            int aHaveCoinCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(
                                 nCurrencyIdType, true);
            int nCostCoin = m_aUnionOrderInfo.nRefreshOrderMoney;
            // A free refresh has a cost of zero or less, so this check passes whenever the player
            // has no negative balance.
            if (aHaveCoinCount < nCostCoin)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90090214);
                m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold,
                    nCostCoin);
                return;
            }

            // The view is not redrawn here; it redraws when EventRefreshUnionOrder fires.
            m_iUiLogic.SendRefreshOrder();
        }

        /// <summary>
        /// 接受订单
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAccept(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Set before sending so refresh is blocked even before the server responds.
                IsAcceptOrderSuccess = true;
                m_iUiLogic.SendAcceptOrder();
            }
        }

        //查看当前订单帮助列表
        private void OnClickCheckHelp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                //发送查看求助列表
                m_iUiLogic.SendUnionOrderHelpList();
            }
        }

        //关闭界面按钮
        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Closing goes through the logic object, which also handles give-up closing.
                m_iUiLogic.Close();
            }
        }

        #endregion

        #region 重连界面回调

        /// <summary>
        /// 刷新界面信息
        /// </summary>
        public override void ReconnectRefresh()
        {
            // A reconnect may drop the accept reply, so the flag is cleared to re-enable refresh.
            IsAcceptOrderSuccess = false;
            // A pending give-up still closes the window, even when the one-second close timer was
            // lost.
            if (bIsGiveupUnionOrder && m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
            base.ReconnectRefresh();
        }

        #endregion

        /// <summary>
        /// Clears the item panels first, while m_iUiLogic is still set, since RemoveItemList needs
        /// it.
        /// </summary>
        public override void Release()
        {
            //物品tip列表
            RemoveItemList();

            if (m_iUiLogic != null)
            {
                // These eight removals mirror the subscriptions in Init one for one.
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshUnionOrder -= RefreshUnionOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshOrderUseIndex -= RefreshUnionUseOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventFinshOrderInfo -= RefreshFinishOrderInfo;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventGiveupOrderInfo -= RefreshGiveupOrderInfo;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinInfo;
                m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= RefreshItemCount;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderCurStateChange -= RefreshOrderCurState;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventRefreshUnionOrderDetailInfo -= RefreshCurOrderInfo;

                if (m_uiUnionOrderDetailPanel != null)
                {
                    // The detail panel was initialised by this designer, so it is released here
                    // too.
                    m_uiUnionOrderDetailPanel.Release();
                }
                //关闭定时器
                RemoveRefreshEffect();
                // Stopping the accept and give-up timers keeps their callbacks from running on a
                // released designer.
                TimeCallBack.StopAllSelf(m_uiEffectTimer);
                TimeCallBack.StopAllSelf(m_uiFaillEffectTimer);
            }

            if (m_traAcceptUnioinOrderEffect != null)
            {
                // Removed with the same id and flag that LoadUiEffect used for the accept effect.
                RemoveUiEffect(91101081, m_traAcceptUnioinOrderEffect.transform, 
                    ref AcceptUnioinOrderEffectKey);
            }

            if (m_traUnioinOrderFailEffect != null)
            {
                // Same pairing for the give-up effect.
                RemoveUiEffect(91101082, m_traUnioinOrderFailEffect.transform, ref 
                    UnioinOrderFailEffectKey);
            }
            // Flags are reset so a reused designer starts with refresh allowed and no pending
            // close.
            bIsGiveupUnionOrder = false;
            IsAcceptOrderSuccess = false;
            // Nulling the logic object makes the later guarded calls in this class do nothing
            // until Init runs again.
            m_iUiLogic = null;

            base.Release();
        }
    }
}
