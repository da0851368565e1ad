/*
 * Drives the pet dispatch window. It loads four prefabs, asks the server for the dispatch state
 * once the layout is loaded, and rebuilds dispatchArr whenever DataLogic raises OnDataListUpdate,
 * sorting the list and padding it with locked placeholder slots from the mission unlock levels.
 * SetCurrentDispatchVO selects a task, loads that task's dispatching pets as the current choice
 * and marks the pet ranking stale. Reading allPets then filters out experience pets and ranks the
 * rest by a score built from hard conditions, dispatch state, selection and soft probability. A
 * one-shot timer sends the state request again after DataLogic.NextRefreshTime, and views
 * subscribe to the Action fields to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Net;
using message;


namespace RENLABEX.Ui
{
    public class UiPetDispatchMainLogic : UiFrameViewLogic
    {
        public static readonly string strMain = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/ui_PetDispatchWindow.prefab";
        public static readonly string strMain_listModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/PetDispatchWindow_TaskListModel.prefab";
        public static readonly string strMain_rewardsModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/PetDispatchWindow_IconModel.prefab";
        public static readonly string strMain_choosePetModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/PetDispatchWindow_PetModel.prefab";
        
        /// <summary>
        /// Raised after dispatchArr has been rebuilt, sorted and padded.
        /// </summary>
        public Action OnPetListUpdate;
        /// <summary>
        /// Forwards the id and result pair from DataLogic.OnDataListItemUpdate unchanged.
        /// </summary>
        public Action<int, int> OnPetItemUpdate;
        /// <summary>
        /// Receives the current task and the slot states built by GetFilledPetChooseList, which are
        /// null when no task is selected.
        /// </summary>
        public Action<PetDispatchItemVO, List<PetDispatchChooseVO>> OnChoosePetChanged;
        /// <summary>
        /// Number of pet slots always built; slots at or above the task's requireMaximum appear as
        /// Lock.
        /// </summary>
        public const int MAX_CHOOSE_PET_NUM = 5;

        public PetDispatchItemVO CurrentDispatchVO
        { get; private set; }

        /// <summary>
        /// Passing the VO that is already current does nothing, so the current choice is kept. A
        /// different VO, null included, replaces the chosen pets with that task's dispatching pets
        /// and makes the next allPets read rebuild the ranking.
        /// </summary>
        public void SetCurrentDispatchVO(PetDispatchItemVO vo)
        {
            if (vo != CurrentDispatchVO)
            {
                CurrentDispatchVO = vo;
                MarkAllPetsDirty();
                UpdateChooseList(vo);
            }
        }

        void UpdateChooseList(PetDispatchItemVO vo)
        {
            // The choice is rebuilt from scratch, and it stays empty for a null VO or one without
            // dispatching pets.
            m_currentChoosedPetArr.Clear();
            if (vo != null && vo.dispatchingPets != null)
            {
                for (int i = 0; i < vo.dispatchingPets.Count; i++)
                {
                    // Whatever FindByPetSpriteID returns is added, in the order of the task's
                    // sprite ids.
                    CPetModel petModel = MoudlePlay.PetLogic.FindByPetSpriteID(vo.dispatchingPets[i]);
                    m_currentChoosedPetArr.Add(petModel);
                }
            }
        }

        /// <summary>
        /// Duration and start time of the pending refresh; the timer fires once
        /// realtimeSinceStartup passes their sum.
        /// </summary>
        long m_nextRefreshTime;
        float m_nextRefreshTimeStart;
        Action m_OnRefreshCallback;
        /// <summary>
        /// Key object for this class's TimeCallBack registrations, passed to both
        /// BeginForNormalCallBack and StopAllSelf.
        /// </summary>
        object m_timerObj = new object();
        void StartRefreshTimer(long duration, Action callback)
        {
            m_nextRefreshTime = duration;
            m_nextRefreshTimeStart = Time.realtimeSinceStartup;
            m_OnRefreshCallback = callback;
            // Existing ticks on m_timerObj are stopped first, so a restart replaces the pending
            // refresh rather than adding a second tick.
            TimeCallBack.StopAllSelf(m_timerObj);
            TimeCallBack.BeginForNormalCallBack(m_timerObj,
                1f, RefreshTimerUpdate, TimeCallBack.E_Style.E_Style_Repeat);
        }

        void StopRefreshTimer()
        {
            TimeCallBack.StopAllSelf(m_timerObj);
            m_OnRefreshCallback = null;
        }

        /// <summary>
        /// Polled by the repeating tick and fires at most once per StartRefreshTimer. Example: a
        /// duration of 30 started at 100 fires on the first tick after realtimeSinceStartup exceeds
        /// 130.
        /// </summary>
        public void RefreshTimerUpdate(System.Object iTarget)
        {
            if (m_nextRefreshTimeStart + m_nextRefreshTime < Time.realtimeSinceStartup)
            {
                // The callback is copied first because StopRefreshTimer clears
                // m_OnRefreshCallback. Stopping before the call also lets the callback arm a new
                // timer without it being cancelled afterwards.
                Action tempCallback = m_OnRefreshCallback;
                StopRefreshTimer();
                if (tempCallback != null)
                {
                    tempCallback();
                }
            }
        }

        /// <summary>
        /// Pets chosen for the current task, replaced by UpdateChooseList and SetAutoDispatchList.
        /// CurrentChoosedPetArr hands out this same list, so edits made through it change the
        /// choice directly.
        /// </summary>
        List<CPetModel> m_currentChoosedPetArr = new List<CPetModel>();
        public List<CPetModel> CurrentChoosedPetArr
        { get { return m_currentChoosedPetArr; } }

        /// <summary>
        /// Index of the current VO in dispatchArr, saved by SetTempSelectIndex; IndexOf gives -1
        /// when the VO is not in the list, and Close resets it to -1.
        /// </summary>
        public int TempSelectIndex
        { get; set; }
        public void SetTempSelectIndex()
        {
            if (dispatchArr != null)
            {
                TempSelectIndex = dispatchArr.IndexOf(CurrentDispatchVO);
            }
            else
            {
                TempSelectIndex = -1;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get;
            private set;
        }

        /// <summary>
        /// Reached through MoudlePlay.PetLogic on every access rather than stored.
        /// </summary>
        public UIPetDispatchDataLogic DataLogic
        { get { return MoudlePlay.PetLogic.PetDispatchDataLogic; } }

        /// <summary>
        /// Task slots shown in the list: server tasks first, then locked placeholders;
        /// OnDataListUpdate replaces the whole list.
        /// </summary>
        public List<PetDispatchItemVO> dispatchArr = new List<PetDispatchItemVO>();

        public UiPetDispatchMainLogic(CMoudlePlay moudlePlay)
        {
            MoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Registers the window prefab and the three item templates before base.Open loads
            // them.
            AddNeedResources(strMain, TUiResourceType.EUi, false);
            AddNeedResources(strMain_listModel, TUiResourceType.EPanel, false);
            AddNeedResources(strMain_rewardsModel, TUiResourceType.EPanel, false);
            AddNeedResources(strMain_choosePetModel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // dispatchArr holds no server tasks yet, so this fills it with locked placeholders
            // only, one per mission unlock level.
            FillDispatchList(ref dispatchArr);
            DataLogic.OnDataListUpdate += OnDataListUpdate;
            DataLogic.OnDataListItemUpdate += OnDataListItemUpdate;
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The state request goes out once the window's layout has loaded; the refresh timer
            // reuses the same request.
            Send_CGhostPetDispatchUI2019();
        }

        /// <summary>
        /// Pads fillArr up to the length of arrMissionLevel with locked VOs, each taking the unlock
        /// level at its own index. Existing entries are left alone, and a null arrMissionLevel adds
        /// nothing. Example: 3 server tasks and 5 levels append two locked VOs with levels[3] and
        /// levels[4].
        /// </summary>
        void FillDispatchList(ref List<PetDispatchItemVO> fillArr)
        {
            if (fillArr == null)
            { fillArr = new List<PetDispatchItemVO>(); }

            int[] unlockLevels = PetConfigData.Get().arrMissionLevel;
            if (unlockLevels != null)
            {
                for (int i = 0; i < unlockLevels.Length; i++)
                {
                    if (i >= fillArr.Count)
                    {
                        PetDispatchItemVO vo = new PetDispatchItemVO();
                        vo.unLockLevel = unlockLevels[i];
                        vo.isLock = true;
                        fillArr.Add(vo);
                    }
                }
            }
        }

        /// <summary>
        /// Builds exactly MAX_CHOOSE_PET_NUM slot states for the current task, or null when no task
        /// is selected. The Lock test comes first, so with requireMaximum 3 and one chosen pet the
        /// result is Filled, Empty, Empty, Lock, Lock.
        /// </summary>
        public List<PetDispatchChooseVO> GetFilledPetChooseList()
        {
            if (CurrentDispatchVO == null)
            { return null; }
            PetDispatchItemVO vo = this.CurrentDispatchVO;
            List<CPetModel> arr = this.m_currentChoosedPetArr;
            List<PetDispatchChooseVO> petArr = new List<PetDispatchChooseVO>();
            for (int i = 0; i < MAX_CHOOSE_PET_NUM; i++)
            {
                PetDispatchChooseVO chooseVO = new PetDispatchChooseVO();
                if (i >= vo.dispatchRes.requireMaximum)
                {
                    chooseVO.state = PetDispatchChooseVO.State.Lock;
                }
                else if (arr != null && i < arr.Count)
                {
                    chooseVO.petModel = arr[i];
                    chooseVO.state = PetDispatchChooseVO.State.Filled;
                }
                else
                {
                    chooseVO.state = PetDispatchChooseVO.State.Empty;
                }
                petArr.Add(chooseVO);
            }
            return petArr;
        }

        #region handle Call
        void OnDataListItemUpdate(int id, int result)
        {
            // The ranking reads DataLogic's dispatching state, so it is marked stale before
            // listeners redraw.
            MarkAllPetsDirty();
            if (OnPetItemUpdate != null)
            { OnPetItemUpdate(id, result); }
        }

        void OnDataListUpdate()
        {
            MarkAllPetsDirty();
            // Sorting happens before padding, so the placeholders always follow every server task.
            dispatchArr = DataLogic.GetDispatchList();
            dispatchArr.Sort(SortDispatchArr);
            FillDispatchList(ref dispatchArr);
            // The previous timer is cancelled and a new one armed with the latest NextRefreshTime.
            StopRefreshTimer();
            StartRefreshTimer(DataLogic.NextRefreshTime, OnRefreshCallback);
            if (OnPetListUpdate != null)
            { OnPetListUpdate(); }
        }

        void OnRefreshCallback()
        {
            Send_CGhostPetDispatchUI2019();
        }

        /// <summary>
        /// Puts unlocked tasks before locked ones, since false sorts before true. Unlocked tasks
        /// are ordered by ascending star and locked ones by ascending unlock level. dispatchRes is
        /// read only when both tasks are unlocked, so locked placeholders need no config lookup
        /// here.
        /// </summary>
        int SortDispatchArr(PetDispatchItemVO x, PetDispatchItemVO y)
        {
            if (x.isLock && y.isLock)
            {
                return x.unLockLevel.CompareTo(y.unLockLevel);
            }
            else if (!x.isLock && !y.isLock)
            {
                return x.dispatchRes.star.CompareTo(y.dispatchRes.star);
            }
            else
            {
                return x.isLock.CompareTo(y.isLock);
            }
        }

        /// <summary>
        /// The slot list is built only when something listens to OnChoosePetChanged.
        /// </summary>
        public void UpdateChoosePets()
        {
            if (OnChoosePetChanged != null)
            {
                List<PetDispatchChooseVO> petArr = GetFilledPetChooseList();
                OnChoosePetChanged(this.CurrentDispatchVO, petArr);
            }
        }

        #endregion

        /// <summary>
        /// Unsubscribes from DataLogic before clearing state, so no later data event reaches this
        /// closed window.
        /// </summary>
        public override void Close()
        {
            DataLogic.OnDataListUpdate -= OnDataListUpdate;
            DataLogic.OnDataListItemUpdate -= OnDataListItemUpdate;
            TempSelectIndex = -1;
            this.CurrentDispatchVO = null;
            dispatchArr.Clear();
            // Clearing the ranking and marking it stale makes the first allPets read after
            // reopening rebuild it for the task current at that point.
            m_allPetsSortDict.Clear();
            MarkAllPetsDirty();
            StopRefreshTimer();
            base.Close();
        }

        #region Send Method
        /// <summary>
        /// Asks the server for the dispatch task state; it is sent when the layout loads and when
        /// the refresh timer expires.
        /// </summary>
        public void Send_CGhostPetDispatchUI2019()
        {
            CGhostPetDispatchUI2019 pkg = new CGhostPetDispatchUI2019();
            ATPackage.Instance.SendToServer(pkg, CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// Sends the task id with the SpriteID of each pet in arr, in list order.
        /// </summary>
        public void Send_CAcceptDispatch2023(int taskid, List<CPetModel> arr)
        {
            CAcceptDispatch2023 pkg = new CAcceptDispatch2023();
            for (int i = 0; i < arr.Count; i++)
            {
                pkg.ghostPetId.Add(arr[i].SpriteID);
            }
            pkg.taskId = taskid;
            ATPackage.Instance.SendToServer(pkg, CGameMaster.Instance.NetGame);
        }
        public void Send_CGetDispatchReward2025(int taskid)
        {
            CGetDispatchReward2025 pkg = new CGetDispatchReward2025();
            pkg.taskId = taskid;
            ATPackage.Instance.SendToServer(pkg, CGameMaster.Instance.NetGame);
        }
        public void Send_CDispatchWaive2027(int taskid)
        {
            CDispatchWaive2027 pkg = new CDispatchWaive2027();
            pkg.taskId = taskid;
            ATPackage.Instance.SendToServer(pkg, CGameMaster.Instance.NetGame);
        }
        #endregion

        #region private property
        /// <summary>
        /// True when the pet's PetModelId appears in the task's arrRecommend; a task without a
        /// recommend array recommends no pet.
        /// </summary>
        public bool IsRecommendPet(PetDispatchItemVO dispatchVo, CPetModel model)
        {
            if (dispatchVo.dispatchRes.arrRecommend == null)
            {
                return false;
            }

            return System.Array.IndexOf(dispatchVo.dispatchRes.arrRecommend, model.PetModelId) != -1;
        }

        /// <summary>
        /// Checks the live choice, not the ranking, so it reflects changes made since the last
        /// rebuild.
        /// </summary>
        public bool IsPetSelected(CPetModel model)
        {
            return m_currentChoosedPetArr.Contains(model);
        }
        /// <summary>
        /// Reads the cached ranking. Pets missing from it, such as experience pets or any pet
        /// before the first rebuild, count as not dispatchable.
        /// </summary>
        public bool IsPetCanDispatch(CPetModel model)
        {
            if (m_allPetsSortDict.ContainsKey(model))
            {
                return m_allPetsSortDict[model].CanDispatch;
            }
            return false;
        }

        public bool IsPetHardConditionOK(CPetModel model)
        {
            return  m_allPetsSortDict.ContainsKey(model) && m_allPetsSortDict[model].isHardOK;
        }

        /// <summary>
        /// Per-pet ranking facts for the current task. Each field after isHardOK is filled only
        /// when the earlier checks pass, so an unset field reads false or 0.
        /// </summary>
        private struct PetSortItem
        {
            public bool isHardOK;
            public bool isDispatching;
            public bool isSelected;
            public bool isGivenPet;
            public int softProbability;
            public bool CanDispatch
            { get { return this.isHardOK && !this.isDispatching; } }

            bool hadEvaluate;
            int m_score;
            /// <summary>
            /// Computed once per struct copy. The score is -2 when the hard condition fails and -1
            /// when the pet is already dispatching. Otherwise it is 10000 if selected, plus 1000
            /// for a given pet, plus softProbability. Example: a selected pet with probability 50
            /// scores 10050 and ranks above a given pet with 80, which scores 1080.
            /// </summary>
            public int Score
            {
                get
                {
                    if (!hadEvaluate)
                    {
                        this.hadEvaluate = true;
                        m_score = 0;
                        if (this.isHardOK)
                        {
                            if (this.isDispatching)
                            {
                                m_score = -1;
                            }
                            else
                            {
                                if (this.isSelected)
                                {
                                    m_score += 10000;
                                }
                                if (this.isGivenPet)
                                {
                                    m_score += 1000;
                                }
                                m_score += this.softProbability;
                            }
                        }
                        else
                        {
                            m_score = -2;
                        }
                    }
                    return m_score;
                }
            }
        }

        private Dictionary<CPetModel, PetSortItem> m_allPetsSortDict = new Dictionary<CPetModel, PetSortItem>();
        private List<CPetModel> m_allPets;
        /// <summary>
        /// False means m_allPets and m_allPetsSortDict are stale and will be rebuilt on the next
        /// allPets read.
        /// </summary>
        private bool m_isAllPetUpdate = false;
        /// <summary>
        /// Recomputes every pet's ranking facts against CurrentDispatchVO and the current choice,
        /// then sorts petArr in place. Dictionary.Add throws on a repeated key, so each model may
        /// appear only once in petArr.
        /// </summary>
        private void SortAllPets(List<CPetModel> petArr)
        {
            m_allPetsSortDict.Clear();
            for (int i = 0; i < petArr.Count; i++)
            {
                CPetModel petModel = petArr[i];
                PetSortItem item;
                item = new PetSortItem();
                item.isHardOK = UIPetDispatchUtils.IsSortHardConditionOK(this.CurrentDispatchVO, petModel);
                if (item.isHardOK)
                {
                    item.isDispatching = DataLogic.IsPetDispatching(petModel);
                    if (!item.isDispatching)
                    {
                        item.isSelected = IsPetSelected(petModel);
                        item.softProbability = UIPetDispatchUtils.GetSortSoftConditionProbability(
                            CurrentDispatchVO, petModel, out item.isGivenPet
                        );
                    }
                }
                m_allPetsSortDict.Add(petModel, item);
            }

            // Orders by descending score, then ascending PetModelId, then ascending PetFight;
            // negating CompareTo turns the score order around.
            petArr.Sort(
                delegate(CPetModel x, CPetModel y)
                {
                    PetSortItem xItem = m_allPetsSortDict[x];
                    PetSortItem yItem = m_allPetsSortDict[y];
                    if (xItem.Score == yItem.Score)
                    {
                        if (x.PetModelId == y.PetModelId)
                        {
                            return x.PetFight.CompareTo(y.PetFight);
                        }
                        return x.PetModelId.CompareTo(y.PetModelId);
                    }
                    return - xItem.Score.CompareTo(yItem.Score);
                }
            );
        }

        void MarkAllPetsDirty()
        {
            m_isAllPetUpdate = false;
        }

        /// <summary>
        /// Rebuilds only when the ranking is stale. FindAll returns a new list, so sorting reorders
        /// this filtered copy and leaves PetLogic.ArrPetList in its own order.
        /// </summary>
        void InitSortArr()
        {
            if (m_isAllPetUpdate)
            { return; }
            // The flag is set before the work, so a null pet list still counts as built and gives
            // an empty list until the ranking is marked stale again.
            m_isAllPetUpdate = true;

            m_allPets = MoudlePlay.PetLogic.ArrPetList;
            if (m_allPets != null)
            {
                //去掉经验池
                m_allPets = m_allPets.FindAll(p => !p.PetTempLate.BIsExpPet);

                SortAllPets(m_allPets);
            }
            else
            {
                m_allPets = new List<CPetModel>();
            }
        }

        /// <summary>
        /// Takes pets from the front of the ranked list while they can be dispatched, up to five,
        /// and keeps the first requireMaximum of them as the new choice. The ranking puts
        /// dispatching (-1) and hard-failing (-2) pets below any score of 0 or more, so the first
        /// pet that cannot go ends the scan. Example: four dispatchable pets and requireMaximum 3
        /// choose the top three.
        /// </summary>
        public void SetAutoDispatchList()
        {
            if (CurrentDispatchVO == null)
            {
                return;
            }
            List<CPetModel> mPetArr = this.allPets;
            List<CPetModel> list = new List<CPetModel>();

            for (int i = 0; i < mPetArr.Count; i++)
            {
                if (list.Count >= 5)
                { break; }
                // Indexing the dictionary directly relies on the allPets read above having built
                // it for these same pets.
                if (!m_allPetsSortDict[mPetArr[i]].CanDispatch)
                {
                    break;
                }
                list.Add(mPetArr[i]);
            }
            if (list.Count == 0)
            {
                // 未选中可用的宠物
                MoudlePlay.ShowNotice(90171855);
                return;
            }
            int count = CurrentDispatchVO.dispatchRes.requireMaximum;

            List<CPetModel> choosePets = null;
            if (list.Count >= count)
            {
                choosePets = list.GetRange(0, count);
            }
            else if (list.Count > 0)
            {
                choosePets = list.GetRange(0, list.Count);
            }
            else
            {
                choosePets = new List<CPetModel>();
            }

            // The old choice is replaced, not merged; the ranking's isSelected flags keep the old
            // choice until the next rebuild.
            this.m_currentChoosedPetArr.Clear();
            this.m_currentChoosedPetArr.AddRange(choosePets);
            UpdateChoosePets();
        }

        /// <summary>
        /// Each read brings the ranking up to date first, so callers get the filtered, sorted pets.
        /// </summary>
        public List<CPetModel> allPets
        {
            get
            {
                InitSortArr();
                return m_allPets;
            }
        }

        /// <summary>
        /// 可用宠物数量
        /// </summary>
        /// <returns></returns>
        public int GetCanUseCount()
        {
            // Counts from the last built list without rebuilding; before allPets has ever been
            // read, it returns 0.
            if (m_allPets == null)
            {
                return 0;
            }
            int count = 0;
            for (int i = 0; i < m_allPets.Count; i++)
            {
                if (IsPetCanDispatch(m_allPets[i]))
                {
                    count++;
                }
            }
            return count;
        }
        #endregion
    }

    /// <summary>
    /// Display state of one pet slot; GetFilledPetChooseList sets petModel only for Filled slots.
    /// </summary>
    public class PetDispatchChooseVO
    {
        public enum State
        {
            Lock,
            Empty,
            Filled,
            /// <summary>
            /// PET and ADD share the values of Filled and Empty, so each alias compares equal to
            /// its partner.
            /// </summary>
            PET = Filled,
            ADD = Empty,
        }
        public CPetModel petModel;
        public State state;
    }
}
