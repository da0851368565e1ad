/*
 * Client-side controller for escorting a cart. The constructor registers a handler for each server
 * reply, and Release removes the same handlers and resets the state. Public methods send requests
 * through ATPackage. Handlers update the shared state: SelfDartCarInfo, the escort state, the
 * player's escort state, the service info and the robber and reward lists. Most of these changes
 * are broadcast through MessageDispatcher so the UI can refresh. An escort runs from
 * HandleStartTheDart, which sets Escorting, to HandleDartEndReward or HandleEscortFail, which
 * reset it to None. Update must be called every frame: while escorting it sends the delivery
 * request near the drop-off point and starts or stops a repeating far-away notice.
 */
using System.Collections.Generic;
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Map;
using RENLABEX.Ui;
using RENLABEX.Net;
using message;

using AD = LiteExtra.AData<RENLABEX.Data.DartCarData>;

namespace RENLABEX.Game
{
    public class CUnionEscort
    {
        #region Data
        /// <summary>
        /// Created by HandleStartTheDart and set to null when the escort ends, fails or is
        /// released. It is the payload of every state-update dispatch, so listeners can receive
        /// null.
        /// </summary>
        public DartCar SelfDartCarInfo;
		/// <summary>
		/// Replaced as a whole by the 1477 reply and changed in place by the 1055 reply.
		/// </summary>
		private DartCarServiceInfo m_aDartCarServiceInfo;
		public DartCarServiceInfo CurDartCarServiceInfo
		{
			get { return m_aDartCarServiceInfo; }
			set { m_aDartCarServiceInfo = value; }
		}
		/// <summary>
		/// Only HandleStartTheDart sets Escorting. The fail handler, the reward handler, Release
		/// and ReconnectSuccess reset it to None. Outside code can only read it.
		/// </summary>
		private EscortState _currentEscortState = EscortState.None;
		public EscortState CurrentEscortState
		{
			get { return _currentEscortState; }
		}
		public bool IsDoingEscort()
		{
			return _currentEscortState == EscortState.Escorting; 
		}

