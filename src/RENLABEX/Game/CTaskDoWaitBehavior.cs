/*
 * Waits while the current task keeps the status it had when the behavior entered. Once the status
 * differs, Update hands control back with ChangeBehavior(null), and pausing only suspends that
 * check.
 */
using RENLABEX.Engine;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Game.Manager;


using UnityEngine;


namespace RENLABEX.Game
{
	public class CTaskDoWaitBehavior : CTaskDoBehavior
	{
		private CMoudlePlay m_aMoudlePlay;
		private E_TaskStatus m_eState;
		private bool m_bPause;
		public CTaskDoWaitBehavior()
		{
			m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
		}
		
		protected override bool Enter()
		{
			CTaskInfo task = Singleton<CTaskAutoSystem>.Instance.GetCurrentDoTask();
			// With no current task on enter, m_eState keeps its default value.
			if(task != null)
			{
				m_eState = task.eStatus;
			}
			return true;
		}

		protected override void Exit()
		{
		}

		protected override void Pause()
		{
			m_bPause = true;
		}

		protected override void Resume()
		{
			m_bPause = false;
		}

		protected override void Update()
		{
			if(m_bPause)
			{
				return;
			}

			CTaskInfo task = Singleton<CTaskAutoSystem>.Instance.GetCurrentDoTask();
			// A null current task never ends the wait.
			if(task != null && task.eStatus != m_eState)
			{
				Singleton<CTaskAutoSystem>.Instance.ChangeBehavior(null);
 				return;
			}


		}

		
	}
}
