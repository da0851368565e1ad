// Stand-in of the game's servers: the fight against the game that the role went into from an adventure window (a boss's
// or an instance's map), and what the adventure windows keep of the role.
using System;

namespace GameServer
{
    /// <summary>A map the role fights a boss in: where it stands, the boss (a monster row), and what its fall gives.</summary>
    public class AdventureFight
    {
        public int MapId;
        public int BossSprite;
        public int BossMonster;
        public int X;
        public int Y;
        public int MaxHp;
        /// <summary>The role whose copy is the boss (an expedition's foe), shown as a role; null for a monster.</summary>
        public message.LoginRoleInfo Rival;
        /// <summary>What the role's cast takes of the boss's hit points; null for the role's plain hit (GameSession.RoleHit).</summary>
        public Func<GameSession, int> Hit;
        /// <summary>What the job sends once the role stands in the map (its fight window's state).</summary>
        public Action<GameSession> Shown;
        /// <summary>What the job gives once the boss falls (its result).</summary>
        public Action<GameSession> Won;
        /// <summary>Whether the role is the weaker side (below the strength its job's row recommends): its first cast at the boss
        /// loses the fight; null where the job's row names none.</summary>
        public Func<GameSession, bool> Weaker;
        /// <summary>What the job gives once the weaker role lost (its lost result); the boss then stands untouched.</summary>
        public Action<GameSession> Lost;
        public bool IsLost;
    }

    public partial class RoleState
    {
        /// <summary>The fight the role is in, null for none.</summary>
        public AdventureFight BossFight;
    }
}
