/*
 * Holds only the prefab paths for the single PVP select window, its list entries and its small
 * reward items, plus the showLevelNum constant.
 */
namespace RENLABEX.Ui
{
	using System.Runtime.CompilerServices;

	public class UiExpeditionLogic : BomberUiLogicBase
	{
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SinglePVPWindow/ui_SinglePVP_SelectWindow.prefab";
		public const string const_strPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SinglePVPWindow/SinglePVPSelectWindow_ListModel.prefab";
		public const string const_strRewardPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
		public const int showLevelNum = 3;
	}
}
