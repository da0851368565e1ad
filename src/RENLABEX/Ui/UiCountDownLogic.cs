/*
 * Drives a timed countdown popup. Open(float, ...) turns the remaining seconds into an absolute
 * end tick, and the base Open queues the prefab and hooks map changes. Once the prefab has loaded,
 * a repeating 0.2 s timer polls LeftTime. Each time the whole-second value changes, the poll plays
 * a countdown sound within the configured range and raises EventUpdateLadderStartCountDown. When
 * the value goes negative, it closes the window, either at once or after a delay. Close resets the
 * timers, the map-change handler, the end tick and the mode flags, so a later Open starts clean.
 */
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCountDownLogic : BomberUiLogicBase
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_common_mainCDWindow/ui_common_mainCDWindow.prefab";

        /// <summary>
        /// Raised with the whole seconds left each time that value changes while it is zero or
        /// more; it is never raised with a negative value.
        /// </summary>
        public Action<int> EventUpdateLadderStartCountDown;

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Owner object for the delayed close timer; Close stops timers owned by it as well as
        /// those owned by this.
        /// </summary>
        private object delayCloseTimeObj = new object();

        private bool m_bIsUnionWarCountDown = false;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        //默认双数字倒计时，true是单数字倒计时
        public bool IsUnionWarCountDown { get { return m_bIsUnionWarCountDown; } }
        /// <summary>
        /// Always 0; the live remaining time comes from LeftTime.
        /// </summary>
        public int nResidueTime { get { return 0; } }

        public int nMaxContinueTime { get; private set; }
        public float fLastEffectTime { get; private set; }
        //为了避免影响之前的代码，需要区分灵力洞府和其他玩法的倒计时显示的，所以加上了这个参数，默认--无需特殊倒计时显示
        public E_CountDownType eCountDownType { get; private set; }

        /// <summary>
        /// 用结束时间减去NOW，得出剩余秒数
        /// </summary>
        public int LeftTime
        {
            get
            {
                // nEndTime and TickCount are in milliseconds. The cast truncates toward zero, so
                // anything from 999 ms before to 999 ms after the end reads as 0, and -1 appears
                // only once 1000 ms have passed the end tick. After Close, nEndTime is -1, so this
                // is strongly negative.
                return (int)((nEndTime - CTools.TickCount()) * 0.001f);
            }
        }

        public UiCountDownLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Closing first unhooks ChangeMap and stops the timers, so the handler below is
                // not subscribed twice.
                Close();
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            // Any map change closes the countdown; Close removes this handler again.
            MoudlePlay.EventChangingMap += ChangeMap;
            base.Open();
        }

        /// <summary>
        /// 打开倒计时
        /// </summary>
        /// <param name="fResidueTime">剩余秒数</param>
        /// <param name="_eCountDownType">倒计时类型</param>
        /// <param name="_nMaxContinueTime">显示剩余时间的最大值</param>
        /// <param name="lastEffectTime">窗口关闭剩余时间，避免关闭窗口时无缝衔接</param>
        /// <param name="_IsUnionWarCountDown">是否单数字倒计时</param>
        public void Open(float fResidueTime, E_CountDownType _eCountDownType = E_CountDownType.None, int _nMaxContinueTime = 100, float lastEffectTime = .7f, bool _IsUnionWarCountDown=false)
        {
            if (IsShowing)
            {
                Close();
            }
            // A zero duration is replaced by 0.999 s, which puts the end tick 999 ms ahead; e.g.
            // at tick 5000, nEndTime becomes 5999.
            if (fResidueTime == 0)
            {
                //如果之前是为了过滤0和负数，为什么会把0传过来呢
                fResidueTime = 0.999f;
            }

            nMaxContinueTime = _nMaxContinueTime;
            // Stores an absolute end tick rather than a duration, so the remaining time stays
            // right however often the timer fires; e.g. 5.5 s at tick 10000 gives 15500.
            nEndTime = (int)(fResidueTime * 1000f + CTools.TickCount());
            eCountDownType = _eCountDownType;
            fLastEffectTime = lastEffectTime;
            m_bIsUnionWarCountDown = _IsUnionWarCountDown;
            Open();
        }

        private int nEndTime = -1;
        public override void Close()
        {
            // Resetting the last-seen second lets the first poll after the next Open pass the
            // change check.
            nTimer = -9999;
            MoudlePlay.EventChangingMap -= ChangeMap;
            TimeCallBack.StopAllSelf(delayCloseTimeObj);
            TimeCallBack.StopAllSelf(this);
            nEndTime = -1;
            eCountDownType = E_CountDownType.None;
            m_bIsUnionWarCountDown = false;

            base.Close();
        }

        void ChangeMap()
        {
            Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // Polling starts only after the prefab load finishes, not in Open.
            StartCountDown();
        }
        void StartCountDown()
        {

            // Runs one poll at once, so the first value appears without waiting 0.2 s; the
            // repeating timer is owned by this and is stopped by Close.
            UpdateLadderStartCountDown(null);
            TimeCallBack.BeginForNormalCallBack(this, .2f, UpdateLadderStartCountDown, TimeCallBack.E_Style.E_Style_Repeat);
        }

        int nTimer = -9999;
        void UpdateLadderStartCountDown(object iTarget)
        {
            int _nTime = LeftTime;

            // Polls arrive every 0.2 s but the second changes only about once per second, so
            // repeated values are skipped; sounds and the event fire once per distinct second.
            if (nTimer == _nTime)
            {
                return; 
            }

            nTimer = _nTime;
            if (_nTime >= 0)
            {
                // While loading is in progress, sounds are skipped, but the event below still
                // fires.
                if (UILogicManager.Instance.LoadingStatus == false)
                {
                    // Sounds play only for values from 1 up to nMaxContinueTime (default 100); 0
                    // is silent.
                    if (_nTime <= nMaxContinueTime)
                    {
                        if (_nTime>0)
                        {
                            if (!m_bIsUnionWarCountDown)
                            {
                                MoudlePlay.World.AudioPlay.Play(91900910, CLogicAudioPlay.AudioType.Effect);
                            }
                            else
                            {
                                // In single-digit mode, the sound plays only during the last 10
                                // seconds.
                                if (m_bIsUnionWarCountDown && _nTime <= 10 && (eCountDownType != E_CountDownType.StartBattle || _nTime > 0))
                                {
                                    MoudlePlay.World.AudioPlay.Play(91901231, CLogicAudioPlay.AudioType.Effect);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A negative value first appears about one second after the end tick, so a delay
                // of fLastEffectTime - 1 puts the close about fLastEffectTime seconds after the
                // end; e.g. 1.5 gives a 0.5 s delay. Values up to 1, including the 0.7 default,
                // close at once.
                if (fLastEffectTime > 1)
                {
                    TimeCallBack.BeginForNormalCallBack(delayCloseTimeObj, fLastEffectTime - 1, (obj) => { Close(); }, TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    Close();
                }
                // Returning here keeps the negative value out of EventUpdateLadderStartCountDown.
                return;
            }
            if (EventUpdateLadderStartCountDown != null)
            {
                EventUpdateLadderStartCountDown(_nTime);
            }
        }

    }
}
