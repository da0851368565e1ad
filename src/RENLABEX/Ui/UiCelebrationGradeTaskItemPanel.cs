/*
 * Shows one point task: two description lines split from pipe-separated text, progress as
 * current/maximum, and either a done button or a goto button. SetUp fills the labels from the
 * Cele5TaskInfo. The goto button raises EventGotoTask with the task's link, which the owner parses
 * and acts on. Release drops both the data and the callback.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCelebrationGradeTaskItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("任务描述文字")]
        private UILabel m_thedesLabel;

        [SerializeField, Header("任务描述文字2")]
        private UILabel m_thedesLabel2;

        [SerializeField, Header("任务进度显示")]
        private UILabel m_uiProgressL;

        [SerializeField, Header("前往按钮")]
        private GameObject m_uiGotoBtn;

        [SerializeField, Header("完成按钮")]
        private GameObject m_uiAchieveBtn;

        private message.Cele5TaskInfo theCurInfo;

        public Action<string> EventGotoTask;

        public void SetUp(message.Cele5TaskInfo info)
        {
            theCurInfo = info;
            if (theCurInfo == null)
            {
                BLog.E("当前庆典积分任务条目数据为空!!");
                return;
            }
            // Splits on '|' and drops empty parts. "Win 3|Get 10" fills both labels; with a single
            // part only the first label is set and an error is logged, but setup continues.
            string[] strTemp = theCurInfo.described.Split("|".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            if (strTemp.Length < 2)
            {
                BLog.E("任务描述数据不对！！！！");
            }
            if (m_thedesLabel != null && strTemp.Length > 0)
            {
                m_thedesLabel.text = strTemp[0];
            }
            if (m_thedesLabel2 != null && strTemp.Length > 1)
            {
                m_thedesLabel2.text = strTemp[1];
            }
            if (m_uiProgressL != null)
            {
                // For example, oncePoint 2 and maxPoint 5 show "2/5".
                m_uiProgressL.text = theCurInfo.oncePoint + "/" + theCurInfo.maxPoint;
            }

            CommonDesigner.SetObjectVisable(m_uiGotoBtn, false);
            CommonDesigner.SetObjectVisable(m_uiAchieveBtn, false);

            // Reaching or passing maxPoint counts as done: 5/5 or 6/5 shows the done button and
            // hides goto.
            if (theCurInfo.oncePoint >= theCurInfo.maxPoint)
            {
                CommonDesigner.SetObjectVisable(m_uiAchieveBtn, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiGotoBtn, true);
            }

            ToolsForUI.AddClickEvent(m_uiGotoBtn, OnGotoBtnClick);
        }

        private void OnGotoBtnClick(GameObject go)
        {
            if (EventGotoTask != null)
            {
                EventGotoTask(theCurInfo.link);
            }
        }

        /// <summary>
        /// Clearing EventGotoTask makes any later click do nothing.
        /// </summary>
        public override void Release()
        {
            theCurInfo = null;
            EventGotoTask = null;
            base.Release();
        }
    }
}
