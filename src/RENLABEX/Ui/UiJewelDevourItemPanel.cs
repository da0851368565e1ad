/*
 * Shows one clickable item slot in the devour selection, with a CNormalItemInfo's icon, quality
 * frame, count and tag. Init hooks the click object so that a click passes this panel to
 * OnClickEvt. Selected keeps the marker object in step with its flag. Release clears the item and
 * the callback.
 */
using System;
using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiJewelDevourItemPanel : UiItemCommonPanelBase
    {
        [SerializeField,Tooltip("物品图标")]
        public UISprite itemIcon;
        [SerializeField, Tooltip("物品品质框")]
        public UISprite itemQuality;
        [SerializeField, Tooltip("选中时显示的对象")]
        public GameObject selectedObj;
        [SerializeField, Tooltip("物品数量")]
        public UILabel itemNum;
        [SerializeField, Tooltip("点击obj")]
        public GameObject objClick;

        private CNormalItemInfo m_itemInfo;
        public CNormalItemInfo ItemInfo
        {
            get { return m_itemInfo; }
        }

        /// <summary>
        /// Set by the owner to receive clicks; cleared in Release.
        /// </summary>
        public Action<UiJewelDevourItemPanel> OnClickEvt;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(objClick, OnClickItem);
        }
        public override void Release()
        {
            m_itemInfo = null;
            OnClickEvt = null;
            base.Release();
        }

        /// <summary>
        /// A count appears only above 1, e.g. 3 shows "3" and 1 shows nothing; a null item or
        /// missing model data hides the icon, resets quality to 1, clears selection and tag.
        /// </summary>
        public void SetItem(CNormalItemInfo itemInfo)
        {
            m_itemInfo = itemInfo;
            bool bShow = m_itemInfo != null && m_itemInfo.aModelData != null;
            CommonDesigner.SetObjectVisable(itemIcon, bShow);
            if (bShow)
            {
                SetIcon(itemIcon,m_itemInfo.aModelData.icon);
                SetQualityIcon(itemQuality, m_itemInfo.aModelData.quality);
                if (itemNum != null)
                {
                    if (m_itemInfo.nCount > 1)
                    {
                        itemNum.text = m_itemInfo.nCount.ToString();
                    }
                    else
                    {
                        itemNum.text = string.Empty;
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
                Selected = false;
                SetTag(null);
            }
        }

        /// <summary>
        /// The setter keeps the flag and selectedObj's active state in step; before the first set,
        /// selectedObj keeps its scene state.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                CTools.SetActive(selectedObj, selected);
            }
        }

        private bool selected;

        /// <summary>
        /// Does nothing when no listener is assigned.
        /// </summary>
        void OnClickItem(GameObject go)
        {
            if(OnClickEvt!=null)
            {
                OnClickEvt(this);
            }
        }
    }

}
