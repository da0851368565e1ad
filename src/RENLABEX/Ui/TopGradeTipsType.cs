namespace RENLABEX.Ui
{
    /// <summary>
    /// Reasons for the top-grade tip.
    /// </summary>
    public enum TopGradeTipsType
    {
        FirstFullLevel = 0,
        FunctionOpened = 1,
    }
}
