/*
 * Calls the inherited DoMethod when the object is pressed and, while m_bEnableHold is set, repeats
 * the call during a long press. Once the press has been held for more than one second, Update
 * fires once. After that it fires each time more than 0.05 seconds have built up. Releasing clears
 * the pressed, hold and hold-time state. The press listener is attached in OnSpawned, not in
 * Awake.
 */
using UnityEngine;

public class BomberUiPressEvent : BomberUiEventBase
{
    private const float HOLD_PRESS_TIME = 1;
    private const float HOLD_PRESS_INTERVAL = 0.05f;
    public bool m_bEnableHold = true;

    private void OnSpawned()
    {
        m_bPressed = false;
        m_bHoldPressed = false;
        m_fHoldTime = 0;
        UIEventListener tempUiListener = UIEventListener.Get(gameObject);
        tempUiListener.onPress = DoMethod;
    }

    private void DoMethod(GameObject obj, bool bPressed)
    {
        m_bPressed = bPressed;

        if (!bPressed)
        {
            m_bHoldPressed = false;
            m_fHoldTime = 0;
            return;
        }
        DoMethod();//调用调用base类的public/protected方法
    }

    private bool m_bPressed = false;
    private bool m_bHoldPressed = false;
    private float m_fHoldTime = 0;
    private float m_fHoldTimeInterval = 0;
    private void Update()
    {
        if(!m_bEnableHold)
        {
            return;
        }
        if(!m_bPressed)
        {
            return;
        }
        if (m_bHoldPressed)
        {
            m_fHoldTimeInterval += Time.deltaTime;
            if (m_fHoldTimeInterval > HOLD_PRESS_INTERVAL)
            {
                DoMethod();
                m_fHoldTimeInterval = 0;
            }
        }
        else
        {
            m_fHoldTime += Time.deltaTime;
            if (m_fHoldTime > HOLD_PRESS_TIME)
            {
                DoMethod();
                m_bHoldPressed = true;
            }
        }
    }
}
