/*
 * Turns one lucky-wheel server message into an object that display code reads. The constructor
 * copies the message's packed strings into private fields and builds the exchange boxes. The
 * public list, pair and percent properties parse those strings when first read and keep the result
 * in the matching backing field. GetShowModelInfo and CSpecialShowInfo.GetShowItem choose per-sex
 * or per-career options, and the career choice looks the job id up in the loaded RoleBase table.
 * The nested classes are plain holders that those parsers fill.
 */
namespace RENLABEX.Data
{
    using LiteCommon;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds one lucky-wheel draw event built from a server message; the packed text fields are
    /// parsed lazily by the properties below, each only once.
    /// </summary>
    public class CNewLuckWheelData
    {
        /// <summary>
        /// Comma-separated item ids, read only by ltShowTargetEffectItemId.
        /// </summary>
        private string lucky_special_effects;
        /// <summary>
        /// An empty list is read as "not parsed yet" by its property.
        /// </summary>
        private List<int> _ltShowTargetEffectItemId = new List<int>();
        /// <summary>
        /// Raw grid text, read only by ltShowGrid.
        /// </summary>
        private string show_prize;
        private List<CGridShowInfo> _ltShowGrid = new List<CGridShowInfo>();
        /// <summary>
        /// Single-draw price text; OnceCost and Reduction read only its first comma entry.
        /// </summary>
        private string unit_price;
        /// <summary>
        /// The default (0,0) pair marks this as not yet parsed.
        /// </summary>
        private KeyValuePair<int, int> _OnceCost;
        /// <summary>
        /// Five-draw price text, read by MoreCost and Reduction.
        /// </summary>
        private string five_price;
        private KeyValuePair<int, int> _MoreCost;
        /// <summary>
        /// Holds the positive percent from Reduction; zero marks it as not computed.
        /// </summary>
        private int reduction;
        /// <summary>
        /// Raw rank-band text, read only by ltRankingReward.
        /// </summary>
        private string ranking_reward;
        private List<CRankAwardInfo> _ltRankingReward = new List<CRankAwardInfo>();
        /// <summary>
        /// Filled in the constructor, unlike the lazily parsed lists.
        /// </summary>
        public List<CNewLuckWheelBoxData> ltExchangeBox;
        /// <summary>
        /// Raw special-display text, read only by ltSpecialShow.
        /// </summary>
        private string special_show_prize;
        private List<CSpecialShowInfo> _ltSpecialShow = new List<CSpecialShowInfo>();
        /// <summary>
        /// Model fields are "from;options" entries split by '|', where each option is
        /// "source:show"; "0" means none of that kind.
        /// </summary>
        public string weapons_model_show;
        public string fashion_model_show;
        public string mount_model_show;
        public string pet_model_show;
        public string wings_model_show;
        /// <summary>
        /// Null until GetShowModelInfo first runs; setting it back to null makes the next call
        /// build the list again.
        /// </summary>
        public List<CShowModelInfo> ltModelInfo;

        /// <summary>
        /// Copies the raw strings only; nothing is parsed here, so bad field text shows up only
        /// when a property is first read.
        /// </summary>
        public CNewLuckWheelData(LuckDrawGameData _msg)
        {
            // The message's endTime is turned into a DateTime by CTools.ConvertIntMsDateTime.
            this.end_time = CTools.ConvertIntMsDateTime(_msg.endTime);
            this.nType = _msg.type;
            this.nTitlePicId = _msg.headerImage;
            this.lucky_special_effects = _msg.luckySpecialEffects;
            this.show_prize = _msg.showPrize;
            this.unit_price = _msg.unitPrice;
            // lot_number is copied as an int and needs no parsing.
            this.lot_number = _msg.lotNumber;
            this.five_price = _msg.fivePrice;
            this.ranking_reward = _msg.rankingReward;
            this.ltExchangeBox = new List<CNewLuckWheelBoxData>();
            // One exchange-box entry per server box, kept in server order.
            for (int i = 0; i < _msg.boxList.Count; i++)
            {
                // Each box is wrapped by the CNewLuckWheelBoxData constructor from the matching
                // message entry.
                CNewLuckWheelBoxData item = new CNewLuckWheelBoxData(_msg.boxList[i]);
                this.ltExchangeBox.Add(item);
            }
            // The message field specialShowPrice supplies the special display text.
            this.special_show_prize = _msg.specialShowPrice;
            this.weapons_model_show = _msg.weaponShow;
            this.fashion_model_show = _msg.fashionShow;
            this.mount_model_show = _msg.mountShow;
            this.pet_model_show = _msg.petShow;
            this.wings_model_show = _msg.wingShow;
        }

