/*
 * Shows the number of MVP awards: when the window finishes showing, the label is set from the
 * logic's MpvCount before base.ShowFinished runs.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiUnionWarMVPEffectDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// MVP获得次数
        /// </summary>
        public UILabel m_nMvpCount = null;

        private UiUnionWarMvpEffectLogic m_uiLogic = null;
        public override void Init()
        {
            // The as cast yields null when UiLogic is another type.
            m_uiLogic = UiLogic as UiUnionWarMvpEffectLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_nMvpCount != null)
            {
                m_nMvpCount.text = m_uiLogic.MpvCount.ToString();
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
