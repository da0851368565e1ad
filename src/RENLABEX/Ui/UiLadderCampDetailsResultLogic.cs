/*
 * Holds the logic for the ladder camp settlement popup. It loads three prefabs, reads the ladder
 * result from the ladder logic on each access and sends the close and next-game buttons to
 * LadderResultButton. It keeps the medal instructions logic it opens, so Close can close that
 * window as well.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 天梯阵营结算界面
	/// </summary>
	public class UiLadderCampDetailsResultLogic : BomberUiLogicBase
	{
		/// <summary>
		/// 主UI路径
		/// </summary>
		public const string const_CmapDetailsResultWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaSettlementWindow/ui_Rank_CampArenaSettlementWindow.prefab";
		/// <summary>
		/// 阵营结果Panel UI路径
		/// </summary>
		public const string const_CampDetailsResultOwnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CampArenaSettlementWindow/CampArenaSettlement_ranklistModel.prefab";

		/// <summary>
		/// 勋章UI路径
		/// </summary>
		public const string const_MedalPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/BattleSettlement_multikilliconModel.prefab";

		CMoudlePlay m_iMoudlePlay;
		public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="moudlePlay">Moudle play.</param>
		public UiLadderCampDetailsResultLogic(CMoudlePlay moudlePlay)
		{
			m_iMoudlePlay = moudlePlay;
		}

		/// <summary>
		/// 公共数据
		/// </summary>
		/// <value>The ladder result.</value>
		public LadderResultBase LadderResult
		{
			// Read through from the ladder logic on every access and never cached here.
			get { return m_iMoudlePlay.LogicLadder.LadderResult; }
		}

		/// <summary>
		///  界面打开
		/// </summary>
		public override void Open()
		{
			AddNeedResources(const_CmapDetailsResultWindow, TUiResourceType.EUi);
			AddNeedResources(const_CampDetailsResultOwnPanel, TUiResourceType.EPanel);
			AddNeedResources(const_MedalPanel, TUiResourceType.EPanel);

			base.Open();
		}


		/// <summary>
		/// Set by OpenMedalInstructionsWindow and closed, if set, by Close.
		/// </summary>
		UiMedalInstructionsLogic m_iMedalLogic;

		/// <summary>
		/// 界面关闭
		/// </summary>
		public override void Close()
		{
			// Closes the medal window together with this popup.
			if (m_iMedalLogic != null)
				m_iMedalLogic.Close();

			base.Close();
		}
		
		/// <summary>
		/// 界面层次等级
		/// </summary>
		/// <returns>The window level.</returns>
		public override E_UIWindow_Level UIWindowLevel()
		{
			// Opens at the pop-up window level.
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

		/// <summary>
		/// 打开勋章说明界面
		/// </summary>
		public void OpenMedalInstructionsWindow()
		{
			// Each call replaces the stored reference, so Close only reaches the most recently
			// opened medal window.
			m_iMedalLogic = m_iMoudlePlay.LogicLadder.OpenMedalInstructionsWindow();
		}
		
		/// <summary>
		/// 关闭界面
		/// </summary>
		public void OnClickClose()
		{
			// The cancel choice goes to the ladder logic, which decides what closing means.
			m_iMoudlePlay.LogicLadder.LadderResultButton(ELadderResultBtn.Cancel);
		}

		/// <summary>
		/// 下一场游戏
		/// </summary>
		public void OnClickNextGame()
		{
			// Sends the ladder logic the ToAGame choice.
			m_iMoudlePlay.LogicLadder.LadderResultButton(ELadderResultBtn.ToAGame);
		}
	}
}
