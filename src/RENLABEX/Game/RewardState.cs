namespace RENLABEX.Game
{
    /// <summary>
    /// Values of RewardState as its callers use them: a chapter event's reward state (788's rewardInfo), which the chapter
    /// window reads as ChapterRewardType.
    /// </summary>
    public enum RewardState
    {
        UnLocked = (int)RENLABEX.Ui.ChapterRewardType.HAVE_RECEIVE,
    }
}
