/*
 * Opens a pop-up window listing a set of integers. Open registers the window prefab and the
 * list-row prefab as needed resources before the base open runs. The overload closes a window that
 * is already showing, stores the new list and opens again.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;

namespace RENLABEX.Ui
{
	public class UiCelebrationShowPropListLogic : BomberUiLogicBase
	{
		/// <summary>界面路径</summary>
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/ui_HilarityTipsWindow.prefab";
		public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/HilarityTips_listModel.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
		/// <summary>
		/// This list is empty until the overload supplies one.
		/// </summary>
		public List<int> allTheItem = new List<int>();

		public UiCelebrationShowPropListLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay):base()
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
		/// Stores the caller's list by reference. A window already showing is closed and reopened
		/// with the new items.
		/// </summary>
		public void Open(List<int> _info)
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
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}
    }
}
