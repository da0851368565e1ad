// Stand-in of the game's servers: the emblem fuse window's fuse and decompose. The lit star trays fused
// (CRequestFuseArmMsg1794) build the emblem of the skill_gad_build row whose points_combine trays are all lit, the one of
// the highest point_priority (its id, a skill_gad_data row): it goes into the emblem bag and those trays go out
// (SRequestFuseArmResultMsg1795 with the emblem and every tray). Emblems of the bag decomposed (CRequestEecomposeArmMsg1800:
// each an emblem and its count) leave it for their skill_gad_data decompose (a coin's item into its coin, 189; else the
// bag, 116) (SRequestEecomposeArmResultMsg1801 with the bag). The lit trays exchanged for essence
// (CRequestExchangeOfEssenceMsg1798) go out for their skill_gad_astrolabe item_refund_essence (the essence coin, 189)
// (SRequestExchangeOfEssenceResultMsg1799 with every tray; the client registers no 1799, CMoudlePlay.Create.cs:724-731, and
// takes the trays with the slots, 1802, as on entering). Else result false.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnFuseArm(CRequestFuseArmMsg1794 msg)
        {
            var ret = new SRequestFuseArmResultMsg1795();
            Dictionary<string, string> build = null;
            int[] points = null;
            foreach (Dictionary<string, string> row in Tables.Rows("skill_gad_build"))
            {
                int[] combine = Array.ConvertAll(row["points_combine"].Split(',', StringSplitOptions.RemoveEmptyEntries), int.Parse);
                int lit;
                if (combine.Length > 0 && Array.TrueForAll(combine, point => Role.StarTrays.TryGetValue(point, out lit) && lit > 0)
                    && (build == null || Tables.Int(row, "point_priority") > Tables.Int(build, "point_priority")))
                {
                    build = row;
                    points = combine;
                }
            }
            ret.result = build != null && Tables.Row("skill_gad_data", Tables.Int(build, "id")) != null;
            if (ret.result)
            {
                Role.ArmBag.Add(Tables.Int(build, "id"));
                ret.armIds.Add(Tables.Int(build, "id"));
                Array.ForEach(points, point => Role.StarTrays.Remove(point));
            }
            ret.stars.AddRange(StarTrays());
            Send(1795, ret);
        }

        void OnEecomposeArm(CRequestEecomposeArmMsg1800 msg)
        {
            var ret = new SRequestEecomposeArmResultMsg1801();
            ret.result = msg.infos.Count > 0 && msg.infos.TrueForAll(info => info.value > 0 && Role.ArmBag.FindAll(arm => arm == info.key).Count >= info.value);
            if (ret.result)
            {
                foreach (IntIntKeyVal info in msg.infos)
                {
                    for (int i = 0; i < info.value; i++)
                    {
                        Role.ArmBag.Remove(info.key);
                        foreach (int[] item in Tables.Costs(Tables.Row("skill_gad_data", info.key)["decompose"]))
                        {
                            Dictionary<string, string> row = Tables.Row("itembase", item[0]);
                            if (row != null && Tables.Int(row, "type") == CoinItemType)
                            {
                                AddCoin(Tables.Int(row, "subtype"), item[1]);
                            }
                            else
                            {
                                GiveItem(item[0], item[1]);
                            }
                        }
                    }
                }
                ret.infos.AddRange(msg.infos);
            }
            ret.armBags.AddRange(Role.ArmBag);
            Send(1801, ret);
        }

        void OnExchangeOfEssence(CRequestExchangeOfEssenceMsg1798 msg)
        {
            var ret = new SRequestExchangeOfEssenceResultMsg1799();
            List<int> lit = new List<int>(Role.StarTrays.Keys).FindAll(point => Role.StarTrays[point] > 0);
            ret.result = lit.Count > 0;
            foreach (int point in lit)
            {
                Role.StarTrays.Remove(point);
                GiveItems(Tables.Row("skill_gad_astrolabe", point)["item_refund_essence"]);
            }
            ret.infos.AddRange(StarTrays());
            Send(1799, ret);
            EnteredSkillArms();
        }
    }
}
