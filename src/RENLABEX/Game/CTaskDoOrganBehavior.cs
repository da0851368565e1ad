/*
 * Moves the player to the organ named by the current task's check data and triggers it. Each
 * update, unless paused or a path-find is pending, it resolves the model id and finds the organ.
 * Hang, jump and climb organs are triggered directly. Other organs are triggered only when
 * collided; otherwise a path-find starts, and OnFindPathEnd retries on arrival. m_nOrganOprateLast
 * is a tick deadline that gates every trigger attempt.
 */
using RENLABEX.Engine;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Game.Manager;



using UnityEngine;


namespace RENLABEX.Game
{
	public class CTaskDoOrganBehavior : CTaskDoBehavior
	{
		private CMoudlePlay m_aMoudlePlay;
		private int m_nOrganOprateLast = 0;
		private int m_nTmpOpTime;
		private COrganSpriteBase m_aOprateOrgan;
		private CTaskInfo m_aLastTaskDO;
		private bool m_bPause;
		private CCPFindPath m_aFind;
		public CTaskDoOrganBehavior()
		{
			m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
		}
		
		private void TriggerOrgan(COrganSpriteBase aOrgan)
		{
 			// For hang, jump, shield and portal organs, or when the first puzzle_type is 1, the
 			// deadline goes to int.MaxValue, which blocks retriggering unless the trigger below
 			// fails.
 			if(aOrgan.OrganType == E_OrganType.E_Organ_Hang || aOrgan.OrganType == E_OrganType.E_Organ_Jump || aOrgan.OrganType == E_OrganType.E_Organ_Shield || aOrgan.OrganType == E_OrganType.E_Organ_Portal
			|| (aOrgan.TemplateData != null && aOrgan.TemplateData.puzzle_type != null && aOrgan.TemplateData.puzzle_type.Length > 0 && aOrgan.TemplateData.puzzle_type[0] == 1 ))
			{
				m_nOrganOprateLast = int.MaxValue;
			}
			else if(aOrgan.TemplateData != null && aOrgan.TemplateData.operate == 1)
			{
				//操作
				m_nOrganOprateLast = int.MaxValue;
				// Operate organs stay blocked until EventOprateOrganStart fires. OnOprateStart
				// then sets the deadline to now plus operate_time plus 500; for example,
				// operate_time 2000 at tick 10000 gives 12500.
				m_nTmpOpTime = aOrgan.TemplateData.operate_time+500;

				// Removing before adding keeps a single subscription when this runs repeatedly.
				m_aMoudlePlay.World.Self.EventOprateOrganStart -= OnOprateStart;
				m_aMoudlePlay.World.Self.EventOprateOrganStart += OnOprateStart;
			}

			if(!aOrgan.TriggerOrgan())
			{
				// A failed trigger overrides any block set above and allows a retry 500 ticks
				// later.
				m_nOrganOprateLast = CTools.TickCount() + 500;
				return;
			}

			aOrgan.EventCancelOprating -= OnCancelOprating;
			aOrgan.EventCancelOprating += OnCancelOprating;
		}

		private void OnCancelOprating(COrganSpriteBase aOrgan)
		{
			// Unsubscribes itself, so it handles one cancellation per subscription.
			aOrgan.EventCancelOprating -= OnCancelOprating;
			Game.Manager.PopupManager.aPopupManager.RemoveAutoTask();
		}
		
		private void OnOprateStart()
		{
			m_aMoudlePlay.World.Self.EventOprateOrganStart -= OnOprateStart;
			m_nOrganOprateLast = CTools.TickCount() + m_nTmpOpTime;
		}
		
		private bool  CheckCanTriggerOrgan()
		{
			// m_nOrganOprateLast starts at 0, so the first check passes.
			if(CTools.TickCount() >= m_nOrganOprateLast)
			{
				return true;
			}
			return false;
		}
		
		protected override bool Enter()
		{
			return true;
		}

		protected override void Exit()
		{
			m_aMoudlePlay.World.SelfController.EventFindPathEnd-= OnFindPathEnd;
			m_aFind = null;
		}

		protected override void Pause()
		{
			m_bPause = true;
			// Dropping the handler and m_aFind means a path-find that ends while paused is
			// ignored; Update plans a new one after Resume.
			m_aMoudlePlay.World.SelfController.EventFindPathEnd-= OnFindPathEnd;
			m_aFind = null;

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

			// A pending path-find blocks all work until OnFindPathEnd clears m_aFind.
			if(m_aFind != null)
			{
				return;
			}

			m_aLastTaskDO = Singleton<CTaskAutoSystem>.Instance.GetCurrentDoTask();
			if(m_aLastTaskDO == null || m_aLastTaskDO.eStatus != E_TaskStatus.Handing)
			{
				Singleton<CTaskAutoSystem>.Instance.ChangeBehavior(null);
 				return;
			}

			CheckBean checkBen = m_aLastTaskDO.aTaskData.successCondData.organCheckBean;
			int nModelId = 0;
			// The first entry of modelIdList wins over modelId; without a check bean the id stays
			// 0.
			if(checkBen != null)
			{
				if(checkBen.modelIdList != null && checkBen.modelIdList.Length != 0) 
				{
					nModelId = checkBen.modelIdList [0];
				}
				else
				{
					nModelId = checkBen.modelId;
				}
			}
			m_aOprateOrgan = m_aMoudlePlay.World.GetOrganSpriteByModelId(nModelId,true);
			if(m_aOprateOrgan == null)
			{
				return;
			}
			// These types skip the collision check and path-finding.
			if(m_aOprateOrgan.OrganType == E_OrganType.E_Organ_Hang  || m_aOprateOrgan.OrganType == E_OrganType.E_Organ_Jump || m_aOprateOrgan.OrganType == E_OrganType.E_Organ_Climb)
			{
				if(CheckCanTriggerOrgan()) 
				{
					TriggerOrgan(m_aOprateOrgan);				
					return;
				}			
			}
			else 
			{
				if(m_aOprateOrgan.IsCollisioned())
				{	
					
					if(CheckCanTriggerOrgan())
					{
						TriggerOrgan(m_aOprateOrgan);
						return;
					}
				}
				else 
				{
					m_aFind = new CCPFindPath();
					m_aFind.DstWorldId = 0;
					m_aFind.V3CP = m_aOprateOrgan.Position;
	
					m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
					m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath,m_aFind);			
				}
 				
				return;
			}
		}


		
		private void OnFindPathEnd(bool bArrive,CFindPathParaBase aFindPathPara )
		{
			// Responds only to its own request. The handler is removed whether or not the player
			// arrived; on failure, clearing m_aFind lets the next Update plan again.
			if(aFindPathPara != null && aFindPathPara == m_aFind)
			{
				m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
				
				if(bArrive)
				{
					if(m_aOprateOrgan.IsCollisioned())
					{
						if(CheckCanTriggerOrgan())
						{					
							TriggerOrgan(m_aOprateOrgan);						
						}
					}
				}

				m_aFind = null;
			}

		}
		

		

		
		
	}
}
