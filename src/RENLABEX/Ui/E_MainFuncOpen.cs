namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_MainFuncOpen as its callers use them: function ids (construction), as GetMainFuncinfo takes them.
    /// </summary>
    public enum E_MainFuncOpen
    {
        EMF_WuDao5 = 79000039,
        EMF_ShovelEntTreasure = 79009999,
    }
}
