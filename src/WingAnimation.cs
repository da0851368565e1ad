/*
 * Plays a clip on the assigned Animation only when it is named "run" or "stand"; other names are
 * ignored.
 */
using UnityEngine;
using RENLABEX.Engine;

public class WingAnimation : MonoBehaviour
{
    public Animation m_ani;

    public void Play(string strClipName)
    {
        if (m_ani == null)
        {
            return;
        }

        if (strClipName == "run" || strClipName == "stand")
        {
            m_ani.Play(strClipName);
        }
    }
}
