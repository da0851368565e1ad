/*
 * Entry window for the UI template systems: it registers one fixed prefab as its UI resource on
 * every Open and reports the pop-up window level.
 */
using UnityEngine;

using LiteCommon;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI模板功能入口UI逻辑
    /// </summary>
    public class UiTempSystemEnterLogic : BomberUiLogicBase
    {
        public const string strDesPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GrowingUpWindow/ui_GrowingUpMainWindow.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiTempSystemEnterLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Registered on every Open, before base.Open, following the same order as the other
            // windows.
            AddNeedResources(strDesPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// Adds nothing beyond the base close.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Reports pop-up level to the window framework for this entry window.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
