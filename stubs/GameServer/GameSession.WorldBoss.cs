// Stand-in of the game's servers: the world boss (worldboss_config 44000001), open at any time. The window asks for the
// ranks of the fights before (CBigBossMainUiInfoMsg1564 -> SBigBossMainUiInfoMsg1565: the server's roles by their most
// damage, and their unions); a challenge (CBigBossJoinFightInfoMsg1566) sends the role to the boss's map, where it is
// told the fight (SBigBossJoinFightInfoMsg1567) and its damage rank (CBigBossRoleListMsg1560 -> SBigBossRoleResultListMsg1561);
// a boost (CBigBossEmboldenFightInfoMsg1568) takes its cost from the bag (SBigBossEmboldenFightInfoMsg1569) and raises the
// role's hits on the boss by world_boss_buff_show percent; at the boss's
// fall the role gets its reward (SBigBossRewardUiInfoMsg1570, the item into the bag).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int WorldBossConfig = 44000001;
        public const int WorldBossSprite = 720001;

        /// <summary>The server's roles that fought the world boss, by their most damage (the role's fight now counts).</summary>
        List<RoleBigBossFightInfo> WorldBossRanks(int hurtNow)
        {
            var ranks = new List<RoleBigBossFightInfo>();
            foreach (LoginRoleInfo info in m_server.Roles())
            {
                RoleState role = m_server.FindRole(info.roleId);
                int hurt = role == Role ? System.Math.Max(role.WorldBossHurt, hurtNow) : role == null ? 0 : role.WorldBossHurt;
                if (hurt > 0)
                {
                    var rank = new RoleBigBossFightInfo();
                    rank.roleId = info.roleId;
                    rank.roleName = info.roleName;
                    rank.hurtValue = hurt;
                    rank.unionId = role.Union != null ? role.Union.Id : 0;
                    ranks.Add(rank);
                }
            }
            ranks.Sort((a, b) => b.hurtValue.CompareTo(a.hurtValue));
            for (int i = 0; i < ranks.Count; i++)
            {
                ranks[i].rank = i + 1;
            }
            return ranks;
        }

        /// <summary>The unions of the ranked roles, by their members' damage (named by the union).</summary>
        List<RoleBigBossFightInfo> WorldBossUnionRanks(List<RoleBigBossFightInfo> roles)
        {
            var unions = new List<RoleBigBossFightInfo>();
            foreach (RoleBigBossFightInfo role in roles)
            {
                RoleState state = m_server.FindRole(role.roleId);
                if (state.Union == null)
                {
                    continue;
                }
                RoleBigBossFightInfo union = unions.Find(u => u.unionId == state.Union.Id);
                if (union == null)
                {
                    union = new RoleBigBossFightInfo();
                    union.unionId = state.Union.Id;
                    union.roleName = state.Union.Name;
                    unions.Add(union);
                }
                union.hurtValue += role.hurtValue;
            }
            unions.Sort((a, b) => b.hurtValue.CompareTo(a.hurtValue));
            for (int i = 0; i < unions.Count; i++)
            {
                unions[i].rank = i + 1;
            }
            return unions;
        }

        int WorldBossHurtNow()
        {
            return Role.BossFight != null && Role.BossFight.BossSprite == WorldBossSprite ? MonsterMaxHp - Role.MonsterHp(WorldBossSprite, MonsterMaxHp) : 0;
        }

        /// <summary>A page of the ranks (E_WorldBossRankType: 1 the roles, 2 their unions).</summary>
        void OnWorldBossRanks(CBigBossMainUiInfoMsg1564 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SBigBossMainUiInfoMsg1565();
            ret.type = msg.type;
            List<RoleBigBossFightInfo> ranks = msg.type == 1 ? WorldBossRanks(0) : WorldBossUnionRanks(WorldBossRanks(0));
            for (int i = msg.startIndex; i < msg.endIndex && i < ranks.Count; i++)
            {
                (msg.type == 1 ? ret.rinfo : ret.uinfo).Add(ranks[i]);
            }
            Send(1565, ret);
        }

        void OnWorldBossJoin(CBigBossJoinFightInfoMsg1566 msg)
        {
            Dictionary<string, string> config = Tables.Row("worldboss_config", WorldBossConfig);
            if (Role == null || config == null || Role.BossFight != null)
            {
                return;
            }
            Role.WorldBossBoosts = 0;
            bool told = false;
            var fight = new AdventureFight();
            fight.MapId = int.Parse(config["world_boss_map_id"].Split(',')[0]);
            fight.BossSprite = WorldBossSprite;
            fight.BossMonster = Tables.Int(config, "world_boss_id");
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Hit = session => session.BoostedHit(session.Role.WorldBossBoosts * Tables.Int(config, "world_boss_buff_show"));
            fight.Shown = session =>
            {
                if (!told)
                {
                    told = true;
                    var join = new SBigBossJoinFightInfoMsg1567();
                    join.id = WorldBossSprite;
                    join.hp = (float)session.Role.MonsterHp(WorldBossSprite, MonsterMaxHp) / MonsterMaxHp;
                    join.emboldenCount = session.Role.WorldBossBoosts;
                    session.Send(1567, join);
                }
                var hp = new SBigBossHpInfoMsg1557();
                hp.hp = (float)session.Role.MonsterHp(WorldBossSprite, MonsterMaxHp) / MonsterMaxHp;
                session.Send(1557, hp);
            };
            fight.Won = session =>
            {
                int hurt = session.WorldBossHurtNow();
                var reward = new SBigBossRewardUiInfoMsg1570();
                reward.rinfo.AddRange(session.WorldBossRanks(hurt));
                reward.uinfo.AddRange(session.WorldBossUnionRanks(reward.rinfo));
                // The first of the ranks shown, and the role's own places.
                LoginRoleInfo first = session.m_server.FindRole(reward.rinfo[0].roleId).Info;
                reward.info = new RoleShowInfo();
                reward.info.spriteId = first.roleId;
                reward.info.roleName = first.roleName;
                reward.info.careerId = first.careerId;
                reward.info.sex = first.sex;
                reward.info.level = first.level;
                reward.info.battlePower = first.battlePower;
                reward.info.avatar = first.avatar ?? new Avatar();
                reward.rinfo2 = reward.rinfo.Find(r => r.roleId == session.Role.Info.roleId);
                reward.uinfo2 = reward.uinfo.Find(u => session.Role.Union != null && u.unionId == session.Role.Union.Id);
                session.Role.WorldBossHurt = System.Math.Max(session.Role.WorldBossHurt, hurt);
                foreach (string item in config["personal_reward_show"].Split(','))
                {
                    var got = new openBoxItem();
                    got.itemId = int.Parse(item);
                    got.num = 1;
                    reward.rewards.Add(got);
                    session.GiveItem(got.itemId, got.num);
                }
                session.Send(1570, reward);
            };
            EnterFight(fight);
        }

        /// <summary>The role's damage rank in the fight now.</summary>
        void OnWorldBossRoleList(CBigBossRoleListMsg1560 msg)
        {
            if (Role == null || Role.BossFight == null || Role.BossFight.BossSprite != WorldBossSprite)
            {
                return;
            }
            var ret = new SBigBossRoleResultListMsg1561();
            ret.rinfo.AddRange(WorldBossRanks(WorldBossHurtNow()));
            Send(1561, ret);
        }

        /// <summary>A boost: the next one's cost (world_boss_attackprice "count,item:number;…") from the bag.</summary>
        void OnWorldBossBoost(CBigBossEmboldenFightInfoMsg1568 msg)
        {
            Dictionary<string, string> config = Tables.Row("worldboss_config", WorldBossConfig);
            if (Role == null || config == null || msg.emboldenCount != Role.WorldBossBoosts + 1)
            {
                return;
            }
            foreach (string price in config["world_boss_attackprice"].Split(';'))
            {
                string[] parts = price.Split(',');
                int[] cost = Tables.Costs(parts[1])[0];
                if (int.Parse(parts[0]) == msg.emboldenCount && Role.Count(cost[0]) >= cost[1])
                {
                    TakeItem(cost[0], cost[1]);
                    Role.WorldBossBoosts++;
                    var ret = new SBigBossEmboldenFightInfoMsg1569();
                    ret.emboldenCount = Role.WorldBossBoosts;
                    Send(1569, ret);
                }
            }
        }
    }
}
