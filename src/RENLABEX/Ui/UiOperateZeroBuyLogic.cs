/*
 * Loads one window prefab and opens it through the base class; the activity logic passed to the
 * constructor is only stored and exposed through LogicOperateActivity.
 */
using UnityEngine;
using message;
using RENLABEX.Game;
namespace RENLABEX.Ui{
	public class UiOperateZeroBuyLogic : BomberUiLogicBase {
		const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_0YuanPurchaseWindow/ui_0YuanPurchaseWindow.prefab";
		public CLogicOperateActivity LogicOperateActivity{
			get;
			private set;
		}
		public UiOperateZeroBuyLogic(CLogicOperateActivity _LogicOperateActivity){
			LogicOperateActivity = _LogicOperateActivity;
		}
		public override void Open ()
		{
			AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
			base.Open ();
		}
	}
}
