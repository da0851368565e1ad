//限时每日购买数据

using System.Collections.Generic;
using RENLABEX.Data;
// 每日必买数据结构体
namespace RENLABEX.Game
{
    /// <summary>
    /// 单项每日必买数据
    /// </summary>
    public class CSingleDailyInfo
    {
        //配置id
        public int nId;
        //状态
        public int nState;
        //需要的Vip等级
        public int nVipLevel;
        //剩余次数
        public int CurCount;
        //可购买次数
        public int AllCount;
        //奖励列表
        public List<IdAndIntValue> lt_reward = new List<IdAndIntValue>();
    }

    /// <summary>
    /// Holds the daily-buy activity state; GetAllBuyState reduces the per-item list to one combined
    /// button state using the player's current VIP level.
    /// </summary>
    public class CDailyBuyInfo
    {
        /// <summary>
        /// 全部购买状态
        /// <list type="number">
        ///       <item> CanNotAllBuy 不能全部购买，因为购买次数不一样多（但显示是全部购买，每一项按钮标志每天必买） </item>
        ///       <item> CanAllBuy 可以全部购买，因为购买次数都一样而且次数都为0（每一次购买按钮也标志每天必买） </item>
        ///       <item> AlreadyAllBuy 已经全部购买，因为所有项的购买次数都已经用完（每一项按钮标注已购买） </item>
        /// </list>
        /// </summary>
        public enum E_DailyAllBuyState
        {
            CanNotAllBuy = 0,
            CanAllBuy = 1,
            AlreadyAllBuy = 2,
            /// <summary>
            /// These names alias the three values above, so a switch may list only one name of each
            /// pair: canBuy equals CanAllBuy, Bought equals AlreadyAllBuy and CantBuy equals
            /// CanNotAllBuy.
            /// </summary>
            canBuy = CanAllBuy,
            Bought = AlreadyAllBuy,
            CantBuy = CanNotAllBuy,
        }


        //每日奖励是否领取
        public bool bDayRewardState = false;
        //每项活动状态
        public List<CSingleDailyInfo> lt_state;


        /// <summary>
        /// 显示网址
        /// </summary>
        public string str_Show_Url = string.Empty;

        /// <summary>
        /// 得到总的完成状态
        /// </summary>
        /// <returns></returns>
        public E_DailyAllBuyState GetAllBuyState()
        {
            E_DailyAllBuyState state = E_DailyAllBuyState.CanNotAllBuy;
            if (null != lt_state && lt_state.Count > 0)
            {
                // bAll stays true only if every item is unlocked by VIP and untouched (CurCount
                // equals AllCount). bEmptyAll stays true only if every item is unlocked and has
                // CurCount 0. bWarn turns true if any item has nState 1.
                bool bAll = true;
                bool bEmptyAll = true;
                bool bWarn = false;

                // The VIP level is read once before the loop, from the global master singleton.
                int nVipLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;

                //遍历活动状态
                for (int i = 0; i < lt_state.Count; i++)
                {
                    //如果剩余次数不等于可购买次数或玩家Vip等级小于需要Vip等级
                    if (lt_state[i].nVipLevel > nVipLevel ||
                        lt_state[i].CurCount != lt_state[i].AllCount)
                    {
                        bAll = false;
                    }
                    //如果剩余次数不等于0或玩家Vip等级小于需要Vip等级
                    if (lt_state[i].nVipLevel > nVipLevel ||
                        lt_state[i].CurCount != 0)
                    {
                        bEmptyAll = false;
                    }
                    //如果状态为1，则不能全部购买
                    if (lt_state[i].nState == 1)
                    {
                        bWarn = true;
                    }
                }

                // The order of checks matters: exhaustion wins over the nState warning, which wins
                // over the all-untouched case. Example with player VIP 3 and two items needing VIP
                // 2: counts 1/1 and 1/1 with nState 0 give CanAllBuy; counts 0/1 and 0/1 give
                // AlreadyAllBuy even if an nState is 1; counts 0/1 and 1/1 set neither flag and
                // stay CanNotAllBuy. Items with AllCount 0 set both flags, and AlreadyAllBuy is
                // chosen.
                if (bEmptyAll)
                {
                    state = E_DailyAllBuyState.AlreadyAllBuy;
                }
                else if (bWarn)
                {
                    state = E_DailyAllBuyState.CanNotAllBuy;
                }
                else if (bAll)
                {
                    state = E_DailyAllBuyState.CanAllBuy;
                }

                return state;
            }
            // A null or empty item list counts as not buyable.
            return E_DailyAllBuyState.CanNotAllBuy;
        }
    }
}
