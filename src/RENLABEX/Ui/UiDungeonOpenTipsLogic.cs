/*
 * Pop-up announcing the dungeon opening; it reports AutoPop as true, sits at PopUI level and looks
 * up the current play module on each Open.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonOpenTipsLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Open/ui_Digong_OpenWindow.prefab";

        public	RENLABEX.Game.CMoudlePlay m_MoudlePlay;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

		public override	bool		AutoPop()
		{
			return true;
		}

        public	override	void	Open()
        {
            // The as-cast yields null when the current module is not a CMoudlePlay.
            this.m_MoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public	override	void	Close()
        {
            base.Close();
        }
    }
}
