// Stand-in of the game's servers: the union invasion: a member's union defends itself (the invading unions' fight worlds
// are not rebuilt, so none has joined yet), with the invaders allowed by unionattack_config; the invasion's boss is
// fought by the unions that held out in it: a member's union once its day's invasion is over (activebase's times).
// While the invasion is open (its activebase hours, or the console's "open invade" for as long) it is enterable (666,
// with the invasion's window, and to the members online when the console opens it, with its notice 1429); a member
// joins (1417 -> 1418) and goes to its union's territory, where it defends (1423); the defenders' guard skill, the
// union's own, costs its next price of unionattack_config's defence_skill_cost and cools down (1424 -> 1425 to them all).
using System;
using System.Collections.Generic;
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
            var state = new SUpdateActCanEnterMsg666();
            state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = InvadeActivity, updateState = InvadeOpen() });
            Send(666, state);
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

        /// <summary>Whether the invasion is open: in its activebase hours, or since the console opened it, for as long.</summary>
        bool InvadeOpen()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            return ActivityTime(InvadeActivity, "open_time") <= now && now < ActivityTime(InvadeActivity, "end_time") || DateTime.Now < m_server.InvadeOpenUntil;
        }

        /// <summary>When the open invasion ends (ms of the server's clock).</summary>
        long InvadeEnd()
        {
            DateTime end = DateTime.Now < m_server.InvadeOpenUntil ? m_server.InvadeOpenUntil : DateTime.Today + ActivityTime(InvadeActivity, "end_time");
            return new DateTimeOffset(end).ToUnixTimeMilliseconds();
        }

        /// <summary>The console opened the invasion: a member online may enter it now, and its main window gets the notice.</summary>
        public void InvadeOpened()
        {
            if (Role != null && Role.Union != null)
            {
                var state = new SUpdateActCanEnterMsg666();
                state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = InvadeActivity, updateState = true });
                Send(666, state);
                Send(1429, new SAboutOpenUnionInvadeMsg1429());
            }
        }

        /// <summary>A member joins the open invasion: it goes to its union's territory to defend it.</summary>
        void OnJoinInvade(CJoinInvadeMsg1417 msg)
        {
            bool ok = Role != null && Role.Union != null && InvadeOpen();
            Send(1418, new SJoinInvadeResultMsg1418 { result = ok });
            if (ok)
            {
                Role.InInvade = true;
                Transfer(UnionMapId);
            }
        }

        /// <summary>In its union's territory, a member that joined the open invasion defends it: the fight's state (1423).</summary>
        void InUnionInvade()
        {
            Role.InInvade = Role.InInvade && Role.MapId == UnionMapId && Role.Union != null && InvadeOpen();
            if (!Role.InInvade)
            {
                return;
            }
            var ret = new SEnterInvadeWorldMsg1423();
            ret.campId = InvadeDefender;
            ret.surplusTime = InvadeEnd();
            // No invader joined here: the boss the invaders fight is untouched.
            ret.invadeBossInfo = new InvadeBossInfo();
            ret.guardSkillInfo = GuardSkill(Role.Union);
            ret.unionMoneyInfo.Add(new InvadeRankInfo { unionName = Role.Union.Name, index = 1 });
            Send(1423, ret);
        }

        static GuardSkillInfo GuardSkill(UnionState union)
        {
            return new GuardSkillInfo { cd = union.InvadeGuardCd, currTime = union.InvadeGuardUses };
        }

        /// <summary>The guard skill: for a defender whose union has a use left and is not cooling down, at the next use's
        /// price (coins of the cost item's type); its defenders all see it used. Else refused to the role alone.</summary>
        void OnGuardSkill(CGuardSkillMsg1424 msg)
        {
            UnionState union = Role != null && Role.InInvade ? Role.Union : null;
            Dictionary<string, string> config = Tables.Row("unionattack_config", 47010001);
            string[] costs = config["defence_skill_cost"].Split(',');
            int coin = Tables.Int(Tables.Row("itembase", Tables.Int(config, "defence_skill_cost_type")), "subtype");
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            lock (m_server.SocialLock)
            {
                bool ok = union != null && union.InvadeGuardUses < costs.Length && union.InvadeGuardCd <= now
                    && Role.Coin(coin) >= int.Parse(costs[union.InvadeGuardUses]);
                if (!ok)
                {
                    Send(1425, new BGuardSkillResultMsg1425 { result = false, info = union != null ? GuardSkill(union) : new GuardSkillInfo() });
                    return;
                }
                AddCoin(coin, -int.Parse(costs[union.InvadeGuardUses]));
                union.InvadeGuardUses++;
                union.InvadeGuardCd = now + Tables.Int(config, "defence_skill_cd") * 1000L;
                foreach (RoleState member in union.Members)
                {
                    if (member.InInvade && member.Session != null)
                    {
                        member.Session.Send(1425, new BGuardSkillResultMsg1425 { result = true, info = GuardSkill(union) });
                    }
                }
            }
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
