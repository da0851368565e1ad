/*
 * A list row for one piece of equipment on the break-through screen. Setup fills the
 * quality-formatted name, icon, frame, background, equipped and bind markers, tag and "+N" level,
 * and it wires the toggle click. The red-dot component is fetched lazily from the same object.
 * SetLabelInfo sets a separate status label. Clicks pass the stored equipment and this row to
 * EventOnClickEquip, and Desitory clears that handler.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    class UiEquipBreakThroughItem : NGUIPanelBase
    {
        [SerializeField][Tooltip("物品图标")]
        public RenlabexUISprite icon;

        [SerializeField][Tooltip("物品品质框")]
        public RenlabexUISprite quality;

        [SerializeField][Tooltip("物品名称")]
        public UILabel name;

        [SerializeField][Tooltip("选中Toggle")]
        public UIToggle toggle;

        [SerializeField][Tooltip("拖动控件")]
        public UIDragScrollView dragScrollView;

        [SerializeField][Tooltip("已装备标记")]
        public GameObject equiped;
		
		[SerializeField][Tooltip("背景图片")]
		UISprite background;

        [SerializeField][Tooltip("突破等级")]
        public UILabel breakThroughLevelLabel;

        [SerializeField][Tooltip("等级上限或材料不足")]
        public UILabel MaxLevelOrMaterialNotEnoughLabel;

        [SerializeField][Tooltip("已绑定标记")]
        public GameObject bindMarkObj;

        [SerializeField][Tooltip("物品TAG标识")]
        UISprite m_uiSpriteTag;

        /// <summary>
        /// Looked up once from this GameObject by Setup and cached; it stays null when the
        /// component is absent.
        /// </summary>
        private UiCommonRedPointPanel aRedPoint;

        public Action<CEquipItemInfo, UiEquipBreakThroughItem> EventOnClickEquip;

        private CEquipItemInfo aEuqipInfo;
        private bool isMaxLevelOrNotEnoughLabel;
        

        public override void Release()
        {
            base.Release();
        }

        public void Desitory()
        {
            // Clears only the click handler; the base Release does not do this here.
            EventOnClickEquip = null;
        }


        /// <summary>
        /// The tag is hidden when the item is null or corner_icon_id is 0 or below; otherwise that
        /// id is used as the icon.
        /// </summary>
        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }
            //图标没配置则隐藏
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
            }
            else
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, true);
                SetIcon(m_uiSpriteTag, item.corner_icon_id);
            }
        }

        /// <summary>
        /// info may be null; the labels then keep their old values, and the red-dot step below
        /// then shows no dot.
        /// </summary>
        public void Setup(CEquipItemInfo info, bool redPoint)
        {
            isMaxLevelOrNotEnoughLabel = redPoint;
            aEuqipInfo = info;
            if (info != null)
            {
                // The name text is built from quality and raw name, so colouring by quality comes
                // from TxtData.
                string sName = TxtData.GetItemNameFormatedByQuality(info.aModelData.quality, info.aModelData.name);
                
                if (name != null)
                {
                    name.text = sName;
                }
                if (icon != null)
                {
                    SetIcon(icon, info.aModelData.icon);
                }
                if (quality != null)
                {
                    SetQualityIcon(quality, info.aModelData.quality);
                }
                if (equiped != null)
                {
                    equiped.SetActive(info.bIsEquiped);
                }
				if (background!= null)
				{
                    SetQualityBgIcon(background, info.aModelData.quality);
				}
                SetTag(info.aModelData);

                if (breakThroughLevelLabel != null)
                {
                    // For example, level 2 shows "+2", while level 0 hides the label instead of
                    // blanking it.
                    if (info.nDevourLevel > 0)
                    {
                        CommonDesigner.SetObjectVisable(breakThroughLevelLabel, true);
                        breakThroughLevelLabel.text = "+" + info.nDevourLevel;
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(breakThroughLevelLabel, false);
                    }
                } 
                if (toggle != null)
                {
                    // Replaced on each Setup, so a reused row keeps a single click handler.
                    UIEventListener.Get(toggle.gameObject).onClick = OnClickMe;
                }
                ToolsForUI.FastSetActive(bindMarkObj, info.bIsBind);
            }
            if (aRedPoint == null)
            {
                aRedPoint = base.gameObject.GetComponent<UiCommonRedPointPanel>();
            }
            if (aRedPoint != null)
            {
                // For example, redPoint true on an unequipped item still shows no dot.
                aRedPoint.RedPointStateChange(redPoint && info != null && info.bIsEquiped);
            }
        }
        public void SetLabelInfo(bool isMaxLevel)
        {
            if (MaxLevelOrMaterialNotEnoughLabel == null)
            {
                return;
            }

            if (isMaxLevel)
            {
                // True shows a fixed text entry and false empties the label; a missing label makes
                // this a no-op.
                MaxLevelOrMaterialNotEnoughLabel.text = CTools.GetTextByStrID(90173182);
            }
            else
            {
                MaxLevelOrMaterialNotEnoughLabel.text = string.Empty;
            }
        }

        private void OnClickMe(GameObject go)
        {
            if (EventOnClickEquip != null)
            {
                // Sends the equipment from the last Setup, which may be null when Setup was given
                // null.
                EventOnClickEquip(aEuqipInfo, this);
            }
            
            return;
        }
    }
}
