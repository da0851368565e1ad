/*
 * Runs timed actions through ActionEngine components on a GameObject. A subclass calls Init to
 * store the target, duration, delay, style and finish callback, then calls Start with the engine
 * it uses. Start copies the style and delay onto that engine, enables it and hooks OnFinish to the
 * engine's onFinished event. OnFinish passes the stored GameObject to the callback once and then
 * drops the callback. The static Stop and IsRunning need no instance and inspect or halt whatever
 * engine components a GameObject carries.
 */
using UnityEngine;

public abstract class ActionBase
{
	public delegate void ActionFinishGameObjectCallBackDelegate( GameObject go );
	public ActionFinishGameObjectCallBackDelegate OnActionFinishWithGameObject;

	public ActionEngine.Style Style
	{
		get { return m_eStyle; }
		set
		{
			// Before Start there is no engine, so only the field changes and Start copies it
			// later; after Start the running engine is updated at once.
			m_eStyle = value;
			if( m_aAction != null )
			{
				m_aAction.style = m_eStyle;
			}
		}
	}

	public ActionEngine Action
	{
		get { return m_aAction; }
	}

	protected GameObject m_aGameObject;

	protected ActionEngine m_aAction;

	protected float m_fDuration;
	protected float m_fDelay;

	protected ActionEngine.Style m_eStyle;

	/// <summary>
	/// Only stores values; nothing reaches an engine until Start, so Init must run first or Start
	/// pushes the fields' default style and a zero delay.
	/// </summary>
	protected void Init( GameObject go, float duration, float fDelay, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once )
	{ 
		m_fDuration = duration;
		m_fDelay = fDelay;
		m_aGameObject = go;
		m_eStyle = eStyle;
		OnActionFinishWithGameObject = objCallBack;
	}

	protected void Start( ActionEngine aAction )
	{
		m_aAction = aAction;
		m_aAction.style = m_eStyle;
		m_aAction.delay = m_fDelay;
		aAction.enabled = true;

		// Without this hook the callback given to Init is never called, because OnFinish is
		// reached only through the engine's onFinished event.
		ActionEventDelegate.Add( m_aAction.onFinished, new ActionEventDelegate.Callback( this.OnFinish ) ); 
	}
    /// <summary>
    /// 停止特效
    /// </summary>
	public static void Stop( GameObject aObj, System.Type iAction = null )
	{
        if (null == aObj)
        {
            return;
        }
		ActionEngine[] aActionEnginList = aObj.GetComponents<ActionEngine>();
		if( aActionEnginList != null )
		{
			int iCount = aActionEnginList.Length;
			for( int i = 0; i < iCount; ++i )
			{
				// With iAction null every engine on the object is stopped; otherwise only engines
				// of that type or a subtype are stopped, the rest keep running.
				if( iAction != null && !iAction.IsInstanceOfType( aActionEnginList[i] ) )
				{
					continue;
				}
				// Clearing onFinished first removes every finish handler, so a stopped action's
				// OnFinish and its Init callback are not reached through that event afterward.
				aActionEnginList[i].onFinished.Clear();
				aActionEnginList[i].enabled = false;
			}
		}

	}

	public static bool IsRunning( GameObject aObj )
	{
        if (null == aObj)
        {
            return false;
        }
		// Only the first ActionEngine component is checked, so an object whose first engine is
		// disabled reads as not running even if a later one is enabled.
		ActionEngine aActionEngin = aObj.GetComponent< ActionEngine >();
		if( aActionEngin != null && aActionEngin.enabled )
		{
			return true;
		}

		return false;
	}

    public abstract bool Run();

    public void OnFinish()
    {
        if (OnActionFinishWithGameObject != null)
        {
            OnActionFinishWithGameObject(m_aGameObject);
            // Cleared after the call so the callback fires at most once, even if onFinished is
            // raised again.
            OnActionFinishWithGameObject = null;
        }
    }
}
