namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_Function_Switch as its callers use them: 742's levelEnough, as SystemOpenStatus.
    /// </summary>
    public enum E_Function_Switch
    {
        FuncionType_Open = (int)SystemOpenStatus.eRolelevelOpen,
    }
}
