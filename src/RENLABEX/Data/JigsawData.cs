/*
 * Holds one puzzle row from the jigsaw table: resource ids, an effect duration, a completion text
 * id and a follow-up task id. Read-only properties resolve the ids into paths and text.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("jigsaw")]
    public class JigsawData : AData<JigsawData>
    {
        [ADataAttribute.ParamProperty("source_id")]
        public int source_id; //模型路径
        [ADataAttribute.ParamProperty("effect_id")]
        public int effect_id; //特效ID
        [ADataAttribute.ParamProperty("effect_time")]
        public float effect_time; //特效时间
        [ADataAttribute.ParamProperty("txt_id")]
        public int txt_id;    //拼图完成后提示文字
        [ADataAttribute.ParamProperty("task_id")]
        public int task_id;   //拼图解锁后的自动任务ID

        /// <summary>
        /// 模型路径
        /// </summary>
        public string PrefabPath
        {
            // Resolved through SourceData on every read; nothing is cached.
            get { return SourceData.GetSourcePath(source_id); }
        }

        /// <summary>
        /// 特效路径
        /// </summary>
        public string EffectId
        {
            // Returns the path resolved from effect_id, not the id itself.
            get { return SourceData.GetSourcePath(effect_id); }
        }

        /// <summary>
        /// 解锁提示
        /// </summary>
        public string HintText
        {
            get { return CTools.GetTextByStrID(txt_id); }
        }
    }
}
