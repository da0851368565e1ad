/*
 * Drives the union war main window's view from logic events. Init casts the attached UI logic,
 * stores it, and subscribes handlers to its events and to the union war and item logic events;
 * Release unsubscribes them, stops the three timers, resets the show flags and returns effect
 * objects to their pool. Battle stage changes pick the vs panel work: stage 01 fills names and
 * entry counts, stage 02 plays the panel tweens in reverse, and later stages play the opening
 * animation once and fill points. Boss broadcasts show or hide a health bar with its own
 * one-second countdown. Item pickups spawn a pooled effect that tweens between two anchors and is
 * returned to the pool one second after it arrives.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{

    /// <summary>
    /// 描述       : 公会战主界面Designer
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarMainWndDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Root of the vs comparison panel. Stage 01 and later stages activate it, and stage 02
        /// plays its tweeners in reverse.
        /// </summary>
        [Header("开战前人数对比表")]
        [SerializeField]
        [Tooltip("开战前人数对比表挂点root")]
        private GameObject m_aVsNumRoot = null;

        /// <summary>
        /// Shows our side's entry count before battle and our battle points later, because both go
        /// through SetVsInfoPoints. It is also the target of the score scale pulse.
        /// </summary>
        [SerializeField]
        [Tooltip("我方人数")]
        private UILabel m_uiSelfForceNum = null;
        [SerializeField]
        [Tooltip("我方公会名称")]
        private UILabel m_uiSelfUnionTitleTwo = null;
        /// <summary>
        /// Enemy counterpart of m_uiSelfForceNum: it holds entry counts or points, and pulses when
        /// the enemy scores.
        /// </summary>
        [SerializeField]
        [Tooltip("敌方人数")]
        private UILabel m_uiEnemyForceNum = null;
        [SerializeField]
        [Tooltip("敌方公会名称")]
        private UILabel m_uiEnemyTitleTwo = null;
        /// <summary>
        /// Set once when the panel is filled, then rewritten each second by
        /// RefreshUnionWarCountDown until the end time passes.
        /// </summary>
        [SerializeField]
        [Tooltip("倒计时")]
        private UILabel m_uiTimeLableTwo = null;

        /// <summary>
        /// ShowVsInfo plays every UITweener on this object and the next two forward, once per
        /// window life.
        /// </summary>
        [SerializeField]
        [Tooltip("左侧动画obj")]
        private GameObject m_objLeftAni = null;
        [SerializeField]
        [Tooltip("右侧动画obj")]
        private GameObject m_objRightAni = null;
        [SerializeField]
        [Tooltip("中间动画obj")]
        private GameObject m_objCenterAni = null;

        /// <summary>
        /// Hidden in ShowFinished and shown by a type 1 boss broadcast. A UIProgressBar on this
        /// root, if present, receives the remaining health fraction.
        /// </summary>
        [Header("Boss血条")]
        [SerializeField]
        [Tooltip("Boss血条root")]
        private GameObject m_objBloodRoot = null;
        [SerializeField]
        [Tooltip("Boss名字")]
        private UILabel m_uiBloodName = null;
        [SerializeField]
        [Tooltip("Boss血条倒计时")]
        private UILabel m_uiBloodCountDown = null;
        [SerializeField]
        [Tooltip("Boss血量百分比")]
        private UILabel m_uiBloodPercent = null;
        [SerializeField]
        [Tooltip("Boss血条Sprite")]
        private UISprite uiBloodSprite = null;

        /// <summary>
        /// Hidden when the window finishes showing.
        /// </summary>
        [Header("特效挂点")]
        [SerializeField]
        [Tooltip("冲锋音效挂点")]
        private GameObject m_aChargeEffect = null;

        /// <summary>
        /// The local positions of this anchor and m_uiEffectEnd are applied as the effect's local
        /// start and end positions under m_uiEffectRoot.
        /// </summary>
        [SerializeField]
        [Tooltip("特效起始点 用来找位置")]
        private GameObject m_uiEffectStart = null;

        [SerializeField]
        [Tooltip("特效终点  用来找位置")]
        private GameObject m_uiEffectEnd = null;

        [SerializeField]
        [Tooltip("特效挂点 特效在这个下面移动")]
        private GameObject m_uiEffectRoot = null;

        /// <summary>
        /// Newly created pool objects are parented here and take this object's layer.
        /// </summary>
        [SerializeField]
        [Tooltip("特效池挂点 放在看不见的地方即可")]
        private GameObject m_uiEffectPoolRoot = null;

        /// <summary>
        /// Activated 0.2 seconds after ShowVsInfo starts the side animations, and released in
        /// Release.
        /// </summary>
        [SerializeField]
        [Tooltip("红蓝冲击特效")]
        private UiEffectLoadPanel m_uiBoomEffect = null;

        /// <summary>
        /// Effects spawned for pickups that have not yet been returned, so ClearAllEffect can
        /// despawn any still in flight when the window is released.
        /// </summary>
        private List<UiEffectLoadPanel> m_ltEffectPanel = new List<UiEffectLoadPanel>();

        /// <summary>
        /// True while the boss countdown timer runs. It lets repeated type 1 broadcasts update only
        /// the percentage instead of restarting the timer and name.
        /// </summary>
        private bool m_bIsBossBloodShowing = false;

        private UiUnionWarMainWndLogic m_uiLogic;

        /// <summary>
        /// Created lazily by GetEffectPanel and set back to null by ReleasePools.
        /// </summary>
        private MemoryPool<UiEffectLoadPanel> m_effectPanel = null;
        #region MonoBehaviour Member

        // Use this for initialization
        public override void Init()
        {
            // 初始化设置
            m_uiLogic = UiLogic as UiUnionWarMainWndLogic;
            // If the attached logic is not this window's type, nothing is subscribed and base.Init
            // is skipped as well.
            if (m_uiLogic == null)
            {
                return;
            }

            // The points refresh and entry-count change events both feed RefreshVsInfoPoints.
            // Whichever fires last decides what the two number labels show.
            m_uiLogic.EventPointsRefresh += RefreshVsInfoPoints;
            m_uiLogic.EventScoreAniPlay += PlayScoreEffect;
            m_uiLogic.EventPlayChargeEffect += PlayChargeEffect;
            m_uiLogic.EventBattleStageChange += HandelStageUpdate; //阶段变更

            m_uiLogic.m_iMoudlePlay.LogicUnionWar.EventUnionWarEnterNumChange += RefreshVsInfoPoints;
            m_uiLogic.m_iMoudlePlay.LogicUnionWar.EventRefreshUnionWarBossBloodInfo += RefreshBossBloodShow;

            m_uiLogic.m_iMoudlePlay.ItemLogic.EventPickItemResult += PickItemResult;

            base.Init();
        }

        public override void Release()
        {
            //销毁逻辑监听
            if (m_uiLogic != null)
            {
                // Each removal mirrors a subscription in Init, so the destroyed view stops
                // receiving logic events.
                m_uiLogic.EventPointsRefresh -= RefreshVsInfoPoints;
                m_uiLogic.EventScoreAniPlay -= PlayScoreEffect;
                m_uiLogic.EventPlayChargeEffect -= PlayChargeEffect;
                m_uiLogic.EventBattleStageChange -= HandelStageUpdate; //阶段变更

                m_uiLogic.m_iMoudlePlay.LogicUnionWar.EventUnionWarEnterNumChange -= RefreshVsInfoPoints;
                m_uiLogic.m_iMoudlePlay.LogicUnionWar.EventRefreshUnionWarBossBloodInfo -= RefreshBossBloodShow;

                m_uiLogic.m_iMoudlePlay.ItemLogic.EventPickItemResult -= PickItemResult;
            }

            //停止所有组件
            TimeCallBack.StopAllSelf(m_timer);
            // Stopping the timers keeps their callbacks from writing to labels or the boss bar
            // after release.
            TimeCallBack.StopAllSelf(m_timer3);
            TimeCallBack.StopAllSelf(m_timerBoss);

            // Clearing these flags lets a reopened window refresh the vs info, replay the opening
            // animation and restart the boss timer.
            m_bIsAllVsInfoRefreshed = false;
            m_bIsShowBoomEffect = false;
            m_bIsBossBloodShowing = false;


            //释放特效
            if (m_uiBoomEffect != null)
            {
                m_uiBoomEffect.Release();
            }

            //清理特效
            ClearAllEffect();
            //释放pools
            ReleasePools();
            // ClearAllEffect runs before ReleasePools because it fetches the pool through
            // GetEffectPanel. That call would build a fresh pool if ReleasePools had already
            // nulled the field.
            base.Release();
        }

        public override void ShowFinished()
        {
            // Both stay hidden until their events show them.
            CTools.SetActive(m_aChargeEffect, false);
            CTools.SetActive(m_objBloodRoot, false);

            m_uiLogic.PlayAudio(91901279);

            base.ShowFinished();
        }
        #endregion

        #region UiUnionWarMainWndDesigner Member

        private void HandelStageUpdate(E_UnionWarBattleStage stage)
        {
            // Stage 01 shows the pre-battle panel with union names and entry counts, and counts
            // down to the logic's EndTime.
            if (stage == E_UnionWarBattleStage.BattleState01)
            {
                CTools.SetActive(m_aVsNumRoot, true);
                RefreshVsNumPanel();
                BeginVsInfoCountDown();
            }
            else if (stage == E_UnionWarBattleStage.BattleState02)
            {
                // Stage 02 resets and reverse-plays the panel's tweeners.
                PlayObjTweener(m_aVsNumRoot, true);
            }
            else if (stage >= E_UnionWarBattleStage.BattleState03)
            {
                // This branch covers BattleState03 and every enum value ordered after it.
                // ShowVsInfo and RefreshAllVsInfo do their work only once until Release, but the
                // countdown restarts on each such stage change.
                ShowVsInfo();
                RefreshAllVsInfo();
                BeginVsInfoCountDown();
            }
        }

        /// <summary>
        /// Forwards either points or entry counts to the labels, depending on which event called
        /// it.
        /// </summary>
        private void RefreshVsInfoPoints(int _ownerPoint, int _enemyPoint)
        {
            SetVsInfoPoints(_ownerPoint, _enemyPoint);
        }

        //得分动画
        private void PlayScoreEffect(bool _bIsSelfForceScore)
        {
            GameObject _gameObject = null;
            // Picks our label when our side scored, otherwise the enemy label. A missing label
            // skips the pulse and the sound.
            if (_bIsSelfForceScore == true)
            {
                if (m_uiSelfForceNum != null)
                {
                    _gameObject = m_uiSelfForceNum.gameObject;
                }
            }
            else
            {
                if (m_uiEnemyForceNum != null)
                {
                    _gameObject = m_uiEnemyForceNum.gameObject;
                }
            }

            if (_gameObject == null)
            {
                return;
            }
            // Scales the label toward five times its size over 0.5 seconds. StopScoreAnimator then
            // snaps both labels back to scale one.
            TweenScale _scale = TweenScale.Begin(_gameObject, 0.5f, Vector3.one * 5);

            // Begin can return the same TweenScale for repeated scores. Removing before adding
            // keeps exactly one StopScoreAnimator on its onFinished list.
            EventDelegate.Remove(_scale.onFinished, StopScoreAnimator);
            EventDelegate.Add(_scale.onFinished, StopScoreAnimator);

            m_uiLogic.PlayAudio(91901228);

        }

        private void PlayChargeEffect()
        {
            m_uiLogic.PlayAudio(91901219);
        }

        private void RefreshBossBloodShow(CUnionWarBattleBossBloodInfo bossInfo)
        {
            // A null info or type 2 hides the bar. Any type other than 1 or 2 leaves the bar as it
            // is.
            if (bossInfo == null)
            {
                HideBossBloodUi();
            }
            else
            {
                if (bossInfo.Type == 2)     //BOSS广播消失类型为2
                {
                    HideBossBloodUi();
                }
                else if (bossInfo.Type == 1)    //BOSS广播存在类型为1
                {
                    CTools.SetActive(m_objBloodRoot, true);
                    // Only the first type 1 broadcast after hiding starts the countdown and sets
                    // the name. Later ones refresh only the percentage and the bar.
                    if (!m_bIsBossBloodShowing)
                    {
                        // Runs the countdown once at once so the label fills without waiting a
                        // second. It then stops any earlier repetition before starting the
                        // repeating timer.
                        RefreshBossBloodCountDown(m_timerBoss);
                        TimeCallBack.StopAllSelf(m_timerBoss);
                        TimeCallBack.BeginForNormalCallBack(m_timerBoss, 1.0f, RefreshBossBloodCountDown, TimeCallBack.E_Style.E_Style_Repeat);
                        m_bIsBossBloodShowing = true;

                        SetLabelText(m_uiBloodName, bossInfo.Name);
                    }

                    // Multiplying by 1.0f forces float division. For example, 300 of 1200 gives
                    // 0.25, so the label reads "25%" and the bar gets 0.25. The int cast
                    // truncates, so 0.999 reads "99%".
                    float percent = 1.0f * bossInfo.LastBossHeath / bossInfo.MaxBossHeath;
                    SetLabelText(m_uiBloodPercent, ((int)(percent * 100)) + "%");
                    if (m_objBloodRoot != null && m_objBloodRoot.GetComponent<UIProgressBar>() != null)
                    {
                        m_objBloodRoot.GetComponent<UIProgressBar>().value = percent;
                    }
                }
            }
        }

        /// <summary>
        /// 拾取物品特效被拾取
        /// </summary>
        /// <param name="modelid"></param>
        private void PickItemResult(int modelid)
        {
            // All four anchors are required. Without any one of them the pickup shows no effect.
            if (m_uiEffectStart == null || m_uiEffectRoot == null || m_uiEffectEnd == null || m_uiEffectPoolRoot == null)
            {
                return;
            }

            UiEffectLoadPanel effectLoad = GetEffectPanelObj();
            if (effectLoad != null)
            {
                // Reparenting moves the pooled object out of the pool root so it is visible where
                // the tween runs.
                effectLoad.gameObject.transform.parent = m_uiEffectRoot.transform;

                effectLoad.transform.localPosition = m_uiEffectStart.transform.localPosition;

                // Moves the effect from the start anchor to the end anchor over 0.5 seconds.
                TweenPosition tweenPos = TweenPosition.Begin(effectLoad.gameObject, 0.5f, m_uiEffectEnd.transform.localPosition);

                // Declared null first so the anonymous delegate can refer to itself and unhook
                // from the tweener after it fires. That keeps a later reuse of the pooled object
                // from firing it again.
                EventDelegate tweenCallback = null;

                tweenCallback = new EventDelegate(delegate
                {
                    // A fresh object per pickup serves as the timer key, so each effect's
                    // one-second delay is stopped independently of the others.
                    object timer = new object();

                    if (tweenCallback != null)
                    {
                        tweenPos.RemoveOnFinished(tweenCallback);
                    }

                    // One second after the tween ends, the effect is released, despawned and
                    // dropped from m_ltEffectPanel.
                    TimeCallBack.BeginForNormalCallBack(timer, 1.0f, delegate(object a)
                    {
                        TimeCallBack.StopAllSelf(timer);
                        ClearOneEffectPanel(effectLoad);
                        timer = null;

                    }, TimeCallBack.E_Style.E_Style_Once);

                });

                tweenPos.AddOnFinished(tweenCallback);

                // Tracked so Release can return effects that are still moving or waiting.
                m_ltEffectPanel.Add(effectLoad);
            }
        }

        private UiEffectLoadPanel GetEffectPanelObj()
        {
            MemoryPool<UiEffectLoadPanel> pool = GetEffectPanel();

            if (pool == null)
            {
                return null;
            }

            UiEffectLoadPanel effectPanel = pool.Spawn();

            if (effectPanel == null)
            {
                return null;
            }

            // UiLogic is assigned before Init, and scale is reset to one, because a spawned object
            // may have been reparented or scaled during an earlier use.
            effectPanel.UiLogic = UiLogic;
            effectPanel.transform.localScale = Vector3.one;
            effectPanel.Init();
            return effectPanel;
        }

        /// <summary>
        /// 清除一个特效
        /// </summary>
        /// <param name="effectPanel"></param>
        private void ClearOneEffectPanel(UiEffectLoadPanel effectPanel)
        {
            // The panel is released before it goes back to the pool. Removal from the tracking
            // list runs even when the argument is null.
            if (effectPanel != null)
            {
                effectPanel.Release();
                MemoryPool<UiEffectLoadPanel> pool = GetEffectPanel();

                if (pool != null)
                {
                    pool.Despawn(effectPanel);
                }
            }

            // Removing here keeps the list from despawning the same panel a second time during
            // ClearAllEffect.
            if (m_ltEffectPanel.Contains(effectPanel))
            {
                m_ltEffectPanel.Remove(effectPanel);
            }
        }

        /// <summary>
        /// 清理所有特效
        /// </summary>
        private void ClearAllEffect()
        {
            if (m_ltEffectPanel == null)
            {
                return;
            }

            MemoryPool<UiEffectLoadPanel> pool = null;

            // Entries are released and despawned without removal inside the loop; the whole list
            // is cleared afterwards.
            for (int i = 0; i < m_ltEffectPanel.Count; ++i)
            {
                if (m_ltEffectPanel[i] != null)
                {
                    m_ltEffectPanel[i].Release();
                    pool = GetEffectPanel();

                    if (pool != null)
                    {
                        pool.Despawn(m_ltEffectPanel[i]);
                    }
                }
            }

            m_ltEffectPanel.Clear();
        }

        public MemoryPool<UiEffectLoadPanel> GetEffectPanel()
        {
            // The first call builds the pool and hooks its create, release and activation
            // callbacks. Later calls return the same instance until ReleasePools nulls it.
            if (m_effectPanel == null)
            {
                m_effectPanel = new MemoryPool<UiEffectLoadPanel>(5, 2, 10);

                m_effectPanel.OnInitializationItem += OnEffectCreate;

                m_effectPanel.OnReleaseItem += OnEffctRelease;

                m_effectPanel.OnActiveCallBack += OnActiveCallBack;
            }

            return m_effectPanel;
        }

        private Transform OnEffectCreate()
        {
            // Each new pooled object is an empty GameObject under the pool root, with the pool
            // root's layer and a UiEffectLoadPanel given a fixed effect id.
            GameObject obj = new GameObject("UnionWarEffect");

            obj.transform.parent = m_uiEffectPoolRoot.transform;
            obj.transform.localScale = Vector3.one;

            CEngineTools.ChangeLayer(obj.transform, m_uiEffectPoolRoot.gameObject.layer);

            UiEffectLoadPanel effect = obj.AddComponent<UiEffectLoadPanel>();
            effect.SetEffectIdAndParent(91101443);

            if (obj != null)
            {
                return obj.transform;
            }

            return null;
        }

        private void OnEffctRelease(UiEffectLoadPanel tran)
        {
            // Called by the pool when it releases an item.
            tran.Release();
        }

        private void OnActiveCallBack(UiEffectLoadPanel tran,
            bool key)
        {
            if (tran != null)
            {
                // The pool's activation callback shows or hides the panel itself.
                tran.SetActive(key);
            }
        }

        private void ReleasePools()
        {
            if (m_effectPanel != null)
            {
                // The pool is released first and its callbacks unhooked afterwards. The field is
                // then nulled so GetEffectPanel would build a new pool.
                m_effectPanel.Release();
                m_effectPanel.OnInitializationItem -= OnEffectCreate;
                m_effectPanel.OnReleaseItem -= OnEffctRelease;
                m_effectPanel.OnActiveCallBack -= OnActiveCallBack;
                m_effectPanel = null;
            }
        }

        /// <summary>
        /// 停止得分动画
        /// </summary>
        private void StopScoreAnimator()
        {
            // Resets both labels, whichever side scored.
            if (m_uiSelfForceNum != null)
            {
                m_uiSelfForceNum.gameObject.transform.localScale = Vector3.one;
            }
            if (m_uiEnemyForceNum != null)
            {
                m_uiEnemyForceNum.gameObject.transform.localScale = Vector3.one;
            }
        }

        //刷新开战人数对比面板
        private void RefreshVsNumPanel()
        {
            // The pre-battle fill uses the logic's EndTime for the time label and the entry counts
            // rather than the battle points.
            SetLabelText(m_uiSelfUnionTitleTwo, m_uiLogic.UnionWarBattleInfo.OwnerUnionName);
            SetLabelText(m_uiEnemyTitleTwo, m_uiLogic.UnionWarBattleInfo.EnemyUnionName);
            SetLabelText(m_uiTimeLableTwo, CTools.Get00_00TimeFormat(m_uiLogic.EndTime));
            RefreshVsInfoPoints(m_uiLogic.UnionWarBattleInfo.OwnerBattleEnterNum, m_uiLogic.UnionWarBattleInfo.EnemyBattleEnterNum);

        }
        /// <summary>
        /// Set by RefreshAllVsInfo so later stage changes do not refill names, time and points;
        /// cleared in Release.
        /// </summary>
        private bool m_bIsAllVsInfoRefreshed = false;

        /// <summary>
        /// m_timer drives the vs countdown, and m_timer3 holds the 0.2 second delay before the boom
        /// effect.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        private TimeCallBack.Timer m_timer3 = new TimeCallBack.Timer();

        //刷新vs信息
        private void RefreshAllVsInfo()
        {
            if (m_bIsAllVsInfoRefreshed == true)
            {
                return;
            }
            SetLabelText(m_uiSelfUnionTitleTwo, m_uiLogic.UnionWarBattleInfo.OwnerUnionName);
            SetLabelText(m_uiEnemyTitleTwo, m_uiLogic.UnionWarBattleInfo.EnemyUnionName);
            // The label first gets the raw BattleEndTime formatted. BeginVsInfoCountDown, which
            // follows in HandelStageUpdate, then overwrites it with the remaining time.
            SetLabelText(m_uiTimeLableTwo, CTools.Get00_00TimeFormat(m_uiLogic.UnionWarBattleInfo.BattleEndTime));
            SetVsInfoPoints(m_uiLogic.UnionWarBattleInfo.OwnerBattlePoint, m_uiLogic.UnionWarBattleInfo.EnemyBattlePoint);
            m_bIsAllVsInfoRefreshed = true;
        }

        private void BeginVsInfoCountDown()
        {
            // Updates once at once, then stops any earlier repetition so only one one-second
            // countdown runs on m_timer.
            RefreshUnionWarCountDown(m_timer);
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, 1.0f, RefreshUnionWarCountDown, TimeCallBack.E_Style.E_Style_Repeat);
        }

        //刷新公会战倒计时
        private void RefreshUnionWarCountDown(object obj)
        {
            // Without union war logic, the countdown stops and shows zero.
            if (m_uiLogic.m_iMoudlePlay.LogicUnionWar == null)
            {
                TimeCallBack.StopAllSelf(m_timer);

                if (null != m_uiTimeLableTwo)
                {
                    m_uiTimeLableTwo.text = "00:00";
                }
                return;
            }

            // Remaining time is the logic's EndTime minus the current tick count. A result of zero
            // or less stops the timer and shows "00:00".
            var endTime = m_uiLogic.EndTime - CTools.TickCount();

            if (null != m_uiTimeLableTwo)
            {
                if (endTime > 0)
                {
                    m_uiTimeLableTwo.text = CTools.Get00_00TimeFormat(endTime);
                }
                else
                {
                    TimeCallBack.StopAllSelf(m_timer);
                    if (null != m_uiTimeLableTwo)
                    {
                        m_uiTimeLableTwo.text = "00:00";
                    }
                }
            }
        }

        //设置对战双方积分
        public void SetVsInfoPoints(int _ownerPoints, int _enemyPoints)
        {
            // Public entry that writes both numbers as plain integers. It is also used for entry
            // counts.
            SetLabelText(m_uiSelfForceNum, _ownerPoints.ToString());
            SetLabelText(m_uiEnemyForceNum, _enemyPoints.ToString());


        }

        //展示对战信息
        private bool m_bIsShowBoomEffect = false;    //是否播放过显示动画 开战时

        //设置对战信息的 ui状态
        private void ShowVsInfo()
        {
            if (m_bIsShowBoomEffect == false)
            {
                CTools.SetActive(m_aVsNumRoot, true);

                if (m_aVsNumRoot != null)
                {
                    UIWidget _widget = m_aVsNumRoot.GetComponent<UIWidget>();
                    if (_widget != null)
                    {
                        // Forces full opacity before the side animations play.
                        _widget.alpha = 1;                      
                    }
                }
                PlayObjTweener(m_objLeftAni);
                PlayObjTweener(m_objRightAni);
                PlayObjTweener(m_objCenterAni);
                m_bIsShowBoomEffect = true;

                // Restarting m_timer3 gives only one pending boom activation, 0.2 seconds after
                // the animations start.
                TimeCallBack.StopAllSelf(m_timer3);
                TimeCallBack.BeginForNormalCallBack(
                m_timer3,
                    0.2f,
                    delegate(object p)
                    {
                        if (m_uiBoomEffect != null)
                        {
                            m_uiBoomEffect.SetActive(true);
                        }
                    },
                    TimeCallBack.E_Style.E_Style_Once);  
            }
        }

        private void HideBossBloodUi()
        {
            // Clearing the flag lets the next type 1 broadcast restart the countdown and reset the
            // name.
            CTools.SetActive(m_objBloodRoot, false);
            m_bIsBossBloodShowing = false;
            TimeCallBack.StopAllSelf(m_timerBoss);
        }

        private void RefreshBossBloodCountDown(object obj)
        {
            // Without union war logic, the boss countdown stops and shows zero.
            if (m_uiLogic.m_iMoudlePlay.LogicUnionWar == null)
            {
                TimeCallBack.StopAllSelf(m_timerBoss);

                if (null != m_uiBloodCountDown)
                {
                    m_uiBloodCountDown.text = "00:00";
                }
                return;
            }

            // Remaining boss time is the broadcast's LastBossTime minus the current tick count. At
            // zero or below, the bar hides, and HideBossBloodUi also stops this timer.
            int endTime = m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarBattleBossBloodInfo.LastBossTime - CTools.TickCount();

            if (null != m_uiBloodCountDown)
            {
                if (endTime > 0)
                {
                    m_uiBloodCountDown.text = CTools.Get00_00TimeFormat(endTime);
                }
                else
                {
                    m_uiBloodCountDown.text = "00:00";

                    HideBossBloodUi();
                }
            }
        }

        /// <summary>
        /// Repeating timer for the boss countdown, started in RefreshBossBloodShow and stopped by
        /// HideBossBloodUi or Release.
        /// </summary>
        private TimeCallBack.Timer m_timerBoss = new TimeCallBack.Timer();

        //播放Obj上的动画
        private void PlayObjTweener(GameObject obj, bool bIsReverse = false)
        {
            if (obj == null)
            {
                return;
            }

            // Every UITweener on the object is reset to its beginning, then played forward, or in
            // reverse when bIsReverse is true.
            UITweener[] arrTweener = obj.GetComponents<UITweener>();
            if (arrTweener != null)
            {
                Int32 count = arrTweener.Length;
                for (int i = 0; i < count; ++i)
                {
                    arrTweener[i].ResetToBeginning();
                    if (bIsReverse == false)
                    {
                        arrTweener[i].PlayForward();
                    }
                    else
                    {
                        arrTweener[i].PlayReverse();
                    }
                }
            }
        }
        #endregion
    }
}
