namespace RENLABEX.Game
{
    /// <summary>
    /// 镖车受到伤害的时间显示的状态
    /// </summary>
    public enum DartCarBeAttackedState
    {
        /// <summary>
        /// None 0 stays distinct from Normal 1, so an unset value is not read as unhurt.
        /// </summary>
        None = 0,
        Normal = 1,  //未受到伤害
        BeAttacked = 2, //受到伤害
        BeAttack = BeAttacked,
    }

}
