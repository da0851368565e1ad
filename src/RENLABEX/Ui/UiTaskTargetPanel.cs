/*
 * Shows one task's target text in a label and reports that label's height, and both calls tolerate
 * an unassigned label.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面任务详情里的一行任务目标
    /// </summary>
    public class UiTaskTargetPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("任务目标")]
        private UILabel m_uiLabelTarget = null;

        public void Setup(CTaskInfo aTaskInfo)
        {
            if (m_uiLabelTarget == null)
            {
                return;
            }
            // A null task clears the label to an empty string instead of keeping the previous
            // text.
            m_uiLabelTarget.text = aTaskInfo != null ? aTaskInfo.GetTarget() : string.Empty;
        }

        /// <summary>
        /// 目标文字的高度，没有文字控件时为0
        /// </summary>
        public int GetTaskLabelHeight()
        {
            if (m_uiLabelTarget == null)
            {
                return 0;
            }
            return m_uiLabelTarget.height;
        }
    }
}
