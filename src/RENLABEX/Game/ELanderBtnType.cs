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
        // The ladder windows' buttons by the names their views use: the same buttons as above.
        elander_cancelTeamMatching = CancelMatch,
        elander_matchDetails = Reward,
        elander_idvmatching = Match,
        elander_teamMatching = TeamMatch,
        elander_rule = Rules,
        elander_shop = Shop,
        elander_record = Record,
        elander_rank = Ranking,
        QuickTeam = CancelMatch,
        AwardDetails = Reward,
        SingleMatching = Match,
        TeamMatching = TeamMatch,
        Rule = Rules,
    }
}
