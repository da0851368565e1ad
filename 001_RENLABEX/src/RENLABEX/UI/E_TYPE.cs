namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_TYPE as its callers use them.
    /// </summary>
    public enum E_TYPE
    {
        E_TYPE_OPENLUCKYBBAG = 0,
    }
}
