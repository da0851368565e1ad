/*
 * Shows the list of other players' help requests and lets the player help one of them. Init
 * subscribes to the help-count and list-refresh events and then sends the list request. When the
 * list arrives, SetItemListData sets the cell count and toggles the empty placeholder. The list
 * control asks OnSetUpObj for each visible cell, and OnSetUpObj reuses a queued cell or loads the
 * prefab. A cell's help button reaches SendHelpOtherMsg, which checks the role and the remaining
 * count before sending.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.UI
{
	public class UiNewMouthCardQuickHelpDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[TooltipAttribute("助力列表挂点")]
		RENLABEXListControl m_ListControl;
		[SerializeField]
		[TooltipAttribute("没有数据的时候 显示的UI")]
		public GameObject m_obj_Empty;
		[SerializeField]
		[TooltipAttribute("助力剩余次数")]
		UILabel m_labHelpCount;
		[SerializeField]
		[TooltipAttribute("关闭按钮")]
		GameObject m_objClose;
		
		UiNewMouthCardQuickHelpLogic m_uiLogic;
		
		public override void Init ()
		{
			m_uiLogic = UiLogic as UiNewMouthCardQuickHelpLogic;
			m_uiLogic.MoudlePlay.LogicNewMouthCard.EventRefrehHlepCount += SetLabCountData;
			m_uiLogic.EventQuickRefreshList += SetItemListData;
			ToolsForUI.AddClickEvent (m_objClose, OnClickClose);
			if (m_ListControl != null) {
				m_ListControl.EventSetupObj = OnSetUpObj;
			}
			base.Init ();
			// The request is sent after base.Init and after the event subscriptions, so the
			// list-refresh handler is already attached when the response comes in.
			m_uiLogic.SendGetHelpLisMsg ();
		}
		
		public override void Release ()
		{
			m_uiLogic.MoudlePlay.LogicNewMouthCard.EventRefrehHlepCount -= SetLabCountData;
			m_uiLogic.EventQuickRefreshList -= SetItemListData;
			if (m_ListControl != null) 
			{
				m_ListControl.EventSetupObj = null;
				// The setup callback is cleared before the control is released, so the control no
				// longer calls into this designer.
				m_ListControl.Release(UiLogic);
			}
			base.Release ();
		}
		
		public override void ShowFinished ()
		{
			base.ShowFinished ();
			SetLabCountData();
		}

		void SetItemListData ()
		{
			int maxCount = m_uiLogic.MouthCardHelp.Count;
			if (m_ListControl != null) {
				m_ListControl.RefreshCellCount (maxCount);
			}
			// The placeholder is shown only when the list has zero entries, and is hidden
			// otherwise.
			CommonDesigner.SetObjectVisable(m_obj_Empty,maxCount==0);
		}
		
		void RefreshList ()
		{
			if (m_ListControl != null) {
				m_ListControl.Refresh (false);
			}
		}
		
		GameObject OnSetUpObj(int nIndex)
		{
			GameObject go = null;
			
			// Cells returned to CellQueue are reused first, and the prefab is loaded only when the
			// queue is empty.
			if (m_ListControl.CellQueue.Count > 0) {
				go = m_ListControl.CellQueue.Dequeue ();
			} else {
				go = UiLogic.AddPanelWithPathAndLoacalData ("Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_HelpTips_List.prefab", m_ListControl.transform);
			}
			
			if (go == null) {
				return null;
			}
			
			UiNewMouthCardHelpItemPanel panel = go.GetComponent<UiNewMouthCardHelpItemPanel> ();
			
			if (panel == null) {
				// An object without the item panel component is removed and null is returned, so
				// no broken cell is kept.
				UiLogic.RemovePanel (go);
				return null;
			}
			panel.UiLogic = UiLogic;
			panel.Init ();
			
			// nIndex is expected to be within MouthCardHelp, whose Count was given to
			// RefreshCellCount.
			panel.SetData (m_uiLogic.MouthCardHelp [nIndex], SendHelpOtherMsg);
			return go;
		}
		
		void SendHelpOtherMsg(int helpID,int roleID)
		{
			// A request whose role ID equals the player's own is refused with a notice before the
			// remaining help count is checked.
			if (m_uiLogic.MoudlePlay.RoleInfo.RoleId == roleID) {

				m_uiLogic.MoudlePlay.ShowNotice(90201092,0);
				return;
			}
			if (m_uiLogic.CurHelpOtherCount > 0)
			{
				m_uiLogic.SendHelpOther(helpID);
			}
			else
			{
				m_uiLogic.MoudlePlay.ShowNotice(90201123,0);
			}
		}
		
		void SetLabCountData()
		{
			if (m_labHelpCount != null) {
				m_labHelpCount.text = CTools.GetTextByStrID (90201094, m_uiLogic.CurHelpOtherCount + "/" + m_uiLogic.AllHelpOtherCount);
			}
		}
		
		void OnClickClose (GameObject go)
		{
			m_uiLogic.Close ();
		}
		
	}
}
