/*
 * Shows the detail window for one task and gates its acceptance on team rules. Open reads a task
 * id from Paras and looks the task up through LogicTask. It registers the prefabs and calls
 * base.Open only when every step succeeds; otherwise it returns and nothing is shown. Sure closes
 * the window first, then checks the task's share type through VerifyTask, and fires EventSure on
 * success or stops the NPC service on failure. Cancel stops the NPC service and closes. EventSure
 * is one-shot, because Sure clears it after either outcome.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    using Game;

    using RENLABEX.Data;

    public class UiTaskDetialLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDetailWindow/ui_TaskDetailWindow.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// Set by Open and cleared by Close; it stays null when the id is missing or the task
        /// lookup fails.
        /// </summary>
        private CTaskInfo m_aTaskInfo;

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public CTaskInfo TaskInfo
        {
            get
            {
                return m_aTaskInfo;
            }
        }

        public delegate void DelegateSure();
        /// <summary>
        /// Raised at most once per Sure, and only when VerifyTask passes; Sure clears it
        /// afterwards, so a handler must be attached again before each confirmation.
        /// </summary>
        public DelegateSure EventSure;

        public UiTaskDetialLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if(m_aMoudlePlay == null)
            {
                return;
            }

            int nTaskId = 0;
            if (Paras != null && Paras.Length > 0)
            {
                // Paras[0] must hold a boxed int, which the cast unboxes; an id of 0 counts as no
                // task.
                nTaskId = (int)Paras[0];
            }

            if(nTaskId == 0)
            {
                return;
            }

            // A task that is not found stops Open here, before any resource is registered, so the
            // window stays closed.
            m_aTaskInfo = m_aMoudlePlay.LogicTask.GetTaskInfoById(nTaskId);
            if(m_aTaskInfo == null)
            {
                return;
            }

            //奖励item
            AddNeedResources(const_strItemPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            //ui
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            m_aTaskInfo = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public void Open(int nTaskId)
        {
            // Shortcut: SetupParas receives the id, then the parameterless Open runs its usual
            // checks.
            SetupParas(nTaskId);
            Open();
        }

        public void Cancel()
        {
            m_aMoudlePlay.LogicNpc.StopNpcService();
            Close();
        }

        public void Sure()
        {
            // Close nulls m_aTaskInfo, so the task is captured here before the window closes.
            CTaskInfo aTaskInfo = m_aTaskInfo;
            Close();
            if (VerifyTask(aTaskInfo))
            {
                if (EventSure != null)
                {
                    EventSure();
                    EventSure = null;
                }
            }
            else
            {
                // The NPC service is ended and the pending handler discarded, so a later Sure
                // cannot fire a stale EventSure.
                CGameMaster.Instance.MoudlePlay.LogicNpc.StopNpcService();
                EventSure = null;
            }
        }

        private bool VerifyTask(CTaskInfo aTaskInfo)
        {
            // Tasks lacking aTaskData or propData pass unchecked; only the Team share type adds
            // requirements.
            if (aTaskInfo != null 
                && aTaskInfo.aTaskData != null 
                && aTaskInfo.aTaskData.propData != null)
            {
                TaskAcceptShareType aTaskAcceptShareType = aTaskInfo.aTaskData.propData.aAcceptShareType;
                // Team tasks need, in this order, a team, the player as leader, and at least
                // acceptShareNum members; each failure returns false.
                if (aTaskAcceptShareType == TaskAcceptShareType.Team)
                {
                    if (!m_aMoudlePlay.TeamLogic.HaveTeam)
                    {
                        m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList,0,0,"",new object[]{  });

                        return false;
                    }
                    if (!m_aMoudlePlay.TeamLogic.SelfIsLeader())
                    {
                        m_aMoudlePlay.ShowNotice(90094604, 0);
                        return false;
                    }
                    // When MyTeamInfo is null the member-count check is skipped and the task
                    // passes.
                    if (m_aMoudlePlay.TeamLogic.MyTeamInfo != null)
                    {
                        if (m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList == null 
                            || m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count < aTaskInfo.aTaskData.propData.acceptShareNum)
                        {
                            // Example: acceptShareNum 3 with 2 members fails; text id 90094605 is
                            // formatted with 3, and the team list opens.
                            m_aMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90094605), aTaskInfo.aTaskData.propData.acceptShareNum), 0, true, false);
                            m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, 0, "", new object[] { });
                            return false;
                        }
                    }   
                }
            }

            return true;
        }
    }
}
