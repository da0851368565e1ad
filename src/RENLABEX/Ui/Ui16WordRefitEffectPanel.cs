/*
 * Shows a refit multiplier with an effect in two calls. SetRefitEffect activates the panel, puts
 * the multiplier into a hidden label and shows the effect transform. SetRefitLabel then loads the
 * UI effect into that transform and reveals the label. Release hides the transform, and OnDestroy
 * removes the loaded effect using the same id and flag.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class Ui16WordRefitEffectPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("几倍暴击label")]
        private UILabel m_uiLabelTimesEffect = null;

        [SerializeField, Tooltip("暴击特效")]
        private Transform m_traMountRefitEffect = null;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so loading and removal share its
        /// state.
        /// </summary>
        private bool m_bCritEffectKey = false;
        
        public override void Init()
        {
            UIPanel aUIPanel = this.GetComponent<UIPanel>();
            if(aUIPanel != null)
            {
                // Set before base.Init; NGUI draws higher-depth panels over lower ones, so this
                // panel sits above panels with smaller depth.
                aUIPanel.depth = 6010;
            }

            base.Init();
        }

        /// <summary>
        /// 暴击信息
        /// </summary>
        public void SetRefitEffect(int nTimes)
        {
            this.gameObject.SetActive(true);

            if (m_uiLabelTimesEffect != null)
            {
                // Hidden here and shown only by SetRefitLabel, so the number appears together with
                // the loaded effect.
                m_uiLabelTimesEffect.gameObject.SetActive(false);
                m_uiLabelTimesEffect.text = nTimes.ToString();
            }

            if (m_traMountRefitEffect != null)
            { 
                m_traMountRefitEffect.gameObject.SetActive(true);
            }
        }

        public void SetRefitLabel()
        {
            if (m_uiLabelTimesEffect != null)
            {
                LoadUiEffect(91101036, m_traMountRefitEffect, ref m_bCritEffectKey);
                m_uiLabelTimesEffect.gameObject.SetActive(true);
            }
        }

        public override void Release()
        {
            if (m_traMountRefitEffect != null)
            {
                m_traMountRefitEffect.gameObject.SetActive(false);
            }
            base.Release();
        }

        private void OnDestroy()
        {
            if (m_traMountRefitEffect != null)
            {
                RemoveUiEffect(91101036, m_traMountRefitEffect, ref m_bCritEffectKey);
            }
        }
    }
}
