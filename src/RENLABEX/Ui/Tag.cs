namespace RENLABEX.Ui
{
    /// <summary>
    /// Value of BomberUiPanelEditor.ForTag.
    /// </summary>
    public enum Tag
    {
        Designable,
    }
}
