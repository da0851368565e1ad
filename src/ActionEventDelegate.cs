using System.Collections.Generic;

/// <summary>
/// A callback held in an ActionEngine's onFinished list.
/// </summary>
public class ActionEventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public ActionEventDelegate(Callback aCallback)
    {
        mCallback = aCallback;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
    }

    public static void Add(List<ActionEventDelegate> list, Callback aCallback)
    {
        if (list == null || aCallback == null)
        {
            return;
        }
        list.Add(new ActionEventDelegate(aCallback));
    }

    /// <summary>
    /// Runs every callback of the list; the list may change while it runs.
    /// </summary>
    public static void Execute(List<ActionEventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        ActionEventDelegate[] arr = list.ToArray();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].Execute();
        }
    }
}
