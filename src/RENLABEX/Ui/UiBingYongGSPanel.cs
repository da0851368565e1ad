/*
 * Shows a BingYong power value taken from the details logic's GetGsValue. The value sits in a
 * label whose parent container stays hidden until OpenBingYongGSPanel runs. Refreshing reloads the
 * value, closing hides the container and zeroes the stored value, and the tips button opens the
 * property panel.
 */
using RENLABEX.Data;
using UnityEngine;

/// <summary>
/// Ui_兵佣战力Panel
/// </summary>
namespace RENLABEX.Ui
{
    public class UiBingYongGSPanel : NGUIPanelBase
    {
        [SerializeField][Header("战力")]
        private UILabel m_labelGs;

        [SerializeField][Header("提示按钮")]
        private GameObject m_uiTipsBtn;

        private float m_fGS;

        private UiBingYongDetailsLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            // m_iLogic stays null when UiLogic is not a UiBingYongDetailsLogic; LoadGS and the
            // tips button then do nothing.
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiBingYongDetailsLogic;
            }

            ToolsForUI.FastSetActive(m_labelGs.gameObject.transform.parent.gameObject, false);
            ToolsForUI.AddClickEvent(m_uiTipsBtn, OnClickUiTips);

        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
            m_fGS = 0;
            base.Release();
        }


        public void OpenBingYongGSPanel()
        {
            ToolsForUI.FastSetActive(m_labelGs.gameObject.transform.parent.gameObject, true);
            LoadGS();
        }

        public void CloseBingYongGSPanel()
        {
            ToolsForUI.FastSetActive(m_labelGs.gameObject.transform.parent.gameObject, false);
            m_fGS = 0;
        }

        public void RefreshGS()
        {
            LoadGS();
        }

        public void LoadGS()
        {
            if (m_iLogic != null)
            {
                m_fGS = m_iLogic.GetGsValue();
                if (m_labelGs != null)
                {
                    // Written with float ToString, so a whole value such as 1200 shows without
                    // decimals.
                    m_labelGs.text = m_fGS.ToString();
                }
            }
        }

        private void OnClickUiTips(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenBingYongPropertyPanel();
            }
        }
    }
}
