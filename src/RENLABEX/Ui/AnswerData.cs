/*
 * One answer option: its id, display text, correctness flag and selection flag.
 */
namespace RENLABEX.Ui
{
    /// <summary>
    /// 答案数据
    /// </summary>
    public class AnswerData
    {
        public int AnswerId { get; set; }
        public bool BCorrect { get; set; }
        public string Description { get; set; }
        public bool BSelected { get; set; }
    }
}
