/*
 * Holds the logic for the ladder leaderboard popup. SetData stores the given list and opens the
 * window only if it is not already showing, so a later call while it is open only replaces the
 * data.
 */
using RENLABEX.Data;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{

	/// <summary>
	/// 天梯排行榜功能弹出UI面板
	/// </summary>
	public class UiLadderboardWindowLogic : BomberUiLogicBase
	{
		/// <summary>
		/// 主UI路径
		/// </summary>
		const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_LeaderboardWindow/ui_Rank_LeaderboardWindow.prefab";

		public const string		strPanleLeaderboard	= "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_LeaderboardWindow/LeaderboardWindow_LeaderboardModel.prefab";

		/// <summary>
		/// Stores the caller's list as given, without copying it.
		/// </summary>
		List<LanderBattlePointList> m_ArrLanderBattlePointList;
		public List<LanderBattlePointList> ArrLanderBattlePointList { get { return m_ArrLanderBattlePointList; } }
		
		public void SetData(List<LanderBattlePointList> BattlePoint)
		{
			m_ArrLanderBattlePointList = BattlePoint;
			// Skips Open when already showing, which avoids registering the resources again.
			if (!IsShowing) Open();
		}

		CMoudlePlay	m_iMoudlePlay;
		public CMoudlePlay iMoudlePlay { get { return m_iMoudlePlay; } }

		public UiLadderboardWindowLogic(CMoudlePlay MoudlePlay)
		{
			m_iMoudlePlay = MoudlePlay;
		}

		public override void Open()
		{
			AddNeedResources(strMainUi, TUiResourceType.EUi);
			AddNeedResources(strPanleLeaderboard, TUiResourceType.EPanel);
			base.Open();
		}

		public override void Close()
		{
			base.Close();
		}		
	}

}
