/*
 * A window logic type that adds nothing to BomberUiLogicBase.
 */
namespace RENLABEX.Ui
{
	using System.Runtime.CompilerServices;

	public class UiExpeditionHelpIconLogic : BomberUiLogicBase
	{
	}
}
