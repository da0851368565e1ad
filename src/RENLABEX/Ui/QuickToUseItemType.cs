namespace RENLABEX.Ui
{
    /// <summary>
    /// Kinds of items on the quick-use bar.
    /// </summary>
    public enum QuickToUseItemType
    {
        Drug = 0,
        Scroll = 1,
        Bomb = 2,
        Spade = 3,
    }
}
