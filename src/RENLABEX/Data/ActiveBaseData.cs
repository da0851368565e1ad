/*
 * Holds one row of the activebase activity table. Each field carries a ParamProperty column name,
 * and the nested AConvertProperty subclasses turn a comma-separated cell string into arrays or
 * lists through To. Several properties work out their values on first read and cache them in
 * private fields: the first function condition, the participation conditions with their jump
 * buttons, and the date and time ranges that pair open and end columns by index. Display text and
 * the icon path are looked up by ID on every read. GetActivityCondition and
 * ActivityConditionConvertPorperty read the same condition grammar, so a format change has to be
 * made in both.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Data
{
    [CSVData("activebase")]
    public class ActiveBaseData : AData<ActiveBaseData>
    {
        /// <summary>
        /// The text is fetched through CTools on every read and is not cached, so it shows whatever
        /// the lookup returns at that moment.
        /// </summary>
        public string activityName { get { return CTools.GetTextByStrID(activity_name_id); } }
        /// <summary>
        /// ActivityTimeNoLimit compares this text with both open_time and end_time. A single range
        /// whose open and end are both "1" means the activity has no time limit.
        /// </summary>
        public const string TimeNoLimit = "1";
        /// <summary>
        /// 每周活动，即每天可参加
        /// </summary>
        public const int AWeekEveryDay = 8;
        /// <summary>
        /// This is a text ID, not text. activityName turns it into a display string.
        /// </summary>
        [ParamProperty("activity_name")]
        public int activity_name_id;

        // 图标ID: to来源表(sourcepath.csv)
        [ParamProperty("activity_icon")]
        public int activity_icon_id;

        /// <summary>
        /// The path is looked up in SourceData from activity_icon_id on each access, and nothing is
        /// stored here.
        /// </summary>
        public string activity_icon { get { return SourceData.GetSourcePath(activity_icon_id); } }

        // 功能开启ID, 0为不需要检索这个功能是否开启
        [ParamProperty("function_id")]
        public int function_id;

        // 功能开启条件，格式: (活动条件类型: 参数)，具体: 功能开启条件表
        [ParamProperty("function_need")]
        [ConvertIntArrayProperty]
        public int[] function_need;

        // 活动时间时效性ID: to各种活动条件
        [ParamProperty("activity_time")]
        public int activity_time;

        // 刷新类型, 格式: 不同活动刷新方式表
        [ParamProperty("refresh_type")]
        public int refresh_type;

        // 是否有消息效果 1有 0没有
        [ParamProperty("is_effect")]
        public int is_effect;

        [ParamProperty("is_week_show")]
        public int is_week_show;

        /// <summary>
        /// ConvertIntArrayProperty turns the cell into integers. IncludeActivity then reduces it to
        /// a yes or no.
        /// </summary>
        [ParamProperty("include_activity")]
        [ConvertIntArrayProperty]
        public int[] include_activity;

        /// <summary>
        /// Returns true as soon as any entry is nonzero. A null array, an empty array or an
        /// all-zero array gives false. Example: {0,0,5} returns true at index 2, while {0} or {0,0}
        /// returns false.
        /// </summary>
        public bool IncludeActivity
        {
            get
            {
                if (include_activity == null || include_activity.Length == 0)
                    return false;
                for (int i = 0; i < include_activity.Length; i++)
                {
                    if (include_activity[i] != 0)
                        return true;
                }
                return false;
            }
        }

        [ParamProperty("activity_type")]
        public int activity_type;

        /// <summary>
        /// This is raw text in the same four-part format that GetFunctionCondition reads. It is
        /// parsed only when FunctionCondition is first read.
        /// </summary>
        [ParamProperty("function_condition")]
        public string strFunctionCondition;

        /// <summary>
        /// Stays null until a read gets a non-null first element. While it is null, every read of
        /// FunctionCondition parses strFunctionCondition again.
        /// </summary>
        FunctionCondition m_aFunctionCondition;

        /// <summary>
        /// Only the first parsed condition is kept. Later comma-separated entries are parsed but
        /// dropped here. Example: "1:2:3:4,5:6:7:8" keeps the condition whose type casts from 1 and
        /// whose params are 2, 3 and 4.
        /// </summary>
        public FunctionCondition FunctionCondition
        {
            get
            {
                if (m_aFunctionCondition == null)
                {
                    var temp = GetFunctionCondition(strFunctionCondition);
                    if (temp != null && temp.Length > 0)
                        m_aFunctionCondition = temp[0];
                }
                return m_aFunctionCondition;
            }
        }

        /// <summary>
        /// Splits on commas, dropping empty pieces, and then splits each piece on colons into a
        /// type code and three integer params. A piece with fewer than four parts is logged and
        /// leaves a null slot at its index, so the array length always equals the number of
        /// non-empty comma pieces. Parts after the fourth are ignored. Example: "1:2:3:4,9:9" gives
        /// a two-slot array whose second slot is null.
        /// </summary>
        public FunctionCondition[] GetFunctionCondition(string tempStr)
        {
            string[] conditionStr = tempStr.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            FunctionCondition[] conditions = new FunctionCondition[conditionStr.Length];
            for (int i = 0; i < conditions.Length; i++)
            {
                // This colon split keeps empty parts. "1::3:4" therefore has four parts, passes
                // the length check, and then int.Parse throws FormatException on the empty part.
                string[] parts = conditionStr[i].Split(':');
                if (parts.Length < 4)
                {
                    BLog.E("数据解析失败 " + tempStr + this);
                    continue;
                }
                conditions[i] = new FunctionCondition();
                // Any integer can be cast to the enum, so a type code the enum does not define is
                // stored without complaint.
                conditions[i].nComditionType = (ActivityOpenCoinsitionType)int.Parse(parts[0]);

                conditions[i].nPare1 = int.Parse(parts[1]);
                conditions[i].nPare2 = int.Parse(parts[2]);
                conditions[i].nPare3 = int.Parse(parts[3]);
            }
            return conditions;
        }

         /// <summary>
         /// Reads the same type:p1:p2:p3 format as GetFunctionCondition but works as a column
         /// converter. A non-string value leaves _Obj null, and malformed pieces are logged and
         /// leave null slots.
         /// </summary>
         public class ActiveFunctionConditionConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] colunmStr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                FunctionCondition[] colunm = new FunctionCondition[colunmStr.Length];
                for (int i = 0; i < colunm.Length; i++)
                {
                    // Unlike GetFunctionCondition, empty colon parts are dropped here. "1::3:4"
                    // becomes three parts, so it is logged and skipped instead of throwing.
                    string[] valuestr = colunmStr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (valuestr.Length < 4)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    colunm[i] = new FunctionCondition();
                    colunm[i].nComditionType = (ActivityOpenCoinsitionType)int.Parse(valuestr[0]);

                    colunm[i].nPare1 = int.Parse(valuestr[1]);
                    colunm[i].nPare2 = int.Parse(valuestr[2]);
                    colunm[i].nPare3 = int.Parse(valuestr[3]);
                }
                // The result has one slot per non-empty comma piece, including the null slots left
                // by skipped pieces.
                _Obj = colunm;
            }
        }

        // 参与活动的条件,如:玩家等级等, 格式: 基类:子类, 多选取;间隔
        [ParamProperty("activity_condition")]
        public string strActivityCondition;
        /// <summary>
        /// Cache for activityCondition. It is filled on the first read from strActivityCondition
        /// and kept after that, even if some slots are null.
        /// </summary>
        RENLABEX.Game.ConditionBase[] m_aActivityCondition;
        /// <summary>
        /// Parses once on first access. Later reads return the same array instance, so changing
        /// strActivityCondition after that has no effect.
        /// </summary>
        public RENLABEX.Game.ConditionBase[] activityCondition
        {
            get
            {
                if (m_aActivityCondition == null)
                {
                    m_aActivityCondition = GetActivityCondition(strActivityCondition);
                }
                return m_aActivityCondition;
            }
        }

        /// <summary>
        /// Entries are separated by commas. Each entry is "condition;jumps". The condition part is
        /// colon-separated as type, p1, p2, text ID. The jumps part is separated by '|', and each
        /// jump is "textId:buttonCode:..." with values that depend on the button type. Example: an
        /// entry with Task's type code, such as "T:1001:3:500;...", gives TaskId 1001,
        /// TaskCompleteNum 3 and ConditionTextId 500.
        /// </summary>
        public RENLABEX.Game.ConditionBase[] GetActivityCondition(string tempStr)
        {
            string[] conditionStrs = tempStr.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // The array length is the number of non-empty comma entries. A slot stays null when
            // its type code matches no case.
            RENLABEX.Game.ConditionBase[] conditions = new RENLABEX.Game.ConditionBase[conditionStrs.Length];
            for (int i = 0; i < conditionStrs.Length; i++)
            {
                // Empty sections are removed, so an entry written as "cond;" has only one section.
                // Every entry must have a non-empty jump part after ';', because sections[1] is
                // read without a check.
                string[] sections = conditionStrs[i].Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // Empty colon parts are dropped, so every position needs a placeholder value. A
                // Health entry written "x:50::300" collapses to three parts, and reading
                // typeParts[3] then goes out of range.
                string[] typeParts = sections[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                // The jump list is built before the condition type is known, and it is handed to
                // whichever condition object the switch creates.
                string[] jumps = sections[1].Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<JumpTypeBase> jumpList = new List<JumpTypeBase>();
                for (int n = 0; n < jumps.Length; n++)
                {
                    string[] args = jumps[n].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // This plain instance is what gets added for FindMap, OpenUnionOrder, -1 and
                    // any unmatched code. For an unmatched code, ActivityBtnEvent keeps its
                    // default value.
                    JumpTypeBase jump = new JumpTypeBase();
                    // The button code is compared as text with the enum's number, so a padded form
                    // such as "01" matches nothing. Page and NPC jumps need five parts, position
                    // jumps six, and coordinates are parsed with the invariant culture.
                    if (args[1] == ((int)E_ActivityBtnType.PageFunction).ToString())
                    {
                        // 跳转到界面
                        jump = new JumpToPage()
                        {
                            JumpTextId = int.Parse(args[0]),
                            ActivityBtnEvent = E_ActivityBtnType.PageFunction,
                            FunctionId = int.Parse(args[2]),
                            Params1 = int.Parse(args[3]),
                            Params2 = int.Parse(args[4]),
                        };
                    }
                    else if (args[1] == ((int)E_ActivityBtnType.FindNPC).ToString())
                    {
                        // 寻找NPC
                        jump = new JumpToNPC()
                        {
                            JumpTextId = int.Parse(args[0]),
                            ActivityBtnEvent = E_ActivityBtnType.FindNPC,
                            MapId = int.Parse(args[2]),
                            NPCId = int.Parse(args[3]),
                            Params1 = int.Parse(args[4]),
                        };
                    }
                    else if (args[1] == ((int)E_ActivityBtnType.FindPosition).ToString())
                    {
                        // 在地图中寻找坐标
                        jump = new JumpToPosition()
                        {
                            JumpTextId = int.Parse(args[0]),
                            ActivityBtnEvent = E_ActivityBtnType.FindPosition,
                            MapId = int.Parse(args[2]),
                            Position = new Vector3(float.Parse(args[3], System.Globalization.CultureInfo.InvariantCulture),
                                float.Parse(args[4], System.Globalization.CultureInfo.InvariantCulture),
                                float.Parse(args[5], System.Globalization.CultureInfo.InvariantCulture)),
                        };
                    }
                    else if (args[1] == ((int)E_ActivityBtnType.FindMap).ToString())
                    {
                        // Only the button type is recorded for FindMap. The remaining colon parts
                        // of this jump are not read, and the same holds for the OpenUnionOrder and
                        // -1 branches below.
                        jump.ActivityBtnEvent = E_ActivityBtnType.FindMap;
                    }
                    else if (args[1] == ((int)E_ActivityBtnType.OpenUnionOrder).ToString())
                    {
                        jump.ActivityBtnEvent = E_ActivityBtnType.OpenUnionOrder;
                    }
                    else if (args[1] == "-1")
                    {
                        jump.ActivityBtnEvent = E_ActivityBtnType.NoButton;
                    }
                    // Every branch leaves jump pointing at an object, so each '|' piece adds
                    // exactly one element to the list.
                    if (jump != null)
                    {
                        jumpList.Add(jump);
                    }
                }
                // The type code comes from the first colon part. An unknown code reaches default,
                // leaves the slot null, and drops the jump list built above.
                E_Activity_Condition conditionType = (E_Activity_Condition)int.Parse(typeParts[0]);
                switch (conditionType)
                {
                    // Time reads only the text ID at index 3. Indexes 1 and 2 must still be
                    // present because of the placeholder rule, but they are not read.
                    case E_Activity_Condition.Time:
                        TimeCondition time = new TimeCondition(jumpList, E_Activity_Condition.Time);
                        time.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = time;
                        break;
                    // Task is the only type that reads both params, as the target task ID and the
                    // completion count, plus the text ID.
                    case E_Activity_Condition.Task:
                        TaskCondition task = new TaskCondition(jumpList, E_Activity_Condition.Task);
                        task.TaskId = int.Parse(typeParts[1]);
                        task.TaskCompleteNum = int.Parse(typeParts[2]);
                        task.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = task;
                        break;
                    // Health reads the required amount from index 1 and the text ID from index 3.
                    case E_Activity_Condition.Health:
                        HealthCondition health = new HealthCondition(jumpList, E_Activity_Condition.Health);
                        health.NeedhealthNum = int.Parse(typeParts[1]);
                        health.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = health;
                        break;
                    // Team reads the role count from index 1 and the text ID from index 3.
                    case E_Activity_Condition.Team:
                        TeamCondition team = new TeamCondition(jumpList, E_Activity_Condition.Team);
                        team.TeamRoleNum = int.Parse(typeParts[1]);
                        team.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = team;
                        break;
                    // Prop reads the required count from index 1 and the text ID from index 3.
                    case E_Activity_Condition.Prop:
                        PropCondition prop = new PropCondition(jumpList, E_Activity_Condition.Prop);
                        prop.NeedPropNum = int.Parse(typeParts[1]);
                        prop.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = prop;
                        break;
                    // Union reads only the text ID. It still needs four condition parts.
                    case E_Activity_Condition.Union:
                        UnionCondition union = new UnionCondition(jumpList, E_Activity_Condition.Union);
                        union.ConditionTextId = int.Parse(typeParts[3]);
                        conditions[i] = union;
                        break;
                    // NoLimit reads nothing after the type code, so "code;jumps" is enough for
                    // this type.
                    case E_Activity_Condition.NoLimit:
                        conditions[i] = new ConditionBase(jumpList, E_Activity_Condition.NoLimit);
                        break;
                    default:
                        break;
                }
            }
            return conditions;
        }

        /// <summary>
        /// Converter version of GetActivityCondition with the same grammar, the same branches and
        /// the same null slots for unknown types. The result is returned through _Obj, and a
        /// non-string value leaves it null.
        /// </summary>
        public class ActivityConditionConvertPorperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val is string)
                {
                    string[] activityConditionStr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    RENLABEX.Game.ConditionBase[] activityConditions = new RENLABEX.Game.ConditionBase[activityConditionStr.Length];
                    // 转换 
                    for (int i = 0; i < activityConditionStr.Length; i++)
                    {
                        string[] condition = activityConditionStr[i].Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        string[] type = condition[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                        string[] target = condition[1].Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        List<JumpTypeBase> aListJumpType = new List<JumpTypeBase>();
                        for (int l = 0; l < target.Length; l++)
                        {
                            string[] para = target[l].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            JumpTypeBase aJumpType = new JumpTypeBase();
                            // The button code is compared as text with the enum's number, the same
                            // as in GetActivityCondition, so padded codes match no branch.
                            if (para[1] == ((int)E_ActivityBtnType.PageFunction).ToString())
                            {
                                // 跳转到界面
                                aJumpType = new JumpToPage()
                                {
                                    JumpTextId = int.Parse(para[0]),
                                    ActivityBtnEvent = E_ActivityBtnType.PageFunction,
                                    FunctionId = int.Parse(para[2]),
                                    Params1 = int.Parse(para[3]),
                                    Params2 = int.Parse(para[4]),
                                };
                            }
                            else if (para[1] == ((int)E_ActivityBtnType.FindNPC).ToString())
                            {
                                // 寻找NPC
                                aJumpType = new JumpToNPC()
                                {
                                    JumpTextId = int.Parse(para[0]),
                                    ActivityBtnEvent = E_ActivityBtnType.FindNPC,
                                    MapId = int.Parse(para[2]),
                                    NPCId = int.Parse(para[3]),
                                    Params1 = int.Parse(para[4]),//这个参数现在用来保存npcGroup值
                                };
                            }
                            else if (para[1] == ((int)E_ActivityBtnType.FindPosition).ToString())
                            {
                                // 寻找位置，在地图中寻找坐标
                                aJumpType = new JumpToPosition()
                                {
                                    JumpTextId = int.Parse(para[0]),
                                    ActivityBtnEvent = E_ActivityBtnType.FindPosition,
                                    MapId = int.Parse(para[2]),
                                    Position = new Vector3(float.Parse(para[3], System.Globalization.CultureInfo.InvariantCulture),
                                        float.Parse(para[4], System.Globalization.CultureInfo.InvariantCulture),
                                        float.Parse(para[5], System.Globalization.CultureInfo.InvariantCulture)),
                                };
                            }
                            else if (para[1] == ((int)E_ActivityBtnType.FindMap).ToString())
                            {
                                // 跳转到地图界面
                                aJumpType.ActivityBtnEvent = E_ActivityBtnType.FindMap;
                            }
                            else if (para[1] == ((int)E_ActivityBtnType.OpenUnionOrder).ToString())
                            {
                                // 跳转到领取社团订单界面
                                aJumpType.ActivityBtnEvent = E_ActivityBtnType.OpenUnionOrder;
                            }
                            else if (para[1] == "-1")
                            {
                                aJumpType.ActivityBtnEvent = E_ActivityBtnType.NoButton;
                            }
                            if (aJumpType != null)
                            {
                                aListJumpType.Add(aJumpType);
                            }
                        }
                        // An unknown type code goes to default, and activityConditions[i] stays
                        // null.
                        E_Activity_Condition intType = (E_Activity_Condition)int.Parse(type[0]);
                        switch (intType)
                        {
                            case E_Activity_Condition.Time://时间限制
                                TimeCondition timeCondition = new TimeCondition(aListJumpType, E_Activity_Condition.Time);
                                timeCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = timeCondition;
                                break;
                            case E_Activity_Condition.Task://指定任务
                                TaskCondition taskCondition = new TaskCondition(aListJumpType, E_Activity_Condition.Task);
                                taskCondition.TaskId = int.Parse(type[1]);
                                taskCondition.TaskCompleteNum = int.Parse(type[2]);
                                taskCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = taskCondition;
                                break;
                            case E_Activity_Condition.Health://体力限制
                                HealthCondition healthCondition = new HealthCondition(aListJumpType, E_Activity_Condition.Health);
                                healthCondition.NeedhealthNum = int.Parse(type[1]);
                                healthCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = healthCondition;
                                break;
                            case E_Activity_Condition.Team://队伍条件
                                TeamCondition teamCondition = new TeamCondition(aListJumpType, E_Activity_Condition.Team);
                                teamCondition.TeamRoleNum = int.Parse(type[1]);
                                teamCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = teamCondition;
                                break;
                            case E_Activity_Condition.Prop://道具条件
                                PropCondition propCondition = new PropCondition(aListJumpType, E_Activity_Condition.Prop);
                                propCondition.NeedPropNum = int.Parse(type[1]);
                                propCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = propCondition;
                                break;
                            case E_Activity_Condition.Union://社团条件
                                UnionCondition unionCondition = new UnionCondition(aListJumpType, E_Activity_Condition.Union);
                                unionCondition.ConditionTextId = int.Parse(type[3]);
                                activityConditions[i] = unionCondition;
                                break;
                            case E_Activity_Condition.NoLimit://无条件
                                ConditionBase conditionBase = new ConditionBase(aListJumpType, E_Activity_Condition.NoLimit);
                                activityConditions[i] = conditionBase;
                                break;
                            default:
                                break;
                        }
                    }

                    // This is set only inside the string branch, so any other input type yields
                    // null.
                    _Obj = activityConditions;
                }
            }
        }

        // 参数替换位置：如再shop界面替换$1$，则shop_block是1，对应scene界面替换$1$，则scene_block为1，替换为区域名字
        [ParamProperty("close_jump")]
        [ActiveCloseJumpConverty]
        public closeJump[] arrCloseJumps;

        /// <summary>
        /// Each comma entry must have six non-empty colon numbers: text ID, jump index, two params
        /// and two position values. Shorter entries are logged and left null, and extra parts are
        /// ignored. Example: "100:2:5:6:1:0" gives nTextId 100, nJumpIndex 2, nPara1 5, nPara2 6,
        /// nPara3Pos 1 and nPara4Pos 0.
        /// </summary>
        public class ActiveCloseJumpConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] colunmStr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                closeJump[] colunm = new closeJump[colunmStr.Length];
                for (int i = 0; i < colunm.Length; i++)
                {
                    string[] valuestr = colunmStr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (valuestr.Length < 6)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    colunm[i] = new closeJump();
                    colunm[i].nTextId = int.Parse(valuestr[0]);
                    colunm[i].nJumpIndex = int.Parse(valuestr[1]);
                    colunm[i].nPara1 = int.Parse(valuestr[2]);
                    colunm[i].nPara2 = int.Parse(valuestr[3]);
                    colunm[i].nPara3Pos = int.Parse(valuestr[4]);
                    colunm[i].nPara4Pos = int.Parse(valuestr[5]);
                }
                _Obj = colunm;
            }
        }

        // 是否时效控制 0为否 1为是
        [ParamProperty("is_shortcut")]
        public int nIsShortcut;


        /// <summary>
        /// Kept as raw strings. OpenDateRanges pairs each one with the end_date entry at the same
        /// index.
        /// </summary>
        [ParamProperty("open_date")]
        [ActiveTimeRangeConditionConverty]
        public string[] open_date;
        [ParamProperty("end_date")]
        [ActiveTimeRangeConditionConverty]
        public string[] end_date;
        /// <summary>
        /// Stays null when open_date is null. Otherwise it is built on the first read of
        /// OpenDateRanges.
        /// </summary>
        List<ActivityDateRange> _openDateRanges;
        /// <summary>
        /// Builds one range per open_date entry, using the end_date entry at the same index.
        /// end_date must therefore have at least as many entries as open_date. When open_date is
        /// null this returns null rather than an empty list, which is different from OpenTimeRange.
        /// </summary>
        public List<ActivityDateRange> OpenDateRanges
        {
            get
            {
                if (_openDateRanges == null)
                {
                    if (this.open_date != null)
                    {
                        _openDateRanges = new List<ActivityDateRange>();
                        for (int i = 0; i < this.open_date.Length; ++i)
                        {
                            var range = new ActivityDateRange();
                            range.strOpenDate = this.open_date[i];
                            range.strEndDate = this.end_date[i];

                            _openDateRanges.Add(range);
                        }
                    }
                }
                return _openDateRanges;
            }
        }

        /// <summary>
        /// Splits on commas and drops empty pieces, so the strings are not parsed as dates or times
        /// here. Because empties are dropped, pairing can shift: "x,,y" against "p,q,r" pairs x
        /// with p and y with q.
        /// </summary>
        public class ActiveTimeRangeConditionConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] rangeStr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                _Obj = rangeStr;
            }
        }

        [ParamProperty("week")]
        [ConvertIntArrayProperty]
        public int[] week;



        /// <summary>
        /// Paired by index with end_time in OpenTimeRange, so the two columns must list their
        /// entries in the same order.
        /// </summary>
        [ParamProperty("open_time")]
        [ActiveTimeRangeConditionConverty]
        public string[] open_time;
        [ParamProperty("end_time")]
        [ActiveTimeRangeConditionConverty]
        public string[] end_time;
        List<ActivityTimeRange> _openTimeRanges;
        /// <summary>
        /// After the first read this is never null. It is an empty list when either column is null.
        /// Pairs are built over open_time's length, so end_time needs at least as many entries.
        /// </summary>
        public List<ActivityTimeRange> OpenTimeRange
        {
            get
            {
                if(_openTimeRanges == null)
                {
                    this._openTimeRanges = new List<ActivityTimeRange>();
                    if(this.open_time != null && this.end_time != null)
                    {
                        for(int i = 0; i < this.open_time.Length; ++i)
                        {
                            ActivityTimeRange range = new ActivityTimeRange();
                            range.strOpenTime = this.open_time[i];
                            range.strEndTime = this.end_time[i];

                            _openTimeRanges.Add(range);
                        }
                    }
                }
                return this._openTimeRanges; 
            }
        }

        /// <summary>
        /// Returns true only when there is exactly one range and both its open and end text equal
        /// TimeNoLimit. Example: one range "1"/"1" gives true. Two "1"/"1" ranges, or no ranges,
        /// give false.
        /// </summary>
        public bool ActivityTimeNoLimit()
        {
            if (OpenTimeRange.Count == 1)
            {
                if (OpenTimeRange[0].strOpenTime == ActiveBaseData.TimeNoLimit && OpenTimeRange[0].strEndTime == ActiveBaseData.TimeNoLimit)
                    return true;
            }
            return false;
        }


        //活动结果界面相关内容
        [ParamProperty("activity_result")]
        public int activity_result;//参加活动是否出现结果提示界面
        [ParamProperty("activity_form")]
        public string activity_form;//活动结果界面按钮样式
        [ParamProperty("activity_description")]
        public int activityDesId; //活动的描述信息
        /// <summary>
        /// The description text is fetched from activityDesId on every read and is not cached.
        /// </summary>
        public string activityDes { get { return CTools.GetTextByStrID(activityDesId); } }
        [ParamProperty("every_vitality")]
        public int every_vitality;//每次活动需要消耗的体力
        [ParamProperty("all_vitality")]
        public int all_vitality;//玩家当前的所有体力
        [ParamProperty("activity_award")]
        [ActiveGetAwardConverty]
        public int[] activity_award;
        //每次活动奖励内容界面
        public class ActiveGetAwardConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Casts directly instead of testing with is, so a non-string value throws
            /// InvalidCastException. Every comma piece must be an integer. Example: "1001,2002"
            /// gives {1001, 2002}, while "1001,x" throws FormatException.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] colunmStr = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                int[] colunms = new int[colunmStr.Length];
                for (int i = 0; i < colunms.Length; ++i)
                {
                    colunms[i] = int.Parse(colunmStr[i]);
                }
                _Obj = colunms;
            }
        }
        [ParamProperty("sort")]
        public int sort;//活动的排序方式

        [ParamProperty("join_close_jump")]
        public int join_close_jump;//加入活动

        [ParamProperty("award_type")]
        [ConvertIntArry]
        public int[] m_arrAwardTypes;
        /// <summary>
        /// Builds a new array on every read by casting each award type integer to ActivityItemTag.
        /// Returns null when m_arrAwardTypes is null. Values the enum does not define pass through
        /// unchanged.
        /// </summary>
        public ActivityItemTag[] arrActivityItemTag
        {
            get
            {
                ActivityItemTag[] aItemTag = null;
                if (m_arrAwardTypes != null)
                {
                    aItemTag = new ActivityItemTag[m_arrAwardTypes.Length];
                    for (int i = 0; i < m_arrAwardTypes.Length; i++)
                    {
                        aItemTag[i] = (ActivityItemTag)m_arrAwardTypes[i];
                    }
                }
                return aItemTag;
            }
        }

        // 父活动类型
        [ParamProperty("father_type")]
        public int father_type;

        // 子活动类型
        [ParamProperty("subclass_type")]
        [ConvertIntArry]
        public int[] subclass_type;

        // 活动星级
        [ParamProperty("star")]
        public int star;


        #region  找回部分

        //能否找回1是 0 否
        [ParamProperty("buyback_ornot")]
        public int buyback_ornot;

        //可找回次数
        [ParamProperty("buyback_times")]
        public int buyback_times;

        //对应的花费
        [ParamProperty("buyback_cheap")]
        [TheConvertCon]
        public List<theKeyValueDate> buyback_cheap;
        [ParamProperty("buyback_expensive")]
        [TheConvertCon]
        public List<theKeyValueDate> buyback_expensive;
        [ParamProperty("buyback_money")]
        [TheConvertCon]
        public List<theKeyValueDate> buyback_money;
        [ParamProperty("buyback_box")]
        [TheConvertCon]
        public List<theKeyValueDate> buyback_box;

        /// <summary>
        /// One key/value pair taken from a "key:value" piece in a buyback cell.
        /// </summary>
        public class theKeyValueDate
        {
            public int theKey;
            public int theValue;
        }
        /// <summary>
        /// Each comma piece must split into exactly two non-empty colon parts, and both must parse
        /// as integers. Pieces that fail are dropped without logging, so the list can be shorter
        /// than the piece count. Example: "1:100,bad,2:200,3:4:5" gives the pairs (1,100) and
        /// (2,200).
        /// </summary>
        public class TheConvertCon : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] arrVal = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // A cell that is empty, or holds only commas such as ",,", produces null rather
                // than an empty list.
                if (arrVal == null  || arrVal.Length == 0)                   
                    return;
                List<theKeyValueDate> colunms = new List<theKeyValueDate> ();
                for (int i = 0; i < arrVal.Length ; i++)
                {
                    theKeyValueDate temp = new theKeyValueDate ();
                    string[] SomeVal = arrVal[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // TryParse writes into temp even when it fails, but temp is only added when
                    // all three checks pass, so a half-parsed pair is never kept.
                    if(SomeVal.Length == 2 && int.TryParse (SomeVal [0],out temp.theKey) && int.TryParse (SomeVal [1],out temp.theValue))
                    {
                        colunms.Add(temp);
                    }
                 }
                _Obj = colunms;
            }
        }
        #endregion

        //周活动 界面显示图片ID 配
        [ParamProperty("week_picture")]
        public int week_picture;
        //周活动 界面显示图标上面的物品ID
        [ParamProperty("week_show_award")]
        [ConvertTheReward]
        public int[] week_show_award;
        /// <summary>
        /// Each comma piece is parsed with TryParse. A piece that fails leaves 0 in its slot
        /// instead of being dropped, so the array length always matches the piece count. Example:
        /// "101,x,303" gives {101, 0, 303}. An empty cell or a cell of only commas gives null.
        /// </summary>
        public class ConvertTheReward : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] arrVal = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arrVal == null || arrVal.Length == 0)
                    return;
                int[] colunms = new int[arrVal.Length];
                for (int i = 0; i < arrVal.Length; i++)
                {
                    int.TryParse(arrVal[i],out colunms[i]);
                }
                _Obj = colunms;
            }
        }

    }
}
