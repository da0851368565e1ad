/*
 * Client-side holders for escort cart data built from server messages. DartCar keeps a cart's
 * health, remaining time and state. DartCarServiceInfo keeps the player's current cart id and the
 * refresh and escort counters. EscortRobber describes a robber met on the road, and
 * DartCarPosition pairs a world position with a world id. The service info resolves its cart id,
 * and the robber its cart id and career id, against static data tables through AData dictionaries,
 * holding the looked-up row in a private field.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 运镖镖车
    /// </summary>
    public class DartCar
    {
        /// <summary>
        /// 最大血量
        /// </summary>
        public int MaxHealth;
        /// <summary>
        /// 当前血量
        /// </summary>
        public int CurrentHealth;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public int SurplusTime;
        /// <summary>
        /// 当前镖车状态
        /// </summary>
        public DartCarState State { get;private set; }

        /// <summary>
        /// Copies health and remaining time straight from the start message. The state comes from
        /// isFail: enum value 1 when the cart has failed and 0 otherwise.
        /// </summary>
        public DartCar(message.SStartTheDartResultMsg1024 msg)
        {
            MaxHealth = msg.maxHealth;
            CurrentHealth = msg.currHealth;
            SurplusTime = msg.surplusTime;
            State = (DartCarState)(msg.isFail==true ? 1:0);
        }

        /// <summary>
        /// 改变状态
        /// </summary>
        public void ChangeState(DartCarState state)
        {
            State = state;
        }

        /// <summary>
        /// 改变镖车血量
        /// </summary>
        /// <param name="maxHealth"></param>
        /// <param name="currentHelth"></param>
        public void ChangeHealth(int maxHealth, int currentHelth)
        {
            MaxHealth = maxHealth;
            CurrentHealth = currentHelth;
        }

    }

    /// <summary>
    /// 镖车服务器端信息
    /// </summary>
    public class DartCarServiceInfo
    {
        /// <summary>
        /// 当前镖车Id
        /// </summary>
        public int DartCarId;
        /// <summary>
        /// 免费刷新剩余次数
        /// </summary>
        public int FreeRefreshTime;
        /// <summary>
        /// 元宝刷新剩余次数
        /// </summary>
        public int MoneyRefreshTime;
        /// <summary>
        /// 今日已护送次数
        /// </summary>
        public int TodayEscortTimes;

       
        /// <summary>
        /// DartCarId is taken from the message's currModelId. The free and paid refresh counters
        /// are remaining uses, and the escort counter is today's completed escorts.
        /// </summary>
        public DartCarServiceInfo(message.TheDartServiceInfo info)
        {
            DartCarId = info.currModelId;
            FreeRefreshTime = info.freeUpdareTimes;
            MoneyRefreshTime = info.costMoneyTimes;
            TodayEscortTimes = info.theDartTimes;
        }

        private DartCarData _data;
        /// <summary>
        ///  根据id找到当前拥有的镖车数据
        /// </summary>
        /// <returns></returns>
        public DartCarData GetDartCarData()
        {

            // The lookup uses DartCarId as it stands at call time, so a later change to the field
            // is picked up on the next call.
            AData<RENLABEX.Data.DartCarData>.Dict.TryGetValue(DartCarId, out _data);

            return _data;
        }
    }

    /// <summary>
    /// 遭遇的劫匪结构
    /// </summary>
    public class EscortRobber
    {
        public int DartCarId;
        public int RobberId;
        public string RobberName;
        public int level;
        public int peakLevel;
        public int combatPower;
        public int RoleCareer;
        public int RoleSex;
        public int CampId;
        public string UnionName;
        public int TeamId;

        private DartCarData _data;
        private RoleBase _roleBase;
        public EscortRobber() { }

        /// <summary>
        /// 根据id找到当前区域的镖车
        /// </summary>
        /// <returns></returns>
        public DartCarData GetDartCarData()
        {
            AData<RENLABEX.Data.DartCarData>.Dict.TryGetValue(DartCarId, out _data);
            return _data;
        }

        /// <summary>
        /// 根据id找到当前对应玩家
        /// </summary>
        /// <returns></returns>
        public RoleBase GetRoleBase()
        {
            // The table is keyed by the robber's career, so the returned row describes RoleCareer
            // rather than the robber's own RobberId. The lookup runs only when that key is
            // present.
            if (AData<RoleBase>.Dict.ContainsKey(RoleCareer))
            {
                AData<RENLABEX.Data.RoleBase>.Dict.TryGetValue(RoleCareer, out _roleBase);
            }
            return _roleBase;
        }
    }

    public class DartCarPosition
    {
        /// <summary>
        /// 坐标位置
        /// </summary>
        public Vector3 Position;
        /// <summary>
        /// worldId
        /// </summary>
        public int WorldId;

        public DartCarPosition(Vector3 v3,int worldId)
        {
            WorldId = worldId;
            Position = v3;
        }

        /// <summary>
        /// Leaves Position at Vector3 zero and WorldId at 0 until SetDartCarPosition is called,
        /// which sets the same two fields as the other constructor.
        /// </summary>
        public DartCarPosition(){}

        public void SetDartCarPosition(Vector3 v3, int worldId)
        {
            WorldId = worldId;
            Position = v3;
        }
    }
}
