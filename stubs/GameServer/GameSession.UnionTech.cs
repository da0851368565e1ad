// Stand-in of the game's servers: the union technologies a member learns (technology, technology_lv), sent when the role
// is in a union; learning a technology's next level takes its cost (technology_notes) from the member's coins when the
// union's buildings reach the level's technology_library.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The technologies the session's role learned (1408).</summary>
        static void SendTechnologies(GameSession session)
        {
            var list = new SUnionPropListMsg1408();
            foreach (KeyValuePair<int, int> tech in session.Role.UnionTechs)
            {
                list.unionTechnologyInfo.Add(TechnologyInfo(tech.Key, tech.Value));
            }
            session.Send(1408, list);
        }

        static UnionTechnologyInfo TechnologyInfo(int techId, int levelRow)
        {
            var info = new UnionTechnologyInfo();
            info.technologyId = techId;
            info.level = levelRow;
            return info;
        }

        void OnLearnUnionTechnology(CUnionPropUpLevelMsg1409 msg)
        {
            // The next level's row: the technology's first (duiyingjineng_index), else the learned row's technology_next.
            Dictionary<string, string> tech = Tables.Row("technology", msg.technology);
            int learned;
            Role.UnionTechs.TryGetValue(msg.technology, out learned);
            Dictionary<string, string> next = tech == null ? null
                : Tables.Row("technology_lv", learned == 0 ? Tables.Int(tech, "duiyingjineng_index") : Tables.Int(Tables.Row("technology_lv", learned), "technology_next"));
            var ret = new SUnionPropUpLevelResultMsg1410();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                List<int[]> costs = next != null ? Tables.Costs(next["technology_notes"]) : null;
                if (union != null && next != null
                    && Tables.Costs(next["technology_library"].Replace(',', ':')).TrueForAll(need => union.BuildingLevel(need[0]) >= need[1])
                    && costs.TrueForAll(cost => Role.Coin(CoinTypeOf(cost[0])) >= cost[1]))
                {
                    foreach (int[] cost in costs)
                    {
                        AddCoin(CoinTypeOf(cost[0]), -cost[1]);
                    }
                    Role.UnionTechs[msg.technology] = Tables.Int(next, "id");
                    ret.result = true;
                    ret.unionTechnologyInfo = TechnologyInfo(msg.technology, Tables.Int(next, "id"));
                }
            }
            Send(1410, ret);
        }
    }
}
