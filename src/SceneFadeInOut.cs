using System;
using UnityEngine;

/// <summary>
/// The screen fade between scenes and full-screen windows: FadeOut darkens the screen and then
/// calls back, FadeIn clears it again. The fade runs on TimeCallBack; alpha is 1 when dark.
/// </summary>
public class SceneFadeInOut
{
    const float const_fFadeTime = 0.5f;

    private static SceneFadeInOut ms_Instance = null;

    public static SceneFadeInOut Instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new SceneFadeInOut();
            }
            return ms_Instance;
        }
    }

    private float m_fAlpha = 0f;

    public float alpha
    {
        get { return m_fAlpha; }
    }

    /// <summary>
    /// fDelay: seconds before the fade begins.
    /// </summary>
    public void FadeOut(Action onFinish = null, float fDelay = 0f)
    {
        if (fDelay > 0f)
        {
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, fDelay, (object iTarget) =>
            {
                Fade(m_fAlpha, 1f, onFinish);
            });
            return;
        }
        Fade(m_fAlpha, 1f, onFinish);
    }

    public void FadeIn(Action onFinish = null)
    {
        Fade(m_fAlpha, 0f, onFinish);
    }

    /// <summary>
    /// Stops a running fade and clears the screen at once.
    /// </summary>
    public void Release()
    {
        TimeCallBack.StopAllSelf(this);
        m_fAlpha = 0f;
    }

    void Fade(float fFrom, float fTo, Action onFinish)
    {
        TimeCallBack.StopAllSelf(this);
        TimeCallBack.BeginForFactorCallBack(this, const_fFadeTime, (object iTarget, float fFactor) =>
        {
            m_fAlpha = Mathf.Lerp(fFrom, fTo, fFactor);
        }, (object iTarget) =>
        {
            m_fAlpha = fTo;
            if (onFinish != null)
            {
                onFinish();
            }
        });
    }
}
