namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ERanewardState as its callers use them: the states that LanderCampModel.SetUp gives a camp reward (0 not
    /// reached, 2 reached, which IsGetAward and the red point take as to take) and the server's other one, 1, taken.
    /// </summary>
    public enum ERanewardState
    {
        eTIS_Unfinished = 0,
        eTIS_Obtained = 1,
        eTIS_Obtainable = 2,
    }
}
