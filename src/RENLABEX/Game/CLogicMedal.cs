/*
 * Keeps the client copy of the player's medal state: 18 equip holes, the bag, summed stats of the
 * equipped medals, a count per rank, and the extra bonus tiers those counts reach. Replies to the
 * four registered messages drive the state. The full list rebuilds holes and bag, while chest,
 * equip and sell replies patch the bag or one hole in place. Equipping goes through ChangeProperty
 * and ChangeRankNum with the old and new medal, then CheckExtraProperty. On success, each handler
 * reruns CheckAllRedPoint and raises one of the public Action events. Release undoes the
 * registration from Create and resets the cached state.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    public class CLogicMedal : CLogicBase
    {
        //////////////
        //事件队列////
        /////////
        public Action OnOpenUI;//打开界面
        public Action OnRefreshUI;//刷新
        /// <summary>
        /// Raised after a successful equip with the hole index and the medal id taken from the
        /// reply.
        /// </summary>
        public Action<int, int> OnChangeSucNotity;
        public Action OnSellSucNotity;
        /// <summary>
        /// Receives the new medal ids and the sold medal ids from the chest reply, exactly as the
        /// message carries them.
        /// </summary>
        public Action<List<int>, List<int>> OnGetNewNotify;
        /// <summary>
        /// Raised at the end of every CheckAllRedPoint run, after both red point states have been
        /// pushed.
        /// </summary>
        public Action OnRefreshMedalRedPoint;


        //////////
        //数据////
        ////////
        private CMoudlePlay mMoudlePlay;
        /// <summary>
        /// Created with 18 entries by the first SetShowMedals and indexed by hole position. It
        /// stays null until then.
        /// </summary>
        private List<CMedalHoleInfo> mltShowMedals;//已上勋章的列表
        private List<CMedalInfo> mltBagMedals;//背包勋章列表
        /// <summary>
        /// Maps each property id to its summed value over the equipped medals. ChangeProperty
        /// removes a key once its total drops to 0 or below, so a missing key means zero.
        /// </summary>
        private Dictionary<int, int> mdic_Property;//当前上的属性
        /// <summary>
        /// Maps each rank to the number of equipped medals of that rank. CheckExtraProperty reads
        /// it to decide which bonus tiers are active.
        /// </summary>
        private Dictionary<int, int> mdic_RankNum;//阶序数量<阶序,数量>
        /// <summary>
        /// -1 marks the baseline as unset. The first full list seeds it from TopLadderLevel, and
        /// Release puts it back to -1.
        /// </summary>
        public int LastLadderLevel = -1;//比较是否升阶用
        /// <summary>
        /// Decides how many holes are unlocked: every hole whose index is below TopLadderLevel * 3.
        /// </summary>
        public int TopLadderLevel;//胸章大阶
        /// <summary>
        /// Recomputed on every full list, so it is true only while the latest LadderLevel is above
        /// LastLadderLevel.
        /// </summary>
        public bool bNeedPlayLadderUp = false;

        public CLogicMedal(CMoudlePlay _moudle)
        {
            mMoudlePlay = _moudle;
        }

        /// <summary>
        /// Exposes the live list, not a copy. It is null before the first full list arrives.
        /// </summary>
        public List<CMedalHoleInfo> ltShowMedals => mltShowMedals;

        public List<CMedalInfo> ltBagMedals => mltBagMedals;

        public Dictionary<int, int> dic_Property => mdic_Property;

        /// <summary>
        /// After CheckExtraProperty, holds the last met tier and the bonuses of all met tiers added
        /// together.
        /// </summary>
        public CExtraPropertyInfo ExtraProperty { get; private set; }

        /// <summary>
        /// Holds the first tier that is not met. Its dictionary previews the met bonuses plus that
        /// tier's own.
        /// </summary>
        public CExtraPropertyInfo NextExtraProperty { get; private set; }

        public int LadderLevel { get; private set; }

        public int LadderSeason { get; private set; }

        /// <summary>
        /// The chest config that matches the current LadderLevel and LadderSeason, or null if none
        /// matches.
        /// </summary>
        public MedalChestData oChestData { get; private set; }

        /// <summary>
        /// True when at least one hole showed a red dot at the last CheckAllRedPoint.
        /// </summary>
        public bool BShowRedPoint { get; private set; }

        ///////////
        //函数////
        //////////
        public override void Create()
        {
            // Each message id is paired with its own message type. Release must unregister the
            // same pairs with the same method groups, or the handlers stay attached.
            base.Create();

            ///注册
            ATPackage.Instance.RegistResponseCallback<SRspMedalMsg1322>(1322, OnReciveMedalList);

            ATPackage.Instance.RegistResponseCallback<SOpenMedalChestMsg1324>(1324, OnReciveOpenChestResult);

            ATPackage.Instance.RegistResponseCallback<SSuitMedalMsg1326>(1326, OnReciveSuitMedalResult);

            ATPackage.Instance.RegistResponseCallback<SSellMedalMsg1328>(1328, OnReciveSellMedalResult);
        }

        /// <summary>
        /// Clears the collections instead of setting them to null, so later calls reuse the same
        /// list and dictionary objects.
        /// </summary>
        public override void Release()
        {
            ///取消注册
            ATPackage.Instance.UnregistResponseCallBack<SRspMedalMsg1322>(1322, OnReciveMedalList);

            ATPackage.Instance.UnregistResponseCallBack<SOpenMedalChestMsg1324>(1324, OnReciveOpenChestResult);

            ATPackage.Instance.UnregistResponseCallBack<SSuitMedalMsg1326>(1326, OnReciveSuitMedalResult);

            ATPackage.Instance.UnregistResponseCallBack<SSellMedalMsg1328>(1328, OnReciveSellMedalResult);

            ///清理数据
            if (mdic_Property != null) mdic_Property.Clear();
            if (mdic_RankNum != null) mdic_RankNum.Clear();
            if (mltBagMedals != null) mltBagMedals.Clear();
            if (mltShowMedals != null) mltShowMedals.Clear();
            oChestData = null;
            BShowRedPoint = false;
            ExtraProperty = null;
            NextExtraProperty = null;
            LadderLevel = 0;
            TopLadderLevel = 0;
            LadderSeason = 0;
            bNeedPlayLadderUp = false;
            // Resetting to -1 lets the next full list reseed the upgrade baseline from
            // TopLadderLevel.
            LastLadderLevel = -1;

            base.Release();
        }

        /// <summary>
        /// Full sync reply. It maps the current and best rank ids to big ladder levels through
        /// LadderSmallLevelData, using 0 for unknown ids. It then rebuilds holes and bag, refreshes
        /// unlocks and the chest, recomputes red dots, and fires OnRefreshUI before OnOpenUI.
        /// </summary>
        private void OnReciveMedalList(SRspMedalMsg1322 _msg)
        {
            //等级、赛季
            if (AData<LadderSmallLevelData>.Dict.ContainsKey(_msg.ladderRank))
            {
                // Example: if ladderRank maps to a row whose nLadderBigLevelId is 3, LadderLevel
                // becomes 3.
                LadderLevel = AData<LadderSmallLevelData>.Dict[_msg.ladderRank].nLadderBigLevelId;
            }
            else
            {
                LadderLevel = 0;
            }

            if (AData<LadderSmallLevelData>.Dict.ContainsKey(_msg.historyLadderRank))
            {
                TopLadderLevel = AData<LadderSmallLevelData>.Dict[_msg.historyLadderRank].nLadderBigLevelId;
            }
            else
            {
                TopLadderLevel = 0;
            }

            LadderSeason = _msg.season;

            //判断阶数有没有提升（在石板上增加解锁时用）
            if (LastLadderLevel == -1)
            {
                // On the first sync after creation or Release, the baseline equals the best-ever
                // level. An upgrade is flagged then only if the current level is above it.
                LastLadderLevel = TopLadderLevel;
            }
            // Example: LastLadderLevel 2 with LadderLevel 3 sets the flag; LadderLevel 2 clears
            // it.
            if (LadderLevel > LastLadderLevel)
            {
                bNeedPlayLadderUp = true;
            }
            else
            {
                bNeedPlayLadderUp = false;
            }

            //勋章数据
            if (_msg.suitingMedal != null)
            {
                // The ladder levels must be set before this call, because SetShowMedals locks
                // holes using TopLadderLevel.
                SetShowMedals(_msg.suitingMedal);
            }

            if (_msg.medalBag != null)
            {
                // A null list from the message leaves the previous holes or bag untouched.
                SetBagMedals(_msg.medalBag);
            }

            //检查对应阶序的宝箱
            OnLadderRankUp();

            //检查红点
            CheckAllRedPoint();

            // OnRefreshUI fires before OnOpenUI, so a listener on both sees refreshed data before
            // the open callback.
            if (OnRefreshUI != null)
            {
                OnRefreshUI();
            }

            if (OnOpenUI != null)
            {
                OnOpenUI();
            }
        }

        //打开宝箱返回
        private void OnReciveOpenChestResult(SOpenMedalChestMsg1324 _msg)
        {
            // Only the new ids are added to the bag, skipping ids already there and appending
            // without re-sorting. The sold ids are only handed to OnGetNewNotify.
            OnAddNewMedal(_msg.newMedal);

            //检查红点
            CheckAllRedPoint();

            if (OnGetNewNotify != null)
            {
                OnGetNewNotify(_msg.newMedal, _msg.sellMedal);
            }

        }

        //装备勋章
        private void OnReciveSuitMedalResult(SSuitMedalMsg1326 _msg)
        {
            //0成功 1勋章不存在 2已装备过了 3槽位未开启 4槽位比较靠后
            if (_msg.rst == 0)
            {
                // Moves the bag medal into the hole and returns any previous occupant to the bag,
                // then recomputes totals.
                OnChangeMedal(_msg.pos, _msg.id);

                //检查红点
                CheckAllRedPoint();
                if (OnChangeSucNotity != null)
                {
                    OnChangeSucNotity(_msg.pos, _msg.id);
                }
            }
            else
            {
                //数据同步出错处理 请求全部数据重新同步
                ATPackage.Instance.SendToServer(new CReqMedalMsg1321(), mMoudlePlay.Master.NetGame, null);
                // The request sent above is answered by the full list handler, which replaces
                // holes and bag wholesale instead of patching them.
                BLog.E(this, "JMN:镶嵌出错了,重新请求整体数据" + _msg.rst);
            }
        }

        //出售勋章
        private void OnReciveSellMedalResult(SSellMedalMsg1328 _msg)
        {
            // Bag medals add nothing to the equipped totals, so only the bag and red dots need
            // updating. Ids not present in the bag are ignored.
            OnRemoveMedal(_msg.medal);

            //检查红点
            CheckAllRedPoint();
            if (OnSellSucNotity != null)
            {
                OnSellSucNotity();
            }
        }



        ///设置已经装备的列表（带解锁状态）
        public void SetShowMedals(List<MedalInfo> _list)
        {
            //初始化解锁状态
            if (mltShowMedals == null)
            {
                // The first call builds 18 holes: hole i is empty if i < TopLadderLevel * 3 and
                // locked otherwise. Example: TopLadderLevel 2 gives holes 0–5 empty and 6–17
                // locked.
                mltShowMedals = new List<CMedalHoleInfo>(18);
                for (int i = 0; i < 18; i++)
                {
                    var tholeinfo = new CMedalHoleInfo();
                    tholeinfo.bShowRedPoint = false;
                    //当前大等级能解锁的就是解锁
                    if (i < TopLadderLevel * 3)
                    {
                        tholeinfo.mHoleState = EMedaHoleState.EEMPTY;
                    }
                    else
                    {
                        tholeinfo.mHoleState = EMedaHoleState.ELOCK;
                    }
                    tholeinfo.mMedal = null;
                    mltShowMedals.Add(tholeinfo);
                }
            }
            else
            {
                //重置空孔位信息
                for (int i = 0; i < 18; i++)
                {
                    // Later calls reuse the same hole objects and reset each one before the
                    // equipped medals are applied again.
                    var tholeinfo = mltShowMedals[i];
                    tholeinfo.bShowRedPoint = false;
                    if (i < TopLadderLevel * 3)
                    {
                        tholeinfo.mHoleState = EMedaHoleState.EEMPTY;
                    }
                    else
                    {
                        tholeinfo.mHoleState = EMedaHoleState.ELOCK;
                    }
                    tholeinfo.mMedal = null;
                }
            }

            // Totals are rebuilt from scratch here, because ChangeProperty and ChangeRankNum only
            // apply differences.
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

            //设置指定的激活孔
            for (int i = 0; i < _list.Count; i++)
            {
                // The pos from the message indexes the hole directly, so it must be within 0–17.
                // Setting EON here also overrides a locked state, and the medal object is freshly
                // created rather than taken from the bag.
                var holeinfo = mltShowMedals[_list[i].pos];
                holeinfo.mHoleState = EMedaHoleState.EON;
                var medalInfo = new CMedalInfo();
                medalInfo.Create(_list[i].id);
                holeinfo.mMedal = medalInfo;
                // A null old medal makes both helpers do a pure addition.
                ChangeProperty(null, medalInfo);
                ChangeRankNum(null, medalInfo);
            }

            //检查额外属性加成
            CheckExtraProperty();
        }

        ///装备一个勋章
        public void OnChangeMedal(int _index, int _newId)
        {
            // Swaps the medal in hole _index for the bag medal with id _newId. If no bag medal has
            // that id, the hole ends up empty. The old medal returns to the bag unless an entry
            // with its id already exists.
            CMedalInfo oldinfo = null;
            CMedalInfo newinfo = null;

            if (mltShowMedals != null)
            {
                oldinfo = mltShowMedals[_index].mMedal;
            }

            if (mltBagMedals != null)
            {
                newinfo = mltBagMedals.Find(p => p.nId == _newId);
            }

            mltShowMedals[_index].mMedal = newinfo;
            //替换空装备状态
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
                //背包里增加、移除
                if (newinfo != null)
                {
                    //有可能会有冗余情况
                    mltBagMedals.Remove(newinfo);
                }

                if (oldinfo != null)
                {
                    // The check by id keeps the bag free of two entries for the same medal id.
                    if (mltBagMedals.Find(p => p.nId == oldinfo.nId) == null)
                    {
                        mltBagMedals.Add(oldinfo);
                    }
                }
            }

            //改变属性值
            ChangeProperty(oldinfo, newinfo);
            // Both helpers apply differences, so a null old or new medal just skips that half of
            // the update.
            ChangeRankNum(oldinfo, newinfo);

            CheckExtraProperty();
        }
        ///设置对应阶序的宝箱
        public void OnLadderRankUp()
        {
            //先解锁老孔位
            if (mltShowMedals != null)
            {
                // Only turns locked holes below TopLadderLevel * 3 into empty ones. It never
                // relocks a hole and leaves equipped holes as they are. Example: TopLadderLevel 4
                // opens holes 0–11.
                int upperLimit = TopLadderLevel * 3;
                //大等级时都能解锁的是解锁
                for (int i = 0; i < upperLimit; i++)
                {
                    //已锁的解锁
                    if (mltShowMedals[i].mHoleState == EMedaHoleState.ELOCK)
                    {
                        mltShowMedals[i].mHoleState = EMedaHoleState.EEMPTY;
                    }
                }
            }

            //拿到对应宝箱config
            oChestData = null;
            // Takes the first MedalChestData row, in dictionary enumeration order, whose rank
            // equals LadderLevel and whose season equals LadderSeason.
            foreach (var p in AData<MedalChestData>.Dict.Values)
            {
                ///获取当前阶序和赛季的宝箱
                if (p.nRank == LadderLevel && p.nSeason == LadderSeason)
                {
                    oChestData = p;
                    break;
                }
            }

        }
        ///改变当前佩戴属性
        ///没有数据就删除
        private void ChangeProperty(CMedalInfo offmedal, CMedalInfo onmedal)
        {
            // Subtracts the removed medal's values first, then adds the new medal's. Example: a
            // total attack of 50, removing a medal with attack 20 and adding one with 30, gives 30
            // and then 60.
            if (offmedal != null && offmedal.lt_Props != null)
            {
                for (int i = 0; i < offmedal.lt_Props.Count; i++)
                {
                    var value = offmedal.lt_Props[i];
                    if (mdic_Property.ContainsKey(value.nID))
                    {
                        mdic_Property[value.nID] -= value.nValue;
                        if (mdic_Property[value.nID] <= 0)
                        {
                            mdic_Property.Remove(value.nID);
                        }
                    }
                    else
                    {
                        // The log is the only effect; the totals for other properties still
                        // change.
                        BLog.E(this, "JMN:移除了不包括的属性");
                    }
                }
            }

            if (onmedal != null && onmedal.lt_Props != null)
            {
                for (int i = 0; i < onmedal.lt_Props.Count; i++)
                {
                    var value = onmedal.lt_Props[i];
                    // A property that is not yet present starts at the new medal's value.
                    if (mdic_Property.ContainsKey(value.nID))
                        mdic_Property[value.nID] += value.nValue;
                    else
                        mdic_Property.Add(value.nID, value.nValue);
                }
            }
        }

        //改变阶序数量
        private void ChangeRankNum(CMedalInfo offmedal, CMedalInfo onmedal)
        {
            // Decrements the old rank but never removes the key, so a rank can stay at 0;
            // CheckExtraProperty then adds zero for it. An untracked old rank is skipped silently.
            if (offmedal != null && mdic_RankNum.ContainsKey(offmedal.nRank))
            {
                mdic_RankNum[offmedal.nRank] -= 1;
            }

            if (onmedal != null)
            {
                if (mdic_RankNum.ContainsKey(onmedal.nRank))
                {
                    mdic_RankNum[onmedal.nRank] += 1;
                }
                else
                {
                    mdic_RankNum.Add(onmedal.nRank, 1);
                }
            }
        }

        //更新额外属性激活情况
        private void CheckExtraProperty()
        {
            //清除旧数据
            if (ExtraProperty == null)
            {
                // Both info objects are created once and then reset in place on each call, so code
                // that holds them sees the new values.
                ExtraProperty = new CExtraPropertyInfo();
            }

            ExtraProperty.oExtraPropertyData = null;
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
            NextExtraProperty.oExtraPropertyData = null;
            if (NextExtraProperty.dic_ExtraProperty != null)
            {
                NextExtraProperty.dic_ExtraProperty.Clear();
            }
            else
            {
                NextExtraProperty.dic_ExtraProperty = new Dictionary<int, int>();
            }

            // Walks the tiers in dictionary enumeration order. A met tier overwrites
            // ExtraProperty's data and adds its bonuses to both dictionaries. The first unmet tier
            // becomes NextExtraProperty and ends the walk.
            foreach (var p in AData<MedalExtraPropertyData>.Dict.Values)
            {
                int tDictNum = 0;//总数量
                int tMinRank = 0;//最小阶序
                int tMinNum = 0;//最小数量
                if (p.active_limit != null)
                {
                    // Only the first active_limit entry is read: nID is the lowest rank that
                    // counts and nValue the number of medals required.
                    tMinRank = p.active_limit[0].nID;
                    tMinNum = p.active_limit[0].nValue;
                    bool bOk = false;
                    if (mdic_RankNum != null)
                    {
                        foreach (var i in mdic_RankNum)
                        {
                            // Example: ranks {1:2, 3:1, 4:2} with a requirement of 3 medals at
                            // rank 3 or above. Rank 1 is skipped, rank 3 gives 1 and rank 4 gives
                            // 3, so the tier is met and counting stops at 3.
                            if (i.Key >= tMinRank)
                            {
                                tDictNum += i.Value;
                                if (!bOk)
                                {
                                    bOk = tDictNum >= tMinNum;
                                    if (bOk)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    //判断是否满足最小数量
                    if (bOk)
                    {
                        ExtraProperty.oExtraPropertyData = p;

                        //当前额外属性详情
                        if (ExtraProperty.ExtraRankValue == null)
                        {
                            ExtraProperty.ExtraRankValue = new IdAndIntValue();
                        }
                        // nID stores the counted medals and nValue the required number. The count
                        // may stop early once the requirement is reached.
                        ExtraProperty.ExtraRankValue.nID = tDictNum;
                        ExtraProperty.ExtraRankValue.nValue = tMinNum;

                        if (p.lt_addProperty != null)
                        {
                            for (int i = 0; i < p.lt_addProperty.Count; i++)
                            {
                                var value = p.lt_addProperty[i];
                                if (ExtraProperty.dic_ExtraProperty.ContainsKey(value.nID))
                                {
                                    ExtraProperty.dic_ExtraProperty[value.nID] += value.nValue;
                                }
                                else
                                {
                                    ExtraProperty.dic_ExtraProperty.Add(value.nID, value.nValue);
                                }
                                // Met bonuses also go into the next tier's dictionary, so its
                                // preview includes what is already active.
                                if (NextExtraProperty.dic_ExtraProperty.ContainsKey(value.nID))
                                {
                                    NextExtraProperty.dic_ExtraProperty[value.nID] += value.nValue;
                                }
                                else
                                {
                                    NextExtraProperty.dic_ExtraProperty.Add(value.nID, value.nValue);
                                }
                            }
                        }
                        else
                        {
                            BLog.E(this, "JMN:没有额外属性" + p.iId);
                        }
                    }
                    else
                    {
                        // For an unmet tier, tDictNum is the full count of qualifying medals,
                        // because the counting loop never broke.
                        NextExtraProperty.oExtraPropertyData = p;
                        if (NextExtraProperty.ExtraRankValue == null)
                        {
                            NextExtraProperty.ExtraRankValue = new IdAndIntValue();
                        }
                        NextExtraProperty.ExtraRankValue.nID = tDictNum;
                        NextExtraProperty.ExtraRankValue.nValue = tMinNum;
                        if (p.lt_addProperty != null)
                        {
                            for (int i = 0; i < p.lt_addProperty.Count; i++)
                            {
                                var value = p.lt_addProperty[i];
                                if (NextExtraProperty.dic_ExtraProperty.ContainsKey(value.nID))
                                {
                                    NextExtraProperty.dic_ExtraProperty[value.nID] += value.nValue;
                                }
                                else
                                {
                                    NextExtraProperty.dic_ExtraProperty.Add(value.nID, value.nValue);
                                }
                            }
                        }

                        // The walk stops at the first unmet tier, so later tiers are not examined.
                        break;
                    }
                }
                else
                {
                    // A tier without active_limit is logged and skipped, and the walk continues.
                    BLog.E(this, "JMN:额外属性条件不对" + p.iId);
                }
            }
        }

        //按赛季、阶序从大到小排序
        private int SortCmp(CMedalInfo a, CMedalInfo b)
        {
            // Sorts newer seasons first, then higher ranks first, by subtracting a from b.
            // Example: seasons 3 and 5 put 5 first; within one season, ranks 2 and 4 put 4 first.
            if (a.nSeason != b.nSeason)
            {
                return b.nSeason - a.nSeason;
            }
            else
            {
                return b.nRank - a.nRank;
            }
        }

        //设置背包里勋章列表
        public void SetBagMedals(List<int> _ltId)
        {
            // Replaces the whole bag and sorts it. Medals added later by OnAddNewMedal or
            // OnAddMedalItem are appended unsorted.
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
                var minfo = new CMedalInfo();
                minfo.Create(_ltId[i]);
                mltBagMedals.Add(minfo);
            }

            //排序
            mltBagMedals.Sort(SortCmp);
        }

        ///移除背包物品
        public void OnRemoveMedal(List<int> _ltId)
        {
            // Does nothing while the bag has not been set. Each id removes at most one matching
            // entry.
            if (mltBagMedals != null)
            {
                for (int i = 0; i < _ltId.Count; i++)
                {
                    var value = mltBagMedals.Find(p => p.nId == _ltId[i]);
                    if (value != null)
                    {
                        mltBagMedals.Remove(value);
                    }
                }
            }
        }

        ///添加背包物品
        public void OnAddNewMedal(List<int> _ltId)
        {
            // Skips ids already in the bag, so an id repeated in _ltId is added only once.
            if (mltBagMedals != null && _ltId != null)
            {
                for (int i = 0; i < _ltId.Count; i++)
                {
                    if (mltBagMedals.Find(p => p.nId == _ltId[i]) == null)
                    {
                        var minfo = new CMedalInfo();
                        minfo.Create(_ltId[i]);
                        mltBagMedals.Add(minfo);
                    }
                }
            }
        }
        ///添加背包物品
        public void OnAddMedalItem(int _id)
        {
            // Returns early if the id is already in the bag, matching the duplicate rule of
            // OnAddNewMedal.
            if (mltBagMedals.Find(p => p.nId == _id) != null)
                return;

            var minfo = new CMedalInfo();
            minfo.Create(_id);
            mltBagMedals.Add(minfo);
        }

        /// <summary>
        /// 获取本赛季勋章列表
        /// </summary>
        public List<CMedalInfo> GetCurSeasonMedals()
        {
            // Returns null before the first bag arrives, otherwise a new list in bag order.
            List<CMedalInfo> tLts = null;
            if (mltBagMedals != null)
            {
                tLts = new List<CMedalInfo>();
                for (int i = 0; i < mltBagMedals.Count; i++)
                {
                    if (mltBagMedals[i].nSeason == LadderSeason)
                    {
                        tLts.Add(mltBagMedals[i]);
                    }
                }

            }
            return tLts;

        }

        /// <summary>
        /// 获取非本赛季勋章列表
        /// </summary>
        public List<CMedalInfo> GetLastSeasonMedals()
        {
            // The complement of GetCurSeasonMedals: every bag medal whose season differs from
            // LadderSeason.
            List<CMedalInfo> tLts = null;
            if (mltBagMedals != null)
            {
                tLts = new List<CMedalInfo>();
                for (int i = 0; i < mltBagMedals.Count; i++)
                {
                    if (mltBagMedals[i].nSeason != LadderSeason)
                    {
                        tLts.Add(mltBagMedals[i]);
                    }
                }

            }
            return tLts;
        }

        /// <summary>
        /// 获取选择阶序的勋章
        /// </summary>
        /// <param name="_ltmedals">基础集合</param>
        /// <param name="_ltselectrank">选择的阶数</param>
        public List<CMedalInfo> GetSelectLadderMedals(List<CMedalInfo> _ltmedals, List<int> _ltselectrank)
        {
            // Returns null while the bag is unset, even though it filters _ltmedals. A null or
            // empty selection returns _ltmedals itself, not a copy. Otherwise it keeps, in input
            // order, medals whose nRank is one of the selected ranks; the inner break adds each
            // medal at most once.
            List<CMedalInfo> tLts = null;
            if (mltBagMedals != null)
            {
                if (_ltselectrank == null || _ltselectrank.Count == 0)
                {
                    tLts = _ltmedals;
                }
                else
                {
                    tLts = new List<CMedalInfo>();
                    for (int i = 0; i < _ltmedals.Count; i++)
                    {
                        for (int j = 0; j < _ltselectrank.Count; j++)
                        {
                            if (_ltmedals[i].nRank == _ltselectrank[j])
                            {
                                tLts.Add(_ltmedals[i]);
                                break;
                            }
                        }
                    }
                }
            }
            return tLts;
        }




        ///检查全部红点情况
        private void CheckAllRedPoint()
        {
            // Collects the types of all equipped medals, then checks every hole without stopping
            // early, so each hole's own flag is updated. The combined flag is pushed to both
            // RoleMedal and LadderMedal.
            bool tIsShow = false;
            if (mltShowMedals != null)
            {
                List<int> tTypes = new List<int>();
                for (int i = 0; i < ltShowMedals.Count; i++)
                {
                    if (ltShowMedals[i].mMedal != null)
                    {
                        tTypes.Add(ltShowMedals[i].mMedal.nType);
                    }
                }
                for (int i = 0; i < mltShowMedals.Count; i++)
                {
                    var holeinfo = mltShowMedals[i];
                    var tmp = CheckHoleRedPoint(holeinfo, tTypes);
                    // Once any hole returns true the flag stays true, while the loop still updates
                    // the remaining holes.
                    if (!tIsShow)
                        tIsShow = tmp;
                }
            }

            BShowRedPoint = tIsShow;
            mMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.RoleMedal, tIsShow, false);
            mMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderMedal, tIsShow, false);
            if (OnRefreshMedalRedPoint != null)
            {
                OnRefreshMedalRedPoint();
            }
        }
        ///检查单孔的红点情况
        private bool CheckHoleRedPoint(CMedalHoleInfo holeinfo, List<int> lt_OnHoleType)
        {
            // An empty hole gets a dot when the bag holds any medal of a type not yet equipped. An
            // equipped hole gets one when a wearable bag medal has a higher nGSValue. A locked
            // hole keeps its previous flag, which SetShowMedals resets to false.
            if (holeinfo != null)
            {
                int tbagNum = mltBagMedals != null ? mltBagMedals.Count : 0;

                if (holeinfo.mHoleState == EMedaHoleState.EEMPTY)
                {
                    if (tbagNum > 0)
                    {
                        for (int i = 0; i < ltBagMedals.Count; i++)
                        {
                            //不重复的类型
                            if (!lt_OnHoleType.Contains(ltBagMedals[i].nType))
                            {
                                holeinfo.bShowRedPoint = true;
                                break;
                            }
                            holeinfo.bShowRedPoint = false;
                        }
                    }
                    else
                    {
                        holeinfo.bShowRedPoint = false;
                    }
                }
                else if (holeinfo.mHoleState == EMedaHoleState.EON)
                {//已上孔位
                    int tType = holeinfo.mMedal.nType;
                    int tRank = holeinfo.mMedal.nRank;
                    int tSeason = holeinfo.mMedal.nSeason;

                    if (mltBagMedals != null)
                    {
                        var ttlist = GetCanPutOnList(tType);
                        // Example: the equipped medal has nGSValue 100 and a candidate has 120, so
                        // the hole shows a dot.
                        var tmedal = ttlist.Find(p => p.nGSValue > holeinfo.mMedal.nGSValue);
                        holeinfo.bShowRedPoint = tmedal != null;
                    }
                    else
                    {
                        holeinfo.bShowRedPoint = false;
                    }
                }

                return holeinfo.bShowRedPoint;
            }
            return false;
        }

        /// <summary>
        /// 获取能够穿戴的道具列表（排除已装备的）
        /// </summary>
        public List<CMedalInfo> GetCanPutOnList(int _type)
        {
            // Returns bag medals whose type is not equipped in another hole; the requested type is
            // exempt so a same-type medal can replace it. Example: holes with types 1 and 2 and
            // _type 1 exclude only type 2. With no holes at all, the live bag list itself is
            // returned.
            List<CMedalInfo> tList;
            if (ltShowMedals.Count == 0) return ltBagMedals;

            //找出已上type数组
            List<int> tSelect = new List<int>();
            for (int i = 0; i < ltShowMedals.Count; i++)
            {
                if(ltShowMedals[i].mMedal == null)
                {
                    continue;
                }

                int tt = ltShowMedals[i].mMedal.nType;
                if (tt == _type)
                {
                    continue;
                }
                if (!tSelect.Contains(tt))
                {
                    tSelect.Add(tt);
                }
            }

            //替换
            tList = new List<CMedalInfo>();
            for (int i = 0; i < ltBagMedals.Count; i++)
            {
                var tt = ltBagMedals[i];
                if (!tSelect.Contains(tt.nType))
                {
                    tList.Add(tt);
                }
            }

            //排序
            if (tList != null && tList.Count > 0)
            {
                // The result is a new list, so sorting it leaves the bag order unchanged.
                tList.Sort(SortCmp);
            }

            return tList;
        }

        ///检查是否可以装备
        public bool CheckCanPutOn(CMedalInfo _info)
        {
            // Returns false when any equipped hole already holds a medal of the same type, so each
            // type can be worn only once.
            bool bOk = true;
            for (int i = 0; i < ltShowMedals.Count; i++)
            {
                var tmdeal = ltShowMedals[i];
                if (tmdeal.mMedal != null && tmdeal.mHoleState == EMedaHoleState.EON)
                {
                    if (tmdeal.mMedal.nType == _info.nType)
                    {
                        bOk = false;
                        break;
                    }
                }
            }

            return bOk;
        }
    }
}
