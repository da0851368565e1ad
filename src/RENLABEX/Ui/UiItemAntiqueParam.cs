/*
 * Shows an antique item's details in an info panel loaded from a prefab under a given parent.
 * Either SetUp overload runs the base setup, hides the label, creates the panel once and reuses it
 * on later calls, then hands it the item data. If no panel exists at that point, the whole item is
 * released. Release frees the panel and clears the field so a later SetUp builds a fresh one.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiItemAntiqueParam : UiItemParamBase
    {
        UiAntiqueInfoPanel m_uiAntiqueInfoPanel;
        public override void SetUp(CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, CItemBaseInfo info, Transform _transPar, Action<bool, CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            base.SetUp(aLogicItem, _UiLogic, info, _transPar, callBack);
            if (label != null)
                label.gameObject.SetActive(false);

            if (_transPar != null)
            {
                // The panel is created only on the first SetUp that has a parent; later calls
                // reactivate the existing one. With a null parent and no panel yet, control
                // reaches the else branch below and the item is released.
                if (m_uiAntiqueInfoPanel == null)
                {
                    GameObject Panel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_AntiqueInfo.prefab", _transPar);
                    if (Panel != null)
                        m_uiAntiqueInfoPanel = Panel.GetComponent<UiAntiqueInfoPanel>();
                }
                else if (m_uiAntiqueInfoPanel != null)
                    m_uiAntiqueInfoPanel.gameObject.SetActive(true);
            }
            CAntiqueItemInfo itemInfo = null;
            ItemBaseData itemData = null;
            if (m_ItemInfo != null)
            {
                // 'as' yields null when the info is not antique info, and Init then receives only
                // the model data.
                itemInfo = m_ItemInfo as CAntiqueItemInfo;
                itemData = m_ItemInfo.aModelData;
            }
            else
            {
                itemData = m_aModelData;
            }
            if (null != m_uiAntiqueInfoPanel)
            {
                m_uiAntiqueInfoPanel.gameObject.SetActive(true);
                m_uiAntiqueInfoPanel.UiLogic = UiLogic;
                m_uiAntiqueInfoPanel.Init(itemInfo, itemData);
            }
            else
            {
                // Reached when the prefab failed to load, lacked a UiAntiqueInfoPanel component,
                // or no parent was given before a panel existed.
                Release();
                return;
            }

        }
        /// <summary>
        /// Model-data overload: it passes null item info to Init, so only the static data is shown,
        /// together with a flag for the unobtained colour.
        /// </summary>
        public override void SetUp(CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, ItemBaseData aModelDataa, Transform _transPar, Action<bool, CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            base.SetUp(aLogicItem, _UiLogic, aModelDataa, _transPar, callBack, label, false);
            if (label != null)
                label.gameObject.SetActive(false);
            if (_transPar != null)
            {
                if (m_uiAntiqueInfoPanel == null)
                {
                    GameObject Panel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_AntiqueInfo.prefab", _transPar);
                    if (Panel != null)
                        m_uiAntiqueInfoPanel = Panel.GetComponent<UiAntiqueInfoPanel>();
                }
                else if (m_uiAntiqueInfoPanel != null)
                    m_uiAntiqueInfoPanel.gameObject.SetActive(true);
            }

            ItemBaseData itemData = null;

            itemData = m_aModelData;

            if (null != m_uiAntiqueInfoPanel)
            {
                m_uiAntiqueInfoPanel.gameObject.SetActive(true);
                m_uiAntiqueInfoPanel.UiLogic = UiLogic;
                bool showUnObtainColor = false;
                // The flag is read only when the owning logic is a UiItemTipsLogic; otherwise it
                // stays false.
                UiItemTipsLogic aLogic = _UiLogic as UiItemTipsLogic;
                if (aLogic != null)
                {
                    showUnObtainColor = aLogic.bShowAntiqueUnObtain;
                }
                m_uiAntiqueInfoPanel.Init(null, itemData, showUnObtainColor);
            }
            else
            {
                Release();
                return;
            }
        }
        public override void Release()
        {
            // Without UiLogic the panel cannot be removed, so it is left in place and the field
            // keeps its reference.
            if (m_uiAntiqueInfoPanel != null && UiLogic != null)
            {
                m_uiAntiqueInfoPanel.Release();
                UiLogic.RemovePanel(m_uiAntiqueInfoPanel.gameObject);
                m_uiAntiqueInfoPanel = null;
            }
            base.Release();
        }
    }
}
