// Stand-in of the game's servers: the cross-server battle (the client's Hieron). The window asks for its maps (2215 ->
// 2216: each row of cross_map open to the role's level, with the fights it rewards a day (reward_time), its bosses of cross_boss at full health (the combat part's monster hit points) and the role's
// fights there); going to a boss of a map enters it (2223 -> 2224, then the map's world by 93); leaving it (the
// client's instance quit, CQuitInstanceMsg424) brings the role back to the world's entry. The bosses stand nowhere:
// no fight with them is answered, so the log of the goods got there (2233 -> 2234) is empty.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A cross-server battle map's world type (E_WorldType.E_World_CrossBattle).</summary>
        const int CrossBattleWorld = 20;

        /// <summary>The goods the role got in the battle's maps: none, as no boss there is fought.</summary>
        void OnCrossBattleGoodsLogs(CRequHieronGoodsLogs2233 msg)
        {
            Send(2234, new SRespHieronGoodsLogs2234());
        }

        void OnCrossBattleMaps(CReqHieronInterface2215 msg)
        {
            var ret = new SRespHieronInterface2216();
            foreach (Dictionary<string, string> map in Tables.Rows("cross_map"))
            {
                if (Role == null || Tables.Int(map, "level_need") > Role.Info.level)
                {
                    continue;
                }
                var info = new HieronInfo { mapId = Tables.Int(map, "id"), maxCount = Tables.Int(map, "reward_time") };
                foreach (Dictionary<string, string> boss in Tables.Rows("cross_boss"))
                {
                    if (Tables.Int(boss, "layer") == info.mapId)
                    {
                        info.boosInfo.Add(new HieronBossInfo { bossId = Tables.Int(boss, "id"), bloodVolume = MonsterMaxHp, maxBloodVolume = MonsterMaxHp });
                    }
                }
                ret.hieronInfo.Add(info);
            }
            Send(2216, ret);
        }

        void OnEnterCrossBattle(CReqEnterHieron2223 msg)
        {
            Dictionary<string, string> map = Tables.Row("cross_map", msg.mapId);
            bool ok = Role != null && map != null && Tables.Int(map, "level_need") <= Role.Info.level;
            Send(2224, new SRespEnterHieron2224 { mapId = ok ? msg.mapId : 0 });
            if (ok)
            {
                Transfer(Tables.Int(map, "world_id"));
            }
        }

        /// <summary>A role in a cross-server battle map leaves it for the world's entry; false for a role elsewhere.</summary>
        bool QuitCrossBattle()
        {
            Dictionary<string, string> world = Role != null ? Tables.Row("world", Role.MapId) : null;
            if (world == null || Tables.Int(world, "world_type") != CrossBattleWorld)
            {
                return false;
            }
            Transfer(m_server.FirstMapId);
            return true;
        }
    }
}
