// Stand-in of the game's servers: the head frame a role's menu shows for another role (none is worn here: 0).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnOtherHeadFrame(CGetOtherHeadFrameAndChatPopMsg2735 msg)
        {
            Send(2736, new SGetOtherHeadFrameAndChatPopResultMsg2736 { roleId = msg.roleId });
        }
    }
}
