namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of CommonStaticStrID as its callers use them.
    /// </summary>
    public enum CommonStaticStrID
    {
        offeractivity_RawardTips1 = 0,
        Offeractivity_RankBattle_NotIn = 1,
        Offeractivity_RankBattle_Info2 = 2,
        Offeractivity_RankBattle_Info1 = 3,
        Offeractivity_TimeCountDown = 4,
        OperateActivity_ActivityIsFinished = 5,
        Offeractivity_RankBattle_OldDay = 6,
        Offeractivity_RankBattle_OldDay2 = 7,
        Offeractivity_tipInFlag = 8,
        Offeractivity_RankBattle_OldBattle = 9,
        Offeractivity_RankBattle_NoRank = 10,
        Rank_Battle = 11,
    }
}
