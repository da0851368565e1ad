namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of UnionExitType as its callers use them.
    /// </summary>
    public enum UnionExitType
    {
        UNION_KICKED = 2,
    }
}
