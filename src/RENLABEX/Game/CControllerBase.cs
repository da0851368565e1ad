using UnityEngine;

namespace RENLABEX.Game
{
	/// <summary>
	/// 驱动控制器基类 这是一个带骨肉的控制器 可当组件来用
	/// </summary>
	public class CControllerBase
    {
        /// <summary>
        /// 控制器类型集合
        /// </summary>
        public enum E_ControlType
        {
            None,         //none

            DriMove,      //方向移动
            Move,         //目标点移动
            Stop,         //停止移动
            TransPosition,//切换镜头后地图的位置变化后需要立即切换坐标 功能上和ForcePosition一样 目前暂时独立出来
            ForcePosition,//强制切换玩家位置,这个主要是用于单机测试有些地图点到另一张地图上去,
            //策划说让程序GM这个方法从第二个参数可以设置lodLevel,这个也是标记为这个ForcePosition位置
            ShiftMove,		//闪身移动
            ShiftMoveStop,	//闪身移动停止，在靠近技能释放目标时应该调用

            LODLevel,		//强制进入Lod

            UseSkill,		// 释放技能
            UseCarry,       //使用转职技能
            UseRide,        //使用骑乘功能
            LeaveCarry,     //退出转职
            LeaveRide,      //退出骑乘，下骑
            ChangeMap,      //换图了
            FindPath,
            FollowSprite,   //设置通过指定sprite移动。
            StopFollow,     //不在通过指定sprite了。 
            UseOrgan,       //传送门使用
            eClick_NpcFindPath = FindPath,
        }

        /// <summary>
        /// 被控制的CSprite对象
        /// </summary>
        private CActor m_aBeController = null;
        public CActor BeController { get { return m_aBeController; } }

        public CControllerBase(CActor aActor)
        {
            m_aBeController = aActor;
        }

		/// <summary>
		/// The params meaning depends on eControlType and is defined by each subclass, for example
		/// an optional LOD level for ForcePosition.
		/// </summary>
		public virtual void ApplyControl(E_ControlType eControlType, params object[] arrParams) { }

		public virtual void Update(float fDeltaTime) { }

		public virtual void Create() { }

		public virtual void Destroy() { }
	}
}
