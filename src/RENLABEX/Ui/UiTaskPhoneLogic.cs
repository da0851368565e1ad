/*
 * Backs a phone window that lists tasks with trigger conditions, newest first, and relays accept
 * and give-up results from the server. Open() registers the two result handlers and rebuilds
 * m_ltTaskByType from the module's task list through TaskDeputeList. Close clears that list,
 * removes the handlers and then runs m_BackAction. Accept and give-up requests go to the module's
 * task logic, and each success reply raises the matching event. Voice playback keeps a single
 * audio helper, stopping the previous one before each new sound.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiTaskPhoneLogic : BomberUiLogicBase
    {
        const string str_constPhoneWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PhoneWindow/ui_PhoneWindow.prefab";
        public const string str_constPhoneWindowItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PhoneWindow/PhoneWindow_ContactsListModel.prefab";

        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public delegate void DelegateAcceptSuccess();
        public delegate void DelegateRefuseSuccess();
        public delegate void DelegateRefreshTaskDeputeList(bool bIsRefresh);

        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set only through Open(bool), and Close does not reset it, so a later plain Open keeps
        /// the last value.
        /// </summary>
        private bool m_bIsShowAnimator = false;
        /// <summary>
        /// Holds only tasks with non-null triggerCondData, sorted by nCreateTime descending, and is
        /// emptied on Close.
        /// </summary>
        private List<CTaskInfo> m_ltTaskByType = new List<CTaskInfo>();

        private CTaskInfo m_aTaskInfo;

        public DelegateAcceptSuccess EventAcceptSuccess;
        public DelegateRefuseSuccess EventRefuseSuccess;
        public DelegateRefreshTaskDeputeList EventRefreshDeputeList;

        /// <summary>
        /// Invoked at the end of every Close, after the base close.
        /// </summary>
        public System.Action m_BackAction;

        CAudioHelper m_aPhoneAudioHelper;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiTaskPhoneLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public bool IsShowAnimator { get { return m_bIsShowAnimator; } }

        public CPlayerSelfSprite SelfSprite
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.World.Self != null)
                {
                    return m_iMoudlePlay.World.Self;
                }
                return null;
            }
        }

        public CTaskInfo aTaskInfo { get { return m_aTaskInfo; } }

        /// <summary>
        /// A showing window returns early, so the handlers are registered once per open and the
        /// list is not rebuilt while the window is showing.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(str_constPhoneWindowPath, TUiResourceType.EUi);
            AddNeedResources(str_constPhoneWindowItemPath, TUiResourceType.EPanel);

            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel);
            ATPackage.Instance.RegistResponseCallback<SAcceptTaskResultMsg323>((int)ProtocolId.Server.SAcceptTaskResultMsg323, OnAcceptTaskResult);
            ATPackage.Instance.RegistResponseCallback<SGiveUpTaskResultMsg326>((int)ProtocolId.Server.SGiveUpTaskResultMsg326, OnGiveUpTaskResult);
            TaskDeputeList(m_iMoudlePlay.LogicTask.ltTaskInfoList);
            base.Open();
        }

        void OnAcceptTaskResult(SAcceptTaskResultMsg323 _GameData)
        {
            // Only a result of 1 counts as accepted; other values raise nothing.
            if (_GameData.result == 1)
            {
                if (EventAcceptSuccess != null)
                {
                    EventAcceptSuccess();
                }
            }
        }

        void OnGiveUpTaskResult(SGiveUpTaskResultMsg326 _GameData)
        {
            if (_GameData.result)
            {
                if (EventRefuseSuccess != null)
                {
                    EventRefuseSuccess();
                }
            }
        }

        public void SendDeputeMsg()
        {
            CGetConsignerListMsg455 tHangintMsg = new CGetConsignerListMsg455();
            ATPackage.Instance.SendToServer(tHangintMsg, m_iMoudlePlay.Master.NetGame);
        }

        public void SendAcceptTaskMsg(int nTaskId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicTask != null)
                m_iMoudlePlay.LogicTask.AcceptTask(nTaskId);
        }

        public void SendResuseTaskMsg(int nTaskId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicTask != null)
                m_iMoudlePlay.LogicTask.GiveUpTask(nTaskId);
        }

        /// <summary>
        /// The list is cleared before the handlers are removed, and m_BackAction runs last, after
        /// the base close has finished.
        /// </summary>
        public override void Close()
        {
            RemoveTaskDepust();
            ATPackage.Instance.UnregistResponseCallBack<SAcceptTaskResultMsg323>((int)ProtocolId.Server.SAcceptTaskResultMsg323, OnAcceptTaskResult);
            ATPackage.Instance.UnregistResponseCallBack<SGiveUpTaskResultMsg326>((int)ProtocolId.Server.SGiveUpTaskResultMsg326, OnGiveUpTaskResult);
            base.Close();
            if (m_BackAction != null)
            {
                m_BackAction();
            }
        }

        /// <summary>
        /// For each listed task, adds it back to the task logic when DisposeTaskInfo reports true
        /// for its id.
        /// </summary>
        void RecordCIsauedTask()
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (m_iMoudlePlay.LogicTask.DisposeTaskInfo(m_ltTaskByType[i].nTaskId))
                    {
                        m_iMoudlePlay.LogicTask.AddNewTaskInfo(m_ltTaskByType[i].nTaskId);
                    }
                }
            }
        }

        public List<CTaskInfo> ltTaskByType { get { return m_ltTaskByType; } }

        /// <summary>
        /// A null or empty input leaves the current list as it is. Otherwise the list is cleared
        /// and refilled, and tasks without triggerCondData never enter it.
        /// </summary>
        public void TaskDeputeList(List<CTaskInfo> TaskByType)
        {
            if (TaskByType != null && TaskByType.Count > 0)
            {
                RemoveTaskDepust();
                for (int i = 0; i < TaskByType.Count; i++)
                {
                    if (TaskByType[i].aTaskData.triggerCondData != null)
                    {
                        m_ltTaskByType.Add(TaskByType[i]);
                    }
                }
                m_ltTaskByType.Sort(CreateTimeSort);
            }
        }

        /// <summary>
        /// Sorts larger nCreateTime first, so times 100, 300, 200 come out as 300, 200, 100. A null
        /// entry compares equal to anything.
        /// </summary>
        int CreateTimeSort(CTaskInfo a, CTaskInfo b)
        {
            if (a != null && b != null)
            {
                if (a.nCreateTime > b.nCreateTime)
                {
                    return -1;
                }
                else if (a.nCreateTime < b.nCreateTime)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true as soon as one listed task has bCanGiveup false; an empty list gives false.
        /// </summary>
        public bool CanGiveUp()
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (!m_ltTaskByType[i].aTaskData.propData.bCanGiveup)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the first listed task whose bCanGiveup is false, sends an accept request for it
        /// and returns it. Returns null without sending anything when there is no such task.
        /// </summary>
        public CTaskInfo IsCanGiveUp()
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (!m_ltTaskByType[i].aTaskData.propData.bCanGiveup)
                    {
                        SendAcceptTaskMsg(m_ltTaskByType[i].nTaskId);
                        return m_ltTaskByType[i];
                    }
                }
            }
            return null;
        }

        public void Open(bool isShowAnimator)
        {
            m_bIsShowAnimator = isShowAnimator;
            Open();
        }

        /// <summary>
        /// Picks the task whose trigger NPC matches. The loop does not stop at the first match, so
        /// with several matches the last one in the list wins. An empty list skips the open
        /// entirely, and m_aTaskInfo keeps its old value when nothing matches.
        /// </summary>
        public void Open(int nNpcId)
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (m_ltTaskByType[i].aTaskData.triggerCondData != null && m_ltTaskByType[i].aTaskData.triggerCondData.triggerTypeData.npcId == nNpcId)
                    {
                        m_aTaskInfo = m_ltTaskByType[i];
                    }
                }
                Open();
            }
        }

        /// <summary>
        /// Reads triggerCondData without checking it, relying on TaskDeputeList admitting only
        /// tasks that have it.
        /// </summary>
        public int GetNoReceiveTaskCountByNpcId(int nNpcId)
        {
            int nTaskCount = 0;
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (m_ltTaskByType[i].aTaskData.triggerCondData.triggerTypeData.npcId == nNpcId)
                    {
                        nTaskCount += 1;
                    }
                }
                return nTaskCount;
            }
            return 0;
        }

        /// <summary>
        /// After removal the list is rebuilt from the module's task list, so the task stays out
        /// only if that list no longer holds it.
        /// </summary>
        public void RemoveTsakDepustList(CTaskInfo aTaskInfo)
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (m_ltTaskByType[i] == aTaskInfo)
                    {
                        m_ltTaskByType.Remove(aTaskInfo);
                    }
                }
                TaskDeputeList(m_iMoudlePlay.LogicTask.ltTaskInfoList);
            }
        }

        void RemoveTaskDepust()
        {
            if (m_ltTaskByType != null && m_ltTaskByType.Count > 0)
            {
                m_ltTaskByType.Clear();
            }
        }
        public void OpenAcceptTaskTips(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo != null)
            {
                // A new tips logic is created on every call.
                UiNpcTaskTipsLogic tNpcTaskTipsLogic = new UiNpcTaskTipsLogic();
                tNpcTaskTipsLogic.Open(aTaskInfo);
            }
        }
        /// <summary>
        /// Stopping first keeps a single phone voice helper alive; the new helper replaces the old
        /// reference.
        /// </summary>
        public void AudioPlaySound(int nVoiceId)
        {
            StopVoice();
            m_aPhoneAudioHelper = m_iMoudlePlay.Master.AudioPlay.Play(nVoiceId, CLogicAudioPlay.AudioType.Effect);
        }

        private void StopVoice()
        {
            // Nulling the helper after Destory makes a second call do nothing.
            if (m_aPhoneAudioHelper != null)
            {
                m_aPhoneAudioHelper.Destory();
                m_aPhoneAudioHelper = null;
            }
        }
    }
}
