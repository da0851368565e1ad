// Stand-in of the game's servers: a union's funds and buildings. A member's donation (one of unionconfig's technical_study
// rows, a few a day) costs its coins and gives the member contribution and the union funds (the dragon vein's donation, the
// fourth row, its war funds); the chairman raises a
// building a level (unionbuilding_lv: the level's cost from the funds, the other buildings' levels it asks for), and the
// union rises to the level that all its buildings reached (a unionlevel row; the union window's level tip sends the
// chairman to the buildings).
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The coin type of the contribution a member earns (E_CoinType.Contribution).</summary>
        const int Contribution = 10;

        /// <summary>The coin type (E_CoinType) of a coin's item: its itembase subtype.</summary>
        static int CoinTypeOf(int itemId)
        {
            return Tables.Int(Tables.Row("itembase", itemId), "subtype");
        }

        /// <summary>The union's dynamic info (its funds) to its members in the world.</summary>
        void SendUnionFunds(UnionState union)
        {
            var dynamic = new SResponseUnionDynamicInfoMsg349();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                dynamic.dynamicInfo = UnionDetailOf(Role).unionDetailInfo.dynamicInfo;
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 349, dynamic);
        }

        static Dictionary<string, string> UnionConfig()
        {
            return Tables.Row("unionconfig", UnionConfigId);
        }

        void OnUnionDonate(CUnionTechnologyUpExp775 msg)
        {
            // A row "item,count,contribution,funds,name,icon" of technical_study; type n is the n-th. The rows from the fourth on
            // are the dragon vein's donations: priced by unionconfig's war_donation_price for the role's count of them (from
            // id - 1 on, the entry's price), not counted in technical_times, and their funds go to the union's war funds.
            string[] rows = UnionConfig()["technical_study"].Split(';');
            var ret = new SUnionTechnologyUpExp776();
            ret.type = msg.type;
            lock (m_server.SocialLock)
            {
                bool dragonVein = msg.type >= 4;
                if (Role.Union != null && msg.type >= 1 && msg.type <= rows.Length
                    && (dragonVein || Role.UnionDonations < Tables.Int(UnionConfig(), "technical_times")))
                {
                    string[] row = rows[msg.type - 1].Split(',');
                    int coinType = CoinTypeOf(int.Parse(row[0]));
                    int cost = int.Parse(row[1]);
                    if (dragonVein)
                    {
                        foreach (int[] price in Tables.Costs(UnionConfig()["war_donation_price"]))
                        {
                            if (Role.DragonVeinDonations >= price[0] - 1)
                            {
                                cost = price[1];
                            }
                        }
                    }
                    if (Role.Coin(coinType) >= cost)
                    {
                        AddCoin(coinType, -cost);
                        AddCoin(Contribution, int.Parse(row[2]));
                        if (dragonVein)
                        {
                            Role.Union.WarFunds += int.Parse(row[3]);
                            Role.DragonVeinDonations++;
                        }
                        else
                        {
                            Role.Union.Money += int.Parse(row[3]);
                            Role.UnionDonations++;
                        }
                        ret.result = true;
                    }
                }
                ret.count = Role.UnionDonations;
                ret.dragonCount = Role.DragonVeinDonations;
            }
            Send(776, ret);
            if (ret.result)
            {
                SendUnionFunds(Role.Union);
            }
        }

        /// <summary>The unionbuilding_lv row of the building's level, or null.</summary>
        static Dictionary<string, string> BuildingLevelRow(int buildId, int level)
        {
            return Tables.Rows("unionbuilding_lv").Find(row => Tables.Int(row, "architecture_id") == buildId && Tables.Int(row, "architecture_lv") == level);
        }

        static List<BuildInfo> BuildInfos(UnionState union)
        {
            var infos = new List<BuildInfo>();
            foreach (Dictionary<string, string> building in Tables.Rows("unionbuilding"))
            {
                var info = new BuildInfo();
                info.buildId = Tables.Int(building, "id");
                info.level = union.BuildingLevel(info.buildId);
                infos.Add(info);
            }
            return infos;
        }

        void OnUnionBuildUpLevel(CUnionBuildUpLevel780 msg)
        {
            var ret = new SUnionBuildUpLevel781();
            ret.buildId = msg.buildId;
            UnionState union = Role.Union;
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                Dictionary<string, string> building = Tables.Row("unionbuilding", msg.buildId);
                int level = union != null ? union.BuildingLevel(msg.buildId) : 0;
                Dictionary<string, string> row = BuildingLevelRow(msg.buildId, level);
                if (union != null && union.Members[0] == Role && building != null && row != null && msg.level == level + 1
                    && level < Tables.Int(building, "architecture_max_lv") && union.Money >= Tables.Int(row, "upgrade_consume")
                    && Tables.Costs(row["architecture_upgrade"].Replace(',', ':')).TrueForAll(need => union.BuildingLevel(need[0]) >= need[1]))
                {
                    union.Money -= Tables.Int(row, "upgrade_consume");
                    union.Buildings[msg.buildId] = level + 1;
                    members = union.Members.FindAll(member => member.Session != null);
                    ret.result = true;
                }
            }
            if (members != null)
            {
                SendUnionFunds(union);
                var levels = new SReponseUnionBaseMsg560();
                levels.unionId = union.Id;
                levels.buildInfo.AddRange(BuildInfos(union));
                SendToEach(members, 560, levels);
                int unionLevel = Tables.Rows("unionbuilding").ConvertAll(building => union.BuildingLevel(Tables.Int(building, "id"))).Min();
                if (unionLevel > union.Level)
                {
                    SetUnionLevel(unionLevel);
                }
            }
            Send(781, ret);
        }
    }
}
