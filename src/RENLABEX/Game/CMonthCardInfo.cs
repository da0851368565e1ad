//月卡数据结构
namespace RENLABEX.Game
{
    public class CMonthCardInfo
    {
        //剩余天数
        public int nLeftDays = 0;
	//领取次数
        public int nRewardTimes = 0;
	//月卡状态 true 已购买
        public bool bOldState = false;
	//新的月卡状态
        public bool bNewState = false;
    }
}
