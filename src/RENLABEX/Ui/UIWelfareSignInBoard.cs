/*
 * Drives the monthly sign-in tab of the welfare window. Init fetches the day list from the logic,
 * sizes a recycling list control whose SetupObjs fills one row per day, fills the progress bar
 * with cumulative-reward markers and writes today's calendar from server time. Clicking a row asks
 * the logic to sign in, and the sign-in success event re-reads the days and redraws the list and
 * bar without moving the scroll. m_aSignDays is shared by Init, SetupObjs and SignInSuccess.
 * Release unhooks both events and frees the markers and list cells.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 签到界面
    /// </summary>
    public class UIWelfareSignInBoard : UiWelfareBoardBase
    {
        [SerializeField]
        [Tooltip("一行描述")]
        private UILabel m_uiTitleLabel;

        [SerializeField]
        [Tooltip("签到list ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("签到 ListControl")]
        public RENLABEXListControl m_aListControl;

        [SerializeField]
        [Tooltip("进度条")]
        public UIProgressBar m_uiProgressBar;

        [SerializeField]
        [Tooltip("月份")]
        public UILabel m_uiCalendarMonth;

        [SerializeField]
        [Tooltip("星期")]
        public UILabel m_uiCalendarWeek;

        [SerializeField]
        [Tooltip("几号")]
        public UILabel m_uiCalendarDay;

        [SerializeField]
        [Tooltip("农历")]
        public UILabel m_uiChineseCalendar;

        [SerializeField]
        [Tooltip("今日相宜")]
        public UILabel[] m_uiCalendarGoods;

        [SerializeField]
        [Tooltip("累计天数")]
        public UILabel m_uiAccumulativeDay;

        /// <summary>
        /// Passed unchanged to every sign-day row through SetupItemInfo; how the values are applied
        /// is up to the row panel.
        /// </summary>
        [SerializeField]
        [Tooltip("需要移动Y轴大小")]
        private List<int> m_aNeedMovePositionY;

        /// <summary>
        /// Day entries in the order SignDayDetails returns them; list cell n shows entry n.
        /// </summary>
        private List<RENLABEX.Game.SignDayInfo> m_aSignDays;
        private List<UiWelfareWindowSignlistPanel> m_ltSignItems;
        /// <summary>
        /// Reward markers spawned under the progress bar; this board owns them and frees them in
        /// ClearMonthAwardItems.
        /// </summary>
        private List<UiWelfareMonthAwardPanel> m_MonthAwardItemListPanel;
        public override void Init(UiWelfareLogic iLogic,  E_WelfareEnmu type)
        {   
            base.Init(iLogic, type);

            // Gives the list control the scroll view it positions and recycles cells against,
            // before SetupSignPanel first refreshes it.
            if (m_aListControl != null)
            {
                m_aListControl.m_uiScrollView = m_uiScrollView;
            }

            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.gameObject.SetActive(true);
                m_uiTitleLabel.text = CTools.GetTextByStrID(90100043);
            }
            if(m_aSignDays != null)m_aSignDays.Clear();
            // SetupObjs, hooked in SetupSignPanel, indexes m_aSignDays, so the list is assigned
            // before the panel is sized from its Count.
            m_aSignDays = m_iLogic.SignDayDetails();
            SetupSignPanel(m_aSignDays.Count, true);
            // SetupAccumulativeInfo and SetupCalendarInfo both write the same signed-day count
            // into m_uiAccumulativeDay.
            SetupAccumulativeInfo();
            SetupCalendarInfo();
            
            // These two are added without a prior remove, so a second Init without Release
            // subscribes twice.
            m_iLogic.MoudlePlay.LogicWelfare.EventSignInSuccess += this.SignInSuccess;

            m_iLogic.MoudlePlay.LogicWelfare.EventGetTotalSignAwardSuccess += this.ReceiveWelfSuccess;

            
            if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState != null
                && m_uiScrollView != null
                && m_aListControl != null)
            {
                // Scrolls to the last signed day; with zero sign-ins this asks for index -1.
                var newIndex = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays;
                m_aListControl.GotoIndex(newIndex-1);
            }
        }

        private void SetupCalendarInfo()
        {
            // The calendar fields follow the server time cast to int, not the device clock.
            System.DateTime temp = CTools.ConvertIntDateTime((int)RENLABEX.Game.CGameMaster.Instance.CurServerTime);
            if (m_uiCalendarMonth != null)
            {
                m_uiCalendarMonth.text = CTools.GetCurrentMonthForChinese(temp);
            }
            if (m_uiCalendarWeek != null)
            {
                m_uiCalendarWeek.text = CTools.GetCurrentDayOfWeek(temp);
            }
            if (m_uiCalendarDay != null)
            {
                m_uiCalendarDay.text = temp.Day.ToString();
            }
            if (m_uiChineseCalendar != null)
            {
                m_uiChineseCalendar.text = CTools.GetChineseDateTime(temp);
            }

            if (m_uiCalendarGoods != null && m_iLogic.MoudlePlay.LogicWelfare.WelfareState != null && m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CalendarGoodIds != null)
            {
                List<int> tempList = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CalendarGoodIds;
                // Indexes m_uiCalendarGoods by the server list, so the list must have no more ids
                // than there are labels.
                for (int i = 0; i < tempList.Count; i++)
                {
                    m_uiCalendarGoods[i].text = CTools.GetTextByStrID(tempList[i]);
                }
            }
            if(m_uiAccumulativeDay != null && m_iLogic.MoudlePlay.LogicWelfare.WelfareState != null)
            {
                // Guarded for a null WelfareState, like the goods block above.
                m_uiAccumulativeDay.text = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays.ToString();
            }
        }

        /// <summary>
        /// resetPos is true on the first build from Init and false after a sign-in, so only the
        /// first build moves the list back to its start.
        /// </summary>
        public void SetupSignPanel(int signListCount, bool resetPos)
        {
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = this.SetupObjs;
                m_aListControl.RefreshCellCount(signListCount, resetPos, true);
                m_aListControl.Refresh(resetPos);
            }
        }
        
        /// <summary>
        /// Called by the list control for each visible index; uses the board's own UiLogic for the
        /// row, while events and sign-in go through m_iLogic.
        /// </summary>
        private GameObject SetupObjs(int nindex)
        {
             GameObject obj = null;
            if(m_aListControl != null)
            {
                if(m_aListControl.CellQueue.Count > 0)
                {
                    obj = m_aListControl.CellQueue.Dequeue();
                }
                // A queued cell is reused first; only an empty queue loads a new row prefab under
                // the list control's transform.
                if (obj == null)
                {
                    obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_signlistModel.prefab", m_aListControl.transform);
                }
                if (obj != null)
                {
                    UiWelfareWindowSignlistPanel temp = obj.GetComponent<UiWelfareWindowSignlistPanel>();
                    if (temp == null)
                    {
                        // A cell without the row component is removed and null is returned, so no
                        // broken row is shown.
                        UiLogic.RemovePanel(obj);
                        return null;
                    }
                    temp.UiLogic = UiLogic;
                    
                    temp.Init();
                    // The click handler is set again on every reuse, so recycled cells always
                    // route clicks to this board.
                    temp.EventOnItemClick = this.OnClickSignItem;
                    // nindex must be below m_aSignDays.Count, the cell count given to
                    // RefreshCellCount.
                    temp.SetupItemInfo(m_aSignDays[nindex], m_aNeedMovePositionY);
                }
            }
            return obj;
         
        }

        /// <summary>
        /// Sets the progress bar to signed days over days in month, then rebuilds the reward
        /// markers. With 15 of 30 days signed the value is 0.5.
        /// </summary>
        public void SetupAccumulativeInfo()
        {
            // With no welfare state the count, bar and markers keep whatever they showed before.
            if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState == null)
            {
                return;
            }
            if (m_uiAccumulativeDay != null)
            {
                m_uiAccumulativeDay.text = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays.ToString();
            }

            // m_uiProgressBar is dereferenced only after the null check.
            if (m_uiProgressBar != null)
            {
                // The float cast keeps the division from truncating: 15 of 30 days gives 0.5,
                // where integer division would give 0.
                m_uiProgressBar.value = (float)m_iLogic.MoudlePlay.LogicWelfare.WelfareState.CurrentMonthSignDays / m_iLogic.MoudlePlay.LogicWelfare.DaysInMonth();
                // Old markers are released first so redraws after each sign-in do not stack
                // copies.
                ClearMonthAwardItems();
                if (m_MonthAwardItemListPanel == null)
                {
                    m_MonthAwardItemListPanel = new List<UiWelfareMonthAwardPanel>();
                }
                // One marker is spawned per cumulative-sign reward entry; an empty list leaves the
                // bar with no markers.
                List<MonthCumulativeSignInfo> tempList = m_iLogic.MonthCumulativeSign();
                for (int i = 0; i < tempList.Count; i++)
                {
                    GameObject obj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_progressbarThumb.prefab", m_uiProgressBar.gameObject.transform);

                    if (obj != null)
                    {
                        // The component is used without a null check, so the thumb prefab must
                        // carry UiWelfareMonthAwardPanel.
                        UiWelfareMonthAwardPanel temp = obj.GetComponent<UiWelfareMonthAwardPanel>();
                        temp.UiLogic = this.UiLogic;
                        // The position is set before Init and SetupData, using the foreground
                        // widget width, so markers follow the bar's drawn length.
                        obj.transform.localPosition = GetMonthCumulativePos(m_uiProgressBar.foregroundWidget.width, m_iLogic.MoudlePlay.LogicWelfare.DaysInMonth(), tempList[i].Award.SignDays);
                        temp.Init();
                        temp.SetupData(tempList[i]);
                        m_MonthAwardItemListPanel.Add(temp);
                    }
                }
            }

        }

        /// <summary>
        /// Places a marker proportional to its day count: a 300-wide bar, 30 days and a day-10
        /// reward gives x = 100.
        /// </summary>
        private Vector3 GetMonthCumulativePos(float widget, int days, int currentDay)
        {
            // widget is a float, so the division is not truncated: a 300-wide bar, 31 days and a
            // day-7 reward give x ≈ 67.7; y and z stay 0.
            return new Vector3(widget / days * currentDay, 0, 0);
        }

        private void OnClickSignItem(RENLABEX.Game.SignDayInfo itemInfo)
        {
            // Nothing is redrawn here; the list and bar update only when EventSignInSuccess calls
            // SignInSuccess.
            m_iLogic.WelfareSignIn(itemInfo.SignState, itemInfo.DayOfMonth);
        }

        /// <summary>
        /// Refreshes without resetting the scroll position so the list stays where the player left
        /// it.
        /// </summary>
        private void SignInSuccess()
		{
            // Uses the same re-fetch order as Init, so the cells that SetupSignPanel redraws read
            // the fresh day entries.
            if(m_aSignDays != null)m_aSignDays.Clear();
            m_aSignDays = m_iLogic.SignDayDetails();
			SetupSignPanel(m_aSignDays.Count, false);
			SetupAccumulativeInfo();
		}

        /// <summary>
        /// Subscribed but does nothing; claiming a total-sign award redraws nothing here.
        /// </summary>
        private void ReceiveWelfSuccess(int id)
        {

        }

        private void ClearMonthAwardItems()
        {
            if (m_MonthAwardItemListPanel == null)
            {
                return;
            }
            // Each marker's Release runs before its GameObject is removed through the logic, and
            // the list is emptied afterwards so the next rebuild starts from zero.
            for (int i = 0; i < m_MonthAwardItemListPanel.Count; i++)
            {
                m_MonthAwardItemListPanel[i].Release();
                m_iLogic.RemovePanel(m_MonthAwardItemListPanel[i].gameObject);
            }
            m_MonthAwardItemListPanel.Clear();
        }

        private void ReleaseSignItemsList()
        {
            ToolsForUI.ClearPanelList(ref m_ltSignItems, m_iLogic);
        }

        public override void Release()
        {
            ReleaseSignItemsList();
            ClearMonthAwardItems();

            // Removing both handlers stops sign-in events from redrawing a board that is being
            // torn down.
            m_iLogic.MoudlePlay.LogicWelfare.EventSignInSuccess -= this.SignInSuccess;
            m_iLogic.MoudlePlay.LogicWelfare.EventGetTotalSignAwardSuccess -= this.ReceiveWelfSuccess;
            
            if (m_aListControl != null)
            {
                // The list control hands each of its cells to OnReleaseSignItemPanel.
                m_aListControl.Release(this.OnReleaseSignItemPanel);
            }
            // m_aSignDays is assumed set by Init; Release without Init throws here.
            m_aSignDays.Clear();
        }

        /// <summary>
        /// Releases the row component when there is one, but removes the GameObject through the
        /// logic in either case, so a cell without the component is still removed.
        /// </summary>
        private void OnReleaseSignItemPanel(GameObject go)
        {
            UiWelfareWindowSignlistPanel welfPanel = go.GetComponent<UiWelfareWindowSignlistPanel>();
            if (welfPanel != null)
            {
                welfPanel.Release();
            }
            m_iLogic.RemovePanel(go);
        }
 

    }
}
