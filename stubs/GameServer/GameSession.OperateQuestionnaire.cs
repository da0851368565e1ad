// Stand-in of the game's servers: the operating questionnaire (the overseas survey), open to every role until it took
// its reward: its questions the rows of the question table of question_type1 3 (answer_type 1 single, 2 multiple
// with up to answers_count options), its reward gameconfig's operations_question_linkrewards, given once every question
// is answered.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int OperateQuestionnaire = 3;

        static List<Dictionary<string, string>> OperateQuestions()
        {
            return Tables.Rows("question").FindAll(row => Tables.Int(row, "question_type1") == OperateQuestionnaire);
        }

        /// <summary>The questionnaire with the role's answers so far (its entry shows in the HUD while it is sent).</summary>
        void EnteredOperateQuestionnaire()
        {
            if (Role.OperateQuestionnaireRewarded)
            {
                return;
            }
            var ret = new SActivityQuestionResultMsg20100();
            ret.qId = OperateQuestionnaire;
            ret.reward = Tables.Rows("gameconfig")[0]["operations_question_linkrewards"];
            ret.extrareward = "";
            foreach (Dictionary<string, string> row in OperateQuestions())
            {
                var question = new ActivityQuestionInfo();
                question.id = Tables.Int(row, "id");
                question.type = Tables.Int(row, "answer_type");
                question.question = row["question"];
                question.answer1 = row["answer1"];
                question.answer2 = row["answer2"];
                question.answer3 = row["answer3"];
                question.answer4 = row["answer4"];
                question.answer5 = row["answer5"];
                question.answer6 = row["answer6"];
                question.answerscount = "1," + row["answers_count"];
                question.answerslimit = "";
                List<string> answers;
                if (Role.OperateAnswers.TryGetValue(question.id, out answers))
                {
                    question.answers.AddRange(answers);
                }
                ret.infos.Add(question);
            }
            Send(20100, ret);
        }

        /// <summary>An answer of the questionnaire's question is kept; an empty one, or one of another question, is refused.</summary>
        void OnOperateAnswer(CActivityQuestionSubmitMsg20101 msg)
        {
            var ret = new SActivityQuestionSubmitResultMsg20102();
            ret.id = msg.id;
            ret.qId = msg.qId;
            ret.result = msg.qId == OperateQuestionnaire && msg.answers.Count > 0 && OperateQuestions().Exists(row => Tables.Int(row, "id") == msg.id);
            if (ret.result)
            {
                Role.OperateAnswers[msg.id] = new List<string>(msg.answers);
            }
            Send(20102, ret);
        }

        /// <summary>The reward, once, when every question has its answer.</summary>
        void OnOperateQuestionnaireReward(CActivityQuestionReceiveRewardMsg20103 msg)
        {
            var ret = new SActivityQuestionReceiveRewardRstMsg20104();
            ret.result = !Role.OperateQuestionnaireRewarded && OperateQuestions().TrueForAll(row => Role.OperateAnswers.ContainsKey(Tables.Int(row, "id")));
            if (ret.result)
            {
                Role.OperateQuestionnaireRewarded = true;
                GiveItems(Tables.Rows("gameconfig")[0]["operations_question_linkrewards"]);
            }
            Send(20104, ret);
        }
    }
}
