/*
 * Tracks questionnaire state from four server messages that Create registers and Release removes.
 * Create must run first, because the handlers and public methods use the AnswerServerData it
 * allocates. A question-list message of type 2 loads question ids and progress, then opens the
 * questionnaire UI once main function 79000106 is active and 600 seconds of real time have passed
 * since startup. Answer results advance the step, while join-stage and reward messages set the
 * join stage and toggle the red point and UI. UploadOneQues and JoinCommandByStage send the
 * player's answers and the reward claim.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
	public class CQuestionnaireManager
	{
		public delegate void DelegateRefreshDailyAnswer();

		private AnswerServerData _serverAnserData;

		public DelegateRefreshDailyAnswer EventRefreshDailyAnswer;

		public AnswerServerData ServerAnswerData
		{
			get
			{
				return _serverAnserData;
			}
		}

		public void Create()
		{
			_serverAnserData = new AnswerServerData(AnswerServerData.E_AnswerType.Questionnaire);
			ATPackage.Instance.RegistResponseCallback<SSendAllQuestionMsg667>(667, AnswerListDownMsg);
			ATPackage.Instance.RegistResponseCallback<SSendAnswerResultMsg669>(669, AnswerDownMsg);
			ATPackage.Instance.RegistResponseCallback<SUpdateQuestionnaireStateMsg1143>(1143, HandleJoinStageChange);
			ATPackage.Instance.RegistResponseCallback<SEnterQRewardMsg1145>(1145, HandleGetRewardResult);
		}

		public void Release()
		{
			// Cancels a pending open timer and detaches the main-function listener that
			// AnswerListDownMsg may have added.
			TimeCallBack.StopAllSelf(this);
			CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction -= OnMainFunctionUpdate;
			ATPackage.Instance.UnregistResponseCallBack<SSendAllQuestionMsg667>(667, AnswerListDownMsg);
			ATPackage.Instance.UnregistResponseCallBack<SSendAnswerResultMsg669>(669, AnswerDownMsg);
			ATPackage.Instance.UnregistResponseCallBack<SUpdateQuestionnaireStateMsg1143>(1143, HandleJoinStageChange);
			ATPackage.Instance.UnregistResponseCallBack<SEnterQRewardMsg1145>(1145, HandleGetRewardResult);
			_serverAnserData = null;
		}

		private void AnswerListDownMsg(SSendAllQuestionMsg667 vServerMsg)
		{
			// Fires before the type check, so listeners hear of every list message whatever its
			// type.
			if (EventRefreshDailyAnswer != null)
			{
				EventRefreshDailyAnswer();
			}
			if (vServerMsg.type != 2)
			{
				return;
			}
			_serverAnserData.DailyQuestionId = vServerMsg.dailyQuestionModelId;
			_serverAnserData.QuestionStep = vServerMsg.step;
			// The correct count starts at the step, the number of questions already answered.
			_serverAnserData.CorrectNum = vServerMsg.step;
			_serverAnserData.QuestionIdsList = vServerMsg.idList;
			// Day is the model id minus one, floored at zero: id 3 gives 2, id 0 gives -1 and then
			// 0.
			_serverAnserData.Day = vServerMsg.dailyQuestionModelId - 1;
			if (_serverAnserData.Day < 0)
			{
				_serverAnserData.Day = 0;
			}
			CMainFuncinfo mainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(79000106);
			if (mainFuncinfo != null && mainFuncinfo.MainFuncState)
			{
				AdjustQuestionnaireFunction();
			}
			else
			{
				// Waits for the main function to become active; OnMainFunctionUpdate then
				// continues.
				CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction += OnMainFunctionUpdate;
			}
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Questionnaire_Init);
		}

		private void AdjustQuestionnaireFunction()
		{
			// Once the reward has been received, the UI is never scheduled to open.
			if (ServerAnswerData != null && ServerAnswerData.JoinStage == AnswerServerData.E_JoinStage.RecvEnd)
			{
				return;
			}
			// Remaining wait is 600 seconds minus time since startup: at 450 s the UI opens 150 s
			// later, at 700 s it opens at once.
			float fWaitTime = 600f - Time.realtimeSinceStartup;
			if (fWaitTime <= 0f)
			{
				CGameMaster.Instance.MoudlePlay.LogicUi.OpenQuestionnaireFunction();
			}
			else
			{
				TimeCallBack.BeginForNormalCallBack(this, fWaitTime, OnOpenQuestionnaire);
			}
		}

		private void OnOpenQuestionnaire(object iTarget)
		{
			CGameMaster.Instance.MoudlePlay.LogicUi.OpenQuestionnaireFunction();
		}

		private void OnMainFunctionUpdate()
		{
			CMainFuncinfo mainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(79000106);
			if (mainFuncinfo != null && mainFuncinfo.MainFuncState)
			{
				// Unsubscribes before adjusting, so the open is scheduled only once.
				CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction -= OnMainFunctionUpdate;
				AdjustQuestionnaireFunction();
			}
		}

		private void AnswerDownMsg(SSendAnswerResultMsg669 vServerMsg)
		{
			if (ServerAnswerData == null)
			{
				return;
			}
			if (vServerMsg.result)
			{
				ServerAnswerData.CorrectNum++;
			}
			// The step advances only while below the question count, so with 5 ids it stops at 5
			// and later results leave it there.
			if (ServerAnswerData.QuestionStep < ServerAnswerData.QuestionIdsList.Count)
			{
				ServerAnswerData.InitData();
				ServerAnswerData.QuestionStep++;
			}
			Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Questionnaire_OneSuccess);
			// The UI closes and the red point clears only when all questions are answered and the
			// stage is Unknown or RecvEnd; in the waiting stages the UI stays open.
			if (ServerAnswerData.QuestionStep >= ServerAnswerData.QuestionIdsList.Count && (ServerAnswerData.JoinStage == AnswerServerData.E_JoinStage.Unknown || ServerAnswerData.JoinStage == AnswerServerData.E_JoinStage.RecvEnd))
			{
				CGameMaster.Instance.MoudlePlay.LogicUi.CloseQuestionnaireFunction();
				CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, false);
			}
		}

		/// <summary>
		/// Flags are tested in priority order: function closed, reward already taken, reward
		/// available, otherwise waiting to join.
		/// </summary>
		private void HandleJoinStageChange(SUpdateQuestionnaireStateMsg1143 obj)
		{
			if (!obj.funIsOpen)
			{
				ServerAnswerData.ChangeJoinStage(AnswerServerData.E_JoinStage.UnOpen);
				if (ServerAnswerData.QuestionStep >= ServerAnswerData.QuestionIdsList.Count)
				{
					CGameMaster.Instance.MoudlePlay.LogicUi.CloseQuestionnaireFunction();
					CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, false);
				}
			}
			else if (obj.getRewarded)
			{
				ServerAnswerData.ChangeJoinStage(AnswerServerData.E_JoinStage.RecvEnd);
				if (ServerAnswerData.QuestionStep >= ServerAnswerData.QuestionIdsList.Count)
				{
					CGameMaster.Instance.MoudlePlay.LogicUi.CloseQuestionnaireFunction();
					CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, false);
				}
			}
			else if (obj.canReward)
			{
				ServerAnswerData.ChangeJoinStage(AnswerServerData.E_JoinStage.WaitRecvRewards);
				CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, true);
			}
			else
			{
				ServerAnswerData.ChangeJoinStage(AnswerServerData.E_JoinStage.WaitJoin);
				CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, true);
			}
		}

		private void HandleGetRewardResult(SEnterQRewardMsg1145 obj)
		{
			if (obj.result)
			{
				ServerAnswerData.ChangeJoinStage(AnswerServerData.E_JoinStage.RecvEnd);
				CGameMaster.Instance.MoudlePlay.LogicUi.CloseQuestionnaireFunction();
				CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Questionnaire, false);
			}
		}

		private void UploadGetReward()
		{
			// The server's reply arrives as message 1145 and is handled by HandleGetRewardResult.
			CEnterQRewardMsg1144 message = new CEnterQRewardMsg1144();
			ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame);
		}

		public void JoinCommandByStage()
		{
			// Sends the reward claim only when the stage is WaitRecvRewards; any other stage sends
			// nothing.
			if (_serverAnserData.JoinStage != AnswerServerData.E_JoinStage.WaitJoin && _serverAnserData.JoinStage == AnswerServerData.E_JoinStage.WaitRecvRewards)
			{
				UploadGetReward();
			}
		}

		/// <summary>
		/// Returns false without sending when the answer list is null or nothing is selected;
		/// otherwise it sends the selected answer ids and returns true, and the result comes back
		/// as message 669.
		/// </summary>
		public bool UploadOneQues()
		{
			bool bAnySelected = false;
			List<AnswerData> currAnswers = ServerAnswerData.CurrAnswers;
			if (currAnswers != null)
			{
				for (int i = 0; i < currAnswers.Count; i++)
				{
					if (currAnswers[i] != null && currAnswers[i].BSelected)
					{
						bAnySelected = true;
						break;
					}
				}
			}
			if (!bAnySelected)
			{
				return false;
			}
			CSubmitAnswerMsg668 cSubmitAnswerMsg = new CSubmitAnswerMsg668();
			cSubmitAnswerMsg.questionId = ServerAnswerData.CurrentQuestionData.iId;
			// Type 2 matches the only list type that AnswerListDownMsg accepts.
			cSubmitAnswerMsg.type = 2;
			for (int j = 0; j < currAnswers.Count; j++)
			{
				if (currAnswers[j].BSelected)
				{
					cSubmitAnswerMsg.answerIndex.Add(currAnswers[j].AnswerId);
				}
			}
			ATPackage.Instance.SendToServer(cSubmitAnswerMsg, CGameMaster.Instance.NetGame);
			return true;
		}
	}
}
