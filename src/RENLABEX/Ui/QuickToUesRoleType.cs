namespace RENLABEX.Ui
{
    /// <summary>
    /// Role values a quick-use item restores.
    /// </summary>
    public enum QuickToUesRoleType
    {
        Vigor = 0,
        Enargy = 1,
        Spirit = 2,
    }
}
