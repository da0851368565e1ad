/*
 * Runs auto-clearing in instance scenes. When scene init finishes it reads the instance's config
 * row, parses its comma-separated task ids, resolves them to task records and picks the first one
 * in Handing status as the current task. If the row allows auto, auto mode is switched on. While
 * auto is on, Update measures time in which the task system is idle and, after 3 seconds,
 * re-issues the current task or waits again depending on movement. The team-follow handler is
 * added in SceneInitStart and removed in SceneDestroy, and being followed turns auto off.
 * TaskUpdate and Relive refresh the task choice or the timer.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
	/// <summary>
	/// 副本世界规则
	/// </summary>
	public class CopyWorldRule : WorldRuleBase
	{
        /// <summary>
        /// 主线任务id
        /// </summary>
        int[] m_arrDirectTaskIds;
        /// <summary>
        /// 任务信息
        /// </summary>
        CTaskInfo[] m_arrDirectTasks;
        /// <summary>
        /// 当前主线任务
        /// </summary>
        CTaskInfo m_aCurTask;
        /// <summary>
        /// 自动刷副本
        /// </summary>
        bool m_bAuto;
        /// <summary>
        /// 是否可以自动
        /// 当前地图是否配置刷图
        /// </summary>
        bool m_bCanAuto;
        /// <summary>
        /// 执行自动的间隔
        /// </summary>
        float m_bRecordTime;

        /// <summary>
        /// 自动
        /// </summary>
        public bool Auto
        {
            get
            {
                return this.m_bAuto;
            }
            private set
            {
                // The setter is private, so only SetupAutoState and OnFollowStateChange change it.
                // Switching on issues the current task right away (if there is one) and enters the
                // E_AutoInstance secondary state; switching off leaves that state and cancels the
                // running task; both cases report to the play module.
                this.m_bAuto = value;
                if (this.m_bAuto)
                {
                    if (this.m_aCurTask != null)
                    {
                        CGameMaster.Instance.MoudlePlay.LogicTask.DoTask(this.m_aCurTask);
                    }
                    CGameMaster.Instance.MoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoInstance);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoInstance);
                    CGameMaster.Instance.MoudlePlay.LogicTask.CancelDoTask();
                }
                CGameMaster.Instance.MoudlePlay.ChangeAutoState(AutoStateModel.AutoStateType.AutoInstance, m_bAuto);
            }
        }
        /// <summary>
        /// 当前主线任务
        /// </summary>
        public CTaskInfo CurTask
        {
            get
            {
                return this.m_aCurTask;
            }
        }
        /// <summary>
        /// 是否可以自动
        /// 当前地图是否配置刷图
        /// </summary>
        public bool CanAuto
        {
            get
            {
                return this.m_bCanAuto;
            }
        }
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="world">World.</param>
		public CopyWorldRule(CWorldPlay world):base(world)
		{
		}
		/// <summary>
		/// 场景销毁
		/// </summary>
		public override void SceneDestroy()
		{
			base.SceneDestroy();

			if (CGameMaster.Instance.MoudlePlay != null)
            {
                if (CGameMaster.Instance.MoudlePlay.TeamLogic != null)
                {
                    // This undoes the += in SceneInitStart; without it the team logic's event
                    // would keep calling this rule after its scene is gone.
                    CGameMaster.Instance.MoudlePlay.TeamLogic.EventFollowStatesChange -= OnFollowStateChange;
                }

                if (CGameMaster.Instance.MoudlePlay.World != null && CGameMaster.Instance.MoudlePlay.World.Self != null)
                {
                    CGameMaster.Instance.MoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoInstance);
                }
            }
		}
        /// <summary>
        /// 开始初始化场景
        /// </summary>
        public override void SceneInitStart()
        {
            base.SceneInitStart();
            if (CGameMaster.Instance.MoudlePlay.TeamLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.TeamLogic.EventFollowStatesChange += OnFollowStateChange;
            }
            
            //副本界面 关闭挂机状态
            CGameMaster.Instance.MoudlePlay.LogicAutoFight.FightAutoing = false;
        }
        /// <summary>
        /// 场景初始化完成
        /// </summary>
        public override void SceneInitFinish()
        {
            base.SceneInitFinish();
            InstanceData data = null;
            // When the instance id has no config row, data stays null and nothing below runs:
            // there are no tasks, and CanAuto keeps its earlier value.
            AData<InstanceData>.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.InstanceLogic.InstanceId, out data);
            if (data != null)
            {
                // For example, "101,,0,abc,205" splits into "101","0","abc","205"; 0 and abc fail
                // the check, which leaves [101, 205].
                string[] tempArray= data.worldcopy_task.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<int> taskIdTemp = new List<int>();
                for(int i = 0; i < tempArray.Length; ++i)
                {
                    int id = 0;
                    if(int.TryParse(tempArray[i], out id) && id > 0)
                    {
                        taskIdTemp.Add(id);
                    }
                }
                this.m_arrDirectTaskIds = taskIdTemp.ToArray();
                
                // The order matters: ids are resolved to task records, the current task is chosen
                // from them, and only then is the task list told to update.
                this._SetupTaskInfo();
                this._ChooseDo();
                CGameMaster.Instance.MoudlePlay.LogicTask.NotifyTaskListUpdate();
                if (data.IsAuto)
                {
                    m_bCanAuto = true;
                    // m_bCanAuto is set before SetAutoInstanceState because that method reads
                    // CanAuto.
                    SetAutoInstanceState();
                    // SetupAutoState refuses while following, so auto can stay off here; the timer
                    // is primed either way.
                    this.SetupAutoState(true);
                    this._MakeCheckTaskDo();
                }
                else
                {
                    m_bCanAuto = false;
                    SetAutoInstanceState();
                }
            }
        }
        /// <summary>
        /// 世界复活了
        /// </summary>
        public override void Relive()
        {
            base.Relive();
            this._MakeCheckTaskDo();
        }
        /// <summary>
        /// 任务更新
        /// </summary>
        /// <param name="bReInit"></param>
        public override void TaskUpdate(bool bReInit)
        {
            base.TaskUpdate(bReInit);
            this._SetupTaskInfo();
            _ChooseDo();
            _MakeCheckTaskDo();
        }
        /// <summary>
        /// 标记重新进行检测任务启动状态
        /// </summary>
        private void _MakeCheckTaskDo()
        {
            // Setting the elapsed time straight to the 3-second threshold makes the next idle
            // Update with auto on act at once instead of waiting the full interval.
            this.m_bRecordTime = 3;
        }
		/// <summary>
		/// 更新
		/// </summary>
		public override void Update()
		{
			base.Update();
            if (this.Auto)
            {
                // Time only builds up while no auto task is running; a running task resets the
                // timer to 0 on every frame.
                if (RENLABEX.Engine.Singleton<CTaskAutoSystem>.Instance.TaskDo == null)
                {
                    m_bRecordTime += Time.deltaTime;
                    if (m_bRecordTime >= 3.0f)
                    {
                        if (m_aCurTask != null)
                        {
                            CWorldPlay world = CGameMaster.Instance.MoudlePlay.World;
                            if (world != null && world.Self != null)
                            {
                                if (world.Self.MoveComponent.Moving)
                                {
                                    // While the player is moving, the full 3-second wait starts
                                    // over.
                                    m_bRecordTime = 0;
                                }
                                else if (!world.Self.CheckCanMove())
                                {
                                    // When movement is blocked the timer is set to 1.5, so the
                                    // next attempt comes after another 1.5 seconds instead of 3.
                                    m_bRecordTime = 3.0f - 1.5f;
                                }
                                else
                                {
                                    // The current task is issued again, and the timer restarts so
                                    // the next check comes after 3 idle seconds.
                                    CGameMaster.Instance.MoudlePlay.LogicTask.DoTask(m_aCurTask);
                                    m_bRecordTime = 0;
                                }
                            }
                            else
                            {
                                m_bRecordTime = 0;
                            }
                        }
                        else
                        {
                            m_bRecordTime = 0;
                        }
                    }
                }
                else
                {
                    m_bRecordTime = 0;
                }
            }
            else if (m_bRecordTime != 0)
            {
                m_bRecordTime = 0;
            }
        }
        private void SetAutoInstanceState()
        {
            // Being followed comes first and gives None; otherwise AutoInstance if the map allows
            // auto, and AutoFight if it does not.
            if (CGameMaster.Instance.MoudlePlay.TeamLogic.IsFollowed)
            {
                CGameMaster.Instance.MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.None);
            }else if (CanAuto)
            {
                CGameMaster.Instance.MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.AutoInstance);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.AutoFight);
            }
        }
        private void OnFollowStateChange(bool isFollowed)
        {
            SetAutoInstanceState();
            if (isFollowed)
            {
                // The notice appears only if auto was on, but Auto = false is assigned either way,
                // which again leaves the secondary state and cancels the task.
                if (Auto)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90160811,0);
                }
                Auto = false;
            }
        }
        /// <summary>
        /// 选择做的任务
        /// </summary>
        private void _ChooseDo()
        {
            // Resetting first means that when no task is Handing, CurTask ends up null and Update
            // issues nothing.
            this.m_aCurTask = null;
            if (this.m_arrDirectTasks != null)
            {
                for (int i = 0; i < this.m_arrDirectTasks.Length; i++)
                {
                    if (this.m_arrDirectTasks[i] != null && this.m_arrDirectTasks[i].eStatus == E_TaskStatus.Handing)
                    {
                        this.m_aCurTask = this.m_arrDirectTasks[i];
                        break;
                    }
                }
            }
        }
        private void _SetupTaskInfo()
        {
            if (this.m_arrDirectTaskIds != null)
            {
                // The array is rebuilt on every call from the current task logic, and _ChooseDo
                // skips any null entry in it.
                this.m_arrDirectTasks = new CTaskInfo[this.m_arrDirectTaskIds.Length];
                for (int i = 0; i < this.m_arrDirectTaskIds.Length; i++)
                {
                    this.m_arrDirectTasks[i] = CGameMaster.Instance.MoudlePlay.LogicTask.GetTaskInfoById(this.m_arrDirectTaskIds[i]);
                }
            }
        }
        /// <summary>
        /// 设置自动刷状态
        /// </summary>
        /// <param name="bState">是否自动</param>
        /// <returns></returns>
        public bool SetupAutoState(bool bState)
        {
            // While following a teammate the request is refused: no state change, no notice, and
            // the result is false.
            if (CGameMaster.Instance.MoudlePlay.TeamLogic.IsFollowed)
            {
                return false;
            }
            this.Auto = bState;
            if (Auto)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90160809, 0);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90160810, 0);
            }
            return true;
        }
        /// <summary>
        /// 交换刷图状态
        /// </summary>
        public bool SwapAutoStatus()
        {
            // For example, with Auto true this calls SetupAutoState(false), which turns auto off
            // and shows the off notice unless following.
            return this.SetupAutoState(!this.Auto);
        }
    }
}
