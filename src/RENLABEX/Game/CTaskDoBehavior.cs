/*
 * Defines an abstract base for auto-task behaviors. Each public Do* wrapper calls the subclass
 * hook and then records the State, so CurState follows enter, pause, resume and exit. The
 * kill-monster behavior turns on auto-fight aimed at one monster model id on enter. On pause and
 * exit it stops the player and breaks off skills. On each update it hands control back with
 * ChangeBehavior(null) once the task it captured at enter is no longer Handing.
 */
using RENLABEX.Engine;

using RENLABEX.Data;
using RENLABEX.Game;

using RENLABEX.Game.Manager;



using UnityEngine;


namespace RENLABEX.Game
{
	public abstract class CTaskDoBehavior
	{
		protected abstract bool Enter();
		protected abstract void Exit();
		protected abstract void Resume();
		protected abstract void Pause();
		protected abstract void Update();

		public enum State
		{
			None,
			Runing,
			Pause,
			Exit
		};

		private State _state = State.None;
		
		public State CurState
		{
			get
			{
				return _state;
			}
		}
		

		/// <summary>
		/// State becomes Runing only when Enter returns true; on false, CurState keeps its previous
		/// value.
		/// </summary>
		public bool DoEnter()
		{
			if(Enter())
			{
				_state = State.Runing;
				return true;
			}


			return false;
		}
		
		public void DoExit()
		{
			Exit();
			_state = State.Exit;
		}

		public void DoResume()
		{
			Resume();
			_state = State.Runing;
		}

		public void DoPause()
		{
			Pause();
			_state = State.Pause;
		}

		/// <summary>
		/// CurState is not consulted here, so Update runs in any state the caller invokes it in.
		/// </summary>
		public void DoUpdate()
		{
			Update();
		}
	}








	public class CTaskDoKillMonsterBehavior : CTaskDoBehavior
	{
		private CMoudlePlay m_aMoudlePlay;
		private CTaskInfo m_aLastTaskDo;
		private int m_nModelId;
		private bool m_bGroup;
		
		public CTaskDoKillMonsterBehavior(int nModelId,bool  bGroup)
		{
			m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
			m_nModelId = nModelId;
			m_bGroup = bGroup;
		}
			

		protected override bool Enter()
		{
			// Captured once; Update checks this same object's status rather than fetching the
			// current task again.
			m_aLastTaskDo = Singleton<CTaskAutoSystem>.Instance.GetCurrentDoTask();
			m_aMoudlePlay.LogicAutoFight.SetCurTabOption(CSprite.ESpriteType.Monster,m_nModelId,m_bGroup);
			m_aMoudlePlay.LogicAutoFight.FightAutoing = true;
			return true;
		}

		protected override void Exit()
		{
			m_aMoudlePlay.LogicAutoFight.ClearTabOption();
			m_aMoudlePlay.LogicAutoFight.FightAutoing = false;
			m_aMoudlePlay.World.Self.Stop();
			(m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism).BreakUpSkillAndSeries(null);
		}

		protected override void Pause()
		{
			m_aMoudlePlay.LogicAutoFight.FightAutoing = false;
			m_aMoudlePlay.World.Self.Stop();
			(m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism).BreakUpSkillAndSeries(null);
		}

		protected override void Resume()
		{
			m_aMoudlePlay.LogicAutoFight.FightAutoing = true;
		}

		protected override void Update()
		{
			// A null task also ends the behavior at once.
			if(m_aLastTaskDo == null || m_aLastTaskDo.eStatus != E_TaskStatus.Handing)
			{
				Singleton<CTaskAutoSystem>.Instance.ChangeBehavior(null);
 				return;
			}
	
			// While the player is fighting and Delay is set, auto-fight is switched on again every
			// update.
			if(m_aMoudlePlay.World.Self.IsFighting && m_aMoudlePlay.LogicAutoFight.Delay)
			{
				m_aMoudlePlay.LogicAutoFight.FightAutoing = true;
			}

			
		}
	}
}
