/*
 * Pop-up logic for the dragon team rename window. Opening subscribes to bag updates and team-info
 * updates. Submitting a name sends a modify request, and a TeamName update closes the window. Bag
 * changes in the bag that holds the configured rename item raise EventUpdateUseItemNum.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSetDragonTeamNameLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Raised only from bag updates in the rename item's bag type; when null, nothing is
        /// raised.
        /// </summary>
        public Action EventUpdateUseItemNum;
        public const string strSetDragonTeamNamePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_RenameWindow.prefab";

        public UiSetDragonTeamNameLogic(CMoudlePlay iMouldPlay)
        {
            this.m_iMoudlePlay = iMouldPlay;
        }

        public override void Close()
        {
            // The team details logic is notified first, then both subscriptions added in Open are
            // dropped.
            this.MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.OnClickSetUpTeamInfo();
            this.MoudlePlay.ItemLogic.EventOnBagUpdate -= new CLogicItem.DelegateUpdateBag(this.UpdateUseItem);
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo -= new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Close();
        }

        public override void Open()
        {
            base.AddNeedResources(strSetDragonTeamNamePath, BomberUiLogicBase.TUiResourceType.EUi, false);
            this.m_iMoudlePlay.ItemLogic.EventOnBagUpdate += new CLogicItem.DelegateUpdateBag(this.UpdateUseItem);
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo += new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Open();
        }

        public void SetUpName(string strName)
        {
            // modifyType 1 carries the new name; the window closes only when the server's TeamName
            // update comes back.
            CModifyDragonGroupInfo793 extensible = new CModifyDragonGroupInfo793 {
                modifyType = 1,
                newGroupName = strName
            };
            ATPackage.Instance.SendToServer(extensible, this.m_iMoudlePlay.Master.NetGame, null);
        }

        private void UpdateDragonTeamInfo(EUpdateDragonTeamInfoType eType)
        {
            if (eType == EUpdateDragonTeamInfoType.TeamName)
            {
                this.Close();
            }
        }

        private void UpdateUseItem(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Only CellAdd, CellUpdate and Empty updates count, and only if the configured item
            // and its data exist and bagInfo has the item's bag type; a CellUpdate in another bag,
            // for example, is ignored.
            if (((eType == E_BagUpdateType.CellAdd) || (eType == E_BagUpdateType.CellUpdate)) || (eType == E_BagUpdateType.Empty))
            {
                if (((this.UseItem != null) && (this.UseItem.aItemData != null)) && ((bagInfo.BagType == this.UseItem.aItemData.bag_type) && (this.EventUpdateUseItemNum != null)))
                {
                    this.EventUpdateUseItemNum();
                }
            }
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        /// <summary>
        /// Read from the game config on each access rather than cached.
        /// </summary>
        public ItemNeed UseItem =>
            GameConfigData.Get().DragonSetNameUseItem;

        public RENLABEX.Game.MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            get
            {
                // Unlike the icon and settings windows, only a missing role info gives null here.
                if (this.MoudlePlay.RoleInfo == null)
                {
                    return null;
                }
                return this.MoudlePlay.RoleInfo.DragonGroupMajorInfo;
            }
        }
    }
}
