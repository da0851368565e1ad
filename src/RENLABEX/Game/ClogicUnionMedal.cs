/*
 * Keeps the client-side state for union medals: the twelve display slots, the bag of owned but
 * unslotted medals, summed stat totals, a per-rank count of slotted medals, the extra bonus tiers
 * reached, and the ladder rank and season. Create registers handlers for four server replies (full
 * list, chest opened, slotting result, sale), and Release unregisters them and resets all state.
 * The full-list reply has to be handled first, because it builds the slots, bag and dictionaries
 * that the incremental handlers (OnChangeMedal, OnAddNewMedal, OnRemoveMedal) then update in
 * place. After each change the handlers recompute red points and invoke the matching Action
 * callbacks so the UI can redraw.
 */
using message;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.UI;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 公会勋章
    /// </summary>
    public class ClogicUnionMedal : CLogicBase
    {
        /// <summary>
        /// 总共勋章孔位
        /// </summary>
        public const int TotalMedalGridNum = 12;

        /// <summary>
        /// 显示排名数
        /// </summary>
        public const int RankGridNum = 2;

        /// <summary>
        /// 勋章信息打开通知
        /// </summary>
        public Action OnOpenUI;
        /// <summary>
        /// 更新通知
        /// </summary>
        public Action OnRefreshUI;
        /// <summary>
        /// 镶嵌成功通知
        /// </summary>
        public Action<int, int> OnChangeSucNotity;
        /// <summary>
        /// 出售成功通知
        /// </summary>
        public Action OnSellSucNotity;
        /// <summary>
        /// 获得通知
        /// </summary>
        public Action<List<int>, List<int>> OnGetNewNotify;

        /// <summary>
        /// Stores the module so later steps can reach its network game, for the resend request, and
        /// its red point logic.
        /// </summary>
        public ClogicUnionMedal(CMoudlePlay _moudle)
        {
            this.mMoudlePlay = _moudle;
        }

        /// <summary>
        /// Highest bonus tier currently met, rebuilt from scratch by CheckExtraProperty after every
        /// change to the slotted medals.
        /// </summary>
        public CExtraPropertyInfo ExtraProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// First unmet bonus tier; its dictionary holds the sum of every met tier plus that tier's
        /// own values, so it shows what totals would be after the next tier.
        /// </summary>
        public CExtraPropertyInfo NextExtraProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Current ladder rank from the full-list reply; LadderLevel * RankGridNum is the number of
        /// slots that are not locked by rank.
        /// </summary>
        public int LadderLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Season from the full-list reply; used to pick the chest row and to split the bag into
        /// current and other seasons.
        /// </summary>
        public int LadderSeason
        {
            get;
            private set;
        }

        /// <summary>
        /// Chest config row whose rank and season match the current ladder, or null when
        /// OnLadderRankUp finds none.
        /// </summary>
        public UnionMedalChestData oChestData
        {
            get;
            private set;
        }

        /// <summary>
        /// True when at least one slot shows a red point; set only by CheckAllRedPoint.
        /// </summary>
        public bool BShowRedPoint
        {
            get;
            private set;
        }

        private CMoudlePlay mMoudlePlay;
        public Action OnRefreshMedalRedPoint;

        /// <summary>
        /// After SetShowMedals this holds exactly TotalMedalGridNum entries indexed by slot
        /// position; it is null until the first full list that carries slotted medals.
        /// </summary>
        private List<CMedalHoleInfo> mltShowMedals;
        public List<CMedalHoleInfo> ltShowMedals
        {
            get
            {
                return this.mltShowMedals;
            }
        }
        /// <summary>
        /// Medals that are owned but not slotted; OnChangeMedal moves medals between this list and
        /// the slots.
        /// </summary>
        private List<CMedalInfo> mltBagMedals;
        public List<CMedalInfo> ltBagMedals
        {
            get
            {
                return this.mltBagMedals;
            }
        }

        /// <summary>
        /// Property id to summed value over all slotted medals; ChangeProperty removes entries that
        /// drop to zero or below, so only positive totals remain.
        /// </summary>
        private Dictionary<int, int> mdic_Property;
        public Dictionary<int, int> dic_Property
        {
            get
            {
                return this.mdic_Property;
            }
        }
        /// <summary>
        /// Medal rank to number of slotted medals of that rank, read by CheckExtraProperty; counts
        /// can fall to zero while the key stays.
        /// </summary>
        private Dictionary<int, int> mdic_RankNum;

        /// <summary>
        /// 当前赛季排名
        /// </summary>
        public int TopLadderLevel;

        /// <summary>
        /// Set when the current rank is above LastLadderLevel, so the UI can play a rank-up effect.
        /// </summary>
        public bool bNeedPlayLadderUp;
        /// <summary>
        /// -1 means not yet seeded; the first full list seeds it from the historic top rank, and
        /// Release puts it back to -1.
        /// </summary>
        public int LastLadderLevel = -1;

        /// <summary>
        /// Each message id is paired with its reply type; Release must unregister the same pairs
        /// with the same handlers.
        /// </summary>
        public override void Create()
        {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<SRspUnionMedalMsg1526>(1526, OnReciveMedalList);
            ATPackage.Instance.RegistResponseCallback<SOpenUnionMedalChestMsg1528>(1528, OnReciveOpenChestResult);
            ATPackage.Instance.RegistResponseCallback<SSuitUnionMedalMsg1530>(1530, OnReciveSuitMedalResult);
            ATPackage.Instance.RegistResponseCallback<SSellUnionMedalMsg1532>(1532, OnReciveSellMedalResult);
        }

        /// <summary>
        /// Collections are cleared rather than set to null, so later calls reuse the same
        /// instances; resetting LastLadderLevel to -1 lets the next full list seed it again.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SRspUnionMedalMsg1526>(1526, OnReciveMedalList);
            ATPackage.Instance.UnregistResponseCallBack<SOpenUnionMedalChestMsg1528>(1528, OnReciveOpenChestResult);
            ATPackage.Instance.UnregistResponseCallBack<SSuitUnionMedalMsg1530>(1530, OnReciveSuitMedalResult);
            ATPackage.Instance.UnregistResponseCallBack<SSellUnionMedalMsg1532>(1532, OnReciveSellMedalResult);
            if (mdic_Property != null)
            {
                mdic_Property.Clear();
            }
            if (mdic_RankNum != null)
            {
                mdic_RankNum.Clear();
            }
            if (mltBagMedals != null)
            {
                mltBagMedals.Clear();
            }
            if (mltShowMedals != null)
            {
                mltShowMedals.Clear();
            }
            oChestData = null;
            BShowRedPoint = false;
            ExtraProperty = null;
            NextExtraProperty = null;
            LadderLevel = 0;
            TopLadderLevel = 0;
            LadderSeason = 0;
            bNeedPlayLadderUp = false;
            LastLadderLevel = -1;
            base.Release();
        }

        /// <summary>
        /// Ladder fields are set before SetShowMedals because slot locking reads TopLadderLevel and
        /// LadderLevel. Example: on the first reply, with history 3 and ladder 4, LastLadderLevel
        /// becomes 3, and 4 &gt; 3 sets bNeedPlayLadderUp.
        /// </summary>
        private void OnReciveMedalList(SRspUnionMedalMsg1526 _msg)
        {
            TopLadderLevel = _msg.historyLadderRank;
            LadderLevel = _msg.ladderRank;
            LadderSeason = _msg.season;
            if (LastLadderLevel == -1)
            {
                LastLadderLevel = TopLadderLevel;
            }
            if (LadderLevel > LastLadderLevel)
            {
                bNeedPlayLadderUp = true;
            }
            else
            {
                bNeedPlayLadderUp = false;
            }
            // A missing slotted list or bag list leaves the previous slots, dictionaries or bag
            // unchanged.
            if (_msg.suitingMedal != null)
            {
                SetShowMedals(_msg.suitingMedal);
            }
            if (_msg.medalBag != null)
            {
                SetBagMedals(_msg.medalBag);
            }
            // The chest lookup needs LadderLevel and LadderSeason, and red points need both slots
            // and bag, so these steps come after the data is set.
            OnLadderRankUp();
            CheckAllRedPoint();
            if (OnRefreshUI != null)
            {
                OnRefreshUI.Invoke();
            }
            //打开界面
            if (OnOpenUI != null)
            {
                // OnOpenUI fires on every full-list reply, after OnRefreshUI.
                OnOpenUI.Invoke();
            }
        }

        /// <summary>
        /// Adds the new ids to the bag; the sold id list is only passed on to the callback and is
        /// not removed from the bag here.
        /// </summary>
        private void OnReciveOpenChestResult(SOpenUnionMedalChestMsg1528 _msg)
        {
            OnAddNewMedal(_msg.newMedal);
            CheckAllRedPoint();
            if (OnGetNewNotify != null)
            {
                OnGetNewNotify.Invoke(_msg.newMedal, _msg.sellMedal);
            }
        }

        private void OnReciveSuitMedalResult(SSuitUnionMedalMsg1530 _msg)
        {
            // Only rst 0 applies the change locally; any other value leaves local state untouched.
            if (_msg.rst == 0)
            {//0成功
                OnChangeMedal(_msg.pos, _msg.id);
                CheckAllRedPoint();
                if (OnChangeSucNotity != null)
                {
                    OnChangeSucNotity.Invoke(_msg.pos, _msg.id);
                }
            }
            else
            {
                // Asks for the full list again; its reply rebuilds every slot, bag entry and total
                // through OnReciveMedalList.
                ATPackage.Instance.SendToServer(new CReqUnionMedalMsg1525(), mMoudlePlay.Master.NetGame, null);
                BLog.E(this, "JMN:镶嵌出错了,重新请求整体数据" + _msg.rst);
            }
        }

        /// <summary>
        /// Removes each sold id from the bag; ids that are not in the bag are ignored.
        /// </summary>
        private void OnReciveSellMedalResult(SSellUnionMedalMsg1532 _msg)
        {
            OnRemoveMedal(_msg.medal);
            CheckAllRedPoint();
            if (OnSellSucNotity != null)
            {
                OnSellSucNotity.Invoke();
            }
        }

        #region === 数据相关 ===
        /// <summary>
        /// 设置满足赛季条件的显示
        /// </summary>
        /// <param name="_list"></param>
        public void SetShowMedals(List<MedalInfo> _list)
        {
            // Rebuilds all slots from scratch, so medals no longer in the list leave no trace.
            if (mltShowMedals == null)
            {
                mltShowMedals = new List<CMedalHoleInfo>();
            }
            mltShowMedals.Clear();
            for (int i = 0; i < TotalMedalGridNum; i++)
            {
                CMedalHoleInfo info = new CMedalHoleInfo();
                info.bShowRedPoint = false;
                // Example with TopLadderLevel 3, LadderLevel 2 and RankGridNum 2: slots 0–3 are
                // EEMPTY, slots 4–5 are ENotEmptyLock and slots 6–11 are ELOCK.
                if (i < TopLadderLevel * RankGridNum)
                {
                    if (i >= LadderLevel * RankGridNum)
                    {
                        info.mHoleState = EMedaHoleState.ENotEmptyLock;
                    }
                    else
                    {
                        info.mHoleState = EMedaHoleState.EEMPTY;
                    }
                }
                else
                {
                    info.mHoleState = EMedaHoleState.ELOCK;
                }
                info.mMedal = null;
                mltShowMedals.Add(info);
            }
            // Totals are reset here because the loop below adds every slotted medal again;
            // ChangeProperty and ChangeRankNum need these dictionaries to exist.
            if (mdic_Property != null)
            {
                mdic_Property.Clear();
            }
            else
            {
                mdic_Property = new Dictionary<int, int>();
            }
            if (mdic_RankNum != null)
            {
                mdic_RankNum.Clear();
            }
            else
            {
                mdic_RankNum = new Dictionary<int, int>();
            }
            for (int i = 0; i < _list.Count; i++)
            {
                // pos must lie in 0..TotalMedalGridNum-1, or indexing throws.
                CMedalHoleInfo newinfo = mltShowMedals[_list[i].pos];
                // A medal in an ENotEmptyLock slot keeps that state, but it still counts toward
                // the property and rank totals below.
                if (newinfo.mHoleState != EMedaHoleState.ENotEmptyLock)
                {
                    newinfo.mHoleState = EMedaHoleState.EON;
                }
                CMedalInfo minfo = new CMedalInfo();
                minfo.Create(_list[i].id);
                newinfo.mMedal = minfo;
                // Passing null as the removed medal makes both calls add only.
                ChangeProperty(null, minfo);
                ChangeRankNum(null, minfo);
            }
            CheckExtraProperty();
        }

        /// <summary>
        /// 镶嵌勋章成功
        /// </summary>
        public void OnChangeMedal(int _index, int _newId)
        {
            // If no bag medal has _newId, the slot becomes EEMPTY and its old medal goes back to
            // the bag, so this path also covers taking a medal off.
            CMedalInfo oldinfo = null;
            CMedalInfo newinfo = null;
            if (mltShowMedals != null)
            {
                // Requires SetShowMedals to have run and _index to be a valid slot, or the
                // indexing below throws.
                oldinfo = mltShowMedals[_index].mMedal;
            }
            if (mltBagMedals != null)
            {
                newinfo = mltBagMedals.Find(p => p.nId == _newId);
            }
            mltShowMedals[_index].mMedal = newinfo;
            if (newinfo == null)
            {
                mltShowMedals[_index].mHoleState = EMedaHoleState.EEMPTY;
            }
            else
            {
                mltShowMedals[_index].mHoleState = EMedaHoleState.EON;
            }
            if (mltBagMedals != null)
            {
                if (newinfo != null)
                {
                    mltBagMedals.Remove(newinfo);
                }
                // The old medal returns to the bag only if its id is not already there, which
                // keeps bag ids unique.
                if (oldinfo != null && mltBagMedals.Find(p => p.nId == oldinfo.nId) == null)
                {
                    mltBagMedals.Add(oldinfo);
                }
            }
            //属性
            ChangeProperty(oldinfo, newinfo);
            // The rank counts are moved from the old rank to the new one before the bonus tiers
            // are recomputed from those counts.
            ChangeRankNum(oldinfo, newinfo);
            CheckExtraProperty();
        }

        /// <summary>
        /// 赛季晋级通知
        /// </summary>
        public void OnLadderRankUp()
        {
            // Turns ELOCK slots below TopLadderLevel * RankGridNum into EEMPTY and leaves
            // ENotEmptyLock slots as they are; that product must not exceed the slot count, or
            // indexing throws.
            if (mltShowMedals != null)
            {
                int _num = TopLadderLevel * RankGridNum;
                for (int i = 0; i < _num; i++)
                {
                    if (mltShowMedals[i].mHoleState == EMedaHoleState.ELOCK)
                    {
                        mltShowMedals[i].mHoleState = EMedaHoleState.EEMPTY;
                    }
                }
            }

            oChestData = null;
            // Keeps the first row, in dictionary enumeration order, whose rank and season both
            // match; oChestData stays null if none match.
            var dictChest = AData<UnionMedalChestData>.Dict.Values.GetEnumerator();
            while (dictChest.MoveNext())
            {
                if (dictChest.Current.nRank == LadderLevel && dictChest.Current.nSeason == LadderSeason)
                {
                    oChestData = dictChest.Current;
                    break;
                }
            }
        }

        /// <summary>
        /// 属性改变
        /// </summary>
        private void ChangeProperty(CMedalInfo offmedal, CMedalInfo onmedal)
        {
            // Removals run before additions, so a swap nets out. Example: property 5 totals 30 and
            // the removed medal gives 5:30, so the total reaches 0 and the key is dropped. A
            // missing key only logs an error.
            if (offmedal != null && offmedal.lt_Props != null)
            {
                for (int i = 0; i < offmedal.lt_Props.Count; i++)
                {
                    //属性处理
                    IdAndIntValue oldiav = offmedal.lt_Props[i];
                    if (mdic_Property.ContainsKey(oldiav.nID))
                    {
                        mdic_Property[oldiav.nID] -= oldiav.nValue;
                        if (mdic_Property[oldiav.nID] <= 0)
                        {
                            mdic_Property.Remove(oldiav.nID);
                        }
                    }
                    else
                    {
                        BLog.E(this, "JMN:移除了不包括的属性");
                    }
                }
            }
            // The new medal's values are added, and a key is created the first time a property id
            // appears.
            if (onmedal != null && onmedal.lt_Props != null)
            {
                for (int i = 0; i < onmedal.lt_Props.Count; i++)
                {
                    //属性
                    IdAndIntValue oldiav = onmedal.lt_Props[i];
                    if (mdic_Property.ContainsKey(oldiav.nID))
                    {
                        mdic_Property[oldiav.nID] += oldiav.nValue;
                    }
                    else
                    {
                        mdic_Property.Add(oldiav.nID, oldiav.nValue);
                    }
                }
            }
        }

        /// <summary>
        /// 改变大于某排名的数量
        /// </summary>
        private void ChangeRankNum(CMedalInfo offmedal, CMedalInfo onmedal)
        {
            // Decrements happen only for ranks already present; zero counts are kept. Example:
            // {3:2}, then swapping one rank-3 medal for a rank-4 medal gives {3:1, 4:1}.
            if (offmedal != null)
            {
                int _rank;
                if (mdic_RankNum.ContainsKey(offmedal.nRank))
                {
                    _rank = offmedal.nRank;
                    mdic_RankNum[_rank]--;
                }
            }
            if (onmedal != null)
            {
                int _rank;
                if (mdic_RankNum.ContainsKey(onmedal.nRank))
                {
                    _rank = onmedal.nRank;
                    mdic_RankNum[_rank]++;
                }
                else
                {
                    mdic_RankNum.Add(onmedal.nRank, 1);
                }
            }
        }

        /// <summary>
        /// 计算额外属性
        /// </summary>
        private void CheckExtraProperty()
        {
            // Both info objects are reused and cleared on each call, so callers holding them see
            // the new values.
            if (ExtraProperty == null)
            {
                ExtraProperty = new CExtraPropertyInfo();
            }
            ExtraProperty.oUnionExtraPropertyData = null;
            if (ExtraProperty.dic_ExtraProperty != null)
            {
                ExtraProperty.dic_ExtraProperty.Clear();
            }
            else
            {
                ExtraProperty.dic_ExtraProperty = new Dictionary<int, int>();
            }
            if (NextExtraProperty == null)
            {
                NextExtraProperty = new CExtraPropertyInfo();
            }
            NextExtraProperty.oUnionExtraPropertyData = null;
            if (NextExtraProperty.dic_ExtraProperty != null)
            {
                NextExtraProperty.dic_ExtraProperty.Clear();
            }
            else
            {
                NextExtraProperty.dic_ExtraProperty = new Dictionary<int, int>();
            }

            // Walks the tier rows in dictionary enumeration order. Every met tier adds its values
            // to both infos, the first unmet tier is stored in NextExtraProperty and ends the
            // walk, and ExtraProperty keeps the last met tier's data.
            var ie = AData<UnionMedalExtraPropertyData>.Dict.Values.GetEnumerator();
            while (ie.MoveNext())
            {
                UnionMedalExtraPropertyData extraPeopertyData = ie.Current;
                int _rank = 0;
                int _num = 0;
                if (extraPeopertyData.active_limit != null)
                {
                    // Only the first active_limit entry is used: nID is the minimum medal rank and
                    // nValue is how many slotted medals must reach it.
                    _rank = extraPeopertyData.active_limit[0].nID;
                    _num = extraPeopertyData.active_limit[0].nValue;

                    bool brulers = false;
                    int _tempg = 0;
                    if (mdic_RankNum != null)
                    {
                        // Sums counts for ranks at or above the minimum and stops as soon as the
                        // sum reaches the need. Example: counts {2:3, 5:2} with limit rank 4 and
                        // need 2 count only rank 5, so the sum is 2 and the tier is met.
                        foreach (var item in mdic_RankNum)
                        {
                            if (item.Key >= _rank)
                            {
                                _tempg += item.Value;
                                if (!brulers)
                                {
                                    brulers = _tempg >= _num;
                                    if (brulers)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (brulers)
                    {
                        ExtraProperty.oUnionExtraPropertyData = extraPeopertyData;
                        if (ExtraProperty.ExtraRankValue == null)
                        {
                            ExtraProperty.ExtraRankValue = new IdAndIntValue();
                        }
                        // Progress for display: nID is the counted medals (the running sum when
                        // the loop stopped early) and nValue is the required count.
                        ExtraProperty.ExtraRankValue.nID = _tempg;
                        ExtraProperty.ExtraRankValue.nValue = _num;
                        if (extraPeopertyData.lt_addProperty != null)
                        {
                            for (int i = 0; i < extraPeopertyData.lt_addProperty.Count; i++)
                            {
                                IdAndIntValue extrainfo = extraPeopertyData.lt_addProperty[i];
                                if (ExtraProperty.dic_ExtraProperty.ContainsKey(extrainfo.nID))
                                {
                                    ExtraProperty.dic_ExtraProperty[extrainfo.nID] += extrainfo.nValue;
                                }
                                else
                                {
                                    ExtraProperty.dic_ExtraProperty.Add(extrainfo.nID, extrainfo.nValue);
                                }

                                if (NextExtraProperty.dic_ExtraProperty.ContainsKey(extrainfo.nID))
                                {
                                    NextExtraProperty.dic_ExtraProperty[extrainfo.nID] += extrainfo.nValue;
                                }
                                else
                                {
                                    NextExtraProperty.dic_ExtraProperty.Add(extrainfo.nID, extrainfo.nValue);
                                }
                            }
                        }
                        else
                        {
                            BLog.E(this, "JMN:没有额外属性" + extraPeopertyData.iId);
                        }
                    }
                    else
                    {
                        // For the unmet tier, nID is the full count of qualifying medals and
                        // nValue is the count still needed to meet it.
                        NextExtraProperty.oUnionExtraPropertyData = extraPeopertyData;
                        if (NextExtraProperty.ExtraRankValue == null)
                        {
                            NextExtraProperty.ExtraRankValue = new IdAndIntValue();
                        }
                        NextExtraProperty.ExtraRankValue.nID = _tempg;
                        NextExtraProperty.ExtraRankValue.nValue = _num;
                        if (extraPeopertyData.lt_addProperty == null)
                        {
                            // With no values for this tier, the walk stops before adding anything
                            // to NextExtraProperty.
                            break;
                        }
                        for (int i = 0; i < extraPeopertyData.lt_addProperty.Count; i++)
                        {
                            IdAndIntValue extrainfo = extraPeopertyData.lt_addProperty[i];
                            if (NextExtraProperty.dic_ExtraProperty.ContainsKey(extrainfo.nID))
                            {
                                NextExtraProperty.dic_ExtraProperty[extrainfo.nID] += extrainfo.nValue;
                            }
                            else
                            {
                                NextExtraProperty.dic_ExtraProperty.Add(extrainfo.nID, extrainfo.nValue);
                            }
                        }
                        // Stops after the first unmet tier, so later rows are never checked, even
                        // if they could be met.
                        break;
                    }
                }
                else
                {
                    BLog.E(this, "JMN:额外属性条件不对" + extraPeopertyData.iId);
                }
            }
        }

        /// <summary>
        /// Sorts by season descending, then by rank descending. Example: a season 3 medal comes
        /// before a season 2 medal; within one season, rank 5 comes before rank 4.
        /// </summary>
        private int SortCmp(CMedalInfo a, CMedalInfo b)
        {
            if (a.nSeason != b.nSeason)
            {
                return b.nSeason - a.nSeason;
            }
            return b.nRank - a.nRank;
        }

        /// <summary>
        /// 设置背包数据
        /// </summary>
        public void SetBagMedals(List<int> _ltId)
        {
            // Rebuilds the bag from ids; a repeated id creates one entry per occurrence. Only this
            // method sorts the bag itself.
            if (mltBagMedals == null)
            {
                mltBagMedals = new List<CMedalInfo>();
            }
            else
            {
                mltBagMedals.Clear();
            }

            for (int i = 0; i < _ltId.Count; i++)
            {
                CMedalInfo info = new CMedalInfo();
                info.Create(_ltId[i]);
                mltBagMedals.Add(info);
            }

            mltBagMedals.Sort(SortCmp);
        }

        /// <summary>
        /// 移除物品，不用给出红点
        /// </summary>
        public void OnRemoveMedal(List<int> _ltId)
        {
            // Removes the first bag entry matching each id and does nothing if the bag has not
            // been built yet.
            if (mltBagMedals != null)
            {
                for (int i = 0; i < _ltId.Count; i++)
                {
                    CMedalInfo tmp = mltBagMedals.Find(p => p.nId == _ltId[i]);
                    if (tmp != null)
                    {
                        mltBagMedals.Remove(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// 新增
        /// </summary>
        public void OnAddNewMedal(List<int> _ltId)
        {
            // Skips ids already in the bag and does nothing before the bag exists; new entries are
            // appended without re-sorting.
            if ((mltBagMedals != null) && (_ltId != null))
            {
                for (int i = 0; i < _ltId.Count; i++)
                {
                    if (mltBagMedals.Find(p => p.nId == _ltId[i]) == null)
                    {
                        CMedalInfo info = new CMedalInfo();
                        info.Create(_ltId[i]);
                        mltBagMedals.Add(info);
                    }

                }
            }
        }

        /// <summary>
        /// 其他途径获得勋章
        /// </summary>
        /// <param name="_id"></param>
        public void OnAddMedalItem(int _id)
        {
            // Requires the bag to exist; an id that is already present is ignored, so no duplicate
            // is added.
            if (mltBagMedals.Find(p => p.nId == _id) != null)
            {
                return;
            }
            CMedalInfo newitem = new CMedalInfo();
            newitem.Create(_id);
            mltBagMedals.Add(newitem);
        }
        #endregion

        #region === 背包中的勋章 ===
        /// <summary>
        /// 当前赛季
        /// </summary>
        /// <returns></returns>
        public List<CMedalInfo> GetCurSeasonMedals()
        {
            // Returns null before the bag exists; otherwise returns a new list of bag medals whose
            // season equals LadderSeason.
            List<CMedalInfo> _ltmedals = null;
            if (mltBagMedals != null)
            {
                _ltmedals = new List<CMedalInfo>();
                for (int i = 0; i < mltBagMedals.Count; i++)
                {
                    if (mltBagMedals[i].nSeason == LadderSeason)
                    {
                        _ltmedals.Add(mltBagMedals[i]);
                    }
                }
            }
            return _ltmedals;
        }

        /// <summary>
        /// 上个赛季
        /// </summary>
        /// <returns></returns>
        public List<CMedalInfo> GetLastSeasonMedals()
        {
            // Keeps every medal whose season differs from LadderSeason, not only the previous
            // season.
            List<CMedalInfo> _ltmedals = null;
            if (mltBagMedals != null)
            {
                _ltmedals = new List<CMedalInfo>();
                for (int i = 0; i < mltBagMedals.Count; i++)
                {
                    if (mltBagMedals[i].nSeason != LadderSeason)
                    {
                        _ltmedals.Add(mltBagMedals[i]);
                    }
                }
            }
            return _ltmedals;
        }

        /// <summary>
        /// Returns null before the bag exists. A null or empty rank filter returns the input list
        /// instance itself; otherwise it returns a new list of medals whose rank is in the filter,
        /// in the input order.
        /// </summary>
        public List<CMedalInfo> GetSelectLadderMedals(List<CMedalInfo> _ltmedals, List<int> _ltselectrank)
        {
            List<CMedalInfo> _valuelist = null;
            if (mltBagMedals != null)
            {
                if (_ltselectrank == null || _ltselectrank.Count == 0)
                {
                    _valuelist = _ltmedals;
                }
                else
                {
                    _valuelist = new List<CMedalInfo>();
                    for (int i = 0; i < _ltmedals.Count; i++)
                    {
                        for (int j = 0; j < _ltselectrank.Count; j++)
                        {
                            if (_ltmedals[i].nRank == _ltselectrank[j])
                            {
                                _valuelist.Add(_ltmedals[i]);
                                break;
                            }
                        }
                    }
                }
            }
            return _valuelist;
        }
        #endregion

        #region === 所有红点检测 ===

        /// <summary>
        /// Collects the types of all slotted medals once, then checks every slot against them.
        /// </summary>
        private void CheckAllRedPoint()
        {
            bool brulers = false;
            if (mltShowMedals != null)
            {
                List<int> lt_OnHoleType = new List<int>();
                for (int i = 0; i < ltShowMedals.Count; i++)
                {
                    if (ltShowMedals[i].mMedal != null)
                    {
                        lt_OnHoleType.Add(ltShowMedals[i].mMedal.nType);
                    }
                }

                for (int i = 0; i < mltShowMedals.Count; i++)
                {
                    CMedalHoleInfo oInfo = mltShowMedals[i];
                    bool bsub = CheckHoleRedPoint(oInfo, lt_OnHoleType);
                    // Once true the flag stays true, but the loop keeps going so each slot's own
                    // bShowRedPoint is refreshed.
                    if (!brulers)
                    {
                        brulers = bsub;
                    }
                }
            }

            BShowRedPoint = brulers;
            // The same flag drives two red point function types.
            mMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionMedal, brulers, false);
            mMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWarMedal, brulers, false);
            if (OnRefreshMedalRedPoint != null)
            {
                OnRefreshMedalRedPoint.Invoke();
            }
        }

        /// <summary>
        /// 检测格子是否有红点
        /// lt_OnHoleType 镶嵌的勋章类型
        /// </summary>
        private bool CheckHoleRedPoint(CMedalHoleInfo holeinfo, List<int> lt_OnHoleType)
        {
            // Empty slot: red if any bag medal has a type not already slotted. Example: slotted
            // types {1,2} and bag types {1,3} give red, because of type 3. Filled slot: red if an
            // allowed bag medal has higher nGSValue. ELOCK slots keep their current flag, which
            // SetShowMedals sets to false.
            if (holeinfo != null)
            {
                int bagcount = 0;
                if (mltBagMedals != null)
                {
                    bagcount = mltBagMedals.Count;
                }
                if (holeinfo.mHoleState == EMedaHoleState.EEMPTY)
                {
                    if (bagcount > 0)
                    {
                        for (int i = 0; i < bagcount; i++)
                        {
                            if (!lt_OnHoleType.Contains(ltBagMedals[i].nType))
                            {
                                holeinfo.bShowRedPoint = true;
                                break;
                            }
                            else
                            {
                                holeinfo.bShowRedPoint = false;
                            }
                        }
                    }
                    else
                    {
                        holeinfo.bShowRedPoint = false;
                    }
                }
                else if (holeinfo.mHoleState == EMedaHoleState.EON)
                {
                    int type = holeinfo.mMedal.nType;
                    int rank = holeinfo.mMedal.nRank;
                    int season = holeinfo.mMedal.nSeason;
                    if (mltBagMedals != null)
                    {
                        // Uses the slot's own type as the exception, so bag medals of the same
                        // type can count as upgrades for this slot.
                        List<CMedalInfo> lt_can = GetCanPutOnList(type);
                        CMedalInfo oMeadl = lt_can.Find(p => p.nGSValue > holeinfo.mMedal.nGSValue);
                        holeinfo.bShowRedPoint = oMeadl != null;
                    }
                    else
                    {
                        holeinfo.bShowRedPoint = false;
                    }
                }
                else if (holeinfo.mHoleState == EMedaHoleState.ENotEmptyLock)
                {
                    holeinfo.bShowRedPoint = false;
                }

                return holeinfo.bShowRedPoint;
            }
            return false;
        }

        /// <summary>
        /// 改变镶嵌勋章，重新排序
        /// </summary>
        public List<CMedalInfo> GetCanPutOnList(int _type)
        {
            // With no slots, the bag list instance itself is returned in its stored order.
            if (ltShowMedals.Count == 0)
            {
                return ltBagMedals;
            }
            else
            {
                // Collects the slotted types other than _type. Example: slotted types 1, 2 and 3
                // with _type 2 exclude 1 and 3, so bag medals of type 2 or 4 are kept.
                List<int> _ltOn = new List<int>();
                for (int i = 0; i < ltShowMedals.Count; i++)
                {
                    if (ltShowMedals[i].mMedal != null)
                    {
                        int type = ltShowMedals[i].mMedal.nType;
                        if (type != _type && !_ltOn.Contains(type))
                        {
                            _ltOn.Add(type);
                        }
                    }
                }

                List<CMedalInfo> _ltCan = new List<CMedalInfo>();
                for (int i = 0; i < ltBagMedals.Count; i++)
                {
                    CMedalInfo temp = ltBagMedals[i];
                    if (!_ltOn.Contains(temp.nType))
                    {
                        _ltCan.Add(temp);
                    }
                }
                if (_ltCan != null && _ltCan.Count > 0)
                {
                    _ltCan.Sort(SortCmp);
                }
                return _ltCan;
            }
        }

        /// <summary>
        /// Returns false when an EON slot already holds a medal of the same type; medals in
        /// ENotEmptyLock slots are not counted.
        /// </summary>
        public bool CheckCanPutOn(CMedalInfo _info)
        {
            bool brulers = true;
            for (int i = 0; i < ltShowMedals.Count; i++)
            {
                if (ltShowMedals[i].mMedal != null && ltShowMedals[i].mHoleState == EMedaHoleState.EON)
                {
                    if (ltShowMedals[i].mMedal.nType == _info.nType)
                    {
                        brulers = false;
                        break;
                    }
                }
            }
            return brulers;
        }
        #endregion
    }
}
