/*
 * Configuration row classes that LiteExtra.AData fills from CSV tables: fields are bound to
 * columns by ParamProperty, and converter attributes turn cell text into arrays, lists, pairs or
 * vectors. Some classes keep a raw string and parse it on first use into a cached structure, such
 * as per-level consumes, per-level properties, topic info or devour entries. They then call the
 * same method again to answer from that cache. Lookups across tables go through the static
 * AData<T>.Dict dictionaries keyed by row id. CNewChaseDragonData is built from a TimeLimitConfig
 * message instead of a table row.
 */
using LiteCommon;
using message;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// 龙战领地的数据
    /// </summary>
    [LiteExtra.CSVData("dragonwar_territory")]
    public class DragonWarTerritoryData : LiteExtra.AData<DragonWarTerritoryData>
    {
        /// <summary>
        /// 领地icon
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("icon")]
        public int BigIcon;

        /// <summary>
        /// 领地icon
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("icon_mini")]
        public int MiniIcon;

        /// <summary>
        /// 领地名
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public int Name;
        /// <summary>
        /// 领地区域color
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("color_area")]
        public int ColorArea;
        /// <summary>
        /// 领地边框color
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("color_frame")]
        public int ColorFrameId;

        /// <summary>
        /// 对应龙战id
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("battle_id")]
        public int BattleID;

        //领地等级
        [LiteExtra.ADataAttribute.ParamProperty("level")]
        public int level;

        //当前繁荣度
        [LiteExtra.ADataAttribute.ParamProperty("prosperity")]
        public int prosperity;
        //繁荣度上限
        [LiteExtra.ADataAttribute.ParamProperty("prosperity_max")]
        public int prosperity_max;
        //已拥有据点数
        [LiteExtra.ADataAttribute.ParamProperty("settled_places")]
        public int settled_places;
        //据点占领时间
        [LiteExtra.ADataAttribute.ParamProperty("settled_hour")]
        public int settled_hour;

        //据点宝箱
        [LiteExtra.ADataAttribute.ParamProperty("settled_reward")]
        [ConvertTerritoryRewardItemProperty]
        public TerritoryRewardItem[] settled_reward;
        /// <summary>
        /// Plain integer read from the specialty column with no converter.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("specialty")]
        public int specialty;

        //最低竞价领域宣言花费
        [LiteExtra.ADataAttribute.ParamProperty("declaration_mini")]
        public int declaration_mini;
        //最低叫价
        [LiteExtra.ADataAttribute.ParamProperty("auction_min")]
        public int auction_min;
        //宣言费用
        [LiteExtra.ADataAttribute.ParamProperty("declaration_fare")]
        public int declaration_fare;
        //竞拍费用
        [LiteExtra.ADataAttribute.ParamProperty("auction_fare")]
        public int auction_fare;

        /// <summary>
        /// Integer array read from the adjacent_manor cell by ConvertIntArrayProperty.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("adjacent_manor")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] adjacent_manor;

        /// <summary>
        /// 未使用，临时的。将id用于临时标志，不需要世界ui的位置信息
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("airborne")]
        public int airborne;

        /// <summary>
        /// Starts as Vector3.zero; Vector3Convert turns the map_deviation cell into the offset.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("map_deviation")]
        [Vector3Convert]
        public Vector3 MapDeviation = Vector3.zero;

        /// <summary>
        /// Turns the settled_reward cell into TerritoryRewardItem entries. Entries are comma
        /// separated, and each has three colon-separated integers: item id, item count and nNum.
        /// For example, "101:5:2,102:1:3" gives two items: item 101 x5 with nNum 2, and item 102 x1
        /// with nNum 3.
        /// </summary>
        public class ConvertTerritoryRewardItemProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // Output starts as null so that a non-string cell leaves the field null rather
                // than an empty array.
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }

                // RemoveEmptyEntries drops empty pieces, so a trailing comma or doubled comma does
                // not create an extra, unparsable entry.
                string[] aParts =
                    (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                TerritoryRewardItem[] atris = new TerritoryRewardItem[aParts.Length];
                for (int i = 0; i < aParts.Length; ++i)
                {
                    // Pieces are read by position: [0] is the item data id, [1] its number, [2]
                    // the reward count. int.Parse throws FormatException on a non-numeric piece.
                    string[] aPieces = aParts[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    TerritoryRewardItem tri = new TerritoryRewardItem();
                    tri.aItem.nItemDataID = int.Parse(aPieces[0]);
                    tri.aItem.nNumber = int.Parse(aPieces[1]);
                    tri.nNum = int.Parse(aPieces[2]);
                    atris[i] = tri;
                }
                _Obj = atris;
            }
        }
    }
    /// <summary>
    /// 业绩掉落物
    /// </summary>
    public class TerritoryRewardItem
    {
        /// <summary>
        /// 数量
        /// </summary>
        public int nNum = 0;

        /// <summary>
        /// 掉落物
        /// </summary>
        public ItemNeed aItem = new ItemNeed();
    }

    /// <summary>
    /// 远征军赛季活动config数据
    /// </summary>
    [LiteExtra.CSVData("expedtion_season")]
    public class ExpeditionSeasonData : LiteExtra.AData<ExpeditionSeasonData>
    {
        /// <summary>
        /// Season timing is kept as raw strings; nothing in this class parses them.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("start_time")]
        public string start_time;
        [LiteExtra.ADataAttribute.ParamProperty("ent_time")]
        public string ent_time;
        [LiteExtra.ADataAttribute.ParamProperty("reset_time")]
        public string reset_time;
        /// <summary>
        /// Parsed by the converter nested in UnionWarSeasonConfigData; rank_reward below uses the
        /// same converter for its own column.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("season_rank_reward")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> ltRankReward;
        /// <summary>
        /// Integer array read from the season_point cell by ConvertIntArry.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("season_point")]
        [ConvertIntArry]
        public int[] season_point;
        /// <summary>
        /// Nested list built by a converter given ';', ',' and ':' as its separators, one inner
        /// list per outer group.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("season_point_reward")]
        [ConvertListListIdAndValue(';', ',', ':')]
        public List<List<IdAndIntValue>> season_point_reward;
        [LiteExtra.ADataAttribute.ParamProperty("rank_reward")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> rank_reward;
    }

    /// <summary>
    /// 附魔附魔物品数据
    /// </summary>
    [LiteExtra.CSVData("enchantbase", true)]
    public class FuMoItemData : LiteExtra.AData<FuMoItemData>
    {
        /// <summary>
        /// Item id and count of the enchanting item itself.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("item_id")]
        public int itemid;
        [LiteExtra.ADataAttribute.ParamProperty("item_num")]
        public int item_num;
        /// <summary>
        /// Parts this item can enchant, read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("enchant_part")]
        [ConvertIntArry]
        public int[] arr_enchant_part;
        /// <summary>
        /// The spend cell becomes a single int key and int value pair.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("spend")]
        [ConvertIntKeyAndIntValue]
        public KeyValuePair<int, int> Cost;
        [LiteExtra.ADataAttribute.ParamProperty("max_attribute")]
        public int max_attribute;

        /// <summary>
        /// Only the first comma-separated number of box_attribute is kept as the property box id;
        /// see ConvertIndIdProperty.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("box_attribute")]
        [ConvertIndIdProperty]
        public int nPropRndBoxID;

        /// <summary>
        /// Cache for prop_rndbox; null until a lookup succeeds.
        /// </summary>
        private PropertyBoxData aData;
        /// <summary>
        /// Looks up the PropertyBoxData row for nPropRndBoxID on first access and keeps it. If the
        /// row is missing, aData stays null and the lookup is retried on every later access.
        /// </summary>
        public PropertyBoxData prop_rndbox
        {
            get
            {
                if (null == aData)
                {
                    LiteExtra.AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBoxID, out aData);
                }
                return aData;
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("min_quality")]
        public int min_quality;

        /// <summary>
        /// Keeps the first comma-separated piece of the cell as an int. For example, "300,7" gives
        /// 300. A non-numeric first piece gives 0, because TryParse leaves nValue at 0.
        /// </summary>
        public class ConvertIndIdProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nValue = 0;
                // The cell is cast to string directly, unlike ConvertTerritoryRewardItemProperty,
                // which checks the type first.
                string[] aClips = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                int.TryParse(aClips[0],out nValue);
                _Obj = nValue;
            }
        }
    }

    /// <summary>
    /// 魂器装备配置表
    /// </summary>
    [LiteExtra.CSVData("spiritual_equipment_attributes")]
    public class EquipSoulData : LiteExtra.AData<EquipSoulData>
    {
        /// <summary>
        /// Raw level-up material cost, converted into ItemNeed[] lazily by the Consumes property.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("soul_lvlup_consume")]
        public string soul_lvlup_consume;
        private ItemNeed[] _consumes;
        /// <summary>
        /// Converts soul_lvlup_consume with the shared ConvertItemNeedListPropperty instance on
        /// first read and caches the array. A null conversion result is not cached, so the
        /// conversion runs again on the next read.
        /// </summary>
        public ItemNeed[] Consumes
        {
            get
            {
                if (_consumes == null)
                {
                    object o = null;
                    ConvertItemNeedListPropperty.Instance.To(soul_lvlup_consume, out o);
                    _consumes = o as ItemNeed[];
                }
                return _consumes;
            }
        }

        /// <summary>
        /// Raw currency cost, converted lazily by ConsumesCurrency in the same way as Consumes.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("soul_lvlup_consume_currency")]
        public string soul_lvlup_consume_currency;
        private ItemNeed[] _consumesCurrency;
        public ItemNeed[] ConsumesCurrency
        {
            get
            {
                if (_consumesCurrency == null)
                {
                    object o = null;
                    ConvertItemNeedListPropperty.Instance.To(soul_lvlup_consume_currency, out o);
                    _consumesCurrency = o as ItemNeed[];
                }
                return _consumesCurrency;
            }
        }

        /// <summary>
        /// Attribute gains for this level as id and value pairs; GetAttribute reads only the first.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("soul_attribute")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> Attrs;

        /// <summary>
        /// The row key is 85000000 + id * 1000 + nLevel. For example, id 12 at level 3 gives
        /// 85012003. Because level fills the last three digits, levels from 0 to 999 keep keys
        /// distinct between ids. Level 1000 of id 12 would equal level 0 of id 13. Returns null
        /// when no row has that key.
        /// </summary>
        public static EquipSoulData GetDataByIdAndLevel(int id, int nLevel)
        {
            EquipSoulData data = null;
            Dict.TryGetValue(85000000 + id * 1000 + nLevel, out data);
            return data;
        }

        /// <summary>
        /// Returns the whole material array for that id and level, or null when the row is missing.
        /// </summary>
        public static ItemNeed[] GetMaterialConsumeByLevel(int id, int nLevel)
        {
            EquipSoulData data = GetDataByIdAndLevel(id, nLevel);
            if (data != null)
            {
                return data.Consumes;
            }

            return null;
        }

        /// <summary>
        /// 消耗的货币
        /// </summary>
        public static ItemNeed GetCurrencyConsumeByLevel(int id, int nLevel)
        {
            // Only the first currency entry is returned. The null and length checks make a missing
            // row, a missing conversion and an empty cell all return null.
            EquipSoulData data = GetDataByIdAndLevel(id, nLevel);
            if (data != null && data.ConsumesCurrency != null && data.ConsumesCurrency.Length > 0)
            {
                return data.ConsumesCurrency[0];
            }

            return null;
        }

        /// <summary>
        /// 提公的属性
        /// </summary>
        public static IdAndIntValue GetAttribute(int id, int nLevel)
        {
            // Same pattern as the currency lookup: the first attribute pair, or null for a missing
            // row or an empty list.
            EquipSoulData data = GetDataByIdAndLevel(id, nLevel);
            if (data != null && data.Attrs != null && data.Attrs.Count > 0)
            {
                return data.Attrs[0];
            }

            return null;
        }
    }
}


