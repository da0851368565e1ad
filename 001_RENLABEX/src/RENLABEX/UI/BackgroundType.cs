namespace RENLABEX.Ui
{
    /// <summary>
    /// Value of BomberUiPanelEditor.BGType.
    /// </summary>
    public enum BackgroundType
    {
        No,
    }
}
