namespace RENLABEX.Game
{
    /// <summary>
    /// 装备鉴定特效
    /// </summary>
    public enum EEquipAppraisalEffectType
    {
        /// <summary>
        /// SucceedFast and SucceedSlow split success on a two-second threshold.
        /// </summary>
        Fail = 0, //鉴定失败
        SucceedFast = 1, //鉴定成功 < 两秒
        SucceedSlow = 2, //鉴定成功 > 两秒
        EEquipAppraisalEffectType_NULL = 3,
        EEquipAppraisalEffectType_Perfect = 4,
        EEquipAppraisalEffectType_Success = 5,
        kEuqipWhite = 6,
        kEquipGreen = 7,
    }
}
