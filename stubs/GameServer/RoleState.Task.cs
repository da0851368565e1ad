// Stand-in of the game's servers: the role's tasks (the client's TaskInfo, by task id) and its experience.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's tasks by id, in the states the client knows (E_TaskStatus: 1 can accept, 2 handing, 3 can submit, 4 submitted).</summary>
        public readonly Dictionary<int, TaskInfo> Tasks = new Dictionary<int, TaskInfo>();
        public int Exp;

        /// <summary>A new role holds the first task of the main chain, already taken.</summary>
        void GiveFirstTask(int taskId)
        {
            Tasks[taskId] = NewTask(taskId, 2);
        }

        public static TaskInfo NewTask(int taskId, int state)
        {
            var task = new TaskInfo();
            task.id = taskId;
            task.state = state;
            // E_TaskType.MAIN
            task.taskType = 1;
            return task;
        }
    }
}
