/*
 * Drives the amulet main window: Open subscribes to five amulet events on NationalTreasureLogic,
 * queues four prefabs and asks the server for amulet info. The event handlers copy the server's
 * CAmuletMainInfo into AmuletMainModel and its task list into AmuletTaskListModel, and the view
 * reacts to those models' notifications. Most click handlers return at once while IsPlayingUpgrade
 * is true, check item counts or task state locally, and then send a request whose reply comes back
 * through the same events. Close unsubscribes and resets both models, so every Open must be
 * matched by a Close. The nested models cache table rows looked up by grade, level or task id, and
 * each update clears that cache.
 */
using LiteExtra;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Window logic that owns the two data models and turns button clicks into
    /// NationalTreasureLogic requests.
    /// </summary>
    public class UiAmuletMainLogic : BomberUiLogicBase
    {
        #region Constants
        /// <summary>
        /// Loaded as the window itself (EUi); the three public paths below are loaded as panel
        /// templates.
        /// </summary>
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/ui_MojinWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MojinWindow_TaskList.prefab";
        public const string strStarPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MoJin_LevelUp_PointModel.prefab";
        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MojinWindow_Model.prefab";
        #endregion
        #region Fields
        /// <summary>
        /// Set when a task's go button opens another function window; RefreshVisible re-requests
        /// amulet info once this window is back on top, then clears the flag, and Close clears it
        /// too.
        /// </summary>
        private bool bIsTaskGoUi = false;
        /// <summary>
        /// Both models are created once and reused across openings; Close resets them instead of
        /// replacing them.
        /// </summary>
        private AmuletTaskListModel m_TaskListModel = new AmuletTaskListModel();
        private AmuletMainModel m_MainModel = new AmuletMainModel();
        /// <summary>
        /// Stays null until InitLogic finds its menu-button row, and remains null if that row is
        /// absent.
        /// </summary>
        private List<E_CoinType> m_ltShowCurrency;
        private CMoudlePlay m_iMoudlePlay;

        #region Properties
        //数据Model
        public AmuletTaskListModel TaskListModel
        {
            get
            {
                return m_TaskListModel;
            }
        }
        public AmuletMainModel MainModel
        {
            get
            {
                return m_MainModel;
            }
        }
       
        /// <summary>
        /// This class only reads the flag; while it is true most click handlers below do nothing.
        /// </summary>
        public bool IsPlayingUpgrade { get; set; }
        public float EffectPlayTime { get; set; }
        public List<E_CoinType> ShowCurrency
        {
            get
            {
                return m_ltShowCurrency;
            }
        }
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Every server request and every other window is reached through this module.
        /// </summary>
        public UiAmuletMainLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_AmuletMainWnd;
        }

        public override void InitLogic()
        {
            base.InitLogic();

            // Builds the currency list from the menu-button table row with this id; if the row is
            // missing, ShowCurrency stays null.
            InitShowCurrencyList(79000179);
        }

        #region Methods
        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            //如果已显示 则重新加载资源
            if (IsShowing)
            {
                // Closing first removes the old event handlers and resets the models, so the +=
                // lines below never attach a handler twice.
                Close();
            }

            #region 需要加载的资源

            //事件注册
            MoudlePlay.NationalTreasureLogic.EventAmuletInfoRefresh += OnAmuletInfoRefresh;
            // Each subscription here is removed one-for-one in Close; an event added here but not
            // removed there keeps its handler attached after the window closes.
            MoudlePlay.NationalTreasureLogic.EventAmuletUpgradeInfoRefresh += OnAmuletUpgradeInfoRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletTasksRefresh += OnAmuletTasksRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletRedPointRefresh += OnAmuletRedPointRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletEquipRefresh += OnAmuletEquipRefresh;
            //载入资源
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            // Task-list, star-point and item templates, all loaded as panels.
            AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strStarPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel, false);


            #endregion

            // The reply is handled in OnAmuletInfoRefresh, which fills both models; until then the
            // models hold no info.
            MoudlePlay.NationalTreasureLogic.SendGetAmuletInfoMsg();

            //执行Open操作
            base.Open();
        }

        public override void Close()
        {
            // Cleared so a re-request pending from the last session cannot fire after the window
            // is reopened.
            bIsTaskGoUi = false;
            //事件注销
            MoudlePlay.NationalTreasureLogic.EventAmuletInfoRefresh -= OnAmuletInfoRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletUpgradeInfoRefresh -= OnAmuletUpgradeInfoRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletTasksRefresh -= OnAmuletTasksRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletRedPointRefresh -= OnAmuletRedPointRefresh;
            MoudlePlay.NationalTreasureLogic.EventAmuletEquipRefresh -= OnAmuletEquipRefresh;
            //Model数据清空
            m_TaskListModel.Reset();
            // Drops the cached info and task models, so a reopened window starts empty until fresh
            // info arrives.
            m_MainModel.Reset();

            base.Close();
        }

        public override bool FullScene()
        {
            return true;
        }
        public override void RefreshVisible()
        {
            base.RefreshVisible();
            // All three must hold: the flag from a task's go button, real visibility, and this
            // window being the top UI. The info is then fetched once, so any task progress made in
            // the other window shows here.
            if (bIsTaskGoUi && IsRealVisible() && UILogicManager.Instance.UiLogicIsShowTop(this))
            {
                MoudlePlay.NationalTreasureLogic.SendGetAmuletInfoMsg();
                bIsTaskGoUi = false;
            }  
        }

        private void OnAmuletInfoRefresh()
        {
            // SetUpModel sends a plain change notification; the task list is then updated without
            // waiting for an effect.
            m_MainModel.SetUpModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo);
            m_TaskListModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo.ltAmuletTasks,false);
        }
        /// <summary>
        /// Only Grade and Level changes touch the task list: Grade tells the task models to wait
        /// for the effect, and Level notifies them at once and plays a sound. Any other update type
        /// changes only the main model.
        /// </summary>
        private void OnAmuletUpgradeInfoRefresh(AmuletUpdateInfoType updateInfoType, AmuletMsg1911Type msg1911Type)
        {
            m_MainModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo, updateInfoType, msg1911Type);
            
            if (updateInfoType == AmuletUpdateInfoType.Grade)
            {
                m_TaskListModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo.ltAmuletTasks,true);
            }
            else if (updateInfoType == AmuletUpdateInfoType.Level)
            {
                m_TaskListModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo.ltAmuletTasks,false);
                // Plays a fixed audio id as a sound effect.
                CGameMaster.Instance.MoudlePlay.Master.AudioPlay.Play(91900006, CLogicAudioPlay.AudioType.Effect, null);
            }
                
        }
        private void OnAmuletTasksRefresh()
        {
            // Passing None makes the main model send RefreshPartial rather than a full refresh.
            m_MainModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo, AmuletUpdateInfoType.None, AmuletMsg1911Type.None);
            m_TaskListModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo.ltAmuletTasks,false);
        }
        private void OnAmuletEquipRefresh()
        {
            // An equip change refreshes only the main model; the task list is left as it is.
            m_MainModel.UpdateModel(MoudlePlay.NationalTreasureLogic.AmuletMainInfo, AmuletUpdateInfoType.None, AmuletMsg1911Type.None);
        }
        private void OnAmuletRedPointRefresh()
        {
            m_MainModel.UpdateRedPoint();
        }
        /// <summary>
        /// Maps each currency entry of the button row through CTools.GetCurrencyType and drops
        /// entries that map to None. Example: entries [a, b] where b maps to None give [a]. A null
        /// ltCurrency gives an empty list, not null.
        /// </summary>
        private void InitShowCurrencyList(int nBtnID)
        {
            MeunButtonData aButtonData = null;
            if (AData<MeunButtonData>.Dict.TryGetValue(nBtnID, out aButtonData))
            {
                List<E_CoinType> aCurrencyList = new List<E_CoinType>();
                E_CoinType eCoinType = E_CoinType.None;
                if (aButtonData.ltCurrency != null)
                {
                    for (int i = 0, iLen = aButtonData.ltCurrency.Length; i < iLen; i++)
                    {
                        eCoinType = CTools.GetCurrencyType(aButtonData.ltCurrency[i]);
                        if (eCoinType != E_CoinType.None)
                        {
                            aCurrencyList.Add(eCoinType);
                        }
                    }
                }
                m_ltShowCurrency = aCurrencyList;
            }
        }
        #endregion

        #region ViewLogic
        /// <summary>
        /// 阶位是否已经解锁
        /// </summary>
        /// <param name="gradeId"></param>
        /// <returns></returns>
        public bool IsGradeComplete(int gradeId)
        {
            // Looks up the requested grade row and compares its AmuletLevel with that of the
            // current grade row; an unknown id gives false. Example: current level 3 against a row
            // of level 2 or 3 gives true, against 4 gives false.
            AmuletBaseData aAmuletBaseData = null;
            if (AData<AmuletBaseData>.Dict.TryGetValue(gradeId, out aAmuletBaseData))
            {
                if (MainModel.AmuletBaseData.AmuletLevel >= aAmuletBaseData.AmuletLevel)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the row's AmuletLevel, or -1 when the id is not in the table.
        /// </summary>
        public int GetGradeFromId(int gradeId)
        {
            AmuletBaseData aAmuletBaseData = null;
            if (AData<AmuletBaseData>.Dict.TryGetValue(gradeId, out aAmuletBaseData))
            {
                return aAmuletBaseData.AmuletLevel;
            }
            return -1;
        }
        /// <summary>
        /// 点击任务前往按钮
        /// </summary>
        /// <param name="model">任务Model</param>
        public void OnClickGoToBtn(AmuletTaskModel model)
        {
            // UnFinish opens the window named by the task's go_serial with its two parameters;
            // CanGet sends the reward request; any other state does nothing.
            if (IsPlayingUpgrade)
            {
                return;
            }
            if (model == null)
            {
                BLog.E(this, "Current Binding Model Is Null!!");
                return;
            }
            if (model.TaskInfo != null)
            {
                if (model.TaskInfo.eTaskState == AmuletTaskState.UnFinish)
                {
                    if (model.TaskData != null)
                    {
                        MenuOpenWndSerialInfo aOpenInfo = model.TaskData.go_serial;
                        if (aOpenInfo != null)
                        {
                            MoudlePlay.OpenFunction(aOpenInfo.eToUiType, new int[] { aOpenInfo.nPara1, aOpenInfo.nPara2 });
                            // Marks that the player left through a task, so RefreshVisible fetches
                            // fresh info on return.
                            bIsTaskGoUi = true;
                        }
                    }
                }
                else if (model.TaskInfo.eTaskState == AmuletTaskState.CanGet)
                {
                    MoudlePlay.NationalTreasureLogic.SendGetAmuletTaskRewardMsg(model.TaskInfo.nTaskId);
                }
            }
            
        }
        /// <summary>
        /// 点击强化按钮
        /// </summary>
        public void OnClickStrengthenBtn()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            // Checks each cost item against the bag count, ignoring binding. The first item that
            // falls short shows a notice naming it and stops the request. Example: needing 5 while
            // holding 3 shows the notice. With no cost list the request is sent at once.
            if (MainModel.AmuletLevelData != null)
            {
                ItemNeed[] aItemNeeds = MainModel.AmuletLevelData.CostItemNeed;
                if (aItemNeeds != null)
                {
                    for (int i = 0; i < aItemNeeds.Length; i++)
                    {
                        int nCount = 0;
                        nCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemNeeds[i].nItemDataID, true);
                        if (aItemNeeds[i].nNumber > nCount)
                        {
                            //字表
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162077, aItemNeeds[i].aItemData.name), (int)UiMainNoticeLogic.ENoticeType.Normal,true,false);
                            return;
                        }
                    }
                }
                // The strengthen button sends 1 here and the grade-up button sends 2.
                MoudlePlay.NationalTreasureLogic.SendUpgradeAmuletMsg(1);
            }
        }
        /// <summary>
        /// 点击升阶按钮
        /// </summary>
        public void OnClickUpgradeBtn()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            if (MainModel.AmuletBaseData != null)
            {
                // Grade-up costs come from the current grade row, while strengthen costs come from
                // the level row.
                ItemNeed[] aItemNeeds = MainModel.AmuletBaseData.GradeUpCostItemNeed;
                if (aItemNeeds != null)
                {
                    for (int i = 0; i < aItemNeeds.Length; i++)
                    {
                        int nCount = 0;
                        nCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemNeeds[i].nItemDataID, true);
                        if (aItemNeeds[i].nNumber > nCount)
                        {
                            //字表
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162077, aItemNeeds[i].aItemData.name), (int)UiMainNoticeLogic.ENoticeType.Normal,true,false);
                            return;
                        }
                    }
                }
                MoudlePlay.NationalTreasureLogic.SendUpgradeAmuletMsg(2);
            }
        }
        /// <summary>
        /// 点击法宝
        /// </summary>
        public void OnClickGetAmuletEquip()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            // CanReceive sends a claim for the equip id; AlreadyReceive puts the equip on only
            // when it is not already worn; None does nothing.
            switch (MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.eAmuletEquipState)
            {
                case AmuletEquipState.CanReceive:
                    MoudlePlay.NationalTreasureLogic.SendReceiveAmuletEquipMsg(MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.nId);
                    break;
                case AmuletEquipState.AlreadyReceive:
                    if (!AmuletIsEquiped())
                    {
                        PutOnAmuletEquip();
                    }
                    break;
                case AmuletEquipState.None:
                    break;
            }
        }
        /// <summary>
        /// 穿戴法宝
        /// </summary>
        private void PutOnAmuletEquip()
        {
            // Searches the hero-equip bag, as the amulet equip screen does, taking the first cell
            // whose model id matches the amulet equip.
            CBagInfo aBagInfo = MoudlePlay.ItemLogic.GetBagByType((int)RENLABEX.Game.ItemType.EHeroEquip);
            CEquipItemInfo aCEquipItemInfo = null;
            int nItemModelId = MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.EquipData.amuletequip;
            for (int i = 0; i < aBagInfo.Cells.Count; i++)
            {
                if (aBagInfo.Cells[i] != null && aBagInfo.Cells[i].Meta.nModelId == nItemModelId)
                {
                    // The first matching cell is used, and any later cell with the same model id
                    // is ignored.
                    aCEquipItemInfo = aBagInfo.Cells[i].Meta as CEquipItemInfo;
                    break;
                }
            }
            MoudlePlay.ItemLogic.PutOnEquip(aCEquipItemInfo);
        }
        /// <summary>
        /// 打开详情dialog
        /// </summary>
        public void OpenDetialDialog(CItemBaseInfo info)
        {
            var temp = m_iMoudlePlay.ItemCompareDiffBackgroundLogic;
            // Only one compare dialog is shown at a time; a click while it is open is ignored.
            if (temp.IsShowing)
            {
                return;
            }

            if (info != null)
            {
                // An owned item opens by instance, with the sell option taken from its model data;
                // otherwise the dialog opens from the amulet equip's item data.
                temp.OpenWithItemInfo(info, false, true, false, info.aModelData.CanSell, true, true, false);
            }
            else
            {
                ItemBaseData infodata = MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.AmuletEquipItemData;
                temp.OpenWithItemData(infodata, false, true, false);
            }
        }

        /// <summary>
        /// 获取法宝的穿戴情况
        /// </summary>
        /// <returns></returns>
        public bool AmuletIsEquiped()
        {
            // Scans the equipped slots for the amulet equip's model id; slots with a null Meta are
            // skipped.
            int nItemModelId = MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.EquipData.amuletequip;
            for (int i = 0; i < MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (MoudlePlay.ItemLogic.Equipeds[i].Meta != null
                    && MoudlePlay.ItemLogic.Equipeds[i].Meta.nModelId == nItemModelId)
                {
                    return true;
                }
                
            }

            return false;
        }

        /// <summary>
        /// 获取法宝的数据信息
        /// </summary>
        /// <returns></returns>
        public CItemBaseInfo GetAmuletEquipItemBaseInfo()
        {
            // Searches equipped slots first and then the hero-equip bag, so a worn copy wins over
            // one in the bag; returns null when neither has it.
            int nItemModelId = MoudlePlay.NationalTreasureLogic.AmuletMainInfo.amuletEquipInfo.EquipData.amuletequip;
            for (int i = 0; i < MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (MoudlePlay.ItemLogic.Equipeds[i].Meta != null
                    && MoudlePlay.ItemLogic.Equipeds[i].Meta.nModelId == nItemModelId)
                {
                    return MoudlePlay.ItemLogic.Equipeds[i].Meta;
                }

            }

            CBagInfo aBagInfo = MoudlePlay.ItemLogic.GetBagByType((int)RENLABEX.Game.ItemType.EHeroEquip);
            for (int i = 0; i < aBagInfo.Cells.Count; i++)
            {
                if (aBagInfo.Cells[i] != null && aBagInfo.Cells[i].Meta.nModelId == nItemModelId)
                {
                    return aBagInfo.Cells[i].Meta;
                }
            }

            return null;
        }
        /// <summary>
        /// 点击详情按钮
        /// </summary>
        public void OnClickDetail()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            // Opens the amulet property window owned by NationalTreasureLogic.
            MoudlePlay.NationalTreasureLogic.AmuletPropertyLogic.Open();
        }
        public void OnClickHelp()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            // Detail, help and explain buttons differ only in which window or help entry they
            // open.
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Amulet);
        }
        public void OnClickAmuletExplain()
        {
            if (IsPlayingUpgrade)
            {
                return;
            }
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.AmuletEquip);
        }
        #endregion


        #region Models
        /// <summary>
        /// Holds the server's amulet info and lazily caches the grade and level table rows that
        /// match it.
        /// </summary>
        public class AmuletMainModel : DataModel
        {
            #region Fields
            private CAmuletMainInfo m_aAmuletMainInfo;
            private AmuletBaseData m_aAmuletBaseData;
            private AmuletLevelData m_aAmuletLevelData;
            #endregion

            #region Properties
            public CAmuletMainInfo AmuletMainInfo
            {
                get
                {
                    return m_aAmuletMainInfo;
                }
            }
            public AmuletBaseData AmuletBaseData
            {
                get
                {
                    // Looked up by nCurGrade on first access and cached until SetUpModel,
                    // UpdateModel or Reset clears it; a missing id leaves it null, so the lookup
                    // runs again on each access.
                    if (m_aAmuletBaseData == null && m_aAmuletMainInfo != null)
                    {
                        AData<AmuletBaseData>.Dict.TryGetValue(m_aAmuletMainInfo.nCurGrade, out m_aAmuletBaseData);
                    }
                    return m_aAmuletBaseData;
                }
            }
            public AmuletLevelData AmuletLevelData
            {
                get
                {
                    if (m_aAmuletLevelData == null && m_aAmuletMainInfo != null)
                    {
                        // Same lazy cache, keyed by nCurLevel.
                        AData<AmuletLevelData>.Dict.TryGetValue(m_aAmuletMainInfo.nCurLevel, out m_aAmuletLevelData);
                    }
                    return m_aAmuletLevelData;
                }
            }
            /// <summary>
            /// Checked in order: None if info or either row is missing; Upgrade once exp reaches
            /// expMax; WaitTasks when Addisappear is 0 and any non-null task is not AlreadyGet;
            /// otherwise Strengthen. Example: exp 100 with expMax 100 gives Upgrade even while
            /// tasks are pending. AD is never returned here.
            /// </summary>
            public AmuletMainShowState CurrShowState
            {
                get
                {
                    if (m_aAmuletMainInfo == null || AmuletBaseData == null || AmuletLevelData == null)
                    {
                        return AmuletMainShowState.None;
                    }
                    if (m_aAmuletMainInfo.nCurrExp >= AmuletLevelData.expMax)
                    {
                        return AmuletMainShowState.Upgrade;
                    }
                    if (AmuletLevelData.Addisappear == 0 && m_aAmuletMainInfo.ltAmuletTasks != null)
                    {
                        for (int i = 0; i < m_aAmuletMainInfo.ltAmuletTasks.Count; i++)
                        {
                            var task = m_aAmuletMainInfo.ltAmuletTasks[i];
                            if (task != null && task.eTaskState != AmuletTaskState.AlreadyGet)
                            {
                                return AmuletMainShowState.WaitTasks;
                            }
                        }
                    }
                    return AmuletMainShowState.Strengthen;
                }
            }
            #endregion

            public void SetUpModel(CAmuletMainInfo info)
            {
                m_aAmuletMainInfo = info;

                // Clearing the caches makes the next access look up the rows for the new grade and
                // level.
                m_aAmuletBaseData = null;
                m_aAmuletLevelData = null;

                ChangeNotify();
            }
            /// <summary>
            /// Replaces the info, clears the caches and picks the notify code: Level gives
            /// RefreshAll, None gives RefreshPartial and Grade gives RefreshAllAndPlayEffect, each
            /// with the message type as the second argument. Any other update type replaces the
            /// data without notifying.
            /// </summary>
            public void UpdateModel(CAmuletMainInfo info, AmuletUpdateInfoType updateInfoType, AmuletMsg1911Type msg1911Type)
            {
                m_aAmuletMainInfo = info;
                m_aAmuletBaseData = null;
                m_aAmuletLevelData = null;

                if (updateInfoType == AmuletUpdateInfoType.Level)
                {
                    CustomNotify((int)MSG_CODE.RefreshAll, (int)msg1911Type);
                }
                else if (updateInfoType == AmuletUpdateInfoType.None)
                {
                    CustomNotify((int)MSG_CODE.RefreshPartial, (int)msg1911Type);
                }
                else if (updateInfoType == AmuletUpdateInfoType.Grade)
                {
                    CustomNotify((int)MSG_CODE.RefreshAllAndPlayEffect, (int)msg1911Type);
                }
            }
            public void UpdateRedPoint()
            {
                // Sends only the red-point code; the data is left as it is.
                CustomNotify((int)MSG_CODE.RefreshRedPoint);
            }
            public override void Reset()
            {
                base.Reset();
                m_aAmuletMainInfo = null;
                m_aAmuletBaseData = null;
                m_aAmuletLevelData = null;
            }

            public enum AmuletMainShowState
            {
                None,
                Strengthen,
                Upgrade,
                WaitTasks,
                AD = 4,
            }

            /// <summary>
            /// Sent to listeners as ints 0 to 3 in declaration order, so reordering these changes
            /// what listeners receive.
            /// </summary>
            public enum MSG_CODE
            {
                RefreshAll,
                RefreshPartial,
                RefreshAllAndPlayEffect,
                RefreshRedPoint,
            }
        }
        /// <summary>
        /// Wraps one server task and lazily caches its table row by nTaskId, with the same null and
        /// retry behaviour as the main model's rows.
        /// </summary>
        public class AmuletTaskModel : DataModel
        {
            #region Fields
            private CAmuletTaskInfo m_aTaskInfo;
            private AmuletTaskData m_aTaskData;
            #endregion

            #region Properties
            public CAmuletTaskInfo TaskInfo
            {
                get
                {
                    return m_aTaskInfo;
                }
            }
            public AmuletTaskData TaskData
            {
                get
                {
                    if (m_aTaskData == null && m_aTaskInfo != null)
                    {
                        AData<AmuletTaskData>.Dict.TryGetValue(m_aTaskInfo.nTaskId, out m_aTaskData);
                    }
                    return m_aTaskData;
                }
            }
            #endregion

            public void UpdateModel(CAmuletTaskInfo info, bool bIsWaitForEffect)
            {
                m_aTaskInfo = info;
                // Cleared so a changed task id is looked up again; the flag is passed through to
                // the notification.
                m_aTaskData = null;

                ChangeNotify(bIsWaitForEffect);
            }
            public override void Reset()
            {
                base.Reset();
                m_aTaskInfo = null;
                m_aTaskData = null;
            }
        }
        /// <summary>
        /// Keeps one AmuletTaskModel per server task, matched by index.
        /// </summary>
        public class AmuletTaskListModel : DataModel
        {
            #region Fields
            private List<AmuletTaskModel> m_ltAmuletTaskModels;
            #endregion

            #region Properties
            public List<AmuletTaskModel> LtAmuletTaskModels
            {
                get
                {
                    return m_ltAmuletTaskModels;
                }
            }
            #endregion

            /// <summary>
            /// Reuses models by position: it adds models when there are more tasks, updates each
            /// one, then trims the extra models. The list itself notifies only when the count
            /// changed, since each task model notifies on its own. Example: 3 models and 5 tasks
            /// adds 2, updates all 5 and notifies; 5 and 5 notifies only per task. A null list
            /// changes nothing.
            /// </summary>
            public void UpdateModel(List<CAmuletTaskInfo> ltAmuletTasks, bool bIsWaitForEffect)
            {
                if (ltAmuletTasks == null)
                {
                    return;
                }
                if (m_ltAmuletTaskModels == null)
                {
                    m_ltAmuletTaskModels = new List<AmuletTaskModel>();
                }
                // Compared before the list grows or shrinks, so it tells whether the count
                // changed.
                bool bIsMessageCalls = ltAmuletTasks.Count == m_ltAmuletTaskModels.Count;
                int size = ltAmuletTasks.Count;
                int count;
                for (int i = 0; i < size; i++)
                {
                    if (m_ltAmuletTaskModels.Count <= i)
                    {
                        var tempModel = new AmuletTaskModel();
                        m_ltAmuletTaskModels.Add(tempModel);
                    }
                    m_ltAmuletTaskModels[i].UpdateModel(ltAmuletTasks[i], bIsWaitForEffect);
                }
                count = m_ltAmuletTaskModels.Count;
                if (count > size)
                {
                    // Drops models beyond the new task count, such as 2 when going from 5 tasks to
                    // 3.
                    m_ltAmuletTaskModels.RemoveRange(size, (count - size));
                }
                if (!bIsMessageCalls)
                {
                    ChangeNotify(bIsWaitForEffect);
                }
            }

            public override void Reset()
            {
                base.Reset();
                if (m_ltAmuletTaskModels != null)
                {
                    for (int i = 0; i < m_ltAmuletTaskModels.Count; i++)
                    {
                        var model = m_ltAmuletTaskModels[i];
                        if (model != null)
                        {
                            model.Reset();
                        }
                    }
                }

                // Set to null so the next UpdateModel builds a fresh list.
                m_ltAmuletTaskModels = null;
            }
        }
        #endregion

    }
}
