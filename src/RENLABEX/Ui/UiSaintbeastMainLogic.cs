/*
 * Opens the saint beast main window as a frame view of type UI_Saintbeast, loading the main prefab
 * plus the level item, property item and small currency item prefabs. After a reconnect it closes
 * and reopens the window so it is built again. Close and AnalyseParas only forward to the base.
 */
using UnityEngine;
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSaintbeastMainLogic : UiFrameViewLogic
    {
        private const string strSaintbeastMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/ui_SaintBeast_MainWindow.prefab";
        public const string strSaintbeastLevelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/SaintBeast_LevelItem.prefab";
        public const string strSaintbeastPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/SaintBeast_PropItem.prefab";
        public const string strCommonSmallItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiSaintbeastMainLogic(CMoudlePlay moudlePlay) : base() 
        {
            m_aMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            if (IsShowing) { Close(); }

            AddNeedResources(strSaintbeastMainPath, TUiResourceType.EUi);
            AddNeedResources(strSaintbeastLevelItemPath, TUiResourceType.EPanel);
            AddNeedResources(strSaintbeastPropPath, TUiResourceType.EPanel);
            AddNeedResources(strCommonSmallItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void ReconnectRefresh()
        {
            // The base refresh runs before the reopen. Open is called even when the window was not
            // showing, so a reconnect always leaves it open.
            base.ReconnectRefresh();

            if (IsShowing) { Close(); }
            Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        public override E_UIForType UIType()
        {
            // Fixed type key returned for this frame view.
            return E_UIForType.UI_Saintbeast;
        }
    }

}
