/*
 * Shows one tomb order shop entry with its item, remaining stock, description and price, and lets
 * the player choose a quantity and buy it. Init must run first: it stores the welfare logic, the
 * entry and the tomb order type, and wires the value setter and buy button. SetData then works out
 * how many can be bought from the stock limit and the required level, hides the buy controls when
 * that is zero, and sets the price as quantity times unit price. Buy sends the chosen quantity
 * with the entry and item IDs and the type to the welfare logic.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTombOrderExchangeInfoPanel : UiItemCommonPanelBase
    {
        //头信息组件
        [SerializeField]
        [Tooltip("头信息")]
        private UiItemHeadInfoPanel m_aUiItemHeadInfoPanel = null;
        //库存信息文字
        [SerializeField]
        [Tooltip("库存信息文字")]
        private UILabel m_uiLabelTotalType;
        //库存信息数字
        [SerializeField]
        [Tooltip("库存信息数字")]
        private UILabel m_uiLabelTotalNum;
        //物品详情
        [SerializeField]
        [Tooltip("物品详情")]
        private UILabel m_uiLabelDesc;
        //购买多少个调整
        [SerializeField]
        [Tooltip("购买多少个调整")]
        private UiValueSetter m_aUiValueSetter;

        [SerializeField]
        [Tooltip("价格")]
        private UILabel m_uiPrice;

        [SerializeField]
        [Tooltip("兑换按钮")]
        private GameObject buyBtn;

        [SerializeField]
        [Tooltip("购买按钮及价格父节点")]
        private GameObject buyObj;
        
        private UiWelfareLogic m_iLogic;

        private TombOrderInfo.TombOrderItem itemInfo;

        /// <summary>
        /// Despite its name, holds the purchase-count cap from SetData, which ValueChange clamps
        /// to.
        /// </summary>
        private int maxPrice = 0;//可购买最大数量

        /// <summary>
        /// Selects which tomb order's level SetData checks; None leaves the current level at 0.
        /// </summary>
        private TombOrderType type = TombOrderType.None;

        public void Init(TombOrderInfo.TombOrderItem info, TombOrderType _type = TombOrderType.TombOrder)
        {
            m_iLogic = UiLogic as UiWelfareLogic;
            itemInfo = info;
            type = _type;
            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.UiLogic = UiLogic;
                m_aUiItemHeadInfoPanel.Init();
            }
            if (m_aUiValueSetter != null)
            {
                // Assigned rather than added, so calling Init again replaces the handler instead
                // of stacking it.
                m_aUiValueSetter.EventValueChanged = ValueChange;
            }
            ToolsForUI.AddClickEvent(buyBtn, Buy);
            base.Init();
        }

        public void SetData(TombOrderInfo.TombOrderItem info)
        {
            itemInfo = info;
            if (m_aUiItemHeadInfoPanel != null)
            {
                m_aUiItemHeadInfoPanel.Setup(m_iLogic.MoudlePlay, itemInfo.itemNeed.aItemData, false);
            }
            // maxCount is only computed while both stock labels are assigned; otherwise it stays 0
            // and the buy controls are hidden.
            int maxCount = 0;
            if (m_uiLabelTotalType != null && m_uiLabelTotalNum != null)
            {
                if (itemInfo.Data.limit_num != -1)
                {
                    // Remaining stock floored at zero: a limit of 5 with 3 bought gives 2, with 7
                    // bought gives 0.
                    int num = itemInfo.Data.limit_num - itemInfo.num < 0 ? 0 : itemInfo.Data.limit_num - itemInfo.num;
                    m_uiLabelTotalType.text = CTools.GetTextByStrID(90178002, num);
                    m_uiLabelTotalNum.text = string.Empty;
                    maxCount = num;
                }
                else
                {
                    m_uiLabelTotalType.text = CTools.GetTextByStrID(90178003);
                    m_uiLabelTotalNum.text = string.Empty;
                    // A limit of -1 means unlimited, treated as a count cap of 999.
                    maxCount = 999;
                }

                int currLevel = 0;
                switch (type)
                {
                    case TombOrderType.Supper_tomb:
                        currLevel = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.curLv;
                        break;
                    case TombOrderType.TombOrder:
                        currLevel = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.curLv;
                        break;
                }

                // The level gate overrides the stock result: Need_level 10 with a current level of
                // 8 forces maxCount to 0 and the label shows the required level.
                if (itemInfo.Data.Need_level != -1 && itemInfo.Data.Need_level > currLevel)
                {
                    m_uiLabelTotalType.text = CTools.GetTextByStrID(90178001, itemInfo.Data.Need_level);
                    m_uiLabelTotalNum.text = string.Empty;
                    maxCount = 0;
                }
            }
            maxPrice = maxCount;
            if (maxCount == 0)
            {
                m_aUiValueSetter.gameObject.FastSetActive(false);
                buyObj.FastSetActive(false);
            }
            else
            {
                m_aUiValueSetter.gameObject.FastSetActive(true);
                buyObj.FastSetActive(true);
            }
            

            if (m_uiLabelDesc != null)
            {
                if (itemInfo.itemNeed.aItemData.desc != null)
                {
                    m_uiLabelDesc.text = itemInfo.itemNeed.aItemData.desc;
                }
                else
                {
                    m_uiLabelDesc.text = string.Empty;
                }
            }
            if (m_aUiValueSetter != null)
            {
                // Starts at 1 with a range of 1 to maxCount.
                m_aUiValueSetter.Init(1, 1, maxCount);
            }

            if (m_uiPrice != null)
            {
                // Quantity times unit price, so 3 at a price of 20 shows 60.
                m_uiPrice.text = (m_aUiValueSetter.Value * itemInfo.Data.Price).ToString();
            }
        }

        private void ValueChange(int value)
        {
            if (m_aUiValueSetter != null)
            {
                // A value above the cap is pulled back to it before the price is recomputed.
                if (value > maxPrice)
                {
                    m_aUiValueSetter.Value = maxPrice;
                }
            }
            if (m_uiPrice != null)
            {
                m_uiPrice.text = (m_aUiValueSetter.Value * itemInfo.Data.Price).ToString();
            }
        }

        private void Buy(GameObject go)
        {
            if (m_iLogic == null)
            {
                return;
            }
            int num = 1;
            if (m_aUiValueSetter != null)
            {
                num = m_aUiValueSetter.Value;
            }
            // Quantity defaults to 1 when no value setter is assigned.
            m_iLogic.MoudlePlay.LogicWelfare.Send_CBuyTombOrderShopItemMsg20061(itemInfo.Data.iId, itemInfo.itemNeed.nItemDataID, num, type);
        }
    }
}
