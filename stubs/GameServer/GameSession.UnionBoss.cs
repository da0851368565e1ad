// Stand-in of the game's servers: the union boss. A union's boss is unionboss's first. The chairman (or a vice-chairman) of
// a union of the level unionactivity's boss takes calls it once a day (828: its members are told, 830, and sent the fight,
// 810, and the day's call, 919); it stands at unionconfig's union_boss_pos in the union territory (32000011) for boss_time
// (ms), one boss of the union's members: each member's hits count to its damage, listed to the members after each hit
// (811) with the boss's hit points (813). Its fall or its time's end ends the fight (814: the killer, and to each member
// that fought it the boss's award_clt_show); its damage list is the union's last (837 has it; 838 -> 839), and the unions'
// ranks list each union's last fight (845 -> 846: its time (ms), the part of the boss's hit points it took, its best damage).
// A kill within union_boss_maxtime minutes may raise the boss's stars (837): the chairman (or a vice-chairman) raises it to
// unionboss's row of the next difficulty for its starup_consume of the union's funds (852 -> 349, 837), the union's boss
// from then on. In the fight a member inspires the union (840) for the server's own price in Gold (item 50000002), each next
// inspire of the member dearer: every inspire raises each member's boost, the inspirer's own too (812 to the members; 810
// gives the fight's first price), and each member's hits on the boss by it (allAddition). The console's "unionlevel USER N"
// sets the role's union at a level of unionlevel (the server's union levels are not rebuilt), told to its members (347).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int UnionBossSprite = 760001;
        /// <summary>The union boss's activity (unionactivity, E_UnionActivityType.UnionBoss).</summary>
        const int UnionBossActivity = 7;
        /// <summary>The inspire's price: item 50000002 (Gold, as UnionBossManager.EncouragementTheTeam checks it), the server's
        /// own price of a member's first inspire, each next one as much more, and the boost (%) an inspire gives (no column of
        /// unionboss, unionconfig or gameconfig holds them).</summary>
        const int UnionBossInspireItem = 50000002;
        const int UnionBossInspirePrice = 200;
        const int UnionBossInspireBoost = 5;

        /// <summary>A union's boss fight: its hit points, its start and end (Unix ms), each member's damage and inspires.</summary>
        public class UnionBossFight
        {
            public int Hp = MonsterMaxHp;
            public long Start;
            public long End;
            public readonly Dictionary<RoleState, int> Hurt = new Dictionary<RoleState, int>();
            public readonly Dictionary<RoleState, int> Inspires = new Dictionary<RoleState, int>();
        }

        void OnUnionBossInfo(CGetBossStaticInfoMsg836 msg)
        {
            if (Role.Union != null)
            {
                UnionBossRankListInfo last = Role.Union.BossLast;
                Send(837, new SUnionBossStaticInfoMsg837 { bossId = Tables.Int(UnionBossRow(Role.Union), "id"), isHaveHurtList = last != null,
                    isCanUpGrade = BossStarsMayRise(Role.Union) });
            }
        }

        /// <summary>The union's boss: its unionboss row (the first until its stars rose).</summary>
        static Dictionary<string, string> UnionBossRow(UnionState union)
        {
            return union.BossRow != 0 ? Tables.Row("unionboss", union.BossRow) : Tables.Rows("unionboss")[0];
        }

        /// <summary>The boss's row of the next difficulty (null for none).</summary>
        static Dictionary<string, string> NextUnionBossRow(UnionState union)
        {
            return Tables.Rows("unionboss").Find(row => Tables.Int(row, "difficult") == Tables.Int(UnionBossRow(union), "difficult") + 1);
        }

        /// <summary>Whether the union's last fight killed its boss (of its stars now) within union_boss_maxtime, and a star is left to rise.</summary>
        static bool BossStarsMayRise(UnionState union)
        {
            UnionBossRankListInfo last = union.BossLast;
            return last != null && last.bossId == Tables.Int(UnionBossRow(union), "id") && last.hurtPercent == 100
                && last.duration <= Tables.Int(Tables.Row("unionconfig", UnionConfigId), "union_boss_maxtime") * 60000 && NextUnionBossRow(union) != null;
        }

        /// <summary>The chairman (or a vice-chairman) raises the boss's stars: for its starup_consume of the funds, the union's boss
        /// is the next difficulty's (the funds to its members, 349; the boss again, 837); else refused (nothing sent).</summary>
        void OnUpgradeUnionBoss(CUpGradeBossMsg852 msg)
        {
            UnionState union = Role.Union;
            lock (m_server.SocialLock)
            {
                int cost = union != null ? Tables.Int(UnionBossRow(union), "starup_consume") : 0;
                if (union == null || !BossStarsMayRise(union) || union.Money < cost
                    || UnionJob(union, Role) != UnionChairman && UnionJob(union, Role) != UnionViceChairman)
                {
                    return;
                }
                union.Money -= cost;
                union.BossRow = Tables.Int(NextUnionBossRow(union), "id");
            }
            SendUnionFunds(union);
            OnUnionBossInfo(null);
        }

        void OnUnionBossRanks(CUnionBossRankMsg845 msg)
        {
            var ret = new SUnionBossRankListMsg846();
            lock (m_server.SocialLock)
            {
                ret.infos.AddRange(m_server.Unions.Where(union => union.BossLast != null).Select(union => union.BossLast)
                    .OrderByDescending(last => last.hurtPercent).ThenBy(last => last.duration));
            }
            Send(846, ret);
        }

        void OnUnionBossLastHurt(CGetLastUnionHurtListMsg838 msg)
        {
            if (Role.Union != null && Role.Union.BossLast != null)
            {
                var ret = new SLastUnionHurtListMsg839 { bossId = Role.Union.BossLast.bossId, time = Role.Union.BossLastTime };
                ret.unionBossHurtList.AddRange(Role.Union.BossLastHurt);
                Send(839, ret);
            }
        }

        void OnCallUnionBoss(COpenUnionBossMsg828 msg)
        {
            UnionState union = Role.Union;
            string condition = Tables.Row("unionactivity", UnionBossActivity)["open_condition"];
            int job;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (union == null || union.Boss != null || union.BossCalledOn == Today() || union.Level < int.Parse(condition.Split(';')[0].Split(',')[1])
                    || union.Members[0] != Role && !(union.Jobs.TryGetValue(Role, out job) && job == UnionViceChairman))
                {
                    return;
                }
                union.BossCalledOn = Today();
                union.Boss = new UnionBossFight { Start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                union.Boss.End = union.Boss.Start + Tables.Int(Tables.Row("unionconfig", UnionConfigId), "boss_time");
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 830, new BInfromOpenUnionBossMsg830 { openerId = Role.Info.roleId });
            var fight = new SKillCurrUnionBossMsg810 { unionBossInfo = UnionBossState(union), encouragementInfo = UnionBossInspire(union.Boss, Role) };
            SendToEach(members, 810, fight);
            // The members in the territory see it stand there.
            members.FindAll(member => member.MapId == UnionMapId).ForEach(member => member.Session.ShowFight());
            var joins = new SUnionActiveJoinNumMsg919();
            joins.unionActiveJoinNum.Add(new UnionActiveJoinNum { activeId = UnionBossActivity, num = 1 });
            SendToEach(members, 919, joins);
        }

        /// <summary>The inspires as the member's fight page reads them (EncouragementInfo): its own count and next price, the boost
        /// of all the union's inspires and of its own.</summary>
        static EncouragementInfo UnionBossInspire(UnionBossFight fight, RoleState member)
        {
            int own;
            fight.Inspires.TryGetValue(member, out own);
            return new EncouragementInfo { currTime = own, currPrice = UnionBossInspirePrice * (own + 1),
                allAddition = fight.Inspires.Values.Sum() * UnionBossInspireBoost, selfAddition = own * UnionBossInspireBoost };
        }

        /// <summary>A member inspires the fight at the count and price its page shows: the price leaves its Gold and each member's
        /// page gets the boosts again (812), the inspirer's its next price; else nothing is sent.</summary>
        void OnUnionBossInspire(CEncouragementMsg840 msg)
        {
            UnionState union = Role.Union;
            UnionBossFight fight = union != null ? union.Boss : null;
            EncouragementInfo now = fight != null ? UnionBossInspire(fight, Role) : null;
            if (now == null || msg.currTime != now.currTime || msg.currPrice != now.currPrice || !TakeCosts(UnionBossInspireItem + ":" + now.currPrice))
            {
                return;
            }
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                fight.Inspires[Role] = msg.currTime + 1;
                members = union.Members.FindAll(member => member.Session != null);
            }
            members.ForEach(member => member.Session.Send(812, new BUpdateEncouragementInfoMsg812 { encouragementInfo = UnionBossInspire(fight, member) }));
        }

        static UnionBossInfo UnionBossState(UnionState union)
        {
            return new UnionBossInfo { bossId = Tables.Int(UnionBossRow(union), "id"), maxBoold = MonsterMaxHp, residueBoold = union.Boss.Hp,
                residueTime = (int)Math.Max(0, (union.Boss.End - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) / 1000) };
        }

        /// <summary>The union's boss, where a member of a union whose boss is called stands in the territory (its hit points the
        /// union's); a hit there, up by the union's inspires, counts to the member's damage. Past its time the fight ends first.</summary>
        void AddUnionBossFight(List<AdventureFight> fights)
        {
            UnionState union = Role.Union;
            if (union != null && union.Boss != null && DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() >= union.Boss.End)
            {
                EndUnionBoss(union, null);
            }
            if (union == null || union.Boss == null || Role.MapId != UnionMapId)
            {
                return;
            }
            string[] place = Tables.Row("unionconfig", UnionConfigId)["union_boss_pos"].Split(',');
            var fight = new AdventureFight { MapId = UnionMapId, BossSprite = UnionBossSprite, BossMonster = Tables.Int(UnionBossRow(union), "monster_id"),
                X = int.Parse(place[0]), Y = int.Parse(place[2]), MaxHp = MonsterMaxHp };
            Role.Monsters[UnionBossSprite] = union.Boss.Hp;
            UnionBossFight boss = union.Boss;
            fight.Hit = session => session.BoostedHit(UnionBossInspire(boss, session.Role).allAddition);
            fight.Shown = session => session.HurtUnionBoss(union);
            fight.Won = session => session.EndUnionBoss(union, session.Role);
            fights.Add(fight);
        }

        /// <summary>After a hit (or as the role comes in sight of it): the hit points the role's hit took off count to its damage,
        /// which the members see (811, 813).</summary>
        void HurtUnionBoss(UnionState union)
        {
            List<RoleState> members;
            var hurt = new BUpdateUnionBossHurtInfoMsg811();
            lock (m_server.SocialLock)
            {
                int hit = union.Boss == null ? 0 : union.Boss.Hp - Role.MonsterHp(UnionBossSprite, MonsterMaxHp);
                if (hit <= 0)
                {
                    return;
                }
                union.Boss.Hp -= hit;
                int done;
                union.Boss.Hurt.TryGetValue(Role, out done);
                union.Boss.Hurt[Role] = done + hit;
                hurt.unionBossHurtList.AddRange(UnionBossHurt(union.Boss));
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 811, hurt);
            SendToEach(members, 813, new BUpdateUnionBossInfoMsg813 { unionBossInfo = UnionBossState(union) });
        }

        static List<UnionBossHurtList> UnionBossHurt(UnionBossFight fight)
        {
            return fight.Hurt.OrderByDescending(h => h.Value).Select(h => new UnionBossHurtList { roleId = h.Key.Info.roleId, roleName = h.Key.Info.roleName, hurt = h.Value }).ToList();
        }

        /// <summary>The fight ends, the boss killed by the killer or its time over (null): its damage list is the union's last, and
        /// the members are told (814), each that fought it with the boss's award_clt_show (given at a kill).</summary>
        void EndUnionBoss(UnionState union, RoleState killer)
        {
            UnionBossFight fight;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                fight = union.Boss;
                union.Boss = null;
            }
            if (fight == null)
            {
                return;
            }
            Dictionary<string, string> boss = UnionBossRow(union);
            List<UnionBossHurtList> hurt = UnionBossHurt(fight);
            members = union.Members.FindAll(member => member.Session != null);
            union.BossLastHurt = hurt;
            union.BossLastTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            union.BossLast = new UnionBossRankListInfo { bossId = Tables.Int(boss, "id"), unionId = union.Id, unionName = union.Name,
                duration = (int)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - fight.Start),
                hurtPercent = (MonsterMaxHp - fight.Hp) * 100 / MonsterMaxHp, roleName = hurt.Count > 0 ? hurt[0].roleName : "" };
            foreach (RoleState member in members)
            {
                var mine = new SEndKillUnionBossMsg814 { result = killer != null, killer = killer != null ? killer.Info.roleId : 0, killerName = killer != null ? killer.Info.roleName : "" };
                if (killer != null && fight.Hurt.ContainsKey(member))
                {
                    foreach (int[] award in Tables.Costs(boss["award_clt_show"]))
                    {
                        mine.awards.Add(new EndKillUnionBossAward { itemId = award[1], num = 1, type = award[0] });
                    }
                    member.Session.GiveTypedRewards(boss["award_clt_show"]);
                }
                member.Session.Send(814, mine);
            }
        }

        /// <summary>The console's unionlevel line: the role's union at a level of unionlevel, told to its members in the world.</summary>
        public bool SetUnionLevel(int level)
        {
            if (Role == null || Role.Union == null || Tables.Row("unionlevel", level) == null)
            {
                return false;
            }
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                Role.Union.Level = level;
                members = Role.Union.Members.FindAll(member => member.Session != null);
            }
            members.ForEach(member => member.Session.Send(347, UnionDetailOf(member)));
            return true;
        }
    }
}
