/*
 * Keeps the module reference and the CParkourInfo passed to Open(info), then loads the parkour
 * award window prefab and opens it on the main UI window level. Close adds nothing beyond the base
 * and leaves ParkourInfo as last set.
 */
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    public class UiParkourInCombatLogic : BomberUiLogicBase
    {
        private const string strParkourMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/ui_Parkour_AwardWindow.prefab";

        private Game.CMoudlePlay m_iMoudlePlay;
        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public Game.CParkourInfo ParkourInfo { get; private set; }

        public UiParkourInCombatLogic(Game.CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public void Open(Game.CParkourInfo info)
        {
            // Stored before Open so the window can read it when it is shown; Close does not clear
            // it.
            this.ParkourInfo = info;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strParkourMainPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Places this window on the main-UI level.
        /// </summary>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
