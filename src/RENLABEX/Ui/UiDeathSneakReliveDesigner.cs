/*
 * Shows a revive countdown and a revive button: once shown, it wires the button and polls the
 * logic's remaining time every half second, writing it to a label in a minutes-and-seconds style
 * format. When the remaining time reaches zero or below, it stops its own timers and runs the same
 * revive path as the button. Release also stops the timers.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiDeathSneakReliveDesigner : NGUIDesignerBase
    {
        #region SerializeField


        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel m_uiSurplusTime;
        [SerializeField]
        [Tooltip("复活按钮")]
        private GameObject m_uiReliveBtn;

        #endregion

        private UiDeathSneakReliveLogic m_iUiLogic;
        #region UnityFunction

        public override void Init()
        {
            // The cast yields null if the logic is another type, and every handler checks for null
            // and then does nothing.
            m_iUiLogic = UiLogic as UiDeathSneakReliveLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_uiReliveBtn != null)
            {
                UIEventListener.Get(m_uiReliveBtn).onClick = OnCLickRelive;
            }
            // This first call fills the label at once, because the repeating callback first fires
            // half a second later.
            RefreshRelive(null);

            TimeCallBack.BeginForNormalCallBack(this, 0.5f, RefreshRelive, TimeCallBack.E_Style.E_Style_Repeat);
            base.ShowFinished();
        }
        
        private void RefreshRelive(object iTarget)
        {
            if (m_iUiLogic != null)
            {

                int nTempTime = m_iUiLogic.nSurplusTime;
                if (nTempTime <= 0)
                {
                    // Stopping the repeat before reviving means the revive request is sent from
                    // this timer only once.
                    TimeCallBack.StopAllSelf(this);
                    OnCLickRelive(null);
                }
                // The clamp makes a negative remaining time display as zero.
                nTempTime = nTempTime < 0 ? 0 : nTempTime;
                if (m_uiSurplusTime != null)
                {
                    m_uiSurplusTime.text = CTools.Get00_00TimeFormat(nTempTime);
                }
            }
        }

        private void OnCLickRelive(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickRelive();
            }
        }

        public override void Release()
        {
            // Stopping here keeps the repeating refresh from calling into a released panel.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        #endregion


        #region ButtonEvent
        #endregion
    }
}
