/*
 * Plays background music with cross-fades, and one-shot or looping sound effects, by loading
 * prefabs through ResourceManager and spawning pooled objects that carry an AudioSource. Music
 * volume is kept in m_fVolume and applied only to background sources, which ignore the listener
 * volume, while effect volume is set globally through AudioListener.volume. Background playback
 * tracks a current helper and a fading-out helper; per-frame TimeCallBack timers scale their
 * volumes, and when a fade-out ends the old source is returned to the pool and the current one
 * fades in. Boss music is reference counted per boss id, and the last stop fades out and later
 * hands music back to the world.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;
using static LiteCommon.PoolFactory;

namespace RENLABEX.Game
{
    public class CLogicAudioPlay : CLogicBase
    {
        /// <summary>
        /// 音频类型
        /// </summary>
        public enum AudioType
        {
            /// <summary>
            /// Values are numbered explicitly: Effect is 0, Background 1, LoopEffect 2, then 3 to
            /// 13. Play only acts on Effect, LoopEffect, None and Background; for any other type it
            /// returns a helper that never loads.
            /// </summary>
            None = -1,
            Effect,             //音效类型     
            Background,         //背景类型    
            LoopEffect,           //短音效循环
            BGM = 3,
            SmartAudio = 4,
            UI = 5,
            AUDIO_3D = 6,
            Voice = 7,
            eAT_Bg = 8,
            OneShot_V = 9,
            NORMAL = 10,
            LOOP = 11,
            AudioTypeSourceTable = 12,
            EAT_Voice = 13,

        }

        /// <summary>
        /// The previous background while it is fading out. While it is set, a newly loaded
        /// background replaces m_aCurAudio directly and no second fade-out is started.
        /// </summary>
        private CAudioHelper m_aFadeOutAudio;
        /// <summary>
        /// The background that is playing or waiting to fade in; null when no music is active.
        /// </summary>
        private CAudioHelper m_aCurAudio;

        /// <summary>
        /// Path of the last requested background. Play ignores a request for the same path, and a
        /// load that finishes after a newer request is dropped by comparing against it; an empty
        /// value lets any path be requested again.
        /// </summary>
        private string m_strBackGroundMusic="";
        /// <summary>
        /// Target music volume; the fade steps multiply it by a 0 to 1 factor every frame, so a
        /// change here also reaches a fade in progress.
        /// </summary>
        private float m_fVolume = 1;
        private bool m_bFade=true;

        private CGameMaster m_aGameMaster;

        /// <summary>
        /// Fade lengths in seconds, used both as the timer duration and as the divisor that turns
        /// the remaining time into a volume factor.
        /// </summary>
        private const float const_nFadeOutTime = 1f;
        private const float const_nFadeInTime = 1f;
        /// <summary>
        /// Handles of the running fade timers. The timer lambdas check them for null, so clearing a
        /// handle makes that fade stop changing the volume.
        /// </summary>
        private TimeCallBack.CCallBackInfo m_fadeOutCallbackInfo;
        private TimeCallBack.CCallBackInfo m_fadeInCallbackInfo;

        /// <summary>
        /// Boss whose music is active (0 for none) and how many PlayBossBGM calls for it are still
        /// unmatched by StopBossBGM.
        /// </summary>
        private int m_nBossId = 0;
        private int m_nBossCount = 0;

        /// <summary>
        /// 是否渐变
        /// </summary>
        public bool Fade
        {
            get
            {
                return m_bFade;
            }

            set
            {
                m_bFade = value;
            }
        }

        /// <summary>
        /// 音量
        /// </summary>
        public float Volume
        {
            get
            {
                return m_fVolume;
            }

            set
            {
                m_fVolume = value;
            }
        }

        /// <summary>
        /// 当前背景AudioHelper，有可能为NULL
        /// </summary>
        public CAudioHelper CurrentAudioHelper
        {
            get
            {
                return m_aCurAudio;
            }
        }

        /// <summary>
        /// Background sources that have been loaded. Play adds to it and StopBGM clears it.
        /// </summary>
        public List<AudioSource> m_ltBackgroundAudioSource = new List<AudioSource>();

        /// <summary>
        /// 音频加载委托
        /// </summary>
        /// <param name="aAudioHelper"></param>
        public delegate void DelegateAudioLoaded(CAudioHelper aAudioHelper);

        public delegate void DelegateFadeOutEnd();

        /// <summary>
        /// A disabled GameMusic setting, or BeIosReviewSvr, gives music a volume of 0.
        /// AudioListener.volume scales every source that does not ignore the listener, so it acts
        /// as the effect volume; background sources set ignoreListenerVolume and are not affected
        /// by it.
        /// </summary>
        public CLogicAudioPlay(CGameMaster aGameMaster)
            : base()
        {
            m_aGameMaster = aGameMaster;
            if (aGameMaster.LogicSetting.AudioConfigSetter.GameMusic.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                m_fVolume = aGameMaster.LogicSetting.AudioConfigSetter.GameMusic.ConfigValue;
            }
            else
            {
                m_fVolume = 0;
            }

            if (aGameMaster.LogicSetting.AudioConfigSetter.SoundEffect.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                AudioListener.volume = aGameMaster.LogicSetting.AudioConfigSetter.SoundEffect.ConfigValue;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }

        /// <summary>
        /// Same rules as the constructor. The volume of a source that is already playing is not set
        /// here: a running fade picks up the new m_fVolume on its next frame, and a track that has
        /// finished fading keeps its old volume until a new track is played.
        /// </summary>
        public void RefreshAudioPlaySetting()
        {
            if (m_aGameMaster.LogicSetting.AudioConfigSetter.GameMusic.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                m_fVolume = m_aGameMaster.LogicSetting.AudioConfigSetter.GameMusic.ConfigValue;
            }
            else
            {
                m_fVolume = 0;
            }

            if (m_aGameMaster.LogicSetting.AudioConfigSetter.SoundEffect.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                AudioListener.volume = m_aGameMaster.LogicSetting.AudioConfigSetter.SoundEffect.ConfigValue;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }

        public override void Create()
        {
            base.Create();
        }

        public override void Release()
        {
            // Runs before base.Release so that pooled music objects and fade timers are freed
            // while this object still exists.
            StopBGMForce();
            base.Release();
        }

        /// <summary>
        /// Returns the spawned object to the Effect pool and drops the resource reference. Clearing
        /// both fields makes a second call a no-op, and a null or never-loaded helper is ignored.
        /// </summary>
        private void DespawnAudio(CAudioHelper aHelper)
        {
            if (aHelper != null && aHelper.m_trsSpawned != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, aHelper.m_trsSpawned);
                ResourceManager.Instance.ReleaseResource(aHelper.m_strPath);
                aHelper.m_aAudioSource = null;
                aHelper.m_trsSpawned = null;
            }
        }

        /// <summary>
        /// 直接停止背景音乐
        /// </summary>
        public void StopBGMForce()
        {
            StopBGM(false);
            // Cancels every timer owned by this object: both fades and the delayed world music
            // restart from StopBossBGM. Effect timers are owned by their helpers and keep running.
            TimeCallBack.StopAllSelf(this);
            if (m_aFadeOutAudio != null)
            {
                // The fade-out helper is freed at once here, because its timer was just cancelled
                // and would never release it.
                DespawnAudio(m_aFadeOutAudio);
                m_aFadeOutAudio = null;
            }
            if (m_aCurAudio != null)
            {
                DespawnAudio(m_aCurAudio);
                m_aCurAudio = null;
            }

            m_fadeOutCallbackInfo = null;
            m_fadeInCallbackInfo = null;
            // Reset so that the next Play for any path, including the same track, loads again.
            m_strBackGroundMusic = "";
        }

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="nMusicId"></param>
        /// <param name="eAudioType"></param>
        /// <returns></returns>
        public CAudioHelper Play(int nMusicId, AudioType eAudioType, DelegateAudioLoaded onAudioLoaded = null)
        {
            SourceData aSourceData = null;
            // Id 0 and ids missing from SourceData give null, not an unloaded helper, so callers
            // must check the result.
            if (nMusicId == 0)
            {
                return null;
            }

            if (AData<SourceData>.Dict.TryGetValue(nMusicId, out aSourceData)&&aSourceData!=null)
            {
                return Play(aSourceData.SourcePath, eAudioType, onAudioLoaded);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="strMusicPath"></param>
        /// <param name="eAudioType"></param>
        public CAudioHelper Play(string strMusicPath, AudioType eAudioType, DelegateAudioLoaded onAudioLoaded = null)
        {
            // The helper is returned at once. Loading is asynchronous, and m_bLoaded,
            // m_aAudioSource and m_trsSpawned are only filled in by the load callback.
            CAudioHelper aAudioHelper = new CAudioHelper();
            aAudioHelper.m_eType = eAudioType;
            aAudioHelper.m_strPath = strMusicPath;

            if (eAudioType == AudioType.Background)
            {
                // A request for the path that is already current does nothing: the returned helper
                // never loads and onAudioLoaded is not called.
                if (m_strBackGroundMusic != strMusicPath)
                {
                    m_strBackGroundMusic = strMusicPath;
                    ResourceManager.DelegateResourceLoaded onResourceLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
                    {
                        if (objResource != null)
                        {
                            if (objResource as GameObject != null)
                            {
                                // Drops a stale load. If another background was requested or music
                                // was stopped while this one loaded, the resource is released
                                // without spawning.
                                if (strResourcePath == m_strBackGroundMusic)
                                {
                                    Transform trsSpawned = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.Effect, Vector3.zero, default(Quaternion), null, null);

                                    AudioSource aAudioSource = trsSpawned.GetComponent<AudioSource>();

                                    if (aAudioSource == null)
                                    {
                                        ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, trsSpawned);
                                        ResourceManager.Instance.ReleaseResource(strMusicPath);
                                        return;
                                    }

                                    // Background tracks always loop, and they ignore the listener
                                    // volume so that the effect setting does not scale the music.
                                    aAudioSource.loop = true;
                                    aAudioSource.playOnAwake = true;

                                    aAudioHelper.m_aAudioSource = aAudioSource;
                                    aAudioHelper.m_aAudioSource.ignoreListenerVolume = true;
                                    aAudioHelper.m_trsSpawned = trsSpawned;
                                    aAudioHelper.m_bLoaded = true;
                                    if (m_bFade)
                                    {
                                        // Starts silent; FadeIn raises the volume later.
                                        aAudioSource.volume = 0f;

                                        // A fade-out is still running, so the new track replaces
                                        // the waiting one. For example, A plays, then B is
                                        // requested: A fades out and B waits at volume 0. If C
                                        // loads before the fade-out ends, B is despawned and C
                                        // becomes current, and the end of the fade-out fades in C.
                                        if (m_aFadeOutAudio != null)
                                        {
                                            if (m_aCurAudio != null)
                                            {
                                                DespawnAudio(m_aCurAudio);
                                                m_aCurAudio = null;
                                            }
                                            m_aCurAudio = aAudioHelper;
                                        }
                                        else
                                        {
                                            if (m_aCurAudio != null)
                                            {
                                                // The old track moves to the fade-out slot. FadeIn
                                                // is started only when FadeOut finishes, so the new
                                                // track stays silent for about one second and then
                                                // rises over one more.
                                                m_aFadeOutAudio = m_aCurAudio;
                                                m_aCurAudio = aAudioHelper;
                                                FadeOut(null);
                                            }
                                            else
                                            {
                                                m_aCurAudio = aAudioHelper;
                                                FadeIn();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without fading, the switch is instant and at full music
                                        // volume. DespawnAudio tolerates a null current helper.
                                        aAudioSource.volume = m_fVolume;
                                        DespawnAudio(m_aCurAudio);
                                        m_aCurAudio = null;
                                        m_aCurAudio = aAudioHelper;
                                    }
                                    if (onAudioLoaded != null)
                                    {
                                        onAudioLoaded(aAudioHelper);
                                    }

                                    if (m_ltBackgroundAudioSource != null && !m_ltBackgroundAudioSource.Contains(aAudioSource))
                                    {
                                        m_ltBackgroundAudioSource.Add(aAudioSource);
                                    }
                                }
                                else
                                {
                                    ResourceManager.Instance.ReleaseResource(strResourcePath);
                                }
                            }
                            else
                            {
                                // A loaded asset that is not a GameObject cannot carry an
                                // AudioSource, so it is unloaded. A null asset leaves the helper
                                // unloaded and nothing is released.
                                ResourceManager.Instance.UnLoadResource(strResourcePath);
                            }
                        }
                    };
                    ResourceManager.Instance.LoadResource(strMusicPath, ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease, onResourceLoaded, null, true, ResourceManager.E_LoadPRI.SceneItem, false);
                }
            }
            else if (eAudioType == AudioType.Effect || eAudioType == AudioType.LoopEffect || eAudioType == AudioType.None)
            {
                // Effects are not de-duplicated: each call loads and spawns its own instance.
                ResourceManager.DelegateResourceLoaded onResourceLoaded = (string strResourcePath, UnityEngine.Object objResource) =>
                {
                    if (objResource != null)
                    {
                        // The helper was destroyed before the load finished, so nothing is spawned
                        // for it.
                        if (aAudioHelper.Destroied)
                        {
                            return;
                        }

                        if (objResource as GameObject != null)
                        {
                            Transform trsSpawned = ResourceManager.Instance.GetPooled(strMusicPath, ResourceManager.E_ResourceTag.Effect, Vector3.zero, default(Quaternion), null, null);

                            AudioSource aAudioSource = trsSpawned.GetComponent<AudioSource>();

                            if (aAudioSource == null)
                            {
                                ResourceManager.Instance.UnLoadResource(strMusicPath);
                                return;
                            }

                            aAudioSource.loop = false;

                            aAudioHelper.m_aAudioSource = aAudioSource;
                            aAudioHelper.m_trsSpawned = trsSpawned;
                            aAudioHelper.m_bLoaded = true;

                            // How the helper's life ends. With an EffectConfig marked
                            // DestroyByTime, OnSoundOver destroys the helper after DestroyTime
                            // seconds through a once-timer owned by the helper. Without an
                            // EffectConfig, a DestroyByTimeBase destroys the helper when its
                            // object is destroyed.
                            EffectConfig effectConfig = trsSpawned.GetComponent<EffectConfig>();
                            if (effectConfig != null)
                            {
                                if (effectConfig.DestroyByTime)
                                {
                                    TimeCallBack.BeginForNormalCallBack(aAudioHelper, effectConfig.DestroyTime, OnSoundOver, TimeCallBack.E_Style.E_Style_Once);
                                }
                            }
                            else
                            {
                                DestroyByTimeBase aDestroyByTime = trsSpawned.GetComponent<DestroyByTimeBase>();
                                if (aDestroyByTime != null)
                                {
                                    aDestroyByTime.EventOnDestory += (GameObject objRoot) => { aAudioHelper.Destory(); };
                                }
                            }

                            // Looping is enabled only after the lifetime has been chosen, so a
                            // LoopEffect with a timed EffectConfig still ends when its timer
                            // fires.
                            if (eAudioType == AudioType.LoopEffect)
                            {
                                aAudioSource.loop = true;
                            }

                            if (onAudioLoaded != null)
                            {
                                onAudioLoaded(aAudioHelper);
                            }
                        }
                        else
                        {
                            ResourceManager.Instance.UnLoadResource(strMusicPath);
                        }
                    }
                };
                ResourceManager.Instance.LoadResource(strMusicPath, ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease, onResourceLoaded, null, true, ResourceManager.E_LoadPRI.SceneItem, false);
            }
            return aAudioHelper;
        }

        /// <summary>
        /// 停止背景音乐
        /// </summary>
        public void StopBGM(bool bFade = true, DelegateFadeOutEnd onFadeOutEnd = null)
        {
            // Does nothing when there is no current background. A fade-out that is already running
            // continues in that case.
            if (m_aCurAudio != null)
            {
                if (bFade)
                {
                    // Any older fade-out is cut off at once, so that only one helper is ever in
                    // the fade-out slot.
                    DespawnAudio(m_aFadeOutAudio);
                    m_aFadeOutAudio = m_aCurAudio;
                    m_aCurAudio = null;

                    // Cleared so that a background load still in flight is treated as stale, and
                    // so that replaying the same track works.
                    m_strBackGroundMusic = "";
                    FadeOut(onFadeOutEnd);
                }
                else
                {
                    // Despawns only if the object is still in the pool's spawned set. The helper
                    // is dropped either way.
                    if(PoolEffect.IsSpawned(m_aCurAudio.m_trsSpawned))
                    {
                        DespawnAudio(m_aCurAudio);
                    }
                    m_aCurAudio = null;
                    m_strBackGroundMusic = "";
                }

                if (m_ltBackgroundAudioSource != null)
                {
                    m_ltBackgroundAudioSource.Clear();
                }
            }
        }

        /// <summary>
        /// Each frame sets volume = m_fVolume × remaining / 1s. For example, with m_fVolume 0.8 and
        /// 0.25s remaining the volume is 0.2. When no time remains, the source and resource are
        /// released, the current track (if any) starts fading in, and then onFadeOutEnd runs.
        /// </summary>
        private void FadeOut(DelegateFadeOutEnd onFadeOutEnd)
        {
            TimeCallBack.DelegateNormalCallBack onTime = (object aObj) => 
            {
                if (m_fadeOutCallbackInfo != null && m_aFadeOutAudio != null)
                {
                    if (m_fadeOutCallbackInfo.fSurplus <= 0)
                    {
                        if (m_aFadeOutAudio.m_trsSpawned != null)
                        {
                            ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, m_aFadeOutAudio.m_trsSpawned);
                            ResourceManager.Instance.ReleaseResource(m_aFadeOutAudio.m_strPath);
                        }
                        m_aFadeOutAudio = null;
                        m_fadeOutCallbackInfo = null;
                        if (m_aCurAudio != null)
                        {
                            FadeIn();
                        }
                        if (onFadeOutEnd != null)
                        {
                            onFadeOutEnd();
                        }
                    }
                    else
                    {
                        m_aFadeOutAudio.m_aAudioSource.volume = m_fVolume * (m_fadeOutCallbackInfo.fSurplus / const_nFadeOutTime);
                    }
                }
            };

            m_fadeOutCallbackInfo = TimeCallBack.BeginForNormalCallBack(this, const_nFadeOutTime, onTime, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        /// <summary>
        /// Each frame sets volume = m_fVolume × (1 − remaining / 1s). For example, 0.8 × (1 − 0.75)
        /// = 0.2. On the last step the volume is set to exactly m_fVolume, so rounding cannot leave
        /// the track slightly quiet.
        /// </summary>
        private void FadeIn()
        {
            TimeCallBack.DelegateNormalCallBack onTime = (object aObj) =>
            {
                if (m_fadeInCallbackInfo != null && m_aCurAudio != null)
                {
                    if (m_fadeInCallbackInfo.fSurplus <= 0)
                    {
                        m_fadeInCallbackInfo = null;
                        m_aCurAudio.m_aAudioSource.volume = m_fVolume;
                    }
                    else
                    {
                        m_aCurAudio.m_aAudioSource.volume = m_fVolume * (1 - m_fadeInCallbackInfo.fSurplus / const_nFadeInTime);
                    }
                }
            };

            m_fadeInCallbackInfo = TimeCallBack.BeginForNormalCallBack(this, const_nFadeInTime, onTime, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        /// <summary>
        /// 播放BOSS背景音乐
        /// </summary>
        /// <param name="nBossId"></param>
        /// <param name="nMusciId"></param>
        public void PlayBossBGM(int nBossId, int nMusciId)
        {
            // A new boss id resets the count and starts its music with fading forced on, and that
            // Fade setting stays on afterwards. Repeat calls for the same id only increment the
            // count: two calls for boss 7 need two StopBossBGM(7) calls before the music stops.
            if (nBossId != m_nBossId)
            {
                m_nBossId = nBossId;
                m_nBossCount = 0;
                Fade = true;
                Play(nMusciId, AudioType.Background);
                
                m_nBossCount++;
            }
            else
            {
                m_nBossCount++;
            }
        }

        public void PlayBossBGM(int nBossId, string strMusciPath)
        {
            // Same counting as the id overload, but the music is given by path.
            if (nBossId != m_nBossId)
            {
                m_nBossId = nBossId;
                m_nBossCount = 0;
                Fade = true;
                Play(strMusciPath, AudioType.Background);

                m_nBossCount++;
            }
            else
            {
                m_nBossCount++;
            }
        }
        /// <summary>
        /// 结束BOSS背景音乐
        /// </summary>
        /// <param name="nBossId"></param>
        public void StopBossBGM(int nBossId)
        {
            // Calls for another boss id are ignored. At zero the id is cleared; if the world is
            // unavailable the method returns, and the boss music keeps playing.
            if (m_nBossId == nBossId)
            {
                m_nBossCount--;
                if (m_nBossCount == 0)
                {
                    m_nBossId = 0;
                    if (m_aGameMaster == null || m_aGameMaster.MoudlePlay == null || m_aGameMaster.MoudlePlay.World == null)
                    {
                        return;
                    }

                    CWorldPlay aWorldPlay = m_aGameMaster.MoudlePlay.World;
                    if (aWorldPlay != null)
                    {
                        // Runs when the fade-out ends. It then waits one more fade length and
                        // restarts the world music only if no boss music has started since and no
                        // background is current.
                        DelegateFadeOutEnd onFadeOutEnd = () =>
                        {
                            TimeCallBack.DelegateNormalCallBack onTime = (object aObj) => 
                            {
                                if (m_nBossCount == 0 && CurrentAudioHelper == null)
                                {
                                    aWorldPlay.PlayBGM();
                                }
                            };

                            TimeCallBack.BeginForNormalCallBack(this, const_nFadeOutTime, onTime, TimeCallBack.E_Style.E_Style_Once);
                        };
                        StopBGM(true, onFadeOutEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback whose object is the helper that the effect timer was registered with.
        /// </summary>
        private void OnSoundOver(object obj)
        {
            CAudioHelper action = obj as CAudioHelper;
            if (action != null)
            {
                action.Destory();
            }
        }
    }
}
