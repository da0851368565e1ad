/*
 * Shows an armory trial's wave bar, a wave countdown label and a vehicle countdown. Init
 * subscribes to TrialLogic's init, update and wave events and to the server's boss-arise message,
 * then pulls the current data once. Each update re-reads GetArmoryData, redraws the bars and
 * restarts a 0.2 second TimeCallBack chain keyed on updateTimeObj, which keeps rewriting the time
 * labels. Release stops that chain before removing every subscription. isBossShow and
 * cacheLastTime carry state between ticks.
 */
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialArmoryPanel : UiMainWndLeftSubPanel
    {
        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次文本")]
        private UILabel levelLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次进度条")]
        private UIProgressBar levelProgress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("车辆进度条")]
        private UIProgressBar carProgress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("座驾状态")]
        private UILabel stateLabel;

        /// <summary>
        /// Stays null until GetArmoryData returns data, and UpdatePanel and UpdateTime do nothing
        /// while it is null.
        /// </summary>
        TrialArmoryData data;
        bool isBossShow;

        /// <summary>
        /// Key object for TimeCallBack, so StopAllSelf(updateTimeObj) cancels only this panel's
        /// pending ticks.
        /// </summary>
        object updateTimeObj = new object();

        /// <summary>
        /// Last vehicle countdown second written to stateLabel. -1 means no countdown was running
        /// on the last tick, which RefreshTime uses to raise the end notice only once.
        /// </summary>
        int cacheLastTime = -1;

        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.TrialLogic.OnTrialInit += OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate += UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate += UpdateTrialData;

            ATPackage.Instance.RegistResponseCallback<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            // Called directly so the panel shows the current state even if no event fires after
            // subscribing.
            OnTrialInit();
            UpdateTrialData();
        }

        public override void Release()
        {
            // Stopped first so no tick can run against a panel that is being torn down.
            TimeCallBack.StopAllSelf(updateTimeObj);

            m_logic.MoudlePlay.TrialLogic.OnTrialInit -= OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate -= UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate -= UpdateTrialData;

            ATPackage.Instance.UnregistResponseCallBack<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            base.Release();
        }

        public override void Show()
        {
            // Resetting to -1 makes the next positive tick rewrite stateLabel. It also keeps a
            // countdown that ended while the panel was hidden from raising the end notice.
            cacheLastTime = -1;
            base.Show();
        }

        void OnTrialInit()
        {
            isBossShow = false;
        }

        void UpdateTrialData()
        {
            data = m_logic.MoudlePlay.TrialLogic.GetArmoryData();
            UpdatePanel();
        }

        void UpdatePanel()
        {
            if (data != null)
            {
                if (levelProgress != null)
                {
                    // Maps the 1-based wave to a range from 0 to 1. For wave 3 of 5 that is 2/4 =
                    // 0.5. A waveCount of 1 or less has no range and shows 1, as a last wave does.
                    levelProgress.value = data.waveCount > 1 ? (data.waveNum - 1) / ((float)data.waveCount - 1) : 1f;
                }

                if (carProgress != null)
                {
                    carProgress.value = data.progress;
                }

                RefreshTime();

                // Stopping before starting keeps repeated updates from stacking several tick
                // chains.
                TimeCallBack.StopAllSelf(updateTimeObj);
                TimeCallBack.BeginForNormalCallBack(updateTimeObj, 0.2f, new TimeCallBack.DelegateNormalCallBack(UpdateTime));
            }
        }

        /// <summary>
        /// One tick of a self-rescheduling chain: each call schedules the next one 0.2 seconds
        /// later, and the chain ends on the first tick that finds data null.
        /// </summary>
        void UpdateTime(object obj)
        {
            if (data != null)
            {
                RefreshTime();

                TimeCallBack.StopAllSelf(updateTimeObj);
                TimeCallBack.BeginForNormalCallBack(updateTimeObj, 0.2f, new TimeCallBack.DelegateNormalCallBack(UpdateTime));
            }
        }

        void RefreshTime()
        {
            if (levelLabel != null)
            {
                // Seconds left in the wave: lastTime minus the server time, truncated to int.
                int levelLastTime = data != null ? (int)(data.lastTime - m_logic.MoudlePlay.Master.CurServerTime) : 0;

                // The countdown shows only while at least 1 second remains. Below that, the label
                // shows the boss text once a boss has arisen, or else the wave number out of the
                // wave count.
                if (levelLastTime >= 1)
                {
                    levelLabel.text = CTools.GetTextByStrID(90100422, levelLastTime);
                }
                else
                {
                    if (isBossShow)
                    {
                        levelLabel.text = CTools.GetTextByStrID(90100545);
                    }
                    else
                    {
                        levelLabel.text = CTools.GetTextByStrID(90100388, data.waveNum, data.waveCount);
                    }
                }
            }

            if (stateLabel != null)
            {
                int carLastTime = data != null ? (int)(data.carLastTime - m_logic.MoudlePlay.Master.CurServerTime) : 0;

                if (carLastTime > 0)
                {
                    // The check runs five times a second, so acting only when the second changes
                    // makes the 10 and 5 second notices fire once each. Example: ticks reading 10,
                    // 10, 10, 9 give one notice at the first 10 and label writes for 10 and 9.
                    if (cacheLastTime != carLastTime)
                    {
                        if (carLastTime == 10)
                        {
                            m_logic.MoudlePlay.ShowNotice(90100561);
                        }
                        else if (carLastTime == 5)
                        {
                            m_logic.MoudlePlay.ShowNotice(90100562);
                        }

                        stateLabel.text = CTools.GetTextByStrID(90100397, carLastTime);
                        cacheLastTime = carLastTime;
                    }

                    if (carProgress != null)
                    {
                        // While the vehicle countdown runs, the bar is forced full, overriding
                        // data.progress set in UpdatePanel.
                        carProgress.value = 1;
                    }
                }
                else
                {
                    // A value other than -1 means the previous tick was still counting down, so
                    // the end notice is shown on the first tick at or below zero.
                    if (cacheLastTime != -1)
                    {
                        m_logic.MoudlePlay.ShowNotice(90100563);
                    }

                    cacheLastTime = -1;
                    stateLabel.text = CTools.GetTextByStrID(90100398);
                }
            }
        }

        /// <summary>
        /// The flag changes the level label only after the wave countdown drops below 1 second. It
        /// is cleared again by OnTrialInit.
        /// </summary>
        private void HandleSTrialBossAriseMsg(STrialBossAriseMsg1195 msg)
        {
            isBossShow = true;
        }
    }
}
