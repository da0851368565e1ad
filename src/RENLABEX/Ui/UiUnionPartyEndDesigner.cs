/*
 * Shows the vitality ranking when a union party ends. Init gives the vitality panel the logic and
 * the row prefab path, initializes it and fills it from UiUnionPartyEndLogic.CurVitalityInfo, and
 * Release releases it. Nothing is set up when the logic is another type or the panel is
 * unassigned.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;
using RENLABEX;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionPartyEndDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UiUnionPartyVitalityPanel m_aPartyVitalityPanel;

        #region Ugui Callback

        public override void Init()
        {
            base.Init();

            UiUnionPartyEndLogic aLogic = UiLogic as UiUnionPartyEndLogic;
            if (null != aLogic && null != m_aPartyVitalityPanel)
            {
                // The logic and path are assigned before Init, so they are in place when the panel
                // initializes.
                m_aPartyVitalityPanel.UiLogic = UiLogic;
                m_aPartyVitalityPanel.strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/testandfire_listModel.prefab";
                m_aPartyVitalityPanel.Init();
                m_aPartyVitalityPanel.Setup(aLogic.CurVitalityInfo);
            }
        }

        public override void Release()
        {
            if (null != m_aPartyVitalityPanel)
            {
                m_aPartyVitalityPanel.Release();
            }
            base.Release();
        }

        #endregion

        #region Button Event

        [BomberUiMethodEditor]
        public void CloseSelf()
        {
            this.UiLogic.Close();
        }
        #endregion

    }
}
