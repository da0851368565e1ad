/*
 * Drives the mount main window: it picks one of three mount lists (upgrade, fashion, spirit),
 * builds a list item panel for each mount, and shows the chosen mount in the info panel. Init
 * hooks the logic events, the tab clicks, the page-centering callback and the fashion red-point
 * event, and Release removes those hooks. ShowFinished then opens the right tab and selects a
 * mount, and sets the fashion badges. Every tab click goes through SetMountBigItem, which rebuilds
 * the item panels and selects a mount through OnClickMount. OnClickMount stores that mount's panel
 * in m_aUseMountPanel so it can be highlighted and refreshed later.
 */
using RENLABEX.Ui;
namespace RENLABEX.Ui
{
#region External Namespace
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
#endregion

    public class UiMountMainDesigner : NGUIDesignerBase
    {
        #region private member variables
        [SerializeField]
		[Tooltip("坐骑信息")]
        private UiMountInfoPanel				m_aUiMount;

		[SerializeField]
		[Tooltip("所有坐骑Table")]
		private UITable							m_uiTableAllMounts;
		
		[SerializeField]
		[Tooltip("所有坐骑scrollView")]
		private UIScrollView					m_uiScrollView;
		
		[SerializeField]
		[Tooltip("升阶坐骑按钮")]
		private UIToggle						m_uiBtnUpgrate;
		
		[SerializeField]
		[Tooltip("时装坐骑按钮")]
		private UIToggle						m_uiBtnFashion;

		[SerializeField]
		[Tooltip("升阶坐骑按钮")]
		private UIToggle						m_uiBtnUpgrate_HaveSpirit;
		
		[SerializeField]
		[Tooltip("时装坐骑按钮")]
		private UIToggle						m_uiBtnFashion_HaveSpirit;

		[SerializeField]
		[Tooltip("时装坐骑按钮")]
		private UIToggle						m_uiBtnSpiritMount_HaveSpirit;
		
		[SerializeField]
		[Tooltip("点table")]
		private UITable							m_uiTablePoint;
		
		[SerializeField]
		[Tooltip("时装按钮红点")]
		private UiCommonRedPointPanel			m_uiFashionRedPoint;

		[SerializeField]
		[Tooltip("时装按钮红点2")]
		private UiCommonRedPointPanel			m_uiFashionRedPoint1;

		public UICenterOnChild					m_uiCenterOnChild;

		[SerializeField]
		[Tooltip("带灵兽页签的标签组")]
		private UnityEngine.GameObject			m_goHaveSpiritToggleRoot;

		[SerializeField]
		[Tooltip("不带灵兽页签的标签组")]
		private UnityEngine.GameObject			m_goNoHaveSpiritToggleRoot;
		
		/// <summary>
		/// Item panels built from the current tab's mount list, in the same order as that list;
		/// SetDefaultMount and SetMountBigItem search it by MountId.
		/// </summary>
		private List<UiMountListPanel>			m_ltMountBigItem;
		public int								m_nCountPage = 6;
		
		/// <summary>
		/// Holds the list last passed to SetMountBigItem, which is the list the item panels were
		/// built from.
		/// </summary>
		private List<CMountInfo>				m_ltMountList = new List<CMountInfo>();
		private UiMountMainLogic				m_aLogic;
		
        private List<UiMountMainItemPointPanel>	m_ltMountMainPointPanel;
		
		/// <summary>
		/// Page index from the center-on-child component; a value of -1 from that component is
		/// stored as 0.
		/// </summary>
		private int								nCurIndex;
		
		/// <summary>
		/// Panel of the mount that is currently selected; OnClickMount sets it and highlights it
		/// again.
		/// </summary>
		private UiMountListPanel				m_aUseMountPanel;
		
		#endregion
		
