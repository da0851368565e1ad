/*
 * Shows a survival countdown window whose deadline is kept as an absolute tick value in
 * milliseconds. Open(int, …) sets the deadline from a duration in seconds, and Close resets it to
 * 0.
 */
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiTaskLimitSurviveLogic : BomberUiLogicBase
	{
		private const string const_StrliimitSurvivePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskSurvivalTimeWindow/ui_Task_SurvivalTimeWindow.prefab";
		private int m_nLastTime; //生存结束时间 单位ms
		public E_TaskWaitShowType m_eTaskWaitShowType;

		public int nLastTime
		{
			get { return m_nLastTime; }
		}

		public override void Open()
		{
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources(const_StrliimitSurvivePath, TUiResourceType.EUi);
			base.Open();
		}

		public void Open(int nLastTime, E_TaskWaitShowType eTaskWaitShowType)
		{
			// Closing here, before the new values are stored, matters because Close zeroes
			// m_nLastTime.
			if (IsShowing)
			{
				Close();
			}
			m_eTaskWaitShowType = eTaskWaitShowType;
			// Turns seconds into an absolute deadline: 30 s at tick 100000 gives 130000.
			m_nLastTime = nLastTime*1000 + CTools.TickCount();
			Open();
		}

		public override void Close()
		{
			m_nLastTime = 0;
			base.Close();
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUI;
		}
	}
}
