/*
 * Holds one row of the multi-language question table: type, difficulty and answer-mode codes as
 * ints, the question and up to six answer texts, and answer ids and scores as int arrays. The
 * nested enums name the answer modes.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 题目数据
    /// </summary>
    [MutiLanguageCSVData("question")]
    public class QuestionData : AData<QuestionData>
    {
        // 提问方式
        public enum E_AnswerCome
        {
            /// <summary>
            /// None is declared first, so it equals 0, the same as the default of AnswerCome. The
            /// rest follow in order, which makes All equal 4.
            /// </summary>
            None, // 没有
            Text, // 文字
            Number, // 数字
            Voice, // 音频
            All // 三者兼容
        }

        // 回答类型
        public enum E_AnswerType
        {
            /// <summary>
            /// None is 0, matching the default of AnswerType, and Radio is 1 and Multiple is 2, as
            /// the answer_type comment uses. AllRight is 3 and Custom is 4.
            /// </summary>
            None,  // 没有
            Radio, // 单选
            Multiple, // 多选
            AllRight, // 全对
            Custom // 自定义
        }

        // 题目一级类型，题目二级类型
        [ParamProperty("question_type1")]
        public int BigType = 0;
        [ParamProperty("question_type2")]
        public int SmallType = 0;

        // 题目难度（1简单 2适中 3困难）
        [ParamProperty("difficult")]
        public int DifficultNum = 0;

        // 提问方式 1表示文字描述，2表示图片，3表示音频
        [ParamProperty("answer_come")]
        public int AnswerCome = 0;

        // 回答方式 1表示单选 2表示多选
        [ParamProperty("answer_type")]
        public int AnswerType = 0;

        // 题目说明
        [ParamProperty("question")]
        public string QuestionDes = "";

        // 1~6答案
        [ParamProperty("answer1")]
        public string Answer1 = "";
        /// <summary>
        /// Like Answer1, each answer text is initialised to an empty string instead of null.
        /// </summary>
        [ParamProperty("answer2")]
        public string Answer2 = "";
        [ParamProperty("answer3")]
        public string Answer3 = "";
        [ParamProperty("answer4")]
        public string Answer4 = "";
        [ParamProperty("answer5")]
        public string Answer5 = "";
        [ParamProperty("answer6")]
        public string Answer6 = "";

        // 答案id
        [ParamProperty("answers")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] AnswerIds;

        // 答案分数
        [ParamProperty("score")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ScoreNums;

        // 题目答案总个数
        [ParamProperty("answers_count")]
        public int AnswersCount = 0;
    }
}
