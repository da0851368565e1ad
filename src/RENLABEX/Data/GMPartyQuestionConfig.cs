/*
 * Holds one row of the gm_question_box table and is marked Serializable. It has two int type
 * columns, and its question and answer text start as string.Empty rather than null.
 */
using System;

namespace RENLABEX.Data {
    using LiteExtra;

    [Serializable]
    [CSVDataAttribute("gm_question_box")]
    public class GMPartyQuestionConfig : AData<GMPartyQuestionConfig> {
        [ADataAttribute.ParamProperty("id")]
        public int id;
        [ADataAttribute.ParamProperty("question_type")]
        public int question_type;
        [ADataAttribute.ParamProperty("answer_type")]
        public int answer_type;
        [ADataAttribute.ParamProperty("question")]
        public string questionTitle = string.Empty;
        [ADataAttribute.ParamProperty("answer")]
        public string answer = string.Empty;
    }
}
