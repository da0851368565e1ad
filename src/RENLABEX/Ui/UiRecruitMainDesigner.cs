/*
 * Drives the recruit window: it shows the player's recruit code, a table of reward rows, a
 * scrolling list of recruited names and buttons to copy the code, open redemption or close. Init
 * wires list cell creation, the logic's EventRefreshRecruit event and the buttons. ShowFinished
 * fills the code and calls SetRewardData, which the event also calls so every refresh rebuilds the
 * rewards and then the records. Release must undo the event subscription made in Init.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiRecruitMainDesigner : NGUIDesignerBase
	{
		[SerializeField, Header("记录ListControl")]
		RENLABEXListControl m_ListControl;

		[SerializeField, Header("兑换按钮")]
		GameObject m_objGetRewardBtn;

		[SerializeField, Header("我的招募码")]
		UILabel m_labRecruit;

		[SerializeField, Header("复制按钮")]
		GameObject m_objCopyBtn;

		[SerializeField, Header("已招募人数")]
		UILabel m_labRecruitCount;

		[SerializeField, Tooltip("奖励UITable")]
		public UITable m_tableReWard;

		[SerializeField, Tooltip("奖励ScrollView")]
		public UIScrollView m_UiScrollView;

		[SerializeField, Header("关闭按钮")]
		GameObject m_objClose;

		[SerializeField, Header("没有时显示")]
		GameObject m_objNone;

		UiRecruitMainLogic m_Logic;
		List<string> m_ltRecords;

		List<UiRecruitRewardPanel> lt_RewardPanel;

		public override void Init()
		{
			m_Logic = UiLogic as UiRecruitMainLogic;

			if (m_ListControl != null)
			{
				m_ListControl.EventSetupObj = OnSetUpObj;
			}

			// SetRewardData is subscribed here and removed in Release; leaving out the removal
			// would keep calling a released window.
			m_Logic.MoudlePlay.LogicPopularize.EventRefreshRecruit += SetRewardData;

			ToolsForUI.AddClickEvent(m_objCopyBtn, OnClickCopy);
			ToolsForUI.AddClickEvent(m_objGetRewardBtn, OnClickOpenReward);
			ToolsForUI.AddClickEvent(m_objClose, OnClickClose);

			base.Init();
		}

		public override void Release()
		{
			m_ltRecords = null;

			if (null != m_ListControl)
			{
				m_ListControl.EventSetupObj = null;

				m_ListControl.Release(UiLogic);
			}

			m_Logic.MoudlePlay.LogicPopularize.EventRefreshRecruit -= SetRewardData;

			base.Release();
		}

		public override void ShowFinished()
		{
			SetData();

			SetRewardData();

			base.ShowFinished();
		}

		void SetData()
		{
			if (m_labRecruit != null)
				m_labRecruit.text = CTools.GetTextByStrID(90201180, m_Logic.MoudlePlay.LogicPopularize.RecruitCDK);
		}

		/// <summary>
		/// Old reward rows are cleared first, then one UiRecruitRewardPanel is built per
		/// PopularRewardInfo. The table is then repositioned, the scroll view reset and the record
		/// list refreshed from RecordName.
		/// </summary>
		void SetRewardData()
		{
			ToolsForUI.ClearPanelList(ref lt_RewardPanel, m_Logic);

			List<PopularRewardInfo> lt_rewardInfos = m_Logic.RewardInfo;
			if (lt_rewardInfos.Count != 0)
			{
				ToolsForUI.AddPanelList(ref lt_RewardPanel, m_Logic, lt_rewardInfos.Count
					, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecruitWindow_RewardModel.prefab"
					, m_tableReWard.transform
					, delegate(UiRecruitRewardPanel item, int idx)
					{
						item.UiLogic = m_Logic;

						item.Init();

						item.SetData(lt_rewardInfos[idx]);
					});

				if (m_tableReWard != null)
				{
					m_tableReWard.Reposition();
				}
			}

			if (m_UiScrollView != null)
			{
				m_UiScrollView.ResetPosition();
			}

			SetReCardData(m_Logic.RecordName);
		}

		/// <summary>
		/// A null list leaves the cell count and the count label untouched but still shows the
		/// empty-state object. For example, three names give three cells, hide m_objNone and format
		/// 3 into text 90201182.
		/// </summary>
		public void SetReCardData(List<string> ltRecords)
		{
			m_ltRecords = ltRecords;
			if (m_ListControl != null  && m_ltRecords != null)
			{
				m_ListControl.RefreshCellCount(m_ltRecords.Count);
			}

			CommonDesigner.SetObjectVisable(m_objNone, null == m_ltRecords || m_ltRecords.Count == 0);

			if (m_labRecruitCount != null && m_ltRecords != null)
			{
				string str = CTools.GetTextByStrID(90201182, m_ltRecords.Count);

				m_labRecruitCount.text = str;
			}
		}

		/// <summary>
		/// Called by the list control for each visible cell. A queued cell is reused when one is
		/// available, otherwise the name prefab is loaded; an object without UiRecruitRecordPanel
		/// is removed and null is returned.
		/// </summary>
		GameObject OnSetUpObj(int nIndex)
		{
			GameObject objPanel = null;
			if (m_ListControl.CellQueue.Count > 0)
			{
				objPanel = m_ListControl.CellQueue.Dequeue();
			}
			else
			{
				objPanel = m_Logic.AddPanelWithPathAndLoacalData(
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecruitWindow_NameModel.prefab"
					, m_ListControl.transform);
			}

			if (objPanel == null)
			{
				return null;
			}

			UiRecruitRecordPanel itemPanel = objPanel.GetComponent<UiRecruitRecordPanel>();
			if (itemPanel == null)
			{
				m_Logic.RemovePanel(objPanel);
				return null;
			}

			itemPanel.UiLogic = m_Logic;
			itemPanel.Init();

			// nIndex must be below the count last passed to RefreshCellCount, so m_ltRecords has
			// to be set before the list asks for cells.
			itemPanel.SetData(m_ltRecords[nIndex]);
			return objPanel;
		}

		/// <summary>
		/// The copied text is entry 90201177 filled with the recruit code and entry 90201205. The
		/// clipboard is written only when AndroidFunctionLinker exists, but the notice 90201176 is
		/// shown either way.
		/// </summary>
		void OnClickCopy(GameObject go)
		{
			string strCopyText = string.Empty;

			strCopyText = CTools.GetTextByStrID(90201177, m_Logic.MoudlePlay.LogicPopularize.RecruitCDK, CTools.GetTextByStrID(90201205));
			if (AndroidFunctionLinker.Instance != null)
			{
				AndroidFunctionLinker.Instance.CopyTextToClipboard(strCopyText);
			}

			CGameMaster.Instance.MoudlePlay.ShowNotice(90201176);
		}

		void OnClickOpenReward(GameObject go)
		{
			m_Logic.OnClickOpenReward();
		}

		void OnClickClose(GameObject go)
		{
			m_Logic.Close();
		}
	}

}
