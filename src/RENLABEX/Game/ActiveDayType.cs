namespace RENLABEX.Game
{
    /// <summary>
    /// 活跃度项目类型
    /// </summary>
    public enum ActiveDayItemType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches neither Buy nor Get.
        /// </summary>
        Buy = 1, //购买
        Get = 2, //领取
    };

    /// <summary>
    /// 活跃度宝箱状态
    /// </summary>
    public enum ActiveDayType
    {
        /// <summary>
        /// Starts at 1; zero is not a valid chest state.
        /// </summary>
        ActiveDay_Vote = 1, // 投票
        ActiveDay_Result = 2, // 结果
    };


    

}
