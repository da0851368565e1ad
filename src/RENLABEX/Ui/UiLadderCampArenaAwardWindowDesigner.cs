/*
 * Drives the camp arena award window, where two toggles switch between a season reward list and a
 * weekly one, and each switch rebuilds the list from the LanderCampModel fetched through the
 * logic's ladder module. Init binds the buttons and subscribes to the logic's camp result event.
 * ShowFinished picks the starting tab from the logic's RewardType and then fills the season date
 * label. Rows are kept in m_LadderAwardlist, which is emptied before each rebuild and on Release,
 * and camp result updates are passed on to the matching row.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX;
using RENLABEX.Ui;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class UiLadderCampArenaAwardWindowDesigner : NGUIDesignerBase
	{	
		private const string m_strLadderAwardlistModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaAwardWindow/awardlist_Model.prefab";
		[SerializeField]
    	[Tooltip("赛季奖励")]
		private UIToggle m_uiSeasongoalBtn;
		[SerializeField]
    	[Tooltip("每周奖励")]
		private UIToggle m_uiWeekgoalBtn;
		[SerializeField]
    	[Tooltip("关闭按钮")]
		private UIButton m_uiCloseBtn;
		[SerializeField]
    	[Tooltip("滑动View")]
		private UIScrollView m_uiAwardlistView;
		[SerializeField]
    	[Tooltip("滑动Table")]
		private UITable m_uiAwardlistTable;
		[SerializeField]
    	[Tooltip("周奖励开关")]
		private GameObject m_objWeekSwitch;
		[SerializeField]
    	[Tooltip("赛季奖励开关")]
		private GameObject m_objSeasonSwitch;
		[SerializeField]
    	[Tooltip("赛季开始时间")]
		private UILabel m_uiSeasonOpenTimeLabel;
		[SerializeField]
    	[Tooltip("赛季得分")]
		private UILabel m_uiSeasonScore;
		[SerializeField]
    	[Tooltip("周得分")]
		private UILabel m_uiWeekScore;
		private UiLadderCampArenaAwardLogic m_Logic;
		/// <summary>
		/// These five fields are refreshed together from the camp model on each SetData. If the
		/// model comes back null they keep their earlier values, and they stay null or zero until
		/// the first tab switch.
		/// </summary>
		private LadderSeasonData m_aLadderSeasonData;
		private List<LanderCampRewardInfo> m_ltSeasonReward;
		private List<LanderCampRewardInfo> m_ltWeekReward;
		private int m_nSeasonReward;
		private int m_nWeekReward;
		private List<UiLadderAwardlistPanel> m_LadderAwardlist = new List<UiLadderAwardlistPanel>();
		private SeasonOrWeek m_SeasonOrWeek = SeasonOrWeek.eSeason;

		public UiLadderCampArenaAwardWindowDesigner()
		{
		}

		public override void Init()
		{
			// This hard cast runs before base.Init, so a logic of another type throws here. A null
			// logic leaves m_Logic null and skips the event subscription below.
			m_Logic = (UiLadderCampArenaAwardLogic)UiLogic;
			base.Init();
			if (m_uiSeasongoalBtn != null) {
				UIEventListener.Get (m_uiSeasongoalBtn.gameObject).onClick = SeasongoalBtn;
			}
			if (m_uiWeekgoalBtn != null) {
				UIEventListener.Get (m_uiWeekgoalBtn.gameObject).onClick = WeekgoalBtn;
			}
			if (m_uiCloseBtn != null) {
				UIEventListener.Get (m_uiCloseBtn.gameObject).onClick = CloseBtn;
			}
			if (m_Logic != null) {
				// Release removes this handler, so the logic stops calling into a released window.
				m_Logic.EventUpdateCampResult += UpdateCampResult;
			}
		}

		public override void ShowFinished ()
		{
			if (m_Logic != null) {
				// InitReward must run first because it calls SetData, the only place that fills
				// m_aLadderSeasonData, which SetUp reads for the date label.
				InitReward ();
				SetUp ();
			}
			base.ShowFinished ();
		}

		private void InitReward()
		{
			switch (m_Logic.RewardType) {
			// Winnings opens on the season tab. Any other RewardType not listed here builds no
			// list, and SetUp then finds no season data.
			case SeasonOrWeek.Winnings:
			case SeasonOrWeek.eSeason:
				// Passing null works because neither handler reads its GameObject argument.
				SeasongoalBtn (null);
				break;
			case SeasonOrWeek.eWeek:
				WeekgoalBtn (null);
				break;
			default:
				break;
			}
		}

		private void SetUp()
		{
			if (m_uiSeasonOpenTimeLabel != null && m_aLadderSeasonData != null) {
				// This is reached only after SetData has stored season data, and the label takes
				// the CTools.GetTextByStrID result with the season begin and end strings as
				// arguments.
				m_uiSeasonOpenTimeLabel.text = CTools.GetTextByStrID(90190133, m_aLadderSeasonData.strBeginSeasonTime,m_aLadderSeasonData.strEndSeasonTime);
			}
		}

		private void CloseBtn(GameObject go)
		{
			m_Logic.Close ();
		}

		private void WeekgoalBtn(GameObject go)
		{
			if (m_uiWeekgoalBtn != null) {
				m_uiWeekgoalBtn.Set (true);
			}
			m_SeasonOrWeek = SeasonOrWeek.eWeek;
			SetUpSeasonState (false);
			SetData ();
		}

		private void SeasongoalBtn(GameObject go)
		{
			if (m_uiSeasongoalBtn != null) {
				m_uiSeasongoalBtn.Set (true);
			}
			m_SeasonOrWeek = SeasonOrWeek.eSeason;
			SetUpSeasonState (true);
			SetData ();
		}

		private void SetUpSeasonState(bool bSeason)
		{
			if (m_objSeasonSwitch != null) {
				m_objSeasonSwitch.SetActive (bSeason);
			}
			if (m_objWeekSwitch != null) {
				m_objWeekSwitch.SetActive (!bSeason);
			}
		}

		private void ClearList()
		{
			if (m_LadderAwardlist == null) {
				return;
			}
			for (int i = 0; i < m_LadderAwardlist.Count; i++) {
				// Rows are handed back through the logic instead of being destroyed here, and the
				// list is then emptied so the next AddPanelList starts from zero.
				m_Logic.RemovePanel (m_LadderAwardlist[i].gameObject);
			}
			m_LadderAwardlist.Clear ();
		}

		private void SetData()
		{
			ClearList ();
			LanderCampModel pLanderCamp = (LanderCampModel)m_Logic.iMoudlePlay.LogicLadder.GetLadderPattern (ELadderType.Ladder_LanderCamp);
			if (pLanderCamp != null) {
				m_aLadderSeasonData = pLanderCamp.SeasonData;
				m_nSeasonReward = pLanderCamp.CampSeasonPoint;
				m_nWeekReward = pLanderCamp.CampWeekPoint;
				m_ltSeasonReward = pLanderCamp.SeasonReward;
				m_ltWeekReward = pLanderCamp.WeekReward;
			}
			switch (m_SeasonOrWeek) {
			case SeasonOrWeek.eSeason:
				// An empty or missing reward list leaves the table cleared and the score label
				// unchanged.
				if (m_ltSeasonReward != null && m_ltSeasonReward.Count > 0) {
					SetSeason ();
				}
				break;
			case SeasonOrWeek.eWeek:
				if (m_ltWeekReward != null && m_ltWeekReward.Count > 0) {
					SetWeek ();
				}
				break;
			default:
				break;
			}
		}

		private void SetSeason()
		{
			if (m_uiSeasonScore != null) {
				m_uiSeasonScore.text = m_nSeasonReward.ToString ();
			}
			if (m_uiAwardlistTable != null) {
				// This builds one row per season reward, each set up through
				// LadderAwardlistSeason. Reposition then lays out the table again and
				// ResetPosition scrolls back to the start.
				ToolsForUI.AddPanelList<UiLadderAwardlistPanel> (ref m_LadderAwardlist, m_Logic, m_ltSeasonReward.Count, m_strLadderAwardlistModelPath, m_uiAwardlistTable.transform, LadderAwardlistSeason);
				m_uiAwardlistTable.Reposition ();
				if (m_uiAwardlistView != null) {
					m_uiAwardlistView.ResetPosition ();
				}
			}
		}

		private void SetWeek()
		{
			if (m_uiWeekScore != null) {
				m_uiWeekScore.text = m_nWeekReward.ToString ();
			}
			if (m_uiAwardlistTable != null) {
				ToolsForUI.AddPanelList<UiLadderAwardlistPanel> (ref m_LadderAwardlist, m_Logic, m_ltWeekReward.Count, m_strLadderAwardlistModelPath, m_uiAwardlistTable.transform, LadderAwardlistWeek);
				m_uiAwardlistTable.Reposition ();
				if (m_uiAwardlistView != null) {
					m_uiAwardlistView.ResetPosition ();
				}
			}
		}

		/// <summary>
		/// This is the per-row callback for AddPanelList, where nIndex indexes m_ltSeasonReward and
		/// must stay below the count given there. Every row receives the same season point total.
		/// </summary>
		private void LadderAwardlistSeason(UiLadderAwardlistPanel aPanel, int nIndex)
		{
			aPanel.UiLogic = UiLogic;
			aPanel.Init ();
			aPanel.SetData (m_nSeasonReward, m_ltSeasonReward [nIndex],m_SeasonOrWeek);
		}

		private void LadderAwardlistWeek(UiLadderAwardlistPanel aPanel, int nIndex)
		{
			aPanel.UiLogic = UiLogic;
			aPanel.Init ();
			aPanel.SetData (m_nWeekReward, m_ltWeekReward [nIndex],m_SeasonOrWeek);
		}

		public override void Release ()
		{
			if (m_Logic != null) {
				m_Logic.EventUpdateCampResult -= UpdateCampResult;
				ToolsForUI.ClearPanelList<UiLadderAwardlistPanel> (ref m_LadderAwardlist, m_Logic);
			}
			base.Release ();
		}

		/// <summary>
		/// The result goes to the first row whose IsLadderAward accepts nResultId, and the loop
		/// stops there. Null entries are skipped and an unmatched id is ignored.
		/// </summary>
		private void UpdateCampResult(int nResultId,int nResultState)
		{
			if (m_LadderAwardlist != null) {
				for (int i = 0; i < m_LadderAwardlist.Count; i++) {
					if (m_LadderAwardlist [i] == null) {
						continue;
					}
					if (m_LadderAwardlist [i].IsLadderAward(nResultId)) {
						m_LadderAwardlist[i].UpdateCampResult(nResultId,nResultState);
						return;
					}
				}
			}
		}
	}
}
