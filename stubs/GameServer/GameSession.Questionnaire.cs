// Stand-in of the game's servers: the questionnaire (type 2), its questions the rows of the question table of
// question_type1 2, answered one by one; its reward is gameconfig's operations_question_baserewards of the day, once for
// each question answered rightly, and its operations_question_linkrewards, which the result lists (an answer is right
// when every option chosen is one of the row's answers). The quiz's handlers of the questions (670) and answers (668)
// hand the questionnaire's type on to it.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int Questionnaire = 2;

        static List<int> QuestionnaireIds()
        {
            return Tables.Rows("question").FindAll(row => Tables.Int(row, "question_type1") == Questionnaire).ConvertAll(row => Tables.Int(row, "id"));
        }

        /// <summary>The questionnaire's state: open, waiting for the role's answers, then for its reward, then done.</summary>
        void EnteredQuestionnaire()
        {
            var state = new SUpdateQuestionnaireStateMsg1143();
            state.funIsOpen = true;
            state.canReward = Role.QuestionStep >= QuestionnaireIds().Count && !Role.QuestionnaireRewarded;
            state.getRewarded = Role.QuestionnaireRewarded;
            Send(1143, state);
        }

        void QuestionnaireQuestions(CRequestAllQuestionMsg670 msg)
        {
            var ret = new SSendAllQuestionMsg667();
            ret.type = msg.type;
            ret.dailyQuestionModelId = 1;
            ret.step = Role.QuestionStep;
            ret.cirrectNum = Role.QuestionsRight;
            ret.idList.AddRange(QuestionnaireIds());
            Send(667, ret);
        }

        /// <summary>The answer to the role's next question; after the last one the reward waits.</summary>
        void QuestionnaireAnswer(CSubmitAnswerMsg668 msg)
        {
            List<int> ids = QuestionnaireIds();
            if (msg.type != Questionnaire || Role.QuestionStep >= ids.Count || ids[Role.QuestionStep] != msg.questionId)
            {
                return;
            }
            List<int> answers = new List<int>(System.Array.ConvertAll(Tables.Row("question", msg.questionId)["answers"].Split(','), int.Parse));
            var ret = new SSendAnswerResultMsg669();
            ret.result = msg.answerIndex.Count > 0 && msg.answerIndex.TrueForAll(answers.Contains);
            Role.QuestionStep++;
            Role.QuestionsRight += ret.result ? 1 : 0;
            Send(669, ret);
            if (Role.QuestionStep == ids.Count)
            {
                EnteredQuestionnaire();
            }
        }

        /// <summary>The reward, once, when every question is answered: the right answers' and the result's.</summary>
        void OnQuestionnaireReward(CEnterQRewardMsg1144 msg)
        {
            var ret = new SEnterQRewardMsg1145();
            ret.result = Role.QuestionStep >= QuestionnaireIds().Count && !Role.QuestionnaireRewarded;
            if (ret.result)
            {
                Role.QuestionnaireRewarded = true;
                string day = Tables.Rows("gameconfig")[0]["operations_question_baserewards"].Split(';')[0];
                foreach (int[] reward in Tables.Costs(day))
                {
                    GiveItem(reward[0], reward[1] * Role.QuestionsRight);
                }
                foreach (int[] reward in Tables.Costs(Tables.Rows("gameconfig")[0]["operations_question_linkrewards"]))
                {
                    GiveItem(reward[0], reward[1]);
                }
            }
            Send(1145, ret);
        }
    }
}
