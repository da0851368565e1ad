/*
 * Client-side controller for the Raiders Lost Ark activity. Create subscribes eight server
 * response handlers, and Release removes them and resets the cached state. Handlers write incoming
 * data into the shared RaidersLostArkInfo and CTreasureRankInfo snapshots before firing the public
 * event fields, so subscribers read fresh values. Battle-state values decide which fight or result
 * panel is shown. The activity response opens or refreshes the main panel and then asks the server
 * for the auto-enter setting. Panel logic objects are created on first property read, each built
 * with the MoudlePlay passed to the constructor.
 */
using System;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Ui;
using RENLABEX.Data;
using System.Collections.Generic;
using message;


namespace RENLABEX.Game
{
	/// <summary>
	/// /HandleResponseRaidersLostArkActMsg2659 ,有开始活动面板是否打开的判断，注意面板的关闭和开始
	/// /CLogicRaidersLostArk  int GetCurFloor() 用此方法来 判断当前地图层数没不能用  GetCurFloorMapId ，面板的资源可能发生变化
	/// </summary>

	
	public class CLogicRaidersLostArk : CLogicBase
	{
		private CMoudlePlay						m_iMoudlePlay;
		public CMoudlePlay						MoudlePlay				{ get { return m_iMoudlePlay; } }
		/// <summary>
		/// Chooses the first-open path in HandleResponseRaidersLostArkActMsg2659. While it is true,
		/// the main panel gets its state and time through Open, and the flag then flips to false.
		/// Release also sets it to false, and SetDataInit can set it back.
		/// </summary>
		bool IsDataInit 						= true;
		private RaidersLostArkInfo 				m_CurRaidersLostArkInfo;
		/// <summary>
		/// Reading this never yields null: a fresh empty snapshot is built on first access, and
		/// again after Release drops the cached one.
		/// </summary>
		public RaidersLostArkInfo               CurRaidersLostArkInfo   { 
											       get
		                                              {
													         if(m_CurRaidersLostArkInfo == null)
													         {
													             m_CurRaidersLostArkInfo = new RaidersLostArkInfo();
													         }
													         return m_CurRaidersLostArkInfo;
												          }
		                                                }
		private CTreasureRankInfo 				m_TreasureRankInfo;
		/// <summary>
		/// Same lazy rule as CurRaidersLostArkInfo. Release nulls the backing field, so the next
		/// rank message fills a new instance.
		/// </summary>
		public  CTreasureRankInfo               CurTreasureRankInfo { 
											        get {
	    											       if(m_TreasureRankInfo == null)
	    												   {
	    													       m_TreasureRankInfo = new CTreasureRankInfo();
	    												   }
		    										   	     return m_TreasureRankInfo;
		                                        	   }
		                                          }
		/// <summary>
		/// Last camp-change time received. HandleRaidersLostArkBattleMsg2631 compares against it so
		/// EventChangeCampTime fires only when the value differs, and Release resets it to 0.
		/// </summary>
		private int 							m_nNextChangeCampTime = 0; 
		public  int                             NextChangeCampTime {
		                                                           get { return m_nNextChangeCampTime; }
		                                                           }
		/// <summary>
		/// Set from the sign-up result and recomputed from the activity state on each activity
		/// response. It is cleared when a reward message opens the result panel, and on Release.
		/// </summary>
		private bool 							m_IsApplied		= false;
	   	public  bool                            IsApplied {
		                                                  get {
			                                                   return m_IsApplied;
		                                                  }
		                                              }
		                                           
