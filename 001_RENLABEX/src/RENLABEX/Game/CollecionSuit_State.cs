namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering from 0; inserting a member in the middle shifts every later value,
    /// including FullLevel.
    /// </summary>
    public enum CollecionSuit_State
    {
        None,
        Collecting, // 收集中
        Collecting_CanActive, // 收集中 可激活
        CollectAll_ActiveAll, // 收集全了 激活所有
        CollectAll_LockDevour, // 收集全了 不让吞噬  （因为收集的物品没有激活）
        CollectAll_UnLockDevour, // 收集全了 可以吞（可以激活 睡过被吞噬的物品）
        CanUpGrade_None, //可升级 但是没有 被吞噬的物品
        CanUpGrade, // 可升级
        CanDevour_None, // 可吞噬 但是没有 被吞噬的物品
        CanDevour, // 可吞噬
        FullLevel, // 满级
        CompleteLv = 11,
        MaxLv = 12,
        COLLECTION_NOT_ACTIVATED = 13,
        COLLECTION_WAIT_RECAST = 14,
        COLLECTION_CAN_RONGLIAN = 15,
        COLLECTION_CAN_UPLEVEL = 16,
    }
}
