/*
 * Holds configuration rows for the back-decoration wing systems: the main entry plus separate
 * tables for refining, strengthening, Polyspirit circles, soul feathers and surface upgrades. Raw
 * columns are stored as ints or strings. Id-based properties resolve text or source paths on every
 * read. Cost strings are parsed by ConvertItemNeedListPropperty on the first read and cached in
 * private fields. WingsQianghuaData builds its dictionary key from wing id and level.
 * WingsSurfaceUpgradeData computes rank, star display, growth-scaled attributes and tiered costs
 * for a given level from its ranged columns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LiteExtra;

namespace RENLABEX.Data
{
    //翅膀
    [Serializable]
    [CSVDataAttribute("back_decoration_info", true)]
    public class WingsData : AData<WingsData>
    {
        /// <summary>
        /// The unnumbered members continue from Upgrade, so Surface is 2, Polyspirit is 3 and
        /// SoulFeather is 4.
        /// </summary>
        public enum E_WingType
        {
            None=0,
            Upgrade=1,      //进阶
            Surface,        //表象
            Polyspirit,     //百灵
            SoulFeather,    //魂羽
            Full = 5,
            CYSY = 6,
            Xingwei = 7,
            SKILL = 8,
        }

        [ADataAttribute.ParamProperty("back_decoration_type")]
        public int nType;
        /// <summary>
        /// A plain cast, so an nType outside the listed members still yields an E_WingType value
        /// without error.
        /// </summary>
        public E_WingType Type { get { return (E_WingType)nType; } }

        [ADataAttribute.ParamProperty("back_decoration_name")]
        public int nNameId;
        public string Name { get { return CTools.GetTextByStrID(nNameId); } }

        [ADataAttribute.ParamProperty("back_decoration_text")]
        public int nUnlockDescId;
        public string UnlockDesc { get { return CTools.GetTextByStrID(nUnlockDescId); } }

        [ADataAttribute.ParamProperty("back_decoration_desc")]
        public int back_decoration_desc;
        public string Desc { get { return CTools.GetTextByStrID(back_decoration_desc); } }

        [ADataAttribute.ParamProperty("back_decoration_icon")]
        public int nIconId;
        public string Icon { get { return SourceData.GetSourcePath(nIconId); } }

        [ADataAttribute.ParamProperty("back_decoration_base_map")]
        public int nBackgroundId;
        public string Background { get { return SourceData.GetSourcePath(nBackgroundId); } }

        [ADataAttribute.ParamProperty("back_decoration_new")]
        public int nNewFlag;
        /// <summary>
        /// True only for exactly 1. Any other value, including 2, counts as not new.
        /// </summary>
        public bool IsNew { get { return nNewFlag == 1; } }     //显示New

        [ADataAttribute.ParamProperty("back_decoration_effective")]
        public int nEffectFlag;
        public bool IsEffect { get { return nEffectFlag == 1; } }   //显示等级框

        [ADataAttribute.ParamProperty("back_display")]
        public int back_display;               //是否页面显示
        public bool IsShowAppear { get { return back_display == 1; } }

        [ADataAttribute.ParamProperty("back_decoration_quality")]
        public int nQuality;    //品质

        [ADataAttribute.ParamProperty("quality")]
        public int quality;    //品质颜色

        [ADataAttribute.ParamProperty("back_decoration_activation_level")]
        public int nUnlockLevelLimit;   //开启的等级

        [ADataAttribute.ParamProperty("back_decoration_activation_consume")]
        public string strUnlockConsume;
        /// <summary>
        /// Null means not parsed yet. If the conversion gives null or something other than
        /// ItemNeed[], the cache stays null and the string is parsed again on every read.
        /// </summary>
        private ItemNeed[] _UnlockConsume;
        public ItemNeed[] UnlockConsume
        {
            get
            {
                if (_UnlockConsume == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(strUnlockConsume, out _obj);
                    _UnlockConsume = _obj as ItemNeed[];
                }
                return _UnlockConsume;
            }
        }


        //幻化
        [ADataAttribute.ParamProperty("back_decoration_petmodel_min")]
        public int nSourceIntermId;     //幻化模型

        [ADataAttribute.ParamProperty("back_decoration_petmodel_max")]  
        public int nFullLevelSourceIntermId;    //幻化模型（满强化）

        [ADataAttribute.ParamProperty("back_decoration_petmodel_minspe")]   
        public int nSourceInterMinspeId;    //成品幻化模型

        [ADataAttribute.ParamProperty("back_decoration_petmodel_maxspe")]
        public int nFullLevelSourceIntermMaxspeId;  //成品幻化模型（满强化）

        //翅膀展示“战翼”_v3
        [ADataAttribute.ParamProperty("open_succinct_grade")]
        public int open_succinct_grade;     //战翼品阶

        //翅膀展示“蛮翼”_v3
        [ADataAttribute.ParamProperty("back_decoration_activation_level")]
        public int nManQiangSourceIntermId; //强化模型


        //强化
        [ADataAttribute.ParamProperty("fortified_min_lv")]
        public int nQianghuaMinLevel;   //最小强化等级

        [ADataAttribute.ParamProperty("fortified_max_lv")]
        public int nQianghuaMaxLevel;   //最大强化等级



        //炼化
        [ADataAttribute.ParamProperty("rebuild_consume")]
        public string rebuild_consume;
        /// <summary>
        /// Each rebuild cost string has its own private cache, filled on first read by the matching
        /// Lianhua property.
        /// </summary>
        private ItemNeed[] _rebuild_consume;
        [ADataAttribute.ParamProperty("rebuild_consume_locking_1")]
        public string rebuild_lock_consume1;
        private ItemNeed[] _rebuild_lock_consume1;
        [ADataAttribute.ParamProperty("rebuild_consume_locking_2")]
        public string rebuild_lock_consume2;
        private ItemNeed[] _rebuild_lock_consume2;
        [ADataAttribute.ParamProperty("rebuild_consume_locking_3")]
        public string rebuild_lock_consume3;
        private ItemNeed[] _rebuild_lock_consume3;
        [ADataAttribute.ParamProperty("rebuild_consume_locking_4")]
        public string rebuild_lock_consume4;
        private ItemNeed[] _rebuild_lock_consume4;
        [ADataAttribute.ParamProperty("rebuild_consume_locking_5")]
        public string rebuild_lock_consume5;
        private ItemNeed[] _rebuild_lock_consume5;
        /// <summary>
        /// Base refining cost, parsed once and cached like UnlockConsume.
        /// </summary>
        public ItemNeed[] LianhuaComsume
        {
            get
            {
                if (_rebuild_consume == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_consume, out _obj);
                    _rebuild_consume = _obj as ItemNeed[];
                }
                return _rebuild_consume;
            }
        }
        public ItemNeed[] LianhuaLockComsume1
        {
            get
            {
                if (_rebuild_lock_consume1 == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume1, out _obj);
                    _rebuild_lock_consume1 = _obj as ItemNeed[];
                }
                return _rebuild_lock_consume1;
            }
        }
        public ItemNeed[] LianhuaLockComsume2
        {
            get
            {
                if (_rebuild_lock_consume2 == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume2, out _obj);
                    _rebuild_lock_consume2 = _obj as ItemNeed[];
                }
                return _rebuild_lock_consume2;
            }
        }
        public ItemNeed[] LianhuaLockComsume3
        {
            get
            {
                if (_rebuild_lock_consume3 == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume3, out _obj);
                    _rebuild_lock_consume3 = _obj as ItemNeed[];
                }
                return _rebuild_lock_consume3;
            }
        }
        public ItemNeed[] LianhuaLockComsume4
        {
            get
            {
                if (_rebuild_lock_consume4 == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume4, out _obj);
                    _rebuild_lock_consume4 = _obj as ItemNeed[];
                }
                return _rebuild_lock_consume4;
            }
        }
        public ItemNeed[] LianhuaLockComsume5
        {
            get
            {
                if (_rebuild_lock_consume5 == null)

                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume5, out _obj);
                    _rebuild_lock_consume5 = _obj as ItemNeed[];
                }
                return _rebuild_lock_consume5;
            }
        }
        /// <summary>
        /// One static value shared by every WingsData row and every call. Branches that find no
        /// data return it holding whatever the previous call wrote.
        /// </summary>
        static ItemNeed static_cost = new ItemNeed();
        /// <summary>
        /// Maps a lock index to the first entry of a lock cost list. 0 gives the item of lock list
        /// 1 with a count of 0, and 1 to 5 give the item and count from lists 1 to 5. Any other
        /// index, or an empty or null list, returns the shared value without setting it.
        /// </summary>
        public ItemNeed GetLianhuaLockCostByIdx(int nIdx)
        {
            if (nIdx == 0)
            {
                if (LianhuaLockComsume1 != null && LianhuaLockComsume1.Length > 0)
                    static_cost.nItemDataID = LianhuaLockComsume1[0].nItemDataID;
                // The count is set to 0 even when lock list 1 is empty, while the item id keeps
                // its previous value.
                static_cost.nNumber = 0;
                return static_cost;
            }
            else if (nIdx == 1)
            {
                if (LianhuaLockComsume1 != null && LianhuaLockComsume1.Length > 0)
                {
                    static_cost.nItemDataID = LianhuaLockComsume1[0].nItemDataID;
                    static_cost.nNumber = LianhuaLockComsume1[0].nNumber;
                }
                return static_cost;
            }
            else if (nIdx == 2)
            {
                if (LianhuaLockComsume2 != null && LianhuaLockComsume2.Length > 0)
                {
                    static_cost.nItemDataID = LianhuaLockComsume2[0].nItemDataID;
                    static_cost.nNumber = LianhuaLockComsume2[0].nNumber;
                }
                return static_cost;
            }
            else if (nIdx == 3)
            {
                if (LianhuaLockComsume3 != null && LianhuaLockComsume3.Length > 0)
                {
                    static_cost.nItemDataID = LianhuaLockComsume3[0].nItemDataID;
                    static_cost.nNumber = LianhuaLockComsume3[0].nNumber;
                }
                return static_cost;
            }
            else if (nIdx == 4)
            {
                if (LianhuaLockComsume4 != null && LianhuaLockComsume4.Length > 0)
                {
                    static_cost.nItemDataID = LianhuaLockComsume4[0].nItemDataID;
                    static_cost.nNumber = LianhuaLockComsume4[0].nNumber;
                }
                return static_cost;
            }
            else if (nIdx == 5)
            {
                if (LianhuaLockComsume5 != null && LianhuaLockComsume5.Length > 0)
                {
                    static_cost.nItemDataID = LianhuaLockComsume5[0].nItemDataID;
                    static_cost.nNumber = LianhuaLockComsume5[0].nNumber;
                }
                return static_cost;
            }
            return static_cost;
        }

        //系统预设属性
        [ADataAttribute.ParamProperty("back_decoration_attribute")]
        public string back_decoration_attribute;
        private List<IdAndIntValue> aInitAttrs;
        /// <summary>
        /// Parses back_decoration_attribute once with a new ConvertIdAndIntValue. A null result
        /// stays uncached and is parsed again on the next read.
        /// </summary>
        public List<IdAndIntValue> InitAttrs
        {
            get
            {
                if (aInitAttrs == null)
                {
                    object _obj = null;
                    new ConvertIdAndIntValue().To(back_decoration_attribute, out _obj);
                    aInitAttrs = _obj as List<IdAndIntValue>;
                }
                return aInitAttrs;
            }
        }

        //盘灵
        [ADataAttribute.ParamProperty("fortified_Activation_attributes")]
        [ConvertIntArry()]
        public int[] LianhuaActiveConfig;

        /// <summary>
        /// 模型类型
        /// </summary>
        [ADataAttribute.ParamProperty("model_type")]
        public int model_type;

        //通用激活花费
        [ADataAttribute.ParamProperty("universal_activation")]
        public string universal_activation;
        private ItemNeed[] ltUniversalActiveCost;
        /// <summary>
        /// Lazily parsed, cached cost from universal_activation. It follows the same
        /// null-means-unparsed rule as the other cost properties.
        /// </summary>
        public ItemNeed[] LtUniversalActiveCost
        {
            get
            {
                if (ltUniversalActiveCost == null)
                {
                    object _obj = null;
                    ConvertItemNeedListPropperty.Instance.To(universal_activation, out _obj);
                    ltUniversalActiveCost = _obj as ItemNeed[];
                }
                return ltUniversalActiveCost;
            }
        }

    }

    //-----------------------------------------------------------------------------
    //翅膀炼化
    [CSVDataAttribute("back_decoration_rebuild")]
    public class WingsLianhuaData : AData<WingsLianhuaData>
    {
        [ADataAttribute.ParamProperty("rebuild_attribute_value")]
        public int rebuild_attribute_value;

        [ADataAttribute.ParamProperty("rebuild_attribute_quality")]
        public int rebuild_attribute_quality;
    }

    //翅膀强化
    [CSVDataAttribute("back_decoration_fortifide")]
    public class WingsQianghuaData : AData<WingsQianghuaData>
    {
        [ADataAttribute.ParamProperty("fortified_lv")]
        public int nQianghuaLevel;  //强化等级

        [ADataAttribute.ParamProperty("fortified_consume")]
        [ConvertItemNeedListPropperty()]
        public ItemNeed[] QianghuaConsume;  //强化消耗

        [ADataAttribute.ParamProperty("fortified_attribute")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> QianghuaPropertys;       //强化属性

        /// <summary>
        /// Builds the key as 95000000 + (id % 100) * 1000 + level. For example, id 3 at level 12
        /// gives 95003012. Only the last two digits of id count, so ids that differ by a multiple
        /// of 100 share rows. Levels from 0 to 999 stay within their id's block. Returns null when
        /// no row matches.
        /// </summary>
        static public WingsQianghuaData GetByWingIdAndLevel(int id, int level)
        {
            int first = 95000000;
            int Adddata = (id % 100) * 1000;
            int lastdata = level;

            int nKey = first + Adddata + lastdata;
            WingsQianghuaData pWingsQianghuaData = null;
            WingsQianghuaData.Dict.TryGetValue(nKey, out pWingsQianghuaData);
            return pWingsQianghuaData;
        }
    }

    //百灵
    [CSVDataAttribute("back_decoration_circle")]
    public class WingsPolyspiritData : AData<WingsPolyspiritData>
    {
        [ADataAttribute.ParamProperty("circle_name")]
        public int circle_name;
        public string Name { get { return CTools.GetTextByStrID(circle_name); } }

        [ADataAttribute.ParamProperty("circle_icon")]
        public int circle_icon;

        [ADataAttribute.ParamProperty("icon_quality")]
        public int icon_quality;

        [ADataAttribute.ParamProperty("circle_quality")]
        public int circle_quality;

        [ADataAttribute.ParamProperty("circle_petmodel")]
        public int circle_petmodel;

        [ADataAttribute.ParamProperty("circle_limit")]
        public int circle_limit;

        [ADataAttribute.ParamProperty("circle_maxid")]
        public int circle_maxid;

        [ADataAttribute.ParamProperty("circle_level")]
        public int circle_level;

        [ADataAttribute.ParamProperty("circle_reword")]
        [BattleSkillData.SkillLevelCostConverty]
        public SkillLevelCost[] circle_reword;

        [ADataAttribute.ParamProperty("circle_exhibition")]
        public int circle_exhibition;
    }

    //百灵强化的属性表
    [CSVDataAttribute("back_decoration_strengthen")]
    public class WingsPolyspiritLevelData : AData<WingsPolyspiritLevelData>
    {
        [ADataAttribute.ParamProperty("fortified_group_id")]
        public int fortified_group_id;

        [ADataAttribute.ParamProperty("last_circle")]
        public int last_circle;

        [ADataAttribute.ParamProperty("next_circle")]
        public int next_circle;

        [ADataAttribute.ParamProperty("fortified_lv")]
        public int fortified_lv;

        [ADataAttribute.ParamProperty("fortified_strengthen")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> fortified_strengthen;

        [ADataAttribute.ParamProperty("fortified_consume")]
        [ConvertItemNeedListPropperty()]
        public ItemNeed[] QianghuaConsume;  //消耗列表

        [ADataAttribute.ParamProperty("fortified_attribute")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> QianghuaPropertys;       //属性

        [ADataAttribute.ParamProperty("dynamic_animation")]
        public int nUpgradeAniId;             //升级时播放的骨骼动画id

        [ADataAttribute.ParamProperty("permanent_animation")]
        public int nIdleAniId;             //幻灵待机骨骼动画id

        /// <summary>
        /// Pads ids below 10 to two digits. For example, 5 becomes "hunqifazhen_05" and 12 becomes
        /// "hunqifazhen_12".
        /// </summary>
        public string StrUpgradeAni
        {
            get
            {
                if (nUpgradeAniId < 10)
                    return "hunqifazhen_0" + nUpgradeAniId;
                return "hunqifazhen_" + nUpgradeAniId;
            }
        }

        /// <summary>
        /// Same padding rule as StrUpgradeAni, applied to the idle animation id.
        /// </summary>
        public string StrIdleAni
        {
            get
            {
                if (nIdleAniId < 10)
                    return "hunqifazhen_0" + nIdleAniId;
                return "hunqifazhen_" + nIdleAniId;
            }
        }
    }


    //翅膀魂羽
    [CSVDataAttribute("back_decoration_hy")]
    public class WingsSoulFeatherData : AData<WingsSoulFeatherData>
    {
        [ADataAttribute.ParamProperty("hy_amplification")]
        public int hy_amplification;

        [ADataAttribute.ParamProperty("hy_nonactivated_amplification")]
        public int unActoveAvatarID;

        [ADataAttribute.ParamProperty("hy_name")]
        public int hy_name;
        //条件消耗id集合
        [ADataAttribute.ParamProperty("hy_jx")]
        [ConvertIntArry()]
        public int[] hy_jx;
    }

    //翅膀魂羽觉醒
    [CSVDataAttribute("back_decoration_hy_jx")]
    public class WingsSoulFeatherAwakenData : AData<WingsSoulFeatherAwakenData>
    {
        [ADataAttribute.ParamProperty("hz_level_condition")]
        public int hz_level_condition;   //解锁要求魂羽等级

        [ADataAttribute.ParamProperty("consume_materials")]
        [ConvertItemNeedListPropperty()]
        public ItemNeed[] consume_materials;            //觉醒消耗

        [ADataAttribute.ParamProperty("hy_amplification")]
        public int hy_amplification;            //模型放大比例

        [ADataAttribute.ParamProperty("percent_property")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> percent_property;            //属性放大倍数

        [ADataAttribute.ParamProperty("awaken_text")]
        public int awaken_text;                    //文本
    }

    //翅膀魂羽强化
    [CSVDataAttribute("back_decoration_hy_zh")]
    public class WingsSoulFeatherStrengthenData : AData<WingsSoulFeatherStrengthenData>
    {
        [ADataAttribute.ParamProperty("hz_level")]
        public int hz_level;

        [ADataAttribute.ParamProperty("hz_upperlimit")]
        public int hz_upperlimit;

        [ADataAttribute.ParamProperty("fortified_consume")]
        [ConvertItemNeedListPropperty()]
        public ItemNeed[] fortified_consume;

        [ADataAttribute.ParamProperty("fortified_attribute")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> fortified_attribute;
    }

    //翅膀魂羽部件
    [CSVDataAttribute("back_decoration_hy_sz")]
    public class WingsSoulFeatherPartData : AData<WingsSoulFeatherPartData>
    {
        /// <summary>
        /// Links this part row to a WingsData entry through its id.
        /// </summary>
        [ADataAttribute.ParamProperty("back_decoration_id")]
        public int back_decoration_id;

        //升星条件魂羽等级
        [ADataAttribute.ParamProperty("godcast_require")]
        [ConvertDicIntAndIntValue()]
        public Dictionary<int, IdAndIntValue> dicLevelCondition;

        //消耗
        [ADataAttribute.ParamProperty("fortified_consume")]
        [ConvertDicIntAndIntListValuePropList()]
        public Dictionary<int, List<IdAndIntValue>> dicLevelCost;

        //属性
        [ADataAttribute.ParamProperty("fortified_attribute")]
        [ConvertDicIntAndIntListValuePropList()]
        public Dictionary<int, List<IdAndIntValue>> dicLevelProps;

        //最高等级
        [ADataAttribute.ParamProperty("max_level")]
        public int max_level;
    }

    //翅膀表象
    [CSVDataAttribute("back_upgrade")]
    public class WingsSurfaceUpgradeData : AData<WingsSurfaceUpgradeData>
    {
        //保存翅膀属性值的列表
        [ADataAttribute.ParamProperty("prop")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> Propertys;

        /// <summary>
        /// Each inner array is read by GetLevelItemNeeds as [levelMin, levelMax, then one or two
        /// pairs passed to the ItemNeed constructor].
        /// </summary>
        [ADataAttribute.ParamProperty("spend_shuxing")]
        [ConvertIntArrayArray(',', ':')]
        public int[][] Consume;

        [ADataAttribute.ParamProperty("spend_xing")]
        [ConvertIdAndIntValueGroup()]
        public List<List<IdAndIntValue>> spend_xing;

        [ADataAttribute.ParamProperty("top_level")]
        public int nTopLevel;

        /// <summary>
        /// Levels per rank. It is the divisor in GetLevelRank and GetStarShowData, so a zero here
        /// makes both throw DivideByZeroException.
        /// </summary>
        [ADataAttribute.ParamProperty("rank_level")]
        public int nLevelPerRank;

        /// <summary>
        /// Text of "from:to:factor" blocks, parsed on demand by arrGrowthFactor.
        /// </summary>
        [ADataAttribute.ParamProperty("growth_factor")]
        public string growth_factor;
        private List<IdAndIdAndFloatValue> _arrGrowthFactor;
        /// <summary>
        /// Parses growth_factor once and caches the list. An empty or null string returns null and
        /// is not cached. Blocks with fewer than three tags are skipped. A tag that fails to parse
        /// leaves its field 0.
        /// </summary>
        public List<IdAndIdAndFloatValue> arrGrowthFactor
        {
            get
            {
                if(_arrGrowthFactor != null)
                    return _arrGrowthFactor;
                if (string.IsNullOrEmpty(growth_factor))
                    return null;
                _arrGrowthFactor = new List<IdAndIdAndFloatValue>();
                string[] strItems = growth_factor.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for(int i = 0, iLen = strItems.Length; i < iLen; ++i)
                {
                    string strPair = strItems[i];
                    string[] strTags = strPair.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if(strTags.Length >= 3)
                    {
                        IdAndIdAndFloatValue pGrowth = new IdAndIdAndFloatValue();
                        int.TryParse(strTags[0], out pGrowth.nId1);
                        int.TryParse(strTags[1], out pGrowth.nId2);
                        // The invariant culture makes "0.5" parse the same way whatever the device
                        // locale is.
                        float.TryParse(strTags[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out pGrowth.fValue);
                        _arrGrowthFactor.Add(pGrowth);
                    }
                }
                return _arrGrowthFactor;
            }
        }

        /// <summary>
        /// Gives a zero-based rank. With nLevelPerRank 10, levels 1 to 10 give 0, 11 to 20 give 1,
        /// and 21 gives 2. Level 0 or below also gives 0.
        /// </summary>
        public int GetLevelRank(int nLevel)
        {
            int nRank = (nLevel - 1) / nLevelPerRank;
            return nRank <= 0 ? 0 : nRank;
        }

        /// <summary>
        /// Picks the star row for a level's position inside its rank. With nLevelPerRank 10, level
        /// 13 gives index 2. Returns null when the level is not positive, spend_xing is null or the
        /// list is too short.
        /// </summary>
        public List<IdAndIntValue> GetStarShowData(int nLevel)
        {
            if (spend_xing != null && nLevel > 0)
            {
                int nRankLevel = (nLevel - 1) % nLevelPerRank;
                if (spend_xing.Count > nRankLevel)
                {
                    return spend_xing[nRankLevel];
                }
            }
            return null;
        }

        /// <summary>
        /// Sums a growth ratio over the ranges in arrGrowthFactor. A range fully at or below nLevel
        /// adds (to - from + 1) * factor. The range holding nLevel adds (nLevel - from + 1) *
        /// factor. Ranges starting above nLevel add nothing. For example, with ranges 1:10:0.5 and
        /// 11:20:1.0, level 15 gives 10 * 0.5 + 5 * 1.0 = 10. The base Propertys are then scaled by
        /// that ratio.
        /// </summary>
        public List<IdAndIntValue> GetLevelAddProps(int nLevel)
        {
            if(Propertys != null && arrGrowthFactor != null)
            {
                float fRatio = 0f;
                for(int i = 0, iLen = arrGrowthFactor.Count; i < iLen; ++i)
                {
                    IdAndIdAndFloatValue pGrowth = arrGrowthFactor[i];
                    if (pGrowth == null)
                        continue;
                    if (pGrowth.nId1 <= nLevel && pGrowth.nId2 <= nLevel)
                    {
                        fRatio += (pGrowth.nId2 - pGrowth.nId1 + 1) * pGrowth.fValue;
                    }
                    else if (pGrowth.nId1 <= nLevel && pGrowth.nId2 >= nLevel)
                    {
                        fRatio += (nLevel - pGrowth.nId1 + 1) * pGrowth.fValue;
                    }
                }
                // A ratio of zero or less returns null. This happens, for example, when the level
                // is below every range.
                if(fRatio > 0)
                {
                    List<IdAndIntValue> arrProps = new List<IdAndIntValue>();
                    for(int i = 0, iLen = Propertys.Count; i < iLen; ++i)
                    {
                        IdAndIntValue pData = Propertys[i];
                        // Floors each scaled value. For example, a base of 7 with a ratio of 0.3
                        // gives 2. Values that floor to zero or below are dropped, so the returned
                        // list can be empty.
                        int value = Mathf.FloorToInt(pData.nValue * fRatio);
                        if(value > 0)
                        {
                            IdAndIntValue pAdd = new IdAndIntValue();
                            pAdd.nID = pData.nID;
                            pAdd.nValue = value;
                            arrProps.Add(pAdd);
                        }
                    }
                    return arrProps;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the costs of the first entry whose inclusive [levelMin, levelMax] range holds
        /// nLevel. For example, [1,10,2001,5,2002,1] at level 7 gives two ItemNeed values. Entries
        /// shorter than four are skipped. A level outside every range returns null.
        /// </summary>
        public ItemNeed[] GetLevelItemNeeds(int nLevel)
        {
            if(Consume != null)
            {
                for(int i = 0; i < Consume.Length; ++i)
                {
                    int[] costs = Consume[i];
                    if(costs != null && costs.Length >= 4)
                    {
                        int nLevelMin = costs[0];
                        int nLevelMax = costs[1];
                        if(nLevel >= nLevelMin && nLevel <= nLevelMax)
                        {
                            List<ItemNeed> arrCosts = new List<ItemNeed>();
                            arrCosts.Add(new ItemNeed(costs[2], costs[3]));
                            // A second item pair is added only when the entry has at least six
                            // numbers.
                            if(costs.Length >= 6)
                                arrCosts.Add(new ItemNeed(costs[4], costs[5]));

                            return arrCosts.ToArray();
                        }
                    }
                }
            }
            return null;
        }

    }

    /// <summary>
    /// One growth range as arrGrowthFactor parses it: nId1 is the first level, nId2 the last level
    /// and fValue the per-level factor.
    /// </summary>
    public class IdAndIdAndFloatValue
    {
        public int nId1;
        public int nId2;
        public float fValue;
    }
}
