/*
 * Shows the boss contend MVP effect as a pop-up window; the boss contend settlement window opens
 * it one second after loading and closes it along with itself.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeBossContendMvpEffectLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_UnionIntrusion_BossMVPWindow.prefab";

    	private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

    	public UiUnionInvadeBossContendMvpEffectLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // A second open while the window is shown goes through a full close before opening
            // again.
            if (this.IsShowing)
            {
                this.Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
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
