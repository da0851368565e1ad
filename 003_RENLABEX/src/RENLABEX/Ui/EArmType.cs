namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EArmType as its callers use them.
    /// </summary>
    public enum EArmType
    {
        Attack = 0,
        Assist = 1,
    }
}
