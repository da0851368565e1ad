namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_TemplateUiEnum as its callers use them.
    /// </summary>
    public enum E_TemplateUiEnum
    {
        EMainUiData = 0,
        EComponentUiData = 1,
    }
}
