/*
 * Shows the auction bidding or fixed-price record window for one trade type. Open(type) registers
 * the handler for response 884 and sends request 883; the window is only opened, and its resources
 * loaded, when the response arrives. The response replaces the record list, which is sorted by
 * finishOutPriceTime, and Close clears it and unregisters the handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Net;

using message;

namespace RENLABEX.Ui
{

    public class UiAuctionHistoryLogic : BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/ui_Shop_AuctionRecordWindow.prefab";
        public const string strAuctionItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/acutionrecord_listModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        private UiAuctionTradeLogic.eAuctionTradeType m_AuctionHistoryType;
        public UiAuctionTradeLogic.eAuctionTradeType AuctionHistoryType
        {
            get { return m_AuctionHistoryType; }
        }

        /// <summary>
        /// Replaced by a new list on each response; the initial capacity of 20 only applies until
        /// then.
        /// </summary>
        private List<AuctionItemBiddingOrFixedRecord> m_AuctionHistoryList = new List<AuctionItemBiddingOrFixedRecord>(20);
        public List<AuctionItemBiddingOrFixedRecord> AuctionHistoryList { get { return m_AuctionHistoryList; } }

        public UiAuctionHistoryLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// The handler must be registered before the request goes out, and the type must be stored
        /// first because the request reads the field.
        /// </summary>
        public void  Open(UiAuctionTradeLogic.eAuctionTradeType type)
        {
            RegisterEvent();

            m_AuctionHistoryType = type;
            SendRequestAuctionHistory(m_AuctionHistoryType);
        }

        /// <summary>
        /// Called from HandleAuctionHistoryMsg, so the window shows only after the records have
        /// arrived.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strAuctionItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// Unregistering here pairs with RegisterEvent in Open(type); without it a later Open(type)
        /// would register the handler again.
        /// </summary>
        public override void Close()
        {
            m_AuctionHistoryList.Clear();
            UnregisterEvent();
            base.Close();
        }

        private void RegisterEvent()
        {
            ATPackage.Instance.RegistResponseCallback<SAuctionItemBiddingOrFixedRecord884>(884, HandleAuctionHistoryMsg);
        }

        private void UnregisterEvent()
        {
            ATPackage.Instance.UnregistResponseCallBack<SAuctionItemBiddingOrFixedRecord884>(884, HandleAuctionHistoryMsg);
        }

        private void SendRequestAuctionHistory(UiAuctionTradeLogic.eAuctionTradeType type)
        {
            CAuctionItemBiddingOrFixedRecord883 msg = new CAuctionItemBiddingOrFixedRecord883();
            // The request sends the stored type as an int.
            msg.type = (int)m_AuctionHistoryType;

            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        private void HandleAuctionHistoryMsg(SAuctionItemBiddingOrFixedRecord884 msg)
        {
            // Copies the server records, so later changes to the message do not affect the shown
            // list.
            m_AuctionHistoryList = new List<AuctionItemBiddingOrFixedRecord>(msg.auctionItemBiddingOrFixedRecord);
            m_AuctionHistoryList.Sort(SortItem);
            Open();
        }

        /// <summary>
        /// Returns a positive value when rhs has the larger finishOutPriceTime, so larger values
        /// come first; for example times 100 and 200 sort as 200, 100.
        /// </summary>
        private int SortItem(AuctionItemBiddingOrFixedRecord lhs, AuctionItemBiddingOrFixedRecord rhs)
        {
            return rhs.finishOutPriceTime - lhs.finishOutPriceTime;
        }
    }
}
