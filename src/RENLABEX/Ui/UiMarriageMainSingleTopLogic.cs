/*
 * Logic for a single-top window, holding the marriage logic passed to its constructor. If the
 * window is already showing, Open closes it first, then queues its prefab and runs the base open.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageMainSingleTopLogic : BomberUiLogicBase
    {
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_SingleTopWindow.prefab";

        public CMarriageLogic MarriageLogic { get; private set; }

        public UiMarriageMainSingleTopLogic(CMarriageLogic _logic)
        {
            MarriageLogic = _logic;
        }

        public override void Open()
        {
            // Closing first means a second Open restarts the window instead of opening over the
            // one already shown.
            if (IsShowing) Close();
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 配偶id
        /// </summary>
        public int Roleid { get; private set; }
    }
}
