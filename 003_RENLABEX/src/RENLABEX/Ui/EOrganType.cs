namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EOrganType as its callers use them.
    /// </summary>
    public enum EOrganType
    {
        COT_WORLD_EXPLORE_POSITION = 0,
    }
}
