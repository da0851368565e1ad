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
        // The devour window's names of the states above, which SetCollectionSuitState sets: the level short of suit_eat,
        // the recast not yet done, equipment to devour in the bag, and the upgrade's materials held.
        COLLECTION_NOT_ACTIVATED = CollectAll_LockDevour,
        COLLECTION_WAIT_RECAST = CollectAll_UnLockDevour,
        COLLECTION_CAN_RONGLIAN = CanDevour,
        COLLECTION_CAN_UPLEVEL = CanUpGrade,
    }
}
