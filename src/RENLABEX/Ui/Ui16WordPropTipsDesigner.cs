/*
 * Shows a closable list of property totals from Logic16Word.GetAllProp each time the window
 * finishes showing. Init casts the logic and wires the close button, and ShowFinished calls Setup.
 * Setup removes old rows, pairs the 102 and 103 entries into one id-1 row, and adds one prefab row
 * per remaining entry. Rows are tracked in m_ltEquipmentPropItem so RemoveItemList and Release can
 * remove them through the logic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class Ui16WordPropTipsDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("坐骑属性scorllView")]
        private UIScrollView m_uiScrollViewMountProp = null;

        [SerializeField, Tooltip("坐骑属性table")]
        private UITable m_uiTableMountProp = null;

        [SerializeField, Tooltip("关闭按钮")]
        private Transform m_traCloseBtn = null;

        private Ui16WordPropTipsLogic m_iUiLogic = null;

        private List<UiEquipmentPropItemPanel> m_ltEquipmentPropItem = null;

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                // Stays null when no logic is set, in which case Setup builds nothing and the
                // close button does nothing.
                m_iUiLogic = (Ui16WordPropTipsLogic)UiLogic;
            }

            if (m_traCloseBtn != null)
            {
                UIEventListener.Get(m_traCloseBtn.gameObject).onClick = OnClickClose;
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Rows are built only once the show completes.
            Setup();
        }

        private void Setup()
        {
            if (m_uiTableMountProp != null && m_uiScrollViewMountProp != null && m_iUiLogic != null && m_iUiLogic.MoudlePlay.Logic16Word != null)
            {
                Dictionary<int, int> aMountPropList = m_iUiLogic.MoudlePlay.Logic16Word.GetAllProp();

                // A null result returns before old rows are removed, so the previous rows stay.
                if (aMountPropList == null)
                {
                    return;
                }

                // Declared outside the loop so the 102 and 103 entries can be combined in either
                // order.
                int nAtk = 0;
                int nDef = 0;

                RemoveItemList();
                if (m_ltEquipmentPropItem == null)
                {
                    m_ltEquipmentPropItem = new List<UiEquipmentPropItemPanel>(aMountPropList.Count);
                }

                int nIndex = 0;
                foreach (KeyValuePair<int, int> mountPair in aMountPropList)
                {
                    int nId = mountPair.Key;//属性ID
                    int nValue = mountPair.Value;//属性值
                    string szValue = nValue.ToString();

                    // The first of 102/103 to arrive only records its value and continues,
                    // skipping both the row and nIndex. The second, when both values are nonzero,
                    // becomes one id-1 row. For example, 102→50 then 103→30: 102 is skipped and
                    // 103 shows id 1 with "50~30". If either value is 0, both are skipped.
                    switch (nId)
                    {
                        case 103://最小攻击
                            nDef = nValue;
                            if (nAtk != 0 && nDef != 0) 
                            {
                                nId = 1;
                                szValue = nAtk + "~" + nDef;
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 102://最大攻击力
                            nAtk = nValue;
                            if (nAtk != 0 && nDef != 0)
                            {
                                nId = 1;
                                szValue = nAtk + "~" + nDef;
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }

                    // Indexed directly, so every shown id, including 1, is expected to be in
                    // PropertyData.Dict.
                    PropertyData aProData = PropertyData.Dict[nId];
                    if (aProData != null)
                    {
                        // Even indexes pass true, so rows 0, 1, 2 get true, false, true.
                        SetupMountProperty(aProData, szValue, nIndex % 2 == 0);
                    }

                    nIndex++;
                }
                m_uiTableMountProp.Reposition();
                m_uiScrollViewMountProp.ResetPosition();
            }
        }

        /// <summary>
        /// Instantiates the attribute-model prefab under the table, gives it this window's logic,
        /// fills it and records it for later removal; a failed load or missing component adds
        /// nothing.
        /// </summary>
        private void SetupMountProperty(PropertyData propertyData, string nValue, bool bIsTrue = false)
        { 
            UiEquipmentPropItemPanel aEquipPropItem = null;

            GameObject gameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/Sixteen_AttributeTips_AttributeModel.prefab", m_uiTableMountProp.transform);
            if (gameObject != null)
            {
                aEquipPropItem = gameObject.GetComponent<UiEquipmentPropItemPanel>();
                if (aEquipPropItem != null)
                {
                    aEquipPropItem.UiLogic = UiLogic;
                    aEquipPropItem.Init();
                    aEquipPropItem.SetPorpertyInfoByStrValue(propertyData, nValue, bIsTrue);
                    m_ltEquipmentPropItem.Add(aEquipPropItem);
                }
            } 
        }

        private void RemoveItemList()
        {
            if (m_ltEquipmentPropItem != null && m_ltEquipmentPropItem.Count > 0)
            {
                for (int nIndex = 0; nIndex < m_ltEquipmentPropItem.Count; nIndex++)
                {
                    // Each row is removed through the logic, then released; this reads m_iUiLogic,
                    // so it must still be set.
                    m_iUiLogic.RemovePanel(m_ltEquipmentPropItem[nIndex].gameObject);
                    m_ltEquipmentPropItem[nIndex].Release();
                }
                m_ltEquipmentPropItem.Clear();
            }
        }

        public override void Release()
        {
            RemoveItemList();
            // Cleared only after RemoveItemList, which needs it.
            m_iUiLogic = null;
            base.Release();
        }
    }
}
