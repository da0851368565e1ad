/*
 * Holds the marryconfig row, reached through the static Get, which looks up a fixed id in Dict and
 * keeps the result. CheckMarryRedBag parses send_red_template the first time it is used into a
 * list of ids, and answers later membership tests from that list.
 */
namespace RENLABEX.Data {
    using System;
    using System.Collections.Generic;
    using LiteExtra;
    using LiteCommon;

    [CSVDataAttribute("marryconfig")]
    public class MarryConfigData : AData<MarryConfigData> {
        [ADataAttribute.ParamProperty("for_friends_value")]
        public int for_friends_value;

        [ADataAttribute.ParamProperty("screen_of_friend")]
        public int screen_of_friend;

        [ADataAttribute.ParamProperty("max_for_friendnum")]
        public int max_for_friendnum;

        [ADataAttribute.ParamProperty("max_unrequited_love")]
        public int max_unrequited_love;

        [ADataAttribute.ParamProperty("unrequited_love_addnum")]
        public int unrequited_love_addnum;

        [ADataAttribute.ParamProperty("love_eachother")]
        public int love_eachother;

        [ADataAttribute.ParamProperty("every_love_eachother")]
        public int every_love_eachother;

        [ADataAttribute.ParamProperty("send_red_template")]
        public string send_red_template;

        [ADataAttribute.ParamProperty("for_friends_times")]
        public int for_friends_times;

        [ADataAttribute.ParamProperty("break_up_cost")]
        public string break_up_cost;

        [ADataAttribute.ParamProperty("copy_num")]
        public int copy_num;

        [ADataAttribute.ParamProperty("copy_cost_buy")]
        public int copy_cost_buy;

        [ADataAttribute.ParamProperty("copy_cost")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_BuyCost;

        [ADataAttribute.ParamProperty("copy_show")]
        [ConvertIntArry]
        public int[] lt_Reward;

        [ADataAttribute.ParamProperty("association_value")]
        public int association_value;

        /// <summary>
        /// Static cache for Get, shared by all callers. Nothing here resets it, so once set it
        /// keeps the first row found even if Dict is filled again.
        /// </summary>
        public static MarryConfigData aData = null;
        public static int aGameConfigDataId = 61000001;
        private List<int> ltMarryRedBag;

        public static MarryConfigData Get() {
            // While the lookup misses, aData stays null and the next call tries again.
            if (aData == null)
                MarryConfigData.Dict.TryGetValue(aGameConfigDataId, out aData);
            return aData;
        }

        /// <summary>
        /// Expects groups separated by ';', each in the form number|ids; the number must parse but
        /// filters nothing. Only the text before the first comma after '|' is read, split on ':'
        /// into ids. For "1|2001:2002,9999;2|2003" the list is [2001, 2002, 2003], and 9999 is
        /// ignored.
        /// </summary>
        public bool CheckMarryRedBag(int _redbagid) {
            if (!string.IsNullOrEmpty(send_red_template)) {
                if (ltMarryRedBag == null) {
                    ltMarryRedBag = new List<int>();
                    string[] strinfos = send_red_template.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strinfos.Length; i++) {
                        string[] strinfo = strinfos[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A group without a part after '|', or whose leading number doesn't parse,
                        // adds nothing; non-numeric ids are skipped.
                        if (strinfo.Length > 1) {
                            int iLv;
                            if (int.TryParse(strinfo[0], out iLv)) {
                                string[] strinfo1 = strinfo[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                for (int k = 0; k < strinfo1.Length; k++) {
                                    int iTemp;
                                    if (int.TryParse(strinfo1[k], out iTemp)) {
                                        ltMarryRedBag.Add(iTemp);
                                    }
                                }
                            }
                        }
                    }
                }
                return ltMarryRedBag.Contains(_redbagid);
            } else {
                // An empty template logs and returns false on every call, since no list is ever
                // built.
                BLog.E(this, "QRS:send_red_template is null or empty");
            }
            return false;
        }

    }
}