        #region public functions
		/// <summary>
		/// 初始化
		/// </summary>
		public override void Init()
		{
			base.Init();
			m_aLogic = this.UiLogic as UiMountMainLogic;
			if(m_aLogic != null)
			{
				m_aLogic.EventHaveMountChange += OnHaveMountChange;
				m_aLogic.EventRefreshUseMount += OnRefreshUseMount;
				// Power value changes of the role are passed on to the info panel through
				// OnRefreshMountGsValue.
				m_aLogic.MoudlePlay.RoleInfo.EventRefreshGsValue += OnRefreshMountGsValue;
			}
			
			if(null != m_uiBtnUpgrate)
			{
				UIEventListener.Get(m_uiBtnUpgrate.gameObject).onClick = OnClickUpgateMount;
			}
			
			if(null != m_uiBtnFashion)
			{
				UIEventListener.Get(m_uiBtnFashion.gameObject).onClick = OnClickFashionMount;
			}

			if(null != m_uiBtnUpgrate_HaveSpirit)
			{
				UIEventListener.Get(m_uiBtnUpgrate_HaveSpirit.gameObject).onClick = OnClickUpgateMount;
			}
			
			if(null != m_uiBtnFashion_HaveSpirit)
			{
				UIEventListener.Get(m_uiBtnFashion_HaveSpirit.gameObject).onClick = OnClickFashionMount;
			}

			if (null != m_uiBtnSpiritMount_HaveSpirit)
			{
				UIEventListener.Get(m_uiBtnSpiritMount_HaveSpirit.gameObject).onClick = OnClickSpiritMount;
			}

			if(null != m_uiCenterOnChild)
			{
				m_uiCenterOnChild.onCenter += OnCenter;
			}
			
			if(m_aUiMount != null)
			{
				m_aUiMount.UiLogic = UiLogic;
				m_aUiMount.Init();
			}
			
			// 红点注册
			if (null != m_aLogic.MoudlePlay)
			{
				// Fashion red-point changes come back through RedPointStateChange; Release removes
				// this same handler.
				m_aLogic.MoudlePlay.LogicRedPoint.RegistRedPointEvt((int)RedPointFunctionType.MOUNT_FASHION, RedPointStateChange);
			}
			// Both badges start hidden; SetFashionRedPoint works out their real state in
			// ShowFinished.
			if(null != m_uiFashionRedPoint)
			{
				m_uiFashionRedPoint.RedPointStateChange(false);
			}
			
			if(null != m_uiFashionRedPoint1)
			{
				m_uiFashionRedPoint1.RedPointStateChange(false);
			}

			//---------是否显示带灵兽的坐骑--------------------------------
			if (m_aLogic.IsShowSpiritTabe)//显示
			{
				// Exactly one of the two tab groups is shown, so only one copy of each tab can be
				// clicked.
				if (null != m_goHaveSpiritToggleRoot)
				{
					m_goHaveSpiritToggleRoot.SetActive(true);
				}
				
				if (null != m_goNoHaveSpiritToggleRoot)
				{
					m_goNoHaveSpiritToggleRoot.SetActive(false);
				}
			}
			else//不显示
			{
				if (null != m_goHaveSpiritToggleRoot)
				{
					m_goHaveSpiritToggleRoot.SetActive(false);
				}
				
				if (null != m_goNoHaveSpiritToggleRoot)
				{
					m_goNoHaveSpiritToggleRoot.SetActive(true);
				}
			}
		}

		private void OnCenter(GameObject centeredObject)
        {
			// A -1 index is treated as page 0, so the first dot is highlighted.
			if(m_uiCenterOnChild.mCurIndex == -1)
			{
				nCurIndex = 0;
			}
			else
			{
				nCurIndex = m_uiCenterOnChild.mCurIndex;
			}
			
			//到达第几页
			if(null != m_ltMountMainPointPanel)
			{
				// Only the dot whose index equals the page is highlighted; for example, page 2
				// lights dot 2 and turns all the others off.
				for (int i = 0; i < m_ltMountMainPointPanel.Count; i++)
				{
					m_ltMountMainPointPanel[i].Setup(nCurIndex == i);
				}
			}
		}
		
