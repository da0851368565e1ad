/*
 * Pop-up for the dungeon closing countdown. Open(int) sets the remaining time to show, and a plain
 * Open() keeps the previous value, which is 60 before any set.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonCloseDelayTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Not reset by Close, so a later Open() reuses the last value passed to Open(int).
        /// </summary>
        private	int m_iSurplusDelatTime = 60;
        private	const	string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Open/ui_Digong_OverWindow.prefab";

        public	RENLABEX.Game.CMoudlePlay m_MoudlePlay;
        public	override	BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
	        return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public	int SurplusDelatTime { get { return m_iSurplusDelatTime; } }

        public	void	Open(int	_surpluseTime)
        {
	          m_iSurplusDelatTime = _surpluseTime;
	          Open();
        }

        public	override	void	Open()
        {
           // The as-cast leaves m_MoudlePlay null when the current module is not a CMoudlePlay.
           this.m_MoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
           AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
           base.Open();
        }

        public	override	void	Close()
        {
	        base.Close();	
        }
    }
}
