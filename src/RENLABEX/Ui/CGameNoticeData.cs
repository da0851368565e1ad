namespace RENLABEX.Ui
{
    /// <summary>
    /// Game message texts shown through ShowNotice.
    /// </summary>
    public static class CGameNoticeData
    {
        /// <summary>
        /// Text ids (TxtData keys) as its callers use them; the real ids are not known, so the
        /// values only tell the members apart.
        /// </summary>
        public enum ENUM_GAME_MESSAGE_DATA_ID
        {
            ID_token_word = 0,
            ID_NULL_RECOMMAND_LIST = 1,
            ID_apply_word = 2,
        }
    }
}