namespace RENLABEX.Data
{
    /// <summary>
    /// Ranked task entry built from a TimeLimitConfig message rather than from a CSV table.
    /// </summary>
    public class CNewChaseDragonData
    {
        public int nID = 0;
        public int sort_id = 0;
        public int point = 0;
        public string described;
        public List<IdAndIntValue> reward;
        public int refresh_type; //0为不刷新 1为每日刷新 2为周刷新

        /// <summary>
        /// Copies the message fields and localizes the description through StringByCurLanguage. It
        /// then parses the reward string as comma-separated id:value pairs. For example,
        /// "1001:5,1002:10" gives two IdAndIntValue entries. Pieces with fewer than two parts are
        /// skipped. A non-numeric part leaves that field 0, because TryParse writes 0 on failure.
        /// </summary>
        public CNewChaseDragonData(TimeLimitConfig _msg)
        {
            nID = _msg.id;
            sort_id = _msg.sort;
            point = _msg.point;
            described = StringByCurLanguage.GetCurLanguageStr(_msg.described);

            // reward is always a list, empty when the message has no reward text, so callers can
            // enumerate it without a null check.
            reward = new List<IdAndIntValue>();
            if (!string.IsNullOrEmpty(_msg.reward))
            {
                foreach (string _pair in _msg.reward.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] datas = _pair.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (datas != null && datas.Length >= 2)
                    {
                        IdAndIntValue item = new IdAndIntValue();
                        int.TryParse(datas[0], out item.nID);
                        int.TryParse(datas[1], out item.nValue);
                        reward.Add(item);
                    }
                }
            }
            refresh_type = _msg.refresh;
        }
    }
}

