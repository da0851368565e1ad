/*
 * Describes one row of the title table and parses its packed string columns on demand, caching
 * each result in a private field. The performance and head id lists are comma-separated ints. For
 * guild titles with two or more ids the shown id is the second; otherwise it is the first. The
 * name methods build display text from those ids and caller-supplied names. Upgrade costs and
 * per-level properties are parsed into dictionaries on the first call to
 * GetUpgradeOrAdvanceConsume or GetProperties, so DicLvConsumNeed and DicLvProperties stay null
 * until then.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    /// One id:value pair from title_addition, filled by GetTitleProp.
    /// </summary>
    public class TitleProperty
    {
        public int nPropId;              // id
        public int nPropValue;           // 对应的值
    }

    [CSVData("title", true)]
    public class TitleData : AData<TitleData>
    {
        [ParamProperty("title_color")]
        public int title_color;                                             // 称号底板颜色

        [ParamProperty("title_type1")]
        public int title_type1;                                             // 称号类型
        [ParamProperty("title_type2")]
        public int title_type2;                                             // 称号子类型

        [ParamProperty("title_name")]
        public string title_name = "";                                      // 称号名字
        /// <summary>
        /// Comma-separated int ids read by ArrTitlePerformance. It has no default, so the column
        /// must be filled before that property is read.
        /// </summary>
        [ParamProperty("title_performance")]
        public string _title_performance;                                   // 称号表现
        private int[] arrTitle_Performance;                                 // 存储称号配置信息

        [ParamProperty("title_time")]
        public int title_time;                                              // 称号有效时间

        [ParamProperty("title_job")]
        public int title_job;                                               // 职业 -1 不限制 1华夏 2 神龙 3 苍月
        [ParamProperty("title_camp")]
        public int title_camp;                                              // 阵营 -1 不限制 1邪祟 2 守序 3 人形 

        [ParamProperty("title_condition")]                                  // 称号获取条件
        public string title_condition = "";                                 //    描述
        [ParamProperty("title_addition")]                                   // 属性加成
        public string title_addition;                                       // 命中(#命中ID):5#0.05#6#0.05#7#0.05#8#0.05;

        [ParamProperty("is_show")]
        [ConvertBoolData]
        public bool is_show;                                                // 是否在称号界面显示， false 不显示

        [ParamProperty("title_head")]                                       // 称号字段长度
        public string title_head;                                           //    描述

        private int[] _ltTitle_head;                                        // 称号头字段
        private TitleProperty[] m_arrTitleAddition;                         // 称号属性加成
        private List<IdAndFloatValue> ltTittleAddition;

        /// <summary>
        /// Bound to the same title_condition column as the string field above, but converted into
        /// id and value pairs.
        /// </summary>
        [ParamProperty("title_condition")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> levelUpProperty;                         // 成就称号升级加成

        [ParamProperty("strengthen_attribute")]
        public string strUpgradeProperty = "";                              // 升级属性，char表现为 数据1#类型1:数值1,类型2:数值2 以类型#数值的方式表达所有，对应医生的5 : 3,8 : 4的方法一模一样，加入科技阵营的类型配置并且《成就方案.docx》中已经落实策划表要怎么填
        /// <summary>
        /// Filled by GetUpgradeOrAdvanceConsume on its first call and never rebuilt afterwards.
        /// </summary>
        private Dictionary<int, List<ItemNeed>> m_dicLvConsumeNeed;         // 升级需要的材料消耗 key:升级数 value:进阶所需物品列表和数量
        /// <summary>
        /// Filled by GetProperties on its first call and never rebuilt afterwards.
        /// </summary>
        private Dictionary<int, List<IdAndFloatValue>> m_dicLvProperties;   // 升级属性加成

        [ParamProperty("title_value")]
        public int title_value;                                             // 称号称谓

        // 升级、进阶
        [ParamProperty("strengthen")]
        public int strengthen;                                              // 升级等级上限
        [ParamProperty("strengthen_itemconsum")]
        public string strConsume;                                           // 进阶升级消耗，char表现为 数据1#物ID:数量;物ID:数量,数据2#物ID:数量;物ID:数量 以#分隔级数数据和后面物品列表数据，以,分隔同级别不同的物品数据，以;分隔物品数据的区分，以:分隔物品的ID和数量，目前是 数据为1的时候range填写 物品id1:数量#物品id1:数量，策划表填写再加以转换如"1":[["物品id1","数量"],["物品id1","数量"]]
        // 升级、进阶
        public int[] ArrTitlePerformance
        {
            get
            {
                // Parsed once; later reads return the cached array even if _title_performance
                // changes.
                if (arrTitle_Performance == null)
                {
                    string[] arrStrID = _title_performance.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    arrTitle_Performance = new int[arrStrID.Length];

                    for (int i = 0; i < arrStrID.Length; i++)
                    {
                        // A bad entry is logged and left as 0 in its slot, so "101,x" gives
                        // {101,0} and the length still counts it.
                        if (!int.TryParse(arrStrID[i], out arrTitle_Performance[i]))
                        {
                            BLog.E("TitleData title_performance 字符串填写格式有误");
                        }
                    }
                }
                return arrTitle_Performance;
            }
        }

        // 显示的称号ID
        public int title_performance
        {
            get
            {
                // No ids yields 0.
                if (ArrTitlePerformance == null || ArrTitlePerformance.Length <= 0)
                {
                    return 0;
                }

                // With "500,501" a guild title shows 501 and any other type shows 500; a guild
                // title with only one id falls back to index 0.
                if (title_type1 == (int)(TitleSys.eNum_TitleType.Guild) && ArrTitlePerformance.Length > 1)
                {
                    return ArrTitlePerformance[1];     // 有传duty_id，按使用称号人的职称显示
                }
                else
                {
                    return ArrTitlePerformance[0];     // 否则按第一个ID显示，这里显示的ID即为ui表中设置的正常的id
                }
            }
        }

        //获取表现对应的名字
        public string GetTitlePerformanceName(List<string> strTitleName)
        {
            // Normal titles look up the text of title_performance and ignore the names. Guild
            // titles with names and at least two ids format the text of the first id, using the
            // names as arguments. Every other case joins the names.
            if (title_type1 == (int)(TitleSys.eNum_TitleType.Normal_Title))
            {
               return CTools.GetTextByStrID(title_performance);
            }
            else if (title_type1 == (int)(TitleSys.eNum_TitleType.Guild)
                    && null != strTitleName && strTitleName.Count > 0
                    && null != ArrTitlePerformance && ArrTitlePerformance.Length >= 2)
            {
                return CTools.GetTextByStrID(ArrTitlePerformance[0], strTitleName.ToArray());
            }
            else
            {
                // Names are joined with no separator, so {"A","B"} gives "AB", and a null list
                // gives an empty string.
                string strName = "";
                if (null != strTitleName)
                {
                    for (int i = 0; i < strTitleName.Count; i++)
                    {
                        strName = strName + strTitleName[i];
                    }
                }
                return strName;
            }
        }

        public int[] ArrTitle_head
        {
            get
            {
                // Same parsing and caching as ArrTitlePerformance, applied to title_head, which
                // also has no default.
                if (_ltTitle_head == null)
                {
                    string[] arrStrID = title_head.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    _ltTitle_head = new int[arrStrID.Length];

                    for (int i = 0; i < arrStrID.Length; i++)
                    {
                        if (!int.TryParse(arrStrID[i], out _ltTitle_head[i]))
                        {
                            BLog.E("TitleData title_head 字符串填写格式有误");
                        }
                    }
                }
                return _ltTitle_head;
            }
        }

        //获取表现对应的名字
        public string GetTitleHeadName(List<string> strTitleName)
        {
            // Same three branches as GetTitlePerformanceName, using TitleHeadId and ArrTitle_head.
            if (title_type1 == (int)(TitleSys.eNum_TitleType.Normal_Title))
            {
                return CTools.GetTextByStrID(TitleHeadId);
            }
            else if (title_type1 == (int)(TitleSys.eNum_TitleType.Guild)
                    && null != strTitleName && strTitleName.Count > 0
                    && null != ArrTitle_head && ArrTitle_head.Length >= 2)
            {
                return CTools.GetTextByStrID(ArrTitle_head[0], strTitleName.ToArray());
            }
            else
            {
                string strName = "";
                if (null != strTitleName)
                {
                    for (int i = 0; i < strTitleName.Count; i++)
                    {
                        strName = strName + strTitleName[i];
                    }
                }
                return strName;
            }
        }

        // 称号开头字段ID
        public int TitleHeadId
        {
            get
            {
                // Same rule as title_performance: 0 when empty, the second id for guild titles
                // with two or more ids, and the first id otherwise.
                if (ArrTitle_head == null || ArrTitle_head.Length <= 0)
                {
                    return 0;
                }
                if (title_type1 == (int)(TitleSys.eNum_TitleType.Guild) && ArrTitle_head.Length > 1)
                {
                    return ArrTitle_head[1];     // 有传duty_id，按使用称号人的职称显示
                }
                else
                {
                    return ArrTitle_head[0];     // 否则按第一个ID显示，这里显示的ID即为ui表中设置的正常的id
                }
            }
        }

        /// <summary>
        /// 称号属性加成
        /// </summary>
        public TitleProperty[] arrTitleAddition
        {
            get
            {
                // Parsed once from title_addition through GetTitleProp.
                if (m_arrTitleAddition == null)
                {
                    m_arrTitleAddition = GetTitleProp(title_addition);
                }
                return m_arrTitleAddition;
            }
        }
        public List<IdAndFloatValue> TittleAdditionList
        {
            get
            {
                // A new list is built from the cached array on every read. Null slots left by
                // malformed entries are skipped, equal entries are added once, and each int value
                // becomes the float fValue.
                if (arrTitleAddition != null)
                {
                    ltTittleAddition = new List<IdAndFloatValue>();
                    for (int i = 0; i < arrTitleAddition.Length; i++)
                    {
                        IdAndFloatValue info = new IdAndFloatValue();
                        if (arrTitleAddition[i] != null)
                        {
                            info.nID = arrTitleAddition[i].nPropId;
                            info.fValue = arrTitleAddition[i].nPropValue;
                            if (!ltTittleAddition.Contains(info))
                            {
                                ltTittleAddition.Add(info);
                            }
                        }
                    }
                }
                return ltTittleAddition;
            }
        }
        /// <summary>
        /// Splits on ',' into entries and each entry on ':' into id and value; an entry without
        /// exactly two parts leaves a null slot. "5:3,bad,8:4" gives {(5,3), null, (8,4)}.
        /// Non-numeric parts make int.Parse throw, and it is the parameter, not the field of the
        /// same name, that gets parsed.
        /// </summary>
        public TitleProperty[] GetTitleProp(string title_addition)
        {
            string[] arrStr = title_addition.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            TitleProperty[] arrTitleProp = new TitleProperty[arrStr.Length];
            for (int i = 0; i < arrStr.Length; i++)
            {
                string[] arrProp = arrStr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arrProp.Length == 2)
                {
                    arrTitleProp[i] = new TitleProperty();
                    arrTitleProp[i].nPropId = int.Parse(arrProp[0]);
                    arrTitleProp[i].nPropValue = int.Parse(arrProp[1]);
                }
            }
            return arrTitleProp;
        }

        /// <summary>
        /// 通过升级数获取所需材料消耗数据
        /// </summary>
        public Dictionary<int, List<ItemNeed>> DicLvConsumNeed
        {
            get
            {
                // Null until GetUpgradeOrAdvanceConsume has run once.
                return m_dicLvConsumeNeed;
            }
        }
        /// <summary>
        /// 升级属性加成
        /// </summary>
        public Dictionary<int, List<IdAndFloatValue>> DicLvProperties
        {
            get
            {
                // Null until GetProperties has run once.
                return m_dicLvProperties;
            }
        }

        /// <summary>
        /// 通过升级数获取所需材料消耗信息
        /// </summary>
        /// <param name="_nLv"></param>
        /// <returns></returns>
        public List<ItemNeed> GetUpgradeOrAdvanceConsume(int _nLv)
        {
            // Once the dictionary exists the method only looks up, and a level with no entry gives
            // null.
            if (null != m_dicLvConsumeNeed)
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
            // Created before parsing, so an empty or broken strConsume is parsed only once and
            // later calls take the lookup branch.
            m_dicLvConsumeNeed = new Dictionary<int, List<ItemNeed>>();
            if (string.IsNullOrEmpty(strConsume))
            {
                return null;
            }

            // The parser expects entries split by ';', each written as
            // level#itemId:count,itemId:count. "1#1001:2,1002:5;2#1001:4" gives level 1 two items
            // and level 2 one item.
            string[] aryStrInfo = strConsume.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (null == aryStrInfo || aryStrInfo.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < aryStrInfo.Length; i++)
            {
                string[] aryStr = aryStrInfo[i].Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // An entry that does not split into exactly two parts at '#' is logged with the
                // row id and skipped.
                if (null == aryStr || aryStr.Length != 2)
                {
                    BLog.E("analysis consume data fail error 1 with id: " + iId);
                    continue;
                }

                // A non-numeric level makes int.Parse throw rather than being skipped.
                int nStep = int.Parse(aryStr[0]);
                if (string.IsNullOrEmpty(aryStr[1]))
                {
                    BLog.E("analysis consume data fail error 2 with id: " + iId);
                    continue;
                }
                string[] aryStrNeedItem = aryStr[1].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (null == aryStrNeedItem || aryStrNeedItem.Length == 0)
                {
                    BLog.E("analysis consume data fail error 3 with id: " + iId);
                    continue;
                }
                List<ItemNeed> ltNeedItem = null;
                for (int j = 0; j < aryStrNeedItem.Length; j++)
                {
                    if (string.IsNullOrEmpty(aryStrNeedItem[j]))
                    {
                        BLog.E("analysis consume data fail error 3 with id: " + iId);
                        continue;
                    }
                    string[] aryStrItemNeed = aryStrNeedItem[j].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (null == aryStrItemNeed || aryStrItemNeed.Length != 2)
                    {
                        BLog.E("analysis consume data fail error 4 with id: " + iId);
                        continue;
                    }
                    ItemNeed itemNeed = new ItemNeed();
                    itemNeed.nItemDataID = int.Parse(aryStrItemNeed[0]);
                    itemNeed.nNumber = int.Parse(aryStrItemNeed[1]);

                    // The list is made only when a valid item appears, so a level whose items are
                    // all malformed adds nothing to the dictionary.
                    if (null == ltNeedItem)
                    {
                        ltNeedItem = new List<ItemNeed>();
                    }
                    ltNeedItem.Add(itemNeed);
                }
                if (null != ltNeedItem && ltNeedItem.Count > 0)
                {
                    // Dictionary.Add throws ArgumentException if the same level appears in two
                    // entries.
                    m_dicLvConsumeNeed.Add(nStep, ltNeedItem);
                }
            }
            // The second call finds the dictionary built and returns through the lookup branch.
            return GetUpgradeOrAdvanceConsume(_nLv);
        }

        /// <summary>
        /// 通过升级数获取属性加成信息
        /// </summary>
        /// <param name="_nLv"></param>
        /// <returns></returns>
        public List<IdAndFloatValue> GetProperties(int _nLv)
        {
            // Same build-once pattern as GetUpgradeOrAdvanceConsume, applied to
            // strUpgradeProperty.
            if (null != m_dicLvProperties)
            {
                if (m_dicLvProperties.ContainsKey(_nLv))
                {
                    return m_dicLvProperties[_nLv];
                }
                else
                {
                    return null;
                }
            }
            m_dicLvProperties = new Dictionary<int, List<IdAndFloatValue>>();
            // The string is cut at ';' into levels, each level at '#' into a level number and a
            // list, the list at ',' into pairs, and each pair at ':' into id and value.
            // "1#5:3,8:4;2#5:0.5" gives level 1 {(5,3),(8,4)} and level 2 {(5,0.5)}.
            ConvertStringArr pro_converter = new ConvertStringArr(';');
            string[] pro_upgradeTitle_arr = null;
            object obj = null;
            pro_converter.To(strUpgradeProperty, out obj);
            pro_upgradeTitle_arr = obj as string[];
            // An empty result is logged and returns null; because the dictionary already exists,
            // later calls return null without logging.
            if (pro_upgradeTitle_arr == null || pro_upgradeTitle_arr.Length == 0)
            {
                BLog.E("parse upgrade_property error, in cvs: temp_strengthen!");
                return null;
            }

            pro_converter = null;

            pro_converter = new ConvertStringArr('#');
            var pro_converter_2 = new ConvertStringArr(',');
            for (int i = 0; i < pro_upgradeTitle_arr.Length; i++)
            {
                obj = null;
                string[] temp_arr_1 = null;
                pro_converter.To(pro_upgradeTitle_arr[i], out obj);
                temp_arr_1 = obj as string[];
                // A level entry without exactly two parts is logged and skipped.
                if (temp_arr_1 == null || temp_arr_1.Length != 2)
                {
                    BLog.E("parse upgrade_property error 1, length is incorrect!");
                    continue;
                }

                int level = -1;
                //temp_arr_1的第一个是等级数值
                if (int.TryParse(temp_arr_1[0], out level))
                {
                    pro_converter_2.To(temp_arr_1[1], out obj);
                    string[] temp_arr_2 = obj as string[];
                    var pro_list = new List<IdAndFloatValue>();
                    var pro_converter_3 = new ConvertStringArr(':');
                    for (int j = 0; j < temp_arr_2.Length; j++)
                    {
                        obj = null;
                        string[] temp_arr_3 = null;
                        pro_converter_3.To(temp_arr_2[j], out obj);
                        temp_arr_3 = obj as string[];
                        if (temp_arr_3 == null || temp_arr_3.Length != 2)
                        {
                            BLog.E("parse upgrade_property error 2, length is incorrect!");
                            continue;
                        }

                        int proId = 0;
                        float proValue = 0;
                        // The value is read with the invariant culture, so "0.05" parses the same
                        // on any locale; a pair failing either parse is dropped silently.
                        if (int.TryParse(temp_arr_3[0], out proId) &&
                            float.TryParse(temp_arr_3[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out proValue))
                        {
                            IdAndFloatValue tempProInfo = new IdAndFloatValue();
                            tempProInfo.nID = proId;
                            tempProInfo.fValue = proValue;
                            pro_list.Add(tempProInfo);
                        }
                    }

                    // A level left with no valid pair is logged and not added.
                    if (pro_list.Count <= 0)
                    {
                        BLog.E("parse upgrade_property error 3, property is empty with lv: " + level);
                        continue;
                    }
                    else
                    {
                        // A repeated level makes Add throw ArgumentException.
                        m_dicLvProperties.Add(level, pro_list);
                    }
                }
            }
            return GetProperties(_nLv);
        }
    }

}
