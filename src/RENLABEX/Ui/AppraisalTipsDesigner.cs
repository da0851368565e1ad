/*
 * Links the tips panel's view to its logic object: Init casts the attached UiLogic to
 * UiAppraisalTispLogic when one is present, then runs the base initialization.
 */
using RENLABEX;
#pragma warning disable 0649
namespace RENLABEX.Ui
{
	/// <summary>
	/// 装备鉴定最后提示框； 
	/// </summary>
	class AppraisalTipsDesigner : NGUIDesignerBase {
		UiAppraisalTispLogic m_appTispLogic;
		
		public AppraisalTipsDesigner() {
		}
		
		public override void Init() {
			if (this.UiLogic != null) {
				m_appTispLogic = (UiAppraisalTispLogic)this.UiLogic;
			}
			
			base.Init();
		}
	}
}