		/// <summary>
		/// Mirrors the server's auto-enter setting. Only
		/// HandleSendGetAutoRaidersBattleStateResult2743 writes it, through SetAutoEnter, where
		/// code 1 means true.
		/// </summary>
		private bool                            m_bAutoEnter = false;
		public  bool 								BAutoEnter { 
																get { 
																	return m_bAutoEnter;
	                                                            }
	                                           }
		/// <summary>
		/// Limits EventUpStairTips to once per activity response. It is set true in
		/// HandleResponseRaidersLostArkActMsg2659, and set false after the tip fires or on Release.
		/// </summary>
		bool IsFirstTips = true;
		private UiRaidersLostArkAwardLogic    	m_UiRaidersLostArkAwardLogic;
		/// <summary>
		/// Each panel logic property below constructs its object with MoudlePlay on first read, so
		/// a read alone can create an instance. Release resets none of them.
		/// </summary>
		public 	UiRaidersLostArkAwardLogic 	CUiRanidersLostArkAwardLogic 
															{
																get 
																{
																	if(m_UiRaidersLostArkAwardLogic == null)
																	{
																		m_UiRaidersLostArkAwardLogic = new UiRaidersLostArkAwardLogic(MoudlePlay);
																	}
																	return m_UiRaidersLostArkAwardLogic;
	                                                            }
	                                                        }
		
		private UiRaidersLostArkMainLogic      m_UiRaidersLostArkMainLogic;
		public 	UiRaidersLostArkMainLogic 		CUiRaidersLostArkMainLogic 
															{
																get 
																{
																	if(m_UiRaidersLostArkMainLogic == null)
																	{
																		m_UiRaidersLostArkMainLogic = new UiRaidersLostArkMainLogic(MoudlePlay);
																	}
																	return m_UiRaidersLostArkMainLogic;
															}
															}

		private UiRaidersLostArkFightLogic 	m_UiRaidersLostArkFightLogic;
		public 	UiRaidersLostArkFightLogic 	CUiRaidersLostArkFightLogic 
															{
																get 
																{
																	if(m_UiRaidersLostArkFightLogic == null)
																	{
																	  m_UiRaidersLostArkFightLogic = new UiRaidersLostArkFightLogic(MoudlePlay);
																}
																	return m_UiRaidersLostArkFightLogic;
																}
															}	
		
		private UiRaidersLostArkResultLogic 	m_UiRaidersLostArkResultLogic;
		public 	UiRaidersLostArkResultLogic 	CUiRaidersLostArkResultLogic 
															{
																get 
																{
																	if(m_UiRaidersLostArkResultLogic == null)
																	{
																		m_UiRaidersLostArkResultLogic = new UiRaidersLostArkResultLogic(MoudlePlay);
	                                                         }
																	return m_UiRaidersLostArkResultLogic;
															}
		                                                }
		
		
		public CLogicRaidersLostArk(CMoudlePlay aMoudlePlay)
		{
			m_iMoudlePlay = aMoudlePlay;
		}
		
		/// <summary>
		/// Each registration here has a matching unregistration in Release with the same protocol
		/// id and handler. Adding a message needs both, or the handler stays attached after
		/// release.
		/// </summary>
		public override void Create()
		{
			ATPackage.Instance.RegistResponseCallback<SStartSignRaidersLostArkResultMsg2630>((int)ProtocolId.Server.SStartSignRaidersLostArkResultMsg2630, HandleStartSignRaidersLostArkResultMsg2630);
			ATPackage.Instance.RegistResponseCallback<SRaidersLostArkBattleMsg2631>((int)ProtocolId.Server.SRaidersLostArkBattleMsg2631, HandleRaidersLostArkBattleMsg2631);
			ATPackage.Instance.RegistResponseCallback<SBattleStateChangeMsg2632>((int)ProtocolId.Server.SBattleStateChangeMsg2632, HandleBattleStateChangeMsg2632);
			ATPackage.Instance.RegistResponseCallback<SRaidersLostArkRankTopMsg2633>((int)ProtocolId.Server.SRaidersLostArkRankTopMsg2633, HandleRaidersLostArkRankTopMsg2633);
			ATPackage.Instance.RegistResponseCallback<SRaidersLostArkRewardMsg2635>((int)ProtocolId.Server.SRaidersLostArkRewardMsg2635, HandleRaidersLostArkRewardMsg2635);
			ATPackage.Instance.RegistResponseCallback<SResponseRaidersLostArkActMsg2659>((int)ProtocolId.Server.SResponseRaidersLostArkActMsg2659, HandleResponseRaidersLostArkActMsg2659);
			ATPackage.Instance.RegistResponseCallback<SSendRaidersLostArkBattleMsg2660>((int)ProtocolId.Server.SSendRaidersLostArkBattleMsg2660, HandleSendRaidersLostArkBattleMsg2660);
			ATPackage.Instance.RegistResponseCallback<SGetAutoRaidersBattleStateResult2743>((int)ProtocolId.Server.SGetAutoRaidersBattleStateResult2743, HandleSendGetAutoRaidersBattleStateResult2743);
			base.Create();
		}
		
