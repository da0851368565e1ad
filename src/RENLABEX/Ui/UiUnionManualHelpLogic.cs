/*
 * Shows the union manual-help request list and sends the player toward a chosen request.
 * GetUnionManualHelpList reads the list straight from LogicUnion, and Close calls
 * ClearManualHelpList before the base close.
 */
namespace RENLABEX.Ui
{

    using System.Collections.Generic;

    using UnityEngine;

    using RENLABEX.Game;
    using RENLABEX.Ui;

    public class UiUnionManualHelpLogic : BomberUiLogicBase
    {
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionHelpWindow/ui_Union_HelpWindow.prefab";

        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionHelpWindow/UnionHelp_MemberListModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionManualHelpLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // There is no IsShowing guard here, so each call registers both prefabs again before
            // base.Open.
            AddNeedResources(const_strPanelPath, TUiResourceType.EUi , false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel , false);

            base.Open();
        }

        public void OnClickHelpOther(CUnionManualHelpInfo info)
        {
            // The target is given by world id, position and role id. The window then closes, and
            // that close also runs ClearManualHelpList.
            m_iMoudlePlay.LogicUnion.GotoUnionHelpPosMsg(info.WorldId, info.Pos, info.RoleId);
            Close();
        }

        public List<CUnionManualHelpInfo> GetUnionManualHelpList()
        {
            return m_iMoudlePlay.LogicUnion.UnionManualHelpList;
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.ClearManualHelpList();

            base.Close();
        }
    }

}
