// Stand-in of the game's servers: the union invasion (its days: UnionInvasion.cs). A member's union defends itself, or in
// the match that the last boss fight made it defends against the unions matched to invade it, or invades the union it
// was matched to, with the invaders allowed by unionattack_config (1426 -> 1427). While the invasion is open (its activebase
// hours, or the console's "open invade" for as long) it is enterable (666, with the invasion's window, and to the members
// online when the console opens it, with its notice 1429); a member joins (1417 -> 1418) and goes to the territory, where
// it defends or invades (1423). The invaders' boss stands there for the invaders of the match: their hits take its hit
// points (1428 and the ranks, 1419, to the match's roles in the invasion), each invader's skill costs its next price of
// attack_skill_cost (1421 -> 1422); at its fall the invaders win, at the invasion's end the defenders (1420 to the roles in
// it: the invaders' damage, what the defenders paid, the boss's hit points taken). The defenders' guard skill, the union's
// own, costs its next price of defence_skill_cost and cools down (1424 -> 1425 to them all). An invader's hit on the boss
// rises by attack_skill_ratio percent a skill it bought, and falls by as much a use of the defenders' guard skill (which no
// column sizes); a fighter's hit in the boss fight rises by boss_skill_ratio a skill it bought. The invasion's boss fight is
// fought by the unions not beaten in the day's invasion, once it is over (1430 -> 1431: the member's union): while it is
// open (its hours, or the console's "open invadeboss") a member goes to its world (1432 -> 1433, then 93 to 32000037), where
// the fight is sent (1434) and whose quit (424) leaves for town; the fighters' hits take its boss's hit points (1437, and
// the ranks, 1438, to the roles there), each fighter's skill costs its next price of boss_skill_cost (1435 -> 1436); at its
// fall or at the fight's end its unions are ranked by their damage (1439 to the roles there): the first is invaded by the
// others in the next invasion.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The sides of the invasion (E_UnionInvadeSide.Defender, Invader; the window reads them as E_DEFENCE_UNION_SIDE,
        /// E_ATTACK_UNION_SIDE).</summary>
        const int InvadeDefender = 1;
        const int InvadeInvader = 2;
        /// <summary>The boss fight's world (CUnionInvade.IsInUnionInvadeBossContend's), the sprites of the invaders' boss and of
        /// the boss fight's boss, and their monsters (no table of the client names them).</summary>
        public const int InvadeBossMap = 32000037;
        public const int InvadeBossSprite = 760002;
        public const int ContestBossSprite = 760003;
        const int InvadeBossMonster = 40000151;
        const int ContestBossMonster = 40000152;
        const int InvadeConfig = 47010001;

        void OnUnionInvadeInfo(CBeInvadeUnionInfoMsg1426 msg)
        {
            if (Role.Union == null)
            {
                return;
            }
            UnionInvasion invade = m_server.UnionInvasion;
            var state = new SUpdateActCanEnterMsg666();
            state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = UnionInvasion.Activity, updateState = invade.Open() });
            Send(666, state);
            var ret = new SBeInvadeUnionResultMsg1427();
            lock (m_server.SocialLock)
            {
                bool matched = invade.InMatch(Role.Union);
                ret.identity = matched && Role.Union != invade.Defender ? InvadeInvader : InvadeDefender;
                ret.beInvadeUnionName = matched ? invade.Defender.Name : Role.Union.Name;
                ret.invadeUnionName.AddRange(matched ? invade.Invaders.Select(union => union.Name) : new string[0]);
                ret.currInvadeNum = ret.invadeUnionName.Count;
            }
            ret.maxInvadeNum = Tables.Int(Tables.Row("unionattack_config", InvadeConfig), "limit_num");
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

        /// <summary>Going to fight the boss: a member of a union that held out goes to its world while the boss fight is open; else
        /// refused.</summary>
        void OnUnionInvadeBossGo(CGoBossFightMsg1432 msg)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            invade.Tick(m_server);
            var ret = new SGoBossFightResultMsg1433();
            lock (m_server.SocialLock)
            {
                ret.result = HeldOut() && invade.BossOpen() && invade.Boss != null && !invade.Boss.Over;
                if (ret.result && !Role.Union.InvadeBossFighters.Contains(Role))
                {
                    Role.Union.InvadeBossFighters.Add(Role);
                }
            }
            Send(1433, ret);
            if (ret.result)
            {
                Transfer(InvadeBossMap);
            }
        }

        /// <summary>When the open invasion ends (ms of the server's clock).</summary>
        long InvadeEnd()
        {
            return new DateTimeOffset(m_server.UnionInvasion.End()).ToUnixTimeMilliseconds();
        }

        /// <summary>The console opened the invasion: a member online may enter it now, and its main window gets the notice.</summary>
        public void InvadeOpened()
        {
            if (Role != null && Role.Union != null)
            {
                var state = new SUpdateActCanEnterMsg666();
                state.actStateInfo.Add(new UpdateActCanEnterInfo { actId = UnionInvasion.Activity, updateState = true });
                Send(666, state);
                Send(1429, new SAboutOpenUnionInvadeMsg1429());
            }
        }

        /// <summary>A member joins the open invasion (one whose match's fight is not over): it goes to the territory.</summary>
        void OnJoinInvade(CJoinInvadeMsg1417 msg)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            invade.Tick(m_server);
            bool ok;
            lock (m_server.SocialLock)
            {
                ok = Role != null && Role.Union != null && invade.Open() && invade.Invasion != null && !(invade.InMatch(Role.Union) && invade.Invasion.Over);
            }
            Send(1418, new SJoinInvadeResultMsg1418 { result = ok });
            if (ok)
            {
                Role.InInvade = true;
                Transfer(UnionMapId);
            }
        }

        /// <summary>In the territory, a member that joined the open invasion defends or invades: the fight's state (1423).</summary>
        void InUnionInvade()
        {
            UnionInvasion invade = m_server.UnionInvasion;
            Role.InInvade = Role.InInvade && Role.MapId == UnionMapId && Role.Union != null && invade.Open() && invade.Invasion != null;
            if (!Role.InInvade)
            {
                return;
            }
            var ret = new SEnterInvadeWorldMsg1423();
            lock (m_server.SocialLock)
            {
                UnionInvasion.Fight fight = invade.Invasion;
                bool invader = invade.InMatch(Role.Union) && Role.Union != invade.Defender;
                ret.campId = invader ? InvadeInvader : InvadeDefender;
                ret.surplusTime = InvadeEnd();
                ret.invadeBossInfo = InvadeBoss(InvadeBossMonster, invade.InMatch(Role.Union) ? fight.Hp : MonsterMaxHp);
                int uses;
                fight.Skills.TryGetValue(Role, out uses);
                ret.currTime = uses;
                ret.guardSkillInfo = GuardSkill(Role.Union);
                SUpdateInvadeInfoMsg1419 update = InvadeRanksOf(Role);
                ret.invadeInfo.AddRange(update.invadeInfo);
                ret.guardInfo.AddRange(update.guardInfo);
                ret.ownerInfo = update.ownerInfo;
                ret.unionMoneyInfo.AddRange(update.unionMoneyInfo);
            }
            Send(1423, ret);
        }

        /// <summary>A boss of the invasion (the invaders' or the boss fight's monster) with its hit points left.</summary>
        static InvadeBossInfo InvadeBoss(int monster, int hp)
        {
            return new InvadeBossInfo { bossId = monster, residueBoold = hp, maxBoold = MonsterMaxHp };
        }

        /// <summary>The ranks of the role's invasion (under SocialLock), its own among them: the invaders of its match by their
        /// damage, its union's defenders by what they paid for the guard skill (each first once it did), and the unions by the
        /// part of the boss's hit points they hold (the invaders what they took, the defenders what is left).</summary>
        SUpdateInvadeInfoMsg1419 InvadeRanksOf(RoleState role)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            UnionState defender = invade.InMatch(role.Union) ? invade.Defender : role.Union;
            var ranks = new SUpdateInvadeInfoMsg1419();
            ranks.invadeInfo.AddRange(InvadeRankList(invade.InMatch(role.Union) ? invade.Invasion.Hurt : new Dictionary<RoleState, int>()));
            ranks.guardInfo.AddRange(InvadeRankList(invade.Guarded.Where(paid => paid.Key.Union == defender)));
            ranks.ownerInfo = ranks.invadeInfo.Concat(ranks.guardInfo).FirstOrDefault(rank => rank.roleId == role.Info.roleId);
            var unions = new List<KeyValuePair<UnionState, int>>();
            unions.Add(new KeyValuePair<UnionState, int>(defender, (invade.InMatch(role.Union) ? invade.Invasion.Hp : MonsterMaxHp) * 100 / MonsterMaxHp));
            foreach (UnionState union in invade.InMatch(role.Union) ? invade.Invaders : new List<UnionState>())
            {
                unions.Add(new KeyValuePair<UnionState, int>(union, invade.Invasion.Hurt.Where(hurt => hurt.Key.Union == union).Sum(hurt => hurt.Value) * 100 / MonsterMaxHp));
            }
            ranks.unionMoneyInfo.AddRange(unions.OrderByDescending(union => union.Value)
                .Select((union, i) => new InvadeRankInfo { unionName = union.Key.Name, value = union.Value, index = i + 1 }));
            return ranks;
        }

        /// <summary>Roles by their value, the most first, each with its place.</summary>
        static List<InvadeRankInfo> InvadeRankList(IEnumerable<KeyValuePair<RoleState, int>> values)
        {
            return values.OrderByDescending(value => value.Value).Select((value, i) => new InvadeRankInfo { roleId = value.Key.Info.roleId,
                roleName = value.Key.Info.roleName, value = value.Value, unionName = value.Key.Union != null ? value.Key.Union.Name : "", index = i + 1 }).ToList();
        }

        static RoleShowInfo InvadeMvp(InvadeRankInfo first, StandInServer server)
        {
            LoginRoleInfo role = first == null ? null : server.FindRole(first.roleId).Info;
            return role == null ? null : new RoleShowInfo { spriteId = role.roleId, roleName = role.roleName, careerId = role.careerId, sex = role.sex,
                level = role.level, battlePower = role.battlePower, avatar = role.avatar ?? new Avatar(), unionNmae = first.unionName };
        }

        /// <summary>The invaders' boss and the boss fight's: an invader of the match in the territory while its fight goes on, and a
        /// fighter in the boss fight's world while it goes on, find it standing with the fight's hit points.</summary>
        void AddInvadeFights(List<AdventureFight> fights)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            lock (m_server.SocialLock)
            {
                if (Role.InInvade && Role.MapId == UnionMapId && invade.Invaders.Contains(Role.Union) && invade.Invasion != null && !invade.Invasion.Over)
                {
                    fights.Add(new AdventureFight { MapId = UnionMapId, BossSprite = InvadeBossSprite, BossMonster = InvadeBossMonster, X = 55, Y = 55,
                        MaxHp = MonsterMaxHp, Hit = session => session.BoostedHit(invade.Invasion, "attack_skill_ratio", invade.Defender),
                        Shown = session => session.HurtInvadeBoss(), Won = session => EndInvasion(session.m_server, true) });
                    Role.Monsters[InvadeBossSprite] = invade.Invasion.Hp;
                }
                if (Role.MapId == InvadeBossMap && invade.Boss != null && !invade.Boss.Over && Role.Union != null && Role.Union.InvadeBossFighters.Contains(Role))
                {
                    fights.Add(new AdventureFight { MapId = InvadeBossMap, BossSprite = ContestBossSprite, BossMonster = ContestBossMonster, X = 55, Y = 55,
                        MaxHp = MonsterMaxHp, Hit = session => session.BoostedHit(invade.Boss, "boss_skill_ratio", null),
                        Shown = session => session.HurtContestBoss(), Won = session => EndInvadeBoss(session.m_server) });
                    Role.Monsters[ContestBossSprite] = invade.Boss.Hp;
                }
            }
        }

        /// <summary>The role's hit on the fight's boss: RoleHit, up by the ratio column's percent a skill the role bought in the
        /// fight, down by as much a use of the guarding union's guard skill (none: null).</summary>
        int BoostedHit(UnionInvasion.Fight fight, string ratio, UnionState guarding)
        {
            lock (m_server.SocialLock)
            {
                int boosts;
                fight.Skills.TryGetValue(Role, out boosts);
                int guards = guarding != null ? guarding.InvadeGuardUses : 0;
                return BoostedHit(Tables.Int(Tables.Row("unionattack_config", InvadeConfig), ratio) * (boosts - guards));
            }
        }

        /// <summary>The role's hit on a boss, RoleHit up by the boost's percent (down where it is below 0).</summary>
        int BoostedHit(int percent)
        {
            return RoleHit * (100 + percent) / 100;
        }

        /// <summary>The roles of the match in the invasion.</summary>
        static List<RoleState> InvasionRoles(StandInServer server, Func<RoleState, bool> of)
        {
            return server.Online().FindAll(role => role.InInvade && role.MapId == UnionMapId && of(role));
        }

        /// <summary>The role's hit on the fight's boss (under SocialLock): what it took of the boss's hit points (the role's fight's
        /// sprite) is gone from the fight's and counts to the role's damage; false where it took none or the fight is over.</summary>
        bool TakeInvadeHit(UnionInvasion.Fight fight, int sprite)
        {
            int hit = fight.Hp - Role.MonsterHp(sprite, MonsterMaxHp);
            if (hit <= 0 || fight.Over)
            {
                return false;
            }
            fight.Hp -= hit;
            int done;
            fight.Hurt.TryGetValue(Role, out done);
            fight.Hurt[Role] = done + hit;
            return true;
        }

        /// <summary>After an invader's hit: what it took counts to its damage, and the match's roles in the invasion see the boss
        /// and the ranks.</summary>
        void HurtInvadeBoss()
        {
            UnionInvasion invade = m_server.UnionInvasion;
            var sent = new List<KeyValuePair<RoleState, SUpdateInvadeInfoMsg1419>>();
            BUpdateInvadeBossInfoMsg1428 boss;
            lock (m_server.SocialLock)
            {
                if (!TakeInvadeHit(invade.Invasion, InvadeBossSprite))
                {
                    return;
                }
                boss = new BUpdateInvadeBossInfoMsg1428 { bossInfo = InvadeBoss(InvadeBossMonster, invade.Invasion.Hp) };
                foreach (RoleState role in InvasionRoles(m_server, other => invade.InMatch(other.Union)))
                {
                    sent.Add(new KeyValuePair<RoleState, SUpdateInvadeInfoMsg1419>(role, InvadeRanksOf(role)));
                }
            }
            foreach (KeyValuePair<RoleState, SUpdateInvadeInfoMsg1419> to in sent)
            {
                to.Key.Session.Send(1428, boss);
                to.Key.Session.Send(1419, to.Value);
            }
        }

        /// <summary>The invasion ends for its roles: the match's when its boss fell (the invaders won, the defender is beaten), or
        /// all that are in it at its end (the defenders won, the match's invaders are beaten). Each gets the result (1420) with
        /// its invasion's ranks, the best of the winning side and the part of the boss's hit points the invaders took.</summary>
        public static void EndInvasion(StandInServer server, bool bossFell)
        {
            UnionInvasion invade = server.UnionInvasion;
            var ended = new List<KeyValuePair<RoleState, SInvadeEndMsg1420>>();
            lock (server.SocialLock)
            {
                if (invade.Invasion == null || bossFell && invade.Invasion.Over)
                {
                    return;
                }
                if (invade.InMatch(invade.Defender) && !invade.Invasion.Over)
                {
                    invade.Invasion.Over = true;
                    invade.Beaten.AddRange(bossFell ? new List<UnionState> { invade.Defender } : invade.Invaders);
                }
                foreach (RoleState role in InvasionRoles(server, other => !bossFell || invade.InMatch(other.Union)))
                {
                    role.InInvade = false;
                    SUpdateInvadeInfoMsg1419 ranks = role.Session.InvadeRanksOf(role);
                    var end = new SInvadeEndMsg1420 { result = !bossFell, info = InvadeMvp((bossFell ? ranks.invadeInfo : ranks.guardInfo).FirstOrDefault(), server) };
                    end.invadeInfo.AddRange(ranks.invadeInfo);
                    end.guardInfo.AddRange(ranks.guardInfo);
                    end.moneyInfo = invade.InMatch(role.Union) ? 100 - invade.Invasion.Hp * 100 / MonsterMaxHp : 0;
                    ended.Add(new KeyValuePair<RoleState, SInvadeEndMsg1420>(role, end));
                }
            }
            ended.ForEach(to => to.Key.Session.Send(1420, to.Value));
        }

        /// <summary>The invader's skill: for an invader of the match whose fight goes on, at its next use's price (the cost item's
        /// coins); the uses it made (1422), refused with none taken.</summary>
        void OnInvadeSkill(CInvadeSkillMsg1421 msg)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            lock (m_server.SocialLock)
            {
                bool ok = Role.InInvade && invade.Invaders.Contains(Role.Union) && invade.Invasion != null && !invade.Invasion.Over;
                Send(1422, new SInvadeSkillResultMsg1422 { result = ok && PayInvadeSkill(invade.Invasion, "attack_skill_cost"), currTime = ok ? invade.Invasion.Skills[Role] : 0 });
            }
        }

        /// <summary>The next use of a skill of the fight (its uses so far), paid at its price of unionattack_config's cost column
        /// in the coins of its cost item; false where none is left or the role holds too few.</summary>
        bool PayInvadeSkill(UnionInvasion.Fight fight, string column)
        {
            Dictionary<string, string> config = Tables.Row("unionattack_config", InvadeConfig);
            string[] costs = config[column].Split(',');
            int coin = Tables.Int(Tables.Row("itembase", Tables.Int(config, column + "_type")), "subtype");
            int uses;
            fight.Skills.TryGetValue(Role, out uses);
            fight.Skills[Role] = uses;
            if (uses >= costs.Length || Role.Coin(coin) < int.Parse(costs[uses]))
            {
                return false;
            }
            AddCoin(coin, -int.Parse(costs[uses]));
            fight.Skills[Role] = uses + 1;
            return true;
        }

        static GuardSkillInfo GuardSkill(UnionState union)
        {
            return new GuardSkillInfo { cd = union.InvadeGuardCd, currTime = union.InvadeGuardUses };
        }

        /// <summary>The guard skill: for a defender whose union has a use left and is not cooling down, at the next use's
        /// price (coins of the cost item's type), which counts to what the defender paid; its defenders all see it used.
        /// Else refused to the role alone.</summary>
        void OnGuardSkill(CGuardSkillMsg1424 msg)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            UnionState union = Role != null && Role.InInvade && !invade.Invaders.Contains(Role.Union) ? Role.Union : null;
            Dictionary<string, string> config = Tables.Row("unionattack_config", InvadeConfig);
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
                int price = int.Parse(costs[union.InvadeGuardUses]);
                AddCoin(coin, -price);
                int paid;
                invade.Guarded.TryGetValue(Role, out paid);
                invade.Guarded[Role] = paid + price;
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

        /// <summary>In the boss fight's world, a fighter finds the fight (1434: its boss, its skill's uses, its end, the ranks).</summary>
        void InInvadeBoss()
        {
            UnionInvasion invade = m_server.UnionInvasion;
            var ret = new SEnterBossFightMsg1434();
            lock (m_server.SocialLock)
            {
                if (Role.MapId != InvadeBossMap || invade.Boss == null || invade.Boss.Over || Role.Union == null || !Role.Union.InvadeBossFighters.Contains(Role))
                {
                    return;
                }
                ret.bossInfo = InvadeBoss(ContestBossMonster, invade.Boss.Hp);
                int uses;
                invade.Boss.Skills.TryGetValue(Role, out uses);
                ret.currTime = uses;
                ret.endTime = new DateTimeOffset(invade.BossEnd()).ToUnixTimeMilliseconds();
                SUpdateFightRankInfoMsg1438 ranks = ContestRanksOf(Role);
                ret.ownerInfo = ranks.ownerInfo;
                ret.playerRank.AddRange(ranks.playerInfos);
                ret.unionRank.AddRange(ranks.unionInfos);
            }
            Send(1434, ret);
        }

        /// <summary>The boss fight's ranks (under SocialLock), the role's own among them: its fighters by their damage, and the
        /// unions that fought it by the part of the boss's hit points they took.</summary>
        SUpdateFightRankInfoMsg1438 ContestRanksOf(RoleState role)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            var ranks = new SUpdateFightRankInfoMsg1438();
            ranks.playerInfos.AddRange(InvadeRankList(invade.Boss.Hurt));
            ranks.ownerInfo = ranks.playerInfos.FirstOrDefault(rank => rank.roleId == role.Info.roleId);
            ranks.unionInfos.AddRange(ContestUnions(m_server).Select((union, i) => new InvadeRankInfo { unionName = union.Name,
                value = ContestDamage(invade, union) * 100 / MonsterMaxHp, index = i + 1 }));
            return ranks;
        }

        /// <summary>The unions whose members went to the boss fight, by their damage, the most first (under SocialLock).</summary>
        static List<UnionState> ContestUnions(StandInServer server)
        {
            UnionInvasion invade = server.UnionInvasion;
            return server.Unions.Where(union => union.InvadeBossFighters.Count > 0).OrderByDescending(union => ContestDamage(invade, union)).ToList();
        }

        static int ContestDamage(UnionInvasion invade, UnionState union)
        {
            return invade.Boss.Hurt.Where(hurt => hurt.Key.Union == union).Sum(hurt => hurt.Value);
        }

        /// <summary>After a fighter's hit: what it took counts to its damage, and the roles in the boss fight see the boss and the
        /// ranks.</summary>
        void HurtContestBoss()
        {
            UnionInvasion invade = m_server.UnionInvasion;
            var sent = new List<KeyValuePair<RoleState, SUpdateFightRankInfoMsg1438>>();
            BUpdateFightBossInfoMsg1437 boss;
            lock (m_server.SocialLock)
            {
                if (!TakeInvadeHit(invade.Boss, ContestBossSprite))
                {
                    return;
                }
                boss = new BUpdateFightBossInfoMsg1437 { bossInfo = InvadeBoss(ContestBossMonster, invade.Boss.Hp) };
                foreach (RoleState role in m_server.Online().FindAll(other => other.MapId == InvadeBossMap))
                {
                    sent.Add(new KeyValuePair<RoleState, SUpdateFightRankInfoMsg1438>(role, ContestRanksOf(role)));
                }
            }
            foreach (KeyValuePair<RoleState, SUpdateFightRankInfoMsg1438> to in sent)
            {
                to.Key.Session.Send(1437, boss);
                to.Key.Session.Send(1438, to.Value);
            }
        }

        /// <summary>The boss fight ends (its boss fell, or its time is over): its unions ranked by their damage make the next
        /// invasion's match, the first invaded by the others (as many as limit_num allows), and the roles in its world get the
        /// result (1439: the match, the best fighter, the fighters' ranks).</summary>
        public static void EndInvadeBoss(StandInServer server)
        {
            UnionInvasion invade = server.UnionInvasion;
            var end = new SInvadeEndMsg1439();
            List<RoleState> there;
            lock (server.SocialLock)
            {
                if (invade.Boss == null || invade.Boss.Over)
                {
                    return;
                }
                invade.Boss.Over = true;
                List<UnionState> unions = ContestUnions(server);
                invade.Defender = unions.FirstOrDefault();
                invade.Invaders.Clear();
                invade.Invaders.AddRange(unions.Skip(1).Take(Tables.Int(Tables.Row("unionattack_config", InvadeConfig), "limit_num")));
                end.beInvadeUnionName = invade.Defender != null ? invade.Defender.Name : "";
                end.invadeUnionName.AddRange(invade.Invaders.Select(union => union.Name));
                end.playerInfos.AddRange(InvadeRankList(invade.Boss.Hurt));
                end.info = InvadeMvp(end.playerInfos.FirstOrDefault(), server);
                there = server.Online().FindAll(role => role.MapId == InvadeBossMap);
            }
            SendToEach(there, 1439, end);
        }

        /// <summary>The boss fight's skill: for a fighter in its world while it goes on, at its next use's price; the uses it
        /// made (1436), refused with none taken.</summary>
        void OnBossFightSkill(CBossFightSkillMsg1435 msg)
        {
            UnionInvasion invade = m_server.UnionInvasion;
            lock (m_server.SocialLock)
            {
                bool ok = Role.MapId == InvadeBossMap && invade.Boss != null && !invade.Boss.Over;
                Send(1436, new SInvadeSkillResultMsg1436 { result = ok && PayInvadeSkill(invade.Boss, "boss_skill_cost"), currTime = ok ? invade.Boss.Skills[Role] : 0 });
            }
        }

        /// <summary>Quitting the boss fight's world (its instance window's quit, 424): back to town; false elsewhere.</summary>
        bool QuitInvadeBoss()
        {
            if (Role == null || Role.MapId != InvadeBossMap)
            {
                return false;
            }
            Transfer(m_server.FirstMapId);
            return true;
        }

        /// <summary>Whether the role's union held out in the day's invasion: it is over, and the union was not beaten in it.</summary>
        bool HeldOut()
        {
            return Role.Union != null && m_server.UnionInvasion.Over() && !m_server.UnionInvasion.Beaten.Contains(Role.Union);
        }

        public static TimeSpan ActivityTime(int activity, string column)
        {
            return TimeSpan.Parse(Tables.Row("activebase", activity)[column]);
        }
    }
}