		public override void Release()
		{
			ATPackage.Instance.UnregistResponseCallBack<SStartSignRaidersLostArkResultMsg2630>((int)ProtocolId.Server.SStartSignRaidersLostArkResultMsg2630, HandleStartSignRaidersLostArkResultMsg2630);
			ATPackage.Instance.UnregistResponseCallBack<SRaidersLostArkBattleMsg2631>((int)ProtocolId.Server.SRaidersLostArkBattleMsg2631, HandleRaidersLostArkBattleMsg2631);
			ATPackage.Instance.UnregistResponseCallBack<SBattleStateChangeMsg2632>((int)ProtocolId.Server.SBattleStateChangeMsg2632, HandleBattleStateChangeMsg2632);
			ATPackage.Instance.UnregistResponseCallBack<SRaidersLostArkRankTopMsg2633>((int)ProtocolId.Server.SRaidersLostArkRankTopMsg2633, HandleRaidersLostArkRankTopMsg2633);
			ATPackage.Instance.UnregistResponseCallBack<SRaidersLostArkRewardMsg2635>((int)ProtocolId.Server.SRaidersLostArkRewardMsg2635, HandleRaidersLostArkRewardMsg2635);
			ATPackage.Instance.UnregistResponseCallBack<SResponseRaidersLostArkActMsg2659>((int)ProtocolId.Server.SResponseRaidersLostArkActMsg2659, HandleResponseRaidersLostArkActMsg2659);
			ATPackage.Instance.UnregistResponseCallBack<SSendRaidersLostArkBattleMsg2660>((int)ProtocolId.Server.SSendRaidersLostArkBattleMsg2660, HandleSendRaidersLostArkBattleMsg2660);
			ATPackage.Instance.UnregistResponseCallBack<SGetAutoRaidersBattleStateResult2743>((int)ProtocolId.Server.SGetAutoRaidersBattleStateResult2743, HandleSendGetAutoRaidersBattleStateResult2743);
			// After Release, IsDataInit is false, so the next activity response takes the refresh
			// path unless SetDataInit(true) is called first. The two snapshots are dropped and
			// rebuilt lazily on next read.
			IsDataInit = false;
			IsFirstTips = false;
			m_IsApplied = false;
			m_bAutoEnter = false;
			m_bAutoEnterUpdate = false;
			m_nNextChangeCampTime = 0;
			m_CurRaidersLostArkInfo = null;
			m_TreasureRankInfo = null;
			base.Release();
		}
		
