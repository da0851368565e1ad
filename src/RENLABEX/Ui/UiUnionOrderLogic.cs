/*
 * Main window logic for the player's union order. Open resolves a refresh-effect path from
 * SourceData, queues the contract window, its cargo icon, the currency icon prefab and that
 * effect, then shows the window. Each Send method forwards a request to the union order logic of
 * the play module; give-up and accelerate first ask for confirmation in a message box.
 * OpenOrderCargo and Close manage the cargo pop-up and the help-list pop-up held by that same
 * union order logic, so closing this window also closes them.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;

    public class UiUnionOrderLogic : BomberUiLogicBase
    {
        private const string const_StrUnionOrderPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_ContractWindow.prefab";
        public const string const_StrUnionOrderCargoItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseDetailsWindow_IconModel.prefab";
        public const string const_StrUnionOrderItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        /// <summary>
        /// Open fills this in from the SourceData entry with id 91101088. When that entry is
        /// absent, it keeps its previous value, which is an empty string before the first
        /// successful lookup.
        /// </summary>
        public string const_StrUnionOrderRefreshEffectPath = "";
        private int m_nOrderId;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// The view reads this flag through IsNewOrder. Close resets it; Open(nOrderId, IsNewOrder)
        /// and SetOrderCurState set it.
        /// </summary>
        private bool m_bIsNewOder = false;

        public UiUnionOrderLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Close()
        {
            this.m_bIsNewOder = false;
            // Each child pop-up is closed only when it is showing, and before base.Close runs.
            if ((this.m_iMoudlePlay != null) && this.m_iMoudlePlay.LogicUnion.UnionOrder.UiUnionCargoLogic.IsShowing)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.UiUnionCargoLogic.Close();
            }
            if ((this.m_iMoudlePlay != null) && this.m_iMoudlePlay.LogicUnion.UnionOrder.UIUnionOrderHelpListLogic.IsShowing)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.UIUnionOrderHelpListLogic.Close();
            }
            base.Close();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            SourceData data = null;
            if (LiteExtra.AData<SourceData>.Dict.TryGetValue(91101088, out data))
            {
                this.const_StrUnionOrderRefreshEffectPath = data.SourcePath;
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_ContractWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseDetailsWindow_IconModel.prefab", TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", TUiResourceType.EPanel, false);
            base.AddNeedResources(this.const_StrUnionOrderRefreshEffectPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void Open(int nOrderId, bool IsNewOrder = false)
        {
            // The order id is stored before Close because Close does not touch it. The new-order
            // flag is set after Close because Close resets it to false.
            this.m_nOrderId = nOrderId;
            if (base.IsShowing)
            {
                this.Close();
            }
            this.m_bIsNewOder = IsNewOrder;
            this.Open();
        }

        public void OpenOrderCargo(CAdventureSupportOfferItemInfo aUnionOrderOfferItemInfo, int nIndex)
        {
            if (this.m_iMoudlePlay != null)
            {
                // A cargo pop-up that is already showing is closed first, so it reopens with the
                // new entry and index.
                if (this.m_iMoudlePlay.LogicUnion.UnionOrder.UiUnionCargoLogic.IsShowing)
                {
                    this.m_iMoudlePlay.LogicUnion.UnionOrder.UiUnionCargoLogic.Close();
                }
                this.m_iMoudlePlay.LogicUnion.UnionOrder.UiUnionCargoLogic.Open(aUnionOrderOfferItemInfo, nIndex);
            }
        }

        public void SendAcceptOrder()
        {
            if (this.m_iMoudlePlay != null)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.ReqAcceptUnionOrder();
            }
        }

        public void SendAccelerateMsg()
        {
            if (this.m_iMoudlePlay != null)
            {
                UiMessageBoxLogic iMessageBoxLogic = new UiMessageBoxLogic();
                // The cost item id and amount are read from the current order's temporary data
                // when the box is built; the item is then looked up in ItemBaseData by that id.
                int nRewardId = this.m_iMoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo.UnionOrderTempData.adventureCost.nRewardId;
                int nRewardNum = this.m_iMoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo.UnionOrderTempData.adventureCost.nRewardNum;
                ItemBaseData data = LiteExtra.AData<ItemBaseData>.Dict[nRewardId];
                if (iMessageBoxLogic != null)
                {
                    UiMessageBoxLogic.DelegateBtnCallBack backCallBack = delegate {
                        // The item count is checked when the button is pressed, not when the box
                        // opens. If the player holds fewer than nRewardNum, notice 90090148 is
                        // shown and the box stays open; otherwise the quick-complete request is
                        // sent and the box closes.
                        if (this.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nRewardId, true) < nRewardNum)
                        {
                            this.m_iMoudlePlay.ShowNotice(90090148, 0);
                        }
                        else
                        {
                            this.m_iMoudlePlay.LogicUnion.UnionOrder.SendQuickCompleteOrder();
                            iMessageBoxLogic.Close();
                        }
                    };
                    UiMessageBoxLogic.DelegateBtnCallBack leftBtnCallBack = delegate {
                        iMessageBoxLogic.Close();
                    };
                    // The box opens only when the item entry exists. Its text gets the cost amount
                    // and the item name as format arguments 0 and 1.
                    if (data != null)
                    {
                        object[] args = new object[] { nRewardNum, data.name };
                        iMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097183), string.Format(CTools.GetTextByStrID(90097180), args), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90190410), leftBtnCallBack, backCallBack, false, false);
                    }
                }
            }
        }

        public void SendFinishOrder()
        {
            if (this.m_iMoudlePlay != null)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.SendFinishOrderMsg();
            }
        }

        public void SendGetRewardMsg()
        {
            if (this.m_iMoudlePlay != null)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.SendGetOrderReward();
            }
        }

        public void SendGiveupOrder()
        {
            if (this.m_iMoudlePlay != null)
            {
                UiMessageBoxLogic iMessageBoxLogic = new UiMessageBoxLogic();
                if (iMessageBoxLogic != null)
                {
                    // Right button sends the give-up request and closes the box; left button only
                    // closes it.
                    UiMessageBoxLogic.DelegateBtnCallBack backCallBack = delegate {
                        this.m_iMoudlePlay.LogicUnion.UnionOrder.ReqGiveupUnionOrder();
                        iMessageBoxLogic.Close();
                    };
                    UiMessageBoxLogic.DelegateBtnCallBack leftBtnCallBack = delegate {
                        iMessageBoxLogic.Close();
                    };
                    iMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097300), CTools.GetTextByStrID(90097177), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), leftBtnCallBack, backCallBack, false, false);
                }
            }
        }

        public void SendRefreshOrder()
        {
            if (this.m_iMoudlePlay != null)
            {
                // Refreshing is a request for order info from the union order logic, with the
                // argument 2.
                this.m_iMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderInfo(2);
            }
        }

        public void SendUnionOrderHelpList()
        {
            if (this.m_iMoudlePlay != null)
            {
                // Only sends the request; the help-list pop-up is separate and is held by the
                // union order logic.
                this.m_iMoudlePlay.LogicUnion.UnionOrder.SendGetUnionHelpList();
            }
        }

        public void SetOrderCurState(bool IsNewOrder)
        {
            this.m_bIsNewOder = IsNewOrder;
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public bool IsNewOrder
        {
            get
            {
                return this.m_bIsNewOder;
            }
        }

        /// <summary>
        /// Read through the play module on each access; null when none was given.
        /// </summary>
        public CUnionOrderInfo UnionOrderInfo
        {
            get
            {
                if (this.m_iMoudlePlay != null)
                {
                    return this.m_iMoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo;
                }
                return null;
            }
        }
    }
}
