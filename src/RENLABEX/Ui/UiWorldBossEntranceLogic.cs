/*
 * Drives the world boss entry window: it builds the countdown or next-open text, and it sends
 * challenge, help and reward clicks on to the boss module. Rank data is requested from the server
 * only when the cached history has none for the chosen type. Otherwise, and whenever the boss
 * module reports a rank refresh, EventRefreshWorldBossRank is re-raised to the view. Open
 * subscribes to the module event and Close unsubscribes, and Close also clears the cached
 * activity, next-open text and end time.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWorldBossEntranceLogic : BomberUiLogicBase
    {
        #region

        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/ui_WorldBoss_MainWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossMain_listmodel.prefab";

        public const string const_StrRankAwarkPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        #endregion

        #region 属性

        /// <summary>
        /// Module supplied at construction; every game call here goes through it, so it has to be
        /// set before Open.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public delegate void DelegateRefreshWorldBossRank(E_WorldBossRankType eType);
        /// <summary>
        /// View-side listeners hear about rank refreshes here, whether the rank came from the cache
        /// or the server.
        /// </summary>
        public DelegateRefreshWorldBossRank EventRefreshWorldBossRank;

        #endregion

        #region 成员变量

        /// <summary>
        /// End of the current session in the same seconds unit as the server clock; -1 means no end
        /// time is cached.
        /// </summary>
        private int m_EndTime = -1;
        public int nEndTime { get { return m_EndTime; } }

        public WorldBossHistoryInfo aWorldBossHistorInfo
        {
            get
            {
                return MoudlePlay.LogicWorldBoss.aWorldBossHistorInfo;
            }
        }

        /// <summary>
        /// Both are cached between calls to GetBossShowTimeText and reset on Close, so the activity
        /// is looked up at most once per opening.
        /// </summary>
        CActivityInfo aActityInfo;
        string strNextOpenTime = "";
        #endregion

        #region 构造

        public UiWorldBossEntranceLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 逻辑操作

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);

            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrRankAwarkPath, TUiResourceType.EPanel, false);
            // Paired with the removal in Close. Without it, the module would keep calling this
            // window after it closes.
            MoudlePlay.LogicWorldBoss.EventRefreshWorldBossRank += new CLogicWorldBoss.DelegateRefreshWorldBossRank(RefreshWorldBossRank);
            base.Open();
        }
        // 通过活动得出该副本的开启时间。
        public String GetBossShowTimeText()
        {
            // While a cached end time is still ahead, the countdown text is returned at once. Once
            // the time has passed, the end time is cleared so the activity state is checked again.
            if (m_EndTime != -1)
            {
                int nLeftTime = m_EndTime - (int)MoudlePlay.Master.CurServerTime;
                if (nLeftTime > 0)
                {
                    return CTools.GetTextByStrID(90161388, CTools.Get00_00TimeFormatBySeconds(nLeftTime));
                }
                else
                {
                    m_EndTime = -1;
                }
            }

            if (aActityInfo == null)
            {
                // The activity is looked up lazily from the configured world boss activity id. If
                // it cannot be found, the text is empty.
                aActityInfo = MoudlePlay.LogicActivity.GetActivityInfo(WorldBossConfigData.Get().nWorldBossActivityId);
            }
            if (aActityInfo == null)
            {
                return "";
            }
            // A cached next-open time is returned directly while the activity is still closed;
            // otherwise it is cleared and recomputed below.
            if (!String.IsNullOrEmpty(strNextOpenTime) && !aActityInfo.IsOpen)
            {
                return CTools.GetTextByStrID(90161389, CTools.GetTime00_00byStr(strNextOpenTime));
            }
            strNextOpenTime = "";
            // The method fills strNextOpenTime through ref and returns the current time range,
            // which may be null.
            ActivityTimeRange aTime = aActityInfo.GetLadderTime(ref strNextOpenTime);
            // An end time is computed only while the activity is open and can be entered, and none
            // is cached yet.
            if (aActityInfo.IsOpen && aActityInfo.ActCanEnter && aTime != null && m_EndTime == -1)
            {
                DateTime endDate = aActityInfo.DateTimeParse(aTime.strEndTime, false);
                DateTime openDate = aActityInfo.DateTimeParse(aTime.strOpenTime, false);
                // Handles a session that crosses midnight. Opening at 22:00 and ending at 01:00
                // gives an end before the open, so one day is added and the end falls on the next
                // day.
                if (endDate <= openDate)
                {
                    endDate = endDate.AddDays(1);
                }

                m_EndTime = CTools.ConvertDateTimeInt(endDate);
                int nLeftTime = m_EndTime - (int)MoudlePlay.Master.CurServerTime;
                if (nLeftTime > 0)
                {
                    return CTools.GetTextByStrID(90161388, CTools.Get00_00TimeFormatBySeconds(nLeftTime));
                }
                else
                {
                    // An end time that is already past is dropped, so the method falls through to
                    // the next-open text.
                    m_EndTime = -1;
                }
            }
            if (!String.IsNullOrEmpty(strNextOpenTime))
            {
                return CTools.GetTextByStrID(90161389, CTools.GetTime00_00byStr(strNextOpenTime));
            }

            return "";
        }

        /// <summary>
        /// Clearing the caches makes the next opening fetch fresh activity data. The removal uses a
        /// new delegate for the same method on this instance, which C# treats as equal to the one
        /// added in Open.
        /// </summary>
        public override void Close()
        {
            aActityInfo = null;
            strNextOpenTime = "";
            m_EndTime = -1;
            MoudlePlay.LogicWorldBoss.EventRefreshWorldBossRank -= new CLogicWorldBoss.DelegateRefreshWorldBossRank(RefreshWorldBossRank);
            base.Close();
        }


        #endregion

        #region 按钮事件
        /// <summary>
        /// 点击开始挑战。
        /// </summary>
        public void OnClickChallenge()
        {
            MoudlePlay.LogicWorldBoss.SendEnterWorldBoss();
        }

        /// <summary>
        /// 点击帮助
        /// </summary>
        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.WorldBoss);
        }

        /// <summary>
        /// 点击查看排名奖励。
        /// </summary>
        public void OnClickCheckAwark()
        {
            MoudlePlay.LogicWorldBoss.UiWorldBossRankAwark.Open();
        }
        #endregion

        #region 后台回调

        /// <summary>
        /// 请求排行榜消息。
        /// </summary>
        public void CheckHasRankInfo(E_WorldBossRankType eType)
        {
            // Chooses between a server request and an immediate refresh. Missing history, or a
            // null or empty list for the type, causes a request; a type that matches neither case
            // refreshes straight away.
            WorldBossHistoryInfo aData = aWorldBossHistorInfo;
            bool bIsNull = false;
            if (aData != null)
            {
                switch (eType)
                {
                    case E_WorldBossRankType.Player:
                        if (aData.LtWorldBossPlayerRank == null || aData.LtWorldBossPlayerRank.Count == 0)
                        {
                            bIsNull = true;
                        }
                        break;

                    case E_WorldBossRankType.Union:
                        if (aData.LtWorldBossUnionRank == null || aData.LtWorldBossUnionRank.Count == 0)
                        {
                            bIsNull = true;
                        }
                        break;
                }
            }
            else
            {
                bIsNull = true;
            }
            if (bIsNull)
            {

                SendWorldBossRankInfo(eType);
            }
            else
            {

                RefreshWorldBossRank(eType);
            }
        }

        public void SendWorldBossRankInfo(E_WorldBossRankType eType)
        {
            MoudlePlay.LogicWorldBoss.SendWorldBossRankInfo(eType);
        }

        /// <summary>
        /// Forwards the module's refresh to this window's listeners; with no listeners it does
        /// nothing.
        /// </summary>
        private void RefreshWorldBossRank(E_WorldBossRankType eType)
        {
            if (EventRefreshWorldBossRank != null)
            {
                EventRefreshWorldBossRank(eType);
            }
        }

        #endregion
    }
}
