/*
 * Shows a countdown label with a fire effect that both vanish when an end time is reached. Setup
 * compares the end time with the server time; if time remains, it shows the label, loads the
 * effect and starts the countdown, otherwise it hides both. Update writes the remaining value
 * whenever it changes and hides both at zero. Release stops the countdown and removes the effect,
 * and theFireKey tracks the effect's load state across these calls.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiUnionPartyBonfirePanel : NGUIPanelBase
    {
        [SerializeField]
        private UILabel m_uiLabelTime;
        [SerializeField, Header("添火特效")]
        private GameObject theFire;

        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect, which keep it in step with the
        /// effect's state.
        /// </summary>
        private bool theFireKey = false;

        private bool m_bUpdate = false;
        private int m_nLastTime = 0;
        private int m_nEndTime = 0;

        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            m_bUpdate = false;
            m_nLastTime = 0;

            if (theFire != null)
            {
                this.RemoveUiEffect(91101093, theFire.transform, ref this.theFireKey);
            }
            base.Release();
        }

        public void Setup(int nEndTime)
        {
            if (null == m_uiLabelTime)
            {
                return;
            }

            m_bUpdate = false;
            m_nEndTime = nEndTime;
            // End time 1060 at server time 1000 leaves 60, so the countdown starts.
            int nTimer = nEndTime - (int)CGameMaster.Instance.CurServerTime;
            if (nTimer > 0)
            {
                m_bUpdate = true;
                ToolsForUI.FastSetActive(m_uiLabelTime, true);

                if (theFire != null)
                {
                    LoadUiEffect(91101093, theFire.transform, ref this.theFireKey);
                }
                CTools.SetActive(theFire, true);
            }
            else
            {
                CTools.SetActive(theFire, false);
                ToolsForUI.FastSetActive(m_uiLabelTime, false);
            }
        }

        void Update()
        {
            if (m_bUpdate)
            {
                int nTimer = m_nEndTime - (int)CGameMaster.Instance.CurServerTime;
                if (nTimer != m_nLastTime)
                {
                    m_nLastTime = nTimer;
                    // Only the raw number is shown, without a format text.
                    m_uiLabelTime.text = nTimer.ToString();
                }

                if (nTimer <= 0)
                {
                    ToolsForUI.FastSetActive(m_uiLabelTime, false);
                    CTools.SetActive(theFire, false);
                    m_bUpdate = false;
                }
            }
        }
    }
}
