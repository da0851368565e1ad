// Stand-in of the game's servers: the head frame a role's menu shows for another role (the one it wears, 0: none).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnOtherHeadFrame(CGetOtherHeadFrameAndChatPopMsg2735 msg)
        {
            RoleState other = m_server.FindRole(msg.roleId);
            Send(2736, new SGetOtherHeadFrameAndChatPopResultMsg2736 { roleId = msg.roleId, headFrameId = other != null ? other.WornHeadFrame : 0 });
        }
    }
}
