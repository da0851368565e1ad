namespace RENLABEX.Game
{
    /// <summary>
    /// Seal is 0, so a default value reads as sealed.
    /// </summary>
    public enum ESoloBossMonsterStatus
    {
        /// <summary>
        /// 封印.
        /// </summary>
        Seal = 0,   

        /// <summary>
        /// 怪还活着，但未解封.
        /// </summary>
        Alive = 1,

        /// <summary>
        /// 已解封.
        /// </summary>
        Unseal = 2,

        /// <summary>
        /// 已击杀.
        /// </summary>
        Kill = 3,
        // The boss views' names: alive (unsealed, to be challenged) and killed.
        Waitting = Alive,
        Die = Kill,
    }
}
