namespace RENLABEX.Game
{
    public enum BingYongStaus
    {
        /// <summary>
        /// Zero is UnActive, so a default value reads as inactive.
        /// </summary>
        UnActive = 0,
        Active = 1,
        Use = 2
    }
}
