/*
 * Describes rows of the "dropitem" CSV table, binding each column to a field through ParamProperty
 * and, where needed, a converter attribute. Numeric resource ids stay in fields, and string
 * properties resolve them to paths through SourceData.GetSourcePath. Index getters read the
 * per-model and per-audio arrays with fallbacks. The nested converter turns the born_type column
 * into a bounded integer for EDropItemBornType.
 */
namespace RENLABEX.Data
{
    using LiteCommon;
    using LiteExtra;
    using static LiteExtra.ADataAttribute;
    using System;

    [CSVData("dropitem")]
    public class DropItemData : AData<DropItemData>
    {
        [ParamProperty("mod_id"), ConvertIntArrayProperty]
        public int[] arrModSourceDataID;
        [ParamProperty("drop_audio_id")]
        public int n_drop_audio_id;
        [ParamProperty("drop_audio1_ids"), ConvertIntArrayProperty]
        public int[] drop_audio1_ids;
        [ParamProperty("pick_audio_id")]
        public int n_pick_audio_id;
        [ParamProperty("drop_effect")]
        public int drop_effect_id;
        [ParamProperty("fly_effect")]
        public int fly_effect_id;
        [ParamProperty("pick_effect_id")]
        public int n_pick_effect_id;
        [ParamProperty("name_debug")]
        public string sNameDebug = "";
        [ParamProperty("protect_time")]
        public int protect_time;
        [ParamProperty("life_time")]
        public int life_time;
        [ParamProperty("born_type"), BornTypeConvertProperty]
        public EDropItemBornType born_type;
        [ParamProperty("born_time")]
        public int born_time;
        [ParamProperty("gravity_radio")]
        public float gravity_radio;
        [ParamProperty("drop_effect_radio")]
        public float drop_effect_radio;

        /// <summary>
        /// Returns 0 when the model array is absent or shorter than nIndex + 1.
        /// </summary>
        public int GetModelDataIDByIndex(int nIndex)
        {
            if ((this.arrModSourceDataID != null) && (this.arrModSourceDataID.Length > nIndex))
            {
                return this.arrModSourceDataID[nIndex];
            }
            return 0;
        }

        /// <summary>
        /// Falls back to n_drop_audio_id when the array is absent, too short, or holds 0 or less at
        /// that index. With drop_audio1_ids {0, 12}, index 0 gives n_drop_audio_id and index 1
        /// gives 12.
        /// </summary>
        public int GetAudiodDataIDByIndex(int nIndex)
        {
            if (((this.drop_audio1_ids != null) && (this.drop_audio1_ids.Length > nIndex)) && (this.drop_audio1_ids[nIndex] > 0))
            {
                return this.drop_audio1_ids[nIndex];
            }
            return this.n_drop_audio_id;
        }

        public string drop_audio_id
        {
            get
            {
                return SourceData.GetSourcePath(this.n_drop_audio_id);
            }
        }

        public string pick_audio_id
        {
            get
            {
                return SourceData.GetSourcePath(this.n_pick_audio_id);
            }
        }

        public string drop_effect
        {
            get
            {
                return SourceData.GetSourcePath(this.drop_effect_id);
            }
        }

        public string fly_effect
        {
            get
            {
                return SourceData.GetSourcePath(this.fly_effect_id);
            }
        }

        public string pick_effect_id
        {
            get
            {
                return SourceData.GetSourcePath(this.n_pick_effect_id);
            }
        }

        /// <summary>
        /// A ratio that CTools.GetEquals reports as equal to 0 is treated as 1, so a zero ratio
        /// means the drop effect is unscaled.
        /// </summary>
        public float DropEffectRatio
        {
            get
            {
                if (!CTools.GetEquals(this.drop_effect_radio, 0f))
                {
                    return this.drop_effect_radio;
                }
                return 1f;
            }
        }

        /// <summary>
        /// Formats as the id and the debug name joined by '|', for example "5|coin".
        /// </summary>
        public override string ToString()
        {
            return this.iId.ToString() + "|" + this.sNameDebug;
        }

        internal class BornTypeConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Accepts string, int or long input and bounds the number to 0..3 with LiteMath.Clamp,
            /// matching the enum's range, so "7" becomes 3. Any other input type leaves null, and a
            /// non-numeric string makes Convert.ToInt32 throw.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (((_Val is string) || (_Val is int)) || (_Val is long))
                {
                    _Obj = LiteMath.Clamp(Convert.ToInt32(_Val), 0, 3);
                }
            }
        }

        public enum EDropItemBornType
        {
            EDropItemBornType_None = 0,
            EDropItemBornType_Parabola = 1,
            EDropItemBornType_DropParabola = 2,
            EDropItemBornType_Max = 3
        }
    }
}
