/*
 * Runs a lock-opening minigame in an NGUI panel: the player drags around m_transUnlockTarget to
 * rotate it, then presses the crowbar sprite. A press while the rotation reads at least
 * const_FinishAngle succeeds, and a press held too long below that angle fails. Init loads sound
 * entries, sets the target to 90 degrees and starts a 10-second timer that skips straight to
 * success; ShowFinished records the crowbar's rest position, wires the press handlers and plays a
 * short wake-up move, and input is ignored until that move ends. Update re-reads the angle every
 * frame to raise m_aSpriteKey and to fire success on its own once the angle is reached. The flags
 * m_bWakingUpFinish, m_bFinish and m_bIsTouched are shared by every handler and timer, and Release
 * resets them, stops timers and returns pooled sounds and effects; the game ends in
 * m_iUILogic.Success or Fail.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiOrganUnlockCrowbarDesigner : NGUIDesignerBase
    {
        public UISprite m_aSpriteCrowbar;
        public UISprite m_aSpriteUnlockTarget;
        public Transform m_transUnlockTarget;
        public Transform m_transKeyAni;
        public UISprite m_aSpriteKey;

        public GameObject m_objLiuShaEffect;
        public GameObject m_objHuoXingEffect;
        public GameObject m_objHuoXingEffect2;
        public GameObject m_objSuccessEffect;

        public GameObject m_objFailAnimator;

        [Header("跳过按钮")]
        [SerializeField]
        private GameObject theSkipBtn;

        [Header("提示文字")]
        [SerializeField]
        private UILabel theNoticeMsg;

        private UiOrganUnlockCrowbarLogic m_iUILogic;
        private UIEventListener m_iUnlockEvent;
        private UIEventListener m_iOpenBtnEvent;

        /// <summary>
        /// Angle in degrees, read through GetCurAngle, at or above which the rotation counts as
        /// solved. Because Init starts the target at 90, the player must turn it another 90
        /// degrees.
        /// </summary>
        public const float const_FinishAngle = 180.0f;

        /// <summary>
        /// Set by success, failure or skip. Once it is true, drags, presses and the skip button do
        /// nothing, and Update stops moving the key. Only Release clears it.
        /// </summary>
        private bool m_bFinish;
        /// <summary>
        /// False until the wake-up move started in Wake completes; BeginDrag and BeginTouch return
        /// early while it is false.
        /// </summary>
        private bool m_bWakingUpFinish;

        /// <summary>
        /// Crowbar local position captured in ShowFinished before any tween runs. Wake starts from
        /// it and Release restores it, because the shake tweens leave the crowbar at absolute
        /// offsets such as (0,4,0).
        /// </summary>
        private Vector3 m_v3SpriteCrowbarOld = Vector3.zero;
        /// <summary>
        /// Seconds FinishTouch takes to drop the key back to zero.
        /// </summary>
        private float m_fGetDownTime = 0.2f;
        /// <summary>
        /// Multiplied by 5 in SkipTheAniAndSetSucces to give 125, the same top height
        /// ShowTheRightPos uses for the key.
        /// </summary>
        private float m_fStepDis = 25.0f;

        private SourceData m_aCrowbarInSound;
        private AudioSource m_aCrowbarInAudio;

        private SourceData m_aDragSound;
        private AudioSource m_aDragAudioSource;
        /// <summary>
        /// Guards the asynchronous drag-sound load in SetOffset; cleared when the load callback
        /// runs.
        /// </summary>
        private bool m_bDragSoundLoading;

        private SourceData m_aCrowbarSound;
        private AudioSource m_aCrobarTouchAudio;

        private SourceData m_aFailSound;
        private AudioSource m_aFailAudio;

        private SourceData m_aSuccessSound;
        private AudioSource m_aSuccessAudio;

        private Animator m_aCrowbarAnimator;

        /// <summary>
        /// Holds the 10-second auto-skip timer. It is registered on this object rather than on the
        /// designer, so the StopAllSelf(this) calls elsewhere leave it running; Release stops it.
        /// </summary>
        TimeCallBack.Timer m_timerSkip = new TimeCallBack.Timer();

        /// <summary>
        /// True while the crowbar shake started in SetOffset is running, so that a drag starts the
        /// shake once; EndDrag clears it.
        /// </summary>
        private bool m_bDragUnlockPlayingAction;

        [Header("提示转动罗盘的特效")]
        [SerializeField]
        private GameObject effert_;

        [Header("提示可以成功撬动的特效")]
        [SerializeField]
        private GameObject cur_level_effert;
        [Header("提示可以成功撬动的特效")]
        [SerializeField]
        private UiEffectLoadPanel m_uiEffectCurLevelPanel;

        [Header("提示可以成功撬动的动画")]
        [SerializeField]
        private UITweener cur_level_Animator;
        private Transform m_trsEffect_NoticeRotation;
        private string str_m_trsEffect_NoticeRotation;
        private Transform m_trsEffect_Success;
        /// <summary>
        /// 记录玩家点击的次数
        /// </summary>
        private int _theClickCount = 0;
        /// <summary>
        /// Counts presses on the crowbar and finished drags. The setter shows the skip button at 3
        /// or more and hides it below 3. For example, one press, one drag release and a second
        /// press make 3 and reveal it.
        /// </summary>
        public int theClickCount
        {
            get
            {
                return _theClickCount;
            }
            private set
            {
                _theClickCount = value;
                if (_theClickCount >= 3)
                {
                    CommonDesigner.SetObjectVisable(theSkipBtn, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(theSkipBtn, false);
                }
            }
        }
        
        /// <summary>
        /// Cleared by GetTheModel_Success.
        /// </summary>
        private bool isInLoading = false;


        /// <summary>
        /// Called from Init. It stores the hint effect path only if the table entry exists and is
        /// non-null. Otherwise the path stays as it was, and AddJoyEffect and ReleaseEffert then do
        /// nothing for it.
        /// </summary>
        private void InitThePath()
        {
            SourceData sourceData_Eff1 = null;
            if (AData<SourceData>.Dict.TryGetValue(91100949, out sourceData_Eff1)
                && sourceData_Eff1 != null)
            {
                str_m_trsEffect_NoticeRotation = sourceData_Eff1.SourcePath;
            }

            if (theSkipBtn != null)
            {
                // Paired with the removal in Release; each Init that is not followed by a Release
                // adds another subscription.
                UIEventListener.Get(theSkipBtn).onClick += SkipTheAniAndSetSucces;
            }

            if (theNoticeMsg != null)
            {
                theNoticeMsg.text = CTools.GetTextByStrID( 90098298);
            }
            CommonDesigner.SetObjectVisable(theSkipBtn, false);
            // Goes through the setter, which hides the skip button again because 0 is below 3.
            this.theClickCount = 0;
        }
        /// <summary>
        /// Frees an effect only when both the path and the instance are present. It releases the
        /// loaded resource, returns the instance to the UI pool and clears the caller's reference,
        /// so calling it again is harmless.
        /// </summary>
        protected void ReleaseEffert(string m_strEffectPath, ref Transform _theTs)
        {
            if (!string.IsNullOrEmpty(m_strEffectPath) && _theTs != null)
            {
                //释放特效和模型
                ResourceManager.Instance.ReleaseResource(m_strEffectPath);
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, _theTs);
                _theTs = null;
            }
        }
        private void GetTheModel_NoticeRotation(Transform _t1)
        {
            m_trsEffect_NoticeRotation = _t1;
        }
        private void GetTheModel_Success(Transform _t1)
        {
            m_trsEffect_Success = _t1;
            isInLoading = false;
        }

        /// <summary>
        /// Loads the effect at the given path asynchronously, spawns a pooled instance under the
        /// given parent with zero local position and unit scale, and passes the instance to the
        /// callback. It returns without loading when the parent or the path is missing.
        /// </summary>
        private void AddJoyEffect(string _m_strEffectPath, Transform _theTs, System.Action<Transform> callback_notice)
        {
            if (_theTs == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(_m_strEffectPath))
            {
                return;
            }

            ResourceManager.DelegateResourceLoaded aResourceLoaded = delegate(string strResourcePath, UnityEngine.Object objResource)
            {
                // Ignores load notifications for other paths.
                if (strResourcePath != _m_strEffectPath)
                {
                    return;
                }
                if (objResource == null)
                {
                    return;
                }
                Transform trsParent = _theTs;
                _theTs = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.Euler(Vector3.zero), trsParent);
                if (_theTs != null)
                {
                    _theTs.parent = trsParent;
                    _theTs.localPosition = Vector3.zero;
                    _theTs.localScale = Vector3.one;
                }
                // The callback also runs when GetPooled returns null, so it receives null in that
                // case; callback_notice must not be null.
                callback_notice.Invoke(_theTs);
            };
            ResourceManager.Instance.LoadResource(_m_strEffectPath, ResourceManager.E_ResourcePersistType.Temporary, aResourceLoaded);
        }
        /// <summary>
        /// Returns true when the current angle has reached const_FinishAngle. For example, 179.9
        /// gives false and 180 gives true.
        /// </summary>
        private bool SetTheSuccessEffert()
        {
            float m_fCurAngle = GetCurAngle();
            if (m_fCurAngle >= const_FinishAngle)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 结束动作
        /// </summary>
        private void StopTheAni()
        {
            // Puts the tween into single-play style, disables it and rewinds it. BeginDrag
            // switches it back to PingPong and enables it when a drag ends at the finish angle.
            if (cur_level_Animator != null)
            {
                cur_level_Animator.style = UITweener.Style.Once;
                cur_level_Animator.enabled = false;
                cur_level_Animator.ResetToBeginning();
            }
        }

        /// <summary>
        /// Set only when CheckSuccess sees the finish angle, and cleared in Release. It stops
        /// Update from issuing another synthetic press.
        /// </summary>
        private bool m_bIsTouched = false;
        /// <summary>
        /// Drives the per-frame angle check and key height through ShowTheRightPos.
        /// </summary>
        void Update()
        {
            ShowTheRightPos();
        }

        private void ShowTheRightPos()
        {
            // The effect panel is turned on every frame the angle is at or past the finish angle
            // and off every frame it is below.
            if (SetTheSuccessEffert())
            {
                if(m_uiEffectCurLevelPanel!=null)
                {
                    m_uiEffectCurLevelPanel.SetActive(true);
                }
                // Sends a synthetic press once the angle is reached, so success does not wait for
                // the player to press the crowbar. Until the wake-up move ends, BeginTouch returns
                // early and this repeats each frame.
                if (m_bIsTouched == false)
                {
                    this.BeginTouch(null, true);
                }
            }
            else
            {
                if (m_uiEffectCurLevelPanel != null)
                {
                    m_uiEffectCurLevelPanel.SetActive(false);
                }
            }
            // This early return keeps Update from overwriting the key position while the skip,
            // success or fail tweens move it.
            if (m_bFinish)
            {
                return;
            }
            float m_fCurAngle = GetCurAngle();
            if (m_fCurAngle >= const_FinishAngle)
            {
                m_aSpriteKey.gameObject.transform.localPosition = new Vector3(0, 125, 0);
                CommonDesigner.SetObjectVisable(m_objSuccessEffect, true);
                return;
            }
            else
            {
                // Key height grows with the distance from 90 degrees. For example, 135 gives a
                // step of 45 and a height of 45/90*125 = 62.5; 45 gives the same 62.5; 90 gives 0.
                float m_fMiddleVal = 90;
                float m_fStep = (m_fCurAngle > m_fMiddleVal) ? (m_fCurAngle - m_fMiddleVal) : (m_fMiddleVal - m_fCurAngle);
                m_aSpriteKey.gameObject.transform.localPosition = new Vector3(0, (m_fStep / m_fMiddleVal * 125), 0);
                CommonDesigner.SetObjectVisable(m_objSuccessEffect, false);
            }

        }

        /// <summary>
        /// Skip button handler, also fired by the 10-second timer in Init. It marks the game
        /// finished, cancels timers on this object such as a pending fail, and slides the key from
        /// 0 to 125 over 2.5 seconds before SuccessEffectNow runs. The key parent shakes meanwhile.
        /// </summary>
        private void SkipTheAniAndSetSucces(GameObject go)
        {
            if (m_bFinish)
            {
                return;
            }
            m_bFinish = true;
            global::TimeCallBack.StopAllSelf(this);
            global::ActionPosFromTo.Begin(m_aSpriteKey.gameObject, 2.5f, 0.0f, Vector3.zero, new Vector3(0, m_fStepDis * 5, 0), SuccessEffectNow);
            // Ping-pong between x = -2 and x = 2, each leg 0.05 seconds; it runs until an
            // ActionBase.Stop on m_transKeyAni.
            ActionPosFromTo.Begin(m_transKeyAni.gameObject, 0.05f, 0.0f, new Vector3(-2, 0, 0), new Vector3(2, 0, 0), null, ActionEngine.Style.PingPong, ActionEngine.Method.Linear);
        }

        /// <summary>
        /// UiLogic must be a UiOrganUnlockCrowbarLogic, or the cast throws.
        /// </summary>
        public override void Init()
        {
            base.Init();
            
            m_iUILogic = (UiOrganUnlockCrowbarLogic)UiLogic;
            m_bWakingUpFinish = false;
            //音效资源
            AData<SourceData>.Dict.TryGetValue(91900003, out m_aDragSound);
            AData<SourceData>.Dict.TryGetValue(91900007, out m_aCrowbarSound);
            AData<SourceData>.Dict.TryGetValue(91900004, out m_aFailSound);
            AData<SourceData>.Dict.TryGetValue(91900006, out m_aSuccessSound);
            AData<SourceData>.Dict.TryGetValue(91900005, out m_aCrowbarInSound);

            // Creates and configures the effect panel on cur_level_effert only when none was
            // assigned in the inspector.
            if (m_uiEffectCurLevelPanel == null && cur_level_effert != null)
            {
                m_uiEffectCurLevelPanel = ToolsForUI.GetComponentOrAdd<UiEffectLoadPanel>(cur_level_effert);
                m_uiEffectCurLevelPanel.SetEffectIdAndParent(91100948, cur_level_effert, true);
            }
            if (m_uiEffectCurLevelPanel != null)
            {
                m_uiEffectCurLevelPanel.UiLogic = this.UiLogic;
                m_uiEffectCurLevelPanel.Init();
            }

            if (m_objFailAnimator != null)
            {
                m_aCrowbarAnimator = m_objFailAnimator.GetComponent<Animator>();
                if (m_aCrowbarAnimator != null)
                {
                    m_aCrowbarAnimator.Play("stand");
                }
            }

            if (m_transUnlockTarget != null)
            {
                // The start angle of 90 puts the key at height 0 in ShowTheRightPos. If this
                // transform is null here, ShowFinished's fallback assigns one later, but it gets
                // no 90-degree start.
                m_transUnlockTarget.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
            }
            InitThePath();
            this.StopTheAni();
            // After 10 seconds the game is skipped to success unless m_bFinish is already set, in
            // which case the handler returns at once.
            TimeCallBack.BeginForNormalCallBack(m_timerSkip, 10, p =>
            {
                SkipTheAniAndSetSucces(null);
            });
        }

        public override void Release()
        {
            // Stops the auto-skip timer, which the StopAllSelf(this) below does not reach.
            TimeCallBack.StopAllSelf(m_timerSkip);
            // Cleared before EndDrag further down, so EndDrag runs its full reset here, including
            // its click-count increment.
            m_bFinish = false;
            m_bIsTouched = false;

            if (m_aSpriteKey != null)
            {
                m_aSpriteKey.transform.localPosition = Vector3.zero;
            }
            if (m_transKeyAni != null)
            {
                m_transKeyAni.localPosition = Vector3.zero;
            }
            if (m_aSpriteCrowbar != null)
            {
                // Returns the crowbar to its rest position and stops its tween, undoing the
                // absolute offsets of the shake actions.
                m_aSpriteCrowbar.transform.localPosition = m_v3SpriteCrowbarOld;
                ActionBase.Stop(m_aSpriteCrowbar.gameObject);
            }
            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(false);
            }
            if (m_objHuoXingEffect != null)
            {
                m_objHuoXingEffect.SetActive(false);
            }
            if (m_objHuoXingEffect2 != null)
            {
                m_objHuoXingEffect2.SetActive(false);
            }
            if (m_objSuccessEffect != null)
            {
                m_objSuccessEffect.SetActive(false);
            }
            // Cancels the pending wake, fail, success and delay timers registered on this object.
            TimeCallBack.StopAllSelf(this);
            m_bWakingUpFinish = false;
            // Each sound is stopped, its pooled instance returned and its loaded resource
            // released. The SourceData is nulled as well, so a sound can only be loaded again
            // after Init looks it up again.
            if (m_aDragAudioSource != null)
            {
                m_aDragAudioSource.Stop();
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aDragAudioSource.transform);
                if (m_aDragSound != null)
                {
                    ResourceManager.Instance.ReleaseResource(m_aDragSound.SourcePath);
                    m_aDragSound = null;
                }
                m_aDragAudioSource = null;
            }
            if (m_aCrobarTouchAudio != null)
            {
                m_aCrobarTouchAudio.Stop();
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aCrobarTouchAudio.transform);
                if (m_aCrowbarSound != null)
                {
                    ResourceManager.Instance.ReleaseResource(m_aCrowbarSound.SourcePath);
                    m_aCrowbarSound = null;
                }
                m_aCrobarTouchAudio = null;
            }
            if (m_aFailAudio != null)
            {
                m_aFailAudio.Stop();
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aFailAudio.transform);
                if (m_aFailSound != null)
                {
                    ResourceManager.Instance.ReleaseResource(m_aFailSound.SourcePath);
                    m_aFailSound = null;
                }
                m_aFailAudio = null;
            }
            if (m_aSuccessAudio != null)
            {
                m_aSuccessAudio.Stop();
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aSuccessAudio.transform);
                if (m_aSuccessSound != null)
                {
                    ResourceManager.Instance.ReleaseResource(m_aSuccessSound.SourcePath);
                    m_aSuccessSound = null;
                }
                m_aSuccessAudio = null;
            }
            if (m_aCrowbarInAudio != null)
            {
                m_aCrowbarInAudio.Stop();
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_aCrowbarInAudio.transform);
                if (m_aCrowbarInSound != null)
                {
                    ResourceManager.Instance.ReleaseResource(m_aCrowbarInSound.SourcePath);
                    m_aCrowbarInSound = null;
                }
                m_aCrowbarInAudio = null;
            }

            EndDrag();
            // Frees the rotation hint if the player never dragged, since BeginDrag already frees
            // it on the first press.
            ReleaseEffert(str_m_trsEffect_NoticeRotation, ref m_trsEffect_NoticeRotation);
            if (m_uiEffectCurLevelPanel != null)
            {
                m_uiEffectCurLevelPanel.Release();
            }
            this.StopTheAni();
            if (theSkipBtn != null)
            {
                UIEventListener.Get(theSkipBtn).onClick -= SkipTheAniAndSetSucces;
            }
            // Base release runs last, after all local cleanup.
            base.Release();
        }

        /// <summary>
        /// m_aSpriteCrowbar and m_aSpriteUnlockTarget are dereferenced before any null check, so
        /// both must be assigned.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            m_iOpenBtnEvent = AddEvent(m_aSpriteCrowbar.gameObject);
            if (m_iOpenBtnEvent != null)
            {
                // A crowbar press goes to BeginTouch and a press on the unlock target goes to
                // BeginDrag; the drag handler is attached only while that press is held.
                m_iOpenBtnEvent.onPress = BeginTouch;
            }

            m_iUnlockEvent = AddEvent(m_aSpriteUnlockTarget.gameObject);
            if (m_iUnlockEvent != null)
            {
                m_iUnlockEvent.onPress = BeginDrag;
            }

            if (m_aSpriteUnlockTarget != null && m_transUnlockTarget == null)
            {
                m_transUnlockTarget = m_aSpriteUnlockTarget.transform;
            }
            // The rest position is captured before Wake starts moving the crowbar, which makes it
            // the true starting point.
            m_v3SpriteCrowbarOld = m_aSpriteCrowbar.transform.localPosition;
            Wake();

            if (effert_ != null)
            {
                AddJoyEffect(str_m_trsEffect_NoticeRotation, effert_.transform, GetTheModel_NoticeRotation);
            }
        }

        /// <summary>
        /// Plays the opening move: the crowbar slides 10 units along x over 0.3 seconds and then
        /// WakeUpFinish enables input. The key parent shakes until then, the effect object turns on
        /// after 0.6 seconds, and the crowbar-in sound is loaded once or replayed.
        /// </summary>
        private void Wake()
        {
            Vector3 v3SpriteCrowbarNew = m_v3SpriteCrowbarOld;
            v3SpriteCrowbarNew.x += 10;
            ActionPosFromTo.Begin(m_aSpriteCrowbar.gameObject, 0.3f, 0.0f, m_v3SpriteCrowbarOld, v3SpriteCrowbarNew, WakeUpFinish);

            if (m_objLiuShaEffect != null)
            {
                TimeCallBack.DelegateNormalCallBack delegateCallBack = (iTarget) =>
                {
                    m_objLiuShaEffect.SetActive(true);
                };
                TimeCallBack.BeginForNormalCallBack(this, 0.6f, delegateCallBack);
            }

            ActionPosFromTo.Begin(m_transKeyAni.gameObject, 0.05f, 0.0f, new Vector3(-2, 0, 0), new Vector3(2, 0, 0), null, ActionEngine.Style.PingPong, ActionEngine.Method.Linear);

            if (m_aCrowbarInAudio == null)
            {
                if (m_aCrowbarInSound != null)
                {
                    this.UiLogic.GetAsset(m_aCrowbarInSound.SourcePath, (strPath, obj) =>
                    {
                        if (obj != null)
                        {
                            var prefab = obj as GameObject;
                            if (prefab != null)
                            {
                                Transform tran = LiteCommon.PoolFactory.PoolEffect.Spawn(prefab.transform,null, true);
                                if (tran != null)
                                {
                                    // Either branch leaves the sound at this object's x and z with
                                    // y = 0.
                                    if(this.transform.position.y != 0)
                                    {
                                        tran.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                                    }
                                    else
                                    {
                                        tran.position = this.transform.position;
                                    }
                                    
                                    this.m_aCrowbarInAudio = tran.GetComponent(typeof(AudioSource)) as AudioSource;
                                    if (this.m_aCrowbarInAudio != null)
                                        SoundManager.Play(m_aCrowbarInAudio);
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                if (!m_aCrowbarInAudio.isPlaying)
                {
                    m_aCrowbarInAudio.Play();
                }
            }
        }

        /// <summary>
        /// Completion callback for both the wake-up move and the success move in SuccessEffectNow.
        /// It enables input, stops the key shake and hides the effect.
        /// </summary>
        private void WakeUpFinish(GameObject aSender)
        {
            m_bWakingUpFinish = true;
            ActionBase.Stop(m_transKeyAni.gameObject);
            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Press and release on the unlock target. A press attaches DoDrag, frees the rotation
        /// hint, stops the hint tween and seeds the drag through SetOffset. A release refreshes the
        /// key, starts the ping-pong hint when the angle is reached, and ends the drag.
        /// </summary>
        private void BeginDrag(GameObject go, bool bPressed)
        {
            if (!m_bWakingUpFinish)
            {
                return;
            }
            if (m_bFinish)
            {
                return;
            }
            if (bPressed)
            {
                m_iUnlockEvent.onDrag = DoDrag;
                
                this.ReleaseEffert(str_m_trsEffect_NoticeRotation, ref m_trsEffect_NoticeRotation);
                if (m_uiEffectCurLevelPanel != null)
                {
                    m_uiEffectCurLevelPanel.SetUpEffectShowSwitch(false);
                }
                StopTheAni();
                // On a press vLastTouchPos is zero, so this call only records the starting touch
                // point.
                SetOffset();
            }
            else
            {
                this.ShowTheRightPos();
                if (this.SetTheSuccessEffert())
                {
                    if (this.cur_level_Animator != null)
                    {
                        cur_level_Animator.ResetToBeginning();
                        cur_level_Animator.enabled = true;
                        cur_level_Animator.style = UITweener.Style.PingPong;
                    }
                }
                EndDrag();
            }
        }

        /// <summary>
        /// Each drag event turns the target by the angle the touch swept around it since the last
        /// event.
        /// </summary>
        private void DoDrag(GameObject go, Vector2 delta)
        {
            if (m_bFinish)
            {
                return;
            }
            SetOffset();
        }

        /// <summary>
        /// Ends a drag, counting it toward the skip button, detaching DoDrag and clearing the last
        /// touch so the next drag starts fresh. It also stops the crowbar shake and hides the drag
        /// effects. It does nothing once the game is finished.
        /// </summary>
        private void EndDrag()
        {
            if (m_bFinish)
            {
                return;
            }
            theClickCount += 1;
            if (m_iUnlockEvent != null)
            {
                m_iUnlockEvent.onDrag = null;
            }
            vLastTouchPos = Vector3.zero;
            if (m_aSpriteCrowbar != null)
            {
                ActionBase.Stop(m_aSpriteCrowbar.gameObject);
            }
            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(false);
            }
            if (m_objHuoXingEffect != null)
            {
                m_objHuoXingEffect.SetActive(false);
            }
            if (m_objHuoXingEffect2 != null)
            {
                m_objHuoXingEffect2.SetActive(false);
            }
            m_bDragUnlockPlayingAction = false;
        }

        /// <summary>
        /// Press and release on the crowbar, also called from Update with a null sender. The hint
        /// effect and tween are cleared before the input gates, so the Update calls also clear
        /// them.
        /// </summary>
        private void BeginTouch(GameObject go, bool bPressed)
        {
            if (m_uiEffectCurLevelPanel != null)
            {
                m_uiEffectCurLevelPanel.SetUpEffectShowSwitch(false);
            }
            StopTheAni();
            if (!m_bWakingUpFinish)
            {
                return;
            }
            if (m_bFinish)
            {
                return;
            }

            if (bPressed)
            {
                theClickCount += 1;
                CheckSuccess();
                if (!m_bFinish)
                {
                    // A press below the finish angle arms the fail timer for the logic's
                    // difficulty time; releasing before it fires cancels it in FinishTouch.
                    TimeCallBack.BeginForNormalCallBack(this, m_iUILogic.GetDifficultyTime(), FailEffectNow);
                }
            }
            else
            {
                if (m_bFinish)
                {
                    return;
                }
                FinishTouch();
            }
        }

        /// <summary>
        /// Cancels every timer on this object, including a pending fail, drops the key to 0 over
        /// m_fGetDownTime, stops the key shake and touch sound, and hides the effect.
        /// </summary>
        private void FinishTouch()
        {
            TimeCallBack.StopAllSelf(this);
            ActionPosFromTo.Begin(m_aSpriteKey.gameObject, m_fGetDownTime, 0.0f, m_aSpriteKey.transform.localPosition, Vector3.zero);
            ActionBase.Stop(m_transKeyAni.gameObject);
            m_transKeyAni.localPosition = Vector3.zero;
            if (m_aCrobarTouchAudio != null)
            {
                m_aCrobarTouchAudio.Stop();
            }
            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Screen position of the previous drag step; zero means no step has been recorded yet.
        /// </summary>
        private Vector3 vLastTouchPos = Vector3.zero;
        private void SetOffset()
        {
            Vector2 oTouchPos = UICamera.currentTouch.pos;
            // The target is converted to screen space so that it and the touch share the same
            // coordinate space.
            Vector3 oTargetPos = UICamera.mainCamera.WorldToScreenPoint(m_transUnlockTarget.position);
            Vector3 vTouchPos = new Vector3(oTouchPos.x, oTouchPos.y, 0);
            if (vLastTouchPos == Vector3.zero)
            {
                vLastTouchPos = vTouchPos;
                return;
            }
            // Moves shorter than 0.05 pixels are skipped without updating vLastTouchPos, so small
            // moves add up until they pass the threshold.
            if (Vector3.Distance(vLastTouchPos, vTouchPos) < 0.05f)
            {
                return;
            }
            Vector3 from = oTargetPos - vTouchPos;
            Vector3 to = oTargetPos - vLastTouchPos;
            
            //求从 lastPos 到 to 的夹角
            to -= Vector3.Project(to, Vector3.forward);
            from -= Vector3.Project(from, Vector3.forward);
            // Removing the z parts leaves flat screen vectors: the target's screen depth would
            // skew the angle, and the touch has z = 0.
            var vVectorAngle = Vector3.Angle(from, to);
            // The sign comes from the z of the cross product. For example, with the target at the
            // origin, the last touch at (1,0) and the current touch at (0,1), from is (0,-1), to
            // is (-1,0) and the cross z is -1. dir is then 1, so this counterclockwise sweep adds
            // +90 degrees.
            var dir = (Vector3.Dot(Vector3.forward, Vector3.Cross(from, to)) < 0) ? 1 : -1;
            vVectorAngle *= dir;
            vLastTouchPos = vTouchPos;
            if (m_transUnlockTarget != null)
            {
                // The signed sweep is added to the current z rotation, so GetCurAngle follows the
                // finger around the target.
                m_transUnlockTarget.localEulerAngles += new Vector3(0f, 0f, vVectorAngle);
            }
            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(true);
            }
            // The sign of dir picks one of the two effect objects and hides the other.
            if (dir < 0)
            {
                if (m_objHuoXingEffect2 != null)
                {
                    m_objHuoXingEffect2.SetActive(true);
                }
                if (m_objHuoXingEffect != null)
                {
                    m_objHuoXingEffect.SetActive(false);
                }
            }
            else
            {
                if (m_objHuoXingEffect2 != null)
                {
                    m_objHuoXingEffect2.SetActive(false);
                }
                if (m_objHuoXingEffect != null)
                {
                    m_objHuoXingEffect.SetActive(true);
                }

            }
            // The drag sound loads only once. While the asynchronous load is pending, further drag
            // steps do not start another load.
            if (m_aDragAudioSource == null)
            {
                if (m_aDragSound != null && !m_bDragSoundLoading)
                {
                    m_bDragSoundLoading = true;
                    ResourceManager.Instance.LoadResource(m_aDragSound.SourcePath, ResourceManager.E_ResourcePersistType.Temporary, (strpath, obj) =>
                    {
                        m_bDragSoundLoading = false;
                        if (obj != null)
                        {
                            var prefab = obj as GameObject;
                            if (prefab != null)
                            {
                                var tran = ResourceManager.Instance.GetPooled(strpath,ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, null);
                                if (tran != null)
                                {
                                    if (this.transform.position.y != 0)
                                    {
                                        tran.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                                    }
                                    else
                                    {
                                        tran.position = this.transform.position;
                                    }
                                    this.m_aDragAudioSource = tran.GetComponent(typeof(AudioSource)) as AudioSource;
                                    if (this.m_aDragAudioSource != null)
                                        SoundManager.Play(m_aDragAudioSource);
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                if (!m_aDragAudioSource.isPlaying)
                {
                    m_aDragAudioSource.Play();
                }
            }

            // Starts the crowbar shake at the first moved drag step only. The offsets are
            // absolute, which is why Release restores m_v3SpriteCrowbarOld.
            if (m_aSpriteCrowbar != null && !m_bDragUnlockPlayingAction)
            {
                ActionPosFromTo.Begin(m_aSpriteCrowbar.gameObject, 0.05f, 0.0f, new Vector3(0, -2, 0), new Vector3(0, 2, 0), null, ActionEngine.Style.PingPong, ActionEngine.Method.Linear);
                m_bDragUnlockPlayingAction = true;
            }
        }

        /// <summary>
        /// Plays the press feedback, then succeeds if the angle has reached const_FinishAngle. On
        /// success it marks the game finished, cancels timers and runs SuccessEffectNow after 0.05
        /// seconds; otherwise BeginTouch arms the fail timer.
        /// </summary>
        private void CheckSuccess()
        {
            // Start and end are both (0,4,0), so this tween holds the crowbar at that offset
            // instead of moving it.
            ActionPosFromTo.Begin(m_aSpriteCrowbar.gameObject, 0.05f, 0.0f, new Vector3(0, 4, 0), new Vector3(0, 4, 0), null, ActionEngine.Style.PingPong, ActionEngine.Method.Linear);

            if (m_objLiuShaEffect != null)
            {
                m_objLiuShaEffect.SetActive(true);
            }

            if (m_aCrobarTouchAudio == null)
            {
                if (m_aCrowbarSound != null)
                {
                    ResourceManager.Instance.LoadResource(m_aCrowbarSound.SourcePath, ResourceManager.E_ResourcePersistType.Temporary, (strPath, obj) =>
                    {
                        if (obj != null)
                        {
                            var prefab = obj as GameObject;
                            if (prefab != null)
                            {
                                var tran = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.UI,
                                    Vector3.zero,
                                    Quaternion.identity, null);
                                if (tran != null)
                                {
                                    if (this.transform.position.y != 0)
                                    {
                                        tran.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                                    }
                                    else
                                    {
                                        tran.position = this.transform.position;
                                    }
                                    this.m_aCrobarTouchAudio = tran.GetComponent(typeof(AudioSource)) as AudioSource;
                                    if (this.m_aCrobarTouchAudio != null)
                                        SoundManager.Play(m_aCrobarTouchAudio);
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                // Replays the touch sound from the start on each press once it has loaded.
                m_aCrobarTouchAudio.Play();
            }

            if (GetCurAngle() >= const_FinishAngle)
            {
                m_bIsTouched = true;
                
                // m_bFinish is set before the timers are cleared, so BeginTouch does not arm the
                // fail timer after this call.
                m_bFinish = true;
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 0.05f, p =>
                {
                    SuccessEffectNow(null);
                });
                ActionPosFromTo.Begin(m_transKeyAni.gameObject, 0.05f, 0.0f, new Vector3(-2, 0, 0), new Vector3(2, 0, 0), null, ActionEngine.Style.PingPong, ActionEngine.Method.Linear);
            }
        }
        /// <summary>
        /// Shows the success effect, plays the success sound, moves the crowbar 10 units along x
        /// over 1 second and calls ReallySuccess 3 seconds later. It is reached from CheckSuccess
        /// after 0.05 seconds or when the skip tween ends.
        /// </summary>
        private void SuccessEffectNow(GameObject aSender)
        {
            m_bFinish = true;
            
            CommonDesigner.SetObjectVisable(m_objSuccessEffect, true);

            if (m_aSuccessAudio == null)
            {
                if (m_aSuccessSound != null)
                {
                    ResourceManager.Instance.LoadResource(m_aSuccessSound.SourcePath, ResourceManager.E_ResourcePersistType.Temporary, (strPath, obj) =>
                    {
                        if (obj != null)
                        {
                            var prefab = obj as GameObject;
                            if (prefab != null)
                            {
                                var tran = ResourceManager.Instance.GetPooled(strPath, 
                                    ResourceManager.E_ResourceTag.UI,
                                    Vector3.zero,
                                    Quaternion.identity, null);
                                if (tran != null)
                                {
                                    if (this.transform.position.y != 0)
                                    {
                                        tran.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                                    }
                                    else
                                    {
                                        tran.position = this.transform.position;
                                    }
                                    this.m_aSuccessAudio = tran.GetComponent(typeof(AudioSource)) as AudioSource;
                                    if (this.m_aSuccessAudio != null)
                                        SoundManager.Play(m_aSuccessAudio);
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                m_aSuccessAudio.Play();
            }

            Vector3 v3SpriteCrowbarNew = m_aSpriteCrowbar.transform.localPosition;
            v3SpriteCrowbarNew.x += 10;
            // WakeUpFinish runs when this move ends, stopping the key shake and hiding the effect.
            ActionPosFromTo.Begin(m_aSpriteCrowbar.gameObject, 1f, 0.0f, m_aSpriteCrowbar.transform.localPosition, v3SpriteCrowbarNew, WakeUpFinish);

            TimeCallBack.BeginForNormalCallBack(this, 3, ReallySuccess);
        }

        /// <summary>
        /// Final success step: it cancels remaining timers, stops and re-centres the key parent,
        /// then reports success to the logic.
        /// </summary>
        void ReallySuccess(object iTarget)
        {
            TimeCallBack.StopAllSelf(this);
            ActionBase.Stop(m_transKeyAni.gameObject);
            m_transKeyAni.localPosition = Vector3.zero;
            m_iUILogic.Success();
        }

        /// <summary>
        /// Fired by the fail timer when the crowbar is held below the finish angle past the
        /// difficulty time. It ends input, shows the effect, plays the fail sound and fail
        /// animation, and calls ReallyFail after 1.5 seconds.
        /// </summary>
        void FailEffectNow(object iTarget)
        {
            m_bFinish = true;
            
            if (m_objHuoXingEffect != null)
            {
                m_objHuoXingEffect.SetActive(true);
            }
            if (m_aFailAudio == null)
            {
                if (m_aFailSound != null)
                {
                    ResourceManager.Instance.LoadResource(m_aFailSound.SourcePath, ResourceManager.E_ResourcePersistType.Temporary, (strPath, obj) =>
                    {
                        if (obj != null)
                        {
                            var prefab = obj as GameObject;
                            if (prefab != null)
                            {
                                Transform tran = LiteCommon.PoolFactory.PoolEffect.Spawn(prefab.transform, null, true);
                                if (tran != null)
                                {
                                    if (this.transform.position.y != 0)
                                    {
                                        tran.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                                    }
                                    else
                                    {
                                        tran.position = this.transform.position;
                                    }
                                    this.m_aFailAudio = tran.GetComponent(typeof(AudioSource)) as AudioSource;
                                    if (this.m_aFailAudio != null)
                                    {
                                        SoundManager.Play(m_aFailAudio);
                                    }
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                m_aFailAudio.Play();
            }
			//插入失败状态的动画
			if(m_aCrowbarAnimator != null)
		    {
				m_aCrowbarAnimator.Play("death");
			}

            TimeCallBack.BeginForNormalCallBack(this, 1.5f, ReallyFail);
        }

        /// <summary>
        /// Final fail step: it cancels remaining timers, resets the key through FinishTouch and
        /// reports failure to the logic.
        /// </summary>
        void ReallyFail(object iTarget)
        {
            m_bFinish = true;
            TimeCallBack.StopAllSelf(this);
            FinishTouch();
            
            m_iUILogic.Fail();
        }

        /// <summary>
        /// Reads the target's local z rotation in degrees, or 0 when there is no target.
        /// </summary>
        public float GetCurAngle()
        {
            float m_fAngle = 0;
            if (m_transUnlockTarget != null)
            {
                m_fAngle = m_transUnlockTarget.localEulerAngles.z;
            }
            // A negative reading is mapped into 0..360; for example, -30 becomes 330.
            if (m_fAngle < 0)
            {
                m_fAngle = 360 - Mathf.Abs(m_fAngle);
            }
            return m_fAngle;
        }
    }
}
