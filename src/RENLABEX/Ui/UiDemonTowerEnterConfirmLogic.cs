/*
 * Asks the player to confirm entering the demon tower. Open(data, callback) stores the tower data
 * and the entry callback, and EnterScene passes the peace or normal world id to that callback
 * before closing. Close clears both, so each stored callback runs at most once.
 */
using RENLABEX.Data;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDemonTowerEnterConfirmLogic : BomberUiLogicBase
    {
        public const string STR_MAIN = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/ui_DemonTowerEnterConfirmWindow.prefab";

        DemonTowerData Template;
        Action<int> EventEnterScene;

        public override void Open()
        {
            // Without tower data the window cannot show; the plain Open only closes any window
            // already showing.
            if (Template == null)
            {
                if (IsShowing)
                {
                    Close();
                }
                return;
            }
            AddNeedResources(STR_MAIN, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 开启界面
        /// </summary>
        public void Open(DemonTowerData aData, Action<int> callback)
        {
            if (IsShowing)
            {
                Close();
            }
            EventEnterScene = callback;
            Template = aData;
            Open();
        }


        public void EnterScene(bool bPeace)
        {
            if (EventEnterScene != null && Template != null)
            {
                // bPeace selects world_id_peace; otherwise world_id is used.
                EventEnterScene(bPeace ? Template.world_id_peace : Template.world_id);
            }
            Close();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            EventEnterScene = null;
            Template = null;
            base.Close();
        }
    }
}
