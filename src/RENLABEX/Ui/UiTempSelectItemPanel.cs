/*
 * A selectable item cell for picker lists. It shows an item's icon, quality frame, count,
 * identified and refined badges, and tag. The SetItem overloads record the cell's index and an
 * optional count override, then call the two-argument SetItem, which draws everything. A click
 * passes the panel itself to OnClickEvt. Selected toggles the highlight object, and an empty item
 * always clears it.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择界面,通用的物品panel
    /// </summary>
    public class UiTempSelectItemPanel : UiItemCommonPanelBase
    {
        #region control

        [SerializeField, Tooltip("物品图标")]
        public UISprite itemIcon;

        [SerializeField, Tooltip("物品品质框")]
        public UISprite itemQuality;

        [SerializeField, Tooltip("选中时显示的对象")]
        public GameObject selectedObj;

        [SerializeField, Tooltip("物品数量")]
        public UILabel itemNum;

        [SerializeField, Tooltip("点击obj")]
        public GameObject objClick;

        [Tooltip("已炼化")]
        public GameObject refinedObj;

        [Tooltip("未鉴定")]
        public GameObject unidentifiedObj;

        #endregion

        #region 数据

        CItemBaseInfo m_itemInfo;

        #endregion

        #region 事件

        public Action<UiTempSelectItemPanel> OnClickEvt;

        #endregion

        /// <summary>
        /// 是否选中,请使用Selected属性来设置
        /// </summary>
        bool selected = false;

        /// <summary>
        /// -1 marks a cell with no list index; Release restores it.
        /// </summary>
        private int m_nIndex = -1;
        public int Index
        {
            get { return m_nIndex; }
        }

        /// <summary>
        /// -1 means no count override, so ItemNumIgnoreBind falls back to the item's nCount.
        /// </summary>
        private int m_nItemNum = -1;

        /// <summary>
        /// 被选中的物品
        /// </summary>
        public CItemBaseInfo ItemInfo
        {
            get { return m_itemInfo; }
        }

        /// <summary>
        /// 不去除绑定后的物品数量
        /// </summary>
        public int ItemNumIgnoreBind
        {
            get
            {
                // An override wins even at zero. For example, a pack itemNum of 0 returns 0 even
                // if the item's nCount is 5.
                if (m_nItemNum >= 0)
                {
                    return m_nItemNum;
                }

                if (m_itemInfo != null)
                {
                    return m_itemInfo.nCount;
                }
                return 0;
            }
        }
        public override void Init()
        {
            base.Init();

            /*注册点击回调*/
            ToolsForUI.AddClickEvent(objClick, OnClickItem);
        }

        public override void Release()
        {
            m_itemInfo = null;
            OnClickEvt = null;
            m_nIndex = -1;
            m_nItemNum = -1;

            base.Release();
        }

        /// <summary>
        /// 设置数据,并刷新界面
        /// </summary>
        /// <param name="itemPackInfo"></param>
        /// <param name="nIndex"></param>
        public void SetItem(CSelectItemBasePack itemPackInfo, int nIndex, bool bShowNum = true)
        {
            // The pack's own count overrides the item's nCount for display.
            m_nItemNum = itemPackInfo.itemNum;
            m_nIndex = nIndex;
            SetItem(itemPackInfo.iItemBaseInfo, bShowNum);
        }

        /// <summary>
        /// 设置数据,并刷新界面
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <param name="nIndex"></param>
        public void SetItem(CItemBaseInfo itemInfo, int nIndex, bool bShowNum = true)
        {
            m_nIndex = nIndex;
            // The override is reset so that a count from an earlier pack call does not stick to
            // this item.
            m_nItemNum = -1;
            SetItem(itemInfo, bShowNum);
        }

        /// <summary>
        /// 内部
        /// </summary>
        /// <param name="itemInfo"></param>
        public void SetItem(CItemBaseInfo itemInfo, bool bShowNum)
        {
            m_itemInfo = itemInfo;

            // An item without aModelData is drawn as an empty cell, just like a null item.
            bool isValid = m_itemInfo != null && m_itemInfo.aModelData != null;

            CommonDesigner.SetObjectVisable(itemIcon, isValid);
            if (isValid)
            {
                SetIcon(itemIcon, m_itemInfo.aModelData.icon);

                SetQualityIcon(itemQuality, m_itemInfo.aModelData.quality);

                if (itemNum != null)
                {
                    // A count of 1 or less shows nothing. For example, 1 gives an empty label and
                    // 5 gives "5".
                    if (ItemNumIgnoreBind > 1 && bShowNum)
                    {
                        itemNum.text = ItemNumIgnoreBind.ToString();
                    }
                    else
                    {
                        itemNum.text = string.Empty;
                    }
                }

                if (unidentifiedObj != null)
                {
                    //对应的类型
                    if (itemInfo is CEquipItemInfo)
                    {
                        CEquipItemInfo equipInfo = itemInfo as CEquipItemInfo;
                        // The unidentified badge shows for any authentication state other than
                        // Already.
                        unidentifiedObj.SetActive(equipInfo.eAuthenticateType != AuthenticateType.Already);
                    }
                    else
                    {
                        unidentifiedObj.SetActive(false);
                    }
                }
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

                //此外还要刷新标签
                SetTag(m_itemInfo.aModelData);
            }
            else
            {
                if (itemNum != null)
                {
                    itemNum.text = string.Empty;
                }
                /*设置品质框*/
                SetQualityIcon(itemQuality, 1);
                // Only empty cells drop the selection; a valid item keeps its current Selected
                // state.
                Selected = false;
                //还要设置角标
                CTools.SetActive(refinedObj, false);
                CTools.SetActive(unidentifiedObj, false);
                SetTag(null);
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // The setter keeps the stored flag and the highlight object in step; assigning the
                // field directly would skip the visual.
                selected = value;
                CTools.SetActive(selectedObj, selected);
            }
        }

        private void OnClickItem(GameObject go)
        {
            if (OnClickEvt != null)
            {
                // The whole panel is passed so the handler can read Index, ItemInfo and
                // ItemNumIgnoreBind.
                OnClickEvt(this);//这里就返回整个使用的脚本
            }
        }
    }
}
