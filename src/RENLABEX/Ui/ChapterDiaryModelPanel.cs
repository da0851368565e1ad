/*
 * Fills one chapter-event row and handles its claim button. SetData writes the event text from the
 * template entry at the index, the reward name, and the reward state from the server entry whose
 * eventId is index + 1. The state shows either the claimable or the claimed nodes. A click only
 * acts in the claimable state: it hides the claimable nodes and passes the one-based event id to
 * OnClickEvt.
 */
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class ChapterDiaryModelPanel :  NGUIPanelBase
    {
        [Header("任务描述相关")]
        public UILabel taskName;                //任务名称
        public UILabel rewardName;              //奖励名称
        public UILabel taskProcess;            

        [Header("可领取时显示的节点")]
        public   GameObject[] haveReceiveGO;

        [Header("已领取时显示的节点")]
        public   GameObject[] hadReceiveGO;

        [Header("领取按钮")]
        public GameObject receiveButton;

        /// <summary>
        /// One-based event id (index + 1); it is what OnClickEvt receives.
        /// </summary>
        private int rewardId;

        public UnityEngine.Events.UnityAction<int> OnClickEvt;

        /// <summary>
        /// Last state passed to SetChapterRewardType; OnClickReceive reads it to decide whether a
        /// click does anything.
        /// </summary>
        private ChapterRewardType m_type;

        public void SetData(UiChapterProgressLogic logic, int index)
        {
            this.UiLogic = logic;
            // The title is built from the same index and server list as the rest of this row.
            SetTaskEventTitle(logic, index);

            if (logic.CurTemplateData != null && logic.CurTemplateData.events_info != null)
             {
                // An index beyond events_info gives null, and the reward label keeps its old text.
                RENLABEX.Data.ChapterData.ChapterEventInfo info = logic.CurTemplateData.events_info.Length > index ? logic.CurTemplateData.events_info[index] : null;
                if (rewardName != null && info != null)
                {
                    rewardName.text = info.strRewardName;
                }
            }
           

            if (logic.CurChpaterServInfo != null)
            {
                // Find returns null when no server entry has this event id; the row then counts as
                // not finished.
                message.ChapterRewardInfo info = logic.CurChpaterServInfo.Find(i => i.eventId == index + 1);
                rewardId = index + 1;
                // The server rewardState is cast straight to ChapterRewardType, so its numbers
                // must match the enum values.
                SetChapterRewardType(info != null ? (ChapterRewardType)info.rewardState : ChapterRewardType.NOT_FINISHED);
            }

            // Plain assignment replaces any earlier handler, so calling SetData again does not
            // stack click handlers.
            UIEventListener.Get(receiveButton).onClick = OnClickReceive;
        }

        /// <summary>
        /// 设置每个事件的类型
        /// </summary>
        private void SetTaskEventTitle(UiChapterProgressLogic logic, int index)
        {
            // Null when the server has no entry for this event; the kill and acupoint cases then
            // show 0 progress.
            message.ChapterRewardInfo info = logic.CurChpaterServInfo.Find(i => i.eventId == index + 1);
            RENLABEX.Data.ChapterData.ChapterEventInfo eventInfo = logic.CurTemplateData.events_info.Length > index? logic.CurTemplateData.events_info[index]: null;

            // Stays "Null" for an unknown event type or when the id is not found in its data
            // table.
            string contentText = "Null";
            switch ((ChapterEventType)eventInfo.iEventType)
            {
                case ChapterEventType.FINISH_TASK: //完成支线任务
                    // In each case param1 holds the id of the target record as text and is parsed
                    // to int.
                    int taskId = int.Parse(eventInfo.param1);
                    if (LiteExtra.AData<RENLABEX.Data.TaskTemplate>.Dict.ContainsKey(taskId))
                    {
                        string taskName = LiteExtra.AData<RENLABEX.Data.TaskTemplate>.Dict[taskId].propData.desci18nTxt;
                        contentText = CTools.GetTextByStrID(90097427, taskName);
                    }
                   
                    break;
                case ChapterEventType.CONNECT_NPC:  //是否与nPc对话
                    int npcId = int.Parse(eventInfo.param1);
                    if (LiteExtra.AData<RENLABEX.Data.NpcData>.Dict.ContainsKey(npcId))
                    {
                        string name = LiteExtra.AData<RENLABEX.Data.NpcData>.Dict[npcId].name;
                        contentText = CTools.GetTextByStrID(90097428, name);
                    }
                    break;
                case ChapterEventType.FINISH_WORD:  //通关副本
                    int instanceId = int.Parse(eventInfo.param1);
                    if(LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict.ContainsKey(instanceId))
                    {
                        int groupId = LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict[instanceId].belong_group_id;
                        string instanceGroupName = string.Empty;
                        if (LiteExtra.AData<RENLABEX.Data.InstanceGroupData>.Dict.ContainsKey(groupId))
                        {
                            // The group name stays empty when the instance's group id is not in
                            // the group table; the difficulty text is still used.
                            instanceGroupName = CTools.GetTextByStrID(LiteExtra.AData<RENLABEX.Data.InstanceGroupData>.Dict[groupId].instance_group_name);
                        }
                        string instanceDifDesc = CTools.GetTextByStrID(LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict[instanceId].difficulty_name);
                        contentText = CTools.GetTextByStrID(90097429, instanceGroupName, instanceDifDesc);
                    }
                    break;
                case ChapterEventType.KILL_MONSTER:  //杀死怪物
                    int monsterId = int.Parse(eventInfo.param1);
                    if (LiteExtra.AData<RENLABEX.Data.MonsterData>.Dict.ContainsKey(monsterId))
                    {
                        string monsterName = LiteExtra.AData<RENLABEX.Data.MonsterData>.Dict[monsterId].name;
                        // For example, 3 kills on the server with param2 "10" gives "(3/10)".
                        int curKillNum = info != null ? info.eventParam : 0;
                        // param2 is placed into the text as it stands, without parsing.
                        string needKillNum = (eventInfo.param2);
                        contentText = CTools.GetTextByStrID(90097430, monsterName, string.Format("({0}/{1})", curKillNum.ToString(), needKillNum));
                    }
                    break;
                case ChapterEventType.ACUPOINT:  //开启的穴位

                    int pointId = int.Parse(eventInfo.param1);
                    if (LiteExtra.AData<RENLABEX.Data.WorldData>.Dict.ContainsKey(pointId))
                    {
                        string pointName = LiteExtra.AData<RENLABEX.Data.WorldData>.Dict[pointId].name;
                        // The server's eventParam is shown as the reached level; with no entry it
                        // is 0.
                        int pointLevel = info != null ? info.eventParam : 0;   
                        contentText = CTools.GetTextByStrID(90097431, pointName, pointLevel);
                    }

                    break;
                default:
                    break;
            }
            if (taskName != null)
            {
                taskName.text = contentText;
            }
        }

        /// <summary>
        /// 设置章节任务类型
        /// </summary>
        private void SetChapterRewardType(ChapterRewardType type)
        {
            m_type = type;
            for (int i = 0; i < haveReceiveGO.Length; i++)
            {
                if (haveReceiveGO[i] != null)
                {
                    // The claimable nodes are shown only for HAVE_RECEIVE and the claimed nodes
                    // only for HAD_RECEIVE; NOT_FINISHED hides both.
                    haveReceiveGO[i].SetActive(type == ChapterRewardType.HAVE_RECEIVE);
                }
            }
            for (int i = 0; i < hadReceiveGO.Length; i++)
            {
                if (hadReceiveGO[i] != null)
                {
                    hadReceiveGO[i].SetActive(type == ChapterRewardType.HAD_RECEIVE);
                }
            }
        }

        /// <summary>
        /// 点击领取协议
        /// </summary>
        private void OnClickReceive(GameObject go)
        {
            // Clicks in the unfinished or already-claimed states are ignored.
            if (m_type != ChapterRewardType.HAVE_RECEIVE)
            {
                return;
            }

            // Only the claimable nodes are hidden here; the claimed nodes are not turned on by
            // this method.
            for (int i = 0; i < haveReceiveGO.Length; i++)
            {
                if (haveReceiveGO[i] != null)
                {
                    haveReceiveGO[i].SetActive(false);
                }
            }

            // With no subscriber the click only hides the nodes.
            if (OnClickEvt != null)
            {
                OnClickEvt(rewardId);
            }
        }

        public override void Release()
        {
            // Removes the handler that SetData set on the button before the base release.
            UIEventListener.Get(receiveButton).onClick -= OnClickReceive;            
            base.Release();
        }

    }
}
