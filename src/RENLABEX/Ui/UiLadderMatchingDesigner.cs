/*
 * Runs the ladder matching wait screen. Init hides the main window's tips button, subscribes to
 * its hide event and wires the cancel button. ShowFinished sets the title and starts a repeating
 * one-second timer. Each tick reads the elapsed Timer from the logic. It either shows that value
 * as formatted time, or, once it reaches the configured match time, stops the timer and cancels
 * matching. Release undoes both hookups, shows the tips button again and stops the timer.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public  class UiLadderMatchingDesigner : NGUIDesignerBase
    {

        [Tooltip("碰撞")]
        [SerializeField]
        private UnityEngine.GameObject m_aCancelMatchingBtn;

        [Tooltip("标题")]
        [SerializeField]
        private UILabel m_aMatchingTargetLabel;

        [Tooltip("剩余时间")]
        [SerializeField]
        private UILabel m_aMatchingCDLabel;

        [Tooltip("动画按钮")]
        [SerializeField]
        private TweenPosition m_uiTipsbuttonTween;



        private UiLadderMatchingLogic m_iUiLogic = null;
        /// <summary>
        /// The last elapsed value read from the logic. It is compared with worldcopy_match_time *
        /// 1000, so a configured 30 ends matching once Timer reaches 30000.
        /// </summary>
        int time = 0;

        /// <summary>
        /// A single timer object reused for every start. Calling StopAllSelf on it before each
        /// start keeps at most one repeating callback alive.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiLadderMatchingLogic)UiLogic;
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
                {
                    // Hides the tips button while matching is shown. Release makes the same call
                    // with true to bring it back.
                    m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false, false);
                }

                if (m_iUiLogic.MoudlePlay.UIMainWnd != null)
                {
                    m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton += HideTipsbutton;
                }
            }

            if (null != m_aCancelMatchingBtn)
            {
                UIEventListener.Get(m_aCancelMatchingBtn).onClick += OnClickCancelMatchingBtn;
            }
        }

        public override void Release()
        {
            
            if (null != m_aCancelMatchingBtn)
            {
                UIEventListener.Get(m_aCancelMatchingBtn).onClick -= OnClickCancelMatchingBtn;
            }
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
                {
                    m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                }

                if (m_iUiLogic.MoudlePlay.UIMainWnd != null && m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton != null)
                {
                    m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton -= HideTipsbutton;
                }
            }
            TimeCallBack.StopAllSelf(m_timer);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_iUiLogic != null)
            {
                InItUi();
            }
        }

        //初始化界面数据用的
        private void InItUi()
        {
            if (m_aMatchingTargetLabel != null)
            {
                m_aMatchingTargetLabel.text = CTools.GetTextByStrID(90092222, m_iUiLogic.Template.nName);
            }            
            
            TimeCallBack.StopAllSelf(m_timer);
            // Called once at once so the label shows a value before the first one-second tick.
            refreshMatchingCDTime(m_timer);

            TimeCallBack.BeginForNormalCallBack(m_timer, 1f, new TimeCallBack.DelegateNormalCallBack(refreshMatchingCDTime), TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void refreshMatchingCDTime(object iTarget)
        {
            time = m_iUiLogic.Timer;

            if (time >= GameConfigData.Get().worldcopy_match_time * 1000)
            {
                // Stopping the timer before CancelMatching keeps later ticks from cancelling a
                // second time.
                TimeCallBack.StopAllSelf(m_timer);
                m_iUiLogic.CancelMatching();
            }
            else if (null != m_aMatchingCDLabel)
                m_aMatchingCDLabel.text = CTools.Get00_00TimeFormat(m_iUiLogic.Timer);
        }

        private void OnClickCancelMatchingBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.CancelMatching();
            }
        }

        /// <summary>
        /// key picks shown or hidden, and direct switches the object at once. When not direct,
        /// hiding plays the tween in reverse while the object stays active, and showing activates
        /// it and plays forward. For example, (false, true) only deactivates it, and (true, false)
        /// activates it and plays forward.
        /// </summary>
        private void HideTipsbutton(bool key, bool direct)
        {
            if (m_uiTipsbuttonTween != null)
            {
                if (direct || key)
                {
                    m_uiTipsbuttonTween.gameObject.SetActive(key);
                }
                if (!direct)
                {
                    if (!key)
                    {
                        m_uiTipsbuttonTween.PlayReverse();
                    }
                    else
                    {
                        m_uiTipsbuttonTween.PlayForward();
                    }
                }
            }
        }
    }
}
