/*
 * Exposes Play and Stop methods that hand the assigned Clip to SoundManager.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    public class AudioClipPlayer : MonoBehaviour
    {
        public AudioClip Clip;

        void Start()
        {

        }

        public void Play()
        {
            SoundManager.PlayClip(Clip, null, 1f);
        }

        public void Stop()
        {
            SoundManager.StopClip(null);
        }
    }

}
