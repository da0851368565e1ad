/*
 * Holds one row of moba_personal_shop: integer page, text, icon and limit columns, three int
 * arrays from ConvertIntArry, and limit_cd from ConvertIdAndIntValue.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("moba_personal_shop", true)]
    public class PersonalMobaShopData : AData<PersonalMobaShopData>
    {
        [ParamProperty("id")]
        public int id;

        [ParamProperty("home_page")]
        public int home_page;

        /// <summary>
        /// The _txt, des and icon columns stay integer ids; unlike several other rows here, no
        /// accessor in this class resolves them to text.
        /// </summary>
        [ParamProperty("home_page_txt")]
        public int home_page_txt;

        [ParamProperty("sub_page")]
        public int sub_page;

        [ParamProperty("sub_page_txt")]
        public int sub_page_txt;

        [ParamProperty("trade_txt")]
        public int trade_txt;

        [ParamProperty("icon")]
        public int icon;

        [ParamProperty("des")]
        public int des;

        [ParamProperty("quality")]
        public int quality;

        [ParamProperty("camp_type")]
        public int camp_type;

        [ParamProperty("buy_limit")]
        public int buy_limit;

        [ParamProperty("commodity_price")]
        [ConvertIntArry]
        public int[] commodity_price;

        [ParamProperty("para1")]
        [ConvertIntArry]
        public int[] para1;

        [ParamProperty("home_page_icon")]
        [ConvertIntArry]
        public int[] home_page_icon;

        [ParamProperty("commodity_type")]
        public int commodity_type;

        [ParamProperty("limit_cd")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> limit_cd;

    }
}
