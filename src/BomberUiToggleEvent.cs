/*
 * Calls the inherited DoMethod when the UIToggle on this object turns on; turning it off does
 * nothing.
 */
using UnityEngine;

public class BomberUiToggleEvent : BomberUiEventBase
{
    private void Awake()
    {
        UIToggle tempUiToggle = GetComponent<UIToggle>();
        if (tempUiToggle != null)
        {
            EventDelegate.Add(tempUiToggle.onChange, DoMethod);
        }
    }

    private void DoMethod()
    {
        if (UIToggle.current.value)
        {
            base.DoMethod();
        }
    }
}
