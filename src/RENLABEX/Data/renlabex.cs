/*
 * Turns game table rows into typed records for antique, collection, slot, door, chat-bubble and
 * exchange settings. Each class names its table in a CSVData attribute and tags fields with
 * ParamProperty column names, plus an optional converter that turns a raw cell into an array, list
 * or object. Nested ConvertProperty classes resolve an integer cell to a row already stored in
 * another table's static Dict, so those tables must be filled before any column using them is
 * converted. Read-only properties look up text, image or related rows by stored id on every
 * access. Single-row config classes cache their fixed row on the first successful Get call.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    /// Config table read as one row through Get rather than by iterating Dict; the nested
    /// converters below build its array fields from comma-separated "a:b" cells.
    /// </summary>
    [CSVData("antiqueconfig_clt")]
    public class AntiqueConfigCltData : AData<AntiqueConfigCltData>
    {
        /// <summary>
        /// Cached row returned by Get; it stays null until a Dict lookup for aGameConfigDataId
        /// succeeds.
        /// </summary>
        public static AntiqueConfigCltData aData = null;
        /// <summary>
        /// Row id that Get looks up; it is a mutable static, but changing it after Get has found a
        /// row has no effect, because the cached aData is returned without a new lookup.
        /// </summary>
        public static int aGameConfigDataId = 76010001;
        public static AntiqueConfigCltData Get()
        {
            // The lookup runs only while the cache is null, so calls made before the table is
            // loaded return null, and a later call can still find the row.
            if (aData == null)
            {
                AData<AntiqueConfigCltData>.Dict.TryGetValue(aGameConfigDataId, out aData);
            }
            return aData;
        }

        /// <summary>
        /// Cell format is "money:textId" pairs separated by commas; for example "100:5,200:6" gives
        /// two AntiqueMoneyType entries, (100, 5) and (200, 6).
        /// </summary>
        [ParamProperty("npc_bankroll"), AntiqueConfigCltData.ConvertAntiqueMoneyTyprProperty]
        public AntiqueMoneyType[] ArrMoneyTypes;

        /// <summary>
        /// Cell format is "fraction:value" pairs, with the fraction parsed as a float, for example
        /// "0.8:3,0.5:1".
        /// </summary>
        [ParamProperty("intact_rate"), AntiqueConfigCltData.ConvertAntiqueCompletionTyprProperty]
        public AntiqueCompletionType[] ArrCompletionTypes;

        /// <summary>
        /// Cell format is "interestId:level" pairs, each becoming an AntiqueTradeTerm.
        /// </summary>
        [ParamProperty("trade_condition"), AntiqueConfigCltData.ConvertAntiquTradeTeamProperty]
        public AntiqueTradeTerm[] trade_condition;
        [ParamProperty("vlaue_to_silver")]
        public float vlaue_to_silver;
        [ParamProperty("vlaue_to_gold")]
        public float vlaue_to_gold;
        [ParamProperty("vlaue_to_jade")]
        public float vlaue_to_jade;

        /// <summary>
        /// Text ids for stage names, indexed from stage 1 by GetAntiqueStageName.
        /// </summary>
        [ParamProperty("antique_rank_name"), ConvertIntArrayProperty]
        public int[] arrAntiqueStageName;

        /// <summary>
        /// Builds one AntiqueMoneyType per comma entry, keeping the cell's left-to-right order in
        /// the array.
        /// </summary>
        public class ConvertAntiqueMoneyTyprProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // A non-string cell leaves the field null rather than producing an empty array.
                if (!(_Val is string))
                {
                    return;
                }
                // RemoveEmptyEntries drops blanks, so "1:2,,3:4," yields exactly two entries, and
                // the array length matches the surviving entries.
                string[] arrOriData = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueMoneyType[] arrData = new AntiqueMoneyType[arrOriData.Length];
                for (int idx = 0; idx < arrOriData.Length; idx++)
                {
                    // Every entry needs at least two colon parts, both integers; any parts after
                    // the second are ignored.
                    string[] pair = arrOriData[idx].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    AntiqueMoneyType Npc = new AntiqueMoneyType();
                    Npc.nMoney = int.Parse(pair[0]);
                    Npc.nTxtId = int.Parse(pair[1]);
                    arrData[idx] = Npc;
                }
                _Obj = arrData;
            }
        }

        /// <summary>
        /// Same comma and colon layout as the money converter, but the left part is a float
        /// completion value and the right part an integer.
        /// </summary>
        public class ConvertAntiqueCompletionTyprProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrOriData = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueCompletionType[] arrData = new AntiqueCompletionType[arrOriData.Length];
                for (int idx = 0; idx < arrOriData.Length; idx++)
                {
                    string[] pair = arrOriData[idx].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    AntiqueCompletionType Npc = new AntiqueCompletionType();
                    // The first part is a float fraction such as "0.8:3". It is parsed with the
                    // invariant culture, so the client locale's decimal separator does not affect
                    // it.
                    Npc.nCompletion = float.Parse(pair[0], System.Globalization.CultureInfo.InvariantCulture);
                    // The second part is parsed with int.Parse under the current culture, unlike
                    // the float on the line above.
                    Npc.nCompletionValue = int.Parse(pair[1]);
                    arrData[idx] = Npc;
                }
                _Obj = arrData;
            }
        }

        /// <summary>
        /// Builds AntiqueTradeTerm entries from "interestId:level" pairs in cell order.
        /// </summary>
        public class ConvertAntiquTradeTeamProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrOriData = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueTradeTerm[] arrData = new AntiqueTradeTerm[arrOriData.Length];
                for (int idx = 0; idx < arrOriData.Length; idx++)
                {
                    string[] pair = arrOriData[idx].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    AntiqueTradeTerm Npc = new AntiqueTradeTerm();
                    // Both parts must be integers; each entry must hold at least two
                    // colon-separated parts.
                    Npc.nInterestId = int.Parse(pair[0]);
                    Npc.nInterestLevel = int.Parse(pair[1]);
                    arrData[idx] = Npc;
                }
                _Obj = arrData;
            }
        }

        /// <summary>
        /// Stage levels are 1-based: level n reads arrAntiqueStageName[n - 1] and resolves it
        /// through CTools.GetTextByStrID.
        /// </summary>
        public string GetAntiqueStageName(int nStageLevel)
        {
            // An empty string is returned for a missing array, level 0 or below, or a level past
            // the end; with three names, level 3 reads index 2, while level 4 and level 0 both
            // give "".
            if (arrAntiqueStageName == null || arrAntiqueStageName.Length < nStageLevel || (nStageLevel - 1) < 0)
            {
                return "";
            }
            else
            {
                return CTools.GetTextByStrID(arrAntiqueStageName[nStageLevel - 1]);
            }
        }
    }

    /// <summary>
    /// Dynasty rows; other tables convert a dynasty id cell into a row through the nested
    /// ConvertProperty.
    /// </summary>
    [CSVData("antiquedynasty", true)]
    public class AntiqueDynastyData : AData<AntiqueDynastyData>
    {
        [ParamProperty("name_id")]
        public int nNameID;
        /// <summary>
        /// Each read does a fresh TxtData lookup with nNameID and gives null when the id is absent;
        /// nothing is cached.
        /// </summary>
        public TxtData name_id
        {
            get
            {
                TxtData data = null;
                AData<TxtData>.Dict.TryGetValue(nNameID, out data);
                return data;
            }
        }
        [ParamProperty("pic")]
        public int nPicID;
        /// <summary>
        /// Resolves nPicID in the SourceData table on each access, returning null for an unknown
        /// id.
        /// </summary>
        public SourceData pic
        {
            get
            {
                SourceData data = null;
                AData<SourceData>.Dict.TryGetValue(nPicID, out data);
                return data;
            }
        }
        [ParamProperty("name_pic")]
        public int nNamePicID;
        /// <summary>
        /// Same per-access SourceData lookup, using nNamePicID.
        /// </summary>
        public SourceData name_pic
        {
            get
            {
                SourceData data = null;
                AData<SourceData>.Dict.TryGetValue(nNamePicID, out data);
                return data;
            }
        }
        [ParamProperty("introduce")]
        public int nIntroduceID;
        /// <summary>
        /// Per-access TxtData lookup for nIntroduceID; null when the id has no text row.
        /// </summary>
        public TxtData introduce
        {
            get
            {
                TxtData data = null;
                AData<TxtData>.Dict.TryGetValue(nIntroduceID, out data);
                return data;
            }
        }
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        [ParamProperty("open_or_not")]
        public int open_or_not;

        [ParamProperty("year_begin")]
        public int year_begin;

        /// <summary>
        /// Converts an integer cell to the matching AntiqueDynastyData row; the field gets null
        /// when the cell does not parse or no row has that id.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                // TryParseDataString.To supplies the integer; a failed parse stops here before any
                // Dict access.
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                // The check reads the Dict at conversion time, so the dynasty table must already
                // be filled, or every reference converts to null.
                if (!AData<AntiqueDynastyData>.Dict.ContainsKey(result))
                {
                    return;
                }
                // The stored object is the shared row from Dict, not a copy made for the
                // referencing field.
                _Obj = AData<AntiqueDynastyData>.Dict[result];
            }
        }
    };
    /// <summary>
    /// Producer rows; name_id turns the stored text id into a string on every read.
    /// </summary>
    [CSVData("antiqueproducer")]
    public class AntiqueProducerData : AData<AntiqueProducerData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        [ParamProperty("exist_type")]
        public int exist_type;
        [ParamProperty("exist_num")]
        public int exist_num;
        /// <summary>
        /// Resolves a producer id cell to its row, or to null when parsing or lookup fails; it
        /// depends on the producer table being filled first.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                if (!AData<AntiqueProducerData>.Dict.ContainsKey(result))
                {
                    return;
                }
                _Obj = AData<AntiqueProducerData>.Dict[result];
            }
        }
    };
    /// <summary>
    /// Set rows; set_ids holds pairs built by ConvertPropertyTwoParaList.
    /// </summary>
    [CSVData("antiqueset")]
    public class AntiqueSetData : AData<AntiqueSetData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("set_num")]
        public int set_num;
        [ParamProperty("set_ids"), ConvertPropertyTwoParaList]
        public TwoIntUnit[] set_ids;
        /// <summary>
        /// Resolves a set id cell to its AntiqueSetData row, giving null for a non-numeric cell or
        /// an unknown id.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                if (!AData<AntiqueSetData>.Dict.ContainsKey(result))
                {
                    return;
                }
                _Obj = AData<AntiqueSetData>.Dict[result];
            }
        }
    };

    /// <summary>
    /// Style rows, built with the same layout as producer and texture rows.
    /// </summary>
    [CSVData("antiquestyle")]
    public class AntiqueStyleData : AData<AntiqueStyleData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        [ParamProperty("exist_type")]
        public int exist_type;
        [ParamProperty("exist_num")]
        public int exist_num;
        /// <summary>
        /// Resolves a style id cell to its row; it needs the style table to be filled before the
        /// cell is converted.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                if (!AData<AntiqueStyleData>.Dict.ContainsKey(result))
                {
                    return;
                }
                _Obj = AData<AntiqueStyleData>.Dict[result];
            }
        }
    };
    /// <summary>
    /// Texture rows with value modifiers and exist settings.
    /// </summary>
    [CSVData("antiquetexture")]
    public class AntiqueTextureData : AData<AntiqueTextureData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        [ParamProperty("exist_type")]
        public int exist_type;
        [ParamProperty("exist_num")]
        public int exist_num;
        /// <summary>
        /// Resolves a texture id cell to its AntiqueTextureData row, or to null.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                if (!AData<AntiqueTextureData>.Dict.ContainsKey(result))
                {
                    return;
                }
                _Obj = AData<AntiqueTextureData>.Dict[result];
            }
        }
    };

    /// <summary>
    /// Type rows carrying separate sell, buy and value ratio and plus settings.
    /// </summary>
    [CSVData("antiquetype")]
    public class AntiqueTypeData : AData<AntiqueTypeData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("sell_ratio")]
        public float sell_ratio;
        [ParamProperty("sell_plus")]
        public int sell_plus;
        [ParamProperty("buy_ratio")]
        public float buy_ratio;
        [ParamProperty("buy_plus")]
        public int buy_plus;
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        /// <summary>
        /// Resolves a type id cell to its AntiqueTypeData row, or to null if the cell does not
        /// parse or the id is missing.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int result = 0;
                if (!TryParseDataString.To(_Val, out result))
                {
                    return;
                }
                if (!AData<AntiqueTypeData>.Dict.ContainsKey(result))
                {
                    return;
                }
                _Obj = AData<AntiqueTypeData>.Dict[result];
            }
        }
    };

    /// <summary>
    /// One property bonus parsed from a "propId:value" entry of the prop_add cell.
    /// </summary>
    public class addProp
    {
        public int nPropId;
        public int nPropAddValue;
    }
    /// <summary>
    /// Collection rows; each *_need integer keeps a raw id, and a matching property resolves it to
    /// a row in that requirement's table on every access.
    /// </summary>
    [CSVData("antiquecollection", true)]
    public class AntiqueCollectionData : AData<AntiqueCollectionData>
    {

        [ParamProperty("name_id")]
        public int nNameID;
        /// <summary>
        /// Looks up the name text on each read; null when nNameID has no TxtData row.
        /// </summary>
        public TxtData name
        {
            get
            {
                TxtData data = null;
                AData<TxtData>.Dict.TryGetValue(nNameID, out data);
                return data;
            }
        }

        [ParamProperty("achievement_id")]
        public int achievement_id;

        [ParamProperty("mod_id")]
        public int mod_id;
        /// <summary>
        /// Parsed by AntiqueAddProperty, whose array can hold null elements, so code reading
        /// prop_add must check each element.
        /// </summary>
        [ParamProperty("prop_add")]
        [AntiqueCollectionData.AntiqueAddProperty]
        public addProp[] prop_add;

        [ParamProperty("antiquenum_need")]
        public int antiquenum_need; // 需求数量
        /// <summary>
        /// 图鉴获取方式 0-典藏获取, 1－集市获取
        /// </summary>
        [ParamProperty("obtain_way")]
        public int obtain_way;
        /// <summary>
        /// 对应的古玩ItemBaseData ID
        /// </summary>
        [ParamProperty("antique_need"), ConvertIntArrayProperty]
        public int[] arrAntiqueNeed;

        /// <summary>
        /// Resolves only the first id in arrAntiqueNeed to an ItemBaseData row; ids after the first
        /// are ignored here, and null comes back for an empty or missing array or an unknown id.
        /// </summary>
        public ItemBaseData nAssignAntiqueData
        {
            get
            {
                if (arrAntiqueNeed != null && arrAntiqueNeed.Length != 0)
                {
                    ItemBaseData itemBaseData = null;
                    AData<ItemBaseData>.Dict.TryGetValue(arrAntiqueNeed[0], out itemBaseData);
                    if (itemBaseData != null)
                    {
                        return itemBaseData;
                    }
                }
                return null;
            }
        }

        [ParamProperty("antique_name")]
        public int antique_name_Id;
        [ParamProperty("dynasty_need")]
        public int nDynastyNeed; // 朝代
        /// <summary>
        /// This and the following *_need properties each run a fresh TryGetValue on their own table
        /// and return null when the stored id, such as 0 or an unused id, has no row.
        /// </summary>
        public AntiqueDynastyData dynasty_need
        {
            get
            {
                AntiqueDynastyData data = null;
                AData<AntiqueDynastyData>.Dict.TryGetValue(nDynastyNeed, out data);
                return data;
            }
        }
        [ParamProperty("age_need")]
        public int nAgeNeed; // 年代
        public AntiqueAgeData age_need
        {
            get
            {
                AntiqueAgeData data = null;
                AData<AntiqueAgeData>.Dict.TryGetValue(nAgeNeed, out data);
                return data;
            }
        }
        [ParamProperty("type_need")]
        public int nTypeNeed; // 类型
        public AntiqueTypeData type_need
        {
            get
            {
                AntiqueTypeData data = null;
                AData<AntiqueTypeData>.Dict.TryGetValue(nTypeNeed, out data);
                return data;
            }
        }
        [ParamProperty("category_need")]
        public int nCategoryNeed; // 地点
        public AntiqueCategoryData category_need
        {
            get
            {
                AntiqueCategoryData data = null;
                AData<AntiqueCategoryData>.Dict.TryGetValue(nCategoryNeed, out data);
                return data;
            }
        }
        [ParamProperty("set_need")]
        public int nSetNeed; // 组合
        public AntiqueSetData set_need
        {
            get
            {
                AntiqueSetData data = null;
                AData<AntiqueSetData>.Dict.TryGetValue(nSetNeed, out data);
                return data;
            }
        }
        [ParamProperty("producer_need")]
        public int nProducerNeed; // 窑口
        public AntiqueProducerData producer_need
        {
            get
            {
                AntiqueProducerData data = null;
                AData<AntiqueProducerData>.Dict.TryGetValue(nProducerNeed, out data);
                return data;
            }
        }
        [ParamProperty("texture_need")]
        public int nTextureNeed; // 工艺
        public AntiqueTextureData texture_need
        {
            get
            {
                AntiqueTextureData data = null;
                AData<AntiqueTextureData>.Dict.TryGetValue(nTextureNeed, out data);
                return data;
            }
        }
        [ParamProperty("style_need")]
        public int nStyleNeed; // 侧流
        public AntiqueStyleData style_need
        {
            get
            {
                AntiqueStyleData data = null;
                AData<AntiqueStyleData>.Dict.TryGetValue(nStyleNeed, out data);
                return data;
            }
        }
        /// <summary>
        /// Read as a float from the cell, with no range check in this class.
        /// </summary>
        [ParamProperty("intact_need")]
        public float intact_need; // 保存率
        [ParamProperty("accuracy_rate_need")]
        public float accuracy_rate_need; // 准确率

        [ParamProperty("collection_exp")]
        public int collection_exp;
        [ParamProperty("discription")]
        public int discriptionId;

        /// <summary>
        /// Per-access TxtData lookup for discriptionId; null when the text row is missing.
        /// </summary>
        public TxtData discription
        {
            get
            {
                TxtData data = null;
                AData<TxtData>.Dict.TryGetValue(discriptionId, out data);
                return data;
            }
        }
        [ParamProperty("collect_point")]
        public int collect_point;

        [ParamProperty("quality")]
        public int collect_quality;

        /// <summary>
        /// Builds the prop_add array from comma entries; entries of fewer than two colon parts keep
        /// their slot but leave it null.
        /// </summary>
        public class AntiqueAddProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                // Blank comma entries are removed before the array is sized, so they leave no slot
                // at all.
                string[] arrOriData = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                addProp[] arrData = new addProp[arrOriData.Length];
                for (int idx = 0; idx < arrOriData.Length; idx++)
                {
                    string[] pair = arrOriData[idx].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // Only entries with both parts get an object; for example "3:10,7" gives one
                    // addProp (3, 10) followed by a null slot.
                    if (pair.Length >= 2)
                    {
                        arrData[idx] = new addProp();
                        arrData[idx].nPropId = int.Parse(pair[0]);
                        arrData[idx].nPropAddValue = int.Parse(pair[1]);
                    }
                    
                }
                _Obj = arrData;
            }
        }
    };

    /// <summary>
    /// Valuable rows; name turns name_id into text on each read.
    /// </summary>
    [CSVData("antiquevaluable")]
    public class AntiqueValuableData : AData<AntiqueValuableData>
    {
        [ParamProperty("name_id")]
        public int name_id;
        public string name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        [ParamProperty("identity_ratio")]
        public int identity_ratio;

        [ParamProperty("identity_plus")]
        public int identity_plus;
    };
    /// <summary>
    /// Year rows whose name text is a format template filled with year_int by Name.
    /// </summary>
    [CSVData("antiqueyears")]
    public class AntiqueYearsData : AData<AntiqueYearsData>
    {
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }
        [ParamProperty("year_int")]
        public int year_int;
        /// <summary>
        /// Uses the looked-up name text as a string.Format pattern with year_int as argument {0};
        /// an empty string is returned when the text lookup gives null.
        /// </summary>
        public string Name
        {
            get
            {
                if (name_id != null)
                {
                    // The text must be a valid format string: braces other than placeholders the
                    // single argument can fill make string.Format throw.
                    return string.Format(name_id, year_int);
                }
                return "";
            }
        }
        [ParamProperty("value_ratio")]
        public float value_ratio;
        [ParamProperty("value_plus")]
        public int value_plus;
        [ParamProperty("belong_age")]
        public int belong_age;

        [ParamProperty("weight")]
        public int weight;
    };

    /// <summary>
    /// Slot rows whose opening requirement comes from the open_req cell.
    /// </summary>
    [Serializable]
    [CSVData("arm")]
    public class ArmSlotData : AData<ArmSlotData>
    {
        /// <summary>
        /// Null when the cell yields no usable interest id; see ConvertInterestNeedProperty.
        /// </summary>
        [ParamProperty("open_req"), ConvertInterestNeedProperty]
        public InterestNeed needInterest;
    };

    /// <summary>
    /// Required interest id and level parsed from an "id:level" cell.
    /// </summary>
    public class InterestNeed
    {
        public int nInterestDataID;
        public int nNeedLevel;
        /// <summary>
        /// Looks up the InterestData row on every read and returns null for an unknown id.
        /// </summary>
        public InterestData aInterestData
        {
            get
            {
                InterestData aData = null;
                InterestData.Dict.TryGetValue(nInterestDataID, out aData);
                return aData;
            }
        }
    };

    /// <summary>
    /// Parses an "id:level" cell into an InterestNeed, using only the first comma-separated entry.
    /// </summary>
    public class ConvertInterestNeedProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            InterestNeed aNeed = new InterestNeed();
            string[] vaParam = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // Any entries after the first comma entry are dropped; "5:2,6:3" keeps only "5:2".
            if (vaParam != null && vaParam.Length >= 1)
            {
                vaParam = vaParam[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            }
            // An entry without both an id and a level leaves the result null.
            if (vaParam != null && vaParam.Length >= 2)
            {
                // ToInt falls back to 0 for text that does not parse.
                int nTempID = TryParseDataString.ToInt(vaParam[0], 0);
                // An id of 0, either parsed or from the fallback, counts as no requirement, so the
                // field stays null; "12:3" gives id 12 and level 3, and "0:3" gives null.
                if (nTempID != 0)
                {
                    aNeed.nInterestDataID = nTempID;
                    aNeed.nNeedLevel = TryParseDataString.ToInt(vaParam[1], 0);
                    _Obj = aNeed;
                }
            }
        }
    };

    /// <summary>
    /// Level rows for the "twometers" table, holding yin and yang additions, costs and unlock data
    /// per level.
    /// </summary>
    [CSVData("twometers", true)]
    public class AstrotechData : AData<AstrotechData>
    {
        public const int nAstrotechDataStartId = 96000000;
        [ParamProperty("level")]
        public int nLevel;

        [ParamProperty("name")]
        public int nName;
        public string strName
        {
            get
            {
                return CTools.GetTextByStrID(nName);
            }
        }

        [ParamProperty("effect_level")]
        public int nEffectLevel;

        [ParamProperty("yin_prop_addition")]
        public float fYinPropAddition;

        [ParamProperty("yang_prop_addition")]
        public float fYangPropAddition;

        [ParamProperty("level_need")]
        public int nLevelNeed;

        [ParamProperty("item_cost"), ConvertIdAndIntValue]
        public List<IdAndIntValue> itemCost;

        /// <summary>
        /// Integer array built by ConvertIntArry from the open_door cell.
        /// </summary>
        [ParamProperty("open_door"), ConvertIntArry]
        public int[] m_arrOpenDoor;

        /// <summary>
        /// Dictionary built by ConvertIntIntDic; its key and value meaning is set by the code that
        /// reads it.
        /// </summary>
        [ParamProperty("need_max_level"), ConvertIntIntDic]
        public Dictionary<int, int> m_dicNeedMaxLevel;

        [ParamProperty("yin_prop_num")]
        public int nYinPropNum;

        [ParamProperty("yang_prop_num")]
        public int nYangPropNum;

        [ParamProperty("lock_cost"), ConvertInfoModelProperty]
        public ItemNeedList[] m_arrLockCost;

        [ParamProperty("resert_cost"), ConvertIdAndIntValue]
        public List<IdAndIntValue> m_ltResertCost;

        /// <summary>
        /// Picks the yin addition only for E_YinProp; any other enum value, including values added
        /// later, returns the yang addition.
        /// </summary>
        public float GetPropAdditionWithType(RENLABEX.Game.E_AstrotechPropType ePropType)
        {
            if (ePropType == RENLABEX.Game.E_AstrotechPropType.E_YinProp)
            {
                return fYinPropAddition;
            }
            return fYangPropAddition;
        }
    }
    /// <summary>
    /// 八門表
    /// </summary>
    [CSVData("eightdoor", true)]
    public class EightDoorData : AData<EightDoorData>
    {
        /// <summary>
        /// Fixed base id kept next to the door rows; the methods in this class do not read it.
        /// </summary>
        public const int nEightDoorDataStartId = 97000000;
        [ParamProperty("type")]
        public int nType;

        [ParamProperty("name")]
        public int nName;
        public string strName
        {
            get
            {
                return CTools.GetTextByStrID(nName);
            }
        }

        [ParamProperty("prop_id")]
        public int nPropID;

        /// <summary>
        /// Per-level addition amounts; CalCurrPropValueWithLevel adds up a prefix of this array.
        /// </summary>
        [ParamProperty("prop_addition"), ConvertIntArry]
        public int[] m_arrPropAddition;

        /// <summary>
        /// Experience values indexed by level from 0, read by CalCurrExpWithLevel.
        /// </summary>
        [ParamProperty("exp_levelup"), ConvertIntArry]
        public int[] m_arrExpLevelUp;

        /// <summary>
        /// 根据增益表计算当前该门等级属性总值
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public int CalCurrPropValueWithLevel(int nLevel)
        {
            // The total is the sum of the first nLevel additions; a level of zero or below adds
            // nothing and returns 0.
            int nValue = 0;
            // Levels beyond the table are clamped to its length, so a high level returns the full
            // sum.
            if (nLevel > m_arrPropAddition.Length)
                nLevel = m_arrPropAddition.Length;
            // With additions [5, 10, 20], level 2 gives 5 + 10 = 15, and level 5 is clamped to 3
            // and gives 35.
            for (int index = 0; index < m_arrPropAddition.Length; ++index)
            {
                if (index >= nLevel)
                    break;
                else
                    nValue += m_arrPropAddition[index];
            }
            return nValue;
        }

        /// <summary>
        /// Returns the experience stored at index nLevel, read directly with no 1-based shift,
        /// unlike the sum above.
        /// </summary>
        public int CalCurrExpWithLevel(int nLevel)
        {
            // A missing or empty experience table gives 0 for every level.
            if (m_arrExpLevelUp == null || m_arrExpLevelUp.Length == 0)
                return 0;

            // Out-of-range levels give 0 rather than throwing; with three entries, level 3 and
            // level -1 both return 0.
            if (nLevel < 0 || nLevel >= m_arrExpLevelUp.Length)
                return 0;

            return m_arrExpLevelUp[nLevel];

        }
    }

    /// <summary>
    /// Single-row config read through Get with the private fixed id OdddoorConfigID.
    /// </summary>
    [CSVData("odddoorconfig", true)]
    public class OdddoorConfigData : AData<OdddoorConfigData>
    {
        private const int OdddoorConfigID = 95000001;
        /// <summary>
        /// Cached row; it stays null until the lookup succeeds, so calls before the table is loaded
        /// keep retrying.
        /// </summary>
        private static OdddoorConfigData _Instance = null;

        [ParamProperty("select_jewel")]
        public int nSelectJewel;	// 选择奇闻异宝消耗的奇石

        [ParamProperty("twometers_max")]
        public int nTwometersMax;   // 奇门上限

        [ParamProperty("cost_type")]
        public int nCostType;       // 洗出来的八门消失规则

        [ParamProperty("obtain_item")]
        public int nObtainItem;     // 获得奇石的拜访事件ID

        /// <summary>
        /// Returns the cached row, or tries the Dict again while the cache is still null.
        /// </summary>
        public static OdddoorConfigData Get()
        {
            if (_Instance == null)
            {
                AData<OdddoorConfigData>.Dict.TryGetValue(OdddoorConfigID, out _Instance);
            }
            return _Instance;
        }
    }
    /// <summary>
    /// Chat bubble rows with resources, colors, bonuses and an optional time limit.
    /// </summary>
    [CSVData("popchat")]
    public class ChatPopData : AData<ChatPopData>
    {
        [ParamProperty("pop_name")]
        public int nNameId;
        [ParamProperty("pop_quality")]
        public int nQuality;
        [ParamProperty("pop_type")]
        public int nType;
        [ParamProperty("pop_self_resource")]
        public int pop_self_resource;
        [ParamProperty("pop_other_resource")]
        public int pop_other_resource;
        [ParamProperty("pop_gradient")]
        public int pop_gradient;

        /// <summary>
        /// Kept as the raw cell string, not parsed into a color here.
        /// </summary>
        [ParamProperty("pop_title_color")]
        public string pop_title_color;

        [ParamProperty("pop_title_down_color")]
        public string pop_title_down_color;

        /// <summary>
        /// Any nTime above 0 marks the bubble as time-limited; 0 or a negative value means no
        /// limit.
        /// </summary>
        public bool IsLimitTime
        {
            get
            {
                return nTime > 0;
            }
        }

        /// <summary>
        /// Property bonuses built by ConvertIdAndIntValue from the pop_addition cell.
        /// </summary>
        [ParamProperty("pop_addition"), ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_addProperty;

        [ParamProperty("pop_condition")]
        public int nConditionTxtId;
        [ParamProperty("pop_value")]
        public int nValue;
        [ParamProperty("time")]
        public int nTime;
    }
    /// <summary>
    /// 活动兑换相关
    /// </summary>
    [CSVData("exchangeactiveday")]
    public class ExchangeActiveDayData : AData<ExchangeActiveDayData>
    {
        /// <summary>
        /// Cached row for Get; it stays null while the lookup fails.
        /// </summary>
        private static ExchangeActiveDayData aData = null;
        /// <summary>
        /// Returns the row with the fixed id written in the lookup below, caching it after the
        /// first success.
        /// </summary>
        public static ExchangeActiveDayData Get()
        {
            if (aData == null)
            {
                // The row id is written inline here, unlike the other config classes, which keep
                // it in a named field.
                AData<ExchangeActiveDayData>.Dict.TryGetValue(93000001, out aData);
            }
            return aData;
        }

        /// <summary>
        /// Stage experience values built by ConvertIntArry from the stage_exp cell.
        /// </summary>
        [ParamProperty("stage_exp"), ConvertIntArry]
        public int[] arrStageExp;

        /// <summary>
        /// This and the next three lists are parsed by ConvertIdAndIntValue from separate columns.
        /// </summary>
        [ParamProperty("exchange_1"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ltExchange1;

        [ParamProperty("exchange_2"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ltExchange2;

        [ParamProperty("exchange_3"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ltExchange3;

        [ParamProperty("exchange_item"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ltExchangeItem;

    };

}
