/*
 * Opens the full-level effect window for one wing. OpenWithWingId looks the id up in the
 * LiteExtra.AData WingsData table and opens only when the lookup succeeds. The found row stays
 * readable through WingData, and Open registers the window prefab before the base class opens it.
 */
using UnityEngine;
using RENLABEX.Game;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingFullLevelLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_EffWindow.prefab";

        public RENLABEX.Data.WingsData WingData { get { return m_aWingData; } }
        private WingsData m_aWingData = null;

        public void OpenWithWingId(int nWingId)
        {
            // An unknown wing id makes the method return without opening, so the window never
            // shows for an id missing from the table.
            if (!LiteExtra.AData<RENLABEX.Data.WingsData>.Dict.TryGetValue(nWingId, out m_aWingData))
            {
                return;
            }
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }
    }
}
