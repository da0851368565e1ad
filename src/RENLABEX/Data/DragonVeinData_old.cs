/*
 * Defines the row type for the "dragongvein" table, whose fields are filled from the CSV columns
 * named in their ParamProperty attributes. Some cells go through nested converters that parse
 * comma- and colon-separated text into banner pictures, reward arrays or text rows. Text and
 * picture properties look up their stored ids through CTools and SourceData on every read, so
 * changing a raw id field changes what they return. ConvertProperty lets other tables point at a
 * row by its id, resolved against the already loaded AData dictionary.
 */
namespace RENLABEX.Data
{
    using LiteCommon;
    using LiteExtra;
    using static LiteExtra.ADataAttribute;
    using System;

    /// <summary>
    /// Row of the "dragongvein" table, keyed by data_id through AData.
    /// </summary>
    [CSVData("dragongvein")]
    public class DragonVeinData_old : AData<DragonVeinData_old>
    {
        [ParamProperty("data_id")]
        public int data_id;
        [ParamProperty("name")]
        public int name_id;
        [ParamProperty("game_name")]
        public int game_name_id;
        [ParamProperty("game_type")]
        public int game_type;
        [ParamProperty("Game_id")]
        public int Game_id;
        [ParamProperty("game_name_pic")]
        public int game_name_pic_id;
        /// <summary>
        /// Filled by DragonVeinBannerPicConvertProperty as a pair of south and north picture ids,
        /// not a single id.
        /// </summary>
        [ParamProperty("game_banner_pic"), DragonVeinBannerPicConvertProperty]
        public DragongVeinBannerPic game_banner_pic;
        [ParamProperty("game_dis")]
        public int game_dis_id;
        [ParamProperty("levelline")]
        public int levelline;
        [ParamProperty("timeline")]
        public int timeline;
        [ParamProperty("times_retry")]
        public int times_retry;
        /// <summary>
        /// refresh, time_begin and time_end are kept as raw strings; nothing in this class parses
        /// them.
        /// </summary>
        [ParamProperty("refresh")]
        public string refresh;
        [ParamProperty("refresh_des"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrRefreshDesTxtID;
        [ParamProperty("time_begin")]
        public string time_begin;
        [ParamProperty("time_end")]
        public string time_end;
        /// <summary>
        /// reward1 and reward2 are null when the cell is "0", and an empty array when the cell has
        /// no entries.
        /// </summary>
        [ParamProperty("reward1"), DragonVeinRewardConvertProperty]
        public DragongVeinReward[] reward1;
        [ParamProperty("reward2"), DragonVeinRewardConvertProperty]
        public DragongVeinReward[] reward2;
        [ParamProperty("map_id")]
        public int map_id;
        [ParamProperty("dungeons")]
        public int dungeons;
        /// <summary>
        /// Raw id only; the midmap property turns it into a source path.
        /// </summary>
        [ParamProperty("midmap")]
        public int n_midmap;
        [ParamProperty("animation_script")]
        public int animation_script;
        /// <summary>
        /// text1 and text2 start as empty strings rather than null.
        /// </summary>
        [ParamProperty("text1")]
        public string text1 = "";
        [ParamProperty("text2")]
        public string text2 = "";

        /// <summary>
        /// Text and picture ids below resolve lazily on each access; raw ids are the stored fields.
        /// </summary>
        public string name
        {
            get
            {
                return CTools.GetTextByStrID(this.name_id);
            }
        }

        public string game_name
        {
            get
            {
                return CTools.GetTextByStrID(this.game_name_id);
            }
        }

        /// <summary>
        /// Unlike the text properties, game_name_pic and midmap return a source path from
        /// SourceData, not display text.
        /// </summary>
        public string game_name_pic
        {
            get
            {
                return SourceData.GetSourcePath(this.game_name_pic_id);
            }
        }

        public string game_des
        {
            get
            {
                return CTools.GetTextByStrID(this.game_dis_id);
            }
        }

        public string midmap
        {
            get
            {
                return SourceData.GetSourcePath(this.n_midmap);
            }
        }

        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Looks a row up by id; an unknown id or unparseable value yields null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int itemDataID = 0;
                if (TryParseDataString.To(_Val, out itemDataID))
                {
                    // Checking ContainsKey before the indexer makes an unknown id give null
                    // instead of throwing. A table that refers to this one and is loaded before it
                    // gets null references.
                    if (AData<DragonVeinData_old>.Dict.ContainsKey(itemDataID))
                    {
                        _Obj = AData<DragonVeinData_old>.Dict[itemDataID];
                    }
                }
            }
        }

        public class DragonVeinBannerPicConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Expects at least two comma-separated integers; fewer, a null cell, or
                // non-numbers throw.
                string[] strArray = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // For example, "12,34" gives south_banner_pic 12 and north_banner_pic 34. Entries
                // after the second are ignored.
                DragongVeinBannerPic pic = new DragongVeinBannerPic
                {
                    south_banner_pic = int.Parse(strArray[0]),
                    north_banner_pic = int.Parse(strArray[1])
                };
                _Obj = pic;
            }
        }

        public class DragonVeinRefreshDesConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // A non-string value becomes null here. It still passes the "-1" check and then
                // throws at Split.
                string str = _Val as string;
                // "-1" means no descriptions and gives null.
                if ("-1" != str)
                {
                    string[] strArray = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // The array has one slot per entry. For example, "5,6,7,8,9,10,11" gives seven
                    // slots whose last one stays null.
                    TxtData[] dataArray = new TxtData[strArray.Length];
                    // Lookups run only with at least six ids, and only the first six are resolved;
                    // shorter lists give an array of nulls of that length.
                    if (strArray.Length > 5)
                    {
                        // Missing text ids leave that slot null; non-numeric ids throw from
                        // int.Parse.
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[0]), out dataArray[0]);
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[1]), out dataArray[1]);
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[2]), out dataArray[2]);
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[3]), out dataArray[3]);
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[4]), out dataArray[4]);
                        AData<TxtData>.Dict.TryGetValue(int.Parse(strArray[5]), out dataArray[5]);
                    }
                    _Obj = dataArray;
                }
            }
        }

        public class DragonVeinRewardConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // As in the refresh converter, a non-string cell becomes null, passes the "0"
                // check and then throws at Split.
                string str = _Val as string;
                // "0" marks no reward and gives null.
                if ("0" != str)
                {
                    // RemoveEmptyEntries drops stray commas, so "1001:2,," gives one reward, and
                    // an empty cell gives an empty array rather than null.
                    string[] strArray = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // For example, "1001:2,1002:5" gives two rewards: id 1001 with count 2, and id
                    // 1002 with count 5.
                    DragongVeinReward[] rewardArray = new DragongVeinReward[strArray.Length];
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        // Empty parts are removed here as well, so "1001::2" still reads as id
                        // 1001 with count 2.
                        string[] strArray2 = strArray[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Each entry must be "id:count" with integers, otherwise int.Parse or the
                        // index throws.
                        DragongVeinReward reward = new DragongVeinReward
                        {
                            id = int.Parse(strArray2[0]),
                            count = int.Parse(strArray2[1])
                        };
                        rewardArray[i] = reward;
                    }
                    _Obj = rewardArray;
                }
            }
        }
    }
}