		/// <summary>
		/// 时装红点状态变化处理
		/// </summary>
		/// <param name="aType">A type.</param>
		/// <param name="bState">If set to <c>true</c> b state.</param>
		private void RedPointStateChange(RedPointFunctionType aType, bool bState)
		{
			// Other red-point types are ignored; both badges always show the same state.
			if (RedPointFunctionType.MOUNT_FASHION == aType)
			{
				if(null != m_uiFashionRedPoint)
				{
					m_uiFashionRedPoint.RedPointStateChange(bState);
				}
				
				if(null != m_uiFashionRedPoint1)
				{
					m_uiFashionRedPoint1.RedPointStateChange(bState);
				}
			}
		}
		
		// 点击带灵兽的坐骑（新的页签）
		private void OnClickSpiritMount(GameObject go)
		{
			if(m_aLogic.ltSpiritMount != null)
			{
				// Rebuilds the item list from the spirit mounts and then turns on that tab's
				// toggle, so the tab also looks selected when this is called from code with a null
				// sender.
				SetMountBigItem(m_aLogic.ltSpiritMount);
				if(null != m_uiBtnSpiritMount_HaveSpirit)
				{
					m_uiBtnSpiritMount_HaveSpirit.value = true;
				}
			}
		}

		// 点击时装按钮
		private void OnClickFashionMount(GameObject go)
		{
			if(m_aLogic.ltFashionMount != null)
			{
				SetMountBigItem(m_aLogic.ltFashionMount);
				if(null != m_uiBtnFashion)
				{
					// The button in the group without spirit is set, and the copy in the spirit
					// group is set below.
					m_uiBtnFashion.value = true;
				}
				if(null != m_uiBtnFashion_HaveSpirit)
				{
					m_uiBtnFashion_HaveSpirit.value = true;
				}
			}
		}
		
		// 点击升阶按钮
		private void OnClickUpgateMount(GameObject go)
		{
			// Nothing changes if the logic has no upgrade list, so the tab and the item list keep
			// their current state.
			if(m_aLogic.ltUpgrateMount != null)
			{
				SetMountBigItem(m_aLogic.ltUpgrateMount);
				if(null != m_uiBtnUpgrate)
				{
					m_uiBtnUpgrate.value = true;
				}
				if(null != m_uiBtnUpgrate_HaveSpirit)
				{
					m_uiBtnUpgrate_HaveSpirit.value = true;
				}
			}
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			
			// 设置默认坐骑
			SetDefaultMount();
			
			// 时装红点显示
			SetFashionRedPoint();
		}

