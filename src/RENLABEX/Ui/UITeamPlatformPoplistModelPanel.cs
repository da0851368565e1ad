/*
 * A small poplist row panel. SetData puts the text on the label and remembers another panel
 * object, and the button click wired in Init asks the UI logic to remove that remembered panel.
 */
using UnityEngine;
using LitJson;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UITeamPlatformPoplistModelPanel : NGUIPanelBase
    {
        [Header("按钮挂点")]
        [SerializeField]
        private GameObject m_uiButton;

        [Header("文字挂点")]
        [SerializeField]
        private UILabel m_uiLabel;

        private GameObject m_PoplistPanel;

        public void SetData(string txtLabel,GameObject obg)
        {
            if (m_uiLabel!= null)
            {
                m_uiLabel.text = txtLabel;
            }
            m_PoplistPanel = obg;
        }
        public override void Init()
        {
            if(m_uiButton != null)
            {
                // Assigning onClick replaces any earlier handler, so calling Init again does not
                // stack clicks.
                UIEventListener.Get(m_uiButton).onClick = uiButton;
            }
            base.Init();
        }

        private void uiButton(GameObject go)
        {
            if(m_PoplistPanel != null)
            {
                UiLogic.RemovePanel(m_PoplistPanel);
            }
            
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
