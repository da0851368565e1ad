/*
 * Loads a proposal-list window through the base UI logic and keeps only the play module. Each Open
 * closes a showing instance, queues the window prefab as a UI resource and the list-row prefab as
 * a panel resource, and then starts the base load.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageExpressToMeListLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Construct Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_CourtshipWindow.prefab";
        /// <summary>
        /// The same row prefab path that UiMarriageFindMateLogic declares; it is queued here as a
        /// panel resource so it loads along with the window.
        /// </summary>
        public const string const_StrLoveListItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/FindMateWindow_listModel.prefab";

        public CMoudlePlay mPlayMoudle { get; private set; }
  
        public UiMarriageExpressToMeListLogic(CMoudlePlay _moudle)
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

            AddNeedResources(const_StrLoveListItemPanel, TUiResourceType.EPanel, false);

            //调用UIManager开始加载资源，资源加载完成后调用Open函数，Open函数中会实例化相关prefab，Prefab中的脚本才会执行
            base.Open();
        }
    }
}
