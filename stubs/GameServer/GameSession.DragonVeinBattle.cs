// Stand-in of the game's servers: the dragon vein war's battle. As the battle stage begins, each member signed up for the
// territory that its union attacks, or holds while another union attacks it, is told (1759), and enters its battle (1291):
// it goes to the world of the territory's battle (dragonwar_territory's battle_id, dragonwar's world_id), where it finds the
// battle (302, in its stage 498): the territory's holder defends it, the other union attacks, and the battle ends with the
// stage: the side with more members in the battle's world then wins it (the attacker, more than the holder's), the attacker
// then holding it, the holder keeping it else; both sides' members there are sent back to town, and no member stays in a
// battle (Role.DragonVeinBattle, its skills' uses) for the next war to count. In the battle each member gets its skills
// (GameSession.DragonVeinSkill.cs) and sees its pillars, which its leader names targets (GameSession.DragonVeinTarget.cs);
// its casts fell the other side's members (HitUnionRival), who come back near at the world's entry (OnRelive); each fall is
// a kill of the caster's and of its side's, a death of the fallen's, which both sides' members there see (491). As the battle
// ends each of its members there gets its result (493) before it is sent out: the MVP and the most kills and longest streaks
// of each side, from the falls, its own counts, both unions and whether its side won.
// Its side's leader (the one its vote chose, GameSession.DragonVeinVote.cs; the union's chairman till then) calls the
// union's members in the battle to gather (1228 -> 1229 with the call's cool down, dragonwar's comeon_cd; 478 to each of
// them; within the cool down the call is refused with what is left of it), and a member that answers its call (479) goes
// to the caller's place (47).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_DragonVeinActivityStage's battle.</summary>
        const int DragonVeinBattleStage = 4;

        /// <summary>The war's stage as the server's clock sees it: as the battle stage begins, each member played now that is signed
        /// up for a territory whose battle its union fights is told (1759), whose box enters the battle.</summary>
        public static void DragonVeinStageTurns(StandInServer server)
        {
            DateTime end;
            int stage = DragonVeinStage(server, out end);
            var begun = new Dictionary<RoleState, int>();
            var sentOut = new List<KeyValuePair<RoleState, SSendDragonMvpMsg493>>();
            lock (server.SocialLock)
            {
                if (stage == server.DragonVeinStageSeen)
                {
                    return;
                }
                if (server.DragonVeinStageSeen == DragonVeinBattleStage)
                {
                    SettleDragonVeinBattles(server, sentOut);
                }
                server.DragonVeinStageSeen = stage;
                foreach (KeyValuePair<RoleState, int[]> sign in server.DragonVeinSigns)
                {
                    if (stage == DragonVeinBattleStage && sign.Key.Session != null && sign.Key.Session.DragonVeinFights(sign.Key.Union, sign.Value[0]))
                    {
                        begun[sign.Key] = sign.Value[0];
                    }
                }
            }
            foreach (KeyValuePair<RoleState, int> member in begun)
            {
                member.Key.Session.Send(1759, new SSendDragonUnionBattleBeginMsg1759 { captureId = member.Value });
            }
            foreach (KeyValuePair<RoleState, SSendDragonMvpMsg493> member in sentOut)
            {
                // The result first, which the client reads by its side in the battle (left as the world is).
                member.Key.Session.Send(493, member.Value);
                member.Key.Session.Transfer(server.FirstMapId);
            }
        }

        void OnEnterDragonBattle(CEnterDragonBattleMsg1291 msg)
        {
            DateTime end;
            lock (m_server.SocialLock)
            {
                if (DragonVeinStage(m_server, out end) != DragonVeinBattleStage || DragonVeinSignOf(Role)[0] != msg.captureId
                    || !DragonVeinFights(Role.Union, msg.captureId))
                {
                    return;
                }
            }
            Role.DragonVeinBattle = msg.captureId;
            Transfer(DragonVeinBattleWorld(msg.captureId));
        }

        /// <summary>The world of the territory's battle.</summary>
        static int DragonVeinBattleWorld(int captureId)
        {
            return Tables.Int(Tables.Row("dragonwar", DragonVeinBattleId(captureId)), "world_id");
        }

        static int DragonVeinBattleId(int captureId)
        {
            return Tables.Int(Tables.Row("dragonwar_territory", captureId), "battle_id");
        }

        /// <summary>In the world of the battle it entered, while the battle stage lasts, the role finds its battle (302).</summary>
        void InDragonVeinBattle()
        {
            DateTime end;
            if (!InDragonVeinBattle(Role))
            {
                Role.DragonVeinBattle = 0;
                return;
            }
            DragonVeinStage(m_server, out end);
            var enter = new BEnterDragonMsg302();
            enter.dranonId = DragonVeinBattleId(Role.DragonVeinBattle);
            // The territory's holder defends it (none: 0), against the union that attacks it.
            UnionState holder, enemy;
            BSendTopDragonPointsMsg491 falls;
            lock (m_server.SocialLock)
            {
                m_server.DragonVeinHolders.TryGetValue(Role.DragonVeinBattle, out holder);
                enemy = DragonVeinAttacker(Role.DragonVeinBattle);
                falls = DragonVeinFallsOf(Role);
            }
            enemy = enemy == Role.Union ? holder : enemy;
            enter.defendCamp = holder != null ? holder.Id : 0;
            enter.endTime = Math.Max(0, (int)(end - DateTime.Now).TotalSeconds);
            enter.isLeader = DragonVeinBattleLeader();
            enter.gatherLastCd = Math.Max(0, (int)(Role.DragonVeinCallEnd - DateTime.Now).TotalMilliseconds);
            enter.ownerUnionId = Role.Union.Id;
            enter.ownerUnionName = Role.Union.Name;
            enter.enemyUnionName = enemy != null ? enemy.Name : "";
            enter.ownerKillNum = falls.ownerKills;
            enter.enemyKillNum = falls.enemyKills;
            Send(302, enter);
            ShowDragonVeinPillars();
            Send(498, DragonVeinBattleStageOf(DragonVeinLeader(Role.DragonVeinBattle) != null, end));
            SendDragonVeinSkills();
            FindDragonVeinVote();
        }

        /// <summary>E_DragonVeinBattleStage's SelectLeader, while the battle's leader vote lasts (no time given: it ends with the
        /// vote), and its Battle, from the leader chosen to the battle's end.</summary>
        const int DragonVeinSelecting = 2;
        const int DragonVeinFighting = 5;

        static SDragonBattleStageUpdateMsg498 DragonVeinBattleStageOf(bool leaderChosen, DateTime end)
        {
            return leaderChosen ? new SDragonBattleStageUpdateMsg498 { stageIndex = DragonVeinFighting, stageLastTime = (int)new DateTimeOffset(end).ToUnixTimeSeconds() }
                : new SDragonBattleStageUpdateMsg498 { stageIndex = DragonVeinSelecting };
        }

        /// <summary>The battle's leader: the one its vote chose, its union's chairman until then.</summary>
        bool DragonVeinBattleLeader()
        {
            return (DragonVeinLeader(Role.DragonVeinBattle) ?? Role.Union.Members[0]) == Role;
        }

        /// <summary>Whether the role is in the world of the battle it entered, while the battle stage lasts.</summary>
        bool InDragonVeinBattle(RoleState role)
        {
            DateTime end;
            return role.DragonVeinBattle != 0 && role.Union != null && role.Session != null && DragonVeinStage(m_server, out end) == DragonVeinBattleStage
                && role.MapId == DragonVeinBattleWorld(role.DragonVeinBattle);
        }

        void OnDragonWarLeaderCallGather(CDragonWarLeaderCallGatherMsg1228 msg)
        {
            if (!InDragonVeinBattle(Role) || !DragonVeinBattleLeader())
            {
                return;
            }
            var ret = new SDragonWarLeaderCallResultMsg1229();
            var called = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (DateTime.Now < Role.DragonVeinCallEnd)
                {
                    ret.callCd = (int)(Role.DragonVeinCallEnd - DateTime.Now).TotalMilliseconds;
                }
                else
                {
                    ret.callCd = Tables.Int(Tables.Row("dragonwar", DragonVeinBattleId(Role.DragonVeinBattle)), "comeon_cd");
                    Role.DragonVeinCallEnd = DateTime.Now.AddMilliseconds(ret.callCd);
                    called = Role.Union.Members.FindAll(member => member != Role && member.DragonVeinBattle == Role.DragonVeinBattle && InDragonVeinBattle(member));
                    called.ForEach(member => member.DragonVeinCalledBy = Role.Info.roleId);
                }
            }
            Send(1229, ret);
            SendToEach(called, 478, new SRoleDragonCallPlayerMsg478 { callRoleId = Role.Info.roleId, callRoleName = Role.Info.roleName });
        }

        /// <summary>A member answers its last call: it goes to the caller's place, if both are still in their battle.</summary>
        void OnDragonTranCallRole(CDragonTranCallRoleMsg479 msg)
        {
            RoleState caller = m_server.FindRole(msg.callRoleId);
            if (caller == null || msg.callRoleId != Role.DragonVeinCalledBy || !InDragonVeinBattle(Role) || !InDragonVeinBattle(caller)
                || caller.DragonVeinBattle != Role.DragonVeinBattle)
            {
                return;
            }
            Role.DragonVeinCalledBy = 0;
            Role.X = caller.X;
            Role.Y = caller.Y;
            var moved = new BFlushSpritePosMsg47 { spriteId = Role.Info.roleId, pos = new Vector2Msg { x = Role.X, y = Role.Y } };
            Send(47, moved);
            SendToOthers(47, moved);
        }

        /// <summary>The role felled the other side's member in its battle (HitUnionRival): a kill of its own and of its side, a death of
        /// the fallen's; both sides' members in the battle's world get the battle's falls as each sees them (491).</summary>
        void CountDragonVeinFall(RoleState fallen)
        {
            if (!InDragonVeinBattle(Role))
            {
                return;
            }
            var sent = new List<KeyValuePair<RoleState, BSendTopDragonPointsMsg491>>();
            lock (m_server.SocialLock)
            {
                foreach (RoleState role in new[] { Role, fallen })
                {
                    int[] count;
                    if (!m_server.DragonVeinFalls.TryGetValue((role.DragonVeinBattle, role), out count))
                    {
                        m_server.DragonVeinFalls[(role.DragonVeinBattle, role)] = count = new int[4];
                    }
                    count[role == Role ? 0 : 1]++;
                    // A kill lengthens the role's streak, its longest kept; a death ends it.
                    count[2] = role == Role ? count[2] + 1 : 0;
                    count[3] = Math.Max(count[3], count[2]);
                }
                foreach (RoleState role in m_server.Online().FindAll(r => r.DragonVeinBattle == Role.DragonVeinBattle && InDragonVeinBattle(r)))
                {
                    sent.Add(new KeyValuePair<RoleState, BSendTopDragonPointsMsg491>(role, DragonVeinFallsOf(role)));
                }
            }
            sent.ForEach(falls => falls.Key.Session.Send(491, falls.Value));
        }

        /// <summary>The falls in the role's battle as its side sees them (under SocialLock): its side's kills and the other's, its own
        /// kills and deaths. No assist is kept (a cast fells alone) and no column gives a fall's points, so both stay 0.</summary>
        BSendTopDragonPointsMsg491 DragonVeinFallsOf(RoleState role)
        {
            var falls = new BSendTopDragonPointsMsg491();
            foreach (KeyValuePair<(int, RoleState), int[]> count in m_server.DragonVeinFalls)
            {
                if (count.Key.Item1 != role.DragonVeinBattle)
                {
                    continue;
                }
                if (count.Key.Item2.Union == role.Union)
                {
                    falls.ownerKills += count.Value[0];
                }
                else
                {
                    falls.enemyKills += count.Value[0];
                }
                if (count.Key.Item2 == role)
                {
                    falls.killNum = count.Value[0];
                    falls.deadNum = count.Value[1];
                }
            }
            return falls;
        }

        /// <summary>E_DragonVeinTerritoryCaptureStatus's ToAttack and ToDefend, a side of a battle's report.</summary>
        const int DragonVeinAttackReport = 1;
        const int DragonVeinDefenceReport = 2;

        /// <summary>The battles as their stage ends (under SocialLock): a territory's attacker wins it with more members in its
        /// battle's world than its holder has there, and holds it; each side's result is its last battle. Both sides' members
        /// leave their battles, those in a battle's world to be sent out with the battle's result.</summary>
        static void SettleDragonVeinBattles(StandInServer server, List<KeyValuePair<RoleState, SSendDragonMvpMsg493>> sentOut)
        {
            server.DragonVeinResults.Clear();
            foreach (KeyValuePair<int, Dictionary<UnionState, int>> bids in server.DragonVeinBids)
            {
                UnionState attacker = TopBidder(bids.Value);
                if (attacker == null)
                {
                    continue;
                }
                int world = DragonVeinBattleWorld(bids.Key);
                UnionState holder;
                server.DragonVeinHolders.TryGetValue(bids.Key, out holder);
                Func<UnionState, int> present = union => union == null ? 0 : union.Members.FindAll(m => m.Session != null && m.MapId == world && m.DragonVeinBattle == bids.Key).Count;
                bool won = present(attacker) > present(holder);
                List<RoleState> fighters = new[] { attacker, holder }.Where(side => side != null).SelectMany(side => side.Members)
                    .Where(m => m.DragonVeinBattle == bids.Key).ToList();
                if (won)
                {
                    server.DragonVeinHolders[bids.Key] = attacker;
                }
                foreach (UnionState side in new[] { attacker, holder })
                {
                    if (side != null)
                    {
                        Dictionary<int, int[]> results;
                        if (!server.DragonVeinResults.TryGetValue(side, out results))
                        {
                            server.DragonVeinResults[side] = results = new Dictionary<int, int[]>();
                        }
                        results[bids.Key] = new[] { won == (side == attacker) ? 1 : 0, side == attacker ? DragonVeinAttackReport : DragonVeinDefenceReport };
                        foreach (RoleState member in side.Members.FindAll(m => m.DragonVeinBattle == bids.Key))
                        {
                            member.DragonVeinBattle = 0;
                            member.DragonVeinSkillUses.Clear();
                            member.DragonVeinSkillEnds.Clear();
                            if (member.Session != null && member.MapId == world)
                            {
                                sentOut.Add(new KeyValuePair<RoleState, SSendDragonMvpMsg493>(member,
                                    DragonVeinResultOf(server, bids.Key, fighters, member, attacker, holder, won == (side == attacker))));
                            }
                        }
                    }
                }
            }
            server.DragonVeinFalls.Clear();
        }

        /// <summary>The battle's result as its member sees it (493, under SocialLock), from its members' falls: its MVP the one with
        /// the most kills (the first on a tie), each side's members with the most kills and the longest streak where any felled
        /// one, the member's own counts. Assists and points stay 0, as in 491 (nothing counts them), so no one leads their lists;
        /// the side's report gives no reward, so neither does the result.</summary>
        static SSendDragonMvpMsg493 DragonVeinResultOf(StandInServer server, int captureId, List<RoleState> fighters, RoleState member,
            UnionState attacker, UnionState holder, bool won)
        {
            Func<RoleState, int[]> falls = role =>
            {
                int[] count;
                return server.DragonVeinFalls.TryGetValue((captureId, role), out count) ? count : new int[4];
            };
            List<RoleState> ranks = fighters.OrderByDescending(role => falls(role)[0]).ToList();
            Func<RoleState, DragonRoleInfo> info = role => new DragonRoleInfo { roleId = role.Info.roleId, name = role.Info.roleName,
                career = role.Info.careerId, camp = role.Info.camp, unionName = role.Union.Name, compower = role.Info.battlePower,
                sex = role.Info.sex, avatar = role.Info.avatar ?? new Avatar(), killNum = falls(role)[0], deadNum = falls(role)[1],
                contKillNum = falls(role)[3], rank = ranks.IndexOf(role) + 1, unionId = role.Union.Id };
            var result = new SSendDragonMvpMsg493 { mvpInfo = info(ranks[0]), ownerInfo = info(member), attackUnionName = attacker.Name,
                defendUnionName = holder != null ? holder.Name : "", isWin = won ? 1 : 0 };
            foreach (UnionState side in new[] { attacker, holder })
            {
                List<RoleState> ours = ranks.FindAll(role => role.Union == side);
                Func<int, IEnumerable<DragonRoleInfo>> most = index =>
                {
                    int best = ours.Select(role => falls(role)[index]).DefaultIfEmpty().Max();
                    return ours.Where(role => best > 0 && falls(role)[index] == best).Select(info);
                };
                result.killMost.AddRange(most(0));
                result.contKillMost.AddRange(most(3));
            }
            return result;
        }
    }
}
