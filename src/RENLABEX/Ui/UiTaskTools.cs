/*
 * Static helpers that build task text with NGUI color tags through one shared StringBuilder. One
 * returns a colored status string that is non-empty only for finished tasks. The other returns a
 * task name, optionally wrapped in a color chosen by task type.
 */
using UnityEngine;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTaskTools 
    {
        /// <summary>
        /// Each method resets it with Length = 0, and ToString returns a new string, so a result
        /// does not depend on earlier calls.
        /// </summary>
        private static StringBuilder sb = new StringBuilder();

        /// <summary>
        /// 获取任务状态文本（小窗口中使用）
        /// </summary>
        public static string GetTaskStatusStr(E_TaskStatus eTaskStatus)
        {
            sb.Length = 0;
            if (eTaskStatus == E_TaskStatus.Finished)
            {
                sb.Append("[c][50ff47]");
                sb.Append(CTools.GetTextByStrID((int)StringIdCommonData.id_90090476));
                sb.Append("[-][/c]");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取任务名字（带染色）
        /// </summary>
        public static string GetName(TaskTemplate aTaskData, bool bColored)
        {
            // Null task or property data returns an empty string with no color tags.
            if (aTaskData == null || aTaskData.propData == null)
            {
                return string.Empty;
            }

            sb.Length = 0;
            if (bColored)
            {
                // CommonFinishCountTask names get one color and every other type gets the other.
                // The closing [-] below ends either color.
                if (aTaskData.propData.eType == E_TaskType.CommonFinishCountTask)
                {
                    sb.Append("[ffcd7f]");
                }
                else
                {
                    sb.Append("[29a0dd]");
                }
            }
            sb.Append(aTaskData.propData.namei18nTxt);
            if (bColored)
            {
                sb.Append("[-]");
            }
            return sb.ToString();
        }
    }
}
