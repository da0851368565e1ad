/*
 * Declares row types that the CSVData attribute binds to named tables through AData<T>, plus one
 * task model built from a server message instead of a table. Most cells are converted as the row
 * is filled: to TxtData, SourceData, int arrays or id and value lists. The star-watching rows keep
 * their cost cells as raw strings and turn them into ItemNeed arrays only when a cost property is
 * first read, using ConvertItemNeedListPropperty. Each of those properties keeps its own cache
 * field, so the money cost and the item cost of a level row never share an array.
 */
using UnityEngine;

using System.Collections.Generic;
using message;

using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    /// <summary>
    /// The same chapter columns (name_id, pic_id, effect_id, prop_str) are converted here into
    /// TxtData and SourceData objects at load time, while CLookStarAdvanceData keeps them as plain
    /// ints.
    /// </summary>
    [CSVData("pulsebase_chapter", true)]
    public class C16WordFengshuiBaseData : AData<C16WordFengshuiBaseData>
    {

        [ADataAttribute.ParamProperty("name_id")]
        [TxtData.ConvertProperty()]
        public TxtData Name;
        [ADataAttribute.ParamProperty("chapter_order")]
        public int orderIndex;
        [ADataAttribute.ParamProperty("pic_id")]
        [SourceData.ConvertProperty()]
        public SourceData picIcon;
        [ADataAttribute.ParamProperty("effect_id")]
        [SourceData.ConvertProperty()]
        public SourceData centerEffect;
        /// <summary>
        /// slot_type and slot_relation are two separate int arrays; nothing here checks that their
        /// lengths match, so any pairing by index is left to the code that reads them.
        /// </summary>
        [ADataAttribute.ParamProperty("slot_type")]
        [ConvertIntArry()]
        public int[] slot_type;

        [ADataAttribute.ParamProperty("slot_relation")]
        [ConvertIntArry()]
        public int[] slot_relation;

        [ADataAttribute.ParamProperty("prop_str")]
        [TxtData.ConvertProperty()]
        public TxtData PropDesc;

    }
    /// <summary>
    /// A runtime task model copied from a server message rather than from a CSV table; the
    /// described field is converted to the current language at construction time.
    /// </summary>
    public class CNewChaseDragonTaskData
    {
        public int nID;
        public int sort_id;
        public string conditions;
        public string described;
        public string hyperlinks;
        public int once_point;
        public int max_point;

        public int refresh_type;


        /// <summary>
        /// Each value is read from the message once, so the object does not follow later changes to
        /// the message, and a null message throws a NullReferenceException on the first read.
        /// </summary>
        public CNewChaseDragonTaskData(message.TimeLimitTask _msgtask)
        {
            nID = _msgtask.id;
            sort_id = _msgtask.sort;
            conditions = _msgtask.conditions;
            described = RENLABEX.Data.StringByCurLanguage.GetCurLanguageStr(_msgtask.described);
            hyperlinks = _msgtask.link;
            once_point = _msgtask.oncePoint;
            max_point = _msgtask.maxPoint;
            refresh_type = _msgtask.refresh;
        }
    }

    [CSVData("star_watching_chapter")]
    public class CLookStarAdvanceData : AData<CLookStarAdvanceData>
    {
        [ADataAttribute.ParamProperty("chapter_order")]
        public int chapter_order;

        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;

        [ADataAttribute.ParamProperty("pic_id")]
        public int pic_id;

        [ADataAttribute.ParamProperty("effect_id")]
        public int effect_id;

        [ADataAttribute.ParamProperty("slot_relation")]
        [ConvertIntArry()]
        public int[] slot_relation;

        [ADataAttribute.ParamProperty("prop_str")]
        public int prop_str;

        /// <summary>
        /// Cost keeps the raw gradeup_cost text; it is turned into an ItemNeed array only by the
        /// CostItemNeed property below.
        /// </summary>
        [ADataAttribute.ParamProperty("gradeup_cost")]
        public string Cost;
        private ItemNeed[] costItemNeed;

        [ADataAttribute.ParamProperty("bless")]
        public int bless;

        [ADataAttribute.ParamProperty("bless_num")]
        public int bless_num;

        [ADataAttribute.ParamProperty("startlevel_id")]
        public int startlevel_id;

        [ADataAttribute.ParamProperty("gradeup_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> gradeup_prop;

        /// <summary>
        /// Lazily parses the gradeup_cost cell; a null converter result is retried on the next
        /// access.
        /// </summary>
        public ItemNeed[] CostItemNeed
        {
            get
            {
                // Once a non-null array is stored, later changes to Cost are no longer seen by
                // this property.
                if (costItemNeed == null) 
                {
                    object _Obj = null;
                    ConvertItemNeedListPropperty.Instance.To(Cost, out _Obj);

                    costItemNeed = _Obj as ItemNeed[];
                }
                return costItemNeed;
            }
        }

    }

    [CSVData("star_watching_level")]
    public class CLookStarBaseData : AData<CLookStarBaseData>
    {
        [ADataAttribute.ParamProperty("level")]
        public int level;

        [ADataAttribute.ParamProperty("need_exp")]
        public int need_exp;

        [ADataAttribute.ParamProperty("get_exp")]
        public int get_exp;

        /// <summary>
        /// CostMoney keeps the raw levelup_moneycost text, and MoneyNeed parses it on first access.
        /// </summary>
        [ADataAttribute.ParamProperty("levelup_moneycost")]
        public string CostMoney;
        private ItemNeed[] moneyNeed;

        /// <summary>
        /// Cost keeps the raw levelup_cost text, and CostItemNeed parses it on first access,
        /// separate from CostMoney.
        /// </summary>
        [ADataAttribute.ParamProperty("levelup_cost")]
        public string Cost;
        private ItemNeed[] costItemNeed;

        /// <summary>
        /// levelup_success is read as a float, unlike the integer columns around it.
        /// </summary>
        [ADataAttribute.ParamProperty("levelup_success")]
        public float levelup_success;

        [ADataAttribute.ParamProperty("levelup_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> Levelup_prop;

        [ADataAttribute.ParamProperty("grade")]
        public int grade;

        [ADataAttribute.ParamProperty("shop_id")]
        [ConvertIntArry()]
        public int[] arrCostShopId;

        /// <summary>
        /// levelup_moneycost and levelup_cost are parsed and cached separately, so money and item
        /// costs are kept apart.
        /// </summary>
        public ItemNeed[] MoneyNeed
        {
            get
            {
                if (moneyNeed == null)
                {
                    object _Obj = null;
                    ConvertItemNeedListPropperty.Instance.To(CostMoney, out _Obj);

                    moneyNeed = _Obj as ItemNeed[];
                }
                return moneyNeed;
            }
        }

        /// <summary>
        /// CostItemNeed follows the same pattern as MoneyNeed but reads Cost. A null converter
        /// result is retried on the next read, while a non-null array stays cached for the life of
        /// the row.
        /// </summary>
        public ItemNeed[] CostItemNeed
        {
            get
            {
                if (costItemNeed == null)
                {
                    object _Obj = null;
                    ConvertItemNeedListPropperty.Instance.To(Cost, out _Obj);

                    costItemNeed = _Obj as ItemNeed[];
                }
                return costItemNeed;
            }
        }
    }

    [CSVData("love_server_config")]
    public class ConfessionWallData : AData<ConfessionWallData>
    {
        /// <summary>
        /// Parsed into a single id and value pair by a converter defined on UnionConfigData, not
        /// into a list.
        /// </summary>
        [ADataAttribute.ParamProperty("term_item")]
        [UnionConfigData.IntAndValueConvert()]
        public IdAndIntValue term_item;

        /// <summary>
        /// start_time and end_time are kept as raw strings and are not parsed here.
        /// </summary>
        [ADataAttribute.ParamProperty("start_time")]
        public string start_time = "";

        [ADataAttribute.ParamProperty("end_time")]
        public string end_time = "";

        /// <summary>
        /// love_reward and join_reward are separate id and value lists parsed by the same
        /// converter.
        /// </summary>
        [ADataAttribute.ParamProperty("love_reward")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> love_reward;

        [ADataAttribute.ParamProperty("join_reward")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> join_reward;

        [ADataAttribute.ParamProperty("subject_id")]
        [ConvertIntArry()]
        public int[] subject_id;

    }


    [CSVData("love_txt_config")]
    public class ConfessionWallTxtData : AData<ConfessionWallTxtData>
    {
        [ADataAttribute.ParamProperty("subject_name")]
        public int subject_name;

        /// <summary>
        /// txt_id holds several text ids for the row, while subject_name holds a single id.
        /// </summary>
        [ADataAttribute.ParamProperty("txt_id")]
        [ConvertIntArry()]
        public int[] txt_id;

    }
}
