/*
 * Keeps the play module given at construction and exposes it read-only. Open queues the notice
 * prefab as a UI resource and leaves loading and display to the base class. Close adds nothing
 * beyond the base.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Territory notice window. Calling Open while it is showing does nothing.
    /// </summary>
    public class UiDragonVeinFightingLogic : BomberUiLogicBase
    {
        //PATH;
        public const string strWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryNoticeWindow.prefab";

        /// <summary>
        /// Set only in the constructor. Neither Open nor Close reads it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiDragonVeinFightingLogic(CMoudlePlay _iMoudlePlay)
        {
            this.m_iMoudlePlay = _iMoudlePlay;
        }

        public override void Open()
        {
            if (this.IsShowing == true)
            {
                return;
            }

            AddNeedResources(strWindowPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