		// 有时装坐骑是否显示红点
		private void SetFashionRedPoint()
		{
			if(m_aLogic.ltFashionMount != null)
			{
				// The badge is shown as soon as one fashion mount has an unlock item but is not
				// yet open; the loop stops at that mount.
				bool bIsRedShow = false;		// 是否显示红点
				for(int i=0; i<m_aLogic.ltFashionMount.Count; i++)
				{
					int nMountId = m_aLogic.ltFashionMount[i].MountId;
					bool bHaveUnLockItem = m_aLogic.HaveUnLockItem(nMountId);
					if(bHaveUnLockItem && !m_aLogic.ltFashionMount[i].Open)
					{
						bIsRedShow = true;
						break;
					}
				}
				if(null != m_uiFashionRedPoint)
				{
					m_uiFashionRedPoint.RedPointStateChange(bIsRedShow);
				}
				
				if(null != m_uiFashionRedPoint1)
				{
					m_uiFashionRedPoint1.RedPointStateChange(bIsRedShow);
				}
			}
		}
		private void SetDefaultMount()
		{
			if(null != m_aLogic)
			{
				// When the parent main frame passes exactly one parameter, that parameter is read
				// as the id of a mount to jump to on the spirit tab.
				if(m_aLogic.ParentLogic != null && m_aLogic.ParentLogic is UiMainFrameLogic && 
				   m_aLogic.ParentLogic.Paras != null && m_aLogic.ParentLogic.Paras.Length == 1)
				{
					int nId = (int)m_aLogic.ParentLogic.Paras[0];
					// Clears the parameters so the jump happens once and later openings fall back
					// to the current horse.
					m_aLogic.ParentLogic.ClearParas();
					
					// 默认选中第一个
					OnClickSpiritMount(null);
					if(m_aLogic.ltSpiritMount != null)
					{
						for(int i=0; i<m_aLogic.ltSpiritMount.Count; i++)
						{
							if(nId == m_aLogic.ltSpiritMount[i].MountId)
							{
								// Rows hold three items each; for i = 7 the row is (7 - 1) / 3 =
								// 2, and nX = 2 * 89 = 178.
								int nRow = (i - i % 3) / 3;		// 行数
								int nX = nRow * 89;
								m_uiScrollView.gameObject.transform.localPosition = new Vector3(m_uiScrollView.gameObject.transform.localPosition.x,
								                                                                nX,
								                                                                m_uiScrollView.gameObject.transform.localPosition.z);
								// The clip offset moves by -nX while the view moves by +nX, so the
								// clipped panel scrolls without its visible window moving on
								// screen.
								m_uiScrollView.panel.clipOffset = new Vector2(m_uiScrollView.panel.clipOffset.x, -nX);
								break;
							}
						}
						
						// 模拟点击到choose.
						if(null != m_ltMountBigItem)
						{
							// Selects the panel of the requested mount, as if it had been clicked,
							// so the info panel shows that mount.
							for(int i=0; i<m_ltMountBigItem.Count; i++)
							{
								if(null != m_ltMountBigItem[i] && null != m_ltMountBigItem[i].Mount &&
								   m_ltMountBigItem[i].Mount.MountId == nId)
								{
									OnClickMount(m_ltMountBigItem[i].Mount, m_ltMountBigItem[i]);
									break;
								}
							}
						}
					}
				}
				else
				{
					MountBaseData mountBaseData = null;
					// Without a parameter, the tab follows the base data of the horse in use; if
					// no base data is found for it, no tab is opened.
					AData<MountBaseData>.Dict.TryGetValue(m_aLogic.MoudlePlay.LogicMount.aMountInfo.nCurHorse, out mountBaseData);
					if(null != mountBaseData)
					{
							//灵兽的	
						if (mountBaseData.is_spirit == 1)
						{
							OnClickSpiritMount(null);
						}
							//非时装的坐骑
						else if (mountBaseData.is_fashion == 0)
						{
							OnClickUpgateMount(null);
						}
							//时装坐骑
						else
						{
							OnClickFashionMount(null);
						}
						
					}
				}
			}
		}
		
		private void SetMountPoint()
		{
			if(m_ltMountBigItem != null && m_uiTablePoint != null)
			{
				int nNum = m_ltMountBigItem.Count;
				UiMountMainItemPointPanel aItem = null;
				
				if(m_ltMountMainPointPanel == null)
				{
					m_ltMountMainPointPanel = new List<UiMountMainItemPointPanel>();
				}
				
				// Creates one page dot for each item panel; if a prefab has no dot component, its
				// object is destroyed and no dot is added.
				for (int i = 0; i < nNum; i++ )
				{
					GameObject goItem = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/point_model.prefab", m_uiTablePoint.transform);
					if (null != goItem)
					{
						aItem = goItem.GetComponent<UiMountMainItemPointPanel>();
						if (null != (aItem as UiMountMainItemPointPanel))
						{
							aItem.UiLogic = this.UiLogic;
							aItem.Init();
							aItem.Setup(false);
							m_ltMountMainPointPanel.Add(aItem);
						}
						else
						{
							GameObject.Destroy(goItem);
						}
					}
				}
				
				m_uiTablePoint.Reposition();
			}
		}
		
