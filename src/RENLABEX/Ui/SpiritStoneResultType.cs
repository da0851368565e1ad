namespace RENLABEX.Ui
{
    /// <summary>
    /// Results and tips of spirit stone combining and refining.
    /// </summary>
    public enum SpiritStoneResultType
    {
        HeCheng = 0,
        HeChengTip = 1,
        TipHeChengResult = HeChengTip,
        HechengSuccess = HeCheng,
        JinglianSucess = 5,
        JingLianFailed = 6,
        CombineFail = JingLianFailed,
    }
}
