/*
 * Builds the task item submission window from one of two sources, chosen by the logic's
 * EDataFromType: a TaskSubmitConfig array, or an ItemCheckBean whose items may be selectable. Init
 * creates item slots in multiples of three, and OnSetupOne fills the real items and blanks the
 * padding slots. OnSelect remembers the chosen item id. The submit, close and cancel buttons
 * forward to the logic, and submit passes the last selected id.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class UiTaskSubmitDesigner : NGUIDesignerBase
	{
		//提交挂点
		public UITable m_uiTbaleItems;
		
		//关闭按钮
		public GameObject m_objClose;

		//提交按钮
		public GameObject m_objSubmit;

		//取消按钮
		public GameObject m_objCancel;
		
		private List<UiCommonSmallItemPanel> m_ltItems;
		private TaskSubmitConfig[] m_aConfig;
		private ItemCheckBean m_aItemCheckBean;
		private UiTaskSubmitLogic m_iLogic;
		private int nSubmitLength;
		/// <summary>
		/// Slot count rounded up to a multiple of three. The default is replaced only when there
		/// are items, and no slots are made otherwise.
		/// </summary>
		private int nSubmitMaxCount = 3;

		/// <summary>
		/// Item id of the last selected item, 0 when none; submit sends it to the logic.
		/// </summary>
		private int m_nLastSelect;
		
		public override void Init ()
		{
			base.Init ();
			
			ToolsForUI.AddClickEvent(this.m_objSubmit,OnSumbit);
			ToolsForUI.AddClickEvent(this.m_objClose,OnClose);
			ToolsForUI.AddClickEvent(this.m_objCancel,OnClickCancel);
			
			m_iLogic = UiLogic as UiTaskSubmitLogic;
			if(m_iLogic.EDataFromType == UiTaskSubmitLogic.E_DataFromType.SUBMIT_CONFIG)
			{
				TaskSubmitConfig[] arrConfigs = m_iLogic.SubmitConfig;
				m_aConfig = arrConfigs;
				
				if(this.m_uiTbaleItems != null && arrConfigs != null && arrConfigs.Length>0)
				{
					this.nSubmitLength = arrConfigs.Length;

					// Rounds up to whole rows of three: 6 stays 6, 4 gives (1 + 1) * 3 = 6, and 7
					// gives 9.
					if(this.nSubmitLength%3 == 0)
					{
						nSubmitMaxCount = this.nSubmitLength/3*3;
					}
					else
					{
						nSubmitMaxCount = (Mathf.FloorToInt(this.nSubmitLength/3)+1)*3;
					}

					ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltItems,UiLogic,nSubmitMaxCount,"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",this.m_uiTbaleItems.transform,OnSetupOne);

					this.m_uiTbaleItems.Reposition();
				}
			}
			else
			{
				ItemCheckBean aItemCheckBean = m_iLogic.TaskItemCheckBean;
				m_aItemCheckBean = aItemCheckBean;
				
				if(this.m_uiTbaleItems != null && m_aItemCheckBean != null && m_aItemCheckBean.itemList != null && m_aItemCheckBean.itemList.Length>0)
				{
					this.nSubmitLength =  m_aItemCheckBean.itemList.Length;

					if(this.nSubmitLength%3 == 0)
					{
						nSubmitMaxCount = this.nSubmitLength/3*3;
					}
					else
					{
						nSubmitMaxCount = (Mathf.FloorToInt(this.nSubmitLength/3)+1)*3;
					}
					ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltItems,UiLogic,nSubmitMaxCount,"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",this.m_uiTbaleItems.transform,OnSetupOne);
					this.m_uiTbaleItems.Reposition();
				}
			}
		}
		
		private void OnSetupOne(UiCommonSmallItemPanel aPanel,int nIndex)
		{
			// Indexes at or past nSubmitLength are padding slots and get the default empty look.
			if(nSubmitLength > nIndex)
			{
				UiItemConfig aConfig = new UiItemConfig();

				// Config items always get the click event. Bean items are selectable in SELECT
				// mode and get the click event only in NORMAL mode.
				if(m_iLogic.EDataFromType == UiTaskSubmitLogic.E_DataFromType.SUBMIT_CONFIG)
				{
					LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(m_aConfig[nIndex].itemId,out aConfig.aItemData);
					aConfig.eShowType = EItemShowType.E_ShowType_OnlyUseNum;
					aConfig.nUseNum = m_aConfig[nIndex].num;
					
					aPanel.SetData(aConfig,m_iLogic.MoudlePlay,0,E_WeightOrLevel.Weight,true);
					aPanel.AddClickEvent(m_iLogic.MoudlePlay,m_iLogic);
				}
				else
				{
					LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(m_aItemCheckBean.itemList[nIndex].itemId, out aConfig.aItemData);
					aConfig.eShowType = EItemShowType.E_ShowType_OnlyUseNum;
					aConfig.nUseNum = m_aItemCheckBean.itemList[nIndex].num;
					if(m_aItemCheckBean.eSubmitType == E_TaskSumitType.SELECT)
					{
						aConfig.bCanSelect = true;
						aConfig.EventSelect = OnSelect;
					}
					
					aPanel.SetData(aConfig,m_iLogic.MoudlePlay,0,E_WeightOrLevel.Weight,true);
					if(m_aItemCheckBean.eSubmitType == E_TaskSumitType.NORMAL)
					{
						aPanel.AddClickEvent(m_iLogic.MoudlePlay,m_iLogic);
					}
				}
			}
			else
			{
				aPanel.SetupDefault();
			}
		}
		
		/// <summary>
		/// A null item resets the selection to 0, which is then what submit sends.
		/// </summary>
		private void OnSelect(ItemBaseData aItemData)
		{
			m_nLastSelect = 0;
			if(aItemData == null)
				return;
			
			m_nLastSelect = aItemData.iId;
		}
		
		private void OnClose(GameObject go)
		{
			if(m_iLogic != null)
				m_iLogic.OnClose();
		}

		private void OnSumbit(GameObject go)
		{
			if(m_iLogic != null)
				m_iLogic.OnSubmit(m_nLastSelect);
		}

		private void OnClickCancel(GameObject go)
		{
			if(m_iLogic != null)
				m_iLogic.OnCancel();
		}

		/// <summary>
		/// Clears the stored selection and config before releasing every slot panel, then calls
		/// base.Release.
		/// </summary>
		public override void Release ()
		{
			m_nLastSelect = 0;
			m_aConfig = null;
			
			ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltItems,UiLogic,OnReleaseOne);
			
			base.Release ();
		}
		
		void OnReleaseOne(UiCommonSmallItemPanel aPanel,int nIndex)
		{
			aPanel.Release();
		}
	}
}
