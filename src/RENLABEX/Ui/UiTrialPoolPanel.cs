/*
 * Shows a pool trial's wave bar, a countdown label, a monster or chest picture and a state label.
 * Init subscribes to TrialLogic's init, update and wave events and to the server's chest-arise and
 * boss-arise messages, then pulls the data once. Each data update resets to the monster view,
 * clears isChestShow and restarts a 0.2 second TimeCallBack chain that rewrites the countdown
 * label. The chest message switches to the chest view without redrawing, while the boss message
 * sets its flag and redraws. Release stops the chain, unsubscribes and clears both flags.
 */
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialPoolPanel : UiMainWndLeftSubPanel
    {
        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次文本")]
        private UILabel levelLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次进度条")]
        private UIProgressBar levelProgress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("怪物图片")]
        private UnityEngine.GameObject monsterObj;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("宝箱图片")]
        private UnityEngine.GameObject chestObj;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("状态文本")]
        private UILabel stateLabel;

        TrialPoolData data;
        /// <summary>
        /// Once the wave countdown is under 1 second, these flags pick the label text, and the boss
        /// text takes precedence over the chest countdown.
        /// </summary>
        bool isBossShow;
        bool isChestShow;

        object updateTimeObj = new object();

        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.TrialLogic.OnTrialInit += OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate += UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate += UpdateTrialData;

            ATPackage.Instance.RegistResponseCallback<STrialAwardBoxAriseMsg1196>((int)ProtocolId.Server.STrialAwardBoxAriseMsg1196, HandleSTrialAwardBoxAriseMsg);
            ATPackage.Instance.RegistResponseCallback<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            // Unlike the other trial panels, Init does not call OnTrialInit, so the flags start
            // from their false field defaults.
            UpdateTrialData();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(updateTimeObj);

            m_logic.MoudlePlay.TrialLogic.OnTrialInit -= OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate -= UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate -= UpdateTrialData;

            ATPackage.Instance.UnregistResponseCallBack<STrialAwardBoxAriseMsg1196>((int)ProtocolId.Server.STrialAwardBoxAriseMsg1196, HandleSTrialAwardBoxAriseMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            isBossShow = false;
            isChestShow = false;

            base.Release();
        }

        void OnTrialInit()
        {
            isChestShow = false;
            isBossShow = false;
        }

        void UpdateTrialData()
        {
            data = m_logic.MoudlePlay.TrialLogic.GetPoolData();
            UpdatePanel();
        }

        void UpdatePanel()
        {
            if (data != null)
            {
                if (levelProgress != null)
                {
                    levelProgress.value = data.waveCount > 1 ? (data.waveNum - 1) / ((float)data.waveCount - 1) : 1f;
                }

                // Every redraw restores the monster view, and only HandleSTrialAwardBoxAriseMsg
                // switches to the chest view.
                if (monsterObj != null)
                {
                    monsterObj.SetActive(true);
                }

                if (chestObj != null)
                {
                    chestObj.SetActive(false);
                }

                if (stateLabel != null)
                {
                    stateLabel.text = CTools.GetTextByStrID(90100547);
                }

                // Any data update ends the chest display, so the chest countdown shows only if the
                // chest message arrives after the latest update.
                isChestShow = false;

				RefreshTime();

				// Stopping before starting keeps repeated updates from stacking several tick
				// chains.
				TimeCallBack.StopAllSelf(updateTimeObj);
				TimeCallBack.BeginForNormalCallBack(updateTimeObj, 0.2f, new TimeCallBack.DelegateNormalCallBack(UpdateTime));
            }
        }

        /// <summary>
        /// Reschedules itself every 0.2 seconds while data is set, and the chain ends on the first
        /// tick that finds data null.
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
					else if (isChestShow)
					{
                        // Seconds until the chest deadline, truncated in the same way as the wave
                        // countdown.
                        int chestLastTime = data != null ? (int)(data.chestLastTime - m_logic.MoudlePlay.Master.CurServerTime) : 0;
						levelLabel.text = CTools.GetTextByStrID(90100546, chestLastTime);
					}
					else
					{
                        levelLabel.text = CTools.GetTextByStrID(90100388, data.waveNum, data.waveCount);
					}
				}
			}
		}

        /// <summary>
        /// Does not call UpdatePanel, because that would switch straight back to the monster view
        /// and clear isChestShow.
        /// </summary>
        private void HandleSTrialAwardBoxAriseMsg(STrialAwardBoxAriseMsg1196 msg)
        {
            if (monsterObj != null)
            {
                monsterObj.SetActive(false);
            }

            if (chestObj != null)
            {
                chestObj.SetActive(true);
            }

            if (stateLabel != null)
            {
                stateLabel.text = CTools.GetTextByStrID(90100548);
            }

            isChestShow = true;
        }

        private void HandleSTrialBossAriseMsg(STrialBossAriseMsg1195 msg)
        {
            isBossShow = true;
            // The redraw also resets the chest view and isChestShow, so after a boss only the boss
            // text can appear.
            UpdatePanel();
        }
    }
}
