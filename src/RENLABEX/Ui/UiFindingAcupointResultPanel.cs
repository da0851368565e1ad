/*
 * Shows a short success banner. ShowFindSuccess and ShowPairSuccess both turn on the effect and
 * word roots and set a different name sprite. Both then schedule HideMe after a delay of 3 through
 * TimeCallBack, keyed on this panel. Init starts both roots hidden, and Release stops any pending
 * callback.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LitJson;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFindingAcupointResultPanel : NGUIPanelBase
    {
        public GameObject m_objEffectRoot = null;
        public GameObject m_objWordRoot = null;

        public UISprite m_sprName = null;

        public override void Init()
        {
            if (m_objEffectRoot != null)
            {
                m_objEffectRoot.SetActive(false);
            }
            if (m_objWordRoot != null)
            {
                m_objWordRoot.SetActive(false);
            }

            base.Init();
        }

        public override void Release()
        {
            // Stops every timer keyed on this panel, so HideMe cannot run after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
        public void ShowFindSuccess()
        {
            if (m_objEffectRoot != null)
            {
                m_objEffectRoot.SetActive(true);
            }
            if (m_objWordRoot != null)
            {
                m_objWordRoot.SetActive(true);
            }
            SetIcon(m_sprName, 91201011);


            // Cancelling the pending hide first means a second success restarts the delay, and the
            // earlier timer cannot hide the new banner early.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 3, HideMe);
        }

        /// <summary>
        /// Hides only the two roots; the name sprite keeps its last icon until the next show.
        /// </summary>
        void HideMe(object iTarget)
        {
            if (m_objEffectRoot != null)
            {
                m_objEffectRoot.SetActive(false);
            }
            if (m_objWordRoot != null)
            {
                m_objWordRoot.SetActive(false);
            }
        }
        public void ShowPairSuccess()
        {
            if (m_objEffectRoot != null)
            {
                m_objEffectRoot.SetActive(true);
            }
            if (m_objWordRoot != null)
            {
                m_objWordRoot.SetActive(true);
            }
            SetIcon(m_sprName, 91201012);
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 3, HideMe);
        }
    }
}
