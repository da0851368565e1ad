namespace RENLABEX.Ui
{
    /// <summary>
    /// Client tip texts shown through ShowNotice.
    /// </summary>
    public static class ClientTips
    {
        /// <summary>
        /// Text ids (TxtData keys) as its callers use them; the real ids are not known, so the
        /// values only tell the members apart.
        /// </summary>
        public enum ID
        {
            T_common_2 = 0,
            T_monthlove_JadeNotEnou = 1,
            T_monthlove_goldNotEnou = 2,
        }
    }
}
