namespace RENLABEX.Data
{
    /// <summary>
    /// One reward step of an antique collection list: reached at nRewardIndex items, it adds
    /// nRewardPropertyValue to the property nRewardPropertyID.
    /// </summary>
    public class AntiqueCollectListReward
    {
        public int nRewardIndex;
        public int nRewardPropertyID;
        public int nRewardPropertyValue;
    }
}
