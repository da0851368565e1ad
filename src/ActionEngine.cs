using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the Action...Logic components: runs a factor from 0 to 1 over 'duration' seconds after
/// 'delay', on the frame loop, and hands it to OnUpdate. A Once action disables itself at the end
/// and fires onFinished; Loop starts again from 0, PingPong runs back and forth.
/// </summary>
public abstract class ActionEngine : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Method
    {
        Linear,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;

    public List<ActionEventDelegate> onFinished = new List<ActionEventDelegate>();

    bool mStarted = false;
    float mStartTime = 0f;
    float mFactor = 0f;

    public float amountPerDelta
    {
        get { return duration > 0f ? 1f / duration : 1000f; }
    }

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    protected virtual void Start()
    {
        Update();
    }

    void Update()
    {
        float fTime = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = fTime + delay;
        }
        if (fTime < mStartTime)
        {
            return;
        }
        mFactor += amountPerDelta * Time.deltaTime;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            // Beyond an end the factor mirrors back and the direction of the next frames turns.
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
                mPingPongBack = !mPingPongBack;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor >= 1f))
        {
            mFactor = 1f;
            Sample(mFactor, true);
            enabled = false;
            ActionEventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mPingPongBack ? 1f - mFactor : mFactor, false);
        }
    }

    bool mPingPongBack = false;

    void OnDisable()
    {
        mStarted = false;
    }

    /// <summary>
    /// Applies the action at a factor (clamped to 0..1).
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public virtual void SetStartToCurrentValue() { }

    public virtual void SetEndToCurrentValue() { }

    /// <summary>
    /// Starts (or restarts) the action of type T on the object, adding the component when missing.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : ActionEngine
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mPingPongBack = false;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.delay = 0f;
        comp.enabled = true;
        return comp;
    }
}
