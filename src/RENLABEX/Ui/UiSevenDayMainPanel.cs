/*
 * Runs the seven-day target activity screen: seven day toggles, three tabs (daily, growth, gift)
 * and a sub-panel loaded under CenterRoot. Init subscribes five CLogicOperateActivity events and
 * requests data. SetUI runs when ShowSevenDayUINotify fires, binds clicks and picks a default day.
 * LastSelectDay and LastSelectType hold the selection. SetSelectTypeUI turns them into either a
 * target panel or a gift panel, releasing the other one. RestThePanel undoes the subscriptions and
 * sub-panels, and Update refreshes the countdown label once per second.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using message;
using LiteExtra;
using RENLABEX.Data;
using System;
using LiteCommon;


namespace RENLABEX.Ui
{
	// 七日目标主界面
	public class UiSevenDayMainPanel : UiOperaActivityPanelBase
	{
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("活动的时间文字")]
		private UILabel TimeCounting;

		/// <summary>
		/// Element i belongs to day i + 1, as in OnClickDay and RefreshRedPoint.
		/// </summary>
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("七天toggle,按顺序关联")]
		private UIToggle[] arr_7dayToggle;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("七天的红点,按顺序关联")]
		private GameObject[] arr_7dayRedPoint;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("左目标toggle")]
		private UIToggle LeftToggle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("左目标文字")]
		private UILabel LeftTitle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("左目标文字2")]
		private UILabel LeftTitle2;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("左目标上有个红点标志来显隐")]
		private GameObject LeftRedPoint;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("中间目标toggle")]
		private UIToggle MidToggle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("中间目标文字")]
		private UILabel MidTitle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("中间目标文字2")]
		private UILabel MidTitle2;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("中间目标上有个红点标志来显隐")]
		private GameObject MidRedPoint;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("右目标toggle")]
		private UIToggle RightToggle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("右目标文字")]
		private UILabel RightTitle;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("右目标文字2")]
		private UILabel RightTitle2;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("右目标上有个红点标志来显隐")]
		private GameObject RightRedPoint;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("界面挂点")]
		private Transform CenterRoot;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("可点击展示")]
		private UnityEngine.GameObject ClickDescObj;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("进度展示")]
		private UILabel label_Percent;

		/// <summary>
		/// -1 means no day is selected yet; otherwise it holds a 1-based day.
		/// </summary>
		private int LastSelectDay = -1;
		private ESelectType LastSelectType;

		/// <summary>
		/// SetSelectTypeUI keeps at most one of these two panels alive, releasing one before it
		/// loads the other.
		/// </summary>
		private UiSevenDayTargetPanel TargetPanel;
		private UiSevenDayGiftPanel GiftPanel;
		
		private UiOperateActivityLogic mLoigc;

		CLogicOperateActivity LogicOperate
		{
			get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
		}

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("目标特效")]
		private UiEffectLoadPanel effect_goal;

		public override void Release ()
		{
			RestThePanel();
			base.Release ();
		}
		/// <summary>
		/// Also called from Release. Removing the handlers here stops events from reaching a
		/// released panel.
		/// </summary>
		public override void RestThePanel ()
		{
			LastSelectDay = -1;
			LastSelectType = ESelectType.Daily;
			if (GiftPanel != null)
			{
				GiftPanel.Release();
				this.UiLogic.RemovePanel(GiftPanel.gameObject);
				GiftPanel = null;
			}
			if (TargetPanel != null)
			{
				TargetPanel.Release();
				this.UiLogic.RemovePanel(TargetPanel.gameObject);
				TargetPanel = null;
			}
			
			LogicOperate.ShowSevenDayUINotify -= SetUI;
			LogicOperate.RefreshSevenDayGetAwardNotify -= RefreshSingleState;
			LogicOperate.RefreshSevenDayRedPoint -= RefreshRedPoint;
			LogicOperate.RefreshTargetStateNotify -= RefreshTargetState;
			LogicOperate.RefreshPercentNotify -= RefreshPercent;
			if (DescLogic != null)
			{
				DescLogic.Close();
				DescLogic = null;
			}
			if (effect_goal != null) {
				effect_goal.SetActive (false);
				effect_goal.Release ();
			}
		}
		public override void SetWindowDepth (int nDepth)
		{
			base.SetWindowDepth (nDepth);
			if (TargetPanel != null)
			{
				TargetPanel.RefreshDepth();
			}
		}
		public override void Init (UiOperateActivityLogic iLogic, int _TheIndex)
		{
			base.Init (iLogic, _TheIndex);
			mLoigc = iLogic;

			// Removing before adding leaves exactly one subscription per handler even if Init runs
			// twice.
			LogicOperate.ShowSevenDayUINotify -= SetUI;
			LogicOperate.RefreshSevenDayGetAwardNotify -= RefreshSingleState;
			LogicOperate.RefreshSevenDayRedPoint -= RefreshRedPoint;
			LogicOperate.RefreshTargetStateNotify -= RefreshTargetState;
			LogicOperate.RefreshPercentNotify -= RefreshPercent;

			LogicOperate.ShowSevenDayUINotify += SetUI;
			LogicOperate.RefreshSevenDayGetAwardNotify += RefreshSingleState;
			LogicOperate.RefreshSevenDayRedPoint += RefreshRedPoint;
			LogicOperate.RefreshTargetStateNotify += RefreshTargetState;
			LogicOperate.RefreshPercentNotify += RefreshPercent;

			// The UI is not built here; it is built in SetUI when ShowSevenDayUINotify is raised.
			LogicOperate.RequestSevenDayTargetData(0);
			if (effect_goal != null) {
				effect_goal.SetActive (true);
			}
		}

		void SetUI()
		{
			//7天
			if (arr_7dayToggle != null)
			{
				for (int i = 0; i < arr_7dayToggle.Length; i++)
				{
					if (arr_7dayToggle[i] != null)
					{
						ToolsForUI.AddClickEvent(arr_7dayToggle[i].gameObject, OnClickDay);
						// RefreshRedPoint reads dic_7DaysTarget[i + 1] without a key check, so
						// every day with a toggle needs an entry.
						RefreshRedPoint(i + 1);
					}
				}
			}
			if (LeftToggle != null)
			{
				ToolsForUI.AddClickEvent(LeftToggle.gameObject, OnClickLeft);
				LeftToggle.value = true;
			}
			if (MidToggle != null)
			{
				ToolsForUI.AddClickEvent(MidToggle.gameObject, OnClickMid);
			}
			if (RightToggle != null)
			{
				ToolsForUI.AddClickEvent(RightToggle.gameObject, OnClickRight);
			}

			ToolsForUI.AddClickEvent(ClickDescObj, ClickOpenDesc);

			// Defaults to the current day unless an entry in dic_7DaysTarget shows a red point;
			// the first such entry in enumeration order wins. For example, nCurDay 9 with no red
			// points is clamped to 7, and 0 selects nothing.
			int nDefaultSelect = LogicOperate.nCurDay;
			foreach (var pair in LogicOperate.dic_7DaysTarget)
			{ 
				if (pair.Value.bShowRedPoint)
				{
					nDefaultSelect = pair.Key;
					break;
				}
			}
			if (nDefaultSelect > 0)
			{
				if (nDefaultSelect > 7)
				{
					nDefaultSelect = 7;
				}
				SetSelectDayUI(nDefaultSelect);
			}


			UpdateRemainTime();

			RefreshPercent(LogicOperate.nCurPercent);
		}

		/// <summary>
		/// Maps the clicked toggle to day i + 1; clicking the selected day again does nothing. For
		/// a future day, it shows a notice by distance (separate texts for 1 and 2, a counted text
		/// otherwise) and puts the toggle back on the previous day, or on day 1 if none. Example:
		/// nCurDay 2 and a click on day 5 gives distance 3.
		/// </summary>
		void OnClickDay(GameObject go)
		{
			for (int i = 0; i < arr_7dayToggle.Length; i++)
			{
				if (arr_7dayToggle[i] != null && go == arr_7dayToggle[i].gameObject)
				{
					if ((i + 1) != LastSelectDay)
					{
						int nd = i + 1;
						int nC = LogicOperate.nCurDay;

						if (nC < nd)
						{
							int dis = nd - nC;

							string str = string.Empty;
							if (dis == 1)
							{
								str = CTools.GetTextByStrID(90175493);
							}
							else if (dis == 2)
							{
								str = CTools.GetTextByStrID(90175494);
							}
							else
							{
								str = CTools.GetTextByStrID(90175476, dis);
							}
							CGameMaster.Instance.MoudlePlay.ShowNotice(str, 0, true, false);

							int index = LastSelectDay - 1;
							if (index < 0)
							{
								index = 0;
							}

							if (arr_7dayToggle != null && index < arr_7dayToggle.Length)
							{
								arr_7dayToggle[index].value = true;
							}
						}
						else
						{
							SetSelectDayUI(nd);
						}
					}
					break;
				}
			}			
		}

		/// <summary>
		/// The tab handlers act only on a change of type, so re-clicking the active tab keeps the
		/// loaded sub-panel.
		/// </summary>
		void OnClickLeft(GameObject go)
		{
			if (LastSelectType != ESelectType.Daily)
			{
				LastSelectType = ESelectType.Daily;
				SetSelectTypeUI();
			}
		}

		void OnClickMid(GameObject go)
		{
			if (LastSelectType != ESelectType.Grow)
			{
				LastSelectType = ESelectType.Grow;
				SetSelectTypeUI();
			}
		}

		void OnClickRight(GameObject go)
		{
			if (LastSelectType != ESelectType.Gift)
			{
				LastSelectType = ESelectType.Gift;
				SetSelectTypeUI();
			}
		}

		/// <summary>
		/// Choosing a day always resets the tab to Daily. The titles come from the first
		/// DailyTargetData whose nDay matches, and both labels of each pair get the same text.
		/// </summary>
		void SetSelectDayUI(int _nDay)
		{ 
			if (arr_7dayToggle != null && arr_7dayToggle.Length >= _nDay)
			{
				if (arr_7dayToggle[_nDay - 1] != null)
				{
					arr_7dayToggle[_nDay - 1].value = true;
				}
			}

			LastSelectDay = _nDay;
			LastSelectType = ESelectType.Daily;

			foreach (var item in AData<DailyTargetData>.Dict.Values)
			{
				if (item == null)
				{
					continue;
				}

				if (item.nDay == LastSelectDay)
				{
					if (LeftTitle != null)
					{
						LeftTitle.text = item.oDailyTargetTitle;
					}
					if (LeftTitle2 != null)
					{
						LeftTitle2.text = item.oDailyTargetTitle;
					}

					if (MidTitle != null)
					{
						MidTitle.text = item.oGrowTargetTitle;
					}
					if (MidTitle2 != null)
					{
						MidTitle2.text = item.oGrowTargetTitle;
					}

					if (RightTitle != null)
					{
						RightTitle.text = item.oGiftTargetTitle;
					}
					if (RightTitle2 != null)
					{
						RightTitle2.text = item.oGiftTargetTitle;
					}
					break;
				}
			}

			SetSelectTypeUI();
		}

		/// <summary>
		/// The toggle is synced and the red points are set before the data check. When the day has
		/// no entry, it returns after that sync, and the sub-panels stay as they were.
		/// </summary>
		void SetSelectTypeUI()
		{
			if (LastSelectType == ESelectType.Daily)
			{
				if (!LeftToggle.value)
				{
					LeftToggle.value = true;
				}
			}
			else if (LastSelectType == ESelectType.Grow)
			{
				if (!MidToggle.value)
				{
					MidToggle.value = true;
				}
			}
			else if (LastSelectType == ESelectType.Gift)
			{
				if (!RightToggle.value)
				{
					RightToggle.value = true;
				}
			}
			
			if (!LogicOperate.dic_7DaysTarget.ContainsKey(LastSelectDay))
			{
				return;
			}
			var info = LogicOperate.dic_7DaysTarget[LastSelectDay];

			ToolsForUI.FastSetActive(RightRedPoint, info.bGiftRedPoint);
			ToolsForUI.FastSetActive(LeftRedPoint, info.nTodayRedPointCount > 0);
			ToolsForUI.FastSetActive(MidRedPoint, info.nGrowRedPointCount > 0);
			
			if (LastSelectType != ESelectType.Gift)
			{
				if (GiftPanel != null)
				{
					GiftPanel.Release();
					this.UiLogic.RemovePanel(GiftPanel.gameObject);
					GiftPanel = null;
				}

				if (TargetPanel == null)
				{
					TargetPanel = ToolsForUI.LoadPanel<UiSevenDayTargetPanel>(this.UiLogic,
					                                                          "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_Target.prefab",
					                                                          CenterRoot);
				}
				
				if (TargetPanel != null && LogicOperate.dic_7DaysTarget.ContainsKey(LastSelectDay))
				{
					if (LastSelectType == ESelectType.Daily)
					{
						TargetPanel.SetData(LastSelectDay, info.lt_TodayTarget, 0);
					}
					else if (LastSelectType == ESelectType.Grow)
					{
						TargetPanel.SetData(LastSelectDay, info.lt_GrowTarget, 0);
					}
				}
			}
			else
			{
				if (TargetPanel != null)
				{
					TargetPanel.Release();
					this.UiLogic.RemovePanel(TargetPanel.gameObject);
					TargetPanel = null;
				}

				if (GiftPanel == null)
				{
					GiftPanel = ToolsForUI.LoadPanel<UiSevenDayGiftPanel>(this.UiLogic, 
					                                                      "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_Gift.prefab",
					                                                      CenterRoot);
				}

				if (GiftPanel != null)
				{
					GiftPanel.SetData(info.DailyGift);
				}

				// The gift red point is cleared on viewing only once the gift has opened; state -1
				// keeps it.
				if (info.DailyGift.nState != -1)
				{
					LogicOperate.RemoveSevenDayGiftRedPoint(LastSelectDay);
				}
			}
		}

		/// <summary>
		/// _type 0 refreshes the gift panel state only. Other types look the id up in the daily
		/// list, then in the growth list. -1 marks not found, and a found target whose own state is
		/// -1 is logged the same way.
		/// </summary>
		void RefreshSingleState(int _day,int _type, int _id)
		{
			if (_day == LastSelectDay)
			{
				if (_type == 0)
				{
					if (GiftPanel != null)
					{
						var _giftInfo = LogicOperate.dic_7DaysTarget[_day].DailyGift;
						if(AData<DailyTargetData>.Dict.ContainsKey(_giftInfo.nID))
						{
							var _data = AData<DailyTargetData>.Dict[_giftInfo.nID];
							GiftPanel.SetGiftState(_giftInfo.nState, _giftInfo.nGetLeftDays, _data);
						}
					}
				}
				else
				{
					if (TargetPanel != null)
					{ 
						var info = LogicOperate.dic_7DaysTarget[_day];
						var tempInfo = info.lt_TodayTarget.Find((p) =>
						{
							return p.nID == _id;
						});
						int nRealState = -1;
						if (tempInfo!=null)
						{
							nRealState = tempInfo.nState;
						}
						else{
							tempInfo = info.lt_GrowTarget.Find((p) =>
							{
								return p.nID == _id;
							});
							if (tempInfo!=null)
							{
								nRealState = tempInfo.nState;
							}
						}

						if (nRealState == -1)
						{
							BLog.E(this, "KLP:不正常的状态");
						}
						else
						{
							TargetPanel.RefreshSingleState(nRealState, _id);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// _day is 1-based; the array is bounds-checked but the dictionary lookup is not. The tab
		/// red points change only for the selected day.
		/// </summary>
		void RefreshRedPoint(int _day)
		{
			if(arr_7dayRedPoint!=null && arr_7dayRedPoint.Length>=_day && arr_7dayRedPoint[_day-1] != null)
			{
				ToolsForUI.FastSetActive(arr_7dayRedPoint[_day-1], LogicOperate.dic_7DaysTarget[_day].bShowRedPoint);
			}

			if (_day == LastSelectDay)
			{
				var info = LogicOperate.dic_7DaysTarget[_day];
				ToolsForUI.FastSetActive(RightRedPoint, info.bGiftRedPoint);
				ToolsForUI.FastSetActive(LeftRedPoint, info.nTodayRedPointCount > 0);
				ToolsForUI.FastSetActive(MidRedPoint, info.nGrowRedPointCount > 0);
			}
		}

		/// <summary>
		/// The selected day's visible list is refreshed wholesale, then every listed day gets its
		/// red point recomputed.
		/// </summary>
		void RefreshTargetState(List<int> _ltDays)
		{
			if (_ltDays.Contains(LastSelectDay))
			{
				if (TargetPanel != null)
				{
					var info = LogicOperate.dic_7DaysTarget[LastSelectDay];
					if (LastSelectType == ESelectType.Daily)
					{
						TargetPanel.RefreshAllState(LastSelectDay, info.lt_TodayTarget, 0);
					}
					else
					{
						TargetPanel.RefreshAllState(LastSelectDay, info.lt_GrowTarget, 0);
					}
				}
			}

			for (int i = 0; i < _ltDays.Count; i++)
			{
				RefreshRedPoint(_ltDays[i]);
			}
		}

		void RefreshPercent(int _percent)
		{
			if (label_Percent != null)
			{
				label_Percent.text = _percent + "%";
			}
		}
		
		/// <summary>
		/// Closes any open description window first, so only one exists; it is given the current
		/// overall percent.
		/// </summary>
		void ClickOpenDesc(GameObject go)
		{
			if (DescLogic != null)
			{
				DescLogic.Close();
				DescLogic = null;
			}
			
			DescLogic = new UiOperateActivitySevenDayDescLogic();
			DescLogic.SetupParas(LogicOperate.nCurPercent);
			DescLogic.Open();
		}

		private UiOperateActivitySevenDayDescLogic DescLogic;

		/// <summary>
		/// Adds up frame time and refreshes the label on the next frame after it reaches one
		/// second. It stops once activityLeftTime reaches 0.
		/// </summary>
		private float fTimeDis = 0f;
		void Update()
		{
			if (theInfo != null && theInfo.activityLeftTime > 0L)
			{
				if (fTimeDis >= 1.0f)
				{
					fTimeDis = 0f;
					UpdateRemainTime();
				}
				else
				{
					fTimeDis += Time.deltaTime;
				}
			}
		}

		void UpdateRemainTime()
		{
			if (TimeCounting != null)
			{
				// Converts milliseconds to seconds and uses the largest unit the time strictly
				// exceeds. For example, 90061 s is over 86400 and shows 1 day, while exactly 3600
				// s falls to the minutes branch as 60.
				long ttime = (theInfo.activityLeftTime/1000);
				string str = string.Empty;
				if (ttime> 3600*24)  //1d
				{
					str = CTools.GetTextByStrID(90090409, (ttime/(3600*24)));
				}
				else if(ttime > 3600)
				{
					str = CTools.GetTextByStrID(90090410, (ttime/3600));
				}
				else if(ttime > 60)
				{
					str = CTools.GetTextByStrID(90090411, (ttime/60));
				}
				else
				{
					str = CTools.GetTextByStrID(90091363, (ttime));
				}
				TimeCounting.text = CTools.GetTextByStrID(90161010,str);
			}
		}

		/// <summary>
		/// Daily, Grow and Gift match the left, middle and right toggles.
		/// </summary>
		enum ESelectType
		{
			None = -1,
			Daily = 0,
			Grow,
			Gift,
		}
	}
}
