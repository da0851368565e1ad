/*
 * Fills one row of an NPC shop list from a GoodsItem. SetUp stores the goods and the owning
 * UiNpcSellItemLogic, writes the icon, quality background, name, price, amount and remaining count
 * into whichever widgets are assigned, and binds the buy button and icon clicks. Refresh later
 * rewrites only the remaining-count label, and only for the same goods ID. A buy click is passed
 * to whoever subscribed to EventOnClickBtn, while an icon click goes straight to the logic object
 * along with this row's parent transform.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNpcSellItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [TooltipAttribute("货物图标")]
        private UISprite m_uiItemIcon = null;

        [SerializeField]
        [TooltipAttribute("货物图标点击")]
        private GameObject m_uiItemIconCollider = null;

        [SerializeField]
        [TooltipAttribute("货物Bg")]
        private UISprite m_uiItemIconBg = null;

        [SerializeField]
        [TooltipAttribute("货物名字")]
        private UILabel m_uiItemName = null;

        [SerializeField]
        [TooltipAttribute("货物价钱")]
        private UILabel m_uiItemMoney = null;

        [SerializeField]
        [TooltipAttribute("货物价钱图标")]
        private UISprite m_uiItemMoneyIcon = null;

        [SerializeField]
        [TooltipAttribute("货物剩余次数")]
        private UILabel m_uiItemResidueCount = null;

        [SerializeField]
        [TooltipAttribute("货物购买按钮")]
        private GameObject m_uiBtnItemBuy = null;

        [SerializeField]
        [TooltipAttribute("货物数量")]
        private UILabel m_uiItemNum = null;

        /// <summary>
        /// Subscribers receive the goods item stored by the last SetUp call; only the buy button
        /// raises this event.
        /// </summary>
        public delegate void DelegateOnClickBtn(GoodsItem goods);
        public DelegateOnClickBtn EventOnClickBtn;

        /// <summary>
        /// Goods shown by this row; SetUp sets it even when the argument is null, and both click
        /// handlers pass it on unchanged.
        /// </summary>
        private GoodsItem m_iGoodsItem;
        private UiNpcSellItemLogic m_iUiLogic;

        public void SetUp(GoodsItem goodsItem, UiNpcSellItemLogic iLogic)
        {
            // Both references are stored before the validity check, so a call with null goods
            // still replaces the earlier goods but leaves the widgets and click bindings from the
            // earlier call in place.
            m_iUiLogic = iLogic;
            m_iGoodsItem = goodsItem;

            if (m_iGoodsItem == null || m_iGoodsItem.TemplateItemData == null)
                return;
            
            //货物Icon
            if (m_uiItemIcon != null)
                SetIcon(this.m_uiItemIcon, m_iGoodsItem.TemplateItemData.icon);

            if (m_uiItemIconBg != null)
                SetIcon(this.m_uiItemIconBg, m_iGoodsItem.TemplateItemData.quality);

            //货物Name
            if (m_uiItemName != null)
            {
                m_uiItemName.text = m_iGoodsItem.TemplateItemData.name;
            }

            //货物价钱
            if (m_uiItemMoney != null)
            {
                int nNum = m_iGoodsItem.Template.nGoods_MoneyNum;
                // Prices above 99999 are shortened to whole ten-thousands by integer division:
                // 123456 becomes 12W, while 99999 still shows in full.
                if (nNum > 99999)
                {
                    m_uiItemMoney.text = (nNum / 10000) + "W";
                }
                else
                {
                    m_uiItemMoney.text = nNum.ToString();
                }
            }

            //货物数量
            if (m_uiItemNum != null)
            {
                m_uiItemNum.text = m_iGoodsItem.Template.nGoods_MasNum.ToString();
            }

            //货物价钱图标
            if (m_uiItemMoneyIcon != null)
                SetIcon(m_uiItemMoneyIcon, m_iGoodsItem.GetItemMoneyTypeIcon());

            //货物购买按钮
            if (m_uiBtnItemBuy != null)
            {
                // Assigning onClick instead of adding to it replaces any earlier handler, so
                // repeated SetUp calls on a reused row leave a single binding.
                UIEventListener.Get(m_uiBtnItemBuy).onClick = OnClickGoods;
            }

            //物品icon
            if (m_uiItemIconCollider != null)
            {
                UIEventListener.Get(m_uiItemIconCollider).onClick = OnClickItemIcon;
            }

            //货物剩余次数
            if (m_uiItemResidueCount != null)
            {
                // An inventory of -1 leaves the label empty; any other value shows the localized
                // text looked up by that ID, filled in with nBugCount.
                m_uiItemResidueCount.text = m_iGoodsItem.Template.nGoods_Inventory == -1 ? string.Empty : CTools.GetTextByStrID(90092172, m_iGoodsItem.nBugCount);
            }
        }

        public void Refresh(GoodsItem item)
        {
            // Refresh does nothing until a SetUp call has stored valid goods.
            if (m_iGoodsItem == null || m_iGoodsItem.TemplateItemData == null)
                return;

            // Updates for other goods are ignored.
            if (item.nGoodsID != m_iGoodsItem.nGoodsID)
                return;

            //货物剩余次数
            if (m_uiItemResidueCount != null)
            {
                // The count is read from the goods stored at SetUp, not from the item argument,
                // which only serves for the ID match.
                m_uiItemResidueCount.text = m_iGoodsItem.Template.nGoods_Inventory == -1 ? string.Empty : CTools.GetTextByStrID(90092172, m_iGoodsItem.nBugCount);
            }
        }

        private void OnClickItemIcon(GameObject go)
        {
            // Does nothing when SetUp was given no logic object.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickGoodsItem(m_iGoodsItem, this.transform.parent);
            }
        }

        private void OnClickGoods(GameObject go)
        {
            // The null check covers the case where no listener has subscribed.
            if (EventOnClickBtn != null)
                EventOnClickBtn(m_iGoodsItem);
        }
    }
}
