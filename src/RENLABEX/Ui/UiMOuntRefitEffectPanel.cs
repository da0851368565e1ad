/*
 * Shows a refit effect in two steps. SetRefitEffect activates the panel and the effect transform
 * and writes the multiplier into the label while keeping the label hidden. SetRefitLabel then
 * loads the UI effect onto that transform and reveals the label, so it is meant to follow
 * SetRefitEffect. Release only hides the effect. OnDestroy unloads it through the same
 * m_bCritEffectKey flag that the load passed by reference.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiMOuntRefitEffectPanel : NGUIPanelBase
    {
        [Tooltip("几倍暴击label"), SerializeField]
        private UILabel m_uiLabelTimesEffect;
        private bool m_bCritEffectKey;
        [Tooltip("暴击特效"), SerializeField]
        private Transform m_traMountRefitEffect;

        public override void Init()
        {
            UIPanel component = base.GetComponent<UIPanel>();
            if (component != null)
            {
                // A fixed render depth is set before base initialization. If there is no UIPanel
                // component, the step is skipped.
                component.depth = 6010;
            }
            base.Init();
        }

        private void OnDestroy()
        {
            if (this.m_traMountRefitEffect != null)
            {
                base.RemoveUiEffect(91101036, this.m_traMountRefitEffect, ref this.m_bCritEffectKey);
            }
        }

        public override void Release()
        {
            if (this.m_traMountRefitEffect != null)
            {
                this.m_traMountRefitEffect.gameObject.SetActive(false);
            }
            base.Release();
        }

        public void SetRefitEffect(int nTimes)
        {
            base.gameObject.SetActive(true);
            if (this.m_uiLabelTimesEffect != null)
            {
                // The label is hidden here and shown only by SetRefitLabel, so the number appears
                // a step after the effect.
                this.m_uiLabelTimesEffect.gameObject.SetActive(false);
                this.m_uiLabelTimesEffect.text = nTimes.ToString();
            }
            if (this.m_traMountRefitEffect != null)
            {
                this.m_traMountRefitEffect.gameObject.SetActive(true);
            }
        }

        public void SetRefitLabel()
        {
            if (this.m_uiLabelTimesEffect != null)
            {
                base.LoadUiEffect(91101036, this.m_traMountRefitEffect, ref this.m_bCritEffectKey);
                this.m_uiLabelTimesEffect.gameObject.SetActive(true);
            }
        }
    }
}