namespace RENLABEX.Data
{
    /// <summary>
    /// 五行宝石配置表
    /// </summary>
    [LiteExtra.CSVData("five_elements_gem", true)]
    public class FiveElementsGemData : LiteExtra.AData<FiveElementsGemData>
    {
        /// <summary>
        /// Item id this gem row describes.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("item_id")]
        public int nItemID;
        [LiteExtra.ADataAttribute.ParamProperty("type")]
        public int nType;
        /// <summary>
        /// Filled from the sort column, not a column named after the field.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("sort")]
        public int nLittleType;
        [LiteExtra.ADataAttribute.ParamProperty("little_icon")]
        public int nLittleIcon;
        [LiteExtra.ADataAttribute.ParamProperty("jewel_level")]
        public int nJewelLevel;
        /// <summary>
        /// The prop cell becomes a list of id and value pairs through ConvertIdAndIntValue.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("prop")]

        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltProperties;

        /// <summary>
        /// Materials for synthesis as id and value pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("synthesis_item")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltSynthesisItem;

        /// <summary>
        /// Plain integer from the items_id_probability column.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("items_id_probability")]
        public int nTtemsIdProbability;
    }

    /// <summary>
    /// 邀请码
    /// </summary>
    [LiteExtra.CSVData("invite", true)]
    public class InviteData : LiteExtra.AData<InviteData>
    {
        /// <summary>
        /// desc holds the desc_id column value.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("desc_id")]
        public int desc;
        [LiteExtra.ADataAttribute.ParamProperty("sort")]
        public int sort;
        /// <summary>
        /// Task type and its two integer parameters, stored as read.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("task_type")]
        public int task_type;
        [LiteExtra.ADataAttribute.ParamProperty("task_para1")]
        public int task_para1;
        [LiteExtra.ADataAttribute.ParamProperty("task_para2")]
        public int task_para2;

