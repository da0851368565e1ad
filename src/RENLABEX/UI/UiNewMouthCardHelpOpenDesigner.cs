/*
 * Runs the dialog where a player starts a monthly-card help request. It shows the logic's goods
 * IDs as selectable cells, the channels in a popup list, and the remaining request count. Init
 * wires the buttons, fills the channel popup and subscribes to the create-success event, and
 * Release unsubscribes it. ShowFinished calls SetData, which rebuilds the goods cells and selects
 * the first one. A cell click reports its index to SetSelectGoods, and the help button sends that
 * index with the current channel; on success a notice naming the channel is shown and the window
 * closes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.UI
{
	public class UiNewMouthCardHelpOpenDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[TooltipAttribute("求助次数")]
		UILabel m_labHelpCount;
		[SerializeField]
		[TooltipAttribute("发起助力按钮")]
		GameObject m_objHelpbtn;
		[SerializeField]
		[TooltipAttribute("频道列表")]
		RENLABEXPopupList m_ChannelType;
		[SerializeField]
		[HeaderAttribute("关闭界面按钮")]
		GameObject m_objCloseBtn;
		[SerializeField]
		[TooltipAttribute("道具Table")]
		UITable m_uiTabGoods;
		
		UiNewMouthCardHelpOpenLogic m_iLogic;
		List<UiNewMouthCardHelpSelectItemPanel> m_selectItems = null;
		
		/// <summary>
		/// Casting -1 to the enum marks that no channel is chosen; Init sets World and Release puts
		/// it back to -1.
		/// </summary>
		UiNewMouthCardHelpOpenLogic.EMouthCardChannelType EquipType = (UiNewMouthCardHelpOpenLogic.EMouthCardChannelType)(-1);
		/// <summary>
		/// Index into arrGoodsIds of the selected goods, or -1 until SetSelectGoods runs; it is the
		/// value sent with the help request.
		/// </summary>
		int m_SelectOrder = -1;
		
		public override void Init ()
		{
			m_iLogic = UiLogic as UiNewMouthCardHelpOpenLogic;
			ToolsForUI.AddClickEvent (m_objHelpbtn, OnClickHelpOther);
			ToolsForUI.AddClickEvent (m_objCloseBtn, OnClickClose);
			
			InitChannelPopupList ();
			EquipType = UiNewMouthCardHelpOpenLogic.EMouthCardChannelType.World;
			// This subscription is undone in Release, so Init and Release have to alternate or the
			// callback would run more than once per success.
			m_iLogic.MoudlePlay.LogicNewMouthCard.EventCreateSucess += CreateSucessCallBack;
			base.Init ();
		}
		
		public override void Release ()
		{
			m_SelectOrder = -1;
			EquipType = (UiNewMouthCardHelpOpenLogic.EMouthCardChannelType)(-1);
			// The cells are cleared before the event is detached, and both steps go through
			// m_iLogic, so it must still be assigned at this point.
			ToolsForUI.ClearPanelList (ref m_selectItems, m_iLogic);
			
			m_iLogic.MoudlePlay.LogicNewMouthCard.EventCreateSucess -= CreateSucessCallBack;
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
				// The counts are joined as current/total, for example 2 left of 5 gives "2/5", and
				// that is passed into the localized text.
				m_labHelpCount.text = CTools.GetTextByStrID (90201089, m_iLogic.CurCreateHelpCount + "/" + m_iLogic.AllCreateHelpCount);
			}
			InitGoodsPanel ();
			// This checks arrGoodsIds for null before reading Length, as InitGoodsPanel does.
			if(m_iLogic.arrGoodsIds != null && m_iLogic.arrGoodsIds.Length>0)
			{
				SetSelectGoods(0);
			}
		}
		
		void InitGoodsPanel ()
		{
			if (m_uiTabGoods != null && m_iLogic.arrGoodsIds != null) {
				// Old cells are removed first, so calling SetData again replaces the cells instead
				// of adding more.
				ToolsForUI.ClearPanelList (ref m_selectItems, m_iLogic);
				int[] arrGoods = m_iLogic.arrGoodsIds;
				if(arrGoods.Length>0)
				{
					// One cell is made per goods ID, and the lambda hands each cell its ID and its
					// index, so a click reports that index back to SetSelectGoods.
					ToolsForUI.AddPanelList(ref m_selectItems, m_iLogic, arrGoods.Length,"Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_AskHelp_Model.prefab",m_uiTabGoods.transform,(item,idx)=>{
						item.UiLogic = m_iLogic;
						item.Init();
						item.SetData(arrGoods[idx],SetSelectGoods,idx);
					});
				}
				// Reposition also runs when no cells were added, so the table is laid out again
				// after being cleared.
				m_uiTabGoods.Reposition ();
			}
		}

		void InitChannelPopupList ()
		{
			if (m_ChannelType != null) {
				// The items and the old callback are cleared before refilling, so building the
				// list again does not duplicate entries.
				m_ChannelType.Clear();
				m_ChannelType.EventCallBack = null;
				for(int i =0 ;i < m_iLogic.m_ltChannelTypes.Count ;i ++)
				{
					UiNewMouthCardHelpOpenLogic.EMouthCardChannelType type = m_iLogic.m_ltChannelTypes[i];
					m_ChannelType.AddItem(m_iLogic.GetTypeNameByType(type),type);
				}
				// The index callback is attached only after all channel items have been added.
				m_ChannelType.EventCallBackIndex = ChangeEquipType;
				m_ChannelType.DirectSelect(0);
			}
		}

		void ChangeEquipType(int nIndex)
		{
			EquipType = (UiNewMouthCardHelpOpenLogic.EMouthCardChannelType)nIndex;
		}

		void SetSelectGoods(int _order)
		{
			// Each cell compares this index with its own order, so only the matching cell shows
			// its check mark; for example, 1 marks the second cell and -1 marks none.
			m_SelectOrder = _order;
			if(m_selectItems!=null)
			{
				for(int i=0;i<m_selectItems.Count;i++)
				{
					m_selectItems[i].RefreshSelectState(_order);
				}
			}
		}

		void OnClickHelpOther(GameObject go)
		{
			// Without a card the request is refused with a notice, even if request count remains.
			if(!m_iLogic.MoudlePlay.LogicNewMouthCard.isHadCard)
			{
				m_iLogic.MoudlePlay.ShowNotice (90201078, 0);
				return;
			}
			if(m_iLogic.CurCreateHelpCount>0)
			{
				m_iLogic.SendCreateHelpMsg(m_SelectOrder,EquipType);
			}
			else
			{
				//无助力机会
				m_iLogic.MoudlePlay.ShowNotice (90201085, 0);
			}
		}
		void OnClickClose (GameObject go)
		{
			m_iLogic.Close ();
		}
		
		void CreateSucessCallBack (int helpID)
		{
			// EquipType is read when the success event arrives, so the notice names the channel
			// selected at that moment.
			string str = CTools.GetTextByStrID(90201128,m_iLogic.GetTypeNameByType(EquipType));
			m_iLogic.MoudlePlay.ShowNotice (str, 0, true);
			m_iLogic.Close ();
		}
	}
}
