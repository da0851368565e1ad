/*
 * Holds the logic for the ladder camp arena reward window. Open registers the prefabs and
 * subscribes UpdateCampResult to the ladder logic's result event, and Close resets the reward type
 * and removes that subscription. Claims go out through the ladder logic, and each result comes
 * back through UpdateCampResult to this class's own EventUpdateCampResult for the view.
 * Open(SeasonOrWeek) stores the reward type before opening so the view can read RewardType.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
	/// <summary>
	/// 天梯阵营竞技场奖励CampBattle
	/// </summary>
	public class UiLadderCampArenaAwardLogic : BomberUiLogicBase
	{
		/// <summary>
		/// 界面路径
		/// </summary>
		const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaAwardWindow/ui_Rank_CampArenaAwardWindow.prefab";

		public const string		strPanleAwardlist	= "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaAwardWindow/awardlist_Model.prefab";
		public const string		strPanleItem		= "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
		
		CMoudlePlay m_iMoudlePlay;
		/// <summary>
		/// Filled lazily by LadderCampParamModel.
		/// </summary>
		LanderCampModel	m_aCampModel;
		
		/// <summary>
		/// The view subscribes here. It is raised only from UpdateCampResult with the ladder
		/// logic's arguments unchanged.
		/// </summary>
		public Game.CLogicLadder.DelegateUpdateCampResult EventUpdateCampResult;
		/// <summary>
		/// Reset to SeasonOrWeek.None on Close.
		/// </summary>
		SeasonOrWeek m_eReward;
		/// <summary>
		/// 当前阵营奖励的类型
		/// </summary>
		public SeasonOrWeek RewardType
		{
			get { return m_eReward; } 
		}
		public LanderCampModel LadderCampParamModel
		{
			get
			{
				// Looked up for Ladder_10v10 on first read and then cached. If the pattern is not
				// a LanderCampModel, `as` gives null and the lookup is retried on the next read.
				if (m_aCampModel == null) m_aCampModel = iMoudlePlay.LogicLadder.GetLadderPattern(ELadderType.Ladder_10v10) as LanderCampModel;
				return m_aCampModel;
			}
		}
		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="MoudlePlay">Moudle play.</param>
		public UiLadderCampArenaAwardLogic(CMoudlePlay MoudlePlay)
		{
			m_iMoudlePlay = MoudlePlay;
		}

		/// <summary>
		/// 当前所属模块实例
		/// </summary>
		/// <value>The i moudle play.</value>
		public CMoudlePlay iMoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		/// <summary>
		/// 领取奖励
		/// </summary>
		/// <param name="Awark">Awark.</param>
		public void GetAwark(int Awark)
		{

			// Only forwards the reward id to the ladder logic, and the result arrives later
			// through UpdateCampResult.
			m_iMoudlePlay.LogicLadder.SendGetLadderCampReward(Awark);
	     
		}
		/// <summary>
		/// 打开界面
		/// </summary>
		public override void Open()
		{
			AddNeedResources(strMainUi, TUiResourceType.EUi);

			AddNeedResources(strPanleAwardlist, TUiResourceType.EPanel);
			AddNeedResources(strPanleItem, TUiResourceType.EPanel);

			// Each Open adds one subscription and Close removes one, so Open and Close must stay
			// paired.
			m_iMoudlePlay.LogicLadder.EventUpdateCampResult += UpdateCampResult;
			
			base.Open();
		}
				
		/// <summary>
		/// 指定赛季打开界面
		/// </summary>
		public void Open(SeasonOrWeek eSeasonOrWeek)
		{
			// Set before Open so that RewardType already holds the chosen season or week when the
			// view opens.
			m_eReward = eSeasonOrWeek;
			Open();
		}

		/// <summary>
		/// 收到领取奖励的反馈
		/// </summary>
		/// <param name="nResultId"></param>
		/// <param name="nResultState"></param>
		void UpdateCampResult(int nResultId, int nResultState)
		{
			// Does nothing when no view is subscribed.
			if (EventUpdateCampResult != null)
				EventUpdateCampResult(nResultId, nResultState);
		}

		/// <summary>
		/// 关闭界面
		/// </summary>
		public override void Close()
		{
			m_eReward = SeasonOrWeek.None;

			m_iMoudlePlay.LogicLadder.EventUpdateCampResult -= UpdateCampResult;
			
			base.Close();
		}
	}
}
