/*
 * Backs the union instance member progress window. Open loads the window and list-item prefabs,
 * asks UnionInstance for the member progress list and then hands over to the base open.
 * RequestMemberProcess can also be called on its own to ask for the list again.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成员进度界面的逻辑
    /// </summary>
    public class UiUnionInstanceMemberProcessLogic : BomberUiLogicBase
    {

        #region 成员变量
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/ui_unioncopy_SpeedWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/unioncopy_SpeedWindowList.prefab";
        
        private Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// 模块
        /// </summary>
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        #endregion

        #region 逻辑方法

        public UiUnionInstanceMemberProcessLogic(Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            // Closing first when already showing makes a repeated Open rebuild the window and
            // request the list again.
            if (IsShowing)
                Close();

            //ui.
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            RequestMemberProcess();
            base.Open();
        }

        public void RequestMemberProcess()
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.ReqUnionInstanceProcessList();
        }


        #region   重写函数

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            base.Close();

        }

        /// <summary>
        /// 结构 层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            //300
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion

        #endregion
    }
}
