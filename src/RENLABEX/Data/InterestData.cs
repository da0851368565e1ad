/*
 * Holds one hobby row loaded from the interest table. Integer cells keep text IDs and resource
 * IDs, and converter attributes turn list cells into cost lists, material groups, int arrays and
 * button objects. The wrapper properties resolve those IDs through CTools.GetTextByStrID and
 * SourceData.GetSourcePath each time they are read. GetFuncBtnList and GetUpgradeBtnList gather
 * the non-null buttons into a per-row list on their first call and return a fresh array copy each
 * time. GetKeyByInterestId and the button lists read loaded data, so the table must be loaded
 * before they are called.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    /// One hobby per row. The *_id fields hold text IDs or resource IDs, and the matching
    /// properties resolve them on each read.
    /// </summary>
    [CSVData("interest")]
    public class InterestData : AData<InterestData>
    {
        [ParamProperty("name")]
        public int name_id;
        /// <summary>
        /// The text is looked up on every access rather than cached.
        /// </summary>
        public string name { get { return CTools.GetTextByStrID(name_id); } }

        [ParamProperty("serial")]
        public int serial;

        /// <summary>
        /// The column named name_id fills instance_group_name_id, while the column named name fills
        /// name_id, so the two column names are crossed relative to the field names.
        /// </summary>
        [ParamProperty("name_id")]
        public int instance_group_name_id;
        public string instance_group_name { get { return CTools.GetTextByStrID(instance_group_name_id); } }

        [ParamProperty("des")]
        public int des_id;
        public string des { get { return CTools.GetTextByStrID(des_id); } }

        [ParamProperty("rpdes")]
        public int rpdes_id;
        public string rpdes { get { return CTools.GetTextByStrID(rpdes_id); } }

        [ParamProperty("name_icon")]
        public int name_icon_id;
        /// <summary>
        /// Resource paths are resolved on every read, like the text properties, so a changed
        /// SourceData table is reflected without reloading this row.
        /// </summary>
        public string name_icon { get { return SourceData.GetSourcePath(name_icon_id); } }

        [ParamProperty("icon")]
        public int icon_id;
        public string icon { get { return SourceData.GetSourcePath(icon_id); } }

        [ParamProperty("picture")]
        public int picture_id;
        public string picture { get { return SourceData.GetSourcePath(picture_id); } }

        [ParamProperty("exp_pertime")]
        public int ExpPerTime;
        [ParamProperty("cost_pertime")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> CostPerTime;
        /// <summary>
        /// The book IDs are kept as raw ints; nothing here checks them against any item table.
        /// </summary>
        [ParamProperty("exp_books")]
        [ConvertIntArrayProperty]
        public int[] ExperienceBookIds;
        [ParamProperty("open_level_pre")]
        public int open_level_pre;
        [ParamProperty("open_interest_pre")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltOpen_interest_pre;
        [ParamProperty("open_task_pre")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltOpen_task_pre;
        [ParamProperty("upgrade_times")]
        public int upgrade_times;
        /// <summary>
        /// ConvertIdAndIntValueGroup yields a list of id/value lists rather than a single flat
        /// list.
        /// </summary>
        [ParamProperty("upgrade_materials")]
        [ConvertIdAndIntValueGroup]
        public List<List<IdAndIntValue>> ltUpgrade_materials;
        [ParamProperty("upgrade_level")]
        [ConvertIntArrayProperty]
        public int[] upgrade_level;
        [ParamProperty("upgrade_prob")]
        [ConvertIntArrayProperty]
        public int[] upgrade_prob;
        [ParamProperty("upgrade_failback")]
        [ConvertIntArrayProperty]
        public int[] upgrade_FailedBack;
        [ParamProperty("upgrade_txt")]
        [ConvertIntArrayProperty]
        public int[] arrUpgradeTxt;
        [ParamProperty("upgrade_icon")]
        [ConvertIntArrayProperty]
        public int[] arrUpgradeIcon;

        /// <summary>
        /// Each of the four upgrade columns is converted on its own, and GetUpgradeBtnList collects
        /// only the slots that end up non-null.
        /// </summary>
        [ParamProperty("uplevel_button1")]
        [ConverUpLevelButton]
        public UpLevelButtonInfo uplevel_button1;
        [ParamProperty("uplevel_button2")]
        [ConverUpLevelButton]
        public UpLevelButtonInfo uplevel_button2;
        [ParamProperty("uplevel_button3")]
        [ConverUpLevelButton]
        public UpLevelButtonInfo uplevel_button3;
        [ParamProperty("uplevel_button4")]
        [ConverUpLevelButton]
        public UpLevelButtonInfo uplevel_button4;

        /// <summary>
        /// The four function button columns follow the same pattern, and GetFuncBtnList packs the
        /// non-null ones.
        /// </summary>
        [ParamProperty("function_button1")]
        [ConverFunctionButton]
        public FunctionBtnInfo function_button1;

        [ParamProperty("function_button2")]
        [ConverFunctionButton]
        public FunctionBtnInfo function_button2;

        [ParamProperty("function_button3")]
        [ConverFunctionButton]
        public FunctionBtnInfo function_button3;

        [ParamProperty("function_button4")]
        [ConverFunctionButton]
        public FunctionBtnInfo function_button4;

        [ParamProperty("name_debug")]
        public string sNameDebug = "";

        /// <summary>
        /// The list is built on the first call and reused afterwards. Later changes to
        /// function_button1..4 are not picked up.
        /// </summary>
        List<FunctionBtnInfo> m_ltFuncBtn;
        public FunctionBtnInfo[] GetFuncBtnList()
        {
            // The list is created even when all four buttons are null, so a row with no buttons
            // caches an empty list and returns an empty array, not null.
            if (m_ltFuncBtn == null)
            {
                m_ltFuncBtn = new List<FunctionBtnInfo>();
                // Null buttons are skipped, so the result is packed in order 1..4 with no gaps.
                if (function_button1 != null)
                {
                    m_ltFuncBtn.Add(function_button1);
                }
                if (function_button2 != null)
                {
                    m_ltFuncBtn.Add(function_button2);
                }
                if (function_button3 != null)
                {
                    m_ltFuncBtn.Add(function_button3);
                }
                if (function_button4 != null)
                {
                    m_ltFuncBtn.Add(function_button4);
                }
            }
            // ToArray returns a new array on every call, so callers can modify it without
            // affecting the cache.
            return m_ltFuncBtn != null ? m_ltFuncBtn.ToArray() : null;
        }
        /// <summary>
        /// Per-row cache for GetUpgradeBtnList; it stays null until that method is first called on
        /// this row.
        /// </summary>
        List<UpLevelButtonInfo> m_ltUpgradeBtn;
        /// <summary>
        /// Uses the same lazy caching and null-skipping rules as GetFuncBtnList.
        /// </summary>
        public UpLevelButtonInfo[] GetUpgradeBtnList()
        {
            if (m_ltUpgradeBtn == null)
            {
                m_ltUpgradeBtn = new List<UpLevelButtonInfo>();
                if (uplevel_button1 != null)
                {
                    m_ltUpgradeBtn.Add(uplevel_button1);
                }
                if (uplevel_button2 != null)
                {
                    m_ltUpgradeBtn.Add(uplevel_button2);
                }
                if (uplevel_button3 != null)
                {
                    m_ltUpgradeBtn.Add(uplevel_button3);
                }
                if (uplevel_button4 != null)
                {
                    m_ltUpgradeBtn.Add(uplevel_button4);
                }
            }
            // As with the function buttons, a row whose four upgrade buttons are all null returns
            // an empty array.
            return m_ltUpgradeBtn != null ? m_ltUpgradeBtn.ToArray() : null;


        }

        /// <summary>
        /// 通过 兴趣Id 获取 Key 其实就是ID
        /// </summary>
        /// <param name="nInterestId"></param>
        /// <returns></returns>
        public static int GetKeyByInterestId(int nInterestId)
        {
            // The ID is returned unchanged when its row is loaded. For example, 5 gives 5 if row 5
            // exists and 0 otherwise, so a result of 0 means no such row was found.
            if (InterestData.Dict.ContainsKey(nInterestId))
            {
                return nInterestId;
            }
            return 0;
        }
    }
}
