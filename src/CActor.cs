/*
 * Holds an actor's components in a list sorted by level, highest first, and ticks them when
 * outside code calls in. Callers choose Update with UPDATE_ALL or UPDATE_OTHER, UpdateMovement for
 * the movement and animation types, and LateUpdate. AddComponent calls OnEnable, and
 * RemoveComponet and Destroy call OnDisable, so a component's hooks run as it enters and leaves
 * the list. Each component type is held at most once, and all three update passes skip any
 * component whose TickUpdate is false.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using static LiteCommon.BLog;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;

public class CActor
{
    /// <summary>
    /// 控制方
    /// </summary>
    public enum E_ControlBy
    {
        None,
        Server,
        Client,
    }

    /// <summary>
    /// Defaults to Server until assigned through ControlBy.
    /// </summary>
    private E_ControlBy m_eControlBy = E_ControlBy.Server;

    public E_ControlBy ControlBy
    {
        get
        {
            return m_eControlBy;
        }
        set
        {
            m_eControlBy = value;
        }
    }

    /// <summary>
    /// Kept in descending GetLevel order, and every pass walks it front to back, so higher-level
    /// components tick first within a pass.
    /// </summary>
    private List<ComponentBase> m_ltComponents = new List<ComponentBase>();

    /// <summary>
    /// Null is ignored. A component whose type is already present is logged as an error and dropped
    /// without OnEnable. Otherwise OnEnable runs first, then the component is placed in front of
    /// the first entry whose level is not higher than its own. Example: levels 5, 3, 1 plus a new 3
    /// give 5, 3 (new), 3, 1; a new 0 is appended at the end.
    /// </summary>
    public void AddComponent(ComponentBase aComponent)
    {
        if (aComponent == null)
        {
            return;
        }

        if (GetComponet(aComponent.GetComponentType()) != null)
        {
            BLog.E("There Are Same Component In This Actor");
            return;
        }
        aComponent.OnEnable();
        int nLevel = aComponent.GetLevel();
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (nLevel >= m_ltComponents[i].GetLevel())
            {
                m_ltComponents.Insert(i, aComponent);
                return;
            }
        }
        m_ltComponents.Add(aComponent);
    }

    /// <summary>
    /// Removes only the first component of the given type and calls its OnDisable before it leaves
    /// the list; an absent type does nothing.
    /// </summary>
    public void RemoveComponet(RENLABEX.Game.ComponentType eType)
    {
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (m_ltComponents[i] != null
                && m_ltComponents[i].GetComponentType() == eType)
            {
                m_ltComponents[i].OnDisable();
                m_ltComponents.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first match or null; AddComponent relies on it to reject a
    /// second component of the same type.
    /// </summary>
    public ComponentBase GetComponet(RENLABEX.Game.ComponentType eType)
    {
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (m_ltComponents[i] != null
                && m_ltComponents[i].GetComponentType() == eType)
            {
                return m_ltComponents[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Ticks only MoveComponent, SpriteAnimator, SpriteLOD, PetMoveModel and FollowPetMoveModel, so
    /// callers can run the movement set and the UPDATE_OTHER set in separate passes.
    /// </summary>
    public void UpdateMovement(float _DeltaTime)
    {
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (m_ltComponents[i] != null&&m_ltComponents[i].TickUpdate)
            {
                if (m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.MoveComponent
                    || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.SpriteAnimator
                    || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.SpriteLOD
                    || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.PetMoveModel
                    || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.FollowPetMoveModel)
                {
                    m_ltComponents[i].Update(_DeltaTime);
                }
            }
        }
    } 


    /// <summary>
    /// UPDATE_ALL, the default, ticks every enabled component. UPDATE_OTHER ticks only MountAppear,
    /// SpriteModel, StateMech and Vehicle. Any other value, including UPDATE_MOVEMENT, ticks
    /// nothing here. PropertyControl, CombatState and Attacker tick only under UPDATE_ALL.
    /// </summary>
    public virtual void Update(float fDeltaTime, int _UpdateType = ComponentBase.UPDATE_ALL)
    {
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (m_ltComponents[i] != null&&m_ltComponents[i].TickUpdate)
            {
                if (_UpdateType == ComponentBase.UPDATE_ALL)
                {
                    m_ltComponents[i].Update(fDeltaTime);
                }
                else if (_UpdateType == ComponentBase.UPDATE_OTHER)
                {
                    if (m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.MountAppear
                        || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.SpriteModel
                        || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.StateMech
                        || m_ltComponents[i].GetComponentType() == RENLABEX.Game.ComponentType.Vehicle)
                    {
                        m_ltComponents[i].Update(fDeltaTime);
                    }
        
                }
            }
        }
    }

	/// <summary>
	/// Runs for every non-null component with TickUpdate set, in level order, whatever its type.
	/// </summary>
	public virtual void LateUpdate()
	{
		for (int i = 0; i < m_ltComponents.Count; ++i)
		{
			if (m_ltComponents[i] != null && m_ltComponents[i].TickUpdate)
			{
				m_ltComponents[i].LateUpdate();
			}
		}
	}

    /// <summary>
    /// Empty in the base class, for subclasses to override.
    /// </summary>
    public virtual void Create()
    {
    }

    /// <summary>
    /// Every non-null component gets OnDisable before the list is emptied, so afterwards the actor
    /// holds no components and AddComponent can refill it.
    /// </summary>
    public virtual void Destroy()
    {
        for (int i = 0; i < m_ltComponents.Count; ++i)
        {
            if (m_ltComponents[i] != null)
            {
                m_ltComponents[i].OnDisable();
            }
        }
        m_ltComponents.Clear();
    }

}
