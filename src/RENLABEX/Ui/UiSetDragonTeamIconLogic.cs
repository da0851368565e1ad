/*
 * Logic for the dragon team icon picker. Opening queues the window plus the icon and background
 * item models and subscribes to team-info updates. Picking an icon sends a modify request to the
 * server, and only the resulting TeamIcon update shows a notice and closes the window. Closing
 * also calls the team details logic's OnClickSetUpTeamInfo before removing the subscription.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using RENLABEX.Net;
    using message;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiSetDragonTeamIconLogic : BomberUiLogicBase
    {
        public const string strSetDragonTeamBgModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_BGModel.prefab";
        public const string strSetDragonTeamIconModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_SignModel.prefab";
        public const string strSetDragonTeamIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_SelectIconWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public UiSetDragonTeamIconLogic(CMoudlePlay iMouldPlay)
        {
            this.m_iMoudlePlay = iMouldPlay;
        }

        public override void Close()
        {
            // The details logic is notified before the handler is removed and the base close runs;
            // removing through a new delegate works because delegates compare equal by target and
            // method.
            this.MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.OnClickSetUpTeamInfo();
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo -= new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Close();
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_SelectIconWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_SignModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_BGModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            // Subscribed before base.Open and removed in Close, so each Open needs a matching
            // Close or the handler is added twice.
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo += new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Open();
        }

        public void SetIcon(int nIcon, int nBg)
        {
            // modifyType 3 carries the icon and background; the window stays open until the
            // server's TeamIcon update arrives.
            CModifyDragonGroupInfo793 extensible = new CModifyDragonGroupInfo793 {
                modifyType = 3,
                newIcon = nIcon,
                newIconBackGround = nBg
            };
            ATPackage.Instance.SendToServer(extensible, this.m_iMoudlePlay.Master.NetGame, null);
        }

        private void UpdateDragonTeamInfo(EUpdateDragonTeamInfoType eType)
        {
            // Other update types are ignored here.
            if (eType == EUpdateDragonTeamInfoType.TeamIcon)
            {
                this.MoudlePlay.ShowNotice(90095642, 0);
                this.Close();
            }
        }

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        public RENLABEX.Game.MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            get
            {
                // Returns null if either the dragon logic or its team info is missing; otherwise
                // the value comes from the role info, not from the dragon logic.
                if ((this.MoudlePlay.DragonLogic == null) || (this.MoudlePlay.DragonLogic.DragonTeamInfo == null))
                {
                    return null;
                }
                return this.MoudlePlay.RoleInfo.DragonGroupMajorInfo;
            }
        }
    }
}
