/*
 * Shows the death-sneak tips popup with no state of its own. Reopening it while shown closes it
 * first, so the prefab is queued again before the base open.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDeathSneakLogic : BomberUiLogicBase
    {
        const string const_StrDesigner =
        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_DeathWaitWindow/ui_Rank_DeathSneakTipsWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiDeathSneakLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            // Only defers to the base close; this class has nothing else to reset.
            base.Close();
        }

    }
}
