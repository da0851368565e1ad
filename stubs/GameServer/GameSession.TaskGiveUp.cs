// Stand-in of the game's servers: a task given up from the task window (325 -> 326). A task the role took and holds
// leaves its list (324, state None), and where its z_taskmodel row lets it be given up (propData's cannotGiveup) and its
// trigger is a talk (triggerCondData's talkData, as the chain's second task has) its NPC offers it again (411, to accept).
using System.Text.Json;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnGiveUpTask(CGiveUpTaskMsg325 msg)
        {
            TaskInfo task;
            JsonElement? row = Tables.JsonRow("z_taskmodel", msg.taskId);
            JsonElement cannot;
            bool given = row != null && Role.Tasks.TryGetValue(msg.taskId, out task) && (task.state == 2 || task.state == 3)
                && !(row.Value.GetProperty("propData").TryGetProperty("cannotGiveup", out cannot) && cannot.GetInt32() > 0);
            if (given)
            {
                Role.Tasks.Remove(msg.taskId);
                SendTaskUpdate(RoleState.NewTask(msg.taskId, 0));
                JsonElement trigger, type, talk;
                if (row.Value.TryGetProperty("triggerCondData", out trigger) && trigger.TryGetProperty("triggerTypeData", out type) && type.TryGetProperty("talkData", out talk))
                {
                    TaskInfo again = RoleState.NewTask(msg.taskId, 1);
                    Role.Tasks[again.id] = again;
                    var add = new SAddNewTaskMsg411();
                    add.taskInfos.Add(again);
                    Send(411, add);
                }
            }
            Send(326, new SGiveUpTaskResultMsg326 { result = given, taskId = msg.taskId });
        }
    }
}
