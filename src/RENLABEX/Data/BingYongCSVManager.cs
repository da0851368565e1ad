/*
 * Declares four row types bound to the by_basics, by_config1, by_equipment and by_strengthen
 * tables through the AData base, with each ParamProperty attribute naming the source column.
 * Several columns are kept as raw strings and parsed only when a property getter is first read;
 * the getter stores the result in a private field so later reads reuse it. BingYongConfigData is
 * read as a single row fetched by a fixed key and cached in a static field. Its two lookups chain:
 * an equipment sort gives a lucky item ID, then that ID plus the sort gives an added probability.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using System;
using message;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("by_basics")]
    public class BingYongBaseData : AData<BingYongBaseData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int name;

        [ADataAttribute.ParamProperty("icon")]
        public int icon;

        [ADataAttribute.ParamProperty("model")]
        public int model;

        [ADataAttribute.ParamProperty("model_size")]
        public string model_size = "";

        /// <summary>
        /// Cache for ModelSizeList; stays null until the getter first runs, then holds the parsed
        /// list even when it is empty.
        /// </summary>
        private List<float> modelSizeList;

        [ADataAttribute.ParamProperty("skill_name")]
        public int skill_name;

        /// <summary>
        /// Cache for SkillList, filled once from skill_id by its getter.
        /// </summary>
        private List<IdAndIntValue> skillList;

        [ADataAttribute.ParamProperty("skill_id")]
        public string skill_id = "";

        [ADataAttribute.ParamProperty("skill_description")]
        public int skill_description;

        [ADataAttribute.ParamProperty("unlocking_condition")]
        public string unlocking_condition;
        /// <summary>
        /// Cache for CostItemNeed, filled from unlocking_condition by the item-need converter.
        /// </summary>
        private ItemNeed[] arrCostItemNeed;

        [ADataAttribute.ParamProperty("basic_attributes")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> basic_attributes;

        [ADataAttribute.ParamProperty("Initial_level")]
        public int initial_level;

        [ADataAttribute.ParamProperty("equipment_activate_level")]
        public int equipment_activate_level;

        [ADataAttribute.ParamProperty("equipment_suit_attribute")]
        public string equipment_suit_attribute;
        /// <summary>
        /// Cache for SuitDic: outer key is the first field of each entry, inner key the second, and
        /// the value holds the third and fourth.
        /// </summary>
        private Dictionary<int, Dictionary<int, IdAndIntValue>> suitDic;

        [ADataAttribute.ParamProperty("equipment_suit_attribute_describe")]
        [ConvertIntArry()]
        public int[] equipment_suit_attribute_describe;

        //Tab页要显示的装备位置,装备位置对应的装备颜色限制 {位置ID,限制颜色ID};取值限制[1.武器白,2头盔绿,3衣服蓝,4腰带紫,5裤子橙,6靴子金]
        [ADataAttribute.ParamProperty("suit_tag")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> suit_tag;

        /// <summary>
        /// Parses model_size as a leading number, a comma, then colon-separated numbers; the second
        /// part is used only when it has at least three pieces, so "1.5,2:3:4" yields [1.5, 2, 3,
        /// 4] while "1.5,2:3" yields just [1.5].
        /// </summary>
        public List<float> ModelSizeList
        {
            get
            {
                if (modelSizeList == null)
                {
                    modelSizeList = new List<float>();
                    // Empty pieces are dropped, so an empty model_size gives no parts and the
                    // cached list stays empty.
                    string[] strLineVal = model_size.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strLineVal.Length >= 2)
                    {
                        // Invariant culture makes a dot the decimal separator whatever the device
                        // locale; a non-numeric piece throws FormatException.
                        modelSizeList.Add(float.Parse(strLineVal[0], System.Globalization.CultureInfo.InvariantCulture));
                        string[] strVal = strLineVal[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strVal.Length >= 3)
                        {
                            for (int i = 0; i < strVal.Length; ++i)
                            {
                                modelSizeList.Add(float.Parse(strVal[i], System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                    }
                }
                return modelSizeList;
            }
        }

        /// <summary>
        /// Reads only the first two comma-separated numbers of skill_id, so "101,2" gives one entry
        /// with nID 101 and nValue 2; further pieces are ignored, and fewer than two pieces leaves
        /// the cached list empty.
        /// </summary>
        public List<IdAndIntValue> SkillList
        {
            get
            {
                if (skillList == null)
                {
                    string[] strLineVal = skill_id.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    skillList = new List<IdAndIntValue>();
                    IdAndIntValue idAndIntValue = null;
                    if (strLineVal.Length >= 2)
                    {
                        idAndIntValue = new IdAndIntValue();
                        idAndIntValue.nID = int.Parse(strLineVal[0]);
                        idAndIntValue.nValue = int.Parse(strLineVal[1]);
                        skillList.Add(idAndIntValue);
                    }
                }
                return skillList;
            }
        }

        /// <summary>
        /// Runs unlocking_condition through ConvertItemNeedListPropperty once and caches the array;
        /// if the converter yields null or something other than an ItemNeed array, the field stays
        /// null and the conversion runs again on the next read.
        /// </summary>
        public ItemNeed[] CostItemNeed
        {
            get
            {
                if (arrCostItemNeed == null)
                {
                    object _Obj = null;
                    ConvertItemNeedListPropperty.Instance.To(unlocking_condition, out _Obj);

                    arrCostItemNeed = _Obj as ItemNeed[];
                }
                return arrCostItemNeed;
            }
        }

        /// <summary>
        /// Each comma-separated entry needs at least four colon-separated integers, or the indexing
        /// throws; "1:2:5001:10" maps key 1 to an inner dictionary {2: (5001, 10)}.
        /// </summary>
        public Dictionary<int, Dictionary<int, IdAndIntValue>> SuitDic
        {
            get
            {
                if (suitDic == null)
                {
                    suitDic = new Dictionary<int, Dictionary<int, IdAndIntValue>>();
                    //装备位置ID;装备位置对应个数;奖励道具ID;奖励道具数量
                    IdAndIntValue idAndIntValue = null;
                    string[] arrlist = equipment_suit_attribute.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in arrlist)
                    {
                        string[] arr = item.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        idAndIntValue = new IdAndIntValue();
                        idAndIntValue.nID = int.Parse(arr[2]);
                        idAndIntValue.nValue = int.Parse(arr[3]);
                        Dictionary<int, IdAndIntValue> dict = new Dictionary<int, IdAndIntValue>();
                        dict.Add(int.Parse(arr[1]), idAndIntValue);
                        // Each entry creates a fresh one-item inner dictionary, so a repeated
                        // first field makes Add throw ArgumentException instead of merging.
                        suitDic.Add(int.Parse(arr[0]), dict);
                    }
                }
                return suitDic;
            }
        }
    }

    [CSVData("by_config1")]
    public class BingYongConfigData : AData<BingYongConfigData>
    {
        private const int BingYongConfigID = 99000001;

        /// <summary>
        /// Cached result of Get; stays null while the key is missing, so Get retries the lookup on
        /// each call.
        /// </summary>
        private static BingYongConfigData _Instance;

        /// <summary>
        /// Each inner array is read as lucky item ID, lowest sort, highest sort; see
        /// GetLuckyIDBySort.
        /// </summary>
        [ADataAttribute.ParamProperty("lucky_character_id")]
        [RENLABEX.Data.ConvertIntArrayArray(',', ':')]
        public int[][] arrLuckyCharacterID;

        [ADataAttribute.ParamProperty("equipment_for_by")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> dicEquipForBy;

        [ADataAttribute.ParamProperty("lucky_character_add_probability")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> dicLuckyAddProbability;

        [ADataAttribute.ParamProperty("by_equipment_inlay_num")]
        public int nYongBingEquipLimit;

        [ADataAttribute.ParamProperty("tab_corresponding_equipment")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> DicCorrespondingEquipment;

        /// <summary>
        /// Looks up the fixed row in the base Dict the first time and returns the cached instance
        /// afterwards; returns null if the table lacks that row.
        /// </summary>
        public static BingYongConfigData Get()
        {
            if (_Instance == null)
            {
                Dict.TryGetValue(BingYongConfigID, out _Instance);
            }

            return _Instance;
        }

        /// <summary>
        /// Scans rows in order and returns the first lucky ID whose inclusive sort range contains
        /// nEquipSort. With rows {7001,1,3} and {7002,4,6}, sort 5 gives 7002 and sort 9 gives 0.
        /// Rows with fewer than three values are skipped.
        /// </summary>
        public int GetLuckyIDBySort(int nEquipSort)
        {
            if (arrLuckyCharacterID != null && arrLuckyCharacterID.Length > 0)
            {
                for (int i = 0; i < arrLuckyCharacterID.Length; ++i)
                {
                    int[] arrLuckyData = arrLuckyCharacterID[i];
                    if (arrLuckyData != null && (arrLuckyData.Length >= 3))
                    {
                        if (arrLuckyData[1] <= nEquipSort
                            && nEquipSort <= arrLuckyData[2])
                        {
                            return arrLuckyData[0];
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks up the bonus array for the lucky ID and indexes it at sort minus 2. With
        /// {10,20,30}, sort 2 gives 10 and sort 4 gives 30, while sort 1, sort 5 or an unknown ID
        /// gives 0.
        /// </summary>
        public int GetAddProbabilityByLuckyIDAndEquipSort(int nLuckyItemID, int nSrot)
        {
            int nAddProbability = 0;
            if (dicLuckyAddProbability.ContainsKey(nLuckyItemID))
            {
                int[] arrProbabilitys = dicLuckyAddProbability[nLuckyItemID];
                int nIndex = nSrot - 2;
                if (arrProbabilitys != null && nIndex >= 0 && nIndex < arrProbabilitys.Length)
                {
                    nAddProbability = arrProbabilitys[nIndex];
                }
            }
            return nAddProbability;
        }
    }

    [CSVData("by_equipment", true)]
    public class BingYongEquipData : AData<BingYongEquipData>
    {
        [ADataAttribute.ParamProperty("item_id")]
        public int item_id;    /// <装备id
        [ADataAttribute.ParamProperty("sort")]
        public int sort;    /// <装备品阶
        [ADataAttribute.ParamProperty("equipment_position")]
        public int equipment_position;    /// <装备所属位置  1武器,2护腿,3衣服,4腰带,5裤子,6靴子
        [ADataAttribute.ParamProperty("equipment_quality")]
        public int equipment_quality;    /// <装备品质
        [ADataAttribute.ParamProperty("position_unlock_level")]
        public int position_unlock_level;    /// <对应装备位置解锁等级
        [ADataAttribute.ParamProperty("equipment_icon")]
        public int equipment_icon;    /// <对应装备位置Icon

        //合成材料&合成费用##装备碎片合成费用
        //数据格式：道具ID&数量 ；道具钱币ID&数量##装备碎片ID&数量
        [ADataAttribute.ParamProperty("items_id_probability")]
        public int items_id_probability;    /// <对应穿戴位置的合成掉落材料概率

        [ADataAttribute.ParamProperty("synthesis_item")]
        public string synthesis_item;    /// <用于合成装备的消耗
        /// <summary>
        /// Nothing is cached here: each read runs synthesis_item through the converter again.
        /// </summary>
        public ItemNeed[] CostItemNeed
        {
            get
            {
                object outVal;
                ConvertItemNeedListPropperty.Instance.To(synthesis_item, out outVal);
                return outVal as ItemNeed[];
            }
        }

        [ADataAttribute.ParamProperty("prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltProps;    /// <装备基础等级属性1		
    }

    [CSVData("by_strengthen")]
    public class BingYongLevelData : AData<BingYongLevelData>
    {
        [ADataAttribute.ParamProperty("down_id")]
        public int down_id;

        [ADataAttribute.ParamProperty("by_lvl_text")]
        public int by_lvl_text;

        [ADataAttribute.ParamProperty("by_grade")]
        public int by_grade;

        [ADataAttribute.ParamProperty("by_rank_unlike")]
        public int by_rank_unlike;

        //升级消耗
        //格式1&个数,2$,3#id1,id2,id3
        //1佩戴部位需求限制为装备品质：1白,2绿,3蓝,4紫,4以上为定制品质[实际对应品质是限制-2]，对应级别;格式：1$武器为1级
        //2依赖前置装备的阶级[级别差];格式：2$2级白装级别差为1
        //3均为装备碎片;格式：3#装备碎片1， 装备碎片2， 装备碎片3，3为白品质武器碎片id
        [ADataAttribute.ParamProperty("by_lvlup_consume")]
        public string by_lvlup_consume;
        private ItemNeed[] arrCostItemNeed;
        /// <summary>
        /// Converts by_lvlup_consume once and caches the array; a null conversion result is not
        /// cached, so the converter runs again on the next read.
        /// </summary>
        public ItemNeed[] CostItemNeed
        {
            get
            {
                if (arrCostItemNeed == null)
                {
                    object outVal;
                    ConvertItemNeedListPropperty.Instance.To(by_lvlup_consume, out outVal);

                    arrCostItemNeed = outVal as ItemNeed[];
                }
                return arrCostItemNeed;
            }
        }

        [ADataAttribute.ParamProperty("by_attribute")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> by_attribute;    /// <提升属性1&数值
    }
}
