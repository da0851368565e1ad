/*
 * Links an actor to another actor that carries it. The constructor looks up the carrier's model
 * and move components once and keeps them in fields. Update only calls the base update, and
 * GetLevel returns 0.
 */
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 载具组件，让这个actor移动的代价交由载具对象负责
    /// 搭载另一个actor的意思
    /// </summary>
    public class VehicleComponent : ComponentBase
    {
        /// <summary>
        /// 载具对象
        /// </summary>
        private CActor m_aVehicleActor;

        /// <summary>
        /// 载具模型，这个设计还是有点草率，把模型组件的操作集中到这里
        /// </summary>
        private SpriteModelComponent m_aVehicleModel;

        /// <summary>
        /// 载具移动代理
        /// </summary>
        private MoveBaseComponent m_aVehicleMove;

        /// <summary>
        /// 是否锁定载具带动角色的正常移动
        /// </summary>
        private bool m_bVehicleLockMove;


        public VehicleComponent(CActor aActor, CActor aVehicleActor)
            : base(aActor)
        {
            m_aVehicleActor = aVehicleActor;

            // Both lookups use as, so if the carrier has no such component the field is null, and
            // the carrier actor itself must not be null.
            m_aVehicleModel = m_aVehicleActor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
            m_aVehicleMove = m_aVehicleActor.GetComponet(ComponentType.MoveComponent) as MoveBaseComponent;



        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.Vehicle;
        }

        public override void Update(float fDeltaTime)
        {
            //这个地方如果不去调用，component list将会用到协程
            base.Update(fDeltaTime);
        }

        public override int GetLevel()
        {
            return 0;
        }
    }
}
