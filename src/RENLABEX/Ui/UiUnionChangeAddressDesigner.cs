/*
 * Sets up the union relocation window. Init looks up the level data for the union's current level.
 * When the row is found, it wires the embedded site selection panel with the logic, three prefab
 * paths, all union positions, the current position and the relocation cost. Confirming a site
 * passes the chosen position to EnterChangeAddress.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    internal class UiUnionChangeAddressDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("选址部分")]
        public UiUnionSiteSelectionPanel m_uiUnionSiteSelectionPanel;

        private UiUnionChangeAddressLogic m_uiUnionChangeAddressLogic = null;

        public override void Init()
        {
            this.m_uiUnionChangeAddressLogic = (UiUnionChangeAddressLogic)this.UiLogic;

            UnionLevelData unionLevelData;
            if (!AData<UnionLevelData>.Dict.TryGetValue(m_uiUnionChangeAddressLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl, out unionLevelData))
            {
                // Without a level row, Init returns before base.Init and the selection panel is
                // not set up.
                return;
            }

            if (this.m_uiUnionSiteSelectionPanel != null)
            {
                m_uiUnionSiteSelectionPanel.Init();
                // The enter handler and MoudlePlay are assigned before the panel receives its
                // logic and data below.
                m_uiUnionSiteSelectionPanel.EventOnEnterBtnClick = OnClickEnterBtn;
                m_uiUnionSiteSelectionPanel.MoudlePlay = m_uiUnionChangeAddressLogic.MoudlePlay;
                m_uiUnionSiteSelectionPanel.SetupLogic(m_uiUnionChangeAddressLogic);
                m_uiUnionSiteSelectionPanel.SetupPrefabPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSiteSelectionWindow/UnionSiteSelection_addmodel.prefab",
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSiteSelectionWindow/UnionSiteSelection_CityPlaceModel.prefab",
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab");
                // The relocation cost comes from the level row, so it follows the union's current
                // level.
                m_uiUnionSiteSelectionPanel.SetupSelectPanelInfo(m_uiUnionChangeAddressLogic.GetUnionAllUnionPositionDatas(), m_uiUnionChangeAddressLogic.GetCurrentUnionPosition(),unionLevelData.relocate_cost);
            }

            base.Init ();
        }
        public override void Release()
        {
            m_uiUnionSiteSelectionPanel.Release();
            base.Release();
        }

        private void OnClickEnterBtn(int position)
        {
            m_uiUnionChangeAddressLogic.EnterChangeAddress(position);
        }
    }
}
