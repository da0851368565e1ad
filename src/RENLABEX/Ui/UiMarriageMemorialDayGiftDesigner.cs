/*
 * Shows a purchase dialog for the discounted anniversary gift and sends the buy request. ShowItem
 * reads the gift type from the day logic and loads the item id, limit, remaining count and prices
 * from either the month info or the day info. It then fills the labels and the item panel and sets
 * the quantity picker to range up to the remaining count. Picker changes store the chosen quantity
 * in nCnt and update the total price, and the max button sets the largest affordable quantity.
 * Buying sends that quantity with the cached model id, and Release clears the cached state so the
 * next ShowItem rebuilds it.
 */
using UnityEngine;
using System;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Purchase dialog for the discounted gift, with a quantity picker limited by the remaining
    /// stock.
    /// </summary>
    public class UiMarriageMemorialDayGiftDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiCloseBtn;

        [SerializeField()]
        [Tooltip("物品Panel")]
        public UiItemHeadInfoPanel m_UiItemPanel;

        [SerializeField()]
        [Tooltip("物品Icon")]
        public UISprite m_uiSpriteIcon;

        [SerializeField()]
        [Tooltip("物品品质")]
        public UISprite m_uiSpriteQuailty;
        
        [SerializeField()]
        [Tooltip("物品名字")]
        public UILabel m_uiLabelName;

        [SerializeField()]
        [Tooltip("物品描述")]
        public UILabel m_uiLabelDesc;

        [SerializeField()]
        [Tooltip("库存数量")]
        public UILabel m_uiLabelTotalNum;

        [SerializeField()]
        [Tooltip("降价的价钱")]
        public UILabel m_uiNewPriceLabel;

        [SerializeField()]
        [Tooltip("原来的价钱")]
        public UILabel m_uiOldPriceLabel;

        [SerializeField()]
        [Tooltip("商城古玉icon")]
        private RenlabexUISprite m_uiSpriteJadeIcon;

        [SerializeField()]
        [Tooltip("购买按钮")]
        private GameObject m_BtnBuy;

        [SerializeField()]
        [Tooltip("物品描述和类型table")]
        public UITable m_uiShopRightTable;

        [SerializeField()]
        [Tooltip("描述信息")]
        public UiEquipmentPropListPanel m_aDetailListPanel;

        [SerializeField()]
        [Tooltip("修改数量")]
        public UiValueSetter m_aValueSetter;

        [SerializeField()]
        [Tooltip("实际花费")]
        public UILabel m_uiLabelTotalPrice;

        [SerializeField()]
        [Tooltip("最大按钮")]
        private GameObject m_objMaxBtn;

        /// <summary>
        /// Set in Init by an as cast of UiLogic, so it is null when UiLogic is another type;
        /// ShowItem and BuyMaxCount use it without a null check.
        /// </summary>
        private UiMarriageMemorialDayGiftLogic m_iLogic;
        private UiMarriageMemorialDayLogic m_iDayLogic;
        private UiMarriageMemorialDayMonthLogic m_iMonthLogic;
        /// <summary>
        /// The model id from the gift logic, captured in ShowItem and sent with the purchase
        /// request.
        /// </summary>
        private int curModelId = 0;
        private int curItemId = 0;
        /// <summary>
        /// Total purchase quota (gift_num) for the active gift type.
        /// </summary>
        private int nLimit = 0;
        private int nPrice = 0;
        /// <summary>
        /// Quota left to buy, nLimit minus the bought count; shown as stock and used as the picker
        /// and max-button cap.
        /// </summary>
        private int curRemainCnt = 0;
        /// <summary>
        /// Quantity last reported by the picker; this is the amount the buy request sends.
        /// </summary>
        private int nCnt = 0;
        
        public override void Init()
        {
            m_iLogic = UiLogic as UiMarriageMemorialDayGiftLogic;
            // Close, buy and max buttons each get their own handler here; the max button's handler
            // recomputes the quantity from owned currency.
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_BtnBuy, OnClickBuyBtn);
            ToolsForUI.AddClickEvent(m_objMaxBtn, BuyMaxCount);
            
            if (m_aValueSetter != null)
            {
                // Plain assignment replaces any earlier handler on the picker, so only this
                // dialog's OnValueChanged receives changes.
                m_aValueSetter.EventValueChanged = OnValueChanged;
            }
            base.Init();
        }        

        public override void Release()
        {
            // nPrice is not reset here, but ShowItem assigns it on every show before the picker or
            // max button can use it.
            curModelId = 0;
            curItemId = 0;
            nLimit = 0;
            curRemainCnt = 0;
            nCnt = 0;
            // The two cached logic references are cleared only when m_iLogic was set; ShowItem
            // fetches them again on the next show.
            if (m_iLogic != null)
            {
                m_iDayLogic = null;
                m_iMonthLogic = null;
                m_iLogic = null;
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowItem();
        }

        /// <summary>
        /// Both logic references are fetched lazily and cleared in Release, so each opening reads
        /// the current marriage logic.
        /// </summary>
        void ShowItem()
        {
            curModelId = m_iLogic.CurModelId;
            int totalPrice = 0;
            int nowPrice = 0;
            if (m_iDayLogic == null)
            {
                m_iDayLogic = m_iLogic.MarriageLogic.MarriageMemorialDayLogic;
            }
            if (m_iMonthLogic == null)
            {
                m_iMonthLogic = m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic;
            }
            // The gift type always comes from the day info, even for the month gift. Any other
            // type skips both branches, so the item id, limit and remaining count keep their
            // earlier values (0 after Release), and both prices stay 0.
            if (m_iDayLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.MonthGift)
            {
                curItemId = m_iMonthLogic.MarriageMemorialMonthInfo.MarryMonthData.gift_pay;
                nLimit = m_iMonthLogic.MarriageMemorialMonthInfo.MarryMonthData.gift_num;
                // For example, gift_num 5 with 2 bought leaves 3, which becomes the stock label
                // and the picker cap.
                curRemainCnt = nLimit - m_iMonthLogic.MarriageMemorialMonthInfo.SouvenirDayBuyNum;
                // Only the first cost entry is used for the current and original price, so each
                // list must hold at least one entry.
                nowPrice = m_iMonthLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftCostNow[0].nValue;
                totalPrice = m_iMonthLogic.MarriageMemorialMonthInfo.MarryMonthData.ltGiftCost[0].nValue;
            }
            else if (m_iDayLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.DayGift)
            {
                curItemId = m_iDayLogic.MarriageMemorialDayInfo.MarryWeekData.gift_pay;
                nLimit = m_iDayLogic.MarriageMemorialDayInfo.MarryWeekData.gift_num;
                curRemainCnt = nLimit - m_iDayLogic.MarriageMemorialDayInfo.SouvenirDayBuyNum;
                nowPrice = m_iDayLogic.MarriageMemorialDayInfo.MarryWeekData.ltGiftCostNow[0].nValue;
                totalPrice = m_iDayLogic.MarriageMemorialDayInfo.MarryWeekData.ltGiftCost[0].nValue;
            }
            // The unit price is stored for the total-price label and the max-affordable
            // calculation.
            nPrice = nowPrice;
            if (m_uiLabelTotalNum != null)
            {
                m_uiLabelTotalNum.text = curRemainCnt.ToString();
            }
            if (m_uiNewPriceLabel != null)
            {
                m_uiNewPriceLabel.text = nowPrice.ToString();
            }
            if (m_uiOldPriceLabel != null)
            {
                m_uiOldPriceLabel.text = totalPrice.ToString();
            }
            if (m_uiSpriteJadeIcon != null)
            {
                SetIcon(m_uiSpriteJadeIcon, 91201283);
            }

            ItemBaseData itemData = null;
            // When the item id has no table entry, the description and item panel are left
            // unchanged from whatever they showed before.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(curItemId, out itemData))
            {
                if (m_uiLabelDesc != null)
                {
                    string desc = string.Empty;
                    // A null description is shown as an empty label.
                    if (itemData.desc != null)
                    {
                        desc = itemData.desc;
                    }
                    m_uiLabelDesc.text = desc;
                }
                if (m_UiItemPanel != null)
                {
                    m_UiItemPanel.UiLogic = m_iLogic;
                    m_UiItemPanel.Setup(m_iLogic.MarriageLogic.m_iMoudlePlay, itemData, false, null);
                }
            }
            
            if (m_uiShopRightTable != null)
            {
                // The table is repositioned first, and only then is the detail list panel asked to
                // update its position; the panel is looked up among the table's children if it was
                // not assigned.
                m_uiShopRightTable.Reposition();
                if (m_aDetailListPanel == null)
                {
                    m_aDetailListPanel = m_uiShopRightTable.GetComponentInChildren<UiEquipmentPropListPanel>();
                }
                if (m_aDetailListPanel != null)
                {
                    m_aDetailListPanel.UpdatePosition();
                }
            }
            if (m_aValueSetter != null)
            {
                // The picker runs from 0 up to the remaining count, which is never above nLimit
                // once the bought count is non-negative.
                int limit = curRemainCnt <= nLimit ? curRemainCnt : nLimit;
                m_aValueSetter.Init(0, 0, limit, false, OnValueEdge);
            }
        }

        private void OnValueEdge(bool n_isUper)
        {
            if (n_isUper == true)
            {                
            }                               
        }

        /// <summary>
        /// nCnt is the quantity sent on buy, so it only changes through the picker.
        /// </summary>
        private void OnValueChanged(int nValue)
        {
            nCnt = nValue;
            SetUpMoneyCount(nCnt);
        }

        private void SetUpMoneyCount(int nCount)
        {
            if (m_uiLabelTotalPrice != null)
            {
                // The total is the stored unit price times the count, for example 300 × 3 = 900.
                m_uiLabelTotalPrice.text = (nPrice * nCount).ToString();
            }
        }

        /// <summary>
        /// Largest affordable amount: floor(owned currency / unit price), capped at the remaining
        /// stock. For example, 950 owned at 300 each with 5 left gives 3.
        /// </summary>
        void BuyMaxCount(GameObject go)
        {            
            // Reads the player's owned count of the currency item, ignoring bind state; this is
            // divided by the unit price below.
            int jadeHave = m_iLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000003, true);
            float cnt = (float)jadeHave / (float)nPrice;
            int maxVelue = 0;

            maxVelue = Math.Min(curRemainCnt, (int)Math.Floor(cnt));
            // Never drops below 1, even when nothing is affordable or the stock is zero.
            if (maxVelue <= 0)
            {
                maxVelue = 1;
            }
            if (m_aValueSetter != null)
            {
                if (m_aValueSetter.Value != maxVelue)
                {
                    // Setting Value here does not itself update nCnt in this code; nCnt changes
                    // only when the picker calls OnValueChanged.
                    m_aValueSetter.Value = maxVelue;
                }
                else
                {
                    // Pressing max again when already at the cap shows the limit-reached notice.
                    if (m_aValueSetter.Value >= curRemainCnt)
                    {
                        m_iLogic.MarriageLogic.m_iMoudlePlay.ShowNotice(90095073);
                    }
                }                
            }
            // The total label is updated directly with the computed amount, so it shows even when
            // the picker value was already at that amount.
            SetUpMoneyCount(maxVelue);
        }

        void OnClickCloseBtn(GameObject go)
        {
            // Close is only reached when the logic is still set; after Release it is null.
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        /// <summary>
        /// Sends request kind 2 (purchase) with the chosen quantity and then closes the dialog.
        /// </summary>
        void OnClickBuyBtn(GameObject go)
        {
            // Sends the cached model id with nCnt. If the picker has not reported a change since
            // Release, nCnt is still 0.
            m_iLogic.MarriageLogic.SendMarrySouvenirDayGetGift2613(curModelId, 2, nCnt);
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }
        
    }
}
