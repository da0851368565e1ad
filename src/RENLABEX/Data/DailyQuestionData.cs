using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 每日首次登录发放题目
    /// </summary>
    [CSVData("daily_question")]
    public class DailyQuestionData : AData<DailyQuestionData>
    {
        // 是否在每日第一次登录时发放题目
        [ParamProperty("login")]
        public int LogicNum;

        // 每次发放题目数量
        [ParamProperty("question_num")]
        public int QuestionNum;

        // 题库id，为空则从所有题目中抽取
        [ParamProperty("question_type")]
        public string QuestionType = "";

        // 指定的题目id，如果有值，发放题目优先发放，需要和题库id配合使用
        [ParamProperty("question_ids")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] QuestionIds;

        // 回答正确的奖励经验值
        [ParamProperty("award_exp")]
        public int AwardExp = 0;

        // 回答错误奖励的经验值
        [ParamProperty("award_exp_wrong")]
        public int WrongAwardExp = 0;

        // 回答（任意）正确给的银币奖励
        [ParamProperty("award_coin")]
        public int CorrectAwardCoin = 0;

        // 经验值答题奖励
        [ParamProperty("end_award_exp")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> EndAwardExp;

        // 答题结束时给的评语
        [ParamProperty("end_word")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> EndEvaluate;
    }
}
