// Stand-in of the game's servers: the world's part. A role that entered a map is seen by the other roles in that map
// (BRoleEnterMsg25), its moves reach them (BDirMoveSynMsg581, BDirMoveStopMsg583, BMoveStopMsg21) and so does its
// leave (BSpriteLeaveMsg26); a transfer to another world sends the role there (BChangeSceneMsg93).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The other roles played now in the role's map.</summary>
        List<RoleState> OthersInMap()
        {
            List<RoleState> others = m_server.Online();
            others.RemoveAll(r => r == Role || r.MapId != Role.MapId);
            return others;
        }

        void SendToOthers(int id, object msg)
        {
            foreach (RoleState other in OthersInMap())
            {
                other.Session.Send(id, msg);
            }
        }

        /// <summary>The role appears in its map: to itself, to the others there, and they to it; then its scene is ready.</summary>
        void ShowInMap()
        {
            if (Role == null)
            {
                return;
            }
            BRoleEnterMsg25 enter = Role.EnterMsg();
            Send(25, enter);
            foreach (RoleState other in OthersInMap())
            {
                Send(25, other.EnterMsg());
                other.Session.Send(25, enter);
            }
            Send(954, new SChangeSceneOkResultMsg954());
        }

        /// <summary>The role leaves its map: the others there see it go.</summary>
        void LeaveMap()
        {
            if (Role == null)
            {
                return;
            }
            var leave = new BSpriteLeaveMsg26();
            leave.spriteId = Role.Info.roleId;
            SendToOthers(26, leave);
        }

        void OnDirMove(CDirMoveSynMsg580 msg)
        {
            if (Role == null || msg.basePos == null)
            {
                return;
            }
            Role.X = msg.basePos.x;
            Role.Y = msg.basePos.y;
            Role.Dir = msg.dir;
            var ret = new BDirMoveSynMsg581();
            ret.spriteId = Role.Info.roleId;
            ret.dir = msg.dir;
            ret.basePos = msg.basePos;
            SendToOthers(581, ret);
        }

        void OnDirStop(CDirMoveStopMsg582 msg)
        {
            if (Role == null || msg.targetPos == null)
            {
                return;
            }
            Role.X = msg.targetPos.x;
            Role.Y = msg.targetPos.y;
            Role.Dir = msg.dir;
            var ret = new BDirMoveStopMsg583();
            ret.spriteId = Role.Info.roleId;
            ret.dir = msg.dir;
            ret.targetPos = msg.targetPos;
            SendToOthers(583, ret);
        }

        /// <summary>The role's place, as the client tells it before it works an organ: it stands there.</summary>
        void OnMoveSyn(CMoveSynMsg18 msg)
        {
            if (Role == null || msg.targetPos == null)
            {
                return;
            }
            Role.X = msg.targetPos.x;
            Role.Y = msg.targetPos.y;
            var ret = new BMoveStopMsg21();
            ret.spriteId = Role.Info.roleId;
            ret.dir = Role.Dir;
            ret.pos = msg.targetPos;
            SendToOthers(21, ret);
        }

        /// <summary>A transfer to a world: the role leaves its map and goes to the new one's entry.</summary>
        void OnTransmitToWorld(CTransmitToWorldMsg447 msg)
        {
            if (Role == null || msg.worldId <= 0)
            {
                return;
            }
            LeaveMap();
            Role.MapId = msg.worldId;
            Role.X = m_server.FirstX;
            Role.Y = m_server.FirstY;
            var ret = new BChangeSceneMsg93();
            ret.newMapId = Role.MapId;
            ret.pos = new Vector2Msg();
            ret.pos.x = Role.X;
            ret.pos.y = Role.Y;
            Send(93, ret);
        }

        /// <summary>The client loaded the new map's scene: the role appears there.</summary>
        void OnChangeSceneOk(CChangeSceneOkMsg94 msg)
        {
            ShowInMap();
        }
    }
}
