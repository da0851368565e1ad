namespace RENLABEX.Game
{
    /// <summary>
    /// Button ids run from 1 to 8; 0 means none.
    /// </summary>
    public enum ELanderBtnType
    {
        /// <summary>
        /// No button selected.
        /// </summary>
        None = 0,

        /// <summary>
        /// 排行榜.
        /// </summary>
        Ranking = 1,

        /// <summary>
        /// 战绩.
        /// </summary>
        Record = 2,

        /// <summary>
        /// 奖励.
        /// </summary>
        Reward = 3,

        /// <summary>
        /// 说明.
        /// </summary>
        Rules = 4,

        /// <summary>
        /// 匹配.
        /// </summary>
        Match = 5,

        /// <summary>
        /// 组队匹配.
        /// </summary>
        TeamMatch = 6,

        /// <summary>
        /// 商店.
        /// </summary>
        Shop = 7,

        /// <summary>
        /// 取消匹配
        /// </summary>
        CancelMatch = 8,
        elander_cancelTeamMatching = 9,
        elander_matchDetails = 10,
        elander_idvmatching = 11,
        elander_teamMatching = 12,
        elander_rule = 13,
        elander_shop = 14,
        elander_record = 15,
        elander_rank = 16,
        QuickTeam = 17,
        AwardDetails = 18,
        SingleMatching = 19,
        TeamMatching = 20,
        Rule = 21,
    }
}
