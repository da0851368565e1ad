/*
 * Wraps the required AudioSource so that it sounds only when Play is called, applying the random
 * Volume and Pitch ranges on each play.
 */
using UnityEngine;

namespace RENLABEX
{
	[RequireComponent(typeof(AudioSource))]
    [DisallowMultipleComponent]
    public class SoundEventLevelClipSource : MonoBehaviour
    {
	    [Header("随机音量")]
		public SoundEventLevelClip.RandomRange Volume;

	    [Header("Pitch值")]
	    public SoundEventLevelClip.RandomRange Pitch;

	    private float m_Volume = 1;
	    private float m_Pitch  = 1;

	    private AudioSource m_AudioSource;

	    void Awake()
	    {
		    m_AudioSource = GetComponent(typeof(AudioSource)) as AudioSource;
		    if (null == m_AudioSource) return;
		    m_Volume              = m_AudioSource.volume;
		    m_Pitch               = m_AudioSource.pitch;
		    m_AudioSource.playOnAwake = false;
		    if (m_AudioSource.isPlaying) {
			    m_AudioSource.Stop();
		    }
	    }

	    public void Play()
	    {
		    if (null == m_AudioSource) return;

		    // A missing range or a drawn value of exactly 0 keeps the AudioSource's current
		    // volume, which may be the one set by an earlier Play rather than the configured one.
		    // Pitch below works the same way.
		    var fVolume = null == Volume ? 0f : Volume.Value;
		    if (fVolume != 0f) {
			    m_AudioSource.volume = fVolume;
		    }

		    var fPitch = null == Pitch ? 0f : Pitch.Value;
		    if (fPitch != 0f) {
			    m_AudioSource.pitch = fPitch;
		    }

		    m_AudioSource.Play();
	    }

	    public void Stop()
	    {
		    if (null == m_AudioSource || !m_AudioSource.isPlaying) return;
		    m_AudioSource.Stop();
	    }
    }
}
