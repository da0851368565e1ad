/*
 * Shows a hidden-rat trial's coin and silver counts, a percentage label, a position bar and a
 * state sprite. Init subscribes to TrialLogic's init and update events and pulls the data once.
 * Each update re-reads GetHiddenRatData and redraws, with no timer and no server messages. Release
 * removes both subscriptions.
 */
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialHiddenRatPanel : UiMainWndLeftSubPanel
    {
        [UnityEngine.SerializeField, UnityEngine.Tooltip("金币数量")]
        private UILabel coinLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("银币数量")]
        private UILabel silverLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("进度条文本")]
        private UILabel progressLabel;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("进度条")]
        private UIProgressBar progress;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("状态")]
        private UISprite stateSprite;

        /// <summary>
        /// Stays null until GetHiddenRatData returns data, and UpdatePanel writes nothing while it
        /// is null.
        /// </summary>
        TrialHiddenRatData data;

        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.TrialLogic.OnTrialInit += OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate += UpdateTrialData;

            OnTrialInit();
            UpdateTrialData();
        }

        public override void Release()
        {
            m_logic.MoudlePlay.TrialLogic.OnTrialInit -= OnTrialInit;
            m_logic.MoudlePlay.TrialLogic.OnTrialUpdate -= UpdateTrialData;

            base.Release();
        }

        /// <summary>
        /// Has no body, so trial init events change nothing here. The panel only redraws through
        /// OnTrialUpdate.
        /// </summary>
        void OnTrialInit()
        {

        }

        void UpdateTrialData()
        {
            data = m_logic.MoudlePlay.TrialLogic.GetHiddenRatData();
            UpdatePanel();
        }

        void UpdatePanel()
        {
            if (data != null)
            {
                if (coinLabel != null)
                {
                    coinLabel.text = data.coinNum.ToString();
                }

                if (silverLabel != null)
                {
                    silverLabel.text = data.silverNum.ToString();
                }

                if (progressLabel != null)
                {
                    // hpPercent is a fraction shown as a truncated whole percent: 0.456 gives 45.
                    progressLabel.text = CTools.GetTextByStrID(90100402, (int)(data.hpPercent * 100f));
                }

                if (progress != null)
                {
                    // posPercent goes straight into the bar, so it is expected as a fraction from
                    // 0 to 1.
                    progress.value = data.posPercent;
                }

                if (stateSprite != null)
                {
                    // The sprite is active only while isMouseActive is true.
                    ToolsForUI.FastSetActive(stateSprite, data.isMouseActive);
                }
            }
        }
    }
}
