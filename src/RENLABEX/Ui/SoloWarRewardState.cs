namespace RENLABEX.Ui
{
    /// <summary>
    /// State of a solo war reward.
    /// </summary>
    public enum SoloWarRewardState
    {
        UnAchi = 0,
        CanGet = 1,
        Geted = 2,
        UnGeted = CanGet,
    }
}
