/*
 * Shows one item cell: its icon, quality frame, stack count, equipment markers and a selected
 * marker. The owning screen fills the cell through SetItem and sets Selected. A click on objClick
 * calls OnClickEvt with the cell itself, so the owner can read its Index. Release clears the item,
 * the callback and the index, so a recycled cell keeps no old data.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    public class UiEquipCollectionSystemBagSelectItemPanel : UiItemCommonPanelBase
    {
        [Tooltip("物品图标")]
        [SerializeField]
        public UISprite itemIcon;
        [Tooltip("物品品质框")]
        [SerializeField]
        public UISprite itemQuality;
        [Tooltip("选中时显示的对象")]
        [SerializeField]
        public GameObject selectedObj;
        [Tooltip("物品数量")]
        [SerializeField]
        public UILabel itemNum;
        [Tooltip("点击obj")]
        [SerializeField]
        public GameObject objClick;
        [Tooltip("突破等级")] 
        [SerializeField]
        public UILabel breakThroughLevelLabel;

        [Tooltip("已炼化")]
        public GameObject refinedObj;

        [Tooltip("未鉴定")]
        public GameObject unidentifiedObj;

        //物品存储数据
        CItemBaseInfo m_itemInfo;

        /// <summary>
        /// The value -1 means no index is assigned. The three-argument SetItem sets it, and Release
        /// resets it.
        /// </summary>
        int m_nIndex = -1;
        public int Index
        {
            get{
            return m_nIndex;
            }
        }

        public CItemBaseInfo ItemInfo
        {
			get{
            return m_itemInfo; 
			}
        }

        /// <summary>
        /// The owner assigns this single handler. When it is null, clicks are ignored.
        /// </summary>
        public System.Action<UiEquipCollectionSystemBagSelectItemPanel> OnClickEvt;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(objClick, OnClickItem);   
        }

        public override void Release()
        {
            m_itemInfo = null;
            // Clearing the handler keeps a recycled cell from calling an old owner before it is
            // set up again.
            OnClickEvt = null;
            m_nIndex = -1;
            base.Release();
        }

        public void SetItem(CItemBaseInfo itemInfo, int nIndex, bool bShowNum = true)
        {
            m_nIndex = nIndex;
            SetItem(itemInfo, bShowNum);
        }

        //赋值主界面到各个子组件
        public void SetItem(CItemBaseInfo itemInfo, bool bShowNum)
        {
            m_itemInfo = itemInfo;
            // The full display is drawn only when both the item and its model data exist;
            // otherwise the else branch blanks the cell.
            bool bShowItemIcon = m_itemInfo != null && m_itemInfo.aModelData != null;
            CommonDesigner.SetObjectVisable(itemIcon, bShowItemIcon);
            if (bShowItemIcon)
            {
                //物品图标设置
                SetIcon(itemIcon, m_itemInfo.aModelData.icon, null, false);
                //物品级别设置
                SetQualityIcon(itemQuality, m_itemInfo.aModelData.quality);
                //物品数目设置
                if (itemNum != null)
                {
                    // The count shows only above 1 and when bShowNum is true. For example, a count
                    // of 5 shows "5" and a count of 1 shows nothing; the bag screen passes false,
                    // so it never shows counts.
                    if (m_itemInfo.nCount > 1 && bShowNum)
                    {
                        itemNum.text = m_itemInfo.nCount.ToString();
                    }
                    else
                    {
                        itemNum.text = string.Empty;
                    }
                }
                //未鉴定
                if (unidentifiedObj != null)
                {
                    if (itemInfo is CEquipItemInfo)
                    {
                        CEquipItemInfo equipInfo = itemInfo as CEquipItemInfo;
                        // Any authenticate type other than authentic shows the unidentified
                        // marker; items that are not equipment never show it.
                        unidentifiedObj.SetActive(equipInfo.eAuthenticateType != AuthenticateType.ENUM_AUTHENTICATE_AUTHENTIC);
                    }
                    else
                    {
                        unidentifiedObj.SetActive(false);
                    }

                }

                //已精炼
                if (refinedObj != null)
                {
                    if (itemInfo is CEquipItemInfo)
                    {
                        CEquipItemInfo equipInfo = itemInfo as CEquipItemInfo;
                        refinedObj.SetActive(equipInfo.IsRefined());
                    }
                    else
                    {
                        refinedObj.SetActive(false);
                    }
                }

                if (breakThroughLevelLabel != null)
                {
                    if (itemInfo is CEquipItemInfo)
                    {
                        CEquipItemInfo equip = itemInfo as CEquipItemInfo;
                        // For example, a devour level of 3 shows "+3", and a level of 0 or less
                        // hides the label.
                        if (equip.nDevourLevel > 0)
                        {
                            CommonDesigner.SetObjectVisable(breakThroughLevelLabel, true);
                            breakThroughLevelLabel.text = "+" + equip.nDevourLevel;
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(breakThroughLevelLabel, false);
                        }
                    }
                    else
                    {					
                        CommonDesigner.SetObjectVisable(breakThroughLevelLabel, false);							
                    }
                }
                SetTag(m_itemInfo.aModelData);
            }
            else
            {
                if (itemNum != null)
                {
                    itemNum.text = string.Empty;
                }
                SetQualityIcon(itemQuality, 1);
                // An empty cell also drops its selection, so it never shows the selected marker.
                Selected = false;
                CTools.SetActive(refinedObj, false);
                CTools.SetActive(unidentifiedObj, false);
                CommonDesigner.SetObjectVisable(breakThroughLevelLabel, false);
                SetTag(null);
            }

        }
      

        //选中
        bool selected = false;
        /// <summary>
        /// The setter keeps the flag and the visibility of selectedObj in step. Release does not
        /// reset this flag, so the owner sets it again after SetItem.
        /// </summary>
        public bool Selected
        {
            set
            {
                selected = value;
                CTools.SetActive(selectedObj, selected);
            }
            get{
                return selected;
            }
        }

        void OnClickItem(GameObject go)
        {
            if (OnClickEvt != null)
            {
                // The handler receives this cell, not the clicked GameObject.
                OnClickEvt(this);
            }
        }
    }
}