        /// <summary>
        /// Builds the display models on first call and caches them, so later calls ignore their sex
        /// and job arguments and return the first result.
        /// </summary>
        public List<CShowModelInfo> GetShowModelInfo(E_Sex _sex, int _jobid)
        {
            // The null check is the cache guard, so the sex and job of the first call decide the
            // whole list.
            if (this.ltModelInfo == null)
            {
                // The list is assigned before it is filled, so an exception midway leaves a
                // partial list that later calls return as it is.
                this.ltModelInfo = new List<CShowModelInfo>();
                // One variable is reused for each new entry; each pass creates a fresh object
                // before adding it.
                CShowModelInfo item = null;
                // A field equal to "0" means no model of that kind; entries are "from;options"
                // separated by '|'.
                if (this.weapons_model_show.CompareTo("0") != 0)
                {
                    // Example with career 2: "101;1:11,2:22|102;3:33" gives two weapons, (from
                    // 101, source 2, show 22) and (from 102, source 0, show 0) because the second
                    // has only one option.
                    string[] strArray = this.weapons_model_show.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        string[] strArray2 = strArray[i].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // An entry without exactly one ';' is dropped and adds nothing to the
                        // list.
                        if (strArray2.Length == 2)
                        {
                            item = new CShowModelInfo();
                            item.hooktype = EMODELHOOKTYPE.Weapon;
                            // int.TryParse sets its out value to 0 on failure, so a bad "from"
                            // part gives fromname 0.
                            int.TryParse(strArray2[0], out item.fromname);
                            string[] strArray3 = strArray2[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            RoleBase base2 = null;
                            // Options are listed per career, so career 1 takes the first
                            // comma-separated entry; an unknown job or too few entries leaves
                            // source and show name at zero but the item is still added.
                            if (AData<RoleBase>.Dict.TryGetValue(_jobid, out base2) && (base2.career <= strArray3.Length))
                            {
                                // Careers are matched to options from one, so career 1 reads the
                                // option at index 0.
                                string[] strArray4 = strArray3[base2.career - 1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                // An option that is not exactly "source:show" leaves both values
                                // at zero.
                                if (strArray4.Length == 2)
                                {
                                    int.TryParse(strArray4[0], out item.nSource);
                                    int.TryParse(strArray4[1], out item.showname);
                                }
                            }
                            // Added even when no option matched, so the count of entries follows
                            // the count of well-formed '|' entries.
                            this.ltModelInfo.Add(item);
                        }
                    }
                }
                // Fashion entries follow the same layout as weapons but choose their option by
                // sex.
                if (this.fashion_model_show.CompareTo("0") != 0)
                {
                    string[] strArray5 = this.fashion_model_show.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < strArray5.Length; j++)
                    {
                        string[] strArray6 = strArray5[j].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strArray6.Length == 2)
                        {
                            item = new CShowModelInfo();
                            item.hooktype = EMODELHOOKTYPE.Fashion;
                            int.TryParse(strArray6[0], out item.fromname);
                            string[] strArray7 = strArray6[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Fashion options are indexed by the sex value directly, starting at
                            // zero, unlike weapons which index by career minus one.
                            if (((int) _sex) < strArray7.Length)
                            {
                                // Example: "5;7:70,8:80" with sex value 1 gives source 8 and show
                                // 80.
                                string[] strArray8 = strArray7[(int) _sex].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (strArray8.Length == 2)
                                {
                                    int.TryParse(strArray8[0], out item.nSource);
                                    int.TryParse(strArray8[1], out item.showname);
                                }
                            }
                            this.ltModelInfo.Add(item);
                        }
                    }
                }
                // Mount entries read only their first option, as the comment below says.
                if (this.mount_model_show.CompareTo("0") != 0)
                {
                    string[] strArray9 = this.mount_model_show.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int k = 0; k < strArray9.Length; k++)
                    {
                        string[] strArray10 = strArray9[k].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strArray10.Length == 2)
                        {
                            item = new CShowModelInfo();
                            // Mounts are tagged with the Horse hook type.
                            item.hooktype = EMODELHOOKTYPE.Horse;
                            int.TryParse(strArray10[0], out item.fromname);
                            // Mounts, pets and wings use only the first option whatever the sex or
                            // class.
                            string[] strArray11 = strArray10[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (strArray11.Length == 2)
                            {
                                int.TryParse(strArray11[0], out item.nSource);
                                int.TryParse(strArray11[1], out item.showname);
                            }
                            this.ltModelInfo.Add(item);
                        }
                    }
                }
                // Pet entries are handled like mounts.
                if (this.pet_model_show.CompareTo("0") != 0)
                {
                    string[] strArray12 = this.pet_model_show.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int m = 0; m < strArray12.Length; m++)
                    {
                        string[] strArray13 = strArray12[m].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strArray13.Length == 2)
                        {
                            item = new CShowModelInfo();
                            // Pets are tagged with the Pet hook type.
                            item.hooktype = EMODELHOOKTYPE.Pet;
                            int.TryParse(strArray13[0], out item.fromname);
                            string[] strArray14 = strArray13[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (strArray14.Length == 2)
                            {
                                int.TryParse(strArray14[0], out item.nSource);
                                int.TryParse(strArray14[1], out item.showname);
                            }
                            this.ltModelInfo.Add(item);
                        }
                    }
                }
                // Wings are handled like mounts but tagged Backacc.
                if (this.wings_model_show.CompareTo("0") != 0)
                {
                    string[] strArray15 = this.wings_model_show.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int n = 0; n < strArray15.Length; n++)
                    {
                        string[] strArray16 = strArray15[n].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strArray16.Length == 2)
                        {
                            item = new CShowModelInfo();
                            item.hooktype = EMODELHOOKTYPE.Backacc;
                            int.TryParse(strArray16[0], out item.fromname);
                            string[] strArray17 = strArray16[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (strArray17.Length == 2)
                            {
                                int.TryParse(strArray17[0], out item.nSource);
                                int.TryParse(strArray17[1], out item.showname);
                            }
                            this.ltModelInfo.Add(item);
                        }
                    }
                }
            }
            // The cached list itself is returned, so a caller that changes it changes what later
            // calls get.
            return this.ltModelInfo;
        }

        public List<CGridShowInfo> ltShowGrid
        {
            get
            {
                // Parsed once from "id:num;markSource:markText" entries split by ','; if the field
                // yields nothing the parse is retried on every read.
                if ((this._ltShowGrid.Count == 0) && !string.IsNullOrEmpty(this.show_prize))
                {
                    // Example: "1001:2;3:7,1002:1" gives two cells, (1001, 2, mark 3, text 7) and
                    // (1002, 1, 0, 0).
                    string[] strArray = this.show_prize.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        CGridShowInfo item = new CGridShowInfo();
                        string[] strArray2 = strArray[i].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Missing or short parts leave the matching fields at zero rather than
                        // skipping the grid cell.
                        string[] strArray3 = strArray2[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Parts past the second are ignored.
                        if (strArray3.Length > 1)
                        {
                            int.TryParse(strArray3[0], out item.nItemId);
                            int.TryParse(strArray3[1], out item.nItemNum);
                        }
                        // The mark part is optional; without it the mark fields stay zero.
                        if (strArray2.Length > 1)
                        {
                            string[] strArray4 = strArray2[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (strArray4.Length > 1)
                            {
                                int.TryParse(strArray4[0], out item.nMarkSourceId);
                                int.TryParse(strArray4[1], out item.nMarkTextId);
                            }
                        }
                        // Every comma entry adds a cell, even one whose fields all stayed zero.
                        this._ltShowGrid.Add(item);
                    }
                }
                return this._ltShowGrid;
            }
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public DateTime end_time { get; private set; }

        public int nType { get; private set; }

        /// <summary>
        /// Holds the message's headerImage text as it stands.
        /// </summary>
        public string nTitlePicId { get; private set; }

        /// <summary>
        /// Copied from the message's lotNumber.
        /// </summary>
        public int lot_number { get; private set; }

        /// <summary>
        /// Single-draw cost as (item id, amount) from the first "id:amount" entry; a default pair
        /// means not yet parsed, so a real parse of 0:0 is redone each read.
        /// </summary>
        public KeyValuePair<int, int> OnceCost
        {
            get
            {
                // A new default pair is (0,0), and comparing it to the cache tells whether parsing
                // has happened.
                KeyValuePair<int, int> pair = new KeyValuePair<int, int>();
                if (pair.Equals(this._OnceCost) && !string.IsNullOrEmpty(this.unit_price))
                {
                    // Example: "2001:50,2002:10" gives (2001, 50); later comma entries are not
                    // read.
                    string[] strArray = this.unit_price.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A first entry without ':' leaves the default pair, so the parse is tried
                    // again on the next read.
                    if (strArray.Length > 1)
                    {
                        int num;
                        int num2;
                        int.TryParse(strArray[0], out num);
                        int.TryParse(strArray[1], out num2);
                        this._OnceCost = new KeyValuePair<int, int>(num, num2);
                    }
                }
                return this._OnceCost;
            }
        }

        /// <summary>
        /// Same rule as OnceCost, but for the five-draw price.
        /// </summary>
        public KeyValuePair<int, int> MoreCost
        {
            get
            {
                KeyValuePair<int, int> pair = new KeyValuePair<int, int>();
                if (pair.Equals(this._MoreCost) && !string.IsNullOrEmpty(this.five_price))
                {
                    // Example: "2001:240" gives (2001, 240).
                    string[] strArray = this.five_price.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strArray.Length > 1)
                    {
                        int num;
                        int num2;
                        int.TryParse(strArray[0], out num);
                        int.TryParse(strArray[1], out num2);
                        this._MoreCost = new KeyValuePair<int, int>(num, num2);
                    }
                }
                return this._MoreCost;
            }
        }

        /// <summary>
        /// Discount percent of the five-draw price against five single draws, truncated and
        /// returned negated. Example: single 100 and five-draw 400 gives 400/500 = 0.8, stored as
        /// 20, returned as -20.
        /// </summary>
        public int Reduction
        {
            get
            {
                // Zero doubles as "not computed", so an equal price is recomputed on every read.
                if (this.reduction == 0)
                {
                    // Needs both prices present with an amount part; an empty field or one without
                    // ':' throws here.
                    string[] strArray = this.unit_price.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Only the amount after ':' of each first entry is used; the item ids are
                    // ignored.
                    string[] strArray2 = this.five_price.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int num = 0;
                    int.TryParse(strArray[1], out num);
                    int num2 = 0;
                    int.TryParse(strArray2[1], out num2);
                    // The product num * 5 is taken in int before the double maths. Example: single
                    // 30 and five-draw 121 give (150 - 121) * 100 / 150 = 19.33.
                    double num3 = (((num * 5) - num2) * 100.0) / (num * 5);
                    // The cast truncates toward zero, so 19.33 is stored as 19 and read back as
                    // -19.
                    this.reduction = (int) num3;
                }
                // When five draws cost more than five singles the stored value is negative.
                // Example: single 10 and five-draw 60 store -20 and return 20.
                return -this.reduction;
            }
        }

        public List<CRankAwardInfo> ltRankingReward
        {
            get
            {
                // Entries are "min:max;item:num"; malformed entries are dropped, and the result is
                // sorted by minimum rank so lookups can walk it in order.
                if ((this._ltRankingReward.Count == 0) && !string.IsNullOrEmpty(this.ranking_reward))
                {
                    // Example: "4:10;1002:2,1:3;1001:5" gives two bands, and the sort below puts 1
                    // to 3 first.
                    string[] strArray = this.ranking_reward.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string str in strArray)
                    {
                        string[] strArray2 = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // An entry whose band or reward part is missing, or that has extra parts,
                        // is skipped whole.
                        if (strArray2.Length == 2)
                        {
                            string[] strArray3 = strArray2[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (strArray3.Length == 2)
                            {
                                string[] strArray4 = strArray2[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (strArray4.Length == 2)
                                {
                                    CRankAwardInfo item = new CRankAwardInfo();
                                    int.TryParse(strArray3[0], out item.minlevel);
                                    int.TryParse(strArray3[1], out item.maxlevel);
                                    int.TryParse(strArray4[0], out item.itemid);
                                    int.TryParse(strArray4[1], out item.itemnum);
                                    this._ltRankingReward.Add(item);
                                }
                            }
                        }
                    }
                    // List.Sort is not stable, so bands that share a minimum may come out in any
                    // order.
                    this._ltRankingReward.Sort((x, y) => x.minlevel.CompareTo(y.minlevel));
                }
                return this._ltRankingReward;
            }
        }

        public List<CSpecialShowInfo> ltSpecialShow
        {
            get
            {
                // Entries are "index;data" with the data kept raw for GetShowItem.
                if ((this._ltSpecialShow.Count == 0) && !string.IsNullOrEmpty(this.special_show_prize))
                {
                    // Example: "0;1:11#12,1;2:21#22#23" gives index 0 with data "1:11#12" and
                    // index 1 with data "2:21#22#23".
                    string[] strArray = this.special_show_prize.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string str in strArray)
                    {
                        string[] strArray2 = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // An entry without exactly one ';' is skipped.
                        if (strArray2.Length == 2)
                        {
                            CSpecialShowInfo item = new CSpecialShowInfo();
                            int.TryParse(strArray2[0], out item.nIndex);
                            item.strData = strArray2[1];
                            this._ltSpecialShow.Add(item);
                        }
                    }
                }
                return this._ltSpecialShow;
            }
        }

        public List<int> ltShowTargetEffectItemId
        {
            get
            {
                // Non-integer entries are logged and skipped rather than stopping the parse.
                if ((this._ltShowTargetEffectItemId.Count == 0) && !string.IsNullOrEmpty(this.lucky_special_effects))
                {
                    // Example: "1001,abc,1002" yields 1001 and 1002 and logs once for "abc".
                    foreach (string str in this.lucky_special_effects.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        int num;
                        if (!int.TryParse(str, out num))
                        {
                            BLog.E(this, "JMN:lucky_special_effects 字段有非int数据");
                        }
                        else
                        {
                            this._ltShowTargetEffectItemId.Add(num);
                        }
                    }
                }
                return this._ltShowTargetEffectItemId;
            }
        }

        /// <summary>
        /// One prize cell parsed by ltShowGrid; the mark fields stay zero when the entry has no
        /// mark part.
        /// </summary>
        public class CGridShowInfo
        {
            public int nItemId;
            public int nItemNum;
            public int nMarkSourceId;
            public int nMarkTextId;
        }

        /// <summary>
        /// One rank band and its single item reward, filled by ltRankingReward.
        /// </summary>
        public class CRankAwardInfo
        {
            public int minlevel;
            public int maxlevel;
            public int itemid;
            public int itemnum;
        }

        /// <summary>
        /// One special-display slot; nIndex comes from the text before ';' and strData keeps the
        /// rest unparsed.
        /// </summary>
        public class CSpecialShowInfo
        {
            public int nIndex;
            public string strData;

            /// <summary>
            /// Data is "kind:values" with values split by '#'. Kind 1 picks by sex value from zero,
            /// kind 2 by career from one; anything else or an out-of-range index returns 0.
            /// </summary>
            public int GetShowItem(E_Sex _sex, int _jobid)
            {
                int num = 0;
                // Data that does not split into exactly two ':' parts returns 0.
                string[] strArray = this.strData.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length == 2)
                {
                    int result = 0;
                    if (int.TryParse(strArray[0], out result))
                    {
                        if (result == 1)
                        {
                            // Example: data "1:11#12" with sex value 1 returns 12.
                            string[] strArray2 = strArray[1].Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (((int) _sex) < strArray2.Length)
                            {
                                int.TryParse(strArray2[(int) _sex], out num);
                            }
                        }
                        else if (result == 2)
                        {
                            string[] strArray3 = strArray[1].Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            RoleBase base2 = null;
                            // Example: data "2:21#22#23" for a job whose career is 3 returns 23; a
                            // job missing from RoleBase returns 0.
                            if (AData<RoleBase>.Dict.TryGetValue(_jobid, out base2) && (base2.career <= strArray3.Length))
                            {
                                int.TryParse(strArray3[base2.career - 1], out num);
                            }
                        }
                    }
                }
                return num;
            }
        }

        /// <summary>
        /// None to Backacc take the values 0 to 5 by order, and Role and Back are set to 6 and 7.
        /// GetShowModelInfo assigns only Weapon, Fashion, Horse, Pet and Backacc.
        /// </summary>
        public enum EMODELHOOKTYPE
        {
            None,
            Weapon,
            Fashion,
            Horse,
            Pet,
            Backacc,
            Role = 6,
            Back = 7,
        }

        /// <summary>
        /// One display model built by GetShowModelInfo: fromname comes from the part before ';',
        /// and nSource and showname come from the chosen "source:show" option or stay zero.
        /// </summary>
        public class CShowModelInfo
        {
            public CNewLuckWheelData.EMODELHOOKTYPE hooktype;
            public int fromname;
            public int nSource;
            public int showname;
        }
    }
}
