// Stand-in of the game's servers: the union invasion: a member's union defends itself (the invading unions' fight worlds
// are not rebuilt, so none has joined yet), with the invaders allowed by unionattack_config; the invasion's boss is
// fought by the unions that held out in it: none.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The side of a defending union (E_UnionInvadeSide.E_DEFENCE_UNION_SIDE).</summary>
        const int InvadeDefender = 3;

        void OnUnionInvadeInfo(CBeInvadeUnionInfoMsg1426 msg)
        {
            if (Role.Union == null)
            {
                return;
            }
            var ret = new SBeInvadeUnionResultMsg1427();
            ret.identity = InvadeDefender;
            ret.beInvadeUnionName = Role.Union.Name;
            ret.maxInvadeNum = Tables.Int(Tables.Row("unionattack_config", 47010001), "limit_num");
            Send(1427, ret);
        }

        void OnUnionInvadeBossUnions(CBossFightUpMsg1430 msg)
        {
            Send(1431, new SBossFightDownMsg1431());
        }

        /// <summary>Going to fight the boss: refused, as the member's union is not among those that fight it.</summary>
        void OnUnionInvadeBossGo(CGoBossFightMsg1432 msg)
        {
            Send(1433, new SGoBossFightResultMsg1433());
        }
    }
}
