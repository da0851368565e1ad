using RENLABEX.Engine;
using RENLABEX.Game;
using static LiteCommon.BLog;
using UnityEngine;

public abstract class ComponentBase
{
    /// <summary>
    /// These are update-type selectors for CActor.Update. UPDATE_ALL, which is 0, updates every
    /// component.
    /// </summary>
    public const int UPDATE_MOVEMENT = 1;
    public const int UPDATE_OTHER = 2;
    public const int UPDATE_ALL = 0;

    /// <summary>
    /// Components with a higher level are updated first; see CActor.AddComponent.
    /// </summary>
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
