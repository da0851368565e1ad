namespace RENLABEX.Ui
{
    /// <summary>
    /// Fixed values the UI passes with common windows and notices.
    /// </summary>
    public static class ConstConfigDataDesign
    {
        /// <summary>
        /// Purchase kinds the common purchase window is opened with (E_UIForType.eUIFor_UISys).
        /// </summary>
        public enum commonPurchaseType
        {
            eCommonPurchase_jewle,
        }

        /// <summary>
        /// Sprite ids passed with a notice; flow is the plain floating notice, the 0 most callers
        /// pass.
        /// </summary>
        public static class commonNoticeType
        {
            public const int flow = 0;
        }
    }
}
