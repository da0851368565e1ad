namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EConfigGlobal as its callers use them.
    /// </summary>
    public enum EConfigGlobal
    {
        CREATE_ROLE_TIME = 0,
    }
}
