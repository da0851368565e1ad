/*
 * Lists one row per entry of the logic's Lt_Effects, each row built from a prefab under the table
 * and filled by its index. Init wires the close button, ShowFinished rebuilds the rows, and
 * Release destroys them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiPetJewelCanEffectDesigner : NGUIDesignerBase
	{
		[Tooltip("技能Table")]
		[SerializeField] private UITable m_tabJewelSkill = null;
		[Tooltip("ScrollView")]
		[SerializeField] private UIScrollView m_scrollow = null;

		[Tooltip("关闭按钮")]
		[SerializeField] private GameObject m_objClose = null;

		private List<UiPetJewelCanEffectPanel> m_JewelPetPanel = null;
		private UiPetJewelCanEffectLogic m_uiLogic = null;

		public override void Init()
		{
			m_uiLogic = UiLogic as UiPetJewelCanEffectLogic;

			global::ToolsForUI.AddClickEvent(m_objClose, OnClickClose);

			base.Init();
		}

		public override void ShowFinished()
		{
			SetPetNamePanel();
			base.ShowFinished();
		}

		public override void Release()
		{
			global::ToolsForUI.ClearPanelList<UiPetJewelCanEffectPanel>(ref m_JewelPetPanel, m_uiLogic);
			base.Release();
		}
	   
		private void OnClickClose(GameObject go)
		{
			m_uiLogic.Close();
		}

		private void SetPetNamePanel()
		{
			if (m_uiLogic.Lt_Effects != null)
			{
				// Clears the old rows before adding new ones, so showing the panel again does not
				// leave duplicate rows.
				global::ToolsForUI.ClearPanelList<UiPetJewelCanEffectPanel>(ref m_JewelPetPanel, m_uiLogic);

				if(m_uiLogic.Lt_Effects.Count != 0)
				{
					global::ToolsForUI.AddPanelList(ref m_JewelPetPanel, m_uiLogic, m_uiLogic.Lt_Effects.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_SkillBuffPetWindow_Model.prefab", m_tabJewelSkill.transform, (item, idx) =>
					{
						item.UiLogic = m_uiLogic;
						item.Init();

						item.SetData(m_uiLogic.Lt_Effects[idx]);
					});
				}
				
				// Runs even when the list is empty, so the table lays out after the rows are
				// cleared.
				m_tabJewelSkill.Reposition();
			}
		}
	}
}
