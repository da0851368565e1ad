/*
 * Opens the mount property tips window. OpenMountTips copies the module's accumulated mount
 * properties into a field that the view reads through aPropertyAccumulate, then queues the window
 * and item prefabs through Open.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑属性tips界面
    /// </summary>
    public class UiMountPropTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Queued as the window resource; the public item path below is queued as a panel.
        /// </summary>
        const string const_StrMountPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AttributeTipsWindow/ui_Mounts_AttributeTipsWindow.prefab";

        public const string const_StrMountPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AttributeTipsWindow/Mounts_AttributeTips_AttributeModel.prefab";

        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Holds the totals from LogicMount and stays null if OpenMountTips runs with no module.
        /// </summary>
        RENLABEX.Game.CPropertyAccumulate m_aPropertyAccumulate;
        public RENLABEX.Game.CPropertyAccumulate aPropertyAccumulate
        {
            get { return m_aPropertyAccumulate; }
        }

        public UiMountPropTipsLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_StrMountPropPath, TUiResourceType.EUi, false);

            AddNeedResources(const_StrMountPropItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public void OpenMountTips()
        {
            if (m_iMoudlePlay != null)
            {
                // Fetched before Open so the totals are present when the window is built.
                m_aPropertyAccumulate = m_iMoudlePlay.LogicMount.GetProertyAccumulate();
            }

            Open();
        }

        /// <summary>
        /// Only the base close runs; the stored property totals are kept until the next
        /// OpenMountTips.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
    }
}
