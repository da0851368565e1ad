/*
 * Holds one NPC action row: a text id, an action string, a voice resource id and a play time, with
 * properties that resolve the text and the voice path on each read.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("npc_action")]
    public class NpcActionData : AData<NpcActionData>
    {
        [ADataAttribute.ParamProperty("text")]
        public int text_id; //文本id
        /// <summary>
        /// Kept as the raw string from the table; nothing here splits it.
        /// </summary>
        [ADataAttribute.ParamProperty("action")]
        public string action; //动作ids
        [ADataAttribute.ParamProperty("voice")]
        public int voice_id; //声音SourceId
        [ADataAttribute.ParamProperty("play_time")]
        public int play_time; //播放时间

        /// <summary>
        /// 文本
        /// </summary>
        public string text
        {
            get { return CTools.GetTextByStrID(text_id); }
        }

        /// <summary>
        /// 声音路径
        /// </summary>
        public string voice
        {
            get { return SourceData.GetSourcePath(voice_id); }
        }
    }
}
