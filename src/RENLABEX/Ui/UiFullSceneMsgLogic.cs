/*
 * Opens the full-scene battlefield tips window by queuing its one designer prefab before the base
 * open runs.
 */
using RENLABEX.Game;

using BomberUiLogicBase = RENLABEX.Ui.BomberUiLogicBase;
using E_UIWindow_Level = RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level;


namespace RENLABEX.Ui
{
    public class UiFullSceneMsgLogic: BomberUiLogicBase
    {
        private const string const_designerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_BattlefieldTipsWindow.prefab";

        public override void Open()
        {
            // The resource is added before base.Open, so it is part of the load that Open starts.
            AddNeedResources(const_designerPath, TUiResourceType.EUi, false);            
            base.Open();
        }
    }
}
