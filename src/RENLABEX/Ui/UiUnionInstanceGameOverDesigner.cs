/*
 * Shows the battle result after a guild instance fight: the damage dealt, the damage percentage
 * and the boss's remaining HP, together with a 20-second countdown. The player leaves through the
 * logic's Exit either by pressing confirm or when the countdown runs out.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceGameOverDesigner : NGUIDesignerBase
    {
        [Header("确定按钮")]
        public GameObject m_objConfirmBtn;
        [Header("伤害值")]
        public UILabel m_uiHurtLabel;
        [Header("伤害百分比")]
        public UILabel m_uiHurtpercent;
        [Header("boss剩余血量")]
        public UILabel m_uiBossHp;
        [Header("倒计时退出")]
        public UILabel m_uiCountDown;

        private UiUnionInstanceGameOverLogic m_uiLogic;
        private int nTimer;
        /// <summary>
        /// The duration is in milliseconds, because it is compared with CTools.TickCount
        /// differences and divided by 1000 for display.
        /// </summary>
        private int m_nCountDownTime = 20 * 1000;		//20s

        public override void Init()
        {
            m_uiLogic = this.UiLogic as UiUnionInstanceGameOverLogic;
            ToolsForUI.AddClickEvent(m_objConfirmBtn, OnClickClose);
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiHurtLabel != null)
            {
                m_uiHurtLabel.text = m_uiLogic.GameEndInfo.Hurt.ToString();
            }
            if (m_uiHurtpercent != null)
            {
                // Fractions are shown as percentages with at most two decimals; for example, 0.125
                // becomes "12.5%".
                m_uiHurtpercent.text = (m_uiLogic.GameEndInfo.HurtPersent*100).ToString("0.##") + "%";
            }
            if (m_uiBossHp != null)
            {
                m_uiBossHp.text = (m_uiLogic.GameEndInfo.BossHp * 100).ToString("0.##") + "%";
            }
            if (m_uiCountDown != null)
            {
                // nTimer holds the deadline tick, not a remaining time, so each call can work out
                // the time left directly.
                nTimer = m_nCountDownTime + CTools.TickCount();
                // Any earlier timer on this designer is stopped first, so showing the window again
                // does not run two countdowns.
                TimeCallBack.StopAllSelf(this);
                // Called once at once so the label is filled before the first scheduled callback.
                CountDown(null);
                TimeCallBack.BeginForNormalCallBack(this, 1f, CountDown, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        //1秒调用
        public void CountDown(object iTarget)
        {
            if (m_uiCountDown != null)
            {
                // The remaining milliseconds are shown in whole seconds by integer division; for
                // example, 19500 shows as 19.
                int nDelta = nTimer - CTools.TickCount();
                if (nDelta <= 0)
                {
                    // The timer is stopped before Exit so it does not fire again after the window
                    // starts leaving.
                    TimeCallBack.StopAllSelf(this);
                    m_uiLogic.Exit();
                }
                else
                {
                    m_uiCountDown.text = CTools.GetTextByStrID(90171239, nDelta/1000);
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_uiLogic.Exit();
        }

        public override void Release()
        {
            // Stops the countdown so it cannot call Exit after the window is released.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }
}
