/*
 * Defines the mall table row for one shop item: random weight, stock refresh type, good ID, gold
 * and silver prices, limit display fields, shop types and a buy limit. The nested
 * BuyLimitConvertProperty parses the buy limit cell into a CBuyLimit that pairs a limit type with
 * a value. A converter on ShopData parses the stock refresh type.
 */
namespace RENLABEX.Data
{
    /// <summary>
    /// 商城数据
    /// </summary>
    [LiteExtra.CSVDataAttribute(@"mall")]
    public class MallData : LiteExtra.AData<MallData> 
    {
        /// <summary>
        /// Holds the parsed buy_limit cell. The type is cast from the number without checking that
        /// it names a defined E_BuyLimit_Type.
        /// </summary>
        public class CBuyLimit
        {
            public E_BuyLimit_Type eBuyLimitType;
            public int nValue;
        }

        public class BuyLimitConvertProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Both colons and semicolons act as separators and only the first two tokens are
                // read, so "2:5", "2;5" and "2:5;3:1" all give type 2 with value 5.
                string[] aContent = (_Val as string).Split(new char[] { ':', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Fewer than two tokens, or a non-numeric type or value below, leaves _Obj null,
                // so aBuyLimit is null for a row without a valid limit.
                if(aContent.Length < 2)
                {
                    return;
                }
                CBuyLimit aParam = new CBuyLimit();

                int nValue = 0;
                if(!int.TryParse(aContent[0], out nValue))
                {
                    return;
                }
                aParam.eBuyLimitType = (E_BuyLimit_Type)nValue;

                if (!int.TryParse(aContent[1], out aParam.nValue))
                {
                    return;
                }

                _Obj = aParam;
            }
        }

        /// <summary>
        /// 商品在随机的时候的权重
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("weight")]
        public int weight;

        /// <summary>
        /// 商品总库存更新方式
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("inventory_update")]
        [ShopData.ShopLimitTypeConvertProperty]
        public E_ShopLimitType eTotalType;

        /// <summary>
        /// 商品id
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("good_id")]
        public int good_id;

        /// <summary>
        /// 元宝价格
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("price_gold")]
        public int price_gold;

        /// <summary>
        /// 银币价格
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("price_silver")]
        public int price_silver;

        /// <summary>
        /// 显示在tips里的限购信息（若是无限购，则不显示）
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("limit_lifetime")]
        public int limit_lifetime;

        /// <summary>
        /// 商城限定图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("limit_icon_id")]
        public int limit_icon_id;

        /// <summary>
        /// 当单位是碎片时，英雄碎片类型
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("fragment_types")]
        public int fragment_types;

        /// <summary>
        /// 是否置顶
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("show_id")]
        public int show_id;

        /// <summary>
        /// 购买个数的约束方式
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("buy_limit")]
        [BuyLimitConvertProperty]
        public CBuyLimit aBuyLimit;

        /// <summary>
        /// 对应的商城类型，null代表折扣商城
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("types")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShopTypes;

        /// <summary>
        /// 购买时的弹框特殊确认提示语
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("buy_confirm")]
        public int buy_confirm;
    }
}
