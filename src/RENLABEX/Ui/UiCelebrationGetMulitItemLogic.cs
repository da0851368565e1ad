/*
 * Opens a pop-up window that lists several items. Open registers the window prefab and the row
 * prefab as needed resources before calling the base open. The overload swaps in a new item list
 * first and then opens, so the window is built from that list.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;

namespace RENLABEX.Ui
{
	public class UiCelebrationGetMulitItemLogic : BomberUiLogicBase
	{
		/// <summary>界面路径</summary>
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/ui_RestrictionTipsWindow.prefab";
		public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/RestrictionTips_listModel.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
		/// <summary>
		/// The list starts empty and is replaced wholesale by the overload rather than filled in
		/// place.
		/// </summary>
		public List<UiGetMulit_ItemLogic.TheItemInfo> allTheItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();

		public UiCelebrationGetMulitItemLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay):base()
        {
            m_iMoudlePlay = aMoudlePlay;
        }

		public override void Open()
		{
			AddNeedResources (const_strDesignerPath, TUiResourceType.EUi, false);
			AddNeedResources (const_strItemPath, TUiResourceType.EPanel, false);
			base.Open();	
		}

		/// <summary>
		/// Replaces the list by reference rather than copying it. A window already showing is
		/// closed first so it rebuilds with the new items.
		/// </summary>
		public void Open(List<UiGetMulit_ItemLogic.TheItemInfo> _info)
		{
			if (IsShowing)
				Close ();
			allTheItem = _info;
			Open ();
		}

		public override void Close()
		{
			base.Close();
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			// The window is placed at the pop-up level.
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}
    }
}