        /// <summary>
        /// Reward cell becomes an array of int key and value pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("reward")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] reward;
    }

    /// <summary>
    /// 收集等级的数据
    /// </summary>
    [Serializable]
    [LiteExtra.CSVData("collection_level", true)]
    public class CollectionLevelData : LiteExtra.AData<CollectionLevelData>
    {
        /// <summary>
        /// name holds an array of integers, not a single id.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        [ConvertIntArry]
        public int[] name;
        [LiteExtra.ADataAttribute.ParamProperty("model")]
        public int model;
        [LiteExtra.ADataAttribute.ParamProperty("model_size")]
        public float model_size;
        /// <summary>
        /// Skill entries as id and value pairs, with matching name ids in collecting_skill_name.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("collecting_skill")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> collecting_skill;
        [LiteExtra.ADataAttribute.ParamProperty("collecting_skill_name")]
        [ConvertIntArry]
        public int[] collecting_skill_name;
        [LiteExtra.ADataAttribute.ParamProperty("collecting_skill_icon")]
        public int collecting_skill_icon;
        [LiteExtra.ADataAttribute.ParamProperty("collection_skill_des")]
        public int collection_skill_des;

        /// <summary>
        /// Experience values read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("collection_exp")]
        [ConvertIntArry]
        public int[] collection_exp;

        /// <summary>
        /// Raw per-level cost in the form level#id:count,id:count;level#..., parsed lazily by
        /// GetUpgradeOrAdvanceConsume.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("cost")]
        public string cost;
        /// <summary>
        /// Null means cost has not been parsed yet. After the first parse it stays non-null even if
        /// nothing parsed.
        /// </summary>
        private Dictionary<int, List<ItemNeed>> m_dicLvConsumeNeed;
        /// <summary>
        /// Counts the non-empty ';' groups in cost, whether or not each group parses. For example,
        /// "1#5:1;2#5:2;3#5:3" gives 3.
        /// </summary>
        public int GetMaxLevel
        {
            get
            {
                return cost.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length;
            }
        }

        /// <summary>
        /// Returns null until GetUpgradeOrAdvanceConsume has run once.
        /// </summary>
        public Dictionary<int, List<ItemNeed>> DicLvConsumNeed
        {
            get
            {
                return m_dicLvConsumeNeed;
            }
        }

        /// <summary>
        /// 得到升级消耗需求
        /// </summary>
        /// <param name="_nLv"></param>
        /// <returns></returns>
        public List<ItemNeed> GetUpgradeOrAdvanceConsume(int _nLv)
        {
            // Once the cache exists, a level without an entry returns null rather than triggering
            // a reparse.
            if (m_dicLvConsumeNeed != null)
            {
                if (m_dicLvConsumeNeed.ContainsKey(_nLv))
                {
                    return m_dicLvConsumeNeed[_nLv];
                }
                else
                {
                    return null;
                }
            }
            // The cache is created before the empty check, so an empty cost is treated as parsed
            // and later calls go straight to the lookup above.
            m_dicLvConsumeNeed = new Dictionary<int, List<ItemNeed>>();
            if (string.IsNullOrEmpty(cost))
            {
                return null;
            }
            // Example: "1#101:5,102:2;2#101:8" gives level 1 -> [101 x5, 102 x2] and level 2 ->
            // [101 x8].
            string[] aConsumes = cost.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (aConsumes == null || aConsumes.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < aConsumes.Length; i++)
            {
                string[] aPieces = aConsumes[i].Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A group that does not split into exactly a level and an item list is logged with
                // the row's iId and skipped.
                if (aPieces == null || aPieces.Length != 2)
                {
                    BLog.E("analysis consume data fail error 1 with id: " + iId);
                    continue;
                }
                // int.Parse throws FormatException on a non-numeric level, unlike the skips used
                // for other malformed parts.
                int nKey = int.Parse(aPieces[0]);
                if (string.IsNullOrEmpty(aPieces[1]))
                {
                    BLog.E("analysis consume data fail error 2 with id: " + iId);
                    continue;
                }
                string[] tmpArr = aPieces[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (tmpArr == null || tmpArr.Length == 0)
                {
                    BLog.E("analysis consume data fail error 3 with id: " + iId);
                    continue;
                }
                // The list is created only when a valid item appears, so a level whose items all
                // fail gets no dictionary entry.
                List<ItemNeed> ltItemNeed = null;
                for (int j = 0; j < tmpArr.Length; j++)
                {
                    if (string.IsNullOrEmpty(tmpArr[j]))
                    {
                        BLog.E("analysis consume data fail error 3 with id: " + iId);
                        continue;
                    }
                    // Each item must be exactly id:count; other shapes are logged and skipped.
                    string[] tmpArr2 = tmpArr[j].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tmpArr2 == null || tmpArr2.Length != 2)
                    {
                        BLog.E("analysis consume data fail error 4 with id: " + iId);
                        continue;
                    }
                    ItemNeed itm = new ItemNeed();
                    itm.nItemDataID = int.Parse(tmpArr2[0]);
                    itm.nNumber = int.Parse(tmpArr2[1]);
                    if (ltItemNeed == null)
                    {
                        ltItemNeed = new List<ItemNeed>();
                    }
                    ltItemNeed.Add(itm);
                }
                if (ltItemNeed != null && ltItemNeed.Count > 0)
                {
                    // Each level may appear only once in cost, because Dictionary.Add throws
                    // ArgumentException on a repeated key.
                    m_dicLvConsumeNeed.Add(nKey, ltItemNeed);
                }
            }
            // Runs the method again, now with the cache filled, so the cached branch answers. The
            // recursion goes only one level deep.
            return GetUpgradeOrAdvanceConsume(_nLv);
        }
        /// <summary>
        /// Raw per-level properties in the form level#id:value,id:value;level#..., parsed lazily by
        /// GetProperties.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("prop")]
        public string prop;
        /// <summary>
        /// Null until GetProperties has run once; read by DicLvProperties.
        /// </summary>
        private Dictionary<int, List<IdAndIntValue>> m_dicLvProperties;
        public Dictionary<int, List<IdAndIntValue>> DicLvProperties
        {
            get
            {
                return m_dicLvProperties;
            }
        }

