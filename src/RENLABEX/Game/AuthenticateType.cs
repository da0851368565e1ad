/*
 * Declares the identification-state enum: None is -1, so a default zero reads as Incomplete, and
 * the later states take explicit numbers from 2 to 19.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 鉴定类型
    /// </summary>
    public enum AuthenticateType
    {
        /// <summary>
        /// None
        /// </summary>
        None = -1,

        /// <summary>
        /// 未完成
        /// </summary>
        Incomplete = 0,

        /// <summary>
        /// 完成
        /// </summary>
        Complete = 1,  
        AuthenticateType_ok = 2,
        Norm = 3,
        AlreadyAuthenticate = 4,
        AUTHENTIED = 5,
        Perfect = 6,
        Normal = 7,
        EAuthenticateType_Authenticated = 8,
        EAuthenticateType_NeedAuthenticated = 9,
        EAuthenticateType_InAuthenticat = 10,
        identification = 11,
        unknown2 = 12,
        Already = 13,
        /// <summary>
        /// AppraisaRoyalExistence shares Complete's value 1, so no member takes 14 and converting 1
        /// to a name may yield either of the two.
        /// </summary>
        AppraisaRoyalExistence = Complete,
        AT_SUCCEED = 15,
        ENUM_AUTHENTICATE_AUTHENTIC = 16,
        NO_AUTH = 17,
        AUTHENTICATE_REAL = 18,
        eAT_Authenticate = 19,
    }
}
