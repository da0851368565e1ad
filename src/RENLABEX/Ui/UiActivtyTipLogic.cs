/*
 * Drives the activity tip popup. The Open overloads record which activity is shown, its list index
 * and tab, and whether the extra button appears, then load the two prefabs. GetOpenTime turns the
 * activity's schedule data into display text, and OnClickGo performs the activity's first
 * configured jump. OpenSpecifyActivityInfo steps through the current tab's list and raises
 * EventCurSelectActivityInfo so the view can redraw. Close resets every selection field to -1,
 * false or null, and each Open overload closes a window that is already showing before it assigns
 * its own state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiActivtyTipLogic : BomberUiLogicBase
    {
        private const string const_strActiviteTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_CampEntrustWindow/ui_Welfare_CampEntrustWindow.prefab";

        public const string const_strActiviteTipsRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";      // 奖励物品

        private CActivityInfo m_aActivityInfo;
        private CMoudlePlay m_iMoudlePlay;

        public CActivityInfo aActivityInfo { get { return m_aActivityInfo; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        private int m_nCurIndex = -1;   //当前活动列表下标索引
        private int m_nCurBookMark = -1;    //当前Tap
        /// <summary>
        /// Optional callback run at the end of OnClickGo. Only the activity-id Open overload sets
        /// it, and Close clears it.
        /// </summary>
        System.Action EventGoActiveity;

        private bool m_bIsShowBtn;  //是否显示更多按钮
        public delegate void UpdateCurSelectActivityInfo();
        /// <summary>
        /// Raised by OpenSpecifyActivityInfo only when the step lands on a valid list entry.
        /// </summary>
        public UpdateCurSelectActivityInfo EventCurSelectActivityInfo;

        public UiActivtyTipLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public bool IsShowBtn { get { return m_bIsShowBtn; } }
         #region  打开关闭

        public int nCurIndex { get { return m_nCurIndex; } }
        public int nCurBookMark { get { return m_nCurBookMark; } } 

        public override void Open()
        {
            // A window that is already showing is closed before the prefabs are queued again.
            // Close wipes m_aActivityInfo and the other selection fields, which is why the
            // overloads close first and assign afterwards.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strActiviteTipsPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_strActiviteTipsRewardPath, BomberUiLogicBase.TUiResourceType.EPanel, false); 
            base.Open();
        }

        public void Open(int nCurBookMark, CActivityInfo aActivityInfo, int nIndex, bool IsShowBtn = false)
        {
            if (IsShowing)
            {
                Close();
            }
            // The index and tab are kept for IsExistMore and OpenSpecifyActivityInfo, which use
            // them to fetch the tab's list and position within it.
            m_nCurIndex = nIndex;
            m_nCurBookMark = nCurBookMark;
            m_bIsShowBtn = IsShowBtn;
            // This passes true as the button flag, which Open(CActivityInfo, bool) then stores in
            // m_bIsShowBtn.
            Open(aActivityInfo, true);
        }

        public void Open(CActivityInfo aActivityInfo, bool IsShowBtn = false)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aActivityInfo = aActivityInfo;
            m_bIsShowBtn = IsShowBtn;
            Open();
        }

        public void Open(int nActivityId, System.Action eventGoActiveity = null, bool IsShowBtn = false)
        {
            // Looks the id up in the system activity list and opens the first match. If the list
            // is missing or holds no match, nothing opens, but the flag and callback below are
            // still stored.
            if (m_iMoudlePlay.LogicActivity.aSysActivityInfo != null && m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo != null)
            {
                for (int i = 0; i < m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo.Count; i++)
                {
                    if (m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo[i].nActivityId == nActivityId)
                    {
                        Open(m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo[i]);
                        break;
                    }
                }
            }

            // Assigned after the lookup for two reasons: opening an already showing window runs
            // Close, which resets the flag and clears EventGoActiveity, and Open(CActivityInfo)
            // stores its default false.
            m_bIsShowBtn = IsShowBtn;

            EventGoActiveity = eventGoActiveity;
        }

        public override void Close()
        {
            m_nCurIndex = -1;
            m_nCurBookMark = -1;
            m_bIsShowBtn = false;
            EventGoActiveity = null;
            m_aActivityInfo = null;
            base.Close();
        }
 
#endregion

         /// <summary>
         /// True when the tab's list holds an entry after the current index: Count 3 with index 1
         /// gives 3 &gt; 2, true; index 2 gives false. After Close, both index and tab are -1, and
         /// the -1 is what gets cast to the activity type.
         /// </summary>
         public bool IsExistMore()
        {
            List<CActivityInfo> ltData = m_iMoudlePlay.LogicActivity.GetActivityList((E_ActivityType)m_nCurBookMark);
            if (ltData != null && ltData.Count > (m_nCurIndex + 1))
            {
                return true;
            }
            return false;
        }

       
         /// <summary>
        /// 开启时间
        /// </summary>
        /// <returns></returns>
        public string GetOpenTime(CActivityInfo aActivityInfo)
        {
            // Builds three text fragments first. It then picks one text template by comparing the
            // first element of open_date, end_date, week, open_time and end_time with the marker
            // values "1" and 8. Branches are tried in order and the first match wins; null comes
            // back when the activity is null or no branch matches.
            if (aActivityInfo != null)
            {
                string strWeek = null;
                string strTimeRange = null;
                string strDayRange = null;

                // The fragments start as null and grow with +=, which in C# appends to null as if
                // to an empty string. A fragment that is still null afterwards was never filled.
                if (aActivityInfo.aActiveData.week != null && aActivityInfo.aActiveData.week.Length > 0)
                {
                    if (aActivityInfo.aActiveData.week != null)
                    {
                        strWeek += CTools.GetWeekStr(aActivityInfo.aActiveData.week);
                    }
                }

                if(aActivityInfo.aActiveData.OpenTimeRange != null)
                {
                    for (int i = 0; i < aActivityInfo.aActiveData.OpenTimeRange.Count; i++)
                    {
                        string strBeginTime = aActivityInfo.aActiveData.OpenTimeRange[i].strOpenTime;
                        string strEndTime = aActivityInfo.aActiveData.OpenTimeRange[i].strEndTime;
                        // Times longer than five characters keep only their first five, so
                        // "19:00:00" becomes "19:00"; shorter times are used whole.
                        if (strBeginTime.Length > 5 && strEndTime.Length > 5)
                        {
                            strTimeRange += strBeginTime.Remove(5) + "-" + strEndTime.Remove(5) + CTools.GetTextByStrID(90175430);
                        }
                        else
                        {
                            strTimeRange += strBeginTime + "-" + strEndTime + CTools.GetTextByStrID(90175430);
                        }
                    }
                    // Every range is followed by the text for 90175430. Remove(Length - 1) then
                    // cuts only the single final character of the joined string.
                    if (strTimeRange != null)
                    {
                        strTimeRange = strTimeRange.Remove(strTimeRange.Length - 1);
                    }
                }

                if(aActivityInfo.aActiveData.OpenDateRanges != null)
                {
                    for (int i = 0; i < aActivityInfo.aActiveData.OpenDateRanges.Count; i++)
                    {
                        // Date ranges are joined with "、", and the trailing one is cut below, so
                        // two ranges give "a-b、c-d".
                        strDayRange += aActivityInfo.aActiveData.OpenDateRanges[i].strOpenDate + "-" + aActivityInfo.aActiveData.OpenDateRanges[i].strEndDate + "、";
                    }
                    if (strDayRange != null)
                    {
                        strDayRange = strDayRange.Remove(strDayRange.Length - 1);
                    }
                }
                // The first elements of these arrays are read directly from here on. Two branches
                // share the same marker pattern, with week and times all differing from the
                // markers, and only the OpenDateRanges null test separates them. The open-ended
                // date branch builds its day text from the master's CurServerTime followed by the
                // first range's end date.
                if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1" 
                    && aActivityInfo.aActiveData.week[0] == 8 
                    && aActivityInfo.aActiveData.open_time[0] == "1" 
                    && aActivityInfo.aActiveData.end_time[0] == "1")
                {
                    //永久开启
                    return CTools.GetTextByStrID(90100075);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1" 
                    && aActivityInfo.aActiveData.week[0] != 8 
                    && aActivityInfo.aActiveData.open_time[0] == "1" 
                    && aActivityInfo.aActiveData.end_time[0] == "1")
                {
                    //每周X00:00
                    return CTools.GetTextByStrID(90100081).Replace("{week}", CTools.GetWeekStr(aActivityInfo.aActiveData.week));
                }
                else if (aActivityInfo.aActiveData.open_date[0] != "1" 
                    && aActivityInfo.aActiveData.end_date[0] != "1" 
                    && aActivityInfo.aActiveData.week[0] == 8 
                    && aActivityInfo.aActiveData.open_time[0] != "1" 
                    && aActivityInfo.aActiveData.end_time[0] != "1")
                {
                    //5月5日 - 5月20日19:00 - 20:00
                    return CTools.GetTextByStrID(90100090).Replace("{startday-endday}", strDayRange).Replace("{start-end}", strTimeRange);
                }
                    else if (aActivityInfo.aActiveData.open_date[0] != "1"
                    && aActivityInfo.aActiveData.end_date[0] != "1" 
                    && aActivityInfo.aActiveData.week[0] != 8 
                    && aActivityInfo.aActiveData.open_time[0] != "1" 
                    && aActivityInfo.aActiveData.end_time[0] != "1"
                    && aActivityInfo.aActiveData.OpenDateRanges == null)
                {
                    //每周X 19:00-20:00
                    return CTools.GetTextByStrID(90100082).Replace("{week}", strWeek).Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1" 
                    && aActivityInfo.aActiveData.week[0] != 8 
                    && aActivityInfo.aActiveData.open_time[0] != "1" 
                    && aActivityInfo.aActiveData.end_time[0] != "1")
                {
                    //每周X 19:00-20:00
                    return CTools.GetTextByStrID(90100082).Replace("{week}", strWeek).Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1" 
                    && aActivityInfo.aActiveData.week[0] == 8 
                    && aActivityInfo.aActiveData.open_time[0] != "1" 
                    && aActivityInfo.aActiveData.end_time[0] != "1")
                {
                    //19:00-20:00
                    return "{start-end}".Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1" 
                    && aActivityInfo.aActiveData.week[0] == 8 
                    && aActivityInfo.aActiveData.open_time[0] == "1" 
                    && aActivityInfo.aActiveData.end_time[0] != "1")
                {
                    //00:00-20:00开启
                    return CTools.GetTextByStrID(90100076).Replace("{start}", "00:00").Replace("{end}",aActivityInfo.aActiveData.end_time[0]);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1" 
                    && aActivityInfo.aActiveData.end_date[0] == "1"
                    && aActivityInfo.aActiveData.week[0] == 8 
                    && aActivityInfo.aActiveData.open_time[0] != "1" 
                    && aActivityInfo.aActiveData.end_time[0] == "1")
                {
                    // When only the opening time is set, the end is filled with "23:59". The
                    // branch above instead fills a missing start with "00:00", and both use the
                    // raw first time entry rather than the trimmed range.
                    return CTools.GetTextByStrID(90100076).Replace("{start}", aActivityInfo.aActiveData.open_time[0]).Replace("{end}","23:59");
                }
                else if (aActivityInfo.aActiveData.open_date[0] != "1"
                        && aActivityInfo.aActiveData.end_date[0] != "1"
                        && aActivityInfo.aActiveData.week[0] != 8
                        && aActivityInfo.aActiveData.open_time[0] != "1"
                        && aActivityInfo.aActiveData.end_time[0] != "1"
                        && aActivityInfo.aActiveData.OpenDateRanges != null)
                {
                    //5月5日 - 5月20日 每周X 19:00-20:00开启
                     return CTools.GetTextByStrID(90100083).Replace("{startday-endday}", strDayRange).Replace("{week}", strWeek).Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] == "1"
                       && aActivityInfo.aActiveData.end_date[0] != "1"
                       && aActivityInfo.aActiveData.week[0] != 8
                       && aActivityInfo.aActiveData.open_time[0] != "1"
                       && aActivityInfo.aActiveData.end_time[0] != "1"
                       && aActivityInfo.aActiveData.OpenDateRanges != null)
                {
                    //5月5日 - 活动结束 每周X 19:00-20:00开启
                    return CTools.GetTextByStrID(90100083).Replace("{startday-endday}",m_iMoudlePlay.Master.CurServerTime + aActivityInfo.aActiveData.OpenDateRanges[0].strEndDate).Replace("{week}", strWeek).Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] != "1"
                       && aActivityInfo.aActiveData.end_date[0] == "1"
                       && aActivityInfo.aActiveData.week[0] != 8
                       && aActivityInfo.aActiveData.open_time[0] != "1"
                       && aActivityInfo.aActiveData.end_time[0] != "1"
                       && aActivityInfo.aActiveData.OpenDateRanges != null)
                {
                    //5月5日 - 永久开启 每周X 19:00-20:00开启
                    return CTools.GetTextByStrID(90100084).Replace("{startday}", aActivityInfo.aActiveData.OpenDateRanges[0].strOpenDate).Replace("{week}", strWeek).Replace("{start-end}", strTimeRange);
                }
                else if (aActivityInfo.aActiveData.open_date[0] != "1"
                        && aActivityInfo.aActiveData.end_date[0] != "1"
                        && aActivityInfo.aActiveData.week[0] != 8
                        && aActivityInfo.aActiveData.open_time[0] == "1"
                        && aActivityInfo.aActiveData.end_time[0] == "1"
                        && aActivityInfo.aActiveData.OpenDateRanges != null)
                {
                    //5月5日 - 永久开启 每周X 开启
                    return CTools.GetTextByStrID(90100087).Replace("{startday}", aActivityInfo.aActiveData.OpenDateRanges[0].strOpenDate).Replace("{week}", strWeek);
                }
            }
            // Reached when the activity is null or none of the patterns match.
            return null;
        }
       
        /// <summary>
        /// 立即前往按钮事件
        /// </summary>
        public void OnClickGo(CActivityInfo aActivityInfo)
        {
            if (m_iMoudlePlay != null)
            {
                // Stores the clicked activity as the current one, because IsAnswer and the FindNPC
                // branch of SetActivityJump read m_aActivityInfo rather than a parameter.
                m_aActivityInfo = aActivityInfo;
                // Activities with function_id 26 need IsAnswer to pass. Otherwise a notice is
                // shown and the method returns before the jump and before EventGoActiveity runs.
                if (m_aActivityInfo.aActiveData.function_id == 26)
                {
                    if (!IsAnswer())
                    {
                        m_iMoudlePlay.ShowNotice(90100173);
                        return;
                    }

                }
               SetActivityJump(aActivityInfo.aActiveData);
            }

            // Runs after the jump, and also when m_iMoudlePlay is null and no jump took place.
            if(EventGoActiveity != null)
            {
                EventGoActiveity();
            }
        }

        public void CloseTipAndParent()
        {
            if (m_iMoudlePlay.UIActivityLogic.IsShowing)
            {
                m_iMoudlePlay.UIActivityLogic.Close();
            }

            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }
        /// <summary>
        /// True when the stored activity can be entered now or its data reports no time limit;
        /// false when no activity is stored.
        /// </summary>
        bool IsAnswer()
        {
            if (m_aActivityInfo!=null)
            {
                if (m_aActivityInfo.ActCanEnter || m_aActivityInfo.aActiveData.ActivityTimeNoLimit())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 设置跳转事件
        /// </summary>
        /// <param name="aActiviteData"></param>
        private void SetActivityJump(ActiveBaseData aActiviteData)
        {
            // Only the first close jump is used. Missing data, an empty array or a null first
            // entry do nothing.
            if (aActiviteData != null && aActiviteData.arrCloseJumps != null && aActiviteData.arrCloseJumps.Length>0)
            {
                closeJump aJump = aActiviteData.arrCloseJumps[0];
                if (aJump != null)
                {
                    // nJumpIndex picks the action, and the meaning of nPara1 through nPara4Pos
                    // depends on it. A value that matches no case does nothing.
                    E_ActivityBtnType JumpIndex = (E_ActivityBtnType)aJump.nJumpIndex;
                    switch (JumpIndex)
                    {
                        case E_ActivityBtnType.PageFunction:
                            // nPara1 of 9999 is handled here instead of being opened as a UI type.
                            // When the world template's wb_fengshui is above the role's
                            // FengShuiLevel, TransmitCanDigTreasureMapID(false) is called;
                            // otherwise the quick-use panel opens.
                            if (aJump.nPara1 == 9999)
                            {
                                if (MoudlePlay.World.DatWorldTemplate.wb_fengshui > MoudlePlay.RoleInfo.FengShuiLevel)
                                {
                                    MoudlePlay.ItemLogic.TransmitCanDigTreasureMapID(false);
                                }
                                else
                                {
                                    m_iMoudlePlay.LogicActivity.OpenQuickUse();
                                }
                            }
                            else
                            {
                                // Any other nPara1 is cast to the UI type and opened with nPara2
                                // and nPara3Pos.
                                m_iMoudlePlay.OpenUiForType((E_UIForType)aJump.nPara1, aJump.nPara2, aJump.nPara3Pos, "", true);
                            }
    
                            break;
                        case E_ActivityBtnType.FindNPC:
                            // This case reads function_id from the stored activity. NPC 32000011
                            // combined with function_id 30 uses union path finding with nPara2;
                            // every other case builds an NPC path from nPara1 and nPara2.
                            if (aJump.nPara1 == 32000011 && aActivityInfo.aActiveData.function_id == 30)
                            {
                                m_iMoudlePlay.LogicUnion.FindPathInUnion(aJump.nPara2);
                            }
                            else
                            {
                                CNpcFindPath aNPCFP = new CNpcFindPath(aJump.nPara1, E_FindPathLevel.User, aJump.nPara2, 0);
                                // The target is recorded on LogicActivity before the controller
                                // receives the path request.
                                m_iMoudlePlay.LogicActivity.NpcId = aJump.nPara2;
                                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aNPCFP);
                            }

                            break;
                        case E_ActivityBtnType.FindPosition:
                            // The destination is built from nPara2, nPara3Pos and nPara4Pos, while
                            // nPara1 goes to the path object as its first argument.
                            Vector3 posGo = new Vector3(aJump.nPara2, aJump.nPara3Pos, aJump.nPara4Pos);
                            CSPFindPath aSPFP = new CSPFindPath(aJump.nPara1, E_FindPathLevel.User, posGo);
                            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aSPFP);
                            break;
                        case E_ActivityBtnType.FindMap:
                            MoudlePlay.DemontowerLogic.CheckShowTips(m_iMoudlePlay.LogicActivity.GetMapIdBySelfLevel());
                            // The transmit message is sent only when the loading callback reports
                            // true. The map id is looked up again at that moment, so it follows
                            // the level at the end of loading.
                            MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, (bool bEndLoad) =>
                            {
                                if (bEndLoad)
                                {
                                    m_iMoudlePlay.SendTransmitToWorldMsg(m_iMoudlePlay.LogicActivity.GetMapIdBySelfLevel());
                                }
                            });
                            break;
                        case E_ActivityBtnType.OpenUnionOrder:
                            // Outside a union, a notice is shown and the method returns without
                            // requesting the order state.
                            if (!m_iMoudlePlay.LogicUnion.InUnion())
                            {
                                m_iMoudlePlay.ShowNotice(90094677);
                                return;
                            }
                            m_iMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderCurStateInfo();
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///  打开指定某活动信息
        /// </summary>
        public void OpenSpecifyActivityInfo(bool IsLeft)
        {
            // The index is changed before the bounds check, so it can go to -1 or past the end.
            // Only an index from zero up to below Count selects an entry.
            if (IsLeft)
            {
                m_nCurIndex--;
            }
            else
            {
                m_nCurIndex++;
            }
            List<CActivityInfo> ltData = m_iMoudlePlay.LogicActivity.GetActivityList((E_ActivityType)m_nCurBookMark);
            // Example: index 0 and a left step give -1, so nothing is selected and m_aActivityInfo
            // keeps its old value. A right step then returns to 0 and selects that entry again.
            if (ltData != null && m_nCurIndex >= 0 && ltData.Count > m_nCurIndex)
            {
                m_aActivityInfo = ltData[m_nCurIndex];

                if (EventCurSelectActivityInfo != null)
                {
                    EventCurSelectActivityInfo();
                }
            }
        }
    }
}