		/// <summary>
		/// Closes any of the four panels still showing after a reconnect. A panel that was never
		/// created is built here by its getter just to read IsShowing.
		/// </summary>
		public override void ReconnectSuccess()
		{
			if (CUiRaidersLostArkMainLogic != null
			    && CUiRaidersLostArkMainLogic.IsShowing)
			{
				CUiRaidersLostArkMainLogic.Close();
			}
			if (CUiRanidersLostArkAwardLogic != null
			    && CUiRanidersLostArkAwardLogic.IsShowing)
			{
				CUiRanidersLostArkAwardLogic.Close();
			}
			if (CUiRaidersLostArkFightLogic != null
			    && CUiRaidersLostArkFightLogic.IsShowing)
			{
				CUiRaidersLostArkFightLogic.Close();
			}
			if (CUiRaidersLostArkResultLogic != null
			    && CUiRaidersLostArkResultLogic.IsShowing)
			{
				CUiRaidersLostArkResultLogic.Close();				    	
			}
			base.ReconnectSuccess();
		}
		
		public void SendCStartSignRaidersLostArkMsg2629()
		{
			CStartSignRaidersLostArkMsg2629 msg = new CStartSignRaidersLostArkMsg2629();
			ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
		}
		
		public void SendCChangeRaiderLostArkWorldMsg2634(int changeWorldId)
		{
				CChangeRaidersLostArkWorldMsg2634 msg = new CChangeRaidersLostArkWorldMsg2634();
				msg.changeWorldId = changeWorldId;
				ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
		}
		
		public void SendCRequestRaidersLostArkActMsg2658()
		{
			CRequestRaidersLostArkActMsg2658 msg = new CRequestRaidersLostArkActMsg2658();
			ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
		}
		
		/// <summary>
		/// Sends the enter request. It is called from OnOk, the confirm callback of the prompt
		/// raised by HandleSendRaidersLostArkBattleMsg2660.
		/// </summary>
		public void CEnterRaidersLostArkWorldMsg2661()
		{
			message.CEnterRaidersLostArkWorldMsg2661 msg = new message.CEnterRaidersLostArkWorldMsg2661();
			ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
		}
		
		/// <summary>
		/// Set when an operate request is sent. Cleared when a state request is sent or a state
		/// result arrives.
		/// </summary>
		bool m_bAutoEnterUpdate = false;
		//1 是自动  2 是手动
		public void SetAutoRaidersBattleOperateMsg2741(int bAutoEnter)
		{
			m_bAutoEnterUpdate = true;
			CAutoRaidersBattleOperateMsg2741 msg = new CAutoRaidersBattleOperateMsg2741();
			msg.type = bAutoEnter;
			ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
		}
		
		public void ReqGetAutoRaidersBattleStateMsg2742()
	   	{
			m_bAutoEnterUpdate = false;
      	    CGetAutoRaidersBattleStateMsg2742 msg = new CGetAutoRaidersBattleStateMsg2742();
			ATPackage.Instance.SendToServer(msg,  MoudlePlay.Master.NetGame);
	   	}
		
		public void HandleStartSignRaidersLostArkResultMsg2630(SStartSignRaidersLostArkResultMsg2630 msg)
		{
			// The sign-up result becomes the applied flag before subscribers see the result and
			// start time.
			m_IsApplied = msg.result;
			if (EventStartSignRaidersLostArkResult != null)
			{
				EventStartSignRaidersLostArkResult(msg.result, msg.beginPlayTime);
			}
		}
		
		
		public void HandleRaidersLostArkBattleMsg2631(SRaidersLostArkBattleMsg2631 msg)
		{
			// The snapshot is updated first so that the status change, which passes it to the
			// fight panel, and EventRaidersLostArkBattle see the new remaining time, treasure and
			// floor.
			CurRaidersLostArkInfo.SetUp(msg);
			ChangeCurScrambleForTreasureStatus((ERaidersLostArkStatus)msg.currState);
			if (EventRaidersLostArkBattle != null)
			{
				EventRaidersLostArkBattle();
			}
			if (msg.nextChangeCampTime != m_nNextChangeCampTime)
			{
				m_nNextChangeCampTime = msg.nextChangeCampTime;
				if (EventChangeCampTime != null)
				{
					EventChangeCampTime();
				}
			}
			// Example: with raiders_up_item 5, a player on floor 1 whose currValue reaches 6 gets
			// one tip. Later messages are suppressed until the next activity response resets
			// IsFirstTips. On floor 2 or outside the activity GetCurFloor is not 1, so no tip
			// fires.
			if(msg.currValue > RaiderLostArkConfigData.Get().raiders_up_item && IsFirstTips && GetCurFloor() == 1)
			{
				if (EventUpStairTips != null)
				{
					EventUpStairTips();
				}
				IsFirstTips = false;
			}
		}
		
