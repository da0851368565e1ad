/*
 * Holds the amulet main state: grade, level, experience, power, property list, task list, current
 * skill ids and the equip card. Message 1909 sets everything, and 1911 always updates the four
 * numbers but updates the lists only when its change flag is nonzero. Message 1913 replaces just
 * the tasks, and 2048 refreshes the card. Each list present in a message is rebuilt from scratch,
 * and a list missing from the message sets the field to null rather than to an empty list.
 */
using System.Collections.Generic;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    public class CAmuletMainInfo
    {
        public int nCurGrade;
        public int nCurLevel;
        public int nCurrExp;
        public int nCurPower;
        public List<CPropertyInfo> ltPropertyInfos;
        public List < CAmuletTaskInfo > ltAmuletTasks;
        public List<int> ltCurSkillIds;
        /// <summary>
        /// 卡片信息
        /// </summary>
        public CAmuletEquipInfo amuletEquipInfo;

        /// <summary>
        /// 更新卡片信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateAmuletEquipInfo(SUpdateAmuletEquipUnlockInfo2048 msg)
        {
            // Reuses the existing card, so its level, skills and detail data survive. Only the id
            // and state are replaced, and the card's caches are cleared.
            if (amuletEquipInfo == null)
                amuletEquipInfo = new CAmuletEquipInfo();
            amuletEquipInfo.SetupAmuletInfo(msg.equipUnlockInfo.equip, (AmuletEquipState)msg.equipUnlockInfo.state);
        }

        /// <summary>
        /// A null message leaves every field unchanged.
        /// </summary>
        public void SetUp(SResponseAmuletInfoMsg1909 msg)
        {
            if (msg == null)
                return;

            nCurGrade = msg.curGrade;
            nCurLevel = msg.curLevel;
            nCurrExp = msg.currExp;
            nCurPower = msg.curPower;
            
            // Builds a new card, which discards the earlier card's level and skills. Without
            // unlock info the previous card is kept.
            if (msg.equipUnlockInfo != null)
                amuletEquipInfo = new CAmuletEquipInfo(msg.equipUnlockInfo.equip,(AmuletEquipState)msg.equipUnlockInfo.state);

            if (msg.propList != null)
            {
                if (ltPropertyInfos == null)
                    ltPropertyInfos = new List<CPropertyInfo>();

                if (ltPropertyInfos.Count > 0)
                    ltPropertyInfos.Clear();

                int nCount = msg.propList.Count;
                for (int i = 0; i < nCount; ++i)
                    ltPropertyInfos.Add(new CPropertyInfo(msg.propList[i]));
            }
            else
            {
                ltPropertyInfos = null;
            }

            if (msg.taskInfo != null)
            {
                if (ltAmuletTasks == null)
                    ltAmuletTasks = new List<CAmuletTaskInfo>();

                if (ltAmuletTasks.Count > 0)
                    ltAmuletTasks.Clear();

                int nCount = msg.taskInfo.Count;
                for (int i = 0; i < nCount; ++i)
                    ltAmuletTasks.Add(new CAmuletTaskInfo(msg.taskInfo[i]));
            }
            else
            {
                ltAmuletTasks = null;
            }
            // Stores the message's own list object, so the field and the message share one list.
            ltCurSkillIds = msg.curSkillIds;
        }

        public void UpdateUpgradeInfo(SUpgradeOrLevelAmuletResultMsg1911 msg)
        {
            nCurGrade = msg.curGrade;
            nCurLevel = msg.curLevel;
            nCurrExp = msg.currExp;
            nCurPower = msg.curPower;

            // A zero change flag skips the property, task and skill id updates and keeps the
            // previous lists.
            if (msg.isChange == 0) 
                return;

            if (msg.propList != null)
            {
                if (ltPropertyInfos == null)
                    ltPropertyInfos = new List<CPropertyInfo>();

                if (ltPropertyInfos.Count > 0)
                    ltPropertyInfos.Clear();

                int nCount = msg.propList.Count;
                for (int i = 0; i < nCount; ++i)
                    ltPropertyInfos.Add(new CPropertyInfo(msg.propList[i]));
            }
            else
            {
                ltPropertyInfos = null;
            }

            if (msg.taskInfo != null)
            {
                if (ltAmuletTasks == null)
                    ltAmuletTasks = new List<CAmuletTaskInfo>();
                if (ltAmuletTasks.Count > 0)
                    ltAmuletTasks.Clear();
                int nCount = msg.taskInfo.Count;
                for (int i = 0; i < nCount; ++i)
                    ltAmuletTasks.Add(new CAmuletTaskInfo(msg.taskInfo[i]));
            }
            else
            {
                ltAmuletTasks = null;
            }

            ltCurSkillIds = msg.curSkillIds;
        }

        /// <summary>
        /// 升级或任务完成后，任务列表信息刷新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateAmuletTasks(SRewardAmuletTaskResultMsg1913 msg)
        {
            // Only the task list changes here, and the numbers and the card are kept.
            if (msg.taskInfo != null)
            {
                if (ltAmuletTasks == null)
                    ltAmuletTasks = new List<CAmuletTaskInfo>();
                if (ltAmuletTasks.Count > 0)
                    ltAmuletTasks.Clear();

                var nCount = msg.taskInfo.Count;
                for (int i = 0; i < nCount; ++i)
                    ltAmuletTasks.Add(new CAmuletTaskInfo(msg.taskInfo[i]));
            }
            else
            {
                ltAmuletTasks = null;
            }
        }
    }
}
