/*
 * Connects the game module to the main window's view. Open subscribes to team, role, world, car
 * and instance-gate events and registers handlers for server replies 657 and 659, and Close
 * removes each of them again. Most handlers only pass the event on to a public delegate field that
 * the view assigns, so the view never reads game objects directly. The function-unlock notice
 * starts as a request to the server, comes back through the 657 and 659 replies into
 * allOpenFunctionID and the CurFunction fields, and reaches the view through
 * RefreshTheFuncNoticeInfo. The class also caches the gate the player is touching, builds the
 * server-level seal state in CServerLevelModel, and creates the left panel, buff and exp-bonus
 * sub-windows on demand.
 */
namespace RENLABEX.Ui{
	using UnityEngine;
	using System.Collections.Generic;
	using LiteExtra;
	using RENLABEX.Game;
	using RENLABEX.Net;
	using message;
	using RENLABEX.Data;
	
	public class UiMainWndLogic:BomberUiLogicBase
	{
		public delegate void DelegateOrganInstanceGateCollison(bool bCollision);
		public delegate void DelkegateCandleStateChange(bool bNeedCandle);
		public delegate void DelegateNoticeClick(E_NoticeType eNoticeType,E_NoticeDisappearType eDisappearType);
		public delegate void DelegateRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp);
		public delegate void DelegateRolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp);
		public delegate void OnUpdateDoubleExpHandle(int nLevelType, int nLevel);
		public delegate void DelegateExpPlusUpdate();
		public delegate void DelegateNewFunctionAnimator(int nMainFunc_pos_id);
		public delegate void DelegateTeamChange(bool bHaveTeam);
		public delegate void DelegateCarInfoChange(bool bIsTure);
		public delegate void DelegateOnTeamInfoUpdate(CTeamInfo aTeamInfo, int nWindowDepth = 0);
		public delegate void DelegateExitTeamSuccess();
		public delegate void DelegateTeamMemberHpUpdate();
		public delegate void DelegateRefreshEnemyTeamMemberList(List<CTeamMemberInfo> memberList);
		public delegate void DelegateTeamRoleStateChange(int nSpriteId, bool bIsTrue);
		public delegate void DelegateChangeMapForUiNeedShow(bool bNeedShow);
		public delegate void DelegateShowMainTaskAndTeamPanel();
		public delegate void DelegateReconnectRefresh();
		public delegate void DelegateLadderHideTheInterface(bool key);  // 竞技场界面关闭或者退

		public delegate void DelegateHideTipsbutton(bool key,bool direct = false);		
		public delegate void DelegateNpcTalkHideTheTeam(bool key);//判断npc对话时是否隐藏队伍界面
		public delegate void DelegateTipsbuttonTween();

		public delegate void DelegateMountSystemStateChange();
		public delegate void DelegateRedBag();
		public delegate void DelegateLitteMapTypeChange(bool bDetial);
		public delegate void DelegateReset(bool bResetAll);
		/// <summary>
		/// Every event field below starts null, and each relay method tests for null before
		/// invoking it, so an event the view has not assigned is simply skipped.
		/// </summary>
		public DelegateOrganInstanceGateCollison EventOrganInstanceGateCollison = null;
		public DelkegateCandleStateChange EventCandleStateChange = null;
		public DelegateRoleExpOrLevelUpdate EventRoleExpOrLevelUpdate = null;
        public OnUpdateDoubleExpHandle OnUpdateDoubleExp = null;
		public DelegateRolePeakExpOrLevelUpdate EventRolePeakExpOrLevelUpdate = null;
		public DelegateExpPlusUpdate EventExpPlusUpdate = null;
        public DelegateLitteMapTypeChange EventLittleMapTypeChange = null;
		
		public DelegateNewFunctionAnimator EventNewFunctionAnimator = null;
		public DelegateTeamChange EventTeamChange = null;
		public DelegateCarInfoChange EventCarInfoChange = null;
		public DelegateOnTeamInfoUpdate EventUpdateTeamInfo = null;
		public DelegateExitTeamSuccess EventExitTeamSuccess = null; 
		public DelegateTeamMemberHpUpdate EventTeamMemberHpUpdate = null;
		
		public DelegateRefreshEnemyTeamMemberList EventRefreshEnemyTeamMemberList = null;
		public DelegateTeamRoleStateChange EventTeamRoleStateChange = null;
		
		public DelegateChangeMapForUiNeedShow EventChangeMapForUiNeedShow = null;
		public DelegateShowMainTaskAndTeamPanel EventShowMainTaskAndTeamPanel = null;
		public DelegateReconnectRefresh EventReconnectRefresh = null;

		public DelegateLadderHideTheInterface EventLadderHideTheInterface = null;

		/// <summary>
		/// AddEventTipsbuttonTween fires both of these hide-button events, one after the other.
		/// </summary>
		public DelegateHideTipsbutton EventHideTipsbutton;
		public DelegateHideTipsbutton EventHideTipsbuttonActive;
		public DelegateNpcTalkHideTheTeam EventNpcTalkHideTheTeam;//判断npc对话时是否隐藏队伍界面
		public DelegateTipsbuttonTween EventTipsbuttonTween;

		public DelegateMountSystemStateChange EventMountOpenStateChange = null;
		public DelegateRedBag EventRedBag = null;
		public DelegateReset EventReset = null;
		#region 数据存储区

		// 刷新完动画
		public System.Action RefreshTheButtns = null;
		public System.Action<float,float> RefreshTheDungeonProgress = null;
		// 刷新功能提示信息
		public System.Action RefreshTheFuncNoticeInfo = null;
		/// <summary>
		/// Open queues these paths through AddNeedResources: strPathUi is the window itself, queued
		/// as EUi, and every other path is queued as an EPanel template.
		/// </summary>
		public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/ui_mainwindow.prefab";
		public const string const_StrSmallMonster = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_SmallMonster_Model.prefab";
		public const string const_StrBossMonster = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_BOSSMonster_Model.prefab";
		public const string const_StrOtherPlayer = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_OtherPeople_Model.prefab";
		public const string const_StrNpc = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_NPC_Model.prefab";
		public const string const_StrEliteMonster = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_EliteMonster_Model.prefab";
		public const string const_StrBuffItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_BuffModel.prefab";
		public const string const_StrMonsterPassiveModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_MonsterPassiveModel.prefab";
		public const string const_StrCarPassengerListModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_Motoring_passengerModel.prefab";
		public const string const_strTaskPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_TasklistModle.prefab";

		public const string const_strTaskTargetPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_target.prefab";//任务查看目标的小界面
		public const string const_StrTeamRoleItemInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_ItemModel.prefab";//队伍界面队员的信息（Data+ModeShare）
		public const string const_StrEnemyTeamRoleItemInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_InbreakTeamModel.prefab";//敌方队伍界面队员的信息（Data+ModeShare）
		public const string const_strRedBag = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_RedBag.prefab";//红包
		
		public const string const_strGiftReceive = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_GiftReceive.prefab";//收礼物
		public const string const_strGiftReceive2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_GiftTips.prefab";//礼物
        public const string STR_RANKLIST_ITEM = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_demonTower_listModle.prefab";
		
		//游戏领域的指针引用
		private CMoudlePlay m_iMoudlePlay = null;
		
		//碰撞到副本门时候缓存
		private COrganSpriteInstanceGate m_aCollisionOrganInstanceGateSprite = null;
		
		//刷新时间到期自动通知
		private TimeLeftNoticeHelper m_noticeHelper = null;

        /// <summary>
        /// OpenBuffList and OpenBuffInfo create these on first use, and Close sets them back to
        /// null, so the next open builds fresh instances.
        /// </summary>
        private UiBuffListLogic m_aUiBuffList;
        private UiBuffTipsLogic m_aUiBuffTips;


		/// <summary>
		/// Holds the last list passed to RefreshEnemyTeamList, kept by reference and exposed as
		/// EnemyMemberList; it is null until the first refresh.
		/// </summary>
		private List<CTeamMemberInfo> m_lEnemyMemberList = null;

		#endregion        
		#region UI事件区

		/// <summary>
		/// The LeftLogic getter creates this on first access. Close closes it and sets it to null,
		/// so any later LeftLogic access, including Open and Reset, builds a new one.
		/// </summary>
		private UiMainWndLeftLogic leftLogic;
		/// <summary>
		/// OpenExpPlus creates this on demand; CloseExpPlus only hides it and keeps the instance
		/// for reuse.
		/// </summary>
		private UiExpPlusLogic m_uiExpPlusLogic = null;

		
		#endregion

		#region 属性区
        // 已经开放的功能ID
        public List<TheFunctionInfo> allOpenFunctionID = new List<TheFunctionInfo>();
        /// <summary>
        /// 玩家自身
        /// </summary>
        public CPlayerSelfSprite SelfSprite
		{
			// Returns null when the module or its World is missing, rather than throwing.
			get
			{
				
				if(m_iMoudlePlay != null)
				{

					if(m_iMoudlePlay.World != null)
					{
						return m_iMoudlePlay.World.Self;
					}
				}
				
				return null;
			}
		}

		/// <summary>
		/// Both of these relays pass the flag straight to the view and do nothing when no handler
		/// is assigned.
		/// </summary>
		public void NpcTalkHideTheTeam(bool Key)
		{
			if(EventNpcTalkHideTheTeam!=null)
			{
				EventNpcTalkHideTheTeam(Key);
			}
		}

		public void LadderHideTheInterface(bool Key)
		{
			if(EventLadderHideTheInterface != null)
			{
				EventLadderHideTheInterface(Key);
			}
		}

		/// <summary>
		/// 自身的交通工具
		/// </summary>
		public CSprite CarSprite
		{
			// The as cast gives null when the vehicle actor is not a CCarSprite, so callers get
			// null both when the player is on no vehicle and when the vehicle is of another kind.
			get
			{
				if(m_iMoudlePlay != null &&
				     m_iMoudlePlay.World != null &&
				     m_iMoudlePlay.World.Self != null)
				{
					return m_iMoudlePlay.World.SelfController.VehicleActor as CCarSprite;
				}
				
				return null;
			}
		}

		/// <summary>
		/// The assignment replaces any earlier tween handler instead of adding to it. Both
		/// hide-button events then fire with (true, false), where the explicit false replaces the
		/// default for direct.
		/// </summary>
		public void AddEventTipsbuttonTween(DelegateTipsbuttonTween aEventTipsbuttonTween)
		{
			EventTipsbuttonTween = aEventTipsbuttonTween;
			if(EventHideTipsbutton!=null)EventHideTipsbutton(true,false);
			if(EventHideTipsbuttonActive!=null)EventHideTipsbuttonActive(true,false);
		}
		
		/// <summary>
		/// 队员血量刷新
		/// </summary>
		private void OnTeamMemberHpUpdate()
		{
			if(EventTeamMemberHpUpdate != null)
			{
				EventTeamMemberHpUpdate();
			}
		}
		
		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}
		
		/// <summary>
		/// 是否显示与副本门互动按钮
		/// </summary>
		public bool IsEnterInstanceBtnShow
		{
			// True from the moment a gate enter-collision is reported until the matching leave
			// event, or Close, clears the cached gate.
			get
			{
				if(m_aCollisionOrganInstanceGateSprite != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

        /// <summary>
        /// 当前功能ID
        /// </summary>
        private int m_CurFunctionID = -1;
        /// <summary>
        /// Stays -1 until a 657 reply or an accepted 659 reply arrives; the name, icon and message
        /// strings stay empty until then.
        /// </summary>
        public int CurFunctionID
        {
            get
            {
                return m_CurFunctionID;
            }
        }

        /// <summary>
        /// 当前功能名称
        /// </summary>
        private string m_CurFunctionBtnName = "";
        public string CurFunctionBtnName
        {
            get
            {
                return m_CurFunctionBtnName;
            }
        }

        /// <summary>
        /// 当前功能提示消息
        /// </summary>
        private string m_CurFunctionNoticeMsg = "";
        public string CurFunctionNoticeMsg
        {
            get
            {
                return m_CurFunctionNoticeMsg;
            }
        }
        
        /// <summary>
        /// 当前功能按钮图片资源ID
        /// </summary>
        private string m_CurFunctionBtnSpriteSourceID = "";
        public string CurFunctionBtnSpriteSourceID
        {
            get
            {
                return m_CurFunctionBtnSpriteSourceID;
            }
        }
        
        
        /// <summary>
        /// 请求当前功能信息列表
        /// </summary>
        public void InitTheFunctionNotice()
        {
            // Only sends the request. The answer arrives later through
            // OnSConstructionAdvanceInfoMsg, which is registered only between Open and Close.
            RequestTheInfoOfFuncTionNotice();
        }
        /// <summary>
        /// 打开功能提示界面
        /// </summary>
        public void OpenFunctionNoticeWindow()
        {
            // Looks up the current function's state in the unlocked list, and opens an ID that is
            // not in the list as NotOpen. Example: with allOpenFunctionID holding {5, HaveGet},
            // m_CurFunctionID 5 opens with HaveGet, while m_CurFunctionID 7 opens with NotOpen.
            if (allOpenFunctionID.Find(p => p.functionID == m_CurFunctionID) != null)
            {
                m_iMoudlePlay.FunctionNoticeLogic.Open(m_CurFunctionID, allOpenFunctionID.Find(p => p.functionID == m_CurFunctionID).curState);
            }
            else 
            {
                m_iMoudlePlay.FunctionNoticeLogic.Open(m_CurFunctionID, FunctionState.NotOpen);
            }
        }

        /// <summary>
        /// 请求当前可开启的功能
        /// </summary>
        private void RequestTheInfoOfFuncTionNotice()
        {

            // No field is set on the request here; the server answers with message 657.
            CRequestConstructionAdvance656 sendData = new CRequestConstructionAdvance656();
            ATPackage.Instance.SendToServer(sendData, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 当前功能是否可领取
        /// </summary>
        private bool isTheCurFunctionCanGet = false;
        /// <summary>
        /// True only when the last reply's state equals 1, which is the value of NotGet and of its
        /// alias CanGet.
        /// </summary>
        public bool IsTheCurFunctionCanGet
        {
            get
            {
                return isTheCurFunctionCanGet;
            }
        }


        # region 功能开启信息管理
        /// <summary>
        /// There are only three distinct values, 0, 1 and 2; the other names are aliases. For
        /// example (FunctionState)1 equals NotGet, CanGet, canlook and RedButton alike, so a switch
        /// cannot list both NotGet and CanGet as separate cases.
        /// </summary>
        public enum FunctionState { NotOpen = 0, NotGet, HaveGet, nostart = NotOpen, canlook = NotGet, CanGet = NotGet, RedButton = NotGet, Finish = HaveGet };
        public class TheFunctionInfo
        {
            public int functionID;
            public FunctionState curState;
        }
        /// <summary>
        /// Handles a full snapshot reply. The list is cleared and rebuilt by pairing
        /// constructionIds[i] with states[i], so states needs at least as many entries as
        /// constructionIds. constructionId and state then choose the function shown on the button,
        /// and the notice fields are rebuilt before the view is told to refresh.
        /// </summary>
        private void OnSConstructionAdvanceInfoMsg(SConstructionAdvanceInfoMsg657 _gameData)
        {
            allOpenFunctionID.Clear();
            for (int i = 0; i < _gameData.constructionIds.Count; i++)
            {
                TheFunctionInfo _fun = new TheFunctionInfo();
                _fun.functionID = _gameData.constructionIds[i];
                _fun.curState = (FunctionState)_gameData.states[i];
                allOpenFunctionID.Add(_fun);
            }

            m_CurFunctionID = _gameData.constructionId;
            isTheCurFunctionCanGet = _gameData.state == 1;
            SetTheFunctionNtoiceInfo();
            if (RefreshTheFuncNoticeInfo != null)
            {
                RefreshTheFuncNoticeInfo();
            }

        }
        /// <summary>
        /// Handles an incremental reply and ignores it completely unless rewardResult is true. A
        /// known ID has its state overwritten; an unknown ID is appended, taking the server state
        /// only when MeunButtonData has a row for it and otherwise keeping the default NotOpen.
        /// </summary>
        private void OnSUpdateConstructionAdvanceMsg659(SUpdateConstructionAdvanceMsg659 _gameData)
        {
            if (_gameData.rewardResult == true)
            {
                if (null == allOpenFunctionID.Find(p => p.functionID == _gameData.constructionId))
                {
                    TheFunctionInfo _anew = new TheFunctionInfo();
                    _anew.functionID = _gameData.constructionId;
                    MeunButtonData operateButtonData;
                    if (AData<MeunButtonData>.Dict.TryGetValue(_gameData.constructionId, out operateButtonData))
                    {
                        _anew.curState = (FunctionState)_gameData.state;
                    }
                    allOpenFunctionID.Add(_anew);
                }
                else
                {
                    // Find returns the stored TheFunctionInfo object, so assigning curState here
                    // changes the entry inside the list.
                    allOpenFunctionID.Find(p => p.functionID == _gameData.constructionId).curState =
                    (FunctionState)_gameData.state;
                }

                // Both replies end the same way: the reported ID becomes the current function, and
                // the notice text is rebuilt before RefreshTheFuncNoticeInfo fires.
                m_CurFunctionID = _gameData.constructionId;
                isTheCurFunctionCanGet = _gameData.state == 1;
                SetTheFunctionNtoiceInfo();
                if (RefreshTheFuncNoticeInfo != null)
                {
                    RefreshTheFuncNoticeInfo();
                }
            }
        }
        #endregion
        /// <summary>
        /// 设置当前功能提示及按钮信息
        /// </summary>
        private void SetTheFunctionNtoiceInfo()
        {
            // Nothing changes when m_CurFunctionID has no MeunButtonData row, so the previous
            // name, icon and message stay as they were.
            MeunButtonData operateButtonData;
            if (AData<MeunButtonData>.Dict.TryGetValue(m_CurFunctionID, out operateButtonData))
            {
                if (operateButtonData.function_Name_id != null)
                {
                    if (operateButtonData.function_Name_id != null)
                    {
                        m_CurFunctionBtnName = operateButtonData.function_Name_id;
                    }
                }
                // The icon is copied even when it is null, whereas the name keeps its old value
                // when the row's name is null.
                m_CurFunctionBtnSpriteSourceID = operateButtonData.c_icon_id;
                
                // How the message is chosen: a function that can be claimed gets one fixed text.
                // Otherwise an open_level above 0 is formatted into another text, and with no
                // level requirement the minimum level from the unlocking task's trigger condition
                // is used. Example: open_level 30 formats that text with 30; open_level 0 with an
                // open_taskid whose levelMin is 25 formats with 25.
                if (isTheCurFunctionCanGet)
                {
                    TxtData _atxtIanDa;
                    if (AData<TxtData>.Dict.TryGetValue(90094417, out _atxtIanDa))
                    {
                        m_CurFunctionNoticeMsg = _atxtIanDa.Txt;
                    }
                }
                else
                {
                    // If no branch finds its text or its task, m_CurFunctionNoticeMsg keeps
                    // whatever it held before.
                    TxtData _atxtIanDa;
                    
                    if (operateButtonData.open_level > 0)
                    {
                        if (AData<TxtData>.Dict.TryGetValue(90098141, out _atxtIanDa))
                        {
                            m_CurFunctionNoticeMsg = string.Format(_atxtIanDa.Txt, operateButtonData.open_level);
                        }
                    }
                    else
                    {
                        // 没有等级限制
                        if (AData<TaskTemplate>.Dict.ContainsKey(operateButtonData.open_taskid))
                        {
                            if (AData<TxtData>.Dict.TryGetValue(90098142, out _atxtIanDa))
                            {
                                m_CurFunctionNoticeMsg = string.Format(_atxtIanDa.Txt, AData<TaskTemplate>.Dict[operateButtonData.open_taskid].triggerCondData.levelCheckData.levelMin);
                            }
                        }

                    }
                }
            }
        }

		#endregion

        /// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="moudlePlay"></param>
		public UiMainWndLogic(CMoudlePlay moudlePlay)
		{
			//设置游戏引用
			m_iMoudlePlay = moudlePlay;
		}
		
		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUI;
		}
		
		public List<CTeamMemberInfo> EnemyMemberList
		{
			get
			{
				return m_lEnemyMemberList;
			}
		}

		/// <summary>
		/// Built on first use, with this window as its owner; the getter never returns null.
		/// </summary>
		public UiMainWndLeftLogic LeftLogic
		{
			get
			{
				if(null == leftLogic)
				{
					leftLogic = new UiMainWndLeftLogic(m_iMoudlePlay, this);
				}

				return leftLogic;
			}
		}

		/// <summary>
		/// 打开
		/// </summary>
		public override void Open()
		{
			// A second Open while the window is showing first runs Close, so the += subscriptions
			// below do not pile up; without this step each event would reach its handler twice.
			if(IsShowing)
			{
				Close();
			}
			// Returns before any subscription when the module, role info or team logic is missing.
			// Close uses the same test, so subscribing and unsubscribing stay balanced.
			if(m_iMoudlePlay == null || m_iMoudlePlay.RoleInfo == null || m_iMoudlePlay.TeamLogic == null)
			{
				return;
			}
			//请求功能开启信息
            ATPackage.Instance.RegistResponseCallback<SConstructionAdvanceInfoMsg657>(657, OnSConstructionAdvanceInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateConstructionAdvanceMsg659>(659, OnSUpdateConstructionAdvanceMsg659);
			
			m_iMoudlePlay.TeamLogic.EventTeamChange += TeamChange;
			COrganSpriteInstanceGate.EventOrganInstanceGateCollisonEnter += OnEnterOrganInstanceGateCollison;
			COrganSpriteInstanceGate.EventOrganInstanceGateCollisonLeave += OnLeaveOrganInstanceGateCollison;
			m_iMoudlePlay.TeamLogic.EventJoinTeam += OnJoinTeam;
			m_iMoudlePlay.World.EventWorldDataChanged += OnWorldChange;
			m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRoleExpOrLevelUpdate;
			m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnRolePeakExpOrLevelUpdate;
			m_iMoudlePlay.RoleInfo.UpdateDoubleExp+=OnUpdateDoubleExpLogic;
			m_iMoudlePlay.TeamLogic.EventTeamMemberHpUpdate += OnTeamMemberHpUpdate;
			m_iMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
			CCarSprite.EventSelfOnOrOffCar += OnCarPassengerChange;
			CCarSprite.EventCarPassengerInfoChange += OnCarPassengerInfoChange;
			// Close applies the same null check before it removes this handler.
			if(m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.ExpPlusLogic != null)
			{
				m_iMoudlePlay.World.ExpPlusLogic.EventExpPlusUpdate += OnExpPlusUpdate;
			}
			
			// These calls only queue resources for the base class; base.Open runs last, after
			// every queue entry and subscription is in place.
			AddNeedResources(strPathUi, TUiResourceType.EUi);
			AddNeedResources(const_StrBossMonster, TUiResourceType.EPanel);
			AddNeedResources(const_StrEliteMonster, TUiResourceType.EPanel);
			AddNeedResources(const_StrSmallMonster, TUiResourceType.EPanel);
			AddNeedResources(const_StrOtherPlayer, TUiResourceType.EPanel);
			AddNeedResources(const_StrNpc, TUiResourceType.EPanel);

			AddNeedResources(const_StrBuffItem, TUiResourceType.EPanel);

			AddNeedResources(const_StrMonsterPassiveModel, TUiResourceType.EPanel);
			AddNeedResources(const_StrCarPassengerListModel, TUiResourceType.EPanel);
			AddNeedResources(const_strTaskPanel, TUiResourceType.EPanel);
			AddNeedResources(const_strTaskTargetPanel, TUiResourceType.EPanel);
			AddNeedResources(const_StrTeamRoleItemInfo, TUiResourceType.EPanel);
			AddNeedResources(const_StrEnemyTeamRoleItemInfo, TUiResourceType.EPanel);
            AddNeedResources(const_strRedBag, TUiResourceType.EPanel);
            AddNeedResources(STR_RANKLIST_ITEM, TUiResourceType.EPanel);
            AddNeedResources(const_strGiftReceive, TUiResourceType.EPanel);
            AddNeedResources(const_strGiftReceive2, TUiResourceType.EPanel);

			// Team info updates and team creation both go to OnTeamInfoUpdate, which adds the left
			// panel's depth for the view.
			m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
			m_iMoudlePlay.TeamLogic.EventCreateTeamSuccess += OnTeamInfoUpdate;
			m_iMoudlePlay.TeamLogic.EventExitTeam += OnExitTeamSuccess;
			m_iMoudlePlay.TeamLogic.EventTeamRoleStateChange += OnTeamMemberStateChange;
			m_iMoudlePlay.LogicUi.EventMountSystemStateChange += UpdateMountOpenState;

			// The same role event has two handlers. OnRoleExpOrLevelUpdate passes every change to
			// the view, and OnLevelUpdate rebuilds the seal view only when the level itself
			// changes.
			m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnLevelUpdate;
			// OnSelfEnterScene may close this panel again once the designer finishes loading, if
			// the player is in one of the modes that hide it.
			LeftLogic.Open();
			
			base.Open();
		}

		private void UpdateMountOpenState()
		{
			if(EventMountOpenStateChange != null)
			{
				EventMountOpenStateChange();
			}
		}

		/// <summary>
		/// 刷新界面一些动画
		/// </summary>
		public override void DesignerLoadFinish()
		{
			// After the prefab loads, the scene-entry logic runs once, so the left panel's
			// visibility and the seal model match the current scene even before any scene-entry
			// event arrives.
			base.DesignerLoadFinish();

			OnSelfEnterScene();
			MakeServerLevelView();
		}
		public override void OnSelfEnterScene()
		{
			//在城主玩法或者是讨伐任务时 左下角按钮不显示
			bool bHideLeftList = m_iMoudlePlay.LogicExpedition.IsInExpedition ||
				m_iMoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance ||
				m_iMoudlePlay.LogicSoloWar.IsInSoloWar;
			
			// The panel is opened or closed only when its current state differs from the wanted
			// one, so repeated scene entries do not reopen it.
			if(bHideLeftList && LeftLogic.IsShowing)
			{
				LeftLogic.Close();
			}
			else if(!bHideLeftList && !LeftLogic.IsShowing)
			{
				LeftLogic.Open();
			}

			// Rebuilt on every scene entry, because the world type decides whether the seal view
			// is shown.
			MakeServerLevelView();
			
			base.OnSelfEnterScene();
		}
		
		public override void ReconnectRefresh()
		{
			base.ReconnectRefresh();

			// These are the same world types, 2 and 3, that make CandleNeedShow true. In them no
			// function-notice request is sent after a reconnect, but EventReconnectRefresh still
			// fires.
			if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 3 &&
			    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type != 2) {
				// 在公会副本中取消请求当前功能列表
				RequestTheInfoOfFuncTionNotice ()	;			
			}
			if(EventReconnectRefresh != null)
			{
				EventReconnectRefresh();
			}

		}

		/// <summary>
		/// Adds the left panel's current window depth, so the view can place the team panel
		/// relative to it.
		/// </summary>
		private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
		{
			if(EventUpdateTeamInfo != null)
			{
				EventUpdateTeamInfo(aTeamInfo,LeftLogic.WindowDepth);
			}
		}
		
		/// <summary>
		/// The exiting sprite ID and the exit reason are dropped; the view only learns that an exit
		/// happened.
		/// </summary>
		private void OnExitTeamSuccess(int spriteId,CLogicTeam.E_TeamExit teamExit)
		{
			if(EventExitTeamSuccess != null)
			{
				EventExitTeamSuccess();
			}
		}
		
		private void OnTeamMemberStateChange(int nSpriteId, bool bIsTrue)
		{
			if(EventTeamRoleStateChange != null)
			{
				EventTeamRoleStateChange(nSpriteId, bIsTrue);
			}
		}
		
		/// <summary>
		/// 关闭
		/// </summary>
		public override void Close()
		{
			// Uses the same guard as Open; when it fails, nothing is unsubscribed and base.Close
			// is not called.
			if(m_iMoudlePlay == null || m_iMoudlePlay.RoleInfo == null || m_iMoudlePlay.TeamLogic == null)
			{
				return;
			}
			// IsEnterInstanceBtnShow reads only this field, so clearing it makes the button state
			// report false.
			m_aCollisionOrganInstanceGateSprite = null;
			if(m_noticeHelper != null)
			{
				m_noticeHelper.ClearNotice();
			}
			CloseExpPlus();
			// World and its exp bonus logic are null-checked before their handlers are removed;
			// the team and role handlers below rely on the guard at the top.
			if(m_iMoudlePlay.World != null)
			{
				if(m_iMoudlePlay.World.ExpPlusLogic != null)
				{
					m_iMoudlePlay.World.ExpPlusLogic.EventExpPlusUpdate -= OnExpPlusUpdate;
				}
				m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
				m_iMoudlePlay.World.EventWorldDataChanged -= OnWorldChange;
			}

			// Child windows are closed and dropped, so the next open builds new instances.
			if(m_aUiBuffList != null)
			{
				m_aUiBuffList.Close();
				m_aUiBuffList = null;
			}

			if(null != leftLogic)
			{
				leftLogic.Close();
				leftLogic = null;
			}
			
			if(m_aUiBuffTips !=null)
			{
				m_aUiBuffTips.Close();
				m_aUiBuffTips = null;
			}


			// Each -= here matches a += in Open. The car and gate events are accessed through
			// their type names, so a handler left attached would keep this object reachable after
			// it closes.
			m_iMoudlePlay.TeamLogic.EventTeamChange -= TeamChange;
			COrganSpriteInstanceGate.EventOrganInstanceGateCollisonEnter -= OnEnterOrganInstanceGateCollison;
			COrganSpriteInstanceGate.EventOrganInstanceGateCollisonLeave -= OnLeaveOrganInstanceGateCollison;
			m_iMoudlePlay.TeamLogic.EventTeamMemberHpUpdate -= OnTeamMemberHpUpdate;
			m_iMoudlePlay.TeamLogic.EventJoinTeam -= OnJoinTeam;
			m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnRoleExpOrLevelUpdate;
			m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= OnRolePeakExpOrLevelUpdate;
			m_iMoudlePlay.RoleInfo.UpdateDoubleExp-=OnUpdateDoubleExpLogic;
			CCarSprite.EventSelfOnOrOffCar -= OnCarPassengerChange;
			CCarSprite.EventCarPassengerInfoChange -= OnCarPassengerInfoChange;
			m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
			m_iMoudlePlay.TeamLogic.EventCreateTeamSuccess -= OnTeamInfoUpdate;
			m_iMoudlePlay.TeamLogic.EventExitTeam -= OnExitTeamSuccess;
			m_iMoudlePlay.TeamLogic.EventTeamRoleStateChange -= OnTeamMemberStateChange;
			m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnLevelUpdate;
			if(m_iMoudlePlay.LogicUi != null)
			{
				m_iMoudlePlay.LogicUi.EventMountSystemStateChange -= UpdateMountOpenState;
			}
            // Removes the two reply handlers added in Open; after this, later 657 or 659 replies
            // no longer change allOpenFunctionID.
            ATPackage.Instance.UnregistResponseCallBack<SConstructionAdvanceInfoMsg657>(657, OnSConstructionAdvanceInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateConstructionAdvanceMsg659>(659, OnSUpdateConstructionAdvanceMsg659);
			
			base.Close();
		}

		#region buff
		/// <summary>
		/// Returns the player's own BuffList reference, or null when the module, World or Self is
		/// missing, so callers must handle null.
		/// </summary>
		public List<CBuffData> GetBuffList()
		{
			if( m_iMoudlePlay == null ||
			   m_iMoudlePlay.World == null ||
			   m_iMoudlePlay.World.Self == null )
			{
				return null;
			}
			
			return m_iMoudlePlay.World.Self.BuffList;
		}
		#endregion
		
		#region 按钮响应
		
		private void OnExpPlusUpdate()
		{
			if(EventExpPlusUpdate != null)
			{
				EventExpPlusUpdate();
			}
		}
		
		public void ShowTeamQuickInfo()
		{
		}
		
		/// <summary>
		/// 是否在队伍中
		/// </summary>
		/// <returns></returns>
		public bool SelfInTeam()
		{
			return MoudlePlay.TeamLogic.InTeam();
		}
		
		/// <summary>
		/// 是否是队长
		/// </summary>
		/// <returns></returns>
		public bool SelfIsLeader()
		{
			return MoudlePlay.TeamLogic.SelfIsLeader();
		}
		
		/// <summary>
		/// 触发角色碰撞的副本门
		/// </summary>
		public void EnterInstance()
		{
			// The three cases below are tried in order; the first one that matches opens a
			// confirmation dialog and returns, and a gate that matches none does nothing.
			if(m_iMoudlePlay == null || 
			   m_iMoudlePlay.World == null || 
			   m_iMoudlePlay.World.MyLogicCamera == null)
			{
				return;
			}
			//战斗传送门的士兵  开启玩法之后 战斗传送门
			if (m_aCollisionOrganInstanceGateSprite != null && m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team && SelfIsLeader() == true) {
				UiFindingAcupointNoticLogic logic = new UiFindingAcupointNoticLogic (m_iMoudlePlay);
				//左按钮
				UiFindingAcupointNoticLogic.BtnDesc btnDescLeft = new UiFindingAcupointNoticLogic.BtnDesc ();
				btnDescLeft.strBtnText = CTools.GetTextByStrID (90090079);	//返回
				btnDescLeft.EventCallback = () => {
					logic.Close ();
				};
				//右按钮
				UiFindingAcupointNoticLogic.BtnDesc btnDescRight = new UiFindingAcupointNoticLogic.BtnDesc ();
				btnDescRight.strBtnText = CTools.GetTextByStrID (90090140);	//确定
				// The confirm callback reads m_aCollisionOrganInstanceGateSprite when the button
				// is clicked, not when the dialog was opened.
				btnDescRight.EventCallback = () => {
					// 发送协议
					m_aCollisionOrganInstanceGateSprite.TriggerOrgan ();
					logic.Close ();
				};
				// The arguments are the title and question text IDs, the gate's instance ID, a
				// flag that is true here and in case 3 but false in case 2, the two buttons, and
				// the pop-up layer.
				logic.OpenWithContentAndBtnNoCostIcon (90090065/*进入副本*/, 90090135/*是否进入副本？*/, m_aCollisionOrganInstanceGateSprite.InstanceId, 
				                                       true, btnDescLeft, btnDescRight,E_UIWindow_Level.E_UIWindow_Level_PopUI);
				return;
			}

			if( m_aCollisionOrganInstanceGateSprite != null)
			{
				//判断 是否为公会队伍留下的传送门-点击进入时显示传送界面
				if (m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team && 
				    m_aCollisionOrganInstanceGateSprite.BelongValue == 0 && 
				    m_aCollisionOrganInstanceGateSprite.use_type == E_Sprite_BelongOrUseType.Team &&
				    m_aCollisionOrganInstanceGateSprite.UseValue == 0	)
				{
					UiFindingAcupointNoticLogic logic = new UiFindingAcupointNoticLogic(MoudlePlay);
					
					//左按钮
					UiFindingAcupointNoticLogic.BtnDesc btnDescLeft = new UiFindingAcupointNoticLogic.BtnDesc();
					btnDescLeft.strBtnText = CTools.GetTextByStrID(90090079);	//返回
					btnDescLeft.EventCallback = ()=>
					{
						logic.Close();
					};
					
					//右按钮
					UiFindingAcupointNoticLogic.BtnDesc btnDescRight = new UiFindingAcupointNoticLogic.BtnDesc();
					btnDescRight.strBtnText = CTools.GetTextByStrID(90090140);	//确定
					btnDescRight.EventCallback = ()=>
					{
						// 发送协议
						if(m_iMoudlePlay.TeamLogic.SelfIsLeader()==true)
						{
							m_aCollisionOrganInstanceGateSprite.TriggerOrgan();
							logic.Close();
						}
						else
						{
							m_iMoudlePlay.ShowNotice(90090855, (int)ECheckType.ECheckTypeOnlyPopInformation);
						}
					};

					logic.OpenWithContentAndBtnNoCostIcon(90090065/*进入副本*/, 90090135/*是否进入副本？*/, m_aCollisionOrganInstanceGateSprite.InstanceId, 
					                              false, btnDescLeft, btnDescRight, E_UIWindow_Level.E_UIWindow_Level_PopUI);
				
					return;

				}

				// Case 3 is a gate whose belong and use values both equal the player's own team
				// ID. Example: with nTeamID 42, a gate with BelongValue 42 and UseValue 42 opens
				// the dialog, while 42 and 0 matches no case and nothing happens.
				if(m_iMoudlePlay.TeamLogic.MyTeamInfo!=null)
				{
						//判断 是否为公会队伍留下的传送门-点击进入时显示传送界面
						if (m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team && 
						    m_aCollisionOrganInstanceGateSprite.BelongValue == m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID && 
						    m_aCollisionOrganInstanceGateSprite.use_type == E_Sprite_BelongOrUseType.Team &&
						    m_aCollisionOrganInstanceGateSprite.UseValue == m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID	)
						{
							UiFindingAcupointNoticLogic logic = new UiFindingAcupointNoticLogic(MoudlePlay);
							
							//左按钮
							UiFindingAcupointNoticLogic.BtnDesc btnDescLeft = new UiFindingAcupointNoticLogic.BtnDesc();
							btnDescLeft.strBtnText = CTools.GetTextByStrID(90090079);	//返回
							btnDescLeft.EventCallback = ()=>
							{
								logic.Close();
						};
							
							//右按钮
							UiFindingAcupointNoticLogic.BtnDesc btnDescRight = new UiFindingAcupointNoticLogic.BtnDesc();
							btnDescRight.strBtnText = CTools.GetTextByStrID(90090140);	//确定
							btnDescRight.EventCallback = ()=>
							{
								// 发送协议
								m_aCollisionOrganInstanceGateSprite.TriggerOrgan();
								logic.Close();
							};
							
							logic.OpenWithContentAndBtnNoCostIcon(90090065/*进入副本*/, 90090135/*是否进入副本？*/, m_aCollisionOrganInstanceGateSprite.InstanceId, 
							                                      true, btnDescLeft, btnDescRight, E_UIWindow_Level.E_UIWindow_Level_PopUI);
							
							
							
							return;
						
						}
					
				}
			}
		}
		#endregion
		
		#region 事件响应
		/// <summary>
		/// 队伍变化
		/// </summary>
		/// <param name="aTeamInfo"></param>
		private void TeamChange(CTeamInfo aTeamInfo)
		{
			// The team info argument is ignored; the view gets whether InTeam() is true at the
			// moment of the event.
			if(EventTeamChange != null)
			{
				if(m_iMoudlePlay.TeamLogic.InTeam())
				{
					EventTeamChange(true);
				}
				else
				{
					EventTeamChange(false);
				}
			}
		}
		
		private void OnJoinTeam(CTeamInfo aTeamInfo)
		{
		}
		
		/// <summary>
		/// 副本门碰撞回调
		/// </summary>
		/// <param name="aOrganSpriteInstanceGate"></param>
		private void OnEnterOrganInstanceGateCollison(COrganSpriteInstanceGate aOrganSpriteInstanceGate)
		{
			// Only the latest gate is kept: entering a second gate replaces the first, and one
			// leave event then clears it.
			m_aCollisionOrganInstanceGateSprite = aOrganSpriteInstanceGate;
			
		
			
			if(EventOrganInstanceGateCollison != null)
			{
				EventOrganInstanceGateCollison(true);
			}
		}
		
		/// <summary>
		/// 副本门碰撞离开回调
		/// </summary>
		private void OnLeaveOrganInstanceGateCollison()
		{
			m_aCollisionOrganInstanceGateSprite = null;
			
			if(EventOrganInstanceGateCollison != null)
			{
				EventOrganInstanceGateCollison(false);
			}		
		}
		
		/// <summary>
		/// 世界数据变化
		/// </summary>
		/// <param name="aOldData"></param>
		/// <param name="aNewData"></param>
		private void OnWorldChange(WorldData aOldData, WorldData aNewData)
		{
			// Any change to world data re-evaluates CandleNeedShow and sends the result, even when
			// the world type stayed the same.
			if(EventCandleStateChange != null)
			{
				EventCandleStateChange(CandleNeedShow);
			}
		}


		/// <summary>
		/// 角色经验或者等级提升
		/// </summary>
		/// <param name="nOldLevel"></param>
		/// <param name="nNewLevel"></param>
		/// <param name="nOldExp"></param>
		/// <param name="nNewExp"></param>
		private void OnRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
		{
			if(EventRoleExpOrLevelUpdate != null)
			{
				EventRoleExpOrLevelUpdate(nOldLevel, nNewLevel, nOldExp, nNewExp);
			}
		}
		
		/// <summary>
		/// 角色经验或者等级提升
		/// </summary>
		/// <param name="nOldLevel"></param>
		/// <param name="nNewLevel"></param>
		/// <param name="nOldExp"></param>
		/// <param name="nNewExp"></param>
		private void OnRolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
		{
			if(EventRolePeakExpOrLevelUpdate != null)
			{
				EventRolePeakExpOrLevelUpdate(nOldLevel, nNewLevel, nOldExp, nNewExp);
			}
		}
        private void OnUpdateDoubleExpLogic(int nLevelType, int nLevel)
        {
            // The event is also skipped when RoleInfo is null, although its values come from the
            // event arguments.
            if (OnUpdateDoubleExp != null && (m_iMoudlePlay.RoleInfo != null))
            {
                OnUpdateDoubleExp(nLevelType, nLevel);
            }
        }
		
		/// <summary>
		/// 点击副本按钮
		/// </summary>
		public void OpenInstanceSelect()
		{
			if(m_iMoudlePlay != null)
			{
				m_iMoudlePlay.UiCommonMainFrameLogic.Open(E_UICopyFrameType.Instance);
			}
		}
		
		/// <summary>
		/// 打开UI主界面
		/// </summary>
		/// <param name="eType"></param>
		public void OpenMainFrame(E_UIForType eType)
		{
			if(m_iMoudlePlay != null)
			{
				// Passes 0 for both extra parameters; the overload below sets only the first one.
				m_iMoudlePlay.OpenUiForType(eType, 0, 0);
			}
		}
		
		/// <summary>
		/// 打开UI主界面
		/// </summary>
		/// <param name="eType"></param>
		public void OpenMainFrame(E_UIForType eType, int part)
		{
			if(m_iMoudlePlay != null)
			{
				m_iMoudlePlay.OpenUiForType(eType, part, 0);
			}
		}
		
		public void OpenSelectDungeon()
		{
			if(m_iMoudlePlay != null)
			{
				m_iMoudlePlay.UIDungeonSelect.Open();
			}
		}
		
		/// <summary>
		/// 打开菜单
		/// </summary>
		public void OpenMenu()
		{
			if(m_iMoudlePlay != null && m_iMoudlePlay.FunctiontableWindow != null)
			{
				m_iMoudlePlay.FunctiontableWindow.Open();
			}
		}
		
		/// <summary>
		/// Returns false when the module or the table window is missing, so callers can use it as a
		/// plain visibility test.
		/// </summary>
		public bool CheckFunctionTableWindowIsShow()
		{
			if( m_iMoudlePlay == null || 
			   m_iMoudlePlay.FunctiontableWindow == null )
			{
				return false;
			}
			
			return m_iMoudlePlay.FunctiontableWindow.IsShowing;
		}
		
		public void OpenMap()
		{
			if(m_iMoudlePlay != null && m_iMoudlePlay.UIMap != null)
			{
				// Passes the current world template ID as the first parameter. The check is on
				// UIMap, but the window is opened through OpenUiForType.
				m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Map, m_iMoudlePlay.World.DatWorldTemplate.iId);
			}
		}
		
		public void OpenActivity()
		{
			if(m_iMoudlePlay != null)
			{
				m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Shop, 0, 0);
			}
		}
		
		public void OpenDragonVein()
		{
			if(m_iMoudlePlay != null)
			{
				m_iMoudlePlay.OpenUiForType(E_UIForType.UI_DragonVein,0,0);
			}
		}
		
		
		
		/// <summary>
		/// 按钮点击，buff界面打开
		/// </summary>
		public void OpenBuffList()
		{
			// Created once and reused; Close in this class sets it back to null.
			if(m_aUiBuffList == null)
			{
				m_aUiBuffList = new UiBuffListLogic(m_iMoudlePlay);
			}
			m_aUiBuffList.Open();
		}
		
		/// <summary>
		/// 按钮点击，buff详情界面打开
		/// </summary>
		public void OpenBuffInfo(CBuffData aData, UiBuffTipsLogic.DelegateBuffTipsClose evtCloseCallBack)
		{
			if(m_aUiBuffTips == null)
			{
				m_aUiBuffTips = new UiBuffTipsLogic(m_iMoudlePlay);
			}
			// One tips window is reused for every buff; each call replaces the data and the close
			// callback it shows.
			m_aUiBuffTips.Open(aData, evtCloseCallBack);
		}
		
		#endregion
		
		#region 服务器接口
		/// <summary>
		/// 下一级等级需要的经验数
		/// </summary>
		/// <param name="nLevel"></param>
		/// <returns></returns>
		public int NextLevelNeedExp(int nLevel)
		{
			// Both methods look up a static per-level table and pass the parameter through
			// unchanged.
			return PlayerLevelData.GetExpByLevel(nLevel);
		}
		
		public int NextPeakLevelNeedExp(int nLevel)
		{
			return PlayerPeakLevelData.GetExpByLevel(nLevel);
		}
		
		public E_LevelType CurrentLevelType
		{
			get
			{
				// Returns E_LevelType.None instead of throwing when role info is not available
				// yet.
				if(m_iMoudlePlay == null || m_iMoudlePlay.RoleInfo == null)
				{
					return E_LevelType.None;
				}
				
				return m_iMoudlePlay.RoleInfo.CurrentLevelType;
			}
		}
		
		public CRoleInfo RoleInfo
		{
			get
			{
				if(m_iMoudlePlay == null)
				{
					return null;
				}
				
				return m_iMoudlePlay.RoleInfo;
			}
		}
		
		#endregion
		
		#region 坐骑信息
		/// <summary>
		/// Each SpriteInRange call assigns a new list here, so a reference kept by the view goes
		/// stale after the next car event; it is null until the first call.
		/// </summary>
		public List<CSprite> carPassengerList;
		/// <summary>
		/// 有坐骑显示的
		/// </summary>
		/// <param name="bIsTure"></param>
		private void OnCarPassengerChange(bool bIsTure)
		{
			// Sends the on/off flag first and then recomputes nearby passengers, so handlers of
			// this event still see the previous carPassengerList.
			if(EventCarInfoChange != null)
			{
				EventCarInfoChange(bIsTure);
			}
			
			SpriteInRange();
		}
		
		/// <summary>
		/// 和队友关系变化
		/// </summary>
		private void OnCarPassengerInfoChange()
		{
			SpriteInRange();
		}
		#endregion
		
		#region 队伍
		public void OpenTeamList(ETeamListType eType)
		{
			// The team list type goes in the second extra parameter, and the first is 0.
			m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)eType);
		}
		
		public override E_UIForType UIType()
		{
			return E_UIForType.UI_TeamInfo;
		}
		
		/// <summary>
		/// 是否已经满人
		/// </summary>
		public bool IsFullTeam()
		{
			return m_iMoudlePlay.TeamLogic.IsFullTeam();
		}
		
		public bool IsHaveTeam()
		{
			if(m_iMoudlePlay == null || m_iMoudlePlay.TeamLogic == null)
			{
				return false;
			}
			
			// Unlike IsFullTeam, this returns false when the module or team logic is missing.
			return m_iMoudlePlay.TeamLogic.HaveTeam;
		}
		
		public void RefreshEnemyTeamList(System.Collections.Generic.List<CTeamMemberInfo> enemyMemberList)
		{
			// Stores the caller's list itself, then passes the same list to the view.
			m_lEnemyMemberList = enemyMemberList;
			if(EventRefreshEnemyTeamMemberList != null)
			{
				EventRefreshEnemyTeamMemberList(enemyMemberList);
			}
		}
		
		public void ShowMainTaskAndTeam()
		{
			LeftLogic.ShowMainTaskAndTeam();
		}
		#endregion
		
		public bool CandleNeedShow
		{
			get
			{
				// True only when the current world template's world_type is 2 or 3.
				return m_iMoudlePlay.World != null && 
					m_iMoudlePlay != null &&
						m_iMoudlePlay.World.DatWorldTemplate != null &&
					(m_iMoudlePlay.World.DatWorldTemplate.world_type == 2 ||m_iMoudlePlay.World.DatWorldTemplate.world_type == 3);
			}
		}
		

		
		public void OpenExpPlus()
		{
			if(m_iMoudlePlay == null || 
			   m_iMoudlePlay.World == null || 
			   m_iMoudlePlay.World.ExpPlusLogic == null || 
			   m_iMoudlePlay.World.ExpPlusLogic.ExpPlus == null)
			{
				return;
			}
			// The window opens only while a bonus exists; with no bonus, nothing happens and no
			// window is created.
			if(m_iMoudlePlay.World.ExpPlusLogic.ExpPlus.HaveExpPlus())
			{
				if(m_uiExpPlusLogic == null)
				{
					m_uiExpPlusLogic = new UiExpPlusLogic(m_iMoudlePlay);
				}
				m_uiExpPlusLogic.Open();
			}
		}
		
		public void CloseExpPlus()
		{
			// Hides the window without releasing it, so OpenExpPlus reuses the same instance.
			if(m_uiExpPlusLogic != null && m_uiExpPlusLogic.IsShowing)
			{
				m_uiExpPlusLogic.Close();
			}
		}
		
		public bool HaveExpPlus()
		{
			if(m_iMoudlePlay == null || 
			   m_iMoudlePlay.World == null || 
			   m_iMoudlePlay.World.ExpPlusLogic == null || 
			   m_iMoudlePlay.World.ExpPlusLogic.ExpPlus == null)
			{
				return false;
			}
			
			return m_iMoudlePlay.World.ExpPlusLogic.ExpPlus.HaveExpPlus();
		}
		
		
		public void OpenSmallTask(bool bIsTrue)
		{
			if(bIsTrue)
			{
				// With zero tracked tasks a notice is shown instead of the window; a false
				// argument does nothing at all.
				if(m_iMoudlePlay.LogicTask.TaskShowCount == 0)
				{
					m_iMoudlePlay.ShowNotice(90091230, (int)ECheckType.ECheckTypeOnlyPopInformation);
					return;
				}
				m_iMoudlePlay.LogicTask.UiTaskInfoLogic.Open();
			}
		}
		
		/// <summary>
		/// 点击按钮按钮后面开启的新功能的标志
		/// </summary>
		public void StartNewFunctionAnimator(int nMainFuncId_pos = 0)
		{
			if(EventNewFunctionAnimator != null)
			{
				EventNewFunctionAnimator(nMainFuncId_pos);
			}
		}
		
		/// <summary>
		/// 显示的每个坐骑的乘客
		/// </summary>
		public List<CCarPassengerInfo> CarPassengerInfo
		{
			get
			{
				// SpriteType is checked before the cast, and CarSprite is evaluated again on each
				// access, walking the module chain every time.
				if(CarSprite != null &&
				    CarSprite.SpriteType == CSprite.ESpriteType.Car )
				{
					CCarSprite aCCarSprite = CarSprite as CCarSprite;
					if(aCCarSprite != null)
					{
						return aCCarSprite.CarPassengerInfoList;
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// 找出附近共同坐骑的队员
		/// </summary>
		public void SpriteInRange()
		{
			// Compares every PlayerOther sprite in the world with every passenger roleId and skips
			// the player's own ID. Example: passengers 10 (the player), 22 and 35, with only 22
			// loaded as PlayerOther, give a list holding sprite 22. A sprite whose ID appears
			// twice among the passengers is added twice.
			carPassengerList = new List<CSprite>();
			
			if(m_iMoudlePlay.World.SpriteList != null && m_iMoudlePlay.World.SpriteList.Count > 0)
			{
				if(CarPassengerInfo != null && CarPassengerInfo.Count > 0)
				{
					for(int i=0; i < m_iMoudlePlay.World.SpriteList.Count; i++)
					{
						for(int j=0; j < CarPassengerInfo.Count; j++)
						{
							if(m_iMoudlePlay.World.SpriteList[i].SpriteType == CSprite.ESpriteType.PlayerOther && 
							    CarPassengerInfo[j].roleId != m_iMoudlePlay.World.Self.SpriteId &&
							    m_iMoudlePlay.World.SpriteList[i].SpriteId == CarPassengerInfo[j].roleId)
							{
								carPassengerList.Add(m_iMoudlePlay.World.SpriteList[i]);
							}
						}
					}
					
				}
				
			}
		}
		
		/// <summary>
		/// 打开对应按钮点击后需要触发跳转到的UI
		/// </summary>
		/// <param name="menuData"></param>
		public void OnClickGoWindow(MeunButtonData menuData)
		{
			// Does nothing when the button row has no go_serial target; otherwise it passes that
			// target's UI type and both parameters through.
			if(MoudlePlay == null || menuData == null || menuData.go_serial == null )
			{
				return ;
			}
			MoudlePlay.OpenUiForType(menuData.go_serial.eToUiType, menuData.go_serial.nPara1, menuData.go_serial.nPara2);
		}	

		/// <summary>
		/// 打开好友界面
		/// </summary>
		public void OpenFriendLogic()
		{
			m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Friends, 0, 0);
		}

		/// <summary>
		/// 重置主界面
		/// </summary>
		/// <param name="bResetAll"></param>
		public void Reset(bool bResetAll = true)
		{
			// When the function table is showing, Open is called on it again; a hidden table is
			// left hidden.
			if(m_iMoudlePlay != null && m_iMoudlePlay.FunctiontableWindow != null && m_iMoudlePlay.FunctiontableWindow.IsShowing)
			{
				m_iMoudlePlay.FunctiontableWindow.Open();
			}
			// A partial reset (false) skips the special-item and left-panel resets but still
			// notifies the view with the flag. LeftLogic is never null here, because the getter
			// builds one on demand.
			if(bResetAll)
			{
				if(m_iMoudlePlay != null && m_iMoudlePlay.UISpecialItem != null)
				{
					m_iMoudlePlay.UISpecialItem.Reset();
				}
				if(LeftLogic != null)
				{
					LeftLogic.Reset();
				}
			}
			if(EventReset != null)
			{
				EventReset(bResetAll);
			}
		}

		public UiMainWndLogic.CServerLevelModel ServerLevelModel
		{
			get
			{
				return _serverLevelModel;
			}
		}
		/// <summary>
		/// One model instance lasts for the window's lifetime, so the view can observe it once;
		/// MakeServerLevelView only changes its data.
		/// </summary>
		private CServerLevelModel _serverLevelModel = new CServerLevelModel();
		/// <summary>
		/// Holds the seal banner state. Its fields change only through SetData, which writes all
		/// three together and then calls ChangeNotify, so observers redraw once per update.
		/// </summary>
		public class CServerLevelModel : DataModel
		{
			public enum E_SelfSeverLevelViewType
			{
				NoDisplay = 0,
				LevelSeal = 1,
				PeakSeal = 2,
				/// <summary>
				/// An alias with the same value, 2, as PeakSeal.
				/// </summary>
				PeakLevelSeal = PeakSeal,
			}
			public E_SelfSeverLevelViewType ViewType 
			{
				get
				{
					return _viewType;
				}
			}
			public int SealLevel
			{
				get
				{
					return _sealLevel;
				}
			}
			/// <summary>
			/// For LevelSeal this is the next 05:00 converted by CTools.GetUTCTime; every other
			/// view type stores 0.
			/// </summary>
			public long RemoveSealTime
			{
				get
				{
					return _removeSealTime;
				}
			}
			public void SetData(E_SelfSeverLevelViewType viewType , int sealLevel , long removeSealTime )
			{
				_viewType = viewType;
				_sealLevel = sealLevel;
				_removeSealTime = removeSealTime;
				ChangeNotify();
			}
			E_SelfSeverLevelViewType _viewType = E_SelfSeverLevelViewType.NoDisplay;
			int _sealLevel = 0;
			long _removeSealTime = 0;
		}

		public void MakeServerLevelView()
		{
			// World type 12 and the battle server always get NoDisplay, before any config or level
			// check.
			if(MoudlePlay.World.DatWorldTemplate.world_type == 12 || MoudlePlay.bInBattleServer )
			{
				_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.NoDisplay, 0, 0);
				return;
			}
			// A missing or empty seal_level config also gives NoDisplay; the list's values are not
			// used any further here.
			int[] exp_stuck_level_list = GameConfigData.Get().seal_level;
			if(exp_stuck_level_list == null || exp_stuck_level_list.Length <= 0)
			{
				_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.NoDisplay, 0, 0);
				return;
			}
			CLogicUi.CServerLevelInfo info = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUi.ServerLevelInfo;
			// When the server level info is null, no branch calls SetData, so the model keeps its
			// previous state.
			if(info != null)
			{
				int role_level = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
				// Below exp_stuck_show_leve the banner is hidden, whatever the seal type.
				if(role_level >= GameConfigData.Get().exp_stuck_show_leve)
				{
					if(info.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.LevelSeal)
					{
						if(role_level >= GameConfigData.Get().exp_stuck_show_leve || role_level >= info.SealLevel)
						{
							// CurServerTimeTick is read as DateTime ticks, and the removal time is
							// the next 05:00. At 14:30 on day D it becomes 05:00 on day D+1; at
							// 03:10 on day D it stays 05:00 on day D.
							System.DateTime serverTime = new System.DateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeTick);
							System.DateTime dyTime = new System.DateTime(serverTime.Year , serverTime.Month , serverTime.Day , 0 , 0 , 0, 0);
							if(serverTime.Hour >= 5)//在5点之后小于今天4点59分59秒 大于等于今天5点，则今天的5点过后会自动解封，无需显示烧烛
							{
								dyTime = dyTime.AddDays(1);
							}
							dyTime = dyTime.AddHours(5);
							_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.LevelSeal, info.SealLevel, CTools.GetUTCTime(dyTime));
							return;
						}
						else
						{
							_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.NoDisplay, 0, 0);
							return;
						}
					}
					else if(info.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.PeakSeal)
					{
						// A peak seal is shown with no seal level and no time.
						_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.PeakSeal, 0, 0);
						return;
					}
					else
					{
						_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.NoDisplay, 0, 0);
						return;
					}
				}
				else
				{
					_serverLevelModel.SetData(CServerLevelModel.E_SelfSeverLevelViewType.NoDisplay, 0, 0);
				}
			}
		}
		
		void OnLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
		{
			// Experience-only changes are ignored; only an actual level change can cross
			// exp_stuck_show_leve.
			if(nOldLevel != nNewLevel)
			{
				MakeServerLevelView();
			}
		}

		private bool m_uiMenuFunctionShowState=false;//ui mian window menu function showstate
		public bool uiMenuFunctionShowState
		{
			get { return m_uiMenuFunctionShowState;}
			set { m_uiMenuFunctionShowState = value; }
		}

		#region 广播提示处理
		
		public enum E_NoticeDisappearType
		{
			None = 0,			// 默认
			OneClick = 1,		// 第一次点击隐藏
			UserRm = 2 			// 用户手动移除
		}
		
		public enum E_NoticeType
		{
			None = 0,
			System = 1,
			Tips = 2,
			Notice_1 = 3,
		}
		
		struct NoticeHelper
		{
			public DelegateNoticeClick EventNoticeClick;
			public E_NoticeType eNoticeType;
			public E_NoticeDisappearType eDisappearType;
		}
		
		/// <summary>
		/// Holds at most one entry per E_NoticeType, in the order AddNotice received them.
		/// </summary>
		List<NoticeHelper> m_ltNotices = new List<NoticeHelper>();
		
		// 建议这种通告这样弄，动画结束的时候，就自动添加
		// 按先后优先级添加，比如奇遇和会谈都通知，奇遇优先级高
		// true 添加成功，false 已有相同类型
		public bool AddNotice(E_NoticeType eNoticeType, DelegateNoticeClick dl, E_NoticeDisappearType eDisappearType = E_NoticeDisappearType.OneClick)
		{
			// Returns false and keeps the existing handler when a notice of the same type is
			// already queued. Example: adding Tips twice keeps the first handler and returns false
			// the second time; after RemoveNotice(Tips) it can be added again.
			for(int i = 0; i < m_ltNotices.Count; i++)
			{
				// 有相同的类型，不添加
				if(m_ltNotices[i].eNoticeType == eNoticeType)
				{
					return false;
				}
			}
			
			// NoticeHelper is a struct, so all three fields must be assigned before Add copies it
			// into the list.
			NoticeHelper tNoticeHelper;
			tNoticeHelper.eNoticeType = eNoticeType;
			tNoticeHelper.eDisappearType = eDisappearType;
			tNoticeHelper.EventNoticeClick = dl;
			
			m_ltNotices.Add(tNoticeHelper);
			
			return true;
		}
		
		public void RemoveNotice(E_NoticeType eNoticeType)
		{
			// AddNotice allows only one entry per type, so this removes at most one entry.
			for(int i = 0; i < m_ltNotices.Count; i++)
			{
				// 有相同的类型，移除
				if(m_ltNotices[i].eNoticeType == eNoticeType)
				{
					m_ltNotices.RemoveAt(i);
				}
			}
		}
		#endregion


		/// <summary>
		/// 与角色互动菜单
		/// </summary>
		/// <param name="_Aim">Aim.</param>
		public void ShowAimInteraction(CSprite _Aim)
		{
			// Only other-player sprites open the menu; for any other sprite, or null, the as cast
			// gives null and nothing happens.
			COtherPlayerSprite aOtherPlayerSprite = _Aim as COtherPlayerSprite;
			
			if(aOtherPlayerSprite != null)
			{
				// The menu data is copied from the sprite's current values, taking the career from
				// its DataRoleBase ID and choosing the head icon by its sex.
				MenuListInfo tMenuListInfo  = new MenuListInfo(aOtherPlayerSprite.SpriteId,aOtherPlayerSprite.Name,aOtherPlayerSprite.mGSValue);
				
				tMenuListInfo.bIsDefaultPosition = false;
				tMenuListInfo.nCarrer = aOtherPlayerSprite.DataRoleBase.iId;
				tMenuListInfo.eSex = aOtherPlayerSprite.Sex;
				tMenuListInfo.LevelNum = aOtherPlayerSprite.Level;
				tMenuListInfo.PeakLevel = aOtherPlayerSprite.PeakLevel;
				tMenuListInfo.nCamp = aOtherPlayerSprite.Camp;
				tMenuListInfo.HonorLevel = aOtherPlayerSprite.HonorLevel;
				tMenuListInfo.UnionName = aOtherPlayerSprite.UnionName;
				tMenuListInfo.strIcon = aOtherPlayerSprite.DataRoleBase.GetHeadIconBySex(aOtherPlayerSprite.Sex);
				tMenuListInfo.bIsOnLine = true;
				tMenuListInfo.nVipLv = aOtherPlayerSprite.VipLv;

				bool isInSameServer;
				if (aOtherPlayerSprite.CurServerId == MoudlePlay.World.Self.CurServerId) {
					isInSameServer = aOtherPlayerSprite.SpriteType == CSprite.ESpriteType.PlayerOther;
				} else {
					isInSameServer = false;
				}

				m_iMoudlePlay.UiMenuListLogic.OpenGeneralButtonMenuListWithServerInfo (tMenuListInfo, null);
			}	
		}
		
		public void ChangeLittleMapDetial(bool bDetial)
		{
			if(EventLittleMapTypeChange != null)
			{
				EventLittleMapTypeChange(bDetial);
			}
		}
	}
	
}
