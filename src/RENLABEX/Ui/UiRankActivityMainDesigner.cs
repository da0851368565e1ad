/*
 * Drives the ranking-activity window. Init binds the buttons and the two type toggles. When the
 * window is shown, it checks which activity types exist, shows the matching toggles and selects
 * one through the logic object. OnChangeCurSelectRankActivityInfo is subscribed to the logic's
 * change event and runs ShowUI for the header, labels and countdown, then ShowRankInfo to rebuild
 * one row panel per reward entry. The countdown repeats every second on a timer keyed by
 * m_timeDownObj. Init must run before ShowFinished because it casts the logic, subscribes the
 * event and creates the lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LitJson;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankActivityMainDesigner : NGUIDesignerBase
    {
        #region UI
        [SerializeField]
        [Header("返回按钮")]
        private GameObject m_uiReturnBtn;

        [SerializeField]
        [Header("充值按钮")]
        private GameObject m_uiPayMoneyBtn;

        [SerializeField]
        [Header("消费按钮")]
        private GameObject m_uiCostMoneyBtn;

        [SerializeField]
        [Header("排行榜按钮")]
        private GameObject m_uiRankBtn;

        [SerializeField]
        [Header("大图Texture")]
        private UITexture m_uiTexture;

        [SerializeField]
        [Header("时间描述")]
        private UILabel m_uiTimeLabel;

        [SerializeField]
        [Header("倒计时")]
        private UILabel m_uiTimeDownLabel;

        [SerializeField]
        [Header("活动描述")]
        private UILabel m_uiDesLabel;

        [SerializeField]
        [Header("我的排行")]
        private UILabel m_uiMyRankLabel;

        [SerializeField]
        [Header("我的消费")]
        private UILabel m_uiMyCostLabel;

        [SerializeField]
        [Header("排名Table")]
        private UITable m_uiRewardTable;

        /// <summary>
        /// Both toggles may be left unassigned; every use checks them for null first.
        /// </summary>
        [SerializeField]
        [Tooltip("充值Toggle")]
        private UIToggle theToggle_Recharge;
        [SerializeField]
        [Tooltip("消费Toggle")]
        private UIToggle theToggle_Cost;

        [SerializeField]
        [Header("按钮Table")]
        private UITable m_uiTab;

        [SerializeField]
        [Header("我得消耗数")]
        private GameObject m_uiRechargeObj;

        [SerializeField]
        [Header("我得充值数")]
        private GameObject m_uiCostObj;

        [SerializeField]
        [Header("ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Header("充值标签")]
        private GameObject m_uiRechargeTitleObj;

        [SerializeField]
        [Header("消费标签")]
        private GameObject m_uiCostTitleObj;
        #endregion

        #region 逻辑数据
        /// <summary>
        /// Set in Init by casting UiLogic; the click handlers skip their work when it is null.
        /// </summary>
        private UiRankActivityMainLogic m_iLogic;
        private List<CRankActivityInfo> ltRankActivityInfos;
        /// <summary>
        /// Row panels built by ShowRankInfo, cleared and recreated on every redraw and again in
        /// Release.
        /// </summary>
        private List<UiRankActivityMainRankItemPanel> ltRankItemPanels;
        /// <summary>
        /// Activity currently on screen; RefreshTime reads its EndTime, so the countdown does
        /// nothing until ShowUI finds a matching activity.
        /// </summary>
        private CRankActivityInfo m_RankActivityInfo;
        #endregion

        #region 生命周期

        public override void Init()
        {
            m_iLogic = UiLogic as UiRankActivityMainLogic;
            // Subscribed here and removed in Release; each change of selection redraws the whole
            // window through OnChangeCurSelectRankActivityInfo.
            m_iLogic.EventChangeCurSelectRankActivityInfo += OnChangeCurSelectRankActivityInfo;
            ltRankActivityInfos = new List<CRankActivityInfo>();
            ltRankItemPanels = new List<UiRankActivityMainRankItemPanel>();
            ToolsForUI.AddClickEvent(m_uiReturnBtn, OnClickReturnBtn);
            ToolsForUI.AddClickEvent(m_uiPayMoneyBtn, OnClickPayMoneyBtn);
            ToolsForUI.AddClickEvent(m_uiCostMoneyBtn, OnClickCostMoneyBtn);
            ToolsForUI.AddClickEvent(m_uiRankBtn, OnClickRankBtn);
            // Toggles are bound through UIEventListener.onClick by assignment, which replaces any
            // earlier onClick handler on that object.
            if (theToggle_Recharge != null)
            {
                UIEventListener.Get(theToggle_Recharge.gameObject).onClick = OnClickRecharge;
            }
            if (theToggle_Cost != null)
            {
                UIEventListener.Get(theToggle_Cost.gameObject).onClick = OnClickCost;
            }
            base.Init();
        }


        public override void ShowFinished()
        {
            // Makes the first selection once the window is shown; the labels and rows are filled
            // only after this.
            ShowCurActivityRank();
            base.ShowFinished();
        }

        public override void Release()
        {
            // Unsubscribing keeps the logic object from calling back into a released window.
            m_iLogic.EventChangeCurSelectRankActivityInfo -= OnChangeCurSelectRankActivityInfo;
            ToolsForUI.ClearPanelList(ref ltRankItemPanels, UiLogic);
            // Stops the per-second countdown registered under m_timeDownObj.
            TimeCallBack.StopAllSelf(m_timeDownObj);
            ltRankActivityInfos = null;
            m_RankActivityInfo = null;
            base.Release();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Key object for TimeCallBack; starting and stopping the countdown both pass this same
        /// instance, so it must not be replaced while a timer runs.
        /// </summary>
        private object m_timeDownObj = new object();
        /// <summary>
        /// 显示当前活动的UI
        /// </summary>
        private void ShowCurActivityRank()
        {
            ltRankActivityInfos = m_iLogic.MoudlePlay.LogicRankActivity.LtRankActivityInfos;
            // GetCurRankType lists the type values present in the current activity; a null or
            // empty list leaves both toggles as they were and selects nothing.
            List<int> ltRankType = m_iLogic.MoudlePlay.LogicRankActivity.GetCurRankType();
            if (ltRankType != null && ltRankType.Count > 0)
            {
                // Both toggles are hidden first, then each is shown only if its type appears in
                // the list; a list holding only the consume-coin type leaves just the cost toggle
                // visible.
                CommonDesigner.SetObjectVisable(theToggle_Recharge, false);
                CommonDesigner.SetObjectVisable(theToggle_Cost, false);
                for (int i = 0; i < ltRankType.Count; ++i)
                {
                    if (ltRankType[i] == (int)EActivityRankType.EART_HighestReCharge)
                    {
                        CommonDesigner.SetObjectVisable(theToggle_Recharge, true);
                    }
                    if (ltRankType[i] == (int)EActivityRankType.EART_HighestConsumeCoin)
                    {
                        CommonDesigner.SetObjectVisable(theToggle_Cost, true);
                    }
                }
                // Recharge is chosen when both types exist; otherwise cost is selected, even if
                // the list holds neither type. Passing null works because the handlers ignore
                // their argument.
                if (ltRankType.Contains((int)EActivityRankType.EART_HighestReCharge))
                {
                    OnClickRecharge(null);
                }
                else
                {
                    OnClickCost(null);
                }
            }
            // Repositioning the tab table lays out the toggles again after some were hidden.
            if (m_uiTab!= null)
            {
                m_uiTab.Reposition();
            }
        }
        /// <summary>
        /// 显示UI
        /// </summary>
        private void ShowUI()
        {
            // Looks up the activity for the logic's current type; if none matches, the window
            // keeps what it showed before and no countdown starts.
            CRankActivityInfo rankActivityInfo =
                m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                    m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType);
            if (rankActivityInfo != null)
            {
                m_RankActivityInfo = rankActivityInfo;
                // At most one of the pay and cost buttons is shown, matching the current type; for
                // any other type both are hidden.
                CommonDesigner.SetObjectVisable(m_uiPayMoneyBtn, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge);
                CommonDesigner.SetObjectVisable(m_uiCostMoneyBtn, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestConsumeCoin);
                if (m_uiTexture != null)
                {
                    DownLoadTheTexture(m_uiTexture, rankActivityInfo.TitleUrl);
                }
                if (m_uiTimeLabel != null)
                {
                    // StartTime and EndTime are integer timestamps turned into DateTime by
                    // CTools.ConvertIntDateTime, then both are formatted into the text template.
                    DateTime startTime = CTools.ConvertIntDateTime(rankActivityInfo.StartTime);
                    DateTime endTime = CTools.ConvertIntDateTime(rankActivityInfo.EndTime);
                    m_uiTimeLabel.text = CTools.GetTextByStrID(90300988, startTime.ToString("yyyy.MM.dd HH:mm:ss"),
                        endTime.ToString("yyyy.MM.dd HH:mm:ss"));
                }
                if (m_uiDesLabel != null)
                {
                    m_uiDesLabel.text = rankActivityInfo.Desc;
                }
                if (m_uiMyRankLabel != null)
                {
                    // A missing rank record and a rank of zero or less show the same fallback
                    // text; only a positive rank is printed as a number, e.g. rank 5 shows 5.
                    if (rankActivityInfo.MyRankInfo == null)
                    {
                        m_uiMyRankLabel.text = CTools.GetTextByStrID(90300989);
                    }
                    else
                    {
                        if (rankActivityInfo.MyRankInfo.Rank <= 0)
                        {
                            m_uiMyRankLabel.text = CTools.GetTextByStrID(90300989);
                        }
                        else
                        {
                            m_uiMyRankLabel.text = rankActivityInfo.MyRankInfo.Rank.ToString();
                        }
                    }
                }
                if (m_uiMyCostLabel != null)
                {
                    // Num is shown as is, with 0 when there is no rank record.
                    m_uiMyCostLabel.text = rankActivityInfo.MyRankInfo == null ? "0" : rankActivityInfo.MyRankInfo.Num.ToString();
                }

                CommonDesigner.SetObjectVisable(m_uiRechargeTitleObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge);
                CommonDesigner.SetObjectVisable(m_uiCostTitleObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestConsumeCoin);

                // m_uiRechargeObj is shown for the consume-coin type and m_uiCostObj for the
                // recharge type.
                CommonDesigner.SetObjectVisable(m_uiRechargeObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestConsumeCoin);
                CommonDesigner.SetObjectVisable(m_uiCostObj, m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType == (int)EActivityRankType.EART_HighestReCharge);
                // Fills the countdown at once so the label is correct before the first one-second
                // tick.
                RefreshTime();
                // Starts a repeating one-second timer keyed on m_timeDownObj; RefreshTime stops it
                // when time is up and Release stops it on close.
                TimeCallBack.BeginForNormalCallBack(m_timeDownObj, 1f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            
        }

        private void ShowRankInfo()
        {
            CRankActivityInfo rankActivityInfo =
                m_iLogic.MoudlePlay.LogicRankActivity.GetRankActivityRankInfoByType(
                    m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType);
            if (rankActivityInfo != null)
            {
                //排名
                if (m_uiRewardTable != null)
                {
                    // Old rows are cleared even when the new activity has no rewards, so an empty
                    // reward list leaves the table empty.
                    ToolsForUI.ClearPanelList(ref ltRankItemPanels, UiLogic);
                    if (rankActivityInfo.LtRewardInfos != null && rankActivityInfo.LtRewardInfos.Count > 0)
                    {
                        int count = rankActivityInfo.LtRewardInfos.Count;
                        // Creates count rows from the row prefab under the table; the callback
                        // gives row idx its logic, runs Init, then passes the reward at the same
                        // index and the current type.
                        ToolsForUI.AddPanelList<UiRankActivityMainRankItemPanel>(ref ltRankItemPanels, UiLogic,
                            count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/Recagerank_ListModel.prefab",
                            m_uiRewardTable.transform, (item, idx) =>
                            {
                                item.UiLogic = UiLogic;
                                item.Init();
                                item.SetData(rankActivityInfo.LtRewardInfos[idx],
                                    m_iLogic.MoudlePlay.LogicRankActivity.CurActivityRankType);
                            });
                    }
                    // The table is laid out again after its rows change, and the scroll view is
                    // then reset to its start position.
                    m_uiRewardTable.Reposition();
                }

                if (m_uiScrollView != null)
                {
                    m_uiScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Time left in seconds is EndTime minus the server time. For example, EndTime 1000 and
        /// server time 940 give 60 seconds, shown as 01:00.
        /// </summary>
        private void RefreshTime(object iTarget = null)
        {
            // Does nothing until ShowUI has set m_RankActivityInfo.
            if (m_uiTimeDownLabel != null && m_RankActivityInfo!=null)
            {
                // CurServerTime is cast to int before subtracting, so both sides use the same
                // integer units as EndTime.
                int iLeftTime = m_RankActivityInfo.EndTime - (int)CGameMaster.Instance.CurServerTime;
                if (iLeftTime > 0)
                {
                    CommonDesigner.SetObjectVisable(m_uiTimeDownLabel, true);
                    m_uiTimeDownLabel.text = CTools.GetTextByStrID(90300991, CTools.Get00_00TimeFormatBySeconds(iLeftTime));
                }
                else
                {
                    // At zero or less the label hides and the timer stops itself, so the ticks end
                    // once the activity is over.
                    CommonDesigner.SetObjectVisable(m_uiTimeDownLabel, false);
                    TimeCallBack.StopAllSelf(m_timeDownObj);
                }
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// ShowUI runs before ShowRankInfo; each looks up the activity again from the current type.
        /// </summary>
        private void OnChangeCurSelectRankActivityInfo()
        {
            ShowUI();
            ShowRankInfo();
        }

        private void OnClickReturnBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        private void OnClickPayMoneyBtn(GameObject go)
        {
            // Runs the logic's pay action and then closes this window; the cost button below works
            // the same way.
            if (m_iLogic != null)
            {
                m_iLogic.OnClickPay();
                m_iLogic.Close();
            }
        }

        private void OnClickCostMoneyBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OnClickCost();
                m_iLogic.Close();
            }
        }

        private void OnClickRankBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OnClickRank();
            }
        }

        /// <summary>
        /// Sets the toggle state in code because this method is also called with null from
        /// ShowCurActivityRank, not only by a click; OnClickCost does the same for the cost toggle.
        /// </summary>
        private void OnClickRecharge(GameObject go)
        {
            if (theToggle_Recharge != null)
            {
                theToggle_Recharge.Set(true);
            }
            if (m_iLogic != null)
            {

                m_iLogic.SetCurSelectCRankActivityInfo(
                    (int)EActivityRankType.EART_HighestReCharge);
            }
        }

        private void OnClickCost(GameObject go)
        {
            if (theToggle_Cost != null)
            {
                theToggle_Cost.Set(true);
            }
            if (m_iLogic != null)
            {
                m_iLogic.SetCurSelectCRankActivityInfo(
                    (int)EActivityRankType.EART_HighestConsumeCoin);
            }
        }
        #endregion
    }
}
