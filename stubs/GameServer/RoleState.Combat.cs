// Stand-in of the game's servers: the role's fight properties (the client's CPropertyFightMechanism.TPropertyType).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>E_Speed (a hundredth of a unit a second), E_Health (the most hit points), E_CurrHealth.</summary>
        public const int PropSpeed = 101;
        public const int PropMaxHp = 2;
        public const int PropHp = 901;
        public const int RoleMaxHp = 100;
        public int Hp = RoleMaxHp;

        /// <summary>The fight properties the role shows itself and others with.</summary>
        public List<PropPairMsg> FightProps()
        {
            return new List<PropPairMsg> { Prop(PropSpeed, Speed), Prop(PropMaxHp, RoleMaxHp), Prop(PropHp, Hp) };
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
