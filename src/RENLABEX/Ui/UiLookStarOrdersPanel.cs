/*
 * Left side of the star advancement view. It shows the current order name, passes property and
 * material display on to a child list panel, and draws a progress bar of accumulated advance value
 * against the required bless value. Init must run first: it binds the child panel to this panel's
 * logic, wires the help icon and prepares the bar effect, which stays hidden until
 * SetTheEffertShow is called. Bar numbers are read from the 16-word logic reached through the
 * upgrade logic.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiLookStarOrdersPanel : UiItemCommonPanelBase
	{
		
		[SerializeField, Tooltip("当前等阶星宿name")]
		private UILabel m_uiLabelMountCurOrderName;
		[SerializeField, Tooltip("进阶属性列表")]
		private UiLookStarProertyListPanel m_uiMountPropertyListPanel;
		[SerializeField, Tooltip("属性列表(left)")]
		private Transform m_traPropertyList;

		[SerializeField, Header("问号")]
		private GameObject theWenHao;
		[SerializeField, Header("进度条")]
		private UIProgressBar theLuckBar;
		[SerializeField, Header("进度条值")]
		private UILabel theLuckValue;
		[SerializeField, Header("进度条特效")]
		private GameObject theEffertGameObject;
		private UiEffectLoadPanel thePanel;

		private UiLookStarUpgradeLogic m_iUiLogic;
		CLogic16Word Logic16Word
		{
			get
			{
				return m_iUiLogic.MoudlePlay.Logic16Word;
			}
		}
		public override void Init()
		{
			m_iUiLogic = UiLogic as UiLookStarUpgradeLogic;
			if (m_uiMountPropertyListPanel != null)
			{
				// The child's InitLogic casts its UiLogic, so the logic has to be assigned before
				// that call.
				m_uiMountPropertyListPanel.UiLogic = this.UiLogic;
				m_uiMountPropertyListPanel.InitLogic();
			}
			ToolsForUI.AddClickEvent(theWenHao, OnClickTheWenHao);


			// The effect starts hidden, and SetTheEffertShow turns it back on.
			CommonDesigner.SetObjectVisable(theEffertGameObject, false);
			thePanel = theEffertGameObject.transform.GetComponent<UiEffectLoadPanel>();
			if (thePanel != null)
			{
				thePanel.SetEffectIdAndParent(91101388);
			}
			base.Init();

		}
		/// <summary>
		/// 刷新材料需求及属性显示
		/// </summary>
		/// <param name="aMountGrateData"></param>
		public void RefreshMaterial(CLookStarAdvanceData aMountGrateData)
		{
			if (m_uiMountPropertyListPanel != null)
			{
				m_uiMountPropertyListPanel.RefreshMountMaterial(aMountGrateData);
			}
		}
		//点击
		private void OnClickTheWenHao(GameObject go)
		{
			CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.e_HelpExplain_91);
		}
		/// <summary>
		/// 当前所在星官信息
		/// </summary>
		/// <param name="nameID"></param>
		public void SetName(int nameID)
		{
			if (m_uiLabelMountCurOrderName != null)
			{
				m_uiLabelMountCurOrderName.text = CTools.GetTextByStrID(nameID);
			}
		}
		/// <summary>
		/// 当前坐骑信息
		/// </summary>
		/// <param name="data"></param>
		public void SetupMountInfo(CLookStarAdvanceData data)
		{
			CLookStarAdvanceData theData = data;
			if ((theData != null))
			{
				RefreshTheBarValue(theData);
			}
		}
		public void SetTheEffertShow()
		{
			// Hiding first makes the effect object go through a fresh activation even when it is
			// already visible.
			CommonDesigner.SetObjectVisable(theEffertGameObject, false);
			CommonDesigner.SetObjectVisable(theEffertGameObject, true);
		}
		/// <summary>
		/// 当前坐骑属性列表信息
		/// </summary>
		/// <param name="data"></param>
		public void SetupOrderPanel(CLookStarAdvanceData data)
		{
			if (m_uiMountPropertyListPanel != null)
			{
				m_uiMountPropertyListPanel.Setup(data);
			}
		}
		public void RefreshTheBarValue(CLookStarAdvanceData aMountGrateData)
		{
			if (theLuckValue != null)
			{
				theLuckValue.text = Logic16Word.CLookStarMainInfo.AdvanceValue + " / " + aMountGrateData.bless;
			}
			// A zero bless is skipped to avoid dividing by zero, though the label above is still
			// written. Example: advance value 30 and bless 120 give the text "30 / 120" and a bar
			// value of 0.25. The float cast keeps the fraction.
			if (theLuckBar != null && aMountGrateData.bless != 0)
			{
				theLuckBar.value = (float)Logic16Word.CLookStarMainInfo.AdvanceValue / aMountGrateData.bless;
			}
		}
	}
}
