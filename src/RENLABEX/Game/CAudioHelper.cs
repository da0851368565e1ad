/*
 * Tracks one audio resource path and its pooled spawned instance, and returns both to
 * ResourceManager when destroyed, except for Background audio, which this helper never releases.
 */
using UnityEngine;
using RENLABEX.Engine;
using LiteCommon;

namespace RENLABEX.Game
{
    public class CAudioHelper
    {
        public string m_strPath;
        public Transform m_trsSpawned;
        public AudioSource m_aAudioSource;
        public CLogicAudioPlay.AudioType m_eType = CLogicAudioPlay.AudioType.None;

        public bool m_bLoaded = false;
        private bool m_bDestroied = false;

        public bool Destroied { get { return m_bDestroied; } }

        public void Destory()
        {
            // Background audio returns before anything happens, so it is neither marked destroyed
            // nor released.
            if (m_eType == CLogicAudioPlay.AudioType.Background)
                return;

            m_bDestroied = true;

            if (m_trsSpawned != null)
            {
                // The pooled transform goes back to the Effect pool before its objects are
                // deactivated. This block expects m_aAudioSource to be set whenever m_trsSpawned
                // is.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect,m_trsSpawned);
                m_trsSpawned.gameObject.SetActive(false);
                m_aAudioSource.gameObject.SetActive(false);
                // Nulling both references makes a repeated call skip the pool release.
                m_trsSpawned = null;
                m_aAudioSource = null;
            }
            ResourceManager.Instance.ReleaseResource(m_strPath);
            m_strPath = null;
        }
    }

}
