namespace RENLABEX.Game
{
    /// <summary>
    /// Zero is None; InSworn 3 is numbered after Sworn 2 although it comes first in time.
    /// </summary>
    public enum ESwornStateType
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        None = 0,

        /// <summary>
        /// 未结拜.
        /// </summary>
        UnSworn = 1,

        /// <summary>
        /// 已结拜.
        /// </summary>
        Sworn = 2,

        /// <summary>
        /// 结拜中.
        /// </summary>
        InSworn = 3,
        ESS_LV_UP = Sworn,
    }
}
