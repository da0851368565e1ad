/*
 * Holds one direct-sale gift pack, copied field by field from a server DirectSellInfo message, and
 * reports whether its purchase limit has been reached.
 */
using System.Collections.Generic;

namespace RENLABEX.Data
{
    public class DirectPurchasingData
    {
        /// <summary>
        /// 直售礼包id
        /// </summary>
        public int nID;

        /// <summary>
        /// 是否有限时
        /// </summary>
        public bool bTimeLimit;
        
        /// <summary>
        /// 限时结束时间
        /// </summary>
        public int nEndTime;

        /// <summary>
        /// 活动名称
        /// </summary>
        public string strName;

        /// <summary>
        /// 刷新类型
        /// </summary>
        public int nRefeshType;

        /// <summary>
        /// 当前已购买数量
        /// </summary>
        public int nCurrBuyTimes;

        /// <summary>
        /// 最大刷新数量
        /// </summary>
        public int nMaxBuyTimes;

        /// <summary>
        /// 价格
        /// </summary>
        public string strPrice;

        /// <summary>
        /// 图片id
        /// </summary>
        public int nPicID;

        /// <summary>
        /// 界面标签
        /// </summary>
        public string strTag;

        /// <summary>
        /// 奖励道具列表
        /// </summary>
        public List<message.openBoxItem> ltItem;

        public int nSort;

        public DirectPurchasingData(message.DirectSellInfo msg)
        {
            nID = msg.id;
            // Only 1 counts as time-limited; 0 or any other value gives false.
            bTimeLimit = (msg.isTimeLimit == 1 ? true : false);
            nEndTime = msg.endTime;
            strName = msg.name;
            nRefeshType = msg.refreshType;
            nCurrBuyTimes = msg.currBuyTime;
            nMaxBuyTimes = msg.maxBuyTime;
            strPrice = msg.price;
            nPicID = msg.pic;
            strTag = msg.tag;
            // Keeps the message's list object itself, so later changes to that list show up here
            // too.
            ltItem = msg.itemList;
            nSort = msg.sort;
        }

        public bool IsSellOut()
        {
            // Only refresh type 1 can sell out, once the bought count reaches the maximum (for
            // example 3 of 3); for every other type this returns false whatever the counts.
            if (nRefeshType == 1)
            {
                if (nCurrBuyTimes >= nMaxBuyTimes)
                    return true;
            }
            return false;
        }
    }
}
