/*
 * Logic for the camp ladder entry window. Open(ELadderType) stores the mode, asks for the player's
 * small-team info and sends the ladder click request. The window opens only after both the
 * team-info event and a team-match response for the same mode have arrived; two flags track these,
 * and whichever reply comes second calls Open. While the window is open, a successful match closes
 * it and a cancellation is forwarded to EventUpdateMatchingState. LadderOpenAndEndTime looks up
 * the camp model and activity info on demand and refreshes the end time and next-opening text that
 * LadderEndTime and LadderNextOpenTime return.
 */
using System;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 阵营竞技入口界面逻辑
    /// </summary>
    public class UiLadderCampInfoLogic : BomberUiLogicBase
    {
        public const string const_strLadderCamp = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaWindow/ui_Rank_CampArenaWindow.prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        /// <summary>
        ///竞技场类型
        /// </summary>
        private ELadderType m_eLadderType;
        /// <summary>
        /// 匹配开始时间
        /// </summary>
        private int m_nLadderMatchingStartTime;

        /// <summary>
        /// 我是否拿到了自己的小队信息
        /// </summary>
        private bool m_bMySmallTeamInfoBack;
        /// <summary>
        /// 远程的返回协议是否返回了
        /// </summary>
        private bool m_bLanderTeamMatch;


        public RENLABEX.Game.CMoudlePlay MouldPlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// IsLadderMatching fills this through its ref argument, so it only holds a current value
        /// after that call.
        /// </summary>
        public int nLadderMatchingStartTime { get { return m_nLadderMatchingStartTime; } }

        /// <summary>
        /// Cached by LadderCampParamModel on its first non-null read.
        /// </summary>
        private RENLABEX.Game.LanderCampModel m_aLadderCampParamModel;

        /// <summary>
        /// Cached by LadderOpenAndEndTime after its first successful lookup.
        /// </summary>
        private RENLABEX.Game.CActivityInfo m_LadderActivityInfo;

        /// <summary>
        /// -1 means the end time has not been worked out yet. It is filled by
        /// LadderOpenAndEndTime each time it gets a range.
        /// </summary>
        private int m_EndTime = -1;

        /// <summary>
        /// Keeps the last non-empty next-opening text. A call that returns an empty string leaves
        /// the old value in place.
        /// </summary>
        private string m_StartTime = "";

        public System.Action EventUpdateMatchingState;

        public UiLadderCampInfoLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public RENLABEX.Game.LanderCampModel LadderCampParamModel
        {
            get
            {
                if (m_aLadderCampParamModel == null)
                {
                    // The as cast gives null when the pattern is not a LanderCampModel. The field
                    // then stays null, so the lookup runs again on the next read.
                    m_aLadderCampParamModel = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eLadderType) as RENLABEX.Game.LanderCampModel;
                }
                return m_aLadderCampParamModel;
            }
        }

        public RENLABEX.Data.ActivityTimeRange LadderOpenAndEndTime
        {
            get
            {
                if (LadderCampParamModel != null)
                {
                    // The lookup repeats on every call until it returns a non-null activity.
                    if (m_LadderActivityInfo == null)
                    {
                        m_LadderActivityInfo = m_iMoudlePlay.LogicActivity.GetActivityInfo(LadderCampParamModel.ActiveBaseId);
                    }
                    if (m_LadderActivityInfo != null)
                    {
                        string strNextStartTime = "";
                        // GetLadderTime returns the current time range and writes the next opening
                        // text through the ref string.
                        RENLABEX.Data.ActivityTimeRange timeRange = m_LadderActivityInfo.GetLadderTime(ref strNextStartTime);
                        // The end time is worked out again on every call that gets a range.
                        if (timeRange != null)
                        {
                            DateTime endTime = m_LadderActivityInfo.DateTimeParse(timeRange.strEndTime);
                            DateTime startTime = m_LadderActivityInfo.DateTimeParse(timeRange.strOpenTime);
                            // An end that is not after the start is treated as crossing midnight,
                            // so it moves one day on. For example, opening at 22:00 and ending at
                            // 02:00 gives an end of 02:00 on the following day.
                            if (endTime <= startTime)
                            {
                                endTime = endTime.AddDays(1);
                            }
                            m_EndTime = CTools.ConvertDateTimeInt(endTime);
                        }
                        if (!string.IsNullOrEmpty(strNextStartTime))
                        {
                            m_StartTime = strNextStartTime;
                        }
                        // When the range is null, null is returned and m_EndTime keeps its earlier
                        // value.
                        return timeRange;
                    }
                }
                return null;
            }
        }

        public int LadderEndTime
        {
            get { return m_EndTime; }
        }

        public string LadderNextOpenTime
        {
            get { return m_StartTime; }
        }

        public override void Open()
        {
            // Opening while already shown first runs Close. That clears both flags and removes the
            // handlers, so the += lines below do not subscribe twice.
            if (IsShowing == true)
            {
                Close();
            }

            AddNeedResources(const_strLadderCamp, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);

            m_iMoudlePlay.LogicLadder.EventMatchResult += HandleMatchResult;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch += HandleCancelLaderMatch;


            base.Open();
        }

        /// <summary>
        /// Entry point for the window. The parameterless Open is only reached through the two reply
        /// handlers below.
        /// </summary>
        public void Open(ELadderType type)
        {
            m_eLadderType = type;
            // The handler removes itself on its first call, so each Open(type) waits for exactly
            // one reply.
            m_iMoudlePlay.EventRefreshMyDragonGroupMajorInfo += OnMyDragonGroupMajorInfo;
            m_iMoudlePlay.SendMyDragonGroupMajorInfo();
            m_iMoudlePlay.LogicLadder.EventLanderTeamMatchResponse += LanderTeamMatchResponse;
            // The response handler is attached before the request goes out.
            m_iMoudlePlay.LogicLadder.SendClickLanderMatchMsg(type);
        }
        /// <summary>
        /// 远程的协议返回时候时候通知本界面
        /// </summary>
        /// <param name="type"></param>
        private void LanderTeamMatchResponse(ELadderType type)
        {
            m_iMoudlePlay.LogicLadder.EventLanderTeamMatchResponse -= LanderTeamMatchResponse;
            // A response for a different mode closes the window instead of opening it.
            if (m_eLadderType ==type)
            {
                m_bLanderTeamMatch = true;
                // Opens only if the team info has already arrived. Otherwise
                // OnMyDragonGroupMajorInfo opens the window when it comes in.
                if (m_bMySmallTeamInfoBack)
                {
                    Open();
                }
               
            }
            else
            {
                Close();
            }
            
        }
        private void OnMyDragonGroupMajorInfo()
        {
            m_iMoudlePlay.EventRefreshMyDragonGroupMajorInfo -= OnMyDragonGroupMajorInfo;
             m_bMySmallTeamInfoBack = true;
            // Mirrors the check in LanderTeamMatchResponse, so whichever reply comes second
            // performs the open.
            if (m_bLanderTeamMatch)
            {
                Open();
            }
            
        }

        /// <summary>
        /// 正在匹配中当前这个模式
        /// </summary>
        /// <returns></returns>
        public bool IsLadderMatching()
        {
            // Passes the field by ref so the ladder logic can write the match start time into it.
            return m_iMoudlePlay.LogicLadder.IsLadderMatching(m_eLadderType, ref m_nLadderMatchingStartTime);
        }

        public int GetAwardMaxNum()
        {
            // Returns the VIP privilege value only once the ladder config template exists;
            // otherwise it returns 0.
            if (m_iMoudlePlay.LogicLadder.LadderConfigTemplate != null)
            {
                return CTools.GetVipPrivilege().thefort_double;
            }
            return 0;
        }

        public void OnClickItem(RENLABEX.Game.CItemBaseInfo itemInfo)
        {
            m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(itemInfo, null, null, false, true, false, false, true);
        }

        public int[] GetMatchingAward()
        {
            return m_iMoudlePlay.LogicLadder.LadderAward;
        }

        public override void Close()
        {
            // Both flags are cleared so the next Open(type) waits for fresh replies.
            m_bLanderTeamMatch = false;

            m_bMySmallTeamInfoBack = false;

            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.LogicLadder.EventMatchResult -= HandleMatchResult;
                m_iMoudlePlay.LogicLadder.EventCancelLanderMatch -= HandleCancelLaderMatch;
                // Also removed here in case the team-match response never arrived.
                m_iMoudlePlay.LogicLadder.EventLanderTeamMatchResponse -= LanderTeamMatchResponse;
            }
            base.Close();
        }

        private void HandleCancelLaderMatch(SCancelLanderMatchResultMsg603 msg)
        {
            if (EventUpdateMatchingState != null)
            {
                EventUpdateMatchingState();
            }
        }
        private void HandleMatchResult(bool bResult, ELadderType eLadderType, RENLABEX.Game.ELanderTeamType eTeamType)
        {
            // Only a successful match closes the window; a failed result leaves it open.
            if (bResult)
            {

                Close();
            }
        }

        #region 师门跳转

        public void ClickBtnToWindow(RENLABEX.Game.ELanderBtnType btnType)
        {
            m_iMoudlePlay.LogicLadder.ClickBtnToWindow(btnType, m_eLadderType);
        }
        #region 匹配队伍

        /// <summary>
        /// 发送邀请
        /// </summary>
        public void SendInviteMsg()
        {
            // The invite is only sent when the role has small-team info; otherwise the call does
            // nothing.
            if (m_iMoudlePlay.RoleInfo.DragonGroupMajorInfo == null)
            {
                return;
            }
            CDragongroupLadderMemberMsg1400 mgs = new CDragongroupLadderMemberMsg1400();
            RENLABEX.Net.ATPackage.Instance.SendToServer(mgs, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 打开公会
        /// </summary>
        public void JoinTeam()
        {

            // A player outside a union is sent to the union function and shown a notice, and the
            // window stays open.
            if (!m_iMoudlePlay.LogicUnion.InUnion())
            {
                m_iMoudlePlay.OpenFunction(E_UIForType.UI_Union);
                m_iMoudlePlay.ShowNotice(90161169, 0);
                return;
            }
            // After the team-up message is opened, this window closes.
            m_iMoudlePlay.DragonLogic.OpenDragonTeamUpMsg();
            Close();
        }
        #endregion

        #endregion
        public override E_UIForType UIType()
        {
            // Only the 10v10 mode maps to a window type; every other mode returns UI_Null.
            if (m_eLadderType == ELadderType.Ladder_10v10)
            {
                return E_UIForType.Ui_LaddervCamp;
            }
            return E_UIForType.UI_Null;
        }
    }
}
