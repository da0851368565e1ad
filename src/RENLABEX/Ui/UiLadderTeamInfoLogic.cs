/*
 * Backs the 3v3 and 5v5 team ladder window. Open(ELadderType) does not show anything itself. It
 * stores the type, subscribes a one-shot handler for the team-match response and sends the click
 * message. When the response arrives, the window opens if the type matches and closes if it does
 * not. Open queues the resources and subscribes to match-result and cancel events. A successful
 * match closes the window, and a cancel is passed on through EventUpdateMatchingState. The team
 * model, the activity info and the end time are cached while the window is open and reset in
 * Close.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using message;



namespace RENLABEX.Ui
{
    /// <summary>
    /// 天梯winodw 逻辑
    /// </summary>
    public class UiLadderTeamInfoLogic : BomberUiLogicBase
    {

        public const string const_strLadderTeam = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_3V3ArenaWindow/ui_Rank_3V3ArenaWindow.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";

        /// <summary>
        /// Set by Open(ELadderType). Every model lookup, matching query, button forward and UIType
        /// result depends on it.
        /// </summary>
        private ELadderType m_eLadderType;
        CMoudlePlay m_iMoudlePlay;
        private LadderTeamModel m_aLadderTeamModel;
        private CActivityInfo m_LadderActivityInfo;
        public CMoudlePlay MouldPlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Written through the ref argument in IsLadderMatching, so it holds a start time only
        /// after that call has run.
        /// </summary>
        private int m_nLadderMatchingStartTime;
        public int nLadderMatchingStartTime { get { return m_nLadderMatchingStartTime; } }

        /// <summary>
        /// Raised when the ladder logic reports a cancelled match, so the view can redraw its
        /// matching state.
        /// </summary>
        public Action EventUpdateMatchingState;

        public UiLadderTeamInfoLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public LadderTeamModel LadderTeamParamModel
        {
            get
            {
                // Cached on first read and cleared by Close. If the pattern is not a
                // LadderTeamModel the result is null, and the lookup is tried again on the next
                // read.
                if (m_aLadderTeamModel == null)
                    m_aLadderTeamModel = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eLadderType) as LadderTeamModel;
                return m_aLadderTeamModel;
            }
        }

        /// <summary>
        /// -1 means the end time has not been worked out yet. LadderOpenAndEndTime computes it once
        /// per open, and Close resets it to -1.
        /// </summary>
        private int m_EndTime = -1; 
        /// <summary>
        /// Keeps the last non-empty open-time text from GetLadderTime, so an empty result does not
        /// erase an earlier value.
        /// </summary>
        private string m_StartTime = "";
        public ActivityTimeRange LadderOpenAndEndTime
        {
            get
            {
                // Returns null when the team model, the module or its activity logic is missing,
                // and also when no activity info exists for ActiveBaseId.
                if (LadderTeamParamModel != null && m_iMoudlePlay != null && m_iMoudlePlay.LogicActivity != null)
                {
                    if (m_LadderActivityInfo == null)
                        m_LadderActivityInfo = m_iMoudlePlay.LogicActivity.GetActivityInfo(LadderTeamParamModel.ActiveBaseId);

                    if (m_LadderActivityInfo != null)
                    {
                        
                        string strOpenTime = "";
                       // GetLadderTime returns the time range and also fills strOpenTime through
                       // ref, which feeds LadderNextOpenTime below.
                       ActivityTimeRange ltTime = m_LadderActivityInfo.GetLadderTime(ref strOpenTime);

                        if (ltTime != null&&m_EndTime==-1)
                        {
                            DateTime endTime = m_LadderActivityInfo.DateTimeParse(ltTime.strEndTime);
                            DateTime startTime = m_LadderActivityInfo.DateTimeParse(ltTime.strOpenTime);
                            // An end that is not after its start is moved to the next day. For
                            // example, open 22:00 and end 02:00 gives an end at 02:00 the
                            // following day, so the window spans midnight. Equal times give a full
                            // day.
                            if (endTime <= startTime)
                            {
                                endTime=endTime.AddDays(1);
                            }
                            // Stored as the int returned by CTools.ConvertDateTimeInt.
                            // LadderEndTime returns -1 until this getter has run with a non-null
                            // range.
                            m_EndTime = CTools.ConvertDateTimeInt(endTime);
                        }

                        if (!(string.IsNullOrEmpty(strOpenTime)))
                        {
                            m_StartTime=strOpenTime;
                        }

                        return ltTime;
                    }
                }

                return null;
            }
        }

        public int LadderEndTime
        {
            get
            {
                return m_EndTime;
            }
        }

        public string LadderNextOpenTime
        {
            get
            {
                return m_StartTime;
            }
        }


        public override void Open()
        {
            // Reopening while shown closes first. This removes the handlers added below so they
            // are not doubled, and it resets the caches.
            if (IsShowing)
                Close();
            AddNeedResources(const_strLadderTeam, TUiResourceType.EUi, false);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_StarModel/Star_Model.prefab", TUiResourceType.EPanel, false);
            m_iMoudlePlay.LogicLadder.EventMatchResult += HandleMatchResult;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch += HandleCancelLaderMatch;
            base.Open();
        }



        public void Open(ELadderType type)
        {
            m_eLadderType = type;
            // One-shot subscription: LanderTeamMatchResponse removes it when the response arrives,
            // whichever type that response carries.
            m_iMoudlePlay.LogicLadder.EventLanderTeamMatchResponse += LanderTeamMatchResponse;
            m_iMoudlePlay.LogicLadder.SendClickLanderMatchMsg(type);
        }

        void HandleCancelLaderMatch(SCancelLanderMatchResultMsg603 msg)
        {
            if (EventUpdateMatchingState != null)
                EventUpdateMatchingState();
        }

        public bool IsLadderMatching()
        {
            // Passes the field by ref so the ladder logic can write the matching start time that
            // nLadderMatchingStartTime exposes.
            return m_iMoudlePlay.LogicLadder.IsLadderMatching(m_eLadderType, ref m_nLadderMatchingStartTime);
        }

        void LanderTeamMatchResponse(ELadderType type)
        {
            m_iMoudlePlay.LogicLadder.EventLanderTeamMatchResponse -= LanderTeamMatchResponse;

            // A response for a different ladder type closes this window instead of showing it.
            if (m_eLadderType == type)
            {
                Open();
            }
            else
            {
                Close();
            }
        }


        public void OnClickItem(CItemBaseInfo itemInfo)
        {
            m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(itemInfo);
        }

        public int GetAwardMaxNum()
        {

            // Returns the VIP privilege value only once the ladder config template exists;
            // otherwise 0.
            if (m_iMoudlePlay.LogicLadder.LadderConfigTemplate != null)
                return CTools.GetVipPrivilege().peakrank_double;

            return 0;
        }
        public override void Close()
        {
            // These resets make the next open compute the end time again and fetch the model and
            // activity info again, possibly for a different ladder type.
            m_EndTime = -1;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch -= HandleCancelLaderMatch;
            m_iMoudlePlay.LogicLadder.EventMatchResult -= HandleMatchResult;

            m_aLadderTeamModel = null;
            m_LadderActivityInfo = null;
            base.Close();
        }

        private void HandleMatchResult(Boolean bResult, ELadderType eLadderType, ELanderTeamType eTeamType)
        {
            // Only a successful match closes the window; a failed result leaves it open.
            if (bResult)
            {
                Close();
            }
        }

        public int[] GetMatchingAward()
        {
            return m_iMoudlePlay.LogicLadder.LadderAward;
        }

        public void ClickBtnToWindow(ELanderBtnType btnType)
        {
            m_iMoudlePlay.LogicLadder.ClickBtnToWindow(btnType, m_eLadderType);

        }

        public void Click5v5Reward()
        {
            // Handles CanReceiveReward values 0, 1 and 2; any other value does nothing.
            if (LadderTeamParamModel.CanReceiveReward == 0)
            {
                // m_aLadderTeamModel is filled here, because the LadderTeamParamModel read just
                // above has already run its lazy lookup.
                ItemNeed[] itemNeed = m_aLadderTeamModel.GetItemNeeds();

                if (itemNeed != null)
                {
                    UiMessageBoxWithItemLogic.BtnDesc btnOk = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90175727), null);
                    m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90175725), "", CTools.GetTextByStrID(90175726), itemNeed, btnOk, null);
                }


               
                m_iMoudlePlay.LogicLadder.Send5v5RewardMsg();
            }
            if (LadderTeamParamModel.CanReceiveReward == 1)
            {
                m_iMoudlePlay.LogicLadder.Send5v5RewardMsg();
            }
            if (LadderTeamParamModel.CanReceiveReward == 2)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90175455);
            }
               
        }

        public override E_UIForType UIType()
        {
            // Only the 3v3 and 5v5 types map to a UI id; every other type reports UI_Null.
            if (m_eLadderType == ELadderType.Ladder_3v3)
            {
                return E_UIForType.Ui_LadderTeam3v3;
            }
            else if (m_eLadderType == ELadderType.Ladder_5v5)
            {
                return E_UIForType.Ui_LadderTeam5v5;
            }
            else 
            {
                return E_UIForType.UI_Null;
            }
        }
    }
}
