/*
 * Once enabled, fakes a click on the assigned button after m_fTime seconds by sending it OnClick;
 * disabling before then cancels the pending click.
 */
using UnityEngine;

public class UIButtonTimer : MonoBehaviour
{
    [SerializeField]
    public UIButton m_button;
    [SerializeField]
    public float m_fTime;

    private void OnEnable()
    {
        if(m_button != null)
        {
            Invoke("Click", m_fTime);
        }
    }

    private void OnDisable()
    {
        CancelInvoke("Click");
    }

    private void Click()
    {
        if(m_button != null)
        {
            m_button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

    }
}
