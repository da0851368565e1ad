/*
 * Fills one auction history row from a bidding-or-fixed record. It looks up the item name and the
 * union activity title in the static data dictionaries, formats the finish time, and shows the
 * buyer name and price. It then chooses between the sold node and the pass label from
 * outPriceType. Every UI reference is optional and is skipped when unassigned. The price table is
 * repositioned last, because the label contents may have changed its size.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using System;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAuctionHistoryItemPanel : NGUIPanelBase
    {

        public void SetData(message.AuctionItemBiddingOrFixedRecord item)
        {
            ItemBaseData itemBase = null;
            // If the item id is not in the table, goodsName keeps whatever text it had before.
            if (AData<ItemBaseData>.Dict.TryGetValue(item.itemId, out itemBase))
            {
                if (goodsName != null)
                {
                    goodsName.text = itemBase.name;
                }
            }

            if (soldTime != null)
            {
                // The record's integer timestamp is converted by CTools and shown with a 24-hour
                // clock.
                DateTime time = CTools.ConvertIntDateTime(item.finishOutPriceTime);
                soldTime.text = time.ToString("yyyy-MM-dd HH:mm:ss");
            }

            UnionActivityData activity = null;
            // An unknown activity id leaves activityName unchanged.
            if (AData<UnionActivityData>.Dict.TryGetValue(item.unionActivityId, out activity))
            {
                if (activityName != null)
                {
                    activityName.text = activity.title;
                }
            }

            if (buyPlayerName != null)
            {
                buyPlayerName.text = item.roleName;
            }

            if (SoldGO != null)
            {
                // outPriceType 3 hides the sold node and shows auctionPass; any other value does
                // the reverse.
                SoldGO.SetActive(item.outPriceType != 3);
            }

            if (auctionPass != null)
            {
                auctionPass.gameObject.SetActive(item.outPriceType == 3);
            }

            if (soldPrice != null)
            {
                soldPrice.text = item.outPrice.ToString();
            }

            if (soldType != null)
            {
                string soldString = string.Empty;
                // Only values 1 and 2 get a localized label; any other value, including 3, leaves
                // it empty.
                if (item.outPriceType == 1)
                {
                    soldString = CTools.GetTextByStrID(90095665);
                }
                else if(item.outPriceType == 2)
                {
                    soldString = CTools.GetTextByStrID(90095666);
                }
                soldType.text = soldString;
            }

            if (auctionPass != null)
            {
                // The pass text is filled only for type 3, matching the visibility set above.
                string auctionPassString = (item.outPriceType == 3 ? CTools.GetTextByStrID(90095667) : string.Empty);
                auctionPass.text = auctionPassString;
            }

            // Reposition runs after all labels are written, so the table measures their final
            // sizes.
            if (auctionTable != null)
                auctionTable.Reposition();
        }

        public override void Release()
        {
            // The row holds no extra resources, so release defers entirely to the base panel.
            base.Release();
        }


        [Space(10)]
        [Header("商品信息 活动名，时间，道具名")]
        [Space(5)]
        public UILabel activityName;
        public UILabel soldTime;
        public UILabel goodsName;

        [Header("拍卖售出节点")]
        [Space(5)]
        public GameObject SoldGO;

        [Header("成交价格")]
        [Space(5)]
        public UILabel soldPrice;

        [Header("竞价 一口价")]
        [Space(5)]
        public UILabel soldType;

        [Header("流拍至世界")]
        [Space(5)]
        public UILabel auctionPass; //流拍显示 

        [Header("价格Table")]
        [Space(5)]
        public UITable auctionTable;

        [Header("显示买家名字")]
        [Space(5)]
        public UILabel buyPlayerName;

    }


}
