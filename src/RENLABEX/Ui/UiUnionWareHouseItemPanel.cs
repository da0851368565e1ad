/*
 * Renders one warehouse cell: icon, quality frame, a name formatted by quality, a fixed currency
 * icon and a price taken from the item's recovery_honor value. SetupItemInfo looks the warehouse
 * entry's item id up in ItemBaseData and hands the result to SetData, keeping the entry for the
 * callbacks. Clicking the cell fires EventOnItemClick and then selects the toggle, which fires
 * EventToggleClick. Both callbacks report the same item data and entry.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiUnionWareHouseItemPanel : UiItemCommonPanelBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public DelegateOnItemClick EventOnItemClick;
        public DelegateOnItemClick EventToggleClick;
        public delegate void DelegateOnItemClick(ItemBaseData aItemDate,CUnionHouseItemInfo aUnionItem);
        public string guid;
        public GameObject clickButton;
        public UIToggle m_uiToggle;
        [Header("物品品质")]
        public UISprite m_uiSpriteQuailty;
        [Header("物品图标")]
        public UISprite m_uiSpriteIcon;
        [Header("物品名字")]
        public UILabel m_uiLabelName;
        [Header("物品价格")]
        public UILabel m_uiLabelitemPrice;
        [Header("货币类型")]
        public UISprite m_uiSpriteMoneyIcon;

        private CUnionHouseItemInfo m_UnionWareHouseItemInfo;
        private ItemBaseData m_aItemData;
        public ItemBaseData ItemData
        {
            get { return m_aItemData; }
        }
        public override void Init()
        {
            // Clicks are wired only when a toggle is assigned. Without one, the cell responds to
            // neither the toggle nor the click button.
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnClickToggle);
                if (clickButton != null)
                {
                    UIEventListener.Get(clickButton.gameObject).onClick = OnClickItem;
                }
            }
            base.Init();
        }
        public override void Release()
        {
            // The toggle callback and the item data are cleared and the toggle is reset, so a cell
            // taken back from the list queue starts unselected.
            EventToggleClick = null;
            m_aItemData = null;
            if (m_uiToggle != null)
            {
                m_uiToggle.value = false;
            }
            base.Release();
        }
        public void SetupItemInfo(CUnionHouseItemInfo nItem)
        {
            ItemBaseData data = null;
            // A null entry leaves the cell with its previous entry, guid and display.
            if (nItem != null)
            {
                guid = nItem.strId;
                // If the item id has no config entry, SetData gets null and only the tag and the
                // item data are cleared, so old icons stay but a click reports no item.
                ItemBaseData.Dict.TryGetValue(nItem.nitemId, out data);
                this.m_UnionWareHouseItemInfo = nItem;
                SetData(data);
                m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }

        }

        public void SetData(ItemBaseData aItemData)
        {
            if (aItemData == null)
            {
                m_aItemData = null;
                SetTag(null);
                return;
            }
            m_aItemData = aItemData;
            this.SetTag(aItemData);
            if (null != m_uiSpriteIcon)
            {
                SetIcon(m_uiSpriteIcon, m_aItemData.icon);
            }

            if (null != m_uiSpriteQuailty)
            {
                SetQualityIcon(m_uiSpriteQuailty, m_aItemData.quality);
            }

            if (null != m_uiLabelName)
            {
                string name = m_aItemData.name;
                m_uiLabelName.text = TxtData.GetItemNameFormatedByQuality(aItemData.quality, name);

            }
            if (null != m_uiSpriteMoneyIcon)
            {
                // Every item shows the same currency icon, taken from one fixed source entry.
                SetIcon(m_uiSpriteMoneyIcon, SourceData.Dict[91202678].SourcePath);
            }
            if (null != m_uiLabelitemPrice)
            {
                int price = m_aItemData.recovery_honor;
                m_uiLabelitemPrice.text = price.ToString();
            }
        }
        public void OnClickItem(GameObject gameObject)
        {
            if (EventOnItemClick != null)
            {
                EventOnItemClick(m_aItemData, m_UnionWareHouseItemInfo);
            }
            // Passing null is fine because OnClickToggle ignores its argument. One click therefore
            // raises both callbacks, the item callback first and then the toggle callback.
            OnClickToggle(null);
        }
        public void OnClickToggle(GameObject go)
        {
            this.Set(true);
        }
        public void Set(bool bSelect)
        {
            if (m_uiToggle != null)
            {
                // The toggle callback fires on every Set, including Set(false), and reports the
                // item data even when it is null.
                m_uiToggle.value = bSelect;
            }
            if (EventToggleClick != null)
            {
                EventToggleClick(m_aItemData, m_UnionWareHouseItemInfo);
            }




        }

    }
}
