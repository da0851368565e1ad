/*
 * Pairs one PersonalMobaShopData table row with per-item purchase state: remaining buy count, a
 * batch buy counter and a next-refresh time in milliseconds. SetUpInfo fills the row and default
 * limit, and the other counters are assigned through their properties. CD turns the refresh time
 * into whole seconds remaining, measured against the game master's current server time.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using LiteExtra;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 服务器下发商城商品数据Data类
    /// </summary>
    public class PersonalMobaShopDataAndBuyLimit
    {
        public PersonalMobaShopData shopData = null;
        /* 物品剩余可购买次数 */
        public int buyLimit = 0;
        /* 物品剩余刷新次数 */
        private int curBatchBuyNum = 0;
        /* 物品刷新时间 */
        private long nextTime = 0;

        public PersonalMobaShopData ShopData {
            get { return shopData; }
            set { shopData = value; }
        }

        public int BuyLimit {
            get { return buyLimit; }
            set { buyLimit = value; }
        }

        public int CurBatchBuyNum {
            get { return curBatchBuyNum; }
            set { curBatchBuyNum = value; }
        }

        public long NextTime {
            get { return nextTime; }
            set { nextTime = value; }
        }

        /// <summary>
        /// Whole seconds left until NextTime, truncated toward zero; e.g. NextTime 65000 with
        /// server time 60000 gives 5, and the value goes negative once that time has passed.
        /// </summary>
        public int CD { 
            get
            {
                // A NextTime of zero or below means no refresh is pending, so no countdown is
                // shown.
                if (NextTime <= 0)
                {
                    return 0;
                }
                return (int)((NextTime - RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS) / 1000);
            }
        }

        /// <summary>
        /// 放置相关数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="buyLimit"></param>
        public void SetUpInfo(PersonalMobaShopData data, int buyLimit)
        {
            // A null row leaves both the row and the limit unchanged, so an earlier setup
            // survives.
            if (data != null)
            {
                this.shopData = data;
                this.buyLimit = buyLimit;
            }
        }
    }
}
