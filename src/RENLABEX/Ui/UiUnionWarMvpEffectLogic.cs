/*
 * Shows the battlefield MVP effect pop-up and carries the MVP count for its view. Open(int) stores
 * the count before opening, so the view can read it through MpvCount once loaded. Opening while
 * already shown closes the window and loads it again.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionWarMvpEffectLogic:BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_BattlefieldMVPWindow.prefab";

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public UiUnionWarMvpEffectLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Keeps its last value between showings. Only Open(int) changes it; the plain Open leaves
        /// it as it is.
        /// </summary>
        private int m_nMvpCount;

        public int MpvCount { get { return m_nMvpCount; } }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPath, TUiResourceType.EUi);

            base.Open();
        }

        public void Open(int MvpCount)
        {
            m_nMvpCount = MvpCount;
            Open();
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
