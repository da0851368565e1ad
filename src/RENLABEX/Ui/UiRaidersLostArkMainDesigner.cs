/*
 * Drives the main screen for the RaidersLostArk activity. It maps the logic's ActState and
 * LastTime onto one of four button and label layouts, runs a once-per-second countdown toward
 * LastTime, and routes clicks to sign-up, enter, help, award and auto-enter requests. Init
 * subscribes to the sign-up result, main-data and auto-enter events and wires the buttons, and
 * Release undoes this, stops all three timer groups and resets the fields. ShowFinished reads
 * IsApplied, draws the current status and starts a request that repeats every relayTime seconds,
 * while UpdataData redraws whenever the logic raises its main-data event.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using UnityEngine;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// @skinDesigner UiRaidersLostArkMainDesigner 期盼夺宝界面
    /// </summary>
    public class UiRaidersLostArkMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiCloseBtn;

        [SerializeField]
        [Header("帮助按钮")]
        GameObject m_uiHelpBtn;

        [SerializeField]
        [Header("奖励按钮")]
        GameObject m_uiAwardBtn;

        [SerializeField]
        [Header("报名按钮")]
        GameObject m_uiChanceBtn;

        [SerializeField]
        [Header("进入按钮")]
        GameObject m_uiEnterBtn;
        [SerializeField]
        [Header("倒计时")]
        UILabel m_uiCountDownLabel;
        [SerializeField]
        [Header("提示文本")]
        UILabel m_uiTipsLabel;
        
        [SerializeField]
        [Header("Toggle")]
        UIToggle m_uiToggle;
                
        /// <summary>
        /// Set in Init by casting UiLogic; most handlers below dereference it without a null check,
        /// so Init must run before them.
        /// </summary>
        UiRaidersLostArkMainLogic m_iLogic;
        /// <summary>
        /// Last status read from ActState by ShowCurStatus; the click handlers branch on this
        /// cached value, so they act on the most recent redraw rather than on a live query.
        /// </summary>
        ERaidersLostArkApplyStatus curEApplyStatus;
        /// <summary>
        /// Absolute end time taken from LastTime; each tick subtracts the current server time from
        /// it to get the seconds left.
        /// </summary>
        int m_nRemainTime = 0;
        /// <summary>
        /// Key objects for TimeCallBack: the open countdown, the close countdown and the repeating
        /// request each register under their own object, so StopAllSelf on one key cancels only
        /// that group.
        /// </summary>
        readonly object m_OpenActivityObj = new object();
        readonly object m_CloseActivityObj = new object();
        readonly object m_repeatSend2658Obj = new object();
        /// <summary>
        /// Interval in seconds between the repeated SendCRequestRaidersLostArkActMsg2658 calls
        /// started by UpdateSend.
        /// </summary>
        const float relayTime = 3.0f;
        /// <summary>
        /// Cached copy of the logic's IsApplied, refreshed in ShowFinished and after a successful
        /// sign-up; in the Open and Apply layouts it hides the sign-up button and shows the tips
        /// label.
        /// </summary>
        bool isApplied = false;
        /// <summary>
        /// Original local position of the tips label, saved in Init; the None layout moves the
        /// label onto the countdown label, and the other layouts and Release put it back here.
        /// </summary>
        Vector3 curPos = Vector3.zero;
        // @skinDesigner start : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.

        // @skinDesigner end : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.

        public override void Init()
        {
            base.Init();

            // @skinDesigner start : 生成设计师代码，请不要修改此段落的代码.

            // @skinDesigner end : 生成设计师代码，请不要修改此段落的代码.
            // @skinDesigner start : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
            m_iLogic = UiLogic as UiRaidersLostArkMainLogic;
            // These three subscriptions are removed again in Release; left in place, the handlers
            // would still be invoked after the screen is released.
            m_iLogic.MoudlePlay.LogicRaidersLostArk.EventStartSignRaidersLostArkResult += ShowResult;
            m_iLogic.EventRaidersLostArkMainData += UpdataData;
            m_iLogic.MoudlePlay.LogicRaidersLostArk.EventUpdateAutoEnter += UpdateAutoEnter;
            // The toggle starts from the stored auto-enter flag, so OnClickToggle only sends a
            // request when the player's choice differs from it.
            if(m_uiToggle)
                m_uiToggle.startsActive = m_iLogic.MoudlePlay.LogicRaidersLostArk.BAutoEnter;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(m_uiAwardBtn, OnClickAward);
            ToolsForUI.AddClickEvent(m_uiChanceBtn, OnClickChance);
            ToolsForUI.AddClickEvent(m_uiEnterBtn, OnEnterScene);
            ToolsForUI.AddClickEvent(m_uiToggle, OnClickToggle);
            // Captured before any status layout can move the label.
            if (m_uiTipsLabel != null)
                curPos = m_uiTipsLabel.transform.localPosition;
            // @skinDesigner end : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
        }

        public override void Release()
        {
            // @skinDesigner start : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
            m_iLogic.MoudlePlay.LogicRaidersLostArk.EventStartSignRaidersLostArkResult -= ShowResult;
            m_iLogic.EventRaidersLostArkMainData -= UpdataData;
            m_iLogic.MoudlePlay.LogicRaidersLostArk.EventUpdateAutoEnter -= UpdateAutoEnter;
            // Returns the state fields to their initial values and puts the tips label back where
            // Init found it.
            curEApplyStatus = 0;
            m_nRemainTime = 0;
            if(m_uiTipsLabel != null)
                m_uiTipsLabel.transform.localPosition = curPos;
            curPos = Vector3.zero;
            isApplied = false;
            // Stops all three timer groups so no repeating request or countdown tick keeps calling
            // into this designer.
            TimeCallBack.StopAllSelf(m_repeatSend2658Obj);
            TimeCallBack.StopAllSelf(m_OpenActivityObj);
            TimeCallBack.StopAllSelf(m_CloseActivityObj);
            // @skinDesigner end : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.

            base.Release();
        }

        /// <summary>
        /// UI界面显示资源加载结束后被调用
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            // @skinDesigner start : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
            isApplied = m_iLogic.MoudlePlay.LogicRaidersLostArk.IsApplied;
            ShowCurStatus();
            // Starts polling every relayTime (3) seconds; the repeat runs until Release stops the
            // m_repeatSend2658Obj group.
            UpdateSend();
            // @skinDesigner end : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
        }
        #region  按钮回调
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        void OnClickClose(GameObject go)
        {
            if (m_iLogic != null)
                m_iLogic.Close();
        }

        void OnClickHelp(GameObject go)
        {
            m_iLogic.ClickHelpButton();
        }

        void OnClickAward(GameObject go)
        {
            m_iLogic.ClickAwardLogic();
        }

        void OnClickChance(GameObject go)
        {
            // None and Apply only show a notice; Open sends the sign-up request unless the player
            // has already applied, in which case it shows the same notice as Apply.
            if (curEApplyStatus == ERaidersLostArkApplyStatus.None )
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176796), 0, true);
            }
            else if (curEApplyStatus == ERaidersLostArkApplyStatus.Apply)
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176774), 0, true);
            }
            else if (curEApplyStatus == ERaidersLostArkApplyStatus.Open)
            {
                if (isApplied)
                {
                    m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176774), 0, true);
                    return;
                }
                m_iLogic.MoudlePlay.LogicRaidersLostArk.SendCStartSignRaidersLostArkMsg2629();
            }
        }

        void OnEnterScene(GameObject go)
        {
            // Entering works only in the Enter status; Close shows a notice and the other statuses
            // do nothing.
            if (curEApplyStatus == ERaidersLostArkApplyStatus.Enter)
            {
                // In a team, the enter message is deferred into an action handed to
                // TeamLogic.EnterSingleCopy together with a text id; outside a team it is sent at
                // once.
                if (m_iLogic.MoudlePlay.TeamLogic.HaveTeam)
                {
                    System.Action iEnterAction = () =>
                    {
                        m_iLogic.MoudlePlay.LogicRaidersLostArk.CEnterRaidersLostArkWorldMsg2661();
                    };
                    m_iLogic.MoudlePlay.TeamLogic.EnterSingleCopy(iEnterAction, 90175730);
                }
                else
                {
                    m_iLogic.MoudlePlay.LogicRaidersLostArk.CEnterRaidersLostArkWorldMsg2661();
                }

            }
            else if (curEApplyStatus == ERaidersLostArkApplyStatus.Close)
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176779), 0, true);
            }
        }

        void OnClickToggle(GameObject go)
        {
            bool isActive = m_uiToggle.value;
            // Sends nothing when the toggle already matches BAutoEnter.
            if (isActive != m_iLogic.MoudlePlay.LogicRaidersLostArk.BAutoEnter)
            {
                // The flag goes out as 1 for on and 0 for off; switching it on also sends a
                // sign-up request right away.
                int autoLastTime = isActive == true ? 1 : 0;
               m_iLogic.MoudlePlay.LogicRaidersLostArk.SetAutoRaidersBattleOperateMsg2741(autoLastTime);
                if (isActive)
                {
                    m_iLogic.MoudlePlay.LogicRaidersLostArk.SendCStartSignRaidersLostArkMsg2629();
                }
            }
        }

        void UpdateSend()
        {
            TimeCallBack.BeginForNormalCallBack(m_repeatSend2658Obj, relayTime, RepeatSend, TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary>
        /// Rebuilds visibility from ActState and LastTime. Open and Apply show the sign-up button
        /// (hidden once applied) with an open countdown, Enter and Close show the enter button with
        /// a close countdown, and None shows only the tips label. A countdown timer is started only
        /// while time remains.
        /// </summary>
        void ShowCurStatus()
        {
            curEApplyStatus = (ERaidersLostArkApplyStatus)m_iLogic.ActState;
            m_nRemainTime = m_iLogic.LastTime;
            switch (curEApplyStatus)
            {
                case ERaidersLostArkApplyStatus.Open:
                case ERaidersLostArkApplyStatus.Apply:
                    {
                        // Example: LastTime 1000 and server time 910 give 90 seconds, which is
                        // multiplied by 1000 to 90000 before Get00_00TimeFormat.
                        int nOpenLeftTime = m_nRemainTime - (int)CGameMaster.Instance.CurServerTime;
                        if (nOpenLeftTime > 0)
                        {
                            if (m_uiCountDownLabel != null)
                            {
                                CommonDesigner.SetObjectVisable(m_uiChanceBtn, !isApplied);
                                CommonDesigner.SetObjectVisable(m_uiEnterBtn, false);
                                CommonDesigner.SetObjectVisable(m_uiCountDownLabel, true);
                                CommonDesigner.SetObjectVisable(m_uiTipsLabel, isApplied);
                                if(m_uiTipsLabel != null)
                                {
                                    m_uiTipsLabel.transform.localPosition = curPos;
                                    m_uiTipsLabel.text = CTools.GetTextByStrID(90176804);
                                }
                                m_uiCountDownLabel.text = CTools.GetTextByStrID(90176773, CTools.Get00_00TimeFormat(nOpenLeftTime * 1000));
                                // Registers the 1-second repeating tick under the open key;
                                // RefreshOpenTimeDown cancels it when time runs out.
                                TimeCallBack.BeginForNormalCallBack(m_OpenActivityObj, 1f, RefreshOpenTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
                            }
                        }
                        else
                        {
                            // No time left: the same layout as above, but with the countdown label
                            // hidden and no timer.
                            CommonDesigner.SetObjectVisable(m_uiChanceBtn, !isApplied);
                            CommonDesigner.SetObjectVisable(m_uiEnterBtn, false);
                            CommonDesigner.SetObjectVisable(m_uiCountDownLabel, false);
                            CommonDesigner.SetObjectVisable(m_uiTipsLabel, isApplied);
                            if (m_uiTipsLabel != null)
                            {
                                m_uiTipsLabel.transform.localPosition = curPos;
                                m_uiTipsLabel.text = CTools.GetTextByStrID(90176804);
                            }
                        }
                    }
                    break;
                case ERaidersLostArkApplyStatus.Enter:
                case ERaidersLostArkApplyStatus.Close:
                    {
                        // Stops the open countdown so only the close countdown can tick in these
                        // statuses.
                        TimeCallBack.StopAllSelf(m_OpenActivityObj);
                        int nLeftTime = m_nRemainTime - (int)CGameMaster.Instance.CurServerTime;
                        if (nLeftTime > 0)
                        {
                            if (m_uiCountDownLabel != null)
                            {
                                CommonDesigner.SetObjectVisable(m_uiChanceBtn, false);
                                CommonDesigner.SetObjectVisable(m_uiEnterBtn, true);
                                CommonDesigner.SetObjectVisable(m_uiCountDownLabel, true);
                                CommonDesigner.SetObjectVisable(m_uiTipsLabel, false);
                                m_uiCountDownLabel.text = CTools.GetTextByStrID(90176778, CTools.Get00_00TimeFormat(nLeftTime * 1000));
                                TimeCallBack.BeginForNormalCallBack(m_CloseActivityObj, 1f, RefreshCloseTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiChanceBtn, false);
                            CommonDesigner.SetObjectVisable(m_uiEnterBtn, true);
                            CommonDesigner.SetObjectVisable(m_uiCountDownLabel, false);
                            CommonDesigner.SetObjectVisable(m_uiTipsLabel, false);
                        }
                    }
                    break;        
                case ERaidersLostArkApplyStatus.None:
                    {
                        // Both countdowns are stopped; the tips label takes the countdown label's
                        // position and shows a different text id from the Open and Apply layouts.
                        TimeCallBack.StopAllSelf(m_OpenActivityObj);
                        TimeCallBack.StopAllSelf(m_CloseActivityObj);
                        CommonDesigner.SetObjectVisable(m_uiChanceBtn, false);
                        CommonDesigner.SetObjectVisable(m_uiEnterBtn, false);
                        CommonDesigner.SetObjectVisable(m_uiCountDownLabel, false);
                        CommonDesigner.SetObjectVisable(m_uiTipsLabel, true);
                        if (m_uiTipsLabel != null)
                        {
                            if(m_uiCountDownLabel != null)
                                m_uiTipsLabel.transform.localPosition = m_uiCountDownLabel.transform.localPosition;
                            m_uiTipsLabel.text = CTools.GetTextByStrID(90176803);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs every second under the open key and recomputes the remaining time from server time
        /// instead of decrementing a counter, so a delayed tick still shows the true remainder; at
        /// zero it hides the label and cancels its own timer.
        /// </summary>
        void RefreshOpenTimeDown(object iTarget)
        {
            int nLeftTime = m_nRemainTime - (int)CGameMaster.Instance.CurServerTime;
            if (nLeftTime > 0)
            {
                if (m_uiCountDownLabel != null)
                {
                    m_uiCountDownLabel.text = CTools.GetTextByStrID(90176773, CTools.Get00_00TimeFormat(nLeftTime * 1000));
                }
            }
            else
            {
                nLeftTime = 0;
                CommonDesigner.SetObjectVisable(m_uiCountDownLabel, false);
                TimeCallBack.StopAllSelf(m_OpenActivityObj);
            }
        }

        /// <summary>
        /// Same as RefreshOpenTimeDown, but for the close countdown with its own text id and key.
        /// </summary>
        void RefreshCloseTimeDown(object iTarget)
        {
            int nLeftTime = m_nRemainTime - (int)CGameMaster.Instance.CurServerTime;
            if (nLeftTime > 0)
            {
                if (m_uiCountDownLabel != null)
                {
                    m_uiCountDownLabel.text = CTools.GetTextByStrID(90176778, CTools.Get00_00TimeFormat(nLeftTime * 1000));
                }
            }
            else
            {
                nLeftTime = 0;
                CommonDesigner.SetObjectVisable(m_uiCountDownLabel, false);
                TimeCallBack.StopAllSelf(m_CloseActivityObj);
            }
        }

        void RepeatSend(object iTarget)
        {
            m_iLogic.MoudlePlay.LogicRaidersLostArk.SendCRequestRaidersLostArkActMsg2658();
        }

        /// <summary>
        /// Handles the sign-up result: on failure nothing changes, on success it refreshes
        /// isApplied, shows a notice and redraws so the sign-up button gives way to the tips label.
        /// </summary>
        void ShowResult(bool result, int openTime)
        {
            if (result)
            {
                isApplied = m_iLogic.MoudlePlay.LogicRaidersLostArk.IsApplied;
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176797), 0, true);
                ShowCurStatus();
            }
        }

        /// <summary>
        /// Pushes the stored auto-enter flag onto the toggle when the logic reports a change.
        /// </summary>
        void UpdateAutoEnter()
        {
            if (m_uiToggle)
            {
                m_uiToggle.Set(m_iLogic.MoudlePlay.LogicRaidersLostArk.BAutoEnter);
            }
        }

        void UpdataData()
        {
            ShowCurStatus();
        }
        #endregion
    }
}
