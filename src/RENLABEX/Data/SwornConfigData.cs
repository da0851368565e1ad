/*
 * Holds the brotherconfig key/value table, where each row gives a key name, a data type and a text
 * value, and exposes it as typed settings. On its first call, Get builds a private SwornConfig
 * from every row in Dict. Int and float rows go into two name-keyed dictionaries, and text or
 * string rows are parsed by ParseString into item and property lists. The instance properties read
 * that shared static table, so Get must run before any of them. The nested converters parse
 * colon-and-comma lists into ItemNeed and SwornPropertyModel entries.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// One entry from the brothers_attribute list; nIcon stays 0 when the source entry gives only a
    /// title and details.
    /// </summary>
    public class SwornPropertyModel
    {
        public int nIcon; //属性图标ID
        public int nTitle; //属性名称ID
        public int nDetails; //属性详情ID
    }

    [Serializable]
    [CSVData("brotherconfig", true)]
    public class SwornConfigData : AData<SwornConfigData>
    {
        /// <summary>
        /// Typed view of all rows, filled by Get; ints and floats live in separate dictionaries, so
        /// one name can hold one int and one float.
        /// </summary>
        class SwornConfig
        {
            public Dictionary<string, int> gameConfigIntInfo = new Dictionary<string, int>();
            public Dictionary<string, float> gameConfigFloatInfo = new Dictionary<string, float>();

            public List<ItemNeed> ltSwornUseItem;

            public List<ItemNeed> ltSetTitleItem;

            public List<SwornPropertyModel> ltSwornPreperty;

            /// <summary>
            /// A missing name logs and returns 0, so a setting absent from the table reads as 0
            /// rather than failing.
            /// </summary>
            public int GetInt(string name)
            {
                if (!gameConfigIntInfo.ContainsKey(name))
                {
                    Debug.Log("SwornConfigData 中的   GetInt    " + name + " 为空 " + gameConfigIntInfo.ContainsKey(name));
                    return 0;
                }
                return gameConfigIntInfo[name];
            }

            public float GetFloat(string name)
            {
                if (!gameConfigFloatInfo.ContainsKey(name))
                {
                    Debug.Log("SwornConfigData 中的  GetFloat  " + name + " 为空 " + gameConfigFloatInfo.ContainsKey(name));
                    return 0;
                }
                return gameConfigFloatInfo[name];
            }

            /// <summary>
            /// Dictionary.Add throws ArgumentException when the name is already present, so each
            /// int name and each float name must appear only once.
            /// </summary>
            public void Add(string key, int value)
            {
                gameConfigIntInfo.Add(key, value);
            }

            public void Add(string key, float value)
            {
                gameConfigFloatInfo.Add(key, value);
            }
        }

        /// <summary>
        /// Static, so every SwornConfigData instance reads the same table; it is null until Get
        /// runs.
        /// </summary>
        private static SwornConfig aData;
        /// <summary>
        /// Empty instance returned by Get as the handle for the properties; once it is non-null,
        /// the table counts as built.
        /// </summary>
        private static SwornConfigData aDataHost;

        [ParamProperty("key_word")]
        public string str_name;

        [ParamProperty("data_type")]
        public string str_type;

        [ParamProperty("value")]
        public string value;

        /// <summary>
        /// Routes a text row by its key name to the matching converter. Names other than
        /// sworn_prop, title_change_prop and brothers_attribute are ignored, and a value that does
        /// not convert stores null.
        /// </summary>
        private void ParseString(SwornConfig info, SwornConfigData data)
        {
            object currencyConvert = null;
            if (data.str_name == "sworn_prop")
            {
                new CurrencyConvert().To(data.value, out currencyConvert);
                info.ltSwornUseItem = currencyConvert as List<ItemNeed>;
                return;
            }
            if (data.str_name == "title_change_prop")
            {
                new CurrencyConvert().To(data.value, out currencyConvert);
                info.ltSetTitleItem = currencyConvert as List<ItemNeed>;
                return;
            }
            if (data.str_name == "brothers_attribute")
            {
                object oData;
                new SwornPropertyConvert().To(data.value, out oData);
                info.ltSwornPreperty = oData as List<SwornPropertyModel>;
                return;
            }
        }

        /// <summary>
        /// Builds the table on the first call only; later calls return the same instance without
        /// reading Dict again, so rows added afterwards are not seen.
        /// </summary>
        public static SwornConfigData Get()
        {
            if (aDataHost == null)
            {
                // aDataHost is set before the rows are read, so if a row throws part way, later
                // calls return the partly filled table.
                aDataHost = new SwornConfigData();
                aData = new SwornConfig();
                int value = 0;
                float floatvalue = 0;
                foreach (int key in Dict.Keys)
                {
                    switch (Dict[key].str_type)
                    {
                        case "int":
                            // On a parse failure the error is logged and int.TryParse has set
                            // value to 0, so the name is stored as 0; for example, "12a" stores 0.
                            if (!int.TryParse(Dict[key].value, out value))
                            {
                                BLog.E("SwornConfigData  Not is int  " + Dict[key].str_name + "   " + Dict[key].value);
                            }
                            aData.Add(Dict[key].str_name, value);
                            break;
                        case "float":
                            // Uses the invariant culture with Float and AllowThousands, so
                            // "1,250.5" parses as 1250.5 under any device locale; a failure logs
                            // and stores 0.
                            if (!float.TryParse(Dict[key].value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out floatvalue))
                            {
                                BLog.E("SwornConfigData  Not is float  " + Dict[key].str_name + "   " + Dict[key].value);
                            }
                            aData.Add(Dict[key].str_name, floatvalue);
                            break;
                        // Text and string rows go to ParseString; continue and break both move on
                        // to the next row here.
                        case "text":
                        case "string":
                            Dict[key].ParseString(aData, Dict[key]);
                            continue;
                        // Rows with any other data_type are skipped and never reach GetInt or
                        // GetFloat.
                        default:
                            continue;
                    }
                }
            }
            return aDataHost;
        }

        /// <summary>
        /// 开启兄弟所需的竞技场阶级
        /// </summary>
        public int nOpenDragonTeamLevel
        {
            // Like the other int settings here, reads the shared table by key and gives 0 plus a
            // log line when the key is absent.
            get { return aData.GetInt("bigteam_level"); }
        }

        /// <summary>
        /// 开启兄弟所需的玩家等级
        /// </summary>
        public int nOpenPlayerLevel
        {
            get { return aData.GetInt("player_level"); }
        }

        /// <summary>
        /// 结交所需的道具
        /// </summary>
        public List<ItemNeed> SwornUseItem
        {
            // Null when the row is missing or its value yields no item pairs.
            get { return aData.ltSwornUseItem; }
        }

        /// <summary>
        /// 修改称号所需的道具
        /// </summary>
        public List<ItemNeed> SetSwornTitleNameUseItem
        {
            get { return aData.ltSetTitleItem; }
        }

        /// <summary>
        /// Null when brothers_attribute is missing or holds no entry with at least two fields.
        /// </summary>
        public List<SwornPropertyModel> ltSwornProperty
        {
            get { return aData.ltSwornPreperty; }
        }

        /// <summary>
        /// 结交兄弟所需要的友情火把数量
        /// </summary>
        public int nSwornFriendNum
        {
            get { return aData.GetInt("friend_price"); }
        }

        /// <summary>
        /// 兄弟编排排序所需的时间
        /// </summary>
        public int nSwornCreateSortOneTime
        {
            get { return aData.GetInt("age_sort_time"); }
        }

        /// <summary>
        /// 兄弟修改称号所需的时间
        /// </summary>
        public int nSwornSetTitleNameTime
        {
            get { return aData.GetInt("title_time"); }
        }

        /// <summary>
        /// 兄弟完成动画所需的时间
        /// </summary>
        public int nSwornFinshAnimate
        {
            get { return aData.GetInt("brothers_animation"); }
        }

        /// <summary>
        /// 兄弟 全队员普攻附加伤害
        /// </summary>
        public int act_add
        {
            get { return aData.GetInt("act_add"); }
        }

        /// <summary>
        /// 兄弟 队友 减少自身受到伤害
        /// </summary>
        public int hurt_down
        {
            get { return aData.GetInt("hurt_down"); }
        }

        /// <summary>
        /// 兄弟 玩家自身普攻附加伤害加成
        /// </summary>
        public int take_effect_player
        {
            get { return aData.GetInt("take_effect_player"); }
        }

        /// <summary>
        /// 兄弟 NPC 的世界地图Id
        /// </summary>
        public int SwornNpcWorldId
        {
            get { return aData.GetInt("npc_map"); }
        }

        /// <summary>
        /// 兄弟最大成员数
        /// </summary>
        public int SwornMaxPlayerNum
        {
            get { return aData.GetInt("max_number"); }
        }

        /// <summary>
        /// 兄弟 NPC ID
        /// </summary>
        public int SwornNpcID
        {
            get { return aData.GetInt("npc_id"); }
        }

        /// <summary>
        /// 称号最大字数
        /// </summary>
        public int SetTitleNameMaxSize
        {
            get { return aData.GetInt("hurt_down_max"); }
        }

        /// <summary>
        /// 称号最小字数
        /// </summary>
        public int SetTitleNameMinSize
        {
            get { return aData.GetInt("hurt_down_min"); }
        }

        /// <summary>
        /// 修改称号需求主公等级
        /// </summary>
        public int SetTitleNameLevel
        {
            get { return aData.GetInt("name_change"); }
        }

        /// <summary>
        /// 兄弟创建 设置称号所需的时间
        /// </summary>
        public int nCreateSwornSetTitleTime
        {
            get { return aData.GetInt("title_Specialtime"); }
        }

        /// <summary>
        /// 创建兄弟 编排新排序所需的时间
        /// </summary>
        public int nCreateSwornSort
        {
            get { return aData.GetInt("age_sort_Specialtime"); }
        }

        /// <summary>
        /// 检查称号字数是否符合要求
        /// </summary>
        /// <param name="strTitleName"></param>
        /// <param name="aMoulePlay"></param>
        /// <returns></returns>
        public bool IsTitleNameSizeSuitable(string strTitleName, CMoudlePlay aMoulePlay)
        {
            // Length counts UTF-16 code units, and the allowed range includes both ends. With min
            // 2 and max 6, a title of 2 to 6 characters passes, while 7 characters shows the
            // notice and returns false. A null title throws.
            int size = strTitleName.Length;
            if (size > SetTitleNameMaxSize || size < SetTitleNameMinSize)
            {
                aMoulePlay.ShowNotice(90095854, 0);
                return false;
            }
            return true;
        }

        public class SwornPropertyConvert : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;

                // Entries are separated by commas and fields by colons, so "12:34:56,78:90" gives
                // {icon 12, title 34, details 56} and {title 78, details 90} with icon 0.
                string[] arrPropertyItems = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<SwornPropertyModel> ltResult = new List<SwornPropertyModel>();
                for (int i = 0; i < arrPropertyItems.Length; i++)
                {
                    if (arrPropertyItems[i] == null)
                        continue;
                    SwornPropertyModel aData = new SwornPropertyModel();
                    string[] arrPro = arrPropertyItems[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Fields past the third are ignored; an entry with a single field is dropped.
                    if (arrPro.Length >= 3)
                    {
                        aData.nIcon = TryParseDataString.ToInt(arrPro[0], 0);
                        aData.nTitle = TryParseDataString.ToInt(arrPro[1], 0);
                        aData.nDetails = TryParseDataString.ToInt(arrPro[2], 0);
                        ltResult.Add(aData);
                        continue;
                    }
                    else if (arrPro.Length >= 2)
                    {
                        aData.nTitle = TryParseDataString.ToInt(arrPro[0], 0);
                        aData.nDetails = TryParseDataString.ToInt(arrPro[1], 0);
                        ltResult.Add(aData);
                        continue;
                    }
                }
                // An input with no usable entry yields null, not an empty list.
                if (ltResult.Count > 0)
                    _Obj = ltResult;
            }
        }

        public class CurrencyConvert : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;

                // Each id:count pair becomes one ItemNeed, so "1001:5,1002:3" gives item 1001 x5
                // and item 1002 x3. Extra fields are ignored and single-field entries are dropped.
                // Fields go through TryParseDataString.ToInt with 0 passed as the default.
                string[] arrCurrencyItems = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<ItemNeed> ltResult = new List<ItemNeed>();
                for (int i = 0; i < arrCurrencyItems.Length; i++)
                {
                    if (arrCurrencyItems[i] == null)
                        continue;
                    ItemNeed aData = new ItemNeed();
                    string[] arrPro = arrCurrencyItems[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrPro.Length >= 2)
                    {
                        int value = TryParseDataString.ToInt(arrPro[0], 0);
                        aData.nItemDataID = value;
                        aData.nNumber = TryParseDataString.ToInt(arrPro[1], 0);
                        ltResult.Add(aData);
                        continue;
                    }
                }
                // As with SwornPropertyConvert, no usable pair leaves _Obj null.
                if (ltResult.Count > 0)
                    _Obj = ltResult;
            }
        }
    }
}
