/*
 * Runs the dungeon heads-up window in one of two modes, a union dungeon or a personal dungeon,
 * chosen by the window logic's MainWndType. Init picks the mode, finds the matching dungeon logic
 * on the current play module, and hides the main window's tips button. It also subscribes
 * HideTipsbutton to that window's event and wires the exit button. The union mode starts a
 * repeating timer that redraws the close countdown. Release undoes this per mode: it stops the
 * timer, unsubscribes the handler and shows the tips button again, so Init must run before
 * Release.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using UnityEngine;

    /// <summary>
    /// Binds the dungeon main window's scene objects and keeps the mode-specific dungeon logic and
    /// the countdown timer handle between Init and Release.
    /// </summary>
    public class UiDungeonMainWndDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Tween on the tips button; HideTipsbutton drives it forward to show the button and in
        /// reverse to hide it.
        /// </summary>
        [SerializeField, Tooltip("动画按钮")]
        private TweenPosition m_uiTipsbuttonTween;
        public UIProgressBar m_uiProgress;
        [SerializeField, Tooltip("地宫结束倒计时")]
        private UILabel m_labelTime;
        [SerializeField, Tooltip("地宫结束文字")]
        private UILabel m_labelTitle;
        public GameObject m_objExitRoot;
        private UiDungeonMainWndLogic m_uiLogic;
        private CLogicDungeon m_aDungeonLogic;
        /// <summary>
        /// Handle of the repeating countdown timer; non-null only while the union timer runs, and
        /// set back to null whenever it is stopped.
        /// </summary>
        private TimeCallBack.CNormalCallBackInfo m_aCNormalCallBackInfo;
        private CLogicPersonalDungeon m_aPersonalDungeonLogic;

        /// <summary>
        /// Union-mode teardown: stops the timer first so RefreshTime cannot fire against cleared
        /// state.
        /// </summary>
        private void DungeonRelease()
        {
            if (this.m_aCNormalCallBackInfo != null)
            {
                this.m_aCNormalCallBackInfo.Stop();
                this.m_aCNormalCallBackInfo = null;
            }
            if (this.m_aDungeonLogic != null)
            {
                if ((this.m_aDungeonLogic.MoudlePlay.UIMainWnd != null) && (this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton != null))
                {
                    UiMainWndLogic uIMainWnd = this.m_aDungeonLogic.MoudlePlay.UIMainWnd;
                    // Delegate.Remove matches by target and method, so a freshly built delegate
                    // for this.HideTipsbutton removes the one added in InitUnionDungeon.
                    uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Remove(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
                }
                if ((this.m_aDungeonLogic.MoudlePlay.UIMainWnd != null) && (this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                {
                    // Passing true restores the tips button that InitUnionDungeon hid with false.
                    this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                }
                this.m_aDungeonLogic = null;
            }
        }

        /// <summary>
        /// Handler for the main window's tips-button event. If direct is true, it only sets the
        /// object's active state to key, with no animation. If direct is false and key is true, it
        /// activates the object and plays the tween forward. If direct is false and key is false,
        /// it only plays the tween in reverse and leaves the object active.
        /// </summary>
        private void HideTipsbutton(bool key, bool direct)
        {
            if (this.m_uiTipsbuttonTween != null)
            {
                if (direct || key)
                {
                    this.m_uiTipsbuttonTween.gameObject.SetActive(key);
                }
                if (!direct)
                {
                    if (key)
                    {
                        this.m_uiTipsbuttonTween.PlayForward();
                    }
                    else
                    {
                        this.m_uiTipsbuttonTween.PlayReverse();
                    }
                }
            }
        }

        public override void Init()
        {
            base.Init();
            // UiLogic must be a UiDungeonMainWndLogic, or the cast throws; Release later reads
            // MainWndType from this field too.
            this.m_uiLogic = (UiDungeonMainWndLogic) base.UiLogic;
            // Any other window type skips both setups, so no handler is subscribed and no timer
            // starts.
            switch (this.m_uiLogic.MainWndType)
            {
                case E_MainWndType.Union:
                    this.InitUnionDungeon();
                    break;

                case E_MainWndType.PersonalDungeon:
                    this.InitPersonalDungeon();
                    break;
            }
        }

        private void InitPersonalDungeon()
        {
            // The current module must be a CMoudlePlay, because the as-cast result is dereferenced
            // directly.
            this.m_aPersonalDungeonLogic = (CGameMaster.Instance.CurMoudle as CMoudlePlay).LogicPersonalDungeon;
            if (this.m_aPersonalDungeonLogic != null)
            {
                if ((this.m_aPersonalDungeonLogic.MoudlePlay != null) && (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                {
                    // Hides the main window's tips button while this dungeon window is up, and
                    // PersonalDungeonRelease shows it again.
                    this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false, false);
                }
                if (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd != null)
                {
                    UiMainWndLogic uIMainWnd = this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd;
                    uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Combine(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
                }
            }
            if (this.m_objExitRoot != null)
            {
                UIEventListener.Get(this.m_objExitRoot).onClick = new UIEventListener.VoidDelegate(this.OnClickExit);
            }
            if (this.m_labelTime != null)
            {
                // The personal mode shows no countdown and starts no timer, so the label is only
                // cleared.
                this.m_labelTime.text = string.Empty;
            }
            if (this.m_labelTitle != null)
            {
                this.m_labelTitle.text = CTools.GetTextByStrID(90175320);
            }
            // Stops any timer left from an earlier Init, so no countdown keeps running in this
            // mode.
            if (this.m_aCNormalCallBackInfo != null)
            {
                this.m_aCNormalCallBackInfo.Stop();
                this.m_aCNormalCallBackInfo = null;
            }
        }

        private void InitUnionDungeon()
        {
            this.m_aDungeonLogic = (CGameMaster.Instance.CurMoudle as CMoudlePlay).LogicDungeon;
            if (this.m_aDungeonLogic != null)
            {
                if ((this.m_aDungeonLogic.MoudlePlay != null) && (this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                {
                    this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false, false);
                }
                if (this.m_aDungeonLogic.MoudlePlay.UIMainWnd != null)
                {
                    UiMainWndLogic uIMainWnd = this.m_aDungeonLogic.MoudlePlay.UIMainWnd;
                    uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Combine(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
                }
            }
            if (this.m_objExitRoot != null)
            {
                UIEventListener.Get(this.m_objExitRoot).onClick = new UIEventListener.VoidDelegate(this.OnClickExit);
            }
            if (this.m_labelTitle != null)
            {
                this.m_labelTitle.text = CTools.GetTextByStrID(90191033);
            }
            // One refresh right away fills the label before the first timer tick.
            this.RefreshTime(null);
            // The old timer is stopped before a new one starts, so a second Init cannot leave two
            // timers redrawing the label.
            if (this.m_aCNormalCallBackInfo != null)
            {
                this.m_aCNormalCallBackInfo.Stop();
                this.m_aCNormalCallBackInfo = null;
            }
            // Repeats RefreshTime with a 1f interval until RefreshTime or DungeonRelease stops it.
            this.m_aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.RefreshTime), TimeCallBack.E_Style.E_Style_Repeat);
        }

        public override void OnSelfEnterScene()
        {
            // On scene entry in personal mode, the tips button is hidden again.
            if (((this.m_aPersonalDungeonLogic != null) && (this.m_aPersonalDungeonLogic.MoudlePlay != null)) && (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
            {
                this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false, false);
            }
            base.OnSelfEnterScene();
        }

        private void OnClickExit(GameObject o)
        {
            // Runs only if the player confirms. It sends CTransmitToWorldMsg447 with worldId -1,
            // then shows the tips button again for whichever mode this window is in.
            UiMessageBoxLogic.DelegateBtnCallBack onSend = delegate {
                RENLABEX.Net.ATPackage.Instance.SendToServer(new message.CTransmitToWorldMsg447 { worldId = -1 }, CGameMaster.Instance.NetGame, null);
                switch (this.m_uiLogic.MainWndType)
                {
                    case E_MainWndType.Union:
                        if ((this.m_aDungeonLogic.MoudlePlay != null) && (this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                        {
                            this.m_aDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                        }
                        break;

                    case E_MainWndType.PersonalDungeon:
                        if ((this.m_aPersonalDungeonLogic.MoudlePlay != null) && (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                        {
                            this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                        }
                        break;
                }
            };
            // Text ids stay -1 when the window type is neither mode.
            int iStrId = -1;
            int num2 = -1;
            switch (this.m_uiLogic.MainWndType)
            {
                case E_MainWndType.Union:
                    iStrId = 90190129;
                    num2 = 90090937;
                    break;

                case E_MainWndType.PersonalDungeon:
                    iStrId = 90175306;
                    num2 = 90175305;
                    break;
            }
            UiMessageBoxLogic messageBox = new UiMessageBoxLogic();
            // Each text starts as the lookup by its mode's id and is replaced by the TxtData entry
            // for the fixed id when the dictionary holds one.
            string content = CTools.GetTextByStrID(num2);
            TxtData contentData;
            if (AData<TxtData>.Dict.TryGetValue(90090937, out contentData))
            {
                content = contentData.Txt;
            }
            string title = CTools.GetTextByStrID(iStrId);
            TxtData titleData;
            if (AData<TxtData>.Dict.TryGetValue(90095259, out titleData))
            {
                title = titleData.Txt;
            }
            messageBox.OpenAskBox(content, onSend, title);
        }

        /// <summary>
        /// Dispatches teardown on the same MainWndType that Init used, then lets the base class
        /// release.
        /// </summary>
        public override void Release()
        {
            switch (this.m_uiLogic.MainWndType)
            {
                case E_MainWndType.Union:
                    this.DungeonRelease();
                    break;

                case E_MainWndType.PersonalDungeon:
                    this.PersonalDungeonRelease();
                    break;
            }
            base.Release();
        }

        /// <summary>
        /// Personal-mode teardown mirrors DungeonRelease, without a timer to stop.
        /// </summary>
        private void PersonalDungeonRelease()
        {
            if (this.m_aPersonalDungeonLogic != null)
            {
                if ((this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd != null) && (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton != null))
                {
                    UiMainWndLogic uIMainWnd = this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd;
                    uIMainWnd.EventHideTipsbutton = (UiMainWndLogic.DelegateHideTipsbutton) Delegate.Remove(uIMainWnd.EventHideTipsbutton, new UiMainWndLogic.DelegateHideTipsbutton(this.HideTipsbutton));
                }
                if ((this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd != null) && (this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null))
                {
                    this.m_aPersonalDungeonLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                }
                this.m_aPersonalDungeonLogic = null;
            }
        }

        /// <summary>
        /// Timer callback, with iTarget ignored. It reads the dungeon close time, truncates it to
        /// int, multiplies by 1000 and formats the result; a value of 75 passes 75000 to
        /// Get00_00TimeFormat.
        /// </summary>
        private void RefreshTime(object iTarget)
        {
            if (((this.m_aDungeonLogic != null) && (this.m_aDungeonLogic.MoudlePlay != null)) && (this.m_aDungeonLogic.MoudlePlay.LogicDungeon != null))
            {
                int num = (int) this.m_aDungeonLogic.MoudlePlay.LogicDungeon.m_CloseDungeonTime;
                string str = CTools.Get00_00TimeFormat(num * 1000);
                if (this.m_labelTime != null)
                {
                    this.m_labelTime.text = str;
                }
            }
            else if (this.m_aCNormalCallBackInfo != null)
            {
                this.m_aCNormalCallBackInfo.Stop();
                this.m_aCNormalCallBackInfo = null;
            }
        }
    }
}
