/*
 * ComponentLevel holds levels -1, 0 and 100, each tagged with a UILEVEL attribute. Base is
 * (int)ComponentType.None, so its value moves if None stops being first. ComponentType numbers
 * component kinds 0 to 8 by declaration order. Each kind after None is tagged with a TYPE
 * attribute naming its component class, some with extra arguments.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 队列类型
    /// </summary>
    public enum ComponentLevel
    {
        [UILEVEL(UILEVEL.LOW)]
        Low = -1,

        [UILEVEL(UILEVEL.BASE)]
        Base = (int)ComponentType.None,

        [UILEVEL(UILEVEL.TOP)]
        Top = 100,
    }
    
    /// <summary>
    /// 组件类型
    /// </summary>
    public enum ComponentType
    {
        //特殊
        None,
        [TYPE(typeof(MoveBaseComponent))]
        MoveComponent,
        [TYPE(typeof(SpriteLODComponent))]
        SpriteLOD,
        [TYPE(typeof(SpriteAnimatorComponent), 2)]
        SpriteAnimator,
        [TYPE(typeof(SpriteModelComponent), 1, ComponentLevel.Base)]
        SpriteModel,
        [TYPE(typeof(VehicleComponent))]
        Vehicle,
        [TYPE(typeof(StateMechComponent))]
        StateMech,
        [TYPE(typeof(MountAppearComponent))]
        MountAppear,
        [TYPE(typeof(PetComponent))]
        PetMoveModel,
        [TYPE(typeof(FollowPetComponent))]
        FollowPetMoveModel,
    }
}
