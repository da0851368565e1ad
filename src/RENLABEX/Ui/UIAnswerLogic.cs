/*
 * Runs the daily-question answer window. ShowOpen registers a handler for the question-list reply
 * and sends the request. That reply builds an AnswerServerData snapshot and opens the window.
 * While the window is open, AnswerUpMsg submits one chosen answer, and the result handler
 * registered in InitLogic updates the shared ServerAnswerData counters and raises AnserResult for
 * the view. Close clears the snapshot and removes both network handlers and the refresh-event
 * subscription that Open added.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UIAnswerLogic : BomberUiLogicBase
    {
         #region   data

        const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_AnswerWindow/ui_Event_AnswerWindow.prefab";
        public const string strAnswerItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_AnswerWindow/EventAnswer_OptionsModel.prefab";

        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Raised with the server's verdict only after AnswerDownMsg has updated the counters and
        /// advanced the step, so listeners read the new state.
        /// </summary>
        public AnserResultHandler AnserResult;
        public RequestQuestionListHandler RequestQuestionList;

        public bool BAnswering;

        bool m_IsOpening;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
     #endregion

        public UIAnswerLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public AnswerServerData ServerAnswerData
        {
            get;
            set;
        }

        public bool IsOpening
        {
            get { return m_IsOpening; }
        }

        #region Open Close

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strAnswerItemPath, TUiResourceType.EPanel, false);
            base.Open();
            m_IsOpening = true;
            // Paired with the unsubscribe in Close; while subscribed, a daily-answer refresh
            // closes the window through RefreshAnswerPanel.
            MoudlePlay.LogicUi.QuestionnaireManager.EventRefreshDailyAnswer += RefreshAnswerPanel;
        }

        public void ShowOpen()
        {
            ATPackage.Instance.RegistResponseCallback<SSendAllQuestionMsg667>((int)ProtocolId.Server.SSendAllQuestionMsg667, AnswerListDownMsg);
            ATPackage.Instance.SendToServer(new CRequestAllQuestionMsg670() {type = 1},m_aMoudlePlay.Master.NetGame);
        }

        public override void InitLogic()
        {
           ATPackage.Instance.RegistResponseCallback<SSendAnswerResultMsg669>((int)ProtocolId.Server.SSendAnswerResultMsg669, AnswerDownMsg);
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();

            // Clearing the snapshot makes AnswerDownMsg drop any result that arrives after
            // closing, through its null check.
            ServerAnswerData = null;
            ATPackage.Instance.UnregistResponseCallBack<SSendAllQuestionMsg667>((int)ProtocolId.Server.SSendAllQuestionMsg667, AnswerListDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSendAnswerResultMsg669>((int)ProtocolId.Server.SSendAnswerResultMsg669, AnswerDownMsg);
            m_IsOpening = false;
            MoudlePlay.LogicUi.QuestionnaireManager.EventRefreshDailyAnswer -= RefreshAnswerPanel;
        }

        public void RefreshAnswerPanel()
        {
            // Shows a notice and closes the window only while it is open; when closed, the refresh
            // event is ignored.
            if (IsOpening)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90161207);
                Close();
            }
        }

        #endregion
        public void AnswerUpMsg(int nQuestionId, int nAnswerIndex)
        {
            CSubmitAnswerMsg668 cMsg = new CSubmitAnswerMsg668();
            cMsg.questionId = nQuestionId;
            // The message carries a list of answer indices, and this call sends exactly one.
            cMsg.answerIndex.Add(nAnswerIndex);
            ATPackage.Instance.SendToServer(cMsg, m_aMoudlePlay.Master.NetGame);
        }

        private  void AnswerListDownMsg(SSendAllQuestionMsg667 vServerMsg)
        {
            AnswerServerData serverAnswer = new AnswerServerData(AnswerServerData.E_AnswerType.DailyQuestion);
            serverAnswer.DailyQuestionId = vServerMsg.dailyQuestionModelId;
            serverAnswer.QuestionStep = vServerMsg.step;
            serverAnswer.TotalScore = vServerMsg.score;
            serverAnswer.CorrectNum = vServerMsg.cirrectNum;
            serverAnswer.QuestionIdsList = vServerMsg.idList;
            // The reply has no wrong-answer count, so it is derived from the answered step: step 5
            // with 3 correct gives 2 wrong.
            serverAnswer.WrongNum = serverAnswer.QuestionStep - serverAnswer.CorrectNum;
            ServerAnswerData = serverAnswer;
            Open();
        }

        private void AnswerDownMsg(SSendAnswerResultMsg669 vServerMsg)
        {
            // Results that arrive before the list reply, or after Close, find no snapshot and are
            // dropped.
            if (ServerAnswerData == null || ServerAnswerData.DailyQuestion == null)
                return;

            // Results count only while questions remain: with QuestionNum 10 and step 9, the
            // result is applied and the step becomes 10, and any later result is ignored.
            if (ServerAnswerData.QuestionStep < ServerAnswerData.DailyQuestion.QuestionNum)
            {
                if (vServerMsg.result)
                {
                    ServerAnswerData.CorrectNum++;
                    // Adds the first score entry of the current question. CurrentQuestionData is
                    // read here, before InitData runs below.
                    ServerAnswerData.TotalScore = ServerAnswerData.TotalScore + ServerAnswerData.CurrentQuestionData.ScoreNums[0];
                }
                else
                {
                    ServerAnswerData.WrongNum++;
                }

                ServerAnswerData.InitData();

                ServerAnswerData.QuestionStep++;
                if (AnserResult != null)
                {
                    AnserResult(vServerMsg.result);
                }
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_QuestionsAndAnswers;
        }
        public delegate void AnserResultHandler(bool bSucceed);
        public delegate void RequestQuestionListHandler();
    }
}
