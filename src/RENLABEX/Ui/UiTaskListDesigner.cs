/*
 * Drives the task list window: a two-level list whose top rows are task types and whose child rows
 * are tasks, plus a detail panel and goto and give-up buttons. Setup(true) rebuilds a filtered
 * copy of the task module's per-type lists into m_ltTasksByType. The list container reads that
 * copy back through OnChildNum, OnGenarate and OnSetup. Tapping a task fills the detail panel and
 * stores its id as LastTaskSelect, so the next rebuild selects it again. Setup is subscribed to
 * the task module's update event in Init and unsubscribed in Release.
 */
using UnityEngine;
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class UiTaskListDesigner : NGUIDesignerBase
	{
		private UiTaskListLogic m_aLogic;
		
		public UiMultListContainerPanel m_aListContainer;
		public UiTaskDetialPanel m_aTaskDetial;

		public GameObject m_objGiveup;
		public GameObject m_objGoto;
		
		/// <summary>
		/// Filtered snapshot that the list container indexes into: the top index is a group, and
		/// the child index is a position in that group's flattened task list.
		/// </summary>
		private List<CTaskListByType> m_ltTasksByType = new List<CTaskListByType>();

		/// <summary>
		/// With bSorted false only the detail panel refreshes; with true the whole list is rebuilt
		/// and a task is selected again.
		/// </summary>
		private	void Setup(bool bSorted)
		{
			if(bSorted)
			{
				// Open groups are saved by type rather than by index, because the rebuild can
				// shift indexes, and they must be read before the list is cleared. For example,
				// with groups A and B and B open, ltOpend is [B]; if A ends up empty, B becomes
				// index 0 and ltNewOpend is [0].
				int[] arrOpen = m_aListContainer.GetOpend();
				List<RENLABEX.Data.E_TaskType> ltOpend = new List<E_TaskType>();
				for(int i=0;i<arrOpen.Length;i++)
				{
					ltOpend.Add(m_ltTasksByType[arrOpen[i]].eType);
				}

				m_ltTasksByType.Clear();
				m_aListContainer.Clear();

				// Selection falls back to the first task of the first group when LastTaskSelect is
				// not found.
				int nSelectTopIdx = 0;
				int nSelectChlidIdx = 0;
				List<int> ltNewOpend = new List<int>();

				List<CTaskListByType> ltTaskList = m_aLogic.MoudlePlay.LogicTask.TaskByType;
				for(int i=0;i<ltTaskList.Count;i++)
				{
					if(ltTaskList[i].ltTaskList.Count>0)
					{

						CTaskListByType aTaskList = new CTaskListByType();
						m_ltTasksByType.Add(aTaskList);
						aTaskList.eType = ltTaskList[i].eType;

						aTaskList.ltTaskList = new List<CTaskInfo>();
						for(int j=0;j<ltTaskList[i].ltTaskList.Count;j++)
						{
							// Town tasks flagged bHiddenInAccept are left out. Each kept task is
							// followed by its child tasks, so children sit right after their
							// parent in the same group.
							if(ltTaskList[i].eType == E_TaskType.E_Towntask&&ltTaskList[i].ltTaskList[j].aTaskData.propData.bHiddenInAccept)
							{
								continue;
							}
							aTaskList.ltTaskList.Add(ltTaskList[i].ltTaskList[j]);

							if(ltTaskList[i].ltTaskList[j].nTaskId == m_aLogic.LastTaskSelect)
							{
								nSelectTopIdx = m_ltTasksByType.Count-1;
								nSelectChlidIdx = aTaskList.ltTaskList.Count-1;
							}

							List<CTaskInfo> ltChildTasks = ltTaskList[i].ltTaskList[j].GetChildTasks();
							if(ltChildTasks != null && ltChildTasks.Count > 0)
							{
								for(int k=0;k<ltChildTasks.Count;k++)
								{
									aTaskList.ltTaskList.Add(ltChildTasks[k]);	

									if(ltChildTasks[k].nTaskId == m_aLogic.LastTaskSelect)
									{
										nSelectTopIdx = m_ltTasksByType.Count-1;
										nSelectChlidIdx = aTaskList.ltTaskList.Count-1;
									}
								}
							}
						}

						// A group whose tasks were all filtered out is dropped again, so no empty
						// top row appears.
						if(aTaskList.ltTaskList.Count == 0)
						{
							m_ltTasksByType.RemoveAt(m_ltTasksByType.Count-1);
							continue;
						}

						if(ltOpend.Contains(ltTaskList[i].eType))
						{
							ltNewOpend.Add(m_ltTasksByType.Count-1);
						}
					}
				}

				m_aListContainer.SetupOpend(ltNewOpend.ToArray());

				m_aListContainer.Select(nSelectTopIdx,nSelectChlidIdx);
				// With no groups at all this taps (0, 0), which OnTapTask rejects with its range
				// check.
				OnTapTask(nSelectTopIdx,nSelectChlidIdx);

			}
			else
			{
				m_aTaskDetial.Refresh();
			}
		}

		public override void Init ()
		{
			base.Init ();

			if(m_objGiveup != null)
				ToolsForUI.AddClickEvent(m_objGiveup,OnGiveup);
			
			if(m_objGoto != null)
				ToolsForUI.AddClickEvent(m_objGoto,OnGoto);
			
			m_aLogic = UiLogic as UiTaskListLogic;
			CLogicTask aLogicTask = m_aLogic.MoudlePlay.LogicTask;
			aLogicTask.EventTaskUpdate += Setup;
			
			if(this.m_aListContainer != null)
			{
				this.m_aListContainer.UiLogic = UiLogic;
				this.m_aListContainer.EventGenarate = this.OnGenarate;
				this.m_aListContainer.EventChildNum = this.OnChildNum;
				this.m_aListContainer.EventSetup = this.OnSetup;
				this.m_aListContainer.Init();
			}
			
			if(this.m_aTaskDetial != null)
			{
				this.m_aTaskDetial.UiLogic = UiLogic;
				this.m_aTaskDetial.Init();
			}
			
			Setup(true);
		}
		
		private void OnSetup(UiMultListPanel aPanel)
		{
			int nLevel = aPanel.nLevel;
			int nIdx = aPanel.nIdx;
			
			// nLevel -1 marks a top-level type row; otherwise nLevel is the group index and nIdx
			// the task's index in that group.
			if(nLevel == -1)
			{
				CTaskListByType aTask = m_ltTasksByType[nIdx];
			}
			else
			{
				CTaskListByType aTask = m_ltTasksByType[nLevel];
				(aPanel as UiTaskListPanel).Setup(aTask.ltTaskList[nIdx]);
				aPanel.EventOnTap += OnTapTask;
			}
		}
		
		private void OnTapTask(int nTopLevel,int nIdx)
		{
			if(nTopLevel >= m_ltTasksByType.Count)
				return;

			CTaskListByType aTask = m_ltTasksByType[nTopLevel];
			
			if(this.m_aTaskDetial != null)
			{
				CTaskInfo aTaskInfo = aTask.ltTaskList[nIdx];
				if(aTaskInfo != null)
				{
					this.m_aTaskDetial.Setup(aTaskInfo,"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab");
					m_aLogic.LastTaskSelect = aTask.ltTaskList[nIdx].nTaskId;

					if(m_objGoto != null)
						m_objGoto.SetActive(m_aLogic.CanFindPath());
					
					// Give up shows only for tasks marked bCanGiveup that are neither being
					// accepted nor failed.
					if(m_objGiveup != null)
						m_objGiveup.SetActive(aTaskInfo.aTaskData.propData.bCanGiveup
						                      && aTaskInfo.eStatus != E_TaskStatus.E_Accepting
						                      && aTaskInfo.eStatus != E_TaskStatus.E_Failed);
				}
			}
		}
		
		/// <summary>
		/// -1 asks for the number of top-level groups; any other value asks for the task count of
		/// that group.
		/// </summary>
		private int OnChildNum(int nTopLevelIdx)
		{
			if(nTopLevelIdx == -1)
			{
				return m_ltTasksByType.Count;
			}
			
			return m_ltTasksByType[nTopLevelIdx].ltTaskList.Count;
		}
		
		/// <summary>
		/// Top rows come from the task type prefab and child rows from the task list prefab. An
		/// instance without the expected component is destroyed and null is returned.
		/// </summary>
		private UiMultListPanel OnGenarate(bool bTop,UnityEngine.Transform trsRoot)
		{
			if(bTop)
			{
				GameObject objHolder = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskWindow_TaskClassModle.prefab", trsRoot);
				if(objHolder == null)
					return null;
					
				UiTaskTypePanel aContainer = objHolder.GetComponent<UiTaskTypePanel>();
				if(aContainer == null)
				{
					GameObject.Destroy(objHolder);
					return null;
				}
				
				return aContainer;
			}
			else
			{
				GameObject objHolder = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskWindow_TaskListModle.prefab", trsRoot);
				if(objHolder == null)
					return null;
				
				UiTaskListPanel aPanel = objHolder.GetComponent<UiTaskListPanel>();
				if(aPanel == null)
				{
					GameObject.Destroy(objHolder);
					return null;
				}
				
				return aPanel;
			}
		}
		
		public override void Release ()
		{
			m_ltTasksByType.Clear();

			if(this.m_aTaskDetial != null)
				this.m_aTaskDetial.Release();
			
			if(this.m_aListContainer != null)
				this.m_aListContainer.Release();
			
			if(m_aLogic != null)
			{
				CLogicTask aLogicTask = m_aLogic.MoudlePlay.LogicTask;
				aLogicTask.EventTaskUpdate -= Setup;
			}
			
			base.Release ();
		}

		private void OnGoto(GameObject go)
		{
			if(m_aLogic != null)
				m_aLogic.Goto();
		}

		private void OnGiveup(GameObject go)
		{
			if(m_aLogic != null)
				m_aLogic.Giveup();
		}
		
	}
}
