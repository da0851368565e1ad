/*
 * Drives one equipment cell in a list: Setup fills its name, icon, quality frame, equipped marker
 * and bind marker from a CEquipItemInfo, and remembers the list index. A click on the toggle is
 * reported as that index through OnClickItemEvt. UpdateItemRefreshRedPoint then decides whether
 * the red dot shows. It works only on the item stored by Setup, so Setup has to run first; until
 * then the red-dot update does nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

//装备结面板
namespace RENLABEX.Ui
{
    class UiEquipFumoEquipItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("物品图标")]
        public RenlabexUISprite icon;
        [SerializeField]
        [Tooltip("物品品质框")]
        public RenlabexUISprite quality;
        [SerializeField]
        [Tooltip("物品名称")]
        public UILabel l_name;
        [SerializeField]
        [Tooltip("选中Toggle")]
        public UIToggle toggle;
        [SerializeField]
        [Tooltip("已装备标记")]
        public GameObject equiped;
        [SerializeField]
        [Tooltip("绑定标志")]
        public GameObject bindMarkObj;

        [SerializeField]
        [Tooltip("红点")]
        public GameObject RedObj;

        /// <summary>
        /// Receives the index stored by Setup when the toggle is clicked; Release and Desitory both
        /// clear it.
        /// </summary>
        public Action<int> OnClickItemEvt;
        /// <summary>
        /// Stays -1 until Setup runs, and Desitory sets it back, so a click in that state would
        /// report -1.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Set by Setup and possibly swapped for a newer copy in UpdateItemRefreshRedPoint; while
        /// it is null the red-dot update returns at once.
        /// </summary>
        private CEquipItemInfo equipinfo;

        public override void Release()
        {
            OnClickItemEvt = null;
            equipinfo = null;
            base.Release();
        }

        /// <summary>
        /// Unlike Release, this keeps equipinfo and skips base.Release; it only detaches the
        /// callback and resets the index.
        /// </summary>
        public void Desitory()
        {
            OnClickItemEvt = null;
            index = -1;
        }


        /// <summary>
        /// The red dot is hidden and the click handler registered before the null check, so a null
        /// info still gives a clickable cell with the new index but keeps the previous visuals and
        /// item.
        /// </summary>
        public void Setup(int index, CEquipItemInfo info)
        {
            ToolsForUI.FastSetActive(RedObj, false);
            ToolsForUI.AddClickEvent(this.toggle, OnClickItem);

            this.index = index;
            if (info != null) {
                this.equipinfo = info;
                // The display name is colored by the item's quality from its model data.
                string strName = TxtData.GetItemNameFormatedByQuality(info.aModelData.quality, info.aModelData.name);
                if (l_name)
                {
                    l_name.text = strName;
                }
                if (icon)
                {
                    SetIcon(icon, info.aModelData.icon);
                }
                if (quality)
                {
                    SetQualityIcon(quality, info.aModelData.quality);
                }
                if (equiped)
                {
                    equiped.SetActive(info.bIsEquiped);
                }
                ToolsForUI.FastSetActive(bindMarkObj, info.bIsBind);
            }
        }

        private void OnClickItem(GameObject go)
        {
            if (OnClickItemEvt != null)
            {
                OnClickItemEvt(index);
            }
        }

        /// <summary>
        /// 根据列表刷新红点显示
        /// </summary>
        /// <param name="_lt"></param>
        /// <param name="_curEquip"></param>
        public void UpdateItemRefreshRedPoint(List<CItemBaseCell> _lt, CEquipItemInfo _curEquip)
        {
            // Without a list or a stored item there is nothing to compare, so the dot is left as
            // it was.
            if (_lt == null || equipinfo == null) return;
            // Only equipped items are checked; an unequipped cell keeps whatever dot state it had.
            if (equipinfo.bIsEquiped == false) return;
            // A matching uid means the same item was updated elsewhere, so the fresh copy is taken
            // before the bind marker and special properties are read.
            if (_curEquip != null && equipinfo.strUid == _curEquip.strUid) {
                equipinfo = _curEquip;
            }
            ToolsForUI.FastSetActive(bindMarkObj, equipinfo.bIsBind); //显示绑定标记
            // Only an empty, non-null special property list leads to a search for stones; a null
            // list is treated like an already enchanted item.
            if (equipinfo.ltPropSpecial == null || equipinfo.ltPropSpecial.Count > 0) {
                //如果之前有属性了，就直接不在显示 红点
                RefreshRedPoint(false);
            }
            else {
                //如果没有属性，判断是否有符合这个装备位置的普通附魔石
                for (int i = 0; i < _lt.Count; i++) {
                    // Each bag item's para4 is used as the key into FuMoItemData; items without an
                    // entry are skipped.
                    if (FuMoItemData.Dict.ContainsKey(_lt[i].Meta.aModelData.para4)) {
                        FuMoItemData data = FuMoItemData.Dict[_lt[i].Meta.aModelData.para4];
                        // The first stone whose enchant parts include this equipment's part and
                        // whose stack covers item_num shows the dot; for example, item_num 2 with
                        // Count 1 does not qualify.
                        if (data.arr_enchant_part != null && data.arr_enchant_part.Contains(equipinfo.EquipPart) && data.item_num <= _lt[i].Count) {
                            RefreshRedPoint(true);
                            return;
                        }
                    }
                }
                // No suitable stone was found in the whole list, so the dot is hidden.
                RefreshRedPoint(false);
            }
        }

        /// <summary>
        /// 根据是否附魔和是否有可替换的来判断红点显示
        /// </summary>
        /// <param name="_bShow"></param>
        private void RefreshRedPoint(bool _bShow)
        {
            ToolsForUI.FastSetActive(RedObj, _bShow);
        }
    }
}
