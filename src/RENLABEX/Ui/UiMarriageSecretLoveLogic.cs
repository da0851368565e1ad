/*
 * Loads a crush window for one role. Open(int) stores the role id and then runs the parameterless
 * Open, which closes a showing instance, queues the window prefab as a UI resource and the
 * list-row prefab as a panel resource, and starts the base load.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageSecretLoveLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Construct Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_SingleCrushWindow.prefab";
        /// <summary>
        /// Same row prefab path as UiMarriageBothFavorNotifyLogic's constant, but this window
        /// queues it as a panel resource.
        /// </summary>
        public const string const_StrLoveListItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/SingleMainWindow_listModel.prefab";

        public CMarriageLogic MarriageLogic { get; private set; }

        public UiMarriageSecretLoveLogic(CMarriageLogic _logic)
        {
            MarriageLogic = _logic;
        }

        public int Roleid {get; private set; }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        public void Open(int _roleid)
        {
            // Stored before Open, so the id is in place once the load completes; the parameterless
            // Open keeps the last id.
            Roleid = _roleid;

            Open();
        }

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