        private EscortPlayerState _selfEscortPlayerState = EscortPlayerState.None;
        public EscortPlayerState SelfEscortPlayerState
        {
            get { return _selfEscortPlayerState; }
            // Dispatches an update on every assignment, even when the value does not change.
            set
            {
                _selfEscortPlayerState = value;               
				Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_UpdateState,SelfDartCarInfo);
            }
        }
		/// <summary>
		/// Writing this public field directly skips the dispatch that the DartCarBeAttackState
		/// setter performs.
		/// </summary>
		public DartCarBeAttackedState _DartCarBeAttacked = DartCarBeAttackedState.Normal;
		public DartCarBeAttackedState DartCarBeAttackState
		{
			get { return _DartCarBeAttacked; }
			set
			{
				_DartCarBeAttacked = value;
				Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_UpdateState,SelfDartCarInfo);
			}
		}
        /// <summary>
        /// Cleared and rebuilt by HandleDartCarBeLoot, then handed to the rob tips window when its
        /// notice is clicked.
        /// </summary>
        public List<EscortRobber> CurEscortRobbers = new List<EscortRobber>();
        public List<ItemNeed> DartRewardInfoList = new List<ItemNeed>();
        public List<int> DartTeamMembers = new List<int>();
		private UiMessageBoxLogic m_teamToEscortMessageBox;
        private UiMessageBoxLogic teamToEscortMessageBox
        {
            get
            {
                if (m_teamToEscortMessageBox == null)
                {
                    m_teamToEscortMessageBox = new UiMessageBoxLogic();
                }
                return m_teamToEscortMessageBox;
            }
        }
        /// <summary>
        /// Indexed by the player's position in the team member list. Indices past the end are
        /// clamped to the last entry, and players not in a team follow with a zero offset. For
        /// example, the member at index 1 follows at (1.5, 0.5).
        /// </summary>
        public static UnityEngine.Vector2[] TeamFollowOffsets = new UnityEngine.Vector2[]
		{ 
			new UnityEngine.Vector2(0f, -1f), 
			new UnityEngine.Vector2(1.5f, 0.5f), 
			new UnityEngine.Vector2(-1.5f, 0.5f), 
			new UnityEngine.Vector2(3f, 1f), 
			new UnityEngine.Vector2(-3f, 1f) 
		};
        #endregion

        #region Ui
		private UiUnionEscortListLogic m_UnionEscortList;
		/// <summary>
		/// Created on first access with the play module, which is reached through m_aUnionLogic.
		/// </summary>
		public UiUnionEscortListLogic UnionEscortListLogic
		{
			get
			{
				if (this.m_UnionEscortList == null)
				{
					this.m_UnionEscortList = new UiUnionEscortListLogic(this.m_iMoudlePlay);
				}
				return this.m_UnionEscortList;
			}
		}

        private UiUnionEscortTeamLogic m_UnionEscortTeamList;
        public UiUnionEscortTeamLogic UnionEscortTeamLogic
        {
            get
            {
                if (this.m_UnionEscortTeamList == null)
                {
                    this.m_UnionEscortTeamList = new UiUnionEscortTeamLogic(this.m_iMoudlePlay);
                }
                return this.m_UnionEscortTeamList;
            }
        }
        #endregion
        
        #region Sprite
        /// <summary>
        /// Raised by the showTips setter with the new value each time it is assigned.
        /// </summary>
        public CUnionEscort.FarAwaryTips EventDartCarFarAwaryTips;
        private CDartCarSprite m_aDartCarSprite;
		private int m_aSelfDartCarSpriteId;
		/// <summary>
		/// Stores the id before StartFollowEscortCar runs, because that method reads
		/// SelfDartCarSpriteId to choose what to follow.
		/// </summary>
		public void SetSelfDartCarSprite(CDartCarSprite sprite, int spriteId)
		{
			this.m_aDartCarSprite = sprite;
			this.m_aSelfDartCarSpriteId = spriteId;
			this.StartFollowEscortCar();
		}
		/// <summary>
		/// Clears only the sprite reference. The stored id stays, and Update still uses it to look
		/// up the car.
		/// </summary>
		public void ClearSelfDartCarSprite()
		{
			this.m_aDartCarSprite = null;
		}
		public CDartCarSprite SelfDartCarSprite
		{
			get { return this.m_aDartCarSprite; }
		}
		public int SelfDartCarSpriteId
		{
			get { return this.m_aSelfDartCarSpriteId; }
			set { this.m_aSelfDartCarSpriteId = value; }
		}
		public bool SelfCarInScene()
		{
			return (this.m_aDartCarSprite != null);
		}
        private bool m_bShowTips = false;
        /// <summary>
        /// Acts as a latch so the repeating far-away notice is started once and stopped once. Every
        /// assignment also raises EventDartCarFarAwaryTips.
        /// </summary>
        private bool showTips
        {
            get { return this.m_bShowTips; }
            set
            {
                this.m_bShowTips = value;
                if (this.EventDartCarFarAwaryTips != null)
                {
                    this.EventDartCarFarAwaryTips(this.m_bShowTips);
                }
            }
        }
        #endregion

        #region Network msg
        private CLogicUnion m_aUnionLogic;
		/// <summary>
		/// Reads through m_aUnionLogic on every access, so it throws once Release has set that
		/// field to null.
		/// </summary>
		private CMoudlePlay m_iMoudlePlay
		{
			get { return m_aUnionLogic.MoudlePlay; }
		}

        /// <summary>
        /// Built once at construction from the configured x and z, with y set to 0. Update converts
        /// it to client space before measuring distance.
        /// </summary>
        private UnityEngine.Vector3 configPoint = new UnityEngine.Vector3(UnionConfigData.GetData().escort_delivery_of_goods_locating.x, 0f, UnionConfigData.GetData().escort_delivery_of_goods_locating.z);
        /// <summary>
        /// A deadline in CTools.TickCount units. It starts at 0, so the first delivery check passes
        /// at once. DeliveryDartCar moves it 3000 ticks ahead so Update does not resend the request
        /// right away.
        /// </summary>
        private int m_nPaymentTimer = 0;
        private int m_nPaymentDartCarLongRangeTime = 3000;
        private UnityEngine.Vector3 PaymentTargetPos = UnityEngine.Vector3.zero;
        private DartCarData _data;
		/// <summary>
		/// Used as the owner key for TimeCallBack, so StopAllSelf with it cancels the repeating
		/// notice timer.
		/// </summary>
		public object DartCarTarget { get; set; }
        public delegate void DelegateDartTeamMembersUpdate();
        public CUnionEscort.DelegateDartTeamMembersUpdate EventDartTeamMembersUpdate;
        #endregion

        #region Network msg handling
        /// <summary>
        /// Registers 15 reply handlers. Release unregisters the same 15, so both lists must be
        /// changed together.
        /// </summary>
        public CUnionEscort(CLogicUnion aLogic)
        {
            this.m_aUnionLogic = aLogic;
			ATPackage.Instance.RegistResponseCallback<message.SStartTheDartResultMsg1024>(1024, new System.Action<message.SStartTheDartResultMsg1024>(this.HandleStartTheDart));
			ATPackage.Instance.RegistResponseCallback<message.SDartCarHealthUpdateMsg1025>(1025, new System.Action<message.SDartCarHealthUpdateMsg1025>(this.HandleUpdateDartCarHealth));
			ATPackage.Instance.RegistResponseCallback<message.SDartCarBeAttackMsg1027>(1027, new System.Action<message.SDartCarBeAttackMsg1027>(this.HandleDartCarBeAttack));
			ATPackage.Instance.RegistResponseCallback<message.SDartCarBeGarbMsg1028>(1028, new System.Action<message.SDartCarBeGarbMsg1028>(this.HandleDartCarBeLoot));
			ATPackage.Instance.RegistResponseCallback<message.STheDartEndRewardMsg1031>(1031, new System.Action<message.STheDartEndRewardMsg1031>(this.HandleDartEndReward));
			ATPackage.Instance.RegistResponseCallback<message.SPathfindingDartCarResultMsg1032>(1032, new System.Action<message.SPathfindingDartCarResultMsg1032>(this.HandleFindDartCarResult));
			ATPackage.Instance.RegistResponseCallback<message.STheDartFailMsg1053>(1053, new System.Action<message.STheDartFailMsg1053>(this.HandleEscortFail));
			ATPackage.Instance.RegistResponseCallback<message.SRandomDartCarResultMsg1055>(1055, new System.Action<message.SRandomDartCarResultMsg1055>(this.HandleRandomDartCarResult));
			ATPackage.Instance.RegistResponseCallback<SDartCarEndPointMsg1029>(1029, this.DartCarToEndPoint);
			ATPackage.Instance.RegistResponseCallback<SCancelFollowMsgMsg1057>(1057, this.HandleCancleFollow);
			ATPackage.Instance.RegistResponseCallback<SDartCarHelpMsg1058>(1058, this.HandleDartCarHelp);
			ATPackage.Instance.RegistResponseCallback<SDartTargetPosMsg1061>(1061, this.HandleDartCarHelpTargetPos);
			ATPackage.Instance.RegistResponseCallback<SGrabDartSuccessMsg1062>(1062, this.HandleRobDartCarSuccess);
			ATPackage.Instance.RegistResponseCallback<SSyncDartCarPosMsg1072>(1072, this.HandleSyncDartCarPos);
			ATPackage.Instance.RegistResponseCallback<STeamDartInfoResultMsg1477>(1477, this.HandleSTeamDartInfoResultMsg);
        }
		/// <summary>
		/// After unregistering, stops the notice timer and clears the escort state, the car info
		/// and the union logic. SelfEscortPlayerState and the tips latch keep their values.
		/// </summary>
		public void Release()
		{
			ATPackage.Instance.UnregistResponseCallBack<SStartTheDartResultMsg1024>(1024, this.HandleStartTheDart);
			ATPackage.Instance.UnregistResponseCallBack<SDartCarHealthUpdateMsg1025>(1025, this.HandleUpdateDartCarHealth);
			ATPackage.Instance.UnregistResponseCallBack<SDartCarBeAttackMsg1027>(1027, this.HandleDartCarBeAttack);
			ATPackage.Instance.UnregistResponseCallBack<SDartCarBeGarbMsg1028>(1028, this.HandleDartCarBeLoot);
			ATPackage.Instance.UnregistResponseCallBack<STheDartEndRewardMsg1031>(1031, this.HandleDartEndReward);
			ATPackage.Instance.UnregistResponseCallBack<SPathfindingDartCarResultMsg1032>(1032, this.HandleFindDartCarResult);
			ATPackage.Instance.UnregistResponseCallBack<STheDartFailMsg1053>(1053, this.HandleEscortFail);
			ATPackage.Instance.UnregistResponseCallBack<SRandomDartCarResultMsg1055>(1055, this.HandleRandomDartCarResult);
			ATPackage.Instance.UnregistResponseCallBack<SDartCarEndPointMsg1029>(1029, this.DartCarToEndPoint);
			ATPackage.Instance.UnregistResponseCallBack<SCancelFollowMsgMsg1057>(1057, this.HandleCancleFollow);
			ATPackage.Instance.UnregistResponseCallBack<SDartCarHelpMsg1058>(1058, this.HandleDartCarHelp);
			ATPackage.Instance.UnregistResponseCallBack<SDartTargetPosMsg1061>(1061, this.HandleDartCarHelpTargetPos);
			ATPackage.Instance.UnregistResponseCallBack<SGrabDartSuccessMsg1062>(1062, this.HandleRobDartCarSuccess);
			ATPackage.Instance.UnregistResponseCallBack<SSyncDartCarPosMsg1072>(1072, this.HandleSyncDartCarPos);
			ATPackage.Instance.UnregistResponseCallBack<STeamDartInfoResultMsg1477>(1477, this.HandleSTeamDartInfoResultMsg);
			TimeCallBack.StopAllSelf(this.DartCarTarget);
			this._currentEscortState = EscortState.None;
			this.SelfDartCarInfo = null;
			this.m_aUnionLogic = null;
		}
		private bool CheckEscortActiveIsOpen()
		{
			// True only when the configured escort activity reports Open. Every other state counts
			// as closed.
			if (m_iMoudlePlay.LogicActivity.CheckActivityOpenState(UnionConfigData.GetData().escort_activebase_id) == E_UnionActivityState.Open)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Requires the activity to be open. The new car model arrives in the 1055 reply.
		/// </summary>
		public void RandomDartCar(bool useItem)
		{
			if (!CheckEscortActiveIsOpen())
			{
				this.m_iMoudlePlay.ShowNotice(90097313, 0);
				return;
			}
			CRandomDartCarMsg1054 iMsg = new CRandomDartCarMsg1054();
			iMsg.useItem = useItem;
			ATPackage.Instance.SendToServer(iMsg, CGameMaster.Instance.NetGame, null);
        }
		private void HandleSTeamDartInfoResultMsg(STeamDartInfoResultMsg1477 msg)
		{
			// Replaces the service info with a new object, so any reference held to the old one
			// stops receiving updates.
			CurDartCarServiceInfo = new DartCarServiceInfo(msg.theDartServiceInfo);
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, m_aDartCarServiceInfo);

		}
		public void HandleRandomDartCarResult(SRandomDartCarResultMsg1055 msg)
		{
			// Ignored until a 1477 reply has created the service info. After that, the same object
			// is changed in place and broadcast again.
			if (m_aDartCarServiceInfo == null)
			{
				return;
			}
			m_aDartCarServiceInfo.DartCarId = msg.dartCarModelId;
			m_aDartCarServiceInfo.FreeRefreshTime = msg.freeUpdareTimes;
			m_aDartCarServiceInfo.MoneyRefreshTime = msg.costMoneyTimes;
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_CurDartCarServiceInfoUpdate, m_aDartCarServiceInfo);

		}
		public void CreateDartTeam()
		{
			// Leaders of multi-member teams are stopped only if their team is already an escort
			// team. A non-leader sees a notice, and no request is sent.
			if (m_iMoudlePlay.TeamLogic.InTeam() && m_iMoudlePlay.TeamLogic.MyTeamInfo.GetTeamRoleNum() > 1)
			{
				if (!m_iMoudlePlay.TeamLogic.SelfIsLeader())
				{
					m_iMoudlePlay.ShowNotice(90094152, 0);
					return;
				}
				if (m_iMoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam)
				{
					m_iMoudlePlay.ShowNotice(90190205, 0);
					return;
				}
				SendCreateDartTeam();
				return;
			}
			SendCreateDartTeam();
		}

		public void SwitchNormalTeam()
		{
			// Sends a request with no fields; the effect depends only on the server's handling.
			CDissolveDartTeamMsg1454 cSendMsg = new CDissolveDartTeamMsg1454();
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
		}

		public void SendCreateDartTeam()
		{			
			CTeamToDartMsg1448 msg = new CTeamToDartMsg1448();
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
		}
		public void RequireDartInfo()
		{
			CGetTeamDartInfoMsg1456 msg = new CGetTeamDartInfoMsg1456();
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
		}
		public void RequireEscortList()
		{
			CDartTeamListMsg1446 msg = new CDartTeamListMsg1446();
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
		}
        public void RequirePublishTeam()
        {
            CDartTeamIssueMsg1478 msg = new CDartTeamIssueMsg1478();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }
		public void SendPublicityMsg(string strMsg)
		{
			// Uses the same message type as RequirePublishTeam, but fills in the text and sends it
			// through the module's own net connection.
			CDartTeamIssueMsg1478 cSendMsg = new CDartTeamIssueMsg1478();
			cSendMsg.dartIssueInfo = strMsg;
			ATPackage.Instance.SendToServer(cSendMsg, this.m_iMoudlePlay.Master.NetGame, null);
		}
		public void StartTheDart()
		{
			if (!CheckEscortActiveIsOpen())
			{
				this.m_iMoudlePlay.ShowNotice(90097313, 0);
				return;
			}
			// Outside world 32000011, the method path-finds to the configured start NPC instead of
			// sending the start request. On arrival it opens the escort team window, so the start
			// request has to be sent by a later call.
			if (m_iMoudlePlay.CurWorldId != 32000011)
			{
				CNpcFindPath findPath = new CNpcFindPath(32000011, E_FindPathLevel.User, UnionConfigData.GetData().escort_start_npc_id);
				CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[]{findPath});
				// OnFindPathEnd unsubscribes itself, so it runs once for each subscription.
				CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd += new CRoamController.DelegateFindPathEnd(this.OnFindPathEnd);
				return;
			}
			CStartTheDartMsg1023 cSendMsg = new CStartTheDartMsg1023();
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null); 
		}
		private void OnFindPathEnd(bool bArrive, object aFindPathPara)
		{
			// Unsubscribing with a newly created delegate works because delegate equality compares
			// the target and the method.
			CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= new CRoamController.DelegateFindPathEnd(this.OnFindPathEnd);
			if (!bArrive)
			{
				return;
			}
			// An unsuccessful path end only unsubscribes and does not open the window.
			CGameMaster.Instance.MoudlePlay.OpenFunction(E_UIForType.UI_EscortTeam);
		}
		/// <summary>
		/// Stops following the team captain, closes the team window and turns off auto-fight before
		/// the escort begins. The car info is created before the states are set, so the dispatches
		/// that follow carry the new car.
		/// </summary>
		private void HandleStartTheDart(SStartTheDartResultMsg1024 msg)
		{
			if (this.m_iMoudlePlay.TeamLogic.InTeam())
			{
				this.m_iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
			}
			if (m_iMoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.IsShowing)
			{
				m_iMoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.Close();
			}
			if (this.m_iMoudlePlay.LogicAutoFight.FightAutoing)
			{
				this.m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
				if (this.m_iMoudlePlay != null)
				{
					this.m_iMoudlePlay.SyncAutoFightState();
				}
			}
			this.SelfDartCarInfo = new DartCar(msg);
			this._currentEscortState = EscortState.Escorting;
			this.DartCarBeAttackState = DartCarBeAttackedState.Normal;
			// When isOver is set, the player goes straight to Payment, and Update starts its
			// delivery-distance checks.
			if (msg.isOver)
			{
				this.SelfEscortPlayerState = EscortPlayerState.Payment;
			}
			else
			{
				this.SelfEscortPlayerState = EscortPlayerState.None;
			}
			SetUnionEscortActivityState(true);
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_Start, SelfDartCarInfo);

		}
		/// <summary>
		/// Sets or clears one bit of OpenActiveState at the position of the enum value. For value n
		/// the mask is 1 &lt;&lt; n, and the other bits are kept. The left window is then
		/// refreshed.
		/// </summary>
		private void SetUnionEscortActivityState(bool open)
		{
			if (open)
			{
				CGameMaster.Instance.MoudlePlay.LogicUnion.OpenActiveState|=1 << (int)MainWndLeftPageType.UnionEscort;
			}
			else
			{
				CGameMaster.Instance.MoudlePlay.LogicUnion.OpenActiveState&= ~(1 << (int)MainWndLeftPageType.UnionEscort);
			}
			CGameMaster.Instance.MoudlePlay.LogicUnion.RefreshUnionMainLeftWnd();
		}
		/// <summary>
		/// Health changes only while car info exists, but the update is dispatched either way.
		/// </summary>
		private void HandleUpdateDartCarHealth(SDartCarHealthUpdateMsg1025 msg)
		{
			if (this.SelfDartCarInfo != null)
			{
				this.SelfDartCarInfo.ChangeHealth(msg.maxHealth, msg.currHealth);
			}
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_UpdateState,SelfDartCarInfo);

		}

		public void FindDartCar()
		{
            CPathfindingDartCarMsg1026 cSendMsg = new CPathfindingDartCarMsg1026();
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
        }
		private void HandleFindDartCarResult(SPathfindingDartCarResultMsg1032 msg)
		{
			int selfIndex = -1;
			if (this.m_iMoudlePlay.TeamLogic.InTeam())
			{
				for (int i = 0; i < this.m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; i++)
				{
                    if (this.m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[i].nSpriteID == this.m_iMoudlePlay.RoleInfo.RoleId)
					{
						selfIndex = i;
						break;
					}
				}
				if (selfIndex >= CUnionEscort.TeamFollowOffsets.Length)
				{
					selfIndex = CUnionEscort.TeamFollowOffsets.Length - 1;
				}
			}
            // The server's 2D position maps its y onto world z, with height 0.
            this.m_iMoudlePlay.FollowLogic.HandleTeamLeaderPosMsg(msg.worldId, new Vector3(msg.position.x, 0f, msg.position.y));
		}
		/// <summary>
		/// Sends the same message as CancleFollowMsg but with followState true. The 1057 reply
		/// decides the result.
		/// </summary>
		public void FollowCarMsg()
		{
			CCancelFollowMsg1056 cSendMsg = new CCancelFollowMsg1056();
			cSendMsg.followState = true;
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
		}
		public void PublishInviteMessage(string PublishTxt)
		{
			CTeamInviteMsg430 cSendMsg = new CTeamInviteMsg430();
			cSendMsg.msg = PublishTxt;
			ATPackage.Instance.SendToServer(cSendMsg, this.m_iMoudlePlay.Master.NetGame, null);
		}

		public void CancleFollowMsg()
		{
			CCancelFollowMsg1056 cSendMsg = new CCancelFollowMsg1056();
			cSendMsg.followState = false;
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
		}
		/// <summary>
		/// A true followState starts following the car. A false one resets the player state and
		/// stops any follow.
		/// </summary>
		private void HandleCancleFollow(SCancelFollowMsgMsg1057 msg)
		{
			if (msg.followState)
			{
				this.StartFollowEscortCar();
				return;
			}
			this.SelfEscortPlayerState = EscortPlayerState.None;
			this.m_iMoudlePlay.FollowLogic.CancelFollowCaptain(false);
		}
		/// <summary>
		/// Entering FollowCar suppresses the far-away check in Update. The method turns off
		/// auto-fight and sets a follow distance of 2.5. It then finds the player's team index,
		/// cancels any current follow and follows the car sprite with the matching offset.
		/// </summary>
		private void StartFollowEscortCar()
		{
			this.SelfEscortPlayerState = EscortPlayerState.FollowCar;
			if (this.m_iMoudlePlay.LogicAutoFight.FightAutoing)
			{
				this.m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
				if (this.m_iMoudlePlay != null)
				{
					this.m_iMoudlePlay.SyncAutoFightState();
				}
			}
			this.m_iMoudlePlay.FollowLogic.SetFollowingDistance(2.5f);
			int selfIndex = -1;
			if (this.m_iMoudlePlay.TeamLogic.InTeam())
			{ 
				for (int i = 0; i < this.m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count; i++)
				{
                    if (this.m_iMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList[i].nSpriteID == this.m_iMoudlePlay.RoleInfo.RoleId)
					{
						selfIndex = i;
						break;
					}
				}
				// For example, a team index of 7 is clamped to 4, giving offset (-3, 1), while
				// index 2 gives (-1.5, 0.5).
				if (selfIndex >= CUnionEscort.TeamFollowOffsets.Length)
				{
					selfIndex = CUnionEscort.TeamFollowOffsets.Length - 1;
				}
			}
			this.m_iMoudlePlay.FollowLogic.CancelFollowCaptain(false);
			this.m_iMoudlePlay.FollowLogic.FollowCaptain(this.m_iMoudlePlay.World.Self.SpriteId, this.SelfDartCarSpriteId, CSprite.ESpriteType.DartCar, 1, (selfIndex == -1) ? Vector2.zero : TeamFollowOffsets[selfIndex], false);
		}
		/// <summary>
		/// Requires SelfDartCarInfo to be non-null. Marks the car broken and replaces the robber
		/// and reward lists with the message contents. It then adds a main notice that opens the
		/// rob tips window when clicked, plays the broken effect and dispatches an update.
		/// </summary>
		private void HandleDartCarBeLoot(SDartCarBeGarbMsg1028 msg)
		{
			this.SelfDartCarInfo.ChangeState(DartCarState.Borken);
			this.CurEscortRobbers.Clear();
			for (int i = 0; i < msg.graberInfo.Count; i++)
			{
				EscortRobber robber = new EscortRobber();
				robber.DartCarId = msg.dartCarModelId;
				robber.RobberId = msg.graberInfo[i].graberId;
				robber.RobberName = msg.graberInfo[i].graberName;
                robber.level = msg.graberInfo[i].level;
                robber.peakLevel = msg.graberInfo[i].peakLevel;
				robber.combatPower = msg.graberInfo[i].combatPower;
				robber.RoleCareer = msg.graberInfo[i].career;
                robber.RoleSex = msg.graberInfo[i].sex;
				robber.CampId = msg.graberInfo[i].camp;
				robber.UnionName = msg.graberInfo[i].unionName;
				robber.TeamId = msg.graberInfo[i].teamId;
				this.CurEscortRobbers.Add(robber);
			}
			this.DartRewardInfoList.Clear();
            for (int i = 0; i < msg.dartRewardInfo.Count; i++)
			{
                this.DartRewardInfoList.Add(new ItemNeed(msg.dartRewardInfo[i].itemId,msg.dartRewardInfo[i].num));
			}
			
			this.m_aUnionLogic.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_EscortRod, new System.Action(this.OpenEscortRodWnd), true, 1);
			m_iMoudlePlay.UnionEscortEffectLogic.OpenEffect(EscortEffectType.DartCarBorken);
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_UpdateState, SelfDartCarInfo);
		}
		private void OpenEscortRodWnd()
		{
			UiUnionEscortRobTipsLogic dlg = new UiUnionEscortRobTipsLogic(this.m_aUnionLogic.MoudlePlay);
			dlg.OpenWnd(this.CurEscortRobbers, this.DartRewardInfoList);
		}
		private void HandleDartCarBeAttack(SDartCarBeAttackMsg1027 msg)
		{
			// Going through the property makes each change dispatch a state update.
			this.DartCarBeAttackState = (msg.beAttack ? DartCarBeAttackedState.BeAttack : DartCarBeAttackedState.Normal);
		}
		/// <summary>
		/// Only type 1 plays the timeout effect. Ends the escort with a false result, clears the
		/// activity bit and stops following. It then clears the car info and sprite id, and returns
		/// the left panel to Quest if the escorting panel is showing. SelfEscortPlayerState is not
		/// reset here.
		/// </summary>
		private void HandleEscortFail(STheDartFailMsg1053 msg)
		{
			this._currentEscortState = EscortState.None;
			if (msg.type == 1)
			{
				this.m_iMoudlePlay.UnionEscortEffectLogic.OpenEffect(EscortEffectType.TimeOut);
			}
			CGameMaster.Instance.MoudlePlay.UIMainWnd.LadderHideTheInterface(true);
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_End, false);
			SetUnionEscortActivityState(false);
			this.m_iMoudlePlay.FollowLogic.CancelFollowCaptain(false);

			this.SelfDartCarInfo = null;
			this.SelfDartCarSpriteId = 0;
			if (this.m_iMoudlePlay.UnionEscortingLogic.IsShowing)
			{
				this.m_iMoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
			}

		}
		public void DartCarToEndPoint(SDartCarEndPointMsg1029 msg)
		{
			// Entering Payment makes Update check the player's distance to the delivery point.
			this.SelfEscortPlayerState = EscortPlayerState.Payment;
			m_iMoudlePlay.FollowLogic.CancelFollowCaptain(false);
		}

        public void DeliveryDartCar()
        {
            CTheDartEndMsg1030 cSendMsg = new CTheDartEndMsg1030();
            ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
            // Arms the delay so the per-frame check in Update waits before sending the request
            // again.
            this.m_nPaymentTimer = this.m_nPaymentDartCarLongRangeTime + CTools.TickCount();
        }

        private void HandleDartEndReward(STheDartEndRewardMsg1031 msg)
        {
			// The escort state is reset before the count is read, so LastEscortTimes below does
			// not add the in-progress run.
			this._currentEscortState = EscortState.None;
            this.SelfEscortPlayerState = EscortPlayerState.None;
			CGameMaster.Instance.MoudlePlay.UIMainWnd.LadderHideTheInterface(true);
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Escort_End, true);
			SetUnionEscortActivityState(false);
            UiMessageBoxWithItemLogic.BtnDesc btn1Desc = new UiMessageBoxWithItemLogic.BtnDesc();
            btn1Desc.strBtnText = CTools.GetTextByStrID(90097382);
            // Closes the box only if it is still showing when the button is pressed.
            UiMessageBoxWithItemLogic.DelegateBtnCallback EventBtn1Callback = delegate
            {
                if (this.m_aUnionLogic.MoudlePlay.MessageBoxWithItemLogic.IsShowing)
                {
                    this.m_aUnionLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
                }
            };
            btn1Desc.EventCallback += EventBtn1Callback;
            if (this.CurDartCarServiceInfo != null)
            {
                // The day's count is updated from the message before the title and text are built,
                // so both reflect this run.
                this.CurDartCarServiceInfo.TodayEscortTimes = msg.dartTimes;
            }
			string titleStr = CTools.GetTextByStrID(90097381, LastEscortTimes().ToString());
            string msgStr = "";
            // A non-negative remaining count picks the success or failure text from msg.result. A
            // negative count shows a separate text regardless of the result.
            if (LastEscortTimes(true) >= 0)
            {
            	if (msg.result)
            	{
            		msgStr = CTools.GetTextByStrID(90097224);
            	}
            	else
            	{
            		msgStr = CTools.GetTextByStrID(90097225);
            	}
			}
            else
            {
                msgStr=CTools.GetTextByStrID(90094267);
            }
            // Rewards are listed only when hasReward is set; otherwise an empty item array is
            // shown.
            m_aUnionLogic.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90097380),titleStr, msgStr, msg.hasReward ? GetAward(msg.dartCarModelId,msg.result).ToArray() : new ItemNeed[0], btn1Desc, null, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, -1, true, "");
            this.SelfDartCarInfo = null;
            this.SelfDartCarSpriteId = 0;
			m_iMoudlePlay.UnionEscortEffectLogic.OpenEffect(EscortEffectType.EscortOver);
			if (this.m_iMoudlePlay.UnionEscortingLogic.IsShowing)
			{
				this.m_iMoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
			}
			// After the escort ends, a player in a team goes back to following the captain.
			if (this.m_iMoudlePlay.TeamLogic.InTeam())
			{
				this.m_iMoudlePlay.TeamLogic.FollowCaptain();
			}
        }
        #endregion

		#region
		/// <summary>
		/// Looks the car up into the shared _data field and returns null if the id is missing.
		/// Within the daily quota it picks the car's success or failure reward. Past the quota it
		/// uses the configured basic reward whatever the result. Each amount goes through
		/// GetItemStandardValue with Weight before being added.
		/// </summary>
		public List<ItemNeed> GetAward(int carid,bool result)
		{
			if (!AD.Dict.TryGetValue(carid, out _data))
			{
				return null;
			}
			List<ItemNeed> list = new List<ItemNeed>();
            ItemNeed[] awards;
			if (LastEscortTimes(true) >= 0)
			{
				if (result)
				{
					awards = _data.escort_success_reward;
				}
				else
				{
					awards = _data.escort_fail_reward;
				}
			}
            else
            {
                awards = UnionConfigData.GetData().escort_basic_reward;
            }

			for (int i = 0; i < awards.Length; i++)
			{
                int standardValue = this.m_aUnionLogic.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, awards[i].nItemDataID, awards[i].nNumber);

                list.Add(new ItemNeed(awards[i].nItemDataID,standardValue));
			}
            return list;
		}
		private void HandleDartCarHelp(SDartCarHelpMsg1058 msg)
		{

			// Builds a help text from the requester's name and id and posts it to the Family chat
			// channel.
			string UnionEscortHelpInfo = this.m_aUnionLogic.MoudlePlay.SocialLogic.GetUnionEscortHelpInfo(msg.roleName,msg.roleId);
			this.m_aUnionLogic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.Family,UnionEscortHelpInfo);
		}
		/// <summary>
		/// The server answers with the target position in a 1061 reply.
		/// </summary>
		public void GotoHelpDartCarPosition(int roleId)
		{
			CGoToHelpDartCarMsg1060 cSendMsg = new CGoToHelpDartCarMsg1060();
			cSendMsg.roleId = roleId;
			ATPackage.Instance.SendToServer(cSendMsg, CGameMaster.Instance.NetGame, null);
		}
		private void HandleDartCarHelpTargetPos(SDartTargetPosMsg1061 msg)
		{
			UnityEngine.Vector3 vector = UnityEngine.Vector3.zero;
			// The server's x and y become client x and z, and MapConfig.ToClient converts the
			// point into client space.
			MapConfig.Instance.ToClient(new UnityEngine.Vector3(msg.position.x, 0f, msg.position.y), ref vector);
			CCPFindPath sendMsg = new CCPFindPath(msg.worldId, E_FindPathLevel.User, vector);
			this.m_aUnionLogic.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[]{sendMsg});
		}
		private void HandleRobDartCarSuccess(SGrabDartSuccessMsg1062 obj)
		{
			m_iMoudlePlay.UnionEscortEffectLogic.OpenEffect(EscortEffectType.RobSuccess);
		}
		private void HandleSyncDartCarPos(SSyncDartCarPosMsg1072 msg)
		{
			// Returns quietly when the sprite is missing or is not a dart car.
			CSprite sprite = m_iMoudlePlay.World.GetSprite(msg.dartCarId);
			if (sprite == null)
			{
				return;
			}
			var item = sprite as CDartCarSprite;
			if (item == null)
			{
				return;
			}
			UnityEngine.Vector3 vector = Vector3.zero;
			MapConfig.Instance.ToClient(new UnityEngine.Vector3(msg.pos.x, 0f, msg.pos.y), ref vector);
			UnityEngine.Vector3 position = item.Position;
			// Copying the target height into the current position makes the check compare only
			// horizontal distance. For example, a car at (10, 2, 5) and a server point at (10.5,
			// 0, 5.5) are about 0.71 apart, so nothing happens.
			position.y = vector.y;
			if (UnityEngine.Vector3.Distance(position, vector) > 1f)
			{
				// Only when the gap exceeds 1 does the car snap to the scene position and report
				// the owner id with 1152.
				item.Position = CEngineTools.GetScenePos(vector, false);
				CDartCarUpdateMsg1152 sendMsg = new CDartCarUpdateMsg1152();
				sendMsg.roleId = item.OwnerId;
				ATPackage.Instance.SendToServer(sendMsg, CGameMaster.Instance.NetGame, null);
			}
		}
		#endregion

		#region Check Update Loop

		public delegate void FarAwaryTips(bool state);

		/// <summary>
		/// 检测保护的镖车是否出了警戒距离，是就每5秒提示一次
		/// </summary>
		public void Update()
		{
			// Outside an escort, any active notice is stopped and the latch is cleared.
			if (this.CurrentEscortState != EscortState.Escorting)
			{
                if (this.showTips)
                {
                    this.showTips = false;
                    TimeCallBack.StopAllSelf(DartCarTarget);
                }
				return;
			}
			// Runs only once the delivery delay has passed. Compares horizontal distance to the
			// converted configured point. Within 5 units, it stops the player and sends the
			// delivery request, which re-arms the delay.
			if (this.SelfEscortPlayerState == EscortPlayerState.Payment && this.m_nPaymentTimer <= CTools.TickCount())
			{
				MapConfig.Instance.ToClient(this.configPoint, ref this.PaymentTargetPos);
				CPlayerSelfSprite self = this.m_aUnionLogic.MoudlePlay.World.Self;
				this.PaymentTargetPos.y = 0;
				Vector3 src = new Vector3(self.Position.x, 0, self.Position.z);
				if (Vector3.Distance(src, PaymentTargetPos) < 5)
				{
					m_aUnionLogic.MoudlePlay.World.Self.Stop();
					DeliveryDartCar();
				}
			}
			// While following the car or delivering, the far-away notice is never shown.
			if (this.SelfEscortPlayerState == EscortPlayerState.FollowCar || this.SelfEscortPlayerState == EscortPlayerState.Payment)
			{
				if (this.showTips)
				{
					this.showTips = false;
					TimeCallBack.StopAllSelf(DartCarTarget);
				}
				return;
			}
			// A car sprite that cannot be found counts as out of range, so the notice starts.
			CRoamSprite rSprite = this.m_iMoudlePlay.World.GetSprite(this.SelfDartCarSpriteId) as CRoamSprite;
            if (rSprite != null && Vector3.Distance(new Vector3(m_iMoudlePlay.World.Self.Position.x, 0, m_iMoudlePlay.World.Self.Position.z),
                new Vector3(rSprite.Position.x, 0, rSprite.Position.z)) < UnionConfigData.GetData().escort_over_distance)
			{
                if (this.showTips)
				{
					this.showTips = false;
					TimeCallBack.StopAllSelf(DartCarTarget);
				}
			}
			else
			{
				// The latch makes the notice start only once. The first notice is shown
				// immediately, then it repeats every 5 seconds under DartCarTarget.
				if (this.showTips)
				{
					return;
				}
                this.showTips = true;
				this.DartCarFarAwaryTips(null);
				TimeCallBack.BeginForNormalCallBack(DartCarTarget, 5f, new TimeCallBack.DelegateNormalCallBack(this.DartCarFarAwaryTips), TimeCallBack.E_Style.E_Style_Repeat);
			}
		}
		/// <summary>
		/// Ignores its argument. Does nothing when the play module cannot be reached.
		/// </summary>
		private void DartCarFarAwaryTips(object iTarget)
		{
			if (this.m_iMoudlePlay != null)
			{
                this.m_iMoudlePlay.ShowNotice(90097222, 0);
			}
		}
		#endregion  

        /// <summary>
        /// The daily limit is the configured count plus the VIP bonus, and the remainder subtracts
        /// today's count. While escorting, one is added back when the remainder is below the limit.
        /// For example, a limit of 3 with 1 used gives 3, and with 0 used it stays 3. A limit of 3
        /// with 5 used gives -2, or 0 unless allowNegative is set. Null service info gives 0.
        /// </summary>
        public int LastEscortTimes(bool allowNegative = false)
		{
			if (this.CurDartCarServiceInfo != null)
			{
				int maxTimes = UnionConfigData.GetData().escort_day_time + CTools.GetVipPrivilege().yundart_number;
                int remainTimes = maxTimes - this.CurDartCarServiceInfo.TodayEscortTimes;
				if (IsDoingEscort() && remainTimes < maxTimes)
				{
					remainTimes++;
				}
                if (!allowNegative)
                {
                    return Mathf.Clamp(remainTimes, 0, int.MaxValue);
                }
                return remainTimes;
            }
			return 0;
		}

		#region Reconnect

        /// <summary>
        /// Resets only the escort state. Car info and player state are kept, and the next Update
        /// clears any active far-away notice.
        /// </summary>
        public void ReconnectSuccess()
        {
            _currentEscortState = EscortState.None;
        }

		#endregion
    }
}
