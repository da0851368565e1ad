/*
 * Opens the code exchange window with a type chosen by the caller, and sends any entered code
 * together with that type to the popularize logic. The type lasts only while the window is open:
 * OpenType sets it after any close, and Close returns it to 0.
 */
using RENLABEX.Game;
using UnityEngine;

#region using
#endregion

/// <summary>
/// UipopularGetRewardLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class UipopularGetRewardLogic : BomberUiLogicBase
    {
        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        private const string const_strMain = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/ui_CdkWindow.prefab";

        #endregion

        //逻辑相关
        #region Logic define
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Type sent with each exchanged code. The recruit window passes 1 and the recall window
        /// passes 2; it is 0 outside an open window.
        /// </summary>
        int type = 0;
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
        public UipopularGetRewardLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// A showing window is closed before the type is set, because Close would
        /// reset it to 0.
        /// </summary>
        public void OpenType(int _type)
        {
            if (IsShowing)
            {
                Close();
            }
            type = _type;
            Open();
        }

        #endregion

        #region override function
        public override void Open()
        {
            // Reached from OpenType, the window is already closed. A direct Open on a showing
            // window closes it here, which resets type to 0.
            if (IsShowing)
            {
                Close();
            }

            //添加骨架资源
            AddNeedResources(const_strMain, TUiResourceType.EUi);

            //调用Open函数
            base.Open();
        }

        public override void Close()
        {
            type = 0;
            //调用Close函数
            base.Close();
        }
        #endregion

        #region logical function

        public void OnClickExchange(string strCDK)
        {
            // The type set by OpenType goes out with the code unchanged; after a direct Open the
            // type is 0.
            MoudlePlay.LogicPopularize.CUsePopularizeCode2754(type, strCDK);

        }
        #endregion
    }
}