		private void SetMountBigItem(List<CMountInfo> ltMountInfo)
		{
			// If there is no table to hold the items, the method returns without changing the list
			// or the selection.
			if(null == m_uiTableAllMounts)
			{
				return;
			}
			
			if(ltMountInfo != null)
			{
				m_ltMountList = ltMountInfo;
				
				int nNum = ltMountInfo.Count;
				
				// Destroys the old item panels and dots before new panels are added, so items from
				// an earlier tab are not left in the table.
				RemoveMountList();
				UiMountListPanel aItem = null;
				
				if(m_ltMountBigItem == null)
				{
					m_ltMountBigItem = new List<UiMountListPanel>();
				}
				
				for (int i = 0 ; i < nNum; i++ )
				{
					GameObject goItem = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountWindow_ItemModel.prefab", m_uiTableAllMounts.transform);
					if (null != goItem)
					{
						// Each item starts at the table origin; the Reposition calls below then
						// lay the items out.
						goItem.transform.localPosition = Vector3.zero;
						aItem = goItem.GetComponent<UiMountListPanel>();
						if (null != (aItem as UiMountListPanel))
						{
							aItem.UiLogic = this.UiLogic;
							aItem.Init();
							aItem.Setup(ltMountInfo[i], OnClickMount);
							m_ltMountBigItem.Add(aItem);
						}
						else
						{
							GameObject.Destroy(goItem);
						}
					}
				}
				
				m_uiTableAllMounts.Reposition();
				m_uiTableAllMounts.Reposition();
				
				if(null != m_uiScrollView)
				{
					// Scrolls back to the start after the items have been rebuilt.
					m_uiScrollView.ResetPosition();
				}
				
				if(m_ltMountList.Count > 0)
				{
					CMountInfo mountInfo = null;
					for(int i = 0 ; i < m_ltMountList.Count ; i++)
					{
						// Looks for the horse in use; there is no break, so if several entries
						// match, the last one is kept.
						if(null != m_aLogic.MountSysInfo && m_ltMountList[i].MountId == m_aLogic.MountSysInfo.nCurHorse)
						{
							mountInfo = m_ltMountList[i];
						}
					}
					
					if (null == mountInfo)
					{
						// If the horse in use is not in this list, the first mount is selected
						// instead.
						mountInfo = m_ltMountList[0];
					}
					
					if(null != mountInfo && null != m_ltMountBigItem)
					{
						for(int i = 0 ; i < m_ltMountBigItem.Count ; ++i)
						{
							// Finds the panel that shows the chosen mount, so OnClickMount
							// highlights the right item.
							if(m_ltMountBigItem[i].Mount.MountId == mountInfo.MountId)
							{
								m_aUseMountPanel = m_ltMountBigItem[i];
								if(null != m_aUseMountPanel)
								{
									break;
								}
							}
						}
					}
					
					OnClickMount(mountInfo, m_aUseMountPanel);
				}
			}
		}
		
		private void DragFinished()
		{
			// Does the same page and dot update as OnCenter, but only when both the centering
			// component and the dots exist.
			if(m_uiCenterOnChild != null && m_ltMountMainPointPanel != null)
			{
				if(m_uiCenterOnChild.mCurIndex == -1)
				{
					nCurIndex = 0;
				}
				else
				{
					nCurIndex = m_uiCenterOnChild.mCurIndex;
				}
				
				//到达第几页
				for (int i = 0; i < m_ltMountMainPointPanel.Count; i++)
				{
					m_ltMountMainPointPanel[i].Setup(nCurIndex == i);
				}
			}
		}
		
