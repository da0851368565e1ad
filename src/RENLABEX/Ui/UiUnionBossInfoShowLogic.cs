/*
 * Logic for the union explanation window, which loads one window prefab and one left-side item
 * panel prefab. InitLogic calls SetTheMessage(true) and Close calls SetTheMessage(false), so any
 * listener hookup is paired with its removal across one open and close.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    //介绍界面
    public class UiUnionBossInfoShowLogic:BomberUiLogicBase
    {
        //方法路径
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ExplainWindow.prefab";

        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionExplain_LeftModel.prefab";

        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            // Runs before base.InitLogic, so any listeners are in place before the base setup.
            SetTheMessage(true);
            base.InitLogic();
}
        public override void Close()
        {
            // Runs before base.Close, matching the call made in InitLogic.
            SetTheMessage(false);
 
            base.Close();
        }
        /// <summary>
        /// 如有事件监听,请在此处理;
        /// </summary>
        /// <param name="IsListen"></param>
        private void SetTheMessage(bool IsListen)
        {
        }
        #endregion
    }
}
