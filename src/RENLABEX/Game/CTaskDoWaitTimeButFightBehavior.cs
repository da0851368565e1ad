/*
 * Keeps auto-fight on with no target option for as long as the task captured at enter stays
 * Handing. Pause and exit switch auto-fight off, stop the player and break off skills, and exit
 * also clears the tab option. Update hands control back with ChangeBehavior(null) once the task
 * leaves Handing.
 */
using RENLABEX.Engine;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Game.Manager;



using UnityEngine;


namespace RENLABEX.Game
{
	public class CTaskDoWaitTimeButFightBehavior : CTaskDoBehavior
	{
		private CMoudlePlay m_aMoudlePlay;
		private CTaskInfo m_aLastTaskDo;
		public CTaskDoWaitTimeButFightBehavior()
		{
			m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
		}
			

		protected override bool Enter()
		{
			// Captured once; later status changes are read from this same object.
			m_aLastTaskDo = Singleton<CTaskAutoSystem>.Instance.GetCurrentDoTask();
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
			if(m_aLastTaskDo == null || m_aLastTaskDo.eStatus != E_TaskStatus.Handing)
			{
				Singleton<CTaskAutoSystem>.Instance.ChangeBehavior(null);
 				return;
			}
	
			// While fighting with Delay set, auto-fight is switched on again each update.
			if(m_aMoudlePlay.World.Self.IsFighting && m_aMoudlePlay.LogicAutoFight.Delay)
			{
				m_aMoudlePlay.LogicAutoFight.FightAutoing = true;
			}

			
		}
	}
}
