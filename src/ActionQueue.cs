/*
 * Runs a list of actions one after another on a GameObject, optionally cycling through them. Begin
 * enqueues the actions in argument order, sets the style and calls Run, which starts the first
 * one. Each started action is forced to Once style and given OnFinishOne as its finish callback.
 * That callback starts the next action or, when the queue is empty, calls OnFinish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ActionQueue : ActionBase
{
    public ActionQueue(GameObject aObj, ActionFinishGameObjectCallBackDelegate objCallBack = null)
    {
        m_aGameObject = aObj;
        OnActionFinishWithGameObject = objCallBack;
    }
    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
        ExecuteQueue();
        return true;
    }

    private void ExecuteQueue()
    {
        ActionBase comp = m_queueAction.Dequeue();
        if (comp != null)
        {
            comp.Run();
            comp.Style = ActionEngine.Style.Once;
            comp.OnActionFinishWithGameObject = OnFinishOne;
        }
        // In Loop style each started action goes back to the tail, so the count never reaches zero
        // and the queue keeps cycling instead of finishing.
        if (Style == ActionEngine.Style.Loop)
        {
            m_queueAction.Enqueue(comp);
        }
    }

    private void OnFinishOne(GameObject aObj)
    {
        if (m_queueAction.Count <= 0)
        {
            OnFinish();
        }
        else
        {
            ExecuteQueue();
        }
    }

    public static void Begin(GameObject aObj, ActionEngine.Style eStyle, ActionFinishGameObjectCallBackDelegate objCallBack, params ActionBase[] args)
    {
        ActionQueue comp = new ActionQueue(aObj, objCallBack);
        foreach (ActionBase action in args)
        {
            comp.m_queueAction.Enqueue(action);
        }
        comp.m_eStyle = eStyle;
        comp.Run();
    }

    private Queue<ActionBase> m_queueAction = new Queue<ActionBase>();
}
