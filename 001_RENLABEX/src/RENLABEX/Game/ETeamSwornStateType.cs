namespace RENLABEX.Game
{
    /// <summary>
    /// Zero is None; the states from 1 to 4 follow the sworn flow in order.
    /// </summary>
    public enum ETeamSwornStateType
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        None =0,

        /// <summary>
        /// 不满足结拜条件.
        /// </summary>
        CanNotSworn = 1,

        /// <summary>
        /// 满足条件可结拜.
        /// </summary>
        CanSworn = 2,

        /// <summary>
        /// 结拜中.
        /// </summary>
        InSworn =3,

        /// <summary>
        /// 已结拜.
        /// </summary>
        Sworn = 4,
        NotSwornInit = 5,
        NotSwornReady = 6,
        Reject = 7,
        TeamReady = 8,
        TeamSwornSucceed = 9,
        eAcictiveTeam_NotSworn = 10,
        ePassiveTeam_NotSworn = 11,
        eAcitveTeam_InSwornInvitation = 12,
        eAcitveTeam_CanRequetApply = 13,
        ePassiveTeam_CanSwornInvitation = 14,
    }
}
