/*
 * Tracks the player's upgradable month-card state and help requests, turning server replies into
 * UI events and a red-point flag. Create registers six response handlers and subscribes to item
 * and coin changes, and Release undoes both, so the two must stay paired. Upgrade and status
 * replies update the shared NewMouthCardMainInfo. Its current level ID drives both the max-level
 * check against the NewMouthCardUpgradeData table and the material check behind the red point. The
 * Send methods only post requests; results arrive later through the handlers and the public Action
 * fields that views subscribe to.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using message;
using RENLABEX.Net;


namespace RENLABEX.Game
{
    /// <summary>
    /// Holds lazily built view logics for each card window and recomputes the upgrade red point
    /// whenever the level, help counts, items or coins change.
    /// </summary>
    public class CLogicNewMouthCard:CLogicBase
    {
        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public CLogicNewMouthCard(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Created on first read of NewMouthCardMianInfo, so callers never see null; Release does
        /// not clear it, so the same instance and its values carry over.
        /// </summary>
        NewMouthCardMainInfo m_aNewMouthCardMianInfo;
        public NewMouthCardMainInfo NewMouthCardMianInfo
        {
            get
            {
                if (m_aNewMouthCardMianInfo == null)
                {
                    m_aNewMouthCardMianInfo = new NewMouthCardMainInfo();
                }
                return m_aNewMouthCardMianInfo;
            }
        }





        /// <summary>
        /// 领取月卡之后 才有 新月卡 协议
        /// </summary>
        bool bShowNewMouthCardCanUpgradeRedPoint = false;



        /// <summary>
        /// True when either of the two month-card entries checked below still has days left; it
        /// gates both opening the main window and the red point.
        /// </summary>
        public bool isHadCard
        {
            get
            {
                if (isHadInvertMonthCard() || isHadDragonMonthCard())
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the welfare state's month-card dictionary, guarding each step against null or a
        /// missing key, and reports whether the entry keyed 96000201 has nLeftDays above zero; zero
        /// or negative days count as not owned.
        /// </summary>
        public bool isHadInvertMonthCard()
        {
            if (MoudlePlay.LogicWelfare.WelfareState != null && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard != null && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000201) && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000201].nLeftDays > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same guarded checks as isHadInvertMonthCard, but for the entry keyed 96000202.
        /// </summary>
        public bool isHadDragonMonthCard()
        {
            if (MoudlePlay.LogicWelfare.WelfareState != null && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard != null && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000202) && MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000202].nLeftDays > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each window logic below is built once on first access with the game master's play
        /// module, not the one passed to this class's constructor.
        /// </summary>
        UiNewMouthCardUnLockLogic m_UiNewMouthCardUnLockLogic;
        public UiNewMouthCardUnLockLogic UiNewMouthCardUnLockLogic
        {
            get
            {
                if (m_UiNewMouthCardUnLockLogic == null)
                {
                    m_UiNewMouthCardUnLockLogic = new UiNewMouthCardUnLockLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardUnLockLogic;
            }
        }


        UiNewMouthCardHelpLogic m_UiNewMouthCardHelpLogic;
        public UiNewMouthCardHelpLogic UiNewMouthCardHelpLogic
        {
            get
            {
                if (m_UiNewMouthCardHelpLogic == null)
                {
                    m_UiNewMouthCardHelpLogic = new UiNewMouthCardHelpLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardHelpLogic;
            }
        }

        UiNewMouthCardHelpOpenLogic m_UiNewMouthCardHelpOpenLogic;
        public UiNewMouthCardHelpOpenLogic UiNewMouthCardHelpOpenLogic
        {
            get
            {
                if (m_UiNewMouthCardHelpOpenLogic == null)
                {
                    m_UiNewMouthCardHelpOpenLogic = new UiNewMouthCardHelpOpenLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardHelpOpenLogic;
            }
        }

        UiNewMouthCardSpecialLogic m_UiNewMouthCardSpecialLogic;
        public UiNewMouthCardSpecialLogic UiNewMouthCardSpecialLogic
        {
            get
            {
                if (m_UiNewMouthCardSpecialLogic == null)
                {
                    m_UiNewMouthCardSpecialLogic = new UiNewMouthCardSpecialLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardSpecialLogic;
            }
        }

        UiNewMouthCardUpradeLogic m_UiNewMouthCardUpradeLogic;
        public UiNewMouthCardUpradeLogic UiNewMouthCardUpradeLogic
        {
            get
            {
                if (m_UiNewMouthCardUpradeLogic == null)
                {
                    m_UiNewMouthCardUpradeLogic = new UiNewMouthCardUpradeLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardUpradeLogic;
            }
        }

        UiNewMouthCardQuickHelpLogic m_UiNewMouthCardQuickHelpLogic;
        public UiNewMouthCardQuickHelpLogic UiNewMouthCardQuickHelpLogic
        {
            get
            {
                if (m_UiNewMouthCardQuickHelpLogic == null)
                {
                    m_UiNewMouthCardQuickHelpLogic = new UiNewMouthCardQuickHelpLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardQuickHelpLogic;
            }
        }

        UiNewMouthCardQuickHelpOpenLogic m_UiNewMouthCardQuickHelpOpenLogic;

        public UiNewMouthCardQuickHelpOpenLogic UiNewMouthCardQuickHelpOpenLogic
        {
            get
            {
                if (m_UiNewMouthCardQuickHelpOpenLogic == null)
                {
                    m_UiNewMouthCardQuickHelpOpenLogic = new UiNewMouthCardQuickHelpOpenLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiNewMouthCardQuickHelpOpenLogic;
            }
        }

        #region veiwInterface
        /// <summary>
        /// View hooks; each handler checks for a subscriber before invoking, so an unset field just
        /// skips the notification.
        /// </summary>
        public System.Action<SResponseMonthCardHelpListMsg2703> EventRefreshHelpList;
        public System.Action EventRefrehHlepOtherSucess;
        public System.Action EventRefrehHlepCount;
        public System.Action<int> EventCreateSucess;
        public System.Action<NewMouthCardUpgradeData> EventUpStepLevel;
        public System.Action EventRefreshPowerLab;
        public System.Action EventRefreshCardRedTip; 
        #endregion
        #region 协议


        /// <summary>
        /// Registration must match the Unregist calls in Release one for one, with the same message
        /// IDs and methods, or a stale handler keeps receiving replies.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SUpgradeMonthCardResultMsg2695>(2695, HandleSUpgradeMonthCardResultMsg2695);
            ATPackage.Instance.RegistResponseCallback<SCreateMonthCardHelpResultMsg2697>(2697, HandleSCreateMonthCardHelpResultMsg2697);
            ATPackage.Instance.RegistResponseCallback<SMonthCardHelpResultMsg2699>(2699, HandleSMonthCardHelpResultMsg2699);
            ATPackage.Instance.RegistResponseCallback<SResponseMonthCardMsg2701>(2701, HandleSResponseMonthCardMsg2701);
            ATPackage.Instance.RegistResponseCallback<SResponseMonthCardHelpListMsg2703>(2703, HandleSResponseMonthCardHelpListMsg2703);
            ATPackage.Instance.RegistResponseCallback<SResponseMonthCardHelpInfoMsg2705>(2705, HandleSResponseMonthCardHelpInfoMsg2705);

            //新月卡升级后 会 对材料 发生变化
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            // Both item and coin changes route into ReSetRedPoint, since either can change whether
            // the upgrade materials are met.
            m_iMoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
            base.Create();
        }
        
         /// <summary>
         /// Also clears the cached level rows and the red-point flag; the ItemLogic unsubscribe is
         /// guarded against ItemLogic being null while the coin unsubscribe is not.
         /// </summary>
         public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SUpgradeMonthCardResultMsg2695>(2695, HandleSUpgradeMonthCardResultMsg2695);
            ATPackage.Instance.UnregistResponseCallBack<SCreateMonthCardHelpResultMsg2697>(2697, HandleSCreateMonthCardHelpResultMsg2697);
            ATPackage.Instance.UnregistResponseCallBack<SMonthCardHelpResultMsg2699>(2699, HandleSMonthCardHelpResultMsg2699);
            ATPackage.Instance.UnregistResponseCallBack<SResponseMonthCardMsg2701>(2701, HandleSResponseMonthCardMsg2701);
            ATPackage.Instance.UnregistResponseCallBack<SResponseMonthCardHelpListMsg2703>(2703, HandleSResponseMonthCardHelpListMsg2703);
            ATPackage.Instance.UnregistResponseCallBack<SResponseMonthCardHelpInfoMsg2705>(2705, HandleSResponseMonthCardHelpInfoMsg2705);

            CurData = null;
            lastData = null;
            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            }
            m_iMoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            bShowNewMouthCardCanUpgradeRedPoint = false;
            base.Release();
        }
        /// <summary>
        /// After a reconnect, every open new-card window is closed so none keeps showing state from
        /// before the drop.
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            ReleaseInfo();


        }

        /// <summary>
        /// Closes the special main frame, looked up through the play module, and then each held
        /// window; reading those properties also creates any window logic not yet built.
        /// </summary>
        private void ReleaseInfo()
        {
            UiMainFrameLogic logic = MoudlePlay.GetUiMainFrameLogic(E_UIForType.UI_NewMouthCardSpecialMain);
            if (logic != null && logic.IsShowing)
            {
                logic.Close();
            }
            if (UiNewMouthCardUnLockLogic.IsShowing)
            {
                UiNewMouthCardUnLockLogic.Close();
            }
            if (UiNewMouthCardHelpOpenLogic.IsShowing)
            {
                UiNewMouthCardHelpOpenLogic.Close();
            }
            if (UiNewMouthCardQuickHelpOpenLogic.IsShowing)
            {
                UiNewMouthCardQuickHelpOpenLogic.Close();
            }
            if (UiNewMouthCardUpradeLogic.IsShowing)
            {
                UiNewMouthCardUpradeLogic.Close();
            }
            if (UiNewMouthCardSpecialLogic.IsShowing)
            {
                UiNewMouthCardSpecialLogic.Close();
            }
            if (UiNewMouthCardQuickHelpLogic.IsShowing)
            {
                UiNewMouthCardQuickHelpLogic.Close();
            }
            if (UiNewMouthCardHelpLogic.IsShowing)
            {
                UiNewMouthCardHelpLogic.Close();
            }
        }

      
        /// <summary>
        /// The help-info reply is passed straight to the quick-help open window, which opens with
        /// it.
        /// </summary>
        void HandleSResponseMonthCardHelpInfoMsg2705(SResponseMonthCardHelpInfoMsg2705 obj)
        {
            UiNewMouthCardQuickHelpOpenLogic.OpenUI(obj);
        }

        void HandleSResponseMonthCardHelpListMsg2703(SResponseMonthCardHelpListMsg2703 obj)
        {
            if (EventRefreshHelpList != null)
            {
                EventRefreshHelpList(obj);
            }
        }

        /// <summary>
        /// Stores the help counters and current level, notifies the view, then recomputes the red
        /// point because the level may have changed.
        /// </summary>
        void HandleSResponseMonthCardMsg2701(SResponseMonthCardMsg2701 obj)
        {
            NewMouthCardMianInfo.RefreshHelpCount(obj);
            if (EventRefrehHlepCount != null)
            {
                EventRefrehHlepCount();
            }
            ReSetRedPoint();
        }

        /// <summary>
        /// Only resultCode 1 is treated as success; any other code is dropped with no event.
        /// </summary>
        void HandleSMonthCardHelpResultMsg2699(SMonthCardHelpResultMsg2699 obj)
        {
            //帮助成功！
            if (obj.resultCode == 1)
            {
                if (EventRefrehHlepOtherSucess != null)
                {
                    EventRefrehHlepOtherSucess();
                }
            }
        }

        /// <summary>
        /// On resultCode 1 the new help ID from the server is passed to EventCreateSucess; other
        /// codes raise nothing.
        /// </summary>
        void HandleSCreateMonthCardHelpResultMsg2697(SCreateMonthCardHelpResultMsg2697 obj)
        {
           
            if (obj.resultCode == 1)
            {
                if (EventCreateSucess != null)
                {
                    EventCreateSucess(obj.helpId);
                }
            }
        }

        /// <summary>
        /// On success stores the new level, then decides whether to announce a stage change before
        /// refreshing the upgrade window, power label and red point; a failed result changes
        /// nothing.
        /// </summary>
        void HandleSUpgradeMonthCardResultMsg2695(SUpgradeMonthCardResultMsg2695 obj)
        {
            if (obj.resultCode == 1)
            {
                
                //成功
                NewMouthCardMianInfo.RefreshDevelopLevel(obj);
                
                // Below max level, EventUpStepLevel fires only when the previous row (currLevelId
                // - 1) and the new row differ in state. For example, moving from ID 5 to 6 fires
                // only if rows 5 and 6 have different state values, so level IDs are expected to
                // be consecutive.
                if (isUnFullLevel())
                {
                    lastData = null;
                    CurData = null;
                    AData<NewMouthCardUpgradeData>.Dict.TryGetValue(obj.currLevelId-1, out lastData);
                    AData<NewMouthCardUpgradeData>.Dict.TryGetValue(obj.currLevelId, out CurData);
                    if (lastData != null && CurData != null && CurData.state != lastData.state)
                    {
                        if (EventUpStepLevel != null)
                        {
                            EventUpStepLevel(CurData);
                        }
                    }
                }
                else
                { 
                    // At max level the event fires unconditionally with the current row, which is
                    // null if the table lacks currLevelId.
                    CurData = null;
                    AData<NewMouthCardUpgradeData>.Dict.TryGetValue(obj.currLevelId , out CurData);

                    if (EventUpStepLevel != null)
                    {
                        EventUpStepLevel(CurData);
                    }
                }
                UiNewMouthCardUpradeLogic.HandRefreshUpgrade();
                //刷新战斗力
                if (EventRefreshPowerLab != null)
                {
                    EventRefreshPowerLab();
                }
                //刷新红点信息
                ReSetRedPoint();
            }
        }
        #endregion
       
        #region 捣鼓当前处理 
        /// <summary>
        /// Sends an upgrade request with no payload; the reply comes back as 2695.
        /// </summary>
        public void SendCUpgradeMonthCardMsg2694()
        {
            CUpgradeMonthCardMsg2694 msgInfo = new CUpgradeMonthCardMsg2694();
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }
        /// <param name="id"> 配表里面的档次index</param>
        /// <param name="chanel">帮助请求类型</param>
        public void SendCCreateMonthCardHelpMsg2696(int id,int chanel)
        {
            CCreateMonthCardHelpMsg2696 msgInfo = new CCreateMonthCardHelpMsg2696();
            msgInfo.index = id;
            msgInfo.channel = chanel;
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Requests the current help counters and level, answered by 2701.
        /// </summary>
        public void SendCRequestMonthCardMsg2700()
        {
            CRequestMonthCardMsg2700 msgInfo = new CRequestMonthCardMsg2700();
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Answered by 2703, which is forwarded to EventRefreshHelpList.
        /// </summary>
        public void SendCRequestMonthCardHelpListMsg2702()
        {
            CRequestMonthCardHelpListMsg2702 msgInfo = new CRequestMonthCardHelpListMsg2702();
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Sends help for the given help ID; 2699 reports the result.
        /// </summary>
        public void SendCMonthCardHelpMsg2698(int helpId)
        {
            CMonthCardHelpMsg2698 msgInfo = new CMonthCardHelpMsg2698();
            msgInfo.helpId = helpId;
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Answered by 2705, which opens the quick-help window.
        /// </summary>
        public void SendCRequestMonthCardHelpInfoMsg2704(int helpId)
        {
            CRequestMonthCardHelpInfoMsg2704 msgInfo = new CRequestMonthCardHelpInfoMsg2704();
            msgInfo.helpId = helpId;
            ATPackage.Instance.SendToServer(msgInfo, MoudlePlay.Master.NetGame);
        }


        #endregion




        /// <summary>
        /// The first click sets the welfare flag, rechecks the month-card point and raises
        /// EventRefreshCardRedTip; later clicks skip that. Owners of a card go to the main window,
        /// others to the unlock window.
        /// </summary>
        public void OnClickNewMouthCard()
        {
            if (!MoudlePlay.LogicWelfare.isFristClick)
            {
                MoudlePlay.LogicWelfare.isFristClick = true;
                MoudlePlay.LogicWelfare.CheckMonthCardPoint();

                if (EventRefreshCardRedTip != null)
                {
                    EventRefreshCardRedTip();
                }
            }

            if (MoudlePlay.LogicNewMouthCard.isHadCard)
            {
                MoudlePlay.OpenUiForType(E_UIForType.UI_NewMouthCardSpecialMain, 0, 0,"");
            } 
            else
            {
                UiNewMouthCardUnLockLogic.Open();
            }
        }

        /// <summary>
        /// Shared scratch rows: the upgrade handler fills both, and isCanUpgrade overwrites
        /// lastData with the current level's row, so their values only reflect the most recent
        /// call.
        /// </summary>
        NewMouthCardUpgradeData lastData;
        NewMouthCardUpgradeData CurData;
        void OnUpdateMaterial(int nItemId)
        {
            ReSetRedPoint();
        }
        void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        { 
            ReSetRedPoint();
        }
        /// <summary>
        /// The red point shows only when a card is owned and isCanUpgrade passes; the flag is
        /// pushed to the red-point logic on every call, even when unchanged.
        /// </summary>
        public void ReSetRedPoint()
        {
            bShowNewMouthCardCanUpgradeRedPoint = isHadCard && isCanUpgrade();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.NewMouthCard, bShowNewMouthCardCanUpgradeRedPoint, false);
        }
        /// <summary>
        /// Fails when no card is owned, when the level is at max, or when the current level's row
        /// is missing. Otherwise every entry in that row's lt_Needs must be met by
        /// GetItemCountIgnoreBind. For example, a need of 3 with 2 held returns false at that entry
        /// and stops checking, and an empty lt_Needs list passes.
        /// </summary>
        private bool isCanUpgrade()
        {
            bool bCanUpgrade = true;

            if (!isHadCard)
            {
                bCanUpgrade = false;
            }
            else if (!isUnFullLevel())
            {
                bCanUpgrade = false;
            }
            else
            {
                lastData = null;
                AData<NewMouthCardUpgradeData>.Dict.TryGetValue(NewMouthCardMianInfo.MouthCardDevelopLevelID, out lastData);
                if (lastData == null)
                {
                    bCanUpgrade = false;
                }
                else
                {
                    List<IdAndIntValue> m_aIdenAccountList = lastData.lt_Needs;
                    for (int i = 0; i < m_aIdenAccountList.Count; i++)
                    {
                        if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aIdenAccountList[i].nID, true) < m_aIdenAccountList[i].nValue)
                        {
                            bCanUpgrade = false;
                            break;
                        }
                    }
                    m_aIdenAccountList = null;
                }
              
            }
            return bCanUpgrade;
        }
        /// <summary>
        /// Not at max when the table has a row for the next ID; for example current ID 10 returns
        /// true only if ID 11 exists, and a fresh info with ID 0 checks ID 1.
        /// </summary>
        private bool isUnFullLevel()
        {
            int tempLevelID = NewMouthCardMianInfo.MouthCardDevelopLevelID + 1;

            return AData<NewMouthCardUpgradeData>.Dict.ContainsKey(tempLevelID);
        }

    }

    /// <summary>
    /// Snapshot of help counters and the card's development level ID, written only by the server
    /// replies passed to the methods below or reset by ReleseInfo.
    /// </summary>
    public class NewMouthCardMainInfo
    {
        public int HelpOtherCount { get; private set; }
        public int HelpOtherAllCount { get; private set; }
        public int HelpCreateCount { get; private set; }
        public int HelpCreateAllCount { get; private set; }
        public int MouthCardDevelopLevelID { get; private set; }

        public void RefreshDevelopLevel(SUpgradeMonthCardResultMsg2695 msg)
        {
            MouthCardDevelopLevelID = msg.currLevelId;
        }

        /// <summary>
        /// The 2701 reply overwrites all five values, including the level ID, so both it and the
        /// 2695 reply move the level.
        /// </summary>
        public void RefreshHelpCount(SResponseMonthCardMsg2701 msg)
        {
            HelpOtherCount = msg.currHelpTimes;
            HelpOtherAllCount = msg.maxHelpTimes;
            HelpCreateCount = msg.currCreateHelpTimes;
            HelpCreateAllCount = msg.maxCreateHelpTimes;
            MouthCardDevelopLevelID = msg.currLevelId;
        }

        /// <summary>
        /// Zeroes the current counts and level but leaves the two maximum counts as last received.
        /// </summary>
        public void ReleseInfo()
        {
            HelpOtherCount = 0;
            HelpCreateCount = 0;
            MouthCardDevelopLevelID = 0;
        }
    }

    /// <summary>
    /// Wraps one help entry from the server: its help ID, item ID and role info as given.
    /// </summary>
    public class NewMouthCardHelpInfo
    {
        public int helpID;
        public int itemID;
        public NearRoleInfo info;
        public NewMouthCardHelpInfo(MonthCardHelpInfo msgInfo)
        {
            helpID = msgInfo.helpId;
            itemID = msgInfo.itemId;
            info = msgInfo.roleInfo;
        }


    }
}