        /// <summary>
        /// 得到进阶或升级后获得的属性
        /// </summary>
        public List<IdAndIntValue> GetProperties(int _nLv)
        {
            // As with the consume cache, a level without an entry gives null once parsing has
            // happened.
            if( m_dicLvProperties != null )
            {
                if( m_dicLvProperties.ContainsKey( _nLv))
                {
                    return m_dicLvProperties[_nLv];
                }
                else
                {
                    return null;
                }
            }
            // Cache is created before parsing, so a parse failure below is not retried; later
            // calls return null from the empty cache.
            m_dicLvProperties = new Dictionary<int, List<IdAndIntValue>>();
            ConvertStringArr oTransRowByOne = new ConvertStringArr(';');
            // First split on ';' gives one string per level group.
            oTransRowByOne.To(prop, out object oVal);//RowString
            if (oVal == null)
            {
                BLog.E("parse upgrade_property error, in cvs: temp_strengthen!");
                return null;
            }
            string[] aRowByOneValue = (string[])oVal; //[0]:beginLvValue [1]:target
            if (aRowByOneValue == null || aRowByOneValue.Length == 0)
            {
                BLog.E("parse upgrade_property error, in cvs: temp_strengthen!");
                return null;
            }
            oTransRowByOne = null;
            // Each group is split on '#' into the level and its property list.
            oTransRowByOne = new ConvertStringArr( '#');
            ConvertStringArr oTransRowByTwo = new ConvertStringArr (',');
            for( int i = 0;i < aRowByOneValue.Length ;++i )
            {
                oVal = null;
                // Example: the group "2#10:8,11:4" becomes level 2 with properties (10, 8) and
                // (11, 4).
                oTransRowByOne.To(aRowByOneValue[i], out oVal);//[0]:lv [1]:all property
                string[] aRowByOneValueSub = (string[])oVal;
                if(aRowByOneValueSub == null || aRowByOneValueSub.Length != 2)
                {
                    BLog.E("parse upgrade_property error 1, length is incorrect!");
                    continue;
                }
                int nLv = -1;
                // A group whose level is not an integer is skipped without logging.
                if (!int.TryParse(aRowByOneValueSub[0], out nLv))
                {
                    continue;
                }
                oTransRowByTwo.To(aRowByOneValueSub[1], out oVal);
                string[] aRowByTwoValueSub = (string[])oVal;
                List<IdAndIntValue> ltProperty = new List<IdAndIntValue>();
                ConvertStringArr oTransRowSub = new ConvertStringArr(':');
                for (int j = 0; j < aRowByTwoValueSub.Length;++j )
                {
                    oVal = null;
                    // Each property must be exactly id:value. Pairs with a non-numeric part are
                    // dropped without logging.
                    oTransRowSub.To(aRowByTwoValueSub[j], out oVal); //[0]:id [1]:value
                    string[] aPropertyKV = (string[])oVal;
                    if (aPropertyKV == null || aPropertyKV.Length != 2)
                    {
                        BLog.E("parse upgrade_property error 2, length is incorrect!");
                        continue;
                    }
                    int nKey = 0;
                    int nValue = 0;
                    if (int.TryParse(aPropertyKV[0], out nKey) && int.TryParse(aPropertyKV[1], out nValue))
                    {
                        IdAndIntValue oIkv = new IdAndIntValue();
                        oIkv.nID = nKey;
                        oIkv.nValue = nValue;
                        ltProperty.Add(oIkv);
                    }
                }
                // A level with no valid properties is logged and left out of the cache.
                if (ltProperty.Count <= 0)
                {
                    BLog.E("parse upgrade_property error 3, property is empty with lv: " + nLv);
                    continue;
                }
                // Each level may appear only once in prop, because Dictionary.Add throws on a
                // repeated key.
                m_dicLvProperties.Add(nLv, ltProperty);
            }
            // Second call finds the filled cache and returns that level's list or null.
            return GetProperties(_nLv);
        }
    }

