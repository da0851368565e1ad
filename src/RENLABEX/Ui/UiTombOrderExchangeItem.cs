/*
 * Displays one exchange-shop entry from either the regular or the super order track and keeps it
 * current. Init stores the item and track, subscribes RefreshShopItem to that track's refresh
 * event, and draws at once. Each refresh swaps in the matching entry from the track's shop list by
 * id, then fills icon, stack count, quality, name, stock or level-gate text and unit price. The
 * selected id is remembered per track in the welfare logic, so a redraw re-highlights the chosen
 * cell. When a listener is attached, Set(true) records that id and forwards the item to
 * OnItemClick.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One entry in the exchange-shop grid; keeps its item data in sync with the track's shop list.
    /// </summary>
    public class UiTombOrderExchangeItem : UiItemCommonPanelBase
    {
        //UIToggle
        [SerializeField]
        [Tooltip("Toggle")]
        private UIToggle m_uiToggle;
        //品质
        [SerializeField]
        [Tooltip("品质")]
        private UISprite m_uiSpriteQuailty;
        //名称
        [SerializeField]
        [Tooltip("名称")]
        private UILabel m_uiNameLabel;
        //限购条件
        [SerializeField]
        [Tooltip("限购条件")]
        private UILabel m_uiLimitLabel;
        //价格
        [SerializeField]
        [Tooltip("价格")]
        private UILabel m_uiPrice;
        [SerializeField]
        [Tooltip("物品Icon")]
        private UISprite m_uiIcon;
        [SerializeField]
        [Tooltip("物品的数量")]
        private UILabel m_Count;

        //物品点击回调
        public Action<TombOrderInfo.TombOrderItem> OnItemClick;

        private UiWelfareLogic m_iLogic;

        private TombOrderInfo.TombOrderItem itemInfo;

        /// <summary>
        /// Init overwrites this; while it stays None, no refresh event is subscribed, no list
        /// lookup runs and no selection is restored.
        /// </summary>
        public TombOrderType type = TombOrderType.None;
        public void Init(TombOrderInfo.TombOrderItem info, TombOrderType _type = TombOrderType.TombOrder)
        {
            // UiLogic must be a UiWelfareLogic, because the code below uses m_iLogic without a
            // null check.
            m_iLogic = UiLogic as UiWelfareLogic;
            itemInfo = info;
            type = _type;
            if (m_uiToggle != null)
            {
                // Cleared first; RefreshShopItem at the end of Init turns it back on if this id is
                // the remembered selection.
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle, OnToggleSelect);
            }
            switch (_type)
            {
                case TombOrderType.TombOrder:
                    // Removing before adding keeps one handler when Init runs again on a reused cell.
                    m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData -= RefreshShopItem;
                    m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData += RefreshShopItem;
                    break;
                case TombOrderType.Supper_tomb:
                    m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData -= RefreshShopItem;
                    m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData += RefreshShopItem;
                    break;
            }
            // Draws straight away instead of waiting for the next server refresh; it depends on
            // type and itemInfo being set above.
            RefreshShopItem();
            base.Init();
        }

        private void RefreshShopItem()
        {
            if (type == TombOrderType.TombOrder)
            {
                // Refetches the entry with the same shop id so stock counts reflect the latest
                // server data; the previous info is kept if none matches.
                for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.shopInfos.Count; i++)
                {
                    TombOrderInfo.TombOrderItem item = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.shopInfos[i];
                    // Entries are matched only by shop id, so the new item may carry updated
                    // purchase counts for the same offer.
                    if (item.Data.iId == itemInfo.Data.iId)
                    {
                        itemInfo = item;
                        break;
                    }
                }
            }
            else if (type == TombOrderType.Supper_tomb)
            {
                // Same lookup against the super track's shop list.
                for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.shopInfos.Count; i++)
                {
                    TombOrderInfo.TombOrderItem item = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.shopInfos[i];
                    if (item.Data.iId == itemInfo.Data.iId)
                    {
                        itemInfo = item;
                        break;
                    }
                }
            }

            if (m_uiIcon != null)
            {
                SetIcon(m_uiIcon, itemInfo.itemNeed.aItemData.icon,null);
            }
            if (m_Count != null)
            {
                // Stack size is only shown when above one.
                if (itemInfo.itemNeed.nNumber > 1)
                {
                    // A stack of 3 shows "3"; a stack of 1 or less leaves the label blank.
                    m_Count.text = itemInfo.itemNeed.nNumber.ToString();
                }
                else
                {
                    m_Count.text = string.Empty;
                }
            }
            if (m_uiSpriteQuailty != null)
            {
                SetQualityIcon(m_uiSpriteQuailty, itemInfo.itemNeed.aItemData.quality);
            }
            if (m_uiNameLabel != null)
            {
                int quality = itemInfo.itemNeed.aItemData.quality;
                string s = string.Empty;
                // A null name becomes an empty string before the quality-based formatting.
                if (itemInfo.itemNeed.aItemData.name != null)
                {
                    s = itemInfo.itemNeed.aItemData.name;
                }
                m_uiNameLabel.text = TxtData.GetItemNameFormatedByQuality(quality, s);
            }
            if (m_uiLimitLabel != null)
            {
                // -1 marks unlimited stock; otherwise the remaining count is limit_num minus num
                // bought, floored at zero, e.g. limit 5 with 2 bought passes 3.
                if (itemInfo.Data.limit_num != -1)
                {
                    m_uiLimitLabel.text = CTools.GetTextByStrID(90178002,
                        (itemInfo.Data.limit_num - itemInfo.num) < 0
                            ? 0
                            : (itemInfo.Data.limit_num - itemInfo.num));
                }
                else
                {
                    m_uiLimitLabel.text = CTools.GetTextByStrID(90178003);
                }

                switch (type)
                {
                    case TombOrderType.TombOrder:
                        // The level gate replaces the stock text when the player's track level is
                        // below the requirement; -1 means no requirement.
                        if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo != null && itemInfo.Data.Need_level != -1 && itemInfo.Data.Need_level > m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.curLv)
                        {
                            m_uiLimitLabel.text = CTools.GetTextByStrID(90178001, itemInfo.Data.Need_level);
                        }
                        break;
                    case TombOrderType.Supper_tomb:
                        // The same gate against the super track's level; a null track info skips
                        // the gate and keeps the stock text.
                        if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo != null && itemInfo.Data.Need_level != -1 && itemInfo.Data.Need_level > m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.curLv)
                        {
                            m_uiLimitLabel.text = CTools.GetTextByStrID(90178001, itemInfo.Data.Need_level);
                        }
                        break;
                }
            }
            if (m_uiPrice != null)
            {
                // Shows the unit price only; this cell does not multiply by any quantity.
                m_uiPrice.text = itemInfo.Data.Price.ToString();
            }

            // Restores the highlight from the selection remembered in the welfare logic, which
            // survives rebuilding the grid.
            switch (type)
            {
                case TombOrderType.Supper_tomb:
                    // When this cell is the remembered one, Set(true) also re-records the id and
                    // invokes OnItemClick, so each refresh re-sends the selected item to the
                    // listener.
                    Set(m_iLogic.MoudlePlay.LogicWelfare.curSuperSelectShopItem == itemInfo.Data.iId);
                    break;
                case TombOrderType.TombOrder:
                    Set(m_iLogic.MoudlePlay.LogicWelfare.currectSelectShopItem == itemInfo.Data.iId);
                    break;
            }
        }

        private void OnToggleSelect(GameObject go)
        {
            // A click always selects; it never turns this cell off.
            Set(true);
        }

        public void Set(bool bSet)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(bSet);
            }
            // Selection is only recorded and broadcast when a click listener is attached;
            // deselecting never clears the stored id.
            if (bSet && OnItemClick != null)
            {
                // A type of None sets no remembered id but still reaches the callback below.
                switch (type)
                {
                    case TombOrderType.Supper_tomb:
                        m_iLogic.MoudlePlay.LogicWelfare.curSuperSelectShopItem = itemInfo.Data.iId;
                        break;
                    case TombOrderType.TombOrder:
                        m_iLogic.MoudlePlay.LogicWelfare.currectSelectShopItem = itemInfo.Data.iId;
                        break;
                }

                // Passes the latest itemInfo, which RefreshShopItem may have replaced with fresher
                // server data.
                OnItemClick(itemInfo);
            }
        }
    }
}