		public void HandleBattleStateChangeMsg2632(SBattleStateChangeMsg2632 msg)
		{
			// This message refreshes only the state end time. Treasure and floor stay as the
			// battle message last set them.
			CurRaidersLostArkInfo.Update(msg);
			ChangeCurScrambleForTreasureStatus((ERaidersLostArkStatus)msg.currState);
			if (EventBattleStateChange != null)
			{
				EventBattleStateChange();
			}
		}
		
		
		
		
		public void HandleRaidersLostArkRankTopMsg2633(SRaidersLostArkRankTopMsg2633 msg)
		{
			CurTreasureRankInfo.SetUp(msg);
			if (EventRankTreasureUpdate != null)
			{
				EventRankTreasureUpdate();
			}
		}
		
		public void HandleRaidersLostArkRewardMsg2635(SRaidersLostArkRewardMsg2635 msg)
		{
			// The reward is shown only while the current world is a Lost Ark floor.
			// IsInRaidersLostArk expects World and its template to be set. Applied is cleared only
			// when the panel opens.
			if(CUiRaidersLostArkResultLogic != null && IsInRaidersLostArk())
			{
				CUiRaidersLostArkResultLogic.Open(msg);
				m_IsApplied  = false;
			}
		}
		
		 public void HandleResponseRaidersLostArkActMsg2659(SResponseRaidersLostArkActMsg2659 msg)
	   {
			// The auto-enter state is requested on every activity response, and that request also
			// clears m_bAutoEnterUpdate.
			ReqGetAutoRaidersBattleStateMsg2742();
			if(IsDataInit)
			{
				// First-open path: the panel receives state and time through Open. The flag is
				// then turned off so later responses take the refresh branch.
				CUiRaidersLostArkMainLogic.Open(msg.actState, msg.lastTime);
				IsDataInit = !IsDataInit;
			}
			else
			{
				// Refresh path: the panel is reopened if it was closed, then SetData pushes the
				// new state and time.
				if(!CUiRaidersLostArkMainLogic.IsShowing)
				{
					CUiRaidersLostArkMainLogic.Open();
				}
				CUiRaidersLostArkMainLogic.SetData(msg.actState, msg.lastTime);
			}
			IsFirstTips = true;
			// Applied is derived from the activity state alone. Values 1 and 2 set it; any other
			// value clears it.
			m_IsApplied = msg.actState == 1 || msg.actState == 2;
			
	   }
		
		public void HandleSendRaidersLostArkBattleMsg2660(SSendRaidersLostArkBattleMsg2660 msg)
		{
			// In a team, the team logic handles entering, with OnOk as its continuation. Otherwise
			// a two-button box asks the player: OnOk sends the enter request and OnCancle only
			// closes the box.
			if(MoudlePlay.TeamLogic.HaveTeam)
			{
				MoudlePlay.TeamLogic.EnterSingleCopy(OnOk, 90175730);
			}
			else
			{
				MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90176756, 90176776, 90176770, 90176771, OnCancle, OnOk, true);
			}
		}
		
		public void HandleSendGetAutoRaidersBattleStateResult2743(SGetAutoRaidersBattleStateResult2743 msg)
		{
			// Code 1 maps to auto-enter on and any other code to off. The event fires after the
			// flag is stored, so subscribers read the updated BAutoEnter.
			SetAutoEnter((msg.code == 1));
			if (EventUpdateAutoEnter != null)
			{
				EventUpdateAutoEnter();
			}
			if (m_bAutoEnterUpdate)
			{
				m_bAutoEnterUpdate = false;
			}
		}
		
		
		
