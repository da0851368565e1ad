/*
 * Loads the find-mate window and its list-row prefab through the base UI logic and exposes the
 * marriage logic it was built with. Opening while shown closes first, and InitLogic only calls the
 * base.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageFindMateLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Construct Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_FindMateWindow.prefab";
        public const string const_StrLoveListItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/FindMateWindow_listModel.prefab";

        public CMarriageLogic MarriageLogic { get; private set; }

        public UiMarriageFindMateLogic(CMarriageLogic _logic)
        {
            MarriageLogic = _logic; 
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

            // The row prefab is queued as a panel resource, not a UI layer, and is added before
            // base.Open starts loading the resources.
            AddNeedResources(const_StrLoveListItemPanel, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }
        
    }
}
