/*
 * Plays a Cinema Director cutscene as an AMoviePlayer, holding playback back until everything it
 * needs has loaded. Play collects resource ids, starts a Preload, and for render or photo modes
 * points the child cameras at a RenderTexture. When Preload calls back, PreloadFinish attaches
 * copies of the player model to the configured attachment points and starts each sprite loader.
 * Every completion callback then goes to CheckAndPlay, which starts the cutscene only once the
 * preload, all sprite loaders and the actor's model and animation loads are done. Playback ends
 * through the cutscene's finished event or through Stop, and either path releases the preloaded
 * resources and destroys the GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Engine.Movie;
using RENLABEX.Engine;
using LiteExtra;

using CinemaDirector;
using CinemaDirector.Helpers;
using RENLABEX.Game;

/// <summary>
/// Only one of these may sit on a GameObject. The base start event fires from the cutscene's
/// init-finished event and the base end event from OnDestroy, so each fires once for each playback
/// that reaches it.
/// </summary>
[Serializable]
[DisallowMultipleComponent]
// 由于MoviePlayer(相当于MovieManager)和MoviePlayerReal(相当于Movie)功能的微妙不同，
// 导致这里要重新实现播放
public class MovieCutscenePlayer : AMoviePlayer
{
    /// <summary>
    /// Required: Awake destroys the GameObject when this is unset, and Play and Stop return false
    /// without it.
    /// </summary>
    public Cutscene cutscene;

    // 这里让出来，是为了好配置
    [SerializeField]
    [Header("预加载列表")]
    [Tooltip("预加载列表")]
    [HideInInspector]
    public int[] PreloadSourceDataIds;

    [System.Serializable]
    public struct ObjectPair
    {
        [SerializeField]
        public string name;
        [SerializeField]
        public GameObject obj;
    }

    /// <summary>
    /// Shown only when the game language is Vietnamese; Awake sets this once.
    /// </summary>
    [SerializeField]
    [Header("越南18禁logo")]
    private GameObject m_uiVieLogo;

    /// <summary>
    /// Returned by Time as the total length; it is not read from the cutscene itself.
    /// </summary>
    [SerializeField]
    [Header("播放时长（单位：秒）")]
    [Tooltip("播放时长（单位：秒）")]
    [HideInInspector]
    public float PlayTimeLength = 10;

    /// <summary>
    /// Picks which of the two model-loading paths PreloadFinish takes and which readiness test
    /// CheckAndPlay applies.
    /// </summary>
    [SerializeField]
    [Header("主角类型")]
    public Cutscene.CutsceneActorType mActorType;

    [SerializeField]
    [Header("角色模型绑定点")]
    [Tooltip("单独自己角色模型绑定点")]
    public GameObject PlayerAttachment;

    [Tooltip("结婚主动方绑定点")]
    public GameObject WeddingMainAttchment;

    [Tooltip("结婚被动方绑定点")]
    public GameObject WeddingViceAttchment;

    /// <summary>
    /// Each non-null loader also adds its SourceDataId to the preload list in Play and must raise
    /// OnLoadedEvt once before the cutscene can start.
    /// </summary>
    [Header("动态模型加载挂点")]
    [Tooltip("动态模型加载挂点")]
    public MovieSpriteLoaderBase[] spriteLoaders;

    private bool m_bIsPlaying = false;
    private float m_fPlayTimeElapse = 0.0f;     // 已经播放的时间
    /// <summary>
    /// Set by Stop and by the natural finish, so any later Play or Stop returns false.
    /// </summary>
    private bool m_bDestroied = false;          // 已经销毁?

    // 暂存游戏音乐
    private AudioSource m_AudioSourceForMusic;

    // 剧情播放 主角部分
    private CSpriteModel m_aPlayerSelfCopy = null;
    // 结婚剧情播放 主角部分
    private CSpriteModel m_aPlayerWeddingMainCopy = null;
    private CSpriteModel m_aPlayerWeddingViceCopy = null;
    /// <summary>
    /// Counts loads already finished out of 2: each pending load subtracts one in PreloadFinish and
    /// its callback adds it back, so the value is 2 again once both wedding models are ready.
    /// </summary>
    private int m_nWeddingModelLoadingNum = 2;  // 结婚加载模型次数
    private int m_nWeddingAnimLoadingNum = 2;   // 结婚加载动作次数

    // 通用的加载控制检查部分
    private bool m_bPreloadFinish = false;
    /// <summary>
    /// True means loaded; PreloadFinish sets it false only while the model is still pending.
    /// </summary>
    private bool m_bLoadingSelfModel = false;   // 加载模型完毕
    private bool m_bLoadingSelfAnim = false;    // 加载动作完毕
    private int spriteLoaderNum = 0;            // 当前场景目标的已经加载数
    private int spriteLoaderMax = 0;            // 当前场景目标的总加载量
    private float cacheTimeScale;               //保存播放前的时间缩放比例
    /// <summary>
    /// Child cameras redirected to the RenderTexture in Play; OnDestroy clears their targets again.
    /// </summary>
    Camera[] m_arrCars = null;
    /// <summary>
    /// Created in Play, so a non-null value shows that Play has run; Stop and OnCutsceneFinished
    /// release it.
    /// </summary>
    private Preload m_aPreload;
    private bool m_bPause;

    /// <summary>
    /// 当前是否处于播放中
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            return m_bIsPlaying;
        }
    }

    public override void Awake()
    {
        base.Awake();

        if (cutscene == null)
        {
            Destroy(gameObject);
            return;
        }

        // Runs before the cutscene reference is used, after the early return for a missing
        // cutscene.
        CommonDesigner.SetObjectVisable(m_uiVieLogo, CGameMaster.Instance.CurLanguage == E_Language.LANGUAGE_VIE);

        // 播放完毕事件
        cutscene.CutsceneFinished += OnCutsceneFinished;
    }

    /// <summary>
    /// 播放完毕触发的回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnCutsceneFinished(object sender, CutsceneEventArgs e)
    {
        // Sets the time scale to 1 rather than the value cached in Play, which only Stop restores.
        UnityEngine.Time.timeScale = 1; //剧情完成之后把时间比例再调回1。
        if (m_aPreload != null)
        {
            m_aPreload.Release();
        }

        // Blocks any later Play or Stop before the deferred Destroy takes effect.
        m_bDestroied = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// 初始化准备完毕事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnCutsceneInitFinished(object sender, CutsceneEventArgs e)
    {
        // Removes itself so the start event fires once per subscription made in CheckAndPlay.
        cutscene.CutsceneInitFinished -= OnCutsceneInitFinished;
        CallEvtOnStart();
    }

    /// <summary>
    /// 预加载完毕
    /// </summary>
    private void PreloadFinish()
    {
        m_bPreloadFinish = true;

        // Sets both flags true first and clears each one only when that part is still loading. If
        // the attachment point or the manager is missing, both stay true and playback goes ahead
        // with no player model.
        if (mActorType == Cutscene.CutsceneActorType.SelfActor)
        {
            m_bLoadingSelfModel = true;
            m_bLoadingSelfAnim = true;

            // 加载创建主角
            if (PlayerAttachment != null && MoviePlayerManager.Instance != null)
            {
                m_aPlayerSelfCopy = MoviePlayerManager.Instance.GetPlayerSelfObjCopy();
                if (m_aPlayerSelfCopy != null)
                {
                    // Subscribes only to loads that are still pending; the handler unsubscribes
                    // itself and rechecks readiness.
                    if (false == m_aPlayerSelfCopy.HaveBody)
                    {
                        m_bLoadingSelfModel = false;
                        m_aPlayerSelfCopy.EventOnModelFinish += OnPlayerSelfCopyModelFinish;
                    }
                    if (m_aPlayerSelfCopy.RevertControllerInit == false)
                    {
                        m_bLoadingSelfAnim = false;
                        m_aPlayerSelfCopy.EventOnAnimFinish += OnPlayerSelfCopyAnimFinish;
                    }

                    // Places the copy exactly on the attachment point, with zero local offset and
                    // rotation and unit scale, and moves it to the attachment's layer so the
                    // cutscene cameras render it.
                    m_aPlayerSelfCopy.ModelTransform.parent = PlayerAttachment.transform;
                    m_aPlayerSelfCopy.ModelTransform.localPosition = new Vector3(0, 0, 0);
                    m_aPlayerSelfCopy.ModelTransform.localEulerAngles = new Vector3(0, 0, 0);
                    m_aPlayerSelfCopy.ModelTransform.localScale = Vector3.one;
                    m_aPlayerSelfCopy.ChangeLayer(PlayerAttachment.layer);
                }
            }
        }
        else if (mActorType == Cutscene.CutsceneActorType.WeddingActor)
        {
            // Resets both counters to 2 before decrementing, so an earlier playback cannot leave
            // them short.
            m_nWeddingModelLoadingNum = 2;
            m_nWeddingAnimLoadingNum = 2;

            // 加载创建主角
            if (WeddingMainAttchment != null && WeddingViceAttchment != null && MoviePlayerManager.Instance != null)
            {
                // 男性 剧情主动方
                m_aPlayerWeddingMainCopy = MoviePlayerManager.Instance.GetPlayerSelfObjCopy();
                // Both wedding models come from the same GetPlayerSelfObjCopy call; a null result
                // leaves its counters untouched, so a missing copy does not block playback.
                if (m_aPlayerWeddingMainCopy != null)
                {
                    if (false == m_aPlayerWeddingMainCopy.HaveBody)
                    {
                        m_nWeddingModelLoadingNum--;
                        m_aPlayerWeddingMainCopy.EventOnModelFinish += OnWeddingMainPlayerCopyModelFinish;
                    }
                    if (m_aPlayerWeddingMainCopy.RevertControllerInit == false)
                    {
                        m_nWeddingAnimLoadingNum--;
                        m_aPlayerWeddingMainCopy.EventOnAnimFinish += OnWeddingMainPlayerCopyAnimFinish;
                    }

                    m_aPlayerWeddingMainCopy.ModelTransform.parent = WeddingMainAttchment.transform;
                    m_aPlayerWeddingMainCopy.ModelTransform.localPosition = new Vector3(0, 0, 0);
                    m_aPlayerWeddingMainCopy.ModelTransform.localEulerAngles = new Vector3(0, 0, 0);
                    m_aPlayerWeddingMainCopy.ModelTransform.localScale = Vector3.one;
                    m_aPlayerWeddingMainCopy.ChangeLayer(WeddingMainAttchment.layer);
                }

                // 女性 剧情被动方
                m_aPlayerWeddingViceCopy = MoviePlayerManager.Instance.GetPlayerSelfObjCopy();
                if (m_aPlayerWeddingViceCopy != null)
                {
                    if (false == m_aPlayerWeddingViceCopy.HaveBody)
                    {
                        m_nWeddingModelLoadingNum--;
                        m_aPlayerWeddingViceCopy.EventOnModelFinish += OnWeddingVicePlayerCopyModelFinish;
                    }
                    if (m_aPlayerWeddingViceCopy.RevertControllerInit == false)
                    {
                        m_nWeddingAnimLoadingNum--;
                        m_aPlayerWeddingViceCopy.EventOnAnimFinish += OnWeddingVicePlayerCopyAnimFinish;
                    }

                    m_aPlayerWeddingViceCopy.ModelTransform.parent = WeddingViceAttchment.transform;
                    m_aPlayerWeddingViceCopy.ModelTransform.localPosition = new Vector3(0, 0, 0);
                    m_aPlayerWeddingViceCopy.ModelTransform.localEulerAngles = new Vector3(0, 0, 0);
                    m_aPlayerWeddingViceCopy.ModelTransform.localScale = Vector3.one;
                    m_aPlayerWeddingViceCopy.ChangeLayer(WeddingViceAttchment.layer);
                }
            }
        }

        // Null entries count as loaded at once. For example, with three loaders and one of them
        // null, the count starts at 1 and two OnLoadedEvt callbacks bring it to spriteLoaderMax of
        // 3.
        spriteLoaderNum = 0;
        // When spriteLoaders holds a non-null entry, CheckAndPlay is only called from the loader callbacks.
        spriteLoaderMax = spriteLoaders.Length;
        bool bHasLoader = false;
        for (int i = 0; i < spriteLoaders.Length; ++i)
        {
            if (spriteLoaders[i] != null)
            {
                bHasLoader = true;
                // A loader that raises its event during Load runs this handler before the loop
                // moves on.
                spriteLoaders[i].OnLoadedEvt += () =>
                {
                    spriteLoaderNum++;

                    CheckAndPlay();
                };
                spriteLoaders[i].Load();
            }
            else
            {
                spriteLoaderNum++;
            }
        }

        // With no real loaders no callback will ever come, so readiness is checked here directly.
        if (!bHasLoader)
        {
            CheckAndPlay();
        }
    }

    /// <summary>
    /// 检查播放
    /// </summary>
    private void CheckAndPlay()
    {
        // Called after each load completes. Only the call that sees every condition met starts
        // playback; earlier calls do nothing.
        if (m_bPreloadFinish && spriteLoaderNum == spriteLoaderMax)
        {
            // For any actor type other than these two, neither branch holds and the cutscene is
            // not started here.
            if ((mActorType == Cutscene.CutsceneActorType.SelfActor && m_bLoadingSelfModel && m_bLoadingSelfAnim) ||
                (mActorType == Cutscene.CutsceneActorType.WeddingActor && m_nWeddingModelLoadingNum >= 2 && m_nWeddingAnimLoadingNum >= 2))
            {
                // 开始播放
                gameObject.SetActive(true);
                cutscene.CutsceneInitFinished += OnCutsceneInitFinished;
                cutscene.Play();
            }
        }
    }

    /// <summary>
    /// 自身角色模型完毕
    /// </summary>
    private void OnPlayerSelfCopyModelFinish()
    {
        m_aPlayerSelfCopy.EventOnModelFinish -= OnPlayerSelfCopyModelFinish;
        m_bLoadingSelfModel = true;
        CheckAndPlay();
    }

    /// <summary>
    /// 自身角色动作加载完毕
    /// </summary>
    private void OnPlayerSelfCopyAnimFinish()
    {
        m_aPlayerSelfCopy.EventOnAnimFinish -= OnPlayerSelfCopyAnimFinish;
        m_bLoadingSelfAnim = true;
        CheckAndPlay();
    }

    /// <summary>
    /// 男性 被动方 模型加载完成 结婚
    /// </summary>
    private void OnWeddingMainPlayerCopyModelFinish()
    {
        m_aPlayerWeddingMainCopy.EventOnModelFinish -= OnWeddingMainPlayerCopyModelFinish;
        // Adds back the one taken off in PreloadFinish for this pending load.
        m_nWeddingModelLoadingNum++;
        CheckAndPlay();
    }

    /// <summary>
    /// 女性 主动方 模型加载完成 结婚
    /// </summary>
    private void OnWeddingVicePlayerCopyModelFinish()
    {
        m_aPlayerWeddingViceCopy.EventOnModelFinish -= OnWeddingVicePlayerCopyModelFinish;
        m_nWeddingModelLoadingNum++;
        CheckAndPlay();
    }

    /// <summary>
    /// 男性 被动方 动作加载完成 结婚
    /// </summary>
    private void OnWeddingMainPlayerCopyAnimFinish()
    {
        m_aPlayerWeddingMainCopy.EventOnAnimFinish -= OnWeddingMainPlayerCopyAnimFinish;
        m_nWeddingAnimLoadingNum++;
        CheckAndPlay();
    }

    /// <summary>
    /// 女性 主动方 动作加载完成 结婚
    /// </summary>
    private void OnWeddingVicePlayerCopyAnimFinish()
    {
        m_aPlayerWeddingViceCopy.EventOnAnimFinish -= OnWeddingVicePlayerCopyAnimFinish;
        m_nWeddingAnimLoadingNum++;
        CheckAndPlay();
    }

    private void OnDestroy()
    {
        // Game music resumes only if m_AudioSourceForMusic has been set.
        if (m_AudioSourceForMusic != null && SoundManager.Instance != null && SoundManager.Instance.MusicSource != null)
        {
            SoundManager.Instance.MusicSource.Play();
        }

        // Detaches the RenderTexture given to Play so these cameras stop drawing into it once this
        // player is gone.
        if (m_arrCars != null)
        {
            for (int i = 0; i < m_arrCars.Length; ++i)
            {
                if (m_arrCars[i] != null)
                {
                    m_arrCars[i].targetTexture = null;
                }
            }

            m_arrCars = null;
        }
        // Raises the base end event on every destruction, whether playback finished, was stopped
        // or never started.
        CallEvtOnEnd();
        m_bIsPlaying = false;
        if (cutscene != null)
        {
            cutscene.CutsceneInitFinished -= OnCutsceneInitFinished;
        }
    }

    public override bool Play(E_PlayType eType, RenderTexture rt)
    {
        // Refuses a second playback, playback after Stop or a natural finish, and playback while
        // the cutscene is already playing.
        if (m_bIsPlaying || m_bDestroied || cutscene == null || cutscene.State == Cutscene.CutsceneState.Playing)
        {
            return false;
        }
        m_bIsPlaying = true;

        // 预加载需要的资源
        int[] allResIds = new int[PreloadSourceDataIds.Length + spriteLoaders.Length];
        for (int i = 0; i < PreloadSourceDataIds.Length; i++)
        {
            allResIds[i] = PreloadSourceDataIds[i];
        }

        for (int i = PreloadSourceDataIds.Length; i < allResIds.Length; ++i)
        {
            // A null loader leaves its slot at the default 0, which Preload looks up like any
            // other id.
            if (spriteLoaders[i - PreloadSourceDataIds.Length] != null)
            {
                allResIds[i] = spriteLoaders[i - PreloadSourceDataIds.Length].SourceDataId;
            }
        }

        // Preload may call PreloadFinish inside this constructor when nothing is left to load, so
        // the cutscene can start before the time scale is cached and before the cameras below are
        // redirected.
        m_aPreload = new Preload(allResIds, PreloadFinish);

        cacheTimeScale = UnityEngine.Time.timeScale;

        if (eType == E_PlayType.E_Type_Render || eType == E_PlayType.E_Type_Photo)
        {
            // Includes inactive children, since the GameObject may still be inactive until
            // CheckAndPlay activates it.
            m_arrCars = GetComponentsInChildren<Camera>(true);
            if (m_arrCars != null)
            {
                for (int i = 0; i < m_arrCars.Length; ++i)
                {
                    if (m_arrCars[i] != null)
                    {
                        m_arrCars[i].targetTexture = rt;
                    }
                }
            }

            if (eType == E_PlayType.E_Type_Photo)
            {
                // A photo only needs a couple of rendered frames, so playback is stopped two
                // frames later through OnPhoto.
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 2, OnPhoto);
            }
        }

        return true;
    }

    /// <summary>
    /// 摄影播放
    /// </summary>
    private void OnPhoto(object iTarget)
    {
        Stop();
    }
    
    /// <summary>
    /// Pauses the cutscene and returns the stored elapsed time.
    /// </summary>
    public override float Pause()
    {
        cutscene.Pause();
        m_bPause = true;
        return m_fPlayTimeElapse;
    }

    public override void Resume()
    {
        // Resuming goes through cutscene.Play.
        cutscene.Play();
        m_bPause = false;
    }

    public override float Time()
    {
        return PlayTimeLength;
    }

    public override float PassTime()
    {
        return m_fPlayTimeElapse;
    }

    protected delegate void OnFinished();

    /// <summary>
    /// 预加载器
    /// </summary>
    protected class Preload
    {
        /// <summary>
        /// Set to null once it has been called, so later load callbacks do nothing and the finish
        /// runs at most once.
        /// </summary>
        private OnFinished m_OnFinished;
        /// <summary>
        /// Unique ids still waiting for their load; finishing happens when this list becomes empty.
        /// </summary>
        private List<int> m_lNotLoadedIds = new List<int>();
        /// <summary>
        /// Paths of every load that was requested, kept so that Release can free each of them.
        /// </summary>
        private List<string> m_ltRs = new List<string>();
        public Preload(int[] _SourceDataIds, OnFinished _OnFinished)
        {
            m_OnFinished = _OnFinished;
            if (_SourceDataIds == null)
            {
                if (m_OnFinished != null)
                {
                    m_OnFinished();
                }

                return;
            }

            // Removes duplicates: ids {5, 5, 7} leave [5, 7], so each resource is requested once.
            for (int i = 0; i < _SourceDataIds.Length; i++)
            {
                if (m_lNotLoadedIds.Contains(_SourceDataIds[i]))
                {
                    continue;
                }

                m_lNotLoadedIds.Add(_SourceDataIds[i]);
            }

            // An empty array finishes at once, because no load callback would ever arrive.
            if (_SourceDataIds.Length <= 0)
            {
                if (m_OnFinished != null)
                {
                    m_OnFinished();
                }

                return;
            }

            // Iterates over a copy because entries are removed from the list inside the loop and
            // in the load callbacks.
            int[] aIds = m_lNotLoadedIds.ToArray();
            for (int i = 0; i < aIds.Length; i++)
            {
                int nId = aIds[i];

                SourceData type;
                // Ids missing from SourceData.Dict are dropped instead of loaded, so they never
                // hold back the finish.
                if (!SourceData.Dict.TryGetValue(nId, out type))
                {
                    m_lNotLoadedIds.Remove(nId);
                    continue;
                }

                m_ltRs.Add(type.SourcePath);
                ResourceManager.Instance.LoadResource(
                    type.SourcePath,
                    ResourceManager.E_ResourcePersistType.Temporary,
                    (strPath, obj) =>
                    {
                        if (m_OnFinished == null)
                        {
                            return;
                        }

                        // Captures this iteration's nId, so each callback removes only its own id.
                        m_lNotLoadedIds.Remove(nId);
                        if (m_lNotLoadedIds.Count <= 0)
                        {
                            m_OnFinished();
                            m_OnFinished = null;
                        }
                    }
                    );
            }

            // Covers every id being dropped from the dictionary, or every load completing during
            // its LoadResource call. For example, with [A, B], where A loads at once and B is not
            // in the dictionary, A's callback leaves B pending, B is then dropped, and the finish
            // is called here.
            if (m_lNotLoadedIds.Count <= 0 && m_OnFinished != null)
            {
                m_OnFinished();
                m_OnFinished = null;
            }
        }

        /// <summary>
        /// Releases every path requested in the constructor, including loads that had not yet
        /// finished.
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

    /// <summary>
    /// 动画播放完毕
    /// </summary>
    protected void Reset()
    {
        // Stops the cutscene, clears the playing state and elapsed time, and removes every child
        // of this transform.
        if (cutscene != null)
            cutscene.Stop();

        m_bIsPlaying = false;
        m_fPlayTimeElapse = 0.0f;

        Transform myselfTransform = MyTranform;
        if (myselfTransform != null)
        {
            // Unity's Destroy takes effect only at the end of the frame, so childCount and the
            // child indexes stay the same during this loop.
            for (int i = 0; i < myselfTransform.childCount; i++)
            {
                Transform child = myselfTransform.GetChild(i);
                if (child == null)
                {
                    continue;
                }

                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// 因为CallEvtOnEnd是父类的了，不能被随便调用
    /// </summary>
    public override bool Stop()
    {
        // Refuses a second Stop and Stop after a natural finish, because both already destroyed
        // the GameObject.
        if (m_bDestroied || cutscene == null)
        {
            return false;
        }

        cutscene.Stop();

        // The time scale is restored to the value cached in Play, only if Play ran.
        if (m_aPreload != null)
        {
            UnityEngine.Time.timeScale = cacheTimeScale;
        }
        // Set before the deferred Destroy so that Play and Stop are refused for the rest of this
        // frame.
        m_bDestroied = true;
        // Preloaded resources are released here, and on natural finish through
        // OnCutsceneFinished.
        if (m_aPreload != null)
        {
            m_aPreload.Release();
        }
        // OnDestroy then clears the camera targets and raises the end event.
        Destroy(gameObject);

        return true;
    }
}
