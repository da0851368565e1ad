/*
 * Lets the player see which carts can be chosen, reroll the current cart with items or money, and
 * start the escort. Open loads the window and currency icon prefabs and registers two dispatcher
 * callbacks, and Close removes them. Server updates therefore reach the view only while the window
 * is open. The view subscribes through RefreshChangeDartCarPage and RefreshStartEscortPageState,
 * and each Delegram payload is cast to the type that delegate expects. Requests go to
 * CUnionEscort, mostly through the UnionEscort property, which returns null when the module or its
 * escort is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using LiteExtra;
using static RENLABEX.Ui.UiMainWndLogic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Window for choosing and rerolling a cart and starting the escort. Its message callbacks
    /// exist only between Open and Close.
    /// </summary>
    public class UiUnionStartEscortLogic : BomberUiLogicBase
    {
        public const String const_strDesignerPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscortWindow.prefab";
        public const String const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        private CMoudlePlay m_iMoudlePlay = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public CUnionEscort UnionEscort
        {
            get
            {
                // Both the module and its LogicUnion.UnionEscort must be present, otherwise this
                // returns null. The reroll and start-response methods check for that null before
                // acting, but StartEscort and OnDartCarPageInfoUpdate use m_iMoudlePlay directly.
                if (m_iMoudlePlay != null && m_iMoudlePlay.LogicUnion.UnionEscort != null)
                {
                    return m_iMoudlePlay.LogicUnion.UnionEscort;
                }
                return null;
            }
        }

        public UiUnionStartEscortLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Closing first removes the pair of dispatcher callbacks, so they are not registered a
            // second time below.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strDesignerPanel, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);
            
            // These callbacks are registered here rather than in the constructor, so cart updates
            // and start replies reach this window only while it is open.
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, OnDartCarPageInfoUpdate);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_Start, ResponseStartEscort);

            base.Open();
        }

        public override void Close()
        {
            // This pair must match the one registered in Open. A callback added there and not
            // removed here would stay attached after the window closes.
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, OnDartCarPageInfoUpdate);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((Int32)E_DISPATCHMSG.Function_Union_Escort_Start, ResponseStartEscort);
            base.Close();
        }

        /// <summary>
        /// Keeps configured carts that are displayable. Time-limited carts are kept only while the
        /// server time is inside their window, and null entries are skipped.
        /// </summary>
        public List<DartCarData> GetDartCarList()
        {
            List<DartCarData> tempDartCarDataList = new List<DartCarData>();

            if (AData<DartCarData>.Dict.Count > 0)
            {
                // The result keeps the dictionary's enumeration order, because nothing here sorts
                // it.
                var er = AData<DartCarData>.Dict.GetEnumerator();

                while (er.MoveNext())
                {
                    if (er.Current.Value != null)
                    {
                        if (er.Current.Value.IsDisplay)
                        {
                            // The window check in InOpeningTime includes both ends. A cart open
                            // from 20:00 to 21:00 is listed at 20:00 and at 21:00 exactly, and
                            // skipped at 21:01.
                            if (er.Current.Value.IsLmitByTime)
                            {
                                if (!InOpeningTime(er.Current.Value.EscortOpenTime, er.Current.Value.EscortCloseTime))
                                    continue;
                            }
                            tempDartCarDataList.Add(er.Current.Value);
                        }
                    }
                }
            }

            return tempDartCarDataList;
        }

        public delegate void RefreshChangeDartCar(DartCarServiceInfo info);
        public RefreshChangeDartCar RefreshChangeDartCarPage;
        private void OnDartCarPageInfoUpdate(Delegram delegram)
        {
            // The notice appears on every cart page update, even when no view delegate is set.
            m_iMoudlePlay.ShowNotice((Int32)(E_TextId.TEXTID_UNION_ESCORT_CHANGE_DART_CAR_0), (int)E_NoticeType.Tips);

            if (RefreshChangeDartCarPage != null)
            {
                // ObjPara is cast with "as", so a payload of another type reaches the view as
                // null.
                RefreshChangeDartCarPage(delegram.ObjPara as DartCarServiceInfo);
            }
        }

        // 时间可以在两个时间段之间
        private bool InOpeningTime(DateTime openTime, DateTime closeTime)
        {
            // Server time is cast to int seconds before conversion. If openTime is later than
            // closeTime, the range test below is never true.
            DateTime nowTime = CTools.ConvertIntDateTime((int)MoudlePlay.Master.CurServerTime);

            if (nowTime >= openTime && nowTime <= closeTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rerolling with items first shows the item cost and amounts owned; the actual reroll
        /// happens in OnClickConsumeItem. Rerolling with money sends the request directly.
        /// </summary>
        public void RandomDartCar(bool useItem = false)
        {
            if (useItem)
            {
                // One display row is built for each configured cost entry, with the amount needed
                // and the amount the player currently has.
                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> infoList = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();

                for (int i = 0; i < UnionConfigData.GetData().escort_orange_consuming.Length; i++)
                {
                    int itemId = UnionConfigData.GetData().escort_orange_consuming[i].nItemDataID;

                    infoList.Add(
                        new UiMessageBoxWithItemLogic.ItemDisplayInfo()
                        {
                            aItem = AData<ItemBaseData>.Dict[itemId],
                            eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn,
                            nNeed = UnionConfigData.GetData().escort_orange_consuming[i].nNumber,
                            nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true)
                        }
                    );
                }

                UiMessageBoxWithItemLogic.BtnDesc canceMoudle = new UiMessageBoxWithItemLogic.BtnDesc()
                {
                    strBtnText = (AData<TxtData>.Dict[(Int32)(E_TextId.TEXTID_90090047)]).Txt,
                    EventCallback = OnClickCancleBtn
                };

                UiMessageBoxWithItemLogic.BtnDesc sureMoudle = new UiMessageBoxWithItemLogic.BtnDesc()
                {
                    strBtnText = (AData<TxtData>.Dict[(Int32)(E_TextId.TEXTID_90097320)]).Txt,
                    EventCallback = OnClickConsumeItem
                };

                // Cancel only closes the dialog. Confirm calls OnClickConsumeItem, which checks
                // the counts again at click time, because the amounts shown here may be out of
                // date.
                m_iMoudlePlay.ShowMessageWithItems((Int32)E_TextId.TEXTID_90097318, (Int32)E_TextId.TEXTID_90097319, (Int32)E_TextId.TEXTID_90097322,infoList.ToArray(),canceMoudle ,sureMoudle, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI);
            }
            else
            {
                OnClickConsumeMoney();
            }
        }


        public void OnClickCancleBtn()
        {
            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
        }

        /// <summary>
        /// The first item the player is short of opens its acquisition flow with the missing
        /// amount, and no reroll is sent. For example, needing 5 with 3 owned opens the flow for 2.
        /// </summary>
        public void OnClickConsumeItem()
        {
            if (UnionEscort == null)
            {
                return;
            }

            // Entries are checked in configured order, and the first shortfall stops the loop. For
            // example, with item A needing 2 and owning 2, and item B needing 5 and owning 3, A
            // passes and B opens its flow for 2. The method then returns without a reroll, and the
            // dialog stays open.
            for (int i = 0; i < UnionConfigData.GetData().escort_orange_consuming.Length; i++)
            {
                int itemId = UnionConfigData.GetData().escort_orange_consuming[i].nItemDataID;

                int remainChanged = UnionConfigData.GetData().escort_orange_consuming[i].nNumber;

                int sum = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
                if (sum < remainChanged)
                {
                    ToGetCostItem(itemId, remainChanged - sum);
                    return;
                }
            }
            // The reroll request is sent only after every entry has passed the check, and the
            // dialog closes after the send.
            UnionEscort.RandomDartCar(true);
            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
        
        }

        /// <summary>
        /// Two item ids map to currency exchange for silver and gold. Any other id opens an item
        /// tip that offers a quick buy, and unknown ids do nothing.
        /// </summary>
        public void ToGetCostItem(int itemId, int _quickbuynum = 0)
        {
            if (itemId == 50000001)
            {
                // If the module is null, the currency branches fall through without opening
                // anything.
                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, _quickbuynum);
                    return;
                }
            }
            else if (itemId == 50000002)
            {
                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _quickbuynum);
                    return;
                }
            }
            else
            {
                ItemBaseData itemInfo = null;
                // TryGetValue is used here, so an id with no item data opens no tip.
                if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out itemInfo))
                {
                    MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(itemInfo, this, null, false, false, true, false, _quickbuynum);
                }
            }
        }

        public void OnClickConsumeMoney()
         {
            if (UnionEscort == null)
            {
                return;
            }

            // The money path shows no dialog and makes no cost check here before sending the
            // request.
            UnionEscort.RandomDartCar(false);
        }

        #region 开始护送
        public delegate void RefreshStartEscort(DartCar info);
        public RefreshStartEscort RefreshStartEscortPageState;
        public void StartEscort()
        {
            // No team, leader or team-size check is made here, and the module is used without the
            // null guard of UnionEscort. UiUnionEscortTeamLogic.StartEscort checks these before
            // calling StartTheDart.
            m_iMoudlePlay.LogicUnion.UnionEscort.StartTheDart();
        }

        /// <summary>
        /// Plays the start effect before refreshing the view.
        /// </summary>
        public void ResponseStartEscort(Delegram delegram)
        {
            if (UnionEscort == null)
            {
                return;
            }
            m_iMoudlePlay.UnionEscortEffectLogic.OpenEffect(EscortEffectType.StartEscort);
            if (RefreshStartEscortPageState != null)
            {
                // As with the cart page update, a payload that is not a DartCar reaches the view
                // as null.
                RefreshStartEscortPageState(delegram.ObjPara as DartCar);
            }
        }
        #endregion
    }
}
