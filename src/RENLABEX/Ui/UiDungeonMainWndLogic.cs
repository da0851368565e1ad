/*
 * Main in-dungeon window at MainUI level; its MainWndType selects the mode and defaults to
 * Dungeon.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDungeonMainWndLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongUnderwayWindow/ui_DigongUnderwayWindow.prefab";
        /// <summary>
        /// Kept across Close, so Open() without an argument reuses the type from the last
        /// Open(E_MainWndType).
        /// </summary>
        private E_MainWndType e_MainWndType = E_MainWndType.Dungeon;
        public E_MainWndType MainWndType
        {
            get { return e_MainWndType; }
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);

            base.Open();
        }


        /// <summary>
        /// The type is set before Open so it is already in place when the base open runs.
        /// </summary>
        public void Open(E_MainWndType mainWndType)
        {
            this.e_MainWndType = mainWndType;
            this.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
