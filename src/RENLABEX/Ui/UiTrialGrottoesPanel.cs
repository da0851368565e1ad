/*
 * Shows a grotto trial's wave bar, organ icons, trigger state, gain text, a wave countdown and an
 * organ countdown. Init subscribes to TrialLogic's init, update and wave events and to the
 * server's single-organ-update and boss-arise messages, then pulls the data once. Each update
 * re-reads GetGrottoesData, redraws everything and restarts a 0.2 second TimeCallBack chain keyed
 * on updateTimeObj that rewrites the time labels. Show, the organ-update handler and RefreshTime
 * all write gainLabel, and the last writer wins. Release stops the chain, unsubscribes and clears
 * isBossShow.
 */
using System;
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialGrottoesPanel : UiMainWndLeftSubPanel
    {
        /// <summary>
        /// One organ slot set in the inspector: a state background sprite and an icon sprite.
        /// </summary>
        [System.Serializable]
        class OrganItem
        {
            [UnityEngine.SerializeField, UnityEngine.Tooltip("状态背景")]
            public UISprite background;

            [UnityEngine.SerializeField, UnityEngine.Tooltip("图片内容")]
            public UISprite icon;
        }

        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次文本")]
        private UILabel levelLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次进度条")]
        private UIProgressBar levelProgress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("波次进度条-简易副本")]
        private UIProgressBar simpleLevelProgress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("机关状态文本框")]
        private UILabel organStateLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("收益文本框")]
        private UILabel gainLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("机关倒计时文本框")]
        private UILabel organTimeLabel;

        /// <summary>
        /// Filled from index 0 by UpdatePanel. Slots past the end of data.organStates get the value
        /// 0 for both sprites.
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("机关列表")]
        private OrganItem[] organItems;

        TrialGrottoesData data;
        bool isBossShow;

        /// <summary>
        /// Key object for TimeCallBack, so StopAllSelf(updateTimeObj) cancels only this panel's
        /// pending ticks.
        /// </summary>
        object updateTimeObj = new object();

        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.TrialLogic.OnTrialInit += OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate += UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate += UpdateTrialData;

            ATPackage.Instance.RegistResponseCallback<STrialOneOrganUpdateMsg1159>((int)ProtocolId.Server.STrialOneOrganUpdateMsg1159, HandleSTrialOneOrganUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            OnTrialInit();
            UpdateTrialData();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(updateTimeObj);

            m_logic.MoudlePlay.TrialLogic.OnTrialInit -= OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate -= UpdateTrialData;
            m_logic.MoudlePlay.TrialLogic.OnTrialWaveUpdate -= UpdateTrialData;

            ATPackage.Instance.UnregistResponseCallBack<STrialOneOrganUpdateMsg1159>((int)ProtocolId.Server.STrialOneOrganUpdateMsg1159, HandleSTrialOneOrganUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);

            // Cleared here as well so a panel initialised again starts without the boss text.
            isBossShow = false;
            base.Release();
        }

        void OnTrialInit()
        {
            isBossShow = false;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

		public override void Show()
		{
            if (gainLabel != null)
            {
                // Default gain text on every show. Later organ-update messages, or the SUCCESS
                // trigger state in RefreshTime, replace it.
                gainLabel.text = CTools.GetTextByStrID(90100392);
            }
			base.Show();
		}

        void UpdateTrialData()
        {
            data = m_logic.MoudlePlay.TrialLogic.GetGrottoesData();
            UpdatePanel();
        }

        void UpdatePanel()
        {
            if (data != null)
            {
                // Only one of the two bars is visible at a time, and the value goes to the visible
                // one.
                CommonDesigner.SetObjectVisable(simpleLevelProgress, data.bIsSimpleTrial);
                CommonDesigner.SetObjectVisable(levelProgress, !data.bIsSimpleTrial);

                UIProgressBar uiProgress = data.bIsSimpleTrial ? simpleLevelProgress : levelProgress;
                if (uiProgress != null)
                {
                    // Maps the 1-based wave to a range from 0 to 1. For wave 2 of 3 that is 1/2 =
                    // 0.5, and a waveCount of 1 or less shows 1.
                    uiProgress.value = data.waveCount > 1 ? (data.waveNum - 1) / ((float)data.waveCount - 1) : 1f;
                }

                // data.organIds is read at the same index as data.organStates, so it must be at
                // least as long for the slots that are filled.
                for (int i = 0; i < organItems.Length; i++)
                {
                    if (i < data.organStates.Length)
                    {
                        SetIcon(organItems[i].background, GetBackground(data.organStates[i]));
                        SetIcon(organItems[i].icon, GetIcon(data.organIds[i], data.organStates[i]));
                    }
                    else
                    {
                        // Passes 0, the same value GetBackground and GetIcon return when they find
                        // no match.
                        SetIcon(organItems[i].background, 0);
                        SetIcon(organItems[i].icon, 0);
                    }
                }

                if (organStateLabel != null)
                {
                    // States not listed in GetTriggerStateDesc give string id 0.
                    organStateLabel.text = CTools.GetTextByStrID(GetTriggerStateDesc(data.organTriggerState));
                }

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
                int time = data != null ? (int)(data.lastTime - m_logic.MoudlePlay.Master.CurServerTime) : 0;
                // The countdown text is kept down to 0 seconds. The boss or wave text appears only
                // once the remainder is negative, unlike the armory panel, which switches below 1.
                if (time >= 0)
                {
                    levelLabel.text = CTools.GetTextByStrID(90100422, time);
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

                // Nested under the levelLabel check, so the gain text is refreshed only when
                // levelLabel exists. While the state is SUCCESS, this overwrites any organ-message
                // text on each tick, with rewardPercent shown as a whole percent (0.35 gives 35).
                if (data.organTriggerState == TrialGrottoesData.OrganTriggerState.SUCCESS && gainLabel != null)
                {
                    gainLabel.text = CTools.GetTextByStrID(90100395, (int)(data.rewardPercent * 100f));
                }
			}

            if (organTimeLabel != null)
            {
                // Seconds until the organ deadline, truncated. Once it passes, the label is
                // emptied rather than showing a negative value.
                int organLayst = data != null ? (int)(data.organLastTime - m_logic.MoudlePlay.Master.CurServerTime) : 0;
                if (organLayst >= 0)
                {
                    organTimeLabel.text = CTools.GetTextByStrID(90100396, organLayst);
                }
                else
                {
                    organTimeLabel.text = string.Empty;
                }
			}
        }

        /// <summary>
        /// Does nothing until data exists. For each organ slot whose id matches msg.id, types 1, 2
        /// and 3 each pick their own gain text, with ratio shown as a truncated percent (0.2 gives
        /// 20). Any other type leaves the label unchanged.
        /// </summary>
        private void HandleSTrialOneOrganUpdateMsg(STrialOneOrganUpdateMsg1159 msg)
        {
            if (data != null)
            {
                for (int i = 0; i < data.organIds.Length; i++)
                {
                    if (data.organIds[i] == msg.id)
                    {
                        if (msg.type == 1)
                        {
                            if (gainLabel != null)
                            {
                                gainLabel.text = CTools.GetTextByStrID(90100415, (int)(msg.ratio * 100f));
                            }
                        }
                        else if (msg.type == 2)
                        {
                            if (gainLabel != null)
                            {
                                gainLabel.text = CTools.GetTextByStrID(90100393, (int)(msg.ratio * 100f));
                            }
                        }
                        else if (msg.type == 3)
                        {
                            if (gainLabel != null)
                            {
                                gainLabel.text = CTools.GetTextByStrID(90100394, (int)(msg.ratio * 100f));
                            }
                        }
                    }
                }
            }
        }

        private void HandleSTrialBossAriseMsg(STrialBossAriseMsg1195 msg)
        {
            isBossShow = true;
        }

        /// <summary>
        /// Background sprite id per organ state, and 0 for any state not listed.
        /// </summary>
        int GetBackground(TrialGrottoesData.OrganState state)
        {
            switch (state)
            {
                case TrialGrottoesData.OrganState.NONE:
                    return 91203425;
                case TrialGrottoesData.OrganState.PROCEED:
                    return 91203426;
                case TrialGrottoesData.OrganState.FINISH:
                    return 91203427;
            }
            return 0;
        }

        /// <summary>
        /// Each config row is read as organ id followed by the icons for NONE, PROCEED and FINISH,
        /// and rows that are not exactly four long are skipped. The first row whose id matches and
        /// whose state is listed wins. With no match the result is 0.
        /// </summary>
        int GetIcon(int id, TrialGrottoesData.OrganState state)
        {
            int[][] values = GameConfigData.Get().trial_grottoes_organ_icons;
            for (int i = 0; i < values.Length; i++)
            {
                int[] value = values[i];
                if (value.Length == 4 && value[0] == id)
                {
                    switch (state)
                    {
                        case TrialGrottoesData.OrganState.NONE:
                            return value[1];
                        case TrialGrottoesData.OrganState.PROCEED:
                            return value[2];
                        case TrialGrottoesData.OrganState.FINISH:
                            return value[3];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// TRIGGER and PROCEED share one text, and any other state returns 0.
        /// </summary>
        int GetTriggerStateDesc(TrialGrottoesData.OrganTriggerState state)
        {
            switch (state)
            {
                case TrialGrottoesData.OrganTriggerState.FAIL:
                    return 90100390;
                case TrialGrottoesData.OrganTriggerState.TRIGGER:
                    return 90100389;
                case TrialGrottoesData.OrganTriggerState.PROCEED:
                    return 90100389;
                case TrialGrottoesData.OrganTriggerState.SUCCESS:
                    return 90100391;
            }
            return 0;
        }
    }
}
