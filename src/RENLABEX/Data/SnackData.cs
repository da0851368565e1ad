/*
 * Holds one record tagged with the "snack" CSVData key, and resolves its model and pick-effect ids
 * to source paths through SourceData.GetSourcePath on every read, with no caching.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("snack")]
    public class SnackData : AData<SnackData>
    {
        /// <summary>
        ///     调试信息：名称
        /// </summary>
        [ADataAttribute.ParamProperty("name_debug")]
        public string name_debug;

        /// <summary>
        ///     模型ID
        /// </summary>
        [ADataAttribute.ParamProperty("mod_id")]
        public int mod_id;
        public string aMod {
            get { return SourceData.GetSourcePath(this.mod_id); }
        }

        /// <summary>
        ///     生成时长
        /// </summary>
        [ADataAttribute.ParamProperty("born_time")]
        public int nBornTime;

        /// <summary>
        ///     触发半径
        /// </summary>
        [ADataAttribute.ParamProperty("touch_radius")]
        public float fTouchRadius;

        /// <summary>
        ///     领取特效ID
        /// </summary>
        [ADataAttribute.ParamProperty("pick_effect_id")]
        public int pick_effect_id;
        public string PickEffect {
            get { return SourceData.GetSourcePath(this.pick_effect_id); }
        }
        public override string ToString()
        {
            // iId is not declared in this class; for example iId 7 with name_debug "x" gives "7:
            // snak - x".
            return string.Concat(this.iId, ": snak - ", this.name_debug);
        }
    }
}
