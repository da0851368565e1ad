/*
 * Drives the demon tower window. On Open it queues its prefabs, subscribes to the server's tower
 * list response, to activity messages and to role experience events, then asks the server for the
 * tower list; Close removes each of those hooks. The response handler rebuilds demonTowerDataList
 * and the daily experience counter, which the view reads back through GetFlagLevel, nNowExpLimit
 * and the refresh delegates. Entering a tower goes through EnterScene, a confirm dialog,
 * CheckShowTips and CheckWarning before the window closes and ChangeScene starts the transfer.
 * GetActivityState combines the activity logic's state with the open time.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
	public class UiDemonTowerLogic : BomberUiLogicBase
	{
		/// <summary>
		/// One row of the server's tower list: the tower id and the curMaxWarFlag value that
		/// GetFlagLevel returns for it.
		/// </summary>
		public class DemonTowerItem
		{
			public int demonTowerId;

			public int curMaxWarFlag;
		}

		/// <summary>
		/// Opened and DEMONTOWERSTATE_PLAYING share Open's value, so they compare equal to it;
		/// GetActivityState returns only None, Close, Preparation or Open.
		/// </summary>
		public enum E_DemonTowerState
		{
			None,
			Close,
			Preparation,
			Open,
			Opened = Open,
			DEMONTOWERSTATE_PLAYING = Open,
		}

		public delegate void DelegateRefreshPanel();

		public delegate void DelegateRefreshRoleLevel();

		public delegate void DelegateRefreshRoleExp();

		public delegate void RefreshUseResultHanlde();

		/// <summary>
		/// Null until the first list response arrives; DemonTowerData then clears and refills it on
		/// every response.
		/// </summary>
		public List<DemonTowerItem> demonTowerDataList;

		public const string STR_MAIN = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/ui_DemonTowerWindow.prefab";

		public const string STR_FLOOR = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/DemonTowerWindow_FloorModel.prefab";

		public DelegateRefreshPanel RefreshPanelEvt;

		public RefreshUseResultHanlde RefreshUseResult;

		public DelegateRefreshRoleLevel EventRefreshRoleLevel;

		public DelegateRefreshRoleExp EventRefreshRoleExp;

		private int m_DoubleExpLimit;

		private int m_CurDoubleExp;

		public Action RefreshDemonTowerData;

		/// <summary>
		/// Activity id passed to the activity logic by GetDemonTowerState and GetActivityState;
		/// GetDemonTowerState treats -1 as no activity and reports Close.
		/// </summary>
		private int m_nDemonTowerActivityId = 94000034;

		/// <summary>
		/// Cache behind nNowMaxExpLimit; 0 means not yet computed, and a level change resets it to
		/// 0.
		/// </summary>
		private int m_nNowMaxExpLimit;

		private CMoudlePlay m_aMoudlePlay;

		private UiDemonTowerEnterConfirmLogic m_aEnterConfirmLogic;

		/// <summary>
		/// Compared with the message box logic's OpenIndex in CheckWarning; when the two match, the
		/// warning box is not opened.
		/// </summary>
		private int m_nIndex = -1;

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

		public int DoubleExpLimit
		{
			get
			{
				return m_DoubleExpLimit;
			}
			set
			{
				m_DoubleExpLimit = value;
			}
		}

		/// <summary>
		/// Read from the role info on every access; no stored field is involved.
		/// </summary>
		public int CurDoubleExp
		{
			get
			{
				return CGameMaster.Instance.MoudlePlay.RoleInfo.DoubleExp;
			}
		}

		/// <summary>
		/// Falls back to 0 when the play module or activity logic is missing, so GetActivityState
		/// then compares the tick count against 0.
		/// </summary>
		public int DemonTowerOpenCountTown
		{
			get
			{
				if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicActivity != null)
				{
					return CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOpenTime;
				}
				return 0;
			}
		}

		/// <summary>
		/// Seeded from the response's curDayExp and then raised by each nonzero experience gain.
		/// For example, curDayExp 500 followed by gains of 20 and 30 gives 550, until the next list
		/// response overwrites it.
		/// </summary>
		public int nNowExpLimit
		{
			get;
			private set;
		}

		/// <summary>
		/// Computed lazily from the role info and cached. A cached value of 0 or less, or a missing
		/// role info, makes the next read try again.
		/// </summary>
		public int nNowMaxExpLimit
		{
			get
			{
				if (m_nNowMaxExpLimit <= 0 && MoudlePlay.RoleInfo != null)
				{
					m_nNowMaxExpLimit = MoudlePlay.RoleInfo.GetRoleNeedExpByNum();
				}
				return m_nNowMaxExpLimit;
			}
		}

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_aMoudlePlay;
			}
		}

		public UiDemonTowerLogic(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}

		/// <summary>
		/// The response callback is registered before RequestDemonTower sends the request, so the
		/// reply is handled by DemonTowerData. Messages 221 and 222 both re-request the list. Role
		/// events are hooked only when RoleInfo exists, which matches the same check in Close.
		/// </summary>
		public override void Open()
		{
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/ui_DemonTowerWindow.prefab", TUiResourceType.EUi);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/DemonTowerWindow_FloorModel.prefab", TUiResourceType.EPanel);
			ATPackage.Instance.RegistResponseCallback<SDemonTowerList1114>(1114, DemonTowerData);
			RequestDemonTower();
			Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(221, ActivityOpenEvt);
			Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(222, ActivityOpenEvt);
			if (MoudlePlay.RoleInfo != null)
			{
				MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += RefreshRoleExpOrLevel;
				MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += RefreshRoleExpOrLevel;
				MoudlePlay.RoleInfo.EventRoleExpUpdate += RefreshRoleExpUpdate;
			}
			base.Open();
		}

		/// <summary>
		/// Only nonzero gains change the counter and notify EventRefreshRoleExp; nExpRatio is not
		/// used.
		/// </summary>
		private void RefreshRoleExpUpdate(int nExpAdd, int nExpRatio)
		{
			if (nExpAdd != 0)
			{
				nNowExpLimit += nExpAdd;
				if (EventRefreshRoleExp != null)
				{
					EventRefreshRoleExp();
				}
			}
		}

		/// <summary>
		/// Shared by the normal and peak update events. Only a level change clears the cached
		/// maximum, which makes nNowMaxExpLimit recompute it; changes to experience alone are
		/// ignored here.
		/// </summary>
		private void RefreshRoleExpOrLevel(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
		{
			if (nOldLevel != nNewLevel)
			{
				m_nNowMaxExpLimit = 0;
				if (EventRefreshRoleLevel != null)
				{
					EventRefreshRoleLevel();
				}
			}
		}

		private void ActivityOpenEvt(Delegram _Obj)
		{
			RequestDemonTower();
		}

		/// <summary>
		/// The double experience limit is read once here; later use results reach the view only
		/// through the RefreshUseResult relay.
		/// </summary>
		public override void InitLogic()
		{
			CGameMaster.Instance.MoudlePlay.RefreshUseResult += UseDoubleExpItemResult;
			m_DoubleExpLimit = CGameMaster.Instance.MoudlePlay.RoleInfo.GetDoubleExpLimit();
			base.InitLogic();
		}

		/// <summary>
		/// Relays the play module's use result to RefreshUseResult; the limit value argument is
		/// dropped.
		/// </summary>
		private void UseDoubleExpItemResult(int nLimietValue)
		{
			if (RefreshUseResult != null)
			{
				RefreshUseResult();
			}
		}

		/// <summary>
		/// Undoes every hook added in Open and InitLogic, so reopening the window does not stack
		/// duplicate handlers.
		/// </summary>
		public override void Close()
		{
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(221, ActivityOpenEvt);
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(222, ActivityOpenEvt);
			if (MoudlePlay.RoleInfo != null)
			{
				MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= RefreshRoleExpOrLevel;
				MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= RefreshRoleExpOrLevel;
				MoudlePlay.RoleInfo.EventRoleExpUpdate -= RefreshRoleExpUpdate;
			}
			ATPackage.Instance.UnregistResponseCallBack<SDemonTowerList1114>(1114, DemonTowerData);
			CGameMaster.Instance.MoudlePlay.RefreshUseResult -= UseDoubleExpItemResult;
			base.Close();
		}

		/// <summary>
		/// GetSelfLevel and GetSelfSummitLevel return -1 when the play module is missing.
		/// </summary>
		public int GetSelfLevel()
		{
			if (CGameMaster.Instance.MoudlePlay != null)
			{
				return CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
			}
			return -1;
		}

		public int GetSelfSummitLevel()
		{
			if (CGameMaster.Instance.MoudlePlay != null)
			{
				return CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel;
			}
			return -1;
		}

		public E_LevelType GetCurrentLevelType()
		{
			if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.RoleInfo != null)
			{
				return CGameMaster.Instance.MoudlePlay.RoleInfo.CurrentLevelType;
			}
			return E_LevelType.None;
		}

		/// <summary>
		/// Finds the first tower whose world_id or world_id_peace equals _WorldId and compares
		/// levels. A role above level 60 counts as peak level plus 60; a tower world_level above 60
		/// counts as world_level minus 1000000 plus 60. Example: role level 70 with peak level 5
		/// gives 65, and world_level 1000010 gives 70. With an offset of 3 the role needs at least
		/// 67, so the warning box opens and _callback is not run.
		/// </summary>
		public void CheckWarning(int _WorldId, Action _callback, bool _Delay = false)
		{
			IEnumerator<KeyValuePair<int, DemonTowerData>> enumerator = LiteExtra.AData<DemonTowerData>.Dict.GetEnumerator();
			int nDemonTowerOffsetLevel = GameConfigData.Get().nDemonTowerOffsetLevel;
			int nTowerLevel = 0;
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Value.world_id != _WorldId)
				{
					if (enumerator.Current.Value.world_id_peace != _WorldId)
					{
						continue;
					}
				}
				int nRoleLevel = (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel > 60) ? (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel + 60) : CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
				nTowerLevel = ((enumerator.Current.Value.world_level > 60) ? (enumerator.Current.Value.world_level - 1000000 + 60) : enumerator.Current.Value.world_level);
				if (nRoleLevel < nTowerLevel - nDemonTowerOffsetLevel)
				{
					if (m_nIndex == CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenIndex)
					{
						return;
					}
					// With _Delay, the box opens one frame later through TimeCallBack, bound to
					// this logic.
					if (_Delay)
					{
						TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, delegate
						{
							CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90098222, CTools.GetTextByStrID(90098243), 90090046);
						});
					}
					else
					{
						CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90098222, CTools.GetTextByStrID(90098243), 90090046);
					}
				}
				else
				{
					_callback();
				}
				// Only the first matching tower is checked; the method exits here whether the
				// warning was shown or the callback ran.
				return;
			}
			// Reached only when no tower entry matches the world, so entry proceeds without a
			// level check.
			_callback();
		}

		/// <summary>
		/// Stops any current movement first, then refuses with a notice when the role still cannot
		/// move or the world is in a mirrored state. For a known tower id, the confirm logic is
		/// created once and reused, and its callback receives the chosen world id. Unknown ids do
		/// nothing.
		/// </summary>
		public void EnterScene(int _DemonTowerId)
		{
			if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.World != null && CGameMaster.Instance.MoudlePlay.World.Self != null)
			{
				if (CGameMaster.Instance.MoudlePlay.World.Self.MoveComponent != null && CGameMaster.Instance.MoudlePlay.World.Self.MoveComponent.Moving)
				{
					CGameMaster.Instance.MoudlePlay.World.Self.Stop();
				}
				if (!CGameMaster.Instance.MoudlePlay.World.Self.CheckCanMove())
				{
					CGameMaster.Instance.MoudlePlay.ShowNotice(90097603);
					return;
				}
			}
			if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.World != null && CGameMaster.Instance.MoudlePlay.World.IsInMirroring())
			{
				CGameMaster.Instance.MoudlePlay.ShowNotice(90094669);
				return;
			}
			DemonTowerData value = null;
			if (LiteExtra.AData<DemonTowerData>.Dict.TryGetValue(_DemonTowerId, out value))
			{
				if (m_aEnterConfirmLogic == null)
				{
					m_aEnterConfirmLogic = new UiDemonTowerEnterConfirmLogic();
				}
				m_aEnterConfirmLogic.Open(value, delegate(int world_id)
				{
					CheckShowTips(world_id);
					// Being in the target world already only shows a notice; the level check and
					// transfer still follow.
					if (CGameMaster.Instance.MoudlePlay.CurWorldId == world_id)
					{
						CGameMaster.Instance.MoudlePlay.ShowNotice(90098097);
					}
					CheckWarning(world_id, delegate
					{
						// The window closes before the transfer starts, and only after
						// CheckWarning passes.
						Close();
						ChangeScene(world_id);
					});
				});
			}
		}

		private void ChangeScene(int _WorldID)
		{
			// The transfer message is sent only when the loading callback reports bEndLoad as
			// true; a false report sends nothing.
			CGameMaster.Instance.MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, delegate(bool bEndLoad)
			{
				if (bEndLoad)
				{
					CGameMaster.Instance.MoudlePlay.SendTransmitToWorldMsg(_WorldID);
				}
			});
		}

		/// <summary>
		/// Shows a notice when the union logic exists, the player has no union info, and the world
		/// is some tower's world_id; world_id_peace is not checked here. Any exception is logged so
		/// it does not break the enter flow.
		/// </summary>
		public void CheckShowTips(int _WorldID)
		{
			try
			{
				if (CGameMaster.Instance.MoudlePlay.LogicUnion != null && CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo == null)
				{
					IEnumerator<KeyValuePair<int, DemonTowerData>> enumerator = LiteExtra.AData<DemonTowerData>.Dict.GetEnumerator();
					while (enumerator.MoveNext())
					{
						if (enumerator.Current.Value.world_id == _WorldID)
						{
							CGameMaster.Instance.MoudlePlay.ShowNotice(90098098);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				BLog.E(this, ex.ToString());
			}
		}

		public void OpenDoubleExpWindow()
		{
			CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_DoubleExp);
		}

		/// <summary>
		/// The reply arrives through the response callback registered in Open.
		/// </summary>
		private void RequestDemonTower()
		{
			CDemonTowerList1113 message = new CDemonTowerList1113();
			ATPackage.Instance.SendToServer(message, CGameMaster.Instance.MoudlePlay.Master.NetGame);
		}

		/// <summary>
		/// Linear search of the last received list; returns 0 before any response arrives or for an
		/// id not in the list.
		/// </summary>
		public int GetFlagLevel(int _DemonTowerId)
		{
			if (demonTowerDataList == null)
			{
				return 0;
			}
			for (int i = 0; i < demonTowerDataList.Count; i++)
			{
				if (demonTowerDataList[i].demonTowerId == _DemonTowerId)
				{
					return demonTowerDataList[i].curMaxWarFlag;
				}
			}
			return 0;
		}

		/// <summary>
		/// Rebuilds the list from scratch each time. A null message leaves the list empty and
		/// nNowExpLimit unchanged, but RefreshDemonTowerData still fires so the view redraws.
		/// </summary>
		private void DemonTowerData(SDemonTowerList1114 _Message)
		{
			if (demonTowerDataList == null)
			{
				demonTowerDataList = new List<DemonTowerItem>();
			}
			if (demonTowerDataList.Count != 0)
			{
				demonTowerDataList.Clear();
			}
			if (_Message != null)
			{
				for (int i = 0; i < _Message.items.Count; i++)
				{
					DemonTowerItem demonTowerItem = new DemonTowerItem();
					demonTowerDataList.Add(demonTowerItem);
					demonTowerItem.demonTowerId = _Message.items[i].demonTowerId;
					demonTowerItem.curMaxWarFlag = _Message.items[i].curMaxWarFlag;
				}
				nNowExpLimit = _Message.curDayExp;
			}
			if (RefreshDemonTowerData != null)
			{
				RefreshDemonTowerData();
			}
		}

		/// <summary>
		/// Reports Close when the activity id is -1 or when the play module or activity logic is
		/// missing.
		/// </summary>
		public E_UnionActivityState GetDemonTowerState()
		{
			if (m_nDemonTowerActivityId != -1 && CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicActivity != null)
			{
				return CGameMaster.Instance.MoudlePlay.LogicActivity.CheckActivityOpenState(m_nDemonTowerActivityId);
			}
			return E_UnionActivityState.Close;
		}

		/// <summary>
		/// Matches the current world against world_id only, so a world listed only as
		/// world_id_peace returns false.
		/// </summary>
		public bool CheckInDemonTowerScene()
		{
			IEnumerator<KeyValuePair<int, DemonTowerData>> enumerator = LiteExtra.AData<DemonTowerData>.Dict.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Value.world_id == CGameMaster.Instance.MoudlePlay.CurWorldId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks in order. An Open activity wins; otherwise a tick count still below
		/// DemonTowerOpenCountTown gives Preparation; otherwise OpenButTimeNotReady maps to Close;
		/// any other activity state gives None.
		/// </summary>
		public E_DemonTowerState GetActivityState()
		{
			E_UnionActivityState e_UnionActivityState = CGameMaster.Instance.MoudlePlay.LogicActivity.CheckActivityOpenState(m_nDemonTowerActivityId);
			if (e_UnionActivityState == E_UnionActivityState.Open)
			{
				return E_DemonTowerState.Open;
			}
			if (CTools.TickCount() - DemonTowerOpenCountTown < 0)
			{
				return E_DemonTowerState.Preparation;
			}
			if (e_UnionActivityState == E_UnionActivityState.OpenButTimeNotReady)
			{
				return E_DemonTowerState.Close;
			}
			return E_DemonTowerState.None;
		}
	}
}
