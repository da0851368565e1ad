/*
 * Shows one update-preheat entry from UiActivityLogic: days left, heat, title, text, picture and
 * an appointment button. Init must run first because SetUp reads m_uiLogic to fetch the
 * CUpdatePreheatInfo by index, hook the button and LogicActivity's EventUpdateAppointment, then
 * draw through SetUI. A click asks LogicActivity to book the entry, and the event callback
 * refreshes info and swaps the button for the booked marker.
 */
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
public class UiActivityUpdatePreheatPanel: NGUIPanelBase
{
    [SerializeField]
    [Header("更新上线剩余天数")]
    UILabel m_uiRemainingDay;

    [SerializeField]
    [Header("当前热度")]
    UILabel m_uiCurHeat;

    [SerializeField]
    [Header("活动标题")]
    UILabel m_uiTitle;

    [SerializeField]
    [Header("活动内容描述")]
    UILabel m_uiContent;

    [SerializeField]
    [Header("活动图片")]
    UITexture m_uiTexMain;

    /// <summary>
    /// 预约按钮
    /// </summary>
    [SerializeField]
    [Header("预约按钮")]
    GameObject m_uiBtnAppointment;

    [SerializeField]
    [Header("已预约")]
    GameObject m_uiAlreadyAppontment;

    UiActivityLogic m_uiLogic;


    /// <summary>
    /// 系统时间
    /// </summary>
    System.DateTime aNow;

    /// <summary>
    /// 结束时间（更新上线时间）
    /// </summary>
    System.DateTime aEnd;

    CUpdatePreheatInfo info;

    public override void Init()
    {
        m_uiLogic = (UiActivityLogic)UiLogic;
        base.Init();
    }

    public void SetUp(int index)
    {
        info = m_uiLogic.GetUpdatePreheatInfo(index);
        m_uiBtnAppointment.AddClickEvent(OnAppointmentBtnClick);
        // Removing before adding keeps a single subscription when SetUp is called again.
        m_uiLogic.MoudlePlay.LogicActivity.EventUpdateAppointment -= UpdatePreheatAppointment;
        m_uiLogic.MoudlePlay.LogicActivity.EventUpdateAppointment += UpdatePreheatAppointment;
        SetUI();
    }

    public override void Release()
    {
        if(m_uiLogic != null)
        {
            m_uiLogic.MoudlePlay.LogicActivity.EventUpdateAppointment -= UpdatePreheatAppointment;
        }
        base.Release();
    }

    /// <summary>
    /// 设置 UI 显示
    /// </summary>
    void SetUI()
    {
        if (info == null)
        {
            return;
        }
        //设置倒计时日期
        aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
        aEnd = CTools.ConvertIntMsDateTime(info.EndTime);

        // Counts calendar days and ignores time of day: from 23:00 today to 01:00 two days later
        // gives 2.
        int remainDay = (aEnd.Date - aNow.Date).Days;
        if (m_uiRemainingDay != null)
        {
            m_uiRemainingDay.text = remainDay.ToString();
        }

        if (m_uiCurHeat != null)
        {
            m_uiCurHeat.text = CTools.GetTextByStrID(90175373, info.CurHeat);
        }

        if (m_uiTitle != null)
        {
            m_uiTitle.text = info.Title;
        }

        if (m_uiContent != null)
        {
            m_uiContent.text = info.Content;
        }

        DownLoadTheTexture(m_uiTexMain, info.PicUrl);

        // Exactly one of the button and the booked marker is shown.
        CTools.SetActive(m_uiBtnAppointment, !info.BIsAppointment);
        CTools.SetActive(m_uiAlreadyAppontment, info.BIsAppointment);
    }

    void OnAppointmentBtnClick(GameObject go)
    {
        // Entries already booked ignore clicks.
        if (info != null && !info.BIsAppointment)
        {
            m_uiLogic.MoudlePlay.LogicActivity.AppointmentPreheat(info.id);
        }
    }

    /// <summary>
    /// ui预约按钮刷新
    /// </summary>
    void UpdatePreheatAppointment()
    {
        if (info == null)
        {
            return;
        }
        // info.SetUp is called before BIsAppointment and CurHeat are read again for the redraw.
        info.SetUp();
        CTools.SetActive(m_uiBtnAppointment, !info.BIsAppointment);
        CTools.SetActive(m_uiAlreadyAppontment, info.BIsAppointment);
        if (m_uiCurHeat != null)
        {
            m_uiCurHeat.text = CTools.GetTextByStrID(90175373, info.CurHeat);
        }
    }
}
}
