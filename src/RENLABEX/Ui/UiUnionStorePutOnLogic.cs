/*
 * Covers the union store deposit flow and the shared operate and confirm steps.
 * UiUnionStorePutOnLogic asks the server for an item's price. The 1948 reply builds a
 * CUnionStoreItemInfo from the item remembered in CurItem and hands it to
 * UiUnionStoreOperateLogic. That class stores the entry and the operation type, and its ClickOK
 * turns a chosen quantity into an exchange, deposit or recall message, optionally after a
 * UiUnionStoreConfirmLogic dialog. The dialog runs a callback on OK and can switch off future
 * dialogs for its operation through CLogicUnion.
 */
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionStorePutOnLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/ui_Union_DepositWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/DepositWindow_MyItom_molde.prefab";

        public UiUnionStorePutOnLogic(CMoudlePlay _playmodle)
        {
            PlayMoudle = _playmodle;
        }

        public CMoudlePlay PlayMoudle { get; private set; }
        private UiUnionStoreOperateLogic OperateLogic;
        /// <summary>
        /// Item chosen in OpenPutonWindow. It is read when the price reply arrives and cleared on
        /// Close.
        /// </summary>
        private CItemBaseInfo CurItem;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            // The price reply handler is bound on Open and unbound on Close, so it only runs while
            // the window is open.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.STreasuryGoodsPrice1948>(1948, HandleItemDKPPrice);
            base.Open();
        }

        public override void Close()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STreasuryGoodsPrice1948>(1948, HandleItemDKPPrice);
            if (OperateLogic != null)
            {
                OperateLogic.Close();
                OperateLogic = null;
            }
            CurItem = null;
            base.Close();
        }

        private void HandleItemDKPPrice(message.STreasuryGoodsPrice1948 _msg)
        {
            DoOpenPutOnWindow(_msg.price, _msg.forecastPrice);
        }

        /// <summary>
        /// Sends the price request for the item's model id. The window itself opens later, in
        /// DoOpenPutOnWindow, when the reply arrives. A null item sends nothing.
        /// </summary>
        public void OpenPutonWindow(CItemBaseInfo _item)
        {
            if (_item != null)
            {
                CurItem = _item;
                var requestPkg = new message.CRequestTreasuryGoodsPrice1947();
                requestPkg.itemId = _item.nModelId;
                RENLABEX.Net.ATPackage.Instance.SendToServer(requestPkg, PlayMoudle.Master.NetGame);
            }
        }

        /// <summary>
        /// The reply's price and forecast price become the entry's nPrice and
        /// nSingleExpectEarnings, and the count is the whole stack held. With no CurItem the reply
        /// is ignored.
        /// </summary>
        private void DoOpenPutOnWindow(int _price, int _SingleExpectEarnings)
        {
            if (CurItem != null)
            {
                if (OperateLogic != null)
                    OperateLogic.Close();
                else
                    OperateLogic = new UiUnionStoreOperateLogic();

                CUnionStoreItemInfo info = new CUnionStoreItemInfo();
                info.nID = CurItem.aModelData.iId;
                info.nPrice = _price;
                info.nCount = CurItem.nCount;
                info.nSingleExpectEarnings = _SingleExpectEarnings;
                OperateLogic.OpenWithInfo(UiUnionStoreOperateLogic.EOperateType.PUTON, PlayMoudle, info);
            }
        }
    }

    /// <summary>
    /// Holds one operation on one store entry. It is not a window itself: it opens the item compare
    /// view and owns the confirm dialog.
    /// </summary>
    public class UiUnionStoreOperateLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/UnionTreasuryWindow_Deposit_molde.prefab";
        /// <summary>
        /// Take and Save are aliases for UnionExchangeGet (5) and UnionExchangePawn (4), so they
        /// compare equal to them.
        /// </summary>
        public enum EOperateType : int
        {
            None = 0,
            PUTON = 1,
            Exchange = 2,
            TakeBack = 3,
            UnionExchangePawn = 4,  //当铺
            UnionExchangeGet = 5,  //领取
            take_off = 6,
            return_buy = 7,
            Take = UnionExchangeGet,
            Save = UnionExchangePawn,
        }
        public CMoudlePlay mMoudlePlay { get; private set; }
        public EOperateType CurType { get { return _CurType; } }
        public CUnionStoreItemInfo CurItemInfo { get; private set; }

        private UiUnionStoreConfirmLogic ConfirmLogic;
        private EOperateType _CurType;

        /// <summary>
        /// Must be called before ClickOK, which relies on the CurItemInfo and mMoudlePlay set here.
        /// It then passes itself and the entry to ItemCompareDiffBackgroundLogic.
        /// </summary>
        public void OpenWithInfo(EOperateType _type, CMoudlePlay _MoudlePlay, CUnionStoreItemInfo _iteminfo)
        {
            CurItemInfo = _iteminfo;
            _CurType = _type;
            mMoudlePlay = _MoudlePlay;
            mMoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithUnionStoreItem(CurItemInfo, this);
        }

        /// <summary>
        /// Only closes the confirm dialog. Each Send method calls this after sending, so the dialog
        /// goes away.
        /// </summary>
        public void Close()
        {
            if (ConfirmLogic != null)
            {
                ConfirmLogic.Close();
                ConfirmLogic = null;
            }
        }
        /// <summary>
        /// Only Exchange, PUTON and TakeBack are handled here. Any other type ignores the click.
        /// </summary>
        public void ClickOK(int _num)
        {
            if (CurType == EOperateType.Exchange)
            {
                RequestExchangeItem(_num);
            }
            else if (CurType == EOperateType.PUTON)
            {
                RequestPutonItem(_num);
            }
            else if (CurType == EOperateType.TakeBack)
            {
                RequestTakebackItem(_num);
            }
        }

        #region 兑换
        /// <summary>
        /// Sends CExchange1933 with the entry's hash id and the quantity. With no entry it logs an
        /// error instead, and in both cases the confirm dialog is closed.
        /// </summary>
        private void SendToServerExchangeMsg(int _num)
        {
            if (CurItemInfo != null)
            {
                var exchangeMsg = new message.CExchange1933();
                exchangeMsg.serverId = CurItemInfo.sHashId;
                exchangeMsg.count = _num;
                RENLABEX.Net.ATPackage.Instance.SendToServer(exchangeMsg, mMoudlePlay.Master.NetGame);
            }
            else
                BLog.E(this, "KLT:本地数据为空了");
            Close();
        }

        private void RequestExchangeItem(int _num)
        {
            if (mMoudlePlay != null && mMoudlePlay.RoleInfo != null)
            {
                // The total cost is unit price times quantity, checked against the player's union
                // DKP. Example: price 30 and quantity 4 give 120. With 100 DKP, notice 90171255 is
                // shown and nothing is sent. With 200 DKP, the dialog shows 200 - 120 = 80 left.
                int priceMax = CurItemInfo.nPrice * _num;
                if (priceMax > mMoudlePlay.RoleInfo.Union_DKP)
                {
                    mMoudlePlay.ShowNotice(90171255);
                    return;
                }
                // When the player has switched the exchange dialog off, the message is sent
                // directly.
                if (!mMoudlePlay.LogicUnion.IsNotShowUnionStoreExchangeConfirmBox)
                {
                    // The dialog object is created once and reused. A reused dialog is closed
                    // first so that it opens again with new content.
                    if (ConfirmLogic == null)
                        ConfirmLogic = new UiUnionStoreConfirmLogic();
                    else
                        ConfirmLogic.Close();
                    // The send is deferred into the dialog's OK callback, capturing the quantity
                    // chosen now.
                    Action _confirmcallback = () => {
                        SendToServerExchangeMsg(_num);
                    };
                    if (AData<ItemBaseData>.Dict.ContainsKey(CurItemInfo.nID))
                    {
                        ItemBaseData item = AData<ItemBaseData>.Dict[CurItemInfo.nID];
                        string _content = CTools.GetTextByStrID(90171246, _num, item.name, priceMax,
                            CTools.ShowWPipecesOver(mMoudlePlay.RoleInfo.Union_DKP - priceMax));
                        ConfirmLogic.OpenWithClickCallback(mMoudlePlay.LogicUnion, CurType, _content, _confirmcallback);
                    }
                }
                else
                    SendToServerExchangeMsg(_num);
            }
        }
        #endregion
        #region 递交
        /// <summary>
        /// Deposit identifies the item by id and quantity only and sends CPutaway1931. When the
        /// entry is missing it logs an error and still closes the dialog.
        /// </summary>
        private void SendToServerPutonMsg(int _num)
        {
            if (CurItemInfo != null)
            {
                var putonMsg = new message.CPutaway1931();
                putonMsg.param = new message.PutawayParam();
                putonMsg.param.itemId = CurItemInfo.nID;
                putonMsg.param.count = _num;
                RENLABEX.Net.ATPackage.Instance.SendToServer(putonMsg, mMoudlePlay.Master.NetGame);
            }
            else
                BLog.E(this, "KLT:本地数据为空了");
            Close();
        }

        private void RequestPutonItem(int _num)
        {
            if (!mMoudlePlay.LogicUnion.IsNotShowUnionStorePutOnConfirmBox)
            {
                if (ConfirmLogic == null)
                    ConfirmLogic = new UiUnionStoreConfirmLogic();
                else
                    ConfirmLogic.Close();
                Action _confirmcallback = () => {
                    SendToServerPutonMsg(_num);
                };
                if (AData<ItemBaseData>.Dict.ContainsKey(CurItemInfo.nID))
                {
                    ItemBaseData item = AData<ItemBaseData>.Dict[CurItemInfo.nID];
                    // The dialog shows the total expected earnings, which is per-unit earnings
                    // times quantity. For example, 15 per unit and 3 units shows 45.
                    string _content = CTools.GetTextByStrID(90171242, _num, item.name, CTools.ShowWPipecesOver(CurItemInfo.nSingleExpectEarnings * _num));
                    ConfirmLogic.OpenWithClickCallback(mMoudlePlay.LogicUnion, CurType, _content, _confirmcallback);
                }
            }
            else
                SendToServerPutonMsg(_num);
        }
        #endregion

        #region 召回 
        /// <summary>
        /// Recall sends the entry's item id, quantity and hash id, with myself set to true.
        /// </summary>
        private void SendToServerTakebackMsg(int _num)
        {
            if (CurItemInfo != null)
            {
                var takeBackMsg = new message.CRecall1935();
                takeBackMsg.param = new message.GoodsParameterMsg();
                takeBackMsg.param.itemId = CurItemInfo.nID;
                takeBackMsg.param.count = _num;
                takeBackMsg.param.serverId = CurItemInfo.sHashId;
                takeBackMsg.param.myself = true;
                RENLABEX.Net.ATPackage.Instance.SendToServer(takeBackMsg, mMoudlePlay.Master.NetGame);
            }
            else
                BLog.E(this, "KLT:本地数据为空了");
            Close();
        }

        /// <summary>
        /// Same pattern as the other two requests, but it uses the recall skip flag and a text
        /// holding only the quantity and item name.
        /// </summary>
        private void RequestTakebackItem(int _num)
        {
            if (!mMoudlePlay.LogicUnion.IsNotShowUnionStoreTakebackConfirmBox)
            {
                if (ConfirmLogic == null)
                    ConfirmLogic = new UiUnionStoreConfirmLogic();
                else
                    ConfirmLogic.Close();
                Action _confirmcallback = () => {
                    SendToServerTakebackMsg(_num);
                };
                if (AData<ItemBaseData>.Dict.ContainsKey(CurItemInfo.nID))
                {
                    ItemBaseData item = AData<ItemBaseData>.Dict[CurItemInfo.nID];
                    string _content = CTools.GetTextByStrID(90171251, _num, item.name);
                    ConfirmLogic.OpenWithClickCallback(mMoudlePlay.LogicUnion, CurType, _content, _confirmcallback);
                }
            }
            else
                SendToServerTakebackMsg(_num);
        }
        #endregion
    }

    /// <summary>
    /// A confirmation dialog whose content and OK action are supplied by the caller through
    /// OpenWithClickCallback.
    /// </summary>
    public class UiUnionStoreConfirmLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/ui_DepositTooltipWindow.prefab";

        public string Content { get; private set; }

        CLogicUnion mLogicUnion;
        Action ClickOKNotify;
        UiUnionStoreOperateLogic.EOperateType OperateType;

        public void OpenWithClickCallback(CLogicUnion _LogicUnion, UiUnionStoreOperateLogic.EOperateType _type, string _Content, Action _okcallback)
        {
            mLogicUnion = _LogicUnion;
            ClickOKNotify = _okcallback;
            Content = _Content;
            OperateType = _type;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            // Because the callback is dropped on close, a ClickOK after closing does nothing.
            ClickOKNotify = null;
            Content = null;
            base.Close();
        }

        /// <summary>
        /// Runs the stored action first and then closes the dialog.
        /// </summary>
        public void ClickOK()
        {
            if (ClickOKNotify != null)
                ClickOKNotify();
            Close();
        }

        /// <summary>
        /// Maps the dialog's operation type to the matching skip flag. The exchange, deposit and
        /// recall flags are the ones that RequestExchangeItem, RequestPutonItem and
        /// RequestTakebackItem check. Pawn and get types go to CUnionExchange, and any other type
        /// changes nothing.
        /// </summary>
        public void ChangeNoPopConfirmState(bool _bState)
        {
            if (mLogicUnion != null)
            {
                if (OperateType == UiUnionStoreOperateLogic.EOperateType.Exchange)
                {
                    mLogicUnion.SetNotShowUnionStoreExchangeConfirm(_bState);
                }
                else if (OperateType == UiUnionStoreOperateLogic.EOperateType.PUTON)
                {
                    mLogicUnion.SetNotShowUnionStorePutOnConfirm(_bState);
                }
                else if (OperateType == UiUnionStoreOperateLogic.EOperateType.TakeBack)
                {
                    mLogicUnion.SetNotShowUnionStoreTakebackConfirm(_bState);
                }
                else if (OperateType == UiUnionStoreOperateLogic.EOperateType.UnionExchangePawn)
                {
                    mLogicUnion.CUnionExchange.SetHidePawnTip(_bState);
                }
                else if (OperateType == UiUnionStoreOperateLogic.EOperateType.UnionExchangeGet)
                {
                    mLogicUnion.CUnionExchange.SetHideGetTip(_bState);
                }
            }
        }
    }
}
