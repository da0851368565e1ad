/*
 * Plays a cutscene's legacy Animation after a resource preload step, counts play time, and
 * destroys its own GameObject when the time runs out or Stop is called. Play marks the player
 * busy, starts a Preload of PreloadSourceDataIds, and in photo modes points child cameras at a
 * render texture. When preloading ends, PreloadFinish attaches a copy of the player's model if
 * PlayerAttachment is set, then CheckAndPlay activates the object, raises the start event and
 * starts the animation. OnDestroy resumes shared music it paused, detaches cameras and raises the
 * end event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;

using RENLABEX.Engine.Movie;
using RENLABEX.Engine;
using RENLABEX.Data;

[Serializable]
[DisallowMultipleComponent]
[RequireComponent(typeof(Animation))]
public class MoviePlayer : AMoviePlayer
{
    /// <summary>
    /// Source data ids whose resources must load before the animation starts; duplicates are
    /// collapsed and ids absent from SourceData.Dict are skipped.
    /// </summary>
    [HeaderAttribute("预加载列表")]
    [TooltipAttribute("预加载列表")]
    [SerializeField, HideInInspector]
    public int[] PreloadSourceDataIds;

    /// <summary>
    /// Seconds counted in FixedUpdate before the player destroys itself; Time() reports this value.
    /// </summary>
    [HeaderAttribute("播放时长（单位：秒）")]
    [TooltipAttribute("播放时长（单位：秒）")]
    [SerializeField, HideInInspector]
    public float PlayTimeLength = 10f;

    /// <summary>
    /// Name-to-object table searched by FindInScene; the first entry whose name matches wins.
    /// </summary>
    [SerializeField]
    public ObjectPair[] SceneObjects;
    /// <summary>
    /// Prefab table searched by FindInAsset; FireEventSpawnInParent instantiates the match.
    /// </summary>
    [SerializeField]
    public ObjectPair[] AssetObjects;

    /// <summary>
    /// When set, PreloadFinish parents a copy of the player's model here, and that copy's
    /// model-finish event calls CheckAndPlay again.
    /// </summary>
    [SerializeField]
    [HeaderAttribute("角色模型绑定点")]
    [TooltipAttribute("角色模型绑定点")]
    public GameObject PlayerAttachment;

    /// <summary>
    /// Set by Play and never cleared by Stop or the timer, so a second Play call is refused; only
    /// Reset and OnDestroy clear it.
    /// </summary>
    private bool m_bIsPlaying = false;
    public bool IsPlaying { get { return m_bIsPlaying; } }

    /// <summary>
    /// Seconds accumulated in FixedUpdate while playing and not paused; both Pause and PassTime
    /// return it.
    /// </summary>
    private float m_fPlayTimeElapse = 0f;
    /// <summary>
    /// Set once the object is queued for destruction, either by the timer in FixedUpdate or by
    /// Stop, so the preload is released only once.
    /// </summary>
    private bool m_bDestroied = false;
    private Animation m_Animation;

    /// <summary>
    /// Found or created lazily by FireEventPlayMusic; if it is non-null, OnDestroy resumes the
    /// shared SoundManager music.
    /// </summary>
    private AudioSource m_AudioSourceForMusic;

    /// <summary>
    /// Copy of the player's model under PlayerAttachment. It is null when PlayerAttachment is unset
    /// or no copy was returned, and in that case the role events log an error and return.
    /// </summary>
    private RENLABEX.Engine.CSpriteModel m_aPlayerSelfCopy;

    /// <summary>
    /// Without an Animation component the player destroys itself. Otherwise automatic playback is
    /// turned off so nothing runs before Play and the preload finish.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        this.m_Animation = (this.GetComponent(typeof(Animation)) as Animation);
        if (m_Animation == null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        this.m_Animation.playAutomatically = false;
        this.m_Animation.Stop();
    }

    private void OnPlayerSelfCopyModelFinish()
    {
        CheckAndPlay();
    }

    /// <summary>
    /// Uses fixedDeltaTime, so with the default 0.02-second step and a PlayTimeLength of 10, the
    /// object is destroyed after 500 unpaused fixed steps.
    /// </summary>
    private void FixedUpdate()
    {
        if (!m_bIsPlaying || m_bDestroied || m_bPause)
            return;

        m_fPlayTimeElapse += UnityEngine.Time.fixedDeltaTime;

        if (m_fPlayTimeElapse < this.PlayTimeLength)
            return;

        m_bDestroied = true;
        // m_aPreload is assigned by Play, the same call that sets m_bIsPlaying, so it is non-null
        // once the early return above is passed.
        m_aPreload.Release();
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Resumes the shared music only if this player took it over, and clears camera target textures
    /// so the render texture stops being written. The end event runs last, before the playing flag
    /// drops.
    /// </summary>
    private void OnDestroy()
    {
        if (m_AudioSourceForMusic != null)
        {
            if (SoundManager.Instance != null)
            {
                if (SoundManager.Instance.MusicSource != null)
                {
                    SoundManager.Instance.MusicSource.Play();
                }
            }
        }
        if (m_arrCars != null)
        {
            for (int i = 0; i < m_arrCars.Length; i++)
            {
                if (m_arrCars[i] != null)
                {
                    m_arrCars[i].targetTexture = null;
                }
            }
            m_arrCars = null;
        }
        m_dictSpeedBack.Clear();

        this.CallEvtOnEnd();

        m_bIsPlaying = false;
    }

    #region FireEvent

    public virtual void FireEventPlayAudioSource(AudioSource _AudioSource)
    {
        if (_AudioSource == null)
            return;

        SoundManager.Play(_AudioSource);
    }

    public virtual void FireEventPlayAudioClip(AudioClip _AudioClip)
    {
        if (_AudioClip == null)
            return;

        SoundManager.PlayClip(_AudioClip, null);
    }

    /// <summary>
    /// Pauses the shared music, then plays the clip on this player's own source. That source is an
    /// AudioSource on this object if one exists, otherwise a looping one on a new child in the
    /// movie layer.
    /// </summary>
    public virtual void FireEventPlayMusic(AudioClip _AudioClip)
    {
        if (_AudioClip == null)
            return;

        if (SoundManager.Instance != null)
        {
            if (SoundManager.Instance.MusicSource != null)
            {
                SoundManager.Instance.MusicSource.Pause();
            }
        }
        if (m_AudioSourceForMusic == null)
        {
            m_AudioSourceForMusic = (this.GetComponent(typeof(AudioSource)) as AudioSource);
        }
        if (m_AudioSourceForMusic == null)
        {
            GameObject aObjTmp = (GameObject)GameObject.Instantiate(new GameObject("music"));
            Method.SetLayer(aObjTmp.transform, MoviePlayerManager.Instance.LayerMovie);
            aObjTmp.transform.parent = this.MyTranform;
            m_AudioSourceForMusic = (aObjTmp.AddComponent(typeof(AudioSource)) as AudioSource);
            m_AudioSourceForMusic.loop = true;
        }
        if (m_AudioSourceForMusic != null)
        {
            // Stop before swapping the clip so a second call replaces the music that is currently
            // playing.
            m_AudioSourceForMusic.Stop();
            m_AudioSourceForMusic.clip = _AudioClip;
            m_AudioSourceForMusic.Play();
        }
    }

    /// <summary>
    /// Does nothing unless FireEventPlayMusic ran first; otherwise it stops this player's music and
    /// resumes the shared source.
    /// </summary>
    public virtual void FireEventStopMusic()
    {
        if (m_AudioSourceForMusic == null)
            return;

        m_AudioSourceForMusic.Stop();
        if (SoundManager.Instance != null)
        {
            if (SoundManager.Instance.MusicSource != null)
            {
                SoundManager.Instance.MusicSource.Play();
            }
        }
    }

    public virtual void FireEventPlayAudioClipPlayer(AudioClipPlayer _AudioClipPlayer)
    {
        if (_AudioClipPlayer == null)
            return;

        _AudioClipPlayer.Play();
    }

    /// <summary>
    /// Hands this player and the id to MovieEventManager for the
    /// MovieEventPlayAudioClipPlayerBySourceDataId handler, whose OnSpawn plays the AudioClipPlayer
    /// on the spawned object.
    /// </summary>
    public virtual void FireEventPlayAudioClipPlayerBySourceDataId(int _iSourceDataId)
    {
        MovieEventManager.Instance.Call<MovieEventPlayAudioClipPlayerBySourceDataId, AMoviePlayer, int>(this, _iSourceDataId);
    }

    /// <summary>
    /// Same routing for MovieEventPlayMoviePlayerBySourceDataId, whose OnSpawn starts a nested
    /// MoviePlayer in MOVIE mode.
    /// </summary>
    public virtual void FireEventPlayMoviePlayerBySourceDataId(int _iSourceDataId)
    {
        MovieEventManager.Instance.Call<MovieEventPlayMoviePlayerBySourceDataId, AMoviePlayer, int>(this, _iSourceDataId);
    }

    public void FireEventPlayMovieUI(string strParam)
    {
        MoviePlayerManager.Instance.ShowUiInfo(strParam);
    }

    /// <summary>
    /// Requires the model copy made in PreloadFinish; without it, the call logs an error and
    /// returns.
    /// </summary>
    public void FireEventPlayRoleAni(string strAnimatorStateName)
    {
        if (m_aPlayerSelfCopy == null)
        {
            BLog.E(this, "[FireEventPlayRoleAni] m_aPlayerSelfCopy is null !!!");
            return;
        }

        m_aPlayerSelfCopy.AnimatorPlay(strAnimatorStateName, 1.0f);
    }

    /// <summary>
    /// The parameter format is objectName:stateName. For example, "Door:Open" takes the
    /// SceneObjects entry named Door and plays state Open on the first Animator in it or its
    /// children. Any other number of colon-separated parts is rejected with a log.
    /// </summary>
    public void FireEventPlayAnimator(string _Param)
    {
        if (string.IsNullOrEmpty(_Param))
        {
            BLog.E(this, "输入的参数为空");
            return;
        }
        string[] aParams = _Param.Split(new char[] { ':' });
        if (aParams == null || aParams.Length != 2)
        {
            BLog.E(this, "参数不符合要求： [object name]:[state name]");
            return;
        }
        GameObject aObj = this.FindInScene(aParams[0]);
        if (aObj == null)
        {
            BLog.E(this, "无法找到所对应的object：" + aParams[0]);
            return;
        }
        Animator aAnimator = (aObj.GetComponentInChildren(typeof(Animator)) as Animator);
        if (aAnimator == null)
        {
            BLog.E(this, "无法找到所对应的animator：" + aParams[0]);
            return;
        }
        aAnimator.Play(aParams[1]);
    }

    /// <summary>
    /// The parameter format is objectName:parameter:value, and the value is parsed with invariant
    /// culture. For example, "Hero:Speed:1.5" sets Speed to 1.5, while a value that is not a number
    /// makes Convert.ToSingle throw a FormatException.
    /// </summary>
    public void FireEventSetFloat(string _Param)
    {
        if (string.IsNullOrEmpty(_Param))
        {
            BLog.E(this, "输入的参数为空");
            return;
        }
        string[] aParams = _Param.Split(new char[] { ':' });
        if (aParams == null || aParams.Length != 3)
        {
            BLog.E(this, "参数不符合要求： [object name]:[state name]");
            return;
        }
        GameObject aObj = this.FindInScene(aParams[0]);
        if (aObj == null)
        {
            BLog.E(this, "无法找到所对应的object：" + aParams[0]);
            return;
        }
        Animator aAnimator = (aObj.GetComponentInChildren(typeof(Animator)) as Animator);
        if (aAnimator == null)
        {
            BLog.E(this, "无法找到所对应的animator：" + aParams[0]);
            return;
        }
        aAnimator.SetFloat(aParams[1], Convert.ToSingle(aParams[2], System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Expects parameter:value for the model copy. Empty pieces are dropped before counting, so
    /// "Speed::2" still splits into Speed and 2.
    /// </summary>
    public void FireEventRoleSetFloat(string _Para)
    {
        if (this.m_aPlayerSelfCopy == null)
        {
            BLog.E(this, "[FireEventRoleSetFloat] m_aPlayerSelfCopy is null !!!");
            return;
        }

        if (!string.IsNullOrEmpty(_Para))
        {
            string[] arr = _Para.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length != 2)
            {
                BLog.E("FireEventRoleSetFloat paras error!");
                return;
            }

            this.m_aPlayerSelfCopy.AnimatorSetFloat(arr[0], Convert.ToSingle(arr[1], System.Globalization.CultureInfo.InvariantCulture));
        }
        else
        {
            BLog.E("FireEventRoleSetFloat paras error!");
        }
    }

    /// <summary>
    /// The parameter format is assetName:hookName. The AssetObjects match is cloned into the movie
    /// layer and parented to the SceneObjects hook, or to this player when the hook name is not
    /// found. The clone then gets an identity local transform.
    /// </summary>
    public void FireEventSpawnInParent(string _Param)
    {
        if (string.IsNullOrEmpty(_Param))
        {
            BLog.E(this, "输入的参数为空");
            return;
        }
        string[] aParams = _Param.Split(new char[] { ':' });
        if (aParams == null || aParams.Length != 2)
        {
            BLog.E(this, "参数不符合要求： [asset name]:[hook name]");
            return;
        }
        GameObject aAsset = this.FindInAsset(aParams[0]);
        if (aAsset == null)
        {
            BLog.E(this, "无法找到所对应的hook：" + aParams[0]);
            return;
        }
        GameObject aHost = this.FindInScene(aParams[1]);
        GameObject aNew = GameObject.Instantiate(aAsset) as GameObject;
        Transform aNewTran = aNew.transform;
        Method.SetLayer(aNewTran, MoviePlayerManager.Instance.LayerMovie);
        if (aHost == null)
        {
            aNewTran.parent = this.MyTranform;
        }
        else
        {
            aNewTran.parent = aHost.transform;
        }
        aNewTran.localPosition = Vector3.zero;
        aNewTran.localRotation = Quaternion.identity;
        aNewTran.localScale = Vector3.one;
    }

    #endregion
    /// <summary>
    /// Serialized name/object pair for the lookup tables; names are compared with exact,
    /// case-sensitive string equality.
    /// </summary>
    [Serializable]
    public struct ObjectPair
    {
        [SerializeField]
        public string name;
        [SerializeField]
        public GameObject obj;
    }


    /// <summary>
    /// Loads the resource of each distinct known source id at level persistence and calls
    /// OnFinished once, when none remain pending. Each path is recorded so Release can free it.
    /// </summary>
    protected class Preload
    {
        private OnFinished m_OnFinished;

        /// <summary>
        /// Ids still waiting for their load callback; the finish callback fires when this list
        /// empties.
        /// </summary>
        private List<int> m_lNotLoadedIds = new List<int>();
        private List<string> m_ltRs = new List<string>();
        public Preload(int[] _SourceDataIds, OnFinished _OnFinished)
        {
            this.m_OnFinished = _OnFinished;

            // A null id list finishes inside the constructor, so PreloadFinish and the animation
            // start run before Play assigns m_aPreload and sets up cameras.
            if (_SourceDataIds == null)
            {
                if (this.m_OnFinished != null)
                {
                    this.m_OnFinished();
                }
                return;
            }

            // Duplicates are dropped: the ids {5, 5, 7} leave a pending list of {5, 7}.
            for (int i = 0; i < _SourceDataIds.Length; i++)
            {
                if (m_lNotLoadedIds.Contains(_SourceDataIds[i]))
                    continue;

                m_lNotLoadedIds.Add(_SourceDataIds[i]);
            }

            // An empty array also finishes immediately.
            if (_SourceDataIds.Length <= 0)
            {
                if (this.m_OnFinished != null)
                {
                    this.m_OnFinished();
                }
                return;
            }

            // Loops over a snapshot because missing ids are removed from the live list during the
            // loop. nId is declared inside the loop, so each callback removes its own id.
            int[] aPs = m_lNotLoadedIds.ToArray();
            for (int i = 0; i < aPs.Length; i++)
            {
                int nId = aPs[i];
                SourceData aSd;
                // Ids missing from SourceData.Dict are skipped and dropped from the pending list.
                if (!SourceData.Dict.TryGetValue(nId, out aSd))
                {
                    m_lNotLoadedIds.Remove(nId);
                    continue;
                }

                this.m_ltRs.Add(aSd.SourcePath);

                ResourceManager.Instance.LoadResource(aSd.SourcePath, 
                    ResourceManager.E_ResourcePersistType.LEVEL_PERSIST, 
                    delegate (string strPath, UnityEngine.Object obj) {
                        // After the single finish call sets m_OnFinished to null, any later
                        // callbacks do nothing.
                        if (m_OnFinished == null)
                        {
                            return;
                        }

                        m_lNotLoadedIds.Remove(nId);
                        if (m_lNotLoadedIds.Count <= 0)
                        {
                            m_OnFinished();
                            m_OnFinished = null;
                        }
                    });
            }

            // Finishes here when nothing is left pending, for example when every id was missing
            // from SourceData.Dict. The null check prevents a second call if the callbacks already
            // finished.
            if (m_lNotLoadedIds.Count <= 0 && m_OnFinished != null)
            {
                m_OnFinished();
                m_OnFinished = null;
            }
        }

        /// <summary>
        /// Releases every recorded path, including ones still loading, then empties the list so a
        /// repeated Release does nothing.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < m_ltRs.Count; i++)
            {
                ResourceManager.Instance.ReleaseResource(m_ltRs[i]);
            }
            m_ltRs.Clear();
        }
    }
    protected delegate void OnFinished();

    /// <summary>
    /// Sets the flag that CheckAndPlay needs. It then attaches the model copy with zero local
    /// position and rotation, unit scale and the attachment's layer, and subscribes to the copy's
    /// model-finish event.
    /// </summary>
    private void PreloadFinish()
    {
        m_bPreloadFinish = true;

        if (this.PlayerAttachment != null)
        {
            if (MoviePlayerManager.Instance != null)
            {
                m_aPlayerSelfCopy = MoviePlayerManager.Instance.GetPlayerSelfObjCopy();
            }
            if (m_aPlayerSelfCopy != null)
            {
                m_aPlayerSelfCopy.EventOnModelFinish += OnPlayerSelfCopyModelFinish;
                m_aPlayerSelfCopy.ModelTransform.parent = this.PlayerAttachment.transform;
                m_aPlayerSelfCopy.ModelTransform.localPosition = new Vector3(0f, 0f, 0f);
                m_aPlayerSelfCopy.ModelTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
                m_aPlayerSelfCopy.ModelTransform.localScale = Vector3.one;
                m_aPlayerSelfCopy.ChangeLayer(this.PlayerAttachment.layer);
            }
        }

        CheckAndPlay();
    }

    /// <summary>
    /// Called from PreloadFinish and again from the model-finish event, so with a model copy the
    /// start event and Animation.Play can run twice.
    /// </summary>
    private void CheckAndPlay()
    {
        if (m_bPreloadFinish)
        {
            this.gameObject.SetActive(true);
            this.CallEvtOnStart();
            m_Animation.Play();
        }
    }

    /// <summary>
    /// Refused when the player is already playing, destroyed, lacks an Animation, or the animation
    /// is running. Otherwise it returns true whether or not preloading has finished yet.
    /// </summary>
    public override bool Play(E_PlayType eType, RenderTexture rt)
    {
        if (this.m_bIsPlaying || this.m_bDestroied || m_Animation == null || m_Animation.isPlaying)
            return false;

        this.m_bIsPlaying = true;

        m_aPreload = new Preload(this.PreloadSourceDataIds, PreloadFinish);
        // Pause and Resume go through this reference, so they need Play to have run first.
        m_aAnimation = this.GetComponent<Animation>();
        // Both photo modes point every child camera, inactive ones included, at rt, and collect
        // animators and particle systems for Pause and Resume. PHOTO_AND_RT_CACHE also stops the
        // player two frames later through OnPhoto.
        if (eType == E_PlayType.PHOTO_AND_CAMERA || eType == E_PlayType.PHOTO_AND_RT_CACHE)
        {
            m_arrCars = this.GetComponentsInChildren<Camera>(true);
            if (m_arrCars != null)
            {
                for (int i = 0; i < m_arrCars.Length; i++)
                {
                    if (m_arrCars[i] != null)
                    {
                        m_arrCars[i].targetTexture = rt;
                    }
                }
            }
            m_arrAnimators = this.GetComponentsInChildren<Animator>(true);
            m_arrParticle = this.GetComponentsInChildren<ParticleSystem>(true);
            if (eType == E_PlayType.PHOTO_AND_RT_CACHE)
            {
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 2, OnPhoto);
            }
        }
        return true;
    }

    private void OnPhoto(object iTarget)
    {
        this.Stop();
    }

    private bool m_bPause = false;

    private MELRATRADictionary<Animator, float> m_dictSpeedBack = new MELRATRADictionary<Animator, float>();

    private Camera[] m_arrCars = null;
    /// <summary>
    /// Filled only in photo modes, so in MOVIE mode Pause freezes just the Animation state.
    /// </summary>
    private Animator[] m_arrAnimators = null;
    private ParticleSystem[] m_arrParticle = null;
    private Animation m_aAnimation = null;

    private Preload m_aPreload = null;

    /// <summary>
    /// Zeroes the speed of the first AnimationState only. Each collected Animator's speed is saved
    /// in m_dictSpeedBack before being zeroed, and particles pause with their children. The
    /// FixedUpdate timer stops, and the elapsed seconds are returned.
    /// </summary>
    public override float Pause()
    {
        var ie = m_aAnimation.GetEnumerator();
        while (ie.MoveNext())
        {
            AnimationState animationState = ie.Current as AnimationState;
            animationState.speed = 0f;
            break;
        }
        if (m_arrAnimators != null)
        {
            for (int i = 0; i < m_arrAnimators.Length; i++)
            {
                if (m_arrAnimators[i] != null)
                {
                    m_dictSpeedBack[m_arrAnimators[i]] = m_arrAnimators[i].speed;
                    m_arrAnimators[i].speed = 0f;
                }
            }
        }
        if (m_arrParticle != null)
        {
            for (int i = 0; i < m_arrParticle.Length; i++)
            {
                if (m_arrParticle[i] != null)
                {
                    m_arrParticle[i].Pause(true);
                }
            }
        }

        m_bPause = true;
        return m_fPlayTimeElapse;
    }

    /// <summary>
    /// Relies on the speeds saved by Pause. The first AnimationState goes back to speed 1 rather
    /// than a saved value, particles replay, and the saved speeds are cleared.
    /// </summary>
    public override void Resume()
    {
        var ie = m_aAnimation.GetEnumerator();
        while (ie.MoveNext())
        {
            AnimationState animationState = ie.Current as AnimationState;
            animationState.speed = 1f;
            break;
        }
        if (m_arrAnimators != null)
        {
            for (int i = 0; i < m_arrAnimators.Length; i++)
            {
                if (m_arrAnimators[i] != null)
                {
                    m_arrAnimators[i].speed = m_dictSpeedBack[m_arrAnimators[i]];
                }
            }
        }
        if (m_arrParticle != null)
        {
            for (int i = 0; i < m_arrParticle.Length; i++)
            {
                if (m_arrParticle[i] != null)
                {
                    m_arrParticle[i].Play(true);
                }
            }
        }
        m_dictSpeedBack.Clear();
        m_bPause = false;
    }

    public override float Time()
    {
        return this.PlayTimeLength;
    }

    public override float PassTime()
    {
        return this.m_fPlayTimeElapse;
    }

    private bool m_bPreloadFinish = false;

    /// <summary>
    /// Expects Play to have run, since it releases m_aPreload. It returns false if the player was
    /// already destroyed or has no Animation.
    /// </summary>
    public override bool Stop()
    {
        if (this.m_bDestroied || this.m_Animation == null)
            return false;

        this.m_Animation.Stop();
        this.m_bDestroied = true;

        m_aPreload.Release();
        GameObject.Destroy(this.gameObject);
        return true;
    }

    /// <summary>
    /// Stops the animation, clears the playing flag and timer, and destroys every direct child of
    /// this transform. m_bDestroied and m_bPreloadFinish keep their values.
    /// </summary>
    protected void Reset()
    {
        if (this.m_Animation != null)
        {
            m_Animation.Stop();
        }
        this.m_bIsPlaying = false;
        this.m_fPlayTimeElapse = 0f;

        Transform aRoot = this.MyTranform;
        if (aRoot != null)
        {
            for (int i = 0; i < aRoot.childCount; i++)
            {
                Transform aChild = aRoot.GetChild(i);
                if (aChild == null)
                    continue;

                GameObject.Destroy(aChild.gameObject);
            }
        }
    }

    /// <summary>
    /// Linear search that returns the object of the first matching entry, or null when no name
    /// matches.
    /// </summary>
    private GameObject FindInScene(string _Name)
    {
        GameObject ret = null;
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            if (SceneObjects[i].name != _Name)
                continue;

            ret = SceneObjects[i].obj;
            break;
        }
        return ret;
    }

    private GameObject FindInAsset(string _Name)
    {
        GameObject ret = null;
        for (int i = 0; i < AssetObjects.Length; i++)
        {
            if (AssetObjects[i].name != _Name)
                continue;

            ret = AssetObjects[i].obj;
            break;
        }
        return ret;
    }
}