    /// <summary>
    /// 收集类型的数据
    /// </summary>
    [LiteExtra.CSVData("collection_type", true)]
    public class CollectionTypeData : LiteExtra.AData<CollectionTypeData>
    {
        /// <summary>
        /// Row id and display fields read as plain integers.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("id")]
        public int id;
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public int name;
        [LiteExtra.ADataAttribute.ParamProperty("icon")]
        public int icon;
        /// <summary>
        /// Stage values read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("collection_stage")]
        [ConvertIntArry]
        public int[] collection_stage;
        [LiteExtra.ADataAttribute.ParamProperty("model")]
        public int model;
        /// <summary>
        /// model_size here is an int, while CollectionLevelData reads the same column name as a
        /// float.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("model_size")]
        public int model_size;
        [LiteExtra.ADataAttribute.ParamProperty("activation")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> activation;
        [LiteExtra.ADataAttribute.ParamProperty("skill_name")]
        public int skill_name;
        /// <summary>
        /// Two-level integer array built by a converter given ',' and ':' as its separators.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("skill_prop")]
        [ConvertIntArrayArray(',',':')]
        public int[][] skill_prop;
        [LiteExtra.ADataAttribute.ParamProperty("collection_level")]
        public int collection_level;
        /// <summary>
        /// Task ids read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("activation_task")]
        [ConvertIntArry]
        public int[] activation_task;
        [LiteExtra.ADataAttribute.ParamProperty("model_high")]
        public float model_high;
        /// <summary>
        /// Id and value pairs from the zero_prop column.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("zero_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> zero_prop;
    }
}

namespace RENLABEX.Data
{
    /// <summary>
    /// 宝石吞噬属性激活数据
    /// </summary>
    [LiteExtra.CSVData("dragon_attri")]
    public class JewelDevourPropData : LiteExtra.AData<JewelDevourPropData>
    {
        /// <summary>
        /// The attri_id cell becomes a list of id and value pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("attri_id")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> attri_id;
    }

    /// <summary>
    /// 宝石吞噬等级数据
    /// </summary>
    [LiteExtra.CSVData("dragon_up")]
    public class JewelDragonDevourData : LiteExtra.AData<JewelDragonDevourData>
    {
        /// <summary>
        /// Level, experience needed and a text id, all read as plain integers.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("d_level")]
        public int d_level;
        [LiteExtra.ADataAttribute.ParamProperty("levelup_exp")]
        public int levelup_exp;
        [LiteExtra.ADataAttribute.ParamProperty("attri_txt")]
        public int attri_txt;
        /// <summary>
        /// The levelupl_attri cell becomes an int-to-int dictionary through ConvertIntIntDic.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("levelupl_attri")]
        [ConvertIntIntDic]
        public Dictionary<int, int> levelupl_attri;
        /// <summary>
        /// continue_id is a plain integer from its own column.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("continue_id")]
        public int continue_id;
    }

    /// <summary>
    /// 功能模板通用数据，只针对类似情况下的功能使用
    /// </summary>
    [LiteExtra.CSVData("temp_system")]
    public class FuncTemplateData : LiteExtra.AData<FuncTemplateData>
    {
        /// <summary>
        /// 功能类型-------1、兑换
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("module_type")]
        public int nFuncType = -1;

        /// <summary>
        /// Raw topic list in the form level:2DSourceId:3DSourceId:textId, with entries separated by
        /// commas. It is parsed lazily by GetFuncTempTopicInfo.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("module_parameter")]
        public string strTopicInfo = "";
        /// <summary>
        /// One parsed topic entry: the level it starts at, two SourceData ids and the resolved name
        /// text.
        /// </summary>
        public class FuncTempTopicInfo
        {
            public int nLv;
            public int n2DPathSourceId;
            public int n3DPathSourceId;
            public string strName = "";
        }

        [LiteExtra.ADataAttribute.ParamProperty("construction_function_id")]
        public int nConstruction_function_id = 0;

        [LiteExtra.ADataAttribute.ParamProperty("bg_id")]
        public int nbgId;

        /// <summary>
        /// Module ids read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("module_id_group")]
        [ConvertIntArry]
        public int[] arrModuleIdGroup;

        /// <summary>
        /// Ui paths as id and string pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("ui_path")]
        [ConvertIdAndStringValue]
        public IdAndStringValue[] arrUiPath;

