/*
 * Builds the scrollable list of identify rows. Init caches the logic and loads an effect onto
 * m_aEffetc. ShowFinished first creates one row per entry of m_dictEquipCount, then one per entry
 * of m_dicSuitEquip marked as suit. It fills each row with money, item and count, then lays out
 * the table and scroll view again. Release removes each created row through the logic, removes the
 * effect and drops the list.
 */
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	using UnityEngine;

	[BomberUiPanelEditor]
	public class UiAllEquipIdentifyDesigner : NGUIDesignerBase
	{
		#region 编辑器变量
		[SerializeField]public UITable m_uiTableItemPanelGroup;
		[SerializeField]public UIScrollView m_aItemPanelScroll;
		[SerializeField][Header("特效")]public GameObject m_aEffetc;

		#endregion

		private UiAllIdentifyLogic m_iUiLogic;

		private List<UiAllEquipIdentifyPanel> m_AllEquipIdentifySelect = null;
		private bool EffetcKey = false;


		public UiAllEquipIdentifyDesigner()
		{
			
		}

		public override void Init()
		{
			base.Init();

			// The logic is cast again only when the attached logic differs from the cached one.
			if (this.UiLogic != m_iUiLogic) {
				m_iUiLogic = (UiAllIdentifyLogic)(UiLogic);
			}

			if (m_aEffetc != null) {
				// EffetcKey is passed by reference so loading and the removal in Release, which
				// uses the same effect id, share one state flag.
				LoadUiEffect(91100947,m_aEffetc.transform,ref EffetcKey);
			}
		}

		public override void Release()
		{
			if (m_iUiLogic != null && m_AllEquipIdentifySelect != null) {
				for (int i = 0; i < m_AllEquipIdentifySelect.Count; ++i) {
					if (m_AllEquipIdentifySelect[i] != null) {
						m_iUiLogic.RemovePanel(m_AllEquipIdentifySelect[i].gameObject);
					}
				}
			}

			if (m_aEffetc != null) {
				RemoveUiEffect(91100947,m_aEffetc.transform,ref EffetcKey);
			}

			if (m_AllEquipIdentifySelect != null) {
				m_AllEquipIdentifySelect.Clear();
				m_AllEquipIdentifySelect = null;
			}
			m_iUiLogic = null;
			base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			if (m_iUiLogic != null) {
				OnAllIdentifyPanel(m_iUiLogic.m_dictEquipCount);
				OnAllIdentifyPanel(m_iUiLogic.m_dicSuitEquip,true);
			}
		}

		private void OnAllIdentifyPanel(MELRATRADictionary<int,IdentifyModel> ltNormalEquip,bool bIsSuit = false)
		{
			// An empty dictionary returns at once, so neither the table nor the scroll view is
			// laid out again for it.
			if (ltNormalEquip.AllElement.Count == 0) {
				return;
			}

			// The list is created once and shared by both calls, so Release reaches rows from both
			// the normal and the suit passes.
			if (m_AllEquipIdentifySelect == null) {
				m_AllEquipIdentifySelect = new List<UiAllEquipIdentifyPanel>();
			}
			int length = 0;
			length = ltNormalEquip.AllElement.Count;
			UiAllEquipIdentifyPanel aUiAllEquipIdentifyPanel = null;
			for (int i = 0; i < length; ++i) {
				// The entry key is used both to read the entry and as the quality argument to
				// SetBackLabel; suit rows ignore that argument there.
				int nItemIndex = ltNormalEquip.AllElement[i].key;
				GameObject aPanel = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.StrAllIdentifyItemPanelPath,m_uiTableItemPanelGroup.transform);
				if (aPanel != null) {
					aUiAllEquipIdentifyPanel = aPanel.GetComponent<UiAllEquipIdentifyPanel>();
					if (aUiAllEquipIdentifyPanel != null) {
						aUiAllEquipIdentifyPanel.SetFrontLabel(ltNormalEquip[nItemIndex].nMoney);
						aUiAllEquipIdentifyPanel.SetItemPanel(m_iUiLogic,ltNormalEquip[nItemIndex].nItemId,ltNormalEquip[nItemIndex].nNum);
						aUiAllEquipIdentifyPanel.SetBackLabel(nItemIndex,ltNormalEquip[nItemIndex].nNum,bIsSuit);
						m_AllEquipIdentifySelect.Add(aUiAllEquipIdentifyPanel);
					}
				}
			}

			// Repositioning runs once after all rows are added, and ResetPosition moves the scroll
			// view back to its starting position.
			if (m_uiTableItemPanelGroup != null) {
				m_uiTableItemPanelGroup.Reposition();
			}

			if (m_aItemPanelScroll != null) {
				m_aItemPanelScroll.ResetPosition();
			}
		}
	}
}
