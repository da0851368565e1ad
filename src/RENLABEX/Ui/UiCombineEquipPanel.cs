/*
 * Shows an equipment item's base attribute rows and a combine bonus line. Setup sets the bonus or
 * title label according to the combine type and stores bIsShow in IsTrue. ShowItemInfo later
 * passes IsTrue to each row unless mall mode is on, so Setup should run before ShowItemInfo.
 * ShowItemInfo removes the previous rows, adds one row for each of the up to three basic property
 * random boxes that is non-zero, then resizes the background to fit the content.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiCombineEquipPanel : NGUIPanelBase
    {
        public Transform m_iAttributePanel;
        public UITable m_iAttributeTable;
        public UILabel m_iAttributeLabel;
        public UILabel m_iAddAttribute;
        public Transform m_traParent;
        public UISprite uiSpriteBackground;
        public UILabel m_uiAddPropertyLabel;

        //装备属性条
        private List<UiEquipmentPropItemPanel> ltEuqipPropItemPanel;

        /// <summary>
        /// Set by Setup and passed to each property row by SetupCenterAttribute when not in mall
        /// mode.
        /// </summary>
        private bool IsTrue = false;
        private E_CombineType eCombineType;

        /// <summary>
        /// Set on each ShowItemInfo call; when true, rows always get false instead of IsTrue.
        /// </summary>
        bool m_bIsMall = false;
        
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// 铭刻装备设置
        /// </summary>
        /// <param name="aItemData"></param>
        public void Setup(E_CombineType eType, ItemBaseData aItemData,bool bIsShow)
        {
            // Stored for every combine type, including types that change no label here.
            IsTrue = bIsShow;
            if (eType == E_CombineType.Mingke)//铭刻
            {
                if (bIsShow == true)
                {
                    if (aItemData != null)
                    {
                        // A non-zero bonus shows a quality-colored line; for example,
                        // nCombineProperty 15 gives the looked-up string followed by "+15%".
                        if(aItemData.nCombineProperty!=0)
                        {
                            m_iAddAttribute.gameObject.SetActive(true);
                            string aText = CTools.GetTextByStrID(90090334) + "+" + aItemData.nCombineProperty + "%";
                            m_iAddAttribute.text = TxtData.GetItemNameFormatedByQuality(aItemData.quality, aText);
                        }
                        else
                        {
                            m_iAddAttribute.gameObject.SetActive(false);
                        }
                    }
                }
                else if (bIsShow == false)
                {
                    m_iAddAttribute.gameObject.SetActive(false);
                }
            }
            else if (eType == E_CombineType.Shengzhang)//升格
            {
                // For Shengzhang the attribute label gets a fixed string and the bonus line is
                // hidden, whatever bIsShow is.
                m_iAttributeLabel.text = CTools.GetTextByStrID(90090156);
                m_iAddAttribute.gameObject.SetActive(false);
            }
        }

        public void ShowItemInfo(ItemBaseData aItemData,bool bIsMall=false)
        {
            if (aItemData == null)
            {
                return;
            }
            m_bIsMall = bIsMall;
            if (m_uiAddPropertyLabel != null)
            {
                m_uiAddPropertyLabel.gameObject.SetActive(false);
            }
            // Old rows are removed and a new list is started before the equip check, so an item
            // without equip data leaves the panel empty and the background unresized.
            ClearEquipItemPanel();
            ltEuqipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            PropertyBoxData aPropertyBoxData = null;
            if (aItemData.equip == null)
            {
                return;
            }
            // The three boxes are handled in this order, and a box ID of 0 adds no row.
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox1, aItemData, aPropertyBoxData);
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox2, aItemData, aPropertyBoxData);
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox3, aItemData, aPropertyBoxData);

            m_iAttributeTable.Reposition();
            if (m_traParent != null && uiSpriteBackground != null)
            {
                // The background height follows the widget bounds under m_traParent plus 15; for
                // example, a content height of 200.4 gives 215.
                UnityEngine.Bounds _bound = NGUIMath.CalculateRelativeWidgetBounds(m_traParent.transform);
                uiSpriteBackground.height = (int)_bound.size.y + 15;
            }
        }
        /// <summary>
        /// 装备属性
        /// </summary>
        private void SetupCenterAttribute(int nBasicPropRnbnox, ItemBaseData aItemData, PropertyBoxData aPropertyBoxData)
        {
            // Each call handles one box, and within that box only the first entry of arrPropRnds
            // is shown.
            if (m_iAttributeTable != null)//只显示第1条属性随机箱子
            {
                if (nBasicPropRnbnox != 0 && aItemData != null)
                {
                    UiEquipmentPropItemPanel aUiEquipPropItemPanel = null;
                    GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", m_iAttributeTable.transform);
                    if (go == null)
                    {
                        return;
                    }
                    aUiEquipPropItemPanel = go.GetComponent<UiEquipmentPropItemPanel>();
                    if (aUiEquipPropItemPanel == null)
                    {
                        return;
                    }
                    // The row goes into the list before the data lookup, so ClearEquipItemPanel
                    // removes it even when no box data is found.
                    ltEuqipPropItemPanel.Add(aUiEquipPropItemPanel);
                    // If the box ID is not in the table, TryGetValue leaves the data null and the
                    // row is left without Init or data.
                    AData<PropertyBoxData>.Dict.TryGetValue(nBasicPropRnbnox, out aPropertyBoxData);
                    if (aPropertyBoxData != null)
                    {
                        int[] arrInts = aPropertyBoxData.arrPropRnds;
                        aUiEquipPropItemPanel.UiLogic = UiLogic;
                        aUiEquipPropItemPanel.Init();
                        // In mall mode the row always receives false for the show flag, whatever
                        // Setup stored.
                        if (m_bIsMall)
                        {
                             PropertyRndData _propertyData1 = null;
                            AData<PropertyRndData>.Dict.TryGetValue(arrInts[0], out _propertyData1);
                            aUiEquipPropItemPanel.SetupCombineEquip(_propertyData1, aItemData, false,false);
                        }
                        else
                        {
                            PropertyRndData _propertyData1 = null;
                            AData<PropertyRndData>.Dict.TryGetValue(arrInts[0], out _propertyData1);
                            aUiEquipPropItemPanel.SetupCombineEquip(_propertyData1, aItemData, IsTrue,false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 清除装备物品属性PANEL
        /// </summary>
        public void ClearEquipItemPanel()
        {
            // Nothing is removed if UiLogic or the list is null; otherwise each row goes back
            // through the logic before the list is emptied.
            if (UiLogic != null && ltEuqipPropItemPanel != null)
            {
                for (int i = 0; i < ltEuqipPropItemPanel.Count; i++)
                {
                    UiLogic.RemovePanel(ltEuqipPropItemPanel[i].gameObject);
                }
                ltEuqipPropItemPanel.Clear();
            }
        }

        public override void Release()
        {
            ClearEquipItemPanel();
            base.Release();
        }
    }
}
