/*
 * Runs the 1v1 arena window. Open queues two prefabs, subscribes three handlers to the solo war
 * logic, requests the player's fight info and resets the match state to CanMatch before the base
 * open. Close clears the cached times and activity info, removes the same handlers and releases
 * the main info. The handlers only pass events on to the public Action fields the view sets.
 * LadderOpenAndEndTime resolves the ladder time range of one activity and caches its end time and
 * next opening text. The return button and its confirm box use the match state to decide whether
 * leaving needs a match exit request.
 */
using System;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using message;
using LiteExtra;

#region using
#endregion

/// <summary>
/// UiSoloWarLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class UiSoloWarLogic : BomberUiLogicBase
    {

        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/ui_1V1_ArenaWindow.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
        #endregion

        //逻辑相关
        #region Logic define
        /// <summary>
        /// Logic包装
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Activity whose ladder times LadderOpenAndEndTime reads.
        /// </summary>
        private const int activeID = 94000058;
        /// <summary>
        /// End time as converted by CTools.ConvertDateTimeInt. The value -1 marks it as not yet
        /// computed; the multi-range branch checks for that value, and Close resets it.
        /// </summary>
        private long m_EndTime = -1;
        /// <summary>
        /// Next opening text from the activity. Close sets it to null, so NextOpenTime can be null
        /// after a close until it is computed again.
        /// </summary>
        private string m_StartTime = string.Empty;

        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Looked up once from the activity logic and reused until Close clears it.
        /// </summary>
        private CActivityInfo m_LadderActivityInfo;
	    #endregion

        //构造析构
        #region constructed function
        /// <summary>
        /// 构造函数
        /// </summary>
        public UiSoloWarLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public long EndTime { get { return m_EndTime; } }
        public string NextOpenTime { get { return m_StartTime; } }

        /// <summary>
        /// Returns the selected time range, or null in two cases: the module or activity logic is
        /// missing, or a single-range activity is outside its window. Reading it also updates
        /// EndTime and NextOpenTime.
        /// </summary>
        public ActivityTimeRange LadderOpenAndEndTime
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.LogicActivity != null)
                {
                    if (m_LadderActivityInfo == null)
                    {
                        m_LadderActivityInfo = m_iMoudlePlay.LogicActivity.GetActivityInfo(activeID);
                    }

                    if (m_LadderActivityInfo != null)
                    {
                        string strNextOpenTime = "";
                        ActivityTimeRange theSelectData = m_LadderActivityInfo.GetLadderTime(ref strNextOpenTime);
                        // With exactly one open range, the range is checked against the server
                        // time and returned only while it is open. With any other count, the
                        // selected range is returned whatever the time.
                        if (m_LadderActivityInfo.aActiveData.OpenTimeRange.Count == 1)
                        {
                            ActivityTimeRange data = new ActivityTimeRange();
                            if (m_LadderActivityInfo.aActiveData.OpenTimeRange.Count == 1)

                            {
                                DateTime EndTime = m_LadderActivityInfo.DateTimeParse(theSelectData.strEndTime, false);
                                DateTime OpenTime = m_LadderActivityInfo.DateTimeParse(theSelectData.strOpenTime, false);
                                DateTime now = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
                                if (!string.IsNullOrEmpty(strNextOpenTime))
                                {
                                    m_StartTime = strNextOpenTime;
                                }


                                // An end that is not after the open marks a range crossing
                                // midnight. Example: open parsed as 22:00 and end as 02:00 of the
                                // same day. At 01:00, now is before the end, so the open moves
                                // back a day to 22:00 the day before, and now falls inside. At
                                // 23:00, the end moves forward to 02:00 the next day, and now
                                // falls inside again.
                                if (EndTime <= OpenTime)
                                {
                                    if (now < EndTime)
                                    {
                                        OpenTime = OpenTime.AddDays(-1);
                                    }
                                    else
                                    {
                                        EndTime = EndTime.AddDays(1);
                                    }
                                }

                                // Outside the window the code falls through to return null,
                                // leaving m_EndTime unchanged.
                                if (now < EndTime && now >= OpenTime)
                                {
                                    m_EndTime = CTools.ConvertDateTimeInt(EndTime);
                                    return theSelectData;
                                }
                            }
                        }
                        else
                        {
                            // The end is computed only while it is still -1, so after the first
                            // read the cached value stays until Close. A null theSelectData skips
                            // this and is returned as null.
                            if (theSelectData != null && m_EndTime == -1)
                            {
                                DateTime EndTime = m_LadderActivityInfo.DateTimeParse(theSelectData.strEndTime, false);
                                DateTime OpenTime = m_LadderActivityInfo.DateTimeParse(theSelectData.strOpenTime, false);
                                if (EndTime <= OpenTime)
                                {
                                    // In this branch a range crossing midnight always pushes the
                                    // end to the next day, without comparing against the current
                                    // time.
                                    EndTime = EndTime.AddDays(1);
                                }

                                m_EndTime = CTools.ConvertDateTimeInt(EndTime);
                            }

                            if (!string.IsNullOrEmpty(strNextOpenTime))
                            {
                                m_StartTime = strNextOpenTime;
                            }

                            return theSelectData;

                        }
                    }
                }

                return null;
            }
        }

        public ESoloWar1V1State CurMatchState
        {
            get
            {
                return MoudlePlay.LogicSoloWar.GetCurState();
            }
        }
        #endregion

        #region override function
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            //添加骨架资源
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);

            // Added with += only. A showing window is closed just above, which removes these
            // handlers, so each one stays subscribed once.
            m_iMoudlePlay.LogicSoloWar.EventMatchStateRefresh += RefreshStateResult;

            MoudlePlay.LogicSoloWar.EventSoloWarMatchedRefresh += HandMatchedBattle;

            MoudlePlay.LogicSoloWar.EventSoloWarGetAchieventRefresh += HandleRefreshAchieventReward;

            // Sent before base.Open; the window does not wait for the reply.
            MoudlePlay.LogicSoloWar.SendCMyDragonPeakFightInfoMsg2535();

            // The state is reset to CanMatch on every open, whatever state the solo war logic held
            // before.
            SetCurMatchState(ESoloWar1V1State.CanMatch);

            //调用Open函数
            base.Open();

        }

        public override void Close()
        {
            m_EndTime = -1;
            m_StartTime = null;
            m_LadderActivityInfo = null;

            m_iMoudlePlay.LogicSoloWar.EventMatchStateRefresh -= RefreshStateResult;
            
            MoudlePlay.LogicSoloWar.EventSoloWarMatchedRefresh -= HandMatchedBattle;

            MoudlePlay.LogicSoloWar.EventSoloWarGetAchieventRefresh -= HandleRefreshAchieventReward;

            // The main info is released after the handlers are removed and before the base close.
            MoudlePlay.LogicSoloWar.SoloWarMianInfo.Relese();

            //调用Close函数
            base.Close();
        }
        #endregion


        #region Event
        void HandleCancelLaderMatch(SCancelLanderMatchResultMsg603 msg)
        {

            if (EventUpdateMatchingState != null)
            {
                EventUpdateMatchingState();
            }
        }

        void HandMatchedBattle()
        {
            if (EventRefreshOtherRole != null)
            {
                EventRefreshOtherRole();
            }
        }

        void HandleRefreshAchieventReward()
        {
            if (EventRefreshAchievent != null)
            {
                // Passes the join and win achievement entries as they are when the event fires.
                EventRefreshAchievent(MoudlePlay.LogicSoloWar.SoloWarMianInfo.JoinAchievent, MoudlePlay.LogicSoloWar.SoloWarMianInfo.AddWinAchievent);
            }
        }

        void RefreshStateResult()
        {
            if (EventRefreshState != null)
            {
                EventRefreshState();
            }
        }


        #endregion

        #region logical function
        /// <summary>
        /// In the CanMatch state leaving closes at once; any other state asks for confirmation
        /// first.
        /// </summary>
        public void OnClickRetrun()
        {
            if (CurMatchState == ESoloWar1V1State.CanMatch)
            {
                Close();
            }
            else
            {
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(90176003, ClickMessageBoxOK, "");
            }
        }

        /// <summary>
        /// Runs on confirm and checks the state again, since it may have changed while the box was
        /// open. Matching sends the exit request, then closes. Matched closes only once
        /// StateUseTime is earlier than the server time in milliseconds. Any other state leaves the
        /// window open.
        /// </summary>
        void ClickMessageBoxOK()
        {
            if (CurMatchState == ESoloWar1V1State.Matching)
            {
                MoudlePlay.LogicSoloWar.SendCExitPVPLanderMatchMsg2541();
                Close();
            }
            else if (CurMatchState == ESoloWar1V1State.Matched && MoudlePlay.LogicSoloWar.StateUseTime < CGameMaster.Instance.CurServerTimeMS)
            {
                Close();
            }
        }

        /// <summary>
        /// The state is stored in the solo war logic, not here, and CurMatchState reads it back
        /// from there.
        /// </summary>
        public void SetCurMatchState(ESoloWar1V1State state)
        {
            MoudlePlay.LogicSoloWar.SetCurState(state);
        }

        public void OnClickItem(CItemBaseInfo itemInfo)
        {
            m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(itemInfo,null,null,false,true,false,false,true);
        }

        public void HandleRefreshWnd()
        {
            if (EventWndRefresh != null)
            {
                EventWndRefresh();
            }
        }

        public void OpenRankUI()
        {
            MoudlePlay.LogicSoloWar.UiSoloWarRankLogic.Open();
        }

        public void OpenBattleRecordUI()
        {
            MoudlePlay.LogicSoloWar.UiSoloWarBattleRecordLogic.Open();
        }

        public void OpenRewardWndUI()
        {
            MoudlePlay.LogicSoloWar.UiSoloWarRewardWndLogic.Open();
        }

        public void OpenHelpTip()
        {
            m_iMoudlePlay.UICommonExplainLogic.Open(95000157);//1v1帮助
        }

        public void SendCStartPVPMatchMsg2537()
        {
            m_iMoudlePlay.LogicSoloWar.SendCStartPVPMatchMsg2537();
        }


        /// <summary>
        /// Set by the view; each handler above checks for null before calling.
        /// </summary>
        public Action EventRefreshOtherRole;
        public Action EventRefreshState;
        public Action EventWndRefresh;
        public Action EventUpdateMatchingState;
        public Action<CSoloWarAchieventInfo, CSoloWarAchieventInfo> EventRefreshAchievent;
        #endregion
    }
}
