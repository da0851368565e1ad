/*
 * Drives the left column of the main window. It picks which page to show from the current game
 * state: the small task list, the team quick-info list, or one of many activity sub-panels. It
 * also runs a phone icon and an express icon that ring for delegated tasks and for phone or
 * express sales. Init casts the UI logic, subscribes to game events and to message ids 221 and
 * 222, and Release removes each of those subscriptions, so most handlers assume Init has already
 * assigned m_iUiLogic. Pages are requested through m_iUiLogic.SetPage, and the EventRefreshPage
 * handler, OnRefreshPage, is where panels are actually shown and the tabs set. The phone and
 * express icons share the sale flags bShowPhoneSell and bShowExpressSell, and an active express
 * sale keeps the phone from ringing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Game.Manager;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Designer component for the left panel. Its NGUIDesignerBase overrides (Init, ShowFinished,
	/// OnSelfEnterScene, SetWindowDepth and Release) form its lifecycle. Each sub-panel it creates
	/// is registered with it through AddUiPanelByDesigner and unregistered in Release.
	/// </summary>
	[BomberUiPanelEditor()]
	public class UiMainWndLeftDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// Team tab. CheckShowTaskPanels reactivates its GameObject at the start of every pass, and
		/// some pages deactivate it again. The same object carries the UiCommonRedPointPanel that
		/// ToggleTeamRedPoint reads.
		/// </summary>
		public UIToggle m_uiToggleTeam;

		/// <summary>
		/// Task tab. OnReset, OnClickTask and SetToggle switch it on, and DelegateStageChange reads
		/// its value.
		/// </summary>
		public UIToggle m_uiToggleTask;

		/// <summary>
		/// Parent transform for every lazily created sub-panel and for the team quick-info panel.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("子挂点节点")]
		private Transform subPanelHook;

		[SerializeField]
		[TooltipAttribute("手机图片")]
		private RenlabexUISprite m_uiSpritePhone;

		[SerializeField]
		[TooltipAttribute("手机时间")]
		private UILabel m_uiLabelPhoneTime;

		[SerializeField]
		[TooltipAttribute("手机星期几")]
		private UILabel m_uiLabelWeek;

		/// <summary>
		/// Its GameObject stands for the whole phone icon in the code below: it is shown when
		/// ringing or idle and hidden when there is nothing to show. Its enabled flag starts and
		/// stops the rotation.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("手机可放弃来电动画")]
		private TweenRotation m_uiTweenRotPhone;

		[SerializeField]
		[TooltipAttribute("手机来电特效")]
		private Transform m_traPhoneEffect;

		/// <summary>
		/// Carries the TweenPosition, TweenRotation and TweenScale components that ForceTaskAnim
		/// plays forward and PhoneNoCalling plays back. Its GameObject is hidden in battle servers,
		/// union wars and some world types, and its parent is hidden on the iOS review server.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("手机不可放弃tween动画")]
		private UITweener m_uiPhoneTweenPos;

		/// <summary>
		/// Target of UI effect 91101053, which is loaded during a guide talk and removed in
		/// Release.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("手机信号特效")]
		private Transform m_traPhoneSignEffect;

		/// <summary>
		/// Collapse tween for the column. The voice panel is parented under it, so the panel moves
		/// with the column.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("收缩补间动画")]
		private TweenPosition tweenPosition;

		[SerializeField]
		private UiSmallTaskPanel m_uiSmallTaskPanel;

		[SerializeField]
		[TooltipAttribute("委托任务")]
		private UiMainNpcTalkPanel m_uiMainNpcTalkPanel;

		/// <summary>
		/// Hooks hidden while a guide talk plays. OnShowTaskAndTeam shows them again unless the
		/// player is in the first world.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("委托任务需要隐藏的挂点")]
		private List<Transform> m_ltTraDelegateTask;

		[SerializeField]
		[TooltipAttribute("队伍按钮收起")]
		private TweenRotation m_uiPackupButtonRotation;

		[SerializeField]
		[TooltipAttribute("队伍人数挂点")]
		private UILabel m_uiTeamRoleNum;

		[SerializeField]
		[TooltipAttribute("委托名字挂点")]
		private UILabel m_uiCommissionedName;

		[SerializeField]
		[TooltipAttribute("委托名字挂点黑")]
		private UILabel m_uiCommissionedNameBlack;

		[HeaderAttribute("越南18禁logo")]
		[SerializeField]
		private GameObject m_uiYNLogo;

		[SerializeField]
		[TooltipAttribute("电话销售倒计时")]
		private UILabel m_uiPhoneSellCD;

		/// <summary>
		/// Effect for a ringing phone sale. It is switched on only for the first push of a sale and
		/// switched off when the phone is idle.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("电话销售特效")]
		private UiEffectLoadPanel m_uiPhoneSellEffect;

		[SerializeField]
		[TooltipAttribute("快递销售星期几时间")]
		private UILabel m_uiExpressWeekTime;

		[SerializeField]
		[TooltipAttribute("快递销售小时时间")]
		private UILabel m_uiExpressTime;

		[SerializeField]
		[TooltipAttribute("快递销售倒计时")]
		private UILabel m_uiExpressSellCD;

		[SerializeField]
		[TooltipAttribute("快递销售特效")]
		private UiEffectLoadPanel m_uiExpressSellEffect;

		/// <summary>
		/// Holds the position, rotation and scale tweens that PlayExpressTweener plays or stops.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("快递销售动画挂点")]
		private GameObject m_uiExpressTweens;

		/// <summary>
		/// Root of the express icon. It is hidden when there is no express sale and when
		/// bIsInHideSellWorld is true.
		/// </summary>
		[SerializeField]
		[TooltipAttribute("快递销售obj")]
		private GameObject m_objExpress;

		[SerializeField]
		[TooltipAttribute("快递销售点击")]
		private GameObject m_objExpressClick;

		[HeaderAttribute("运营问卷根节点")]
		[SerializeField]
		private GameObject m_uiOperateQuestionnaireRoot;

		[HeaderAttribute("运营问卷按钮")]
		[SerializeField]
		private GameObject m_uiBtnOperateQuestionnaire;

		/// <summary>
		/// Passed by ref to the base LoadUiEffect and RemoveUiEffect calls for effect 91101053, so
		/// both calls see the same state.
		/// </summary>
		private bool PhoneSignEffectKey;

		/// <summary>
		/// Maps a page type to the prefab for pages created on demand. Pages absent from this map,
		/// such as Mt_SmallTask, Mt_Team, Mt_LadderSingle and Mt_UnionEscorting, never get a cached
		/// sub-panel. Mt_Arena and Mt_Ladder share one prefab, but because the cache is keyed by
		/// type, each gets its own instance.
		/// </summary>
		private Dictionary<MainWndLeftPageType, string> subPanelPaths;

		/// <summary>
		/// Sub-panels already instantiated, one per page type. ShowSubPanel fills it, and
		/// SetWindowDepth and Release walk it.
		/// </summary>
		private Dictionary<MainWndLeftPageType, UiMainWndLeftSubPanel> subPanels;

		private UiMainWndLogic mainLogic;

		private UiMainWndLeftLogic m_iUiLogic;

		private List<UiMainWndLeftSubPanel> allSubPanel;

		private UiTeamQuickInfoPanel m_uiTeamQuickInfoPanel;

		private UiCommonRedPointPanel m_uiToggleTeamRedPoint;

		/// <summary>
		/// True while the team page is the selected one. OnClickTeam reads it before SetPage, so
		/// only a click on the already selected team tab opens the full team list.
		/// </summary>
		private bool BIsTeamToggle;

		private bool m_bIsTalkPlaying;

		/// <summary>
		/// True in the initial state set by Init's PlayReverse. Each OnPackupButtonRotation call
		/// flips it and plays both tweens the other way, and OnReset uses it to return to the
		/// initial state.
		/// </summary>
		private bool PackupButtonRotationKey;

		private UiMainLeftVoicePanel m_uiMainLeftVoicePanel;

		/// <summary>
		/// Member count last shown on m_uiTeamRoleNum, or zero without a team. ChangeTeamTab
		/// compares new team info against it.
		/// </summary>
		private int nHasTeamRoleNum;

		/// <summary>
		/// Frame-delay timer that runs StartPlayPhoneCalling two frames after it is started. The
		/// callback stops the timer on entry.
		/// </summary>
		private TimeCallBack.Timer PhoneTaskTimer;

		/// <summary>
		/// The phone ring clip currently playing, or null. StopVoice destroys it before any
		/// replacement, so at most one plays.
		/// </summary>
		private CAudioHelper m_aAudioHeler;

		/// <summary>
		/// Repeats UpdateTime every 60 seconds once SetPhoneTime starts it.
		/// </summary>
		private TimeCallBack.Timer PhoneTimer;

		/// <summary>
		/// True when m_aAudioHeler holds the NORMAL clip 91900296 started by a forced-ring branch
		/// of PhoneCalling. False when it holds the LOOP clip 91900297, or after a phone sale ends.
		/// PhoneCalling uses it to replace the LOOP clip without restarting the NORMAL one.
		/// </summary>
		private bool bIsPlayLoopVoice;

		/// <summary>
		/// Frame-delay timer for StartPlayExpressCalling, using the same pattern as PhoneTaskTimer.
		/// </summary>
		private TimeCallBack.Timer ExpressTaskTimer;

		/// <summary>
		/// Express ring clip, kept apart from m_aAudioHeler so the phone and express sounds can be
		/// stopped separately.
		/// </summary>
		private CAudioHelper m_aAudioHelerExpress;

		/// <summary>
		/// Created on the first read once m_iUiLogic exists: the team list prefab is added under
		/// subPanelHook, given the main logic and this window's depth, and left inactive. Before
		/// Init it returns null. ShowSubPanel uses the backing field, so the panel is shown or
		/// hidden only after something has read this property.
		/// </summary>
		private UiTeamQuickInfoPanel teamQuickInfoPanel
		{
			get
			{
				if (m_iUiLogic != null && m_uiTeamQuickInfoPanel == null)
				{
					GameObject gameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList.prefab", subPanelHook);
					m_uiTeamQuickInfoPanel = (UiTeamQuickInfoPanel)gameObject.GetComponent(typeof(UiTeamQuickInfoPanel));
					m_uiTeamQuickInfoPanel.InitLogic(mainLogic, m_iUiLogic.WindowDepth);
					m_uiTeamQuickInfoPanel.gameObject.SetActive(false);
				}
				return m_uiTeamQuickInfoPanel;
			}
		}

		/// <summary>
		/// Fetched once from the team toggle's GameObject and cached. It stays null while
		/// m_uiToggleTeam is unassigned.
		/// </summary>
		public UiCommonRedPointPanel ToggleTeamRedPoint
		{
			get
			{
				if (m_uiToggleTeamRedPoint == null && m_uiToggleTeam != null)
				{
					m_uiToggleTeamRedPoint = m_uiToggleTeam.GetComponent<UiCommonRedPointPanel>();
				}
				return m_uiToggleTeamRedPoint;
			}
		}

		/// <summary>
		/// Creates every collection and timer up front, so Init and the handlers never meet a null
		/// dictionary, list or timer.
		/// </summary>
		public UiMainWndLeftDesigner()
		{
			m_ltTraDelegateTask = new List<Transform>();
			// One prefab per activity page. ShowSubPanel instantiates an entry the first time its
			// page is shown.
			Dictionary<MainWndLeftPageType, string> obj = new Dictionary<MainWndLeftPageType, string>
			{
				{
					MainWndLeftPageType.Mt_DemonTower,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_demonTower.prefab"
				},
				{
					MainWndLeftPageType.Mt_BrokenArrayGrottoes,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayGrottoes.prefab"
				},
				{
					MainWndLeftPageType.Mt_BrokenArrayArmory,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayArmory.prefab"
				},
				{
					MainWndLeftPageType.Mt_BrokenArrayPool,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayPool.prefab"
				},
				{
					MainWndLeftPageType.Mt_BrokenArrayHiddenRat,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayHiddenRat.prefab"
				},
				{
					MainWndLeftPageType.Mt_DragonVein,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DragonVein.prefab"
				},
				{
					MainWndLeftPageType.Mt_GuMuXiongXie,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_GuMuXiongXie.prefab"
				},
				{
					MainWndLeftPageType.Mt_UnionFight,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_UnionFightList.prefab"
				},
				{
					MainWndLeftPageType.Mt_Arena,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_RankArena.prefab"
				},
				{
					MainWndLeftPageType.Mt_Ladder,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_RankArena.prefab"
				},
				{
					MainWndLeftPageType.Mt_WorldBoss,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/mainLeftListwindow_WorldBoss.prefab"
				},
				{
					MainWndLeftPageType.Mt_UnionIntrusion,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/mainLeftListwindow_unionIntrusion.prefab"
				},
				{
					MainWndLeftPageType.Mt_ServiceBattlefield,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_ServiceBattleList.prefab"
				},
				{
					MainWndLeftPageType.Mt_UnionBattlefield,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/mainLeftListwindow_UnionGuildBattleList.prefab"
				},
				{
					MainWndLeftPageType.Mt_BrokenArrayNew,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/mainLeftListwindow_BrokenArrayNew.prefab"
				},
				{
					MainWndLeftPageType.Mt_Relics,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_SecretCave.prefab"
				},
				{
					MainWndLeftPageType.Mt_MarryCopy,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/mainLeftListwindow_MarryCopyWindow.prefab"
				},
				{
					MainWndLeftPageType.Mt_CallBoss,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/mainLeftListwindow_CallBossList.prefab"
				},
				{
					MainWndLeftPageType.Mt_RaidersLostArk,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/mainLeftListwindow_Treasure.prefab"
				},
				{
					MainWndLeftPageType.Mt_Parkour,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/mainLeftListwindow_Parkour.prefab"
				}
			};
			subPanelPaths = obj;
			subPanels = new Dictionary<MainWndLeftPageType, UiMainWndLeftSubPanel>();
			allSubPanel = new List<UiMainWndLeftSubPanel>();
			// Starts true to match the PlayReverse in Init, so the first click on the collapse
			// button takes the PlayForward branch.
			PackupButtonRotationKey = true;
			PhoneTaskTimer = new TimeCallBack.Timer();
			PhoneTimer = new TimeCallBack.Timer();
			ExpressTaskTimer = new TimeCallBack.Timer();
		}

		/// <summary>
		/// Wires up the column in order: widgets first, then game events, then the initial page,
		/// the phone, express and questionnaire state, and base.Init last.
		/// </summary>
		public override void Init()
		{
			// On the iOS review server the whole phone group is hidden through the tween object's
			// parent.
			if (CGameMaster.Instance.BeIosReviewSvr)
			{
				CommonDesigner.SetObjectVisable(m_uiPhoneTweenPos.transform.parent.gameObject, false);
			}
			// Every later step reads m_iUiLogic or mainLogic, so this cast has to come first.
			m_iUiLogic = (UiMainWndLeftLogic)base.UiLogic;
			mainLogic = m_iUiLogic.Mainlogic;
			// The logo is shown only when the current language is VI.
			CommonDesigner.SetObjectVisable(m_uiYNLogo, CGameMaster.Instance.CurLanguage == E_Language.VI);
			if (m_uiSmallTaskPanel != null)
			{
				// The small task panel shares this designer's UiLogic and stays hidden until a
				// page selects it.
				m_uiSmallTaskPanel.UiLogic = base.UiLogic;
				m_uiSmallTaskPanel.InitLogic(m_iUiLogic);
				m_uiSmallTaskPanel.gameObject.SetActive(false);
			}
			if (m_uiPackupButtonRotation != null)
			{
				// Sets the click handler and initial direction for the collapse button; see
				// PackupButtonRotationKey.
				UIEventListener.Get(m_uiPackupButtonRotation.gameObject).onClick = OnPackupButtonRotation;
				m_uiPackupButtonRotation.PlayReverse();
			}
			if (ToggleTeamRedPoint != null)
			{
				ToggleTeamRedPoint.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.REPORT_COMMISSION_TEAM);
			}
			// Each id is unregistered before it is registered, so running Init again does not
			// stack a second OnRecv. Both ids only rerun CheckShowTaskPanels.
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(221, OnRecv);
			Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(221, OnRecv);
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(222, OnRecv);
			Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(222, OnRecv);
			// Each subscription below has a matching removal in Release, so a handler added here
			// must also be removed there.
			m_iUiLogic.EventReset += OnReset;
			m_iUiLogic.EventUpdateTeamInfo += TriggerTeamInfoUpdate;
			m_iUiLogic.EventShowMainTaskAndTeamPanel += OnShowTaskAndTeam;
			m_iUiLogic.MoudlePlay.LogicTask.EventRefreshPhoneTask += OnRefreshTaskDepute;
			m_iUiLogic.MoudlePlay.LogicTask.EventNoticePhone += OnTaskGuideTalkUpdate;
			m_iUiLogic.MoudlePlay.TeamLogic.EventTeamInfoUpdate += TeamInfoUpdate;
			m_iUiLogic.MoudlePlay.TeamLogic.EventCreateTeamSuccess += UpdateTeamRoleNum;
			m_iUiLogic.EventRefreshPage += OnRefreshPage;
			m_iUiLogic.MoudlePlay.TrialLogic.OnTrialInit += OnTrialInit;
			m_iUiLogic.MoudlePlay.TrialLogic.OnTrialExit += OnTrialExit;
			m_iUiLogic.MoudlePlay.NewTrialLogic.OnNewTrialInit += OnTrialInit;
			m_iUiLogic.MoudlePlay.NewTrialLogic.OnNewTrialExit += OnTrialExit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventAttackerBossInit += AttackerBossInit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventAttackerBossExit += AttackerBossExit;
			m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange += OnUnionInvadeStateChange;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventCallBossInit += CallBossInit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventCallBossExit += CallBossExit;
			m_iUiLogic.MoudlePlay.LogicRaidersLostArk.EventRankTreasureUpdate += UpdateTreasureRank;
			m_iUiLogic.EventHideTheInterface += HideTheInterface;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo += OnRefreshInstanceState;
			m_iUiLogic.MoudlePlay.LogicOperateActivity.EventOperateQuestionnaireEntrance += SetOperateQuestionnaireEntrance;
			// Fills the weekday and clock labels and starts the 60 second clock timer.
			SetPhoneTime();
			if (m_uiMainNpcTalkPanel != null)
			{
				m_uiMainNpcTalkPanel.gameObject.SetActive(false);
			}
			// The NPC talk panel starts hidden. It is shown only for the Mt_MainCitiesTask page or
			// during a guide talk.
			if (m_uiMainNpcTalkPanel != null)
			{
				m_uiMainNpcTalkPanel.UiLogic = base.UiLogic;
				m_uiMainNpcTalkPanel.InitLogic(mainLogic);
			}
			if (m_uiToggleTask != null)
			{
				AddClickEvent(m_uiToggleTask.gameObject, OnClickTask);
			}
			if (m_uiToggleTeam != null)
			{
				AddClickEvent(m_uiToggleTeam.gameObject, OnClickTeam);
			}
			// Chooses the starting page from the current game state, which needs the logic cast
			// above.
			CheckShowTaskPanels();
			// After subscribing, both sale handlers run once with the current flags, so the icons
			// and countdown labels match a sale that was already active before Init.
			m_iUiLogic.MoudlePlay.EventChangePhoneSellState += OnChangePhoneSellState;
			m_iUiLogic.MoudlePlay.EventChangeExpressSellState += OnChangeExpressSellState;
			ToolsForUI.FastSetActive(m_uiPhoneSellCD, bShowPhoneSell);
			ToolsForUI.FastSetActive(m_uiExpressSellCD, bShowExpressSell);
			OnChangePhoneSellState(bShowPhoneSell);
			OnChangeExpressSellState(bShowExpressSell);
			// Click hooks for the express icon and the questionnaire button.
			ToolsForUI.AddClickEvent(m_objExpressClick, OnClickExpress);
			SetOperateQuestionnaireEntrance();
			ToolsForUI.AddClickEvent(m_uiBtnOperateQuestionnaire, OnOperateQuestionnaireClick);
			base.Init();
		}

		/// <summary>
		/// The message contents are not read; either id simply triggers a fresh page choice.
		/// </summary>
		private void OnRecv(Delegram delegram)
		{
			CheckShowTaskPanels();
		}

		/// <summary>
		/// Returns the column to its default look: expanded if it was collapsed, the task page
		/// selected and the task toggle on.
		/// </summary>
		private void OnReset()
		{
			if (!PackupButtonRotationKey)
			{
				OnPackupButtonRotation(null);
			}
			if (!m_uiSmallTaskPanel.gameObject.activeSelf)
			{
				OnClickTask(null);
			}
			if (m_uiToggleTask != null)
			{
				m_uiToggleTask.Set(value: true);
			}
		}

		/// <summary>
		/// A request to show the column while a union escort is running is only logged, and the
		/// column stays as it was. A request to hide it always applies.
		/// </summary>
		private void HideTheInterface(bool key)
		{
			if (key && m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
			{
				BLog.EI("有地方在押镖的时候打开了任务侧栏");
			}
			else
			{
				base.gameObject.SetActive(key);
			}
		}

		/// <summary>
		/// Chooses the page through an if/else chain in which the first matching condition wins, so
		/// the order sets the priority. For example, a player with grotto trial data in a world of
		/// type 4 gets Mt_BrokenArrayGrottoes with the default text id, not Mt_DragonVein. With no
		/// match it falls back to the small task page, and the chosen text id then goes to the
		/// commission labels.
		/// </summary>
		private void CheckShowTaskPanels()
		{
			// The team tab is made visible first; later branches hide it again for pages that have
			// no team view.
			if (m_uiToggleTeam.gameObject != null && !m_uiToggleTeam.gameObject.activeSelf)
			{
				m_uiToggleTeam.gameObject.SetActive(true);
			}
			// Default text id for the commission labels; some branches replace it.
			int txtId = 90098294;
			if (m_iUiLogic.MoudlePlay.DemontowerLogic.CheckInDemonTowerScene() && m_iUiLogic.MoudlePlay.DemontowerLogic.GetActivityState() == UiDemonTowerLogic.E_DemonTowerState.DEMONTOWERSTATE_PLAYING)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_DemonTower);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetGrottoesData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayGrottoes);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetArmoryData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayArmory);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetPoolData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayPool);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetHiddenRatData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayHiddenRat);
			}
			else if (m_iUiLogic.MoudlePlay.LogicFieldBoss.BossUnionInfo != null && !m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss)
			{
				txtId = 90098295;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_GuMuXiongXie);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 4)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_DragonVein);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type == 12)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionFight);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null && CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId == 32000011)
			{
				txtId = 90160408;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Arena);
			}
			else if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionIntrusion);
			}
			else if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvadeBossContend)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionIntrustionBossContend);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData != null && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData.m_eLadderType == ELadderType.yeGroup)
			{
				txtId = 90160408;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Ladder);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData != null && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData.m_eLadderType == ELadderType.yeSingle)
			{
				txtId = 90160407;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_LadderSingle);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicCrossBattle.IsInCrossBattle)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_ServiceBattlefield);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicWorldBoss.InWorldBossCombat)
			{
				txtId = 90161495;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_WorldBoss);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionBattlefield);
			}
			else if (CGameMaster.Instance.MoudlePlay.NewTrialLogic.IsMountsOrTrial || CGameMaster.Instance.MoudlePlay.NewTrialLogic.IsPetTrial || CGameMaster.Instance.MoudlePlay.NewTrialLogic.isBingYongTrial)
			{
				// From this branch on, each branch also hides the team tab that was shown at the
				// top.
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayNew);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsInMarriageCopy)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_MarryCopy);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type == 25 && m_iUiLogic.MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Relics);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk() && m_iUiLogic.MoudlePlay.LogicRaidersLostArk.CurRaidersLostArkInfo != null)
			{
				txtId = 90098472;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_RaidersLostArk);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.LogicFieldBoss.CallScrollInfo.CallScrollSelfModel != null && m_iUiLogic.MoudlePlay.LogicFieldBoss.CallScrollInfo.CallScrollSelfModel.isValid != 0)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_CallBoss);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.LogicParkour.BIsInParkourMap)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Parkour);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else
			{
				// No special activity matched, so the ordinary task list is shown.
				ShowTaskInfo();
			}
			SetCommissionedName(txtId);
		}

		/// <summary>
		/// Toggles the collapse. The rotation tween and tweenPosition always move in opposite
		/// directions, and the key records which way was played last. The GameObject argument is
		/// ignored, so OnReset can pass null.
		/// </summary>
		private void OnPackupButtonRotation(GameObject go)
		{
			if (PackupButtonRotationKey)
			{
				m_uiPackupButtonRotation.PlayForward();
				if (tweenPosition != null)
				{
					tweenPosition.PlayReverse();
				}
				PackupButtonRotationKey = false;
			}
			else
			{
				m_uiPackupButtonRotation.PlayReverse();
				if (tweenPosition != null)
				{
					tweenPosition.PlayForward();
				}
				PackupButtonRotationKey = true;
			}
		}

		/// <summary>
		/// Selects the small task page and refreshes its table markers, but only when that panel
		/// exists.
		/// </summary>
		private void ShowTaskInfo()
		{
			if (m_uiSmallTaskPanel != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_SmallTask);
				m_uiSmallTaskPanel.RefreshAllTablePoint();
			}
		}

		/// <summary>
		/// Reading teamQuickInfoPanel creates the panel on first use. With a team, a first click
		/// (BIsTeamToggle false) selects the team page and refreshes the table, and a second click
		/// on the selected tab opens the full team list and returns. Without a team, the team page
		/// is selected; then a battle server shows notice 90099269 and returns, and otherwise the
		/// join list opens and the table refreshes. A null go, as from TriggerTeamInfoUpdate, never
		/// opens the list while the player has a team.
		/// </summary>
		private void OnClickTeam(GameObject go)
		{
			if (teamQuickInfoPanel != null)
			{
				// Captured before SetPage, so the value shows whether the team page was already
				// selected before this click.
				bool bIsTeamToggle = BIsTeamToggle;
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Team);
				if (m_iUiLogic.IsHaveTeam())
				{
					if (bIsTeamToggle && go != null)
					{
						m_iUiLogic.OpenTeamList(ETeamListType.ETeamListType_HasTeam);
						return;
					}
				}
				else
				{
					if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
					{
						CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
						return;
					}
					m_iUiLogic.OpenTeamList(ETeamListType.ETeamListType_NotJoin);
				}
			}
			if (teamQuickInfoPanel != null)
			{
				teamQuickInfoPanel.RefreshTable();
			}
			SetToggle(MainWndLeftPageType.Mt_Team);
		}

		/// <summary>
		/// Follows the same idea as CheckShowTaskPanels, but for a click on the task tab. It is a
		/// first-match chain with its own order: world boss, new union war and cross battle are
		/// checked before union invasion and ladder, union escort has its own page, and no
		/// commission text is set. In the fallback, an inactive small task panel is selected as a
		/// page, while an active one asks the logic to OpenSmallTask. The task toggle is switched
		/// on in every case.
		/// </summary>
		private void OnClickTask(GameObject go)
		{
			if (m_iUiLogic.MoudlePlay.DemontowerLogic.CheckInDemonTowerScene() && m_iUiLogic.MoudlePlay.DemontowerLogic.GetActivityState() == UiDemonTowerLogic.E_DemonTowerState.DEMONTOWERSTATE_PLAYING)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_DemonTower);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetGrottoesData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayGrottoes);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetArmoryData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayArmory);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetPoolData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayPool);
			}
			else if (m_iUiLogic.MoudlePlay.TrialLogic.GetHiddenRatData() != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayHiddenRat);
			}
			else if (m_iUiLogic.MoudlePlay.LogicFieldBoss.BossUnionInfo != null && !m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_GuMuXiongXie);
			}
			else if (m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 4)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_DragonVein);
			}
			else if (m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 12)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionFight);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId == 32000011)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Arena);
			}
			else if (m_iUiLogic.MoudlePlay.LogicWorldBoss.InWorldBossCombat)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_WorldBoss);
			}
			else if (m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionBattlefield);
			}
			else if (m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_ServiceBattlefield);
			}
			else if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionIntrusion);
			}
			else if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvadeBossContend)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionIntrustionBossContend);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData != null && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData.m_eLadderType == ELadderType.yeGroup)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Ladder);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData != null && CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData.m_eLadderType == ELadderType.yeSingle)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_LadderSingle);
			}
			else if (CGameMaster.Instance.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_UnionEscorting);
			}
			else if (m_iUiLogic.MoudlePlay.NewTrialLogic.IsMountsOrTrial || m_iUiLogic.MoudlePlay.NewTrialLogic.IsPetTrial || m_iUiLogic.MoudlePlay.NewTrialLogic.isBingYongTrial)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_BrokenArrayNew);
			}
			else if (m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 25)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Relics);
			}
			else if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsInMarriageCopy)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_MarryCopy);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.LogicFieldBoss.CallScrollInfo.CallScrollSelfModel != null && m_iUiLogic.MoudlePlay.LogicFieldBoss.CallScrollInfo.CallScrollSelfModel.isValid != 0)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_CallBoss);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk() && m_iUiLogic.MoudlePlay.LogicRaidersLostArk.CurRaidersLostArkInfo != null)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_RaidersLostArk);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_iUiLogic.MoudlePlay.LogicParkour.BIsInParkourMap)
			{
				m_iUiLogic.SetPage(MainWndLeftPageType.Mt_Parkour);
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			else if (m_uiSmallTaskPanel != null)
			{
				if (!m_uiSmallTaskPanel.gameObject.activeSelf)
				{
					m_iUiLogic.SetPage(MainWndLeftPageType.Mt_SmallTask);
				}
				else
				{
					m_iUiLogic.OpenSmallTask(true);
				}
				m_uiSmallTaskPanel.RefreshAllTablePoint();
			}
			if (m_uiToggleTask != null)
			{
				m_uiToggleTask.Set(value: true);
			}
		}

		/// <summary>
		/// Handles the logic's page-change event. It shows the panel for the page, hides the team
		/// tab for the listed pages that have no team view, and brings the two toggles in line with
		/// the page.
		/// </summary>
		private void OnRefreshPage(MainWndLeftPageType type)
		{
			ShowSubPanel(type);
			if ((type == MainWndLeftPageType.Mt_DragonVein || type == MainWndLeftPageType.Mt_Ladder || type == MainWndLeftPageType.Mt_LadderSingle || type == MainWndLeftPageType.Mt_ServiceBattlefield || type == MainWndLeftPageType.Mt_UnionBattlefield || type == MainWndLeftPageType.Mt_MarryCopy || type == MainWndLeftPageType.Mt_CallBoss || type == MainWndLeftPageType.Mt_RaidersLostArk) && m_uiToggleTeam.gameObject != null && m_uiToggleTeam.gameObject.activeSelf)
			{
				m_uiToggleTeam.gameObject.SetActive(false);
			}
			SetToggle(type);
		}

		/// <summary>
		/// Keeps the tabs exclusive. Mt_Team turns the team toggle on, the task toggle off and sets
		/// BIsTeamToggle. Any other page clears BIsTeamToggle and does the reverse, so activity
		/// pages count as the task tab.
		/// </summary>
		public void SetToggle(MainWndLeftPageType type)
		{
			if (type == MainWndLeftPageType.Mt_Team)
			{
				if (!BIsTeamToggle)
				{
					BIsTeamToggle = true;
				}
				if (m_uiToggleTask != null)
				{
					m_uiToggleTask.Set(value: false);
				}
				if (m_uiToggleTeam != null)
				{
					m_uiToggleTeam.Set(value: true);
				}
			}
			else
			{
				BIsTeamToggle = false;
				if (m_uiToggleTeam != null)
				{
					m_uiToggleTeam.Set(value: false);
				}
				if (m_uiToggleTask != null)
				{
					m_uiToggleTask.Set(value: true);
				}
			}
		}

		/// <summary>
		/// Both labels get the same localized text for txtId.
		/// </summary>
		private void SetCommissionedName(int txtId)
		{
			if (m_uiCommissionedName != null)
			{
				m_uiCommissionedName.text = CTools.GetTextByStrID(txtId);
			}
			if (m_uiCommissionedNameBlack != null)
			{
				m_uiCommissionedNameBlack.text = CTools.GetTextByStrID(txtId);
			}
		}

		/// <summary>
		/// Shows one page. The fixed panels (NPC talk, team quick info, small task) and the union
		/// escort view are switched by type. Every cached sub-panel except the one for type is
		/// hidden, and the match is shown. The team quick-info panel is also shown for
		/// Mt_LadderSingle.
		/// </summary>
		private void ShowSubPanel(MainWndLeftPageType type)
		{
			if (m_uiMainNpcTalkPanel != null)
			{
				if (type == MainWndLeftPageType.Mt_MainCitiesTask)
				{
					m_uiMainNpcTalkPanel.gameObject.SetActive(true);
				}
				else
				{
					m_uiMainNpcTalkPanel.gameObject.SetActive(false);
				}
			}
			if (m_uiTeamQuickInfoPanel != null)
			{
				if (type == MainWndLeftPageType.Mt_Team || type == MainWndLeftPageType.Mt_LadderSingle)
				{
					m_uiTeamQuickInfoPanel.Show();
				}
				else
				{
					m_uiTeamQuickInfoPanel.Hide();
				}
			}
			if (m_uiSmallTaskPanel != null)
			{
				if (type == MainWndLeftPageType.Mt_SmallTask)
				{
					m_uiSmallTaskPanel.gameObject.SetActive(true);
				}
				else
				{
					m_uiSmallTaskPanel.gameObject.SetActive(false);
				}
			}
			if (type == MainWndLeftPageType.Mt_UnionEscorting)
			{
				if (!CGameMaster.Instance.MoudlePlay.UnionEscortingLogic.IsShowing)
				{
					CGameMaster.Instance.MoudlePlay.UnionEscortingLogic.Open();
				}
			}
			else if (CGameMaster.Instance.MoudlePlay.UnionEscortingLogic.IsShowing)
			{
				CGameMaster.Instance.MoudlePlay.UnionEscortingLogic.Close();
			}
			// For Mt_Ladder, camp points are requested only when its panel was already active
			// before Show, that is, when the ladder page is shown again while visible. A panel
			// being revealed or freshly created does not send the request here.
			Dictionary<MainWndLeftPageType, UiMainWndLeftSubPanel>.Enumerator enumerator = subPanels.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<MainWndLeftPageType, UiMainWndLeftSubPanel> current = enumerator.Current;
				if (current.Key != type)
				{
					current.Value.Hide();
					continue;
				}
				if (type == MainWndLeftPageType.Mt_Ladder && current.Value.gameObject.activeSelf)
				{
					m_iUiLogic.MoudlePlay.LogicLadder.SendRequestLadderCampAllPoints();
				}
				current.Value.Show();
			}
			// Stops when the page already has a cached panel, has no prefab path, or the logic is
			// not set yet. Only the first show of a mapped page gets past this check.
			if (subPanels.ContainsKey(type) || !subPanelPaths.ContainsKey(type) || !(m_iUiLogic != null))
			{
				return;
			}
			// The new panel is tagged with its page type, shown, registered with this designer and
			// cached, so later calls go through the loop above. If the prefab has no
			// UiMainWndLeftSubPanel component, nothing is cached.
			GameObject gameObject = m_iUiLogic.AddPanelWithPathAndLoacalData(subPanelPaths[type], subPanelHook);
			if (!(gameObject == null))
			{
				UiMainWndLeftSubPanel uiMainWndLeftSubPanel = (UiMainWndLeftSubPanel)gameObject.GetComponent(typeof(UiMainWndLeftSubPanel));
				if (uiMainWndLeftSubPanel != null)
				{
					uiMainWndLeftSubPanel.m_aMainWndLeftPageType = type;
					uiMainWndLeftSubPanel.Show();
					uiMainWndLeftSubPanel.AddUiPanelByDesigner(this);
					subPanels.Add(type, uiMainWndLeftSubPanel);
				}
			}
		}

		/// <summary>
		/// Called on entering a scene. Both icons return to idle, the page is chosen again, the
		/// voice room list button is greyed during a new union war, and the questionnaire entrance
		/// is checked again.
		/// </summary>
		public override void OnSelfEnterScene()
		{
			PhoneNoCalling();
			ExpressNoCalling();
			CheckShowTaskPanels();
			if (m_uiMainLeftVoicePanel != null)
			{
				ToolsForUI.SetBtnGray(m_uiMainLeftVoicePanel.openVoiceRoomListBtn, CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle);
			}
			SetOperateQuestionnaireEntrance();
		}

		/// <summary>
		/// While an instance is in the Opened state, the phone tween object is hidden. In any other
		/// state the task phone is re-evaluated as if the task order had changed.
		/// </summary>
		private void OnRefreshInstanceState()
		{
			if (m_iUiLogic.MoudlePlay.InstanceLogic.InstanceStateType == E_InstanceStateType.Opened)
			{
				if (m_uiPhoneTweenPos != null)
				{
					CTools.SetActive(m_uiPhoneTweenPos.gameObject, bActive: false);
				}
			}
			else
			{
				OnRefreshTaskDepute(bSortChange: true);
			}
		}

		/// <summary>
		/// Creates the voice panel once under tweenPosition, resets its local transform so it sits
		/// on the collapse anchor, and initializes it. It is not created when BIsSingleVieLanguage
		/// is set. ShowFinished is then called on whatever panel exists, on every call.
		/// </summary>
		private void OpenMainLeftVoicePanel()
		{
			if (tweenPosition == null)
			{
				BLog.E(this, "左侧语音面板挂点丢失");
				return;
			}
			if (m_uiMainLeftVoicePanel == null && !CGameMaster.Instance.BIsSingleVieLanguage)
			{
				GameObject gameObject = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/ui_mainlift_RealTimeSpeech.prefab", tweenPosition.transform);
				if (gameObject != null)
				{
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localRotation = Quaternion.identity;
					gameObject.transform.localScale = Vector3.one;
					m_uiMainLeftVoicePanel = gameObject.GetComponent<UiMainLeftVoicePanel>();
				}
				if (m_uiMainLeftVoicePanel != null)
				{
					m_uiMainLeftVoicePanel.Init(base.UiLogic);
				}
			}
			if (m_uiMainLeftVoicePanel != null)
			{
				m_uiMainLeftVoicePanel.ShowFinished();
			}
		}

		/// <summary>
		/// While the world type is 3 and the task toggle is off, switches back to the task tab
		/// through OnClickTask.
		/// </summary>
		private void DelegateStageChange()
		{
			if (m_iUiLogic == null)
			{
				return;
			}
			if (m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 3 && !m_uiToggleTask.value)
			{
				OnClickTask(null);
			}
		}

		/// <summary>
		/// This handler and the ones below only rerun CheckShowTaskPanels, since entering or
		/// leaving each activity can change which branch of that chain matches.
		/// </summary>
		private void OnTrialInit()
		{
			CheckShowTaskPanels();
		}

		private void OnTrialExit()
		{
			CheckShowTaskPanels();
		}

		private void AttackerBossInit()
		{
			CheckShowTaskPanels();
		}

		private void AttackerBossExit()
		{
			CheckShowTaskPanels();
		}

		private void CallBossInit()
		{
			CheckShowTaskPanels();
		}

		private void CallBossExit()
		{
			CheckShowTaskPanels();
		}

		private void UpdateTreasureRank()
		{
			CheckShowTaskPanels();
		}

		/// <summary>
		/// When union invasion ends (state false), the small task panel is also told, after the
		/// page has been chosen again.
		/// </summary>
		private void OnUnionInvadeStateChange(bool state)
		{
			CheckShowTaskPanels();
			if (!state && m_uiSmallTaskPanel != null)
			{
				m_uiSmallTaskPanel.OnUnionInvadeStateChange();
			}
		}

		/// <summary>
		/// Runs after the panel is shown. It rechecks the instance state, fills the member count
		/// (the argument is not read), creates or refreshes the voice panel, and then calls the
		/// base.
		/// </summary>
		public override void ShowFinished()
		{
			OnRefreshInstanceState();
			UpdateTeamRoleNum(null);
			OpenMainLeftVoicePanel();
			base.ShowFinished();
		}

		/// <summary>
		/// Undoes Init. It drops both message ids and every event handler, removes the sign effect,
		/// and releases the fixed panels and the team quick-info panel. It then cleans up the
		/// sub-panels, both clips, the voice panel and the sale countdowns.
		/// </summary>
		public override void Release()
		{
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(221, OnRecv);
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(222, OnRecv);
			m_iUiLogic.EventReset -= OnReset;
			m_iUiLogic.EventUpdateTeamInfo -= TriggerTeamInfoUpdate;
			m_iUiLogic.EventShowMainTaskAndTeamPanel -= OnShowTaskAndTeam;
			m_iUiLogic.MoudlePlay.LogicTask.EventRefreshPhoneTask -= OnRefreshTaskDepute;
			m_iUiLogic.MoudlePlay.LogicTask.EventNoticePhone -= OnTaskGuideTalkUpdate;
			m_iUiLogic.MoudlePlay.TeamLogic.EventTeamInfoUpdate -= TeamInfoUpdate;
			m_iUiLogic.MoudlePlay.TeamLogic.EventCreateTeamSuccess -= UpdateTeamRoleNum;
			m_iUiLogic.EventRefreshPage -= OnRefreshPage;
			m_iUiLogic.MoudlePlay.TrialLogic.OnTrialInit -= OnTrialInit;
			m_iUiLogic.MoudlePlay.TrialLogic.OnTrialExit -= OnTrialExit;
			m_iUiLogic.MoudlePlay.NewTrialLogic.OnNewTrialInit -= OnTrialInit;
			m_iUiLogic.MoudlePlay.NewTrialLogic.OnNewTrialExit -= OnTrialExit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventAttackerBossInit -= AttackerBossInit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventAttackerBossExit -= AttackerBossExit;
			m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange -= OnUnionInvadeStateChange;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventCallBossInit -= CallBossInit;
			m_iUiLogic.MoudlePlay.LogicFieldBoss.EventCallBossExit -= CallBossExit;
			m_iUiLogic.MoudlePlay.LogicRaidersLostArk.EventRankTreasureUpdate -= UpdateTreasureRank;
			m_iUiLogic.EventHideTheInterface -= HideTheInterface;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshInstanceInfo -= OnRefreshInstanceState;
			m_iUiLogic.MoudlePlay.LogicOperateActivity.EventOperateQuestionnaireEntrance -= SetOperateQuestionnaireEntrance;
			if (m_traPhoneSignEffect != null)
			{
				RemoveUiEffect(91101053, m_traPhoneSignEffect.transform, ref PhoneSignEffectKey);
			}
			if (m_uiSmallTaskPanel != null)
			{
				m_uiSmallTaskPanel.Release();
			}
			if (m_uiMainNpcTalkPanel != null)
			{
				m_uiMainNpcTalkPanel.Release();
			}
			if (m_uiTeamQuickInfoPanel != null)
			{
				m_uiTeamQuickInfoPanel.Release();
				m_iUiLogic.RemovePanel(m_uiTeamQuickInfoPanel.gameObject);
				m_uiTeamQuickInfoPanel = null;
			}
			if (m_uiToggleTeamRedPoint != null)
			{
				m_uiToggleTeamRedPoint.Release(true);
			}
			// Each cached sub-panel is released, detached from this designer and removed. The
			// dictionary is then cleared so it holds no references to removed panels.
			Dictionary<MainWndLeftPageType, UiMainWndLeftSubPanel>.Enumerator enumerator = subPanels.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<MainWndLeftPageType, UiMainWndLeftSubPanel> current = enumerator.Current;
				current.Value.Release();
				current.Value.RemoveUiPanelByDesigner(this);
				base.UiLogic.RemovePanel(current.Value.gameObject);
			}
			subPanels.Clear();
			// Both ring clips are destroyed and the voice panel removed, so no sound or panel
			// outlives the column.
			StopVoice();
			StopVoiceExpress();
			if (m_uiMainLeftVoicePanel != null)
			{
				m_uiMainLeftVoicePanel.Release();
				base.UiLogic.RemovePanel(m_uiMainLeftVoicePanel.gameObject);
				m_uiMainLeftVoicePanel = null;
			}
			m_iUiLogic.MoudlePlay.EventChangePhoneSellState -= OnChangePhoneSellState;
			m_iUiLogic.MoudlePlay.EventChangeExpressSellState -= OnChangeExpressSellState;
			// The names must match the method names given to InvokeRepeating, or the repeating
			// countdowns keep running.
			CancelInvoke("UpdatePhoneSellCountDown");
			CancelInvoke("UpdateExpressSellCountDown");
			if (m_uiPhoneSellEffect != null)
			{
				m_uiPhoneSellEffect.SetActive(false);
			}
			if (m_uiExpressSellEffect != null)
			{
				m_uiExpressSellEffect.Release();
			}
			base.Release();
		}

		/// <summary>
		/// Editor-bound click on the phone. It does nothing without logic, in the first world, or
		/// while a guide talk plays. Otherwise the phone is set idle, its ring is stopped, and a
		/// deferrable popup is queued: the sale popup with PhoneSellInfo during a phone sale, else
		/// the task phone popup.
		/// </summary>
		[BomberUiMethodEditor()]
		private void OnClickPhone()
		{
			if (m_iUiLogic == null || m_iUiLogic.MoudlePlay.World.IsFirstWorld() || m_bIsTalkPlaying)
			{
				return;
			}
			PhoneNoCalling();
			StopVoice();
			if (bShowPhoneSell)
			{
				PopupManager.aPopupManager.AddTask(new PopupPhoneSell
				{
					m_ePopupType = E_Popup.DeferrablePopup,
					SellInfo = m_iUiLogic.MoudlePlay.PhoneSellInfo
				});
			}
			else
			{
				PopupManager.aPopupManager.AddTask(new PopupTaskPhone
				{
					m_ePopupType = E_Popup.DeferrablePopup
				});
			}
		}

		/// <summary>
		/// Timer callback every 60 seconds. It writes the 24-hour HH:mm time, for example 14:05, to
		/// m_uiLabelWeek and m_uiExpressTime. The weekday labels are set only by SetPhoneTime and
		/// are not refreshed here.
		/// </summary>
		private void UpdateTime(object iTarget)
		{
			string text = DateTime.Now.ToString("HH:mm");
			if (m_uiLabelWeek != null)
			{
				m_uiLabelWeek.text = text;
			}
			if (m_uiExpressTime != null)
			{
				m_uiExpressTime.text = text;
			}
		}

		/// <summary>
		/// After the base call, passes the depth to each cached sub-panel, skipping null entries.
		/// </summary>
		public override void SetWindowDepth(int nDepth)
		{
			base.SetWindowDepth(nDepth);
			Dictionary<MainWndLeftPageType, UiMainWndLeftSubPanel>.Enumerator enumerator = subPanels.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<MainWndLeftPageType, UiMainWndLeftSubPanel> current = enumerator.Current;
				UiMainWndLeftSubPanel value = current.Value;
				if (value != null)
				{
					value.SetWindowDepth(nDepth);
				}
			}
		}

		/// <summary>
		/// Adapts the team event's one-argument signature to TriggerTeamInfoUpdate.
		/// </summary>
		private void TeamInfoUpdate(CTeamInfo teamInfo)
		{
			TriggerTeamInfoUpdate(teamInfo);
		}

		/// <summary>
		/// Opens the team page when the team has grown, then updates the count. The order matters
		/// because ChangeTeamTab compares against the old nHasTeamRoleNum. For example, with a
		/// shown count of 2 and new info with 3 members, the tab switches and UpdateTeamRoleNum
		/// then stores 3. In the reverse order the comparison would be 3 against 3 and never
		/// switch.
		/// </summary>
		private void TriggerTeamInfoUpdate(CTeamInfo teamInfo, int nWindowDepth = 0)
		{
			if (ChangeTeamTab(teamInfo))
			{
				OnClickTeam(null);
			}
			UpdateTeamRoleNum(teamInfo);
		}

		/// <summary>
		/// The argument is not read; the count always comes from TeamLogic.MyTeamInfo. With a team,
		/// the label shows the member count and is visible. Without one, the label is blanked and
		/// hidden and the stored count is reset to 0, so joining any team later counts as growth.
		/// </summary>
		private void UpdateTeamRoleNum(CTeamInfo aTeamInfo)
		{
			if (m_uiTeamRoleNum != null && m_iUiLogic.MoudlePlay.TeamLogic != null)
			{
				if (m_iUiLogic.MoudlePlay.TeamLogic.HaveTeam)
				{
					ToolsForUI.FastSetActive(m_uiTeamRoleNum, true);
					nHasTeamRoleNum = m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo.GetTeamRoleNum();
					m_uiTeamRoleNum.text = nHasTeamRoleNum.ToString();
				}
				else
				{
					m_uiTeamRoleNum.text = " ";
					ToolsForUI.FastSetActive(m_uiTeamRoleNum, false);
					nHasTeamRoleNum = 0;
				}
			}
		}

		/// <summary>
		/// True only when the new team has more members than were last shown; null info never
		/// switches tabs.
		/// </summary>
		private bool ChangeTeamTab(CTeamInfo aTeamInfo)
		{
			if (aTeamInfo == null)
			{
				return false;
			}
			return nHasTeamRoleNum < aTeamInfo.GetTeamRoleNum();
		}

		/// <summary>
		/// True only while the logic exists and PhoneSellInfo reports a phone sale; a null at any
		/// step gives false.
		/// </summary>
		private bool bShowPhoneSell
		{
			get
			{
				if (m_iUiLogic != null && m_iUiLogic.MoudlePlay.PhoneSellInfo != null && m_iUiLogic.MoudlePlay.PhoneSellInfo.bHavePhoneSell)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Re-evaluates the task phone. During a phone sale the sale owns the icon, so nothing else
		/// happens. With bSortChange, a non-empty task list and no express sale, the tasks are
		/// sorted into UiTaskPhoneLogic. If that yields any tasks, the phone tween object is shown
		/// or hidden by battle server, union war and world type, and ringing starts two frames
		/// later. Every other case sets the phone idle.
		/// </summary>
		private void OnRefreshTaskDepute(bool bSortChange)
		{
			if (m_traPhoneSignEffect != null)
			{
				m_traPhoneSignEffect.gameObject.SetActive(false);
			}
			if (bShowPhoneSell)
			{
				return;
			}
			if (bSortChange && m_iUiLogic.MoudlePlay.LogicTask.ltTaskInfoList != null && m_iUiLogic.MoudlePlay.LogicTask.ltTaskInfoList.Count > 0 && !bShowExpressSell)
			{
				m_iUiLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.TaskDeputeList(m_iUiLogic.MoudlePlay.LogicTask.ltTaskInfoList);
				if (m_iUiLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.ltTaskByType != null && m_iUiLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.ltTaskByType.Count > 0)
				{
					if (m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null)
					{
						// World types 2 and 100 hide the phone. When no world template is loaded,
						// only the battle server and union war checks apply.
						CTools.SetActive(m_uiPhoneTweenPos.gameObject, bActive: !m_iUiLogic.MoudlePlay.bInBattleServer && !m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar && m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type != 2 && m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type != 100);
					}
					else if (m_uiPhoneTweenPos != null)
					{
						CTools.SetActive(m_uiPhoneTweenPos.gameObject, !m_iUiLogic.MoudlePlay.bInBattleServer && !m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar);
					}
					TimeCallBack.BeginForHowManyFramesAfterCallBack(PhoneTaskTimer, 2, StartPlayPhoneCalling);
				}
				else
				{
					PhoneNoCalling();
				}
			}
			else
			{
				PhoneNoCalling();
			}
		}

		/// <summary>
		/// Called after the delay set by OnRefreshTaskDepute or OnChangePhoneSellState. An express
		/// sale suppresses the phone entirely. During a phone sale, the express icon is silenced
		/// and idled and the countdown restarts once per second (cancelled first so repeated calls
		/// do not stack). The sale rings only on its first push, which sets bPushShow; later calls
		/// leave the phone idle with the effect off. Without a sale, a task call rings.
		/// </summary>
		private void StartPlayPhoneCalling(object iTarget)
		{
			TimeCallBack.StopAllSelf(PhoneTaskTimer);
			if (bShowExpressSell)
			{
				return;
			}
			if (bShowPhoneSell)
			{
				StopVoiceExpress();
				ExpressNoCalling();
				CancelInvoke("UpdatePhoneSellCountDown");
				InvokeRepeating("UpdatePhoneSellCountDown", 1f, 1f);
				if (!m_iUiLogic.MoudlePlay.PhoneSellInfo.bPushShow)
				{
					m_iUiLogic.MoudlePlay.PhoneSellInfo.bPushShow = true;
					if (m_uiPhoneSellEffect != null)
					{
						m_uiPhoneSellEffect.SetActive(true);
					}
					PhoneCalling();
				}
				else
				{
					if (m_uiPhoneSellEffect != null)
					{
						m_uiPhoneSellEffect.SetActive(false);
					}
					PhoneNoCalling();
				}
			}
			else
			{
				PhoneCalling();
			}
		}

		/// <summary>
		/// Shows the ringing phone: sprite 91203986 for a sale or 91201962 for a task, time labels
		/// hidden and call effect on. If the task phone window is already showing, animation and
		/// sound are left alone. A sale, or a task that CanGiveUp, gets the forced animation and
		/// the NORMAL clip 91900296. Any other task gets NoForceTaskAnim and the LOOP clip
		/// 91900297.
		/// </summary>
		private void PhoneCalling()
		{
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.gameObject.SetActive(true);
			}
			if (m_uiSpritePhone != null)
			{
				if (bShowPhoneSell)
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91203986].SourcePath, null);
				}
				else
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91201962].SourcePath, null);
				}
			}
			if (m_uiLabelWeek != null)
			{
				m_uiLabelWeek.gameObject.SetActive(false);
			}
			if (m_uiLabelPhoneTime != null)
			{
				m_uiLabelPhoneTime.gameObject.SetActive(false);
			}
			if (m_traPhoneEffect != null)
			{
				m_traPhoneEffect.gameObject.SetActive(true);
			}
			if (m_iUiLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.IsShowing)
			{
				return;
			}
			if (bShowPhoneSell)
			{
				ForceTaskAnim();
				// Starts the NORMAL clip when nothing plays or the LOOP clip is playing; a NORMAL
				// clip already playing keeps running.
				if (m_aAudioHeler == null || !bIsPlayLoopVoice)
				{
					StopVoice();
					m_aAudioHeler = m_iUiLogic.MoudlePlay.Master.AudioPlay.Play(91900296, CLogicAudioPlay.AudioType.NORMAL);
					bIsPlayLoopVoice = true;
				}
			}
			else if (m_iUiLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.CanGiveUp())
			{
				ForceTaskAnim();
				if (m_aAudioHeler == null || !bIsPlayLoopVoice)
				{
					StopVoice();
					m_aAudioHeler = m_iUiLogic.MoudlePlay.Master.AudioPlay.Play(91900296, CLogicAudioPlay.AudioType.NORMAL);
					bIsPlayLoopVoice = true;
				}
			}
			else
			{
				NoForceTaskAnim();
				// The LOOP clip starts only when no clip is playing, so an earlier NORMAL clip
				// keeps playing.
				if (m_aAudioHeler == null)
				{
					m_aAudioHeler = m_iUiLogic.MoudlePlay.Master.AudioPlay.Play(91900297, CLogicAudioPlay.AudioType.LOOP);
					bIsPlayLoopVoice = false;
				}
			}
		}

		/// <summary>
		/// Destroys the phone clip and clears the field, so the null checks in PhoneCalling see
		/// that nothing plays.
		/// </summary>
		private void StopVoice()
		{
			if (m_aAudioHeler != null)
			{
				m_aAudioHeler.Destory();
				m_aAudioHeler = null;
			}
		}

		/// <summary>
		/// Restarts the forced ring: the tweens on m_uiPhoneTweenPos are reset to the beginning and
		/// their position, rotation and scale components played forward, skipping any missing
		/// component.
		/// </summary>
		private void ForceTaskAnim()
		{
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.enabled = false;
			}
			if (!(m_uiPhoneTweenPos != null))
			{
				return;
			}
			m_uiTweenRotPhone.enabled = true;
			m_uiPhoneTweenPos.ResetToBeginning();
			TweenPosition component = m_uiPhoneTweenPos.GetComponent<TweenPosition>();
			if (component != null)
			{
				component.PlayForward();
			}
			TweenRotation component2 = m_uiPhoneTweenPos.GetComponent<TweenRotation>();
			if (component2 != null)
			{
				component2.PlayForward();
			}
			TweenScale component3 = m_uiPhoneTweenPos.GetComponent<TweenScale>();
			if (component3 != null)
			{
				component3.PlayForward();
			}
		}

		/// <summary>
		/// Stops the position tween and leaves only the rotation on m_uiTweenRotPhone running.
		/// </summary>
		private void NoForceTaskAnim()
		{
			if (m_uiPhoneTweenPos != null)
			{
				m_uiPhoneTweenPos.enabled = false;
			}
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.enabled = true;
			}
		}

		/// <summary>
		/// Picks the event data that matches eType and starts a guide talk only when that data has
		/// a guide talk model with bAction set. A null task, null task data or any other event type
		/// does nothing.
		/// </summary>
		private void OnTaskGuideTalkUpdate(CTaskInfo taskInfo, E_TaskEventType eType)
		{
			if (taskInfo != null && taskInfo.aTaskData != null)
			{
				switch (eType)
				{
				case E_TaskEventType.Success:
					if (taskInfo.aTaskData.successEventData.guideTalkModel != null && taskInfo.aTaskData.successEventData.guideTalkModel.bAction)
					{
						HideTaskAndTeam(taskInfo.aTaskData, taskInfo.aTaskData.successEventData.guideTalkModel.talkBeanList);
					}
					break;
				case E_TaskEventType.Trigger:
					if (taskInfo.aTaskData.triggerEventData.guideTalkModel != null && taskInfo.aTaskData.triggerEventData.guideTalkModel.bAction)
					{
						HideTaskAndTeam(taskInfo.aTaskData, taskInfo.aTaskData.triggerEventData.guideTalkModel.talkBeanList);
					}
					break;
				case E_TaskEventType.Fail:
					if (taskInfo.aTaskData.failEventData.guideTalkModel != null && taskInfo.aTaskData.failEventData.guideTalkModel.bAction)
					{
						HideTaskAndTeam(taskInfo.aTaskData, taskInfo.aTaskData.failEventData.guideTalkModel.talkBeanList);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Switches the column into talk mode. m_bIsTalkPlaying blocks the phone and express clicks
		/// until OnShowTaskAndTeam clears it. The phone is reset, its labels and call effect
		/// hidden, the NPC talk panel and sign effect shown, and the delegate hooks hidden. The
		/// talk is set up when the task phone list has entries.
		/// </summary>
		private void HideTaskAndTeam(TaskTemplate aTaskData, GuideTalkConfig[] ltGuideTalkConfig)
		{
			m_bIsTalkPlaying = true;
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.transform.localRotation = Quaternion.identity;
			}
			if (m_uiLabelWeek != null)
			{
				m_uiLabelWeek.gameObject.SetActive(false);
			}
			if (m_uiLabelPhoneTime != null)
			{
				m_uiLabelPhoneTime.gameObject.SetActive(false);
			}
			if (m_traPhoneEffect != null)
			{
				m_traPhoneEffect.gameObject.SetActive(false);
			}
			if (m_uiMainNpcTalkPanel != null)
			{
				m_uiMainNpcTalkPanel.gameObject.SetActive(true);
			}
			if (m_uiTweenRotPhone != null)
			{
				// In talk mode the phone icon stays visible only when there is no express sale.
				m_uiTweenRotPhone.gameObject.SetActive(!bShowExpressSell);
				m_uiTweenRotPhone.enabled = false;
			}
			if (m_traPhoneSignEffect != null)
			{
				LoadUiEffect(91101053, m_traPhoneSignEffect.transform, ref PhoneSignEffectKey);
				m_traPhoneSignEffect.gameObject.SetActive(true);
			}
			if (m_uiSpritePhone != null)
			{
				if (bShowPhoneSell)
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91203986].SourcePath, null);
				}
				else
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91201962].SourcePath, null);
				}
			}
			for (int i = 0; i < m_ltTraDelegateTask.Count; i++)
			{
				m_ltTraDelegateTask[i].gameObject.SetActive(false);
			}
			if (m_uiMainNpcTalkPanel != null)
			{
				// A non-empty task phone list starts the audio talk with the task's talk configs.
				if (m_iUiLogic.MoudlePlay.LogicTask.ltTaskPhone != null && m_iUiLogic.MoudlePlay.LogicTask.ltTaskPhone.Count > 0)
				{
					m_uiMainNpcTalkPanel.SetupAudioTalk(aTaskData, ltGuideTalkConfig, true);
				}
				else if (m_iUiLogic.MoudlePlay.LogicTask.ltTaskPhone != null && m_iUiLogic.MoudlePlay.LogicTask.ltTaskPhone.Count > 1)
				{
					m_uiMainNpcTalkPanel.ShowNextTalk(aTaskData, ltGuideTalkConfig);
				}
			}
		}

		/// <summary>
		/// Leaves talk mode. It clears the flag, hides and releases the NPC talk panel, hides the
		/// sign effect and phone, and shows the delegate hooks again unless in the first world. It
		/// refreshes whichever list is active, then re-evaluates the task phone so pending tasks
		/// can ring again. Reading teamQuickInfoPanel here can create that panel.
		/// </summary>
		private void OnShowTaskAndTeam()
		{
			m_bIsTalkPlaying = false;
			if (m_uiMainNpcTalkPanel != null)
			{
				m_uiMainNpcTalkPanel.gameObject.SetActive(false);
				m_uiMainNpcTalkPanel.Release();
			}
			if (m_traPhoneSignEffect != null)
			{
				m_traPhoneSignEffect.gameObject.SetActive(false);
			}
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.gameObject.SetActive(false);
			}
			if (m_ltTraDelegateTask != null && m_ltTraDelegateTask.Count > 0)
			{
				for (int i = 0; i < m_ltTraDelegateTask.Count; i++)
				{
					m_ltTraDelegateTask[i].gameObject.SetActive(!m_iUiLogic.MoudlePlay.World.IsFirstWorld());
				}
			}
			if (m_uiSmallTaskPanel.gameObject.activeSelf)
			{
				m_uiSmallTaskPanel.RefreshAllTablePoint();
			}
			if (teamQuickInfoPanel != null && teamQuickInfoPanel.gameObject.activeSelf)
			{
				teamQuickInfoPanel.RefreshTable();
			}
			OnRefreshTaskDepute(bSortChange: true);
		}

		/// <summary>
		/// Puts the phone in its idle look. With an express sale, or with no phone sale and an
		/// empty (non-null) task list, the phone is hidden and the method stops; a null task list
		/// does not count as empty, so it falls through. Otherwise the tween object's visibility
		/// follows the battle and world checks, the position and scale tweens play back, the
		/// rotation is stopped and reset, and SetUntreatedPhone finishes the job.
		/// </summary>
		private void PhoneNoCalling()
		{
			if ((!bShowPhoneSell && m_iUiLogic.MoudlePlay.LogicTask.ltTaskInfoList != null && m_iUiLogic.MoudlePlay.LogicTask.ltTaskInfoList.Count <= 0) || bShowExpressSell)
			{
				if (m_uiTweenRotPhone != null)
				{
					m_uiTweenRotPhone.gameObject.SetActive(false);
					return;
				}
			}
			if (m_uiPhoneTweenPos != null)
			{
				if (m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.DatWorldTemplate != null)
				{
					CTools.SetActive(m_uiPhoneTweenPos.gameObject, bActive: !m_iUiLogic.MoudlePlay.bInBattleServer && !m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar && m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type != 2 && m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type != 100);
				}
				else if (m_iUiLogic.MoudlePlay != null)
				{
					CTools.SetActive(m_uiPhoneTweenPos.gameObject, !m_iUiLogic.MoudlePlay.bInBattleServer && !m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar);
				}
				TweenPosition component = m_uiPhoneTweenPos.GetComponent<TweenPosition>();
				if (component != null)
				{
					component.PlayReverse();
				}
				TweenRotation component2 = m_uiPhoneTweenPos.GetComponent<TweenRotation>();
				if (component2 != null)
				{
					component2.enabled = false;
					component2.transform.localRotation = Quaternion.identity;
				}
				TweenScale component3 = m_uiPhoneTweenPos.GetComponent<TweenScale>();
				if (component3 != null)
				{
					component3.PlayReverse();
				}
			}
			SetUntreatedPhone();
		}

		/// <summary>
		/// Idle phone display: icon visible with rotation off and reset, idle sprite 91203985 for a
		/// sale or 91201961 for a task, both time labels shown, and call and sale effects off.
		/// </summary>
		private void SetUntreatedPhone()
		{
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.gameObject.SetActive(true);
				m_uiTweenRotPhone.enabled = false;
			}
			if (m_uiSpritePhone != null)
			{
				if (bShowPhoneSell)
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91203985].SourcePath, null);
				}
				else
				{
					SetIcon(m_uiSpritePhone, AData<SourceData>.Dict[91201961].SourcePath, null);
				}
			}
			if (m_uiLabelPhoneTime != null)
			{
				m_uiLabelPhoneTime.gameObject.SetActive(true);
			}
			if (m_uiLabelWeek != null)
			{
				m_uiLabelWeek.gameObject.SetActive(true);
			}
			if (m_uiTweenRotPhone != null)
			{
				m_uiTweenRotPhone.transform.localRotation = Quaternion.identity;
			}
			if (m_traPhoneEffect != null)
			{
				m_traPhoneEffect.gameObject.SetActive(false);
			}
			if (m_uiPhoneSellEffect != null)
			{
				m_uiPhoneSellEffect.SetActive(false);
			}
		}

		/// <summary>
		/// Chooses a culture from the game language for the weekday name ("dddd"); languages not
		/// listed pass string.Empty. The weekday goes to m_uiLabelPhoneTime and
		/// m_uiExpressWeekTime, and the HH:mm time to m_uiLabelWeek and m_uiExpressTime. The timer
		/// is stopped before it restarts, so calling this again keeps a single repeating clock.
		/// </summary>
		private void SetPhoneTime()
		{
			if (m_traPhoneSignEffect != null)
			{
				m_traPhoneSignEffect.gameObject.SetActive(false);
			}
			string name = string.Empty;
			switch (CGameMaster.Instance.CurLanguage)
			{
			case E_Language.ZH:
				name = "zh-cn";
				break;
			case E_Language.TW:
				name = "en-US";
				break;
			case E_Language.TH:
				name = "th-TH";
				break;
			case E_Language.VI:
				name = "vi-VN";
				break;
			}
			CultureInfo provider = new CultureInfo(name);
			string text = DateTime.Now.ToString("dddd", provider);
			if (m_uiLabelPhoneTime != null)
			{
				m_uiLabelPhoneTime.text = text;
			}
			if (m_uiExpressWeekTime != null)
			{
				m_uiExpressWeekTime.text = text;
			}
			string text2 = DateTime.Now.ToString("HH:mm");
			if (m_uiLabelWeek != null)
			{
				m_uiLabelWeek.text = text2;
			}
			if (m_uiExpressTime != null)
			{
				m_uiExpressTime.text = text2;
			}
			TimeCallBack.StopAllSelf(PhoneTimer);
			TimeCallBack.BeginForNormalCallBack(PhoneTimer, 60f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
		}

		/// <summary>
		/// When a phone sale starts, ringing is scheduled two frames later and the countdown label
		/// is blanked. When it ends, the countdown, sale effect and clip stop, bIsPlayLoopVoice is
		/// reset, and task ringing is re-evaluated. The countdown label's visibility follows
		/// _bShow.
		/// </summary>
		private void OnChangePhoneSellState(bool _bShow)
		{
			if (_bShow)
			{
				TimeCallBack.BeginForHowManyFramesAfterCallBack(PhoneTaskTimer, 2, StartPlayPhoneCalling);
				SetLabelText(m_uiPhoneSellCD, string.Empty);
			}
			else
			{
				CancelInvoke("UpdatePhoneSellCountDown");
				if (m_uiPhoneSellEffect != null)
				{
					m_uiPhoneSellEffect.SetActive(false);
				}
				StopVoice();
				bIsPlayLoopVoice = false;
				OnRefreshTaskDepute(bSortChange: true);
			}
			ToolsForUI.FastSetActive(m_uiPhoneSellCD, _bShow);
		}

		/// <summary>
		/// Ticks once per second from InvokeRepeating and writes the remaining time only after the
		/// sale phone has been opened; nCountDownMS is cast to int before formatting.
		/// </summary>
		private void UpdatePhoneSellCountDown()
		{
			if (bShowPhoneSell && m_iUiLogic.MoudlePlay.PhoneSellInfo.bOpenedPhone)
			{
				SetLabelText(m_uiPhoneSellCD, CTools.Get00TimeFormat((int)m_iUiLogic.MoudlePlay.PhoneSellInfo.nCountDownMS));
			}
		}

		/// <summary>
		/// Reads m_iUiLogic directly, so callers need Init to have run. True only while
		/// ExpressSellInfo reports a sale through its bHavePhoneSell flag.
		/// </summary>
		private bool bShowExpressSell
		{
			get
			{
				if (m_iUiLogic.MoudlePlay.ExpressSellInfo != null && m_iUiLogic.MoudlePlay.ExpressSellInfo.bHavePhoneSell)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Works like OnClickPhone for the express icon. It has the same guards, idles and silences
		/// the express icon, and queues the sale popup with ExpressSellInfo, or the task phone
		/// popup when there is no express sale.
		/// </summary>
		private void OnClickExpress(GameObject go)
		{
			if (m_iUiLogic == null || m_iUiLogic.MoudlePlay.World.IsFirstWorld() || m_bIsTalkPlaying)
			{
				return;
			}
			ExpressNoCalling();
			StopVoiceExpress();
			if (bShowExpressSell)
			{
				PopupManager.aPopupManager.AddTask(new PopupPhoneSell
				{
					m_ePopupType = E_Popup.DeferrablePopup,
					SellInfo = m_iUiLogic.MoudlePlay.ExpressSellInfo
				});
			}
			else
			{
				PopupManager.aPopupManager.AddTask(new PopupTaskPhone
				{
					m_ePopupType = E_Popup.DeferrablePopup
				});
			}
		}

		/// <summary>
		/// When an express sale starts, express ringing is scheduled two frames later, and the
		/// phone clip is stopped and the phone idled. When it ends, the countdown and clip stop,
		/// the express icon idles, and task ringing is re-evaluated. In both cases the countdown
		/// label ends up hidden.
		/// </summary>
		private void OnChangeExpressSellState(bool _bShow)
		{
			if (_bShow)
			{
				TimeCallBack.BeginForHowManyFramesAfterCallBack(ExpressTaskTimer, 2, StartPlayExpressCalling);
				StopVoice();
				bIsPlayLoopVoice = false;
				PhoneNoCalling();
			}
			else
			{
				CancelInvoke("UpdateExpressSellCountDown");
				StopVoiceExpress();
				ExpressNoCalling();
				OnRefreshTaskDepute(bSortChange: true);
			}
			ToolsForUI.FastSetActive(m_uiExpressSellCD, false);
		}

		/// <summary>
		/// Runs two frames after the sale started and does nothing if the sale has gone in the
		/// meantime. Otherwise the countdown repeats each second, and the icon rings only on the
		/// first push (setting bPushShow) and stays idle afterwards.
		/// </summary>
		private void StartPlayExpressCalling(object iTarget)
		{
			TimeCallBack.StopAllSelf(ExpressTaskTimer);
			if (bShowExpressSell)
			{
				CancelInvoke("UpdateExpressSellCountDown");
				InvokeRepeating("UpdateExpressSellCountDown", 1f, 1f);
				if (!m_iUiLogic.MoudlePlay.ExpressSellInfo.bPushShow)
				{
					m_iUiLogic.MoudlePlay.ExpressSellInfo.bPushShow = true;
					ExpressCalling();
				}
				else
				{
					ExpressNoCalling();
				}
			}
		}

		/// <summary>
		/// Shows the express icon unless in a hide-sale world, hides its time labels, turns on the
		/// effect, plays the tweens and starts the NORMAL clip 91900296, replacing any express
		/// clip. Without an express sale, it only logs after the visual changes.
		/// </summary>
		private void ExpressCalling()
		{
			CommonDesigner.SetObjectVisable(m_objExpress, !bIsInHideSellWorld);
			CommonDesigner.SetObjectVisable(m_uiExpressTime, false);
			CommonDesigner.SetObjectVisable(m_uiExpressWeekTime, false);
			if (m_uiExpressSellEffect != null)
			{
				m_uiExpressSellEffect.SetActive(true);
			}
			if (bShowExpressSell)
			{
				PlayExpressTweener(m_uiExpressTweens);
				StopVoiceExpress();
				m_aAudioHelerExpress = m_iUiLogic.MoudlePlay.Master.AudioPlay.Play(91900296, CLogicAudioPlay.AudioType.NORMAL);
			}
			else
			{
				BLog.E(this, "Why ExpressCalling if Not Show ExpressSell");
			}
		}

		/// <summary>
		/// With no express sale, the icon is simply hidden. Otherwise it is shown outside hide-sale
		/// worlds, with tweens stopped at rest, time labels visible and the effect off.
		/// </summary>
		private void ExpressNoCalling()
		{
			if (!bShowExpressSell)
			{
				CTools.SetActive(m_objExpress, bActive: false);
				return;
			}
			CTools.SetActive(m_objExpress, !bIsInHideSellWorld);
			PlayExpressTweener(m_uiExpressTweens, bIsStopTween: true);
			CommonDesigner.SetObjectVisable(m_uiExpressWeekTime, true);
			CommonDesigner.SetObjectVisable(m_uiExpressTime, true);
			if (m_uiExpressSellEffect != null)
			{
				m_uiExpressSellEffect.SetActive(false);
			}
		}

		private void UpdateExpressSellCountDown()
		{
			if (bShowExpressSell && m_iUiLogic.MoudlePlay.ExpressSellInfo.bOpenedPhone)
			{
				SetLabelText(m_uiExpressSellCD, CTools.Get00TimeFormat((int)m_iUiLogic.MoudlePlay.ExpressSellInfo.nCountDownMS));
			}
		}

		/// <summary>
		/// For each of the position, rotation and scale tweens on obj, resets it to the start. It
		/// then either plays the tween forward or, when stopping, snaps it to rest (zero position,
		/// identity rotation, unit scale); rotation is also disabled when stopping. Missing
		/// components are skipped, and a null obj does nothing.
		/// </summary>
		private void PlayExpressTweener(GameObject obj, bool bIsStopTween = false)
		{
			if (obj == null)
			{
				return;
			}
			TweenPosition component = obj.GetComponent<TweenPosition>();
			if (component != null)
			{
				component.ResetToBeginning();
				if (bIsStopTween)
				{
					component.transform.localPosition = Vector3.zero;
				}
				else
				{
					component.PlayForward();
				}
			}
			TweenRotation component2 = obj.GetComponent<TweenRotation>();
			if (component2 != null)
			{
				component2.ResetToBeginning();
				component2.enabled = !bIsStopTween;
				if (bIsStopTween)
				{
					component2.transform.localRotation = Quaternion.identity;
				}
				else
				{
					component2.PlayForward();
				}
			}
			TweenScale component3 = obj.GetComponent<TweenScale>();
			if (!(component3 != null))
			{
				return;
			}
			component3.ResetToBeginning();
			if (bIsStopTween)
			{
				component3.transform.localScale = Vector3.one;
			}
			else
			{
				component3.PlayForward();
			}
		}

		/// <summary>
		/// Destroys the express clip and clears the field, independently of StopVoice.
		/// </summary>
		private void StopVoiceExpress()
		{
			if (m_aAudioHelerExpress != null)
			{
				m_aAudioHelerExpress.Destory();
				m_aAudioHelerExpress = null;
			}
		}

		/// <summary>
		/// False whenever the logic, play module, world or world template is missing. Otherwise
		/// true in a battle server, during a union war or in world type 2. It hides the express
		/// icon and the questionnaire entrance.
		/// </summary>
		public bool bIsInHideSellWorld
		{
			get
			{
				if (m_iUiLogic == null || m_iUiLogic.MoudlePlay == null || m_iUiLogic.MoudlePlay.World == null || m_iUiLogic.MoudlePlay.World.DatWorldTemplate == null)
				{
					return false;
				}
				return m_iUiLogic.MoudlePlay.bInBattleServer || m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar || m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 2;
			}
		}

		/// <summary>
		/// The questionnaire root is shown only when QuestionnaireInfo exists and the player is not
		/// in a hide-sale world.
		/// </summary>
		public void SetOperateQuestionnaireEntrance()
		{
			if (m_iUiLogic.MoudlePlay.LogicOperateActivity.QuestionnaireInfo == null || bIsInHideSellWorld)
			{
				CTools.SetActive(m_uiOperateQuestionnaireRoot, bActive: false);
			}
			else
			{
				CTools.SetActive(m_uiOperateQuestionnaireRoot, bActive: true);
			}
		}

		/// <summary>
		/// The click argument is ignored; opens the UI for E_UIForType.OverSeasNewComer.
		/// </summary>
		private void OnOperateQuestionnaireClick(GameObject go)
		{
			m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.OverSeasNewComer);
		}
	}
}
