/*
 * Fills the center information panel of the combine window for one item. It draws a header (icon,
 * quality-colored name, quality frame, small tips, and either a power label for equipment-type
 * items or the owned count for other items), a middle attribute table built from prefabs, and a
 * bottom description with the sell price. SetupDetail, called directly or through
 * GetCurrentCenterInfo, first removes the child panels it added before, remembers the item for
 * RefreshItemHeadInfo, rebuilds the header and attribute panels, then repositions the tables. Init
 * must run first: it caches the logic as UiCombineLogic, which later calls read for MoudlePlay and
 * RemovePanel, and it subscribes to the toggle event that Release unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //条形的描述UIPanel
    public class UiCombineCenterInfoPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("item_icon")]
        public UISprite m_uiItemIcon;

        [SerializeField]
        [Tooltip("item_name")]
        public UILabel m_uiItemName;

        [SerializeField]
        [Tooltip("fighting_label")]
        public UILabel m_uiFigntLabel; //战力的数值引用

        /// <summary>
        /// Setup shows this for equipment-type items and hides it for all other items, together
        /// with m_traPower.
        /// </summary>
        public Transform m_iItemGSValue;//战力文字
        /// <summary>
        /// Setup shows this only for non-equipment items and hides it for equipment-type items;
        /// m_iItemCountLabel holds the owned count.
        /// </summary>
        public Transform m_iItemCount;//数量文字
        public UILabel m_iItemCountLabel;//数量文字

        [SerializeField]
        [Tooltip("item_icon   icon_BG")]
        public UISprite m_uiIconQuality;

        [SerializeField]
        [Tooltip("detail_part1")]
        public GameObject m_uiObjDetailPart;

        [SerializeField]
        [Tooltip("down-label")]
        public UILabel m_uiItemDes;

        [SerializeField]
        [Tooltip("money")]
        public UILabel m_uiMoneyLabel; //出售金钱的数值

        [SerializeField]
        [Tooltip("equiptWeiJianDing_List")]
        public UiEquipSmallTipsPanel m_uiEquipSmallTips;

        [SerializeField]
        [Tooltip("attribute_list")]
        public UIScrollView UiAttibuteList; //属性TABLE的ScrollView引用

        [SerializeField]
        [Tooltip("centerPanel")]
        public Transform m_uiCenterPanel;

        public Transform m_traPower;

        [SerializeField]
        public UITable m_uiAttriTable; //属性TABLE的引用
        [SerializeField]
        public UITable m_uiCombineCenterTable;//中间列表
        [SerializeField]
        public UiEquipStarPanel m_uiEquipStarPanel;//星星

        [SerializeField]
        public UITable m_uiToggleTable;

        [SerializeField]
        public UiCommonChangePositionPanel m_uiCombinePosition;//位置相关的

        /// <summary>
        /// Holds the most recently created explain panel; RemoveItemPanel clears ltLabelPanel only
        /// while this is non-null.
        /// </summary>
        private UiLabelPanel m_uiCombineExplain;



        private UiCombineLogic m_iCombineLogic;

        /// <summary>
        /// Holds the explain panels created by SetupDetail so that RemoveItemPanel can hand them
        /// back to the combine logic.
        /// </summary>
        private List<UiLabelPanel> ltLabelPanel = new List<UiLabelPanel>();//属性条的列表

        /// <summary>
        /// Assigned only while null; RemoveItemPanel resets it to null, so each SetupDetail call on
        /// an equipment item creates a new one.
        /// </summary>
        private UiEquipmentPropPanel m_uiCombineEquipPanel = null;

        private UiSuitPropPanel m_uiSuitePropPanel = null;//套装属性条

        private E_CombineType eCombineType;

        /// <summary>
        /// Last item passed to SetupDetail; RefreshItemHeadInfo redraws its header without
        /// rebuilding the attribute table.
        /// </summary>
        private ItemBaseData m_itemBaseData;

        //=======================================================
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                // Direct cast, so a logic of any other type throws InvalidCastException here.
                m_iCombineLogic = (UiCombineLogic)UiLogic;
                // Lets the logic re-render the equipment property list when its toggle changes;
                // Release removes this handler.
                m_iCombineLogic.EventOnToggleShowProperty += OnShowAddProperty;
            }
            if (m_uiToggleTable != null)
            {
                // The toggle table starts hidden every time the panel is initialized.
                m_uiToggleTable.gameObject.SetActive(false);
            }
            if(m_uiEquipSmallTips!=null)
            {
                // Child panels share this panel's logic and must be given it before their own
                // Init.
                m_uiEquipSmallTips.UiLogic = UiLogic;
                m_uiEquipSmallTips.Init();
            }
            if(m_uiCombinePosition!=null)
            {
                m_uiCombinePosition.UiLogic = UiLogic;
                m_uiCombinePosition.Init();
            }

        }

        public void SetCombineType(E_CombineType eType)
        {
            eCombineType = eType;
        }





        /// <summary>
        /// 铭刻的界面更新
        /// </summary>
        /// <param name="aItemInfo"></param>
        public void Setup(ItemBaseData aItemInfo)
        {
            if (aItemInfo == null)
            {
                return;
            }

            if (m_uiItemIcon != null)
            {
                // Null widgets are skipped one by one, so a prefab without some parts still gets
                // the rest of its header filled.
                SetIcon(m_uiItemIcon, aItemInfo.icon);
            }

            if (m_uiItemName != null && aItemInfo.name != null)
            {
                m_uiItemName.text = TxtData.GetItemNameFormatedByQuality(aItemInfo.quality, aItemInfo.name);
            }

            if (m_uiIconQuality != null)
            {
                SetQualityIcon(m_uiIconQuality, aItemInfo.quality);
            }
            if(m_uiEquipSmallTips!=null)
            {
                // Reads m_iCombineLogic.MoudlePlay, so Init must already have cached the combine
                // logic.
                m_uiEquipSmallTips.SetupItemByData(m_iCombineLogic.MoudlePlay, aItemInfo);//装备的头部的引用
            }
            
            // Equipment-type items show the power label and hide the count; every other type shows
            // the owned count from ItemLogic.NormalItemCount and hides the power parts.
            if (aItemInfo.type == (int)Game.ItemType.Equip)
            {
                if (m_uiFigntLabel != null && m_iItemCount != null&&m_iItemGSValue!=null)
                {
                    m_iItemCount.gameObject.SetActive(false);
                    m_traPower.gameObject.SetActive(true);
                    m_iItemGSValue.gameObject.SetActive(true);
                    m_uiFigntLabel.text = CTools.GetTextByStrID(90090181);
                }
            }
            else
            {
                if(aItemInfo!=null)
                {
                    m_iItemCount.gameObject.SetActive(true);
                    // The count is read again on each call, which is how RefreshItemHeadInfo shows
                    // a new amount after a combine.
                    m_iItemCountLabel.text = m_iCombineLogic.MoudlePlay.ItemLogic.NormalItemCount(aItemInfo.iId,false).ToString();
                    m_iItemGSValue.gameObject.SetActive(false);
                    m_traPower.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// 底部物品描述
        /// </summary>
        /// <param name="aItemInfo"></param>
        internal void CombineItemDes(ItemBaseData aItemInfo)
        {
            if (aItemInfo != null)
            {
                if (m_uiItemDes != null && aItemInfo.rpdes != null)
                {
                    // The description is replaced only when rpdes is non-null, so a null keeps the
                    // previous item's text.
                    m_uiItemDes.text = aItemInfo.rpdes;
                }
                if (m_uiMoneyLabel != null)
                {
                    // The sell value is shown as a plain number, e.g. 250 becomes "250".
                    m_uiMoneyLabel.text = aItemInfo.sell.ToString();
                }
            }
        }
        /// <summary>
        /// 中间细节的描述
        /// </summary>
        /// <param name="aItemInfo"></param>
        public void SetupDetail(ItemBaseData aItemInfo)
        {
            if (aItemInfo != null)
            {
                // Earlier child panels are removed first; otherwise repeated calls would stack new
                // prefabs under m_uiAttriTable.
                RemoveItemPanel();
                m_itemBaseData = aItemInfo;
                Setup(aItemInfo);//物品的头部
                // The list is recreated if it was set to null, so the Add calls below always have
                // a target.
                if(ltLabelPanel==null)
                {
                    ltLabelPanel= new List<UiLabelPanel>();
                }
                // Any sort other than 99 hides the stars and adds one explain prefab that shows
                // the item's desc text.
                if (aItemInfo.sort != 99)//铭刻
                {
                    if (m_uiEquipStarPanel != null)
                    {
                        m_uiEquipStarPanel.gameObject.SetActive(false);
                    }
                    if (m_uiAttriTable != null)
                    {
                        GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SynthesisWindow/attribute_explain.prefab", m_uiAttriTable.transform);
                        m_uiCombineExplain = go.GetComponent<UiLabelPanel>();
                        if (m_uiCombineExplain != null && aItemInfo.desc != null)
                        {
                            m_uiCombineExplain.UiLogic = UiLogic;
                            m_uiCombineExplain.Init();
                            m_uiCombineExplain.Setup(aItemInfo.desc);
                        }
                        // The panel goes into the list even when desc is null, so RemoveItemPanel
                        // can still remove it.
                        ltLabelPanel.Add(m_uiCombineExplain);
                    }
                }
                else if (aItemInfo.sort == 99)//装备
                {
                    // Sort 99 takes the branch that reads the equip record: stars, base
                    // properties, and suit properties.
                    if (m_uiEquipStarPanel != null)
                    {
                        m_uiEquipStarPanel.gameObject.SetActive(true);
                        // Stars are shown with a current value of 0 against the equip record's
                        // upgrade_max_level.
                        m_uiEquipStarPanel.SetStar(0, aItemInfo.equip.upgrade_max_level);
                    }
                    if (m_uiAttriTable != null)
                    {
                        var go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", m_uiAttriTable.transform);
                        // RemoveItemPanel has just set the field to null, so this normally
                        // succeeds and fills the base property list.
                        if (m_uiCombineEquipPanel == null && go != null)
                        {
                            m_uiCombineEquipPanel = go.GetComponent<UiEquipmentPropPanel>();
                            if (m_uiCombineEquipPanel != null)
                            {
                                m_uiCombineEquipPanel.UiLogic = UiLogic;
                                m_uiCombineEquipPanel.Init();
                                m_uiCombineEquipPanel.ShowDataItemList(aItemInfo);
                            }
                        }

                        //套装设置
                        if (aItemInfo.equip.suits_id != 0)
                        {
                            // The suit prefab is added only for a non-zero suits_id, and it is
                            // stacked under the same table as the base properties.
                            var suite_prop = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab", m_uiAttriTable.transform);
                            if (suite_prop != null)
                            {
                                m_uiSuitePropPanel = suite_prop.GetComponent<UiSuitPropPanel>();
                                if (m_uiSuitePropPanel != null)
                                {
                                    m_uiSuitePropPanel.UiLogic = UiLogic;
                                    m_uiSuitePropPanel.Init();
                                    m_uiSuitePropPanel.Setup(aItemInfo.equip.suits_id, aItemInfo);
                                }
                            }
                        }
                    }
                }

                // Repositioning after all children are added lets the NGUI table lay them out in
                // order, and the scroll view then goes back to its start.
                m_uiAttriTable.Reposition();
                if(UiAttibuteList!=null)
                {
                    UiAttibuteList.ResetPosition();
                }
                CombineItemDes(aItemInfo);//物品的简单描述
                // The outer center table is repositioned last because the inner table's height has
                // just changed.
                SurePosition(aItemInfo);//位置信息
            }

        }

        /// <summary>
        /// Redraws only the header for the remembered item; it does nothing before the first
        /// SetupDetail call.
        /// </summary>
        public void RefreshItemHeadInfo()
        {
            if(m_itemBaseData!=null)
            {
                Setup(m_itemBaseData);
            }
        }


        private void SurePosition(ItemBaseData aItemData)
        {
            if (m_uiCombineCenterTable != null)
            {
                m_uiCombineCenterTable.Reposition();
            }
        }
        /// <summary>
        /// 包含属性的显示
        /// </summary>
        /// <param name="bIsTrue"></param>
        /// <param name="aItemInfo"></param>
        private void OnShowAddProperty(bool bIsTrue, ItemBaseData aItemInfo)
        {
            // Re-renders the base property list with the event's item, but only while an equipment
            // panel exists; otherwise the event has no effect here.
            if (m_uiCombineEquipPanel != null)
            {
                m_uiCombineEquipPanel.ShowDataItemList(aItemInfo);
            }
        }

        /// <summary>
        /// 得到当前左侧的信息
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="aItemData"></param>
        public void GetCurrentCenterInfo(E_CombineType eType, ItemBaseData aItemData)
        {
            // A null item leaves both the stored combine type and the shown detail unchanged.
            if (aItemData != null)
            {
                SetCombineType(eType);
                SetupDetail(aItemData);
            }
        }

        /// <summary>
        /// 清除CENTERPANEL的条
        /// </summary>
        public void RemoveItemPanel()
        {
            

            if(m_uiCombineExplain!=null)
            {
                // The label panels are handed back to the combine logic through ToolsForUI and the
                // list is emptied.
                ToolsForUI.ClearPanelList<UiLabelPanel>(ref ltLabelPanel,m_iCombineLogic);
            }


            if (m_uiCombineEquipPanel != null)
            {
                // Each child is released, removed through the logic, and then set to null, so the
                // next SetupDetail builds fresh panels.
                m_uiCombineEquipPanel.Release();
                m_iCombineLogic.RemovePanel(m_uiCombineEquipPanel.gameObject);
                m_uiCombineEquipPanel = null;
            }


            if (m_uiSuitePropPanel != null)
            {
                m_uiSuitePropPanel.Release();
                m_iCombineLogic.RemovePanel(m_uiSuitePropPanel.gameObject);
                m_uiSuitePropPanel = null;
            }
        }

        public override void Release()
        {
            // Child panels are released first; the item panels are removed and the event is
            // unsubscribed only if Init cached a combine logic.
            if(m_uiEquipSmallTips!=null)
            {
                m_uiEquipSmallTips.Release();
            }
            if(m_uiSuitePropPanel!=null)
            {
                m_uiSuitePropPanel.Release();
            }
            if(m_uiCombinePosition!=null)
            {
                m_uiCombinePosition.Release();
            }
            if (m_iCombineLogic != null)
            {
                RemoveItemPanel();
                m_iCombineLogic.EventOnToggleShowProperty -= OnShowAddProperty;
                m_iCombineLogic = null;
            }
            base.Release();
        }
    }

}
