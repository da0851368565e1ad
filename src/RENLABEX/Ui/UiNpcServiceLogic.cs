/*
 * Handles talking to an NPC: it either sends the player straight into a task dialogue or shows a
 * service window. Open(npcId, spriteId) looks up NpcData and does nothing if the id is unknown. It
 * picks a random talk line, then gets the NPC's tasks and its service control from LogicTask and
 * LogicNpc. If a task is chosen, ProcessTask hands it to LogicNpc.OpenTaskTalk and this window
 * never opens. Otherwise the window opens with the talk text and NpcServiceList. Choosing a
 * service sends its message and closes the window. Close clears the text, tasks and NPC data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiNpcServiceLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDialogue_CentralWindow.prefab";
        public const string const_strTaskPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OptionListModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        private List<CTaskInfo> m_arrTasks;
        private TxtData m_aContent;
        private NpcData m_aNpcData;
        /// <summary>
        /// Not cleared by Close, so NpcServiceList keeps returning the last NPC's services until
        /// the next Open(npcId, spriteId).
        /// </summary>
        private CNpcServiceControl m_aNpcServiceControl;

        public delegate void DelegateChangeVisible(bool bVisible);
        public DelegateChangeVisible EventChangeVisible;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public List<CTaskInfo> Tasks { get { return m_arrTasks; } }
        public NpcData NpcData { get { return m_aNpcData; } }
        public TxtData Content { get { return m_aContent; } }
        /// <summary>
        /// Returns null when LogicNpc gave no service control for the sprite.
        /// </summary>
        public List<CNpcServiceBase> NpcServiceList
        {
            get
            {
                if (m_aNpcServiceControl == null)
                {
                    return null;
                }
                return m_aNpcServiceControl.NpcServiceList; 
            }
        }
        public UiNpcServiceLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strTaskPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            m_aContent = null;
            m_arrTasks = null;
            m_aNpcData = null;
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void Open(int nNpcId,int SpriteId)
        {
            NpcData aNpcData;
            // For an unknown NPC id nothing opens, and every field keeps its earlier value.
            if (AData<NpcData>.Dict.TryGetValue(nNpcId, out aNpcData))
            {
                m_aNpcData = aNpcData;
                System.Random rd = new System.Random();
                int RandomValue = -1;
                if (m_aNpcData.arr_talk_lines != null && m_aNpcData.arr_talk_lines.Length > 0)
                {
                    // Next(0, Length) returns an index from 0 to Length-1; for example, 3 talk
                    // lines give 0, 1 or 2. If the chosen text id is not in TxtData, m_aContent is
                    // not assigned and keeps its earlier value.
                    RandomValue = rd.Next(0, m_aNpcData.arr_talk_lines.Length);
                    if (RandomValue >= 0 && AData<TxtData>.Dict.ContainsKey(m_aNpcData.arr_talk_lines[RandomValue]))
                    {
                        m_aContent = AData<TxtData>.Dict[m_aNpcData.arr_talk_lines[RandomValue]];
                    }
                }
                m_arrTasks = m_aMoudlePlay.LogicTask.GetTasksByNpcId(nNpcId, true);
                m_aNpcServiceControl = m_aMoudlePlay.LogicNpc.GetNpcServiceControl(SpriteId);
                if (m_arrTasks != null)
                {
                    // The choice follows a fixed priority. A single task is taken whatever its
                    // status. With several tasks, the first CanSubmit task wins, and failing that
                    // the first CanAccept task. For example, [CanAccept, CanSubmit] picks index 1.
                    if (m_arrTasks.Count == 1)
                    {
                        SetTaskInfo(m_arrTasks[0]);
                        return;
                    }
                    else if(m_arrTasks.Count > 1)
                    {
                        for (int i = 0; i < m_arrTasks.Count; i++)
                        {
                            if(m_arrTasks[i].eStatus == E_TaskStatus.CanSubmit)
                            {
                                SetTaskInfo(m_arrTasks[i]);
                                return;
                            }
                        }
                        for (int i = 0; i < m_arrTasks.Count; i++)
                        {
                            if (m_arrTasks[i].eStatus == E_TaskStatus.CanAccept)
                            {
                                SetTaskInfo(m_arrTasks[i]);
                                return;
                            }
                        }
                    }
                }
                // This is reached when the task list is null or empty, or when several tasks exist
                // and none of them can be submitted or accepted.
                Open();
            }
        }
        /// <summary>
        /// Closes this window only if it is showing, then lets LogicNpc open the task talk with
        /// false as its second argument.
        /// </summary>
        public void ProcessTask(CTaskInfo aTaskInfo)
        {
            if (this.IsShowing)
            {
                Close();
            }
            m_aMoudlePlay.LogicNpc.OpenTaskTalk(aTaskInfo, false);
        }

        /// <summary>
        /// The service message goes out over the master's NetGame connection before the window
        /// closes.
        /// </summary>
        public void OpenService(CNpcServiceBase npcService)
        {
            npcService.SendNpcServiceMsg(m_aMoudlePlay.Master.NetGame);
            if (this.IsShowing)
            {
                Close();
            }
        }

        /// <summary>
        /// Stops the NPC service through LogicNpc; this method does not close the window itself.
        /// </summary>
        public void Cancel() 
        {
            m_aMoudlePlay.LogicNpc.StopNpcService();
        }
        public override int GetUIGroup()
        {
            // A bitwise OR adds the NPC-task group flag to the base group value.
            return (int)TUIGROUPTYPE.TUIGROUPTYPE_NPCTASK | base.GetUIGroup();
        }
        public void SetTaskInfo(CTaskInfo aTaskInfo)
        {
            ProcessTask(aTaskInfo);
        }
        /// <summary>
        /// 验证任务接任务时组队情况
        /// </summary>
        void VerifyTask(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo != null && aTaskInfo.aTaskData != null)
            {
                if (aTaskInfo.aTaskData.propData != null)
                {
                    TaskAcceptShareType shareType = aTaskInfo.aTaskData.propData.aAcceptShareType;
                    if (shareType == TaskAcceptShareType.Team)
                    {
                        if (m_aMoudlePlay.TeamLogic.SelfIsLeader() == false)
                        {
                            m_aMoudlePlay.ShowNotice(90094604, 0);
                            m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0);
                            return;
                        }
                        else
                        {
                            if (m_aMoudlePlay.TeamLogic.MyTeamInfo != null)
                            {
                                if (m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList == null || (m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count < aTaskInfo.aTaskData.propData.acceptShareNum))
                                {
                                    m_aMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90094605), aTaskInfo.aTaskData.propData.acceptShareNum), 0, true, false);
                                    m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        public bool IsFillLevel(int nNpcServceId)
        {
            return true;
        }
        
    }
}
