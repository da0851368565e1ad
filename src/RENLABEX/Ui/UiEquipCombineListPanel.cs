/*
 * Shows the equip list of a combine list model in a recycled list control, with an empty-state
 * node when there are no equips. Setting up the model hooks the cell builder and sizes the list to
 * the equip count; unsetting unhooks it and releases the list. Each cell is reused from the
 * control's queue or loaded from a prefab, then given its equip, its selected state and a callback
 * that sends the picked index to the model and refreshes the list.
 */
using UnityEngine;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEquipCombineListPanel : UiDataModelBasePanel<UiEquipCombineLogic.EquipCombineListModel>
    {
        [SerializeField]
        [Header("RENLABEX LIST CONTROL")]
        RENLABEXListControl m_list;
        [SerializeField]
        [Header("无装备节点")]
        private GameObject m_objNoEquip;

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            // Subscribed here and removed in AfterModelUnsetup, so the builder is attached once
            // per model setup.
            m_list.EventSetupObj += OnSetOne;
            m_list.RefreshCellCount(Model.Equips.Count, true, true);

            m_objNoEquip.SetActive(Model.Equips.Count == 0);
        }

        protected override void AfterModelUnsetup()
        {
            m_list.EventSetupObj -= OnSetOne;
            m_list.Release(UiLogic);
            base.AfterModelUnsetup();
        }

        GameObject OnSetOne(int nIndex)
        {
            GameObject cell = null;

            if (m_list.CellQueue.Count > 0)
            {
                cell = m_list.CellQueue.Dequeue();
            }

            if (null == cell)
            {
                cell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_equipModel.prefab", m_list.transform);
            }

            var p = cell.GetComponent<UiEquipListCellPanel>();
            // An object without the cell component is removed and null is returned rather than
            // placed in the list.
            if (p == null)
            {
                UiLogic.RemovePanel(cell);
                return null;
            }

            p.Setup(nIndex, Model.Equips[nIndex], Model.SelectIndex == nIndex, OnSelectOne);

            return cell;
        }

        void OnSelectOne(int nIndex)
        {
            // Dispatch code 0 carries the picked index to the model; Refresh(false) then rebuilds
            // cells, which re-read Model.SelectIndex for the highlight.
            Model.Dispatch(0, nIndex);
            m_list.Refresh(false);
        }

    }
}
