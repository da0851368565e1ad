namespace RENLABEX.Game
{
    /// <summary>
    /// ELOCK is -1, so a default zero reads as EEMPTY rather than locked.
    /// </summary>
    public enum EMedaHoleState
    {
        /// <summary>
        /// Locked slot, below every unlocked state.
        /// </summary>
        ELOCK = -1, // 未解锁
        /// <summary>
        /// Unlocked but not opened; used only for the soldier soul.
        /// </summary>
        EEMPTY = 0, // 解锁 未开启 （仅是兵魂）
        /// <summary>
        /// Slot opened.
        /// </summary>
        EON = 1, // 已开启
        /// <summary>
        /// Added later; used only for divine beasts and mounts.
        /// </summary>
        ENotEmptyLock = 2, // 没有开启 有部件未锁定//新加 仅是神兽和坐骑
        Forbidden = 3,
        Opened = EON,

    }
}
