/*
 * Logic for the jump-button window: Open queues one prefab, the window shows at the RollMsg level,
 * and it joins UI group E_UIGroup_00001 on top of the groups the base class reports.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiJumpOverLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QTEbuttonWindow/ui_JumpButtonWindow.prefab";

        public CMoudlePlay m_aMoudlePlay;

        public UiJumpOverLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        /// <summary>
        /// 获取界面分组
        /// </summary>
        public override int GetUIGroup()
        {
            // Bitwise OR keeps the base class's group bits and adds this flag. If the base
            // returned 0, the result would be E_UIGroup_00001 alone.
            return (int)E_UIGroup.E_UIGroup_00001 | base.GetUIGroup();
        }

    }
}
