namespace RENLABEX.Game
{
    /// <summary>
    /// Stat categories run from 1 to 4; Max 5 is one past the last.
    /// </summary>
    public enum ELadderResultMaxType
    {
        /// <summary>
        /// None 0 is not a category.
        /// </summary>
        None = 0,

        /// <summary>
        /// 击杀.
        /// </summary>
        Kill = 1,

        /// <summary>
        /// 死亡.
        /// </summary>
        Death = 2,

        /// <summary>
        /// 伤害.
        /// </summary>
        HurtNum = 3,

        /// <summary>
        /// 承受伤害.
        /// </summary>
        BruiseNum = 4,

        /// <summary>
        /// Max is one past BruiseNum, usable as a count or loop bound, not a category.
        /// </summary>
        Max = 5,
        BeKill = 6,
        Hurt = 7,
        BeHurt = 8,
    }
}
