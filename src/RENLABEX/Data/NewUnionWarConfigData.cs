/*
 * Holds the single configuration row of the moba_config table and exposes it through GetData,
 * which looks up a fixed id in Dict and caches the row in a static field. Most columns map
 * straight to fields, and several go through array or dictionary converters. Three client-side
 * properties reshape raw strings on every read: the two crystal base strings become Vector3
 * positions, and the monster health multiplier pairs become id and float pairs.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using System.Linq;

namespace RENLABEX.Data
{
    [CSVData("moba_config")]
    [Serializable]
    public class NewUnionWarConfigData : AData<NewUnionWarConfigData>
    {
        /// <summary>
        /// 固定死的ID:
        /// </summary>
        private const int New_UNIONWAR_CONFIG_DATA_ID = 75001000;

        [ParamProperty("crystal_base_l")]
        public string crystal_base_l;
        [ParamProperty("crystal_base_r")]
        public string crystal_base_r;

        [ParamProperty("space_constraints")]
        public int space_constraints;
        [ParamProperty("revive_range")]
        public int revive_range;
        [ParamProperty("unionclearingtag")]
        [ConvertIntArrayProperty]
        public int[] unionclearingtag;
        [ParamProperty("resurrection_cd")]
        public int resurrection_cd;
        [ParamProperty("leave_countdown")]
        public int leave_countdown;
        /// <summary>
        /// Bound to the countdown_monster column; the field name differs from the column name, so
        /// search by the column name when tracing this value back to the table.
        /// </summary>
        [ParamProperty("countdown_monster")]
        [ConvertIntArrayProperty]
        public int[] arrShowCountDownMonsterIds;
        
        /// <summary>
        /// The ParamProperty strings must match the table header, so they keep the iocn spelling
        /// while two of these three field names spell icon.
        /// </summary>
        [ParamProperty("fighting_money_iocn")]
        public int fighting_money_icon;
        [ParamProperty("integral_money_iocn")]
        public int integral_money_icon;
        [ParamProperty("personal_money_iocn")]
        public int personal_money_iocn;

        [ParamProperty("rich_poor")]
        [ConvertIntArrayProperty]
        public int[] rich_poor;

        [ParamProperty("store_type")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> dicBattleShopConfig;

        [ParamProperty("unionstime")]
        public int unionstime;
        [ParamProperty("start_countdown")]
        public int start_countdown;
        ///水晶大炮从出现到结束动画播完的总的时间
        [ParamProperty("end_countdown")]
        public int end_countdown;

        [ParamProperty("countdown_appear_time")]
        public int countdown_appear_time;

        ///安全时间 用于副本预进入 廉价偷水晶的保护时间
        [ParamProperty("security_time")]
        public int security_time;
        ///警告时间
        [ParamProperty("warning_time")]
        public int warning_time;
        ///阵营队伍倍率(队伍积分加成)
        [ParamProperty("team_that")]
        public int team_that;
        /// <summary>
        /// 副本内怪物血量随玩家数量的增加倍率(ID是num就是怪物数量  文本就是系数)
        /// </summary>
        [ParamProperty("monster_article_blood_multiple")]
        [ConvertIdAndStringValue]
        public IdAndStringValue[] monster_article_blood_multiple;

        [ParamProperty("buff_tower")]
        [ConvertIntArrayProperty]
        public int[] buff_tower;

        [ParamProperty("tower_buff1")]
        public int tower_buff1;
        [ParamProperty("tower_buff2")]
        public int tower_buff2;
        [ParamProperty("personal_buy_skill")]
        public int personal_buy_skill;

        /// <summary>
        /// Cached row; it stays null until a lookup succeeds, so a missing row is searched for
        /// again on every GetData call.
        /// </summary>
        private static NewUnionWarConfigData _configData;
        /// <summary>
        /// Returns the cached row if there is one, otherwise tries Dict with the fixed id; when the
        /// row is absent it returns null and leaves the cache empty.
        /// </summary>
        public static NewUnionWarConfigData GetData()
        {
            if (_configData == null)
            {
                Dict.TryGetValue(New_UNIONWAR_CONFIG_DATA_ID, out _configData);
                return _configData; 
            }
            else
            {
                return _configData;
            }
        }
        /// <summary>
        /// 客户端自用
        /// </summary>
        public Vector3 VectorPosLeft
        {
            get
            {
                Vector3 v = new Vector3(0, 0, 0);
                // Splits on commas and drops empty parts, so "10.5,,0,-3" still gives (10.5, 0,
                // -3); any part count other than three gives the zero vector. Invariant culture
                // makes '.' the decimal separator whatever the device locale, and the string is
                // parsed again on every read.
                var arr = crystal_base_l.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries); ;

                if (arr.Length == 3)
                {
                    v = new Vector3(float.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture));

                }
                return v;
            }
        }
        /// <summary>
        /// 客户端自用
        /// </summary>
        public Vector3 VectorPosRight
        {
            get
            {
                Vector3 v = new Vector3(0, 0, 0);
                // Same parsing as VectorPosLeft, applied to crystal_base_r.
                var arr = crystal_base_r.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries); ;

                if (arr.Length == 3)
                {
                    v = new Vector3(float.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture));

                }
                return v;
            }
        }
        /// <summary>
        /// 客户端自用
        /// </summary>
        public IdAndFloatValue[] MonsterArticleBloodMultiple
        {
            get
            {
                var ln = new List<IdAndFloatValue>();
                // Rebuilt on every read. Entries whose text does not parse as a float are dropped,
                // so the result can be shorter than the source and positions need not line up;
                // match entries by nID.
                for (int i = 0; i < monster_article_blood_multiple.Length; i++)
                {
                    var id = new IdAndFloatValue();
                    id.nID = monster_article_blood_multiple[i].nID;
                    float val = 0f;
                    // Invariant culture with AllowThousands: "1.5" gives 1.5 and "1,200" gives
                    // 1200.
                    if (float.TryParse(monster_article_blood_multiple[i].strValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val))
                    {
                        id.fValue = val;
                        ln.Add(id);
                    }
                }
                return ln.ToArray();
            }
        }
    }
}
