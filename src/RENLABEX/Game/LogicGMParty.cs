/*
 * Runs a timed GM question event. CLogicGMParty wires four server messages and a server-switch
 * event to handlers, keeps the event state in a lazily created CGMPartyInfo, and drives the main
 * UI, chat notices and two timers. An open message stores the question list, end time, current
 * index and asker info, then opens the UI at once or schedules ActiveOpen for the start time.
 * Content messages set the current question and start a bar timer, result messages mark a
 * question's state and raise UI and effect events, and a close message, reconnect or server switch
 * resets everything through GMPartyEnd. CGMPartyInfo derives the start time from the end time and
 * config, and computes question end and next-question times from the current index.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
	/// <summary>
	/// GM 质问集
	/// </summary>
	public class CLogicGMParty : CLogicBase
	{
		/// <summary>
		/// 游戏Moudle
		/// </summary>
		private CMoudlePlay m_iMoudlePlay;
		//GM 质问集数据
		private CGMPartyInfo m_aCGMPartyInfo;
		//GM 质问集UI
		private Ui.UiGMPartyMainLogic m_aPartyMainLogic;

		/// <summary>
		/// 游戏Moudle
		/// </summary>
		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="moudlePlay"></param>
		public CLogicGMParty(CMoudlePlay moudlePlay)
		{
			m_iMoudlePlay = moudlePlay;
		}
		/// <summary>
		/// 质问集数据.
		/// </summary>
		public CGMPartyInfo GMPartyInfo
		{
			// Release and ReconnectSuccess null the field, so the next read builds a fresh
			// instance with constructor defaults: inactive, end time 0, no questions.
			get
			{
				if (m_aCGMPartyInfo == null)
				{
					m_aCGMPartyInfo = new CGMPartyInfo();
				}
				return m_aCGMPartyInfo;
			}
		}
		/// <summary>
		/// 质问集UI
		/// </summary>
		public Ui.UiGMPartyMainLogic PartyMainLogic
		{
			// CloseGMParty discards this object after closing it, so each open after a close uses
			// a new UI logic instance.
			get
			{
				if (m_aPartyMainLogic == null)
				{
					m_aPartyMainLogic = new Ui.UiGMPartyMainLogic(MoudlePlay);
				}
				return m_aPartyMainLogic;
			}
		}
		/// <summary>
		/// 回合特效回调函数定义
		/// </summary>
		/// <param name="isTrue"></param>
		public delegate void DelegateGMShowEffect(bool isTrue);
		/// <summary>
		/// 回合特效回调
		/// </summary>
		public DelegateGMShowEffect EventGMShowEffect;
		/// <summary>
		/// 开始函数
		/// </summary>
		public override void Create()
		{
			base.Create();
			// The field initializer already makes one owner object; this check recreates it after
			// Release has destroyed and nulled it.
			if (CurQuestionBarTime == null)
			{
				CurQuestionBarTime = new UnityEngine.GameObject();
			}
			//------------事件
			MoudlePlay.EventBattleServer += BattleServer;
			//网路消息
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.BOpenGmWorldQuestionMsg2455>((int)RENLABEX.Net.ProtocolId.Server.BOpenGmWorldQuestionMsg2455, HandleGMPartyOpen);
			// These four registrations must match the four removals in Release.
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGMWorldQuestionCloseMsg2458>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionCloseMsg2458, HandleGMPartyEnd);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGMWorldQuestionContentMsg2456>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionContentMsg2456, HandleGMQuesetionUpdate);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGMWorldQuestionResultMsg2457>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionResultMsg2457, HandleGMQuesetionResult);

		}

		/// <summary>
		/// 离开函数
		/// </summary>
		public override void Release()
		{
			// Callbacks tied to each owner object are stopped before the object is destroyed.
			base.Release();
			if (CurQuestionBarTime != null)
			{
				TimeCallBack.StopAllSelf(CurQuestionBarTime);
				UnityEngine.Object.Destroy(CurQuestionBarTime);
				CurQuestionBarTime = null;
			}
			StopPartyOpenTime();
			if (m_PartyOpenTime != null)
			{
				UnityEngine.Object.Destroy(m_PartyOpenTime);
				m_PartyOpenTime = null;
			}
			//------------事件
			MoudlePlay.EventBattleServer -= BattleServer;
			//网路消息
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.BOpenGmWorldQuestionMsg2455>((int)RENLABEX.Net.ProtocolId.Server.BOpenGmWorldQuestionMsg2455, HandleGMPartyOpen);
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGMWorldQuestionCloseMsg2458>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionCloseMsg2458, HandleGMPartyEnd);
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGMWorldQuestionContentMsg2456>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionContentMsg2456, HandleGMQuesetionUpdate);
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGMWorldQuestionResultMsg2457>((int)RENLABEX.Net.ProtocolId.Server.SGMWorldQuestionResultMsg2457, HandleGMQuesetionResult);

			// Dropped so the next GMPartyInfo read starts from defaults.
			m_aCGMPartyInfo = null;
		}
		/// <summary>
		/// 重连
		/// </summary>
		public override void ReconnectSuccess()
		{
			GMPartyEnd();
			m_aCGMPartyInfo = null;
			base.ReconnectSuccess();
		}
		/// <summary>
		/// 切换服务器事件
		/// </summary>
		/// <param name="IsEnter"></param>
		private void BattleServer(bool IsEnter)
		{
			// Reads the field rather than the property, so no data object is created just to be
			// ended; either direction of the switch ends the event.
			if (m_aCGMPartyInfo != null)
			{
				GMPartyEnd();
			}
		}

		/// <summary>
		/// 收到开始质询消息
		/// </summary>
		/// <param name="obj"></param>
		private void HandleGMPartyOpen(message.BOpenGmWorldQuestionMsg2455 obj)
		{
			GMPartyStart(obj);
		}

		/// <summary>
		/// 收到结束质询消息
		/// </summary>
		/// <param name="obj"></param>
		private void HandleGMPartyEnd(message.SGMWorldQuestionCloseMsg2458 obj)
		{
			GMPartyEnd();
		}

		/// <summary>
		/// 收到显示质询框消息
		/// </summary>
		/// <param name="obj"></param>
		private void HandleGMQuesetionUpdate(message.SGMWorldQuestionContentMsg2456 obj)
		{
			// Content is ignored unless PartyActive, which SetTimeState sets only for a nonzero
			// end time.
			if (GMPartyInfo.PartyActive)
			{
				SetCurGMQuestionData(obj);
				// Data comes first because SetCurGMQuestion reads CurPartyQuestion.
				SetCurGMQuestion();
				if (EnventGMRefreshAllUi != null)
				{
					EnventGMRefreshAllUi.Invoke();
				}
			}
		}

		/// <summary>
		/// 收到质问结果
		/// </summary>
		/// <param name="obj"></param>
		private void HandleGMQuesetionResult(message.SGMWorldQuestionResultMsg2457 obj)
		{
			if (GMPartyInfo.PartyActive)
			{
				//更新数据
				GMPartyInfo.UpdateGMPartyInfo(obj.indexId, obj.result);
				//界面更新
				ResetCurQuestionBarEnd(null);
				// The current question and chat bar were cleared just above, before the UI event
				// is raised.
				if (EnventGMRefreshResultState != null)
				{
					EnventGMRefreshResultState.Invoke();
				}
				//--------界面特效开启事件
				if (EventGMShowEffect != null)
				{
					// The effect handler receives the question's true or false result.
					EventGMShowEffect.Invoke(obj.result);
				}
			}
		}
		#region 活动开启

		/// <summary>
		/// Owner object for the question-bar timer.
		/// </summary>
		private UnityEngine.GameObject CurQuestionBarTime = new UnityEngine.GameObject();

		/// <summary>
		/// Owner key for the start countdown timer.
		/// </summary>
		private UnityEngine.GameObject m_PartyOpenTime;

		/// <summary>
		/// Does nothing until GMPartyStart has created the owner object.
		/// </summary>
		private void StopPartyOpenTime()
		{
			if (m_PartyOpenTime != null)
			{
				TimeCallBack.StopAllSelf(m_PartyOpenTime);
			}
		}

		/// <summary>
		/// Raised after a content message updates the current question.
		/// </summary>
		public System.Action EnventGMRefreshAllUi;

		/// <summary>
		/// Raised after a result message updates a question's state.
		/// </summary>
		public System.Action EnventGMRefreshResultState;
		/// <summary>
		/// 开启事件
		/// </summary>
		/// <param name="itarget"></param>
		public void ActiveOpen(object itarget)
		{
			// Opens only once server time has reached the start time; example: start 4400 and time
			// 4400 give 0, so the UI opens. Called earlier, it only records the closed state.
			bool isRelOpen = ((int)CGameMaster.Instance.CurServerTime - GMPartyInfo.PartyStartTime) >= 0 ? true : false;
			GMPartyInfo.SetPartyOpenUIState(isRelOpen);
			if (isRelOpen)
			{
				m_iMoudlePlay.ShowNotice(90200560, 0);
				PartyMainLogic.Open();
			}
		}
		/// <summary>
		/// GM质问集开始 逻辑
		/// </summary>
		/// <param name="msg"></param>
		public void GMPartyStart(message.BOpenGmWorldQuestionMsg2455 msg)
		{
			// The old UI and countdown are cleared before SetUp overwrites the data, and
			// PartyStartTime is then read from the new data. Example: end time 5000 and
			// gm_question_time 600 give start 4400; server time 4300 gives 100, so ActiveOpen is
			// scheduled 100 later, while time 4500 gives -100 and opens at once.
			CloseGMParty();
			StopPartyOpenTime();
			GMPartyInfo.SetUp(msg);
			int paryRunTime = GMPartyInfo.PartyStartTime - (int)(CGameMaster.Instance.CurServerTime);
			if (paryRunTime > 0)
			{
				// One owner object is reused, so the StopAllSelf here cancels a countdown started
				// by an earlier open message.
				if (m_PartyOpenTime == null)
				{
					m_PartyOpenTime = new GameObject();
				}
				TimeCallBack.StopAllSelf(m_PartyOpenTime);
				TimeCallBack.BeginForNormalCallBack(m_PartyOpenTime, paryRunTime, ActiveOpen, TimeCallBack.E_Style.E_Style_Once);
				// The notice shows the remaining seconds in the Get00_00TimeFormatBySeconds
				// format.
				string textInfo = CTools.GetTextByStrID(90200556, CTools.Get00_00TimeFormatBySeconds(paryRunTime));
				m_iMoudlePlay.SocialLogic.OnGMPartyOpenInfoShow(textInfo);
			}
			else
			{
				ActiveOpen(null);
			}
		}

		/// <summary>
		/// 关闭质问集UI
		/// </summary>
		public void CloseGMParty()
		{
			// Close goes through the property, which creates an instance first if none exists, and
			// the field is then dropped.
			PartyMainLogic.Close();
			m_aPartyMainLogic = null;
			GMPartyInfo.SetPartyOpenUIState(false);
		}
		/// <summary>
		/// 存储结束后质询集重置
		/// </summary>
		public void GMPartyEnd()
		{
			// Cancels the countdown, closes the UI, resets the data and clears the current
			// question and the chat bar, in that order.
			StopPartyOpenTime();
			CloseGMParty();
			GMPartyInfo.Release();
			ResetCurQuestionBarEnd(null);
		}

		//--------------------设置质问  1.设置时间 2.当前质问

		/// <summary>
		/// 设置当前质问
		/// </summary>
		/// <param name="obj"></param>
		private void SetCurGMQuestionData(message.SGMWorldQuestionContentMsg2456 obj)
		{
			GMPartyInfo.SetGMCurQuestionInfo(obj);
		}
		/// <summary>
		/// 设置当前质问
		/// </summary>
		private void SetCurGMQuestion()
		{
			// The chat view is told the new question, then the bar timer restarts for
			// gm_question_length, so a new question replaces any running bar countdown.
			m_iMoudlePlay.SocialLogic.ChatMain.OnGMQuesetionStart(GMPartyInfo.CurPartyQuestion);
			TimeCallBack.StopAllSelf(CurQuestionBarTime);
			TimeCallBack.BeginForNormalCallBack(CurQuestionBarTime,
				   RENLABEX.Data.GameConfigData.Get().gm_question_length, ResetCurQuestionBarEnd, TimeCallBack.E_Style.E_Style_Once);
		}

		/// <summary>
		/// 质问集质问结束重置
		/// </summary>
		/// <param name="item"></param>
		private void ResetCurQuestionBarEnd(object item)
		{
			// The object parameter fits the timer callback; direct calls pass null. The chat call
			// is skipped when SocialLogic is null.
			GMPartyInfo.ResetCurPartyQuestion();
            if (m_iMoudlePlay.SocialLogic !=null)
            {
                m_iMoudlePlay.SocialLogic.ChatMain.OnGMQuesetionEnd();
            }
		}

		#endregion
	}

	/// <summary>
	/// 质问集 形象 NPC
	/// </summary>
	public class LogicGMPartyInfo
	{
		/// <summary>
		/// Copy of one server question entry; UpdateGMPartyInfo later overwrites titleState with 1
		/// or 2.
		/// </summary>
		public int orderID;
		public int titleState;

		public int rewardID;
		public int rewrdCount;

		public int nextWateTime;
		public LogicGMPartyInfo(message.GMQuestionInfo msg)
		{
			orderID = msg.index;
			titleState = msg.state;

			rewardID = msg.itemId;
			rewrdCount = msg.itemNum;
		}
	}

	/// <summary>
	/// 当前质问信息
	/// </summary>
	public class CGMPartyQuestionInfo
	{
		/// <summary>
		/// 当前质问消息_量问集ID
		/// </summary>
		private int m_nQuestionId;
		/// <summary>
		/// 质问结束时间
		/// </summary>
		private int m_nEndTimeSv;
		/// <summary>
		/// 量问集结束时间
		/// </summary>
		public int EndTimeSv
		{
			get { return m_nEndTimeSv; }
		}
		public int QuestionID
		{
			get { return m_nQuestionId; }
		}
		/// <summary>
		/// Question id and end time are fixed once the object is built.
		/// </summary>
		public CGMPartyQuestionInfo(int nQuestionId, int nEndTimeSV)
		{
			m_nQuestionId = nQuestionId;
			m_nEndTimeSv = nEndTimeSV;
		}
	}

	/// <summary>
	/// GM 质问集数据
	/// </summary>
	public class CGMPartyInfo
	{
		/// <summary>
		/// 质问集结束时间
		/// </summary>
		private int m_nPartyEndTime;
		/// <summary>
		/// 质问集开始时间
		/// </summary>
		private int m_nPartyStartTime;
		/// <summary>
		/// 质问集是否进行中
		/// </summary>
		private bool m_nPartyActive;
		/// <summary>
		/// 质问集是否开启
		/// </summary>
		private bool m_nPartyRellOpen;

		/// <summary>
		/// 当前质问Bar状态 -- 是否显示
		/// </summary>
		private CGMPartyQuestionInfo m_CurPartyQuestion;

		/// <summary>
		/// 质问集数据
		/// </summary>
		private LogicGMPartyInfo[] m_arrPartyData;

		private int m_GMSprteID;

		private int m_GMNameID;

		/// <summary>
		/// 当前问题序列
		/// </summary>
		private int m_order;

		/// <summary>
		/// 质问集是否进行中
		/// </summary>
		public bool PartyActive
		{
			get { return m_nPartyActive; }
		}
		/// <summary>
		/// 质问集开始时间
		/// </summary>
		public int PartyStartTime
		{
			get { return m_nPartyStartTime; }
		}
		/// <summary>
		/// 质问集结束时间
		/// </summary>
		public int PartyEndTime
		{
			get { return m_nPartyEndTime; }
		}
		/// <summary>
		/// 质问集是否开启
		/// </summary>
		public bool PartyRellOpen
		{
			get { return m_nPartyRellOpen; }
		}

		/// <summary>
		/// 设置时间
		/// </summary>
		/// <param name="time"></param>
		public void SetTimeState(int time = 0)
		{
			// A nonzero time sets the end, derives start = end - gm_question_time and marks the
			// event active; zero sets end 0 and inactive and leaves the start time as it was.
			m_nPartyEndTime = time;
			if (time != 0)
			{
				m_nPartyStartTime = m_nPartyEndTime - RENLABEX.Data.GameConfigData.Get().gm_question_time;

				m_nPartyActive = true;
			}
			else
			{
				m_nPartyEndTime = time;
				m_nPartyActive = false;
			}

		}
		public void SetPartyOpenUIState(bool isShow)
		{
			m_nPartyRellOpen = isShow;
		}
		/// <summary>
		/// 当前质问结束时间
		/// </summary>
		public int PartyCurQuesetionEndTime()
		{
			// The first question starts gm_question_first after the start, and each question takes
			// gm_question_length plus gm_question_interval, so question n ends at first +
			// (n-1)*single + length. Example: start 4400, first 60, length 30, interval 10 and
			// order 3 give 4460 + 80 + 30 = 4570; before the first question, at order 0 or with
			// single 0 the result is 0.
			GameConfigData data = RENLABEX.Data.GameConfigData.aData;

			int firstTime = PartyStartTime + data.gm_question_first;

			//小于0 待显示中
			if ((int)CGameMaster.Instance.CurServerTime - firstTime < 0)
			{
				return 0;
			}

			if (m_order > 0)
			{
				//质问持续时间
				int single = data.gm_question_length + data.gm_question_interval;
				if (single == 0)
				{
					return 0;
				}
				int partyTime = (m_order - 1);
				return firstTime + partyTime * single + data.gm_question_length;
			}
			return 0;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public CGMPartyInfo()
		{
			// The start time keeps its default 0 here, since SetTimeState() changes only the end
			// time and active flag.
			SetTimeState();
			m_nPartyRellOpen = false;
			m_arrPartyData = null;
			m_GMSprteID = 0;
			m_GMNameID = 0;
			m_order = 0;
		}
		/// <summary>
		/// 设置
		/// </summary>
		/// <param name="msg"></param>
		public void SetUp(message.BOpenGmWorldQuestionMsg2455 msg)
		{
			// askManInfo must not be null, because SetAskInfo calls Split on it.
			SetGMPartyInfo(msg.qInfo);
			SetTimeState(msg.endTime);
			m_order = msg.currentIndex;
			SetAskInfo(msg.askManInfo);
		}

		/// <summary>
		/// 重置
		/// </summary>
		public void Release()
		{
			// Resets the data to its constructor state and clears the current question; the
			// open-UI flag is not touched here.
			m_arrPartyData = null;
			SetTimeState();
			m_order = 0;
			m_GMSprteID = 0;
			m_GMNameID = 0;
			ResetCurPartyQuestion();
		}
		/// <summary>
		/// 下次质问时间
		/// </summary>
		public int PartyNextQuestionTime
		{
			get
			{
				// 0 signals that no further question fits before the end time.
				if (!HaveNextQuestion()) return 0;

				return GetNextQuestingTime();
			}
		}

		/// <summary>
		/// 下次质问开启时间
		/// </summary>
		/// <returns></returns>
		public int GetNextQuestingTime()
		{
			// Before the first question, or at order 0, the result is the first question's start;
			// otherwise it is first + order*single. Example: with the numbers above and order 3,
			// 4460 + 120 = 4580.
			GameConfigData data = RENLABEX.Data.GameConfigData.aData;
			int firstTime = PartyStartTime + data.gm_question_first;
			if ((int)CGameMaster.Instance.CurServerTime - firstTime < 0)
				return firstTime;

			if (m_order > 0)
			{
				int single = data.gm_question_length + data.gm_question_interval;
				if (single == 0)
				{
					return 0;
				}
				return firstTime + (m_order - 1) * single + single;
			}
			return firstTime;
		}

		/// <summary>
		/// 判断是否还有下一回合
		/// </summary>
		/// <returns></returns>
		public bool HaveNextQuestion()
		{
			// There is no next round when the next start falls on or after the event end.
			if (GetNextQuestingTime() >= PartyEndTime)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 隐借UI时间
		/// </summary>
		/// <returns></returns>
		public int HideUITime()
		{
			// The end time minus one question interval.
			GameConfigData data = RENLABEX.Data.GameConfigData.aData;
			//得到倒计时时间
			return m_nPartyEndTime - data.gm_question_interval;
		}

		/// <summary>
		/// 质问集npc 当前问题序列 为第几次问题 第n问  明确状态
		/// </summary>
		public int Order
		{
			get { return m_order; }
		}
		public int GMSpriteID
		{
			get { return m_GMSprteID; }
		}
		public int NameID
		{
			get { return m_GMNameID; }
		}
		/// <summary>
		/// 质问集数据  分享信息以及奖励信息
		/// </summary>
		public LogicGMPartyInfo[] PartyData
		{
			get { return m_arrPartyData; }
		}

		/// <summary>
		/// 当前质问消息
		/// </summary>
		public CGMPartyQuestionInfo CurPartyQuestion
		{
			get { return m_CurPartyQuestion; }
		}


		/// <summary>
		/// 设置质问人信息
		/// </summary>
		/// <param name="str"></param>
		public void SetAskInfo(string str)
		{

			// Splits on commas and drops empty parts. Only exactly two parts are used, as sprite
			// id then name id; any other count keeps the previous ids. Example: "12,34" sets 12
			// and 34, while "12" changes nothing. int.Parse throws on a part that is not a number.
			string[] resultStr = str.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if (resultStr.Length == 0) return;
			if (resultStr.Length == 2)
			{
				m_GMSprteID = int.Parse(resultStr[0]);
				m_GMNameID = int.Parse(resultStr[1]);
				return;
			}
		}

		/// <summary>
		/// 限制客户端存下来
		/// </summary>
		/// <param name="msg"></param>
		public void SetGMPartyInfo(System.Collections.Generic.IList<message.GMQuestionInfo> msg)
		{
			// Replaces any earlier array with one entry per message item, in the same order.
			m_arrPartyData = new LogicGMPartyInfo[msg.Count];
			for (int i = 0; i < m_arrPartyData.Length; i++)
			{
				m_arrPartyData[i] = new LogicGMPartyInfo(msg[i]);
			}
		}

		/// <summary>
		/// 更新当前质问状态信息
		/// </summary>
		/// <param name="order"></param>
		/// <param name="isTrue"></param>
		public void UpdateGMPartyInfo(int order, bool isTrue)
		{
			// Matches on orderID, not array index, and marks only the first match: 1 for a true
			// result, 2 for false. Nothing happens while the array is null.
			if (m_arrPartyData != null && m_arrPartyData.Length >= order)
			{
				for (int i = 0; i < m_arrPartyData.Length; i++)
				{
					if (m_arrPartyData[i].orderID.Equals(order))
					{
						if (isTrue)
						{
							m_arrPartyData[i].titleState = 1;
						}
						else
						{
							m_arrPartyData[i].titleState = 2;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// 设置当前质问信息
		/// </summary>
		/// <returns></returns>
		public void SetGMCurQuestionInfo(message.SGMWorldQuestionContentMsg2456 obj)
		{
			// m_order is set first because PartyCurQuesetionEndTime reads it to compute the end
			// time.
			m_order = obj.index;
			int endTime = PartyCurQuesetionEndTime();
			m_CurPartyQuestion = new CGMPartyQuestionInfo(obj.questionId, endTime);
		}
		/// <summary>
		/// 清空当前质问 数据
		/// </summary>
		public void ResetCurPartyQuestion()
		{
			m_CurPartyQuestion = null;
		}
	}
}
