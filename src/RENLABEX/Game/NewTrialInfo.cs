/*
 * Plain data holders for a trial's state and its reward lists, with no logic of their own.
 */
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class NewTrialInfo
    {
        public E_NewTrialType eTrialType = E_NewTrialType.ExpTrial;
        public int nTodayLeft;
        public int nCurrentStars;
        public int nCurrTrialID;

        /// <summary>
        /// Starts empty, so reading a key that was never added with the indexer throws; TryGetValue
        /// avoids that.
        /// </summary>
        public Dictionary<int, E_TrialRewardStaus> trialRewardStausDic = new Dictionary<int, E_TrialRewardStaus>();
    }

    public class NewTrialRewardInfo {
        //最初通关奖励
        public List<IdAndIntValue> ltNormalIdAndValue;
        //三星通关奖励
        public List<IdAndIntValue> ltStarIdAndValue;
        public int nStar = 0;

    }
}
