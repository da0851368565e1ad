/*
 * Shows the main logic's FaQiValue as text in a label, and opens the main logic's full property
 * panel when the tips button is clicked. RefreshPower simply calls LoadPower, which reads the
 * value fresh on each call. After Release the logic reference is null, so refreshes and clicks do
 * nothing until Init runs again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFaQiPowerPanel : NGUIPanelBase
    {
        #region Member

        [SerializeField] [Header("战力")] private UILabel m_labelGs;

        [SerializeField] [Header("提示按钮")] private GameObject m_uiTipsBtn;

        private float m_FaQiPowerValule;

        private UiFaQiMainLogic m_iLogic;

        #endregion

        #region Function

        public override void Init()
        {
            base.Init();
            // The as-cast leaves m_iLogic null for any other logic type, which turns refreshes and
            // clicks into no-ops.
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiFaQiMainLogic;
            }
            ToolsForUI.AddClickEvent(m_uiTipsBtn, OnClickUiTips);

        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
            // Resets the cached value along with the logic reference.
            m_FaQiPowerValule = 0f;
            base.Release();
        }

        public void RefreshPower()
        {
            LoadPower();
        }

        public void LoadPower()
        {
            if (m_iLogic != null)
            {
                m_FaQiPowerValule = m_iLogic.FaQiValue;
                if (m_labelGs != null)
                {
                    // Uses the float's default ToString, so 1234.5 shows as "1234.5" under a
                    // culture whose decimal separator is a dot.
                    m_labelGs.text = m_FaQiPowerValule.ToString();
                }
            }
        }

        private void OnClickUiTips(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenAllPropertyPanel();
            }
        }
        #endregion
    }
}
