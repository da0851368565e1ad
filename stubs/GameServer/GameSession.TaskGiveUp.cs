// Stand-in of the game's servers: a task given up from the task window. The tables hold only the main chain's tasks, which
// the server keeps (result false): the chain's first task has no talk that would give it again.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnGiveUpTask(CGiveUpTaskMsg325 msg)
        {
            Send(326, new SGiveUpTaskResultMsg326 { result = false, taskId = msg.taskId });
        }
    }
}
