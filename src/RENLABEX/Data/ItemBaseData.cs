/*
 * Describes one row of the itembase table together with the converters that turn raw cell text
 * into typed values. Fields are bound to their named columns by ParamProperty attributes, and the
 * nested converters parse ID lists, item:count pairs and use settings, resolving item IDs against
 * ItemBaseData.Dict. Computed properties resolve the stored IDs into related rows (text, icons,
 * drops, equipment, gifts, extended data) on each access, while the para1-derived views parse once
 * and cache their result. The static sex and career fields are shared by every row and steer which
 * icon slot the icon getter chooses.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Data
{
    [CSVData("itembase")]
    public class ItemBaseData : AData<ItemBaseData>
    {
        #region 物品增加类型枚举
        public enum E_ItemUseType
        {
            Direct      =0,     // 直接写go的值（项目中没有参数的意思）
            UI          =1,     // go中配置了go
            /// <summary>
            /// ConvertItemUseConfigProperty only ever produces Direct or UI, so Server never comes
            /// from that converter.
            /// </summary>
            Server = 2,
        }
        #endregion

        /// <summary>
        /// Shared by every row and read on each icon access, where boys take slot 0 and girls slot
        /// 1 once the career-based choice has found nothing, so changing it changes the icon
        /// returned for all items.
        /// </summary>
        public static E_Sex stc_sex = E_Sex.E_Sex_Boy;
        /// <summary>
        /// Also shared by every row: when an item lists at least three icons, 10000001 to 10000004
        /// pick slots 0 to 3, and any other value skips the career choice.
        /// </summary>
        public static int stc_carrerId = 10000001;

        #region 自定义转换c#类
        /// <summary>
        /// Turns a cell value into the ItemBaseData row with that ID; a value that does not parse
        /// as an int, or an ID with no row, yields null. The lookup reads Dict at conversion time,
        /// so it finds only rows already present then.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                int nModelId = 0;
                if (!TryParseDataString.To(_Val, out nModelId))
                {
                    return;
                }

                if (!ItemBaseData.Dict.ContainsKey(nModelId))
                {
                    return;
                }

                _Obj = ItemBaseData.Dict[nModelId];
            }
        }

        /// <summary>
        /// Converts a comma-separated ID list into rows, one ConvertProperty call per entry. A
        /// non-string value, a list with no entries or the lone entry "0" yields null. Otherwise
        /// the array keeps one slot per entry in order, and an entry that does not resolve leaves
        /// its slot null: "101,102" with only 101 present gives [row 101, null].
        /// </summary>
        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// One converter instance is reused for every entry of every cell this object converts.
            /// </summary>
            ConvertProperty m_Convert = new ConvertProperty();

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }
                // RemoveEmptyEntries drops empty pieces, so "101,,102" gives two entries and an
                // empty string gives none.
                string[] arrVal = (_Val as string).Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                if (arrVal.Length == 0)
                {
                    return;
                }
                // Only the exact lone "0" counts as empty; "0,0" goes on to produce a two-slot
                // array.
                if (arrVal.Length == 1 && arrVal[0] == "0")
                {
                    return;
                }

                ItemBaseData[] aRes = new ItemBaseData[arrVal.Length];
                for (int i = 0; i < arrVal.Length; i++)
                {
                    object obj;
                    m_Convert.To(arrVal[i], out obj);
                    aRes[i] = obj as ItemBaseData;
                }

                _Obj = aRes;
            }
        }

        /// <summary>
        /// 解析的字符串拆开，第一段是物品ID，第二段是刷新需要消耗的物品的数量，
        /// 如有多个，用分号隔开
        /// </summary>
        public class ComvertyNeedRefineNumerPropperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Treats ';' and ',' alike, so "1001:2;1002:5" and "1001:2,1002:5" both give two
            /// needs, item 1001 with count 2 and item 1002 with count 5. Each piece is split on ':'
            /// and needs at least two parts: extra parts are ignored and shorter pieces dropped.
            /// Both parts go through ToInt with 0 as the fallback.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                
                string[] arrRefineGroup = ((string)_Val).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<ItemNeed> ltItemNeed = new List<ItemNeed>();

                for (int i = 0; i < arrRefineGroup.Length; i++)
                {
                    if (arrRefineGroup[i] != null)
                    {
                        ItemNeed item = new ItemNeed();
                        string[] arrSingleContain = arrRefineGroup[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (arrSingleContain.Length >= 2)
                        {
                            int nItemId = TryParseDataString.ToInt(arrSingleContain[0], 0);
                            item.nItemDataID = nItemId;
                            item.nNumber = TryParseDataString.ToInt(arrSingleContain[1], 0);
                            ltItemNeed.Add(item);
                        }
                    }
                }
                // With no valid pair the result is null rather than an empty array, so readers
                // must check for null.
                if (ltItemNeed.Count > 0)
                {
                    _Obj = ltItemNeed.ToArray();
                }
            }
        }

        /// <summary>
        /// 物品使用配置
        /// </summary>
        public class ItemUseConfig
        {
            /// <summary>
            /// Direct when the use_go cell is empty or "0", UI otherwise.
            /// </summary>
            public E_ItemUseType eUseType;
            /// <summary>
            /// Set only for UI configs, from the whole use_go string; stays null for Direct.
            /// </summary>
            public GotoUI aGotoUi;
        }

        /// <summary>
        /// Builds an ItemUseConfig from the use_go cell. A non-string value gives null, not a
        /// Direct config. "" or "0" gives Direct with no GotoUI. Any other text is marked UI and
        /// passed unchanged to ConvertGotoUIProperty; if that yields no GotoUI, the config stays UI
        /// with aGotoUi null.
        /// </summary>
        public class ConvertItemUseConfigProperty : ADataAttribute.AConvertProperty
        {
            ConvertGotoUIProperty m_Convert = new ConvertGotoUIProperty();

            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string strVal = _Val as string;
                ItemUseConfig config = new ItemUseConfig();
                // Only the exact strings "" and "0" mean Direct, so " 0" or "00" are treated as
                // UI.
                if (strVal == "" || strVal == "0")
                {
                    config.eUseType = E_ItemUseType.Direct;
                }
                else
                {
                    config.eUseType = E_ItemUseType.UI;
                    object obj = null;
                    m_Convert.To(_Val, out obj);
                    config.aGotoUi = obj as GotoUI;
                }
                _Obj = config;
            }
        }
        #endregion

        #region 成员
        //ParamProperty
        [ADataAttribute.ParamProperty("off_sfx")]
        public string off_sfx = "";

        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;

        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;

        [ADataAttribute.ParamProperty("rpdes_id")]
        public int rpdes_id;

        /// <summary>
        /// Icon source IDs in slot order; the icon getter picks among them by count, career and
        /// sex, so what each slot means depends on how many IDs are given.
        /// </summary>
        [ADataAttribute.ParamProperty("icon_id"), ADataAttribute.ConvertIntArrayProperty]
        public int[] _icon;

        [ADataAttribute.ParamProperty("quality")]
        public int quality;

        [ADataAttribute.ParamProperty("type")]
        public int type;

        [ADataAttribute.ParamProperty("sort")]
        public int sort;

        [ADataAttribute.ParamProperty("subtype")]
        public int subtype;

        [ADataAttribute.ParamProperty("combine")]
        public int nCombineId;

        [ADataAttribute.ParamProperty("combine_property_add")]
        public int nCombineProperty;

        [ADataAttribute.ParamProperty("can_refining")]
        public int nRefiningID;

        [ADataAttribute.ParamProperty("drop_model_id")]
        public int drop_mod_id;

        /// <summary>
        /// 出售物品可获得银币
        /// </summary>
        [ADataAttribute.ParamProperty("sell")]
        public int sell;

        /// <summary>
        /// Read and written through AllowUse, which treats only 1 as allowed.
        /// </summary>
        [ADataAttribute.ParamProperty("allow_use")]
        public int allow_use;

        /// <summary>
        /// 职业限制
        /// </summary>
        [ADataAttribute.ParamProperty("profession_limited")]
        public int profession_limited;

        /// <summary>
        /// 等级限制
        /// </summary>
        [ADataAttribute.ParamProperty("level_limited")]
        public int level_limited;

        /// <summary>
        /// 装备ID(装备无效)
        /// </summary>
        [ADataAttribute.ParamProperty("equip_id")]
        public int equip_id;

        // 使用音效
        [ADataAttribute.ParamProperty("use_sfx")]
        public int use_sfx_id;

        /// <summary>
        /// 物品叠加属性  0 无法叠加 1 可以叠加
        /// </summary>
        [ADataAttribute.ParamProperty("usemuch_ornot")]
        public int usemuch_ornot;

        [ADataAttribute.ParamProperty("type_cd")]
        public int type_cd;
        [ADataAttribute.ParamProperty("alone_cd")]
        public int alone_cd;

        /// <summary>
        /// 物品等级
        /// </summary>
        [ADataAttribute.ParamProperty("item_level")]
        public int item_level;

        /// <summary>
        /// 物品拥有数量限制
        /// </summary>
        [ADataAttribute.ParamProperty("num_limited")]
        public int num_limited;

        /// <summary>
        /// 是否可拍卖
        /// </summary>
        [ADataAttribute.ParamProperty("auction_type")]
        public int auction_type;

        // 银币定价
        [ADataAttribute.ParamProperty("gold_price")]
        public int gold_price;
        [ADataAttribute.ParamProperty("gold_price_max")]
        public int gold_price_max;
        // 金币定价
        [ADataAttribute.ParamProperty("auction_price")]
        public int auction_price;

        /// <summary>
        /// 物品死亡回城回收名望
        /// </summary>
        [ADataAttribute.ParamProperty("recovery_honor")]
        public int recovery_honor;

        /// <summary>
        /// 物品增加的时候的方式
        /// 0 直接写go的值
        /// 1 go中配置了go
        /// </summary>
        [ADataAttribute.ParamProperty("use_go"), ConvertItemUseConfigProperty]
        public ItemUseConfig aUseConfig;

        /// <summary>
        /// Read by CheckWorldCanUse, where any -1 entry allows every world and a null list allows
        /// none.
        /// </summary>
        [ADataAttribute.ParamProperty("world_limited"), ADataAttribute.ConvertIntArrayProperty]
        public int[] world_limited;

        [ADataAttribute.ParamProperty("loading_info")]
        public string loading_info;

        /// <summary>
        /// Raw text read by three cached views, MountPartDecomposeItems, Para1AsItemNeed and
        /// CompassNeedSecondJobs, each parsing it its own way; their caches are not refreshed if
        /// this string changes.
        /// </summary>
        [ADataAttribute.ParamProperty("para1")]
        public string para1;
        [ADataAttribute.ParamProperty("para2")]
        public string para2;
        [ADataAttribute.ParamProperty("para3")]
        public string para3;
        [ADataAttribute.ParamProperty("para4")]
        public int para4;
        [ADataAttribute.ParamProperty("para5")]
        public int para5;
        [ADataAttribute.ParamProperty("para6")]
        public int para6;
        [ADataAttribute.ParamProperty("para7")]
        public int para7;
        [ADataAttribute.ParamProperty("para8")]
        public int para8;


        /// <summary>
        /// 物品快速使用类型
        ///     0 不支持快速使用
        ///     1 消耗材料
        ///     2 快速使用
        /// </summary>
        [ADataAttribute.ParamProperty("quickuse_type")]
        public int quickuse_type;

        /// <summary>
        /// Any non-empty array makes HaveComformTip true, even if every entry is 0.
        /// </summary>
        [ADataAttribute.ParamProperty("quick_access"), ADataAttribute.ConvertIntArrayProperty]
        public int[] quick_access;

        /// <summary>
        /// 获得方式 光明系统快跳按钮功能点 
        /// </summary>
        [ADataAttribute.ParamProperty("comefrom_button"), ConverUpLevelButtonArray]
        public UpLevelButtonInfo[] arrComfromButton;

        /// <summary>
        /// 获得方式 ：获得此道具需要满足的条件
        /// </summary>
        [ADataAttribute.ParamProperty("comefrom_txt"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrComfromTxt;

        [ADataAttribute.ParamProperty("bag_type")]
        public int bag_type;

        // 物品有效时间
        [ADataAttribute.ParamProperty("own_limitedtime")]
        public int own_limitedtime;
        /// <summary>
        /// 玩家拥有该物品后，掉线时间
        /// </summary>
        [ADataAttribute.ParamProperty("disconnect_limitedtime")]
        public int disconnect_limitedtime;

        /// <summary>
        /// 物品左下角标icon
        /// </summary>
        [ADataAttribute.ParamProperty("corner_icon_id")]
        public int corner_icon_id;

        /// <summary>
        /// 钻石使用认同社库房
        /// </summary>
        [ADataAttribute.ParamProperty("uniontreasury_num")]
        public int uniontreasuryNum;

        // 使用物品赠送礼包
        [ADataAttribute.ParamProperty("gift_id")]
        public int gift_id;

		// 是否能被人放入联盟仓库
		[ADataAttribute.ParamProperty("uniontreasury_sell")]
		public int union_sale;
        #endregion

        #region 附加属性
        /// <summary>
        /// Cache for MountPartDecomposeItems, filled from para1 on first access and never cleared;
        /// a parse that yields null leaves it null, so the parse repeats on later accesses.
        /// </summary>
        private ItemNeed[] m_dicMountPartDecomposeItems = null;

        /// <summary>
        /// Separate cache for Para1AsItemNeed, built from the same para1 by the same converter but
        /// held apart from the mount-part cache, with the same null behaviour.
        /// </summary>
        private ItemNeed[] m_para1AsItemNeed = null;

        /// <summary>
        /// Cache for CompassNeedSecondJobs; once built, even as an empty dictionary, it is returned
        /// unchanged.
        /// </summary>
        private Dictionary<int, int> m_dicCompassNeedSecondJobs = null;
        #endregion

        #region 附加属性
         /// <summary>
         /// Looks up the ItemExtendData row sharing this row's iId on every access; null when there
         /// is none.
         /// </summary>
         public ItemExtendData ItemExtendData
        {
            get
            {
                ItemExtendData item = null;
                ItemExtendData.Dict.TryGetValue(iId, out item);
                return item;
            }
        }

        /// <summary>
        /// Resolved through CTools.GetTextByStrID on every access, as are desc and rpdes; nothing
        /// is cached.
        /// </summary>
        public string name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        public string desc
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
        /// Chooses an icon in four stages: a lone non-zero ID, then for three or more IDs the slot
        /// given by stc_carrerId, then the slot given by stc_sex, and finally the first non-zero
        /// ID. Each stage returns as soon as it has a non-zero ID, even if SourceData has no entry
        /// for it, so a missing source gives null without trying later stages. Example: {0, 55, 66}
        /// with career 10000001 and sex boy gets 0 from career, 0 from sex, then returns source 55.
        /// </summary>
        public SourceData icon
        {
            get
            {
                SourceData source = null;
                // A single non-zero ID wins outright; a single 0 falls through and ends with null.
                if (_icon.Length == 1 && _icon[0] != 0)
                {
                    SourceData.Dict.TryGetValue(_icon[0], out source);
                    return source;
                }
                else if(_icon.Length>=3)
                {
                    int nTempIcon = 0;
                    // Career 10000004 uses slot 3 only when a fourth ID exists; any unlisted
                    // career leaves nTempIcon at 0 and falls through to the sex choice.
                    switch(stc_carrerId)
                    {
                        case 10000001:
                            nTempIcon = _icon[0];
                            break;
                        case 10000002:
                            nTempIcon = _icon[1];
                            break;
                        case 10000003:
                            nTempIcon = _icon[2];
                            break;
                        case 10000004:
                            if (_icon.Length > 3)
                            {
                                nTempIcon = _icon[3];
                            }
                            break;
                    }
                    
                    if (nTempIcon != 0)
                    {
                        SourceData.Dict.TryGetValue(nTempIcon, out source);
                        return source;
                    }
                }
               
                // Reached when no earlier stage returned; each case checks the length first, so
                // short lists fall through instead of indexing past the end.
                switch(stc_sex)
                {
                    case E_Sex.E_Sex_Boy:
                        if (_icon.Length < 1)
                        {
                            break;
                        }
                        if (_icon[0] != 0)
                        {
                            SourceData.Dict.TryGetValue(_icon[0], out source);
                            return source;
                        }
                        break;
                    case E_Sex.E_Sex_Girl:
                        if (_icon.Length < 2)
                        {
                            break;
                        }
                        if (_icon[1] != 0)
                        {
                            SourceData.Dict.TryGetValue(_icon[1], out source);
                            return source;
                        }
                        break;
                }
                // Last resort: the first non-zero ID in slot order, whatever career or sex it was
                // meant for.
                for (int i = 0; i < _icon.Length; ++i)
                {
                    if (_icon[i] != 0)
                    {
                        SourceData.Dict.TryGetValue(_icon[i], out source);
                        return source;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 掉落物品精灵
        /// </summary>
        public DropItemData drop_mod
        {
            get
            {
                // Resolved on each access; null when drop_mod_id has no DropItemData row.
                DropItemData drop = null;
                DropItemData.Dict.TryGetValue(drop_mod_id, out drop);
                return drop;
            }
        }

        /// <summary>
        /// The EquipBaseData row for equip_id, looked up on each access; null when absent.
        /// </summary>
        public EquipBaseData equip
        {
            get
            {
                EquipBaseData equipBase = null;
                EquipBaseData.Dict.TryGetValue(equip_id, out equipBase);
                return equipBase;
            }
        }

        /// <summary>
        /// 使用音效
        /// </summary>
        public string use_sfx
        {
            get
            {
                return SourceData.GetSourcePath(use_sfx_id);
            }
        }

        public bool bBlackMarketSell
        {
            get
            {
                // Only auction_type 1 counts as sellable on the black market.
                return auction_type == 1;
            }
        }

        /// <summary>
        /// 判断该世界是否可以使用这个道具
        /// </summary>
        /// <param name="nWorldId"></param>
        /// <returns></returns>
        public bool CheckWorldCanUse(int nWorldId)
        {
            // A null or empty list returns false, so an item with no world entries is unusable
            // everywhere by this check. With {3, 7}, world 7 gives true and world 5 false; {-1}
            // gives true for every world.
            if (world_limited != null)
            {
                for (int i = 0; i < world_limited.Length; ++i)
                {
                    if (world_limited[i] == nWorldId || world_limited[i] == -1)
                    {
                        // 若为-1，则是全地图都可以使用
                        return true;
                    }
                }
            }
            return false;
        }

        public GiftData gift_template
        {
            get
            {
                GiftData data = null;
                // An ID of 0 skips the lookup and yields null, so 0 means no gift.
                if (0 != gift_id)
                {
                    GiftData.Dict.TryGetValue(gift_id, out data);
                }
                return data;
            }
        }

		/// <summary>
		/// 能否放入联盟仓库
		/// </summary>
		public bool CanInUnionStore
		{
			get
			{
				// Only 1 permits storing; any other value forbids it.
				return union_sale == 1;
			}
		}

        /// <summary>
        /// Returns the bag_type of the row with nItemId, or -1 when the ID is unknown or maps to
        /// null; GetItemLimitMax uses 0 for the same case.
        /// </summary>
        public static int GetBagType(int nItemId)
        {
            ItemBaseData itemData = null;
            if (ItemBaseData.Dict.TryGetValue(nItemId, out itemData) && itemData != null)
            {
                return itemData.bag_type;
            }
            return -1;
        }

        /// <summary>
        /// 是否有快跳按钮
        /// </summary>
        public bool HaveComformTip
        {
            get
            {
                // True for any jump button, any quick_access entry, or a non-zero first
                // comefrom_txt entry; only the first text entry is checked, so {0, 5} alone gives
                // false.
                if ((arrComfromButton != null && arrComfromButton.Length > 0)
                    ||(quick_access!=null && quick_access.Length>0)
                    || ( arrComfromTxt != null && arrComfromTxt.Length > 0 && arrComfromTxt[0] != 0 )
                    || ( quick_access != null && quick_access.Length > 0 ) )
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Stacked use needs both allow_use 1 and usemuch_ornot 1.
        /// </summary>
        public bool AllowMoreUse { get { return AllowUse && usemuch_ornot == 1; } }

        /// <summary>
        /// 能否使用物品
        /// </summary>
        public bool AllowUse
        {
            get
            {
                return allow_use == 1;
            }
            // Writes back to allow_use on this row, so every reader of the same row sees the
            // change.
            set
            {
                if (value)
                {
                    allow_use = 1;
                }
                else
                {
                    allow_use = 0;
                }
            }
        }
        /// <summary>
        /// Any positive sell price makes the item sellable; 0 or below does not.
        /// </summary>
        public bool CanSell { get { return sell > 0; } }
        /// <summary>
        /// Integer division by 1000, so a type_cd of 2500 gives 2 and anything under 1000 gives 0.
        /// </summary>
        public int Type_CD_S { get { return type_cd/1000; } }

        /// <summary>
        /// 分解坐骑零件获得的道具列表
        /// </summary>
        public ItemNeed[] MountPartDecomposeItems
        {
            get
            {
                if (string.IsNullOrEmpty(para1))
                {
                    return null;
                }
                // Only rows of type 20 expose this view; both checks run before the cache, so a
                // row of another type gets null even when para1 is set.
                if (type != 20)
                {
                    return null;
                }
                if (m_dicMountPartDecomposeItems == null)
                {
                    object obj;
                    // The converter is shared through its Instance; a result that is not an
                    // ItemNeed array becomes null here.
                    ConvertItemNeedListPropperty.Instance.To(para1, out obj);
                    m_dicMountPartDecomposeItems = obj as ItemNeed[];
                }
                return m_dicMountPartDecomposeItems;
            }
        }

        /// <summary>
        /// para1 为道具推送奖励。以类似于 2:1,3:2 表示，需要2个道具1得到一个道具3，需要3个道具2得到2个道具3。以此类推。 
        /// </summary>
        public ItemNeed[] Para1AsItemNeed
        {
            get
            {
                if (string.IsNullOrEmpty(para1))
                {
                    return null;
                }
                // Unlike MountPartDecomposeItems this applies to any type, but it parses the same
                // para1 into its own cache.
                if (m_para1AsItemNeed == null)
                {
                    object obj;
                    ConvertItemNeedListPropperty.Instance.To(para1, out obj);
                    m_para1AsItemNeed = obj as ItemNeed[];
                }
                return m_para1AsItemNeed;
            }
        }

        /// <summary>
        /// para1参数，使用罗盘才需要解析该参数
        /// </summary>
        public Dictionary<int, int> CompassNeedSecondJobs
        {
            get
            {
                if ( string.IsNullOrEmpty ( para1 ) )
                {
                    return null;
                }

                if (m_dicCompassNeedSecondJobs == null)
                {
                    // para1 is read as comma-separated job:value pairs, so "3:1,5:2" gives {3: 1,
                    // 5: 2}.
                    string[] arrJobs = para1.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Created before parsing, so a para1 with no valid pair still caches an empty
                    // dictionary rather than null.
                    m_dicCompassNeedSecondJobs= new Dictionary<int,int>();
                    for (int i = 0; i < arrJobs.Length; i++)
                    {
                        if (arrJobs[i] == null)
                        {
                            continue;
                        }
                        string[] arrSingle = arrJobs[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Pieces without a second ':' part are skipped; parts beyond the second
                        // are ignored.
                        if(arrSingle.Length < 2)
                        {
                            continue;
                        }
                        // Indexer assignment lets a repeated key overwrite the earlier value
                        // instead of throwing, so "3:1,3:4" keeps 3: 4.
                        m_dicCompassNeedSecondJobs[TryParseDataString.ToInt(arrSingle[0], 0)] = TryParseDataString.ToInt(arrSingle[1], 0); 
                    }
                }

                return m_dicCompassNeedSecondJobs;

            }
        }

        /// <summary>
        /// Returns num_limited of the row with nModelId, or 0 when unknown, which callers cannot
        /// tell apart from a configured limit of 0.
        /// </summary>
        public static int GetItemLimitMax(int nModelId)
        {
            ItemBaseData itemData = null;
            if (ItemBaseData.Dict.TryGetValue(nModelId, out itemData) && itemData != null)
            {
                return itemData.num_limited;
            }
            return 0;
        }
        #endregion
    }

}
