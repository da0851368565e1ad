/*
 * Logic for an attribute tips window about an amulet equipment item. Open(info) closes any showing
 * instance, stores the info and opens the window, which registers the window and attribute row
 * prefabs. The view reads the stored info back through GetAumletEuqipInfo, and Close clears it.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAmuletEnergyOutputListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主面板
        /// </summary>
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/ui_GodWeapon_AttributeTipsWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeapon_AttributeTips_AttributeModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        private CAmuletEquipInfo      m_AumletEquipInfo;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiAmuletEnergyOutputListLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        public CAmuletEquipInfo GetAumletEuqipInfo()
        {
            return m_AumletEquipInfo;
        }
        public void Open(CAmuletEquipInfo info)
        {
            if (IsShowing)
            {
                // Close has to run before the assignment, because Close sets the stored info to
                // null.
                Close();
            }
            m_AumletEquipInfo = info;
            Open();
        }
        /// <summary>
        /// Shows the window with whatever info is stored, which is null after any Close unless
        /// Open(info) is used.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            m_AumletEquipInfo = null;
            base.Close();
        }
    }
}
