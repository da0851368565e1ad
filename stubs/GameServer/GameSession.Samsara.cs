// Stand-in of the game's servers: the samsara mirrors (the mirror table): the role's progress, the day's reward of the
// mirror it stands at, a passed mirror's first reward (its level row's box), and a challenge of the next mirror, fought
// against the mirror's boss in the mirror's world. The
// summon window's helpers of a mirror are the other members of the role's started dragon team (CRequestDragonGroupHelpMsg961
// -> SDragonGroupHelpListMsg962, with the team's name; none without one); those chosen for a challenge get the mirror's
// help_reward when it is passed.
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first mirror (the client's SamsaraLevelData.nSamsaraLevelStartID).</summary>
        const int FirstMirror = 44000001;
        /// <summary>The client's reward types of a mirror's first reward and of the day's reward (ESamsaraRewardType), and its day
        /// reward states (EDayRewardState).</summary>
        const int FirstReward = 1;
        const int DayReward = 2;
        const int RewardCanReceive = 1;
        const int RewardReceived = 2;
        /// <summary>The sprite id of a mirror's boss in its world, and the boss (a monster row).</summary>
        public const int MirrorBossSprite = 740001;
        public const int MirrorBoss = 40000131;

        /// <summary>The role's mirrors on entering (the samsara window and its red point read them).</summary>
        void EnteredSamsara()
        {
            OnMirrors(null);
        }

        /// <summary>
        /// The role's mirrors: the last one passed (0 none), the passed ones whose first reward is not taken, the day's reward of
        /// the first mirror, taken today or not.
        /// </summary>
        void OnMirrors(CRequestMirrorInstanceMsg955 msg)
        {
            var ret = new SResponseMirrorInstanceMsg956();
            ret.maxOpenMirrorId = Role.SamsaraPassed;
            ret.currMirrorId = Role.SamsaraPassed;
            ret.canRewardMirrorIds.AddRange(Role.SamsaraFirstRewards);
            ret.dayRewardId = FirstMirror;
            ret.dayRewardState = Role.SamsaraRewardDay == Today() ? RewardReceived : RewardCanReceive;
            Send(956, ret);
        }

        /// <summary>
        /// The day's reward: the daily_reward items of its mirror go to the bag, once a day; a passed mirror's first reward: its
        /// first_reward items, once.
        /// </summary>
        void OnMirrorReward(CRewardMirrorInstanceMsg957 msg)
        {
            var ret = new SRewardMirrorInstanceResultMsg958();
            ret.rewardType = msg.rewardType;
            ret.rewardMirrorId = msg.rewardMirrorId;
            ret.dayRewardId = FirstMirror;
            if (msg.rewardType == FirstReward)
            {
                ret.result = Role.SamsaraFirstRewards.Remove(msg.rewardMirrorId);
                if (ret.result)
                {
                    GiveItems(Tables.Row("mirror", msg.rewardMirrorId)["first_reward"]);
                }
            }
            else if (msg.rewardType == DayReward && Role.SamsaraRewardDay != Today())
            {
                ret.result = true;
                Role.SamsaraRewardDay = Today();
                GiveItems(Tables.Row("mirror", FirstMirror)["daily_reward"]);
            }
            ret.dayRewardState = Role.SamsaraRewardDay == Today() ? RewardReceived : RewardCanReceive;
            Send(958, ret);
        }

        /// <summary>
        /// A challenge of the mirror after the last one passed (ids follow each other), whose level_need the role's level
        /// reaches: the result, then the role fights the mirror's boss in its world (world_id; its progress 965 on arriving).
        /// The boss's fall passes the mirror (967; a first_reward of its row waits for the role's box, 957) and gives each chosen helper the
        /// row's help_reward (116); a role whose power is below the mirror's
        /// fight loses it at its first cast (967 false); else the result is false.
        /// </summary>
        void OnStartMirror(CStartMirrorInstanceMsg963 msg)
        {
            Dictionary<string, string> row = Tables.Row("mirror", msg.mirrorId);
            var ret = new SStartMirrorInstanceResultMsg964();
            ret.result = row != null && msg.mirrorId == (Role.SamsaraPassed == 0 ? FirstMirror : Role.SamsaraPassed + 1)
                && Role.Info.level >= Tables.Int(row, "level_need");
            Send(964, ret);
            if (!ret.result)
            {
                return;
            }
            // The chosen helpers (helpRoleIds, the first help_num of them): online members of the role's started dragon team.
            List<RoleState> helpers = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                if (team != null && team.Started)
                {
                    helpers = team.Members().FindAll(m => m != Role && m.Session != null && msg.helpRoleIds.Take(Tables.Int(row, "help_num")).Contains(m.Info.roleId));
                }
            }
            AdventureFight fight = MirrorFight(Tables.Int(row, "world_id"));
            fight.Shown = session =>
            {
                var progress = new SUpdateMirrorInstanceProgressMsg965();
                progress.mirrorId = msg.mirrorId;
                progress.lastTime = Tables.Int(row, "time_limited");
                progress.bossId = MirrorBoss;
                progress.bossName = MirrorBossName();
                session.Send(965, progress);
            };
            System.DateTime start = System.DateTime.UtcNow;
            fight.Won = session =>
            {
                session.Role.SamsaraPassed = msg.mirrorId;
                if (!string.IsNullOrEmpty(row["first_reward"]))
                {
                    session.Role.SamsaraFirstRewards.Add(msg.mirrorId);
                }
                var end = new SMirrorInstanceEndMsg967();
                end.result = true;
                end.mirrorId = msg.mirrorId;
                end.useTime = end.bestTime = (int)(System.DateTime.UtcNow - start).TotalMilliseconds;
                session.Send(967, end);
                foreach (RoleState helper in helpers)
                {
                    helper.Session?.GiveItems(row["help_reward"]);
                }
            };
            // A role whose power is below the mirror's fight is the weaker side: it loses.
            fight.Weaker = session => session.Role.Info.battlePower < Tables.Int(row, "fight");
            fight.Lost = session => session.Send(967, new SMirrorInstanceEndMsg967 { result = false, mirrorId = msg.mirrorId, useTime = (int)(System.DateTime.UtcNow - start).TotalMilliseconds });
            EnterFight(fight);
        }

        /// <summary>A mirror's fight in its world: its boss stands a few steps from the entry.</summary>
        AdventureFight MirrorFight(int mapId)
        {
            var fight = new AdventureFight();
            fight.MapId = mapId;
            fight.BossSprite = MirrorBossSprite;
            fight.BossMonster = MirrorBoss;
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            return fight;
        }

        /// <summary>The mirror boss's name, its monster row's.</summary>
        static string MirrorBossName()
        {
            return Tables.Row("txtdata", Tables.Int(Tables.Row("monster", MirrorBoss), "name_id"))["txt"];
        }

        /// <summary>A reward ("item:count,…") into the bag, as the end of a mirror's fight or a race lists it.</summary>
        List<AtInstanceDropItems> DropReward(string reward)
        {
            var items = new List<AtInstanceDropItems>();
            foreach (int[] item in Tables.Costs(reward))
            {
                items.Add(new AtInstanceDropItems { itemId = item[0], num = item[1] });
            }
            GiveItems(reward);
            return items;
        }

        void OnSamsaraHelpers(CRequestDragonGroupHelpMsg961 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDragonGroupHelpListMsg962();
            ret.mirrorId = msg.mirrorId;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                if (team != null && team.Started)
                {
                    ret.groupName = team.Name;
                    foreach (RoleState member in team.Members().FindAll(m => m != Role))
                    {
                        ret.roleHelper.Add(new DragonGroupHelper { roleId = member.Info.roleId, level = member.Info.level, peakLevel = member.Info.peakLevel, name = member.Info.roleName,
                            campId = member.Info.camp, sex = member.Info.sex, carrer = member.Info.careerId, battlePower = member.Info.battlePower, unionName = "", isDragonLeader = member == team.Leader });
                    }
                }
            }
            Send(962, ret);
        }
    }
}
