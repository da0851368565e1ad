/*
 * Prepares a pop-up window that requests a window prefab and a panel prefab, then hands opening to
 * the base UI logic. Parameters and closing pass straight through to the base class, and the game
 * module given at construction is only stored for callers to read.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTreasureFengshuiDetailLogic : BomberUiLogicBase
    {
        ///ui资源路径
        const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_FengShuiTipsWindow_New.prefab";
        /// <summary>
        /// Public, unlike the window path, so code outside this class can refer to the same panel
        /// prefab.
        /// </summary>
        public const string strPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/FengShuiTipsWindow_Model_New.prefab";

        CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        { get { return m_aMoudlePlay; } }

        public UiTreasureFengshuiDetailLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }
        /// <summary>
        /// Open has no effect while the window already shows, so its state is kept.
        /// </summary>
        public override void Open()
        {
            if (!IsShowing)
            {
                AddNeedResources(strUiPath, TUiResourceType.EUi);
                AddNeedResources(strPropPanelPath, TUiResourceType.EPanel);
                base.Open();
            }
        }
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }
        public override void Close()
        {
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            // Pop-up level, unlike the main-UI virtual level used by the treasure detail window.
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

    }
}
