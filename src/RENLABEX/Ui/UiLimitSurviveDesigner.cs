/*
 * Shows a countdown label and a name label for a timed survival task, and closes the logic once
 * the time has run out. Init casts the logic and picks the name text from its wait-show type.
 * ShowFinished draws the countdown first, and Update then redraws it each time m_nTime ms have
 * passed since the tick that the last redraw stored in m_nTickCount. Release resets that tick and
 * drops the logic reference.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 限时生存设计器
    /// </summary>
    public class UiLimitSurviveDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("倒计时label")]
        private UILabel m_uiLabelDownCount;
        [SerializeField, Tooltip("名字")]
        private UILabel m_uiLabelName;

        // 逻辑对象
        private UiTaskLimitSurviveLogic m_iUiLogic;
        // 上次tick的时间
        private int m_nTickCount = 0;
        // 间隔时间 ms
        private int m_nTime = 1000;

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiTaskLimitSurviveLogic)UiLogic;
            }

            // 任务示范文本
            if (m_uiLabelName != null)
            {
                // Type_0, Type_1 and any value not listed all get the same text. Only Type_2 and
                // Type_3 differ.
                switch (m_iUiLogic.m_eTaskWaitShowType)
                {
                    case E_TaskWaitShowType.Type_0:
                        m_uiLabelName.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90098551);
                        break;
                    case E_TaskWaitShowType.Type_1:
                        m_uiLabelName.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90098551);
                        break;
                    case E_TaskWaitShowType.Type_2:
                        m_uiLabelName.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90098552);
                        break;
                    case E_TaskWaitShowType.Type_3:
                        m_uiLabelName.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90098553);
                        break;
                    default:
                        m_uiLabelName.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90098551);
                        break;
                }
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            SetDownCount();
            base.ShowFinished();
        }

        /// <summary>
        /// 设置倒计时
        /// </summary>
        void SetDownCount()
        {
            if(m_uiLabelDownCount != null)
            {
                m_nTickCount = CTools.TickCount();
                // nLastTime is compared on the same millisecond tick scale as CTools.TickCount, so
                // nTime is the remaining time in ms. It goes negative once that point has passed.
                int nTime = m_iUiLogic.nLastTime - m_nTickCount;
                string strcolor = null;
                string strTime = null;
                // Integer division truncates toward zero, so 10999 ms gives 10 and takes the
                // warning color, while 11000 gives 11 and keeps the normal color.
                if(nTime / 1000 <= 10)
                {
                    strcolor = "ff4200";
                }
                else
                {
                    strcolor = "ededed"; // 白色
                }

                strTime = string.Format("[c][{0}]{1}[/c]", strcolor, CTools.Get00_00TimeFormat(nTime));
                m_uiLabelDownCount.text = strTime;
                // Because of the same truncation, -999 ms still gives 0 and does not close the
                // window. The logic closes only once nTime is -1000 or lower.
                if (nTime / 1000 < 0)
                {
                    if (m_iUiLogic != null)
                    {
                        m_iUiLogic.Close();
                    }
                }
            }
        }

        private void Update()
        {
            // Each redraw stores a new tick, so with the default m_nTime of 1000 the label
            // refreshes about once a second.
            if (CTools.TickCount() - m_nTickCount >= 0 && CTools.TickCount() - m_nTickCount >= m_nTime)
            {
                SetDownCount();
            }
        }

        public override void Release()
        {
            m_nTickCount = 0;
            m_iUiLogic = null;

            base.Release();
        }
    }
}
