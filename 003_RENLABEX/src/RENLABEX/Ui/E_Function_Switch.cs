namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_Function_Switch as its callers use them.
    /// </summary>
    public enum E_Function_Switch
    {
        FuncionType_Open = 0,
    }
}
