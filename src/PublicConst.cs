/*
 * Shared client constants plus a few mutable statics. They cover asset and resource paths for UI
 * windows, shaders and shadow cameras, stored-setting key strings, Unity layer indices, Animator
 * names, config, item, function and text ids, analytics event names and a coin-type-to-item-id
 * table. Const members are compiled into callers as literals, so a change here needs every caller
 * rebuilt. The static fields, such as the shadow camera pose, the debug and package flags, the
 * resource folder names and CoinTypeDic, are read at run time and can be reassigned.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 公共数据
/// </summary>
public class PublicConst
{
	//贴图艺术字体
	public const string FONT_REBUILD = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FontRebuildCallBackWindow/ui_FontRebuildCallBackWindow.prefab";
		

	//游戏日志台
	public const string RESOURCE_GAME_LOG_CONSOLE = "Tools/LogConsole";
	//游戏日志框
	public const string RESOURCE_GAME_LOG_CONSOLE_ENTRY = "tools/LogConsoleEntry";
	//游戏logo
	public const string RESOURCE_GAME_LOGO = "Logo/UiRoot_Logo";
	
	/// <summary>
	/// These resource paths carry no Assets/ prefix and no extension, unlike the full prefab paths
	/// used for UI windows further down.
	/// </summary>
	public const string SOURCE_SHADOW_CAMERA = "Shadow/ShadowCamera";
	public const string SOURCE_SHADOW_CAMERA_OTHER = "Shadow/OtherShadowCamera";
	/// <summary>
	/// Unlike the two camera paths above, this names a shader in the Group/Name form Unity shader
	/// names use.
	/// </summary>
	public const string SOURCE_SHADOW_RENDERER_SHADER = "RENLABEX/ShadowRenderer";
	
	// 屏幕分辨率适应
	public const string STR_ADAPTAION = "AdaptationScreen";
    //默认画质类型
    public const string STR_DEFAULT_GRAPHICSTYPE = "DefaultGraphicsType";
    
    /// <summary>
    /// Sentinel for an unset position coordinate; compare against it rather than zero, since zero
    /// is an ordinary position.
    /// </summary>
    public const float FLOAT_INVALID_POS_VALUE = -99999.0f;

    /// <summary>
    /// Default pose of the shadow-map camera as a position and Euler rotation in degrees; being
    /// static rather than const, the values can be changed at run time and every later reader sees
    /// the change.
    /// </summary>
    public static float SHADOWMAP_CANMERA_POSITION_X = -3.411251f;
    public static float SHADOWMAP_CANMERA_POSITION_Y = 9.175212f;
    public static float SHADOWMAP_CANMERA_POSITION_Z = -3.02174f;
    public static float SHADOWMAP_CANMERA_ROTATION_X = 56.28196f;
    public static float SHADOWMAP_CANMERA_ROTATION_Y = 83.00575f;
    public static float SHADOWMAP_CANMERA_ROTATION_Z = 341.9806f;

    #region 枚举
    /// <summary>
    /// Values are Unity layer indices, not bit masks; build a mask with 1 &lt;&lt; (int)layer, so
    /// Layer_Player (10) gives 1024. Indices 3, 6, 7, 24 to 26 and 31 have no member here, and 0,
    /// 1, 2, 4 and 5 line up with Unity's built-in layers.
    /// </summary>
    public enum E_Layer
	{
		Layer_Default					= 0,
		Layer_TransparentFX	            = 1,
		Layer_IgnoreRayCast				= 2,
		Layer_Water						= 4,
		Layer_UI						= 5,
		Layer_Road						= 8,
		Layer_Block						= 9,
		Layer_Player					= 10,
		Layer_Touch					    = 11,
		Layer_3dTo2dModel				= 12,
		Layer_Road_Building				= 13,
		Layer_Player_Addition			= 14,
		Layer_Movie				    	= 15,
		Layer_Player_RealtimeShdow	    = 16,
		Layer_Player_SlicShdow		    = 17,
		Layer_UnVisible			   	    = 18,
		Layer_ARkitScene                = 19,
		Layer_3DUI						= 20,
		Layer_2DUiHigh					= 21,
		Layer_3DUiHigh					= 22,

		Layer_2DUiTop					= 23,


		/// <summary>
		/// The last four members jump to 27 to 30, near the top of Unity's 32-layer range.
		/// </summary>
		Layer_AR =27,
		//掉落物
		Layer_Drop =28,
		//道具
		Layer_Prop =29,
		//场景
		Layer_Scene =30,
	}
    /// <summary>
    /// InSitu is pinned to 0, so Straight and Parabola take 1 and 2 by auto-increment; inserting a
    /// member between them shifts every later value.
    /// </summary>
    public enum EBirthType
	{
		InSitu = 0,//原地
		Straight,//直线
		Parabola,//抛物
	}

	/// <summary>
	/// TEST is 0, so a field of this type left at its default reads as TEST.
	/// </summary>
	public enum E_PACKAGE_TYPE
	{
		TEST = 0,
		PUBLISH = 1,

	}
 
    #endregion

    /// <summary>
    /// Year, month and day are stored under three separate keys, and MarkeTipsDayNum holds a day
    /// count of 7.
    /// </summary>
    public const string STR_MarkeTipsKeepYear = "MarkeTipsKeepYear";
    public const string STR_MarkeTipsKeepMonth = "MarkeTipsKeepMonth";
    public const string STR_MarkeTipsKeepDay = "MarkeTipsKeepDay";
    public const int MarkeTipsDayNum = 7;


    // 屏幕画质
    public const string STR_ChangeGraphicsType = "ChangeGraphicsType";

    public const int GAME_CONFI_DATA_ID = 88000001;

    /// <summary>
    /// Static and true by default, so debug behaviour stays on unless something assigns false at
    /// run time.
    /// </summary>
    public static bool DEBUG_ENABLE = true;

    /// <summary>
    /// Defaults to TEST and, like DEBUG_ENABLE, is a reassignable static rather than a const.
    /// </summary>
    public static PublicConst.E_PACKAGE_TYPE PACKAGE_TYPE = PublicConst.E_PACKAGE_TYPE.TEST;

    /// <summary>
    /// Plain integer distances with no unit stated; Follow_CancelDistance is 2 more than
    /// Instance_CheckDistance.
    /// </summary>
    public const int Instance_CheckDistance = 15;

    public const int Follow_CancelDistance = 17;

    public const int COLLIDER_HEIGHT = 10;

    /// <summary>
    /// Folder names are static strings, not const, so they are read at run time and can be
    /// reassigned.
    /// </summary>
    public static string DIR_RES_CLIENTOBJECT = "ClientObjectResources";
    public static string DIR_RES_ARTRESOURCE = "ArtResources";
    public static string DIR_RES_NGUI_RESOURCE = "NguiResources";

    /// <summary>
    /// 公会常用表ID
    /// </summary>
    public const int UNION_CONST_DATA_ID = 75000123;

    /// <summary>
    /// 公会战配置表id
    /// </summary>
    public const int UNIONWAR_CONFIG_DATA_ID = 75000123;

    /// <summary>
    /// 多人本配置表id
    /// </summary>
    public const int DRAGONVEIN_WAR_CONFIG_DATA_ID = 65000001;

	/// <summary>
	/// Level threshold tied to the pre-delete role prompt text ids in ClientNoticeRENLABEX.
	/// </summary>
	public const int PRE_DEL_ROLE_LEVEL = 20;

    /// <summary>
    /// NetWorkGoodTime (200) is below NetWorkNormalTime (400); no unit is stated here, and any
    /// banding by these two thresholds is done where they are compared.
    /// </summary>
    public const int NetWorkNormalTime = 400;

    public const int NetWorkGoodTime = 200;

    #region 界面资源定义

    /// <summary>
    /// The loading window has two strings: this full asset path with the Assets/ prefix and .prefab
    /// extension, and a short resource path on the next line without either, so the two are not
    /// interchangeable.
    /// </summary>
    public const string STR_UiLoadingPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_loadingwindow/ui_loadingwindow.prefab";
	public const string STR_UiLoadingPathResource = "UI/UiLoading/ui_loadingwindow";
	/// <summary>
	/// Window prefab paths are plain strings, so moving or renaming a prefab in the project needs
	/// the matching string changed here; nothing checks them at compile time.
	/// </summary>
	public const string STR_UiSelectRoleWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectrolewindow/ui_selectrolewindow_new.prefab";
    public const string STR_UiCreateRoleWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/ui_NewCreatRoleWindow.prefab"; 
    public const string STR_UiLoginWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_loginwindow/ui_logingwindow.prefab";
    public const string STR_UiWaitingPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WaitingWindow/ui_WaitingWindow.prefab";
    public const string STR_UiMaskingWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MaskingWindow/ui_MaskingWindow.prefab";


    // Shader
    public const string STR_ShaderMELRATRA = "Assets/Source_Common/package_melratra/shaderlist.prefab";
	/// <summary>
	/// Two shader list prefabs taken from two different asset packages.
	/// </summary>
	public const string STR_ShaderStandard = "Assets/Source_Common/package_standard_assets/shaderlist.prefab";
    #endregion

    #region AI 行为样式
    /// <summary>
    /// Animator parameter names must match the controller exactly, including case, because Animator
    /// lookups by name are case-sensitive; these three start with a capital, while the state names
    /// below are lower case.
    /// </summary>
    public const string STR_ANIMATOR_SPEED = "Speed";
	public const string STR_ANIMATOR_HP = "HP";
    public const string STR_ANIMATOR_SKILLFINISH = "SkillFinish";

    /// <summary>
    /// born and stand also appear in the organ and pet groups below with the same strings, so each
    /// group can change its own name without touching the others.
    /// </summary>
    public const string STR_ANIMATOR_BIRTH = "born";
	public const string STR_ANIMATOR_STATIC = "unawake";
	public const string STR_ANIMATOR_AWAKE = "awake";
	public const string STR_ANIMATOR_STAND = "stand";
	public const string STR_ANIMATOR_RUN = "run";
	public const string STR_ANIMATOR_DEAD = "death";
    public const string STR_ANIMATOR_ATTACK = "attack";
    public const string STR_ANIMATOR_YANWU = "yanwu";

    //anim
    public const string STR_ANIMATOR_ORGAN_STAND = "stand";
    /// <summary>
    /// Organ names pair each state with a to-prefixed name: stand with tostand, work with towork.
    /// </summary>
    public const string STR_ANIMATOR_ORGAN_TOSTAND = "tostand";
    public const string STR_ANIMATOR_ORGAN_WORK = "work";
    public const string STR_ANIMATOR_ORGAN_TOWORK = "towork";

    //pet
    public const string STR_ANIMATOR_PETBORN = "born";
    /// <summary>
    /// Pet idle names are capitalised with a two-digit suffix, unlike the lower-case stand above;
    /// PETIDLE2 maps to Stand01 and PETIDLE3 to Stand02.
    /// </summary>
    public const string STR_ANIMATOR_PETIDLE2 = "Stand01";
    public const string STR_ANIMATOR_PETIDLE3 = "Stand02";
    #endregion

    #region CharacterSelect

    /// <summary>
    /// Keys for the last loaded server, the recent server list and the last selected role; the
    /// stored data sits under the string value, so changing a value loses whatever was saved under
    /// the old one.
    /// </summary>
    public const string STR_Last_Loaded_SERVER = "lastLoadedSvrId";

	public const string STR_LAST_RECENTLTYSERVERLIST = "recentlyServerList";

	public const string STR_Laskt_Select_RoleID = "Laskt_Select_RoleID";

	#endregion

    #region 语言定义
    /// <summary>
    /// As with the other keys here, the string value is what gets stored, and for the chat
    /// sub-channel key that value differs from its constant name.
    /// </summary>
    public const string STR_Cur_Language_ID = "Cur_Language_ID";

    //聊天分频道
    public const string STR_Cur_Sub_Language_Channel = "Cur_Language_Chat_Sub_Channel";

    #endregion


	//shader变量
	public const string STR_SHADER_VARIABLE_ALBEDO = "_Flash";

	//低内存设备界线
	public const int PERFORMANCE_LINE_LOW_MEMORY = 768;
	//质量最低
	public const string QUALITY_LEVEL_NAME_LOW = "low";
	//质量最高
	public const string QUALITY_LEVEL_NAME_HIGH = "high";

	// SD卡无效标志
	public const bool SDCARD_INVALID = false;
	//标准速度值
	public const float FLOAT_STANDARD_SPEED = 4f;

	//使用传送道具ID
	public const int ID_PORTAL_ITEM = 50000021;
	//银票道具ID
	public const int ID_SILVER_ITEM = 50000001;
	//元宝道具ID
	public const int ID_COIN_ITEM = 50000002;
	// 活力ID
	public const int ID_VITALITY_ITEM = 50000010;
	// 修为ID
	public const int ID_ARMESSENCE_ITEM = 50980000;
	// 穴点ID
	public const int ID_ACUPOINT_ITEM = 50001624;
	// 公会商店货币ID
	public const int ID_UnionExchange_ITEM = 50000207;
	// 公会个人战龙功分ID
	public const int ID_NewUnionWarPersonal_ITEM =50001956;
	// 公会内战龙晶货币ID
	public const int ID_NewUnionWarInside_ITEM =50001809;
    //组队邀请冷却
    public const int TeamInvitePlayerCD = 10000;

    //强化成功特效时间：快速
    public const float APPRAISAL_EFFECT_TIME_SUCCEED_FAST = 0.3f;
    //强化失败特效时间：
    public const float APPRAISAL_EFFECT_TIME_FAIL = 1.0f;
    //强化成功特效时间：慢速
    public const float APPRAISAL_EFFECT_TIME_SUCCEED_SLOW = 1.0f;

    public const int REFINING_BEGIN_QUALITY = 2;

	public const int UNION_MAP_ID = 32000011;

    //layerMark TAG
    public const string TAG_LAYER_MARK = "LayerMark";

	public const string TMP_USE_RIDE = "LUOTUO";

	//峰值等级换算常量
	public const int PEAK_LEVEL_BASE = 1000000;
	/// <summary>
	/// Peak-level conversion uses two separate constants, a base of 1000000 and a plain base of 60.
	/// </summary>
	public const int PEAK_LEVEL_BASE_PLAIN = 60;

    #region 打开功能方式
    //登录周礼包
    public const int const_OnLineGiftFuncId = 79000081;
    //八日登录礼包
    public const int const_EightDayGiftFuncId = 79000082;
    //自动使用道具设置
    public const int const_QuickUseSettingFuncId = 79000083;
    //技能改造界面
    public const int const_SkillArmsFuncId = 79000091;
    //我的队伍信息
    public const int const_MyDragonTeam = 79000092;
    /// <summary>
    /// Function ids are bare integers, so renaming a constant is harmless while changing a number
    /// points the feature at a different entry.
    /// </summary>
    public const int const_BuyBackInfo = 79000104;

    //新峰值排行榜最大取排行数量
    public const int PEAK_RANK_COUNT = 100;
    //问卷调查按钮
    public const int QuestionnaireFunctionId = 79000106;
    public const int DailyChargeFunctionId = 79000153;

    //烟花祭 
    public const int FireworkCelebrationId = 79000218;

    //藏宝地图
    public const int TreasureMapFunctionId = 79000227;

    //砸蛋
    public const int SmashEggFunctionId = 79000231;
    //转盘
    public const int PropWheelFunctionId = 79000248;

    public const int ParkOurFunctionId =79000270;
    public const int GeneralActivityFunctionId = 79000274;
    public const int BigGeneralActivityFunctionId = 79000275;

    //许愿墙
    public const int ConfessionWallFunctionId = 79000276;
   
    #endregion

    #region 复杂PlayerSetting Rank
    //峰值排行榜页签第一次打开记录的数据集
    public const string PEAK_RANK_FIRST_PLAYERSETTING_STR = "RankFuncStateFirstTime";
    #endregion

    #region 复杂PlayerSetting Function
    public const string PEAK_FUNCTION_FIRST_PLAYERSETTING_STR = "";
    #endregion

    #region 仿古器物鉴定
    /// <summary>
    /// Text ids for the real and fake results of antique appraisal.
    /// </summary>
    public const int AntiqueRealText = 90098352;
    public const int AntiqueFakeText = 90098353;
    #endregion
    #region 跨服战
    public const int BattleServerBlockText = 90099269;
    #endregion

    //mycard首冲
    public const int const_firstrechargeFuncId = 79000119;
    public const int const_secondrechargeFuncId = 79000214; 

    #region 创建角色所用到的界面加载
    /// <summary>
    /// Role creation loads avatar models in batches of 1, and the delay time is 5000 with no unit
    /// given here.
    /// </summary>
    public const int DELAY_LOAD_AVATAR_MODEL_BATCH = 1;
    public const int DELAY_LOAD_AVATAR_TIME = 5000;
    #endregion

    //特权月卡ID
    public const int InvertMonthCardId = 96000201;
    public const int DragonMonthCardId = 96000202;
    public const int FreeMonthCardId = 96000200;
    //成长基金
    public const int GrowFundId = 96000210;
    //倒计时刷新间隔
    public const float CommonTimeCountDownInterval = 0.2f;
    //每日特惠
    public const int DailyBuy_1 = 96000220;
    public const int DailyBuy_2 = 96000221;
    public const int DailyBuy_3 = 96000222;
    public const int DailyOneKeyBuy = 96000204;

	//灵兽的技能上限
	public const int PetSkillMaxNum = 6;
    //首充配仙玉图标
    public const int FirstChargeConfigid = 88000274;
    public const int SecondChargeConfigid = 88000281;

    public const int ThirdChargeConfigid = 88000283;

	//公会锚点数量最大值
	public const int UNION_ANCHOR_COUNT_MAX = 3;
	//分配到语音的appId
	public const string VOICE_APP_ID = "YOUR_VOICE_APP_ID";
	//分配到语音的appkey
	public const string VOICE_APP_KEY = "YOUR_VOICE_APP_KEY";
	public const string VOICE_APP_KEY2 = "YOUR_VOICE_PRIVATE_KEY";
	//语音服务器地址
	public const string VOICE_APP_SERVERINFO = "udp://kr.voice.gcloudcs.com:8700";

    #region 幸运转盘CD
	//幸运转盘CD结束刷新幸运转盘按钮
	public const int LuckWheelFuncId =79000140;
    public const int SuperVipFuncId=79000144;
    //注册过程菜单表累计开服等天数菜单ID
    public const int ServerOpenMenuID=79000186;
    //注册过程菜单表常规循环菜单ID
    public const int RegularOperateMenuID=79000132;
    #endregion
    #region 注册过程菜单表合服活动菜单ID
    public const int ServerMergeMenuID=79000212;
    #endregion
   
    #region 开服活动账户商店购买ID基值
    /// <summary>
    /// Each base is ten times the next: 10000000 for account shop purchases, 1000000 for unlimited
    /// exchange and 100000 for limited exchange.
    /// </summary>
    public const int OperateWorldBuyBase=10000000;
    #endregion
    #region 无限兑换ID基值
    public const int OperateUnlimitExchangeBase=1000000;
   
    #endregion
    #region 限时兑换ID基值
    public const int OperateLimitExchangeBase=100000;
   
    #endregion
    
    public const int JewelPetQuality=7;
    public const int SkillOrder=10001;
    public const int  star_watching_levelBase=42050001;
    public const int star_watching_StarlevelBase=42040000;
    //巅峰战令排名综合排行菜单id
    public const int ActivityRank=79000278;

    //-----------
    public const int txt_id_1 = 90099241;
    /// <summary>
    /// Text ids run in one consecutive block from 90099241 to 90099260: seven numbered ids, then
    /// Monday to Sunday, weekends, then new, limit, command, time and now-open; txt_id_allTime sits
    /// outside the block.
    /// </summary>
    public const int txt_id_2 = 90099242;
    public const int txt_id_3 = 90099243;
    public const int txt_id_4 = 90099244;
    public const int txt_id_5 = 90099245;
    public const int txt_id_6 = 90099246;
    public const int txt_id_7 = 90099247;
    /// <summary>
    /// Weekday ids are consecutive from Monday (90099248) to Sunday (90099254), so a day index d
    /// counted from 0 for Monday maps to 90099248 + d, for example Thursday at index 3 gives
    /// 90099251.
    /// </summary>
    public const int txt_id_Monday = 90099248;
    public const int txt_id_Tuesday = 90099249;
    public const int txt_id_Wenesday = 90099250;
    public const int txt_id_Thursday = 90099251;
    public const int txt_id_Friday = 90099252;
    public const int txt_id_Saterdaty = 90099253;
    public const int txt_id_Sunday = 90099254;
    public const int txt_id_Weekends = 90099255;
    public const int txt_id_new = 90099256;
    public const int txt_id_Limit = 90099257;
    public const int txt_id_Commmond = 90099258;
    public const int txt_id_Time = 90099259; //按指定时间正点刷新
    public const int txt_id_nowOpen = 90099260; //开服时间+N小时
    public const int txt_id_allTime = 90100075; //全时段
    //--------

    //开启组队最高人数
    public const int TEAM_MEMBER_MAX_COUNT = 5;

    public const int FIRST_GUIDE_VOICE_LEVEL = 23;

	//GCD额外增加的打点
	public const string STR_AHEAD_DOWNLOAD = "renlabex_aheaddownload";
	/// <summary>
	/// Full asset paths to the shared currency item and money model prefabs.
	/// </summary>
	public const string STR_COMMONITEM_PATH= "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab";
	public const string STR_COMMONCURRENCY_PATH= "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

	//幸运转盘消耗物品
	public const int LuckWheelCostID = 50001329;
	//邀请码分享图片名
	public const string SharePicName = "SharedInvitePic.jpg";

	//聊天解密密钥
	public const string CHATKEY = "YOUR_CHAT_KEY";
	//聊天解密密钥
	public const string CHATKEYPROP = "YOUR_CHAT_KEY_PROP";

	#region 上报点常量
	// 26-0#自定义#资源丢失#资源丢失
	public const string CUSTOM_LOSS 	= "custom_loss";
	// 26-1#自定义#货币变化#货币变化
	public const string CUSTOM_MONEY_CHANGE 	= "custom_money_change";
	// 26-2#自定义#充值检测#充值检测
	public const string CUSTOM_RECHARGE_CHECK 	= "custom_recharge_check";
	// 26-3#自定义#社交#社交
	public const string CUSTOM_SOCIAL			= "custom_social";
	// 26-4#自定义#活动#活动
	public const string CUSTOM_ACTIVE 			= "custom_active";
	// 登陆 - 第一次启动游戏
	public const string LAUNCHGAME_NEW_FIRSTTIME = "launchgame_new_firsttime";
	// 完成登录 - 新用户 - 第一次
	public const string FINISHLOGIN_NEW_TELTATIX_BRINOVO_FIRSTTIME = "finishlogin_new_teltatix_brinovo_firsttime";
	// 角色创建完成
	public const string ROLE_CREATE_END = "role_create_end";
	// 剧情- 开始
	public const string STORY_LAUNCH_BEGIN = "story_launch_begin";
	// 剧情 - 完成
	public const string STORY_LAUNCH_END = "story_launch_end";
	// 开始下载资源
	public const string RESOURCE_DOWNLOAD_BEGIN = "resource_download_begin";
	// 下载资源 - 30%
	public const string RESOURCE_DOWNLOAD_30PER = "resource_download_30per";
	// 下载资源 - 60%
	public const string RESOURCE_DOWNLOAD_60PER = "resource_download_60per";
	// 完成下载资源
	public const string RESOURCE_DOWNLOAD_END = "resource_download_end";
	// 开始更新资源
	public const string RESOURCE_UPDATE_BEGIN = "resource_update_begin";
	// 更新资源 - 30%
	public const string RESOURCE_UPDATE_30PER = "resource_update_30per";
	// 更新资源 - 60%
	public const string RESOURCE_UPDATE_60PER = "resource_update_60per";
	// 完成更新资源
	public const string RESOURCE_UPDATE_END = "resource_update_end";
	// 解压资源完成
	public const string RESOURCE_INSTALL_END = "resource_install_end";
	// 仙玉获得
	public const string DIAMOND_GET = "diamond_get";
	// 仙玉消耗
	public const string DIAMOND_COST = "diamond_cost";
	// 金钱获得
	public const string GOLD_GET = "gold_get";
	// 金钱消耗
	public const string GOLD_COST = "gold_cost";
	// 福利领取
	public const string BENEFIT = "benefit";
	// vip开启
	public const string VIP_LEVEL = "vip_level";
	// 检查首冲
	public const string CHECK_FIRST_RECHARGE = "check_first_recharge";
	// 检查活动
	public const string CHECK_ACTIVITY = "check_activity";
	// 检查vip
	public const string CHECK_VIP = "check_vip";
	// 检测充值
	public const string CHECK_RECHARGE = "check_recharge";
	// 检查超值礼包
	public const string CHECK_SUPER_PACK = "check_super_pack";
	// 检查福利
	public const string CHECK_BENEFIT = "check_benefit";
	// 检查转盘
	public const string CHECK_WHEEL = "check_wheel";
	// 检查累充
	public const string CHECK_ALL_RECHARGE = "check_all_recharge";
	// 打开聊天
	public const string OPEN_CHAT = "open_chat";
	// 发送消息
	public const string SEND_MSG = "send_msg";
	// 创建公会
	public const string CREATE_CLAN = "create_clan";
	// 寻找伙伴
	public const string SEEK_PARTNER = "seek_partner";
	// 检查竞技场
	public const string CHECK_ARENA = "check_arena";
	// 检查每日
	public const string CHECK_DAILY = "check_daily";
	// 检查商店
	public const string CHECK_STORE = "check_store";
	// 检查寻宝
	public const string CHECK_TREASURE = "check_treasure";
	// 检查排行
	public const string CHECK_RANK = "check_rank";
	// 检查联赛
	public const string CHECK_LEAGUE = "check_league";
	// 检查龙脉
	public const string CHECK_DRAGON_VEIN = "check_dragon_vein";
	// 检查公会任务
	public const string CHECK_CLAN_MISSION = "check_clan_mission";
	// 检查仙山
	public const string CHECK_TEMPLE = "check_temple";
	#endregion

    /// <summary>
    /// 货币类型KEY，VALUE对应物品ID
    /// </summary>
    public static KeyValuePair<E_CoinType, int>[] CoinTypeDic = new KeyValuePair<E_CoinType,int>[]{
        new KeyValuePair<E_CoinType, int>(E_CoinType.Gold, 50000002), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Honor, 50000006), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Jade, 50000003), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Medal, 50000005), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Physical, 50000023), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Prestige, 50000007), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Silver, 50000001), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Vitality, 50000010), 
        new KeyValuePair<E_CoinType, int>(E_CoinType.Contribution, 50000008),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Talent, 50000009),
        new KeyValuePair<E_CoinType, int>(E_CoinType.UnionMoney, 50000024),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Energy, 50000084),
        new KeyValuePair<E_CoinType, int>(E_CoinType.NoBindGold, 50000032) ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.PetLowDrawACardItem, 50844022) ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.PetHighDrawACardItem, 50844023),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_1, 50000011)  ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_2, 50000012),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_3, 50000013)  ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_4, 50000014),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_5, 50000015)  ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_6, 50000016),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_7, 50000017)  ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_8, 50000018),
        new KeyValuePair<E_CoinType, int>(E_CoinType.Profession_9, 50000019)  ,
        new KeyValuePair<E_CoinType, int>(E_CoinType.FengShuiExp, 50000035),
		new KeyValuePair<E_CoinType, int>(E_CoinType.LuckWheelCurrency, 50000078),
		new KeyValuePair<E_CoinType, int>(E_CoinType.SkillArmEssence, 50980000),
        new KeyValuePair<E_CoinType, int>(E_CoinType.UNION_DKP, 50000206),
        new KeyValuePair<E_CoinType, int>(E_CoinType.AcupointCurrency, 50001624),
        new KeyValuePair<E_CoinType, int>(E_CoinType.AmuletEquipEnergy, 50001671),
        new KeyValuePair<E_CoinType, int>(E_CoinType.UnionExchange, 50000207),//公会商店抗魔之盾
        new KeyValuePair<E_CoinType, int>(E_CoinType.NewUnionWarInsideCurrency, 50001809),// 公会战公会内战龙晶
		new KeyValuePair<E_CoinType, int>(E_CoinType.NewUnionWarOutsideCurrency, 50001810),// 公会战公会外战龙晶
		new KeyValuePair<E_CoinType, int>(E_CoinType.NewUnionWarPersonalCurrency, 50001956),// 公会战个人战龙贡分
		new KeyValuePair<E_CoinType, int>(E_CoinType.NewUnionWarTeamExp, 50001957),// 公会战队伍经验
		new KeyValuePair<E_CoinType, int>(E_CoinType.SelectWheelCoin, 50110065),// 节日转盘货币
        new KeyValuePair<E_CoinType, int>(E_CoinType.SoulFeatherCoin, 50941097) ,//魂羽
        new KeyValuePair<E_CoinType, int>(E_CoinType.TombOrder, 50002514),    //筹令

    };
}
