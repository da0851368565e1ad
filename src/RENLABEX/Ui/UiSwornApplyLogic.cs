/*
 * Builds and drives the sworn brother apply/invite list window. Open(SwornApplyType) registers the
 * list-response handlers and requests either received applications or invitable members. The
 * window itself opens only when a list response arrives: the handler rebuilds the shared
 * SwornApplyModel list sorted by state, then calls Open() to register the agree and invite result
 * handlers. Accepting or inviting one player or all of them sends a request chosen by the stored
 * type, and successful results remove accepted players or mark invited ones before raising the
 * matching update event. Close unregisters all four handlers.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Wraps one list row; each constructor fills only its own state and leaves the other at 0,
    /// which nSwornState relies on.
    /// </summary>
    public class SwornApplyModel
    {
        public DragonTeamTaskFinshRoleModel aPlayerModel;
        private int nApplyState;
        private int nInviteState;
        /// <summary>
        /// Set true by a successful invite result for this role; nothing here clears it.
        /// </summary>
        public bool bInvite;

        public SwornApplyModel(CanInviteSwornMemberInfo info)
        {
            this.aPlayerModel = new DragonTeamTaskFinshRoleModel(info.roleSimpleInfo);
            this.nInviteState = info.state;
        }

        public SwornApplyModel(ApplyJoinSwornMemberInfo info)
        {
            this.aPlayerModel = new DragonTeamTaskFinshRoleModel(info.roleSimpleInfo);
            this.nApplyState = info.state;
        }

        public string GetUnCanInviteText()
        {
            // States 1 to 6 each map to a text ID; any other value, including 0 on an apply-built
            // row, yields an empty string.
            switch (this.nInviteState)
            {
                case 1:
                    return CTools.GetTextByStrID(90095816, new object[0]);

                case 2:
                    return CTools.GetTextByStrID(90095823, new object[0]);

                case 3:
                    return CTools.GetTextByStrID(90095818, new object[0]);

                case 4:
                    return CTools.GetTextByStrID(90095820, new object[0]);

                case 5:
                    return CTools.GetTextByStrID(90095849, new object[0]);

                case 6:
                    return CTools.GetTextByStrID(90095819, new object[0]);
            }
            return "";
        }

        public bool BCanApply =>
            (this.nApplyState == 1);

        public bool BCanInvite =>
            (this.nInviteState == 1);

        public int nSwornState
        {
            get
            {
                // A nonzero apply state wins, then a nonzero invite state, else 0, so a row built
                // by either constructor reports its own state.
                if (this.nApplyState != 0)
                {
                    return this.nApplyState;
                }
                if (this.nInviteState != 0)
                {
                    return this.nInviteState;
                }
                return 0;
            }
        }
    }

    public class UiSwornApplyLogic : BomberUiLogicBase
    {
        private const string strSwornApplyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_ApplyWindow.prefab";
        public const string strSwornApplyPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherApply_ApplyModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Created on the first list response and cleared, not replaced, on later ones, so
        /// ArrApplyPlayerParam keeps returning the same list object; null until the first response.
        /// </summary>
        private List<SwornApplyModel> m_ltApplyList;
        /// <summary>
        /// Picks which request SendList, PlayerDispose and AllDispose build; set in
        /// Open(SwornApplyType).
        /// </summary>
        public SwornApplyType m_eSwornApplyType;
        public DelegateUpdateApplyList EventUpdateApplyList;
        public DelegateUpdateInviteList EventUpdateInviteList;

        public UiSwornApplyLogic(CMoudlePlay iMouldPlay)
        {
            this.m_iMoudlePlay = iMouldPlay;
        }

        public override void Close()
        {
            // Removes the two result handlers added by Open() and the two list handlers added by
            // Open(SwornApplyType).
            ATPackage.Instance.UnregistResponseCallBack<SAgreeSomeJoinSwornResult938>(0x3aa, new Action<SAgreeSomeJoinSwornResult938>(this.HandleAgreeSomeJoinSwornResult));
            ATPackage.Instance.UnregistResponseCallBack<SInvitedSomeJoinSwornResult929>(0x3a1, new Action<SInvitedSomeJoinSwornResult929>(this.HandleInvitedSomeJoinSwornResult));
            ATPackage.Instance.UnregistResponseCallBack<SSendApplyJoinSwornList936>(0x3a8, new Action<SSendApplyJoinSwornList936>(this.HandleApplyJoinSwornListResult));
            ATPackage.Instance.UnregistResponseCallBack<SCanInviteSwornMemberList901>(0x385, new Action<SCanInviteSwornMemberList901>(this.HandleCanInviteSwornMemberListResult));
            base.Close();
        }

        private void HandleAgreeSomeJoinSwornResult(SAgreeSomeJoinSwornResult938 msg)
        {
            // Only overall code 1 is handled; per-player results are filtered again in
            // UpdateApplyPlayerModel.
            if (msg.resultCode == 1)
            {
                this.UpdateApplyPlayerModel(msg.operResult);
                this.MoudlePlay.DragonLogic.UpdateSwornPlayerInfo(msg.swornMemInfo);
            }
        }

        private void HandleApplyJoinSwornListResult(SSendApplyJoinSwornList936 msg)
        {
            // Each response replaces the whole list contents, so rows removed earlier by accept
            // results are rebuilt from the server data.
            if (this.m_ltApplyList == null)
            {
                this.m_ltApplyList = new List<SwornApplyModel>();
            }
            else
            {
                this.m_ltApplyList.Clear();
            }
            for (int i = 0; i < msg.applyJoinSwornlist.Count; i++)
            {
                this.m_ltApplyList.Add(new SwornApplyModel(msg.applyJoinSwornlist[i]));
            }
            this.m_ltApplyList.Sort(new Comparison<SwornApplyModel>(this.SwornListSort));
            // Opening here, after the list is ready, is what actually shows the window.
            this.Open();
        }

        /// <summary>
        /// Same rebuild as the apply list, but built from invitable members, so only the invite
        /// state is set on each row.
        /// </summary>
        private void HandleCanInviteSwornMemberListResult(SCanInviteSwornMemberList901 msg)
        {
            if (this.m_ltApplyList == null)
            {
                this.m_ltApplyList = new List<SwornApplyModel>();
            }
            else
            {
                this.m_ltApplyList.Clear();
            }
            for (int i = 0; i < msg.canInviteMemberList.Count; i++)
            {
                this.m_ltApplyList.Add(new SwornApplyModel(msg.canInviteMemberList[i]));
            }
            this.m_ltApplyList.Sort(new Comparison<SwornApplyModel>(this.SwornListSort));
            this.Open();
        }

        private void HandleInvitedSomeJoinSwornResult(SInvitedSomeJoinSwornResult929 msg)
        {
            if (msg.resultCode == 1)
            {
                this.UpdateInvitePlayerModel(msg.operResult);
            }
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_ApplyWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherApply_ApplyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            ATPackage.Instance.RegistResponseCallback<SAgreeSomeJoinSwornResult938>(0x3aa, new Action<SAgreeSomeJoinSwornResult938>(this.HandleAgreeSomeJoinSwornResult));
            ATPackage.Instance.RegistResponseCallback<SInvitedSomeJoinSwornResult929>(0x3a1, new Action<SInvitedSomeJoinSwornResult929>(this.HandleInvitedSomeJoinSwornResult));
            base.Open();
        }

        public void Open(SwornApplyType eType)
        {
            // Closing a shown window also unregisters every handler, so the registrations below
            // start from none.
            if (base.IsShowing)
            {
                this.Close();
            }
            // The list handlers are removed and then added, so a repeated call does not leave them
            // registered twice.
            ATPackage.Instance.UnregistResponseCallBack<SSendApplyJoinSwornList936>(0x3a8, new Action<SSendApplyJoinSwornList936>(this.HandleApplyJoinSwornListResult));
            ATPackage.Instance.UnregistResponseCallBack<SCanInviteSwornMemberList901>(0x385, new Action<SCanInviteSwornMemberList901>(this.HandleCanInviteSwornMemberListResult));
            ATPackage.Instance.RegistResponseCallback<SSendApplyJoinSwornList936>(0x3a8, new Action<SSendApplyJoinSwornList936>(this.HandleApplyJoinSwornListResult));
            ATPackage.Instance.RegistResponseCallback<SCanInviteSwornMemberList901>(0x385, new Action<SCanInviteSwornMemberList901>(this.HandleCanInviteSwornMemberListResult));
            this.m_eSwornApplyType = eType;
            // The type is stored before SendList, which reads it to pick the request message.
            this.SendList();
        }

        public void PlayerDispose(int nRoleId)
        {
            // operateType 1 targets the single roleId; the message type follows m_eSwornApplyType,
            // agree for received applications and invite for the invite list.
            ProtoBuf.IExtensible obj2 = null;
            switch (this.m_eSwornApplyType)
            {
                case SwornApplyType.ReceivedApply:
                    obj2 = new CAgreeSomeJoinSworn937 {
                        operateType = 1,
                        roleId = nRoleId
                    };
                    break;

                case SwornApplyType.Invite:
                    obj2 = new CInvitedSomeJoinSworn928 {
                        operateType = 1,
                        roleId = nRoleId
                    };
                    break;
            }
            ATPackage.Instance.SendToServer(obj2, this.MoudlePlay.Master.NetGame, null);
        }

        public void AllDispose()
        {
            // operateType 2 is sent without a roleId; as in PlayerDispose, the stored type picks
            // agree or invite.
            ProtoBuf.IExtensible obj2 = null;
            switch (this.m_eSwornApplyType)
            {
                case SwornApplyType.ReceivedApply:
                    obj2 = new CAgreeSomeJoinSworn937 {
                        operateType = 2
                    };
                    break;

                case SwornApplyType.Invite:
                    obj2 = new CInvitedSomeJoinSworn928 {
                        operateType = 2
                    };
                    break;
            }
            ATPackage.Instance.SendToServer(obj2, this.MoudlePlay.Master.NetGame, null);
        }

        private SwornApplyModel GetPlayerModel(int nRoleID)
        {
            // Linear scan that returns the first row with a matching role id; null when the list
            // is missing or has no match.
            if (this.m_ltApplyList != null)
            {
                for (int i = 0; i < this.m_ltApplyList.Count; i++)
                {
                    if (this.m_ltApplyList[i].aPlayerModel.nRoleId == nRoleID)
                    {
                        return this.m_ltApplyList[i];
                    }
                }
            }
            return null;
        }

        private int SwornListSort(SwornApplyModel x, SwornApplyModel y)
        {
            // Orders rows by ascending nSwornState, so states 3, 1, 2 become 1, 2, 3; equal states
            // compare 0, and List.Sort is not stable, so their relative order may change.
            if (x.nSwornState < y.nSwornState)
            {
                return -1;
            }
            if (x.nSwornState > y.nSwornState)
            {
                return 1;
            }
            return 0;
        }

        private void SendList()
        {
            // Received applications request the apply list and the invite type requests invitable
            // members; the reply reaches the matching handler registered in Open(SwornApplyType).
            ProtoBuf.IExtensible obj2 = null;
            switch (this.m_eSwornApplyType)
            {
                case SwornApplyType.ReceivedApply:
                    obj2 = new CApplyJoinSwornList935();
                    break;

                case SwornApplyType.Invite:
                    obj2 = new CReqCanInviteSwornMember894();
                    break;
            }
            ATPackage.Instance.SendToServer(obj2, this.MoudlePlay.Master.NetGame, null);
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;

        private void UpdateApplyPlayerModel(List<OperateSomeResult> list)
        {
            bool bRemoved = false;
            for (int i = 0; i < list.Count; i++)
            {
                // Only per-player code 1 entries whose role is in the list are removed, each with
                // a notice naming the player.
                if (list[i].resultCode == 1)
                {
                    SwornApplyModel playerModel = this.GetPlayerModel(list[i].roleId);
                    if (playerModel != null)
                    {
                        bRemoved = true;
                        this.m_ltApplyList.Remove(playerModel);
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095810, new object[] { playerModel.aPlayerModel.strRoleName }), 0, true, false);
                    }
                }
            }
            // The update event fires once per message and only if at least one row was removed.
            if (bRemoved && (this.EventUpdateApplyList != null))
            {
                this.EventUpdateApplyList();
            }
        }

        private void UpdateInvitePlayerModel(List<OperateSomeResult> list)
        {
            bool bInvited = false;
            SwornApplyModel playerModel = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].resultCode == 1)
                {
                    // playerModel ends as the last successful match, which the single-entry notice
                    // below uses.
                    playerModel = this.GetPlayerModel(list[i].roleId);
                    if (playerModel != null)
                    {
                        bInvited = true;
                        playerModel.bInvite = true;
                    }
                }
            }
            if (bInvited)
            {
                // The count includes failed results, so one success out of two results shows the
                // generic notice 90095938 rather than the named one.
                if (list.Count == 1)
                {
                    if (playerModel != null)
                    {
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095827, new object[] { playerModel.aPlayerModel.strRoleName }), 0, true, false);
                    }
                }
                else
                {
                    this.MoudlePlay.ShowNotice(90095938, 0);
                }
                if (this.EventUpdateInviteList != null)
                {
                    this.EventUpdateInviteList();
                }
            }
        }

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        /// <summary>
        /// Exposes the live list, not a copy, so callers see removals and bInvite changes; null
        /// before the first list response.
        /// </summary>
        public List<SwornApplyModel> ArrApplyPlayerParam =>
            this.m_ltApplyList;

        public delegate void DelegateUpdateApplyList();

        public delegate void DelegateUpdateInviteList();
    }
}
