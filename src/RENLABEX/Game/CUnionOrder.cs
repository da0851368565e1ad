/*
 * Client-side controller for union adventure support orders: it sends order requests to the
 * server, receives the replies through handlers it registers, and mirrors the results into one
 * shared CUnionOrderInfo. Each handler generally follows the same path: check the result code,
 * update the shared order info, open or refresh a UI logic object, then raise the matching
 * delegate so subscribed views can redraw. The constructor registers fifteen response handlers and
 * Release removes the same fifteen, so Release should be called before the instance is dropped.
 * The red-point helpers at the end combine the order info's red-point type with its countdown end
 * time to decide whether the union order entry should be highlighted.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CUnionOrder
    {
        #region 私有变量
        /// <summary>
        /// Owning union logic; every use of m_iMoudlePlay goes through it, so it must be set before
        /// any request or reply is handled.
        /// </summary>
        private CLogicUnion m_aUnionLogic = null;
        /// <summary>
        /// The three UI logic fields start null and are created on first access through the
        /// matching properties below.
        /// </summary>
        private RENLABEX.Ui.UiUnionOrderLogic m_uiUnionOrderLogic = null;              
        private RENLABEX.Ui.UiUnionFundedCargoLogic m_uiUnionCargoLogic = null;
        private RENLABEX.Ui.UiUnionOrderHelpListLogic m_uiUnionOrderHelpListLogic = null; 
        #endregion

        #region 受监听变量
        public delegate void DelegateRefreshUnionOrder();
        /// <summary>
        /// Raised after a new order arrives while the order window is already showing (reply 1000),
        /// and after the login order sync while that window is showing (reply 1059).
        /// </summary>
        public DelegateRefreshUnionOrder EventRefreshUnionOrder = null;


        public delegate void DelegateRefreshOrderUseIndex(int nIndex);
        /// <summary>
        /// Receives a 0-based cargo slot: the handlers subtract 1 from the server's index, so
        /// server index 3 is reported as slot 2.
        /// </summary>
        public DelegateRefreshOrderUseIndex EventRefreshOrderUseIndex = null;


        public delegate void DelegateRefreshFinshOrderInfo(int nLastTime);
        /// <summary>
        /// Receives the countDownTime from the completion reply, raised after the local order has
        /// moved to the Handing state.
        /// </summary>
        public DelegateRefreshFinshOrderInfo EventFinshOrderInfo = null;


        public delegate void DelegateRefreshGiveuphOrderInfo();
        /// <summary>
        /// Raised after a successful give-up, once the order info has been reset and the red points
        /// have been rechecked.
        /// </summary>
        public DelegateRefreshGiveuphOrderInfo EventGiveupOrderInfo = null;


        public delegate void DelegateRefreshQuickComplete();
        /// <summary>
        /// Raised after a successful quick completion, once the order state is GetRewards.
        /// </summary>
        public DelegateRefreshQuickComplete EventFRefreshQuickComplete = null;


        public delegate void DelegateRefreshHelpOtherOrder(int nRoleId, int nIndex);
        /// <summary>
        /// Unlike EventRefreshOrderUseIndex, the index passed here is not shifted, so it carries
        /// the server's own index together with the owner's role id.
        /// </summary>
        public DelegateRefreshHelpOtherOrder EventFRefreshHelpOtherOrde = null;


        public delegate void DelegateRefreshUnionOrderDetailInfo();
        /// <summary>
        /// Raised only when accepting an order succeeds, after the accepted order has been stored.
        /// </summary>
        public DelegateRefreshUnionOrderDetailInfo EventRefreshUnionOrderDetailInfo = null;


        public delegate void DelegateUnionOrderCurStateChange(E_OrderState eState);
        /// <summary>
        /// Carries the order's state after a cargo use, completion, quick completion, reward claim
        /// or helper contribution, read from aUnionAdventureOrderInfo at the time it is raised.
        /// </summary>
        public DelegateUnionOrderCurStateChange EventUnionOrderCurStateChange = null;

        #endregion

        #region 属性
        /// <summary>
        /// Shared order state read and written by every handler and exposed through
        /// aUnionOrderInfo; it is created here, and created again by the login sync if it is ever
        /// null.
        /// </summary>
        private CUnionOrderInfo m_aUnionOrderInfo = new CUnionOrderInfo();
        /// <summary>
        /// Reads the owner's MoudlePlay on every access instead of caching it, so a change in the
        /// owner is picked up on the next use.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay { get { return m_aUnionLogic.MoudlePlay; } }
        /// <summary>
        /// Created by the first 997 reply and reused by every later one.
        /// </summary>
        private RENLABEX.Ui.UiUnionAdventureLogic m_uiUnionAdventureLogic = null;
        /// <summary>
        /// Binds every server reply this class handles to its handler; each protocol id is paired
        /// with its own message type, so a new reply needs one line here and the matching line in
        /// Release.
        /// </summary>
        public CUnionOrder(CLogicUnion alogic)
        {
            m_aUnionLogic = alogic;
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAdventureSupportRedirectUiInfo997>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdventureSupportRedirectUiInfo997, HandleUnionAdventureInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAdventureSupportOrderInfo998>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdventureSupportOrderInfo998, HandleUnionSupportOrderInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendNewAdventureSupportOrder1000>
                ((int)RENLABEX.Net.ProtocolId.Server.SSendNewAdventureSupportOrder1000, HandleUnionNewOrderInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAcceptAdvenTureSupportResult1002>
                ((int)RENLABEX.Net.ProtocolId.Server.SAcceptAdvenTureSupportResult1002, HandleAcceptUnionOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGiveUpAdventureSupportOrderResult1004>
                ((int)RENLABEX.Net.ProtocolId.Server.SGiveUpAdventureSupportOrderResult1004, HandleGiveUpUnionOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SImmediatelySupportResult1006>
                ((int)RENLABEX.Net.ProtocolId.Server.SImmediatelySupportResult1006, HandleUnionUseResultInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SCompleteSupportOrderResult1008>
                ((int)RENLABEX.Net.ProtocolId.Server.SCompleteSupportOrderResult1008, HandleUnionFinishUseResultInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SQuickCompleteOrder1010>
                ((int)RENLABEX.Net.ProtocolId.Server.SQuickCompleteOrder1010, HandleUnionQuickCompleteOrder);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SReveiveOrderFinalRewardResult1012>
                ((int)RENLABEX.Net.ProtocolId.Server.SReveiveOrderFinalRewardResult1012, HandleUnionFinishOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SReqAdvenTureSupportForHelpList1014>
                ((int)RENLABEX.Net.ProtocolId.Server.SReqAdvenTureSupportForHelpList1014, HandleUnionOrderHelpListInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SHelpSomeOneOrderResult1016>
                ((int)RENLABEX.Net.ProtocolId.Server.SHelpSomeOneOrderResult1016, HandleHelpOtherFinishOrderInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAdvenTureSupportRedPoint1017>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdvenTureSupportRedPoint1017, HandleUnionOrderRedPointInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAdvenTureForHelp1020>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdvenTureForHelp1020, HandleSelfHelpCargoInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSomeHelpAdvenTureOrder1021>
                ((int)RENLABEX.Net.ProtocolId.Server.SSomeHelpAdvenTureOrder1021, HandleSomeOneHelpOwnerOrderInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SOnlineAdvenTureOrderInfo1059>
                ((int)RENLABEX.Net.ProtocolId.Server.SOnlineAdvenTureOrderInfo1059, HandleUnionOrderCurInfo);
        }
        /// <summary>
        /// Removes exactly the fifteen id/handler pairs added by the constructor; the two lists
        /// must be kept in step so no handler is left registered.
        /// </summary>
        public void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAdventureSupportRedirectUiInfo997>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdventureSupportRedirectUiInfo997, HandleUnionAdventureInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAdventureSupportOrderInfo998>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdventureSupportOrderInfo998, HandleUnionSupportOrderInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendNewAdventureSupportOrder1000>
                ((int)RENLABEX.Net.ProtocolId.Server.SSendNewAdventureSupportOrder1000, HandleUnionNewOrderInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAcceptAdvenTureSupportResult1002>
                ((int)RENLABEX.Net.ProtocolId.Server.SAcceptAdvenTureSupportResult1002, HandleAcceptUnionOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGiveUpAdventureSupportOrderResult1004>
                ((int)RENLABEX.Net.ProtocolId.Server.SGiveUpAdventureSupportOrderResult1004, HandleGiveUpUnionOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SImmediatelySupportResult1006>
                ((int)RENLABEX.Net.ProtocolId.Server.SImmediatelySupportResult1006, HandleUnionUseResultInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SCompleteSupportOrderResult1008>
                ((int)RENLABEX.Net.ProtocolId.Server.SCompleteSupportOrderResult1008, HandleUnionFinishUseResultInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SQuickCompleteOrder1010>
                ((int)RENLABEX.Net.ProtocolId.Server.SQuickCompleteOrder1010, HandleUnionQuickCompleteOrder);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SReveiveOrderFinalRewardResult1012>
                ((int)RENLABEX.Net.ProtocolId.Server.SReveiveOrderFinalRewardResult1012, HandleUnionFinishOrderResultInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SReqAdvenTureSupportForHelpList1014>
                ((int)RENLABEX.Net.ProtocolId.Server.SReqAdvenTureSupportForHelpList1014, HandleUnionOrderHelpListInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SHelpSomeOneOrderResult1016>
                ((int)RENLABEX.Net.ProtocolId.Server.SHelpSomeOneOrderResult1016, HandleHelpOtherFinishOrderInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAdvenTureSupportRedPoint1017>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdvenTureSupportRedPoint1017, HandleUnionOrderRedPointInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAdvenTureForHelp1020>
                ((int)RENLABEX.Net.ProtocolId.Server.SAdvenTureForHelp1020, HandleSelfHelpCargoInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSomeHelpAdvenTureOrder1021>
                ((int)RENLABEX.Net.ProtocolId.Server.SSomeHelpAdvenTureOrder1021, HandleSomeOneHelpOwnerOrderInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SOnlineAdvenTureOrderInfo1059>
                ((int)RENLABEX.Net.ProtocolId.Server.SOnlineAdvenTureOrderInfo1059, HandleUnionOrderCurInfo);
        }

        /// <summary>
        /// Lazily builds the order window logic from the current MoudlePlay; the handlers read
        /// IsShowing through this property, so the first such check creates the object.
        /// </summary>
        public RENLABEX.Ui.UiUnionOrderLogic UiUnionOrderLogic
        {
            get 
            {
                if (m_uiUnionOrderLogic == null)
                {
                    m_uiUnionOrderLogic = new RENLABEX.Ui.UiUnionOrderLogic(m_iMoudlePlay);
                }

                return m_uiUnionOrderLogic; 
            }
        }
        public RENLABEX.Ui.UiUnionFundedCargoLogic UiUnionCargoLogic
        {
            get 
            {
                if (m_uiUnionCargoLogic == null)
                {
                    m_uiUnionCargoLogic = new RENLABEX.Ui.UiUnionFundedCargoLogic(m_iMoudlePlay);
                }

                return m_uiUnionCargoLogic;
            }
        }
        public RENLABEX.Ui.UiUnionOrderHelpListLogic UIUnionOrderHelpListLogic
        {
            get 
            {
                if (m_uiUnionOrderHelpListLogic == null)
                {
                    m_uiUnionOrderHelpListLogic = new RENLABEX.Ui.UiUnionOrderHelpListLogic(m_iMoudlePlay);
                }

                return m_uiUnionOrderHelpListLogic;
            }
        }
        #endregion

        #region 更新请求公会订单信息接口
        /// <summary>
        /// 打开公会远征窗口请求获取公会当前远征订单状态
        /// </summary>
        public void GetUnionOrderCurStateInfo()
        {
            // Only this sender and GetUnionOrderInfo check for a missing MoudlePlay; the other
            // senders require it to be set.
            if (m_iMoudlePlay != null)
            {
                message.CReqAdventureSupportrInfo996 getpackage = new message.CReqAdventureSupportrInfo996();
                RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
            }
        }
        /// <summary>
        /// 请求某种类型的订单数据
        /// </summary>
        /// <param name="nType"></param>
        public void GetUnionOrderInfo(int nType)
        {
            if (m_iMoudlePlay != null)
            {
                message.CReqAdvenTureSupportOrder999 getpackage = new message.CReqAdvenTureSupportOrder999();
                // The requested order type is passed through to the server unchanged.
                getpackage.type = nType;
                RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
            }
        }
        /// <summary>
        /// 接受公会订单消息
        /// </summary>
        public void ReqAcceptUnionOrder()
        {
            message.CAcceptAdvenTureSupportOrder1001 getpackage = new message.CAcceptAdvenTureSupportOrder1001();
            // Like the senders that follow, this dereferences MoudlePlay.Master.NetGame directly,
            // so it must only be called while the play module is available.
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求放弃公会订单
        /// </summary>
        public void ReqGiveupUnionOrder()
        {
            message.CGiveUpAdventureSupportOrder1003 getpackage = new message.CGiveUpAdventureSupportOrder1003();
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求使用订单上的物资
        /// </summary>
        /// <param name="nindex"></param>
        public void UseOrderCargo(int nindex)
        {
            message.CImmediatelySupport1005 getpackage = new message.CImmediatelySupport1005();
            // itemIndex uses the server's numbering, which the reply handler turns into a 0-based
            // slot by subtracting 1.
            getpackage.itemIndex = nindex;
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求完成订单
        /// </summary>
        public void SendFinishOrderMsg()
        {
            message.CCompleteSupportOrder1007 getpackage = new message.CCompleteSupportOrder1007();
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求立即完成公会订单
        /// </summary>
        public void SendQuickCompleteOrder()
        {
            message.CQuickCompleteOrder1009 getpackage = new message.CQuickCompleteOrder1009();
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求领取完成订单后的奖励
        /// </summary>
        public void SendGetOrderReward()
        {
            message.CReveiveOrderFinalReward1011 getpackage = new message.CReveiveOrderFinalReward1011();
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 请求求援列表
        /// </summary>
        public void SendGetUnionHelpList()
        {
            message.CReqAdvenTureSupportForHelpList1013 getpackage = new message.CReqAdvenTureSupportForHelpList1013();
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 帮助好友完成订单
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <param name="nIndex"></param>
        public void SendHelpOtherOrder(int nRoleId, int nIndex)
        {
            message.CHelpSomeOneOrder1015 getpackage = new message.CHelpSomeOneOrder1015();
            getpackage.roleId = nRoleId;
            getpackage.index = nIndex;
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 发送求援订单到公会聊天频道
        /// </summary>
        /// <param name="nIndex"></param>
        public void SendSelfHelpCargo(int nIndex)
        {
            message.CAdvenTureForHelp1019 getpackage = new message.CAdvenTureForHelp1019();
            getpackage.index = nIndex;
            // nIndex is 1-based: nIndex 1 reads ltOfferItemInfo[0], so passing 0 would read before
            // the list start; the chat text is built first and sent together with the index.
            string strHelpInfo = SendHelpInfoToUnionChat(m_aUnionOrderInfo.aUnionAdventureOrderInfo.ltOfferItemInfo[nIndex - 1].UnionOrderCargoData);
            getpackage.helpMsgInfo = strHelpInfo;
            RENLABEX.Net.ATPackage.Instance.SendToServer(getpackage, m_iMoudlePlay.Master.NetGame, null);
        }
        #endregion
        #region 相应请求公会远征窗口相关接口
        /// <summary>
        /// Exposes the same instance the handlers update, so readers see changes without asking
        /// again.
        /// </summary>
        public CUnionOrderInfo aUnionOrderInfo
        {
            get { return m_aUnionOrderInfo; }
        }
        /// <summary>
        /// 接收到面板刷新后下一次公会远征可发出的时间信息
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionAdventureInfo(message.SAdventureSupportRedirectUiInfo997 obj)
        {
            if (m_aUnionOrderInfo != null)
            {
                // restTime is kept as the remaining count and also turned into an absolute end
                // time, e.g. restTime 600 at server time 1000 gives CountDownEndTime 1600, which
                // CheckUnionOrderRedPoint later compares with the clock.
                m_aUnionOrderInfo.nCurDownCount = obj.restTime;
            }
            m_aUnionOrderInfo.CountDownEndTime = obj.restTime + (int)m_iMoudlePlay.Master.CurServerTime;

            if (m_uiUnionAdventureLogic == null)
            {
                m_uiUnionAdventureLogic = new Ui.UiUnionAdventureLogic(m_iMoudlePlay);
            }

            // The adventure panel is opened with the remaining count, not the absolute end time.
            m_uiUnionAdventureLogic.Open(m_aUnionOrderInfo.nCurDownCount);
        }
        /// <summary>
        /// 接收到请求到的公会订单详细信息
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionSupportOrderInfo(message.SAdventureSupportOrderInfo998 obj)
        {
            // A reply without an order is ignored completely, leaving both the data and the UI
            // unchanged.
            if (obj.order != null)
            {
                if (m_aUnionOrderInfo != null)
                {
                    m_aUnionOrderInfo.SetAdventureOrderInfo(obj.order);
                }
                // If the window is closed it is opened with the order's model id; if it is open
                // only its state is refreshed, passing false where the new-order reply passes
                // true.
                if (UiUnionOrderLogic.IsShowing == false)
                {
                    UiUnionOrderLogic.Open(obj.order.orderModelId, false);
                }
                else
                {
                    UiUnionOrderLogic.SetOrderCurState(false);
                }
            }
        }
        /// <summary>
        /// 接收到随机接到公会订单回复
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionNewOrderInfo(message.SSendNewAdventureSupportOrder1000 obj)
        {
            // Code 1 is the only case that stores the new order; codes 2 to 4 each show a notice,
            // and any other code does nothing.
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    m_aUnionOrderInfo.SetUnionOrderItemInfo(obj.orderModelId, obj.refreshCost, obj.freeTimes, obj.offerItems);
                }
                if (UiUnionOrderLogic.IsShowing == false)
                {
                    UiUnionOrderLogic.Open(obj.orderModelId, true);
                }
                else
                {
                    UiUnionOrderLogic.SetOrderCurState(true);
                    // The refresh event is raised only on the already-showing branch, because
                    // opening the window on the other branch presents the new data itself.
                    if (EventRefreshUnionOrder != null)
                    {
                        EventRefreshUnionOrder();
                    }
                }
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.resultCode == 3)
            {
                // orderCountDownTime is multiplied by 1000 before formatting, so a value of 90
                // reaches Get00_00_00TimeFormat as 90000.
                string strRestTime = CTools.Get00_00_00TimeFormat(obj.orderCountDownTime * 1000);
                m_iMoudlePlay.ShowNotice(string.Format( CTools.GetTextByStrID(90097176), strRestTime), 0, true, false);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90095315, 0);
            }
        }
        /// <summary>
        /// 请求接受公会订单回复
        /// </summary>
        /// <param name="obj"></param>
        private void HandleAcceptUnionOrderResultInfo(message.SAcceptAdvenTureSupportResult1002 obj)
        {
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    // On success the accepted order replaces the stored one, the red-point type is
                    // cleared and the order info is marked as holding an order, all before the UI
                    // and events read it.
                    m_aUnionOrderInfo.SetAdventureOrderInfo(obj.order);
                    m_aUnionOrderInfo.SetOrderRedPointType(E_UnionOrderRedPointType.None);
                    m_aUnionOrderInfo.SetUnionOrderCurState(true);
                }
                if (UiUnionOrderLogic.IsShowing)
                {
                    UiUnionOrderLogic.SetOrderCurState(false);
                }
                // The owner's union-wide red point is rechecked after the local state changes so
                // it reflects the cleared red-point type.
                m_aUnionLogic.CheckUnionRedPoint();
                if (EventRefreshUnionOrderDetailInfo != null)
                {
                    EventRefreshUnionOrderDetailInfo();
                }
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.resultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097415, 0);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097416, 0);
            }
        }
        /// <summary>
        /// 请求放弃公会任务返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleGiveUpUnionOrderResultInfo(message.SGiveUpAdventureSupportOrderResult1004 obj)
        {
            if (obj.resultCode == 1)
            {
                // The next-order countdown is set from obj.time relative to the current server
                // time before the order is reset to its default state.
                m_aUnionOrderInfo.CountDownEndTime = obj.time + (int)m_iMoudlePlay.Master.CurServerTime;
                if (m_aUnionOrderInfo != null)
                {
                    m_aUnionOrderInfo.SetOrderDefaultState();
                }
                m_aUnionLogic.CheckUnionRedPoint();
                // Both red-point checks run after the reset so listeners see the default state;
                // failure codes are ignored without a notice.
                CheckUnionOrerRedPoint();
                if (EventGiveupOrderInfo != null)
                {
                    EventGiveupOrderInfo();
                }
            }
        }
        /// <summary>
        /// 请求使用公会物资回复
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionUseResultInfo(message.SImmediatelySupportResult1006 obj)
        {
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    // Marks the used cargo slot in the stored order, passing an empty helper name
                    // because the player supplied it personally.
                    m_aUnionOrderInfo.RefreshUnionOrderCargoInfo(obj.itemIndex, "");
                }
                // When every cargo slot is now offered, the order moves to NoOnClickFinish; with a
                // slot still open the state is left as it was.
                if (CheckOCurrderCargoState() && m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                {
                    m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetOrderCurState(E_OrderState.NoOnClickFinish);
                }
                if (EventRefreshOrderUseIndex != null)
                {
                    // itemIndex is converted to a 0-based slot for listeners, e.g. itemIndex 1
                    // becomes slot 0.
                    EventRefreshOrderUseIndex(obj.itemIndex - 1);
                }

                if (EventUnionOrderCurStateChange != null)
                {
                    EventUnionOrderCurStateChange(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
                }
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.resultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097304, 0);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097419, 0);
            }
            else if (obj.resultCode == 5)
            {
                m_iMoudlePlay.ShowNotice(90097423, 0);
            }
            else if (obj.resultCode == 6)
            {
                m_iMoudlePlay.ShowNotice(90097417, 0);
            }
            else if (obj.resultCode == 7)
            {
                m_iMoudlePlay.ShowNotice(90095286, 0);
            }
            else if (obj.resultCode == 8)
            {
                m_iMoudlePlay.ShowNotice(90097329, 0);
            }
        }
        /// <summary>
        /// 请求公会订单完成回复
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionFinishUseResultInfo(message.SCompleteSupportOrderResult1008 obj)
        {
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    // The random rewards from the reply are stored, then the adventure countdown
                    // starts and the order enters Handing with its red point cleared.
                    m_aUnionOrderInfo.SetOrderRandomRewards(obj.randomReward);
                    if (m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                    {
                        m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetAdventureDownCount();
                        m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetOrderCurState(E_OrderState.Handing);
                        m_aUnionOrderInfo.SetOrderRedPointType(E_UnionOrderRedPointType.None);
                    }
                }
                if (EventFinshOrderInfo != null)
                {
                    // Listeners get the server's countDownTime directly rather than a value
                    // derived from the local clock.
                    EventFinshOrderInfo(obj.countDownTime);
                }

                if (EventUnionOrderCurStateChange != null)
                {
                    EventUnionOrderCurStateChange(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
                }

                // Red points are rechecked only after both events have run, so they see the
                // Handing state.
                m_aUnionLogic.CheckUnionRedPoint();
                CheckUnionOrerRedPoint();
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.resultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097304, 0);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097419, 0);
            }
            else if (obj.resultCode == 5)
            {
                m_iMoudlePlay.ShowNotice(90097418, 0);
            }
        }
		/// <summary>
        /// 立即完成的返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionQuickCompleteOrder(message.SQuickCompleteOrder1010 obj)
        {
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                {
                    // A quick completion moves the order straight to GetRewards without changing
                    // the stored countdown.
                    m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetOrderCurState(E_OrderState.GetRewards);
                }
                m_aUnionLogic.CheckUnionRedPoint();
                CheckUnionOrerRedPoint();
                if (EventFRefreshQuickComplete != null)
                {
                    EventFRefreshQuickComplete();
                }
                if (EventUnionOrderCurStateChange != null)
                {
                    EventUnionOrderCurStateChange(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
                }
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.resultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097304, 0);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097419, 0);
            }
            else if (obj.resultCode == 5)
            {
                m_iMoudlePlay.ShowNotice(90090148, 0);
            }
        }
        /// <summary>
        /// 领取完成订单信息返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionFinishOrderResultInfo(message.SReveiveOrderFinalRewardResult1012 obj)
        {
            if (obj.resultCode == 1)
            {
                // cdFinishTime becomes the absolute end of the cooldown before the next order, in
                // the same way restTime does in the 997 handler.
                m_aUnionOrderInfo.CountDownEndTime = obj.cdFinishTime + (int)m_iMoudlePlay.Master.CurServerTime;
                if (m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
                {
                    m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetOrderCurState(E_OrderState.Finished);
                    // If the server has already flagged that a new order can be accepted, that
                    // red-point type is kept and the order info is not marked as empty; otherwise
                    // both are cleared.
                    if (m_aUnionOrderInfo.eUnionOrderRedPointType != E_UnionOrderRedPointType.CanAcceptNewOrder)
                    {
                        m_aUnionOrderInfo.SetOrderRedPointType(E_UnionOrderRedPointType.None);
                        m_aUnionOrderInfo.SetUnionOrderCurState(false);
                    }
                }
                m_aUnionLogic.CheckUnionRedPoint();
                CheckUnionOrerRedPoint();
                if (EventUnionOrderCurStateChange != null)
                {
                    EventUnionOrderCurStateChange(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
                }
               
            }
        }
        /// <summary>
        /// 请求公会求援列表返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionOrderHelpListInfo(message.SReqAdvenTureSupportForHelpList1014 obj)
        {
            // The help list and today's help count are stored before the window opens, so the
            // window reads fresh data; code 2 only shows a notice.
            if (obj.resultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    m_aUnionOrderInfo.SetUnionHelpListInfo(obj.forHelpList, obj.todayHelpNum);
                }
                UIUnionOrderHelpListLogic.Open();
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
        }
        /// <summary>
        /// 帮助好友完成求援货物请求返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleHelpOtherFinishOrderInfo(message.SHelpSomeOneOrderResult1016 obj)
        {
            // Codes 1 and 3 to 7 drop the entry from the local help list as well as notifying,
            // while codes 2 and 8 to 10 only show a notice and keep the entry.
            if (obj.resultCode == 1)
            {
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90097420, 0);
            }
            else if (obj.resultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097422, 0);
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097419, 0);
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 5)
            {
                m_iMoudlePlay.ShowNotice(90097423, 0);
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 6)
            {
                m_iMoudlePlay.ShowNotice(90097421, 0);
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 7)
            {
                m_iMoudlePlay.ShowNotice(90097422, 0);
                RemoveHelpListInfo(obj.roleId, obj.index);
            }
            else if (obj.resultCode == 8)
            {
                m_iMoudlePlay.ShowNotice(90090652, 0);
            }
            else if (obj.resultCode == 9)
            {
                m_iMoudlePlay.ShowNotice(90090798, 0);
            }
            else if (obj.resultCode == 10)
            {
                m_iMoudlePlay.ShowNotice(90190206, 0);
            }
        }

        /// <summary>
        /// Removes the entry locally and then tells listeners which role and index went away,
        /// keeping both steps together for every caller.
        /// </summary>
        private void RemoveHelpListInfo(int nRoleId, int nIndex)
        {
            if (m_aUnionOrderInfo != null)
            {
                m_aUnionOrderInfo.RemoveHelpList(nRoleId, nIndex);
            }
            if (EventFRefreshHelpOtherOrde != null)
            {
                EventFRefreshHelpOtherOrde(nRoleId, nIndex);
            }
        }


        /// <summary>
        /// 请求公会远征面板状态改变通知小红点返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionOrderRedPointInfo(message.SAdvenTureSupportRedPoint1017 obj)
        {
            if (m_aUnionOrderInfo != null)
            {
                // The server value is cast directly to the enum, so its numbering must match
                // E_UnionOrderRedPointType.
                E_UnionOrderRedPointType eType = (E_UnionOrderRedPointType)obj.redPointType;

                if (eType == E_UnionOrderRedPointType.CanAcceptNewOrder)
                {
                    // Setting the end time one second in the past makes the countdown count as
                    // expired, so CheckUnionOrderRedPoint's CountDownEndTime > now test fails and
                    // the red point shows.
                    m_aUnionOrderInfo.CountDownEndTime = (int)m_iMoudlePlay.Master.CurServerTime - 1;
                }
                m_aUnionOrderInfo.SetOrderRedPointType(eType);
            }
            m_aUnionLogic.CheckUnionRedPoint();
            CheckUnionOrerRedPoint();
        }
        /// <summary>
        /// 自己求援物资返回结果
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSelfHelpCargoInfo(message.SAdvenTureForHelp1020 obj)
        {
            if (obj.reultCode == 1)
            {
                if (m_aUnionOrderInfo != null)
                {
                    // The slot is flagged as having asked for help, and the success notice is
                    // shown only when the order info exists.
                    m_aUnionOrderInfo.SetHelpOtherState(obj.index);
                    m_iMoudlePlay.ShowNotice(90097308, 0);
                }
                if (EventRefreshOrderUseIndex != null)
                {
                    EventRefreshOrderUseIndex(obj.index - 1);
                }
            }
            else if (obj.reultCode == 2)
            {
                m_iMoudlePlay.ShowNotice(90094677, 0);
            }
            else if (obj.reultCode == 3)
            {
                m_iMoudlePlay.ShowNotice(90097304, 0);
            }
            else if (obj.reultCode == 4)
            {
                m_iMoudlePlay.ShowNotice(90097423, 0);
            }
            else if (obj.reultCode == 5)
            {
                m_iMoudlePlay.ShowNotice(90097424, 0);
            }
            else if (obj.reultCode == 6)
            {
                m_iMoudlePlay.ShowNotice(90097305, 0);
            }
            else if (obj.reultCode == 7)
            {
                m_iMoudlePlay.ShowNotice(90097311, 0);
            }
        }

        /// <summary>
        /// 某人帮助你完成订单返回结果
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSomeOneHelpOwnerOrderInfo(message.SSomeHelpAdvenTureOrder1021 obj)
        {
            if (m_aUnionOrderInfo != null)
            {
                // The helper's name is stored on the helped cargo slot, and the player's own entry
                // for that slot is removed from the help list.
                m_aUnionOrderInfo.RefreshUnionOrderHelperInfo(obj.cargoIndex, obj.helpName);
                if (m_iMoudlePlay.RoleInfo != null)
                {
                    m_aUnionOrderInfo.RemoveHelpList(m_iMoudlePlay.RoleInfo.RoleId, obj.cargoIndex);
                }
            }
            // A text template is filled with the helper's name and the player's role name and
            // posted to the Family channel.
            string strName = CTools.GetTextByStrID(90097307, new object[] { obj.helpName, m_iMoudlePlay.RoleInfo.RoleName });
            m_iMoudlePlay.SocialLogic.SendMessage(E_ChannelType.Family, strName, 0, "", 0);
            // The helped cargo may have been the last open slot, so the all-offered check runs
            // again just as it does after the player's own use.
            if (CheckOCurrderCargoState() && m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
            {
                m_aUnionOrderInfo.aUnionAdventureOrderInfo.SetOrderCurState(E_OrderState.NoOnClickFinish);
            }
            if (EventUnionOrderCurStateChange != null)
            {
                EventUnionOrderCurStateChange(m_aUnionOrderInfo.aUnionAdventureOrderInfo.eOrderCurState);
            }
            if (EventRefreshOrderUseIndex != null)
            {
                EventRefreshOrderUseIndex(obj.cargoIndex - 1);
            }
            if (EventFRefreshHelpOtherOrde != null)
            {
                // The owner's role id and the unshifted cargo index are sent, matching what
                // RemoveHelpListInfo passes for other players' entries.
                EventFRefreshHelpOtherOrde(m_iMoudlePlay.RoleInfo.RoleId, obj.cargoIndex);
            }
        }
        /// <summary>
        /// 角色登陆返回公会订单信息
        /// </summary>
        /// <param name="obj"></param>
        private void HandleUnionOrderCurInfo(message.SOnlineAdvenTureOrderInfo1059 obj)
        {
            // The login sync recreates the order info if it is missing, so later handlers find an
            // instance.
            if (m_aUnionOrderInfo == null)
            {
                m_aUnionOrderInfo = new CUnionOrderInfo();
            }
           
            if (m_aUnionOrderInfo != null)
            {
                // The flag for holding an order is always applied, while the order details are
                // replaced only when the reply carries an order.
                m_aUnionOrderInfo.SetUnionOrderCurState(obj.isHadOrder);
                if (obj.reconOrder != null)
                {
                    m_aUnionOrderInfo.SetAdventureOrderInfo(obj.reconOrder);
                }
                // Listeners are refreshed only if the order window is open; otherwise the stored
                // data is read the next time the window opens.
                if (UiUnionOrderLogic.IsShowing)
                {
                    if (EventRefreshUnionOrder != null)
                    {
                        EventRefreshUnionOrder();
                    }
                }
            }
        }
        /// <summary>
        /// 格式化自己的求援货物为公会聊天频道语句
        /// </summary>
        /// <param name="aUnionOrderCargoData"></param>
        /// <returns></returns>
        public string SendHelpInfoToUnionChat(RENLABEX.Data.UnionOrderCargoData aUnionOrderCargoData)
        {
            // Builds the help request text from the player's name, the cargo's item count and the
            // item name formatted by quality; the result is empty when no cargo data is given or
            // the item lookup yields null.
            if (aUnionOrderCargoData != null)
            {
                string strRoleName = m_iMoudlePlay.RoleInfo.RoleName;
                int nItemdId = aUnionOrderCargoData.arrCargoCosts.nItemd;
                int nItemNumber = aUnionOrderCargoData.arrCargoCosts.nItemNum;

                // The cargo's item id is used as the key into the item base data dictionary to get
                // its name and quality.
                RENLABEX.Data.ItemBaseData aData = LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[nItemdId];

                if (aData != null)
                {
                    string strItemName = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(aData.quality, aData.name);
                    return m_iMoudlePlay.SocialLogic.GetUnionOrderHelpInfo(strRoleName, nItemNumber, strItemName);
                }
            }
            return "";
        }
        /// <summary>
        /// 检测公会订单的货物是否都已经被添加了
        /// </summary>
        /// <returns></returns>
        public bool CheckOCurrderCargoState()
        {
            // Reports true when every offer slot has bIsOffered set; it also reports true when the
            // order info, the order or the slot list is missing, or when the list is empty.
            if (m_aUnionOrderInfo != null && m_aUnionOrderInfo.aUnionAdventureOrderInfo != null)
            {
                List<CAdventureSupportOfferItemInfo> ltOfferItemInfo = m_aUnionOrderInfo.aUnionAdventureOrderInfo.ltOfferItemInfo;
                if (ltOfferItemInfo != null)
                {
                    for (int i = 0; i < ltOfferItemInfo.Count; ++i)
                    {
                        // The first slot not yet offered ends the scan with false, so slot order
                        // does not affect the result.
                        if (ltOfferItemInfo[i].bIsOffered == false)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 检测公会红点事件并发起响应
        /// </summary>
        public bool CheckUnionOrderRedPoint()
        {
            // Defaults to true, so a missing order info means highlighted. Traced: type None gives
            // false; a running countdown gives false unless the type is GetRewards;
            // CanAcceptNewOrder with the end time pushed into the past gives true.
            bool bFlag = true;
            if (m_aUnionOrderInfo != null)
            {
                // The outer test is true when there is no red-point type or the countdown has not
                // ended; only then can the result become false.
                if (m_aUnionOrderInfo.eUnionOrderRedPointType == E_UnionOrderRedPointType.None
                    || m_aUnionOrderInfo.CountDownEndTime > (int)m_iMoudlePlay.Master.CurServerTime)
                {
                    if (m_aUnionOrderInfo.eUnionOrderRedPointType == E_UnionOrderRedPointType.GetRewards)
                    {
                        bFlag = true;
                    }
                    else
                    {
                        bFlag = false;
                    }
                }
            }
            return bFlag;
        }

        public delegate void DelegateUnionOrderActivity();
        public DelegateUnionOrderActivity EventUnionOrderActivity = null;
        /// <summary>
        /// Computes nothing itself; it only notifies EventUnionOrderActivity subscribers, which the
        /// handlers do after each red-point change.
        /// </summary>
        public void CheckUnionOrerRedPoint()
        {
            if (EventUnionOrderActivity != null)
            {
                EventUnionOrderActivity();
            }
        }
        #endregion

        /// <summary>
        /// Closes each union order window that is showing and then resets the order to its default
        /// state; reading the three properties creates any UI logic object not built yet.
        /// </summary>
        public void ClearPlayerUnionInfo()
        {
            //(1)清理本地联盟远征物资订单数据
            //(3)关闭联盟远征物资相关窗口
            if (UiUnionOrderLogic.IsShowing)
            {
                UiUnionOrderLogic.Close();
            }
            if (UIUnionOrderHelpListLogic.IsShowing)
            {
                UIUnionOrderHelpListLogic.Close();
            }
            if (UiUnionCargoLogic.IsShowing)
            {
                UiUnionCargoLogic.Close();
            }
            if (m_aUnionOrderInfo != null)
            {
                m_aUnionOrderInfo.SetOrderDefaultState();
            }
        }


    }
}