        [LiteExtra.ADataAttribute.ParamProperty("help_ID")]
        public int helpId;
        /// <summary>
        /// Parsed topic entries in cell order; null until the first lookup.
        /// </summary>
        private List<FuncTempTopicInfo> m_ltFuncTempTopicInfo;
        /// <summary>
        /// Resolves the topic for nLv, then maps its 2D source id through the SourceData table to a
        /// path. Returns "" when no topic applies or the source row is missing.
        /// </summary>
        public string GetTopic2DPath(int nLv)
        {
            FuncTempTopicInfo oInfo = GetFuncTempTopicInfo(nLv);
            if (oInfo != null)
            {
                SourceData oData = null;
                LiteExtra.AData<SourceData>.Dict.TryGetValue(oInfo.n2DPathSourceId, out oData);
                if (oData != null)
                {
                    return oData.SourcePath;
                }
            }
            return "";
        }
        /// <summary>
        /// Same as GetTopic2DPath but uses the 3D source id.
        /// </summary>
        public string GetTopic3DPath(int nLv)
        {
            FuncTempTopicInfo oInfo = GetFuncTempTopicInfo(nLv);
            if (oInfo != null)
            {
                SourceData oData = null;
                LiteExtra.AData<SourceData>.Dict.TryGetValue(oInfo.n3DPathSourceId, out oData);
                if (oData != null)
                {
                    return oData.SourcePath;
                }
            }
            return "";
        }
        /// <summary>
        /// Returns the name resolved at parse time, or "" when no topic applies.
        /// </summary>
        public string GetTopicName(int nLv)
        {
            FuncTempTopicInfo oInfo = GetFuncTempTopicInfo(nLv);
            if (oInfo != null)
            {
                return oInfo.strName;
            }
            return "";
        }
        /// <summary>
        /// Returns the last entry whose level is not above nLv and stops at the first larger one,
        /// so entries are expected in ascending level order. With levels 1, 5 and 10, a request for
        /// 7 gives the level-5 entry. A request for 0 gives null.
        /// </summary>
        private FuncTempTopicInfo GetFuncTempTopicInfo( int nLv )
        {
            if( m_ltFuncTempTopicInfo != null)
            {
                FuncTempTopicInfo oTmpInfo = null;
                for(int i=0 ;i < m_ltFuncTempTopicInfo.Count;++i)
                {
                    if( m_ltFuncTempTopicInfo[i].nLv > nLv)
                    {
                        break;
                    }
                    oTmpInfo = m_ltFuncTempTopicInfo[i];
                }
                return oTmpInfo;
            }
            // List is created before parsing, so a failed parse leaves an empty list and later
            // calls return null without reparsing.
            m_ltFuncTempTopicInfo = new List<FuncTempTopicInfo>();

            ConvertStringArr oTransRowByOne = new ConvertStringArr(',');
            object oVal = null;
            oTransRowByOne.To(strTopicInfo, out oVal);//RowString
     
            string[] aRowByOneValue = (string[])oVal; //[0]:beginLvValue [1]:target
            if (aRowByOneValue == null || aRowByOneValue.Length == 0)
            {
                BLog.E("parse module_parameter error, in cvs: temp_system!");
                return null;
            }
            oTransRowByOne = null;
            oTransRowByOne = new ConvertStringArr(':');
            for (int i = 0; i < aRowByOneValue.Length; ++i)
            {
                oVal = null;
                oTransRowByOne.To(aRowByOneValue[i], out oVal);//[0]:lv [1]:all property
                string[] aRowByOneValueSub = (string[])oVal;
                // Each entry needs exactly four colon-separated parts; other shapes are logged and
                // skipped.
                if (aRowByOneValueSub == null || aRowByOneValueSub.Length != 4)
                {
                    BLog.E("parse module_parameter error, length is incorrect!");
                    continue;
                }
                FuncTempTopicInfo oTopicInfo = new FuncTempTopicInfo();
                if (!int.TryParse(aRowByOneValueSub[0], out oTopicInfo.nLv))
                {
                    BLog.E("parse module_parameter error, lv is incorrect format!");
                    continue;
                }
                // The name text is looked up from the fourth part. int.Parse throws
                // FormatException if that part is not numeric.
                oTopicInfo.strName = CTools.GetTextByStrID(int.Parse(aRowByOneValueSub[3]));
                // A non-numeric source id becomes 0 through TryParse, and the path lookup then
                // uses id 0.
                int.TryParse(aRowByOneValueSub[1], out oTopicInfo.n2DPathSourceId);
                int.TryParse(aRowByOneValueSub[2], out oTopicInfo.n3DPathSourceId);
                m_ltFuncTempTopicInfo.Add(oTopicInfo);
            }
            // Second call finds the list filled and runs the level search above.
            return GetFuncTempTopicInfo(nLv);
        }
    }

    /// <summary>
    /// 功能模板吞噬界面通用数据，只针对类似情况下的功能使用
    /// </summary>
    [LiteExtra.CSVData("temp_devour")]
    public class FuncTemplateDevourData : LiteExtra.AData<FuncTemplateDevourData>
    {
        /// <summary>
        /// Parsed devour_type1 entry. Fields start at -1, except nExp, which starts at 0.
        /// </summary>
        public class DevourType1
        {
            public int nItemType = -1;
            public int nQuality = -1;
            public int nExp;
        }

