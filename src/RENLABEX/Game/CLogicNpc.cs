/*
 * Coordinates the player's interaction with NPCs: it tracks which NPC sprites are inside the
 * service range, picks one when the player taps an NPC or asks through the task bar, and starts
 * that NPC's services or task dialogue. Create subscribes to tap and sprite-removal events and
 * registers server message callbacks, and Release undoes each of them. Per-sprite service controls
 * are built from template data in InitNpcService and filled by server replies routed in
 * HandleSNpcServiceInfoResultMsg. Service creation is gated by configured dates, weekdays, hours
 * and union level. Starting a service blocks talk on every NPC until its stop event arrives.
 */
using System.Collections.Generic;

using LiteCommon;
using LiteExtra;

using RENLABEX.Data;
using RENLABEX.Game.Manager;
using RENLABEX.Net;
using RENLABEX.Ui;
using System;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
	public class CLogicNpc : CLogicBase
	{
		public delegate void DelegateServiceRangeNpcCountChange(int nCount);
		
		/// <summary>
		/// Raised from AddServiceRange with the list count after the add; EventRemoveNpcCountChange
		/// below is raised from RemoveServiceRange with the count after the removal.
		/// </summary>
		public DelegateServiceRangeNpcCountChange EventServiceRangeNpcCountChange;
		public DelegateServiceRangeNpcCountChange EventRemoveNpcCountChange;
		public delegate void DelegateResponseAntique();

        /// <summary>
        /// Raised after each antique sell reply has been applied to the window control, so
        /// listeners can read GetNpcDealList and GetNpcSellRecordList.
        /// </summary>
        public DelegateResponseAntique EventResponseAntique;


        private CMoudlePlay m_aMoudlePlay;
		
		private RENLABEX.Ui.UiNpcServiceLogic m_aNpcServiceLogic;
		
		private RENLABEX.Ui.UiTaskDetialLogic m_aTaskDetial;
		
		private RENLABEX.Ui.UiInRangeNpcListLogic m_aNpcList;
		
		/// <summary>
		/// Created lazily on the first antique sell reply and stays null before it, which is why
		/// both list getters can return null.
		/// </summary>
		private CNpcServiceWindowControl m_NpcServiceWinddowControl;
		
		/// <summary>
		/// 在范围内的Npc列表
		/// </summary>
		public List<CNpcSprite> m_ltInColliderNpc = new List<CNpcSprite>();
		
		/// <summary>
		/// Keyed by sprite id (SpriteId, not template id); entries are added in InitNpcService and
		/// dropped in ClearNpcService only when the control's Close succeeds.
		/// </summary>
		private Dictionary<int, CNpcServiceControl> m_dicNpcServiceControl;
        /// <summary>
        /// Holds at most one standalone service that is waiting for its info reply; a second call
        /// before the reply replaces it.
        /// </summary>
        private CNpcServiceBase aNpcSellAntiqueService;

        public CLogicNpc(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		
		/// <summary>
		/// Subscribes to World only if it exists at this point, so a World assigned later never
		/// reports removed sprites to this object.
		/// </summary>
		public override void Create()
		{
			base.Create();
			
			// 监听点击
			m_aMoudlePlay.EventTapPlayer += HandleTapPlayer;
			
			// 监听移除头顶NPC信息
			if (null != m_aMoudlePlay.World)
			{
				m_aMoudlePlay.World.EventRemoveHeadInfo += OnRemoveNpcSprite;
			}
			
			//-- NPC服务界面逻辑
			m_aNpcServiceLogic = new RENLABEX.Ui.UiNpcServiceLogic(m_aMoudlePlay);
			m_aTaskDetial = new RENLABEX.Ui.UiTaskDetialLogic(m_aMoudlePlay);
			m_aNpcList = new RENLABEX.Ui.UiInRangeNpcListLogic(m_aMoudlePlay);
			
			m_dicNpcServiceControl = new Dictionary<int, CNpcServiceControl>();

            // Each registration here has a matching unregister at the end of Release; the handlers
            // must not outlive this object.
            ATPackage.Instance.RegistResponseCallback<message.SNpcServiceInfoResultMsg572>((int)ProtocolId.Server.SNpcServiceInfoResultMsg572, HandleSNpcServiceInfoResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.SResponseAntiqueSellMsg576>((int)ProtocolId.Server.SResponseAntiqueSellMsg576, HandleSResponseAntiqueSellMsg);
            ATPackage.Instance.RegistResponseCallback<message.SSendNPCPosMsg664>((int)ProtocolId.Server.SSendNPCPosMsg664, HandleCurrentWorldNpcPos);

        }

		public override void Release()
		{
			if (null != m_aMoudlePlay)
			{
				if (null != m_aMoudlePlay.EventTapPlayer)
				{
					m_aMoudlePlay.EventTapPlayer -= HandleTapPlayer;
				}

                if (m_aMoudlePlay.World != null)
                {
                    if (m_aMoudlePlay.World.EventRemoveHeadInfo != null)
                    {
                        m_aMoudlePlay.World.EventRemoveHeadInfo -= OnRemoveNpcSprite;
                    }
                }
			}
			
			if (null != m_aNpcServiceLogic)
			{
				m_aNpcServiceLogic.Close();
				m_aNpcServiceLogic = null;
			}
			
			if (null != m_aTaskDetial)
			{
				m_aTaskDetial.Close();
				m_aTaskDetial = null;
			}
			
			if (null != m_aNpcList)
			{
				m_aNpcList.Close();
				m_aNpcList = null;
			}

			m_aApplyTask = null;
			
			if (null != m_dicNpcServiceControl)
			{
				// 必须复制
				List<int> ltNpcIds = new List<int>(m_dicNpcServiceControl.Keys);
				
				if (null != ltNpcIds)
				{
					// Iterates a copy of the keys because ClearNpcService removes entries, and
					// changing a Dictionary while enumerating its Keys throws.
					for (int i = 0; i < ltNpcIds.Count; i++)
					{
						ClearNpcService(ltNpcIds[i]);
					}
				}
			}
			
			// The start and stop handlers are removed before StopService, so this stop does not go
			// through OnNpcStopService and EventStopNpcService is not raised by it.
			if (null != m_aCurServiceNpc)
			{
				if (null != m_aCurServiceNpc.EventStopService)
				{
					m_aCurServiceNpc.EventStopService -= OnNpcStopService;
				}

                if (null != m_aCurServiceNpc.EventStartService)
                {
                    m_aCurServiceNpc.EventStartService -= OnNpcServiceStart;
                }
				
				m_aCurServiceNpc.StopService();
				m_aCurServiceNpc = null;
			}

            ATPackage.Instance.UnregistResponseCallBack<message.SNpcServiceInfoResultMsg572>((int)ProtocolId.Server.SNpcServiceInfoResultMsg572, HandleSNpcServiceInfoResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseAntiqueSellMsg576>((int)ProtocolId.Server.SResponseAntiqueSellMsg576, HandleSResponseAntiqueSellMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendNPCPosMsg664>((int)ProtocolId.Server.SSendNPCPosMsg664, HandleCurrentWorldNpcPos);
			
			base.Release ();
		}

        /// <summary>
        /// First tries an existing service control for the sprite and sends through its matching
        /// service; otherwise builds a standalone service without a sprite and waits for its reply
        /// in HandleTempSNpcServiceInfoResultMsg.
        /// </summary>
        public void CreateNpcSellAntiqueService(int nNpcId, int sellAntiqueServiceid, bool bNpcIdAndWorldId = false)
        {
			if (m_aMoudlePlay != null)
			{
                int nRedbagNpcId = nNpcId;
				// With the flag set, the sprite id is rebuilt from the last four digits: nNpcId
				// 12345678 gives 12345678 % 10000 = 5678, so 38005678 is looked up. The fallback
				// below still uses the unmodified nNpcId.
				if(bNpcIdAndWorldId){
					nRedbagNpcId = 38000000 + nNpcId % 10000;
				}
				CNpcSprite aNpcSprite = m_aMoudlePlay.World.GetNpcSprite(nRedbagNpcId);
				if (aNpcSprite != null)
				{
                    CNpcServiceControl aNpcServiceControl = GetNpcServiceControl(aNpcSprite.SpriteId);
                    if (aNpcServiceControl != null)
                    {
                        CNpcServiceBase aNpcService = aNpcServiceControl.FindID(sellAntiqueServiceid);
                        if (aNpcService != null)
                        {
                            aNpcService.SendNpcServiceMsg(m_aMoudlePlay.Master.NetGame);
                            return;
                        }
                    }
				}
			}

            // Reached only when no ready service was found; a zero NPC id or service id is logged
            // and ignored.
            if (nNpcId == 0 || sellAntiqueServiceid == 0) {
                BLog.E("NPC服务错误  NPCID" + nNpcId + " sellAntiqueServiceid = " + sellAntiqueServiceid);
                return;
            }

            aNpcSellAntiqueService = CreateNpcService(sellAntiqueServiceid, null);

            if (aNpcSellAntiqueService == null) return;

            aNpcSellAntiqueService.SetNPCId(nNpcId);

            // A temporary callback for the same reply id; it unregisters itself on the first reply
            // it receives.
            ATPackage.Instance.RegistResponseCallback<message.SNpcServiceInfoResultMsg572>((int)ProtocolId.Server.SNpcServiceInfoResultMsg572, HandleTempSNpcServiceInfoResultMsg);
            aNpcSellAntiqueService.SendNpcServiceMsg(m_aMoudlePlay.Master.NetGame);          
        }

        /// <summary>
        /// Applies the reply to the pending standalone service, runs both HandleNpcService
        /// overloads, then clears the field so a later reply is ignored.
        /// </summary>
        private void HandleTempSNpcServiceInfoResultMsg(message.SNpcServiceInfoResultMsg572 obj) {
            if (aNpcSellAntiqueService == null) return;
            ATPackage.Instance.UnregistResponseCallBack<message.SNpcServiceInfoResultMsg572>((int)ProtocolId.Server.SNpcServiceInfoResultMsg572, HandleTempSNpcServiceInfoResultMsg);
            this.aNpcSellAntiqueService.UpdateService(obj);
            this.aNpcSellAntiqueService.HandleNpcService(m_aMoudlePlay);
            this.aNpcSellAntiqueService.HandleNpcService(m_aMoudlePlay, obj);

            this.aNpcSellAntiqueService = null;
        }

        /// <summary>
        /// Returns the control's own list, not a copy, or null before any antique sell reply has
        /// arrived.
        /// </summary>
        public List<CNpcServiceWindowControl.NpcServiceWindow> GetNpcDealList()
		{
			if (m_NpcServiceWinddowControl == null)	return null;
			
			return m_NpcServiceWinddowControl.m_ltNpcService;
		}
		
		public List<CNpcServiceWindowControl.SellRecord> GetNpcSellRecordList()
		{
			if (m_NpcServiceWinddowControl == null)	return null;
			
			return m_NpcServiceWinddowControl.m_ltSellRecord;
		}
		
		/// <summary>
		/// Routes the reply by its npcSpriteId to that sprite's control; replies for sprites with
		/// no control are dropped.
		/// </summary>
		private void HandleSNpcServiceInfoResultMsg( message.SNpcServiceInfoResultMsg572 _GameData)
		{
			if (m_dicNpcServiceControl.ContainsKey(_GameData.npcSpriteId))
			{
				m_dicNpcServiceControl[_GameData.npcSpriteId].UpdateService(_GameData, m_aMoudlePlay);
			}
		}

		/// <summary>
		/// Any exception while applying the reply is caught and only its stack trace is logged, and
		/// EventResponseAntique is then skipped.
		/// </summary>
		private void HandleSResponseAntiqueSellMsg(message.SResponseAntiqueSellMsg576 _GameData)
		{
			try {
				if (m_NpcServiceWinddowControl == null) {
					m_NpcServiceWinddowControl = new CNpcServiceWindowControl (this);
				}
				
				m_NpcServiceWinddowControl.SetUp (_GameData);
				
				if (null != EventResponseAntique) {
					EventResponseAntique ();
				}
			} catch (Exception ex) {
				BLog.E(ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Sends an empty request; the answer arrives in HandleSResponseAntiqueSellMsg.
		/// </summary>
		public void SendCRequestAntiqueSellMsg()
		{
			message.CRequestAntiqueSellMsg575 data = new message.CRequestAntiqueSellMsg575();
			ATPackage.Instance.SendToServer(data, m_aMoudlePlay.Master.NetGame);
		}
		
		/// <summary>
		/// 清理Npc服务
		/// </summary>
		private void ClearNpcService(int npcId)
		{
			// When the control's Close returns false the entry stays in the dictionary, so a later
			// call can try again.
			if (m_dicNpcServiceControl.ContainsKey(npcId))
			{
				if (m_dicNpcServiceControl[npcId].Close())
				{
					m_dicNpcServiceControl.Remove(npcId);
				}
			}
		}
		
		/// <summary>
		/// 初始化Npc服务
		/// </summary>
		private void InitNpcService(CNpcSprite aNpcSprite)
		{
			// The control is created once per sprite id, but its services are rebuilt from the
			// template's service list on every call.
			if (null != aNpcSprite)
			{
				if (false == m_dicNpcServiceControl.ContainsKey(aNpcSprite.SpriteId))
				{
					m_dicNpcServiceControl.Add(aNpcSprite.SpriteId, new CNpcServiceControl(aNpcSprite));
				}
				
				m_dicNpcServiceControl[aNpcSprite.SpriteId].UpdateAllService(aNpcSprite.TemplateData.ltService, this);
			}
		}
		
		/// <summary>
		/// Returns null if the id is not in the NpcServiceData table, if the service is outside its
		/// open time, if the union level limit fails, or if its type matches no case below.
		/// </summary>
		public CNpcServiceBase CreateNpcService(int ServiceId, CNpcSprite aNpcSprite)
		{
			NpcServiceData aNpcServiceData = null;
			
			if (false == AData<NpcServiceData>.Dict.TryGetValue(ServiceId, out aNpcServiceData))
			{
				return null;
			}
			
			if (false == CheckServiceIsOpenTime(aNpcServiceData))
			{
				return null;
			}
			if ( false == CheckServiceUnionLevelLimit(aNpcServiceData))
			{
				return null;
			}
			
			CNpcServiceBase aNpcService = null;
			switch (aNpcServiceData.nType)
			{
			case NpcServiceType.Sell:
			{
				aNpcService = new CNpcSellService(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.Buy:
			{
				aNpcService = new CNpcBuyService(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.Friends:
			{
				aNpcService = new CNpcFriendsService(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.BuyAntique:
			{
				aNpcService = new CNpcSellAntiqueService(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.SellAntique:
			{
				aNpcService = new CNpcBuyAntiqueService(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.OwnTradeUnion:
			{
				aNpcService = new CNpcOwnTradeUnion(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.FriendTradeUnion:
			{
				aNpcService = new CNpcFriendTradeUnion(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.EnemyTradeUnion:
			{
				aNpcService = new CNpcEnemyTradeUnion(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.Sworn:
			{
				aNpcService = new CNpcSwornServer(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.UnioinOrder:
			{
				aNpcService = new CNpcUnionOrderServer(aNpcServiceData, aNpcSprite);
				break;
			}
			case NpcServiceType.UnionEscort:
			{
				aNpcService = new CNpcUnionStartEscort(aNpcServiceData, aNpcSprite);
				break;
			}
			default:
				break;
			}
			
			return aNpcService;
		}
		/// <summary>
		/// A limit of 0 or less means no limit. Otherwise the player must be in a union whose level
		/// reaches the limit: limit 3 with level 2 fails, level 3 passes.
		/// </summary>
		private bool CheckServiceUnionLevelLimit(NpcServiceData serviceData)
		{
			if (serviceData.unionLevel_Limit <= 0) {
				return true;
			}

			if(!m_aMoudlePlay.LogicUnion.InUnion()){
				return false;
			}
			
			if (m_aMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl < serviceData.unionLevel_Limit) {
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// 检查是否开启服务
		/// </summary>
		private bool CheckServiceIsOpenTime(NpcServiceData serviceData)
		{
			// Three gates must all pass in order: a date range, a weekday and an hour range. A
			// null date or hour array leaves that gate open.
			if (false == serviceData.CheckTime)
			{
				return true;
			}
			
			// 判断日期范围
			bool bDateIsOpen = false;
			
			// The same server time is kept as an int to compare with date ranges and as a DateTime
			// to build today's hour bounds.
			int timeNow = Convert.ToInt32(m_aMoudlePlay.Master.CurServerTime);
			DateTime dateTimeNow = CTools.ConvertIntDateTime((int)m_aMoudlePlay.Master.CurServerTime);
			
			if (null != serviceData.service_date)
			{
				// Any one matching range opens the date gate; both ends are inclusive after
				// conversion through CTools.ConvertDateTimeInt.
				for (int i = 0; i < serviceData.service_date.Length; ++i)
				{
					DateTime stratDateTime = Convert.ToDateTime(serviceData.service_date[i].strOpenTime);
					DateTime endDateTime = Convert.ToDateTime(serviceData.service_date[i].strEndTime);
					int startTimeInt = CTools.ConvertDateTimeInt(stratDateTime);
					int endTimeInt = CTools.ConvertDateTimeInt(endDateTime);
					if (timeNow >= startTimeInt && timeNow <= endTimeInt)
					{
						bDateIsOpen = true;
						break;
					}
				}
			}
			else
			{
				bDateIsOpen = true;
			}
			
			if (!bDateIsOpen)
			{
				return false;
			}
			
			
			// 判断周
			bool bWeekOpen = false;
			
			// Each entry is compared with LogicActivity.GetCurrentDayOfWeek; the first match or an
			// 8 ends the loop.
			for (int i = 0; i < serviceData.service_week.Length; ++i)
			{
				// 每天
				if (serviceData.service_week[i] == 8)
				{
					bWeekOpen = true;
					break;
				}

				if (serviceData.service_week[i] == m_aMoudlePlay.LogicActivity.GetCurrentDayOfWeek())
				{
					bWeekOpen = true;
					break;
				}
			}
			
			if (!bWeekOpen)
			{
				return false;
			}
			
			
			// 判断小时
			bool bTimeOpen = false;
			
			if (null != serviceData.service_time)
			{
				for (int i = 0; i < serviceData.service_time.Length; ++i)
				{
					// Each hour bound is placed on today's date, so open "10:00" and end "12:00"
					// with a server time of 11:30 passes, and 12:00 itself still passes because
					// both ends are inclusive.
					DateTime stratDateTime = DateTime.Parse(dateTimeNow.ToShortDateString() + " " + serviceData.service_time[i].strOpenTime);
					DateTime endDateTime = DateTime.Parse(dateTimeNow.ToShortDateString() + " " + serviceData.service_time[i].strEndTime);
					if (dateTimeNow >= stratDateTime && dateTimeNow <= endDateTime)
					{
						bTimeOpen = true;
						break;
					}
				}
			}
			else
			{
				bTimeOpen = true;
			}
			
			if (!bTimeOpen)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns null when the sprite has no control yet, that is, before NpcTask has run
		/// InitNpcService for it.
		/// </summary>
		public CNpcServiceControl GetNpcServiceControl(int id)
		{
			if (m_dicNpcServiceControl.ContainsKey(id))
			{
				return m_dicNpcServiceControl[id];
			}
			return null;
		}
		
		/// <summary>
		/// 发直播Npc的位置
		/// </summary>
		public void SendCurrentWorldNpcPos(int nNpcId , int nGroup = 0)
		{
			// The reply is handled by HandleCurrentWorldNpcPos.
			message.CRequestNPCPosMsg663 data = new message.CRequestNPCPosMsg663();
			data.npcModelId = nNpcId;
			data.groupId = nGroup;
			ATPackage.Instance.SendToServer(data, m_aMoudlePlay.Master.NetGame);
		}
		
		/// <summary>
		/// 处理当前世界NPC
		/// </summary>
		/// <param name="msg">Message.</param>
		private void HandleCurrentWorldNpcPos (message.SSendNPCPosMsg664 msg)
		{
			// Forwards the reply without delay to the dispatcher's Function_GetNpcPosition
			// listeners, passing npcId as the extra argument.
			Singleton<MessageDispatcher>.Instance.DispatchMessage((int)E_DISPATCHMSG.Function_GetNpcPosition, msg, 0.0f, msg.npcId);
		}
		
		/// <summary>
		/// Taps on non-NPC sprites are ignored; an NPC tap goes through GetNpcService with the
		/// range check on.
		/// </summary>
		private void HandleTapPlayer(CSprite aSprite)
		{
			if (aSprite.SpriteType == CSprite.ESpriteType.Npc)
			{
				this.GetNpcService(aSprite as CNpcSprite);
			}
		}
		
		/// <summary>
		/// Drops the service control of an NPC whose sprite has left the world.
		/// </summary>
		private void OnRemoveNpcSprite(CSprite aSprite)
		{
			if (aSprite.SpriteType == CSprite.ESpriteType.Npc)
			{
				ClearNpcService(aSprite.SpriteId);
			}
		}
		
		/// <summary>
		/// npc进入服务范围
		/// </summary>
		public void AddServiceRange(CNpcSprite aNpcSprite)
		{
			// No duplicate check is made, so a sprite added twice is counted twice.
			if (null == m_ltInColliderNpc)
			{
				return;
			}
			
			m_ltInColliderNpc.Add(aNpcSprite);
			
			if (null != EventServiceRangeNpcCountChange)
			{
				EventServiceRangeNpcCountChange(m_ltInColliderNpc.Count);
			}
		}
		
		/// <summary>
		/// npc离开服务范围
		/// </summary>
		public void RemoveServiceRange(CNpcSprite aNpcSprite)
		{
			if (null == m_ltInColliderNpc)
			{
				return;
			}
			
			// List.Remove removes only the first occurrence, and the event is raised even when the
			// sprite was not in the list.
			m_ltInColliderNpc.Remove(aNpcSprite);
			
			if (null != EventRemoveNpcCountChange)
			{
				EventRemoveNpcCountChange(m_ltInColliderNpc.Count);
			}
		}
		
		/// <summary>
		/// 服务范围内是否有NPC
		/// </summary>
		public bool HaveNpcInServiceRange()
		{
			if (null == m_ltInColliderNpc)
			{
				return false;
			}
			
			return (m_ltInColliderNpc.Count > 0);
		}
		
		/// <summary>
		/// 服务范围内的NPC列表
		/// </summary>
		public CNpcSprite[] GetInServiceRangeNpcList()
		{
			if (null == m_ltInColliderNpc)
			{
				return null;
			}
			
			// A snapshot array, so callers can iterate while sprites enter or leave range.
			return m_ltInColliderNpc.ToArray();
		}

        /// <summary>
        /// Set by GetNpcService and consumed in OnNpcServiceStart, which chooses between the task
        /// dialogue and the service panel with it.
        /// </summary>
        private CTaskInfo m_aApplyTask = null;
		#region 服务
		/// <summary>
		/// 任务栏，Npc头顶点击开启Npc服务,默认需要检查npc是否在范围内，目前只限制了点击头顶才能触发npc逻辑
		/// </summary>
		public void GetNpcService(CNpcSprite aNpc = null , CTaskInfo aTaskInfo = null , bool bCheckInRange = true)
		{
			// While a union invasion is active, no NPC service can start; a notice is shown
			// instead.
			if (this.m_aMoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
			{
				this.m_aMoudlePlay.ShowNotice (90161491, 0);
				return;
			}
			
			CNpcSprite npcSprite = null;
			// The match is by template id, so the tapped NPC passes when any in-range sprite
			// shares its template.
			if (bCheckInRange) {
				// 1. 判断选择的npc是否在范围内
				if (aNpc != null) {
					for (int i = 0; i < m_ltInColliderNpc.Count; ++i) {
						if (null != m_ltInColliderNpc [i].TemplateData && m_ltInColliderNpc[i].TemplateData.iId == aNpc.TemplateData.iId) {
							npcSprite = aNpc;
							break;
						}
					}
				}
			} else {
				npcSprite = aNpc;
			}
            // Stored even when no NPC is chosen below, so it remains set until the next call.
            m_aApplyTask = aTaskInfo;

			// Fallback order: the first in-range NPC whose task icon type is 1, then one with type
			// 2, then the only NPC in range; with several and neither type, a selection list is
			// opened and no service starts here.
			if (null == npcSprite)
			{
				if (null == m_ltInColliderNpc || m_ltInColliderNpc.Count <= 0)
				{
					return;
				}
				
				// 2.选择范围内可提交任务或可受任务的npc
				bool getAced = false;
				bool getCanSubmit = false;

				for (int i = 0; i < m_ltInColliderNpc.Count; ++i)
				{
					if (null != m_ltInColliderNpc [i].TemplateData && m_aMoudlePlay.LogicTask.GetTaskIconType (m_ltInColliderNpc [i].TemplateData.iId) == 1) {
						getAced = true;

						npcSprite = m_ltInColliderNpc [i];
						break;
					}
				}

				if (!getAced) {
					for (int i = 0; i < m_ltInColliderNpc.Count; ++i) {
						if (null != m_ltInColliderNpc [i].TemplateData && m_aMoudlePlay.LogicTask.GetTaskIconType (m_ltInColliderNpc [i].TemplateData.iId) == 2) {
							getCanSubmit = true;

							npcSprite = m_ltInColliderNpc [i];
							break;
						}
					}

					if(!getCanSubmit){
						if (m_ltInColliderNpc.Count == 1) {
							npcSprite = m_ltInColliderNpc [0] as CNpcSprite;
						} else {
							if (null != m_aMoudlePlay) {
								m_aMoudlePlay.NpcTaskListLogic.Open (new List<CSprite> (m_ltInColliderNpc.ToArray ()), CSprite.ESpriteType.Npc);
							} else {
								npcSprite = m_ltInColliderNpc [0] as CNpcSprite;
							}
						}
					}
				}
			}
			if (null != npcSprite) {
				NpcTask (npcSprite);
			}
		}

        /// <summary>
        /// Order matters: the aim is locked, the control is built, the service is applied, then
        /// OnNpcServiceStart is attached to receive the start.
        /// </summary>
        public void NpcTask(CNpcSprite aNpc)
        {
            if (aNpc != null)
            {
                if (this.m_aMoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
                {
                    this.m_aMoudlePlay.ShowNotice(90161491, 0);
                    return;
                }

                m_aMoudlePlay.InteractionAimLogic.AimBlock = true;
                m_aMoudlePlay.InteractionAimLogic.Aim = aNpc;

                InitNpcService(aNpc);
                aNpc.ApplyService();
                // OnNpcServiceStart detaches itself, so each NpcTask call handles one start of
                // this sprite.
                aNpc.EventStartService += OnNpcServiceStart;
            }
        }
		#endregion
		
		/// <summary>
		/// Has no effect when nothing is being served; the stop normally reaches OnNpcStopService
		/// through the sprite's event.
		/// </summary>
		public void StopNpcService()
		{
			if (m_aCurServiceNpc != null)
			{
				m_aCurServiceNpc.StopService();
			}
		}
		
		private CNpcSprite m_aCurServiceNpc;
		
		public CNpcSprite CurServiceNpc		{			get			{				return m_aCurServiceNpc;			}		}
		
		public delegate void DelegateStartNpcService();		public DelegateStartNpcService EventStartNpcService;
		
		public delegate void DelegateStopNpcService();		public DelegateStopNpcService EventStopNpcService;
		
		/// <summary>
		/// Blocks talk on all NPCs, stops any other NPC still serving, and records this one as
		/// current before opening the service panel or the task dialogue.
		/// </summary>
		private void OnNpcServiceStart(CNpcSprite aNpcSprite)
		{
			if (null == aNpcSprite)
			{
				return;
			}
			
			aNpcSprite.EventStartService -= OnNpcServiceStart;
			
			BlockNpcTalk(true);
			
			if (null != m_aCurServiceNpc)
			{
				// Re-applying the same NPC does not stop it.
				if (m_aCurServiceNpc != aNpcSprite)
				{
					m_aCurServiceNpc.StopService();
				}
			}
			
			// 记录当前正在服务对象
			m_aCurServiceNpc = aNpcSprite;
			
			aNpcSprite.EventStopService += OnNpcStopService;
			
			// Without a pending task the service panel opens for the NPC's template id and sprite
			// id; with one, the task dialogue opens directly and the task is cleared.
			if (m_aApplyTask == null) {//非任务栏进入
				if (m_aNpcServiceLogic == null) {
					m_aNpcServiceLogic = new RENLABEX.Ui.UiNpcServiceLogic (m_aMoudlePlay);
				}
				m_aNpcServiceLogic.Open (aNpcSprite.TemplateData.iId , aNpcSprite.SpriteId);
			} else {
				OpenTaskTalk (m_aApplyTask,true);
				m_aApplyTask = null;
			}
			
			if (null != EventStartNpcService)
			{
				EventStartNpcService();
			}
		}
		
		/// <summary>
		/// Undoes OnNpcServiceStart: closes the task detail and service panels if showing, clears
		/// the current NPC and unblocks talk.
		/// </summary>
		private void OnNpcStopService(CNpcSprite aNpcSprite)
		{			
			aNpcSprite.EventStopService -= OnNpcStopService;
			
			if (null != m_aTaskDetial && m_aTaskDetial.IsShowing)
			{
				m_aTaskDetial.Close();
			}
			
			if (null != m_aNpcServiceLogic && m_aNpcServiceLogic.IsShowing)
			{
				m_aNpcServiceLogic.Close();
			}
			
			m_aCurServiceNpc = null;
			
			BlockNpcTalk(false);
			
			if (null != EventStopNpcService)
			{
				EventStopNpcService();
			}
		}
		
		public bool BlockTalk { get; set; }

        /// <summary>
        /// Stores the flag and pushes it to every NPC sprite in the world, skipping null entries
        /// and non-NPC sprites.
        /// </summary>
        public void BlockNpcTalk(bool block) {
			BlockTalk = block;
			List<CSprite> ltSprite = m_aMoudlePlay.World.SpriteList;
			if( ltSprite != null && ltSprite.Count > 0){
				for(int i = 0 ; i < ltSprite.Count ; ++i){
					if(ltSprite[i] == null){
						continue;
					}
					if (ltSprite[i].SpriteType == CSprite.ESpriteType.Npc){
						(ltSprite[i] as CNpcSprite).BlockTalk(block);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds one confirm action that queues an accept or submit dialogue popup by task status,
		/// or shows a notice for any other status.
		/// </summary>
		public void OpenTaskTalk(CTaskInfo aTaskInfo , bool bDirect=false)
		{
			if (null == aTaskInfo)
			{
				return;
			}
			
			// Handing counts as submittable only when the task's success target is DirectSubmit.
			UiTaskDetialLogic.DelegateSure delegateSure = delegate()
			{
				if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
				{
					PopupDialogue popupDialogue = new PopupDialogue();
					popupDialogue.nTaskId = aTaskInfo.nTaskId;
					popupDialogue.aTalkType = UiNpcTalkLogic.E_TalkType.Accept;
					
					popupDialogue.m_ePopupType = E_Popup.Dialogue;
					PopupManager.aPopupManager.AddTask(popupDialogue);
				}
				else if (aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
				{
					PopupDialogue popupDialogue = new PopupDialogue();
					popupDialogue.nTaskId = aTaskInfo.nTaskId;
					popupDialogue.aTalkType = UiNpcTalkLogic.E_TalkType.Submit;
					
					popupDialogue.m_ePopupType = E_Popup.Dialogue;
					PopupManager.aPopupManager.AddTask(popupDialogue);
				}
				else if (aTaskInfo.eStatus == E_TaskStatus.Handing && aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.DirectSubmit)
				{
					PopupDialogue popupDialogue = new PopupDialogue();
					popupDialogue.nTaskId = aTaskInfo.nTaskId;
					popupDialogue.aTalkType = UiNpcTalkLogic.E_TalkType.Submit;
						
					popupDialogue.m_ePopupType = E_Popup.Dialogue;
					PopupManager.aPopupManager.AddTask(popupDialogue);
				}
				else
				{
					m_aMoudlePlay.ShowNotice (90091082, 0);
				}
				
			};
			// With bDirect, or for a task that can be submitted now, the action runs at once; any
			// other status opens the task detail window with the action as its confirm callback.
			if (bDirect) {
				delegateSure();
			}else{
				if (aTaskInfo.eStatus != E_TaskStatus.CanSubmit)
				{
					if (aTaskInfo.eStatus == E_TaskStatus.Handing && aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.DirectSubmit)
					{
						delegateSure();
					}
					else
					{
						// If the task detail logic has been released, nothing is shown.
						if (m_aTaskDetial != null)
						{
							m_aTaskDetial.EventSure = delegateSure;
						
							m_aTaskDetial.Open(aTaskInfo.nTaskId);
						}
					}
				}
				else
				{
					delegateSure();
				}
			}
		}
	}
}
