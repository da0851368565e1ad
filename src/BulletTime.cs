/*
 * Varies the global time scale over a stretch of real time by following an AnimationCurve. Play
 * sets up the curve and duration, and Update samples the curve each frame. Elapsed time comes from
 * realtimeSinceStartup, so the slow-down it causes does not slow its own clock. AddLock decides
 * whether the effect ends at normal speed or holds the curve's last value.
 */
using UnityEngine;

public class BulletTime : MonoBehaviour
{
    private AnimationCurve m_aCurve;
    private float m_fTime;
    private bool m_bResetKey;

    private bool m_bPlaing;
    private float m_fStart;

    // Use this for initialization
    void Start()
    {
    }

    public void AddLock(bool Key)
    {
        m_bResetKey = Key;
    }

    public void Play(string strPara)
    {
        // The expected format is comma-separated numbers in groups of four per key (time, value,
        // in tangent, out tangent), then '|' and the duration, all read with invariant culture.
        // For example, "0,0.2,0,0,1,1,0,0|2" gives keys (0,0.2) and (1,1) played over 2 seconds.
        string[] Para = strPara.Split('|');
        if (Para.Length != 2)
            return;

        string[] strKey = Para[0].Split(',');
        System.Collections.Generic.List<Keyframe> keyList = new System.Collections.Generic.List<Keyframe>();
        for (int i = 0; i < strKey.Length; i += 4)
            keyList.Add( new Keyframe(System.Convert.ToSingle(strKey[i], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToSingle(strKey[i + 1], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToSingle(strKey[i + 2], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToSingle(strKey[i + 3], System.Globalization.CultureInfo.InvariantCulture)));

        AnimationCurve aCurve = new AnimationCurve(keyList.ToArray());
        Play(aCurve,System.Convert.ToSingle(Para[1], System.Globalization.CultureInfo.InvariantCulture));
    }

    public void Play(AnimationCurve aCurve,float fTime)
    {
        m_aCurve = aCurve;
        if (null != m_aCurve && fTime != 0.0f)
        {
            m_bPlaing = true;
            m_fStart = Time.realtimeSinceStartup;
            m_fTime = fTime;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!m_bPlaing)
            return;
        float fT = Time.realtimeSinceStartup - m_fStart;
        // While the lock is set, playback does not end: past the duration the scale is set to the
        // curve's value at 1 on every frame.
        if (m_bResetKey)
        {
            if (fT >= m_fTime)
            {
                Time.timeScale = m_aCurve.Evaluate(1.0f);
                return;
            }
        }
        else
        {
            if (fT >= m_fTime)
            {
                Time.timeScale = 1.0f;
                m_bPlaing = false;
                return;
            }
        }
        // Example: 0.5 seconds into a 2 second play, the curve is sampled at 0.25.
        Time.timeScale = m_aCurve.Evaluate(fT / m_fTime); 
    }
}
