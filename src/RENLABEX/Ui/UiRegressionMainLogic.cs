/*
 * Opens the returning-player reward window with its reward item prefab and passes a clicked
 * reward's id to the popularize logic's request. The play module given to the constructor is its
 * only dependency, exposed through MoudlePlay.
 */
using RENLABEX.Game;
using UnityEngine;

#region using
#endregion

/// <summary>
/// UiRegressionLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    /// <summary>
    /// Returning-player reward window. Clicking a reward sends its id to the server.
    /// </summary>
    public class UiRegressionMainLogic : BomberUiLogicBase
    {
        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        private const string const_strMain = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/ui_BackWindow.prefab";
        /// <summary>
        /// The reward item prefab is registered as a panel resource, so it loads along with the
        /// window skeleton before base.Open runs.
        /// </summary>
        public const string const_Item = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/BackWindow_RewardModel.prefab";
        #endregion

        //逻辑相关
        #region Logic define
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Logic包装
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        #endregion

        //构造析构
        #region constructed function
        /// <summary>
        /// 构造函数
        /// </summary>
        public UiRegressionMainLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        #endregion

        #region override function
        public override void Open()
        {
            // Calling Open while the window is showing closes it first, so every Open goes through
            // Close and then a fresh base.Open.
            if (IsShowing)
            {
                Close();
            }
            
            //添加骨架资源
            AddNeedResources(const_strMain, TUiResourceType.EUi);
            AddNeedResources(const_Item, TUiResourceType.EPanel);
            //调用Open函数
            base.Open();
        }

        public override void Close()
        {
            //调用Close函数
            base.Close();
        }
        #endregion

        #region logical function
        public void OnClickSelf(int id)
        {
            // The id is not checked here. Whatever id the clicked item supplies goes to
            // CGetBackRewardMsg2761 unchanged.
            MoudlePlay.LogicPopularize.CGetBackRewardMsg2761(id);
        }
        #endregion
    }
}
