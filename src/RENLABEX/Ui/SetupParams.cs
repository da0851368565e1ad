using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;
using static RENLABEX.Game.CLogicWing;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 数据设置的参数
	/// </summary>
	public class SetupParams
	{
		/// <summary>
		/// The desc.
		/// </summary>
		public string	desc;
		/// <summary>
		/// The properties.
		/// </summary>
		public RENLABEX.Data.PropertyTag[] properties;

		/// <summary>
		/// 不同状态时变化的属性值
		/// </summary>
		public RENLABEX.Data.PropertyCostTag[] propertyCost;

		/// <summary>
		/// The main cost.
		/// </summary>
		public RENLABEX.Data.PropertyCostTag mainCost;

		/// <summary>
		/// 展示时按星级
		/// </summary>
		public List<List<IdAndIntValue>> propertyStars;

        /// <summary>
        /// Wing data travels with the setup, separate from the generic property and cost fields.
        /// </summary>
        public CWingInfo aRealWingInfo;

		/// <summary>
		/// 当前选中的形态(为了生成等级按钮和满星显示点用)
		/// </summary>
		public eModelAppearanceState selectedItemState;

		/// <summary>
		/// 当前选中的形态下，已经激活的等级(为了生成等级按钮和满星显示点用)
		/// </summary>
		public int selectedItemActedLayer;

	}
}
