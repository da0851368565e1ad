/*
 * Shows a general activity window built from the template data of UiGeneralActivityLogic:
 * background, date range, description, reward items and a row of jump buttons. Init subscribes
 * SetActivityBtn to LogicOperateActivity's button-state event and wires the close and notice
 * buttons. ShowFinished calls RefreshUI, which fills the content and then the buttons, and Release
 * removes the subscription. Each button panel calls back into OnActivityBtnClick, which jumps to
 * the chosen activity and then closes the window.
 */
using System;
using System.Linq;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiGeneralActivityDesigner : NGUIDesignerBase
    {
        #region control

        /// <summary>
        /// 主界面bg
        /// </summary>
        [SerializeField, Header("主界面bg")]
        UITexture m_uiTexMainBg;

        /// <summary>
        /// 持续时间
        /// </summary>
        [SerializeField, Header("持续时间")]
        UILabel m_uiDateLabel;

        /// <summary>
        /// 活动描述
        /// </summary>
        [SerializeField, Header("活动描述")]
        UILabel m_uiActivityDesLabel;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Header("关闭按钮")]
        GameObject m_uiBtnClose;

        /// <summary>
        /// 奖励
        /// </summary>
        [SerializeField, Header("奖励")]
        UiCommonSmallItemPanel[] m_uiArrReward;

        /// <summary>
        /// 按钮列表
        /// </summary>
        [SerializeField, Header("按钮列表")]
        UiGeneralActivityBtnPanel[] m_arrActivityBtnPanel;

        /// <summary>
        /// 公告按钮
        /// </summary>
        [SerializeField, Header("公告按钮")]
        UIButton m_uiButtonLoginNotice;

        #endregion

        #region data

        /// <summary>
        /// 活动UILogic
        /// </summary>
        UiGeneralActivityLogic m_uiLogic;

        #endregion

        #region NGUIDesignerBase

        public override void Init()
        {
            base.Init();

            // Every later method reads m_uiLogic, so this cast decides which logic the whole
            // window works with.
            m_uiLogic = UiLogic as UiGeneralActivityLogic;
            /*刷新*/
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateGeneralButtonState -= SetActivityBtn;
            // Because the handler is removed just before it is added, a repeated Init leaves one
            // subscription, not two.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateGeneralButtonState += SetActivityBtn;

            /*关闭*/
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);

            /*公告按钮*/
            ToolsForUI.AddClickEvent(m_uiButtonLoginNotice, OnNoticeBtnClick);

        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The content is filled only once the window has finished showing, not in Init.
            RefreshUI();
        }

        public override void Release()
        {
            // Matches the addition in Init, so that after release the window no longer refreshes
            // its buttons when the button state changes.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventUpdateGeneralButtonState -= SetActivityBtn;
            base.Release();
        }

        #endregion

        #region method

        /// <summary>
        /// 刷新UI
        /// </summary>
        private void RefreshUI()
        {
            // All content comes from this one template, so a change to it shows on the next
            // RefreshUI.
            GeneralActivityData activityData = m_uiLogic.ActivityData.TemplateData;

            //Setting Content
            SetTexture(m_uiTexMainBg, activityData.background);
            /*活动时间*/
            if (m_uiDateLabel != null)
            {
                m_uiDateLabel.text = GetDateStr();
            }
            if (m_uiActivityDesLabel != null)
            {
                m_uiActivityDesLabel.text = CTools.GetTextByStrID(activityData.active_des);
            }
            /*先隐藏节奖励*/
            for (int i = 0; i < m_uiArrReward.Length; i++)
            {
                // All slots are hidden first, so any slot past the show_item count stays hidden.
                // Example: with 5 slots and 3 items, slots 0 to 2 are shown and slots 3 and 4 stay
                // hidden.
                CTools.SetActive(m_uiArrReward[i].gameObject, false);
            }
            /*展示节日奖励*/
            for (int i = 0; i < activityData.show_item.Count; i++)
            {
                // Items past the number of slots are not shown.
                if (i < m_uiArrReward.Length)
                {
                    CTools.SetActive(m_uiArrReward[i].gameObject, true);
                    // UiLogic is given to the slot before SetData, which fills it with the item's
                    // nID and nValue.
                    m_uiArrReward[i].UiLogic = UiLogic;
                    m_uiArrReward[i].SetData(activityData.show_item[i].nID, activityData.show_item[i].nValue);
                }
            }

            // Buttons are set last; the button-state event from Init also calls this on its own,
            // without the rest of the content.
            SetActivityBtn();
        }

        /// <summary>
        /// 设置活动按钮
        /// </summary>
        private void SetActivityBtn()
        {
            GeneralActivityData activityData = m_uiLogic.ActivityData.TemplateData;
            // Each panel is re-initialised on every refresh, and slots without button data are
            // passed null so that they hide.
            for (int i = 0; i < m_arrActivityBtnPanel.Length; i++)
            {
                m_arrActivityBtnPanel[i].UiLogic = m_uiLogic;
                // Init runs again on each refresh and adds the panel's click handler each time.
                m_arrActivityBtnPanel[i].Init();
                if (i < activityData.LtActivityButton.Count)
                {
                    // Every shown button reports its clicks to OnActivityBtnClick in this window.
                    m_arrActivityBtnPanel[i].SetUp(activityData.LtActivityButton[i], OnActivityBtnClick);
                }
                else 
                    m_arrActivityBtnPanel[i].SetUp(null, null);
            }
        }

        /// <summary>
        /// 描述文案
        /// </summary>
        /// <returns></returns>
        string GetDateStr()
        {
            // Only the date part before the first space is used, split on '-', for example
            // "2024-1-5 10:00" gives year 2024, month 1, day 5. Fewer than three parts on either
            // side returns an empty string.
            string[] startStrArray = m_uiLogic.ActivityData.TemplateData.start_time.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (startStrArray.Length <= 0)
            {
                return String.Empty;
            }
            startStrArray = startStrArray[0].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Both dates need year, month and day; a shorter date returns an empty string, and the
            // label is then blank.
            if (startStrArray.Length < 3)			// 年、月、日
            {
                return String.Empty;
            }
            string[] endStrArray = m_uiLogic.ActivityData.TemplateData.end_time.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (endStrArray.Length <= 0)
            {
                return String.Empty;
            }
            endStrArray = endStrArray[0].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (endStrArray.Length < 3)			// 年、月、日
            {
                return String.Empty;
            }
            // The six parts are passed in order: start year, month and day, then end year, month
            // and day.
            string dateStr = CTools.GetTextByStrID(90178800, startStrArray[0], startStrArray[1], startStrArray[2], endStrArray[0], endStrArray[1], endStrArray[2]);
            return dateStr;
        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        /// <param name="go"></param>
        private void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        /// <summary>
        /// 打开公告
        /// </summary>
        /// <param name="go"></param>
        private void OnNoticeBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // Opening the notice leaves this window open, unlike an activity button, which
                // closes it.
                m_uiLogic.OpenSystemNotice();
            }
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="buttonData"></param>
        void OnActivityBtnClick(GeneralActivityButtonData buttonData)
        {
            if (m_uiLogic != null)
            {
                // The jump happens before this window closes, while m_uiLogic is still valid.
                m_uiLogic.GotoActivity(buttonData);
                m_uiLogic.Close();
            }
        }

        #endregion
    }
}
