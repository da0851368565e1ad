/*
 * Builds the two lists of the star advancement view: rows of accumulated properties and icons of
 * the item costs for the next step. Each refresh first returns the panels it spawned before
 * through the UI logic, then instantiates fresh prefab rows under the matching table and calls
 * Reposition. InitLogic must be called after UiLogic is set, because the cast it makes feeds the
 * Logic16Word getter and the click events on cost icons. SetupAddPropety works on the rows made by
 * RefreshMountPropertys, so it must follow it.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiLookStarProertyListPanel : UiItemCommonPanelBase
	{
		[SerializeField, Tooltip("属性列表Table")]
		private UITable m_uiTableMountProperty;
		[SerializeField, Tooltip("属性列表scrollView")]
		private UIScrollView m_uiScrollViewMountProperty;
		[SerializeField, Tooltip("消耗道具table")]
		private UITable m_uiTableMountUpgrateCost;
		private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel;
		private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel;


		private UiLookStarUpgradeLogic m_iUiLogic;
		/// <summary>
		/// Last map of property id to value returned by GetAllPropLookStar.
		/// </summary>
		private Dictionary<int, float> m_ltAddPropertys;


		CLogic16Word Logic16Word
		{
			get
			{
				return m_iUiLogic.MoudlePlay.Logic16Word;
			}
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public void InitLogic()
		{
			m_iUiLogic = (UiLookStarUpgradeLogic)UiLogic;
			Init();
		}

		/// <summary>
		/// 设置当前进阶属性列表
		/// </summary>
		/// <param name="aMountLevelData"></param>
		public void Setup(CLookStarBaseData aMountLevelData)
		{
			// Both overloads rebuild the property list and then the cost list. The type of the
			// argument decides which material refresh runs.
			RefreshMountPropertys();
			RefreshMountMaterial(aMountLevelData);
		}
		public void Setup(CLookStarAdvanceData aMountLevelData)
		{
			RefreshMountPropertys();
			RefreshMountMaterial(aMountLevelData);
		}
		/// <summary>
		/// 设置当前进阶材料列表
		/// </summary>
		/// <param name="aMountLevelData"></param>
		public void RefreshMountMaterial(CLookStarBaseData aMountLevelData)
		{
			// Old cost icons are removed before the null check, so a null argument leaves the cost
			// table empty.
			RemoveItemList();
			if (aMountLevelData != null)
			{
				if (m_ltCommonSmallItemPanel == null)
				{
					m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
				}
				else
				{
					m_ltCommonSmallItemPanel.Clear();
				}
				if (aMountLevelData.CostItemNeed != null)
				{
					for (int i = 0; i < aMountLevelData.CostItemNeed.Length; i++)
					{
						if (aMountLevelData.CostItemNeed[i] != null)
						{
							GameObject tempGO = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
							if (tempGO != null)
							{
								UiCommonSmallItemPanel tempPanel = tempGO.GetComponent<UiCommonSmallItemPanel>();
								if (tempPanel != null)
								{
									m_ltCommonSmallItemPanel.Add(tempPanel);
									tempPanel.Init();
									tempPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
									// Each entry gets its own icon, showing the item definition
									// looked up by nItemDataID together with the required count.
									tempPanel.SetItemData(ItemBaseData.Dict[aMountLevelData.CostItemNeed[i].nItemDataID], aMountLevelData.CostItemNeed[i].nNumber);
								}
							}
						}
					}
				}
				// Money costs are added after item costs, so they follow them in the table. The
				// CLookStarAdvanceData overload below shows item costs only.
				if (aMountLevelData.MoneyNeed != null)
				{
					for (int i = 0; i < aMountLevelData.MoneyNeed.Length; i++)
					{
						if (aMountLevelData.MoneyNeed[i] != null)
						{
							GameObject tempGO = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
							if (tempGO != null)
							{
								UiCommonSmallItemPanel tempPanel = tempGO.GetComponent<UiCommonSmallItemPanel>();
								if (tempPanel != null)
								{
									m_ltCommonSmallItemPanel.Add(tempPanel);
									tempPanel.Init();
									tempPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
									tempPanel.SetItemData(ItemBaseData.Dict[aMountLevelData.MoneyNeed[i].nItemDataID], aMountLevelData.MoneyNeed[i].nNumber);
								}
							}
						}
					}
				}
				//更新位置
				if (m_uiTableMountUpgrateCost != null)
				{
					// Lays out the icons that were just added to the table.
					m_uiTableMountUpgrateCost.Reposition();
				}
			}
		}
		public void RefreshMountMaterial(CLookStarAdvanceData aMountLevelData)
		{
			RemoveItemList();
			if (aMountLevelData != null)
			{
				if (m_ltCommonSmallItemPanel == null)
				{
					m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
				}
				else
				{
					m_ltCommonSmallItemPanel.Clear();
				}
				if (aMountLevelData.CostItemNeed != null)
				{
					for (int i = 0; i < aMountLevelData.CostItemNeed.Length; i++)
					{
						if (aMountLevelData.CostItemNeed[i] != null)
						{
							GameObject tempGO = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_itemModel.prefab", m_uiTableMountUpgrateCost.transform);
							if (tempGO != null)
							{
								UiCommonSmallItemPanel tempPanel = tempGO.GetComponent<UiCommonSmallItemPanel>();
								if (tempPanel != null)
								{
									m_ltCommonSmallItemPanel.Add(tempPanel);
									tempPanel.Init();
									tempPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
									tempPanel.SetItemData(ItemBaseData.Dict[aMountLevelData.CostItemNeed[i].nItemDataID], aMountLevelData.CostItemNeed[i].nNumber);
								}
							}
						}
					}
				}
				//更新位置
				if (m_uiTableMountUpgrateCost != null)
				{
					m_uiTableMountUpgrateCost.Reposition();
				}
			}
		}
		/// <summary>
		/// 设置当前进阶属性列表
		/// </summary>
		public void RefreshMountPropertys()
		{
			// Returns the previous rows through the UI logic. The list is created afterwards if it
			// did not exist yet.
			ToolsForUI.ClearPanelList(ref m_ltEquipPropItemPanel, UiLogic);
			if (m_ltEquipPropItemPanel == null)
			{
				m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();
			}

			// Without the upgrade logic no rows are built and the list stays empty.
			if (m_iUiLogic != null && Logic16Word != null)
			{
				m_ltAddPropertys = Logic16Word.GetAllPropLookStar();
				string tempGOPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_SpecsModel2.prefab";//插入到底部的item的path
				bool isFirst;
				int i = 0;
				foreach (var item in m_ltAddPropertys)
				{
					// Unknown ids are skipped before a row is instantiated, so no untracked row is left.
					// i is not incremented, so the row shading keeps alternating across the skip.
					if (!PropertyData.Dict.ContainsKey(item.Key))
					{
						continue;
					}

					GameObject tempGO = UiLogic.AddPanelWithPathAndLoacalData(tempGOPath, m_uiTableMountProperty.transform);
					if (tempGO != null)
					{
						UiEquipmentPropItemPanel uiPropItem = tempGO.GetComponent<UiEquipmentPropItemPanel>();
						if (uiPropItem != null)
						{
							int id = item.Key;
							// The value is truncated, not rounded: 12.7 is shown as 12.
							int val = (int)item.Value;
							string strVal = val.ToString();
							PropertyData m_PropertyData = PropertyData.Dict[id];
							//********阻挡精灵人物攻击与最大最小攻击问题**********
							int minAct = 0;
							int maxAct = 0;
							//全局攻击,只显示一条，界面显示最大最小值 by 07-01-18
							if (val != 0)
							{
								if (id == 103)  //最大攻击
								{
									maxAct = val;

									if ((minAct != 0) && (maxAct != 0))
									{
										id = 1;
										strVal = minAct + "~" + maxAct;
									}
								}

								if (id == 102)  //最小攻击
								{
									minAct = val;

									if ((minAct != 0) && (maxAct != 0))
									{
										id = 1;
										strVal = minAct + "~" + maxAct;
									}
								}
							}


							uiPropItem.Init();
							// The flag is false on even rows and true on odd rows: i = 0 gives
							// false and i = 1 gives true, so the shading alternates.
							uiPropItem.SetPorpertyInfoByStrValue(m_PropertyData, strVal.ToString(), isFirst = (i % 2) == 0 ? false : true);
							m_ltEquipPropItemPanel.Add(uiPropItem);
							// Counts only rows that were actually added.
							i++;
						}
					}
				}
				if (m_uiTableMountProperty != null)
				{
					m_uiTableMountProperty.Reposition();
				}
				if (m_uiScrollViewMountProperty != null)
				{
					// Scrolls the view back to its start after the content changed.
					m_uiScrollViewMountProperty.ResetPosition();
				}
			}
		}
		/// <summary>
		/// 添加进阶属性信息
		/// </summary>
		/// <param name="aMountLevelData"></param>
		public void SetupAddPropety(CLookStarBaseData aMountLevelData)
		{
			// Needs the rows built by RefreshMountPropertys; without any rows, nothing is shown.
			if (aMountLevelData != null && m_ltEquipPropItemPanel != null && m_ltEquipPropItemPanel.Count > 0)
			{
				for (int i = 0; i < m_ltEquipPropItemPanel.Count; i++)
				{
					if (aMountLevelData.Levelup_prop != null)
					{
						//循环进阶属性，跟当前属性比较，人物，更新属性信息
						for (int j = 0; j < aMountLevelData.Levelup_prop.Count; j++)
						{
							if (aMountLevelData.Levelup_prop[j] != null)
							{
								int addPropId = aMountLevelData.Levelup_prop[j].nID;
								if ((m_ltEquipPropItemPanel[i].nProperty != null) && (m_ltEquipPropItemPanel[i].nProperty.iId == addPropId))
								{
									int val = aMountLevelData.Levelup_prop[j].nValue;
									string strVal = val.ToString();
									m_ltEquipPropItemPanel[i].SetAddProperty(strVal);
								}
							}
						}
					}
				}
			}
		}
		#region 私有方法
		/// <summary>
		/// Removes the cost icons; both material refreshes call this first.
		/// </summary>
		private void RemoveItemList()
		{
			ToolsForUI.ClearPanelList(ref m_ltCommonSmallItemPanel, UiLogic);
		}
		#endregion
	}

}
