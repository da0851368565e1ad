namespace RENLABEX.Ui
{
    /// <summary>
    /// Value of BomberUiPanelEditor.UiRoot.
    /// </summary>
    public enum UiRootType
    {
        Designable,
    }
}
