/*
 * Holds the row of cltofflineconfig_clt, reached through Get, which caches the row with a fixed id
 * from Dict. Plain columns map straight to fields. auto_buy_property is parsed at load by the
 * nested ConvertAutoBuyProperty into an OffLineGameAutoBuy, while give_hangup_price stays a raw
 * string until PriceItemNeed first converts and caches it.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;


namespace RENLABEX.Data
{
    [CSVData("cltofflineconfig_clt")]
    public class OffLineGameConfigData : AData<OffLineGameConfigData>
    {
        [ParamProperty("max_storage_time")]
        public int max_storage_time;
        [ParamProperty("give_hangup_time")]
        public int give_hangup_time;
        [ParamProperty("get_hangup_time")]
        public int get_hangup_time;
        [ParamProperty("auto_buy_property")]
        [ConvertAutoBuyProperty]
        public OffLineGameAutoBuy auto_buy_property;
        /// <summary>
        /// 立刻进入挂机状态需要消耗的足迹
        /// </summary>
        [ParamProperty("buy_hangup_property")]
        public int buy_hangup_property;
        /// <summary>
        /// 每次赠送挂机时间可以获得的亲密度(玩家自身)
        /// </summary>
        [ParamProperty("get_friends_degree")]
        public int get_friends_degree;
        /// <summary>
        /// 挂机一段时间获得酒收益的等级区间
        /// </summary>
        [ParamProperty("offline_profit")]
        [ConvertIntArry]
        public int[] offline_profit;
        /// <summary>
        /// 每日赠送挂机次数上限
        /// </summary>
        [ParamProperty("daily_give_times")]
        public int daily_give_times;
        /// <summary>
        /// 每日获赠挂机时长上限(会增加离线时间)
        /// </summary>
        [ParamProperty("daily_get_times")]
        public int daily_get_times;


        /// <summary>
        /// 每日免费赠送消耗道具如:1:50000:1 (道具类型:道具ID:获得数量) 之后每赠送一次其消耗道具价值递增如:
        ///         "1:50000:1" 的2,3倍 "1:50000:3"
        /// </summary>
        [ParamProperty("give_hangup_price")]
        public string give_hangup_price;

        /// <summary>
        /// Cache for PriceItemNeed; if the conversion yields null or something other than an
        /// ItemNeed array, it stays null and the conversion runs again on the next read.
        /// </summary>
        private ItemNeed[] priceItemNeed;
        public ItemNeed[] PriceItemNeed
        {
            get
            {
                if (priceItemNeed == null)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(give_hangup_price, out obj);
                    priceItemNeed = obj as ItemNeed[];
                }
                return priceItemNeed;
            }
        }

        public const  int nConfigDataId = 68000001;
        public static OffLineGameConfigData aData;

        /// <summary>
        /// Looks the row up only while the cache is null; a missing row returns null and is
        /// searched for again on the next call.
        /// </summary>
        public static OffLineGameConfigData Get()
        {
            if (null == aData)
            { 
                OffLineGameConfigData.Dict.TryGetValue(nConfigDataId, out aData);
            }
            return aData;
        }

        /// <summary>
        /// Both ',' and ':' separate fields, so "1:50000:3" and "1,50000:3" both give nItemId 1 and
        /// an ItemNeed with nItemDataID 50000 and nNumber 3. Non-string input gives null.
        /// </summary>
        public class ConvertAutoBuyProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string)) { return; }
                string[] list = (_Val as string).Split(new char[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                OffLineGameAutoBuy data = new OffLineGameAutoBuy();
                data.aItemCost = new ItemNeed();
                // With fewer than three parts the object is still returned, holding zeros and an
                // empty ItemNeed; parts after the third are ignored, and a part that fails to
                // parse reads as 0.
                if (list.Length >= 3)
                {
                    int.TryParse(list[0],out data.nItemId);
                    int.TryParse(list[1], out data.aItemCost.nItemDataID);
                    int.TryParse(list[2], out data.aItemCost.nNumber);
                }
                _Obj = data;
            }
        }
    }

    public class OffLineGameAutoBuy
    {
        public int nItemId;
        public ItemNeed aItemCost;
    }
}
