/*
 * Holds the client's global game settings as one row of the gameconfig table, with each public
 * field bound to a column through ParamProperty, and returns that row through the static Get()
 * from the AData dictionary under a fixed id. Many columns arrive as delimited strings. Each of
 * these pairs with a private backing field and a getter that parses the string on first read,
 * either with one of the nested AConvertProperty converters or with inline Split logic, and keeps
 * the result while it is non-null. Some getters (hunting maps, fight types, spirit stone costs,
 * rank activities, dig maps) rebuild a fresh result on every read instead. Several parsers look up
 * TxtData, SourceData or ItemBaseData by id, so those tables have to be loaded before such a
 * getter is first read; a cached result keeps whatever those lookups found at that moment.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Data
    {
        /// <summary>
        /// One row of the gameconfig table, with fields filled from the columns named in
        /// ParamProperty and the converter attributes. Only the row stored under aGameConfigDataId
        /// is used, through Get(). Every derived getter below reads the raw string fields of the
        /// same instance and caches into per-instance fields, so a second instance of this class
        /// would parse and cache on its own.
        /// </summary>
        [Serializable]
        [CSVData("gameconfig")]
        public class GameConfigData : AData<GameConfigData>
        {
            // 许愿宠物，精华数量
            [ParamProperty("amuletmax")]
            public Int32 amuletmax;

            /// <summary>
            /// 兑换信物的能源途径
            /// </summary>
            [ParamProperty("artifact_energy_access")]
            public String artifact_energy_access;

            /// <summary>
            /// Built on first read of EnergyAccess and never rebuilt.
            /// </summary>
            List<CEnergyAccess> m_EnergyAccess;        

            /// <summary>
            /// 精英怪出现等级要求
            /// </summary>
            [ParamProperty("fieldboss_level")]
            public Int32 fieldboss_level;

            /// <summary>
            /// 单个大队荣耀成员数量（人/荣耀）
            /// </summary>
            [ParamProperty("bigteam_glory_people")]
            public int bigteam_glory_people;

            /// <summary>
            /// 自动拾取时间（单位：秒）
            /// </summary>
            [ParamProperty("max_drop_time")]
            public Int32 max_drop_time;

            /// <summary>
            /// 切换角色需要等待的时间（单位：秒）
            /// </summary>
            [ParamProperty("characternum_limit")]
            public Int32 characternum_limit;

            /// <summary>
            /// 死亡后飘字最高飘动高度（单位：米）
            /// </summary>
            [ParamProperty("max_floated_height")]
            public Int32 max_floated_height;

            /// <summary>
            /// 玩家死亡时的倒计时时间 单位秒
            /// </summary>
            [ParamProperty("role_standup_time")]
            public int role_standup_time;

            /// <summary>
            /// 至尊VIP的VIP每日不显示的奖励
            /// </summary>
            [ParamProperty("super_vip_reward")]
            [ConvertItemNeedListPropperty]
            public ItemNeed[] super_vip_reward;

            /// <summary>
            /// 小队跟随超时时间 单位秒
            /// </summary>
            [ParamProperty("smallfollow_time")]
            public int smallfollow_time;

            /// <summary>
            /// 玩家硬直时间
            /// </summary>
            [ParamProperty("stiff_time")]
            public int stiff_time;

            /// <summary>
            /// 嘟嘟重力加速度
            /// </summary>
            [ParamProperty("acceleration")]
            public float acceleration;

            /// <summary>
            /// Raw level-to-map list, written as "maxLevel:mapId" entries joined by ','.
            /// arrHuningMaps parses it on every read and keeps no cached copy, so a change to this
            /// string shows up on the next read.
            /// </summary>
            [ParamProperty("quanjingshoulie_list")]
            public String m_StrHuningMaps;

            /// <summary>
            /// ‘可旁观时间’
            /// </summary>
            [ParamProperty("canlook_time")]
            public int canlook_time;

            [ParamProperty("mountbase_auto_min_grade")]
            public int mountbase_auto_min_grade;

            [ParamProperty("auto_fight_distance")]
            public int auto_fight_distance;

            /// <summary>
            /// Bound to drop_pickup_protect_time despite the field's name.
            /// </summary>
            [ParamProperty("drop_pickup_protect_time")]
            public int roll_select_time;

            /// <summary>
            /// 玩家等级上限
            /// </summary>
            [ParamProperty("player_max_level")]
            public int player_max_level;

            /// <summary>
            /// 商人寻路终止等级
            /// </summary>
            [ParamProperty("levelup_end_level")]
            public int levelup_end_level;

            /// <summary>
            /// 登录背景音乐
            /// </summary>
            [ParamProperty("BGM_Login")]
            public int BGM_Login;

            /// <summary>
            /// 选人背景音乐
            /// </summary>
            [ParamProperty("BGM_SelectRole")]
            public int BGM_SelectRole;

            /// <summary>
            /// 连击状态保持时间
            /// </summary>
            [ParamProperty("continuous_attack_time")]
            public int continuous_attack_time;

            /// <summary>
            /// 连击伤害最大值
            /// </summary>
            [ParamProperty("continuous_attack_max")]
            public int continuous_attack_max;

            /// <summary>
            /// 鼠标点击选中距离  米为单位
            /// </summary>
            [ParamProperty("select_distance")]
            public float select_distance;


            /// <summary>
            /// 商人从竞价开始
            /// </summary>
            [ParamProperty("raiseprice")]
            public int raisepriceInt;
            [ParamProperty("popupstack_limit")]
            public int popupstack_limit;
            [ParamProperty("chat_bubble_length_limited")]
            public int chat_bubble_length_limited;
            [ParamProperty("sell_limit")]
            public int sell_limit;
            [ParamProperty("buy_limit")]
            public int buy_limit;
            [ParamProperty("open_pk_level")]
            public int open_pk_level;
            [ParamProperty("display_total")]
            public int display_total;
            [ParamProperty("display_south")]
            public int display_south;
            [ParamProperty("display_north")]
            public int display_north;

            /// <summary>
            /// This reads the same column as acceleration, not the raiseprice column, which goes
            /// into raisepriceInt.
            /// </summary>
            [ParamProperty("acceleration")]
            public float raiseprice;
            [ParamProperty("maxoffer_bm")]
            public int maxoffer_bm;
            [ParamProperty("goldtosilver_ratio")]
            public int goldtosilver_ratio;
            [ParamProperty("saleceiling")]
            public int saleceiling;
            [ParamProperty("guyutosilver_ratio")]
            public int guyutosilver_ratio;
            [ParamProperty("guyutogold_ratio")]
            public int guyutogold_ratio;
            [ParamProperty("coin_unit")]
            public int coin_unit;
            [ParamProperty("uppertime")]
            public int uppertime;
            [ParamProperty("booth_fee")]
            public int booth_fee;
            [ParamProperty("followfull")]
            public int followfull;

            /// <summary>
            /// 世界事件进度更新时间间隔（单位：秒）
            /// </summary>
            [ParamProperty("worldcopy_match_time")]
            public Int32 worldcopy_match_time;

            [ParamProperty("worldcopy_matchwaiting_time")]
            public Int32 worldcopy_matchwaiting_time;

            /// <summary>
            /// 温馨提示世界事件选择的简化信息
            /// </summary>
            [ParamProperty("invade_difficulty_physicalpower")]
            public Int32 invade_difficulty_physicalpower;

            /// <summary>
            /// 好友上限
            /// </summary>
            [ParamProperty("friend_limit")]
            public int friend_limit;

            /// <summary>
            /// 黑名单上限
            /// </summary>
            [ParamProperty("black_limit")]
            public int black_limit;

            /// <summary>
            /// 好友申请保留时间
            /// </summary>
            [ParamProperty("friendapplication_retaintime")]
            public int friendapplication_retaintime;

            /// <summary>
            /// 推荐好友显示个数
            /// </summary>
            [ParamProperty("recommend_num")]
            public int recommend_num;

            /// <summary>
            /// 推荐好友权重范围
            /// </summary>
            [ParamProperty("recommend_weight_range")]
            public int recommend_weight_range;

            /// <summary>
            /// 系统冷却时间
            /// </summary>
            [ParamProperty("all_cold_time")]
            public int all_cold_time;

            /// <summary>
            /// 私聊频道记录上限
            /// </summary>
            [ParamProperty("privatechannel_limit")]
            public int privatechannel_limit;

            /// <summary>
            /// 聊天保存上限
            /// </summary>
            [ParamProperty("privatesave_limit")]
            public int privatesave_limit;

            /// <summary>
            /// 聊天频道记录上限
            /// </summary>
            [ParamProperty("channel_limit")]
            public int channel_limit;

            /// <summary>
            /// 最近聊天上限
            /// </summary>
            [ParamProperty("recentchat_limit")]
            public int recentchat_limit;

            /// <summary>
            /// 历史记录上限
            /// </summary>
            [ParamProperty("history_limit")]
            public int history_limit;

            /// <summary>
            /// 历史记录内容上限
            /// </summary>
            [ParamProperty("history_content_limit")]
            public int history_content_limit;

            /// <summary>
            /// 频道发言冷却时间
            /// </summary>
            [ParamProperty("speech_cooltime")]
            public int speech_cooltime;

            /// <summary>
            /// 分享时间间隔 单位秒
            /// </summary>
            [ParamProperty("time_interval")]
            public int time_interval;

            /// <summary>
            /// “语音发言时间限制”限制
            /// </summary>
            [ParamProperty("voice_time_limit")]
            public int voice_time_limit;

            /// <summary>
            /// 召唤冷却时间
            /// </summary>
            [ParamProperty("summoncd")]
            public int nTeamLeaderSummonCD;

            /// <summary>
            /// 表情列表
            /// <para>高16位为txt标识，低16位为在东西南北图集上的key</para>
            /// </summary>
            [ParamProperty("chat_expressions")]
            public String strArrFaces;
            /// <summary>
            /// Cache for arrFaces. It holds the ','-separated pieces of strArrFaces exactly as
            /// written. The packed high and low parts described above are not split apart anywhere
            /// in this class, so callers receive the raw strings.
            /// </summary>
            string[] _arrFaces;

            [ParamProperty("tips_text")]
            public int tips_text;

            [ParamProperty("secondprop_level")]
            public int secondprop_level;

            /// <summary>
            /// 昆仑山地图
            /// </summary>
            [ParamProperty("reborn_pic")]
            public int reborn_pic_SourId;

            /// <summary>
            /// 聊天频道须知
            /// </summary>
            [ParamProperty("chatchannel_wordid")]
            public String strArrChannels;
            /// <summary>
            /// 枚举ESpeakChannel与txt表配置索引
            /// </summary>
            TxtData[] _arrChannels;

            /// <summary>
            /// BOSS出现微拌信息
            /// </summary>
            [ParamProperty("boss_show_scope")]
            public int boss_show_scope;

            [ParamProperty("boss_show_id")]
            public String boss_show_id = "";

            [ParamProperty("adventure_list")]
            public String adventure_list = "";

            /// <summary>
            /// Filled when the row is loaded, through the int-array converter attribute. By
            /// contrast, strAcupointChapter is converted lazily by the ArrAcupointChapter getter.
            /// </summary>
            [ParamProperty("dianxue_guding")]
            [ConvertIntArrayProperty]
            public int[] arrAcupointItem;

            /// <summary>
            /// 骑术修习，可以提高乘骑速度
            /// </summary>
            [ParamProperty("ridebook")]
            public String strArrRideBook;
            /// <summary>
            /// Cache for arrRideBook, built by PropertyRidebook from "id:count" entries joined by
            /// ','. For any string input that converter returns an array, possibly empty, so once a
            /// non-null string has been read this field is set and the parsing is not repeated.
            /// </summary>
            RideBook[] _arrRideBook;

            /// <summary>
            /// 聊天频道CD设置说明
            /// </summary>
            [ParamProperty("chatchannel_optionid")]
            public String strArrSettingChannels;
            /// <summary>
            /// Cache for arrSettingChannels. It is filled by the same TxtData id-array converter as
            /// _arrChannels, but from the chatchannel_optionid column, so the two arrays are
            /// resolved independently of each other.
            /// </summary>
            TxtData[] _arrSettingChannels;

            /// <summary>
            /// 世界探索提示文本
            /// <para>高16位为source,低16位为 txt</para>
            /// </summary>
            [ParamProperty("worldexplore_show")]
            public String strArrWorldExplorWord;
            /// <summary>
            /// Cache for arrWorldExplorWord. ConvertWorldExplorWordProperty reads this column as
            /// "source,txt,weight" groups joined by ';' and returns an array of value-type entries
            /// in the order of the groups.
            /// </summary>
            WorldExplorWord[] _arrWorldExplorWord;

            /// <summary>
            /// Handed unparsed to NpcData.RelationshipGroupConvertProperty by the
            /// aRelationshipGroup getter. The accepted format is whatever that converter defines;
            /// nothing in this class splits the string itself.
            /// </summary>
            [ParamProperty("person_lationship")]
            public String strRelationshipGroup;
            RelationshipGroup _aRelationshipGroup;

            /// <summary>
            /// Entries of the form "key:value" joined by ','. The relationship_add getter keeps
            /// only the value after each ':', in entry order, through
            /// RelationshipAddRewardConvertProperty.
            /// </summary>
            [ParamProperty("relationship_add")]
            public String strRelationship_add;
            int[] _relationship_add;

            /// <summary>
            /// Source string for aUiGoToTili, which converts it with ConvertGotoUIProperty. An
            /// empty or null value makes that getter return null before it looks at the cache.
            /// </summary>
            [ParamProperty("skip_tili")]
            public String skip_till = "";

            /// <summary>
            /// Source string for aUiGoToHuoli. It is handled exactly like skip_till: converted to a
            /// GotoUI on demand, and null when empty.
            /// </summary>
            [ParamProperty("skip_huoli")]
            public String skip_huoli = "";

            /// <summary>
            /// Caches for the two GotoUI getters. Each is assigned the converter result cast with
            /// 'as', so it stays null whenever the converter does not produce a GotoUI, and the
            /// conversion is then tried again on the next read.
            /// </summary>
            GotoUI m_aUiGoToTili;
            GotoUI m_aUiGoToHuoli;

            /// <summary>
            /// 队伍经验分配原则百分比
            /// </summary>
            [ParamProperty("exp_team_percentage")]
            public String strExp_team_percentage;

            /// <summary>
            /// Float cache filled by ArrayFloatConvertProperty from the ','-separated percentage
            /// string. Numbers are read with the invariant culture, so '.' is the decimal mark on
            /// every device, and a blank string leaves this null.
            /// </summary>
            float[] _exp_team_percentage;

            /// <summary>
            /// 玩家满级后经验加成百分比
            /// </summary>
            [ParamProperty("exp_maxlevel_percentage")]
            public String strExp_maxlevel_percentage;

            /// <summary>
            /// Same float-list parsing as _exp_team_percentage, read from exp_maxlevel_percentage
            /// and cached separately.
            /// </summary>
            float[] _exp_maxlevel_percentage;

            /// <summary>
            /// 难度参数配置
            /// </summary>
            [ParamProperty("worldcopy_difficulty_config")]
            public String strArrMatchDifficulty;
            /// <summary>
            /// Cache for arrMatchDifficulty. Entries are "id,open[,pic,lanePic,basePic]" groups
            /// joined by ';', and the picture ids are resolved to SourceData entries when the cache
            /// is built.
            /// </summary>
            MatchDifficulty[] _arrMatchDifficulty;

            [ParamProperty("update_time")]
            public string update_time = "";

            /// <summary>
            /// 实力推进目标配置
            /// </summary>
            [ParamProperty("team_target_config")]
            public String strArrTeamTarget;
            /// <summary>
            /// Cache for arrTeamTarget, which GetTeamTarget also scans. Entries are
            /// "id,source,txt,smallPic,bigPic" groups joined by ';'. The text and picture
            /// references inside are looked up once, when this array is built.
            /// </summary>
            TeamTarget[] _arrTeamTarget;

            /// <summary>
            /// 自动组队条件
            /// </summary>
            [ParamProperty("coin_show_config")]
            public String strArrCurrenyShow;
            /// <summary>
            /// Cache for arrCurrenyShow. Each ';' group reads as "id,nameId,res,res,..." and may
            /// have any number of trailing resource ids, all kept in order.
            /// </summary>
            CurrencyShow[] _arrCurrenyShow;

            /// <summary>
            /// 世界事件无限制难度选择ID列表
            /// </summary>
            [ParamProperty("worldcopy_difficulty_physicalpower")]
            public String strworldcopy_difficulty_physicalpower;
            /// <summary>
            /// List form of strworldcopy_difficulty_physicalpower, built by ConvertIntListProperty
            /// with int.Parse on each ',' entry. An empty string gives an empty list, which is then
            /// kept as the cached value.
            /// </summary>
            List<int> _worldcopy_difficulty_physicalpower;

            /// <summary>
            /// 难度权重
            /// </summary>
            [ParamProperty("weight_item")]
            public String strweight_item;
            /// <summary>
            /// Cache of min:max weight pairs from strweight_item. Elements line up with the entry
            /// positions in the string, including null slots for malformed entries.
            /// </summary>
            WeightPairStruct[] _weight_item;

            /// <summary>
            /// 品质文本
            /// </summary>
            [ParamProperty("quality_item")]
            public String strquality_item;
            /// <summary>
            /// Cache of quality-to-text pairs from strquality_item. The TxtData entries are
            /// resolved once, when this array is first built.
            /// </summary>
            QualityPairStruct[] _quality_item;

            /// <summary>
            /// 灵石品质文本
            /// </summary>
            [ParamProperty("spirit_stone_quality_item")]
            public String strspirit_stone_quality_item;
            /// <summary>
            /// Cache of spirit stone quality-to-text pairs, resolved the same way as _quality_item
            /// but from its own column.
            /// </summary>
            SpiritStoneQualityPairStruct[] _spirit_stone_quality_item;

            [ParamProperty("horn")]
            public String sHornGameConfig = "";

            /// <summary>
            /// A single "itemId:count" pair. GetTheChangeCostTxt reads it on every call and never
            /// caches a parsed form.
            /// </summary>
            [ParamProperty("change_camp")]
            public String cost_change_camp = "";

            /// <summary>
            /// Converted lazily into _arrFirstWorld by the arrFirstWorld getter, using
            /// ConvertIntArrayProperty.
            /// </summary>
            [ParamProperty("first_world")]
            public string strarrFirstWorld;
            int[] _arrFirstWorld;

            /// <summary>
            /// Float list behind tab_para. It is parsed with the invariant culture, so values must
            /// use '.' as the decimal mark whatever the device locale is.
            /// </summary>
            [ParamProperty("tab_para")]
            public string strtab_para;
            float[] _tab_para;

            /// <summary>
            /// 角色加点属性显示
            /// </summary>
            [ParamProperty("property_show_clt")]
            public String strarrPropertyShow;
            /// <summary>
            /// Cache for arrPropertyShow. Entries are "showIdx:prop,prop,..." joined by ';', and
            /// each entry becomes one PropertyShow.
            /// </summary>
            PropertyShow[] _arrPropertyShow;

            /// <summary>
            /// Three ','-separated integers that getFessionPugong reads on each call. They are
            /// matched by position to that method's three case ids, in the order the ids appear in
            /// its switch.
            /// </summary>
            [ParamProperty("profession_pugong")]
            public String profession_pugong = "";

            /// <summary>
            /// Item id list. The arrCombineItems getter turns it into an int array on first read
            /// and keeps that array afterwards.
            /// </summary>
            [ParamProperty("combine_item")]
            public String strarrCombineItems;
            int[] _arrCombineItems;

            /// <summary>
            /// Equipment id list. The arrCombineEquips getter turns it into an int array on first
            /// read, the same way as the combine items.
            /// </summary>
            [ParamProperty("combine_equip")]
            public String strarrCombineEquips;
            int[] _arrCombineEquips;

            /// <summary>
            /// This field and the later *_list strings through spirit_list share one pattern: a
            /// ','-separated id string that the matching getter converts with
            /// ConvertIntArrayProperty and caches in the int array declared just below it.
            /// </summary>
            [ParamProperty("drug_list")]
            public String strdrug_list;
            int[] _drug_list;

            [ParamProperty("scroll_list")]
            public String strscroll_list;
            int[] _scroll_list;

            [ParamProperty("tips_switch")]
            public Int32 tips_switch;

            [ParamProperty("bomb_list")]
            public String strbomb_list;
            int[] _bomb_list;

            [ParamProperty("candle_list")]
            public String strcandle_list;
            int[] _candle_list;

            [ParamProperty("flashlight_list")]
            public String strflashlight_list;
            int[] _flashlight_list;

            [ParamProperty("spade_list")]
            public String strspade_list;
            int[] _spade_list;

            [ParamProperty("energy_list")]
            public String strenergy_list;
            int[] _energy_list;

            [ParamProperty("spirit_list")]
            public String strspirit_list;
            int[] _spirit_list;

            /// <summary>
            /// Entries of the form "id:itemId:count" joined by ','. ActivityDayRewardConverty
            /// parses them into arrActivityDayReward, and it drops any entry that does not have
            /// exactly three parts.
            /// </summary>
            [ParamProperty("date_vitality")]
            public String strarrActivityDayReward;
            ActivityReward[] _arrActivityDayReward;

            /// <summary>
            /// Same ','-separated id list pattern as the item lists above, read through the
            /// bloodpool_list getter.
            /// </summary>
            [ParamProperty("bloodpool_list")]
            public String sBloodpool_list;
            int[] _bloodpool_list;

            /// <summary>
            /// Entries of the form "type:txtId" joined by ','. TitleNameInfoConverty parses them on
            /// the first read of arrTitleTypeName.
            /// </summary>
            [ParamProperty("title_type_name")]
            public String title_type_name;
            TitleName[] m_arrTitleTypeName;

            /// <summary>
            /// Parsed with the same converter and format as the daily reward string. Its cache,
            /// _arrActivityWeekReward, is declared further down, after shut_level.
            /// </summary>
            [ParamProperty("week_vitality")]
            public String strarrActivityWeekReward;

            [ParamProperty("reborn_txt")]
            public int reborn_txt;

            [ParamProperty("reborn_item")]
            public int reborn_item;

            /// <summary>
            /// 变身功能开启等级
            /// </summary>
            [ParamProperty("shut_level")]
            public int shut_level;
            /// <summary>
            /// Cache for arrActivityWeekReward, filled from strarrActivityWeekReward by
            /// ActivityDayRewardConverty.
            /// </summary>
            ActivityReward[] _arrActivityWeekReward;

            [ParamProperty("change_camp_level")]
            public int theChangeCamp_level;

            #region 寻龙团配置
            [ParamProperty("bigteam_default_icon")]
            public int DragonIcon;

            [ParamProperty("bigteam_default_background")]
            public int DragonBg;

            /// <summary>
            /// 大队改名字需要消耗物品
            /// </summary>
            [ParamProperty("bigteam_changename_items")]
            public String strDragonSetNameUseItem;
            /// <summary>
            /// Cache for DragonSetNameUseItem. It is assigned only after both the item id and the
            /// count parse, so any failed read leaves it null.
            /// </summary>
            ItemNeed _DtagonSetNameUseitem;

            /// <summary>
            /// 寻龙团队员上限
            /// </summary>
            [ParamProperty("bigteam_number_ceiling")]
            public int DragonTeamMaxRoleNum;

            /// <summary>
            /// 寻龙团Icon集合 String
            /// </summary>
            [ParamProperty("bigteam_icon")]
            public String strDragonTeamSetIconList;
            /// <summary>
            /// Cache for DragonTeamSetIconList. It becomes non-null as soon as the column has text,
            /// even when none of its ids parse, and from then on it is returned as is.
            /// </summary>
            List<int> _DragonTeamSetIconList;

            /// <summary>
            /// 寻龙团IconBg集合 String
            /// </summary>
            [ParamProperty("bigteam_floor")]
            public String strDragonTeamSetIconBgList;
            /// <summary>
            /// Cache for DragonTeamSetIconBgList. It follows the same rules as
            /// _DragonTeamSetIconList.
            /// </summary>
            List<int> _DragonTeamSetIconBgList;

            /// <summary>
            /// 大队招募冷却时间
            /// </summary>
            [ParamProperty("bigteam_recruitingCD")]
            public int DragonTeamPublishApplyForTime;
            /// <summary>
            /// 大队离线时间计算
            /// </summary>
            [ParamProperty("bigteam_offlinetime")]
            public int DragonTeamOfflinetime;
            #endregion

            [ParamProperty("rebuild_per")]
            [ConvertFloatArrayProperty(1.0f)]
            public float[] rebuild_percent;

            /// <summary>
            /// Integers joined by ';', not ','. ltLevelFightType rebuilds them into a new list on
            /// every read.
            /// </summary>
            [ParamProperty("level_fight_type")]
            public String level_fight_type;

            /// <summary>
            /// Groups of six ',' fields joined by ';'. ltBecomeStrongFightType parses them anew on
            /// each read.
            /// </summary>
            [ParamProperty("function_fight_type")]
            public String m_strBecomeStrongFightType;

            /// <summary>
            /// Groups of at least "type,txtId" joined by ';'. They are read on each access to
            /// ltFightCompareType.
            /// </summary>
            [ParamProperty("fight_value_contrast")]
            public String fight_value_contrast;

            /// <summary>
            /// Text ids joined by ';'. ltRecommendName parses them into a new list on every read.
            /// </summary>
            [ParamProperty("recommend_promote_name")]
            public String recommend_promote_name;

            [ParamProperty("recommend_promote_value")]
            [ConvertFloatArr]
            public float[] arrRecommendPromoteValue;

            [ParamProperty("recommend_promote_colour")]
            [ConvertStringArr(';')]
            public string[] arrRecommendPromoteColour;

            [ParamProperty("strong_level")]
            public int strong_level;

            /// <summary>
            /// 商城回购折扣百分比
            /// </summary>
            [ParamProperty("buyback_ratio")]
            public int buyback_ratio;

            /// <summary>
            /// 玩家对战列表刷新时间
            /// </summary>
            [ParamProperty("pvp_list_refresh_time")]
            public float pvp_list_refresh_time;

            /// <summary>
            /// 玩家对战列表关闭时间
            /// </summary>
            [ParamProperty("pvp_list_close_time")]
            public float pvp_list_close_time;

            /// <summary>
            /// 敌对列表最大个数
            /// </summary>
            [ParamProperty("enemy_max")]
            public int enemy_max;

            /// <summary>
            /// 追踪消耗
            /// </summary>
            [ParamProperty("track_cost")]
            public string track_cost;

            /// <summary>
            /// 追踪间歇时间
            /// </summary>
            [ParamProperty("track_time")]
            public int track_time;

            /// <summary>
            /// 竞技排行比TOP-5排名时额外播放文本id
            /// </summary>
            [ParamProperty("peakrank_first_five")]
            public string peakrank_first_five;

            [ParamProperty("peakrank_rewards")]
            [ItemBaseData.ComvertyNeedRefineNumerPropperty]
            public ItemNeed[] peakrank_rewards;

            [ParamProperty("level60_rewards")]
            [ItemBaseData.ComvertyNeedRefineNumerPropperty]
            public ItemNeed[] level60_rewards;

            /// <summary>
            /// 竞技排行比TOP-5排名时播放特效
            /// </summary>
            [ParamProperty("peak_effect_rating")]
            public int peak_effect_rating;

            /// <summary>
            /// 段位赛全部答对奖励
            /// </summary>
            [ParamProperty("operations_question_linkrewards")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> operations_question_linkrewards;

            /// <summary>
            /// 段位赛，每道题目的基础必得奖励
            /// </summary>
            [ParamProperty("operations_question_baserewards")]
            [ConvertIdAndIntValueGroup]
            public List<List<IdAndIntValue>> operations_question_baserewards;

            /// <summary>
            /// 答题连胜显示
            /// </summary>
            [ParamProperty("operations_question_link")]
            public string operations_question_link;

            /// <summary>
            /// 镇魔塔参加玩家等级
            /// </summary>
            [ParamProperty("tower_join_level")]
            public int tower_join_level;

            /// <summary>
            /// 镇妖观相关图标
            /// </summary>
            [ParamProperty("pozhenjiguan")]
            [ConvertIntArrayArray(',', ':')]
            public int[][] trial_grottoes_organ_icons;

            [ParamProperty("first_charge")]
            public String first_charge_rewards;

            [ParamProperty("black_market_transaction_tax")]
            public float black_market_transaction_tax;

            /// <summary>
            /// 飞空艇存在时间
            /// </summary>
            [ParamProperty("dragon_time")]
            public int dragon_time;

            [ParamProperty("again_charge")]
            public String again_charge_rewards;

            [ParamProperty("third_charge")]
            public String third_charge_rewards;

            [ParamProperty("first_charge_show")]
            [ConvertIntArrayArray(';', ',')]
            public int[][] first_charge_show;

            [ParamProperty("medal_competition_season_sign")]
            [ConvertIntArry]
            public int[] medal_seaon_icon;

            /// <summary>
            /// 地域令副本冷却时间
            /// </summary>
            [ParamProperty("diyuling_cooltime")]
            public int diyuling_cooltime;

            /// <summary>
            /// 地域令副本赠送次数
            /// </summary>
            [ParamProperty("diyuling_grant")]
            public int diyuling_grant;

            /// <summary>
            /// 首充信息
            /// </summary>
            [ParamProperty("first_charge_price")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> lt_firstRechargeInfo;

            /// <summary>
            /// 离线代练时花费的银币数
            /// </summary>
            [ParamProperty("offline_costs_silver")]
            public int offline_costs_silver;

            /// <summary>
            /// 离线代练时花费的元宝数
            /// </summary>
            [ParamProperty("offline_costs_gold")]
            public int offline_costs_gold;

            /// <summary>
            /// 离线代练的时间周期
            /// </summary>
            [ParamProperty("offline_reward_cycle")]
            public int offline_reward_cycle;

            [ParamProperty("week_show")]
            [ActiveBaseData.TheConvertCon]
            public List<ActiveBaseData.theKeyValueDate> week_show;

            [ParamProperty("again_show")]
            public int firstrecharge_againshowid;

            [ParamProperty("third_show")]
            public int firstrecharge_third_showid;

            /// <summary>
            /// loading 界面背景图
            /// </summary>
            [ParamProperty("loading_map")]
            public int loading_map;

            /// <summary>
            /// 大队每级需要贡献值
            /// </summary>
            [ParamProperty("bigteam_playerexp_coefficient")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> BigteamPlayerexpCoefficient;

            /// <summary>
            /// 帮派每级需要贡献值
            /// </summary>
            [ParamProperty("society_playerexp_coefficient")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> SocietyPlayerexpCoefficient;

            /// <summary>
            /// 帮派升级每级掉落
            /// </summary>
            [ParamProperty("society_drop")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> SocietyDrop;

            [ParamProperty("bigteam_drop")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> BigteamDrop;

            /// <summary>
            /// 挖宝体力消耗
            /// </summary>
            [ParamProperty("wabao_tili")]
            public int wabao_tili;

            /// <summary>
            /// 点穴系统多少章开启点穴系统
            /// </summary>
            [ParamProperty("chapter_order")]
            public String strAcupointChapter;
            /// <summary>
            /// List copy that ArrAcupointChapter builds from the int array the converter returns
            /// for strAcupointChapter. It is shared by every caller once built.
            /// </summary>
            List<int> _arrAcupointChapter;

            /// <summary>
            /// Filled at load by the nested converter of the same name. That converter reads
            /// "members:percent" pairs joined by ',' and yields null, not an empty list, when no
            /// pair parses.
            /// </summary>
            [ParamProperty("bigteam_playerhonor_coefficient")]
            [ComvertySmallTeamGloryAddPerecentPropperty]
            public List<SmallTeamGloryAddPercent> ltSmallTeamGloryAddPerecent;

            /// <summary>
            /// Text ids that arrDragonGroupOnlinePromptsTxt resolves into TxtData entries on first
            /// read, through the TxtData id-array converter.
            /// </summary>
            [ParamProperty("dragon_group_online_prompts")]
            public String strDragon_group_online_prompts;
            TxtData[] _arrDragonGroupOnlinePromptsTxt;

            [ParamProperty("first_charge_angle")]
            [ConvertIntArrayArray(';', ',')]
            public int[][] firstrechargeshowmark;

            [ParamProperty("vip_rim")]
            [ConvertIntArrayArray(',', ':')]
            public int[][] vip_rim;

            #region 巅峰加点属性
            [ParamProperty("peatpoint_reset_consume")]
            [ConvertIntArry]
            public int[] arrRolePeakAddProperty;

            /// <summary>
            /// Per-career property groups. GetRecommendSelfPeakAddProperty reads them one career at
            /// a time and stores each career it finds in m_dicPeakAddProperty.
            /// </summary>
            [ParamProperty("recommend_peatpoint")]
            public String recommend_peatpoint;
            /// <summary>
            /// Per-career cache filled on demand; only careers that were found are stored.
            /// </summary>
            Dictionary<int, List<CPropertyInfo>> m_dicPeakAddProperty;
            #endregion

            [ParamProperty("seal_level")]
            [ConvertIntArry]
            public int[] seal_level;

            [ParamProperty("exp_to_anima")]
            public int exp_to_anima;

            [ParamProperty("exp_stuck_show_level")]
            public int exp_stuck_show_leve;

            [ParamProperty("tower_difference_level")]
            public int nDemonTowerOffsetLevel;

            /// <summary>
            /// Server ids joined by ','. DicBattleServerCanUse turns them into an id-to-id map on
            /// its first read while this string is non-empty.
            /// </summary>
            [ParamProperty("battle_server_can_use")]
            public String battle_server_can_use;
            Dictionary<int, int> m_dicbattle_server_can_use;

            [ParamProperty("equip_decompose_defult")]
            public int equip_decompose_defult;

            [ParamProperty("mountpart_decompose_defult")]
            public int mountpart_decompose_defult;

            [ParamProperty("item_decompose_defult")]
            public int item_decompose_defult;

            [ParamProperty("single_lucky_coin")]
            public int single_lucky_coin;

            [ParamProperty("more_lucky_coin")]
            public int more_lucky_coin;

            [ParamProperty("luck_rank_score")]
            public int luck_rank_score;

            [ParamProperty("lebian_down")]
            [ConvertItemNeedListPropperty]
            public ItemNeed[] fenbao_download_award_array;

            [ParamProperty("refine_consume")]
            [ConvertItemNeedListPropperty]
            public ItemNeed[] refine_consume;

            [ParamProperty("refine_consume_item")]
            [ConvertItemNeedListPropperty]
            public ItemNeed[] refine_consume_item;

            [ParamProperty("soul_attri_diamonds_limit")]
            public int soul_attri_diamonds_limit;

            [ParamProperty("jewel_compose_max_level")]
            public int jewel_compose_max_level;

            [ParamProperty("player_skill_colddown_error")]
            public int player_skill_colddown_error;

            [ParamProperty("uniontreasury_tax_max")]
            public int unionstoremaxsize;

            [ParamProperty("uniontreasury_carry_limit")]
            public int uniontreasury_carry_limit;

            [ParamProperty("skill_frame_change")]
            [ConvertIntArrayProperty]
            public int[] transferRolskillFrameChangeeSkilllvl;

            [ParamProperty("level_gey_limit")]
            public int level_gey_limit;

            [ParamProperty("confirmation_limit")]
            public int confirmation_limit;

            [ParamProperty("Devour_gey")]
            [ConvertIntIntDic]
            public Dictionary<int, int> Devour_gey;

            [ParamProperty("enchant_equip_quality")]
            public int enchant_equip_quality;

            #region 许愿宠物配置属性
            [ParamProperty("amuletfumo")]
            public int amuletfumo;

            [ParamProperty("Designated_purchase")]
            public int Designated_purchase;

            [ParamProperty("sweep_explore_open")]
            public int SweepExploreOpen;
            [ParamProperty("sweep_treasure_open")]
            public int SweepTreasureOpenLevel;

            [ParamProperty("sweep_explore_num")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> ltSweepExploreVipNum;

            [ParamProperty("sweep_treasure_num")]
            [ConvertIdAndIntValue]
            public List<IdAndIntValue> ltSweepTreasurVipeNum;

            [ParamProperty("sweep_item_explore")]
            [ConvertIntArry]
            public int[] lstSweepItem;

            [ParamProperty("sweep_item_treasure")]
            [ConvertIntArry]
            public int[] lstSweepTreasureItem;

            [ParamProperty("sweep_explore_use")]
            [ConvertIntKeyAndIntValue]
            public KeyValuePair<int, int> Sweep_explore_useDic;

            [ParamProperty("sweep_treasure_use")]
            [ConvertIntKeyAndIntValue]
            public KeyValuePair<int, int> Sweep_treasure_useDic;

            [ParamProperty("sweep_use_show")]
            public int nSweepUseShow;

            [ParamProperty("amuletcost")]
            public int nAmuletcost;

            [ParamProperty("sweep_explore_levelopen")]
            public int nSweepExploreLevelOpen;

            [ParamProperty("sweep_treasure_levelopen")]
            public int nSweepTreasureLevelOpen;

            [ParamProperty("amuletequipeff")]
            public float amuletequipeff;

            [ParamProperty("amuletequipeff2")]
            public float amuletequipeff2;
            #endregion

            /// <summary>
            /// 首充等级限制
            /// </summary>
            [ParamProperty("firstcharge_level")]
            [ConvertIntArry]
            public int[] arrFirstchargeLevel;

            /// <summary>
            /// 快速消耗体力道具
            /// </summary>
            [ParamProperty("fast_use_item_tl")]
            [ConvertIntArry]
            public int[] arrFastUseItemPhysicalStrength;

            /// <summary>
            /// 快速消耗活力道具
            /// </summary>
            [ParamProperty("fast_use_item_hl")]
            [ConvertIntArry]
            public int[] arrFastUseItemVitality;

            /// <summary>
            /// 商城折扣显示
            /// </summary>
            [ParamProperty("shop_gold_diamond")]
            [ConvertIntArry]
            public int[] shop_gold_diamond;

            [ParamProperty("shop_source")]
            [ConvertIntIntDic]
            public Dictionary<int, int> shop_source;

            /// <summary>
            /// 关于首充/每周礼包使用的任务活动ID
            /// </summary>
            [ParamProperty("first_charge_task")]
            public int first_charge_task;

            [ParamProperty("personal_invite_reward")]
            [ConvertIntKeyAndIntValueArray]
            public KeyValuePair<int, int>[] personal_invite_reward;

            /// <summary>
            /// 消耗抽卡次数1次的银币数 
            /// </summary>
            [ParamProperty("drawcard_use_money")]
            public int drawcard_use_money;

            /// <summary>
            /// 摆摊的图文显示
            /// </summary>
            [ParamProperty("treasure_UI")]
            public string treasure_UI;

            /// <summary>
            /// DST物体是否需要二次规格（1为需要，0为不采用二次规格
            /// </summary>
            [ParamProperty("is_DST_control")]
            public int is_DST_control;
            /// <summary>
            /// 物品掉落计算周期
            /// </summary>
            [ParamProperty("itemchange_time")]
            public int itemchange_time;
            [ParamProperty("add_dropitem_y")]
            public int add_dropitem_y;
            /// <summary>
            /// Source for BossBloodColourList. The pieces are split on ',' only and kept exactly as
            /// written, without trimming spaces.
            /// </summary>
            [ParamProperty("blood_colour")]
            public String blood_colour;
            List<String> TempArrBloodColour;

            [ParamProperty("use_ab_loading")]
            public int use_ab_loading;
            [ParamProperty("drop_goldmodel")]
            [ConvertIntArry]
            public int[] drop_goldmodel; 
            [ParamProperty("collection_state")]
            [ConvertIntArry]
            public int[] collection_state;
            [ParamProperty("collection_pin")]
            [ConvertIntArry]
            public int[] collection_pin;

            /// <summary>
            /// Entries of the form "key:id:value" joined by ','. DicExtraTime parses them once into
            /// a dictionary keyed by the first number.
            /// </summary>
            [ParamProperty("bag_unlock")]
            public string bag_unlock;
            /// <summary>
            /// Cached once; see DicExtraTime for partial-fill behaviour on a bad entry.
            /// </summary>
            Dictionary<int, IdAndIntValue> m_dicExtraTime;
            /// <summary>
            /// 扩展背包解锁 item表ID
            /// </summary>
            [ParamProperty("bag_unlock_item")]
            public int bag_unlock_item;
            /// <summary>
            /// 开启等级，道具ID 挖图
            /// </summary>
            [ParamProperty("push_map")]
            public string push_map;
            [ParamProperty("return_loginreward")]
            public String return_loginreward;
            [ParamProperty("return_blindreward")]
            [ConvertItemNeedListPropperty]
            public ItemNeed[] return_blindreward;
            [ParamProperty("return_recharge_item")]
            [ConvertIntArry]
            public int[] return_recharge_item;
            [ParamProperty("monitorlevel")]
            public int monitorlevel;
            [ParamProperty("monitortaskids")]
            [ConvertIntArry]
            public int[] monitortaskids;
            /// <summary>
            /// 第一次问题时间
            /// </summary>
            [ParamProperty("gm_question_first")]
            public int gm_question_first;
            /// <summary>
            /// 问题时间长
            /// </summary>
            [ParamProperty("gm_question_length")]
            public int gm_question_length;
            /// <summary>
            /// 问题间隔
            /// </summary>
            [ParamProperty("gm_question_interval")]
            public int gm_question_interval;
            /// <summary>
            /// 问题的答题时间
            /// </summary>
            [ParamProperty("gm_question_time")]
            public int gm_question_time;
            /// <summary>
            /// 低于最大时间多少秒提前出问题
            /// </summary>
            [ParamProperty("gm_question_advance_time")]
            public int gm_question_advance_time;
            /// <summary>
            /// 自动强化
            /// </summary>
            [ParamProperty("automatic_strengthen")]
            public int automatic_strengthen;
            /// <summary>
            /// 符石镶嵌精度提升
            /// </summary>
            [ParamProperty("start_level")]
            [ConvertIntArry]
            public int[] arrStarLevel;

            [ParamProperty("mc_item")]
            public int m_NewMouthCardUnLockGoods;

            /// <summary>
            /// 月卡自动战斗六件物品
            /// </summary>
            [ParamProperty("mc_help_item")]
            [ConvertIntArry]
            public int[] arrHelp_items;

            /// <summary>
            /// 二级技能开启等级
            /// </summary>
            [ParamProperty("second_skill")]
            public int second_skill;
            /// <summary>
            /// 二级符文开启等级
            /// </summary>
            [ParamProperty("second_rune")]
            public int second_rune;
            /// <summary>
            /// 二级技能冷却时间
            /// </summary>
            [ParamProperty("second_skill_cd")]
            public int second_skill_cd;
            [ParamProperty("personal_boss_num")]
            public int personalBossNum;
            /// <summary>
            /// 灵石融合消耗
            /// </summary>
            [ParamProperty("spirit_stone_combine_cost")]
            public string spirit_stone_combine_cost;
            /// <summary>
            /// 灵石融合后获得物品
            /// </summary>
            [ParamProperty("spirit_stone_combine_result")]
            public string spirit_stone_combine_result;
            /// <summary>
            /// 灵石融合成功消耗
            /// </summary>
            [ParamProperty("spirit_stone_combine_scost")]
            public string spirit_stone_combine_scost;

            /// <summary>
            /// Groups of the form "key,v|v|v" joined by ';'. arrEffActivityRankRecharge rebuilds
            /// them into a new dictionary on every read.
            /// </summary>
            [ParamProperty("recharge_special")]
            public string recharge_special;
            /// <summary>
            /// Same "key,v|v" grammar as recharge_special. arrEffActivityRankCost parses it on
            /// every read.
            /// </summary>
            [ParamProperty("consume_special")]
            public string consume_special;

            [ParamProperty("number_hammers")]
            public int number_hammers;

            /// <summary>
            /// Shared cache of the config row; stays null until Get() finds the id in Dict.
            /// </summary>
            public static GameConfigData aData = null;
            /// <summary>
            /// Key of the only row this class is read from; Get() depends on it.
            /// </summary>
            public static int aGameConfigDataId = 88000001;

            /// <summary>
            /// Static entry point that the static helpers below (getFessionPugong,
            /// GetTheChangeCostTxt) use to reach the row. They dereference its result without a
            /// null check, so the row has to be in Dict before either of them is called, or they
            /// throw NullReferenceException.
            /// </summary>
            public static GameConfigData Get()
            {
                if (aData == null)
                {
                    // The row is looked up once under the fixed id; a miss leaves aData null, so
                    // the lookup is retried on the next call. Once the row is found it stays
                    // cached even if Dict is reloaded.
                    Dict.TryGetValue(aGameConfigDataId, out aData);
                }
                return aData;
            }

            /// <summary>
            /// Parses artifact_energy_access into CEnergyAccess entries, each holding a type id, a
            /// text id and a GotoUI target. Example: "1,200,t" yields TypeId 1 and TxtId 200, with
            /// GotoUi set to whatever GotoUI the converter produces from "t".
            /// </summary>
            public List<CEnergyAccess> EnergyAccess
            {
                get
                {
                    // Built once; later edits to artifact_energy_access have no effect after the
                    // first read.
                    if (m_EnergyAccess != null)
                    {
                        return m_EnergyAccess;
                    }

                    // The empty list is stored in the cache before parsing starts. If a later
                    // entry throws, the partly filled list stays cached, and every later read
                    // returns it without parsing again.
                    m_EnergyAccess = new List<CEnergyAccess>();

                    // Format is "type,txt,goto;..." with ';' between entries and ',' inside one.
                    // Throws if the field is null, and throws IndexOutOfRange on an entry with
                    // fewer than three parts.
                    String[] itemAccess = artifact_energy_access.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < itemAccess.Length; i++)
                    {
                        CEnergyAccess accessData = new CEnergyAccess();
                        // Empty parts are dropped, so "1,,200,t" still reads as three fields and
                        // parses the same as "1,200,t".
                        String[] eachAccess = itemAccess[i].Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        accessData.TypeId = int.Parse(eachAccess[0]);
                        accessData.TxtId = int.Parse(eachAccess[1]);

                        Object convertedData;
                        // The third part is handed as a single token to the GotoUI converter, so
                        // that token cannot itself contain a ','.
                        ConvertGotoUIProperty.Instance.To(eachAccess[2], out convertedData);
                        // A converter result that is not a GotoUI becomes null here rather than
                        // throwing.
                        accessData.GotoUi = convertedData as GotoUI;

                        m_EnergyAccess.Add(accessData);
                    }

                    return m_EnergyAccess;
                }
            }

            /// <summary>
            /// Turns m_StrHuningMaps into consecutive level bands, one for each ','-separated entry
            /// of the form "maxLevel:mapId". The bands are chained together, so each one's lower
            /// bound comes from the band before it.
            /// </summary>
            public HuntingMapList[] arrHuningMaps
            {
                get
                {
                    // Unlike most accessors here, this one is not cached: every read re-splits and
                    // re-parses the string and returns a new array. Returns null when the field is
                    // empty.
                    if (!string.IsNullOrEmpty(m_StrHuningMaps))
                    {
                        List<HuntingMapList> ltHuningMaps = new List<HuntingMapList>();
                        string[] arrStr = m_StrHuningMaps.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Split never returns null, so this branch always runs once the string is
                        // non-empty.
                        if (arrStr != null)
                        {
                            for (int i = 0; i < arrStr.Length; i++)
                            {
                                HuntingMapList aHuntingMap = null;
                                string[] arrStr2 = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (arrStr2 != null && arrStr2.Length >= 2)
                                {
                                    aHuntingMap = new HuntingMapList();
                                    // The first band always starts at level 0. The number written
                                    // in the first entry becomes its upper bound, not its lower
                                    // one.
                                    if (i == 0)
                                    {
                                        aHuntingMap.nCurMinLevel = 0;
                                    }
                                    else if (ltHuningMaps != null && ltHuningMaps.Count > i - 1)
                                    {
                                        // Each entry's lower bound is the previous entry's upper
                                        // bound, so entries must be listed in rising level order.
                                        // If the previous entry was malformed and added as null,
                                        // this line throws on the null element.
                                        aHuntingMap.nCurMinLevel = ltHuningMaps[i - 1].nCurMaxLevel;
                                    }
                                    if (i == arrStr.Length - 1)
                                    {
                                        // The last entry's upper bound is forced to this sentinel,
                                        // so whatever number it holds in the table is ignored and
                                        // every level above the previous bound falls into the
                                        // final map. Example: "30:101,60:102,99:103" yields ranges
                                        // [0,30) map 101, [30,60) map 102 and [60,1009999) map
                                        // 103.
                                        aHuntingMap.nCurMaxLevel = 1009999;
                                    }
                                    else
                                    {
                                        aHuntingMap.nCurMaxLevel = int.Parse(arrStr2[0]);
                                    }
                                    // The map id is parsed even for the last entry, whose level
                                    // number is replaced by the sentinel. A non-numeric map id
                                    // therefore throws from int.Parse for any entry.
                                    aHuntingMap.nCurMapId = int.Parse(arrStr2[1]);
                                }

                                // A malformed entry with fewer than two ':' parts is still added,
                                // as null, so callers must null-check elements and the array
                                // length always equals the number of ','-separated entries.
                                ltHuningMaps.Add(aHuntingMap);
                            }
                            return ltHuningMaps.ToArray();
                        }

                    }
                    // Reached only when m_StrHuningMaps is null or empty.
                    return null;
                }
            }

            #region 音乐路径
            /// <summary>
            /// Resolves the login music id through SourceData.GetSourcePath on every read. Nothing
            /// is cached here, so a change to BGM_Login shows up at once.
            /// </summary>
            public String bgm_login
            {
                get
                {
                    return SourceData.GetSourcePath(BGM_Login);
                }
            }

            /// <summary>
            /// Resolves the role selection music id through SourceData.GetSourcePath on each read,
            /// the same way as bgm_login.
            /// </summary>
            public String bgm_select_role
            {
                get
                {
                    return SourceData.GetSourcePath(BGM_SelectRole);
                }
            }
            #endregion

            /// <summary>
            /// Splits strArrFaces on ',' through ArrayStringConvertProperty. An empty string yields
            /// an empty array, which does get cached, because only a null result is retried.
            /// </summary>
            public String[] arrFaces
            {
                get
                {
                    // A converter that yields null leaves the cache empty, so the conversion is
                    // retried on every read.
                    if (_arrFaces == null)
                    {
                        ArrayStringConvertProperty ap = new ArrayStringConvertProperty();
                        Object o;

                        ap.To(strArrFaces, out o);
                        _arrFaces = (String[])o;
                    }
                    return _arrFaces;
                }
            }

            /// <summary>
            /// Resolves the ids in strArrChannels into TxtData entries through
            /// TxtData.ConvertIdArrayProperty. The cache test is for null, so while the converter
            /// returns null the conversion runs again on each read.
            /// </summary>
            public TxtData[] arrChannels
            {
                get
                {
                    if (_arrChannels == null)
                    {
                        TxtData.ConvertIdArrayProperty ap = new TxtData.ConvertIdArrayProperty();
                        Object o;
                        ap.To(strArrChannels, out o);
                        _arrChannels = (TxtData[])o;
                    }

                    return _arrChannels;
                }
            }

            /// <summary>
            /// Converts strArrRideBook with PropertyRidebook. For a non-null string the result is
            /// always an array, empty when no entry has the exact "id:count" shape, so the cache
            /// settles after the first read.
            /// </summary>
            public RideBook[] arrRideBook
            {
                get
                {
                    if (_arrRideBook == null)
                    {
                        PropertyRidebook ap = new PropertyRidebook();
                        Object o;
                        ap.To(strArrRideBook, out o);
                        _arrRideBook = (RideBook[])o;
                    }

                    return _arrRideBook;
                }
            }

            /// <summary>
            /// Same lazy TxtData id conversion as arrChannels, applied to strArrSettingChannels and
            /// cached in its own field.
            /// </summary>
            public TxtData[] arrSettingChannels
            {
                get
                {
                    if (_arrSettingChannels == null)
                    {
                        TxtData.ConvertIdArrayProperty ap = new TxtData.ConvertIdArrayProperty();
                        Object o;
                        ap.To(strArrSettingChannels, out o);
                        _arrSettingChannels = (TxtData[])o;
                    }

                    return _arrSettingChannels;
                }
            }

            /// <summary>
            /// Converts strArrWorldExplorWord with ConvertWorldExplorWordProperty. A null string
            /// produces a null result, so the conversion is attempted again on each read until the
            /// column has a value.
            /// </summary>
            public WorldExplorWord[] arrWorldExplorWord
            {
                get
                {
                    if (_arrWorldExplorWord == null)
                    {
                        ConvertWorldExplorWordProperty ap = new ConvertWorldExplorWordProperty();
                        Object o;
                        ap.To(strArrWorldExplorWord, out o);
                        _arrWorldExplorWord = (WorldExplorWord[])o;
                    }

                    return _arrWorldExplorWord;
                }
            }

            /// <summary>
            /// Delegates to NpcData.RelationshipGroupConvertProperty. The result is cached only
            /// when the converter returns a non-null RelationshipGroup; a null result is converted
            /// again on the next read.
            /// </summary>
            public RelationshipGroup aRelationshipGroup
            {
                get
                {
                    if (_aRelationshipGroup == null)
                    {
                        NpcData.RelationshipGroupConvertProperty ap = new NpcData.RelationshipGroupConvertProperty();
                        Object o;
                        ap.To(strRelationshipGroup, out o);
                        _aRelationshipGroup = (RelationshipGroup)o;
                    }

                    return _aRelationshipGroup;
                }
            }

            /// <summary>
            /// Values of the "key:value" pairs in strRelationship_add, in entry order. Example:
            /// "1:50,2:80" gives {50, 80}. The keys 1 and 2 play no part in the result.
            /// </summary>
            public int[] relationship_add
            {
                get
                {
                    if (_relationship_add == null)
                    {
                        RelationshipAddRewardConvertProperty ap = new RelationshipAddRewardConvertProperty();
                        Object o;
                        ap.To(strRelationship_add, out o);
                        _relationship_add = (int[])o;
                    }

                    return _relationship_add;
                }
            }

            /// <summary>
            /// Converts skip_till into a GotoUI on demand and reuses the converted object on later
            /// reads, as long as the string stays non-empty.
            /// </summary>
            public GotoUI aUiGoToTili
            {
                get
                {
                    // The empty check comes before the cache check, so an empty field always
                    // returns null without trying the converter.
                    if (string.IsNullOrEmpty(skip_till))
                    {
                        return null;
                    }
                    // A failed conversion leaves the cache null and is retried on the next read.
                    if (m_aUiGoToTili == null)
                    {
                        Object convertedData;
                        ConvertGotoUIProperty.Instance.To(skip_till, out convertedData);
                        m_aUiGoToTili = convertedData as GotoUI;
                    }
                    return m_aUiGoToTili;
                }
            }

            /// <summary>
            /// Mirrors aUiGoToTili for skip_huoli. The same empty check runs before the cache
            /// check, so a cleared string returns null even after a successful conversion.
            /// </summary>
            public GotoUI aUiGoToHuoli
            {
                get
                {
                    if (string.IsNullOrEmpty(skip_huoli))
                    {
                        return null;
                    }
                    if (m_aUiGoToHuoli == null)
                    {
                        Object convertedData;
                        ConvertGotoUIProperty.Instance.To(skip_huoli, out convertedData);
                        m_aUiGoToHuoli = convertedData as GotoUI;
                    }
                    return m_aUiGoToHuoli;
                }
            }

            /// <summary>
            /// Parses strExp_team_percentage as invariant-culture floats. Example: "0.5,0.3,0.2"
            /// gives {0.5f, 0.3f, 0.2f}. The cached array itself is returned, so writes a caller
            /// makes into it are seen by every later reader.
            /// </summary>
            public float[] exp_team_percentage
            {
                get
                {
                    if (_exp_team_percentage == null)
                    {
                        ArrayFloatConvertProperty ap = new ArrayFloatConvertProperty();
                        Object o;
                        ap.To(strExp_team_percentage, out o);
                        _exp_team_percentage = (float[])o;
                    }
                    return _exp_team_percentage;
                }
            }

            /// <summary>
            /// Same parsing and caching as exp_team_percentage, applied to
            /// strExp_maxlevel_percentage.
            /// </summary>
            public float[] exp_maxlevel_percentage
            {
                get
                {
                    if (_exp_maxlevel_percentage == null)
                    {
                        ArrayFloatConvertProperty ap = new ArrayFloatConvertProperty();
                        Object o;
                        ap.To(strExp_maxlevel_percentage, out o);
                        _exp_maxlevel_percentage = (float[])o;
                    }
                    return _exp_maxlevel_percentage;
                }
            }

            /// <summary>
            /// Converted by MatchDifficultyConvertProperty. That converter returns null when no ';'
            /// group has at least two fields, and in that case this getter parses again on the next
            /// read.
            /// </summary>
            public MatchDifficulty[] arrMatchDifficulty
            {
                get
                {
                    if (_arrMatchDifficulty == null)
                    {
                        MatchDifficultyConvertProperty ap = new MatchDifficultyConvertProperty();
                        Object o;
                        ap.To(strArrMatchDifficulty, out o);
                        _arrMatchDifficulty = (MatchDifficulty[])o;
                    }
                    return _arrMatchDifficulty;
                }
            }

            /// <summary>
            /// Converted by TeamTargetConvert. The TxtData and SourceData references in each entry
            /// are resolved at the first successful build and then kept, even if those tables
            /// change later.
            /// </summary>
            public TeamTarget[] arrTeamTarget
            {
                get
                {
                    if (_arrTeamTarget == null)
                    {
                        TeamTargetConvert ap = new TeamTargetConvert();
                        Object o;
                        ap.To(strArrTeamTarget, out o);
                        _arrTeamTarget = (TeamTarget[])o;
                    }
                    return _arrTeamTarget;
                }
            }

            /// <summary>
            /// Converted by CurrencyConvert. Example: "1,5,100,101" gives nId 1, name id 5 and an
            /// item list of [100, 101]. If no group is found the result is null and the conversion
            /// is retried on every read.
            /// </summary>
            public CurrencyShow[] arrCurrenyShow
            {
                get
                {
                    if (_arrCurrenyShow == null)
                    {
                        CurrencyConvert ap = new CurrencyConvert();
                        Object o;
                        ap.To(strArrCurrenyShow, out o);
                        _arrCurrenyShow = (CurrencyShow[])o;
                    }
                    return _arrCurrenyShow;
                }
            }

            /// <summary>
            /// Returns the cached List&lt;int&gt; itself. Elements a caller adds or removes stay in
            /// the list and are seen by every later read.
            /// </summary>
            public List<int> worldcopy_difficulty_physicalpower
            {
                get
                {
                    if (_worldcopy_difficulty_physicalpower == null)
                    {
                        ConvertIntListProperty ap = new ConvertIntListProperty();
                        Object o;
                        ap.To(strworldcopy_difficulty_physicalpower, out o);
                        _worldcopy_difficulty_physicalpower = (List<int>)o;
                    }
                    return _worldcopy_difficulty_physicalpower;
                }
            }

            /// <summary>
            /// Pairs built by WeightPairConvertProperty. An entry without ':' leaves a null element
            /// at its position, so callers have to null-check each slot before reading m_nMinWeight
            /// or m_nMaxWeight.
            /// </summary>
            public WeightPairStruct[] weight_item
            {
                get
                {
                    if (_weight_item == null)
                    {
                        WeightPairConvertProperty ap = new WeightPairConvertProperty();
                        Object o;
                        ap.To(strweight_item, out o);
                        _weight_item = (WeightPairStruct[])o;
                    }
                    return _weight_item;
                }
            }

            /// <summary>
            /// Example: "1:500,2:501" gives qualities 1 and 2, with names looked up as TxtData ids
            /// 500 and 501 when the array is first built. A later reload of TxtData does not
            /// refresh these names.
            /// </summary>
            public QualityPairStruct[] quality_item
            {
                get
                {
                    if (_quality_item == null)
                    {
                        QualityPairConvertProperty ap = new QualityPairConvertProperty();
                        Object o;
                        ap.To(strquality_item, out o);
                        _quality_item = (QualityPairStruct[])o;
                    }
                    return _quality_item;
                }
            }

            /// <summary>
            /// Same shape, lookup and null-slot rules as quality_item, read from
            /// strspirit_stone_quality_item.
            /// </summary>
            public SpiritStoneQualityPairStruct[] spirit_stone_quality_item
            {
                get
                {
                    if (_spirit_stone_quality_item == null)
                    {
                        SpiritStoneQualityPairConvertProperty ap = new SpiritStoneQualityPairConvertProperty();
                        Object o;
                        ap.To(strspirit_stone_quality_item, out o);
                        _spirit_stone_quality_item = (SpiritStoneQualityPairStruct[])o;
                    }
                    return _spirit_stone_quality_item;
                }
            }

            /// <summary>
            /// Int array from strarrFirstWorld, converted by ConvertIntArrayProperty and kept once
            /// the result is non-null.
            /// </summary>
            public int[] arrFirstWorld
            {
                get
                {
                    if (_arrFirstWorld == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strarrFirstWorld, out o);
                        _arrFirstWorld = (int[])o;
                    }
                    return _arrFirstWorld;
                }
            }

            /// <summary>
            /// Float array built by ArrayFloatConvertProperty. A blank tab_para string keeps this
            /// returning null, and every read retries the conversion.
            /// </summary>
            public float[] tab_para
            {
                get
                {
                    if (_tab_para == null)
                    {
                        ArrayFloatConvertProperty ap = new ArrayFloatConvertProperty();
                        Object o;
                        ap.To(strtab_para, out o);
                        _tab_para = (float[])o;
                    }
                    return _tab_para;
                }
            }

            /// <summary>
            /// Example: "1:3,4;2:5" gives two entries, index 1 with properties {3, 4} and index 2
            /// with {5}. System.Convert.ToInt32 throws on a non-numeric part, so one bad number
            /// stops the whole conversion.
            /// </summary>
            public PropertyShow[] arrPropertyShow
            {
                get
                {
                    if (_arrPropertyShow == null)
                    {
                        PropertyShowConvertProperty ps = new PropertyShowConvertProperty();
                        Object o;
                        ps.To(strarrPropertyShow, out o);
                        _arrPropertyShow = (PropertyShow[])o;
                    }
                    return _arrPropertyShow;
                }
            }

            /// <summary>
            /// Same lazy int-array pattern as the other id lists, built from strarrCombineItems.
            /// </summary>
            public int[] arrCombineItems
            {
                get
                {
                    if (_arrCombineItems == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strarrCombineItems, out o);
                        _arrCombineItems = (int[])o;
                    }
                    return _arrCombineItems;
                }
            }

            /// <summary>
            /// Same lazy int-array pattern, built from strarrCombineEquips.
            /// </summary>
            public int[] arrCombineEquips
            {
                get
                {
                    if (_arrCombineEquips == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strarrCombineEquips, out o);
                        _arrCombineEquips = (int[])o;
                    }
                    return _arrCombineEquips;
                }
            }

            /// <summary>
            /// This getter and the ones through spirit_list differ only in their source string and
            /// cache field. Each converts once and then returns the same array instance to every
            /// caller.
            /// </summary>
            public int[] drug_list
            {
                get
                {
                    if (_drug_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strdrug_list, out o);
                        _drug_list = (int[])o;
                    }
                    return _drug_list;
                }
            }

            public int[] scroll_list
            {
                get
                {
                    if (_scroll_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strscroll_list, out o);
                        _scroll_list = (int[])o;
                    }
                    return _scroll_list;
                }
            }

            public int[] bomb_list
            {
                get
                {
                    if (_bomb_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strbomb_list, out o);
                        _bomb_list = (int[])o;
                    }
                    return _bomb_list;
                }
            }

            public int[] candle_list
            {
                get
                {
                    if (_candle_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strcandle_list, out o);
                        _candle_list = (int[])o;
                    }
                    return _candle_list;
                }
            }

            public int[] flashlight_list
            {
                get
                {
                    if (_flashlight_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strflashlight_list, out o);
                        _flashlight_list = (int[])o;
                    }
                    return _flashlight_list;
                }
            }

            public int[] spade_list
            {
                get
                {
                    if (_spade_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strspade_list, out o);
                        _spade_list = (int[])o;
                    }
                    return _spade_list;
                }
            }

            public int[] energy_list
            {
                get
                {
                    if (_energy_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strenergy_list, out o);
                        _energy_list = (int[])o;
                    }
                    return _energy_list;
                }
            }

            public int[] spirit_list
            {
                get
                {
                    if (_spirit_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strspirit_list, out o);
                        _spirit_list = (int[])o;
                    }
                    return _spirit_list;
                }
            }

            /// <summary>
            /// Example: "1:2001:10" gives nId 1, item 2001 and count 10. An entry with two or four
            /// ':' parts is dropped rather than partly filled.
            /// </summary>
            public ActivityReward[] arrActivityDayReward
            {
                get
                {
                    if (_arrActivityDayReward == null)
                    {
                        ActivityDayRewardConverty ap = new ActivityDayRewardConverty();
                        Object o;
                        ap.To(strarrActivityDayReward, out o);
                        _arrActivityDayReward = (ActivityReward[])o;
                    }
                    return _arrActivityDayReward;
                }
            }

            public int[] bloodpool_list
            {
                get
                {
                    if (_bloodpool_list == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(sBloodpool_list, out o);
                        _bloodpool_list = (int[])o;
                    }
                    return _bloodpool_list;
                }
            }

            /// <summary>
            /// TitleNameInfoConverty builds the array. An entry without a ':' part makes the
            /// converter throw before the cache is assigned, so every later read throws the same
            /// way.
            /// </summary>
            public TitleName[] arrTitleTypeName
            {
                get
                {
                    if (m_arrTitleTypeName == null)
                    {
                        TitleNameInfoConverty ap = new TitleNameInfoConverty();
                        Object o;
                        ap.To(title_type_name, out o);
                        m_arrTitleTypeName = (TitleName[])o;
                    }
                    return m_arrTitleTypeName;
                }
            }

            /// <summary>
            /// Uses the same converter as the daily rewards, so the week entries must follow the
            /// same "id:itemId:count" form.
            /// </summary>
            public ActivityReward[] arrActivityWeekReward
            {
                get
                {
                    if (_arrActivityWeekReward == null)
                    {
                        ActivityDayRewardConverty ap = new ActivityDayRewardConverty();
                        Object o;
                        ap.To(strarrActivityWeekReward, out o);
                        _arrActivityWeekReward = (ActivityReward[])o;
                    }
                    return _arrActivityWeekReward;
                }
            }

            /// <summary>
            /// Scans the cached arrTeamTarget from the start for the first entry whose nId matches,
            /// so with duplicate ids the earlier entry wins. Returns null when the id is absent or
            /// the array could not be built.
            /// </summary>
            public TeamTarget GetTeamTarget(int nTargetId)
            {
                // Every use of arrTeamTarget in this method goes through the getter. Once the
                // array is cached that is only a field read; while it is null this early return
                // stops any further parsing in the call.
                if (arrTeamTarget == null)
                {
                    return null;
                }

                for (int i = 0; i < arrTeamTarget.Length; i++)
                {
                    if (arrTeamTarget[i] != null && nTargetId == arrTeamTarget[i].nId)
                        return arrTeamTarget[i];
                }

                return null;
            }

            /// <summary>
            /// 战士，法师，道士的物理攻击加成
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
            public static int getFessionPugong(int id)
            {
                // Expects three ','-separated integers in job order, for ids 10000001, 10000002
                // and 10000003. Throws if profession_pugong is null or a chosen entry is not an
                // integer.
                String[] List = Get().profession_pugong.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // With fewer than three entries the switch is skipped entirely and the fallback
                // value is returned.
                if (List.Length >= 3)
                {
                    // Only the entry chosen by the id is parsed, so a non-numeric value in another
                    // position does not throw for this id.
                    switch (id)
                    {
                        case 10000001: return int.Parse(List[0]);
                        case 10000002: return int.Parse(List[1]);
                        case 10000003: return int.Parse(List[2]);
                    }
                }
                // Fallback for an unknown id or fewer than three entries. It is returned as if it
                // were a bonus value, so callers cannot tell it apart from a configured one.
                return 91202420;
            }

            /// <summary>
            /// Reads cost_change_camp on every call, writes the item id and count into the ref
            /// arguments, and returns display text made of the count followed by the item name.
            /// </summary>
            public static String GetTheChangeCostTxt(ref int _costItemID, ref int costNum)
            {
                String cos_ItemTheChangeTxt = "";
                String costTheChangeSting = Get().cost_change_camp;
                if (!String.IsNullOrEmpty(costTheChangeSting))
                {
                    String[] _TheChaneString = costTheChangeSting.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Only a single "id:count" pair is accepted. With two or more ','-entries, an
                    // empty string is returned and the ref arguments are left unchanged.
                    if (_TheChaneString.Length == 1)
                    {
                        String[] _TheCharge_Date = _TheChaneString[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // The pair must split into exactly two ':' parts. "1001:5:9" is rejected,
                        // which returns empty text and leaves both ref arguments unchanged.
                        if (_TheCharge_Date.Length == 2)
                        {
                            int _ItemDateID = 0;
                            String _g_Txt = "";
                            // When the id does not parse, neither ref argument is touched, but the
                            // text below is still built from the count part.
                            if (int.TryParse(_TheCharge_Date[0], out _ItemDateID))
                            {
                                _costItemID = _ItemDateID;
                                // An id that is not in the item table, or holds a null entry,
                                // leaves the name empty.
                                ItemBaseData aItemBase;
                                if (AData<ItemBaseData>.Dict.TryGetValue(_ItemDateID, out aItemBase) && aItemBase != null)
                                {
                                    _g_Txt = aItemBase.name;
                                }
                                // On a failed parse int.TryParse sets costNum to 0, overwriting
                                // whatever value the caller passed in.
                                int.TryParse(_TheCharge_Date[1], out costNum);
                            }
                            // The text uses the raw count string even when it failed to parse, and
                            // the name stays empty when the id is not a number. Example: "1001:5"
                            // gives "5 " followed by the item name, with costNum = 5.
                            cos_ItemTheChangeTxt = _TheCharge_Date[1] + " " + _g_Txt;
                        }
                    }
                }
                return cos_ItemTheChangeTxt;
            }

            /// <summary>
            /// Reads the rename cost from strDragonSetNameUseItem. Example: "3001:2,3002:1" gives
            /// item 3001 with count 2, and the second pair is ignored.
            /// </summary>
            public ItemNeed DragonSetNameUseItem
            {
                get
                {
                    // Only a successful parse is cached. Empty or malformed input is parsed again,
                    // and logged again, on each access.
                    if (_DtagonSetNameUseitem != null)
                    {
                        return _DtagonSetNameUseitem;
                    }

                    if (string.IsNullOrEmpty(strDragonSetNameUseItem))
                    {
                        return null;
                    }

                    String[] strArr = strDragonSetNameUseItem.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Reached when the string holds only ',' characters, since every empty piece
                    // is removed by the split.
                    if (strArr.Length == 0)
                    {
                        BLog.E("GameConfigData bigteam_changename_items 寻龙团改名消耗物品 数据填写错误");
                        return null;
                    }
                    // Only the first ','-entry is used and any later ones are ignored. Format is
                    // "itemId:count".
                    String[] strArr1 = strArr[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // A pair with fewer than two parts returns null without logging, unlike the
                    // other error paths here.
                    if (strArr1.Length < 2)
                    {
                        return null;
                    }
                    int nItemId = 0;
                    int nItemNum = 0;
                    // Both numbers must parse. Because of short-circuit evaluation, the count is
                    // not even tried when the id fails.
                    if (!int.TryParse(strArr1[0], out nItemId) || !int.TryParse(strArr1[1], out nItemNum))
                    {
                        BLog.E("GameConfigData bigteam_changename_items 寻龙团改名消耗物品 数据填写错误");
                        return null;
                    }
                    _DtagonSetNameUseitem = new ItemNeed();
                    _DtagonSetNameUseitem.nItemDataID = nItemId;
                    _DtagonSetNameUseitem.nNumber = nItemNum;
                    return _DtagonSetNameUseitem;
                }
            }

            /// <summary>
            /// Example: "10,x,12" logs two error lines for "x" and caches [10, 12]. Later reads
            /// return that list without checking the string again.
            /// </summary>
            public List<int> DragonTeamSetIconList
            {
                get
                {
                    if (_DragonTeamSetIconList != null)
                    {
                        return _DragonTeamSetIconList;
                    }
                    // Null is returned for empty config and never cached, so callers must handle
                    // null as well as an empty list.
                    if (string.IsNullOrEmpty(strDragonTeamSetIconList))
                    {
                        return null;
                    }
                    string[] strArr = strDragonTeamSetIconList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    _DragonTeamSetIconList = new List<int>();
                    int id = 0;
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        // Unparsable ids are logged and skipped, so the list can be shorter than
                        // the number of entries, and an all-bad field gives an empty cached list.
                        if (!int.TryParse(strArr[i], out id))
                        {
                            BLog.E("bigteam_icon = " + strDragonTeamSetIconList);
                            BLog.E("GameConfigData bigteam_icon 寻龙团ICON—标志 数据格式错误");
                        }
                        else
                        {
                            _DragonTeamSetIconList.Add(id);
                        }
                    }

                    return _DragonTeamSetIconList;
                }
            }

            /// <summary>
            /// Same parsing, logging and caching rules as DragonTeamSetIconList, applied to
            /// strDragonTeamSetIconBgList.
            /// </summary>
            public List<int> DragonTeamSetIconBgList
            {
                get
                {
                    if (_DragonTeamSetIconBgList != null)
                    {
                        return _DragonTeamSetIconBgList;
                    }
                    if (string.IsNullOrEmpty(strDragonTeamSetIconBgList))
                    {
                        return null;
                    }

                    string[] strArr = strDragonTeamSetIconBgList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    _DragonTeamSetIconBgList = new List<int>();
                    int id = 0;
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        if (!int.TryParse(strArr[i], out id))
                        {
                            BLog.E("bigteam_floor = " + strDragonTeamSetIconBgList);
                            BLog.E("GameConfigData bigteam_floor 寻龙团ICON—标志 数据格式错误");
                        }
                        else
                        {
                            _DragonTeamSetIconBgList.Add(id);
                        }
                    }
                    return _DragonTeamSetIconBgList;
                }
            }

            /// <summary>
            /// Example: "3;5;7" gives [3, 5, 7]. Each caller gets its own fresh list, so changing
            /// it has no effect on later reads.
            /// </summary>
            public List<int> ltLevelFightType
            {
                get
                {
                    // Not cached; each read allocates a new list. int.Parse throws on any
                    // non-integer entry.
                    if (string.IsNullOrEmpty(level_fight_type))
                    {
                        return null;
                    }
                    List<int> m_ltLevelFightType = new List<int>();
                    string[] arrStr = level_fight_type.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            m_ltLevelFightType.Add(int.Parse(arrStr[i]));
                        }
                    }
                    return m_ltLevelFightType;
                }
            }
            /// <summary>
            /// 变强界面数据解析
            /// </summary>
            public List<BecomeStrongFightType> ltBecomeStrongFightType
            {
                // Example: "1,100,200,5,2,30" gives EGSType 1, text 100, source 200, page function
                // 5, sort 2 and level limit 30. int.Parse throws on any non-number among the six
                // kept fields.
                get
                {
                    if (string.IsNullOrEmpty(m_strBecomeStrongFightType))
                    {
                        return null;
                    }
                    List<BecomeStrongFightType> ltBecomeStrongFightType = new List<BecomeStrongFightType>();
                    string[] arrStr0 = m_strBecomeStrongFightType.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr0 != null)
                    {
                        BecomeStrongFightType aBecomeStrongFightType = null;
                        for (int i = 0; i < arrStr0.Length; i++)
                        {
                            string[] arrStr = arrStr0[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Entries with fewer than six ','-fields are silently dropped. Field
                            // order is type, txt, source, page function, sort, level limit.
                            if (arrStr != null && arrStr.Length >= 6)
                            {
                                aBecomeStrongFightType = new BecomeStrongFightType();
                                // The integer is cast to EGSType without a range check, so a
                                // number outside the enum becomes a value with no named member.
                                aBecomeStrongFightType.m_eGSType = (CRoleInfo.EGSType)int.Parse(arrStr[0]);
                                aBecomeStrongFightType.nTxtId = int.Parse(arrStr[1]);
                                aBecomeStrongFightType.nSourceId = int.Parse(arrStr[2]);
                                aBecomeStrongFightType.nPageFunctionId = int.Parse(arrStr[3]);
                                aBecomeStrongFightType.nSortId = int.Parse(arrStr[4]);
                                aBecomeStrongFightType.TheLimitLevel = int.Parse(arrStr[5]);
                                ltBecomeStrongFightType.Add(aBecomeStrongFightType);
                            }
                        }
                        // Built anew on every read. The null returned after this point is
                        // unreachable, since Split never returns null.
                        return ltBecomeStrongFightType;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Parsed anew on every read. int.Parse throws out of the getter on a non-number in
            /// either of the two kept fields.
            /// </summary>
            public List<FightCompareType> ltFightCompareType
            {
                get
                {
                    if (string.IsNullOrEmpty(fight_value_contrast))
                    {
                        return null;
                    }
                    List<FightCompareType> ltFightCompareType = new List<FightCompareType>();
                    string[] arrStr0 = fight_value_contrast.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr0 != null)
                    {
                        FightCompareType aFightCompareType = null;
                        for (int i = 0; i < arrStr0.Length; i++)
                        {
                            string[] arrStr = arrStr0[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Entries need at least "type,txtId"; shorter ones are skipped and
                            // extra fields are ignored.
                            if (arrStr != null && arrStr.Length >= 2)
                            {
                                aFightCompareType = new FightCompareType();
                                aFightCompareType.m_eGSType = (CRoleInfo.EGSType)int.Parse(arrStr[0]);
                                aFightCompareType.nTxtId = int.Parse(arrStr[1]);
                                ltFightCompareType.Add(aFightCompareType);
                            }
                        }
                        return ltFightCompareType;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Splits recommend_promote_name on ';' into text ids. Like ltLevelFightType, it is
            /// rebuilt on each read and throws on a non-integer entry.
            /// </summary>
            public List<int> ltRecommendName
            {
                get
                {
                    if (string.IsNullOrEmpty(recommend_promote_name))
                    {
                        return null;
                    }
                    List<int> m_ltRecommendPromoteName = new List<int>();
                    string[] arrStr = recommend_promote_name.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            m_ltRecommendPromoteName.Add(int.Parse(arrStr[i]));
                        }
                    }
                    return m_ltRecommendPromoteName;
                }
            }

            /// <summary>
            /// Wraps the int array from ConvertIntArrayProperty in a List&lt;int&gt;, so callers
            /// receive a list and not the converter's array.
            /// </summary>
            public List<int> ArrAcupointChapter
            {
                get
                {
                    if (_arrAcupointChapter == null)
                    {
                        ConvertIntArrayProperty ap = new ConvertIntArrayProperty();
                        Object o;
                        ap.To(strAcupointChapter, out o);
                        // Throws NullReferenceException when the converter yields null, which
                        // happens for a null field. The List copy is built once and then shared,
                        // so callers that modify it change the cache.
                        _arrAcupointChapter = new List<int>((int[])o);
                    }
                    return _arrAcupointChapter;
                }
            }

            /// <summary>
            /// Text ids from strDragon_group_online_prompts, resolved through the TxtData id
            /// converter. The conversion is retried while the converter yields null.
            /// </summary>
            public TxtData[] arrDragonGroupOnlinePromptsTxt
            {
                get
                {
                    if (_arrDragonGroupOnlinePromptsTxt == null)
                    {
                        TxtData.ConvertIdArrayProperty ap = new TxtData.ConvertIdArrayProperty();
                        Object o;
                        ap.To(strDragon_group_online_prompts, out o);
                        _arrDragonGroupOnlinePromptsTxt = (TxtData[])o;
                    }

                    return _arrDragonGroupOnlinePromptsTxt;
                }
            }

            /// <summary>
            /// Example: with "1|3:10,4:0;2|3:5" and nCarrer 1, the first group matches, property 4
            /// is dropped for its zero value, and the list [(3, 10)] is cached under career 1.
            /// </summary>
            public List<CPropertyInfo> GetRecommendSelfPeakAddProperty(int nCarrer)
            {
                // Only careers that were found get cached. An unknown career re-parses the whole
                // string on every call and returns null.
                if (m_dicPeakAddProperty != null && m_dicPeakAddProperty.ContainsKey(nCarrer))
                {
                    return m_dicPeakAddProperty[nCarrer];
                }

                if (string.IsNullOrEmpty(recommend_peatpoint))
                {
                    return null;
                }

                List<CPropertyInfo> lLevelUpAddPropery = null;
                // Format is "career|prop:value,prop:value;career|...". When a career appears
                // twice, the last matching group wins, because each match replaces the list.
                string[] strArr = recommend_peatpoint.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int t = 0; t < strArr.Length; t++)
                {
                    if (strArr[t] == null) { continue; }
                    string[] strArr1 = strArr[t].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strArr1.Length >= 2)
                    {
                        int carrer = 0;
                        // A non-numeric career prefix parses as 0, so such a group matches a
                        // request for career 0.
                        int.TryParse(strArr1[0], out carrer);
                        if (carrer == nCarrer)
                        {
                            string[] strArr2 = strArr1[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            lLevelUpAddPropery = new List<CPropertyInfo>();
                            for (int i = 0; i < strArr2.Length; i++)
                            {
                                string[] strArr3 = strArr2[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (strArr3.Length >= 2)
                                {
                                    int nProIdx = 0;
                                    float fValue = 0;
                                    int.TryParse(strArr3[0], out nProIdx);
                                    float.TryParse(strArr3[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out fValue);
                                    // Zero values, including ones that failed to parse (TryParse
                                    // leaves 0), are dropped, so the list holds only nonzero
                                    // bonuses. float.TryParse uses the invariant culture.
                                    if (fValue != 0)
                                    {
                                        lLevelUpAddPropery.Add(new CPropertyInfo(nProIdx, fValue));
                                    }
                                }
                            }
                        }
                    }
                }
                if (m_dicPeakAddProperty == null)
                {
                    m_dicPeakAddProperty = new Dictionary<int, List<CPropertyInfo>>();
                }
                if (lLevelUpAddPropery != null)
                {
                    // Add cannot collide here: a career already in the dictionary returned early
                    // at the top of the method.
                    m_dicPeakAddProperty.Add(nCarrer, lLevelUpAddPropery);
                }
                // Returns null when no group matched. When a group matched but all its values were
                // zero, an empty list is returned and is also cached for that career.
                return lLevelUpAddPropery;
            }

            /// <summary>
            /// Membership is tested by key, because each value equals its key. Example:
            /// "101,102,101" gives {101:101, 102:102}.
            /// </summary>
            public Dictionary<int, int> DicBattleServerCanUse
            {
                get
                {
                    // The empty check runs on every read and returns null even if a dictionary was
                    // cached earlier.
                    if (string.IsNullOrEmpty(battle_server_can_use))
                    {
                        return null;
                    }
                    if (m_dicbattle_server_can_use == null)
                    {
                        string[] arrItemString = battle_server_can_use.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        m_dicbattle_server_can_use = new Dictionary<int, int>();
                        for (int i = 0; i < arrItemString.Length; i++)
                        {
                            if (arrItemString[i] != null)
                            {
                                // An entry that does not parse goes in under whatever value ToInt
                                // returns for it.
                                int nValue = TryParseDataString.ToInt(arrItemString[i]);
                                // Acts as a set: each id maps to itself, and duplicate ids
                                // collapse into one entry through the indexer.
                                m_dicbattle_server_can_use[nValue] = nValue;
                            }
                        }
                    }

                    return m_dicbattle_server_can_use;
                }
            }

            //确定伤害显示的单位标示
            public List<String> BossBloodColourList
            {
                // Returns the cached list itself, so a caller that edits it changes what every
                // later read sees.
                get
                {
                    if (TempArrBloodColour == null)
                    {
                        // Throws if blood_colour is null. An empty or all-separator field leaves
                        // the cache null, so it is re-split on every read.
                        String[] arrItemString = blood_colour.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (arrItemString != null)
                        {
                            if (arrItemString.Length == 0)
                            {
                                return TempArrBloodColour;
                            }

                            return TempArrBloodColour = new List<String>(arrItemString);
                        }
                    }
                    return TempArrBloodColour;
                }
            }

            public bool IsUseAbLoading
            {
                get
                {
                    // Any value other than 1, including 0 and negatives, means false.
                    return use_ab_loading == 1;
                }
            }

            /// <summary>
            /// Example: "1:2001:30,2:2002:60" maps key 1 to {nID 2001, nValue 30} and key 2 to {nID
            /// 2002, nValue 60}.
            /// </summary>
            public Dictionary<int, IdAndIntValue> DicExtraTime
            {
                get
                {
                    if (m_dicExtraTime == null)
                    {
                        try
                        {
                            // The dictionary is created before parsing, so an exception partway
                            // through leaves a partially filled dictionary cached for good. A null
                            // bag_unlock gives an empty one.
                            m_dicExtraTime = new Dictionary<int, IdAndIntValue>();
                            String[] arrItemString = bag_unlock.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < arrItemString.Length; i++)
                            {
                                String[] arrItemString1 = arrItemString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                // Each entry needs at least "key:id:value" and any fourth part is
                                // ignored. A duplicate key throws in Add, is caught below, and
                                // stops further parsing.
                                if (arrItemString1.Length > 2)
                                {
                                    m_dicExtraTime.Add(int.Parse(arrItemString1[0]), new IdAndIntValue() { nID = int.Parse(arrItemString1[1]), nValue = int.Parse(arrItemString1[2]) });
                                }
                                else
                                {
                                    // A short entry is logged and skipped, and parsing carries on
                                    // with the next entry. An exception, by contrast, ends the
                                    // loop for good.
                                    BLog.E("背包解锁配置错误！！！！！");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            BLog.E("背包解锁配置错误！！！！！" + ex);
                        }
                    }

                    return m_dicExtraTime;
                }
            }

            /// <summary>
            /// Parses push_map as "id:value" pairs joined by ',' into a new list on every read.
            /// Example: "30:5001" gives nID 30 and nValue 5001.
            /// </summary>
            public List<IdAndIntValue> DigTreasureMapList 
            { 
                get
                {
                    if (string.IsNullOrEmpty(push_map))
                    {
                        return null;
                    }
                    List<IdAndIntValue> ltDigTreasureMap = new List<IdAndIntValue>();
                    string[] arrStr = push_map.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        IdAndIntValue aDigTreasureMap = null;
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            string[] arrStr0 = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Split never returns null, so this check always passes. An entry with
                            // fewer than two ':' parts throws IndexOutOfRange out of the getter.
                            if (arrStr0 != null)
                            {
                                aDigTreasureMap = new IdAndIntValue();
                                aDigTreasureMap.nID = int.Parse(arrStr0[0]);
                                aDigTreasureMap.nValue = int.Parse(arrStr0[1]);
                                ltDigTreasureMap.Add(aDigTreasureMap);
                            }
                        }
                        return ltDigTreasureMap;
                    } 
                    return null;
                }
                
            }
            /// <summary>
            /// 灵石融合消耗
            /// </summary>
            public List<IdAndIntValue> SpiritStoneCombineCost
            {
                get
                {
                    if (string.IsNullOrEmpty(spirit_stone_combine_cost))
                    {
                        return null;
                    }
                    List<IdAndIntValue> ltSpirit_Stone_Combine_Cost = new List<IdAndIntValue>();
                    // Format is "id:count,id:count". It is not cached, so each read returns a
                    // fresh list.
                    string[] arrStr = spirit_stone_combine_cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        IdAndIntValue aSpirit_Stone_Combine_Cost = null;
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            string[] arrStr0 = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrStr0 != null)
                            {
                                aSpirit_Stone_Combine_Cost = new IdAndIntValue();
                                // int.Parse throws on a non-number in either part, and the
                                // exception leaves the getter with no list returned.
                                aSpirit_Stone_Combine_Cost.nID = int.Parse(arrStr0[0]);
                                aSpirit_Stone_Combine_Cost.nValue = int.Parse(arrStr0[1]);
                                ltSpirit_Stone_Combine_Cost.Add(aSpirit_Stone_Combine_Cost);
                            }
                        }
                        return ltSpirit_Stone_Combine_Cost;
                    }
                    return null;
                }
            }
            /// <summary>
            /// 灵石融合结果
            /// </summary>
            public List<IdAndIntValue> SpiritStoneCombineResult
            {
                get
                {
                    if (string.IsNullOrEmpty(spirit_stone_combine_result))
                    {
                        return null;
                    }
                    List<IdAndIntValue> ltSpirit_Stone_Combine_Result = new List<IdAndIntValue>();
                    // Same "id:count" format and failure behaviour as the combine cost above.
                    string[] arrStr = spirit_stone_combine_result.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        IdAndIntValue aSpirit_Stone_Combine_Result = null;
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            string[] arrStr0 = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrStr0 != null)
                            {
                                aSpirit_Stone_Combine_Result = new IdAndIntValue();
                                aSpirit_Stone_Combine_Result.nID = int.Parse(arrStr0[0]);
                                aSpirit_Stone_Combine_Result.nValue = int.Parse(arrStr0[1]);
                                ltSpirit_Stone_Combine_Result.Add(aSpirit_Stone_Combine_Result);
                            }
                        }
                        return ltSpirit_Stone_Combine_Result;
                    }
                    return null;
                }
            }
            /// <summary>
            /// 灵石融合消耗增加
            /// </summary>
            public List<IdAndIntValue> SpiritStoneCombineSCost
            {
                get
                {
                    if (string.IsNullOrEmpty(spirit_stone_combine_scost))
                    {
                        return null;
                    }
                    List<IdAndIntValue> ltSpirit_Stone_Combine_SCost = new List<IdAndIntValue>();
                    // Same "id:count" format and failure behaviour as the combine cost above.
                    string[] arrStr = spirit_stone_combine_scost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        IdAndIntValue aSpirit_Stone_Combine_SCost = null;
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            string[] arrStr0 = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrStr0 != null)
                            {
                                aSpirit_Stone_Combine_SCost = new IdAndIntValue();
                                aSpirit_Stone_Combine_SCost.nID = int.Parse(arrStr0[0]);
                                aSpirit_Stone_Combine_SCost.nValue = int.Parse(arrStr0[1]);
                                ltSpirit_Stone_Combine_SCost.Add(aSpirit_Stone_Combine_SCost);
                            }
                        }
                        return ltSpirit_Stone_Combine_SCost;
                    }
                    return null;
                }
            }
            /// <summary>
            /// 雇佣排行充值活动
            /// </summary>
            public Dictionary<int,List<int>> arrEffActivityRankRecharge
            {
                get
                {
                    if (string.IsNullOrEmpty(recharge_special))
                    {
                        return null;
                    }
                    Dictionary<int, List<int>> arrArrTemp = new Dictionary<int, List<int>>();
                    string[] arrStr = recharge_special.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            // This split keeps empty parts, so "5," gives a key 5 with an empty
                            // list, while "5" alone (one part) is skipped. Example: "1,10|20;2,30"
                            // gives {1:[10,20], 2:[30]}.
                            string[] arrStr0 = arrStr[i].Split(",".ToCharArray());
                            // Only the first two ',' parts are read. "1,10,20" maps key 1 to [10]
                            // and ignores 20.
                            if (arrStr0 != null && arrStr0.Length >= 2)
                            {
                                List<int> arrTemp = new List<int>();
                                string[] arrStr1 = arrStr0[1].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (arrStr1 != null && arrStr1.Length >= 1)
                                {
                                    for (int j = 0; j < arrStr1.Length; j++)
                                    {
                                        // int.Parse throws on a non-number between '|' marks,
                                        // which aborts the whole getter.
                                        arrTemp.Add(int.Parse(arrStr1[j]));
                                    }
                                }
                                // A repeated key throws ArgumentException in Add, so each key must
                                // appear once. This is rebuilt on every read.
                                arrArrTemp.Add(int.Parse(arrStr0[0]), arrTemp);
                            }
                        }
                    }
                    return arrArrTemp;
                }
                
            }

            /// <summary>
            /// 雇佣排行消费活动
            /// </summary>
            public Dictionary<int, List<int>> arrEffActivityRankCost
            {
                get
                {
                    if (string.IsNullOrEmpty(consume_special))
                    {
                        return null;
                    }
                    Dictionary<int, List<int>> arrArrTemp = new Dictionary<int, List<int>>();
                    string[] arrStr = consume_special.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrStr != null)
                    {
                        for (int i = 0; i < arrStr.Length; i++)
                        {
                            // Same format as recharge_special: "key,v|v;key,v". Repeated keys
                            // throw.
                            string[] arrStr0 = arrStr[i].Split(",".ToCharArray());
                            // As in arrEffActivityRankRecharge, any third ',' part is ignored and
                            // only the '|' list in the second part is kept.
                            if (arrStr0 != null && arrStr0.Length >= 2)
                            {
                                List<int> arrTemp = new List<int>();
                                string[] arrStr1 = arrStr0[1].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (arrStr1 != null && arrStr1.Length >= 1)
                                {
                                    for (int j = 0; j < arrStr1.Length; j++)
                                    {
                                        arrTemp.Add(int.Parse(arrStr1[j]));
                                    }
                                }
                                arrArrTemp.Add(int.Parse(arrStr0[0]), arrTemp);
                            }
                        }
                    }
                    return arrArrTemp;
                    
                }
            }

            #region Class
            /// <summary>
            /// Minimum and maximum weight of one ':' pair, filled by WeightPairConvertProperty in
            /// that order.
            /// </summary>
            public class WeightPairStruct
            {
                public int m_nMinWeight;

                public int m_nMaxWeight;
            }

            /// <summary>
            /// Quality number with its resolved text. m_strName stays null when the text id is not
            /// in TxtData at conversion time.
            /// </summary>
            public class QualityPairStruct
            {
                public TxtData m_strName;

                public int m_nQuality;
            }

            /// <summary>
            /// Same layout as QualityPairStruct, used as the element type for the spirit stone
            /// quality column.
            /// </summary>
            public class SpiritStoneQualityPairStruct
            {
                public TxtData m_strName;

                public int m_nQuality;
            }

            /// <summary>
            /// One display index with the property ids listed after its ':'. When built by
            /// PropertyShowConvertProperty, arrProperty is never empty, because entries without
            /// properties are skipped.
            /// </summary>
            public class PropertyShow
            {
                public int nShowIdx;
                public int[] arrProperty;
            }

            /// <summary>
            /// nNember holds the count part of an "id:count" entry, and nID holds the id part.
            /// </summary>
            public class RideBook
            {
                public int nID;
                public int nNember;
            }

            /// <summary>
            /// A level band paired with a map. Bands built by arrHuningMaps share their boundaries:
            /// each nCurMinLevel equals the previous band's nCurMaxLevel.
            /// </summary>
            public class HuntingMapList
            {
                /// <summary>
                /// 当前最小等级
                /// </summary>
                public int nCurMinLevel;

                /// <summary>
                /// Upper bound taken from the entry's first number, or the fixed sentinel when this
                /// is the last band.
                /// </summary>
                public int nCurMaxLevel;

                /// <summary>
                /// 当前等级属于地图
                /// </summary>
                public int nCurMapId;
            }

            /// <summary>
            /// Example: "1:100,2:200" gives TitleName {1, 100} and {2, 200}. An empty string gives
            /// an empty array, which the getter caches.
            /// </summary>
            public class TitleNameInfoConverty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    // A non-string input yields null. Entries need "type:txtId"; one with a single
                    // part throws IndexOutOfRange.
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    List<TitleName> ltTitleNameInfo = new List<TitleName>();

                    for (int i = 0; i < arrString.Length; i++)
                    {
                        string[] arrStr1 = arrString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (arrStr1 != null)
                        {
                            TitleName aTitleName = new TitleName();
                            aTitleName.nType = int.Parse(arrStr1[0]);
                            aTitleName.nTxtId = int.Parse(arrStr1[1]);
                            ltTitleNameInfo.Add(aTitleName);
                        }
                    }
                    _Obj = ltTitleNameInfo.ToArray();
                }
            }

            /// <summary>
            /// Value-type entry whose fields fill from "source,txt,weight" in that order.
            /// </summary>
            public struct WorldExplorWord
            {
                public int sourceId, txtId, weight;
            }
            /// <summary>
            /// Converter for arrWorldExplorWord. Groups are split on ';' and the fields inside each
            /// group on ','.
            /// </summary>
            public class ConvertWorldExplorWordProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;

                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = _Val.ToString().Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    List<WorldExplorWord> _li = new List<WorldExplorWord>();
                    for (int i = 0; i < arrString.Length; ++i)
                    {
                        String[] arrString2 = arrString[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries need at least three ','-fields (source, txt, weight); shorter
                        // ones are dropped and extra fields are ignored.
                        if (arrString2 != null && arrString2.Length >= 3)
                        {
                            // All three fields are assigned before the struct is added, which C#
                            // requires for an unassigned struct local.
                            WorldExplorWord _in;
                            _in.sourceId = int.Parse(arrString2[0]);
                            _in.txtId = int.Parse(arrString2[1]);
                            _in.weight = int.Parse(arrString2[2]);
                            _li.Add(_in);
                        }
                    }
                    // Always an array, empty when nothing matched, so the cached getter never
                    // retries after a non-null input.
                    _Obj = _li.ToArray();
                }
            }

            /// <summary>
            /// Example: "3,5,8" gives [3, 5, 8]. A non-integer entry throws from int.Parse, and an
            /// empty string gives an empty list.
            /// </summary>
            public class ConvertIntListProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false) { return; }

                    string[] stringArr = _Val.ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    List<int> intList = new List<int>();
                    for (int i = 0; i < stringArr.Length; i++)
                    {
                        intList.Add(int.Parse(stringArr[i]));
                    }
                    _Obj = intList;
                }
            }

            /// <summary>
            /// Example: "0:10,11:30" gives {0, 10} and {11, 30}. Any ':' parts beyond the second
            /// are ignored.
            /// </summary>
            public class WeightPairConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;

                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // The array is sized from the raw entry count, so an entry with fewer than two
                    // ':' parts leaves a null slot at its index.
                    WeightPairStruct[] arrWeightPair = new WeightPairStruct[arrString.Length];
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        String[] arrString1 = arrString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (arrString1.Length >= 2)
                        {
                            arrWeightPair[i] = new WeightPairStruct();
                            arrWeightPair[i].m_nMinWeight = int.Parse(arrString1[0]);
                            arrWeightPair[i].m_nMaxWeight = int.Parse(arrString1[1]);
                        }
                    }

                    _Obj = arrWeightPair;
                }
            }

            /// <summary>
            /// Example: "1:500" sets quality 1 and looks up text 500. The text id is parsed once
            /// for the ContainsKey check and again for the fetch.
            /// </summary>
            public class QualityPairConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;

                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Malformed entries leave null slots, so the index still matches the entry
                    // position. The name stays null when the text id is missing from TxtData.
                    QualityPairStruct[] arrQuality = new QualityPairStruct[arrString.Length];
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        String[] arrString1 = arrString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (arrString1.Length >= 2)
                        {
                            arrQuality[i] = new QualityPairStruct();
                            arrQuality[i].m_nQuality = int.Parse(arrString1[0]);
                            if (AData<TxtData>.Dict.ContainsKey(int.Parse(arrString1[1])))
                            {
                                arrQuality[i].m_strName = AData<TxtData>.Dict[int.Parse(arrString1[1])];
                            }
                        }
                    }

                    _Obj = arrQuality;
                }
            }

            /// <summary>
            /// Converter for spirit_stone_quality_item. Its logic is the same as
            /// QualityPairConvertProperty's, but it produces SpiritStoneQualityPairStruct elements.
            /// </summary>
            public class SpiritStoneQualityPairConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;

                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Same null-slot and missing-text rules as QualityPairConvertProperty.
                    SpiritStoneQualityPairStruct[] arrSpiritStoneQuality = new SpiritStoneQualityPairStruct[arrString.Length];
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        String[] arrString1 = arrString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (arrString1.Length >= 2)
                        {
                            arrSpiritStoneQuality[i] = new SpiritStoneQualityPairStruct();
                            arrSpiritStoneQuality[i].m_nQuality = int.Parse(arrString1[0]);
                            if (AData<TxtData>.Dict.ContainsKey(int.Parse(arrString1[1])))
                            {
                                arrSpiritStoneQuality[i].m_strName = AData<TxtData>.Dict[int.Parse(arrString1[1])];
                            }
                        }
                    }

                    _Obj = arrSpiritStoneQuality;
                }
            }

            /// <summary>
            /// Used by exp_team_percentage, exp_maxlevel_percentage and tab_para. Example: "1.5,2"
            /// gives {1.5f, 2f}.
            /// </summary>
            public class ArrayFloatConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    string[] arrStr = (_Val as String).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Empty input yields null rather than an empty array, so the caching getters
                    // retry the conversion on every read. float.Parse uses the invariant culture and
                    // throws on bad numbers.
                    if (arrStr.Length == 0)
                    {
                        return;
                    }

                    float[] convertArr = new float[arrStr.Length];

                    for (int i = 0; i < arrStr.Length; i++)
                    {
                        convertArr[i] = float.Parse(arrStr[i], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    _Obj = convertArr;
                }
            }

            /// <summary>
            /// Used by arrFaces. An empty string gives an empty array, which is non-null and
            /// therefore cached.
            /// </summary>
            public class ArrayStringConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    // Only ',' separates entries here; spaces are not trimmed.
                    string[] arrStr = (_Val as String).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    _Obj = arrStr;
                }
            }

            /// <summary>
            /// Example: "1,200,300,400,500" gives nId 1, text 300, icon source 200, small picture
            /// 400 and big picture 500.
            /// </summary>
            public class TeamTargetConvert : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    List<TeamTarget> arrTeamTarget = new List<TeamTarget>();
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        if (arrString[i] == null) { continue; }
                        String[] arrString1 = arrString[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries with fewer than five fields are dropped. Ids not found in
                        // TxtData or SourceData leave the matching reference null.
                        if (arrString1.Length >= 5)
                        {
                            TeamTarget aTeamTarget = new TeamTarget();
                            aTeamTarget.nId = TryParseDataString.ToInt(arrString1[0]);
                            int nSource = TryParseDataString.ToInt(arrString1[1]);
                            int nTxtId = TryParseDataString.ToInt(arrString1[2]);
                            int nSmallPic = TryParseDataString.ToInt(arrString1[3]);
                            int nBigPic = TryParseDataString.ToInt(arrString1[4]);


                            // On a miss TryGetValue sets the out field to null, so an unresolved
                            // id leaves a null reference rather than a stale one.
                            AData<TxtData>.Dict.TryGetValue(nTxtId, out aTeamTarget.aName);
                            AData<SourceData>.Dict.TryGetValue(nSource, out aTeamTarget.aTeamIconBase);
                            AData<SourceData>.Dict.TryGetValue(nSmallPic, out aTeamTarget.aSmallPic);
                            AData<SourceData>.Dict.TryGetValue(nBigPic, out aTeamTarget.aBigPic);
                            arrTeamTarget.Add(aTeamTarget);
                        }
                    }

                    // Returns null instead of an empty array, so GetTeamTarget returns null for
                    // every id and the getter re-parses the field on each call.
                    if (arrTeamTarget.Count > 0)
                    {
                        _Obj = arrTeamTarget.ToArray();
                    }
                }
            }

            /// <summary>
            /// Example: "2,1,700" gives nId 2, nOpen 1 and aDifficultyPic from source 700. The lane
            /// and base lookups use id 0, because those fields are missing.
            /// </summary>
            public class MatchDifficultyConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    List<MatchDifficulty> arrMatchDifficulty = new List<MatchDifficulty>();
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        if (arrString[i] == null) { continue; }
                        // A MatchDifficulty is allocated for every group, but only groups with two
                        // or more fields are added to the result.
                        MatchDifficulty aMatchDifficulty = new MatchDifficulty();
                        String[] arrString1 = arrString[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Id and open flag need two fields; a picture whose field (index 2 to
                        // 4) is missing stays null.
                        if (arrString1.Length >= 2)
                        {
                            aMatchDifficulty.nId = TryParseDataString.ToInt(arrString1[0]);
                            aMatchDifficulty.nOpen = TryParseDataString.ToInt(arrString1[1]);
                            int nSourceId = arrString1.Length > 2 ? TryParseDataString.ToInt(arrString1[2]) : 0;
                            int nSourceId1 = arrString1.Length > 3 ? TryParseDataString.ToInt(arrString1[3]) : 0;
                            int nSourceId2 = arrString1.Length > 4 ? TryParseDataString.ToInt(arrString1[4]) : 0;
                            AData<SourceData>.Dict.TryGetValue(nSourceId, out aMatchDifficulty.aDifficultyPic);
                            AData<SourceData>.Dict.TryGetValue(nSourceId1, out aMatchDifficulty.aDifficultyLanelPic);
                            AData<SourceData>.Dict.TryGetValue(nSourceId2, out aMatchDifficulty.aDifficultyBasePic);
                            arrMatchDifficulty.Add(aMatchDifficulty);
                        }
                    }

                    // An input with no usable group returns null instead of an empty array.
                    if (arrMatchDifficulty.Count > 0)
                    {
                        _Obj = arrMatchDifficulty.ToArray();
                    }
                }
            }

            /// <summary>
            /// Converter for arrCurrenyShow. Groups are split on ';' and the fields inside each
            /// group on ','.
            /// </summary>
            public class CurrencyConvert : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is String == false)
                    {
                        return;
                    }

                    String[] arrString = ((String)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    List<CurrencyShow> arrCurrencyShow = new List<CurrencyShow>();
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        if (arrString[i] == null) { continue; }
                        String[] arrString1 = arrString[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // There is no field-count check, so an entry with a single field throws
                        // IndexOutOfRange. Every field after the first two is collected as a
                        // resource id.
                        CurrencyShow aCurrency = new CurrencyShow();
                        List<int> arrIntItem = new List<int>();
                        aCurrency.nId = TryParseDataString.ToInt(arrString1[0]);
                        aCurrency.aCurrencyTypeNameId = TryParseDataString.ToInt(arrString1[1]);
                        for (int t = 2; t < arrString1.Length; t++)
                        {
                            int nRsourceId = TryParseDataString.ToInt(arrString1[t]);
                            arrIntItem.Add(nRsourceId);
                        }
                        aCurrency.aCurrencyItem = arrIntItem;
                        arrCurrencyShow.Add(aCurrency);
                    }

                    if (arrCurrencyShow.Count > 0)
                    {
                        _Obj = arrCurrencyShow.ToArray();
                    }
                }
            }

            /// <summary>
            /// The array length equals the number of ',' entries, so every entry must yield a value
            /// after its ':'.
            /// </summary>
            public class RelationshipAddRewardConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }

                    string[] arrString = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int[] arrRelationship = new int[arrString.Length];
                    for (int i = 0; i < arrString.Length; i++)
                    {
                        string[] arrStringRelationship = arrString[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Only the part after ':' is kept and the key before it is discarded; the
                        // result follows the entry order. An entry without ':' throws.
                        arrRelationship[i] = int.Parse(arrStringRelationship[1]);

                    }

                    _Obj = arrRelationship;
                }
            }
            
            /// <summary>
            /// Converter for arrPropertyShow. For any string input it yields an array, possibly
            /// empty.
            /// </summary>
            public class PropertyShowConvertProperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }

                    List<PropertyShow> _arrPropertyShow = new List<PropertyShow>();
                    foreach (string i in (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] _strArrayPropertyShow = (i).Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries need exactly one ':'. An index with an empty property list after
                        // it is skipped.
                        if (_strArrayPropertyShow != null && _strArrayPropertyShow.Length == 2)
                        {
                            PropertyShow convertPropertyShow = new PropertyShow();
                            // System.Convert.ToInt32 on a string throws FormatException on
                            // non-digits, which stops the whole conversion.
                            convertPropertyShow.nShowIdx = System.Convert.ToInt32(_strArrayPropertyShow[0]);
                            string[] _strArrayProperty = _strArrayPropertyShow[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (_strArrayProperty == null || _strArrayProperty.Length == 0)
                            {
                                continue;
                            }
                            convertPropertyShow.arrProperty = new int[_strArrayProperty.Length];
                            for (int j = 0; j < _strArrayProperty.Length; j++)
                            {
                                convertPropertyShow.arrProperty[j] = System.Convert.ToInt32(_strArrayProperty[j]);
                            }
                            _arrPropertyShow.Add(convertPropertyShow);
                        }
                    }
                    _Obj = _arrPropertyShow.ToArray();
                }
            }

            /// <summary>
            /// Converter for arrRideBook. Both parts of each entry are parsed with
            /// System.Convert.ToInt32, so a non-numeric part throws.
            /// </summary>
            public class PropertyRidebook : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }

                    List<RideBook> _arrRideBook = new List<RideBook>();
                    foreach (string i in (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] _strArrayRideBook = (i).Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries need exactly "id:count"; anything else is dropped without a
                        // message.
                        if (_strArrayRideBook != null && _strArrayRideBook.Length == 2)
                        {
                            RideBook convertPropertyShow = new RideBook();
                            convertPropertyShow.nID = System.Convert.ToInt32(_strArrayRideBook[0]);
                            convertPropertyShow.nNember = System.Convert.ToInt32(_strArrayRideBook[1]);
                            _arrRideBook.Add(convertPropertyShow);
                        }
                    }
                    _Obj = _arrRideBook.ToArray();
                }
            }

            /// <summary>
            /// Turns "level:value" pairs joined by ',' into SecretaryInfo items with an integer
            /// level and an invariant-culture float value. Example: "10:0.9" gives level 10 and
            /// value 0.9f.
            /// </summary>
            public class SecretaryDiscountInfoConverty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }

                    List<SecretaryInfo> CostDiscount = new List<SecretaryInfo>();
                    foreach (string i in (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] _strCostDiscount = (i).Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (_strCostDiscount != null && _strCostDiscount.Length == 2)
                        {
                            SecretaryInfo nDiscount = new SecretaryInfo();
                            nDiscount.nLevel = System.Convert.ToInt32(_strCostDiscount[0]);
                            nDiscount.nValue = float.Parse(_strCostDiscount[1], System.Globalization.CultureInfo.InvariantCulture);
                            CostDiscount.Add(nDiscount);
                        }
                    }
                    _Obj = CostDiscount.ToArray();
                }
            }

            /// <summary>
            /// Used by both arrActivityDayReward and arrActivityWeekReward, so the two columns
            /// share one entry format.
            /// </summary>
            public class ActivityDayRewardConverty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }

                    List<ActivityReward> _arrActivityDayReward = new List<ActivityReward>();
                    foreach (string i in (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] _strArrayActivityDayReward = (i).Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries need exactly "id:itemId:count"; others are dropped. The week
                        // reward field uses this same converter.
                        if (_strArrayActivityDayReward != null && _strArrayActivityDayReward.Length == 3)
                        {
                            ActivityReward convertDayReward = new ActivityReward();
                            convertDayReward.nId = System.Convert.ToInt32(_strArrayActivityDayReward[0]);
                            convertDayReward.nItemId = System.Convert.ToInt32(_strArrayActivityDayReward[1]);
                            convertDayReward.nItemCount = System.Convert.ToInt32(_strArrayActivityDayReward[2]);
                            _arrActivityDayReward.Add(convertDayReward);
                        }
                    }
                    _Obj = _arrActivityDayReward.ToArray();
                }
            }

            /// <summary>
            /// Example: "5:10,10:20" gives two entries, 5 members with 10 and 10 members with 20.
            /// </summary>
            public class ComvertySmallTeamGloryAddPerecentPropperty : AConvertProperty
            {
                public override void To(object _Val, out object _Obj)
                {
                    _Obj = null;
                    if (_Val is string == false)
                    {
                        return;
                    }
                    string[] arrStr = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    List<SmallTeamGloryAddPercent> arrSmallTeamGloryAddPercent = new List<SmallTeamGloryAddPercent>();
                    for (int i = 0; i < arrStr.Length; i++)
                    {
                        if (arrStr[i] == null) { continue; }
                        SmallTeamGloryAddPercent aTeamTarget = new SmallTeamGloryAddPercent();
                        String[] arrString = arrStr[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Groups with fewer than two ':' parts are dropped, and any parts after
                        // the second are ignored.
                        if (arrString.Length >= 2)
                        {
                            aTeamTarget.nMemberCount = TryParseDataString.ToInt(arrString[0]);
                            aTeamTarget.nPrecentNum = TryParseDataString.ToInt(arrString[1]);
                            arrSmallTeamGloryAddPercent.Add(aTeamTarget);
                        }
                    }

                    // An empty result yields null, not an empty list.
                    if (arrSmallTeamGloryAddPercent.Count > 0)
                    {
                        _Obj = arrSmallTeamGloryAddPercent;
                    }
                }
            }

            #endregion
        }
    }
}
