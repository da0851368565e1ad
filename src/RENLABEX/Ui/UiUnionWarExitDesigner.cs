/*
 * Drives an exit button with an optional countdown label. Init hooks the main window's hide-tips
 * event so the button is hidden or slid back in along with it, and Release unhooks it and stops
 * the timer. ShowFinished shows the countdown only when the logic asks for it, and starts a
 * looping one-second refresh that stops once the end time passes. Clicking opens a confirmation
 * box whose callback is the logic's ExitInstance.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiUnionWarExitDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("点击collider")]
        public GameObject m_objExitRoot;
        [SerializeField, Tooltip("退出文字")]
        public UILabel m_uiExitLabel;
        [Tooltip("倒计时label"), SerializeField]
        public UILabel m_uiCountDown;
        [SerializeField, Tooltip("按钮动画")]
        private TweenPosition m_uiExitButtonTween;
        private UiUnionWarExitLogic m_uiLogic;

        public override void Init()
        {
            this.m_uiLogic = base.UiLogic as UiUnionWarExitLogic;
            if (this.m_uiLogic.m_iMoudlePlay.UIMainWnd != null)
            {
                this.m_uiLogic.m_iMoudlePlay.UIMainWnd.EventHideTipsbutton += new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton);
            }
            ToolsForUI.AddClickEvent(this.m_objExitRoot, new UIEventListener.VoidDelegate(this.OnClickExit));
            base.Init();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            if (this.m_uiLogic.m_iMoudlePlay.UIMainWnd != null)
            {
                this.m_uiLogic.m_iMoudlePlay.UIMainWnd.EventHideTipsbutton -= new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton);
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            if ((null != this.m_uiCountDown) && (this.m_uiCountDown != null))
            {
                CTools.SetActive(this.m_uiCountDown.gameObject, this.m_uiLogic.IsShowCountDown);
            }
            if (this.m_uiLogic.IsShowCountDown)
            {
                // Stop any earlier loop first so repeated ShowFinished calls never run two timers,
                // then refresh once so the label is filled before the first tick.
                TimeCallBack.StopAllSelf(this);
                this.RefreshCountDown(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.RefreshCountDown), TimeCallBack.E_Style.Loop);
            }
            // If the detail map is already showing, hide the button right away.
            if (this.m_uiLogic.m_iMoudlePlay.UIDetialMap.IsShowing)
            {
                this.HideTipsbutton(false, false);
            }
            base.ShowFinished();
        }

        private void RefreshCountDown(object obj)
        {
            // Remaining time is EndTime minus the current tick count; at zero or below, the loop
            // stops and the label is pinned to 00:00.
            int num = this.m_uiLogic.EndTime - CTools.TickCount();
            if ((null != this.m_uiCountDown) && (this.m_uiCountDown != null))
            {
                if (num > 0)
                {
                    this.m_uiCountDown.text = CTools.Get00_00TimeFormat(num);
                }
                else
                {
                    TimeCallBack.StopAllSelf(this);
                    if ((null != this.m_uiCountDown) && (this.m_uiCountDown != null))
                    {
                        this.m_uiCountDown.text = "00:00";
                    }
                }
            }
        }

        private void HideTipsbutton(bool key, bool direct)
        {
            if (this.m_uiExitButtonTween != null)
            {
                // Showing restarts the tween from its beginning so the button slides in each time;
                // hiding only deactivates it.
                this.m_uiExitButtonTween.gameObject.SetActive(key);
                if (key)
                {
                    this.m_uiExitButtonTween.ResetToBeginning();
                    this.m_uiExitButtonTween.PlayForward();
                }
            }
        }

        private void OnClickExit(GameObject go)
        {
            // The confirmation text differs when IsInRaidersLostArk is true; both boxes pass
            // ExitInstance as the button callback.
            if (this.m_uiLogic.m_iMoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
            {
                this.m_uiLogic.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(90176791, new UiMessageBoxLogic.DelegateBtnCallBack(this.m_uiLogic.ExitInstance), string.Empty);
            }
            else
            {
                this.m_uiLogic.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(90090937, new UiMessageBoxLogic.DelegateBtnCallBack(this.m_uiLogic.ExitInstance), string.Empty);
            }
        }
    }
}
