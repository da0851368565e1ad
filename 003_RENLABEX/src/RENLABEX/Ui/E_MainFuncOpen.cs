namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_MainFuncOpen as its callers use them.
    /// </summary>
    public enum E_MainFuncOpen
    {
        EMF_WuDao5 = 0,
        EMF_ShovelEntTreasure = 1,
    }
}
