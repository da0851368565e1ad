/*
 * Quantity picker for a single gift item. Setup stores the module and, only when the item differs
 * from the current one, shows the item, requests its sell limit price from the server, starts the
 * value setter at 1 with the item's num_limited as the maximum, and hooks RefreshNum to its
 * changes. RefreshNum recomputes the extra cost: each unit beyond the owned count costs the price
 * given to Setup. It then shows the cost only when it is positive and writes the quality-coloured
 * name with the total charm. Release clears curItem so the next Setup repopulates even for the
 * same item.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftSendItemSetPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("赠送的道具")]
        UiCommonSmallItemPanel targetItem;

        [SerializeField]
        [Header("赠送的道具名称")]
        UILabel targetItemName;

        [SerializeField]
        [Header("赠送的道具魅力值")]
        UILabel targetItemValueLabel;

        [SerializeField]
        [Tooltip("设置数量组件")]
        UiValueSetter targetItemSetter;

        [SerializeField]
        [Tooltip("开销部分")]
        GameObject giftCostObj;

        [SerializeField]
        [Tooltip("开销数量")]
        UILabel giftCostLabel;

        RENLABEX.Game.CMoudlePlay MoudlePlay;
        RENLABEX.Data.ItemBaseData curItem; // 当前单品

        /// <summary>
        /// Set back to 1 for each new item when a value setter exists, and updated by RefreshNum on
        /// every change.
        /// </summary>
        int curNum; // 当前给与的数量
        int curItemPrice; // 当前物品的价值

        public int CurNum
        {
            get { return curNum; }
        }

        public override void Init()
        {
            if (targetItem != null)
            {
                targetItem.UiLogic = UiLogic;
                targetItem.Init();
            }
            base.Init();
        }

        void OnValueSetterUpper(bool isUpper)
        {
            if (isUpper)
            {
            }
        }

        public void Setup(CMoudlePlay MoudlePlay, ItemBaseData item, int nPrice = 0)
        {
            this.MoudlePlay = MoudlePlay;

            // Passing the same item again skips everything here, including the new price:
            // Setup(mp, item, 50) followed by Setup(mp, item, 80) keeps the price at 50.
            if (curItem != item)
            {
                curItem = item;
                curItemPrice = nPrice;

                if (targetItem != null)
                {
                    targetItem.SetData(item);
                }

                if (targetItemValueLabel != null && item != null)
                {
                    targetItemValueLabel.text = item.name;
                }

                if (item != null)
                {
                    bool isBin = false;

                    GiftData giftData;
                    if (GiftData.Dict.TryGetValue(item.gift_id, out giftData))
                    {
                        isBin = giftData.allow_binded;
                        // The price request is sent only when the item's gift_id is found in
                        // GiftData.Dict, and it uses that gift's shop_id.
                        var req = new message.CReqSellLimitPriceMsg1624();
                        req.goodsId = giftData.shop_id;
                        Net.ATPackage.Instance.SendToServer(req, MoudlePlay.Master.NetGame, null);
                    }

                    int itemCount = MoudlePlay.ItemLogic.GetItemCount(item.iId, !isBin);
                    
                    // num_limited becomes the setter's upper bound, with 1 as the lower bound.
                    int acc = curItem.num_limited;

                    if(targetItemSetter != null)
                    {
                        // Without a setter, curNum keeps the previous item's value; RefreshNum
                        // also calls targetItemSetter unconditionally, so the setter must be
                        // assigned.
                        curNum = 1;
                        targetItemSetter.Init(curNum,1,acc, false, OnValueSetterUpper);
                        targetItemSetter.EventValueChanged = RefreshNum;
                    }

                    RefreshNum(curNum);
                }
            }
        }

        void RefreshNum(int nValue)
        {
            curNum = nValue;

            // Reducing the amount is disabled at 1 or below.
            if (nValue <= 1)
            {
                targetItemSetter.SetReduceBtn(false);
            }
            else
            {
                targetItemSetter.SetReduceBtn(true);
            }

            bool isBin = false;
            RENLABEX.Data.GiftData giftData;
            if (RENLABEX.Data.GiftData.Dict.TryGetValue(curItem.gift_id, out giftData))
            {
                isBin = giftData.allow_binded;
            }

            //计算消耗
            var giftCost = 0;
            // Owning 3 and choosing 5 at price 20 costs (5 - 3) * 20 = 40; choosing 3 or fewer
            // costs 0.
            var itemCounts = MoudlePlay.ItemLogic.GetItemCount(curItem.iId, !isBin); // 身上已有的数量

            if (curNum > itemCounts)
            {
                giftCost = (curNum - itemCounts) * curItemPrice;
            }


            if (giftCostObj != null)
            {
                giftCostObj.SetActive(giftCost > 0);
            }

            if (giftCostLabel != null)
            {
                giftCostLabel.text = giftCost.ToString();
            }

            if (targetItemValueLabel != null)
            {
                // If gift_id is not in GiftData.Dict, giftData stays null and the label is
                // cleared.
                if (giftData != null)
                {
                    targetItemValueLabel.text = ToolsForUI.GetColorByQuality(curItem.quality, curItem.name) + " " + GetSmallCharmValueTxt(giftData, curNum);
                }
                else
                {
                    targetItemValueLabel.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The value is charm_receiver multiplied by the quantity, for example 10 * 3 = 30; a value
        /// of 0 gives an empty string, and negative values are still formatted.
        /// </summary>
        string GetSmallCharmValueTxt(GiftData giftData, int itemNum)
        {
            if (giftData.charm_receiver != 0)
            {
                return CTools.GetTextByStrID(90161531, 
                    giftData.charm_receiver * itemNum);
            }
            else
            {
                return string.Empty;
            }
        }

        public override void Release()
        {
            // Clearing curItem makes the next Setup treat any item as new.
            curItem = null;
            base.Release();
        }
    }
}
