namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_LUCK_CAT_REWARD_SATAE as its callers use them.
    /// </summary>
    public enum E_LUCK_CAT_REWARD_SATAE
    {
        GOT = 0,
        NOT_REACH = 1,
        CAN_GOT = 2,
    }
}
