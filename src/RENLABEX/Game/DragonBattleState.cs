namespace RENLABEX.Game
{
    /// <summary>
    /// None is -1 so it sorts below NoBattle 0; the states from 0 to 2 follow the battle in order.
    /// </summary>
    public enum DragonBattleState
    {
        /// <summary>
        /// 副本态 未处于战斗中.
        /// </summary>
        None = -1,

        /// <summary>
        /// 等待状态未处于战斗中.
        /// </summary>
        NoBattle = 0,

        /// <summary>
        /// 战斗中.
        /// </summary>
        InBattle = 1,

        /// <summary>
        /// 战斗结束.
        /// </summary>
        BattleIsOver = 2,
    }
}
