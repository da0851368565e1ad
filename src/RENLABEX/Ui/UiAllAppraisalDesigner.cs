/*
 * Lets the player pick which equipment qualities to appraise and whether to include all equipment,
 * and shows the resulting cost. Init subscribes UpdateMoney to the logic's money event and Release
 * removes that subscription. ShowFinished wires each configured toggle to add or remove its
 * quality on the logic and sets every toggle from the logic's current state. Each change refreshes
 * the cost label through GetAppraisaWantMoney. Editor-marked methods pass button actions on to the
 * logic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;

using LiteExtra;
#pragma warning disable 0649
namespace RENLABEX.Ui
{
	using UnityEngine;
	[BomberUiPanelEditor]
	public class UiAllAppraisalDesigner : NGUIDesignerBase {

		UiAllAppraisaLogic m_appLogic;
		public GameObject CreateTips;

		[System.Serializable]
		public class AppraisalSetUp
		{
			[Tooltip("选择的Toggle")]
			[SerializeField]public UIToggle m_uiToggle;

			[Header("需要鉴定的Ui的颜色(切记一定要修改正确（重要的事说3遍）)")]
			[Tooltip("E_Quality_White 装备品级白 \nE_Quality_Green 装备品级绿 \nE_Quality_Blue 装备品级蓝 \nE_Quality_Purple 装备品级紫 \nE_Quality_Orange 装备品级橙 \nE_Quality_Gold 装备品级金 \nE_Quality_Red 装备品级红 \nE_Quality_BlackGold 装备品级暗金")]
			[SerializeField]public E_Quality eUiAppraisalSetUpType;
		}

		[SerializeField][Header("装备强化的选择分类")]private List<AppraisalSetUp> m_uiLtAppraisalSetUp;
		[Tooltip("鉴定全部装备")]public UIToggle m_allowAllEquip;

		[SerializeField][Header("需要花费的钱")]private UILabel m_uiWantMoneyText;

		public UiAllAppraisalDesigner() {
		}

		public override void Init() {
			base.Init();
			// The "as" cast leaves m_appLogic null when the logic is another type, so no
			// subscription is made; Release checks the same field, keeping subscribe and
			// unsubscribe paired.
			m_appLogic = this.UiLogic as UiAllAppraisaLogic;
			if (m_appLogic != null) {
				m_appLogic.EventUpdateAppraisaMoney += UpdateMoney;
			}
		}
		
		public override void Release() {

			if (m_appLogic != null) {
				m_appLogic.EventUpdateAppraisaMoney -= UpdateMoney;
			}

			base.Release();
		}

		public override void ShowFinished()
		{
			if (this.UiLogic != null) {
				InitUi();
			}
			
			base.ShowFinished();
		}

		void InitUi()
		{
			for (int i = 0; i < m_uiLtAppraisalSetUp.Count; ++i) {
				if (m_uiLtAppraisalSetUp[i] != null && m_uiLtAppraisalSetUp[i].m_uiToggle != null) {
					AppraisalSetUp aModel = m_uiLtAppraisalSetUp[i];
					// aModel is declared inside the loop, so each closure captures its own entry
					// rather than the last one the loop visits.
					UIEventListener.VoidDelegate fInUiEventListener = delegate (GameObject obj) {
						SetUpAppraisal(aModel);
					};
					UIEventListener.Get(m_uiLtAppraisalSetUp[i].m_uiToggle.gameObject).onClick = fInUiEventListener;
					// A toggle starts checked when its quality is already in the logic's
					// m_ltEquipQuality list; IndexOf returns -1 only when the quality is absent.
					m_uiLtAppraisalSetUp[i].m_uiToggle.Set(!(m_appLogic.m_ltEquipQuality.IndexOf(m_uiLtAppraisalSetUp[i].eUiAppraisalSetUpType) == -1));
				}
			}

			if (m_allowAllEquip != null) {
				UIEventListener.Get(m_allowAllEquip.gameObject).onClick = OnClickSelectAllEquip;
				// The all-equipment toggle shows the inverse of onlySuitable, and
				// OnClickSelectAllEquip writes back the same inverse mapping.
				m_allowAllEquip.Set(!m_appLogic.onlySuitable);
			}
			UpdateMoney();
		}

		void OnClickSelectAllEquip(GameObject go)
		{
			m_appLogic.onlySuitable = !m_allowAllEquip.value;
			UpdateMoney();
		}

		void SetUpAppraisal(AppraisalSetUp aModel)
		{
			if (aModel.m_uiToggle != null) {
				// The toggle's current value decides the action: checked adds the quality to the
				// logic, unchecked removes it.
				if (aModel.m_uiToggle.value) {
					m_appLogic.AddEquipQuality(aModel.eUiAppraisalSetUpType);
				}
				else
				{
					m_appLogic.RemoveEquipQuality(aModel.eUiAppraisalSetUpType);
				}
			}
			UpdateMoney();
		}

		void UpdateMoney()
		{
			if (m_uiWantMoneyText != null && m_appLogic != null) {
				m_uiWantMoneyText.text = m_appLogic.GetAppraisaWantMoney().ToString();
			}
		}

		[BomberUiMethodEditor]
		void OpenTipNotice()
		{
			m_appLogic.OpenShowTipsNotice();
		}

		[BomberUiMethodEditor]
		void SureAppraisal()
		{
			m_appLogic.SureAppraisalBtnIs();
		}

		[BomberUiMethodEditor]void PromptWindow()
		{
			// The tips window opens only when a CreateTips object has been assigned.
			if (CreateTips != null) {
				m_appLogic.OpenTispWiondow();
			}
		}
	}
}
