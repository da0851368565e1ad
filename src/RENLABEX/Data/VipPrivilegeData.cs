/*
 * Maps each row of the vip_privilege table onto a VipPrivilegeData whose fields carry per-level
 * privilege values. Counts, flags, float bonuses and cooldown changes are read directly, while the
 * props_limit, vipbox_level and daily_item_limit columns are turned into id-value lists or an int
 * array by their converter attributes. The class has no logic of its own and only exposes the
 * parsed columns to its callers.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;

	[CSVData("vip_privilege", true)]
	public class VipPrivilegeData : LiteExtra.AData<VipPrivilegeData>
	{
		// 追加功能
		
		[ADataAttribute.ParamProperty("retroactive")]public	int retroactive = 0;
		
		// 追加提示
		
		[ADataAttribute.ParamProperty("retroactive_prompt")]public	string retroactive_prompt;
		
		// 巅峰排名双倍领取
		
		[ADataAttribute.ParamProperty("peakrank_double")]public	int peakrank_double = 0;
		
		// 宗门通缉双倍领取
		
		[ADataAttribute.ParamProperty("thefort_double")]public	int thefort_double = 0;
		
		// 云游次数免费
		
		[ADataAttribute.ParamProperty("yundart_free")]public	int yundart_free = 0;
		
		// 云游免费次数
		
		[ADataAttribute.ParamProperty("yundart_number")]public	int yundart_number = 0;
		
		// 增加科技升级引导次数
		
		[ADataAttribute.ParamProperty("technology_number")]public	int technology_number = 0;
		
		// 增加传承引导次数
		
		[ADataAttribute.ParamProperty("inheritance_number")]public	int inheritance_number = 0;
		
		// 奇遇可免费刷新
		
		[ADataAttribute.ParamProperty("adventure_free")]public	int adventure_free = 0;
		
		// 奇遇更新CD需要帮协助
		
		[ADataAttribute.ParamProperty("adventure_help")]public	int adventure_help = 0;
		
		// 每次奇遇邦协助
		
		[ADataAttribute.ParamProperty("eachadven_forhelp")]public	int eachadven_forhelp = 0;
		
		// 奇遇卡缩短
		
		[ADataAttribute.ParamProperty("redadventure_cd")]public	float redadventure_cd = 0;
		
		// 使用道具增加角色属性
		
		[ADataAttribute.ParamProperty("props_limit")]
		[ConvertIdAndIntValue()]public	List<IdAndIntValue> props_limit = null;
		
		// 背包格子+X
		
		[ADataAttribute.ParamProperty("backpack_grid")]public	int backpack_grid = 0;
		
		// 扩容朋友的数量
		
		[ADataAttribute.ParamProperty("friends_number")]public	int friends_number = 0;
		
		// 每天世界发言次数上限
		
		[ADataAttribute.ParamProperty("worldspeak_number")]public	int worldspeak_number = 0;
		
		// 快速购买古玉不需要弹窗
		
		[ADataAttribute.ParamProperty("guyu_exchange_number")]public	int guyu_exchange_number = 0;
		
		// 私人药铺需要的vip等级
		
		[ADataAttribute.ParamProperty("vipbox_level")]
		[ConvertIntArry()]public	int[] vipbox_level = null;
		
		// 双修功能，双修额外收益
		
		[ADataAttribute.ParamProperty("doubleexp_bonus")]public	float doubleexp_bonus = 0;
		
		// 开启购买道具
		
		[ADataAttribute.ParamProperty("daily_item_limit")]
		[ConvertIdAndIntValue()]public	List<IdAndIntValue> daily_item_limit = null;
		
		// 最大携带伙伴数
		
		[ADataAttribute.ParamProperty("pet_number")]public	int pet_number = 0;
		
		// 坐骑上限
		
		[ADataAttribute.ParamProperty("mount_number")]public	int mount_number = 0;
		
		// 右侧边栏独立功能排列上限
		
		[ADataAttribute.ParamProperty("soldier_number")]public	int soldier_number = 0;
	}
}
