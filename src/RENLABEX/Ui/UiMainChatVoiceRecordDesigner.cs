/*
 * Shows the voice recording overlay. It subscribes to the social logic's recording time, volume
 * and finish events, feeds the first two into sliders and hides its root on finish. Release
 * removes the same handlers from the same logic before dropping the reference.
 */
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiMainChatVoiceRecordDesigner : NGUIDesignerBase {

        #region 编辑器参数

        [SerializeField]
        [TooltipAttribute("音量精灵")]
        private UISlider m_uiSprVolume;

        [SerializeField]
        [TooltipAttribute("时间精灵")]
        private UISlider m_uiSprTime;

        [SerializeField]
        [TooltipAttribute("根节点")]
        private Transform m_trsRoot;

        #endregion

        #region 属性

        private UiChatVoiceRecordLogic m_iLogic;

        #endregion


        public override void Init() {
            base.Init();
            // When UiLogic is not a UiChatVoiceRecordLogic, no events are subscribed, and Release
            // has nothing to unsubscribe.
            m_iLogic = this.UiLogic as UiChatVoiceRecordLogic;
            if (m_iLogic != null) {
                m_iLogic.MoudlePlay.SocialLogic.EventRecordFinish += OnFinish;
                m_iLogic.MoudlePlay.SocialLogic.EventRecordingTime += OnTime;
                m_iLogic.MoudlePlay.SocialLogic.EventRecordingVolume += OnVolume;
            }
            // This resets the time slider to 0 on each Init, before any recording event arrives.
            OnTime(0);
        }

        void OnVolume(float fFactor) {
            if (m_uiSprVolume) {
                m_uiSprVolume.value = fFactor;
            }
        }

        void OnTime( float fFactor ) {
            if (m_uiSprTime) {
                m_uiSprTime.value = fFactor;
            }
        }

        /// <summary>
        /// Hiding only deactivates the root, so the handlers stay subscribed until Release.
        /// </summary>
        void OnFinish(string strRecordPath) {
            Hide();
        }


        public override void Release() {
            if (m_iLogic != null) {
                // Unsubscribing must happen before m_iLogic is cleared, or the handlers would stay
                // attached to the social logic.
                m_iLogic.MoudlePlay.SocialLogic.EventRecordFinish -= OnFinish;
                m_iLogic.MoudlePlay.SocialLogic.EventRecordingTime -= OnTime;
                m_iLogic.MoudlePlay.SocialLogic.EventRecordingVolume -= OnVolume;
            }
            m_iLogic = null;
            base.Release();
        }


        public override void ShowFinished() {
            base.ShowFinished();
        }


        public void Show() {
            if (m_trsRoot) {
                m_trsRoot.gameObject.SetActive(true);
            }
        }

        public void Hide() {
            if (m_trsRoot) {
                m_trsRoot.gameObject.SetActive(false);
            }
        }
    }
}
