// Stand-in of the game's servers: what the world's part keeps of a role (its heading) and how the others see it (with
// what its head info shows: its honor rank, its title worn, its union).
using message;

namespace GameServer
{
    public partial class RoleState
    {
        public float Dir;
        /// <summary>The role's client has shown it in its map (its scene is loaded): the others there see it.</summary>
        public bool InMap;
        /// <summary>The role's move speed (property 101, E_Speed: hundredths of a unit a second).</summary>
        public int Speed = 600;

        /// <summary>The role's PK mode (the client's PkState), as the main window's PK pop-up chose it.</summary>
        public int PkState;

        /// <summary>The order of the jades (1-based) that opens the jade lock, drawn as the lock is first shown to the role.</summary>
        public int[] JadeOrder = new int[0];

        /// <summary>The role as it appears in its map, from its login record and its place, in its relation to the role that
        /// sees it (E_BattleRelation, GameSession.Relation).</summary>
        public BRoleEnterMsg25 EnterMsg(int relation)
        {
            var msg = new BRoleEnterMsg25();
            msg.id = Info.roleId;
            msg.name = Info.roleName;
            msg.careerId = Info.careerId;
            msg.level = Info.level;
            msg.sex = Info.sex;
            msg.campId = Info.camp;
            msg.battlePower = Info.battlePower;
            msg.peakLevel = Info.peakLevel;
            msg.avatar = Info.avatar ?? new Avatar();
            msg.curPos = new Vector2Msg();
            msg.curPos.x = X;
            msg.curPos.y = Y;
            msg.dir = Dir;
            msg.pkState = PkState;
            msg.battleRelation = relation;
            // E_Active: a role in its map can move and fight (1, standing, can't cast; 0, the birth state, can't move).
            msg.currState = 3;
            msg.serverID = StandInServer.ServerId;
            msg.props.AddRange(FightProps());
            // Over its head: its honor rank, the title it wears, its union's name and head (the icon and its mark).
            msg.powerRankLevel = HonorRank;
            msg.titleId = WornTitle;
            if (Union != null)
            {
                msg.unionName = Union.Name;
                msg.headInfo = Union.Head;
            }
            return msg;
        }
    }
}
