// Stand-in of the game's servers: the role's fight properties (the client's CPropertyFightMechanism.TPropertyType).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>E_Speed and E_RideSpeed (a hundredth of a unit a second), E_Health (the most hit points), E_CurrHealth.</summary>
        public const int PropSpeed = 101;
        public const int PropRideSpeed = 121;
        public const int PropMaxHp = 2;
        public const int PropHp = 901;
        public const int RoleMaxHp = 100;
        /// <summary>E_Attack (the hit of the role's casts) and E_BEARLOAD (what the role can carry, RoleInfo.nWeight).</summary>
        public const int PropAttack = 1;
        public const int PropBearLoad = 601;
        public const int RoleBearLoad = 200;
        /// <summary>E_Physical: the most stamina the role holds (its stamina is a coin, Physical).</summary>
        public const int PropPhysical = 1002;
        public const int RoleMaxPhysical = 100;
        public int Hp = RoleMaxHp;
        /// <summary>The role's speed on a mount (E_RideSpeed): the auto path mounts it in a map that allows mounts.</summary>
        public int RideSpeed = 800;

        /// <summary>The hit points of the monsters the role fights, by sprite id; a monster not fought yet has all of its own.</summary>
        public readonly Dictionary<int, int> Monsters = new Dictionary<int, int>();

        public int MonsterHp(int spriteId, int maxHp)
        {
            int hp;
            return Monsters.TryGetValue(spriteId, out hp) ? hp : maxHp;
        }

        /// <summary>The fight properties the role shows itself and others with.</summary>
        public List<PropPairMsg> FightProps()
        {
            return new List<PropPairMsg> { Prop(PropSpeed, Speed), Prop(PropRideSpeed, RideSpeed), Prop(PropMaxHp, RoleMaxHp), Prop(PropHp, Hp),
                Prop(PropAttack, GameSession.RoleHit), Prop(PropBearLoad, RoleBearLoad), Prop(PropPhysical, RoleMaxPhysical) };
        }

        public static PropPairMsg Prop(int id, int value)
        {
            var prop = new PropPairMsg();
            prop.propId = id;
            prop.propVal = value;
            return prop;
        }
    }
}
