/*
 * Opens a window from one EUi prefab and one EPanel prefab, registering both before base.Open. It
 * also brackets the base InitLogic and Close with SetTheMessage(true) and SetTheMessage(false).
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinEventRecordLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ExplainWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionExplain_LeftModel.prefab";

        /// <summary>
        /// No IsShowing check is made, so every call registers both resources and calls base.Open,
        /// even while the window is already showing.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void InitLogic()
        {
            SetTheMessage(true);

            base.InitLogic();
        }

        public override void Close()
        {
            SetTheMessage(false);
            base.Close();
        }

        private void SetTheMessage(bool IsListen)
        {
        }

        //***** 方法 *****//
        public void OnClickTheOneTec()
        {

        }
    }

}
