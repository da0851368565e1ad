/*
 * Backs the match-confirm window shared by ladder, instance, trial and marriage-copy matching.
 * Both Open overloads close a window that is already showing. They then set the type, the show
 * time and the start time, and call Open. Open subscribes to agree-count events from four logics
 * and to cancel, all-set-out and matching-OK events, and each of those last three closes the
 * window. Close stops the guide timer, resets the state and removes the same subscriptions. The
 * Enter and Cancel buttons and GetMatchMembers each choose their target logic by LadderType.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiLadderTeamMatchLoadingLogic : BomberUiLogicBase
    {
        public const string const_strLadderTeamMatchLoading = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/ui_Rank_PveTipsWindow.prefab";

        public const string const_strLadderTeamMatchStar = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/3V3TipsWindow_readyModel.prefab";
        public const string const_strLadderPVETeamMatchStar = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/Rank10v10TipsWindow_Model.prefab";

        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Receives the member info arrays passed on from whichever logic reports agree counts
        /// while the window is open.
        /// </summary>
        public CLogicLadder.DelegateUpdateAgreeNumMsg EventUpdateAgreeNumMsg;

        public string TargetName { get; private set; }

        /// <summary>
        /// Milliseconds: worldcopy_matchwaiting_time from the game config multiplied by 1000, so a
        /// value of 10 becomes 10000. Reset to 0 in Close.
        /// </summary>
        int m_nShowTime;
        /// <summary>
        /// Tick count when waiting began, either taken on arrival of the server message or supplied
        /// by the caller. Reset to 0 in Close.
        /// </summary>
        int m_nStartTime;
        private ELadderType m_eLadderType;
        private LadderTypeData m_ladderTypeDate;
        public LadderTypeData LadderTypeTempLate
        {
            get
            {
                // Cached for the current open. Close clears it so that a later ladder type gets
                // its own template.
                if (m_ladderTypeDate == null)
                {
                    m_ladderTypeDate = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eLadderType).TemplatePattern;
                }
                return m_ladderTypeDate;
            }
        }
        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        public int AgreeNum
        {
            get;
            private set;
        }

        public ELadderType LadderType { get { return m_eLadderType; } }
        public int ShowTime { get { return m_nShowTime; } }
        public int StartTime { get { return m_nStartTime; } }
        /// <summary>
        /// Key object for TimeCallBack, so StopAllSelf(timeObj) can cancel the timers started with
        /// this key.
        /// </summary>
        object timeObj = new object();
        public UiLadderTeamMatchLoadingLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Every subscription here has a matching removal in Close. The Open overloads call
            // Close first when the window is already showing.
            m_iMoudlePlay.TrialLogic.EventUpdateAgreeNumMsg += UpdateAgreeNum;
            m_iMoudlePlay.InstanceLogic.EventUpdateAgreeNumMsg += UpdateAgreeNum;
            m_iMoudlePlay.LogicLadder.EventUpdateAgreeNumMsg += UpdateAgreeNum;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch += HandleCancelLanderMatch;
            m_iMoudlePlay.LogicLadder.EventLanderMatchAllSetout += HandleLanderMatchAllSetout;
            m_iMoudlePlay.SocialLogic.EventUpdateMarryageAgreeNumMsg += UpdateAgreeNum;
            // Close is itself the handler, so a matching-OK report from the instance logic shuts
            // this window.
            m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += Close;
            AddNeedResources(const_strLadderTeamMatchLoading, TUiResourceType.EUi, false);
            AddNeedResources(const_strLadderTeamMatchStar, TUiResourceType.EPanel, false);
            AddNeedResources(const_strLadderPVETeamMatchStar, TUiResourceType.EPanel, false);
            base.Open();
            // Runs after base.Open, so the guide auto-enter is only armed once the window has
            // opened.
            CheckGuide();
        }
        public void Open(SsendLadderMatchSuccMsg627 msg)
        {
            // Closing first removes the event handlers, so the Open below does not add them a
            // second time.
            if (IsShowing)
                Close();
            // The message carries the type as an int, which is cast to ELadderType. The start time
            // is the local tick count when the message is handled.
            m_eLadderType = (ELadderType)msg.ladderType;
            m_nShowTime = GameConfigData.Get().worldcopy_matchwaiting_time * 1000;
            m_nStartTime = CTools.TickCount();
            Open();
        }


        public void Open(ELadderType type, int startTime, string targetName = null)
        {
            if (IsShowing)
                Close();
            m_eLadderType = type;
            m_nShowTime = GameConfigData.Get().worldcopy_matchwaiting_time * 1000;
            // Unlike the message overload, the start time comes from the caller, and a target name
            // can be given for the view.
            m_nStartTime = startTime;
            TargetName = targetName;
            Open();
        }

        public override void Close()
        {
            // Cancels a pending guide auto-enter, so it cannot fire after the window is gone.
            TimeCallBack.StopAllSelf(timeObj);
            m_ladderTypeDate = null;
            m_nShowTime = 0;
            m_nStartTime = 0;
            AgreeNum = 0;
            m_iMoudlePlay.TrialLogic.EventUpdateAgreeNumMsg -= UpdateAgreeNum;
            m_iMoudlePlay.InstanceLogic.EventUpdateAgreeNumMsg -= UpdateAgreeNum;
            m_iMoudlePlay.LogicLadder.EventUpdateAgreeNumMsg -= UpdateAgreeNum;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch -= HandleCancelLanderMatch;
            m_iMoudlePlay.LogicLadder.EventLanderMatchAllSetout -= HandleLanderMatchAllSetout;
            m_iMoudlePlay.SocialLogic.EventUpdateMarryageAgreeNumMsg -= UpdateAgreeNum;
            m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= Close;
            base.Close();
        }

        public override bool BackCanCloseUI()
        {
            // False stops the back action from closing this window.
            return false;
        }

        private void HandleLanderMatchAllSetout()
        {
            Close();
        }

        private void HandleCancelLanderMatch(SCancelLanderMatchResultMsg603 msg)
        {
            Close();
        }

        public void OnClickEnter()
        {
            // Instance, trial and marriage-copy matches answer through their own messages; any
            // other type goes to the ladder logic.
            if (LadderType == ELadderType.Instance)
            {
                m_iMoudlePlay.InstanceLogic.SendCAgreeOrNotEnterInstanceMsg(true);
            }
            else if (LadderType == ELadderType.Trial)
            {
                CMemberAgreeMsg1172 msg = new CMemberAgreeMsg1172();
                msg.result = true;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else if (LadderType == ELadderType.MarriageCopy)
            {
                CMarryInstanceAgreeMsg2619 msg = new CMarryInstanceAgreeMsg2619();
                msg.result = true;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                m_iMoudlePlay.LogicLadder.SendCAgreeLanderMatchMsg();
            }
             
        }

        public void OnClickCancel()
        {
            // Uses the same routing as OnClickEnter, passing false wherever the message carries a
            // result.
            if (LadderType == ELadderType.Instance)
            {
                m_iMoudlePlay.InstanceLogic.SendCAgreeOrNotEnterInstanceMsg(false);
            }
            else if (LadderType == ELadderType.Trial)
            {
                CMemberAgreeMsg1172 msg = new CMemberAgreeMsg1172();
                msg.result = false;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else if (LadderType == ELadderType.MarriageCopy)
            {
                CMarryInstanceAgreeMsg2619 msg = new CMarryInstanceAgreeMsg2619();
                msg.result = false;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                m_iMoudlePlay.LogicLadder.SendCAgreeLanderMatchMsg();
            }
               
        }

        private void UpdateAgreeNum(CMatchResultMemberInfo[] infos)
        {
            if (EventUpdateAgreeNumMsg != null)
            {
                EventUpdateAgreeNumMsg(infos);
            }
        }

        public CMatchResultMemberInfo[] GetMatchMembers()
        {
            // Reads the members from the same logic that OnClickEnter answers to for this type.
            if (LadderType == ELadderType.Instance)
            {
                return MoudlePlay.InstanceLogic.MatchResultMemberInfos;
            }
            else if (LadderType == ELadderType.Trial)
            {
                return MoudlePlay.TrialLogic.MatchResultMemberInfos;
            }
            else if (LadderType == ELadderType.MarriageCopy)
            {
                return MoudlePlay.SocialLogic.MatchResultMemberInfos;
            }
            return MoudlePlay.LogicLadder.MatchResultMemberInfos;
        }

        private void CheckGuide()
        {
            // While the guide named PoZhen is running, a one-shot timer clicks Enter on the
            // player's behalf after the 5f delay. It also stops its own key before clicking.
            if (MoudlePlay.UIGuideLogic.TheGuideIsRuning(new string[]{"PoZhen"}))
            {
                TimeCallBack.BeginForNormalCallBack(timeObj, 5f, (obj)=>{
                    TimeCallBack.StopAllSelf(timeObj);
                    OnClickEnter();
                }, TimeCallBack.E_Style.E_Style_Once);
            }
        }
    }
}
