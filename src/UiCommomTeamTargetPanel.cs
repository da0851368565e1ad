/*
 * A panel type marked with BomberUiPanelEditor that adds nothing to BomberUiPanel.
 */
using RENLABEX.Game;
using RENLABEX.Ui;

[BomberUiPanelEditor]
public class UiCommomTeamTargetPanel:BomberUiPanel
{
}
