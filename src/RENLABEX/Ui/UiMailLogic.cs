/*
 * Declares a BomberUiLogicBase subclass for mail that adds no members.
 */
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiMailLogic:BomberUiLogicBase
    {

    }
}
