/*
 * Window logic for a full-scene boss film screen at the roll-message level. The two-argument Open
 * stores two text ids in public fields and then calls the plain Open. The plain Open registers the
 * window prefab as a needed resource before the base open.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiBossFilmLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BossFilmWindow/ui_BossFilmWindow.prefab";

        public RENLABEX.Game.CMoudlePlay m_aMoudlePlay;
        public UiBossFilmLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public int m_nTxtIdOne;

        public int m_nTxtIdTwo;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// The ids are stored before Open runs, so they are already set when the window builds.
        /// </summary>
        public void Open(int TxtIdOne,int TxtIdTwo)
        {
            m_nTxtIdOne = TxtIdOne;

            m_nTxtIdTwo = TxtIdTwo;

            Open();
        }
        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        public override bool FullScene()
        {
            return true;
        }

        public override int GetUIGroup()
        {
            // 20 is ORed into the base group, so bits the base sets stay set; e.g. a base group of
            // 1 gives 21.
            return 20 | base.GetUIGroup();
        }
    }
}
