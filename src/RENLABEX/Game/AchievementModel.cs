/*
 * Holds one achievement's state as reported by the server, filled from an AchievementUpdateInfo by
 * the constructor or a later SetUp call, and looks up its static AchievementData template by nId
 * when first needed.
 */
using System.Linq;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 成就Model
    /// </summary>
    public class AchievementModel
    {
        /// <summary>
        /// 完成条件类型 - 有AText索引
        /// </summary>
        public int nId;
        /// <summary>
        /// 完成时间戳
        /// </summary>
        public int strFinishTime;
        /// <summary>
        /// 进度参数 [0]已完成 [1]目标完成
        /// </summary>
        public int[] ltProgressParam;
        /// <summary>
        /// 是否完成
        /// </summary>
        public bool bFinish;

        /// <summary>
        /// 是否已领取
        /// </summary>
        private bool _bRewardState;
        /// <summary>
        /// Reads as claimed when the server says so or when the template has no reward, so
        /// rewardless achievements never count as awaiting collection; this needs Template to
        /// resolve, or the getter throws.
        /// </summary>
        public bool bRewardState
        {
            get
            {
                //没有奖励的成就 = 下发领取
                return _bRewardState || !Template.BHasReward;
            }
            set
            {
                _bRewardState = value;
            }
        }

        private AchievementData aData;
        public AchievementData Template
        {
            get
            {
                // A failed lookup leaves aData null, so each later access tries the dictionary
                // again.
                if (aData == null)
                {
                    AData<AchievementData>.Dict.TryGetValue(nId, out aData);
                }
                return aData;
            }
        }

        public AchievementModel(message.AchievementUpdateInfo info)
        {
            SetUp(info);
        }

        public void SetUp(message.AchievementUpdateInfo info)
        {
            nId = info.id;
            // Copies the progress list into a new array, so later changes to the message list do
            // not reach this model.
            ltProgressParam = info.progressParam.ToArray();
            _bRewardState = info.rewardState;
            // An accomplishTime of 0 means not finished, and nothing here resets bFinish or
            // strFinishTime, so once finished a model stays finished across later SetUp calls.
            if (info.accomplishTime != 0)
            {
                strFinishTime = info.accomplishTime;
                bFinish = true;
            }
        }

    }
}
