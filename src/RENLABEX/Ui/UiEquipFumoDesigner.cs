/*
 * Holds serialized references to the widgets of an enchant window, split into a right-hand panel
 * (help button, target equipment icon and quality frame, enchant stone cost, current and possible
 * property lists, currency cost and the Fumobtn button) and a left-hand equipment list with two
 * effect panels. Every field is private and marked SerializeField, so Unity fills it from the
 * prefab on deserialization and it stays null if the prefab leaves that slot unassigned.
 */
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// UiEquipFumoDesigner
// 自动属性
// Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_RoleInfo_EnchantWindow.prefab

namespace RENLABEX.Ui
{
	// 自动生成的类，用于界面元素引用
	// Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_RoleInfo_EnchantWindow.prefab
	public partial class UiEquipFumoDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// 右侧页面
		/// </summary>
		[Header( "右侧页面" )]
		[SerializeField, Tooltip( "帮助" )]
		private GameObject HelpBtn = null;
		[SerializeField, Tooltip( "目标装备图标" )]
		private RenlabexUISprite equipIcon = null;
		[SerializeField, Tooltip( "目标装备品质框" )]
		private RenlabexUISprite equipQuality = null;
		[SerializeField, Tooltip( "附魔石可点击物体" )]
		private GameObject CostClickObj = null;
		/// <summary>
		/// Typed as plain UISprite, unlike the RenlabexUISprite fields around it, so only UISprite
		/// members are reachable through it.
		/// </summary>
		[SerializeField, Tooltip( "附魔石Icon" )]
		private UISprite CostIcon = null;
		[SerializeField, Tooltip( "附魔石数量" )]
		private UILabel CostNum = null;
		[SerializeField, Tooltip( "附魔石品质框" )]
		private RenlabexUISprite CostQuality = null;
		[SerializeField, Tooltip( "附魔石加号" )]
		private GameObject CostPlusObj = null;
		/// <summary>
		/// The current and possible property lists are each built from a UITable, an empty-tip
		/// object and a UIScrollView.
		/// </summary>
		[SerializeField, Tooltip( "当前属性table" )]
		private UITable OwnPropertyTable = null;
		[SerializeField, Tooltip( "当前属性空节点" )]
		private GameObject OwnEmptyPropTip = null;
		[SerializeField, Tooltip( "当前属性滚动条" )]
		private UIScrollView OwnPropertyScrollView = null;
		[SerializeField, Tooltip( "可能属性空节点" )]
		private GameObject EmptyPropTip = null;
		[SerializeField, Tooltip( "可能属性的根节点" )]
		private GameObject MaybeRoot = null;
		[SerializeField, Tooltip( "可能出现的属性table" )]
		private UITable MaybePropertyTable = null;
		[SerializeField, Tooltip( "可能出现的属性滚动条" )]
		private UIScrollView MaybePropertyScrollView = null;
		/// <summary>
		/// Root of the currency cost block, kept apart from the enchant stone cost above.
		/// </summary>
		[SerializeField, Tooltip( "消耗根节点" )]
		private GameObject MoneyRoot = null;
		[SerializeField, Tooltip( "消耗icon" )]
		private RenlabexUISprite moneyIcon = null;
		[SerializeField, Tooltip( "消耗数量" )]
		private UILabel moneyNum = null;
		[SerializeField, Tooltip( "附魔按钮" )]
		private GameObject Fumobtn = null;
		/// <summary>
		/// 左侧侧装备列表
		/// </summary>
		[Header( "左侧侧装备列表" )]
		[SerializeField, Tooltip( "左侧装备列表GCDListControl" )]
		private RENLABEXListControl equipListControl = null;
		[SerializeField, Tooltip( "左侧装备列表滚动区域" )]
		private UIScrollView equipListScroll = null;
		[SerializeField, Tooltip( "左侧装备空节点" )]
		private GameObject EquipEmpty = null;
		/// <summary>
		/// One effect panel sits on the equipment and the other is for property changes.
		/// </summary>
		[SerializeField, Tooltip( "装备上的特效" )]
		private UiEffectLoadPanel EquipEffect = null;
		[SerializeField, Tooltip( "属性变化的特效" )]
		private UiEffectLoadPanel SavePropEffect = null;

	}
}
