/*
 * Confirmation dialog for helping one player's request. ShowFinished fills the remaining-count
 * label and, when the requested item ID is found in ItemBaseData, the item panel and a description
 * built from the requester's name and the item name. The help button sends the help message and
 * closes the window at once. The help-success event also closes it, and Release detaches that
 * handler.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.UI
{
	public class UiNewMouthCardQuickHelpOpenDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[TooltipAttribute("剩余求助次数")]
		UILabel m_labHelpCount;
		[SerializeField]
		[TooltipAttribute("求助信息")]
		UILabel m_labHelpDesc;
		[SerializeField]
		[TooltipAttribute("发起助力按钮")]
		GameObject m_objHelpbtn;
		[SerializeField]
		[HeaderAttribute("关闭界面按钮")]
		GameObject m_objCloseBtn;
		[SerializeField]
		[TooltipAttribute("消耗道具")]
		UiCommonSmallItemPanel m_Commongoods;
		
		
		UiNewMouthCardQuickHelpOpenLogic m_logic;
		ItemBaseData itemData;
		
		public override void Init ()
		{
			m_logic = UiLogic as UiNewMouthCardQuickHelpOpenLogic;
			if (m_Commongoods != null) {
				m_Commongoods.UiLogic = UiLogic;
			}
			m_logic.MoudlePlay.LogicNewMouthCard.EventRefrehHlepOtherSucess += HelpSucessCallBack;
			ToolsForUI.AddClickEvent (m_objHelpbtn, OnClickHelp);
			ToolsForUI.AddClickEvent (m_objCloseBtn, OnClickClose);
			base.Init ();
		}
		
		public override void Release ()
		{
			itemData=null;
			if (m_Commongoods != null) {
				m_Commongoods.Release();
			}
			m_logic.MoudlePlay.LogicNewMouthCard.EventRefrehHlepOtherSucess -= HelpSucessCallBack;
			base.Release ();
		}
		
		public override void ShowFinished ()
		{
			SetData ();
			base.ShowFinished ();
		}
		
		void SetData()
		{
			if (m_labHelpCount != null) {
				m_labHelpCount.text = CTools.GetTextByStrID (90201065, m_logic.CurHelpOtherCount + "/" + m_logic.AllHelpOtherCount);
			}
			// If the item ID is not in the table, the item panel and the description are left as
			// they were.
			if (ItemBaseData.Dict.TryGetValue (m_logic.HelpInfo.itemID, out itemData)) 
			{
				m_Commongoods.SetData(itemData);
				if(m_labHelpDesc!=null)
				{
					m_labHelpDesc.text = CTools.GetTextByStrID(90201093,m_logic.HelpInfo.info.roleName,itemData.name);
				}
			}
		}
		
		void HelpSucessCallBack ()
		{
			OnClickClose (null);
		}
		
		void OnClickClose (GameObject go)
		{
			m_logic.Close ();
		}
		
		void OnClickHelp(GameObject go)
		{
			// The window closes right after sending, without waiting for the success event.
			m_logic.SendHelpMsg();
			m_logic.Close();
		}
		
	}
}
