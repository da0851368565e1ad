/*
 * Loads a window for newly gained medals through the base UI logic. A showing instance is closed
 * first. The window prefab is then queued as a UI resource and a common big-item prefab as a panel
 * resource before the base load starts.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalGetNewLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_XunZhang_DecomposeWindow.prefab";
        /// <summary>
        /// Rows come from the common big-item prefab, not from the medal item prefab that the bag
        /// and change windows use.
        /// </summary>
        public const string const_StrMedalItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
        


        public CMoudlePlay mPlayMoudle { get; private set; }
        
        public UiMedalGetNewLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle; 
        }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        
       public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrMedalItem,TUiResourceType.EPanel,false);
            //调用UIManager开始加载资源，资源加载完成后调用Open函数，Open函数中会实例化相关prefab，Prefab中的脚本才会执行
            base.Open();
        }
    }

}
