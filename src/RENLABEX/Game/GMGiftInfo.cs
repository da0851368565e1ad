using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// GM gift pack the server offers: who sends it, how to reach them, the pack item and its rewards.
    /// </summary>
    public class GMGiftInfo
    {
        public string GMName;
        public string GMChat;
        public long GMQQ;
        public int ItemId;
        public List<CItemPair> LtRewardItems = new List<CItemPair>();
    }
}
