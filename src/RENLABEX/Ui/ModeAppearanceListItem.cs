/*
 * Declares an NGUIPanelBase subclass with no members of its own, tagged for the panel editor.
 */
namespace RENLABEX.Ui
{
    #region using

    using Game;
    using UnityEngine;

    #endregion using

    [BomberUiPanelEditor]
    public class ModeAppearanceListItem : NGUIPanelBase
    {
    }
}
