/*
 * Pop-up logic for one cargo entry of a union order. Open(info, index) records the offer entry and
 * its slot index, then the parameterless Open queues the tips window and the small currency icon
 * prefab and shows the window. The two Send methods pass the stored index to the union order logic
 * of the play module given to the constructor. SendUnionOrderHelp first checks how much help is
 * left.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;

    public class UiUnionFundedCargoLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Offer entry shown by the window; Open(info, index) sets it and Close resets it to null.
        /// </summary>
        private CAdventureSupportOfferItemInfo m_aUnionOrderOfferItemInfo = null;
        private const string const_StrUnionOrderFunedCargoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_TipsWindow.prefab";
        public const string const_StrUnionOrderCargoItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Slot index sent with help and use requests. Close leaves it unchanged, so it keeps its
        /// last value until the next Open(info, index).
        /// </summary>
        private int m_nCurIndex;

        public UiUnionFundedCargoLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Close()
        {
            this.m_aUnionOrderOfferItemInfo = null;
            base.Close();
        }

        public void OpenItemTips(ItemBaseData aItemData)
        {
            if (this.m_iMoudlePlay != null)
            {
                this.m_iMoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemData(aItemData, false, true, false);
            }
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_TipsWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public void Open(CAdventureSupportOfferItemInfo aUnionOrderOfferItemInfo, int nIndex)
        {
            // Close runs before the fields are set because Close nulls the offer entry; in the
            // reverse order the new entry would be lost.
            if (base.IsShowing)
            {
                this.Close();
            }
            this.m_aUnionOrderOfferItemInfo = aUnionOrderOfferItemInfo;
            this.m_nCurIndex = nIndex;
            this.Open();
        }

        public void SendUnionOrderHelp()
        {
            if (this.m_iMoudlePlay != null)
            {
                CUnionOrderInfo aUnionOrderInfo = this.m_iMoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo;
                int nReqHelpNum = aUnionOrderInfo.aUnionAdventureOrderInfo.nReqHelpNum;
                // Remaining help is the base seek_help_num plus the VIP allowance
                // eachadven_forhelp, minus the help already requested. For example, 3 + 2 - 5 = 0,
                // which shows notice 90097306 and sends nothing.
                int nLeftHelpNum = (aUnionOrderInfo.UnionOrderTempData.seek_help_num + CTools.GetVipPrivilege().eachadven_forhelp) - nReqHelpNum;
                if (nLeftHelpNum <= 0)
                {
                    this.m_iMoudlePlay.ShowNotice(90097306, 0);
                }
                else
                {
                    this.m_iMoudlePlay.LogicUnion.UnionOrder.SendSelfHelpCargo(this.m_nCurIndex);
                }
            }
        }

        public void SendUseCargo()
        {
            if (this.m_iMoudlePlay != null)
            {
                this.m_iMoudlePlay.LogicUnion.UnionOrder.UseOrderCargo(this.m_nCurIndex);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public CAdventureSupportOfferItemInfo aUnionOrderOfferItemInfo
        {
            get
            {
                return this.m_aUnionOrderOfferItemInfo;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
    }
}
