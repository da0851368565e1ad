// Stand-in of the game's servers: the union invasion: a member's union defends itself (the invading unions' fight worlds
// are not rebuilt, so none has joined yet), with the invaders allowed by unionattack_config; the invasion's boss is
// fought by the unions that held out in it: a member's union once its day's invasion is over (activebase's times).
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The side of a defending union (E_UnionInvadeSide.Defender, which the window reads as E_DEFENCE_UNION_SIDE).</summary>
        const int InvadeDefender = 1;
        /// <summary>The activebase rows of the invasion and of its boss fight (open_time, end_time: each day's "HH:mm[:ss]").</summary>
        const int InvadeActivity = 94000044;
        const int InvadeBossActivity = 94000045;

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

        /// <summary>The unions that fight the boss: the member's union once it held out, with its members gone to the fight.</summary>
        void OnUnionInvadeBossUnions(CBossFightUpMsg1430 msg)
        {
            var ret = new SBossFightDownMsg1431();
            if (HeldOut())
            {
                var union = new BossFightUnionInfo();
                union.unionId = Role.Union.Id;
                union.unionName = Role.Union.Name;
                union.currNum = Role.Union.InvadeBossFighters.Count;
                union.maxNum = Role.Union.Members.Count;
                ret.infos.Add(union);
            }
            Send(1431, ret);
        }

        /// <summary>Going to fight the boss: for a member of a union that held out, while the boss fight's activity is open; else refused.</summary>
        void OnUnionInvadeBossGo(CGoBossFightMsg1432 msg)
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            var ret = new SGoBossFightResultMsg1433();
            ret.result = HeldOut() && ActivityTime(InvadeBossActivity, "open_time") <= now && now < ActivityTime(InvadeBossActivity, "end_time");
            if (ret.result && !Role.Union.InvadeBossFighters.Contains(Role))
            {
                Role.Union.InvadeBossFighters.Add(Role);
            }
            Send(1433, ret);
        }

        /// <summary>Whether the role's union held out in the day's invasion: it is over, and no invader joined it here.</summary>
        bool HeldOut()
        {
            return Role.Union != null && DateTime.Now.TimeOfDay >= ActivityTime(InvadeActivity, "end_time");
        }

        static TimeSpan ActivityTime(int activity, string column)
        {
            return TimeSpan.Parse(Tables.Row("activebase", activity)[column]);
        }
    }
}
