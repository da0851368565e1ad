/*
 * Maps each "red_template" table row to integer settings for one red type. The values come from
 * columns such as red_receive, sent_red, price_number and red_number. The class holds values only,
 * with no lookup or derived members.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;


namespace RENLABEX.Data
{
    [CSVData("red_template")]
    public class RedTemplateData : AData<RedTemplateData>
    {
        [ParamProperty("red_type")]
        public int red_type;
        [ParamProperty("red_receive")]
        public int red_receive;
        [ParamProperty("sent_red")]
        public int sent_red;
        [ParamProperty("price_number")]
        public int price_number;
        [ParamProperty("red_number")]
        public int red_number;
        [ParamProperty("achievement_txt")]
        public int achievement_txt;
        [ParamProperty("red_automatic")]
        public int red_automatic;
        [ParamProperty("red_horn")]
        public int red_horn;


    }
}
