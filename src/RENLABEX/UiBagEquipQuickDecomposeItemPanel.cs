/*
 * Shows one left-list row of the quick-decompose panel. SetItem fills the icon, quality frame,
 * count and the unidentified and refined marks from a cell, or resets all of them when the cell or
 * its Meta is null. The Selected property keeps the selection mark in step with a stored flag. A
 * click reports the stored cell through OnClickEvt and the panel itself through
 * OnClickItemPanelEvt. Release clears the cell, index and both callbacks, so a reused panel needs
 * SetItem and its handlers again.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// 游戏中对应的UI是　确认装备分解界面
        /// 界面实现
        /// </summary>
        [BomberUiPanelEditor]
        public class UiBagEquipQuickDecomposeItemPanel : UiItemCommonPanelBase
        {
            /// <summary>
            /// 物品图标
            /// </summary>
            [SerializeField, Tooltip("物品图标")]
            public UISprite itemIcon;
            /// <summary>
            /// 物品品质框
            /// </summary>
            [SerializeField, Tooltip("物品品质框")]
            public UISprite itemQuality;
            /// <summary>
            /// 已炼化
            /// </summary>
            [Tooltip("已炼化")]
            public GameObject refinedObj;
            /// <summary>
            /// 未鉴定
            /// </summary>
            [Tooltip("未鉴定")]
            public GameObject unidentifiedObj;
            /// <summary>
            /// 选中时显示的对象
            /// </summary>
            [SerializeField, Tooltip("选中时显示的对象")]
            public GameObject selectedObj;
            /// <summary>
            /// 物品数量
            /// </summary>
            [SerializeField, Tooltip("物品数量")]
            public UILabel itemNum;

            /// <summary>
            /// 物品数据
            /// </summary>
            private CItemBaseCell cellInfo;
            /// <summary>
            /// 点中本物品，通知出售物品面板，物品数据传过去
            /// </summary>
            public Action<CItemBaseCell> OnClickEvt;
            /// <summary>
            /// 物品面板本身
            /// </summary>
            public Action<UiBagEquipQuickDecomposeItemPanel> OnClickItemPanelEvt;
            /// <summary>
            /// 当前是否被选中
            /// </summary>
            private bool selected = false;
            /// <summary>
            /// The value -1 marks a panel with no index, both before the first two-argument SetItem
            /// and after Release.
            /// </summary>
            int m_nIndex = -1;

            /// <summary>
            /// 物品索引
            /// </summary>
            public int Index { get { return m_nIndex; } }
            /// <summary>
            /// 对应的物品
            /// </summary>
            /// <value>The cell info.</value>
            public CItemBaseCell CellInfo { get { return cellInfo; } }


            /// <summary>
            /// 释放
            /// </summary>
            public override void Release()
            {
                // Dropping the cell and the click callbacks stops a pooled panel from reporting a
                // stale item when it is clicked after reuse.
                cellInfo = null;
                OnClickEvt = null;
                OnClickItemPanelEvt = null;
                m_nIndex = -1;

                base.Release();
            }


            /// <summary>
            /// 设置物品信息并设置Index
            /// </summary>
            /// <param name="cell"></param>
            public void SetItem(CItemBaseCell cell, int nIndex)
            {
                // The index is stored before the cell is shown; the one-argument overload leaves
                // it unchanged.
                m_nIndex = nIndex;
                SetItem(cell);
            }
            /// <summary>
            /// 设置物品信息
            /// </summary>
            /// <param name="cell"></param>
            public void SetItem(CItemBaseCell cell)
            {
                // The cell is stored even when null, so CellInfo and later clicks report null for
                // an empty row.
                cellInfo = cell;

                // A cell without Meta is treated like no cell at all and gets the empty look.
                if (cell != null && cell.Meta != null)
                {
                    if(itemIcon != null)
                    {
                        itemIcon.gameObject.SetActive(true);
                        SetIcon(itemIcon, cell.Meta.aModelData.icon, null);
                    }
                    if(itemQuality != null)
                    {
                        //设置品质
                        SetQualityIcon(itemQuality, cell.Meta.aModelData.quality);
                    }
                    if(unidentifiedObj != null)
                    {
                        // Only equipment carries an authentication state: the mark shows unless
                        // the equipment is already authenticated, and every other kind of item
                        // hides it.
                        if(cell.Meta is CEquipItemInfo)
                        {
                            CEquipItemInfo curEquip = (cell.Meta as CEquipItemInfo);
                            unidentifiedObj.SetActive(!(curEquip.eAuthenticateType == AuthenticateType.AlreadyAuthenticate));
                        }
                        else
                        {
                            unidentifiedObj.SetActive(false);
                        }

                    }
                    if(refinedObj != null)
                    {
                        if(cell.Meta is CEquipItemInfo)
                        {
                            CEquipItemInfo curEquip = (cell.Meta as CEquipItemInfo);
                            // The refined mark follows IsRefined for equipment and is hidden for
                            // anything else.
                            refinedObj.SetActive(curEquip.IsRefined());
                        }
                        else
                        {
                            refinedObj.SetActive(false);
                        }
                    }

                    if (itemNum != null)
                    {
                        // Counts of 0 or 1 show no number; only stacks of two or more display it.
                        if(cell.Count > 1)
                        {
                            itemNum.text = cell.Count.ToString();
                        }
                        else
                        {
                            itemNum.text = string.Empty;
                        }
                    }
                    SetTag(cell.Meta.aModelData);
                }
                else
                {
                    if(itemIcon != null)
                    {
                        itemIcon.gameObject.SetActive(false);
                    }
                    // An empty row gets the quality frame for value 1 instead of keeping the frame
                    // of its previous item.
                    if(itemQuality != null)
                    {
                        //设置品质
                        SetQualityIcon(itemQuality, 1);
                    }
                    // An empty row also drops its selection mark, set through the property so that
                    // selectedObj is hidden as well.
                    Selected = false;
     
                    if (refinedObj != null)
                    {
                        refinedObj.SetActive(false);
                    }
                    if (unidentifiedObj != null)
                    {
                        unidentifiedObj.SetActive(false);
                    }

                    if (itemNum != null)
                    {
                        itemNum.text = string.Empty;
                    }
                    SetTag(null);
                }
            }
            /// <summary>
            /// 选中
            /// </summary>
            public bool Selected
            {
                get
                {
                    return selected;
                }
                set
                {
                    // The flag is stored first and then selectedObj is shown or hidden; a missing
                    // selectedObj still keeps the flag.
                    selected = value;
                    if (selectedObj != null)
                    {
                        selectedObj.SetActive(selected);
                    }
                }
            }

            /// <summary>
            /// 点击物品
            /// </summary>
            [BomberUiMethodEditor]
            void OnClickItem()
            {
                // The stored cell, which may be null, goes to OnClickEvt first, then the panel
                // itself goes to OnClickItemPanelEvt; either callback may be unset.
                if (OnClickEvt != null)
                {
                    OnClickEvt(this.cellInfo);
                }

                if(OnClickItemPanelEvt != null)
                {
                    OnClickItemPanelEvt(this);
                }
            }
        }
    }
}
