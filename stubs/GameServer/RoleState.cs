// Stand-in of the game's servers: what the server keeps of a role beyond its login record. Each job's part of the
// stand-in adds the fields it keeps in a file of its own (partial class).
using message;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly LoginRoleInfo Info;
        /// <summary>The session that plays the role now; null while it is offline.</summary>
        public GameSession Session;
        public int MapId;
        public float X;
        public float Y;

        public RoleState(LoginRoleInfo info, int mapId, float x, float y)
        {
            Info = info;
            MapId = mapId;
            X = x;
            Y = y;
            // A new role: its bag, its career's skills, the first task of the main chain and the power of what it wears.
            GiveNewRoleBag();
            GiveCareerSkills();
            GiveFirstTask(GameSession.FirstMainTask);
            Info.battlePower = Power();
        }
    }
}
