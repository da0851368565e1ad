/*
 * Turns task messages into NPC refreshes. For each task id in a task-update or new-task message,
 * it looks up the task's template, collects the NPC ids named by its success and trigger
 * conditions, and calls OnTaskUpdate on every such NPC sprite the world currently holds. Icon-type
 * queries are passed through to the module's task logic.
 */
using LiteExtra;
using RENLABEX.Data;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CTaskStateController
    {

        private CMoudlePlay m_iMoudleplay;

        public CTaskStateController(CMoudlePlay _iMoudleplay)
        {
            m_iMoudleplay = _iMoudleplay;
        }

		public void Close()
		{
		}

        /// <summary>
        /// The loop index is only a list position; the task id comes from each entry's id field. A
        /// null list or null entries are skipped.
        /// </summary>
        public void HandleTaskUpdate(message.SUpdateTaskListMsg324 msg)
        {
            if (msg.tasks != null)
            {
                for (int taskId = 0; taskId < msg.tasks.Count; taskId++)
                {
                    if (msg.tasks[taskId] != null)
                    {
                        TellNpcUpdate(msg.tasks[taskId].id);
                    }
                }
            }
        }

        public void HandleSAddNewTask(message.SAddNewTaskMsg411 msg)
        {
            if (msg.taskInfos != null)
            {
                for (int taskId = 0; taskId < msg.taskInfos.Count; taskId++)
                {
                    if (msg.taskInfos[taskId] != null)
                    {
                        TellNpcUpdate(msg.taskInfos[taskId].id);
                    }
                }
            }
        }

        private void TellNpcUpdate(List<int> npclist)
        {
            for (int id = 0; id < npclist.Count; id++)
            {
                var npc = m_iMoudleplay.World.GetNpcSprite(npclist[id]);
                if (npc != null)
                {
                    npc.OnTaskUpdate();
                }
            }
        }

        /// <summary>
        /// A task id with no template returns null and notifies nobody. NPC ids whose sprite is not
        /// in the world are skipped.
        /// </summary>
        private void TellNpcUpdate(int taskID)
        {
            var idlist = GetNpcIDWithTask(taskID);
            if (idlist == null)
            {
                return;
            }
            for (int id = 0; id < idlist.Count; id++)
            {
                var npc = m_iMoudleplay.World.GetNpcSprite(idlist[id]);
                if (npc != null)
                {
                    npc.OnTaskUpdate();
                }
            }
        }

        public int GetTaskIconType(int npcID)
        {
            return m_iMoudleplay.LogicTask.GetTaskIconType(npcID, null);
        }

        /// <summary>
        /// Returns the success-condition NPC first, then the trigger NPC, leaving out any id of
        /// zero. For example, success npcId 0 and trigger npcId 1005 give [1005]. If both
        /// conditions name the same NPC, it appears twice and is notified twice.
        /// </summary>
        private List<int> GetNpcIDWithTask(int taskID)
        {
            TaskTemplate taskCfg = null;
            LiteExtra.AData<TaskTemplate> .Dict.TryGetValue(taskID, out taskCfg);
            if (taskCfg == null)
            {
                return null;
            }

            List<int> retList = new List<int>();
            int npcID = 0;
            if (taskCfg.successCondData != null && taskCfg.successCondData.successType != null)
            {
                npcID = taskCfg.successCondData.successType.npcId;
            }
            if (npcID != 0)
            {
                retList.Add(npcID);
            }


            // The reset is needed so that a missing trigger condition does not add the success NPC
            // a second time.
            npcID = 0;
            if (taskCfg.triggerCondData != null && taskCfg.triggerCondData.triggerTypeData != null)
            {
                npcID = taskCfg.triggerCondData.triggerTypeData.npcId;
            }
            if (npcID != 0)
            {
                retList.Add(npcID);
            }

            return retList;
        }

    }
}
