//成长卡数据Vo
using System.Collections.Generic;

using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 根据成长卡配置表.txt为模版
    /// </summary>
    public class GrowthMonthCardVO
    {
        public int id;

        public int priority;

        /// <summary>
        /// 成长卡名字
        /// </summary>
        public string name;

        /// <summary>
        /// 总天数
        /// </summary>
        public int total_days;

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int remain_days;

        /// <summary>
        /// 背景图
        /// </summary>
        public string bg_picture;

        /// <summary>
        /// 成长卡名字图片
        /// </summary>
        public string title_picture;

        /// <summary>
        /// 成长卡描述
        /// </summary>
        public string describe;

        /// <summary>
        /// 充值ID
        /// </summary>
        public int rechargetID;

        /// <summary>
        /// 每日奖励 
        /// </summary>
        public string daily_reward;

        public int price; 

        public bool hasBought;

        /// <summary>
        /// The rewards are parsed from daily_reward only once, with "," between items and ":"
        /// inside each item. UpdateMsgData resets this cache, so a later change to
        /// daily_reward is parsed again.
        /// </summary>
        public List<CommonItemDataVO> GetDailyRewards()
        {
            if (!m_hasGetRewards)
            {
                m_hasGetRewards = true;
                m_dailyRewards = CParseTools.ParseRewards(daily_reward, ",", ":");
            }
            return m_dailyRewards;
        }

        #region 用于更新数据
        /// <summary>
        /// 更新成长卡某个item的数据
        /// </summary>
        /// <param name="cardVo"></param>
        public void UpdateMsgData(message.GrowthCardData cardVo)
        {
            id = cardVo.id;
            name = cardVo.name;
            priority = cardVo.priority;
            total_days = cardVo.duration;
            remain_days = cardVo.remainDay;        
            bg_picture = cardVo.icon;
            title_picture = cardVo.namePicture;
            describe = cardVo.describe;
            rechargetID = cardVo.rechargeId;
            daily_reward = cardVo.dailyReward;
            m_hasGetRewards = false;
            price = cardVo.rechargeFront;
            hasBought =cardVo.buyFlag;
        }
        #endregion

        #region 内部数据派生
        /// <summary>
        /// 每日奖励数据
        /// </summary>
        private List<CommonItemDataVO> m_dailyRewards;

        private bool m_hasGetRewards = false;
        #endregion
    }
}
