/*
 * Drives the artifact attribute tips window from the shared artifact logic object. Open queues the
 * window prefab and the attribute row prefab before showing the window, and AllProp calls
 * GetPowerValue, discarding its result, before returning that object's DicAllProperty.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiFaQiShowPropLogic : BomberUiLogicBase
	{
		#region 数据区
		private RENLABEX.Game.CLogicFaQi m_LogicFaQi;
		/// <summary>界面路径</summary>
		public const string str_FaQiMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/ui_Instrument_AttributeTipsWindow.prefab";
		public const string str_FaQiPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_AttributeTipsWindow_AttributeModel.prefab";

		#endregion
		#region 自定义数据
		#endregion
		#region 属性
		public RENLABEX.Game.CLogicFaQi LogicFaQi{get{ return m_LogicFaQi;}}
		//所有属性信息
		public Dictionary<int,float> AllProp{get{LogicFaQi.GetPowerValue();return LogicFaQi.DicAllProperty;}}
		#endregion
		#region 核心
		public UiFaQiShowPropLogic(RENLABEX.Game.CLogicFaQi _iMoudle)
		{
			m_LogicFaQi = _iMoudle;
		}

		public override void Open()
		{
			// Closing first makes a second Open rebuild the window instead of stacking it.
			if (IsShowing)
				Close();
			AddNeedResources(str_FaQiMainPath, TUiResourceType.EUi, false);
			// The row prefab is registered as a panel resource, while the window itself is
			// registered as a UI resource.
			AddNeedResources(str_FaQiPropPath, TUiResourceType.EPanel, false);
			base.Open();
		}
		public override void Close()
		{
			base.Close();
		}
		#endregion

		//关闭窗口
		public void CloseWindow()
		{
			// Does the same as calling Close directly.
			Close ();
		}
	}
}
