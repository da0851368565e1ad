/*
 * Entry pop-up for the dungeon, created and reused by UiDungeonMainLogic.OpenEnterLogic, which
 * passes itself as MainLogic. Open checks the current module and its dungeon info before loading
 * the window prefab and the map panel template.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiDungeonEnterLogic : BomberUiLogicBase
	{
        private	const	string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/ui_DigongIntoWindow.prefab";

        public	const	string const_strDungeonPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongAffairWindow/DigongIntoWindow_DigongMapModel.prefab";

        private	UiDungeonMainLogic				m_aMainLogic;
		private	List<CDungeonNodeInfo>				m_ltEnterNode = new List<CDungeonNodeInfo>();

        public UiDungeonEnterLogic(UiDungeonMainLogic aMainLogic)
        {
            m_aMainLogic = aMainLogic;
        }

        public	UiDungeonMainLogic	MainLogic { get { return m_aMainLogic; } }

        public	override	void	Open()
        {
            CMoudlePlay aMoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
            // If either check fails, Open returns before any resource is added or base.Open runs,
            // so the window stays hidden.
            if (aMoudlePlay == null)
            {
				return;
            }

			if (aMoudlePlay.LogicDungeon.DungeonInfo == null)
			{
				return;
			}

            AddNeedResources (const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources (const_strDungeonPanel, TUiResourceType.EPanel, false);

			base.Open();
        }

		public	override	void	Close()
		{
			// Emptied on every close so a reopen starts with no entry nodes.
			m_ltEnterNode.Clear();
			base.Close();
		}

        public	override	E_UIWindow_Level	UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
	}
}
