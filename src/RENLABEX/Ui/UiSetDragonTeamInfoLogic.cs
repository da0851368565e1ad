/*
 * Pop-up logic for the dragon team settings window. Opening subscribes to the leave-team and
 * team-info events, and Close removes both. Leaving the team shows a notice and closes. Every
 * team-info update is forwarded to EventUpdateDragonTeamParam, with a notice first for manifesto
 * changes. Editing the description and toggling platform display each send a request to the
 * server. Exiting sends its request only after the player confirms a question box.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSetDragonTeamInfoLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Receives every update type this window gets, not only manifesto changes; when null,
        /// nothing is forwarded.
        /// </summary>
        public CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo EventUpdateDragonTeamParam;
        private CMoudlePlay m_iMoudlePlay;
        private const string strSetDragonTeamInfoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_SettingWindow.prefab";

        public UiSetDragonTeamInfoLogic(CMoudlePlay iMouldPlay)
        {
            this.m_iMoudlePlay = iMouldPlay;
        }

        public override void Close()
        {
            this.MoudlePlay.DragonLogic.EventLeaveDragonTeam -= new CLogicDragonTeamManager.DelegateLeaveDragonTeam(this.LeaveDragonTeam);
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo -= new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Close();
        }

        public void ExitTeam()
        {
            // The exit request is sent only from the box's confirm callback, so cancelling sends
            // nothing.
            UiMessageBoxLogic logic = new UiMessageBoxLogic();
            UiMessageBoxLogic.DelegateBtnCallBack callBack = delegate {
                CExitDragonGroup795 extensible = new CExitDragonGroup795();
                ATPackage.Instance.SendToServer(extensible, this.m_iMoudlePlay.Master.NetGame, null);
            };
            int nStrID = 90095598;
            // Text 90095599 replaces the default 90095598 only when team info exists and has
            // exactly one member; with null info the default stays.
            if ((this.DragonGroupMajorInfo != null) && (this.DragonGroupMajorInfo.GetDragonTeamMemberNum() == 1))
            {
                nStrID = 90095599;
            }
            logic.OpenAskBox(nStrID, callBack, "");
        }

        private void LeaveDragonTeam()
        {
            this.MoudlePlay.ShowNotice(90095643, 0);
            this.Close();
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_SettingWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            // Both handlers are added before base.Open and removed in Close, so Open and Close
            // must alternate to avoid duplicate handlers.
            this.MoudlePlay.DragonLogic.EventLeaveDragonTeam += new CLogicDragonTeamManager.DelegateLeaveDragonTeam(this.LeaveDragonTeam);
            this.MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo += new CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo(this.UpdateDragonTeamInfo);
            base.Open();
        }

        public void SetDetails(string strDetails)
        {
            // modifyType 2 carries the new description text.
            CModifyDragonGroupInfo793 extensible = new CModifyDragonGroupInfo793 {
                modifyType = 2,
                newContent = strDetails
            };
            ATPackage.Instance.SendToServer(extensible, this.m_iMoudlePlay.Master.NetGame, null);
        }

        public void SetShowTeam(bool bShowTeam)
        {
            // modifyType 4 carries the platform display flag.
            CModifyDragonGroupInfo793 extensible = new CModifyDragonGroupInfo793 {
                modifyType = 4,
                showInPlatform = bShowTeam
            };
            ATPackage.Instance.SendToServer(extensible, this.m_iMoudlePlay.Master.NetGame, null);
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;

        private void UpdateDragonTeamInfo(EUpdateDragonTeamInfoType eType)
        {
            if (eType == EUpdateDragonTeamInfoType.TeamManifesto)
            {
                this.MoudlePlay.ShowNotice(90095644, 0);
            }
            // Forwarding happens for every type, after the manifesto notice when one applies.
            if (this.EventUpdateDragonTeamParam != null)
            {
                this.EventUpdateDragonTeamParam(eType);
            }
        }

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        public RENLABEX.Game.MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            get
            {
                // Returns null if the dragon logic or its team info is missing; otherwise it reads
                // the role info.
                if ((this.MoudlePlay.DragonLogic == null) || (this.MoudlePlay.DragonLogic.DragonTeamInfo == null))
                {
                    return null;
                }
                return this.MoudlePlay.RoleInfo.DragonGroupMajorInfo;
            }
        }

        public bool BDragonTeamLeader =>
            this.MoudlePlay.DragonLogic.BTeamLeader;
    }
}
