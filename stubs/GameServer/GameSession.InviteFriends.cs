// Stand-in of the game's servers: the welfare window's invite tab. A role's invite code is its role id (six digits, the
// length the code's input takes). Another role enters it once (CBeInvitationMsg10022 -> SBeInvitationResultMsg10027,
// with gameconfig's personal_invite_reward); the inviter's invitation tasks (the invite rows) count the roles that
// entered its code (SUpdateInvitationStateMsg10024), and a task done gives its reward once (CGetInvitationRewardMsg10023).
// The tab's daily box is taken once a day; the client names no reward of it, and the server gives none.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The welfare state's invite part: the role's code, none invited, the day's box taken or not.</summary>
        void InviteState(SAwardReceivedStateMsg631 state)
        {
            state.code = Role.Info.roleId.ToString();
            state.inviteBoxReward = Role.InviteBoxOn == Today();
            state.invitationNum = Role.Invitees.Count;
            state.rewardState = Role.InvitedBy != 0;
            state.infos.AddRange(InvitationTasks(Role));
        }

        /// <summary>
        /// The invitation tasks (CInvitationTaskInfo.E_BtnState: Unachieve 0, Achieve 1, AlreadyReceived 2). The client reads
        /// no task's kind: each counts the roles that entered the role's code, up to its task_para1.
        /// </summary>
        static List<InvitationTaskInfo> InvitationTasks(RoleState role)
        {
            var tasks = new List<InvitationTaskInfo>();
            foreach (Dictionary<string, string> row in Tables.Rows("invite"))
            {
                var task = new InvitationTaskInfo { taskId = Tables.Int(row, "id") };
                task.progress = System.Math.Min(role.Invitees.Count, Tables.Int(row, "task_para1"));
                task.state = role.InviteTasksTaken.Contains(task.taskId) ? 2 : task.progress >= Tables.Int(row, "task_para1") ? 1 : 0;
                tasks.Add(task);
            }
            return tasks;
        }

        void SendInvitationTasks(RoleState role)
        {
            var ret = new SUpdateInvitationStateMsg10024 { inviteNum = role.Invitees.Count };
            ret.info.AddRange(InvitationTasks(role));
            role.Session.Send(10024, ret);
        }

        /// <summary>Another role's code, entered once: the role gets gameconfig's personal_invite_reward and the inviter's
        /// tasks count it. Its own code, an unknown one or a second code is refused (result false).</summary>
        void OnBeInvited(CBeInvitationMsg10022 msg)
        {
            int inviterId;
            RoleState inviter = int.TryParse(msg.code, out inviterId) ? m_server.FindRole(inviterId) : null;
            var ret = new SBeInvitationResultMsg10027 { result = Role != null && inviter != null && inviter != Role && Role.InvitedBy == 0 };
            if (ret.result)
            {
                Role.InvitedBy = inviterId;
                inviter.Invitees.Add(Role.Info.roleId);
                foreach (string reward in Tables.Rows("gameconfig")[0]["personal_invite_reward"].Split(','))
                {
                    GiveItem(int.Parse(reward.Split(':')[0]), int.Parse(reward.Split(':')[1]));
                }
            }
            Send(10027, ret);
            if (ret.result && inviter.Session != null && inviter.Session.Role == inviter)
            {
                inviter.Session.SendInvitationTasks(inviter);
            }
        }

        /// <summary>A task done and not yet taken gives its reward (the row's "item:count,…") and shows as taken; any other is
        /// answered with the tasks as they are.</summary>
        void OnInvitationTaskReward(CGetInvitationRewardMsg10023 msg)
        {
            InvitationTaskInfo task = InvitationTasks(Role).Find(t => t.taskId == msg.taskId);
            if (task != null && task.state == 1)
            {
                Role.InviteTasksTaken.Add(task.taskId);
                foreach (string reward in Tables.Row("invite", task.taskId)["reward"].Split(','))
                {
                    GiveItem(int.Parse(reward.Split(':')[0]), int.Parse(reward.Split(':')[1]));
                }
            }
            SendInvitationTasks(Role);
        }

        /// <summary>The day's box: taken (state true) once a day; a second time the same day, state false.</summary>
        void OnInviteBox(COpenInviteBoxRewardMsg10025 msg)
        {
            var ret = new SOpenInviteBoxRewardResultMsg10026 { state = Role.InviteBoxOn != Today() };
            Role.InviteBoxOn = Today();
            Send(10026, ret);
        }
    }
}
