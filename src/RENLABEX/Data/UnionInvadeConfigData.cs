/*
 * Holds the single unionattack_config row: a limit number, timings, skill costs, cost types and
 * ratios, reward displays and panel colors for each rank. Get caches that row in a static field
 * once a lookup succeeds. The nested converter parses the panel_display column into
 * UnionInvadeDisplayData entries while the table loads.
 */
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("unionattack_config")]
    public class UnionInvadeConfigData : AData<UnionInvadeConfigData>
    {
        public static int nUnionInvadeConfigDataId = 47010001;
        /// <summary>
        /// Filled by Get. While the lookup fails, it stays null and Get retries on each call.
        /// </summary>
        public static UnionInvadeConfigData aData = null;

        [ADataAttribute.ParamProperty("limit_num")]
        public int limit_num;
        [ADataAttribute.ParamProperty("prepare_time")]
        public int prepare_time;
        [ADataAttribute.ParamProperty("attack_skill_cost")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] attack_skill_cost = null;
        [ADataAttribute.ParamProperty("defence_skill_cost")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] defence_skill_cost;
        [ADataAttribute.ParamProperty("boss_skill_cost")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] boss_skill_cost;
        [ADataAttribute.ParamProperty("defence_skill_cd")]
        public int defence_skill_cd;
        [ADataAttribute.ParamProperty("totle_time")]
        public int totle_time;
        [ADataAttribute.ParamProperty("attack_skill_cost_type")]
        public int attack_skill_cost_type;
        [ADataAttribute.ParamProperty("defence_skill_cost_type")]
        public int defence_skill_cost_type;
        [ADataAttribute.ParamProperty("boss_skill_cost_type")]
        public int boss_skill_cost_type;
        [ADataAttribute.ParamProperty("attack_skill_ratio")]
        public int attack_skill_ratio;
        [ADataAttribute.ParamProperty("boss_skill_ratio")]
        public int boss_skill_ratio;
        [ADataAttribute.ParamProperty("attack_showreward")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] attack_showreward;
        [ADataAttribute.ParamProperty("defence_showreward")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] defence_showreward;
        [ADataAttribute.ParamProperty("panel_display")]
        [ConvertUnionInvadeDisplayData]
        public List<UnionInvadeDisplayData> panel_display;
        [ADataAttribute.ParamProperty("boss_showreward")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] boss_showreward;

        /// <summary>
        /// Reads the row with id nUnionInvadeConfigDataId from the loaded table; callers get null
        /// while that row is absent.
        /// </summary>
        public static UnionInvadeConfigData Get()
        {
            if (aData == null)
            {
                AData<UnionInvadeConfigData>.Dict.TryGetValue(nUnionInvadeConfigDataId, out aData);
            }
            return aData;
        }

        private class ConvertUnionInvadeDisplayData : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Entries are separated by ';', and each must hold exactly four ':'-separated fields:
            /// top color, bottom color, rank text id and rank background id, as in
            /// "255,128,0:0,0,0:12:34".
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<UnionInvadeDisplayData> panel_display;
                if (_Val.GetType() == typeof(string))
                {
                    panel_display = new List<UnionInvadeDisplayData>();
                    string[] str_display = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string temp_display in str_display)
                    {
                        string[] ttt_display = temp_display.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // One malformed entry logs an error and returns with _Obj still null,
                        // which discards every entry parsed before it.
                        if (ttt_display.Length != 4)
                        {
                            LiteCommon.BLog.E(this, "配错表了");
                            return;
                        }

                        UnionInvadeDisplayData aUnionInvadeDisplayData = new UnionInvadeDisplayData();
                        string[] unionTopColor = ttt_display[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        string[] unionBottomColor = ttt_display[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Both colors are set only when each has exactly three components;
                        // otherwise both keep their white default.
                        if (unionTopColor.Length == 3 && unionBottomColor.Length == 3)
                        {
                            int[] intarry = new int[3];
                            for (int i = 0; i < 3; ++i)
                            {
                                int.TryParse(unionTopColor[i], out intarry[i]);
                            }

                            // Components are 0 to 255 integers scaled to 0 to 1, so "255,128,0"
                            // gives about (1, 0.502, 0). A component that is not numeric becomes
                            // 0.
                            aUnionInvadeDisplayData.unionNameUpColor = new Color((float)intarry[0] / 255f, (float)intarry[1] / 255f, (float)intarry[2] / 255f);

                            int[] intarry2 = new int[3];
                            for (int i = 0; i < 3; ++i)
                            {
                                int.TryParse(unionBottomColor[i], out intarry2[i]);
                            }

                            aUnionInvadeDisplayData.unionNameBottomColor = new Color((float)intarry2[0] / 255f, (float)intarry2[1] / 255f, (float)intarry2[2] / 255f);
                        }
                        // These ids are parsed even when the colors were skipped, and text that
                        // fails to parse leaves 0.
                        int.TryParse(ttt_display[2], out aUnionInvadeDisplayData.unionWorldBossRankTxtId);
                        int.TryParse(ttt_display[3], out aUnionInvadeDisplayData.unionWorldBossRankBgId);
                        panel_display.Add(aUnionInvadeDisplayData);
                    }
                    // A value that is not a string never reaches this line, so in that case _Obj
                    // stays null.
                    _Obj = panel_display;
                }
            }
        }
    }

    /// <summary>
    /// Display settings for one rank row of the panel. By default both ids are 0 and both name
    /// colors are white.
    /// </summary>
    public class UnionInvadeDisplayData
    {
        public int unionWorldBossRankTxtId = 0;
        public int unionWorldBossRankBgId = 0;
        public Color unionNameUpColor = Color.white;
        public Color unionNameBottomColor = Color.white;
    }
}
