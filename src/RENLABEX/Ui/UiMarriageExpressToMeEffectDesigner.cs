/*
 * Registers click handlers for the agree and think-again buttons when the window is initialized,
 * and releases through the base class.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	///选择我的主界面UI
	/// </summary>
	public class UiMarriageExpressToMeEffectDesigner : NGUIDesignerBase
	{
		#region Method

		[SerializeField]
		[Header("同意")]
		private GameObject AgreeBtn;

		[SerializeField]
		[Header("再想想")]
		private GameObject ThinkBtn;

		private UiMarriageMainLogic mLogic;

		public override void Release()
		{
			base.Release();
		}

		public override void Init()
		{
			base.Init();

			ToolsForUI.AddClickEvent(AgreeBtn, ClickAgreeBtn);
			ToolsForUI.AddClickEvent(ThinkBtn,ClickThinkBtn);
		}

		private void ClickAgreeBtn( GameObject go)
		{

		}

		private void ClickThinkBtn( GameObject go)
		{
			
		}

		#endregion
	
	}
}
