/*
 * Shows one mount part used as a combine material: its icon, quality-formatted name, quality frame
 * and a table of property rows, or an empty state with the tip label when no part is set. Setup
 * fills the panel from a CMountPartItemInfo and calls SetMountProp, which builds one
 * UiMountPartPropItemPanel per ltPropAdd entry through ToolsForUI.AddPanelList and OnSetupOne;
 * SetAddDefaultProp builds placeholder rows instead. Row clicks pass through SwtMountPropLock to
 * EventOnSelectProp, and the owner then calls SetMountPropLockInfo, which keeps m_ltMountPartInfo,
 * the selected properties keyed by nPropId. Init must run first because it caches the logic used
 * to create rows.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiMountMaterialPanel : UiItemCommonPanelBase
	{
		[SerializeField]
		[Tooltip("坐骑组装材料1icon")]
		public RenlabexUISprite m_uiMountCombineMaterial1Icon;

		[SerializeField]
		[Tooltip("坐骑组装材料1属性table")]
		public UITable m_uiTableMountCombineMaterial1;
		[SerializeField]
		[Tooltip("坐骑组装材料1 未装label")]
		public UILabel m_uiLabelMountCombineMaterial1;
        
        [SerializeField]
        [Tooltip("坐骑材料品质")]
        private RenlabexUISprite m_uiSpriteMaterialQuality;
        
        [SerializeField]
        [Tooltip("坐骑物品name")]
        private UILabel m_uiLabelMountPartName;
       
		/// <summary>
		/// Set true only by Setup with a non-null part or by SetSelectState(true); cleared by Init
		/// and ReleaseMaterial.
		/// </summary>
		public bool m_bIsExist;
		
		public DelegateOnSelectProp EventOnSelectProp;

		/// <summary>
		/// Row panels now in the table; Setup and SetAddDefaultProp replace the whole list, and
		/// ToolsForUI.ClearPanelList empties it.
		/// </summary>
		private List<UiMountPartPropItemPanel> m_ltMountPropItem;
		private UiMountCombineLogic m_iUiLogic;

		private CMountPartItemInfo m_aMountPartInfo;

		/// <summary>
		/// Selected properties, separate from the row panels; SetMountPropLockInfo adds an nPropId
		/// only if none with that id is present, so through that path it holds one entry per id.
		/// </summary>
		public List<CEquipItemPropInfo> m_ltMountPartInfo = new List<CEquipItemPropInfo>();

		public List<UiMountPartPropItemPanel> ltMountPropItem
		{
			get
			{
				return m_ltMountPropItem;
			}
		}
		
		public CMountPartItemInfo aMountPartInfo
		{
			get
			{
				return m_aMountPartInfo;
			}
		}

		public override void Init()
		{
			// The direct cast throws if UiLogic is another type; SetMountProp and
			// SetAddDefaultProp need this cached value to create rows.
			m_iUiLogic = (UiMountCombineLogic)UiLogic;
			m_bIsExist = false;

			ReleaseMaterial();
			ShowNoLockTips(true);
			base.Init();
		}

		public void Setup(CMountPartItemInfo aMountPartInfo)
		{
			// Without the tip label reference the call does nothing, not even the clearing for a
			// null part.
			if (null != m_uiLabelMountCombineMaterial1)
			{
				if (aMountPartInfo != null)
				{
					m_aMountPartInfo = aMountPartInfo;
					// Old rows are cleared before the new list is made, so AddPanelList starts
					// empty and rows of the previous part do not stay in the table.
					RemovePropList();
					m_ltMountPropItem = new List<UiMountPartPropItemPanel>();
					m_uiLabelMountCombineMaterial1.gameObject.SetActive(false);
					m_bIsExist = true;
					if (m_uiMountCombineMaterial1Icon != null)
					{
						SetIcon(m_uiMountCombineMaterial1Icon, aMountPartInfo.aModelData.icon);
					}
                   
                    if (m_uiLabelMountPartName != null)
                    {
                        m_uiLabelMountPartName.gameObject.SetActive(true);
                        // The name is coloured by the part's nQuality, while the frame below uses
                        // aModelData.quality.
                        m_uiLabelMountPartName.text = TxtData.GetItemNameFormatedByQuality(aMountPartInfo.nQuality, aMountPartInfo.aModelData.name);
                    }
                    if (m_uiSpriteMaterialQuality != null)
                    {
                        SetQualityIcon(m_uiSpriteMaterialQuality, aMountPartInfo.aModelData.quality);
                    }
                    SetMountProp();
				}
                else
                {
                    ReleaseMaterial();
                }
			}
        }
        
        public void ReleaseMaterial()
		{
			m_bIsExist = false;
			m_aMountPartInfo = null;
			RemovePropList();
            if (m_uiMountCombineMaterial1Icon != null)
            {
                m_uiMountCombineMaterial1Icon.spriteName = string.Empty;
			}
            if (m_uiLabelMountPartName != null)
            {
                m_uiLabelMountPartName.gameObject.SetActive(false);
            }
            if (m_uiLabelMountPartName != null)
            {
                m_uiLabelMountPartName.text = string.Empty;
            }
            if (m_uiSpriteMaterialQuality != null)
            {
                // The empty state resets the frame to quality 1.
                SetQualityIcon(m_uiSpriteMaterialQuality, 1);
            }
			ShowNoLockTips(true);
        }
		
		public void SetSelectState(bool isTrue)
		{
			m_bIsExist = isTrue;
		}
		
		public void SetMountProp()
		{
			string strFileName = string.Empty;
			
			strFileName = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_attributeModel1.prefab";
			
			// Rows are built only when both the part and the cached logic exist; the row count is
			// ltPropAdd.Count, so an empty list gives no rows, and OnSetupOne is the per-row
			// callback.
			if(m_aMountPartInfo != null && m_iUiLogic != null) 
			{
				if(m_uiTableMountCombineMaterial1 != null && m_uiTableMountCombineMaterial1 != null)
				{
					ToolsForUI.AddPanelList(
						ref m_ltMountPropItem,
						m_iUiLogic,
						m_aMountPartInfo.ltPropAdd.Count,
						strFileName,
						m_uiTableMountCombineMaterial1.transform,
						OnSetupOne);
				
					// Lays the table out again after rows are added.
					m_uiTableMountCombineMaterial1.Reposition();
				}
			}
        }
       
        /// <summary>
        /// Fills the first row that has no property with EquipInfo and marks its toggle selected.
        /// Example: rows hold [A, null, null], so the second row gets EquipInfo; when every row is
        /// filled nothing changes. With no row list the tip label is shown instead.
        /// </summary>
        public void SetAddMountProp(CEquipItemPropInfo EquipInfo, int nQuality = 0)
        {
            if (m_ltMountPropItem != null)
            {
				ShowNoLockTips(false);
				for (int i = 0; i < m_ltMountPropItem.Count; i ++)
				{
                    if (m_ltMountPropItem[i].aMountItemInfo == null)
					{
                        m_ltMountPropItem[i].Setup(EquipInfo, true);
						break;
					}
				}
			}
			else
			{
				ShowNoLockTips(true);
			}
        }
        
		/// <summary>
		/// nIndex indexes ltPropAdd, so it stays in range while the row count equals that Count;
		/// each row's click is routed to SwtMountPropLock.
		/// </summary>
		private void OnSetupOne(UiMountPartPropItemPanel aPanel, int nIndex)
		{
            if (aPanel != null && m_aMountPartInfo != null)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.EventOnSelectProp = SwtMountPropLock;
                aPanel.Setup(m_aMountPartInfo.ltPropAdd[nIndex], false);
			}
		}
        /// <summary>
        /// 添加材料默认选项属性
        /// </summary>
        /// <param name="nCount"></param>
		public void SetAddDefaultProp(int nCount)
		{
            // Placeholder rows show "???" and get no EventOnSelectProp, so clicks on them report
            // nothing. A count of zero or less only shows the tip label and keeps the existing
            // rows.
            if (nCount > 0)
            {
				ShowNoLockTips(false);
                RemovePropList();
                m_ltMountPropItem = new List<UiMountPartPropItemPanel>();
                if (m_uiTableMountCombineMaterial1 != null)
                {
                    ToolsForUI.AddPanelList(ref m_ltMountPropItem, m_iUiLogic, nCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_attributeModel1.prefab", m_uiTableMountCombineMaterial1.transform,
                        (UiMountPartPropItemPanel aPanel, int nIndex) =>
                        {
                            if (aPanel != null)
                            {
                                aPanel.UiLogic = UiLogic;
                                aPanel.Init();
                                aPanel.Setup(null, false);
                            }
                        });
					m_uiTableMountCombineMaterial1.Reposition();
                }
            }
            else
            {
                ShowNoLockTips(true);
            }
        }

        /// <summary>
        /// 是否选中状态
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="IsSelect"></param>
        private void SwtMountPropLock(UiMountPartPropItemPanel panel, bool IsSelect = false)
        {
            // Only rows holding a property are forwarded; the owner also receives this material
            // panel, so it can tell which material the row belongs to.
            if (panel != null && panel.aMountItemInfo != null && EventOnSelectProp != null)
            {
                EventOnSelectProp(this, panel, IsSelect);
            }
        }
        
        /// <summary>
        /// 选择后确定显示
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="IsSelect"></param>
		public void SetMountPropLockInfo(UiMountPartPropItemPanel panel, bool IsSelect = false)
		{
			// Adds the row's property when IsSelect is true and its nPropId is absent; removes it
			// when IsSelect is false and the id is present; any other case leaves the list as it
			// is. Example: the list holds id 5; selecting a row with id 7 adds it, and deselecting
			// the row with id 5 removes it. panel.aMountItemInfo must be non-null.
			if ( !IsExist(panel.aMountItemInfo.nPropId))
			{
				if (IsSelect)
				{
					if (!IsExist(panel.aMountItemInfo.nPropId))
					{
						m_ltMountPartInfo.Add(panel.aMountItemInfo);
					}
				}
			}
			else
			{
				if (!IsSelect)
				{
					if (IsExist(panel.aMountItemInfo.nPropId))
					{
						m_ltMountPartInfo.Remove(panel.aMountItemInfo);
					}
				}
			}
		}
        
		/// <summary>
		/// Linear scan of the selection list by nPropId.
		/// </summary>
		private bool IsExist(int nId)
		{
			for (int i = 0; i < m_ltMountPartInfo.Count; i++)
			{
				if (m_ltMountPartInfo[i].nPropId == nId)
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// 移除添加属性列表
        /// </summary>
        public void RemovePropList()
		{
			if (m_ltMountPropItem != null && UiLogic != null)
			{
				ToolsForUI.ClearPanelList(ref m_ltMountPropItem, UiLogic);
			}
		}
		
		/// <summary>
		/// Turns the first row with this id back into a placeholder, drops matching selections and
		/// lays the table out again; with no row list or no UiLogic, nothing is changed, the
		/// selections included.
		/// </summary>
		public void RemovePropById(int nPropId)
		{
			if (m_ltMountPropItem != null && UiLogic != null)
			{
				for (int i = 0; i < m_ltMountPropItem.Count; i++)
				{
					if (m_ltMountPropItem[i].aMountItemInfo != null && m_ltMountPropItem[i].aMountItemInfo.nPropId == nPropId)
					{
                        m_ltMountPropItem[i].Setup(null);
						break;
					}
				}
				for (var i = 0; i < m_ltMountPartInfo.Count; i++)
				{
					if (m_ltMountPartInfo[i].nPropId == nPropId)
					{
						m_ltMountPartInfo.Remove(m_ltMountPartInfo[i]);
					}
				}
                if (m_uiTableMountCombineMaterial1 != null)
                {
                    m_uiTableMountCombineMaterial1.Reposition();
				}
			}
			
		}
		
		/// <summary>
		/// Drops selections for the id without touching any row.
		/// </summary>
		public void CanclSelectProp(int nPropId)
		{
			for (var i = 0; i < m_ltMountPartInfo.Count; i++)
			{
				if (m_ltMountPartInfo[i].nPropId == nPropId)
				{
					m_ltMountPartInfo.Remove(m_ltMountPartInfo[i]);
				}
			}
		}
		
		/// <summary>
		/// With IsTrue false every filled row is drawn white; with IsTrue true filled rows are
		/// white when selected and grey otherwise. Example: IsTrue true, rows with ids 3 and 4,
		/// only 3 selected, so 3 is white and 4 grey. Empty rows are skipped.
		/// </summary>
		public void SetPropGray(bool IsTrue = false)
		{
            if (m_ltMountPropItem != null)
            {
                for (var i = 0; i < m_ltMountPropItem.Count; i++)
				{
					bool IsShowColor = IsTrue;
					if (IsTrue && m_ltMountPropItem[i].aMountItemInfo != null)
					{
						IsShowColor = IsExist(m_ltMountPropItem[i].aMountItemInfo.nPropId);
					}
					else
					{
						IsShowColor = !IsTrue;
					}
                    if (m_ltMountPropItem[i].aMountItemInfo != null)
                    {
                        m_ltMountPropItem[i].SetPropGray(IsShowColor);
                    }
                }
            }
		}

		public void ShowNoLockTips(bool isTrue)
		{
			if (m_uiLabelMountCombineMaterial1 != null)
			{
				m_uiLabelMountCombineMaterial1.gameObject.SetActive(isTrue);
			}
		}
		
		/// <summary>
		/// Unlike ReleaseMaterial, this also empties the selection list.
		/// </summary>
		public void ReleaseMountInfo()
		{
			RemovePropList();
			ReleaseMaterial();
			if (m_ltMountPartInfo != null)
			{
				m_ltMountPartInfo.Clear();
			}
		}
		
		public override void Release()
		{
			ReleaseMountInfo();
			m_aMountPartInfo = null;
			// Drops the handler so the owner is not called after release.
			EventOnSelectProp = null;
			base.Release();
		}
		
		public delegate void DelegateOnSelectProp(UiMountMaterialPanel MaterialPanel, UiMountPartPropItemPanel panel, bool IsSelect = false);
	}
}
