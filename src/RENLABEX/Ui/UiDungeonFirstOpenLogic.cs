/*
 * Opens the dungeon first-open window as a full-scene UI. Open registers its single prefab before
 * the base opening runs, and Close only defers to the base.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiDungeonFirstOpenLogic : BomberUiLogicBase
    {
        private const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Open/ui_Digong_FirstOpenWindow.prefab";
        public CMoudlePlay m_MoudlePlay;

        public UiDungeonFirstOpenLogic(CMoudlePlay aCMoudlePlay)
        {
            m_MoudlePlay = aCMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// Returning true marks this window as covering the whole scene rather than sitting over
        /// another view.
        /// </summary>
        public override bool FullScene()
        {
            return true;
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
