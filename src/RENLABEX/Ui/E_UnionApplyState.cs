namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_UnionApplyState as its callers use them.
    /// </summary>
    public enum E_UnionApplyState
    {
        E_CanJoin = 0,
        E_Applying = 1,
        E_Full = 2,
        E_MaxApplicat = 3,
    }
}
