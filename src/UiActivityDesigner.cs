/*
 * Runs an activity window that has a column of tab toggles, one per activity type, and shows one
 * content panel for the selected tab. Init takes the logic object, subscribes to its reward and
 * preheat events and passes the logic to each sub-panel. ShowFinished wires the tab clicks,
 * decides which tabs are visible from each type's activity list and the preheat entries, and then
 * selects the type the logic currently holds. A tab click turns the toggle's index into a type and
 * switches panels through SetSelectOne. The last selected type is stored so that a repeat
 * selection does nothing. The week calendar panel is built from a prefab the first time it is
 * needed and is removed in Release.
 */
using RENLABEX.Ui;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

public class UiActivityDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    [SerializeField]
    [Tooltip("活动列表tab")]
    UiActivityTabPanel m_uiActivityHasRewardPanel;

    [SerializeField]
    [Tooltip("活动无阅历值")]
    UiActivityTabPanel m_uiActivityNoRewardPanel;

    [SerializeField]
    [Tooltip("活动页签toggle组")]
    List<UIToggle> m_arrActivityToggle = new List<UIToggle>();

    [SerializeField]
    [Tooltip("预热panel")]
    UiActivityUpdatePreheatPanel m_uiActivityUpdatePreheatPanel;

    [SerializeField]
    [Tooltip("预热页签1 normal")]
    UILabel m_uiPreheatNormalLabel1;

    [SerializeField]
    [Tooltip("预热页签1 select")]
    UILabel m_uiPreheatSelectLabel1;

    [SerializeField]
    [Tooltip("预热页签2 normal")]
    UILabel m_uiPreheatNormalLabel2;

    [SerializeField]
    [Tooltip("预热页签2 select")]
    UILabel m_uiPreheatSelectLabel2;

    [SerializeField]
    [Tooltip("关闭按钮")]
    Transform m_traCloseCollider;

    [SerializeField]
    [Tooltip("周历panel挂点")]
    Transform thePos_Center;

    [SerializeField]
    [Tooltip("开关uiTabel")]
    UITable theTable;

    /// <summary>
    /// Not serialized. It stays null until the WeekCalendar tab is first selected, when
    /// GetTheWeekCalendarPanel builds it.
    /// </summary>
    UiActivityCalendarPanel m_uiActivityCalenderPanel;
    UiActivityLogic m_aActivityLogic;
    /// <summary>
    /// The type shown last. SetSelectOne returns early while a request matches it, so the panels
    /// are not rebuilt when the same tab is chosen again.
    /// </summary>
    RENLABEX.Game.E_ActivityType m_ePreActivityType;

    public override void Init()
    {
        base.Init();
        if (UiLogic != null)
        {
            // If UiLogic is null, m_aActivityLogic stays null, and the sub-panels below then
            // receive a null logic.
            m_aActivityLogic = (UiActivityLogic)UiLogic;
            m_aActivityLogic.EventRefreshActivityReward += OnRefreshActivityReward;
            // The subscription comes before GetUpdatePreheatInfo is called, so any
            // EventUpdatePreheat raised from that request reaches SetToggleState.
            m_aActivityLogic.MoudlePlay.LogicActivity.EventUpdatePreheat += SetToggleState;
            m_aActivityLogic.MoudlePlay.LogicActivity.GetUpdatePreheatInfo();
        }
        if (m_traCloseCollider != null)
        {
            UIEventListener.Get(m_traCloseCollider.gameObject).onClick = OnClickClose;
        }
        
        if (m_uiActivityHasRewardPanel != null)
        {
            m_uiActivityHasRewardPanel.UiLogic = UiLogic;
            m_uiActivityHasRewardPanel.InitLogic(m_aActivityLogic);
        }
        if (m_uiActivityNoRewardPanel != null)
        {
            m_uiActivityNoRewardPanel.UiLogic = UiLogic;
            m_uiActivityNoRewardPanel.InitLogic(m_aActivityLogic);
        }

        if (m_uiActivityCalenderPanel != null)
        {
            m_uiActivityCalenderPanel.UiLogic = UiLogic;
            m_uiActivityCalenderPanel.Init(m_aActivityLogic);
        }

        if (m_uiActivityUpdatePreheatPanel != null)
        {
            m_uiActivityUpdatePreheatPanel.UiLogic = UiLogic;
            m_uiActivityUpdatePreheatPanel.Init();
        }

        // This resets the selection guard, so the next SetSelectOne call with a non-default type
        // shows its panel again.
        m_ePreActivityType = default(RENLABEX.Game.E_ActivityType);
    }

    void OnRefreshActivityReward(E_RewardType type, int nIndex)
    {
        if (m_uiActivityHasRewardPanel != null)
        {
            // Only Day and Week rewards are passed on, each to the matching refresh method on the
            // reward panel. Any other reward type is ignored.
            switch(type)
            {
                case E_RewardType.Day:
                    m_uiActivityHasRewardPanel.RefreshDayExp(nIndex);
                    break;
                case E_RewardType.Week:
                    m_uiActivityHasRewardPanel.RefreshWeekExp(nIndex);
                    break;
            }
        }
    }

    void OnClickClose(GameObject go)
    {
        m_aActivityLogic.Close();
    }

    public override void ShowFinished()
    {
        // Setup first selects slot 0 and wires the click handlers. SetToggleState then moves the
        // selection to the logic's ActivityType and hides any tabs that are empty.
        Setup();
        SetToggleState();
        base.ShowFinished();
    }

    /// <summary>
    /// 设置左边页签状态
    /// </summary>
    void SetToggleState()
    {
        if (m_arrActivityToggle != null && m_arrActivityToggle.Count > 0)
        {
            for (int i = 0; i < m_arrActivityToggle.Count; i++)
            {
                if (m_arrActivityToggle[i] != null)
                {
                    // Toggle slot i stands for activity type i + 1, so the inspector order of
                    // m_arrActivityToggle must match the E_ActivityType numbering, with Day
                    // at slot 0 and UpdatePreheat2 at slot 6.
                    if (i + 1 == (int)m_aActivityLogic.ActivityType)
                    {
                        m_arrActivityToggle[i].Set(true);
                    }
                    else
                    {
                        m_arrActivityToggle[i].Set(false);
                    }
                }

                // Slots past index 6 match no case and keep eType as Day. Such an extra toggle
                // would be shown or hidden according to the Day activity list.
                List<CActivityInfo> list = new List<CActivityInfo>();
                E_ActivityType eType = E_ActivityType.Day;
                switch (i + 1)
                {
                    case 1:
                        eType = E_ActivityType.Day;
                        break;
                    case 2:
                        eType = E_ActivityType.LimitTime;
                        break;
                    case 3:
                        eType = E_ActivityType.Festival;
                        break;
                    case 4:
                        eType = E_ActivityType.ComingOpen;
                        break;
                    case 5:
                        eType = E_ActivityType.WeekCalendar;
                        break;
                    case 6:
                        eType = E_ActivityType.UpdatePreheat1;
                        // The first preheat tab (index 5) is shown only when at least one preheat
                        // entry exists. Both of its labels take the TableText of entry 0.
                        if (m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo != null && m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo.Count > 0)
                        {
                            CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, true);
                            if (m_uiPreheatNormalLabel1 != null)
                            {
                                m_uiPreheatNormalLabel1.text = m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo[0].TableText;
                            }
                            if (m_uiPreheatSelectLabel1 != null)
                            {
                                m_uiPreheatSelectLabel1.text = m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo[0].TableText;
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, false);
                        }
                        // Both preheat cases use continue, which skips the GetActivityList check
                        // below, so their visibility depends only on LtUpdatePreheatInfo.
                        continue;
                    case 7:
                        eType = E_ActivityType.UpdatePreheat2;
                        // The second preheat tab (index 6) needs at least two entries and reads
                        // entry 1. With exactly one entry, tab 6 is shown and tab 7 is hidden.
                        if (m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo != null && m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo.Count > 1)
                        {
                            CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, true);
                            if (m_uiPreheatNormalLabel2 != null)
                            {
                                m_uiPreheatNormalLabel2.text = m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo[1].TableText;
                            }
                            if (m_uiPreheatSelectLabel2 != null)
                            {
                                m_uiPreheatSelectLabel2.text = m_aActivityLogic.MoudlePlay.LogicActivity.LtUpdatePreheatInfo[1].TableText;
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, false);
                        }
                        continue;
                }

                list = m_aActivityLogic.GetActivityList(eType);
                if (list != null && list.Count > 0)
                {
                    CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, false);
                }

                // The weekly calendar tab stays visible even when GetActivityList returns nothing
                // for WeekCalendar, which overrides the hide just above.
                if (eType == E_ActivityType.WeekCalendar)
                {
                    CommonDesigner.SetObjectVisable(m_arrActivityToggle[i].gameObject, true);
                }
            }

            if (theTable != null)
            {
                // The table lays out its children again after the visibility changes above.
                theTable.Reposition();
            }

            // The selection follows the logic's current type and id. Because of the guard, nothing
            // changes if that type is already shown.
            SetSelectOne(m_aActivityLogic.ActivityType, m_aActivityLogic.ActivityId);
        }
    }

    void Setup()
    {
        if (m_arrActivityToggle != null && m_arrActivityToggle.Count > 0)
        {
            for (int i = 0; i < m_arrActivityToggle.Count; i++)
            {
                // Slot 0 starts selected and every other slot is cleared. This is only the
                // starting state; SetToggleState in ShowFinished replaces it.
                if (i == 0)
                {
                    m_arrActivityToggle[i].Set(true);
                }
                else
                {
                    m_arrActivityToggle[i].Set(false);
                }
                if (m_arrActivityToggle[i] != null)
                {
                    UIEventListener.Get(m_arrActivityToggle[i].gameObject).onClick = OnClickActivityToggle;
                }
            }
        }
    }

    void OnClickActivityToggle(GameObject go)
    {
        // The click finds its type from the toggle's position in the list. For example, index 4
        // becomes type value 5, WeekCalendar. A GameObject whose UIToggle is not in the list gives
        // -1, which casts to type value 0.
        int nIndex = m_arrActivityToggle.IndexOf(go.GetComponent<UIToggle>());
        E_ActivityType eType = (E_ActivityType)(nIndex + 1);
        // A clicked tab never passes an activity id, so the panel receives the default of 0.
        SetSelectOne(eType);
    }

    void SetSelectOne(E_ActivityType eType, int nActivityId = 0)
    {
        // A request for the type that is already shown returns before any panel is touched.
        if (m_ePreActivityType == eType)
        {
            return;
        }

        m_ePreActivityType = eType;
        if (m_uiActivityCalenderPanel != null)
        {
            m_uiActivityCalenderPanel.gameObject.SetActive(false);
        }
        if (m_uiActivityHasRewardPanel != null)
        {
            m_uiActivityHasRewardPanel.gameObject.SetActive(false);
        }
        if (m_uiActivityNoRewardPanel != null)
        {
            m_uiActivityNoRewardPanel.gameObject.SetActive(false);
        }

        if (m_uiActivityUpdatePreheatPanel != null)
        {
            m_uiActivityUpdatePreheatPanel.gameObject.SetActive(false);
        }
        if (m_uiActivityCalenderPanel != null)
        {
            m_uiActivityCalenderPanel.gameObject.SetActive(false);
        }
        // All panels are now hidden, and exactly one is activated for the requested type.
        // ComingOpen uses the panel without rewards.
        if (eType == E_ActivityType.ComingOpen)
        {
            if (m_uiActivityNoRewardPanel != null)
            {
                m_uiActivityNoRewardPanel.gameObject.SetActive(true);
                m_uiActivityNoRewardPanel.Setup(eType, nActivityId);
            }
        }
        else if (eType == E_ActivityType.Day || eType == E_ActivityType.LimitTime || eType == E_ActivityType.Festival)
        {
            if (m_uiActivityHasRewardPanel != null)
            {
                m_uiActivityHasRewardPanel.gameObject.SetActive(true);
                m_uiActivityHasRewardPanel.Setup(eType, nActivityId);
                m_uiActivityHasRewardPanel.SetReward();

            }
        }
        else if (eType == E_ActivityType.WeekCalendar)
        {
            // The calendar panel is created only on its first selection. Later selections reuse
            // the same instance, and SetThePanelData refreshes its contents each time.
            if (m_uiActivityCalenderPanel != null)
            {

            }
            else
            {
                m_uiActivityCalenderPanel = GetTheWeekCalendarPanel();
            }
            // The result of GetTheWeekCalendarPanel is used without a check.
            m_uiActivityCalenderPanel.gameObject.SetActive(true);
            m_uiActivityCalenderPanel.SetThePanelData(m_aActivityLogic);
        }
        else if (eType == E_ActivityType.UpdatePreheat1)
        {
            m_uiActivityUpdatePreheatPanel.gameObject.SetActive(true);
            // The index passed to SetUp matches the LtUpdatePreheatInfo entry whose TableText
            // labels this tab: 0 for the first preheat tab and 1 for the second.
            m_uiActivityUpdatePreheatPanel.SetUp(0);
        }
        else if (eType == E_ActivityType.UpdatePreheat2)
        {
            m_uiActivityUpdatePreheatPanel.gameObject.SetActive(true);
            m_uiActivityUpdatePreheatPanel.SetUp(1);
        }
    }

    UiActivityCalendarPanel GetTheWeekCalendarPanel()
    {
        if (thePos_Center != null)
        {
            // The prefab is added under the thePos_Center anchor through the logic object, so
            // Release removes it through the same logic with RemovePanel.
            GameObject tempObj = m_aActivityLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_weekevent.prefab", thePos_Center);
            if (tempObj != null)
            {
                // The instance's local position is set to zero and its local scale to one, so it
                // sits at the anchor at its natural size.
                tempObj.transform.localPosition = Vector3.zero;
                tempObj.transform.localScale = Vector3.one;
                UiActivityCalendarPanel aTheReturnPanel = tempObj.GetComponent<UiActivityCalendarPanel>();
                if (aTheReturnPanel != null)
                {
                    return aTheReturnPanel;
                }
            }
        }

        // Null is returned if the anchor is missing, the instance could not be created, or the
        // instance has no UiActivityCalendarPanel.
        return null;
    }

    public override void Release()
    {
        if (m_arrActivityToggle != null && m_arrActivityToggle.Count > 0)
        {
            for (int i = 0; i < m_arrActivityToggle.Count; i++)
            {
                if (m_arrActivityToggle[i] != null)
                {
                    // This clears the click handlers that Setup assigned to each toggle.
                    UIEventListener.Get(m_arrActivityToggle[i].gameObject).onClick = null;
                }
            }
        }
        if (m_aActivityLogic != null)
        {
            // This removes both subscriptions made in Init, so the logic stops calling into this
            // designer after release.
            m_aActivityLogic.EventRefreshActivityReward -= OnRefreshActivityReward;
            m_aActivityLogic.MoudlePlay.LogicActivity.EventUpdatePreheat -= SetToggleState;
        }
        if (m_uiActivityHasRewardPanel != null)
        {
            m_uiActivityHasRewardPanel.Release();
        }
        if (m_uiActivityNoRewardPanel != null)
        {
            m_uiActivityNoRewardPanel.Release();
        }
        if (m_uiActivityCalenderPanel != null)
        {
            m_uiActivityCalenderPanel.Release();
        }
        if (m_uiActivityUpdatePreheatPanel != null)
        {
            m_uiActivityUpdatePreheatPanel.Release();
        }
        // The calendar panel is removed only after its Release call. This must happen before
        // m_aActivityLogic is set to null, because RemovePanel needs the logic. Clearing the field
        // means a later WeekCalendar selection creates a new panel.
        if (m_uiActivityCalenderPanel != null)
        {
            m_aActivityLogic.RemovePanel(m_uiActivityCalenderPanel.gameObject);
            m_uiActivityCalenderPanel = null;
        }
        m_aActivityLogic = null;
        m_ePreActivityType = default(E_ActivityType);
        base.Release(); 
    }
}
