/*
 * Maps each row of the "gift" table onto typed fields, taking column names from ParamProperty,
 * which can differ from the field names (itembase_id fills item_id). allow_binded goes through
 * ConvertBoolData, so only the cell "1" makes it true.
 */
namespace RENLABEX.Data {
    using LiteExtra;
    using static LiteExtra.ADataAttribute;
    using RENLABEX.Game;
    [CSVData("gift", true)]
    public class GiftData : AData<GiftData> {
        [ParamProperty(ParamName="shop_id")]
        public int shop_id;
        [ParamProperty(ParamName="itembase_id")]
        public int item_id;
        [ParamProperty(ParamName="friendly_degrees")]
        public int add_value_friend;
        [ParamProperty(ParamName="system_shows")]
        public int system_shows;
        [ParamProperty(ParamName="charm_receiver")]
        public int charm_receiver;
        [ParamProperty(ParamName="charm_giver")]
        public int charm_giver;
        [ParamProperty(ParamName="allow_binded")]
        [ConvertBoolData]
        public bool allow_binded;
        [ParamProperty(ParamName="gift_sex")]
        public int gift_sex;
        [ParamProperty(ParamName="weight")]
        public int weight;
        [ParamProperty(ParamName="activity_gift")]
        public int activity_gift;
        [ParamProperty(ParamName="page_num")]
        public int page_num;

        /// <summary>
        /// Any nonzero activity_gift marks the gift as special, whatever its exact value.
        /// </summary>
        public bool IsOperateSpecial {
            get {
                return (activity_gift != 0);
            }
        }
    }
}
