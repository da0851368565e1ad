/*
 * Mirrors an instance's reward state from received InstanceBoxData, copying its id, remaining time
 * and two state codes cast to enums.
 */
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 副本状态同步信息
    /// </summary>
    public class CInstanceOpenInfo
    {
        public int nInstanceId;
        public long nInstanceRewardCd;
        public E_InstanceRewardState eInstanceRewardState;
        public E_InstanceFirstRewardState nInstanceFirstRewardState;

        /// <param name="info">副本信息 </param>
        public void SetUp(InstanceBoxData info)
        {
            // A null input leaves every field at its earlier value.
            if (info == null)
            {
                return;
            }
            nInstanceId = info.instanceId;
            nInstanceRewardCd = info.surplusTime;
            eInstanceRewardState = (E_InstanceRewardState)info.state;
            nInstanceFirstRewardState = (E_InstanceFirstRewardState)info.rewardStatus;
        }
        
        /// <summary>
        /// 设置副本次数首通状态
        /// </summary>
        public void SetFirstRewardState(E_InstanceFirstRewardState state)
        {
            // Only this field changes; a later SetUp overwrites it again from the data.
            nInstanceFirstRewardState = state;
        }
    }
}
