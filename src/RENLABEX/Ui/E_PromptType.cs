namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_PromptType as its callers use them.
    /// </summary>
    public enum E_PromptType
    {
        E_PromptType_Confirm = 0,
    }
}
