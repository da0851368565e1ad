/*
 * Drives a union war window that shows one of three panels: a round-robin list, an elimination
 * bracket preview, or a weekly point ranking. Top toggles switch between the panels. Each view
 * first checks the matching collection cached on LogicNewUnionWar. If that collection is present
 * it is rendered at once; if not, OnClickAgainstType is called with 1, 2 or 3 to request it, and
 * the reply comes back through the three events subscribed in ShowFinished. Rendering copies the
 * data into aBattleCreateInfoList or aBattlePointRankList and refreshes a RENLABEXListControl,
 * which then builds each row through SetupObjs or SetupRankObjs. ShowFinished relies on Init
 * having created m_logic and both lists, and Release clears that state and removes the event
 * handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiNewUnionWarAgainstListDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Tooltip("循环")]
		private GameObject m_newUnionWarCirculationPanel;
		[SerializeField]
		[Tooltip("淘汰")]
		private GameObject m_newUnionWarEliminationPanel;
		[SerializeField]
		[Tooltip("排行")]
		private GameObject m_newUnionWarRankPanel;

		[SerializeField]
		[Tooltip("循环赛列表")]
		private RENLABEXListControl m_uiCirculationList;

		[SerializeField]
		[Tooltip("排行列表")]
		private RENLABEXListControl m_uiRankList;
		/// <summary>
		/// 每次获得的循环赛数据
		/// </summary>
		List<RENLABEX.Game.CNewUnionBattleCreateInfo> aBattleCreateInfoList;
		/// <summary>
		/// 每次获得的记录数据
		/// </summary>
		List<RENLABEX.Game.CNewUnionBattlePointRank> aBattlePointRankList;

		/// <summary>
		/// Set in Init by casting UiLogic; it is null if the cast fails, and most handlers
		/// dereference it without a check.
		/// </summary>
		UiNewUnionWarAgainstListLogic m_logic;


		[SerializeField]
		[Tooltip("循环")]
		UIToggle m_uiCirculation;
		[SerializeField]
		[Tooltip("淘汰")]
		UIToggle m_uiElimination;
		[SerializeField]
		[Tooltip("排行")]
		UIToggle m_uiRank;
		[SerializeField]
		[Tooltip("第一周排行toggle")]
		UIToggle m_uiOneWeekRecordToggle;
		[SerializeField]
		[Tooltip("第二周排行toggle")]
		UIToggle m_uiTwoWeekRecordToggle;
		[SerializeField]
		[Tooltip("第三周排行toggle")]
		UIToggle m_uiThreeWeekRecordToggle;
		[SerializeField]
		[Tooltip("全部排行toggle")]
		UIToggle m_uiAllWeekRecordToggle;

		[SerializeField]
		[Tooltip("预留八进四")]
		List<UiNewUnionWarEliminationItem> aEightIntoFour;
		/// <summary>
		/// Bracket slots filled by position from the key 4 entries, or all with one placeholder
		/// entry by EliminationEmpty.
		/// </summary>
		[SerializeField]
		[Tooltip("四进二")]
		List<UiNewUnionWarEliminationItem> aFourIntoTwo;
		/// <summary>
		/// Final-round slots filled by position from the key 2 entries, each with its own highlight
		/// flag.
		/// </summary>
		[SerializeField]
		[Tooltip("二进一")]
		List<UiNewUnionWarEliminationItem> aTwoIntoOne;

		[SerializeField]
		[Tooltip("上方周赛Toggle")]
		List<UIToggle> m_uiTopToggleList;

		[SerializeField]
		[Header("帮助按钮")]
		GameObject m_objHelp;

		[SerializeField]
		[Tooltip("循环没有数据")]
		GameObject m_uiCirculationNoData;
		[SerializeField]
		[Tooltip("排行没有数据")]
		GameObject m_uiRankNoData;

		[SerializeField]
		[Tooltip("Tips")]
		UILabel m_uiTips;

		/// <summary>
		/// Record type passed to every rank row in SetupRankObjs. It is set before a week's data is
		/// rendered or requested, so rows built later when the reply arrives still get the chosen
		/// week. Release resets it to None.
		/// </summary>
		E_GameRecordType eGameType = E_GameRecordType.None;
		/// <summary>
		/// Allocates both lists before anything reads their Count, then binds click handlers for
		/// the three mode toggles, the help button and the four week toggles.
		/// </summary>
		public override void Init()
		{
			m_logic = UiLogic as UiNewUnionWarAgainstListLogic;
			aBattleCreateInfoList = new List<RENLABEX.Game.CNewUnionBattleCreateInfo>();
			aBattlePointRankList = new List<RENLABEX.Game.CNewUnionBattlePointRank>();

			ToolsForUI.AddClickEvent(m_uiCirculation, OnClickCirculationToggle);
			ToolsForUI.AddClickEvent(m_uiElimination, OnClickEliminationToggle);
			ToolsForUI.AddClickEvent(m_uiRank, OnClickRankToggle);
			ToolsForUI.AddClickEvent(m_objHelp, OnClickHelp);

			ToolsForUI.AddClickEvent(m_uiOneWeekRecordToggle, OnClickOneWeekRankToggle);
			ToolsForUI.AddClickEvent(m_uiTwoWeekRecordToggle, OnClickTwoWeekRankToggle);
			ToolsForUI.AddClickEvent(m_uiThreeWeekRecordToggle, OnClickThreeWeekRankToggle);
			ToolsForUI.AddClickEvent(m_uiAllWeekRecordToggle, OnClickAllWeekRankToggle);

			base.Init();
		}

		/// <summary>
		/// Binds both list controls while their lists are still empty, subscribes to the data
		/// events, then lets InitDefaultToggle pick the single panel to show. Subscribing first
		/// means a reply to any request made by InitDefaultToggle reaches UnionCirculationInfo,
		/// BattlePointRank or UnionEliminationInfo.
		/// </summary>
		public override void ShowFinished()
		{
			CommonDesigner.SetObjectVisable(m_newUnionWarCirculationPanel, true);
			CommonDesigner.SetObjectVisable(m_newUnionWarEliminationPanel, false);
			CommonDesigner.SetObjectVisable(m_newUnionWarRankPanel, true);

			SetCirculationListInfo();
			SetRankListInfo();

			m_logic.MoudlePlay.LogicNewUnionWar.EventUnionCirculationInfo += UnionCirculationInfo;
			m_logic.MoudlePlay.LogicNewUnionWar.EventWeekTypeRecordBattlePointRank += BattlePointRank;
			m_logic.MoudlePlay.LogicNewUnionWar.EventUnionEliminationInfo += UnionEliminationInfo;

			InitDefaultToggle();
			base.ShowFinished();
		}
		/// <summary>
		/// Unsubscribes the same three handlers added in ShowFinished; without this, the logic's
		/// events would keep calling into a released designer.
		/// </summary>
		public override void Release()
		{
			eGameType = E_GameRecordType.None;
			aBattleCreateInfoList.Clear();
			aBattlePointRankList.Clear();

			m_logic.MoudlePlay.LogicNewUnionWar.EventUnionCirculationInfo -= UnionCirculationInfo;
			m_logic.MoudlePlay.LogicNewUnionWar.EventWeekTypeRecordBattlePointRank -= BattlePointRank;
			m_logic.MoudlePlay.LogicNewUnionWar.EventUnionEliminationInfo -= UnionEliminationInfo;
			base.Release();
		}

		/// <summary>
		/// 初始化打开的过滤器与默认的表现
		/// </summary>
		private void InitDefaultToggle()
		{
			// With no logic, no panel is chosen and nothing is requested, so the panels stay as
			// ShowFinished set them.
			if (m_logic != null)
			{
				// RankType decides which mode the window opens in; it applies only here, not to
				// later toggle clicks.
				switch (m_logic.RankType)
				{
					case E_OpenType.Circulation:
						if (m_uiCirculation != null)
						{
							m_uiCirculation.Set(true);
							m_uiElimination.Set(false);
							m_uiRank.Set(false);
						}
						// Any non-null cached list, even an empty one, is rendered directly; only
						// a null list triggers a request with type 1.
						if (m_logic.MoudlePlay.LogicNewUnionWar.aCirculationList != null)
						{
							//默认打开循环赛的过滤器
							UnionCirculationInfo(m_logic.MoudlePlay.LogicNewUnionWar.aCirculationList);
						}
						else
						{
							//拉取循环赛的信息
							m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(1, E_GameRecordType.None);
						}
						break;
					case E_OpenType.Elimination:
						if (m_uiElimination != null)
						{
							m_uiElimination.Set(true);
							m_uiCirculation.Set(false);
							m_uiRank.Set(false);
						}
						// Only null triggers a request with type 2 here, whereas
						// OnClickEliminationToggle also requests when the cached dictionary is
						// empty.
						if (m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict != null)
						{
							//默认打开淘汰赛的过滤器
							UnionEliminationInfo(m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict);
						}
						else
						{
							//拉取淘汰赛的信息
							m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(2, E_GameRecordType.None);
						}
						break;
					case E_OpenType.Rank:
						if (m_uiRank != null)
						{
							m_uiElimination.Set(false);
							m_uiCirculation.Set(false);
							m_uiRank.Set(true);
						}
						//打开记录时通过周数返回对应排行（通过具体时间获取周数）
						RENLABEX.Data.NewUnionWarSeasonData data = null;
						// The season row for m_logic.SeasonID supplies week_id, which picks the
						// week to open. For example, week_id 3 opens ThreeWeek with text 90173822
						// and turns on the third week toggle. A missing season or any week_id
						// outside 1 to 4 leaves the rank view and tips unchanged.
						if (LiteExtra.AData<RENLABEX.Data.NewUnionWarSeasonData>.Dict.TryGetValue(m_logic.SeasonID, out data))
						{
							switch (data.week_id)
							{
								case 1:
									OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aOneWeekRecordList, E_GameRecordType.OneWeek, 90173820);
									OneWeekToggle();
									break;
								case 2:
									OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList, E_GameRecordType.TwoWeek, 90173821);
									TwoWeekToggle();
									break;
								case 3:
									OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList, E_GameRecordType.ThreeWeek, 90173822);
									ThreeWeekToggle();
									break;
								case 4:
									OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aAllWeekRecordList, E_GameRecordType.AllWeek, 90173823);
									AllWeekToggle();
									break;
							}
						}
						break;
				}
			}
		}


		/// <summary>
		/// 按周打开排行信息
		/// </summary>
		/// <param name="list"></param>
		/// <param name="type"></param>
		private void OpenRecordByWeekNum(List<RENLABEX.Game.CNewUnionBattlePointRank> list, E_GameRecordType type, int textID)
		{
			// The list argument only tells cached from uncached; rows always come from
			// aWeekTypeRecordDict. WeekType is assigned first because BattlePointRank keeps only
			// the dictionary key equal to it. The request branch sets eGameType alone, leaving
			// WeekType to whatever handles the reply.
			if (list != null)
			{
				m_logic.MoudlePlay.LogicNewUnionWar.WeekType = (int)type;
				eGameType = type;
				BattlePointRank(m_logic.MoudlePlay.LogicNewUnionWar.aWeekTypeRecordDict);
			}
			else
			{
				eGameType = type;
				m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(3, type);
			}
			// The tips label is updated in both branches, so it shows the chosen week even while
			// the data is still being requested.
			if (m_uiTips != null)
			{
				m_uiTips.text = CTools.GetTextByStrID(textID);
			}
		}

		private void OnClickHelp(GameObject go)
		{
			RENLABEX.Game.CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionBattleDesc);
		}

		#region 循环赛列表绑定

		/// <summary>
		/// 设置循环赛列表
		/// </summary>
		private void SetCirculationListInfo()
		{
			// The setup callback must be registered before RefreshCellCount so the refresh can
			// build cells through SetupObjs; on first show the count is 0.
			if (m_uiCirculationList != null)
			{
				m_uiCirculationList.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetupObjs);
				m_uiCirculationList.RefreshCellCount(aBattleCreateInfoList.Count, true, true);

			}
		}

		/// <summary>
		/// 实例化循环赛
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		GameObject SetupObjs(int nIndex)
		{
			GameObject uiItem = null;
			// Reuses a pooled cell from the control's CellQueue when one is available, and only
			// otherwise instantiates the round-robin row prefab under the list.
			if (m_uiCirculationList.CellQueue.Count > 0)
			{
				uiItem = m_uiCirculationList.CellQueue.Dequeue();
			}
			else
			{
				uiItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldMatchWindow_Cyclelistmodel.prefab", m_uiCirculationList.transform);
			}
			if (uiItem != null)
			{
				UiNewUnionWarCirculationItem item = uiItem.GetComponent<UiNewUnionWarCirculationItem>();
				if (item != null && m_logic != null)
				{
					item.UiLogic = m_logic;
					item.Init();
					// Reused cells are initialised again before their data is set. A row is
					// highlighted when its BattleTime equals m_logic.IsHeightLightLineBattleTime.
					// nIndex stays below aBattleCreateInfoList.Count because the control was
					// refreshed with that count.
					item.SetUpInfo(aBattleCreateInfoList[nIndex], m_logic.IsHeightLightLineBattleTime == aBattleCreateInfoList[nIndex].BattleTime);
				}
				return uiItem;

			}
			// Null is returned only when no cell could be obtained; a cell without the item
			// component is still returned, just without data.
			return null;
		}

		/// <summary>
		///设置循环赛数据
		/// </summary>
		/// <param name="circulationList"></param>
		public void UnionCirculationInfo(List<RENLABEX.Game.CNewUnionBattleCreateInfo> circulationList)
		{
			// Clears the previous rows and hides both no-data markers, so the markers reflect only
			// this call.
			aBattleCreateInfoList.Clear();
			//数据还原到active不可用的状态
			m_uiCirculationNoData.SetActive(false);
			m_uiRankNoData.SetActive(false);

			//显示上方的预留panel
			CommonDesigner.SetObjectVisable(m_newUnionWarCirculationPanel, true);
			CommonDesigner.SetObjectVisable(m_newUnionWarEliminationPanel, false);
			CommonDesigner.SetObjectVisable(m_newUnionWarRankPanel, false);

			// For a null or empty input the no-data marker is shown, and the refresh below still
			// runs with 0 cells, so old rows are cleared.
			if (circulationList == null || circulationList.Count == 0)
			{
				m_uiCirculationNoData.SetActive(true);
			}
			else
			{
				//遍历当前记录列表中设置战斗记录数据
				for (int i = 0, iMax = circulationList.Count; i < iMax; i++)
				{
					// Null entries are dropped, so the cell count can be lower than the input
					// count: 5 entries with one null give 4 rows.
					if (circulationList[i] != null)
					{
						aBattleCreateInfoList.Add(circulationList[i]);
					}
				}
			}
			if (m_uiCirculationList != null)
			{
				//刷新列表数据
				m_uiCirculationList.RefreshCellCount(aBattleCreateInfoList.Count, true, true);
			}
		}

		#endregion




		#region 淘汰赛预览绑定

		/// <summary>
		/// 设置淘汰赛预览
		/// </summary>
		/// <param name="aDict"></param>
		public void UnionEliminationInfo(Dictionary<int, List<RENLABEX.Game.CNewUnionBattleCreateInfo>> aDict)
		{
			// Dictionary keys are round sizes: 0 fills every slot with a placeholder, 2 fills the
			// final, 4 fills the four-into-two round, and any other key is ignored. The entries
			// are processed in dictionary order, so when both 0 and 4 are present, whichever comes
			// later decides the four-into-two slots.
			CommonDesigner.SetObjectVisable(m_newUnionWarCirculationPanel, false);
			CommonDesigner.SetObjectVisable(m_newUnionWarEliminationPanel, true);
			CommonDesigner.SetObjectVisable(m_newUnionWarRankPanel, false);

			foreach (var item in aDict)
			{
				switch (item.Key)
				{
					case 0:
						EliminationEmpty(item.Value);
						break;
					case 2:
						EliminationTwoIntoOne(item.Value);
						break;
					case 4:
						EliminationFourIntoTwo(item.Value);
						break;
				}
			}
		}

		/// <summary>
		/// 淘汰赛空类型处理，默认设置为空
		/// </summary>
		/// <param name="infoList"></param>
		private void EliminationEmpty(List<RENLABEX.Game.CNewUnionBattleCreateInfo> infoList)
		{
			// Every slot in both rounds gets infoList[0] with no highlight, so the list under key
			// 0 needs at least one entry.
			if (aFourIntoTwo != null)
			{
				for (int i = 0; i < aFourIntoTwo.Count; i++)
				{
					if (aFourIntoTwo[i] != null)
					{
						aFourIntoTwo[i].SetUpInfo(infoList[0], false);
					}
				}
			}
			if (aTwoIntoOne != null)
			{
				for (int i = 0; i < aTwoIntoOne.Count; i++)
				{
					if (aTwoIntoOne[i] != null)
					{
						aTwoIntoOne[i].SetUpInfo(infoList[0], false);
					}
				}
			}
		}

		/// <summary>
		///设置预览中的四进二数据
		/// </summary>
		/// <param name="infoList"></param>
		private void EliminationFourIntoTwo(List<RENLABEX.Game.CNewUnionBattleCreateInfo> infoList)
		{
			if (aFourIntoTwo == null || infoList == null)
			{
				return;
			}
			// Entries pair with slots by index; entries past the slot count are ignored, and a
			// null entry leaves its slot as it was.
			for (int i = 0; i < infoList.Count; i++)
			{
				if (i < aFourIntoTwo.Count && aFourIntoTwo[i] != null && infoList[i] != null)
				{
					aFourIntoTwo[i].SetUpInfo(infoList[i], false);
				}
			}
		}

		/// <summary>
		/// 设置预览中的二进一数据
		/// </summary>
		/// <param name="infoList"></param>
		private void EliminationTwoIntoOne(List<RENLABEX.Game.CNewUnionBattleCreateInfo> infoList)
		{
			if (aTwoIntoOne == null || infoList == null)
			{
				return;
			}
			//判断最后的成绩是否是双方都到达2分，true判定为都到达，显示特效，不显示比赛正在进行tips  false正常显示
			bool isHeightLightLightning = false;
			for (int i = 0; i < infoList.Count; i++)
			{
				if (i < aTwoIntoOne.Count && aTwoIntoOne[i] != null && infoList[i] != null)
				{
					if (m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict != null && m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict.ContainsKey(4))
					{
						List<RENLABEX.Game.CNewUnionBattleCreateInfo> list = null;
						m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict.TryGetValue(4, out list);
						isHeightLightLightning = m_logic.SortEliminationInfo(list[0], infoList[i]);
					}
					aTwoIntoOne[i].SetUpInfo(infoList[i], isHeightLightLightning);
				}
			}
		}

		#endregion

		#region 排行绑定

		/// <summary>
		/// 排行绑定数据
		/// </summary>
		/// <param name="rankDict"></param>
		public void BattlePointRank(Dictionary<int, List<RENLABEX.Game.CNewUnionBattlePointRank>> rankDict)
		{
			// Shows only the rank panel, then copies the list whose key equals
			// LogicNewUnionWar.WeekType; for example, with WeekType set to (int)TwoWeek only that
			// key's list is used. The no-data marker appears for a null or empty dictionary, or
			// when the matching key's list is empty or null.
			aBattlePointRankList.Clear();
			CommonDesigner.SetObjectVisable(m_newUnionWarCirculationPanel, false);
			CommonDesigner.SetObjectVisable(m_newUnionWarEliminationPanel, false);
			CommonDesigner.SetObjectVisable(m_newUnionWarRankPanel, true);
			//数据还原到active不可用的状态
			m_uiCirculationNoData.SetActive(false);
			m_uiRankNoData.SetActive(false);

			if (rankDict == null || rankDict.Count == 0)
			{
				m_uiRankNoData.SetActive(true);
				return;
			}
			foreach (var item in rankDict)
			{
				if (item.Key == m_logic.MoudlePlay.LogicNewUnionWar.WeekType)
				{
					if (item.Value != null && item.Value.Count > 0)
					{
						//遍历当前记录列表中设置战斗记录数据
						for (int i = 0, iMax = item.Value.Count; i < iMax; i++)
						{
							// Entries are copied as they are, nulls included; SetupRankObjs skips
							// setup for a null entry but still returns its cell.
							aBattlePointRankList.Add(item.Value[i]);

						}
					}
					else
					{
						m_uiRankNoData.SetActive(true);
					}

				}
			}
			if (m_uiRankList != null)
			{
				//刷新列表数据
				m_uiRankList.RefreshCellCount(aBattlePointRankList.Count, true, true);
			}
		}

		/// <summary>
		/// 设置排行列表
		/// </summary>
		private void SetRankListInfo()
		{
			// Same binding order as SetCirculationListInfo: the callback is registered first, then
			// the refresh, so rank cells are built through SetupRankObjs.
			if (m_uiRankList != null)
			{
				m_uiRankList.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetupRankObjs);
				m_uiRankList.RefreshCellCount(aBattlePointRankList.Count, true, true);
			}
		}

		/// <summary>
		/// 实例化排行
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		GameObject SetupRankObjs(int nIndex)
		{
			GameObject uiItem = null;
			// Reuses a pooled cell when one is available, and only otherwise instantiates the
			// weekly rank row prefab under the rank list.
			if (m_uiRankList.CellQueue.Count > 0)
			{
				uiItem = m_uiRankList.CellQueue.Dequeue();
			}
			else
			{
				uiItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldMatchWindow_Weeklistmodel.prefab", m_uiRankList.transform);
			}
			if (uiItem != null)
			{
				UiNewUnionWarRankItem item = uiItem.GetComponent<UiNewUnionWarRankItem>();
				if (item != null && m_logic != null && aBattlePointRankList[nIndex] != null)
				{
					item.UiLogic = m_logic;
					item.Init();
					// The row receives the current eGameType, so rows built for a reply match the
					// week chosen when the request was made.
					item.SetUpInfo(aBattlePointRankList[nIndex], eGameType);
				}
				return uiItem;

			}
			return null;
		}

		#endregion


		#region Toggle点击事件

		#region 按p排行打开
		#region 总toggle
		/// <summary>
		/// 点击循环赛toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickCirculationToggle(GameObject go)
		{
			// Same cache-or-request rule as the round-robin branch of InitDefaultToggle: any
			// non-null list renders, and only null requests type 1.
			if (m_logic.MoudlePlay.LogicNewUnionWar.aCirculationList != null)
			{
				//默认打开循环赛的过滤器
				UnionCirculationInfo(m_logic.MoudlePlay.LogicNewUnionWar.aCirculationList);
			}
			else
			{
				//拉取循环赛的信息
				m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(1, E_GameRecordType.None);
			}

		}

		/// <summary>
		/// 点击淘汰赛toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickEliminationToggle(GameObject go)
		{
			// An empty cached dictionary counts as missing here and triggers a new request with
			// type 2.
			if (m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict != null && m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict.Count > 0)
			{
				//默认打开淘汰赛的过滤器
				UnionEliminationInfo(m_logic.MoudlePlay.LogicNewUnionWar.aEliminationDict);
			}
			else
			{
				//拉取淘汰赛的信息
				m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(2, E_GameRecordType.None);
			}

		}

		/// <summary>
		/// 点击排行toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickRankToggle(GameObject go)
		{
			//每一次点击判断一次天数和对应的排行
			//打开记录时通过周数返回对应排行（通过具体时间获取周数）
			RENLABEX.Data.NewUnionWarSeasonData data = null;
			// The week is looked up again on every click, so the rank toggle always opens the
			// season's current week, not the week last picked by hand.
			if (LiteExtra.AData<RENLABEX.Data.NewUnionWarSeasonData>.Dict.TryGetValue(m_logic.SeasonID, out data))
			{
				switch (data.week_id)
				{
					case 1:
						OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aOneWeekRecordList, E_GameRecordType.OneWeek, 90173820);
						OneWeekToggle();
						break;
					case 2:
						OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList, E_GameRecordType.TwoWeek, 90173821);
						TwoWeekToggle();
						break;
					case 3:
						OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList, E_GameRecordType.ThreeWeek, 90173822);
						ThreeWeekToggle();
						break;
					case 4:
						OpenRecordByWeekNum(m_logic.MoudlePlay.LogicNewUnionWar.aAllWeekRecordList, E_GameRecordType.AllWeek, 90173823);
						AllWeekToggle();
						break;
				}
			}
		}
		#endregion

		#region 4个分支toggle
		/// <summary>
		/// 点击第一周排行toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickOneWeekRankToggle(GameObject go)
		{
			// Passes this week's cached list only as a present-or-missing check, plus the matching
			// record type.
			OnClickWeeksRankingToggle(m_logic.MoudlePlay.LogicNewUnionWar.aOneWeekRecordList, E_GameRecordType.OneWeek);
		}

		/// <summary>
		///点击第二周排行toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickTwoWeekRankToggle(GameObject go)
		{
			OnClickWeeksRankingToggle(m_logic.MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList, E_GameRecordType.TwoWeek);
		}

		/// <summary>
		/// 点击第三周排行toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickThreeWeekRankToggle(GameObject go)
		{
			OnClickWeeksRankingToggle(m_logic.MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList, E_GameRecordType.ThreeWeek);

		}

		/// <summary>
		/// 点击全部排行toggle
		/// </summary>
		/// <param name="go"></param>
		private void OnClickAllWeekRankToggle(GameObject go)
		{
			OnClickWeeksRankingToggle(m_logic.MoudlePlay.LogicNewUnionWar.aAllWeekRecordList, E_GameRecordType.AllWeek);

		}

		/// <summary>
		/// 每周排行toggle公共方法
		/// </summary>
		/// <param name="list"></param>
		/// <param name="type"></param>
		private void OnClickWeeksRankingToggle(List<RENLABEX.Game.CNewUnionBattlePointRank> list, E_GameRecordType type)
		{
			// Same cache-or-request flow as OpenRecordByWeekNum, but the tips text is picked from
			// the type instead of being passed in; None clears it.
			if (list != null)
			{
				//打开当前周的记录
				m_logic.MoudlePlay.LogicNewUnionWar.WeekType = (int)type;
				//排行的类型    根据这个类型打开不同记录
				eGameType = type;
				BattlePointRank(m_logic.MoudlePlay.LogicNewUnionWar.aWeekTypeRecordDict);
			}
			else
			{
				//拉取当前周的记录
				eGameType = type;
				m_logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OnClickAgainstType(3, type);

			}
			// The mapping matches the one used in InitDefaultToggle and OnClickRankToggle: OneWeek
			// to 90173820, TwoWeek to 90173821, ThreeWeek to 90173822, AllWeek to 90173823.
			if (m_uiTips != null)
			{
				switch (type)
				{
					case E_GameRecordType.OneWeek:
						if (m_uiTips != null)
						{
							m_uiTips.text = CTools.GetTextByStrID(90173820);
						}
						break;
					case E_GameRecordType.TwoWeek:
						if (m_uiTips != null)
						{
							m_uiTips.text = CTools.GetTextByStrID(90173821);
						}
						break;
					case E_GameRecordType.ThreeWeek:
						if (m_uiTips != null)
						{
							m_uiTips.text = CTools.GetTextByStrID(90173822);
						}
						break;
					case E_GameRecordType.AllWeek:
						if (m_uiTips != null)
						{
							m_uiTips.text = CTools.GetTextByStrID(90173823);
						}
						break;
					case E_GameRecordType.None:
						if (m_uiTips != null)
						{
							m_uiTips.text = string.Empty;
						}
						break;
				}
			}
		}


		/// <summary>
		/// 点击第一周toggle上对应的状态
		/// </summary>
		private void OneWeekToggle()
		{
			// Turns the first week toggle on and the other three off, so the toggle row matches a
			// week chosen in code rather than by a click. Each toggle is null-checked on its own,
			// so a missing one does not stop the rest.
			if (m_uiOneWeekRecordToggle != null)
			{
				m_uiOneWeekRecordToggle.Set(true);
			}
			if (m_uiTwoWeekRecordToggle != null)
			{
				m_uiTwoWeekRecordToggle.Set(false);
			}
			if (m_uiThreeWeekRecordToggle != null)
			{
				m_uiThreeWeekRecordToggle.Set(false);
			}
			if (m_uiAllWeekRecordToggle != null)
			{
				m_uiAllWeekRecordToggle.Set(false);
			}
		}
		/// <summary>
		/// 点击第二周toggle上对应的状态
		/// </summary>
		private void TwoWeekToggle()
		{
			// Turns on only the second week toggle, in the same way as OneWeekToggle.
			if (m_uiOneWeekRecordToggle != null)
			{
				m_uiOneWeekRecordToggle.Set(false);
			}
			if (m_uiTwoWeekRecordToggle != null)
			{
				m_uiTwoWeekRecordToggle.Set(true);
			}
			if (m_uiThreeWeekRecordToggle != null)
			{
				m_uiThreeWeekRecordToggle.Set(false);
			}
			if (m_uiAllWeekRecordToggle != null)
			{
				m_uiAllWeekRecordToggle.Set(false);
			}
		}

		/// <summary>
		/// 点击第三周toggle上对应的状态
		/// </summary>
		private void ThreeWeekToggle()
		{
			// Turns on only the third week toggle, in the same way as OneWeekToggle.
			if (m_uiOneWeekRecordToggle != null)
			{
				m_uiOneWeekRecordToggle.Set(false);
			}
			if (m_uiTwoWeekRecordToggle != null)
			{
				m_uiTwoWeekRecordToggle.Set(false);
			}
			if (m_uiThreeWeekRecordToggle != null)
			{
				m_uiThreeWeekRecordToggle.Set(true);
			}
			if (m_uiAllWeekRecordToggle != null)
			{
				m_uiAllWeekRecordToggle.Set(false);
			}
		}

		/// <summary>
		/// 点击全部排行toggle上对应的状态
		/// </summary>
		private void AllWeekToggle()
		{
			// Turns on only the all-weeks toggle; it is used when the season's week_id is 4.
			if (m_uiOneWeekRecordToggle != null)
			{
				m_uiOneWeekRecordToggle.Set(false);
			}
			if (m_uiTwoWeekRecordToggle != null)
			{
				m_uiTwoWeekRecordToggle.Set(false);
			}
			if (m_uiThreeWeekRecordToggle != null)
			{
				m_uiThreeWeekRecordToggle.Set(false);
			}
			if (m_uiAllWeekRecordToggle != null)
			{
				m_uiAllWeekRecordToggle.Set(true);
			}
		}


		#endregion
		#endregion
		#endregion
	}
}