		/// <summary>
		/// Floor 0, meaning not in a Lost Ark world, never allows transfer. Floor 1 needs at least
		/// raiders_item_1Count treasure: with a count of 10, a treasure of 9 returns false and 10
		/// returns true. Floor 2 always allows it.
		/// </summary>
		public bool BCanTransfer()
		{
			if(GetCurFloor() != 0)
			{
				if(GetCurFloor() == 1)
				{
					int needCount = RaiderLostArkConfigData.Get().raiders_item_1Count;
					if(CurRaidersLostArkInfo.CurTreasure < needCount)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Floor 0 means the snapshot's floor info is unset, so the first configured scene id is
		/// returned instead, or 0 when that list is null or empty. Otherwise the stored Floor is
		/// returned, which RaidersLostArkInfo.SetUp fills with that same scene id.
		/// </summary>
		public int GetCurFloorMapId()
		{
			if(CurRaidersLostArkInfo.CurCFloorInfo.Floor == 0)
			{
				int mapId = 0;
				if(RaiderLostArkConfigData.Get().arrScene_id != null && RaiderLostArkConfigData.Get().arrScene_id.Length != 0)
				{
					mapId = RaiderLostArkConfigData.Get().arrScene_id[0];
				}
				return mapId;
			}
			else
			{
				return CurRaidersLostArkInfo.CurCFloorInfo.Floor;
			}
		}
		
		/// <summary>
		/// Derived from the current world type, not the snapshot. The floor-1 world type gives 1
		/// and the floor-2 type gives 2. Any other type, or a missing World or template, gives 0.
		/// </summary>
		public int GetCurFloor()
		{
			if(m_iMoudlePlay.World != null && m_iMoudlePlay.World.DatWorldTemplate != null)
			{
				if (m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_RaidersLostArkFloor1)
				{
					return 1;
				}
				else if (m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_RaidersLostArkFloor2)
				{
					return 2;
				}
			}
			return 0;
		}
		
		public bool IsInRaidersLostArk()
		{
			return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_RaidersLostArkFloor1 || m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_RaidersLostArkFloor2;
		}
		
		public void OpenSmallMap()
		{
	          if(m_iMoudlePlay.UISmallMap != null)
			{
				 if(!m_iMoudlePlay.UISmallMap.IsShowing)
				 {
					 m_iMoudlePlay.UISmallMap.Open();
				 }
			}
		}
		
		/// <summary>
		/// Passing true makes the next activity response open the main panel through the first-open
		/// path.
		/// </summary>
		public void SetDataInit(bool isInit)
		{
			IsDataInit = isInit;
		}
		
		void SetAutoEnter(bool bAutoEnter)
		{
			m_bAutoEnter = bAutoEnter;
		}
		
		
		
		/// <summary>
		/// Stores the status, then chooses panels. Ready opens the fight panel and fills it only if
		/// it was not already showing. Battle opens it if needed and always refreshes its data.
		/// Result opens the result panel without data. NotOpen or any other value changes no panel.
		/// </summary>
		void ChangeCurScrambleForTreasureStatus(ERaidersLostArkStatus status)
		{
			CurRaidersLostArkInfo.ChangeCurState(status);
			switch(status)
			{
				case ERaidersLostArkStatus.Ready:
				   if(!CUiRaidersLostArkFightLogic.IsShowing)
				   {
				       CUiRaidersLostArkFightLogic.Open();
				       CUiRaidersLostArkFightLogic.SetData(CurRaidersLostArkInfo);
				   }
				break;
				case ERaidersLostArkStatus.Battle:
				if(!CUiRaidersLostArkFightLogic.IsShowing)
				    CUiRaidersLostArkFightLogic.Open();
				   CUiRaidersLostArkFightLogic.SetData(CurRaidersLostArkInfo);
				break;
				case ERaidersLostArkStatus.Result:
					if(!CUiRaidersLostArkResultLogic.IsShowing)
                        CUiRaidersLostArkResultLogic.Open();
				break;
			    case ERaidersLostArkStatus.NotOpen:
				break;
			}
		}
		
		/// <summary>
		/// Closes the prompt before sending the enter request. It is also passed to the team logic
		/// as its continuation.
		/// </summary>
		private void OnOk()
		{
			MoudlePlay.UiMessageBoxLogic.Close();
			CEnterRaidersLostArkWorldMsg2661();
		}
		
		private void OnCancle()
		{
			MoudlePlay.UiMessageBoxLogic.Close();
		}
		
		/// <summary>
		/// The events are plain delegate fields, and each handler checks for null before invoking,
		/// so having no subscriber is allowed.
		/// </summary>
		public delegate void DelegateStartSignRaidersLostArkResult(bool result, int beginPlayTime);
		public DelegateStartSignRaidersLostArkResult			EventStartSignRaidersLostArkResult;
		
		//activity的参数
		public delegate void DelegateRaidersLostArkBattle();
		public DelegateRaidersLostArkBattle           EventRaidersLostArkBattle;
		
		//变换阵营时间
		public delegate void DelegateChangeCampTime();
		public DelegateChangeCampTime 			EventChangeCampTime;
		
		public delegate void DelegateBattleStateChange();
		public DelegateBattleStateChange         EventBattleStateChange;

        public delegate void DelegateUpStairTips();
		public DelegateUpStairTips				EventUpStairTips;

		public System.Action					EventRankTreasureUpdate;
		public System.Action                     EventUpdateAutoEnter;
		
		/// <summary>
		/// Rank snapshot rebuilt in full from each rank message. The list is emptied and refilled
		/// with the message's entries in order, and the player's own rank is replaced.
		/// </summary>
		public class CTreasureRankInfo
		{
			
			private List<RaidersLostArkRank>     m_LtRaidersLostArkRanks;
			public List<RaidersLostArkRank>      LtRaidersLostArkRanks
			                               {
			                                   get
			                                   {
			                                       if( m_LtRaidersLostArkRanks == null)
			                                       {
			                                           m_LtRaidersLostArkRanks = new List<RaidersLostArkRank>();
			                                       }
			                                       return m_LtRaidersLostArkRanks;
			                                   }
			                               }
			
			private RaidersLostArkRank          m_mySelfRaidersLostArkRanks;
			public RaidersLostArkRank           MySelfRaidersLostArkRank
			                               {
			                                   get
			                                   {
													if( m_mySelfRaidersLostArkRanks == null)
			                                       {
			                                           m_mySelfRaidersLostArkRanks = new RaidersLostArkRank();
			                                       }
			                                       return m_mySelfRaidersLostArkRanks;
			                                   }
			                               }
			
			/// <summary>
			/// Release nulls only the list, and the getter rebuilds it empty on next read.
			/// </summary>
			public CTreasureRankInfo()
			{
				Release();
		    }

			public void Release()
			{
			    m_LtRaidersLostArkRanks = null;
			}
			
			public void SetUp(SRaidersLostArkRankTopMsg2633 msg)
			{
				if(LtRaidersLostArkRanks.Count > 0)
				{
					LtRaidersLostArkRanks.Clear();
				}
				if(msg.rankInfo != null && msg.rankInfo.Count > 0)
				{
					for(int i = 0; i < msg.rankInfo.Count; i++)
					{
						LtRaidersLostArkRanks.Add(msg.rankInfo[i]);
					}
				}
				// A null myRank leaves the field null, so MySelfRaidersLostArkRank then returns a
				// new empty rank rather than null.
				m_mySelfRaidersLostArkRanks = msg.myRank;
			}
			
		}	

	}     
}
