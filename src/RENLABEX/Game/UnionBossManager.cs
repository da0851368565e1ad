/*
 * Runs the union boss activity on the client. It sends the call, encourage, upgrade and info
 * requests to the server, and copies the server's replies into shared state objects that the union
 * boss windows read. Init registers the reply handlers and event subscriptions through
 * SetTheMessage(true), and Release removes them again, so the two calls must be paired. Each reply
 * handler fills theUnionBossInfo, theCurBattleInfo, theCurResultInfo or the rank and hurt lists,
 * then raises the matching Refresh action or event so open windows redraw. Update runs every frame
 * and keeps the main-screen boss notice, the call window and the union activity bit in step with
 * isFinghting, BossState and the player's position.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using RENLABEX.Map;
    using RENLABEX.Net;
    using RENLABEX.Ui;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds the boss state for the player's own union. Every public field here is read directly by
    /// the UI, so a handler must finish filling a field before it raises the refresh callback for
    /// it.
    /// </summary>
    public class UnionBossManager
    {
        /// <summary>
        /// Static facts about the current boss: its id, its HP percentage, whether it can be
        /// upgraded and whether a previous hurt list exists. Filled by the 810, 813 and 837
        /// replies.
        /// </summary>
        public CUnionBossInfo theUnionBossInfo = new CUnionBossInfo();
        private bool m_IsCanCallBossToday;
        /// <summary>
        /// Live fight numbers: encouragement bonuses, the current price and count, and the time
        /// left. Filled by the 810, 812 and 813 replies.
        /// </summary>
        public CurBattleInfo theCurBattleInfo = new CurBattleInfo();
        /// <summary>
        /// Outcome of the last fight, filled only by the 814 reply and read by the result window.
        /// </summary>
        public CurBattleResultInfo theCurResultInfo = new CurBattleResultInfo();
        /// <summary>
        /// Damage per member for the fight in progress. Both the 810 and the 811 replies rebuild
        /// this list completely, so it never holds entries from two different updates.
        /// </summary>
        public List<CUnionBossMemberActInfo> allTheMemberInfoList = new List<CUnionBossMemberActInfo>();
        /// <summary>The boss's call window, which opens as the member comes to the boss's place while the boss may be called.</summary>
        private UiUnionCallBossLogic m_aCallBossLogic = new UiUnionCallBossLogic();
        /// <summary>
        /// Whether the previous Update found the player inside the call area. Update compares it
        /// with the new result, so the call window opens only on the frame the player enters the
        /// area, not on every frame spent inside it.
        /// </summary>
        private bool m_bInRightArea;
        /// <summary>
        /// Union ranking for bosses, rebuilt from each 846 reply, which RequestTheBossRankInfo asks
        /// for.
        /// </summary>
        public List<TheBossRankInfo> curAllbossRankInfo = new List<TheBossRankInfo>();
        /// <summary>
        /// True while a boss fight is known to be running. BossState reports Have_Open whenever
        /// this is true, whatever the activity info says.
        /// </summary>
        public bool isFinghting;
        public bool isTheBossCanStart = true;
        /// <summary>
        /// Hurt ranking from the previous fight, filled by the 839 reply.
        /// </summary>
        public TheHurtRankInfo curHurtRankInfo = new TheHurtRankInfo();
        /// <summary>
        /// Cooldown in seconds for UpGradeTheBoss. Init sets it to 0 so the first press is
        /// accepted, each accepted press sets it to 2, and Update counts it down by Time.deltaTime,
        /// but only while the player is in a union.
        /// </summary>
        private float theLimitTime = 2f;
        /// <summary>
        /// Scratch vector that IsInRightRange fills with the boss position in client coordinates on
        /// every call.
        /// </summary>
        private Vector3 theServerPos = Vector3.zero;
        public Action RefreshTheHurtList;
        public Action RefreshTheEncourageData;
        public Action RefreshTheBossInfo;
        public Action RefreshTheCurBossInfo;
        public Action RefreshtheActive;

        /// <summary>
        /// Handler for the play module's battle-server event. It ignores IsEnter and clears
        /// isFinghting whether the player enters or leaves.
        /// </summary>
        private void BattleServer(bool IsEnter)
        {
            this.isFinghting = false;
        }

        /// <summary>
        /// Sends the open-boss request only if the daily limit is not yet reached and the player is
        /// the union president or a vice president. Nothing is shown otherwise. The resulting fight
        /// state arrives later through the 830 and 810 replies.
        /// </summary>
        public void CallTheBoss()
        {
            if (this.IsCanCallBossToday)
            {
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() || CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
                {
                    COpenUnionBossMsg828 a = new COpenUnionBossMsg828();
                    ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
                }
            }
        }

        /// <summary>
        /// Resets the fight flag, clears the activity bit and removes the main-screen notice after
        /// a reconnect. The fight state can only come back through later server messages such as
        /// 810 or 830.
        /// </summary>
        public void ReconnectSuccess()
        {
            this.isFinghting = false;
            this.SetBossActivityState(false);
            CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Boss);
        }

        /// <summary>
        /// Counts item 50000002, the item whose id the handlers also store as CostItemId, and
        /// compares the count with the current price. Example: if the price is 20 and the player
        /// owns 25, the request is sent and carries the price and the count, so the server sees
        /// which price the client agreed to. If the player owns only 15, a notice is shown and the
        /// gold exchange or recharge window opens with the full price of 20, not the 5 that is
        /// missing.
        /// </summary>
        public void EncouragementTheTeam()
        {
            if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true) >= this.theCurBattleInfo.CurCostMoney)
            {
                CEncouragementMsg840 a = new CEncouragementMsg840();
                a.currPrice = this.theCurBattleInfo.CurCostMoney;
                a.currTime = this.theCurBattleInfo.CurCounts;
                ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090214, 0);
                CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, this.theCurBattleInfo.CurCostMoney, false);
            }
        }

        /// <summary>
        /// Must be called before Update or UpGradeTheBoss are used. It resets the upgrade cooldown
        /// and registers every reply handler.
        /// </summary>
        public void Init()
        {
            this.theLimitTime = 0f;
            this.SetTheMessage(true);
        }

        private void InitTheBossData()
        {
        }

        /// <summary>
        /// False when no activity info has been received yet or when JoinedMax reports the limit as
        /// reached. CallTheBoss and BossState both depend on it.
        /// </summary>
        public bool IsCanCallBossToday
        {
            get
            {
                return ((this.UnionActivityInfo == null) || this.UnionActivityInfo.JoinedMax() ? false : true);
            }
        }

        /// <summary>
        /// True only when the player is in the world whose template id is 32000011 and also within
        /// the boss radius. The World null check comes first, so a missing world gives false before
        /// the template is read.
        /// </summary>
        private bool IsInRightArea()
        {
            if (CGameMaster.Instance.MoudlePlay.World != null)
            {
                return ((((CGameMaster.Instance.MoudlePlay != null) && (CGameMaster.Instance.MoudlePlay.World != null)) && ((CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate != null) && (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId == 32000011))) && this.IsInRightRange());
            }
            return false;
        }

        /// <summary>
        /// Converts the configured boss position into client coordinates on every call, then
        /// compares the local player's position with it, using union_boss_redis as the distance
        /// limit. It returns false if the module, the world or the local controller is missing.
        /// </summary>
        private bool IsInRightRange()
        {
            MapConfig.Instance.ToClient(UnionConfigData.GetData().the_boss_pos, ref this.theServerPos);
            return ((((CGameMaster.Instance.MoudlePlay != null) && (CGameMaster.Instance.MoudlePlay.World != null)) && (CGameMaster.Instance.MoudlePlay.World.SelfController != null)) && CTools.IsNearVector(this.theServerPos, CGameMaster.Instance.MoudlePlay.World.SelfController.Position, UnionConfigData.GetData().union_boss_redis, true));
        }

        /// <summary>
        /// Server notice that a union boss has been opened. It shows a notice, marks the fight as
        /// running, and adds a main-screen entry whose click opens the boss-start window. Players
        /// other than the one who opened the boss also get a two-button box, but only if a
        /// FieldBoss activity entry exists.
        /// </summary>
        private void OnBInfromOpenUnionBossMsg830(BInfromOpenUnionBossMsg830 _gamedata)
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(90095330, 0);
            this.isFinghting = true;
            CMoudlePlay iModulePlay = CGameMaster.Instance.MoudlePlay;
            iModulePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Boss, delegate
            {
                this.OnUnioBossStart();
            }, false, 1);
            if ((_gamedata.openerId != iModulePlay.RoleInfo.RoleId) && (iModulePlay.LogicActivity.GetActivityInfoByActicityType(E_ActivityFunctionType.FieldBoss) != null))
            {
                // This button builds a user-level path search to the configured boss position,
                // flagged as a server position, then closes the box. It runs only if the player
                // presses it.
                UiMessageBoxLogic.DelegateBtnCallBack btnTenDrawCallback = new UiMessageBoxLogic.DelegateBtnCallBack(delegate {
                    CUnionFindPath path = new CUnionFindPath(E_FindPathLevel.User, 0);
                    path.BSvPos = true;
                    path.V3Set = UnionConfigData.GetData().the_boss_pos;
                    CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { path });
                    iModulePlay.UiMessageBoxLogic.Close();
                });
                // This button only closes the box.
                UiMessageBoxLogic.DelegateBtnCallBack btnOneDrawCallback = new UiMessageBoxLogic.DelegateBtnCallBack(delegate {
                    iModulePlay.UiMessageBoxLogic.Close();
                });
                // HoldTop is set before the box opens so that it stays on top of other windows.
                iModulePlay.UiMessageBoxLogic.HoldTop = true;
                iModulePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90098211), CTools.GetTextByStrID(90098209), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), btnOneDrawCallback, btnTenDrawCallback, false, false);
            }
        }

        /// <summary>
        /// Copies the new encouragement numbers into theCurBattleInfo and resets the cost item to
        /// 50000002. The next EncouragementTheTeam call then uses the price and count sent here.
        /// </summary>
        private void OnBUpdateEncouragementInfoMsg812(BUpdateEncouragementInfoMsg812 _gamedata)
        {
            this.theCurBattleInfo.AllAddValue = _gamedata.encouragementInfo.allAddition;
            this.theCurBattleInfo.PersonalAddValue = _gamedata.encouragementInfo.selfAddition;
            this.theCurBattleInfo.CurCostMoney = _gamedata.encouragementInfo.currPrice;
            this.theCurBattleInfo.CurCounts = _gamedata.encouragementInfo.currTime;
            this.theCurBattleInfo.CostItemId = 50000002;
            if (this.RefreshTheEncourageData != null)
            {
                this.RefreshTheEncourageData();
            }
        }

        /// <summary>
        /// The list is cleared before it is filled, so an empty server list leaves no members.
        /// </summary>
        private void OnBUpdateUnionBossHurtInfoMsg811(BUpdateUnionBossHurtInfoMsg811 _gamedata)
        {
            this.allTheMemberInfoList.Clear();
            for (int i = 0; i < _gamedata.unionBossHurtList.Count; i++)
            {
                CUnionBossMemberActInfo item = new CUnionBossMemberActInfo();
                item.m_iAtcVal = _gamedata.unionBossHurtList[i].hurt;
                item.m_iRoleId = _gamedata.unionBossHurtList[i].roleId;
                item.m_sName = _gamedata.unionBossHurtList[i].roleName;
                this.allTheMemberInfoList.Add(item);
            }
            if (this.RefreshTheHurtList != null)
            {
                this.RefreshTheHurtList();
            }
        }

        /// <summary>
        /// The HP percentage is truncated by the int cast. For example, 9999 of 10000 HP gives
        /// 99.99, which is stored as 99. The end-of-fight result later reads this stored value as
        /// the boss's remaining blood.
        /// </summary>
        private void OnBUpdateUnionBossInfoMsg813(BUpdateUnionBossInfoMsg813 _gamedata)
        {
            this.theUnionBossInfo.CurBossID = _gamedata.unionBossInfo.bossId;
            this.theUnionBossInfo.CurHpPercent = (int)((_gamedata.unionBossInfo.residueBoold / ((float)_gamedata.unionBossInfo.maxBoold)) * 100f);
            this.theCurBattleInfo.LeftTime = _gamedata.unionBossInfo.residueTime;
            if (this.RefreshTheBossInfo != null)
            {
                this.RefreshTheBossInfo();
            }
        }

        /// <summary>
        /// End of the fight. It clears the fight flag, the activity bit and the main-screen notice
        /// first, then fills theCurResultInfo.
        /// </summary>
        private void OnSEndKillUnionBossMsg814(SEndKillUnionBossMsg814 _gamedata)
        {
            UnionActivityReward item;
            this.isFinghting = false;
            this.SetBossActivityState(false);
            CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Boss);
            this.theCurResultInfo.isSuccesed = _gamedata.result;
            // The remaining HP is taken from the last 810 or 813 update, because the end message
            // carries none.
            this.theCurResultInfo.theBossLeft_Blood = this.theUnionBossInfo.CurHpPercent;
            this.theCurResultInfo.theKillID = _gamedata.killer;
            // LeftTime is multiplied by 1000 and subtracted from the configured boss_time. For
            // example, with boss_time 600000 and LeftTime 120, the value 480000 is passed to
            // Get00_00TimeFormat.
            this.theCurResultInfo.theCostTime = CTools.Get00_00TimeFormat(UnionConfigData.GetData().boss_time - (this.theCurBattleInfo.LeftTime * 0x3e8));
            this.theCurResultInfo.theKillName = _gamedata.killerName;
            this.theCurResultInfo.allTheRewardItem.Clear();
            // The reward list is cleared and rebuilt from the message, and the type is cast from
            // the server's number to the enum.
            for (int i = 0; i < _gamedata.awards.Count; i++)
            {
                item = new UnionActivityReward();
                item.ItemID = _gamedata.awards[i].itemId;
                item.itemNum = _gamedata.awards[i].num;
                item.theType = (UnionActivityRewardType) _gamedata.awards[i].type;
                this.theCurResultInfo.allTheRewardItem.Add(item);
            }
            // The result window opens only when at least one award was sent. Without awards,
            // theCurResultInfo is still updated but nothing is shown.
            if (_gamedata.awards.Count > 0)
            {
                CGameMaster.Instance.MoudlePlay.UnionbossResultLogic.Open();
            }
        }

        /// <summary>
        /// Full snapshot of a fight in progress, used to bring the client up to date. It sets the
        /// boss, battle and hurt data in one pass and then sets the activity bit. Unlike the 811 to
        /// 813 handlers, it raises none of the Refresh actions and refreshes only through
        /// SetBossActivityState.
        /// </summary>
        private void OnSKillCurrUnionBossMsg810(SKillCurrUnionBossMsg810 _gamedata)
        {
            this.isFinghting = true;
            this.theUnionBossInfo.CurBossID = _gamedata.unionBossInfo.bossId;
            this.theUnionBossInfo.CurHpPercent = (int) ((_gamedata.unionBossInfo.residueBoold / ((float)_gamedata.unionBossInfo.maxBoold)) * 100f);
            this.theCurBattleInfo.LeftTime = _gamedata.unionBossInfo.residueTime;
            this.theCurBattleInfo.AllAddValue = _gamedata.encouragementInfo.allAddition;
            this.theCurBattleInfo.PersonalAddValue = _gamedata.encouragementInfo.selfAddition;
            this.theCurBattleInfo.CurCounts = _gamedata.encouragementInfo.currTime;
            this.theCurBattleInfo.CurCostMoney = _gamedata.encouragementInfo.currPrice;
            this.theCurBattleInfo.CostItemId = 50000002;
            this.allTheMemberInfoList.Clear();
            for (int i = 0; i < _gamedata.unionBossHurtList.Count; i++)
            {
                CUnionBossMemberActInfo item = new CUnionBossMemberActInfo();
                item.m_iAtcVal = _gamedata.unionBossHurtList[i].hurt;
                item.m_iRoleId = _gamedata.unionBossHurtList[i].roleId;
                item.m_sName = _gamedata.unionBossHurtList[i].roleName;
                this.allTheMemberInfoList.Add(item);
            }
            this.SetBossActivityState(true);
        }

        /// <summary>
        /// Stores the previous fight's hurt ranking. The boss data is assigned only when the id is
        /// found in the boss table.
        /// </summary>
        private void OnSLastUnionHurtListMsg839(SLastUnionHurtListMsg839 _gamedata)
        {
            this.curHurtRankInfo.ThebossID = _gamedata.bossId;
            this.curHurtRankInfo.theTime = _gamedata.time;
            this.curHurtRankInfo.curAllHurtRankInfo.Clear();
            UnionBossData bossData;
            if (AData<UnionBossData>.Dict.TryGetValue(_gamedata.bossId, out bossData))
            {
                this.curHurtRankInfo.CurUnionBossData = bossData;
            }
            for (int i = 0; i < _gamedata.unionBossHurtList.Count; i++)
            {
                TheHurtValueInfo item = new TheHurtValueInfo();
                item.TheHurt = _gamedata.unionBossHurtList[i].hurt;
                item.theName = _gamedata.unionBossHurtList[i].roleName;
                // The rank is the position in the server's list plus one, so the ranking follows
                // the order in which the server sends it.
                item.theRank = i + 1;
                item.theRoleID = _gamedata.unionBossHurtList[i].roleId;
                this.curHurtRankInfo.curAllHurtRankInfo.Add(item);
            }
            if (this.EventRefreshUnionHurtList != null)
            {
                this.EventRefreshUnionHurtList();
            }
        }

        /// <summary>
        /// Rebuilds the union ranking. As with the hurt list, the rank comes from the list order,
        /// so the first entry gets rank 1.
        /// </summary>
        private void OnSUnionBossRankListMsg846(SUnionBossRankListMsg846 _gamedata)
        {
            this.curAllbossRankInfo.Clear();
            for (int i = 0; i < _gamedata.infos.Count; i++)
            {
                TheBossRankInfo item = new TheBossRankInfo();
                item.bossID = _gamedata.infos[i].bossId;
                item.theRank = i + 1;
                item.theUnionID = _gamedata.infos[i].unionId;
                item.theTime = _gamedata.infos[i].duration;
                item.thePrecent = _gamedata.infos[i].hurtPercent;
                item.theUnionName = _gamedata.infos[i].unionName;
                item.theMaxHurtName = _gamedata.infos[i].roleName;
                this.curAllbossRankInfo.Add(item);
            }
            if (this.EventRefreshUnionRankList != null)
            {
                this.EventRefreshUnionRankList();
            }
        }

        /// <summary>
        /// Reply to RequestTheBossInfo. The boss data is looked up directly by bossId, and
        /// SetTheOtherBossInfo then derives the reward preview from it before RefreshTheCurBossInfo
        /// is raised.
        /// </summary>
        private void OnSUnionBossStaticInfoMsg837(SUnionBossStaticInfoMsg837 _gamedata)
        {
            this.theUnionBossInfo.CurBossID = _gamedata.bossId;
            this.theUnionBossInfo.isCanGradeUp = _gamedata.isCanUpGrade;
            this.theUnionBossInfo.isHaveHurtList = _gamedata.isHaveHurtList;
            this.theUnionBossInfo.CurUnionBossData = AData<UnionBossData>.Dict[_gamedata.bossId];
            this.SetTheOtherBossInfo();
            if (this.RefreshTheCurBossInfo != null)
            {
                this.RefreshTheCurBossInfo();
            }
        }

        private void OnUnioBossStart()
        {
            CGameMaster.Instance.MoudlePlay.UnionNoticeBossStarLogic.Open();
        }

        /// <summary>
        /// Only activity id 7 is kept as UnionActivityInfo, which BossState and IsCanCallBossToday
        /// read. RefreshtheActive is still raised for every activity update, including the ones
        /// that are not stored.
        /// </summary>
        private void OnUpdateUnionActive(CUnionActivityInfo aActivityInfo)
        {
            if (aActivityInfo.ActivityData.iId == 7)
            {
                this.UnionActivityInfo = aActivityInfo;
            }
            if (this.RefreshtheActive != null)
            {
                this.RefreshtheActive();
            }
        }

        public void OpenTheBossAppearNoticeWindow()
        {
        }

        public void OpenTheBossDetileInfoWindow()
        {
            // Opens the union activity window with 7 as its second argument, the same id
            // OnUpdateUnionActive keeps.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_UnionActive, 7, 0, "", new object[0]);
        }

        /// <summary>
        /// Only sends the rank request. The list arrives through the 846 reply and
        /// EventRefreshUnionRankList.
        /// </summary>
        public void OpenTheBossRankListWindow()
        {
            this.RequestTheBossRankInfo();
        }

        /// <summary>
        /// Sends the request only when the last 837 reply set isHaveHurtList. The data then arrives
        /// through 839 and EventRefreshUnionHurtList.
        /// </summary>
        public void OpenTheLastHurtRankListWindow()
        {
            if (this.theUnionBossInfo.isHaveHurtList)
            {
                CGetLastUnionHurtListMsg838 a = new CGetLastUnionHurtListMsg838();
                ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
            }
        }

        public void OpenTheRewardInfoWindow()
        {
            CGameMaster.Instance.MoudlePlay.UnionBossRewardLogic.Open();
        }

        public void RequestTheBossInfo()
        {
            CGetBossStaticInfoMsg836 a = new CGetBossStaticInfoMsg836();
            ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
        }

        public void RequestTheBossRankInfo()
        {
            CUnionBossRankMsg845 a = new CUnionBossRankMsg845();
            ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
        }

        private void RefreshTheData()
        {
        }

        /// <summary>
        /// Counterpart of Init. It removes the same handlers and event subscriptions that Init
        /// added.
        /// </summary>
        public void Release()
        {
            this.SetTheMessage(false);
        }

        /// <summary>
        /// Sets or clears bit 0x800 of the union's OpenActiveState without touching its other bits,
        /// then redraws the union left panel so the change is shown at once.
        /// </summary>
        private void SetBossActivityState(bool open)
        {
            if (open)
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.OpenActiveState |= 0x800;
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.OpenActiveState &= ~0x800;
            }
            CGameMaster.Instance.MoudlePlay.LogicUnion.RefreshUnionMainLeftWnd();
        }

        /// <summary>
        /// With true, it registers the nine server replies and the two module events. With false,
        /// it removes the same set with the same codes. The hex codes 0x32b to 0x32e are the
        /// numbers 811 to 814 used in the handler names, so both branches must list the same codes.
        /// </summary>
        private void SetTheMessage(bool isListening)
        {
            if (isListening)
            {
                ATPackage.Instance.RegistResponseCallback<SKillCurrUnionBossMsg810>(810, new Action<SKillCurrUnionBossMsg810>(this.OnSKillCurrUnionBossMsg810));
                ATPackage.Instance.RegistResponseCallback<BUpdateUnionBossHurtInfoMsg811>(0x32b, new Action<BUpdateUnionBossHurtInfoMsg811>(this.OnBUpdateUnionBossHurtInfoMsg811));
                ATPackage.Instance.RegistResponseCallback<BUpdateEncouragementInfoMsg812>(0x32c, new Action<BUpdateEncouragementInfoMsg812>(this.OnBUpdateEncouragementInfoMsg812));
                ATPackage.Instance.RegistResponseCallback<BUpdateUnionBossInfoMsg813>(0x32d, new Action<BUpdateUnionBossInfoMsg813>(this.OnBUpdateUnionBossInfoMsg813));
                ATPackage.Instance.RegistResponseCallback<SEndKillUnionBossMsg814>(0x32e, new Action<SEndKillUnionBossMsg814>(this.OnSEndKillUnionBossMsg814));
                ATPackage.Instance.RegistResponseCallback<BInfromOpenUnionBossMsg830>(830, new Action<BInfromOpenUnionBossMsg830>(this.OnBInfromOpenUnionBossMsg830));
                ATPackage.Instance.RegistResponseCallback<SUnionBossStaticInfoMsg837>(837, new Action<SUnionBossStaticInfoMsg837>(this.OnSUnionBossStaticInfoMsg837));
                ATPackage.Instance.RegistResponseCallback<SLastUnionHurtListMsg839>(839, new Action<SLastUnionHurtListMsg839>(this.OnSLastUnionHurtListMsg839));
                ATPackage.Instance.RegistResponseCallback<SUnionBossRankListMsg846>(846, new Action<SUnionBossRankListMsg846>(this.OnSUnionBossRankListMsg846));
                CGameMaster.Instance.MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg += new CLogicUnion.DelegateUpdateUnionActiveMsg(this.OnUpdateUnionActive);
                CGameMaster.Instance.MoudlePlay.EventBattleServer += new CMoudlePlay.DelegateBattleServer(this.BattleServer);
            }
            else
            {
                ATPackage.Instance.UnregistResponseCallBack<SKillCurrUnionBossMsg810>(810, new Action<SKillCurrUnionBossMsg810>(this.OnSKillCurrUnionBossMsg810));
                ATPackage.Instance.UnregistResponseCallBack<BUpdateUnionBossHurtInfoMsg811>(0x32b, new Action<BUpdateUnionBossHurtInfoMsg811>(this.OnBUpdateUnionBossHurtInfoMsg811));
                ATPackage.Instance.UnregistResponseCallBack<BUpdateEncouragementInfoMsg812>(0x32c, new Action<BUpdateEncouragementInfoMsg812>(this.OnBUpdateEncouragementInfoMsg812));
                ATPackage.Instance.UnregistResponseCallBack<BUpdateUnionBossInfoMsg813>(0x32d, new Action<BUpdateUnionBossInfoMsg813>(this.OnBUpdateUnionBossInfoMsg813));
                ATPackage.Instance.UnregistResponseCallBack<SEndKillUnionBossMsg814>(0x32e, new Action<SEndKillUnionBossMsg814>(this.OnSEndKillUnionBossMsg814));
                ATPackage.Instance.UnregistResponseCallBack<BInfromOpenUnionBossMsg830>(830, new Action<BInfromOpenUnionBossMsg830>(this.OnBInfromOpenUnionBossMsg830));
                ATPackage.Instance.UnregistResponseCallBack<SUnionBossStaticInfoMsg837>(837, new Action<SUnionBossStaticInfoMsg837>(this.OnSUnionBossStaticInfoMsg837));
                ATPackage.Instance.UnregistResponseCallBack<SLastUnionHurtListMsg839>(839, new Action<SLastUnionHurtListMsg839>(this.OnSLastUnionHurtListMsg839));
                ATPackage.Instance.UnregistResponseCallBack<SUnionBossRankListMsg846>(846, new Action<SUnionBossRankListMsg846>(this.OnSUnionBossRankListMsg846));
                CGameMaster.Instance.MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg -= new CLogicUnion.DelegateUpdateUnionActiveMsg(this.OnUpdateUnionActive);
                CGameMaster.Instance.MoudlePlay.EventBattleServer -= new CMoudlePlay.DelegateBattleServer(this.BattleServer);
            }
        }

        /// <summary>
        /// Rebuilds the reward preview from the current boss's drop table, copying only the item id
        /// and the drop type. The count is left unset because the table gives none here.
        /// </summary>
        private void SetTheOtherBossInfo()
        {
            this.theUnionBossInfo.allTheRewardItem.Clear();
            for (int i = 0; i < this.theUnionBossInfo.CurUnionBossData.ltDropItemInfo.Count; i++)
            {
                UnionActivityReward item = new UnionActivityReward();
                item.ItemID = this.theUnionBossInfo.CurUnionBossData.ltDropItemInfo[i].DropItemId;
                item.theType = (UnionActivityRewardType) this.theUnionBossInfo.CurUnionBossData.ltDropItemInfo[i].m_eDropType;
                this.theUnionBossInfo.allTheRewardItem.Add(item);
            }
        }

        /// <summary>
        /// Does nothing while the 2 second cooldown is running. Otherwise it restarts the cooldown
        /// before any other check, so even a refused press by a non-leader starts it.
        /// </summary>
        public void UpGradeTheBoss()
        {
            if (this.theLimitTime <= 0f)
            {
                this.theLimitTime = 2f;
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() || CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident())
                {
                    if (this.theUnionBossInfo.isCanGradeUp)
                    {
                        // The box shows the required amount of item 50000024 next to the union
                        // money, which is captured when the box opens.
                        int nItemId = 50000024;
                        int nNeedNum = this.theUnionBossInfo.CurUnionBossData.nBossLevelUpNeedItemNum;
                        UiMessageBoxWithItemLogic UiMessageItem = CGameMaster.Instance.MoudlePlay.MessageBoxWithItemLogic;
                        CMoudlePlay aMoudlePlay = CGameMaster.Instance.MoudlePlay;
                        List<UiMessageBoxWithItemLogic.ItemDisplayInfo> listItem = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
                        listItem.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo(nItemId, nNeedNum, aMoudlePlay.LogicUnion.playerUnionInfo.UnionMoney, UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn, true));
                        UiMessageBoxWithItemLogic.BtnDesc leftBtn = new UiMessageBoxWithItemLogic.BtnDesc();
                        leftBtn.strBtnText = CTools.GetTextByStrID(90090046);
                        // The confirm action checks the union money again when it is pressed,
                        // because it may have changed while the box was open. If the money is
                        // short, it shows a notice with the item name. Otherwise it sends the
                        // upgrade request. The box closes in both cases.
                        leftBtn.EventCallback += delegate {
                            if (aMoudlePlay.LogicUnion.playerUnionInfo.UnionMoney < nNeedNum)
                            {
                                ItemBaseData aDat;
                                if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aDat) && (aDat != null))
                                {
                                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, aDat.name), 0, true, false);
                                }
                            }
                            else
                            {
                                CUpGradeBossMsg852 a = new CUpGradeBossMsg852();
                                ATPackage.Instance.SendToServer(a, CGameMaster.Instance.NetGame, null);
                            }
                            UiMessageItem.Close();
                        };
                        UiMessageBoxWithItemLogic.BtnDesc rightBtn = new UiMessageBoxWithItemLogic.BtnDesc();
                        rightBtn.strBtnText = CTools.GetTextByStrID(90090047);
                        // Closes any box already showing so that the new content and buttons
                        // replace it.
                        if (UiMessageItem.IsShowing)
                        {
                            UiMessageItem.Close();
                        }
                        int strContentID = 90094279;
                        // A different text is shown when the boss is already at its highest
                        // difficulty.
                        if (this.theUnionBossInfo.CurUnionBossData.difficult_max == this.theUnionBossInfo.CurUnionBossData.difficult)
                        {
                            strContentID = 90094280;
                        }
                        // The cancel button is passed before the confirm button, in the order the
                        // method's parameters expect.
                        UiMessageItem.OpenWithDisplayContentAndBtn(90096008, 0, strContentID, listItem.ToArray(), rightBtn, leftBtn, RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, -1f, true);
                    }
                    else
                    {
                        // When the boss cannot be upgraded, union_boss_maxtime is put into the
                        // notice text.
                        CGameMaster.Instance.MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90095332), UnionConfigData.GetData().union_boss_maxtime), 0, true, false);
                    }
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90095739, 0);
                }
            }
        }

        /// <summary>
        /// Per-frame check. Inside a union it runs the cooldown, the notice, the call window and
        /// the world check. Outside a union it only removes the notice and clears the activity bit
        /// if the fight window is open.
        /// </summary>
        public void Update()
        {
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.InUnion())
            {
                if (this.theLimitTime > 0f)
                {
                    this.theLimitTime -= Time.deltaTime;
                }
                // While isTheBossCanStart is true and no fight is running, the notice is removed
                // on every frame. Otherwise it is added again if a fight is open and the notice is
                // missing, so a notice closed by accident comes back on the next frame.
                if (this.isTheBossCanStart && !this.isFinghting)
                {
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Boss);
                }
                else if ((this.BossState == UnionBossState.Have_Open) && !CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_Boss))
                {
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Boss, new Action(this.OnUnioBossStart), false, 1);
                }
                // The call window is only offered when no boss is running and the activity is
                // open, shown by Not_Open_NoBoss.
                bool inRightArea = (this.BossState == UnionBossState.Not_Open_NoBoss) && this.IsInRightArea();
                if (inRightArea && !this.m_bInRightArea && !this.m_aCallBossLogic.IsShowing)
                {
                    this.m_aCallBossLogic.Open();
                }
                this.m_bInRightArea = inRightArea;
                // Clears the activity bit on every frame in which the fight window is open while
                // the player is in a world other than 32000011.
                if ((((CGameMaster.Instance.MoudlePlay != null) && (CGameMaster.Instance.MoudlePlay.World != null)) && (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate != null)) && ((CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId != 32000011) && CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.IsShowing))
                {
                    this.SetBossActivityState(false);
                }
            }
            else
            {
                if (CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_Boss))
                {
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Boss);
                }
                if (CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.IsShowing)
                {
                    this.SetBossActivityState(false);
                }
            }
        }

        /// <summary>
        /// The checks are ordered, and the first one that matches decides the result. With no
        /// activity info it returns None. A running fight returns Have_Open. A closed activity or a
        /// union or player level below its limits returns Not_Open_Level. A reached daily limit or
        /// an activity waiting for its time returns Not_Open_Time. An open activity returns
        /// Not_Open_NoBoss. Any other state returns None. For example, an open activity whose daily
        /// limit is reached gives Not_Open_Time, because that check comes before the Open check.
        /// The value is read through the union logic's M_UnionBossManager rather than through this
        /// instance.
        /// </summary>
        public UnionBossState BossState
        {
            get
            {
                CUnionActivityInfo unionActivityInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo;
                if (unionActivityInfo == null)
                {
                    return UnionBossState.None;
                }
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting)
                {
                    return UnionBossState.Have_Open;
                }
                if (((unionActivityInfo.ActiveState == E_UnionActivityState.NotOpen) || (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl < unionActivityInfo.ActivityData.OpenCondition.UnionLimitLevel)) || (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < unionActivityInfo.ActivityData.OpenCondition.PlayerLimitLevel))
                {
                    return UnionBossState.Not_Open_Level;
                }
                if (!this.IsCanCallBossToday)
                {
                    return UnionBossState.Not_Open_Time;
                }
                if (unionActivityInfo.ActiveState == E_UnionActivityState.OpenButTimeNotReady)
                {
                    return UnionBossState.Not_Open_Time;
                }
                if (unionActivityInfo.ActiveState == E_UnionActivityState.Open)
                {
                    return UnionBossState.Not_Open_NoBoss;
                }
                return UnionBossState.None;
            }
        }

        /// <summary>
        /// Set only by OnUpdateUnionActive and null until the first update for activity 7 arrives.
        /// </summary>
        public CUnionActivityInfo UnionActivityInfo { get; set; }

        /// <summary>
        /// Raised after each 839 reply has rebuilt curHurtRankInfo.
        /// </summary>
        public event DelegateRefreshUnionHurtList EventRefreshUnionHurtList;

        /// <summary>
        /// Raised after each 846 reply has rebuilt curAllbossRankInfo.
        /// </summary>
        public event DelegateRefreshUnionRankList EventRefreshUnionRankList;

        /// <summary>
        /// Current boss data shared with the boss windows.
        /// </summary>
        public class CUnionBossInfo
        {
            public List<UnionActivityReward> allTheRewardItem = new List<UnionActivityReward>();
            public int CurBossID;
            private UnionBossData m_oCurUnionBossData;
            public int CurHpPercent;
            public bool isCanGradeUp;
            public bool isHaveHurtList;

            /// <summary>
            /// Resolves the boss's monster entry through CurUnionBossData. It returns null when the
            /// boss data or the monster id is not found.
            /// </summary>
            public MonsterData CurBossInfo
            {
                get
                {
                    if ((this.CurUnionBossData != null) && AData<MonsterData>.Dict.ContainsKey(this.m_oCurUnionBossData.monster_id))
                    {
                        return AData<MonsterData>.Dict[this.m_oCurUnionBossData.monster_id];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Each read repeats the lookup by CurBossID and writes the result into the cached
            /// field, so a value given to the setter is replaced on the next read and the id
            /// decides what is returned.
            /// </summary>
            public UnionBossData CurUnionBossData
            {
                get
                {
                    AData<UnionBossData>.Dict.TryGetValue(this.CurBossID, out this.m_oCurUnionBossData);
                    return this.m_oCurUnionBossData;
                }
                set
                {
                    this.m_oCurUnionBossData = value;
                }
            }
        }

        public class CurBattleInfo
        {
            public int AllAddValue;
            public int CostItemId;
            public int CurCostMoney;
            public int CurCounts;
            public int LeftTime;
            public int PersonalAddValue;
        }

        public class CurBattleResultInfo
        {
            public List<UnionActivityReward> allTheRewardItem = new List<UnionActivityReward>();
            public bool isSuccesed;
            public int theBossLeft_Blood;
            public string theCostTime;
            public int theKillID;
            public string theKillName;
        }

        public delegate void DelegateRefreshUnionHurtList();

        public delegate void DelegateRefreshUnionRankList();

        /// <summary>
        /// One row of the union ranking. The boss data is cached on first use.
        /// </summary>
        public class TheBossRankInfo
        {
            private UnionBossData m_oCurUnionBossData;
            public int theRank;
            public int bossID;
            public int thePrecent;
            public int theTime;
            public string theUnionName;
            public string theMaxHurtName;
            public int theUnionID;

            public MonsterData CurBossInfo
            {
                get
                {
                    if ((this.CurUnionBossData != null) && AData<MonsterData>.Dict.ContainsKey(this.m_oCurUnionBossData.monster_id))
                    {
                        return AData<MonsterData>.Dict[this.m_oCurUnionBossData.monster_id];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Looked up only while the cache is empty and the id exists in the table. After that,
            /// the cached value is kept even if bossID changes, unless the setter replaces it.
            /// </summary>
            public UnionBossData CurUnionBossData
            {
                get
                {
                    if ((this.m_oCurUnionBossData == null) && AData<UnionBossData>.Dict.ContainsKey(this.bossID))
                    {
                        this.m_oCurUnionBossData = AData<UnionBossData>.Dict[this.bossID];
                    }
                    return this.m_oCurUnionBossData;
                }
                set
                {
                    this.m_oCurUnionBossData = value;
                }
            }
        }

        /// <summary>
        /// One member's damage in the fight in progress. The name starts as an empty string rather
        /// than null.
        /// </summary>
        public class CUnionBossMemberActInfo
        {
            public int m_iAtcVal;
            public int m_iRoleId;
            public string m_sName = "";
        }

        /// <summary>
        /// Only the first five values are returned by BossState.
        /// </summary>
        public enum UnionBossState
        {
            None,
            Not_Open_Level,
            Not_Open_Time,
            Not_Open_NoBoss,
            Have_Open,
            BATTLE_ING = 5,
            REST_ING = 6,
            BATTLE_FINISH = 7,
            BATTLE_WAIT = 8,
        }

        /// <summary>
        /// The previous fight's hurt ranking for one boss, with the boss data cached by id.
        /// </summary>
        public class TheHurtRankInfo
        {
            private UnionBossData m_oCurUnionBossData;
            public int theTime;
            public int ThebossID;

            public List<UnionBossManager.TheHurtValueInfo> curAllHurtRankInfo = new List<UnionBossManager.TheHurtValueInfo>();

            public MonsterData CurBossInfo
            {
                get
                {
                    if ((this.CurUnionBossData != null) && AData<MonsterData>.Dict.ContainsKey(this.m_oCurUnionBossData.monster_id))
                    {
                        return AData<MonsterData>.Dict[this.m_oCurUnionBossData.monster_id];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Tries the lookup only while the cache is null, so a boss data value set by the 839
            /// handler is kept.
            /// </summary>
            public UnionBossData CurUnionBossData
            {
                get
                {
                    if (this.m_oCurUnionBossData == null)
                    {
                        AData<UnionBossData>.Dict.TryGetValue(this.ThebossID, out this.m_oCurUnionBossData);
                    }
                    return this.m_oCurUnionBossData;
                }
                set
                {
                    this.m_oCurUnionBossData = value;
                }
            }
        }

        /// <summary>
        /// One row of the previous fight's hurt ranking, ranked by its position in the server's
        /// list.
        /// </summary>
        public class TheHurtValueInfo
        {
            public int TheHurt;
            public string theName;
            public int theRank;
            public int theRoleID;
        }
    }
}
