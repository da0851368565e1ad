namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_LUCK_CAT_REWARD_SATAE as its callers use them: the lucky cat's logic counts state 1 as a reward to
    /// take and sets 2 on one taken.
    /// </summary>
    public enum E_LUCK_CAT_REWARD_SATAE
    {
        NOT_REACH = 0,
        CAN_GOT = 1,
        GOT = 2,
    }
}
