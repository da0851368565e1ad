/*
 * Runs the task notebook window. Opening is refused with a notice when the player has no task or
 * is on a battle server; otherwise the window and its three panel prefabs load. Giveup, Goto and
 * CanFindPath act on the selected task id through the task logic, and that id is set by
 * AnalyseParas or by LastTaskSelect.
 */
using System;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
//记事本系统

namespace RENLABEX.Ui
{
	public class UiTaskNoteInfoLogic : BomberUiLogicBase //不绑定
	{
		//目录
		public const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NotbookWindow/ui_NotbookWindow.prefab";
		//左侧类型列表
		public const string const_strTypePanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NotbookWindow/NotbookWindow_TopModel.prefab";
		//任务列表
		public const string const_strListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NotbookWindow/NotbookWindow_taskModel.prefab";
		public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
		private CMoudlePlay m_aMoudlePlay;
		private int m_nLastTaskSelect; //上次选中的 任务Id

		public CMoudlePlay MoudlePlay
		{
			get { return m_aMoudlePlay; }
		}

		public int LastTaskSelect
		{
			get { return m_nLastTaskSelect; }
			set { m_nLastTaskSelect = value; }
		}

		private bool m_bIsShowAnimator = false;

		public bool IsShowAnimator
		{
			get { return m_bIsShowAnimator; }
		}

		public UiTaskNoteInfoLogic(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}

		public void Open(bool isShowAnimator)
		{
			// The flag is kept until the next call of this overload; the plain Open leaves it
			// unchanged.
			m_bIsShowAnimator = isShowAnimator;
			Open();
		}

		public override void Open()
		{
			// Both checks return before any resources are added, so the window does not open.
			if (!m_aMoudlePlay.LogicTask.HaveTask())
			{
				m_aMoudlePlay.ShowNotice(0,0);
				return;
			}

			if (m_aMoudlePlay.bInBattleServer)
			{
				m_aMoudlePlay.ShowNotice(90099269, 0);
				return;
			}

			AddNeedResources(const_strPath, TUiResourceType.EUi);
			AddNeedResources(const_strTypePanel, TUiResourceType.EPanel);
			AddNeedResources(const_strListPanel, TUiResourceType.EPanel);
			AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel);
			base.Open();
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_Task;
		}

		public override void Close()
		{
			base.Close();
		}

		public void Giveup()
		{
			// An unknown id returns silently. A task whose data forbids giving up only logs an
			// error and never reaches GiveUpTask.
			CTaskInfo info = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);
			if (info == null)
			{
				return;
			}
			if (!(info.aTaskData.propData.bCanGiveup))
			{
				BLog.E("此任务不能放弃!");
				return;
			}
			m_aMoudlePlay.LogicTask.GiveUpTask(m_nLastTaskSelect);
		}

		public void Goto()
		{
			CTaskInfo info = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);
			// Passes the task info to DoTask exactly as looked up, and the window closes
			// afterwards in every case.
			m_aMoudlePlay.LogicTask.DoTask(info);
			Close();
		}

		public Boolean CanFindPath()
		{
			CTaskInfo info = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);
			return m_aMoudlePlay.LogicTask.CanFindPath(info);
		}

		//分析参数
		public override void AnalyseParas(int nPara1, int nPara2)
		{
			base.AnalyseParas(nPara1, nPara2);
			// A first parameter of 0 keeps the previous selection instead of clearing it.
			if (nPara1 != 0)
			{
				m_nLastTaskSelect=nPara1;
			}
		}
	}
}
