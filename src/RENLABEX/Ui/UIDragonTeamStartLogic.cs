/*
 * Describes a pop-up window backed by one prefab. Open registers that prefab as a needed UI
 * resource before handing over to the base Open, and InitLogic and Close add nothing beyond the
 * base class.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    public class UIDragonTeamStartLogic : BomberUiLogicBase
    {
        const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_StartWindow.prefab";

        #region Properties

        public CMoudlePlay MoudlePlay { get; private set; }

        #endregion

        public UIDragonTeamStartLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // The path is added before base.Open runs, so it is already registered when the base
            // opening starts.
            this.AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            // The window always reports the pop-up level, whatever its state.
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
