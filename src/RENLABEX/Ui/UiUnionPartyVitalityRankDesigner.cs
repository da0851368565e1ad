/*
 * Shows the last party vitality ranking in a popup. Init wires the close button, hands the
 * embedded vitality panel this window's logic and its item prefab path, then initialises it and
 * fills it from the logic's LastVitalityInfo. Release frees the embedded panel before the base
 * release.
 */
using UnityEngine;

using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionPartyVitalityRankDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UiUnionPartyVitalityPanel m_aPartyVitalityPanel;

        [SerializeField]
        private GameObject m_aCloseBtn;

        private UiUnionPartyVitalityRankLogic aLogic;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_aCloseBtn, OnClickCloseBtn);

            aLogic = UiLogic as UiUnionPartyVitalityRankLogic;

            // When UiLogic is some other type, the close button is still wired but does nothing,
            // and the panel is never set up.
            if (aLogic != null && m_aPartyVitalityPanel != null)
            {
                m_aPartyVitalityPanel.UiLogic = UiLogic;
                m_aPartyVitalityPanel.strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildParty_activityModel.prefab";
                // The panel is initialised before Setup hands it the data to display.
                m_aPartyVitalityPanel.Init();
                m_aPartyVitalityPanel.Setup(aLogic.LastVitalityInfo);
            }
        }

        private void OnClickCloseBtn(GameObject go)
        {
            if (aLogic != null)
            {
                aLogic.Close();
            }
        }

        public override void Release()
        {
            if (m_aPartyVitalityPanel != null)
            {
                m_aPartyVitalityPanel.Release();
            }
            base.Release();
        }

        [BomberUiMethodEditor]
        public void CloseSelf()
        {
            UiLogic.Close();
        }
    }
}
