/*
 * Pop-up logic for the list of other members' union orders that ask for help. Open queues the help
 * window and its list-row prefab and shows the window. The rows can read aUnionOrderInfo, which is
 * null when there is no play module. SendHelpOtherOrderMsg asks the player to confirm the item
 * cost before the help request goes to the union order logic.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;

    public class UiUnionOrderHelpListLogic : BomberUiLogicBase
    {
        private const string const_StrUnionOrderHelpPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_HelpWindow.prefab";
        public const string const_StrUnionOrderHelpListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseHelpWindow_listModel.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public UiUnionOrderHelpListLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_HelpWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseHelpWindow_listModel.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Does nothing when the entry, its cargo data or its cost is null. The item is looked up
        /// by the cost's nItemd. A left/right message box then shows the cost count, the
        /// quality-formatted item name and the requester's name as format arguments 0, 1 and 2 of
        /// text 90097175.
        /// </summary>
        public void SendHelpOtherOrderMsg(CAdventureHelpListInfo aUnionHelpListInfo)
        {
            if (aUnionHelpListInfo != null)
            {
                UnionOrderCargoData aUnionOrderCargoData = aUnionHelpListInfo.aUnionOrderCargoData;
                if ((aUnionOrderCargoData != null) && (aUnionOrderCargoData.arrCargoCosts != null))
                {
                    ItemBaseData data = LiteExtra.AData<ItemBaseData>.Dict[aUnionOrderCargoData.arrCargoCosts.nItemd];
                    int nItemNum = aUnionOrderCargoData.arrCargoCosts.nItemNum;
                    UiMessageBoxLogic iMessageBoxLogic = new UiMessageBoxLogic();
                    if (iMessageBoxLogic != null)
                    {
                        // Right button: sends help for the requester's role id and item index,
                        // then closes the box. The play module is checked again because the
                        // callback runs later, when the button is pressed.
                        UiMessageBoxLogic.DelegateBtnCallBack backCallBack = delegate {
                            if (this.m_iMoudlePlay != null)
                            {
                                this.m_iMoudlePlay.LogicUnion.UnionOrder.SendHelpOtherOrder(aUnionHelpListInfo.nRoleId, aUnionHelpListInfo.nItemIndex);
                            }
                            iMessageBoxLogic.Close();
                        };
                        // Left button only closes the box, so no request is sent.
                        UiMessageBoxLogic.DelegateBtnCallBack leftBtnCallBack = delegate {
                            iMessageBoxLogic.Close();
                        };
                        object[] args = new object[] { nItemNum, TxtData.GetItemNameFormatedByQuality(data.quality, data.name), aUnionHelpListInfo.strRoleName };
                        iMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097179), string.Format(CTools.GetTextByStrID(90097175), args), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), leftBtnCallBack, backCallBack, false, false);
                    }
                }
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Read through the play module on each access, so it follows the union order logic's
        /// current value; null when no play module was given.
        /// </summary>
        public CUnionOrderInfo aUnionOrderInfo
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

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
    }
}
