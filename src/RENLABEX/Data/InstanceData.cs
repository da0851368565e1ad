/*
 * Holds one row of world-copy instance configuration. Each field is tagged with the parameter key
 * it reads, and array and item-cost columns pass through converter attributes. Integer resource
 * ids become paths on demand through SourceData.GetSourcePath, and nNeedPhysical finds the
 * Physical currency amount by scanning worldcopy_cost. Two nested converters let other data refer
 * to instances. ConvertProperty parses one id and looks it up in AData<InstanceData>.Dict, and
 * ConvertIdArrayProperty splits a comma-separated list and passes each piece to ConvertProperty.
 * Both read Dict, so they only find instances already in it when the conversion runs.
 */
using System;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Data
{
    [CSVDataAttribute("worldcopy")]
    public class InstanceData : LiteExtra.AData<InstanceData>
    {
        /// <summary>
        /// 所属的世界副本分组
        /// </summary>
        [ADataAttribute.ParamProperty("belong_group_id")]
        public int belong_group_id;

        [ADataAttribute.ParamProperty("world_id")]
        public int world_id;

        [ADataAttribute.ParamProperty("difficulty_level")]
        public int difficulty_level;

        /// <summary>
        /// 对应名字的string
        /// </summary>
        [ADataAttribute.ParamProperty("difficulty_name")]
        public int difficulty_name;

        /// <summary>
        /// 副本难度或推荐程度的图标
        /// </summary>
        [ADataAttribute.ParamProperty("difficulty_icon")]
        public int n_difficulty_icon;

        /// <summary>
        /// 副本介绍界面的左侧，某种框框（通常含一个角色立绘图）的id
        /// </summary>
        [ADataAttribute.ParamProperty("difficulty_background")]
        public int difficulty_background_id;

        /// <summary>
        /// 副本介绍界面的左侧，下部，一种结构类似去年副本界面选类型那边，战斗力推荐下面的框框的id。为了向下兼容，没有的话就沿用去年的
        /// </summary>
        [ADataAttribute.ParamProperty("difficulty_background2")]
        public int difficulty_background2_id;

        [ADataAttribute.ParamProperty("level_enter_need")]
        public int level_enter_need;

        [ADataAttribute.ParamProperty("weight_enter_need")]
        public int weight_enter_need;

        /// <summary>
        /// 为了兼容去年的数据结构，填空就是无前置副本
        /// </summary>
        [ADataAttribute.ParamProperty("worldcopy_prepose")]
        public int worldcopy_prepose;
        
        [ADataAttribute.ParamProperty("max_time")]
        public int max_time;

        [ADataAttribute.ParamProperty("protect_time")]
        public int protect_time;

        [ADataAttribute.ParamProperty("invade_time")]
        public int invade_time;

        [ADataAttribute.ParamProperty("player_num")]
        public int player_num;

        [ADataAttribute.ParamProperty("player_num_min")]
        public int player_num_min;

        /// <summary>
        /// 副本详情界面的BOSS信息，三个字段明确对应显示的三个怪Boss
        /// </summary>
        [ADataAttribute.ParamProperty("show_monsters")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShowMonster;

        [ADataAttribute.ParamProperty("show_drops")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShowDrops;

        [ADataAttribute.ParamProperty("show_invade_drops")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShowInvadeDrops;

        [ADataAttribute.ParamProperty("explore_data")]
        public int explore_data;

        /// <summary>
        /// 打开探索界面的消耗
        /// </summary>
        [ADataAttribute.ParamProperty("explore_cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] explore_cost;

        /// <summary>
        /// 探索时会出的东西
        /// </summary>
        [ADataAttribute.ParamProperty("show_worldexplore_drops")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] show_worldexplore_drops;

        [ADataAttribute.ParamProperty("weight_recommend1")]
        public int weight_recommend1;

        [ADataAttribute.ParamProperty("weight_recommend2")]
        public int weight_recommend2;

        /// <summary>
        /// This is the array that nNeedPhysical scans for the Physical currency entry.
        /// </summary>
        [ADataAttribute.ParamProperty("worldcopy_cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] worldcopy_cost;

        [ADataAttribute.ParamProperty("box_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] box_reward;

        [ADataAttribute.ParamProperty("first_award")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] first_award;

        [ADataAttribute.ParamProperty("core_monster")]
        public int core_monster;

        [ADataAttribute.ParamProperty("boss_box")]
        public int boss_box;

        [ADataAttribute.ParamProperty("force_recommend")]
        public int force_recommend;

        [ADataAttribute.ParamProperty("team_recommend")]
        public int team_recommend;

        /// <summary>
        /// The key is "ranklv", which differs from the field name, so search by key when tracing
        /// this value.
        /// </summary>
        [ADataAttribute.ParamProperty("ranklv")]
        public int nNeedHonorLevel;
        
        [ADataAttribute.ParamProperty("worldcopy_task")]
        public string worldcopy_task;

        [ADataAttribute.ParamProperty("is_auto")]
        public int is_auto;

        /// <summary>
        /// This and the two path properties below call SourceData.GetSourcePath on every read and
        /// cache nothing.
        /// </summary>
        public string difficulty_icon { get { return SourceData.GetSourcePath(n_difficulty_icon); } }

        public string difficulty_background { get { return SourceData.GetSourcePath(difficulty_background_id); } }

        public string difficulty_background2 { get { return SourceData.GetSourcePath(difficulty_background2_id); } }

        [ADataAttribute.ParamProperty("name_debug")]
        public string sNameDebug = "";

        /// <summary>
        /// Returns the nNumber of the first non-null worldcopy_cost entry whose nItemDataID equals
        /// the Physical currency id, or 0 if none matches. For example, entries {id 5, 10},
        /// {Physical, 6}, {Physical, 8} give 6. worldcopy_cost must be non-null, since its Length
        /// is read without a check.
        /// </summary>
        public int nNeedPhysical
        {
            get
            {
                // The currency id is resolved on each read, not stored.
                var nId = CTools.GetCurrencyId(E_CoinType.Physical);
                for(int i = 0; i < worldcopy_cost.Length; i++)
                {
                    if(null != worldcopy_cost[i] && worldcopy_cost[i].nItemDataID == nId)
                    {
                        return worldcopy_cost[i].nNumber;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Only the value 1 counts as true, so 0, 2 or any other value gives false.
        /// </summary>
        public bool IsAuto { get { return is_auto == 1; } }

        /// <summary>
        /// As with IsAuto, only 1 enables it.
        /// </summary>
        public bool ShowTeamRecommend { get { return team_recommend == 1; } }

        /// <summary>
        /// 按副本ID取得副本数据
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// _Obj starts as null, so every early return yields null. A value that does not parse,
            /// or an id not in Dict, gives null. For example, "1001" with 1001 in Dict yields that
            /// instance.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nId = 0;
                if (!TryParseDataString.To(_Val, out nId))
                {
                    return;
                }
                // Checking the key first means a missing id returns null instead of reaching the
                // indexer.
                if (!AData<InstanceData>.Dict.ContainsKey(nId))
                {
                    return;
                }
                _Obj = AData<InstanceData>.Dict[nId];
            }
        }

        /// <summary>
        /// 按逗号分隔的副本ID列表取得副本数据数组
        /// </summary>
        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// One converter instance is reused for every element of every list this converter
            /// handles.
            /// </summary>
            private InstanceData.ConvertProperty m_Convert = new InstanceData.ConvertProperty();

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Input that is not a string, including null, gives null rather than an empty
                // array.
                if (!(_Val is string))
                {
                    return;
                }
                // RemoveEmptyEntries drops blank pieces, so "1001,,1002," gives two ids. A string
                // of only commas gives zero ids and a null result. Pieces are not trimmed here.
                string[] arrIds = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIds.Length == 0)
                {
                    return;
                }
                InstanceData[] arrData = new InstanceData[arrIds.Length];
                for (int i = 0; i < arrIds.Length; i++)
                {
                    object obj;
                    // An id that does not resolve leaves a null slot at the same index, so the
                    // result always has one slot per piece. For example, "1001,9999" with only
                    // 1001 known gives [instance, null].
                    m_Convert.To(arrIds[i], out obj);
                    arrData[i] = obj as InstanceData;
                }
                _Obj = arrData;
            }
        }
    }
}
