/*
 * Opens the celebration consumption ranking popup. It queues the ranking window prefab and a
 * per-player row prefab. It also exposes the rank data held by the activity logic of the play
 * module it was built with.
 */
using UnityEngine;
using RENLABEX;

namespace RENLABEX.Ui
{
	public class UiCelebrationRankLogic : BomberUiLogicBase
	{
		/// <summary>界面路径</summary>
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/ui_RankingTipsWindow.prefab";
		public const string const_strRankItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/RankingTipsWindow_PlayerModel.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

		public RENLABEX.Game.CLogicOperateActivity.CCelebrationConsumeRankInfo theCurInfo
		{
			get
			{
				// Read through the module on every access, so the window sees whatever the
				// activity logic currently holds.
				return m_iMoudlePlay.LogicOperateActivity.FireworkCelebrationInfo.CelebrationConsumeRankInfo;
			}
		}

		public UiCelebrationRankLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay):base()
        {
            m_iMoudlePlay = aMoudlePlay;
        }

		public override void Open()
		{
			AddNeedResources (const_strDesignerPath, TUiResourceType.EUi, false);
			AddNeedResources (const_strRankItemPath, TUiResourceType.EPanel, false);
			base.Open();	
		}

		public override void Close()
		{
			base.Close();
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}
    }
}
