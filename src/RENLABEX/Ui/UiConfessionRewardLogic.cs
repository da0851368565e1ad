/*
 * Opens the confession wall reward window and exposes the current confession wall template to its
 * view, or null when no module is set.
 */
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiConfessionRewardLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ui_ConfessionWall_AwardWindow.prefab";
        public CMoudlePlay MoudlePlay { get; private set; }
        public ConfessionWallData TemplateData
        {
            get
            {
                if (MoudlePlay != null)
                {
                    return MoudlePlay.LogicOperateActivity.ConfessionWallInfo.TemplateData;
                }
                return null;
            }
        }

        public UiConfessionRewardLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // A second Open while the window is showing is ignored rather than loading the window
            // again.
            if (IsShowing)
            {
                return;
            }
            this.AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
