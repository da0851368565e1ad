/*
 * This dungeon gate organ reports through three static delegates instead of base broadcasting.
 * Entering the operate collision raises EventEnterDungeonGate, leaving raises
 * EventLeaveDungeonGate, and each secondary status change raises EventDungeonGateStatusChange
 * after the base handling. Item collisions go to the base EnterItemCollision. Because the events
 * are static, one subscriber hears every gate, and the gate is passed as the argument.
 * IgnoreOperateTime lifts the operate time limit in the ToWork, ToStand and Work statuses.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// COrganSpriteDungeonGate
    /// </summary>
    public class COrganSpriteDungeonGate : COrganSpriteBase
    {
        /// <summary>
        /// DelegateEnterDungeonGate
        /// </summary>
        public delegate void DelegateEnterDungeonGate(COrganSpriteDungeonGate aOrganSpriteDungeonGate);

        /// <summary>
        /// DelegateLeaveDungeonGate
        /// </summary>
        public delegate void DelegateLeaveDungeonGate(COrganSpriteDungeonGate aOrganSpriteDungeonGate);

        /// <summary>
        /// 副本门状态改变
        /// </summary>
        /// <param name="aOrganSpriteDungeonGate">副本门实体</param>
        public delegate void DelegateDungeonGateStatusChange(COrganSpriteDungeonGate aOrganSpriteDungeonGate);

        /// <summary>
        /// 发生碰撞：进入副本事件
        /// </summary>
        public static DelegateEnterDungeonGate EventEnterDungeonGate;

        /// <summary>
        /// 发生碰撞：离开副本事件
        /// </summary>
        public static DelegateLeaveDungeonGate EventLeaveDungeonGate;

        /// <summary>
        /// 副本门状态改变
        /// </summary>
        public static DelegateDungeonGateStatusChange EventDungeonGateStatusChange;

        /// <summary>
        /// COrganSpriteDungeonGate
        /// </summary>
        public COrganSpriteDungeonGate(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        /// <summary>
        /// 发消息通知客户端
        /// </summary>
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            // bShouldOprate is not passed on. The null check covers the case where nothing has
            // subscribed.
            if (EventEnterDungeonGate != null)
            {
                EventEnterDungeonGate(this);
            }
        }

        /// <summary>
        /// 发消息通知客户端 是否需要做操作
        /// 物件有使用道具
        /// </summary>
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            EnterItemCollision(bShouldOprate, itemId, type);
        }

        /// <summary>
        /// 发消息通知客户端
        /// </summary>
        protected override void BroadcastLeaveCollision()
        {
            if (EventLeaveDungeonGate != null)
            {
                EventLeaveDungeonGate(this);
            }
        }

        /// <summary>
        /// 执行对象持续触发功能
        /// </summary>
        protected override void WhenTrigger()
        {
            
        }

        /// <summary>
        /// 进入二级状态后，统一在这里加入状态进入后的逻辑,
        /// </summary>
        protected override void AfterLeaveSecondaryStatus(COrganSpriteBase.E_Organ_SecondaryStatus leaveStatus, COrganSpriteBase.E_Organ_SecondaryStatus enterStatus)
        {
            base.AfterLeaveSecondaryStatus(leaveStatus, enterStatus);

            if (EventDungeonGateStatusChange != null)
            {
                EventDungeonGateStatusChange(this);
            }
        }

        /// <summary>
        /// 判断是否需要忽略触发时间限制, 变形金刚才能立马触发副本门
        /// </summary>
        protected override bool IgnoreOperateTime()
        {
            // Stand and any status not listed return false; ToWork, ToStand and Work return true.
            if (ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand)
            {
                return false;
            }

            if (ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.ToWork)
            {
                return true;
            }

            if (ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.ToStand)
            {
                return true;
            }

            if (ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Work)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// OnUpdate
        /// </summary>
        public override void OnUpdate(float fDeltaTime)
        {

        }
    }
}
