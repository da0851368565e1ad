namespace RENLABEX.Game
{
    /// <summary>
    /// Result screens are numbered in display order from 1 to 7; CloseScene ends the sequence.
    /// </summary>
    public enum ELadderResultSceneType
    {
        /// <summary>
        /// None 0 means no result screen is active.
        /// </summary>
        None = 0,

        /// <summary>
        /// 战绩展示界面.
        /// </summary>
        EffectsResultsScene = 1,

        /// <summary>
        /// 晋级展示界面.
        /// </summary>
        PromotionScene = 2,

        /// <summary>
        /// 结算奖励.
        /// </summary>
        StageDetailsScene = 3,

        /// <summary>
        /// 奖励物品.
        /// </summary>
        RewardItemsScene = 4,

        /// <summary>
        /// MVP.
        /// </summary>
        MVPScene = 5,

        /// <summary>
        /// 人物战绩
        /// </summary>
        LadderRoleDetailsScene = 6,

        /// <summary>
        /// 关闭界面.
        /// </summary>
        CloseScene = 7
    }
}
