/*
 * A single row of the refining screen's equipment list. Setup stores the list index and item,
 * draws the icon, tag, quality frame, background, name, equipped mark and bind mark, and sets a
 * red point from the item's properties. A click reports the stored index through OnClickItemEvt.
 * The owning list calls Desitory before Setup on a reused cell, then adds its own click handler
 * and links the row to the list's scroll view.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    class UiEquipRefiningEquipItem : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("物品图标")]
        public RenlabexUISprite icon;
        [SerializeField]
        [Tooltip("物品品质框")]
        public RenlabexUISprite quality;
        [SerializeField]
        [Tooltip("物品标签Tag")]
        public RenlabexUISprite m_UiTagIcon;
        [SerializeField]
        [Tooltip("物品名称")]
        public UILabel name;
        [SerializeField]
        [Tooltip("物品部位名称")]
        public UILabel partName;
        [SerializeField]
        [Tooltip("选中Toggle")]
        public UIToggle toggle;
        [SerializeField]
        [Tooltip("强化等级显示Label")]
        public UILabel strengthenLevel;
        [SerializeField]
        [Tooltip("拖动控件")]
        public UIDragScrollView dragScrollView;
        [SerializeField]
        [Tooltip("已装备标记")]
        public GameObject equiped;
        [SerializeField]
        [Tooltip("背景图片")]
        UISprite background;
        [SerializeField]
        [Tooltip("new-绑定标志")]
        public GameObject bindMarkObj;

        /// <summary>
        /// Multicast delegate that owners extend with +=, so it is cleared in Desitory rather than
        /// replaced; it is invoked from OnClickItem only when non-null.
        /// </summary>
        public Action<int> OnClickItemEvt;

        CEquipItemInfo info;
        UiCommonRedPointPanel aRedPoint;

        int index = -1;

        /// <summary>
        /// Only defers to the base; click handlers are cleared through Desitory, not here.
        /// </summary>
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Resets the row's binding so a recycled cell starts with no click handler, index or item.
        /// </summary>
        public void Desitory()
        {
            OnClickItemEvt = null;
            index = -1;
            info = null;
        }

        public void Setup(int index, CEquipItemInfo info)
        {
            // Index and item are stored even when info is null, but the visuals below are only
            // written for a non-null item.
            this.index = index;
            this.info = info;
            if (info != null)
            {
                // The displayed name is formatted by TxtData according to the item's quality
                // value.
                String itemName = TxtData.GetItemNameFormatedByQuality(info.GetItemBaseInfo().aModelData.quality, 
                    info.GetItemBaseInfo().aModelData.name);
                if (name != null)
                {
                    name.text = itemName;
                }
                
                if (icon != null)
                {
                    // The equipment tag is set inside this check, so it is only updated when the
                    // icon sprite is assigned.
                    SetIcon(icon, info.GetItemBaseInfo().aModelData.icon);
                    SetEquipTag(m_UiTagIcon, info.GetItemBaseInfo().aModelData);
                }
                if (quality != null)
                {
                    SetQualityIcon(quality, info.GetItemBaseInfo().aModelData.quality);
                }
                if (equiped != null)
                {
                    // The equipped mark shows whether the item is currently worn, so equipped and
                    // bag items can share one list.
                    equiped.SetActive(info.bIsEquiped);
                }
                if (background != null)
                {
                    SetQualityBgIcon(background, info.GetItemBaseInfo().aModelData.quality);
                }
                
                // The bind mark follows the base item info's flag, not the refining item's
                // bIsBind.
                ToolsForUI.FastSetActive(bindMarkObj, info.GetItemBaseInfo().bIsBind);
            }
            
            // The red point component is looked up once and cached across reuse.
            if (aRedPoint == null)
            {
                aRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();
            }
            if (aRedPoint != null && info != null)
            {
                bool bShowRedPoint = false;
                // The row shows a red point if any property has RefiningRedPoint set.
                for (int i = 0; i < info.ltPropAdd.Count; i++)
                {
                    if (info.ltPropAdd[i].RefiningRedPoint)
                    {
                        bShowRedPoint = true;
                    }
                }
                aRedPoint.RedPointStateChange(bShowRedPoint);
            }
        }

        /// <summary>
        /// Gives the row's drag component the list's scroll view, so dragging on a row scrolls the
        /// list; nothing happens when the row has no drag component.
        /// </summary>
        public void SetDragScrollView(UIScrollView scrollView)
        {
            if (dragScrollView != null)
            {
                dragScrollView.scrollView = scrollView;
            }
        }

        [BomberUiMethodEditor]
        void OnClickItem()
        {
            if (OnClickItemEvt != null)
            {
                // Reports the row's list index; -1 after Desitory.
                OnClickItemEvt(index);
            }
        }
    }
}
