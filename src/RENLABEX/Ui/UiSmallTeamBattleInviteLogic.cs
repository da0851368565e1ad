/*
 * Shows an invitation window for a small-team ladder battle, listing the invited members and their
 * answers. Open fills the member list from the server message, finds the local player's entry and
 * registers a handler; later member messages update rows in place and raise EventUpdateMemberInfo.
 * YesOrNo sends the local player's answer, asking for confirmation first when accepting while
 * already in a team. Close unregisters the handler, declines if the local answer is still pending,
 * and clears the list.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using RENLABEX.Net;
    using message;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LiteCommon;

    /// <summary>
    /// One invited member's row; eState is cast straight from the server's integer statueLine.
    /// </summary>
    public class CDataInviteGoldSmallTeamMember
    {
        public int nRoleID;
        public string strName = "";
        public int nJobID;
        public int nSex;
        public E_MemberState eState = E_MemberState.Waiting;

        /// <summary>
        /// ACCEPT, REJECT and WAIT are aliases with the values of Yes, No and Waiting, so either
        /// name compares equal; START stands apart at 7, and any other integer from the server is
        /// kept as an unnamed value.
        /// </summary>
        public enum E_MemberState
        {
            Waiting,
            OffLine,
            Yes,
            No,
            ACCEPT = Yes,
            REJECT = No,
            WAIT = Waiting,
            START = 7,
        }
    }

    public class UiSmallTeamBattleInviteLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Raised once after each batch of member updates is applied.
        /// </summary>
        public DelegateUpdateMemberInfo EventUpdateMemberInfo;
        private const string const_strWndPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/ui_Rank_10v10TipsWindow.prefab";
        public const string const_strMemberInfo = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/Rank10v10TipsWindow_Model.prefab";
        private List<CDataInviteGoldSmallTeamMember> m_ltMemberInfo = new List<CDataInviteGoldSmallTeamMember>();
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Entry for the local player, found by role id in Open; null when the list does not
        /// include them.
        /// </summary>
        private CDataInviteGoldSmallTeamMember m_aDataMySelf;
        /// <summary>
        /// Kept so Close can dismiss the team confirmation box.
        /// </summary>
        private UiMessageBoxLogic m_aUIMsgBox;
        private int m_nScoreAdd;
        /// <summary>
        /// Compared with the local role id in IsCreater.
        /// </summary>
        private int m_nIsCreater;

        public UiSmallTeamBattleInviteLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            // Unregisters first, so no update reaches a list being cleared. Closing while the
            // local answer is still Waiting sends a decline, so leaving the window counts as No.
            ATPackage.Instance.UnregistResponseCallBack<SDragongroupLadderMemberInfoMsg1401>(0x579, new Action<SDragongroupLadderMemberInfoMsg1401>(this.HandleSDragongroupLadderMemberInfoMsg1401));
            if ((this.m_aDataMySelf != null) && (this.m_aDataMySelf.eState == CDataInviteGoldSmallTeamMember.E_MemberState.Waiting))
            {
                this.YesOrNo(CDataInviteGoldSmallTeamMember.E_MemberState.No);
            }
            if ((this.m_aUIMsgBox != null) && this.m_aUIMsgBox.IsShowing)
            {
                this.m_aUIMsgBox.Close();
                this.m_aUIMsgBox = null;
            }
            this.m_ltMemberInfo.Clear();
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            // Vibrates the device on Android and iPhone once the window's layout has loaded; other
            // platforms skip this.
            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                Handheld.Vibrate();
            }
            base.DesignerLoadFinish();
        }

        public int GetCurrentJoinMemberCount()
        {
            int count = 0;
            for (int i = 0; i < this.m_ltMemberInfo.Count; i++)
            {
                if (this.m_ltMemberInfo[i].eState == CDataInviteGoldSmallTeamMember.E_MemberState.Yes)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetGloryAddPerecent()
        {
            // Uses the first config row whose member count equals the number of Yes answers: with
            // 3 accepted members, the row for 3 gives its percentage; with no matching row the
            // result is 0.
            int currentJoinMemberCount = this.GetCurrentJoinMemberCount();
            List<RENLABEX.Data.SmallTeamGloryAddPercent> ltSmallTeamGloryAddPerecent = RENLABEX.Data.GameConfigData.Get().ltSmallTeamGloryAddPerecent;
            for (int i = 0; i < ltSmallTeamGloryAddPerecent.Count; i++)
            {
                if (ltSmallTeamGloryAddPerecent[i].nMemberCount == currentJoinMemberCount)
                {
                    return ltSmallTeamGloryAddPerecent[i].nPrecentNum;
                }
            }
            return 0;
        }

        private void HandleSDragongroupLadderMemberInfoMsg1401(SDragongroupLadderMemberInfoMsg1401 msg)
        {
            this.UpdateMemeberInfo(msg.info);
        }

        public void Open(SDragongroupLadderMemberMsg1440 msg)
        {
            // A null message or member list leaves the window unopened. A window already showing
            // is closed first, which declines a pending answer and clears the old list.
            if ((msg == null) || (msg.info == null))
            {
                return;
            }
            if (base.IsShowing)
            {
                this.Close();
            }
            this.m_nScoreAdd = msg.gloryPoint;
            this.m_nIsCreater = msg.isCreater;
            base.AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/ui_Rank_10v10TipsWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/Rank10v10TipsWindow_Model.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            // Cleared before the scan so the previous invitation's entry is not reused.
            this.m_aDataMySelf = null;
            for (int i = 0; i < msg.info.Count; i++)
            {
                CDataInviteGoldSmallTeamMember item = new CDataInviteGoldSmallTeamMember();
                item.nRoleID = msg.info[i].roleId;
                item.strName = msg.info[i].roleName;
                item.nJobID = msg.info[i].job;
                item.nSex = msg.info[i].sex;
                item.eState = (CDataInviteGoldSmallTeamMember.E_MemberState) msg.info[i].statueLine;
                this.m_ltMemberInfo.Add(item);
                if (item.nRoleID == this.m_aMoudlePlay.RoleInfo.RoleId)
                {
                    this.m_aDataMySelf = item;
                }
            }
            // Registered under the same id that Close unregisters.
            ATPackage.Instance.RegistResponseCallback<SDragongroupLadderMemberInfoMsg1401>(0x579, new Action<SDragongroupLadderMemberInfoMsg1401>(this.HandleSDragongroupLadderMemberInfoMsg1401));
            base.Open();
        }

        public void UpdateMemeberInfo(List<DragongroupLadderMemberInfo> ltMemberInfo)
        {
            // Updates existing rows in place by role id; ids not already listed are ignored, and
            // the first match wins. The event fires after the whole batch even when nothing
            // matched, but not for a null list.
            if (ltMemberInfo != null)
            {
                for (int i = 0; i < ltMemberInfo.Count; i++)
                {
                    for (int j = 0; j < this.m_ltMemberInfo.Count; j++)
                    {
                        if (this.m_ltMemberInfo[j].nRoleID == ltMemberInfo[i].roleId)
                        {
                            this.m_ltMemberInfo[j].nRoleID = ltMemberInfo[i].roleId;
                            this.m_ltMemberInfo[j].strName = ltMemberInfo[i].roleName;
                            this.m_ltMemberInfo[j].nJobID = ltMemberInfo[i].job;
                            this.m_ltMemberInfo[j].nSex = ltMemberInfo[i].sex;
                            this.m_ltMemberInfo[j].eState = (CDataInviteGoldSmallTeamMember.E_MemberState) ltMemberInfo[i].statueLine;
                            break;
                        }
                    }
                }
                if (this.EventUpdateMemberInfo != null)
                {
                    this.EventUpdateMemberInfo();
                }
            }
        }

        public void YesOrNo(CDataInviteGoldSmallTeamMember.E_MemberState eStatues)
        {
            // Acts only while the local player is unknown or still Waiting; once the local entry
            // holds an answer, further calls do nothing. The local state changes before the server
            // replies.
            if ((this.m_aDataMySelf == null) || (this.m_aDataMySelf.eState == CDataInviteGoldSmallTeamMember.E_MemberState.Waiting))
            {
                if (eStatues == CDataInviteGoldSmallTeamMember.E_MemberState.Yes)
                {
                    // Accepting while already in a team first opens a confirmation box; the state
                    // and packet are applied only from its confirm callback.
                    if (this.m_aMoudlePlay.TeamLogic.IsHaveTeam())
                    {
                        this.m_aUIMsgBox = new UiMessageBoxLogic();
                        UiMessageBoxLogic.DelegateBtnCallBack yesCallBack = delegate {
                            if (this.m_aDataMySelf != null)
                            {
                                this.m_aDataMySelf.eState = eStatues;
                            }
                            CDragongroupLadderMemberInfoMsg1402 packet = new CDragongroupLadderMemberInfoMsg1402();
                            packet.statueLine = (int) eStatues;
                            ATPackage.Instance.SendToServer(packet, this.m_aMoudlePlay.Master.NetGame, null);
                        };
                        this.m_aUIMsgBox.OpenAskBox(CTools.GetTextByStrID(90099327), yesCallBack, "");
                    }
                    else
                    {
                        if (this.m_aDataMySelf != null)
                        {
                            this.m_aDataMySelf.eState = eStatues;
                        }
                        CDragongroupLadderMemberInfoMsg1402 msg = new CDragongroupLadderMemberInfoMsg1402();
                        msg.statueLine = (int) eStatues;
                        ATPackage.Instance.SendToServer(msg, this.m_aMoudlePlay.Master.NetGame, null);
                    }
                }
                else
                {
                    if (this.m_aDataMySelf != null)
                    {
                        this.m_aDataMySelf.eState = eStatues;
                    }
                    CDragongroupLadderMemberInfoMsg1402 packet = new CDragongroupLadderMemberInfoMsg1402();
                    packet.statueLine = (int) eStatues;
                    ATPackage.Instance.SendToServer(packet, this.m_aMoudlePlay.Master.NetGame, null);
                }
            }
        }

        public void CancelInvite()
        {
            // Sends this packet with type 1, then closes; Close also sends a decline if the local
            // answer is still Waiting.
            CDragongroupLadderCreaterArgeeOrRefuseMsg1403 packet = new CDragongroupLadderCreaterArgeeOrRefuseMsg1403();
            packet.type = 1;
            ATPackage.Instance.SendToServer(packet, this.m_aMoudlePlay.Master.NetGame, null);
            this.Close();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_aMoudlePlay;
            }
        }

        public List<CDataInviteGoldSmallTeamMember> LtMemberInfo
        {
            get
            {
                return this.m_ltMemberInfo;
            }
        }

        public int ScoreAdd
        {
            get
            {
                return this.m_nScoreAdd;
            }
        }

        public bool IsCreater
        {
            get
            {
                // The isCreater value from the open message is compared with the local role id, so
                // it is treated as the creator's role id rather than as a flag.
                return (this.m_nIsCreater == this.m_aMoudlePlay.RoleInfo.RoleId);
            }
        }

        public delegate void DelegateUpdateMemberInfo();
    }
}
