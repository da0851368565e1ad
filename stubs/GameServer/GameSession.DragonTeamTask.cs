// Stand-in of the game's servers: a started dragon team's task (z_taskmodel 20001, of the dragon team's task type). Each
// member holds it from the team's start or its joining (SAddNewTaskMsg411), the team window's major info tells its state
// (744's groupTaskId, taskState); it is done once the monster of its killMonsterCheckBean falls to the role (324: can
// submit), and the team window's task panel takes its reward (CReceiveDragonGroupDailyTaskAward859 ->
// SReceiveGroupDailyTaskAwardResult860, the rewardList's items into the bag, 324: submitted); the panel's progress lists
// which members have done it (CReqDragonGroupTaskSituation861 -> SSendNowDragonGroupTaskSituation862).
using System.Collections.Generic;
using System.Text.Json;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int DragonTeamTask = 20001;
        /// <summary>E_TaskType.DragonTeam; a task done (E_TaskStatus.CanSubmit) and its reward taken (Submited).</summary>
        const int DragonTeamTaskType = 11;
        const int TaskDone = 3;
        const int TaskRewarded = 4;
        /// <summary>A member's row of the progress list (GroupMemberTaskInfo.state): not done, done.</summary>
        const int MemberTaskUndone = 1;
        const int MemberTaskDone = 2;
        /// <summary>z_taskmodel's finishType of a task whose target is to kill a monster (E_TaskTarget.KillMonster).</summary>
        const int KillMonsterTarget = 76;

        /// <summary>The member takes the team's task, where it has not; its client hears of it while it plays.</summary>
        static void GiveDragonTeamTask(RoleState member)
        {
            if (member.Tasks.ContainsKey(DragonTeamTask))
            {
                return;
            }
            TaskInfo task = RoleState.NewTask(DragonTeamTask, 2);
            task.taskType = DragonTeamTaskType;
            member.Tasks[task.id] = task;
            if (member.Session != null)
            {
                var add = new SAddNewTaskMsg411();
                add.taskInfos.Add(task);
                member.Session.Send(411, add);
            }
        }

        /// <summary>A monster of the row fell to the role: each task it is working on that kills that monster counts it.</summary>
        void CountTaskKill(int monster)
        {
            foreach (TaskInfo task in new List<TaskInfo>(Role.Tasks.Values))
            {
                JsonElement? row = task.state == 2 ? Tables.JsonRow("z_taskmodel", task.id) : null;
                JsonElement success;
                JsonElement bean;
                if (row == null || !row.Value.TryGetProperty("successCondData", out success)
                    || success.GetProperty("finishType").GetInt32() != KillMonsterTarget
                    || !success.TryGetProperty("killMonsterCheckBean", out bean) || bean.GetProperty("modelId").GetInt32() != monster)
                {
                    continue;
                }
                task.progress++;
                task.state = task.progress >= bean.GetProperty("num").GetInt32() ? TaskDone : task.state;
                SendTaskUpdate(task);
            }
        }

        /// <summary>The team task's reward, once the role has done it: its rewardList into the bag (else resultCode 0).</summary>
        void OnReceiveDragonGroupDailyTaskAward(CReceiveDragonGroupDailyTaskAward859 msg)
        {
            var ret = new SReceiveGroupDailyTaskAwardResult860();
            TaskInfo task;
            if (StartedDragonTeam() != null && Role.Tasks.TryGetValue(DragonTeamTask, out task) && task.state == TaskDone)
            {
                task.state = TaskRewarded;
                SendTaskUpdate(task);
                GiveTaskRewards(DragonTeamTask);
                ret.resultCode = 1;
            }
            Send(860, ret);
        }

        /// <summary>The team's members, each with whether it has done the team's task.</summary>
        void OnReqDragonGroupTaskSituation(CReqDragonGroupTaskSituation861 msg)
        {
            var ret = new SSendNowDragonGroupTaskSituation862();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                ret.resultCode = team != null ? 1 : 0;
                foreach (RoleState member in team != null ? team.Members() : new List<RoleState>())
                {
                    var info = new GroupMemberTaskInfo();
                    info.memberSimpleInfo = SimpleInfoOf(member);
                    TaskInfo task;
                    info.state = member.Tasks.TryGetValue(DragonTeamTask, out task) && task.state >= TaskDone ? MemberTaskDone : MemberTaskUndone;
                    ret.memberlist.Add(info);
                }
            }
            Send(862, ret);
        }
    }
}
