/*
 * Confirmation popup with a tip, cancel and confirm buttons and a do-not-show-again toggle. Init
 * clears the toggle, wires the three clicks and sets the tip text before base initialization. The
 * buttons forward to the logic object's ClickCancel and ClickOK, and the toggle writes its state
 * to the module's tip flag.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 界面：炼化物品未绑定时弹出框
	/// </summary>
	public class UiRefiningWarningBindTipDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Header("提示内容")]
		private UILabel             TipContent;
		[SerializeField]
		[Header("取消按钮")]
		private GameObject          CancleBtn;
		[SerializeField]
		[Header("确定按钮")]
		private GameObject          SureBtn;
		[SerializeField]
		[Header("不在提示的toggle")]
		private UIToggle            NoShowToggle;


		public override void Init()
		{
			if (NoShowToggle != null) {
				NoShowToggle.value		= false;
			}
			ToolsForUI.AddClickEvent	(CancleBtn,ClickCancelBtn);
			ToolsForUI.AddClickEvent	(SureBtn,ClickSureBtn);
			ToolsForUI.AddClickEvent	(NoShowToggle,ClickNoShowToggle);

			SetLabelText				(TipContent,90162339);
			base.Init();
		}

		/// <summary>
		/// 点击取消按钮
		/// </summary>
		/// <param name="go"></param>
		private void ClickCancelBtn(GameObject go)
		{
			(UiLogic as UiRefiningWarningBindTipLogic).ClickCancel();
		}

		/// <summary>
		///  点击确定按钮
		/// </summary>
		/// <param name="go"></param>
		private void ClickSureBtn(GameObject go)
		{
			(UiLogic as UiRefiningWarningBindTipLogic).ClickOK();
		}

		/// <summary>
		/// 点击不在提示按钮
		/// </summary>
		/// <param name="go"></param>
		private void ClickNoShowToggle(GameObject go)
		{
			if (NoShowToggle != null) {
				// The flag is the inverse of the toggle, so a checked toggle means the tip is no
				// longer shown.
				CGameMaster.Instance.MoudlePlay.bShowEquipRefineWarningBindTip	= !NoShowToggle.value;
			}
		}
	}
}
