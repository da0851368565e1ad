// Stand-in of the game's servers: the daily quiz (daily_question 57000001). The window asks for the day's questions
// (CRequestAllQuestionMsg670 -> SSendAllQuestionMsg667: the row's question_ids and the role's progress); an answer
// (CSubmitAnswerMsg668 -> SSendAnswerResultMsg669) is right when the question's answers hold it: its score, the
// row's award_exp and award_coin (Silver); a wrong one gives award_exp_wrong.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int DailyQuiz = 57000001;

        void OnRequestAllQuestion(CRequestAllQuestionMsg670 msg)
        {
            if (msg.type == Questionnaire)
            {
                QuestionnaireQuestions(msg);
                return;
            }
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> quiz = Tables.Row("daily_question", DailyQuiz);
            var ret = new SSendAllQuestionMsg667();
            ret.type = msg.type;
            ret.dailyQuestionModelId = DailyQuiz;
            ret.step = Role.QuizStep;
            ret.cirrectNum = Role.QuizCorrect;
            ret.score = Role.QuizScore;
            foreach (string id in quiz["question_ids"].Split(','))
            {
                ret.idList.Add(int.Parse(id));
            }
            Send(667, ret);
        }

        void OnSubmitAnswer(CSubmitAnswerMsg668 msg)
        {
            if (msg.type == Questionnaire)
            {
                QuestionnaireAnswer(msg);
                return;
            }
            Dictionary<string, string> quiz = Tables.Row("daily_question", DailyQuiz);
            Dictionary<string, string> question = Tables.Row("question", msg.questionId);
            string[] ids = quiz["question_ids"].Split(',');
            if (Role == null || question == null || Role.QuizStep >= ids.Length || ids[Role.QuizStep] != msg.questionId.ToString())
            {
                return;
            }
            var right = new List<string>(question["answers"].Split(','));
            var ret = new SSendAnswerResultMsg669();
            ret.result = msg.answerIndex.Count > 0 && msg.answerIndex.TrueForAll(a => right.Contains(a.ToString()));
            Role.QuizStep++;
            if (ret.result)
            {
                Role.QuizCorrect++;
                Role.QuizScore += int.Parse(question["score"].Split(',')[0]);
                AddCoin(Silver, Tables.Int(quiz, "award_coin"));
            }
            AddExp(Tables.Int(quiz, ret.result ? "award_exp" : "award_exp_wrong"));
            Send(669, ret);
        }
    }
}