        /// <summary>
        /// 名称
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public int nNameId;

        /// <summary>
        /// 消耗物品id
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("icon")]
        public int nIcon = -1;

        /// <summary>
        /// Raw devour type list; comma-separated entries, each an integer array of item type,
        /// quality and experience.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("devour_type1")]
        public string strDevourType1 = "";
        /// <summary>
        /// Cache for GetDevourType1; null means the text has not been parsed.
        /// </summary>
        private List<DevourType1> m_ltType1;
        public List<DevourType1> GetDevourType1()
        {
            // The list is created before parsing, so after a failed first call, which returns
            // null, later calls return this list even if it is empty.
            if (m_ltType1 == null)
            {
                m_ltType1 = new List<DevourType1>();
            }
            else
            {
                return m_ltType1;
            }

            object oV = null;
            ConvertStringArr oConvert = new ConvertStringArr(',');
            oConvert.To(strDevourType1, out oV); //[0]:idAndValue
            if (oV == null)
            {
                BLog.E("parse FuncTemplateDevourData error with row: devour_type1!");
                return null;
            }
            string[] aRowOneDatas = (string[])oV;
            if (aRowOneDatas == null || aRowOneDatas.Length == 0)
            {
                BLog.E("parse FuncTemplateDevourData error 2 with row: devour_type1!");
                return null;
            }
            for (int i = 0; i < aRowOneDatas.Length; ++i)
            {
                ConvertIntArry oConvert2 = new ConvertIntArry();
                // Each entry is converted by ConvertIntArry. Its first three numbers become item
                // type, quality and experience.
                oConvert2.To(aRowOneDatas[i], out oV); //[0]:items_type [1]:quality [2]:continue_exp
                if (oV == null)
                {
                    BLog.E("parse FuncTemplateDevourData error 3 with row: devour_type1!");
                    continue;
                }
                int[] aData = (int[])oV;
                if (aData == null || aData.Length == 0)
                {
                    BLog.E("parse FuncTemplateDevourData error 4 with row: devour_type1!");
                    continue;
                }
                DevourType1 oType = new DevourType1();
                oType.nItemType = aData[0];
                oType.nQuality = aData[1];
                oType.nExp = aData[2];
                m_ltType1.Add(oType);
            }
            return m_ltType1;
        }

        /// <summary>
        /// Last value of arrAdvance_success_rate.
        /// </summary>
        public int MaxFailNum
        {
            get
            {
                return arrAdvance_success_rate[arrAdvance_success_rate.Length - 1];
            }
        }

        /// <summary>
        /// Id and value pairs from devour_type2.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("devour_type2")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltType2;

        /// <summary>
        /// nFullExp stays -1 until the full_experience column is loaded.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("full_experience")]
        public int nFullExp = -1;

        /// <summary>
        /// Devour property rewards, advance consumes and upgrade property rewards are each read as
        /// id and value pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("devour_id_prop_group")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltDevourPropAward;

        [LiteExtra.ADataAttribute.ParamProperty("advance_consume_ID_group")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltConsume;

        /// <summary>
        /// Integer array; its last element is reported by MaxFailNum.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("advance_success_rate")]
        [ConvertIntArry]
        public int[] arrAdvance_success_rate;

        /// <summary>
        /// Skill ids read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("activate_id_skill_group")]
        [ConvertIntArry]
        public int[] arrActiveSkills;

        [LiteExtra.ADataAttribute.ParamProperty("advance_successID_prop_group")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltUpgradePropAward;

        /// <summary>
        /// Text id for the devour screen; stays -1 until loaded.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("devour_text")]
        public int devourText = -1;
    }

    /// <summary>
    /// 功能模板镶嵌界面通用数据，只针对类似情况下的功能使用
    /// </summary>
    [LiteExtra.CSVData("temp_inset")]
    public class FuncTemplateInlayData : LiteExtra.AData<FuncTemplateInlayData>
    {
        /// <summary>
        /// 名称
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public string strName = "" ;

        /// <summary>
        /// 消耗物品id
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("icon")]
        public int nIcon = -1;

        /// <summary>
        /// Hole ids read as an integer array.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("hole_id_group")]
        [ConvertIntArry]
        public int[] arrHoleId;

        [LiteExtra.ADataAttribute.ParamProperty("activate_id_skill_group")]
        [ConvertIntArry]
        public int[] arrActiveSkills;

        /// <summary>
        /// Activation properties and advance consumes, each as id and value pairs.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("activate_id_prop_group")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltProp;

        [LiteExtra.ADataAttribute.ParamProperty("advance_consume_id_group")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltConsume;

        /// <summary>
        /// Integer array whose last element is reported by MaxFailNum below.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("advance_success_rate")]
        [ConvertIntArry]
        public int[] arrAdvance_success_rate;


        /// <summary>
        /// Reads the last entry of arrAdvance_success_rate, the same rule as in
        /// FuncTemplateDevourData.
        /// </summary>
        public int MaxFailNum
        {
            get
            {
                return arrAdvance_success_rate[arrAdvance_success_rate.Length - 1];
            }
        }
    }
}
