// Stand-in of the game's servers: the cross-server union war's battle frame, its commands and its way home. The union's
// chairman or a vice-chairman (who alone sees the frame's command button) gives one of moba_command's commands in the war's
// world (2270), which the union's other members there hear (2271; the giver's client shows it itself as it sends). The
// frame's way home (306 of reliveType 3, once its loading bar ends) brings the role back to town as the war's exit (424).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The relive position that the frame's way home asks for (CChoseRelivePostionMsg306's reliveType 3: the town).</summary>
        const int ReliveInTown = 3;

        void OnTowerWarCommand(CRequestUnionBattleTowerVoiceMsg2270 msg)
        {
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (Role.MapId != TowerWarMap || !UnionLeader(Role.Union))
                {
                    return;
                }
                members = Role.Union.Members.FindAll(m => m != Role && m.MapId == TowerWarMap);
            }
            SendToEach(members, 2271, new SRequestUnionBattleTowerVoicerRstMsg2271 { id = msg.id });
        }

        void OnChoseRelivePosition(CChoseRelivePostionMsg306 msg)
        {
            if (msg.reliveType == ReliveInTown)
            {
                QuitUnionWar();
            }
        }
    }
}
