/*
 * Holds the client-side state of a daily question or questionnaire session: join stage, question
 * id list, progress index and scores. CurrentQuestionData looks up the question at QuestionStep in
 * the QuestionData table, and CurrAnswers builds answer options from that question's six answer
 * slots. CurrAnswers keeps the options of whichever question it was first read for until InitData
 * clears the cache, so InitData needs calling when QuestionStep moves on. ChangeJoinStage stores
 * the stage and broadcasts a change message. Questionnaire rewards come from a per-day config
 * table and scale with the correct count.
 */
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class AnswerServerData
    {
        public enum E_AnswerType
        {
            DailyQuestion = 1, //每日一题
            Questionnaire = 2, //问答
        }
        private E_AnswerType _type;
        public E_AnswerType Type
        {
            get{return _type;}
        }
        /// <summary>
        /// Starts as RecvEnd and stays so until ChangeJoinStage sets another stage.
        /// </summary>
        private E_JoinStage _stage = E_JoinStage.RecvEnd;
        public enum E_JoinStage
        {
            UnOpen = 0,       //没开通
            WaitJoin = 1,     //等参加
            WaitRecvRewards= 2, //等领奖
            RecvEnd = 3,      //领完奖
            /// <summary>
            /// These aliases share values with the first four members, so JoinQun and WaitJoin are
            /// equal and both are 1.
            /// </summary>
            Unknown = UnOpen,
            JoinQun = WaitJoin,
            JoinQunSuccess = WaitRecvRewards,
            Finish = RecvEnd,
        }
        public AnswerServerData(E_AnswerType type)
        {
            _type = type;
        }

        public int Day;
        public int DailyQuestionId;
        private DailyQuestionData m_DailyQuestion;
        /// <summary>
        /// Lazy lookup by DailyQuestionId. If no entry exists, the field stays null and the lookup
        /// is retried on the next read. Once found, later changes to DailyQuestionId are not picked
        /// up.
        /// </summary>
        public DailyQuestionData DailyQuestion
        {
            get
            {
                if (m_DailyQuestion == null)
                {
                    DailyQuestionData data = null;
                    if (AData<DailyQuestionData>.Dict.TryGetValue(DailyQuestionId, out data))
                    {
                        m_DailyQuestion = data;
                    }
                }
                return m_DailyQuestion;
            }
        }

        /// <summary>
        /// 当前问题进度
        /// </summary>
        public int QuestionStep;
        public int TotalScore;
        public int CorrectNum;
        /// <summary>
        /// 回答错误的题数
        /// </summary>
        public int WrongNum;
        /// <summary>
        /// 当前问题数据
        /// </summary>
        private QuestionData m_CurrentQuestionData;
        /// <summary>
        /// Unlike the other cached properties, this getter clears its field and looks the question
        /// up again on every read. It returns null when there is no id list or the list is empty.
        /// </summary>
        public QuestionData CurrentQuestionData
        {
            get
            {
                if (QuestionIdsList == null || QuestionIdsList.Count <= 0)
                {
                    return null;
                }
                m_CurrentQuestionData = null;

                // Clamps the step to the last index and writes it back to QuestionStep. For
                // example, with 5 ids and a step of 7, QuestionStep becomes 4 and the fifth
                // question is returned.
                if (QuestionStep >= (QuestionIdsList.Count - 1))
                {
                    QuestionStep = QuestionIdsList.Count - 1;
                }
                if (m_CurrentQuestionData == null && QuestionStep < QuestionIdsList.Count)
                {
                    // An id missing from the QuestionData table leaves the result null.
                    AData<QuestionData>.Dict.TryGetValue(QuestionIdsList[QuestionStep], out m_CurrentQuestionData);
                }
                return m_CurrentQuestionData;
            }
        }
        /// <summary>
        /// 所有问题Id列表
        /// </summary>
        public List<int> QuestionIdsList;
        private List<AnswerData> m_CurrAnswers;
        /// <summary>
        /// An empty string or "0" marks an unused answer slot.
        /// </summary>
        private static bool IsAnswer(string answer)
        {
            return !string.IsNullOrEmpty(answer) && answer != "0";
        }
        /// <summary>
        /// Built once per cache reset. Each used slot becomes an option whose AnswerId is the slot
        /// number 1 to 6, and whose BCorrect is set when the question's AnswerIds contains that
        /// number. Skipped slots leave gaps in the ids, so ids are not list indexes.
        /// CurrentQuestionData must be non-null when the cache is empty, because it is
        /// dereferenced.
        /// </summary>
        public List<AnswerData> CurrAnswers
        {
            get
            {
                if (m_CurrAnswers == null)
                {
                    m_CurrAnswers = new List<AnswerData>();
                    AnswerData data = null;
                    if (IsAnswer(CurrentQuestionData.Answer1))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer1;
                        data.AnswerId = 1;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                    if (IsAnswer(CurrentQuestionData.Answer2))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer2;
                        data.AnswerId = 2;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                    if (IsAnswer(CurrentQuestionData.Answer3))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer3;
                        data.AnswerId = 3;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                    if (IsAnswer(CurrentQuestionData.Answer4))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer4;
                        data.AnswerId = 4;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                    if (IsAnswer(CurrentQuestionData.Answer5))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer5;
                        data.AnswerId = 5;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                    if (IsAnswer(CurrentQuestionData.Answer6))
                    {
                        data = new AnswerData();
                        data.Description = CurrentQuestionData.Answer6;
                        data.AnswerId = 6;
                        data.BCorrect = CurrentQuestionData.AnswerIds.Contains(data.AnswerId);
                        m_CurrAnswers.Add(data);
                    }
                }
                return m_CurrAnswers;
            }
        }

        /// <summary>
        /// Drops the cached options and question so the next reads rebuild them for the current
        /// QuestionStep.
        /// </summary>
        public void InitData()
        {
            m_CurrAnswers = null;
            m_CurrentQuestionData = null;
        }

        public void ChangeJoinStage(E_JoinStage stage)
        {
            _stage = stage;
            // The message is sent after the field is set, so listeners that read JoinStage see the
            // new value.
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Questionnaire_JoinStageChange, null, 0f, 0);
        }
        public E_JoinStage JoinStage
        {
            get { return _stage; }
        }

        public int TotalExp
        {
            get
            {
                // For example, AwardExp 10 with 3 correct and WrongAwardExp 2 with 2 wrong gives
                // 10*3 + 2*2 = 34. DailyQuestion must resolve to a non-null entry.
                return DailyQuestion.AwardExp*CorrectNum + DailyQuestion.WrongAwardExp*WrongNum;
            }
        }

        /// <summary>
        /// For questionnaires, the reward list is chosen by Day and the entry by idx in the config
        /// table. A missing table or list, or an index past its end, returns null. The
        /// daily-question branch throws.
        /// </summary>
        public IdAndIntValue GetRewardByIdx(int idx)
        {
            if (_type == E_AnswerType.DailyQuestion)
            {
                throw new System.NotImplementedException();
            }
            else if (_type == E_AnswerType.Questionnaire)
            {
                List<List<IdAndIntValue>> questionLists = GameConfigData.Get().operations_question_baserewards;
                if (questionLists != null && Day < questionLists.Count)
                {
                    List<IdAndIntValue> listRewards = questionLists[Day];
                    if (listRewards != null && idx < listRewards.Count)
                    {
                        return listRewards[idx];
                    }
                }
            }
            return null;
        }

        public int RewardTotalByIdx(int idx)
        {
            IdAndIntValue rew = GetRewardByIdx(idx);
            if (rew != null)
            {
                // Scales the reward amount by correct answers, for example nValue 50 with 4
                // correct gives 200. A missing reward gives 0.
                return CorrectNum*rew.nValue;
            }
            return 0;
        }
    }
}
