/*
 * Animates a progress bar's value between two numbers. Begin returns null for a null bar;
 * otherwise it builds the action with its endpoints and delay and calls Run. Run passes the bar,
 * duration and endpoints to ActionProgressBarValueToLogic.Begin and gives the resulting component
 * to Start.
 */
using UnityEngine;

/// <summary>
/// Runs a progress bar (or scroll bar) from one value to another.
/// </summary>
public class ActionProgressBarValueTo : ActionBase
{
    public ActionProgressBarValueTo(UIProgressBar aBar, float duration, float fFrom, float fTo, float fDelay,
        ActionFinishGameObjectCallBackDelegate objCallBack, ActionEngine.Style eStyle)
    {
        m_aBar = aBar;
        m_fFrom = fFrom;
        m_fTo = fTo;
        // aBar.gameObject is read here, so a null bar throws in the constructor; Begin's null
        // check has to run before construction.
        Init(aBar.gameObject, duration, fDelay, objCallBack, eStyle);
    }

    public override bool Run()
    {
        // Only the bar, duration and endpoints go to the logic, while the delay and callback stay
        // with Init; Run always reports true.
        Start(ActionProgressBarValueToLogic.Begin(m_aBar, m_fDuration, m_fFrom, m_fTo));
        return true;
    }

    /// <summary>
    /// A missing bar starts nothing and gives null.
    /// </summary>
    public static ActionProgressBarValueTo Begin(UIProgressBar aBar, float duration, float fFrom, float fTo, float fDelay = 0f,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        if (aBar == null)
        {
            return null;
        }
        ActionProgressBarValueTo comp = new ActionProgressBarValueTo(aBar, duration, fFrom, fTo, fDelay, objCallBack, eStyle);
        comp.Run();
        return comp;
    }

    private UIProgressBar m_aBar;
    private float m_fFrom;
    private float m_fTo;
}
