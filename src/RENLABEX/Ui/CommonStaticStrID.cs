namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of CommonStaticStrID as its callers use them: text ids (txtdata) of their own.
    /// </summary>
    public enum CommonStaticStrID
    {
        offeractivity_RawardTips1 = 90300131,
        Offeractivity_RankBattle_NotIn = 90300132,
        Offeractivity_RankBattle_Info2 = 90300133,
        Offeractivity_RankBattle_Info1 = 90300134,
        Offeractivity_TimeCountDown = 90300135,
        OperateActivity_ActivityIsFinished = 90300136,
        Offeractivity_RankBattle_OldDay = 90300137,
        Offeractivity_RankBattle_OldDay2 = 90300138,
        Offeractivity_tipInFlag = 90300139,
        Offeractivity_RankBattle_OldBattle = 90300140,
        Offeractivity_RankBattle_NoRank = 90300141,
        Rank_Battle = 90300142,
    }
}
