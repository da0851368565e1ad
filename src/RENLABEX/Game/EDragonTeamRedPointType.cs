namespace RENLABEX.Game
{
    /// <summary>
    /// Zero means no red point; EitherOne 10 is a client-side catch-all rather than a distinct
    /// trigger.
    /// </summary>
    public enum EDragonTeamRedPointType
    {
        None = 0,

        /// <summary>
        /// 被邀请时需要红点提示 接受/拒绝.
        /// </summary>
        BeInvitedAnswer = 1,

        /// <summary>
        /// 有满足条件的队伍 提示组队.
        /// </summary>
        AnswerSatisfy = 2,

        /// <summary>
        /// 出现玩家申请加入时.
        /// </summary>
        Apply = 3,

        /// <summary>
        /// 玩家日常或任务完成的时候.
        /// </summary>
        Add = 4,

        /// <summary>
        /// 成员完成日常任务的时候.
        /// </summary>
        TaskFinsh = 5,

        /// <summary>
        /// 团长刷新日常任务的时候.
        /// </summary>
        TaskRefresh = 6,

        /// <summary>
        /// 结拜成功小红点.
        /// </summary>
        SwornFinsh = 7,

        /// <summary>
        /// 已申请结拜跳转小红点.
        /// </summary>
        SwornApply = 8,

        /// <summary>
        /// 被对方邀请小红点.
        /// </summary>
        SwornInvite = 9,

        /// <summary>
        /// c#里面随便指定的任何的一个.
        /// </summary>
        EitherOne = 10,
        Sworn = 11,
        NewApply = 12,
        EDragonTeamRedPointType_ApplyList = 13,
        EDTRPT_TeamApplyer = 14,
        TypeSwornBossRedPoint = 15,
        TypeSwornRedPoint = 16,
        TaskIsCanTracking = 17,
    }
}
