/*
 * Describes one row of the "organ" CSV table. Each public field is bound to a column by
 * ADataAttribute.ParamProperty, and cells that need more than a plain int, float or string go
 * through a nested AConvertProperty subclass. Its To method receives the raw cell value and writes
 * the parsed result to its out parameter. These converters split cells on ',', ';' and ':' into
 * small structs, classes, arrays and enums, and the read-only properties further down are built
 * from the fields that hold them. Id fields are turned into resource paths through
 * SourceData.GetSourcePath and into display text through CTools.GetTextByStrID or the TxtData
 * dictionary. Helper methods then report how the row is triggered and whether pathfinding ignores
 * it, and parse "x,y,z" strings into a Vector3.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;
using RENLABEX.Map;

namespace RENLABEX.Data
{
    /// <summary>
    /// 机关动态
    /// </summary>
    [Serializable]
    [CSVData("organ")]
    public class OrganData : AData<OrganData>
    {
        /// <summary>
        /// One parsed entry of the operate_voice column, pairing an organ state name with the voice
        /// id used for it.
        /// </summary>
        public struct OrganVoiceStruct
        {
            /// <summary>
            /// Stays null in any slot whose cell entry had fewer than two parts.
            /// </summary>
            public string m_strStateName;
            public int nVoiceID;
        }
        /// <summary>
        /// Parses a cell like "state:voiceId,state:voiceId". The array length equals the number of
        /// comma entries, so an entry with fewer than two parts leaves a default slot (null name,
        /// voice 0) rather than being dropped.
        /// </summary>
        public class OrganVoiceConvetProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// A value that is not a string, including null, returns before any parsing, so the
            /// field receives null rather than an empty array.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                string str = _Val as string;
                // RemoveEmptyEntries drops the empty pieces left by doubled or trailing commas, so
                // "open:12,,close:13," yields two entries, not four.
                string[] arrVoice = str.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                OrganVoiceStruct[] arrResult = new OrganVoiceStruct[arrVoice.Length];
                for (int i = 0; i < arrVoice.Length; ++i)
                {
                    // Empty parts are removed here too, so "open::12" still splits into two parts
                    // and parses as state "open" with voice 12.
                    string[] aVoice = arrVoice[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aVoice.Length >= 2)
                    {
                        // Only the first two parts are read; a third part, as in "open:12:99", is
                        // ignored.
                        arrResult[i].m_strStateName = aVoice[0];
                        // Convert.ToInt32 throws on non-numeric text, so one bad voice id aborts
                        // the whole cell.
                        int nVoice = Convert.ToInt32(aVoice[1]);
                        arrResult[i].nVoiceID = nVoice;
                    }
                }
                _Obj = arrResult;
            }
        }
        /// <summary>
        /// One parsed entry of the camera_action column: a state name and the action string paired
        /// with it.
        /// </summary>
        public struct OrganCameraActionStruct
        {
            public string m_strStateName;
            public string m_strAction;
        }
        /// <summary>
        /// Parses "state:action" pairs separated by commas. As with voices, a malformed entry keeps
        /// its index and stays a default struct with null strings.
        /// </summary>
        public class OrganCameraActionConvetProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if(!(_Val is string))
                { return; }

                string strVal = _Val as string;
                // For example "open:zoom,close:shake" gives two structs, ("open","zoom") and
                // ("close","shake"); the action is kept as text and never parsed further.
                string[] arrScriptAction = strVal.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                OrganCameraActionStruct[] arrResult = new OrganCameraActionStruct[arrScriptAction.Length];
                for(int i = 0; i < arrScriptAction.Length; ++i)
                {
                    string[] aScriptAction = arrScriptAction[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if(aScriptAction.Length >= 2)
                    {
                        arrResult[i] = new OrganCameraActionStruct();
                        arrResult[i].m_strStateName = aScriptAction[0];
                        // Parts after the second are ignored, so a ':' inside the action text ends
                        // the action at that point.
                        arrResult[i].m_strAction = aScriptAction[1];
                    }
                }

                _Obj = arrResult;
            }
        }
        /// <summary>
        /// buffProperty uses 1 for a prerequisite buff and 0 otherwise, as the field comment
        /// states.
        /// </summary>
        public struct OrganBuffTriggerStruct
        {
            /// <summary>
            /// Both fields stay 0 for a malformed entry, which reads the same as a real entry
            /// written as "0:0".
            /// </summary>
            public int buffId;
            public int buffProperty;    // 见表british_calculate（1=前置，0=非前置）
        }
        /// <summary>
        /// Parses "buffId:property" pairs. Int32.Parse throws on bad numbers, and short entries
        /// leave zeroed structs in place.
        /// </summary>
        public class OrganBuffTriggerConvetProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// A non-string value returns null before splitting. For example "2001:1,2002:0" gives
            /// buff 2001 marked prerequisite and buff 2002 not.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                string[] sArr = (_Val as string).Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                OrganBuffTriggerStruct[] ret = new OrganBuffTriggerStruct[sArr.Length];
                for (int i = 0; i < sArr.Length; i++)
                {
                    string[] splited = sArr[i].Split(@":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (splited.Length >= 2)
                    {
                        // Parts after the second are ignored, and buffProperty keeps whatever
                        // integer the cell holds, not only 0 or 1.
                        ret[i].buffId = Int32.Parse(splited[0]);
                        ret[i].buffProperty = Int32.Parse(splited[1]);
                    }
                }

                _Obj = ret;
            }
        }
        /// <summary>
        /// One parsed entry of the item_cost column: the item id, how many are needed, and an
        /// optional warning id.
        /// </summary>
        public struct OrganTriggerItemStruct
        {
            public int itemID;
            public int itemCount;
            public int itemWarnID;
        }
        /// <summary>
        /// Parses "itemId:count[:warnId]" entries. The warn id is optional and defaults to 0, so
        /// "101:3" gives id 101, count 3, warn 0, and "101:3:7" gives warn 7.
        /// </summary>
        public class OrganTriggerItemConvetProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                string[] sArr = (_Val as string).Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // One slot per comma entry; an entry such as "101" with a single part keeps its
                // slot as id 0, count 0, warn 0.
                OrganTriggerItemStruct[] ret = new OrganTriggerItemStruct[sArr.Length];
                for (int i = 0; i < sArr.Length; i++)
                {
                    string[] splited = sArr[i].Split(@":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (splited.Length >= 2)
                    {
                        ret[i].itemID = Int32.Parse(splited[0]);
                        ret[i].itemCount = Int32.Parse(splited[1]);
                        // The optional third part goes through Int32.Parse as well, so a
                        // non-numeric warn id throws just like a bad id or count, and parts after
                        // the third are ignored.
                        int warnID = splited.Length > 2 ? Int32.Parse(splited[2]) : 0;
                        ret[i].itemWarnID = warnID;
                    }
                }

                _Obj = ret;
            }
        }
        /// <summary>
        /// Keeps only the integer before the first comma: "5,8" gives 5. Unlike the other
        /// converters there is no string type check, so a non-string value reaches Split through a
        /// null reference.
        /// </summary>
        public class OrganBuffInAndOutConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // This Split keeps empty entries, so an empty cell gives one empty string and
                // Int32.Parse throws on it, while "5," still parses as 5.
                string[] tmp = (_Val as string).Split(',');
                // Only tmp[0] is read; every later comma-separated value is discarded.
                int buff_in_out = Int32.Parse(tmp[0]);
                _Obj = buff_in_out;
            }
        }

        #region 机关按钮显示条件
        /// <summary>
        /// Gating values for showing the organ's button; each stays 0 unless the matching condition
        /// type appears in the cell.
        /// </summary>
        public class ButtonDisplayCondition
        {
            public int m_nTaskID;    //需要完成的任务ID
            public int m_nLevel;     //需要达到指定等级
        }
        /// <summary>
        /// Parses "type,value" pairs separated by semicolons. Type 1 sets the task id and type 2
        /// sets the level, other types are ignored, and a later pair of the same type overwrites an
        /// earlier one. For example "1,300;2,15" gives task 300 and level 15.
        /// </summary>
        public class ButtonDisplayConditionConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // There is no string type check here, so a non-string value reaches Split as a
                // null reference and throws.
                string[] conditions = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // One object is always produced, even for an empty cell, so a missing condition
                // reads as task 0 and level 0.
                ButtonDisplayCondition condition = new ButtonDisplayCondition();
                for (int i = 0; i < conditions.Length; i++)
                {
                    string[] condition_type = conditions[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (condition_type.Length >= 2)
                    {
                        // A non-numeric type or value throws from int.Parse, and a pair such as
                        // "3,40" has its type parsed but its value never read, leaving both fields
                        // unchanged.
                        if(int.Parse(condition_type[0])==1)
                        {
                            condition.m_nTaskID= int.Parse(condition_type[1]);
                        }
                        else if(int.Parse(condition_type[0]) == 2)
                        {
                            condition.m_nLevel= int.Parse(condition_type[1]);
                        }
                    }
                }
                _Obj = condition;
            }
        }

        #endregion

        /// <summary>
        /// The numeric values are stored in the table as "operate" and cast directly by
        /// OperateType, so they must not be renumbered.
        /// </summary>
        public enum E_OprateType
        {
            AutoOperate = 0,     //不消耗行动力
            ManualOperate = 1,   //自动移动，消耗行动力
            AutoOperateSingle = 2,//自动移动，消耗行动力（该机关寻路到接近点后触发）（可打断）
            CannotOperate = 3,    //不可操作
        }
        /// <summary>
        /// Returned by OperateButtonType to choose between the normal operate button and the
        /// item-suggestion button.
        /// </summary>
        public enum E_OperateButtonType
        {
            OperateOrgan = 0,     //操作机关按钮
            SuggestUseItem = 1,   //建议操作物品按钮
        }

        #region 机关碰撞

        /// <summary>
        /// Chosen by OrganShapeConvertProperty from the collision_shape column; collision_para1 and
        /// collision_para2 are read according to the chosen shape.
        /// </summary>
        public enum ECollisionShape
        {
            None = 0,
            Sphere = 1, //圆
            Square = 2, //正方形
            Rectangle = 3, //矩形
        }
        /// <summary>
        /// Out-of-range shape codes are clamped into None..Rectangle. For example 7 becomes
        /// Rectangle and -1 becomes None, so a bad cell never yields an undefined enum value.
        /// </summary>
        public class OrganShapeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Convert.ToInt32 accepts a numeric string such as "2" (Square), throws on
                // non-numeric text, and maps a null cell to 0, which is None.
                _Obj = (ECollisionShape)LiteMath.Clamp(Convert.ToInt32(_Val), (int)ECollisionShape.None, (int)ECollisionShape.Rectangle);
            }
        }

        public enum EBornType
        {
            Auto = 0,
        }
        /// <summary>
        /// The range is Auto..Auto, so every input collapses to Auto.
        /// </summary>
        public class OrganBornTypeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Convert.ToInt32 still runs on the value, so non-numeric text throws even though
                // every number ends as Auto.
                _Obj = (EBornType)LiteMath.Clamp(Convert.ToInt32(_Val), (int)EBornType.Auto, (int)EBornType.Auto);
            }
        }

        /// <summary>
        /// 穿透者，某些整体穿透的机关，如果module_id=0，则代表它穿透一切
        /// </summary>
        public enum EWalkThroughType
        {
            /// <summary>
            /// None is -1 and no member has the value 0, so a cell entry of 0 casts to an unnamed
            /// value rather than to None.
            /// </summary>
            None = -1,
            Player = 1,
            Monster = 2,
            Skill = 3,
        }
        /// <summary>
        /// Values are cast without range checking, so numbers outside the enum pass through as
        /// undefined EWalkThroughType values.
        /// </summary>
        public class OrganWalkThroughConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                EWalkThroughType[] p;
                string str = _Val as string;
                // For example "1,3" gives [Player, Skill]; an empty string gives an empty array,
                // while a non-string value leaves the field null.
                string[] arrStr = str.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                p = new EWalkThroughType[arrStr.Length];
                for (int i = 0; i < arrStr.Length; ++i)
                {
                    // Convert.ToInt32 throws on non-numeric entries, so one bad entry aborts the
                    // whole cell.
                    int nVal = Convert.ToInt32(arrStr[i]);
                    p[i] = (EWalkThroughType)nVal;
                }
                _Obj = p;
            }
        }

        /// <summary>
        /// Parses a comma list of ints into a List. An empty cell yields an empty list, and any
        /// non-numeric entry throws.
        /// </summary>
        public class OrganSetModConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // There is no string type check, so a non-string value becomes null here and the
                // following Split throws.
                string str = _Val as string;
                string[] arrStr = str.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // For example "3,7,7" gives [3, 7, 7]; duplicates and order are kept as written.
                List<int> list = new List<int>();
                for (int i = 0; i < arrStr.Length; ++i)
                {
                    list.Add(int.Parse(arrStr[i]));
                }
                _Obj = list;
            }
        }
        #endregion
        #region 机关需求解析

        /// <summary>
        /// One requirement read from the property_need, interest_need or task_need columns: a
        /// condition id with the minimum and maximum values parsed for it.
        /// </summary>
        public class OrganNeedCondition
        {
            public int nCondition;
            public int nMinValue;
            public int nMaxValue;
        }
        /// <summary>
        /// Parses "condition:min:max" triples separated by commas. An entry needs at least two
        /// parts to be read, and a missing third part leaves no upper limit, so "5:1" gives
        /// max Int32.MaxValue. Skipped entries stay null in the array.
        /// </summary>
        public class ConvertNeedPropertyArrayProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                // Both the ',' and ':' splits drop empty pieces, so "5::1" reads the same as
                // "5:1".
                string[] arrBuff = (_Val as string).Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // An empty cell leaves the field null rather than producing an empty array.
                if (arrBuff.Length == 0)
                { return; }

                OrganNeedCondition[] tOrganNeedCondition = new OrganNeedCondition[arrBuff.Length];
                for (int i = 0; i < arrBuff.Length; ++i)
                {
                    string[] aBuff = arrBuff[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aBuff.Length >= 2)
                    {
                        tOrganNeedCondition[i] = new OrganNeedCondition();
                        tOrganNeedCondition[i].nCondition = Int32.Parse(aBuff[0]);
                        tOrganNeedCondition[i].nMinValue = Int32.Parse(aBuff[1]);
                        // For example "5:1:10,6:3" gives (5,1,10) and (6,3,Int32.MaxValue); parts
                        // after the third are ignored.
                        tOrganNeedCondition[i].nMaxValue = aBuff.Length > 2 ? Int32.Parse(aBuff[2]) : Int32.MaxValue;
                    }
                }
                _Obj = tOrganNeedCondition;
            }
        }
        #endregion
        #region 机关buff解析
        /// <summary>
        /// Plain pair of integers shared by the buff, property, interest and task notice columns
        /// and by playerlevel_need.
        /// </summary>
        public class IntValueAndValue
        {
            public int nValue1;
            public int nValue2;
        }
        /// <summary>
        /// Every slot is allocated before parsing, so malformed entries give (0,0) objects rather
        /// than nulls.
        /// </summary>
        public class IntValueAndValueConvetProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                // Unlike ConvertNeedPropertyArrayProperty, an empty string here yields an empty
                // array rather than null.
                string[] arrBuff = (_Val as string).Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                IntValueAndValue[] tIntValueAndValue = new IntValueAndValue[arrBuff.Length];
                for (int i = 0; i < arrBuff.Length; ++i)
                {
                    // For example "7:100,bad" gives (7,100) and then (0,0) for the one-part entry;
                    // a two-part entry with non-numeric text throws instead.
                    tIntValueAndValue[i] = new IntValueAndValue();
                    string[] aBuff = arrBuff[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aBuff.Length >= 2)
                    {
                        tIntValueAndValue[i].nValue1 = Int32.Parse(aBuff[0]);
                        tIntValueAndValue[i].nValue2 = Int32.Parse(aBuff[1]);
                    }
                }
                _Obj = tIntValueAndValue;
            }
        }

        /// <summary>
        /// Commas are stripped before splitting on ':', so "10,:20" and "10:20" both give (10,20).
        /// A single value leaves both fields at 0.
        /// </summary>
        public class IntValueAndValueProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                // The result object exists before parsing, so any string input, even an empty one,
                // produces a (0,0) object; only non-string input gives null.
                IntValueAndValue value = new IntValueAndValue();
                string val = _Val as string;
                string[] arrBuff = val.Replace(",", "").Split(@":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (arrBuff.Length >= 2)
                {
                    value.nValue1 = Int32.Parse(arrBuff[0]);
                    value.nValue2 = Int32.Parse(arrBuff[1]);
                }
                _Obj = value;
            }
        }
        #endregion
        #region  机关item 建议解析
        /// <summary>
        /// Built by OrganItemSuggestConvertProperty; either array stays null when its list part of
        /// the cell is blank.
        /// </summary>
        public class OrganItemSuggestInfo
        {
            public int nBuffId; //格挡buff
            public int nBuffState; //格挡buff的状态
            public int[] lOrganStatus; //机关的状态
            public int[] ltItemId; //标记正确的物品ID
        }
        /// <summary>
        /// Semicolon-separated entries of the form "buffId:buffState:organStates:itemIds", where
        /// the last two are comma lists, e.g. "12:1:2,3:501,502". Entries with fewer than four
        /// parts stay null. The ':' split keeps empty parts, so a blank state list leaves
        /// lOrganStatus null.
        /// </summary>
        public class OrganItemSuggestConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                string val = _Val as string;
                // Entries are separated by ';', so the comma lists inside each entry do not break
                // the entry apart.
                string[] arrStr = val.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // The array always has one slot per entry, so an empty string gives a zero-length
                // array rather than null; only a non-string value leaves the field null.
                OrganItemSuggestInfo[] tOrganItemSuggestInfo = new OrganItemSuggestInfo[arrStr.Length];
                if (arrStr.Length != 0)
                {
                    for (int i = 0; i < arrStr.Length; ++i)
                    {
                        // Tracing "12:1:2,3:501,502": the parts are "12", "1", "2,3" and
                        // "501,502", giving buff 12, state 1, organ states [2,3] and item ids
                        // [501,502].
                        string[] aStr = arrStr[i].Split(new char[] { ':' });
                        // Parts after the fourth are ignored, and a non-numeric number anywhere in
                        // an accepted entry throws from Int32.Parse.
                        if (aStr.Length >= 4)
                        {
                            tOrganItemSuggestInfo[i] = new OrganItemSuggestInfo();
                            tOrganItemSuggestInfo[i].nBuffId = Int32.Parse(aStr[0]);
                            tOrganItemSuggestInfo[i].nBuffState = Int32.Parse(aStr[1]);
                            string[] arrOrgan = aStr[2].Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrOrgan.Length != 0)
                            {
                                tOrganItemSuggestInfo[i].lOrganStatus = new int[arrOrgan.Length];
                                for (int j = 0; j < arrOrgan.Length; j++)
                                    tOrganItemSuggestInfo[i].lOrganStatus[j] = Int32.Parse(arrOrgan[j]);
                            }
                            // A blank item list likewise leaves ltItemId null, so either array can
                            // be null while the entry itself is not.
                            string[] arrItem = aStr[3].Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrItem.Length != 0)
                            {
                                tOrganItemSuggestInfo[i].ltItemId = new int[arrItem.Length];
                                for (int j = 0; j < arrItem.Length; j++)
                                    tOrganItemSuggestInfo[i].ltItemId[j] = Int32.Parse(arrItem[j]);
                            }
                        }
                    }
                }
                _Obj = tOrganItemSuggestInfo;
            }
        }
        #endregion

        #region 可见性属性
        /// <summary>
        /// Read from the visible_prop_need column; iPlusVal holds the third number of the cell.
        /// </summary>
        public class VisiblePropNeedInfo
        {
            public int iPropId;
            /// <summary>
            /// 影响可见距离的属性值乘上这个比率，然后加到机关的可见距离上
            /// </summary>
            public float fRatioVal;
            public int iPlusVal;
        }
        /// <summary>
        /// Expects "propId,ratio,plus". TryParse leaves 0 on failure instead of throwing, and fewer
        /// than three parts yields all zeros.
        /// </summary>
        public class VisiblePropNeedInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                { return; }

                VisiblePropNeedInfo ret = new VisiblePropNeedInfo();
                string val = _Val as string;
                // For example "4,0.5,2" gives property 4, ratio 0.5 and plus 2; a fourth part is
                // ignored.
                string[] arrBuff = val.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (arrBuff.Length >= 3)
                {
                    int.TryParse(arrBuff[0], out ret.iPropId);
                    // The invariant culture means the ratio always uses '.' as the decimal point
                    // whatever the device locale; a comma decimal cannot reach here, since commas
                    // separate the parts.
                    float.TryParse(arrBuff[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out ret.fRatioVal);
                    int.TryParse(arrBuff[2], out ret.iPlusVal);
                }
                _Obj = ret;
            }
        }
        #endregion

        /// <summary>
        /// 客户端模型id
        /// </summary>
        [ADataAttribute.ParamProperty("mod_id")]
        public int mod_id = new int();
        /// <summary>
        /// Resolved on every access, unlike operate_icon, which caches its path.
        /// </summary>
        public string mod
        {
            // Each read calls GetSourcePath again; mod_id itself holds the raw table value.
            get { return SourceData.GetSourcePath(mod_id); }
        }

        /// <summary>
        /// Uses the shared int array converter from ADataAttribute rather than one of the nested
        /// converters.
        /// </summary>
        [ADataAttribute.ParamProperty("midmap_fight")]
        [ADataAttribute.ConvertIntArrayProperty()]
        public int[] midmap_fight;

        [ADataAttribute.ParamProperty("enermy_mod_id")]
        public int enermy_mod_id = new int();
        public string enermy_mod
        {
            get { return SourceData.GetSourcePath(enermy_mod_id); }
        }

        /// <summary>
        /// List built by OrganSetModConvertProperty; see it for empty and non-numeric input.
        /// </summary>
        [ADataAttribute.ParamProperty("setmod")]
        [OrganSetModConvertProperty]
        public List<int> setmod;

        [ADataAttribute.ParamProperty("midmap")]
        [ADataAttribute.ConvertIntArrayProperty()]
        public int[] arrMidMap;

        /// <summary>
        /// 名称
        /// </summary>
        [ADataAttribute.ParamProperty("name")]
        public int nName = new int();
        /// <summary>
        /// Looked up through CTools.GetTextByStrID on each access; nothing is cached.
        /// </summary>
        public string name
        {
            get { return CTools.GetTextByStrID(nName); }
        }

        /// <summary>
        /// ToString prints this after the row id.
        /// </summary>
        [ADataAttribute.ParamProperty("name_debug")]
        public string name_debug = "";

        /// <summary>
        /// Only the first comma-separated number of the buff_in cell is kept, via
        /// OrganBuffInAndOutConvertProperty.
        /// </summary>
        [ADataAttribute.ParamProperty("buff_in")]
        [OrganBuffInAndOutConvertProperty]
        public int buff_in;

        /// <summary>
        /// Uses the same converter as buff_in, so the same first-number rule and the same exception
        /// on an empty cell apply.
        /// </summary>
        [ADataAttribute.ParamProperty("buff_out")]
        [OrganBuffInAndOutConvertProperty]
        public int buff_out;

        [ADataAttribute.ParamProperty("belong_set")]
        public int belong_set;

        /// <summary>
        /// A string cell always yields a non-null object here, with 0 for any condition it does not
        /// give.
        /// </summary>
        [ADataAttribute.ParamProperty("button_display_condition")]
        [ButtonDisplayConditionConvertProperty()]
        public ButtonDisplayCondition button_display_condition;

        [ADataAttribute.ParamProperty("belong_change")]
        public int belong_change;

        [ADataAttribute.ParamProperty("use_set")]
        public int use_set;

        [ADataAttribute.ParamProperty("use_change")]
        public int use_change;

        [ADataAttribute.ParamProperty("using_effct")]
        public int using_effct;

        [ADataAttribute.ParamProperty("change_effct")]
        public int change_effct;

        [ADataAttribute.ParamProperty("run_speed")]
        public float run_speed;     //小物件可移动速度（服务器端）

        [ADataAttribute.ParamProperty("size")]
        public float size = new float();

        /// <summary>
        /// 是否显示血条
        /// </summary>
        [ADataAttribute.ParamProperty("display_life")]
        public int bShowHpBar;

        /// <summary>
        /// 是否显示地图机关
        /// </summary>
        [ADataAttribute.ParamProperty("display_life_onmap")]
        public int display_life_onmap = new int();

        /// <summary>
        /// 碰撞类型 
        /// </summary>
        [ADataAttribute.ParamProperty("collision_shape")]
        [OrganShapeConvertProperty()]
        public ECollisionShape collision_shape;

        /// <summary>
        /// 碰撞参数1  
        /// 如果是圆，表示半径；如果是扇形，表示半径；如果是矩形，表示宽；
        /// </summary>
        [ADataAttribute.ParamProperty("collision_para1")]
        public float collision_para1;

        /// <summary>
        /// 碰撞参数2  
        /// 如果是扇形，表示角度；如果是矩形，表示长；
        /// </summary>
        [ADataAttribute.ParamProperty("collision_para2")]
        public float collision_para2;

        /// <summary>
        /// 是否整体穿透
        /// </summary>
        [ADataAttribute.ParamProperty("walk")]
        [OrganWalkThroughConvertProperty()]
        public EWalkThroughType[] walk_through;

        [ADataAttribute.ParamProperty("destroy")]
        public int destroy;     //是否永久破坏  0不破坏    1永久破坏

        [ADataAttribute.ParamProperty("destroy_level")]
        public int destroy_level;     //影响视野的等级  0即刻破坏   1需要2级视野破坏   2需要3级视野破坏

        [ADataAttribute.ParamProperty("live_time")]
        public int live_time = new int();


        /// <summary>
        /// 死亡后机关ID转成另一个机关
        /// </summary>
        [ADataAttribute.ParamProperty("dead_to")]
        [ADataAttribute.ConvertIntArrayProperty()]
        public int[] dead_to;

        /// <summary>
        /// Always Auto after conversion, whatever number the cell holds.
        /// </summary>
        [ADataAttribute.ParamProperty("born_type")]
        [OrganBornTypeConvertProperty()]
        public EBornType born_type;

        /// <summary>
        /// 机关类型
        /// </summary>
        [ADataAttribute.ParamProperty("type")]
        public int type = new int();

        /// <summary>
        /// 机关死亡特效演出时间
        /// </summary>
        [ADataAttribute.ParamProperty("dead_time")]
        public int dead_time = new int();

        /// <summary>
        /// 机关出生特效演出时间
        /// </summary>
        [ADataAttribute.ParamProperty("born_time")]
        public int born_time = new int();

        /// <summary>
        /// 是否待启动状态
        /// </summary>
        [ADataAttribute.ParamProperty("need_active")]
        public int need_active = new int();

        /// <summary>
        /// 机关待启动状态持续时间
        /// </summary>
        [ADataAttribute.ParamProperty("active_time")]
        public int active_time = new int();

        /// <summary>
        /// 警戒状态资源ID(适合感触机关)
        /// </summary>
        [ADataAttribute.ParamProperty("warning")]
        public int nWarningID;
        /// <summary>
        /// Resolved from nWarningID on every access, like mod, with no caching.
        /// </summary>
        public string warning
        {
            get { return SourceData.GetSourcePath(nWarningID); }
        }

        [ADataAttribute.ParamProperty("skill_id")]
        public int skill_id = new int();


        /// <summary>
        /// 被动版本废除
        /// </summary>
        [ADataAttribute.ParamProperty("push")]
        public int push = new int();

        /// <summary>
        /// 被动版本废除
        /// </summary>
        [ADataAttribute.ParamProperty("push_time")]
        public int push_time = new int();

        /// <summary>
        /// 交互类型 0:踩踏自动交互，1:踩踏手动交互，2:踩踏自动交互（交互后消失）,3:踩踏不可交互
        /// </summary>
        [ADataAttribute.ParamProperty("operate")]
        public int operate = new int();

        /// <summary>
        /// Raw values outside 0..3 cast to undefined E_OprateType values.
        /// </summary>
        public E_OprateType OperateType
        {
            get { return (E_OprateType)operate; }
        }

        /// <summary>
        /// 交互按钮资源ID
        /// </summary>
        [ADataAttribute.ParamProperty("operate_icon")]
        public int nOperate_icon = new int();
        /// <summary>
        /// Not bound to any column and starts null; it is filled on the first read of operate_icon
        /// and never cleared, so a later change to nOperate_icon is not reflected.
        /// </summary>
        string strOperate_icon = null;
        public string operate_icon
        {
            get
            {
                // Caches the resolved path on first use. A null path result causes another lookup
                // on the next access.
                if(strOperate_icon== null)
                {
                    strOperate_icon = SourceData.GetSourcePath(nOperate_icon);
                }
                return strOperate_icon;
            }
        }

        /// <summary>
        /// Holds the raw cell text and defaults to an empty string.
        /// </summary>
        [ADataAttribute.ParamProperty("operate_action")]
        public string operate_action = "";

        [ADataAttribute.ParamProperty("operate_pre_txt")]
        public int operate_pre_txt = new int();

        [ADataAttribute.ParamProperty("operate_time")]
        public int operate_time = new int();

        [ADataAttribute.ParamProperty("operate_battle")]
        public int operate_battle = new int();

        [ADataAttribute.ParamProperty("operate_interrupt")]
        public int operate_interrupt = new int();

        public bool CanInterrupt()
        {
            // Any nonzero operate_interrupt, such as 2 or -1, counts as interruptible.
            return operate_interrupt != 0;
        }

        [ADataAttribute.ParamProperty("operate_txt")]
        public int operate_txt_ID = new int();
        /// <summary>
        /// operate_txt_ID holds the text id; the string is fetched on each read.
        /// </summary>
        public string operate_txt
        {
            get { return CTools.GetTextByStrID(operate_txt_ID); }
        }

        [ADataAttribute.ParamProperty("puzzle_type")]
        [ADataAttribute.ConvertIntArrayProperty()]
        public int[] puzzle_type;

        [ADataAttribute.ParamProperty("puzzle_para")]
        public int puzzle_para = new int();

        /// <summary>
        /// Parsed by VisiblePropNeedInfoConvertProperty, so any string cell, even an empty one,
        /// gives a non-null object holding zeros or the parsed values.
        /// </summary>
        [ADataAttribute.ParamProperty("visible_prop_need")]
        [VisiblePropNeedInfoConvertProperty()]
        public VisiblePropNeedInfo oVisiblePropNeed;

        [ADataAttribute.ParamProperty("battle_camp")]
        public int battle_camp=new int();

        /// <summary>
        /// Array of state-to-voice pairs; malformed entries remain in it as default structs with a
        /// null state name and voice 0.
        /// </summary>
        [ADataAttribute.ParamProperty("operate_voice")]
        [OrganVoiceConvetProperty()]
        public OrganVoiceStruct[] operate_voice;

        /// <summary>
        /// Same layout as operate_voice; malformed entries remain as structs with null strings.
        /// </summary>
        [ADataAttribute.ParamProperty("camera_action")]
        [OrganCameraActionConvetProperty()]
        public OrganCameraActionStruct[] camera_action;


        /// <summary>
        /// Each entry pairs a buff id with its prerequisite flag; zeroed structs mark malformed
        /// entries.
        /// </summary>
        [ADataAttribute.ParamProperty("buff_need")]
        [OrganBuffTriggerConvetProperty()]
        public OrganBuffTriggerStruct[] buff_need;

        /// <summary>
        /// Kept as a raw integer; nothing in this class reads it.
        /// </summary>
        [ADataAttribute.ParamProperty("buff_need_type")]
        public int buff_need_type = new int();

        /// <summary>
        /// The item_cost column fills the field named item_costs.
        /// </summary>
        [ADataAttribute.ParamProperty("item_cost")]
        [OrganTriggerItemConvetProperty()]
        public OrganTriggerItemStruct[] item_costs;

        [ADataAttribute.ParamProperty("item_cost_show")]
        public int item_cost_show = new int();

        [ADataAttribute.ParamProperty("mapvisual")]
        public int mapVosual = new int();

        public bool bAllView
        {
            // Only exactly 1 gives true; 2 or any other value gives false.
            get { return mapVosual == 1 ? true : false; }
        }

        /// <summary>
        /// An empty string gives an empty array here, not null.
        /// </summary>
        [ADataAttribute.ParamProperty("buff_and_notice")]
        [IntValueAndValueConvetProperty()]
        public IntValueAndValue[] buff_and_notice;

        [ADataAttribute.ParamProperty("buff_or_notice")]
        public int m_buff_or_notice = new int();
        /// <summary>
        /// Text ids missing from the text table read as an empty string.
        /// </summary>
        public string buff_or_notice
        {
            get
            {
                // The text is taken from the static TxtData dictionary directly, instead of
                // through CTools.GetTextByStrID as the other notice properties do.
                if (AData<TxtData>.Dict.ContainsKey(m_buff_or_notice))
                {
                    return AData<TxtData>.Dict[m_buff_or_notice].Txt;
                }
                else
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// An empty property_need cell leaves this null, while the notice arrays would be empty, so
        /// the two kinds of field need different emptiness checks.
        /// </summary>
        [ADataAttribute.ParamProperty("property_need")]
        [ConvertNeedPropertyArrayProperty()]
        public OrganNeedCondition[] arrNeedProperty;
        [ADataAttribute.ParamProperty("property_need_type")]
        public int property_need_type = new int();

        /// <summary>
        /// Kept as the raw cell string; unlike the other or-notice fields it is not treated as a
        /// text id.
        /// </summary>
        [ADataAttribute.ParamProperty("property_or_notice")]
        public string property_or_notice = "";

        [ADataAttribute.ParamProperty("property_and_notice")]
        [IntValueAndValueConvetProperty()]
        public IntValueAndValue[] arrNotice;


        /// <summary>
        /// Same triple format and null-on-empty rule as arrNeedProperty.
        /// </summary>
        [ADataAttribute.ParamProperty("interest_need")]
        [ConvertNeedPropertyArrayProperty()]
        public OrganNeedCondition[] arrNeedInterest;
        [ADataAttribute.ParamProperty("interest_need_type")]
        public int interest_need_type = new int();

        [ADataAttribute.ParamProperty("interest_and_notice")]
        [IntValueAndValueConvetProperty()]
        public IntValueAndValue[] interest_and_notice;

        [ADataAttribute.ParamProperty("interest_or_notice")]
        public int _interest_or_notice = new int();
        /// <summary>
        /// The text id is resolved through CTools on each read.
        /// </summary>
        public string interest_or_notice
        {
            get { return CTools.GetTextByStrID(_interest_or_notice); }
        }


        /// <summary>
        /// 任务需求
        /// </summary>
        [ADataAttribute.ParamProperty("task_need")]
        [ConvertNeedPropertyArrayProperty()]
        public OrganNeedCondition[] arrTaskNeed;
        /// <summary>
        /// Same triple format and null-on-empty rule apply to arrTaskNeed above.
        /// </summary>
        [ADataAttribute.ParamProperty("task_need_type")]
        public int task_need_type = new int();

        [ADataAttribute.ParamProperty("task_and_notice")]
        [IntValueAndValueConvetProperty()]
        public IntValueAndValue[] task_and_notice;

        [ADataAttribute.ParamProperty("task_or_notice")]
        public int n_task_or_notice = new int();
        public string task_or_notice
        {
            get { return CTools.GetTextByStrID(n_task_or_notice); }
        }

        /// <summary>
        /// 玩家等级需求值
        /// </summary>
        [ADataAttribute.ParamProperty("playerlevel_need")]
        [IntValueAndValueProperty()]
        public IntValueAndValue playerlevel_need; //玩家等级需求

        /// <summary>
        /// Holds a text id; aPlayerLevelNotice below resolves it on each read.
        /// </summary>
        [ADataAttribute.ParamProperty("playerlevel_notice")]
        public int playerlevel_notice = new int();//玩家提示
        public string aPlayerLevelNotice
        {
            get
            {
                return CTools.GetTextByStrID(playerlevel_notice);
            }
        }


        /// <summary>
        /// 在机关上显示的物品
        /// </summary>
        [ADataAttribute.ParamProperty("item_suggest")]
        [OrganItemSuggestConvertProperty()]
        public OrganItemSuggestInfo[] item_suggest;

        /// <summary>
        /// A suggestion button is shown only when the first parsed entry exists, so a first entry
        /// that was malformed (left null) falls back to the normal operate button.
        /// </summary>
        public E_OperateButtonType OperateButtonType
        {
            get
            {
                if (item_suggest != null && item_suggest.Length != 0 && item_suggest[0] != null)
                { return E_OperateButtonType.SuggestUseItem; }
                else
                { return E_OperateButtonType.OperateOrgan; }

            }
        }

        [ADataAttribute.ParamProperty("display_name_onmap")]
        public int display_name_onmap = new int();


        /// <summary>
        /// This class does not interpret para3 through para10 itself; they are stored as the cell's
        /// integers.
        /// </summary>
        [ADataAttribute.ParamProperty("para3")]
        public int para3=new int();

        [ADataAttribute.ParamProperty("para4")]
        public int para4=new int();

        [ADataAttribute.ParamProperty("para5")]
        public int para5 = new int();

        [ADataAttribute.ParamProperty("para6")]
        public int para6 = new int();

        [ADataAttribute.ParamProperty("para7")]
        public int para7 = new int();

        [ADataAttribute.ParamProperty("para8")]
        public int para8 = new int();

        [ADataAttribute.ParamProperty("para9")]
        public int para9 = new int();


        [ADataAttribute.ParamProperty("para10")]
        public int para10 = new int();

        [ADataAttribute.ParamProperty("para1")]
        public string para1 = "";
        [ADataAttribute.ParamProperty("para2")]
        public string para2 = "";

        [ADataAttribute.ParamProperty("para13")]
        [ADataAttribute.ConvertFloatProperty(1f)]
        public float para13;

        [ADataAttribute.ParamProperty("para14")]
        [ADataAttribute.ConvertFloatProperty(1f)]
        public float para14;

        /// <summary>
        /// The field initializer already sets 1f, the same number passed to ConvertFloatProperty.
        /// </summary>
        [ADataAttribute.ParamProperty("mod_size")]
        [ADataAttribute.ConvertFloatProperty(1f)]
        public float mod_size = 1f;

        [ADataAttribute.ParamProperty("visual")]
        public int nVisualSize;


        [ADataAttribute.ParamProperty("born_effect")]
        public int n_born_effect = new int();
        public string born_effect
        {
            get { return SourceData.GetSourcePath(n_born_effect); }
        }
        /// <summary>
        /// The monster_id cell is turned into a MonsterData object by MonsterData's own converter
        /// instead of being kept as an id.
        /// </summary>
        [ADataAttribute.ParamProperty("monster_id")]
        [MonsterData.ConvertProperty()]
        public MonsterData monster;

        /// <summary>
        /// The bullet_time column fills arrStateEnterConfig through StateEnterConvert, so the field
        /// name differs from its column.
        /// </summary>
        [ADataAttribute.ParamProperty("bullet_time")]
        [StateEnterConvert]
        public StateEnterData[] arrStateEnterConfig;


        /// <summary>
        /// Stored as raw strings; nothing in this class parses para16 through para23.
        /// </summary>
        [ADataAttribute.ParamProperty("para16")]
        public string para16 = "";

        [ADataAttribute.ParamProperty("para17")]
        public string para17 = "";

        [ADataAttribute.ParamProperty("para18")]
        public string para18 = "";

        [ADataAttribute.ParamProperty("para19")]
        public string para19 = "";

        [ADataAttribute.ParamProperty("para20")]
        public string para20 = "";

        [ADataAttribute.ParamProperty("para21")]
        public string para21 = "";
        [ADataAttribute.ParamProperty("para22")]
        public string para22 = "";

        [ADataAttribute.ParamProperty("para23")]
        public string para23 = "";

        [ADataAttribute.ParamProperty("use_txt")]
        public int use_txt = new int();

        /// <summary>
        /// legend_display goes through ConvertIntArry, a different converter from the
        /// ADataAttribute.ConvertIntArrayProperty used by midmap and puzzle_type.
        /// </summary>
        [ADataAttribute.ParamProperty("legend_display")]
        [ConvertIntArry]
        public int[] arrMapHideConfig;

        [ADataAttribute.ParamProperty("delivery_guide")]
        public int delivery_guide = new int();
        public bool ShowDeliveryGuide
        {
            // Any nonzero delivery_guide shows the guide.
            get { return delivery_guide != 0 ? true : false; }
        }

        /// <summary>
        /// 最默认的机关交互方式
        /// </summary>
        /// <returns></returns>
        public bool IsDefaultTrigger()
        {
            // This is the same first-entry test as OperateButtonType, combined with operate 0
            // (automatic, no action cost).
            if (operate == 0 && (item_suggest == null || item_suggest.Length == 0 || item_suggest[0] == null))
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// 寻路的时候没有机关的设定 不然寻不到路
        /// </summary>
        /// <returns></returns>
        public bool IsFindPathNoOrganType()
        {
            // Types 9 through 12 inclusive count as absent during pathfinding, because otherwise
            // no path can be found through them.
            if (type >= 9 && type <= 12)
            {
                return true;
            }
            // Every other type, including 0 and negative values, returns false.
            return false;
        }
        

        /// <summary>
        /// Uses no field of this row and only forwards to GetVector3ParamStatic.
        /// </summary>
        public bool GetVector3Param(string _para, ref Vector3 _vector)
        {
            return GetVector3ParamStatic(_para, ref _vector);
        }

        /// <summary>
        /// 工具方法，写在这里主要是方便使用
        /// </summary>
        public static bool GetVector3ParamStatic(string _para, ref Vector3 _vector)
        {
            // A null _para throws here, and RemoveEmptyEntries means "1,,2,3" still yields three
            // values.
            string[] aPos = _para.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // On fewer than three values the method returns false and leaves _vector as the caller
            // passed it.
            if (aPos.Length < 3)
            { return false; }

            // Tracing "1.5,0,-2": the parts parse with the invariant culture to (1.5, 0, -2) and
            // the method returns true. Parts after the third are ignored, and non-numeric text
            // throws from float.Parse instead of returning false.
            _vector = new Vector3(float.Parse(aPos[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(aPos[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(aPos[2], System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }

        public override string ToString()
        {
            // iId is inherited from AData; for id 3001 and name_debug "door" this returns
            // "3001|door", and an empty name_debug gives "3001|".
            return iId + "|" + name_debug;
        }
    }
}
