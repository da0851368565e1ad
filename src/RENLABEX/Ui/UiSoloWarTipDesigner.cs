/*
 * A tip window that can show a countdown to the logic's EndTime. ShowFinished hides the exit label
 * and, when the logic's IsShowCountDown is set, runs one refresh at once and then starts a looping
 * one-second timer. RefreshCountDown subtracts the current server time from EndTime and shows
 * whole seconds, stopping the timer and showing 0 once no time is left. The private obj is the key
 * for all of this instance's timers, and Release stops them so none fire after the window is gone.
 */
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiSoloWarTipDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// label
        /// </summary>
        [SerializeField]
        [Tooltip("文字label")]
        public UILabel m_uiExitLabel;
        /// <summary>
        /// 倒计时label
        /// </summary>
        [SerializeField]
        [Tooltip("倒计时label")]
        public UILabel m_uiCountDown;
        /// <summary>
        /// 逻辑层
        /// </summary>
        private UiSoloWarTipLogic m_uiLogic;
        /// <summary>
        /// 倒计时obj
        /// </summary>
        object obj = new object();

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The logic is read in ShowFinished and RefreshCountDown without a null check, so
            // UiLogic must be a UiSoloWarTipLogic.
            m_uiLogic = UiLogic as UiSoloWarTipLogic;
            base.Init();
            
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Every timer started with obj as its key is stopped before the base release.
            TimeCallBack.StopAllSelf(obj);
            base.Release();
        }

        /// <summary>
        /// ShowDone
        /// 当UI被显示出来时，即当  当前活跃 且 状态为显示 的时候
        /// 方法将在背后调用，ShowFinished适合用来进行活跃时的初始化操作。
        /// </summary>
        public override void ShowFinished()
        {
            ToolsForUI.FastSetActive(m_uiExitLabel, false);
            if (m_uiLogic.IsShowCountDown)
            {
                // Stopping first means showing the window again restarts the countdown instead of
                // adding a second loop.
                TimeCallBack.StopAllSelf(obj);
                // The direct call fills the label at once, rather than one second later when the
                // timer first fires.
                RefreshCountDown(null);
                TimeCallBack.BeginForNormalCallBack(obj, 1.0f, RefreshCountDown, TimeCallBack.E_Style.Loop);
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        /// <param name="iTarget"></param>
        private void RefreshCountDown(object iTarget)
        {
            // Both values are milliseconds. With 10 500 ms left, 10 500 / 1000 shows 10; with 999
            // ms left, integer division already shows 0 while the loop is still running.
            long nTimeLeft = m_uiLogic.EndTime - CGameMaster.Instance.CurServerTimeMS;
            if (null != m_uiCountDown)
            {
                if (nTimeLeft > 0)
                {
                    m_uiCountDown.text = CTools.GetTextByStrID(90175995, nTimeLeft / 1000);
                }
                else
                {
                    // Once the remaining time reaches zero or below, the loop is stopped and the
                    // countdown is pinned at 0.
                    TimeCallBack.StopAllSelf(obj);
                    if (null != m_uiCountDown)
                    {
                        m_uiCountDown.text = m_uiCountDown.text = CTools.GetTextByStrID(90175995, 0);
                    }

                }

            }
            
        }

    }
}
