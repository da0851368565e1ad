namespace RENLABEX.Ui
{
    /// <summary>
    /// Value of BomberUiPanelEditor.OpenType.
    /// </summary>
    public enum UiOpenType
    {
        LoadSourceNoClose,
    }
}
