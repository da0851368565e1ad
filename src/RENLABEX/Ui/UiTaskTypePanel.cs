/*
 * Fills a task-list group heading with a name looked up by key, picking the table from the task
 * type, or takes the name straight from a single task's data. Both entry points write the same
 * text to the normal and the selected label through SetName, so the two stay in step.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 任务列表的分组标题：主线按发布NPC、支线和周期按任务、事件按目标地图分组
    /// </summary>
    public class UiTaskTypePanel : UiMultListPanel
    {
        [SerializeField, Tooltip("分组名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("选中时的分组名字")]
        private UILabel m_uiSelectLabelName = null;

        /// <summary>
        /// 按当前页签设置分组名字，nKey 是分组时用的NPC、任务或地图ID
        /// </summary>
        public void Setup(CMoudlePlay iMoudlePlay, E_TaskType eTaskType, int nKey)
        {
            string strName = string.Empty;
            if (eTaskType == E_TaskType.eMainTask)
            {
                NpcData aNpcData = null;
                if (NpcData.Dict.TryGetValue(nKey, out aNpcData) && aNpcData != null)
                {
                    strName = aNpcData.name;
                }
            }
            else if (eTaskType == E_TaskType.eBranchTask || eTaskType == E_TaskType.ePeriodTask)
            {
                TaskTemplate aTaskData = null;
                if (AData<TaskTemplate>.Dict.TryGetValue(nKey, out aTaskData) && aTaskData != null && aTaskData.propData != null)
                {
                    strName = aTaskData.propData.namei18nTxt;
                }
            }
            else
            {
                // Every task type other than main, branch and period reads the key as a world map
                // id.
                WorldData aWorldData = null;
                if (WorldData.Dict.TryGetValue(nKey, out aWorldData) && aWorldData != null)
                {
                    strName = aWorldData.name;
                }
            }
            // A missing table entry leaves strName empty, so the heading is cleared instead of
            // still showing an older group.
            SetName(strName);
        }

        /// <summary>
        /// 随机任务不分组，标题直接显示任务名字
        /// </summary>
        public void SetSideTask(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo == null || aTaskInfo.aTaskData == null || aTaskInfo.aTaskData.propData == null)
            {
                // Unlike Setup, missing data returns early and leaves both labels unchanged.
                return;
            }
            SetName(aTaskInfo.aTaskData.propData.namei18nTxt);
        }

        /// <summary>
        /// Each label is optional, and an unassigned one is skipped.
        /// </summary>
        private void SetName(string strName)
        {
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = strName;
            }
            if (m_uiSelectLabelName != null)
            {
                m_uiSelectLabelName.text = strName;
            }
        }
    }
}
