/*
 * Holds one row of the worlddungeon_event table, with each column bound to a field through its
 * ParamProperty attribute. Display text and icon paths are not stored; the properties look up the
 * stored IDs on every read through CTools.GetTextByStrID and SourceData.GetSourcePath.
 * GetProgressDesc fills numbered placeholders in the progress text from caller-supplied values or,
 * for a timed end trigger, with a countdown.
 */
using System.Text;
using UnityEngine;

namespace RENLABEX.Data
{
    [System.Serializable]
    [LiteExtra.CSVDataAttribute("worlddungeon_event")]
    public class DungeonEventData : LiteExtra.AData<DungeonEventData>
    {
        /// <summary>
        /// Shared by every instance and every call of GetProgressDesc, so its contents last only
        /// until the next call; the method hands back a separate string through ToString.
        /// </summary>
        private static StringBuilder sb = new StringBuilder();
        [LiteExtra.ADataAttribute.ParamProperty("name_id")]
        public int name_id;
        [LiteExtra.ADataAttribute.ParamProperty("type_id")]
        public int type_id;
        [LiteExtra.ADataAttribute.ParamProperty("task_id")]
        public int nTask;
        [LiteExtra.ADataAttribute.ParamProperty("desc_id")]
        public int desc_id;
        [LiteExtra.ADataAttribute.ParamProperty("icon")]
        public int icon_id;
        [LiteExtra.ADataAttribute.ParamProperty("icon_small")]
        public int icon_small_id;
        [LiteExtra.ADataAttribute.ParamProperty("reward")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrRewardsItemID;
        [LiteExtra.ADataAttribute.ParamProperty("progress_id")]
        public int progressDesc;
        /// <summary>
        /// Comma-separated list converted by EndTriggerProperty; GetProgressDesc treats a first
        /// element of 4 followed by a second element as a timed trigger.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("end_trigger")]
        [EndTriggerProperty]
        public int[] end_trigger;
        [LiteExtra.ADataAttribute.ParamProperty("priority")]
        public int priority;
        [LiteExtra.ADataAttribute.ParamProperty("start_mission")]
        public int start_mission;
        [LiteExtra.ADataAttribute.ParamProperty("difficulty")]
        public int difficulty;
        [LiteExtra.ADataAttribute.ParamProperty("type")]
        public int nEventType;
        [LiteExtra.ADataAttribute.ParamProperty("is_show")]
        public int is_show;

        public string name
        {
            get
            {
                return CTools.GetTextByStrID(this.name_id);
            }
        }
        public string nType
        {
            get
            {
                return CTools.GetTextByStrID(this.type_id);
            }
        }
        public string desc
        {
            get
            {
                return CTools.GetTextByStrID(this.desc_id);
            }
        }
        public string icon
        {
            get
            {
                return SourceData.GetSourcePath(this.icon_id);
            }
        }
        public string icon_small
        {
            get
            {
                return SourceData.GetSourcePath(this.icon_small_id);
            }
        }
        /// <summary>
        /// Returns an empty string when no progress text is set and the unformatted text when
        /// progressGroup is null; otherwise it substitutes placeholders {1}, {2} and so on.
        /// </summary>
        public string GetProgressDesc(int[] progressGroup)
        {
            if (this.progressDesc == 0)
            {
                return "";
            }
            if (progressGroup == null)
            {
                return CTools.GetTextByStrID(this.progressDesc);
            }
            // Clears the text left over from the previous call before building the new one.
            sb.Length = 0;
            sb.Append(CTools.GetTextByStrID(this.progressDesc));
            // For a trigger of {4, 300} and a progressGroup of {120}, {1} becomes the time format
            // of 300 - 120 = 180; only {1} is replaced in this branch.
            if (this.end_trigger != null && this.end_trigger.Length > 1 && this.end_trigger[0] == 4)
            {
                if (progressGroup.Length != 0)
                {
                    sb.Replace("{" + 1 + "}", CTools.Get00_00TimeFormat(this.end_trigger[1] - progressGroup[0]));
                }
                else
                {
                    sb.Replace("{" + 1 + "}", "00.00");
                }
            }
            else if (progressGroup.Length != 0)
            {
                // With a progressGroup of {3, 5}, {1} becomes "3" and {2} becomes "5";
                // placeholders with no matching value stay in the text.
                for (int i = 0; i < progressGroup.Length; i++)
                {
                    int num = i + 1;
                    sb.Replace("{" + num + "}", progressGroup[i].ToString());
                }
            }
            else
            {
                // An empty group still replaces {1}, with zero.
                sb.Replace("{" + 1 + "}", "0");
            }
            return sb.ToString();
        }
        public class EndTriggerProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Splits on commas and drops empty entries, so "4,,300" yields {4, 300}; a non-numeric
            /// entry makes int.Parse throw a FormatException.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] array = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                int[] array2 = new int[array.Length];
                for (int i = 0; i < array2.Length; i++)
                {
                    array2[i] = int.Parse(array[i]);
                }
                _Obj = array2;
            }
        }
    }
}
