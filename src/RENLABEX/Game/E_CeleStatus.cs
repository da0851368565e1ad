namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_CeleStatus as its callers use them: a points reward's state (Cele5ConfigInfo.state, whose row shows 0 short
    /// of its points, 1 to take, 2 taken: UiCelebrationGradeRewardItemPanel.SetButtonState), ready being to take.
    /// </summary>
    public enum E_CeleStatus
    {
        CeleReady = 1,
    }
}
