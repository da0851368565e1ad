/*
 * Holds one row of the "advertising" table, which describes a pop-up advert. The picture comes
 * from a URL field, which Convert2CurLanguageStr converts, or from a picture id. The row also has
 * a hyperlink, display rules, a raw level-limit string and a weight. The "enumeration" column goes
 * through the nested ConvertJumpUI and becomes a JumpUI object that names the interface to open.
 */
using LiteExtra;
using System;

namespace RENLABEX.Data
{
    [CSVDataAttribute("advertising", true)]
    public class TheOperatePopAdvData : AData<TheOperatePopAdvData>
    {
        [ADataAttribute.ParamProperty("toggle_URLpic"), Convert2CurLanguageStr]
        public string urlpic;
        [ADataAttribute.ParamProperty("toggle_pic")]
        public int sourcepic;
        [ADataAttribute.ParamProperty("hyperlinks")]
        public string jump_url;
        [ADataAttribute.ParamProperty("enumeration"), TheOperatePopAdvData.ConvertJumpUI]
        public JumpUI jump_ui;
        [ADataAttribute.ParamProperty("display_rules")]
        public int showrules;
        [ADataAttribute.ParamProperty("limit_level")]
        public string limit_level;
        [ADataAttribute.ParamProperty("weight")]
        public int weight;

        /// <summary>
        /// Parses a jump target of the form "type:param1:param2". The value "0" gives null, meaning
        /// there is no jump.
        /// </summary>
        private class ConvertJumpUI : ADataAttribute.AConvertProperty
        {
            private ConvertIdAndIntValue aConvert = new ConvertIdAndIntValue();

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val.GetType() == typeof(string))
                {
                    // Only the exact string "0" turns off the jump. Any other text, empty text
                    // included, goes on to be parsed.
                    if (((string) _Val).CompareTo("0") != 0)
                    {
                        // Only the first comma-separated entry is read. For example, "3:12:7,9:1"
                        // gives type 3 with params 12 and 7, and the ",9:1" part is ignored.
                        string[] strArray = ((string) _Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        TheOperatePopAdvData.JumpUI jumpUI = new TheOperatePopAdvData.JumpUI();
                        // Parts that are missing stay at 0, so "5" gives type 5 with both params
                        // 0. Parts past the third are ignored.
                        if (strArray.Length > 0)
                        {
                            int.TryParse(strArray[0], out jumpUI.nUIType);
                        }
                        if (strArray.Length > 1)
                        {
                            int.TryParse(strArray[1], out jumpUI.nUIParam1);
                        }
                        if (strArray.Length > 2)
                        {
                            int.TryParse(strArray[2], out jumpUI.nUIParam2);
                        }
                        _Obj = jumpUI;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the parsed jump target. Every field defaults to 0 when its part is missing or is
        /// not a number.
        /// </summary>
        public class JumpUI
        {
            public int nUIType;
            public int nUIParam1;
            public int nUIParam2;
        }
    }
}
