/*
 * Drives a task notebook window with three tabs: main tasks, branch or period tasks, and event
 * tasks. Each refresh reads the current type's task list from the play module's task logic and
 * groups visible tasks under an integer key. The key is an NPC id, a task id or a map id,
 * depending on the tab. A two-level list container then pulls its headers, rows and counts back
 * through OnGenarate, OnChildNum and OnSetup. Per-tab UiTaskStateInfo objects keep the expanded
 * groups and the selected row across tab switches. Release resets them so the next open starts
 * from defaults. Init must run before any other method, because it wires the callbacks and obtains
 * m_aLogic.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiTaskNoteInfoDesigner : NGUIDesignerBase
	{
		[SerializeField] private Transform m_aOffset;

		[SerializeField] private UIToggle m_tConsignationToggle;
		[SerializeField] private UIToggle m_tOperaStoryToggle;
		[SerializeField] private UIToggle m_tEventToggle;

		[SerializeField] private UILabel m_aTaskTypeName;
		public GameObject m_objGiveup;
		public GameObject m_objGoto;

		public UiMultListContainerPanel m_aListContainer;
		public UiTaskDetialPanel m_aTaskDetial;

		[SerializeField] private GameObject m_aPhoneObj;
		[SerializeField] private GameObject m_aCloseObj;

		[SerializeField, Header("奖励Table")] private UITable m_AwardTable;

		//当前打开的任务类型
		private E_TaskType m_eCurTaskToggleType;
		/// <summary>
		/// Obtained in Init by casting UiLogic. Most methods then use it without a null check.
		/// </summary>
		private UiTaskNoteInfoLogic m_aLogic;

		private UiTaskStateInfo m_ConsignationState;
		private UiTaskStateInfo m_OperaStoryState;
		private UiTaskStateInfo m_EventState;

		/// <summary>
		/// Remembers the view of one tab. m_lOpenKeyArr holds the indices of expanded groups.
		/// m_lSelectArr holds the selected [group index, task index within group]. m_bIsFirstOpen
		/// forces SetTaskTypeInfo to rebuild both arrays from defaults.
		/// </summary>
		private class UiTaskStateInfo
		{
			public int[] m_lOpenKeyArr;
			public int[] m_lSelectArr;
			public bool m_bIsFirstOpen = true;

			public UiTaskStateInfo()
			{
				m_bIsFirstOpen = true;
			}
		}
		
		/// <summary>
		/// One header group in the list. nKey is the grouping value, and lTaskInfoList holds the
		/// tasks that share it, in the order they were added.
		/// </summary>
		private class UiTaskKeyInfo
		{
			public int nKey;
			public List<CTaskInfo> lTaskInfoList = new List<CTaskInfo>();
		}
		/// <summary>
		/// Groups for the current tab only. Its indices are the top-level indices used by the list
		/// container, by OnSetup, by OnTapTask and by the saved state arrays.
		/// </summary>
		private List<UiTaskKeyInfo> m_lTaskInfoList = new List<UiTaskKeyInfo>();
		private EventDelegate aEventDl;
		
		/// <summary>
		/// Looks for an existing group by linear search and appends to it, or creates a new group
		/// at the end. Keys therefore stay unique. For example, keys 5, 3, 5 give the groups [5:
		/// first, third] and [3: second], until SetTaskTypeInfo sorts them.
		/// </summary>
		void AddTaskInfo(int key,CTaskInfo taskInfo)
		{
			bool bIsHas = false;
			int nFindIdx = 0;
			if (m_lTaskInfoList != null)
			{
				for (int i = 0; i < m_lTaskInfoList.Count;++i )
				{
					if (m_lTaskInfoList[i] != null && key == m_lTaskInfoList[i].nKey)
					{
						bIsHas = true;
						nFindIdx = i;
						break;
					}
				}
			}
			if (bIsHas == true)
			{
				m_lTaskInfoList[nFindIdx].lTaskInfoList.Add(taskInfo);
			}
			else
			{
				UiTaskKeyInfo aInfo = new UiTaskKeyInfo();
				aInfo.nKey = key;
				aInfo.lTaskInfoList = new List<CTaskInfo>();
				aInfo.lTaskInfoList.Add(taskInfo);
				m_lTaskInfoList.Add(aInfo);
			}
		}

		/// <summary>
		/// Subscribes click handlers to the close, phone, give up, goto and tab controls. It then
		/// creates fresh tab states and hooks the list container's callbacks before initialising
		/// it, so the container can query this class as soon as it is set up.
		/// </summary>
		public override void Init()
		{
			base.Init();
			if (null != m_aPhoneObj)
			{
				UIEventListener.Get(m_aPhoneObj).onClick += OnClickPhone;
			}
			if (null != m_aCloseObj)
			{
				UIEventListener.Get(m_aCloseObj).onClick += OnClickClose;
			}
			if (null != m_objGiveup)
			{
				UIEventListener.Get(m_objGiveup.gameObject).onClick += OnGiveup;
			}
			if (null != m_objGoto)
			{
				UIEventListener.Get(m_objGoto.gameObject).onClick += OnGoto;
			}
			if (null != m_tConsignationToggle)
			{
				UIEventListener.Get(m_tConsignationToggle.gameObject).onClick += OnClickConsignation;
			}
			if (null != m_tOperaStoryToggle)
			{
				UIEventListener.Get(m_tOperaStoryToggle.gameObject).onClick += OnClickOperaStory;
			}
			if (null != m_tEventToggle)
			{
				UIEventListener.Get(m_tEventToggle.gameObject).onClick += OnClickEvent;
			}	

			// The window opens on the main tab by default. ShowFinished may move it to another tab
			// if this one is empty.
			m_eCurTaskToggleType = E_TaskType.eMainTask;
			m_aLogic = UiLogic as UiTaskNoteInfoLogic;

			// When the result of abandoning a task arrives, RefreshGiveupTask rebuilds the list
			// and resets the selection, because the chosen row may no longer exist.
			m_aLogic.MoudlePlay.LogicTask.EventGiveupTaskResult += RefreshGiveupTask;

			m_ConsignationState = new UiTaskStateInfo();
			m_OperaStoryState = new UiTaskStateInfo();
			m_EventState = new UiTaskStateInfo();

			// The container's delegates must be assigned before its Init, since they are how it
			// creates and fills its rows.
			if(m_aListContainer != null)
			{
				m_aListContainer.UiLogic = base.UiLogic;
				m_aListContainer.EventGenarate = OnGenarate;
				m_aListContainer.EventChildNum = OnChildNum;
				m_aListContainer.EventSetup = OnSetup;
				m_aListContainer.Init();
			}
			if(m_aTaskDetial != null)
			{
				m_aTaskDetial.UiLogic = UiLogic;
				m_aTaskDetial.Init(m_aLogic.MoudlePlay);
			}
		}

		/// <summary>
		/// Removes the same handlers that Init added. It marks every tab state as first-open, so
		/// the next time the window is shown all groups are expanded again with the first row
		/// selected.
		/// </summary>
		public override void Release()
		{
			if (null != m_aPhoneObj)
			{
				UIEventListener.Get(m_aPhoneObj).onClick -= OnClickPhone;
			}
			if (null != m_aCloseObj)
			{
				UIEventListener.Get(m_aCloseObj).onClick -= OnClickClose;
			}
			if (null != m_objGiveup)
			{
				UIEventListener.Get(m_objGiveup.gameObject).onClick -= OnGiveup;
			}
			if (null != m_objGoto)
			{
				UIEventListener.Get(m_objGoto.gameObject).onClick -= OnGoto;
			}
			if (null != m_tConsignationToggle)
			{
				UIEventListener.Get(m_tConsignationToggle.gameObject).onClick -= OnClickConsignation;
			}
			if (null != m_tOperaStoryToggle)
			{
				UIEventListener.Get(m_tOperaStoryToggle.gameObject).onClick -= OnClickOperaStory;
			}
			if (null != m_tEventToggle)
			{
				UIEventListener.Get(m_tEventToggle.gameObject).onClick -= OnClickEvent;
			}
			//清楚type的show状态
			if (null != m_ConsignationState)
			{
				m_ConsignationState.m_bIsFirstOpen = true;
				m_ConsignationState.m_lOpenKeyArr = null;
				m_ConsignationState.m_lSelectArr = null;
			}
			if (null != m_OperaStoryState)
			{
				m_OperaStoryState.m_bIsFirstOpen = true;
				m_OperaStoryState.m_lOpenKeyArr = null;
				m_OperaStoryState.m_lSelectArr = null;
			}
			if (null != m_EventState)
			{
				m_EventState.m_bIsFirstOpen = true;
				m_EventState.m_lOpenKeyArr = null;
				m_EventState.m_lSelectArr = null;
			}

			if(m_lTaskInfoList != null)
				m_lTaskInfoList.Clear();

			if (m_aTaskDetial != null )
				m_aTaskDetial.Release();
			if (m_aListContainer != null)
			   m_aListContainer.Release();

			//rmv event
			if (m_aLogic != null )
				m_aLogic.MoudlePlay.LogicTask.EventGiveupTaskResult -= RefreshGiveupTask;
			
			base.Release();
		}

		/// <summary>
		/// Walks the tabs in the order main, branch, event and stops at the first one with visible
		/// tasks. For example, if main has none and branch has two, the branch tab is shown.
		/// </summary>
		public override void ShowFinished()
		{
			//检测是否当前所有的任务都已完成
			while ( true ) 
			{
				List<CTaskInfo> lTaskInfoList = m_aLogic.MoudlePlay.LogicTask.GetUnHiddenTaskListByType (m_eCurTaskToggleType);
				// The event tab is still accepted when its own visible list is empty, as long as
				// the eEventTask list has a visible task. This is because RefreshTaskInfo merges
				// that list into the event tab.
				if ( (lTaskInfoList == null || lTaskInfoList.Count == 0) && !(m_eCurTaskToggleType == E_TaskType.EventTask && GetIsCanChangeToggle (E_TaskType.eEventTask)) ) 
				{
					if (m_eCurTaskToggleType == E_TaskType.eMainTask)
						m_eCurTaskToggleType = E_TaskType.eBranchTask;
					else if ( m_eCurTaskToggleType == E_TaskType.eBranchTask ) 
						m_eCurTaskToggleType = E_TaskType.EventTask;
					else 
					{
						//全部任务都完成的提示
						m_aLogic.MoudlePlay.ShowNotice (90091230, 0);
						OnClickClose (null);
						//关闭窗口
						return;
					}
				}
				else 
				{
					break;
				}
			}
			RefreshTaskInfo ();
			//刷新任务显示
		}

		/// <summary>
		/// Called through the give-up result event subscribed in Init.
		/// </summary>
		public void RefreshGiveupTask()
		{
			RefreshTaskInfo(true);
		}

		/// <summary>
		/// Rebuilds the grouped list for the current tab. IsSort is passed to the main and event
		/// tabs, where true resets their expansion and selection to defaults, used after a quest is
		/// abandoned.
		/// </summary>
		void RefreshTaskInfo(bool IsSort = false)
		{
			if(m_lTaskInfoList != null)
			m_lTaskInfoList.Clear ();

			if(null != m_aListContainer)
				m_aListContainer.Clear();

			CTaskListByType lTaskInfoList = new CTaskListByType ();
			CTaskListByType lEventTaskList = null; 
			// Only the event tab also pulls the eEventTask list. Every other tab uses its own list
			// alone.
			CTaskListByType EventList = m_aLogic.MoudlePlay.LogicTask.GetTaskListByType(m_eCurTaskToggleType);
			if (m_eCurTaskToggleType == E_TaskType.EventTask) 
			{ 
				lEventTaskList = m_aLogic.MoudlePlay.LogicTask.GetTaskListByType (E_TaskType.eEventTask);
			}

			else 
			{
				lTaskInfoList = EventList;
			}

			// The window closes when the current list and the extra event list both lack tasks.
			// For non-event tabs the extra list is always null, so an empty list alone closes the
			// window.
			if ( EventList == null || (EventList != null && EventList.ltTaskList == null) || (EventList != null && EventList.ltTaskList != null && EventList.ltTaskList.Count <= 0)) 
			{ 
				if ( lEventTaskList == null || (lEventTaskList != null && lEventTaskList.ltTaskList == null) || (lEventTaskList != null && lEventTaskList.ltTaskList != null && lEventTaskList.ltTaskList.Count <= 0)) 
				{
					OnClickClose (null);
					return;
				}
			}

			// For the event tab, the two lists are concatenated into a new container, EventTask
			// entries first. If only the eEventTask list exists, that list is used directly.
			if (lEventTaskList != null && lEventTaskList.ltTaskList != null ) 
			{ 
				if (EventList == null || EventList.ltTaskList == null)
				{
					lTaskInfoList = lEventTaskList;
				}
				else 
				{ 
					lTaskInfoList.ltTaskList.AddRange (EventList.ltTaskList);
					lTaskInfoList.ltTaskList.AddRange (lEventTaskList.ltTaskList);
				}
			}
			else
			{
				lTaskInfoList = EventList;
			}
				
			if (lTaskInfoList == null || lTaskInfoList.ltTaskList == null )
				return;

			m_lTaskInfoList.Sort (TaskSort);
			for (int i = 0; i < lTaskInfoList.ltTaskList.Count; ++i)
			{
				CTaskInfo aTaskInfo = lTaskInfoList.ltTaskList [i];
				// Hidden tasks never reach a group, so they get no header or row.
				if (aTaskInfo == null || aTaskInfo.aTaskData.propData.bHidden == true )
					continue;

				// Tasks on the main tab that have no trigger data fall into key 0.
				int nKey = 0;
				if (m_eCurTaskToggleType == E_TaskType.eMainTask)
				{
					if (aTaskInfo.aTaskData.triggerCondData != null && aTaskInfo.aTaskData.triggerCondData.triggerTypeData != null)
						nKey = aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcId;
				}
				else if (m_eCurTaskToggleType == E_TaskType.eBranchTask || m_eCurTaskToggleType == E_TaskType.ePeriodTask)
				{
					// Keying by task id gives every branch or period task its own group with
					// exactly one row.
					nKey = aTaskInfo.aTaskData.id;
				}
				else if (m_eCurTaskToggleType == E_TaskType.EventTask || m_eCurTaskToggleType == E_TaskType.eEventTask)
				{
					// A pathfinding event task is dropped when its map's world_type_display is 0.
					// Otherwise it is grouped by map id, and tasks without pathfinding use the
					// mapId value as it is.
					if (aTaskInfo.aTaskData.successCondData.findPathCheckBean.bFindPath && AData<WorldData>.Dict.ContainsKey(aTaskInfo.aTaskData.successCondData.findPathCheckBean.mapId))
					{
						WorldData aWorldData = AData<WorldData>.Dict[aTaskInfo.aTaskData.successCondData.findPathCheckBean.mapId];
						if (aWorldData.world_type_display == 0)
							continue;
					}
					nKey = aTaskInfo.aTaskData.successCondData.findPathCheckBean.mapId;
				}

				AddTaskInfo(nKey, aTaskInfo);
			}

			// All three toggles are cleared first, then only the toggle for the current type is
			// checked.
			if (null != m_tConsignationToggle)
			{
				m_tConsignationToggle.Set(false);
			}
			if (null != m_tOperaStoryToggle)
			{
				m_tOperaStoryToggle.Set(false);
			}
			if (null != m_tEventToggle)
			{
				m_tEventToggle.Set(false);
			}

			if (m_eCurTaskToggleType == E_TaskType.eMainTask)
			{
				SetTaskTypeInfo(m_ConsignationState, IsSort);

				if (null != m_tConsignationToggle)
				{
					m_tConsignationToggle.Set(true);
				}

			}
			else if (m_eCurTaskToggleType == E_TaskType.eBranchTask || m_eCurTaskToggleType == E_TaskType.ePeriodTask)
			{
				// The branch tab always passes false, so after its first open it keeps its saved
				// expansion and selection.
				SetTaskTypeInfo(m_OperaStoryState,false);

				if (null != m_tOperaStoryToggle)
				{
					m_tOperaStoryToggle.Set(true);
				}
			}
			else if (m_eCurTaskToggleType == E_TaskType.EventTask)
			{
				SetTaskTypeInfo(m_EventState,IsSort);

				if (null != m_tEventToggle)
				{
					m_tEventToggle.Set(true);
				}

			}
		}

		/// <summary>
		/// Applies a tab's saved or default view to the container, then fills the detail panel by
		/// calling OnTapTask directly.
		/// </summary>
		void SetTaskTypeInfo(UiTaskStateInfo info, bool IsFirstOpen = false)
		{
			if (info == null)
				return;
			
			// Sorting happens before the index arrays are built or applied, so saved indices
			// always refer to groups in ascending key order.
			m_lTaskInfoList.Sort (TaskSort);
			// Defaults expand every group and select the first task of the first group. For
			// example, with three groups the open array is [0, 1, 2] and the selection is [0, 0].
			if (info.m_bIsFirstOpen == true || IsFirstOpen == true)
			{
				info.m_lOpenKeyArr = new int[m_lTaskInfoList.Count];
				for (int i = 0; i < m_lTaskInfoList.Count; ++i)
				{
					info.m_lOpenKeyArr[i] = i;
				}
				info.m_lSelectArr = new int[2];
				info.m_lSelectArr [0] = 0;
				info.m_lSelectArr [1] = 0;

				info.m_bIsFirstOpen = false;
			}
				
			// The list container must already be assigned here, because it is used without a null
			// check.
			m_aListContainer.SetupOpend(info.m_lOpenKeyArr);
			m_aListContainer.Select(info.m_lSelectArr[0], info.m_lSelectArr[1]);
			OnTapTask(info.m_lSelectArr[0], info.m_lSelectArr[1]);
		}

		/// <summary>
		/// Orders groups by ascending key. Groups with equal keys compare as 0.
		/// </summary>
		int TaskSort(UiTaskKeyInfo x,UiTaskKeyInfo y)
		{
			// Keys are unique within m_lTaskInfoList because AddTaskInfo merges duplicates, so 0
			// comes back only when a group is null.
			if (x != null && y != null)
			{
				if (x.nKey > y.nKey)
					return 1;
				else if (x.nKey < y.nKey)
					return -1;
			}

			return 0;
		}

		/// <summary>
		/// Fills a panel the container created. nLevel -1 marks a header, and nIdx is then a group
		/// index. Otherwise nLevel is the group index and nIdx is the task index inside that group.
		/// </summary>
		void OnSetup(UiMultListPanel aPanel)
		{
			int nLevel = aPanel.nLevel;
			int nIdx = aPanel.nIdx;

			if (-1 == nLevel)
			{
				//顶级菜单
				UiTaskKeyInfo aKeyInfo = m_lTaskInfoList [nIdx];
				// Groups whose key equals one of the random event task types are shown through
				// their first task, using SetSideTask instead of the keyed header.
				if(aKeyInfo.nKey == (int)E_TaskEventType.RandomStoryTask || aKeyInfo.nKey == (int)E_TaskEventType.RandomFindTask ||aKeyInfo.nKey == (int)E_TaskEventType.RandomTuoShouTask )
				{
					//判断是否为随机任务如果是任务就不显示了,选取第一个显示即可
					CTaskInfo aTaskInfo = m_lTaskInfoList [nIdx].lTaskInfoList [0];
					if (aTaskInfo != null)
					{
						(aPanel as UiTaskTypePanel).SetSideTask(aTaskInfo);
					}
				}
				else
				{
					if(aKeyInfo != null)
					  (aPanel as UiTaskTypePanel).Setup(m_aLogic.MoudlePlay , m_eCurTaskToggleType,aKeyInfo.nKey);
				}

			}
			else
			{
				// The row's tap event is routed to OnTapTask, so the user's selections reach the
				// detail panel and the saved state.
				UiTaskKeyInfo aInfo = m_lTaskInfoList[nLevel];

				(aPanel as UiTaskListPanel).Setup(m_lTaskInfoList [nLevel].lTaskInfoList [nIdx]);

				aPanel.EventOnTap += OnTapTask;
			}
		}

		/// <summary>
		/// Stores the selection in the current tab's state and shows the chosen task in the detail
		/// panel. It also records the task id on the logic as the last selection before setting the
		/// goto button's visibility. The top index is bounds-checked, but the row index is not.
		/// </summary>
		void OnTapTask(int nTopLevel, int nIdx)
		{
			if (m_lTaskInfoList == null) 
				return;

			if (nTopLevel >= m_lTaskInfoList.Count)
				return;

			// ePeriodTask shares the branch tab's state, and eEventTask has no state of its own.
			if ( m_eCurTaskToggleType == E_TaskType.eMainTask )
			{
				m_ConsignationState.m_lSelectArr [0] = nTopLevel;
				m_ConsignationState.m_lSelectArr [1] = nIdx;
			}
			else if ( m_eCurTaskToggleType == E_TaskType.eBranchTask || m_eCurTaskToggleType == E_TaskType.ePeriodTask )
			{
				m_OperaStoryState.m_lSelectArr [0] = nTopLevel;
				m_OperaStoryState.m_lSelectArr [1] = nIdx;
			}
			else if ( m_eCurTaskToggleType == E_TaskType.EventTask )
			{
				m_EventState.m_lSelectArr [0] = nTopLevel;
				m_EventState.m_lSelectArr [1] = nIdx;
			}

			UiTaskKeyInfo aInfo = m_lTaskInfoList [nTopLevel];
			if (m_aTaskDetial != null)
			{
				CTaskInfo aTaskInfo = aInfo.lTaskInfoList[nIdx];
				if(aTaskInfo != null)
				{
					m_aTaskDetial.Setup(aTaskInfo, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab");

					if (aTaskInfo.eTaskType == E_TaskType.EventTask)
					{
						m_aTaskDetial.SetWorldTaskTime();
					}
					else 
					{
						m_aTaskDetial.SetDefaultCDTime();
					}

					//每次记录寻路的任务
					m_aLogic.LastTaskSelect = aTaskInfo.nTaskId;

					if (m_objGoto != null)
						m_objGoto.SetActive (m_aLogic.CanFindPath ());
					// The give-up button shows only when the task data allows giving up and the
					// status is neither eActive nor OPENED.
					if (m_objGiveup != null)
						m_objGiveup.SetActive (aTaskInfo.aTaskData.propData.bCanGiveup && aTaskInfo.eStatus != E_TaskStatus.eActive && aTaskInfo.eStatus != E_TaskStatus.OPENED);
				}
			}
		}

		/// <summary>
		/// An argument of -1 asks for the number of groups. Any other value is a group index and
		/// returns that group's task count.
		/// </summary>
		int OnChildNum(int nTopLevelIdx)
		{
			if (-1 == nTopLevelIdx)
			{
				return m_lTaskInfoList.Count;
			}
			else
			{
				return m_lTaskInfoList[nTopLevelIdx].lTaskInfoList.Count;
			}
		}

		/// <summary>
		/// Instantiates the header prefab when bTop is true and the row prefab otherwise. If the
		/// instance lacks the expected panel component, it is destroyed and null is returned.
		/// </summary>
		UiMultListPanel OnGenarate(bool bTop, Transform trsRoot)
		{
			if (m_aLogic == null) 
				return null;

			if (bTop)
			{
				GameObject aObj = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NotbookWindow/NotbookWindow_TopModel.prefab", trsRoot);
				if (aObj == null)
				{
					return null;
				}
				UiTaskTypePanel panel = aObj.GetComponent<UiTaskTypePanel>();
				if (panel == null)
				{
					GameObject.Destroy(aObj);
					return null;
				}
				return (panel);
			}
			else
			{
				GameObject aObj = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NotbookWindow/NotbookWindow_taskModel.prefab", trsRoot);
				if (aObj == null)
				{
					return null;
				}
				UiTaskListPanel panel = aObj.GetComponent<UiTaskListPanel>();
				if (panel == null)
				{
					GameObject.Destroy(aObj);
					return null;
				}
				return (panel);
			}
		}

		/// <summary>
		/// 记录显示状态
		/// </summary>
		/// <param name="eTaskType">E task type.</param>
		void SaveTagShowState(E_TaskType eTaskType)
		{
			// Saves into the state of whichever tab is current at call time. This is why the tab
			// handlers call it before changing m_eCurTaskToggleType.
			if (m_eCurTaskToggleType == E_TaskType.eMainTask)
			{
				m_ConsignationState.m_lOpenKeyArr = m_aListContainer.GetOpend ();
			}
			else if ( m_eCurTaskToggleType == E_TaskType.eBranchTask || m_eCurTaskToggleType == E_TaskType.ePeriodTask )
			{
				m_OperaStoryState.m_lOpenKeyArr = m_aListContainer.GetOpend ();
			}
			else if ( m_eCurTaskToggleType == E_TaskType.EventTask)
			{
				m_EventState.m_lOpenKeyArr = m_aListContainer.GetOpend ();
			}

		}

		void OnClickClose(GameObject go)
		{
			if (m_aLogic != null)
			{
				m_aLogic.Close();
			}
		}

		/// <summary>
		/// Closes this window and then opens the phone task window.
		/// </summary>
		void OnClickPhone(GameObject go)
		{
			if (m_aLogic != null)
			{
				m_aLogic.Close();
			}

			m_aLogic.MoudlePlay.LogicTask.UiTaskPhoneLogic.Open(true);
		}

		void OnGoto(GameObject go)
		{
			if (m_aLogic != null)
			{
				m_aLogic.Goto();
			}
		}

		void OnGiveup(GameObject go)
		{
			if (m_aLogic != null)
			{
				m_aLogic.Giveup();
			}
		}

		void OnClickConsignation(GameObject go)
		{
			// A tab can be switched to only if it has at least one unhidden task. Otherwise a
			// notice appears and the toggles are put back to the tab that is still current.
			if (GetIsCanChangeToggle (E_TaskType.eMainTask)) 
			{
				SaveTagShowState (E_TaskType.eMainTask);

				m_eCurTaskToggleType = E_TaskType.eMainTask;

				if (null != m_aTaskTypeName) {
					m_aTaskTypeName.text = CTools.GetTextByStrID (90091329);
				}

				RefreshTaskInfo (false);
			}
			else 
			{
				m_aLogic.MoudlePlay.ShowNotice (90091238, 0);
				SetLastTaskState (m_tConsignationToggle);
			}

		}

		void OnClickOperaStory(GameObject go)
		{
			if (GetIsCanChangeToggle (E_TaskType.eBranchTask)) 
			{
				SaveTagShowState (E_TaskType.eBranchTask);

				m_eCurTaskToggleType = E_TaskType.eBranchTask;

				if (null != m_aTaskTypeName) {
					m_aTaskTypeName.text = CTools.GetTextByStrID (90091330);
				}

				RefreshTaskInfo (false);
			}
			else 
			{
				m_aLogic.MoudlePlay.ShowNotice (90091238, 0);
				SetLastTaskState (m_tOperaStoryToggle);
			}

		}

		void OnClickEvent(GameObject go)
		{
			// The event tab is accepted if either event list has a visible task, matching the
			// lists that RefreshTaskInfo merges.
			if (GetIsCanChangeToggle (E_TaskType.EventTask) || GetIsCanChangeToggle (E_TaskType.eEventTask)) 
			{
				m_tEventToggle.value = true;
				SaveTagShowState (E_TaskType.EventTask);

				m_eCurTaskToggleType = E_TaskType.EventTask;
				if (null != m_aTaskTypeName) {
					m_aTaskTypeName.text = CTools.GetTextByStrID (90091331);
				}


				RefreshTaskInfo (false);
			}
			else 
			{
				m_aLogic.MoudlePlay.ShowNotice (90091238, 0);
				SetLastTaskState (m_tEventToggle);
			}
		}

		/// <summary>
		/// Unchecks the toggle that was clicked and re-checks the one for the current type. For
		/// ePeriodTask or any other unlisted type, no toggle is re-checked.
		/// </summary>
		void SetLastTaskState(UIToggle uiToggle)
		{
			if (uiToggle != null) 
				uiToggle.value = false;

			switch (m_eCurTaskToggleType) 
			{
			case E_TaskType.eMainTask:
				if (m_tConsignationToggle != null)
					m_tConsignationToggle.value = true;
				break;
			case E_TaskType.eBranchTask:
				if (m_tOperaStoryToggle != null)
					m_tOperaStoryToggle.value = true;
				break;
			case E_TaskType.EventTask:
				if (m_tEventToggle != null)
					m_tEventToggle.value = true;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 判断当前任务类型是否至少有一个任务是可以接取的
		/// </summary>
		bool GetIsCanChangeToggle(E_TaskType type)
		{
			// Counts hidden tasks and compares the count with the list size. For example, 3 tasks
			// with 3 hidden returns false, and 3 tasks with 2 hidden returns true. A null or empty
			// list returns false.
			int nCount = 0;
			CTaskListByType taskListType = m_aLogic.MoudlePlay.LogicTask.GetTaskListByType (type);
			if (taskListType == null || taskListType.ltTaskList == null || taskListType.ltTaskList.Count == 0)
				return false;

			if( taskListType != null && taskListType.ltTaskList != null && taskListType.ltTaskList.Count > 0)
			{
				for (int i = 0; i < taskListType.ltTaskList.Count; ++i)
				{
					if (taskListType.ltTaskList [i].aTaskData.propData.bHidden == true)
						nCount++;
				}
			}

			if (nCount == taskListType.ltTaskList.Count)
				return false;

			return true;
		}
	}
}
