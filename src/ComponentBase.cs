/*
 * Base for every actor component. A subclass supplies a level, which CActor uses to order its
 * list, and a type, which CActor uses to look components up, reject duplicates and filter each
 * update pass. The actor passed to the constructor is kept for the component's lifetime, and
 * TickUpdate starts true. The Update, LateUpdate, OnEnable and OnDisable hooks do nothing until
 * overridden.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using static LiteCommon.BLog;
using UnityEngine;

/// <summary>
/// Values count up from 0 in declared order, so inserting a member in the middle shifts the value
/// of every later member.
/// </summary>
public enum ComponentType
{
    PropertyControl = 0,   // 属性控制器
    MoveComponent,         // 移动组件
    StateMech,             // 状态机
    CombatState,           // 战斗状态组件
    Attacker,              // 战斗组件,
    MountAppear,           // 坐骑出现组件
    SpriteModel,           // 显示组件
    SpriteAnimator,        // 动作组件
    SpriteLOD,             // Lod组件
    Vehicle,               // 交通工具组件
    PetMoveModel,          // 宠物移动组件
    FollowPetMoveModel,      // 特殊宠物移动组件
}

public abstract class ComponentBase
{
    /// <summary>
    /// Pass selectors for CActor.Update, where UPDATE_ALL is the default argument.
    /// </summary>
    public const int UPDATE_MOVEMENT = 1;
    public const int UPDATE_OTHER = 2;
    public const int UPDATE_ALL = 0;

    public abstract int GetLevel();
    public abstract RENLABEX.Game.ComponentType GetComponentType();

    private CActor m_aActor;
    private bool m_bUpdate = true;

    public ComponentBase(CActor aActor)
    {
        m_aActor = aActor;
    }

    public CActor Actor
    {
        get
        {
            return m_aActor;
        }
    }

    public bool TickUpdate
    {
        get
        {
            return m_bUpdate;
        }
        set
        {
            m_bUpdate = value;
        }
    }

    public virtual void Update(float fDeltaTime)
    {

    }

	public virtual void LateUpdate()
	{

	}

    public virtual void OnEnable()
    {

    }


    public virtual void OnDisable()
    {

    }
}
