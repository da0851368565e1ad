/*
 * Displays one item slot. SetItem stores an item pack and its list index, shows the item's icon
 * and quality frame, and wires the click object so that a click reports that pack and index
 * through OnClickEvt. A pack that is null or has no metadata hides the icon, resets the frame and
 * clears the selection highlight.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAstrotechGemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("物品图标")]
        public UISprite itemIcon;

        [SerializeField]
        [Tooltip("物品品质框")]
        public UISprite itemQuality;

        [SerializeField]
        [Tooltip("选中时显示的对象")]
        public GameObject selectedObj;

        [SerializeField]
        [Tooltip("点击")]
        public GameObject clickObj;

        CItemBasePack cellInfo = null;

        public CItemBasePack CellInfo { get { return cellInfo; } }

        /// <summary>
        /// Receives the pack last passed to SetItem, which may be null, and its index. Release
        /// clears it.
        /// </summary>
        public System.Action<CItemBasePack, int> OnClickEvt;

        int m_nIndex;

        bool selected = false;

        public override void Release()
        {
            cellInfo = null;

            OnClickEvt = null;

            base.Release();
        }

        public void SetItem(CItemBasePack pack,int index)
        {
            m_nIndex = index;

            cellInfo = pack;

            ToolsForUI.AddClickEvent(clickObj, OnClickItem);

            // The slot needs both the pack and its cell metadata. If either is missing, the
            // empty-slot branch runs.
            if (pack != null && pack.iBaseCell.Meta != null)
            {
                if (itemIcon != null)
                {
                    itemIcon.gameObject.SetActive(true);
                    SetIcon(itemIcon, pack.iBaseCell.Meta.aModelData.icon, null, false);
                }
                if (itemQuality != null)
                {
                    SetQualityIcon(itemQuality, pack.iBaseCell.Meta.aModelData.quality);
                }
            }
            else
            {
                if (itemIcon != null)
                {
                    itemIcon.gameObject.SetActive(false);
                }
                if (itemQuality != null)
                {
                    SetQualityIcon(itemQuality, 1);
                }

                // Only empty slots clear the selection. Filling a slot keeps the current highlight
                // state.
                Selected = false;
            }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                // The flag is stored even when no highlight object is assigned, so the getter
                // stays accurate.
                selected = value;

                if (selectedObj != null)
                {
                    selectedObj.SetActive(selected);
                }
            }
        }

        void OnClickItem(GameObject go)
        {
            if (OnClickEvt != null)
            {
                OnClickEvt(cellInfo, m_nIndex);
            }
        }
    }
}
