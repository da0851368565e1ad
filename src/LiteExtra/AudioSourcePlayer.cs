/*
 * Wraps the required AudioSource on the same object so that Play and PlayDelayed can be called
 * directly. The source is fetched in Start, so calls made before Start do nothing.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    [RequireComponent(typeof(AudioSource))]
    public class AudioSourcePlayer : MonoBehaviour
    {
        private AudioSource m_AudioSource;

        void Start()
        {
            m_AudioSource = GetComponent<AudioSource>();
        }

        public void Play()
        {
            if (m_AudioSource == null)
            {
                return;
            }

            m_AudioSource.Play();
        }

        public void PlayDelayed(float _Delay)
        {
            if (m_AudioSource == null)
            {
                return;
            }

            m_AudioSource.PlayDelayed(_Delay);
        }
    }

}
