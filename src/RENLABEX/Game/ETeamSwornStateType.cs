/*
 * Five distinct states, 0 to 4; every later name aliases one of them, so comparing values treats
 * all names for one number alike.
 */
namespace RENLABEX.Game
{
    public enum ETeamSwornStateType
    {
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
        NotSwornInit = None,
        NotSwornReady = CanSworn,
        Reject = CanNotSworn,
        TeamReady = InSworn,
        TeamSwornSucceed = Sworn,
        /// <summary>
        /// eAcictiveTeam_NotSworn equals None and NotSwornInit, which is 0; the other four
        /// e-prefixed names map, in order, onto 1 to 4.
        /// </summary>
        eAcictiveTeam_NotSworn = None,
        ePassiveTeam_NotSworn = CanNotSworn,
        eAcitveTeam_InSwornInvitation = CanSworn,
        eAcitveTeam_CanRequetApply = InSworn,
        ePassiveTeam_CanSwornInvitation = Sworn,
    }
}
