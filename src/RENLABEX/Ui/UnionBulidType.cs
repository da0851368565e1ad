namespace RENLABEX.Ui
{
    /// <summary>
    /// Union buildings.
    /// </summary>
    public enum UnionBulidType
    {
        Warehouse = 1,
    }
}
