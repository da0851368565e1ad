/*
 * Passes an NGUI click on this object to the inherited DoMethod, which runs the configured method.
 */
using UnityEngine;

public class BomberUiClickEvent : BomberUiEventBase
{
    private void Awake()
    {
        UIEventListener tempUiListener = UIEventListener.Get(gameObject);
        tempUiListener.onClick = DoMethod;
    }

    private void DoMethod(GameObject obj)
    {
        DoMethod();
    }
}
