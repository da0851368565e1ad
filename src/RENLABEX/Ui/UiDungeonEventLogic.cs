/*
 * Pop-up listing dungeon events, loading the window prefab plus the event and item panel
 * templates. Callers pick an overload: one takes a dungeon node and uses its event list, the other
 * takes only a list.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiDungeonEventLogic: BomberUiLogicBase
	{
        private	const	string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/ui_DigongAffairWindow.prefab";

        public	const	string const_strEventPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/DigongAffairWindow_DigongAffairModel.prefab";

        public	const	string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public	override	void	Open()
        {
            AddNeedResources (const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources (const_strEventPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources (const_strItemPanel, TUiResourceType.EPanel, false);

			base.Open();
        }

		public	CDungeonNodeInfo	DungeonNode{ get; set; }

		public	List<CDungeonEvent>		AllDungeonEvents = new List<CDungeonEvent>();

		public	void	OpenWithEventId(CDungeonNodeInfo	aDungeonNode)
		{
            DungeonNode = aDungeonNode;

			// Stores the node's own list reference rather than a copy, so changes to
			// aDungeonNode.Events are seen here.
			AllDungeonEvents = aDungeonNode.Events;
            
			Open();
		}

	    /// <summary>
	    /// Leaves DungeonNode unchanged, which is null after a Close.
	    /// </summary>
	    public	void	OpenWithEventId(List<CDungeonEvent>		_allEvents)
		{
			AllDungeonEvents = _allEvents;
	        Open();
		}

		public	override	void	Close()
		{
            // AllDungeonEvents is not cleared; it keeps the last list until an overload replaces
            // it.
            DungeonNode = null;
            
			base.Close();
		}
	}
}
