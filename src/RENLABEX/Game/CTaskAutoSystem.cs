/*
 * Runs the current task automatically through a single active behavior object. ChangeTask sets the
 * task being run, and ChangeBehavior swaps behaviors by exiting the old one and entering the new
 * one. On each Update with no active behavior, it creates a guide behavior if the task resolves
 * through GetCurrentDoTask, and a wait behavior otherwise, then updates the active one. Dead and
 * Relive gate all of this. Init must run before any other call because it caches the play module.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Ui;
using RENLABEX.Game.Manager;

//任务自动跑相关
namespace RENLABEX.Game
{
    public class CTaskAutoSystem : RENLABEX.Engine.Singleton<CTaskAutoSystem>
    {
        private CMoudlePlay m_aMoudlePlay;

        //成员变量
        private bool m_bDead;
        private CTaskInfo m_aTaskDo;
        private CTaskDoBehavior m_aCurDoBehavior;

        //----------------------------------------------------------
        //当前活动
        //----------------------------------------------------------
        public override void Init()
        {
            base.Init();

            m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
        }

        //复活
        public void Relive()
        {
            m_bDead = false;
        }

        public void Dead()
        {
            m_bDead = true;
            // Dying turns off the task projector and exits the active behavior through
            // ChangeBehavior(null), which leaves no behavior set.
            m_aMoudlePlay.LogicTask.m_aProjector.SetProJector(false, null);
            ChangeBehavior(null);
        }

        //成员属性
        public CTaskInfo TaskDo
        {
            get { return m_aTaskDo; }
        }

        public CTaskDoBehavior CurDoBehavior
        {
            get { return m_aCurDoBehavior; }
        }

        //外调方法
        public CTaskInfo GetCurrentDoTask()
        {
            if (m_aTaskDo == null || m_aTaskDo.aTaskData == null)
            {
                return null;
            }
            // The task returned is whatever LogicTask.GetEndChildTask resolves for the running
            // task, and behaviors act on this result rather than on m_aTaskDo itself.
            return m_aMoudlePlay.LogicTask.GetEndChildTask(m_aTaskDo);
        }

        //退出
        public void Exit()
        {
            if (m_aTaskDo != null)
            {
                if (m_aCurDoBehavior != null)
                {
                    m_aCurDoBehavior.DoExit();
                    m_aCurDoBehavior = null;
                }
                m_aTaskDo = null;

                //调用委托
                if (m_aMoudlePlay.LogicTask.EventTaskDoingRefresh != null)
                {
                    // Listeners receive null here, because the task was cleared just before.
                    m_aMoudlePlay.LogicTask.EventTaskDoingRefresh(m_aTaskDo);
                }
            }
        }

        //改变当前的活动行为
        public void ChangeBehavior(CTaskDoBehavior aAim)
        {
            //如果不为空，则通知上一个退出
            if (m_aCurDoBehavior != null)
            {
                m_aCurDoBehavior.DoExit();
                m_aCurDoBehavior = null;
            }

            //如果不为空，则通知下一个进入，如果进入失败，则不进行了
            if (aAim != null && !aAim.DoEnter())
            {
                return;
            }

            //把下一个设为当前活动
            if (m_aCurDoBehavior == null)
            {
                m_aCurDoBehavior = aAim;

                if (m_aCurDoBehavior != null)
                {
                    // The projector is updated only when a task is set, using that task's own
                    // bOpenProjector flag.
                    if (m_aTaskDo != null)
                    {
                        if (m_aMoudlePlay.LogicTask != null)
                            m_aMoudlePlay.LogicTask.m_aProjector.SetProJector(m_aTaskDo.bOpenProjector, m_aTaskDo);
                    }
                }
            }
        }

        //改变当前的活动任务
        public void ChangeTask(CTaskInfo aTaskInfo)
        {
            // Changing the task also stops auto fighting.
            m_aMoudlePlay.LogicAutoFight.FightAutoing = false;

            if (m_aCurDoBehavior != null)
            {
                m_aCurDoBehavior.DoExit();
            }

            m_aTaskDo = aTaskInfo;
            // The old behavior has exited above and is dropped here.
            m_aCurDoBehavior = null;

            //调用委托
            if (m_aMoudlePlay.LogicTask.EventTaskDoingRefresh != null)
            {
                m_aMoudlePlay.LogicTask.EventTaskDoingRefresh(aTaskInfo);
            }
        }

        //当刷新时候
        public void Update()
        {
            CPlayerController aPlayerController = CGameMaster.Instance.MoudlePlay.World.SelfController;
            // Nothing runs without a self controller or while it is changing map.
            if (aPlayerController == null || aPlayerController.ChangeMapState)
            {
                return;
            }

            if (m_bDead)
            {
                return;
            }

            //当前没有行为
            if (m_aCurDoBehavior == null)
            {
                if (CCtrl.bShowTrackLog)
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(90190207, 0, true, false);
                }

                //有自动任务
                if (CGameMaster.Instance.MoudlePlay.World.Self.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                {
                    return;
                }

                if (GetCurrentDoTask() != null)
                {
                    CTaskDoBehavior aBehavior = new CTaskGuideBehavior();
                    ChangeBehavior(aBehavior);
                }
                else
                {
                    if (CCtrl.bShowTrackLog)
                    {
                        CGameMaster.Instance.UICommonNotice.ShowNotice(90190294, 0, true, false);
                    }
                    CTaskDoWaitBehavior aBehavior = new CTaskDoWaitBehavior();
                    ChangeBehavior(aBehavior);
                }
            }

            //如果不为空
            if (m_aCurDoBehavior != null)
            {
                // A behavior created above is updated in the same frame it was entered.
                m_aCurDoBehavior.DoUpdate();
            }
        }

        /// <summary>
        /// True only for a side task whose success condition has Auto set. A missing task, template
        /// or data block gives false.
        /// </summary>
        public bool IsCurrentTaskProtectedFindPath()
        {
            if (m_aTaskDo == null || m_aTaskDo.aTaskData == null ||
                  m_aTaskDo.aTaskData.propData == null || m_aTaskDo.aTaskData.successCondData == null)
            {
                return false;
            }

            if (m_aTaskDo.aTaskData.propData.eType == E_TaskType.SIDE &&
                m_aTaskDo.aTaskData.successCondData !=null &&
                m_aTaskDo.aTaskData.successCondData.Auto)
            {
                return true;
            }

            return false;
        }
    }
}
