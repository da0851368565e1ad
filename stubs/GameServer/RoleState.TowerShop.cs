// Stand-in of the game's servers: what a role bought in the cross-server union war's shops in its battle.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The battle whose shops the role last bought or looked in (a new battle's shops start with nothing bought), and
        /// the counts it bought there by shop type (the union's shop 0, the personal shop 1) and by the shop's row.</summary>
        public UnionWar.Battle TowerShopBattle;
        public readonly Dictionary<int, int>[] TowerShopBought = { new Dictionary<int, int>(), new Dictionary<int, int>() };
    }
}
