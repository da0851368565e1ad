/*
 * Pop-up window logic whose only behaviour is reporting the PopUI window level.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiMyTeamPopUpButtonListLogic : BomberUiLogicBase 
{
    public override RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
    {
        return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
    }
}
