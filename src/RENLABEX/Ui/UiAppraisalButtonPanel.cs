/*
 * Shows the magnifier button that starts an appraisal and plays the TweenPosition components on
 * one root one after another. Init disables every tween so none of them runs on its own.
 * ShowFinished starts the chain from the current index. Each tween's finish callback advances the
 * index and plays the next tween, and after the last one the index returns to zero. Clicks are
 * forwarded to the logic's OnClickAppraisal.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAppraisalButtonPanel : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("放大镜按钮-鉴定按钮")]
        private GameObject m_objButtonAppraisal = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("放大镜Tween根节点")]
        private GameObject m_objTweenPositionRoot = null;

        private UiAppraisalButtonLogic m_aUiLogic = null;

        private TweenPosition[] m_ltTweenPosition;

        private int nTweenIndex = 0;

        public UiAppraisalButtonPanel()
        {
        }

        public override void Init()
        {
            base.Init();

            this.m_aUiLogic = this.UiLogic as UiAppraisalButtonLogic;

            // Every TweenPosition on the root is collected, and their order here is the play
            // order.
            m_ltTweenPosition = m_objTweenPositionRoot.GetComponents<TweenPosition>();

            for (int i = 0; i < m_ltTweenPosition.Length; i++)
            {
                m_ltTweenPosition[i].enabled = false;
            }

            if (this.m_objButtonAppraisal != null)
            {
                // Added here and removed with -= in Release.
                UIEventListener.Get(this.m_objButtonAppraisal).onClick += OnRealyAppraisal;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            this.OnPlayTweenPosition();
        }

        public override void Release()
        {
            if (this.m_objButtonAppraisal != null)
            {
                UIEventListener.Get(this.m_objButtonAppraisal).onClick -= OnRealyAppraisal;
            }
            base.Release();
        }

        private void OnPlayTweenPosition()
        {
            // Trace with two tweens: index 0 plays, its finish sets 1 and plays that tween, and
            // the second finish sets 2, which falls to the else branch and resets to 0 for the
            // next show.
            if (nTweenIndex < m_ltTweenPosition.Length)
            {
                m_ltTweenPosition[nTweenIndex].SetOnFinished(() =>
                {
                    nTweenIndex++;
                    OnPlayTweenPosition();
                });

                // Rewinds before playing, so a tween that already ran starts again from its
                // beginning.
                m_ltTweenPosition[nTweenIndex].ResetToBeginning();
                m_ltTweenPosition[nTweenIndex].PlayForward();
            }
            else
            {
                nTweenIndex = 0;
            }
        }

        private void OnRealyAppraisal(GameObject go)
        {
            this.m_aUiLogic.OnClickAppraisal();
        }
    }
}
