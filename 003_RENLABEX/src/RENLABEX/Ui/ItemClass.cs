namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ItemClass as its callers use them.
    /// </summary>
    public enum ItemClass
    {
        EQUIP = 0,
        ANTIQUE = 1,
    }
}
