namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_STATE as its callers use them: YES is a table's yes flag (pet_soul's resolve, 1 a soul that can be
    /// given back, as the tables' other flags).
    /// </summary>
    public enum E_STATE
    {
        YES = 1,
    }
}