		private void OnRefreshMountGsValue(int nOldValue, int nNowGsValue)
		{
			if(m_aUiMount != null)
			{
				m_aUiMount.RefreshGsValue(nOldValue, nNowGsValue);
			}
		}
		private void RemoveMountList()
		{
			if (null != m_aLogic)
			{
				if (null != m_ltMountMainPointPanel)
				{
					// Both lists are cleared through the UI helper, with the logic passed in.
					ToolsForUI.ClearPanelList<UiMountMainItemPointPanel>(ref m_ltMountMainPointPanel, m_aLogic);
				}
				if (null != m_ltMountBigItem)
				{
					ToolsForUI.ClearPanelList<UiMountListPanel>(ref m_ltMountBigItem, m_aLogic);
				}
			}
		}
		
		/// <summary>
		/// 释放
		/// </summary>
		public override void Release()
		{
			if(null != m_aLogic)
			{
				// These removals match the subscriptions made in Init, so no handler stays hooked
				// after the window is released.
				m_aLogic.EventHaveMountChange -= OnHaveMountChange;
				m_aLogic.EventRefreshUseMount -= OnRefreshUseMount;
				m_aLogic.MoudlePlay.RoleInfo.EventRefreshGsValue -= OnRefreshMountGsValue;
				// 红点注销
				if (null != m_aLogic.MoudlePlay)
				{
					m_aLogic.MoudlePlay.LogicRedPoint.UnRegistRedPointEvt((int)RedPointFunctionType.MOUNT_FASHION, RedPointStateChange);
				}
			}
			
			if(null != m_aUiMount)
			{
				m_aUiMount.Release();
			}
			
			if(null != m_uiCenterOnChild)
			{
				m_uiCenterOnChild.onCenter -= OnCenter;
			}
			
			// 释放所有坐骑列表
			RemoveMountList();
			
			// Resets the list and selection state so the next Init and ShowFinished begin empty.
			if(m_ltMountList != null && m_ltMountList.Count > 0)
			{
				m_ltMountList.Clear();
			}
			nCurIndex = 0;
			m_aUseMountPanel = null;
			
			base.Release();
		}
		
		/// <summary>
		/// 刷新使用坐骑
		/// </summary>
		private void OnRefreshUseMount()
		{
			if (null != m_aUiMount)
			{
				m_aUiMount.Refresh();
			}

			// Refreshes the status of each item panel, so the in-use marks follow the logic after
			// the mount in use has changed.
			if(null != m_ltMountList && m_ltMountList.Count > 0 && null != m_ltMountBigItem)
			{
				for(int i = 0 ; i < m_ltMountBigItem.Count ; ++i)
				{
					if(null != m_ltMountBigItem[i])
					{
						m_ltMountBigItem[i].RefreshStatus();
					}
				}
			}
		}
		
		
		private void OnHaveMountChange()
		{
			// Mounts being gained or lost are handled like a change of the mount in use.
			OnRefreshUseMount();
		}
		#endregion

		#region private functions
		private void ResetUseMountPanel()
		{
			if(null != m_aUseMountPanel)
			{
				m_aUseMountPanel.RefreshStatus();
				m_aUseMountPanel = null;
			}
		}

		private void OnSetupOne(UiMountListPanel aPanel,int nIndex )
		{
			aPanel.UiLogic = UiLogic;
			aPanel.Init();
			// nIndex must be a valid index into m_ltMountList.
			aPanel.Setup(m_ltMountList[nIndex],OnClickMount);
		}
		
		private void OnClickMount(CMountInfo aMount, UiMountListPanel aPanel)
		{
			if(null != aPanel)
			{
				// A click only changes the selection and the info panel if the panel allows it.
				if(aPanel.IsCanClick())
				{
					m_aUseMountPanel = aPanel;
					
					m_aUiMount.Setup(aMount);
				}	
				
				// The stored panel is always highlighted again, so a click on a panel that cannot
				// be clicked keeps the previous selection highlighted.
				if(null != m_aUseMountPanel)
				{
					m_aUseMountPanel.SetToggleState(true);
				}
			}
		}
		#endregion
    }
}
