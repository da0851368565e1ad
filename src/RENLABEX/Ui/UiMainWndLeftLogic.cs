/*
 * Logic behind the main window's left-hand list, which hosts team, task, voice and many activity
 * progress panels. It is built with the play module and the main-window logic. InitLogic
 * subscribes to two team events and the main window's ladder hide event, and Close removes those
 * same three handlers. Open queues the root window prefab and every sub-panel prefab before the
 * base open. Most public methods only store a value or re-raise an event through the public
 * delegate fields that views hook. Team and task actions are handed on to the play module's team
 * and task logic.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;


namespace RENLABEX.Ui
{
    public class UiMainWndLeftLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Root window prefab, the only path registered as EUi; every other path in this list is
        /// registered in Open as an EPanel.
        /// </summary>
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/ui_mainLeftListwindow.prefab";
        public const string strPathTeamUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList.prefab";
       public const string STR_VOICE_PANEL = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/ui_mainlift_RealTimeSpeech.prefab"; //语音面板
        public const string STR_VOICE_ROOMLIST_PANEL =@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainlift_RealTimeSpeech_SelectChannelModel.prefab";
        public const string const_strTaskPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_TasklistModle.prefab";
        public const string const_strTaskTargetPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_target.prefab";
        public const string const_StrTeamRoleItemInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_ItemModel.prefab";
        public const string const_StrEnemyTeamRoleItemInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_TeamList_InbreakTeamModel.prefab";
        public const string const_StrSmallWorldTaskPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_WorldTaskModle.prefab";
        public const string const_StrDungeonProgressItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle.prefab";
        public const string const_StrDemonTowerPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_demonTower.prefab";
        public const string const_StrDemonTowerPanelItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_demonTower_listModle.prefab";
        public const string const_StrTrialGrottoesPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayGrottoes.prefab";
        public const string const_StrTrialArmoryPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayArmory.prefab";
        public const string const_StrTrialPoolPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayPool.prefab";
        public const string const_StrTrialHiddenRatPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_BrokenArrayHiddenRat.prefab";
        public const string const_StrMountsOrPetPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/mainLeftListwindow_BrokenArrayNew.prefab";        //破阵
        public const string const_StrDragonVeinBattleProgressPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DragonVein.prefab";       //龙脉
        public const string const_StrDragonVeinBattleProgressPanelItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DragonVeinPillarModel.prefab";//龙脉
        public const string const_TombsAreEvilPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_GuMuXiongXie.prefab";//古墓凶邪
        public const string const_TombsAreEvilPanelItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_GuMuXiongXie_listModel.prefab";//古墓凶邪
        public const string const_StrUnionWarRankListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_UnionFightList.prefab";
        public const string const_StrUnionWarRankListItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_UnionFightList_model.prefab";
        public const string const_strAwardModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongAwardModel.prefab";
        public const string const_strDungeonRank = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_Digong_RankModel.prefab";
        public const string const_strDungeonEvent = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_EventModel.prefab";
        public const string const_strDungeonTaskEvent = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle_TaskList_ViewModle.prefab";                         
        public const string const_strDungeonTaskEventList = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle_TaskList.prefab";       
        public const string const_StrUnionBossPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_RankArena.prefab";
        public const string const_StrUnionBossPanel_sorceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_RankArena_scoreModel.prefab";
        public const string const_StrWorldBossPanel= "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/mainLeftListwindow_WorldBoss.prefab";
        public const string const_StrWorldBossPanel_sorceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/mainLeftListwindow_WorldBossList_model.prefab";
        public const string const_StrUnionInvadePanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/mainLeftListwindow_unionIntrusion.prefab";
        public const string const_StrUnionInvadePanel_sorceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/mainLeftListwindow_unionIntrusionList_model.prefab";
        public const string const_StrCrossBattlePanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_ServiceBattleList.prefab";
        public const string const_StrCrossBattleItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_ServiceBattleList_listModel.prefab";
        public const string const_StrNewUnionWarPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/mainLeftListwindow_UnionGuildBattleList.prefab";
        public const string const_StrNewUnionWarItems = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/mainLeftListwindow_UnionGuildBattleList_model.prefab";
        public const string const_StrMarriageCopyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/mainLeftListwindow_MarryCopyWindow.prefab";                       //婚礼
        public const string const_StrCallBossPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/mainLeftListwindow_CallBossList.prefab";                       //召唤首领
        public const string const_StrCallBossListModelPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/mainLeftListwindow_CallBossList_listModel.prefab";  //召唤首领
        public const string const_RaidersLostArkPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/mainLeftListwindow_Treasure.prefab";            //夺宝仙冢
        public const string const_RaidersLostArkItem   = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/mainLeftListwindow_Treasure_model.prefab";     //夺宝仙冢 
        public const string const_StrParkourPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/mainLeftListwindow_Parkour.prefab";                         //跑酷
        public const string const_StrPersonalDungeonPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_SecretCave.prefab";             //秘境
        /// <summary>
        /// Play module given to the constructor; team, task, union and notice calls all go through
        /// it, and IsHaveTeam is the only method that checks it for null.
        /// </summary>
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Main-window logic whose ladder hide event is re-raised through OnHideTheInterface as
        /// EventHideTheInterface.
        /// </summary>
        private UiMainWndLogic mainLogic = null;

        /// <summary>
        /// Raised with no arguments by Reset.
        /// </summary>
        public DelegateReset EventReset;
        /// <summary>
        /// Raised by OnTeamInfoUpdate for both team-updated and team-created events, with this
        /// window's WindowDepth as the second argument.
        /// </summary>
        public DelegateOnTeamInfoUpdate EventUpdateTeamInfo;    // 要更新消息的时候广播所有的。

        public DelegateShowMainTaskAndTeamPanel EventShowMainTaskAndTeamPanel;
        public DelegateReconnectRefresh EventReconnectRefresh;     //重新登录后的刷新
        public DelegateRefreshEnemyTeamMemberList EventRefreshEnemyTeamMemberList;     //刷新他人队伍成员
        /// <summary>
        /// Raised by SetPage after pageType has been stored, so handlers that read PageType see the
        /// new page.
        /// </summary>
        public DelegateRefreshPage EventRefreshPage;   //刷新界面

        /// <summary>
        /// Carries the ladder hide flag from the main-window logic unchanged.
        /// </summary>
        public DelegateHideTheInterface EventHideTheInterface;

      
        List<CTeamMemberInfo> m_lEnemyMemberList;

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiMainWndLogic Mainlogic { get { return mainLogic; } }

        public List<CTeamMemberInfo> EnemyMemberList { get { return m_lEnemyMemberList; } }

        /// <summary>
        /// Last page passed to SetPage; it holds the enum's default value until SetPage is first
        /// called.
        /// </summary>
        public MainWndLeftPageType PageType { get { return pageType; } }

        private MainWndLeftPageType pageType;

        /// <summary>
        /// Only stores references; subscriptions wait for InitLogic, and both InitLogic and Close
        /// dereference these fields without a null check.
        /// </summary>
        public UiMainWndLeftLogic(CMoudlePlay moudlePlay, UiMainWndLogic mainLogic)
        {
            m_iMoudlePlay = moudlePlay;
            this.mainLogic = mainLogic;
        }

        public override void InitLogic()
        {
            // One handler serves both team events, so a newly created team and an updated team
            // reach views through the same EventUpdateTeamInfo.
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
            m_iMoudlePlay.TeamLogic.EventCreateTeamSuccess +=OnTeamInfoUpdate;

            mainLogic.EventLadderHideTheInterface += OnHideTheInterface;

            // The subscriptions are made before the base initialisation runs.
            base.InitLogic();
        }

        /// <summary>
        /// Every AddNeedResources call comes before base.Open so that all the prefabs are queued by
        /// the time the base open runs.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi, false);

            AddNeedResources(strPathTeamUi, TUiResourceType.EPanel, false);

            AddNeedResources(const_strTaskPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strTaskTargetPanel, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrTeamRoleItemInfo, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrEnemyTeamRoleItemInfo, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrSmallWorldTaskPath, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrDungeonProgressItemPath, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrDemonTowerPanel,TUiResourceType.EPanel,false);
            AddNeedResources(const_StrDemonTowerPanelItems, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrTrialGrottoesPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTrialArmoryPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTrialPoolPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTrialHiddenRatPanel, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrMountsOrPetPanel, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrDragonVeinBattleProgressPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrDragonVeinBattleProgressPanelItems, TUiResourceType.EPanel, false);

            AddNeedResources(const_TombsAreEvilPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_TombsAreEvilPanelItems, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrUnionWarRankListPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrUnionWarRankListItems, TUiResourceType.EPanel, false);
            AddNeedResources(STR_VOICE_PANEL, TUiResourceType.EPanel, false);
            AddNeedResources(STR_VOICE_ROOMLIST_PANEL, TUiResourceType.EPanel, false);
            AddNeedResources(const_strAwardModel, TUiResourceType.EPanel, false);

            AddNeedResources(const_strDungeonRank, TUiResourceType.EPanel, false);

            AddNeedResources(const_strDungeonEvent, TUiResourceType.EPanel, false);

            AddNeedResources(const_strDungeonTaskEvent, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDungeonTaskEventList, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrUnionBossPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrUnionBossPanel_sorceItem, TUiResourceType.EPanel, false);

           
            AddNeedResources(const_StrWorldBossPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrWorldBossPanel_sorceItem, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrUnionInvadePanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrUnionInvadePanel_sorceItem, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrCrossBattlePanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrCrossBattleItems, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrNewUnionWarPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrNewUnionWarItems, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrMarriageCopyPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrCallBossPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrCallBossListModelPanel, TUiResourceType.EPanel, false);

            AddNeedResources(const_RaidersLostArkPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_RaidersLostArkItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrParkourPanel, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrPersonalDungeonPanel,TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            // Removing the same handler instances from the same events undoes InitLogic, so the
            // team logic and main logic stop calling into this window once it closes.
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
            m_iMoudlePlay.TeamLogic.EventCreateTeamSuccess -= OnTeamInfoUpdate;
            mainLogic.EventLadderHideTheInterface -= OnHideTheInterface;

            base.Close();
        }

        /// <summary>
        /// Same main-UI level that the enlarged map window returns.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Forwards the main window's flag as it is; the null-conditional call does nothing when no
        /// view has subscribed.
        /// </summary>
        void OnHideTheInterface(bool key)
        {
            EventHideTheInterface?.Invoke(key);
        }

        public void Reset()
        {
            EventReset?.Invoke();
        }

        public void ShowMainTaskAndTeam()
        {
            EventShowMainTaskAndTeamPanel?.Invoke();
        }

        /// <summary>
        /// The base refresh runs first, and then views subscribed to EventReconnectRefresh refresh
        /// their own panels.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            EventReconnectRefresh?.Invoke();
        }

        public void SetPage(MainWndLeftPageType type)
        {
            // Stored before raising the event so that PageType is already current inside handlers.
            pageType = type;
            EventRefreshPage?.Invoke(type);
        }

        public void OpenTeamList(ETeamListType eType)
        {
            // An escort team opens the union escort team window instead of the generic team list;
            // MyTeamInfo is null-checked before IsEscortTeam is read.
            if (m_iMoudlePlay.TeamLogic.InTeam() &&
                m_iMoudlePlay.TeamLogic.MyTeamInfo != null &&
                m_iMoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam)
            {
                m_iMoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.Open();
            }
            else
            {
                // Any other case, including having no team, opens the generic team list with 0 as
                // the second argument and the list type cast to int as the third.
                m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)eType);
            }
        }

        public bool IsHaveTeam()
        {
            // Returns false instead of throwing when the play module or its team logic is missing.
            if (m_iMoudlePlay == null || m_iMoudlePlay.TeamLogic == null)
            {
                return false;
            }

            return m_iMoudlePlay.TeamLogic.HaveTeam;
        }

        public bool IsFullTeam()
        {
            // Calls straight through, without the null guard that IsHaveTeam has.
            return m_iMoudlePlay.TeamLogic.IsFullTeam();
        }

        void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            // Adds this window's WindowDepth so handlers receive both the team info and the depth.
            EventUpdateTeamInfo?.Invoke(aTeamInfo, WindowDepth);
        }
        //打开小任务窗口
        public void OpenSmallTask(bool bIsTrue)
        {
            // A false argument does nothing. A true argument with zero tasks to show posts a
            // notice instead of opening an empty task window.
            if (bIsTrue == true)
            {
                if (m_iMoudlePlay.LogicTask.TaskShowCount == 0)
                {
                    m_iMoudlePlay.ShowNotice(90091230);
                }
                else
                {
                    m_iMoudlePlay.LogicTask.UiTaskInfoLogic.Open();
                }
            }
        }

        public void FindPath(CTaskInfo aTaskInfo)
        {
            // No path is computed here; the whole task is handed to the task logic's DoTask.
            m_iMoudlePlay.LogicTask.DoTask(aTaskInfo);
        }

        public delegate void DelegateReset();

        /// <summary>
        /// nWindowDepth falls back to 0 only for callers that leave it out; OnTeamInfoUpdate always
        /// passes WindowDepth.
        /// </summary>
        public delegate void DelegateOnTeamInfoUpdate(CTeamInfo aTeamInfo, int nWindowDepth = 0);   //更新队伍
        public delegate void DelegateShowMainTaskAndTeamPanel();    //显示任务和小队
        public delegate void DelegateReconnectRefresh();
        public delegate void DelegateRefreshEnemyTeamMemberList(List<CTeamMemberInfo> memberList);
        public delegate void DelegateRefreshPage(MainWndLeftPageType curPage);
        public delegate void DelegateHideTheInterface(bool key);
    }
}
