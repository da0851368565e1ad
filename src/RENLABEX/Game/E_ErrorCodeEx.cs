namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_ErrorCodeEx as its callers use them.
    /// </summary>
    public enum E_ErrorCodeEx
    {
        invadeSkillSuccess = 0,
    }
}
