/*
 * Shows two month-card benefit panels side by side, left and right, each coloured by whether the
 * player owns that card. SetData runs when the window has finished showing and each time the logic
 * raises EventRefreshState. For each side it hides the buy button when the card is owned, and
 * shows the effect label only when owned. After the labels change, both scroll views are reset.
 * Both buy buttons open the same buy panel.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
namespace RENLABEX.UI
{
	public class UiNewMouthCardSpecialDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// Public text IDs so each side's description can be set per instance; SetData looks them
		/// up each time it runs.
		/// </summary>
		public int leftDesContentId = 90201073;
		public int rightDesContentId = 90201074;

		[SerializeField]
		[HeaderAttribute("帮助(问号)按钮")]
		GameObject m_objHelp;

		[HeaderAttribute("左侧")]
		[SerializeField]
		[TooltipAttribute("scrollView")]
		UIScrollView m_leftScrollView;

		[SerializeField]
		[TooltipAttribute("助力按钮")]
		UILabel m_labLeftProp;

		[SerializeField]
		[TooltipAttribute("是否生效")]
		UILabel m_labLeftEffect;

		[SerializeField]
		[TooltipAttribute("是否生效按钮")]
		GameObject m_objLeftBtn;

		[HeaderAttribute("右侧")]
		[SerializeField]
		[TooltipAttribute("scrollView")]
		UIScrollView m_rightScrollView;
		
		[SerializeField]
		[TooltipAttribute("助力按钮")]
		UILabel m_labRightProp;
		
		[SerializeField]
		[TooltipAttribute("是否生效")]
		UILabel m_labRightEffect;
		
		[SerializeField]
		[TooltipAttribute("是否生效按钮")]
		GameObject m_objRightBtn;

		UiNewMouthCardSpecialLogic m_logic;

		public override void Init ()
		{
			m_logic = UiLogic as UiNewMouthCardSpecialLogic;
			m_logic.EventRefreshState += SetData;
			ToolsForUI.AddClickEvent (m_objHelp, OnClickHelp);
			ToolsForUI.AddClickEvent (m_objLeftBtn, OnClickShowBuyPanel);
			ToolsForUI.AddClickEvent (m_objRightBtn, OnClickShowBuyPanel);
			base.Init ();
		}

		public override void Release ()
		{
			m_logic.EventRefreshState -= SetData;
			base.Release ();
		}

		public override void ShowFinished ()
		{
			SetData ();
			base.ShowFinished ();
		}
		
		public void SetData()
		{
			bool isLeft = m_logic.MoudlePlay.LogicNewMouthCard.isHadInvertMonthCard ();
			// The buy button is visible only while the card on that side is not owned.
			CommonDesigner.SetObjectVisable (m_objLeftBtn, !isLeft);
			if(m_labLeftProp!=null)
			{
				string baseStr = CTools.GetTextByStrID(leftDesContentId);
				SetLabColor(m_labLeftProp,baseStr,isLeft);
			}
			if(m_labLeftEffect!=null)
			{
				// The effect text is chosen by ownership, but the label itself is visible only
				// when the card is owned.
				string baseStr = CTools.GetTextByStrID(isLeft ? 90201069 : 90201070);
				SetLabColor(m_labLeftEffect,baseStr,isLeft);
				CommonDesigner.SetObjectVisable(m_labLeftEffect,isLeft);
			}
			bool isRight = m_logic.MoudlePlay.LogicNewMouthCard.isHadDragonMonthCard ();
			CommonDesigner.SetObjectVisable (m_objRightBtn, !isRight);
			if(m_labRightProp!=null)
			{
				string baseStr = CTools.GetTextByStrID(rightDesContentId);
				SetLabColor(m_labRightProp,baseStr,isRight);
			}
			if(m_labRightEffect!=null)
			{
				string baseStr = CTools.GetTextByStrID(isRight ? 90201069 : 90201070);
				SetLabColor(m_labRightEffect,baseStr,isRight);
				CommonDesigner.SetObjectVisable(m_labRightEffect,isRight);
			}
			if(m_leftScrollView!=null)
			{
				// The scroll positions are reset after the text changes, so both panels start
				// again from their initial position.
				m_leftScrollView.ResetPosition();
			}
			if(m_rightScrollView!=null)
			{
				m_rightScrollView.ResetPosition();
			}
		}
		
		/// <summary>
		/// Wraps the text in NGUI colour tags, [24FF71] when owned and [FF0000] when not, closed
		/// with [-]; the label must not be null, which SetData checks before calling.
		/// </summary>
		public void SetLabColor(UILabel uilabel, string strBase, bool isHad)
		{
			if(isHad)
			{
				uilabel.text = "[24FF71]" + strBase + "[-]";
			}else{
				uilabel.text =  "[FF0000]" + strBase + "[-]";
			}
		}
		
		void OnClickHelp(GameObject go)
		{
			if(m_logic!=null)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.EP_NewMouthCardSpwcialExplain);
			}
		}

		void OnClickShowBuyPanel(GameObject go)
		{
			m_logic.OpenBuyPanel ();
		}
	}
}
