/*
 * Shows the union-war leader explanation tip as a pop-up, and only while the player is in a union
 * war. Open closes the window and skips loading when no war is running. OnSelfEnterScene closes it
 * on scene entry if the war is over, and the base handler still runs in either case.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiUnionWarLeaderTipLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldPresidentExplainTips.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        public UiUnionWarLeaderTipLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay) { m_iMoudlePlay = aMoudlePlay; }

        public override void Open()
        {
            if (!RefreshWndIsShow())
            {
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
            }

            base.OnSelfEnterScene();
        }

        private bool RefreshWndIsShow()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports the pop-up window level to the UI base class.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }   
}
