/*
 * Turns the comma-separated text cells of the wing table into typed values and holds one wing row.
 * Each converter's To checks or assumes a string, splits it on commas into blocks and each block
 * on colons, then parses integers. Some converters resolve the parsed ids through SourceData,
 * AvatarData, PropertyData or ItemBaseData; a failed lookup leaves that field null and does not
 * raise an error. WingData marks its fields with the converter each one needs. Its text properties
 * look the ids up through CTools.GetTextByStrID on every read.
 */
using System;
using System.Collections.Generic;

using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// Parses "num:vip:consume" blocks into a SupplementPrice array. For example, "10:2:50,20:3:80"
    /// yields two entries, the first with SupplementNum 10, VipLevel 2 and ConsumeNum 50. The input
    /// must be a string and every block needs at least three integer tags. Otherwise the split, the
    /// indexing or int.Parse throws.
    /// </summary>
    public class SupplementPriceConvertProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            string[] blocks = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<SupplementPrice> prices = new List<SupplementPrice>();
            for (int i = 0; i < blocks.Length; ++i)
            {
                string[] tags = blocks[i].Split(':');
                SupplementPrice price = new SupplementPrice();
                price.SupplementNum = int.Parse(tags[0]);
                price.VipLevel = int.Parse(tags[1]);
                price.ConsumeNum = int.Parse(tags[2]);
                prices.Add(price);
            }
            _Obj = prices.ToArray();
        }
    }

    public class MonthAccumulativeAward
    {
        public int SignDays;
        public int AwardId;
        public int AwardNum;
    }

    public class SupplementPrice
    {
        public int SupplementNum;
        public int VipLevel;
        public int ConsumeNum;
    }

    //主属性加成
    public class PropertyTag
    {
        public int starLevel;
        public PropertyData property;
        public int value;
    }

    //进阶消耗
    public class PropertyCostTag
    {
        public ItemBaseData itemBase;
        public int count;
    }

    public class GenderPath
    {
        public string boyPath;
        public string girlPath;
    }

    public class FashionRecommonedTag
    {
        public int m_nUpColorId;                //上衣颜色方案
        public int m_nDownColorId;                //裤子颜色方案
    }

    //翅膀数据_v3
    [Serializable]
    [CSVDataAttribute("wingbase", true)]
    public class WingData : AData<WingData>
    {
        /// <summary>
        /// Reads "boyId,girlId" as two SourceData ids and stores the resolved source paths in a
        /// GenderPath. A non-string or empty cell leaves _Obj null.
        /// </summary>
        public class GenderPathIconConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] path = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (path.Length >= 1)
                {
                    int boy = int.Parse(path[0]);
                    // A single id serves both genders. For example, "1201" gives boyPath and
                    // girlPath both from source id 1201.
                    int girl = (path.Length == 1) ? boy : int.Parse(path[1]);
                    GenderPath First_attack = new GenderPath()
                    {
                        boyPath = SourceData.GetSourcePath(boy),
                        girlPath = SourceData.GetSourcePath(girl)
                    };
                    _Obj = First_attack;
                }
            }
        }

        /// <summary>
        /// Same cell layout as the icon converter, but the ids are AvatarData keys. Each path is
        /// taken from the first ltGameMenuHigh entry of the avatar it finds.
        /// </summary>
        public class GenderPathAvatarConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] path = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (path.Length >= 1)
                {
                    int boy = int.Parse(path[0]);
                    int girl = (path.Length == 1) ? boy : int.Parse(path[1]);
                    GenderPath First_attack = new GenderPath();
                    // The same out variable is reused for both lookups. An id with no avatar
                    // leaves its path null, but the GenderPath is still returned.
                    AvatarData ad = null;
                    if (AvatarData.Dict.TryGetValue(boy, out ad))
                        First_attack.boyPath = ad.ltGameMenuHigh[0].SourcePath;
                    if (AvatarData.Dict.TryGetValue(girl, out ad))
                        First_attack.girlPath = ad.ltGameMenuHigh[0].SourcePath;
                    _Obj = First_attack;
                }
            }
        }

        //主属性加成
        public class PropertyTagConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "star:propertyId:value" blocks into an array sized by the block count. For
            /// example, "1:101:50,2:101:80" gives two tags for property 101 at stars 1 and 2.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] blocks = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                PropertyTag[] temp = new PropertyTag[blocks.Length];
                for (int i = 0; i < blocks.Length; ++i)
                {
                    string[] pair = blocks[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A block without exactly three non-empty tags leaves a null slot at its
                    // index, so readers of the array must expect null entries.
                    if (pair.Length == 3)
                    {
                        temp[i] = new PropertyTag();
                        temp[i].starLevel = int.Parse(pair[0]);
                        int pid = int.Parse(pair[1]);
                        // On a miss, TryGetValue writes null into the field, but starLevel and
                        // value are still filled.
                        PropertyData.Dict.TryGetValue(pid, out temp[i].property);
                        temp[i].value = int.Parse(pair[2]);
                    }
                }
                _Obj = temp;
            }
        }

        //进阶消耗
        public class PropertyCostTagConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "itemId:count" blocks the same way. An item id not found in ItemBaseData
            /// gives a tag whose itemBase is null but whose count is still set.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] blocks = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                PropertyCostTag[] temp = new PropertyCostTag[blocks.Length];
                for (int i = 0; i < blocks.Length; ++i)
                {
                    string[] pair = blocks[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Blocks without exactly two tags leave their array slot null.
                    if (pair.Length == 2)
                    {
                        temp[i] = new PropertyCostTag();
                        int iid = int.Parse(pair[0]);
                        ItemBaseData.Dict.TryGetValue(iid, out temp[i].itemBase);
                        temp[i].count = int.Parse(pair[1]);
                    }
                }
                _Obj = temp;
            }
        }



        [ADataAttribute.ParamProperty("name")]
        public int name_id;

        [ADataAttribute.ParamProperty("name_debug")]
        public string sNameDebug = "";

        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;

        [ADataAttribute.ParamProperty("rpdes_id")]
        public int rpdes_id;

        [ADataAttribute.ParamProperty("quality")]
        public int quality;

        /// <summary>
        /// Holds per-gender icon paths resolved from SourceData while the row is converted.
        /// </summary>
        [ADataAttribute.ParamProperty("icon_id")]
        [GenderPathIconConverty]
        public GenderPath icon_path;

        /// <summary>
        /// Holds per-gender model paths taken from AvatarData entries.
        /// </summary>
        [ADataAttribute.ParamProperty("outlook")]
        [GenderPathAvatarConverty]
        public GenderPath outlook_param;

        [ADataAttribute.ParamProperty("profession")]
        public int profession;

        [ADataAttribute.ParamProperty("sex")]
        public int sex;

        [ADataAttribute.ParamProperty("sort_id")]
        public int sort;

        [ADataAttribute.ParamProperty("show_ornot")]
        public int show_ornot;

        [ADataAttribute.ParamProperty("tip_id")]
        public int tip_id;

        /// <summary>
        /// Item costs paired with counts, parsed by PropertyCostTagConverty.
        /// </summary>
        [ADataAttribute.ParamProperty("spend_waiguan")]
        [PropertyCostTagConverty]
        public PropertyCostTag[] mainCost;

        //升星消耗
        [ADataAttribute.ParamProperty("spend_xing")]
        [ConvertIdAndIntValueGroup()]
        public List<List<IdAndIntValue>> spend_xing;

        /// <summary>
        /// Resolves the localized text on every read. Nothing is cached, so changes in the text
        /// source show up at once.
        /// </summary>
        public string wing_name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        public string des
        {
            get
            {
                return CTools.GetTextByStrID(des_id);
            }
        }
        public string rpdes
        {
            get
            {
                return CTools.GetTextByStrID(rpdes_id);
            }
        }

        /// <summary>
        /// Star-level attribute bonuses. An entry may be null, and its property may be null, when
        /// the cell or the lookup did not match.
        /// </summary>
        [ADataAttribute.ParamProperty("prop2")]
        [PropertyTagConverty]
        public PropertyTag[] propertiesNew;

        [ADataAttribute.ParamProperty("spend_shuxing2")]
        [PropertyCostTagConverty]
        public PropertyCostTag[] propertiesCostNew;
    }
}
