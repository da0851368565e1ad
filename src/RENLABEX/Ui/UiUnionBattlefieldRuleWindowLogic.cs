/*
 * Controls the popup that shows the union battlefield rules and ties it to the current map. Open
 * closes any showing copy first, so the map-change handler is added once per open, and Close
 * removes it again. When a map change finishes, the window closes.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionBattlefieldRuleWindowLogic : BomberUiLogicBase
    {
        public const string strPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldRuleWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionBattlefieldRuleWindowLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            m_iMoudlePlay.EventChangingMapFinish += OnMapChange;
            base.Open();
        }

        /// <summary>
        /// Runs through EventChangingMapFinish only while the window is open.
        /// </summary>
        private void OnMapChange()
        {
            Close();
        }

        public override void Close()
        {
            m_iMoudlePlay.EventChangingMapFinish -= OnMapChange;
            base.Close();

        }



        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
