// Stand-in of the game's servers: field bosses. The bosses of the fieldboss table stand in their scenes, each role with
// its own (as the wolves of the combat part); the window asks for them (CWorldBossListMsg1190 -> SWorldBossListMsg1191:
// each boss's hit points and who killed it, and the server's level, the highest of its roles). A role walks to one and
// fights it there (the damage done to it by union: CWorldBossUnionHurtList1187 -> SWorldBossUnionHurtList1188); at its
// fall it gives its experience and its award_show items.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The sprite id of the first field boss; the others follow in the table's order.</summary>
        public const int FieldBossSprite = 710001;

        /// <summary>The field bosses that stand in the role's map.</summary>
        List<AdventureFight> FieldFights()
        {
            var fights = new List<AdventureFight>();
            List<Dictionary<string, string>> rows = Tables.Rows("fieldboss");
            for (int i = 0; i < rows.Count; i++)
            {
                if (Tables.Int(rows[i], "boss_scene") != Role.MapId)
                {
                    continue;
                }
                string[] place = rows[i]["boss_coord"].Split(',');
                var fight = new AdventureFight();
                fight.MapId = Role.MapId;
                fight.BossSprite = FieldBossSprite + i;
                fight.BossMonster = Tables.Int(rows[i], "boss_id");
                fight.X = int.Parse(place[0]);
                fight.Y = int.Parse(place[2]);
                fight.MaxHp = MonsterMaxHp;
                Dictionary<string, string> row = rows[i];
                fight.Won = session =>
                {
                    session.AddExp(MonsterExp);
                    // Its award_show ("place:item,…"), an item each, into the bag.
                    foreach (string award in row["award_show"].Split(','))
                    {
                        session.GiveItem(int.Parse(award.Split(':')[1]), 1);
                    }
                };
                fights.Add(fight);
            }
            return fights;
        }

        void OnWorldBossList(CWorldBossListMsg1190 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SWorldBossListMsg1191();
            ret.serverLevel = 0;
            foreach (LoginRoleInfo role in m_server.Roles())
            {
                ret.serverLevel = System.Math.Max(ret.serverLevel, role.level);
            }
            List<Dictionary<string, string>> rows = Tables.Rows("fieldboss");
            for (int i = 0; i < rows.Count; i++)
            {
                var boss = new WorldBossInfo();
                boss.bossId = Tables.Int(rows[i], "boss_id");
                boss.maxHp = MonsterMaxHp;
                boss.hp = Role.MonsterHp(FieldBossSprite + i, MonsterMaxHp);
                boss.killMonsterRoleName = boss.hp == 0 ? Role.Info.roleName : "";
                ret.info.Add(boss);
            }
            Send(1191, ret);
        }
    
        /// <summary>The damage done to a field boss the role fights, by union: the role's own (its union's, or none).</summary>
        void OnWorldBossUnionHurtList(CWorldBossUnionHurtList1187 msg)
        {
            int index = msg.monsterId - FieldBossSprite;
            if (Role == null || index < 0 || index >= Tables.Rows("fieldboss").Count)
            {
                return;
            }
            var ret = new SWorldBossUnionHurtList1188();
            ret.monsterId = msg.monsterId;
            ret.worldId = msg.worldId;
            var hurt = new WorldBossUnionInfo();
            hurt.rank = 1;
            hurt.unionName = Role.Union != null ? Role.Union.Name : "";
            hurt.unionId = Role.Union != null ? Role.Union.Id : 0;
            hurt.hurtValue = MonsterMaxHp - Role.MonsterHp(msg.monsterId, MonsterMaxHp);
            ret.infos.Add(hurt);
            Send(1188, ret);
        }
    }
}
