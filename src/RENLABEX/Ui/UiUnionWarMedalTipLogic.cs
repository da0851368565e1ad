/*
 * Opens the union-war medal explanation tip with its window prefab and a per-row model prefab. It
 * gives the view the medal list straight from the union-war config to fill the rows. Unlike the
 * other union-war windows, it does no war-state check and opens whenever asked.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiUnionWarMedalTipLogic : BomberUiLogicBase
    {
        public const string const_MedalInstructionsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldPerformanceTips.prefab";
        public const string const_MedalInstructionsModelPlanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/UnionBattlefieldPerformanceTips_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Read from config on each access; nothing is cached here.
        /// </summary>
        public List<UnionWarMedalInfo> LtUnionWarMedalInfo { get { return UnionWarConfigData.GetData().UnionWarMedalConfigInfos; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiUnionWarMedalTipLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_MedalInstructionsWindow, TUiResourceType.EUi);
            AddNeedResources(const_MedalInstructionsModelPlanel, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
