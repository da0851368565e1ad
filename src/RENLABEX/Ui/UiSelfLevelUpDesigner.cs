/*
 * Drives a level-up popup that fills its labels and icons from a UiSelfLevelUpLogic, then runs
 * effects, a background fade, an auto-close and a click lock on timers started with Invoke by
 * method name. Closing takes one or two stages, tracked by curState. When the logic reports a new
 * function, the first stage swaps FirstHideObj for the new-function view and a second timer closes
 * the popup; otherwise the popup closes directly. While a loading screen runs, the anchor is
 * parked far off-screen and then put back. Release cancels every timer, releases the effects and
 * unsubscribes the loading events, so it must follow each Init.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSelfLevelUpDesigner : NGUIDesignerBase
    {
        #region logic
        [SerializeField]
        [Header("当前等级")]
        private UILabel theCurLevel;
        [SerializeField]
        [Header("当前显示图片")]
        private UISprite theCurLevel_sprite;
        [SerializeField]
        [Header("当前奖励文字")]
        private UILabel theCurLevel_reward_label;

        [SerializeField]
        [Header("下级显示图片")]
        private UISprite theNextLevel_sprite;
        [SerializeField]
        [Header("下级显示文字")]
        private UILabel theNextLevel_reward_label;
        [SerializeField]
        [Header("动画显示相关")]
        private UITweener[] m_Tweener;

        [SerializeField]
        [Tooltip("提升排名root")]
        private Transform m_traLevel_up_Root;
        [SerializeField]
        [Tooltip("超过百分多少")]
        private UILabel m_uiLabelOutride;
        [SerializeField]
        [Tooltip("当前自己的排名")]
        private UILabel m_uiLabelCurSelfRank;

        [SerializeField]
        [Header("下级显示整体")]
        private GameObject theOpenNext_Obj;
        [SerializeField]
        [Header("满级显示文字")]
        private UILabel theMax_Des;

        [SerializeField]
        [Header("界面Anchor")]
        private GameObject m_uiAnchor;

        [SerializeField]
        [Header("本级特效")]
        private UiEffectLoadPanel OpenLevelEffect;
        [SerializeField]
        [Header("本级功能文字特效")]
        private UiEffectLoadPanel OpenFunctionEffect;
        [SerializeField]
        [Header("下级特效")]
        private UiEffectLoadPanel NextLevelEffect;
        [SerializeField]
        [Header("第一个隐藏节点")]
        private GameObject[] FirstHideObj;

        //新功能
        [Header("新功能开启界面")]
        [SerializeField]
        [Tooltip("新功能开启界面root")]
        private GameObject m_objOpenFuncRoot;
        [SerializeField]
        [Tooltip("功能图片（大）")]
        private UITexture m_uiFuncBigIcon;
        [SerializeField]
        [Tooltip("功能动画root")]
        private GameObject m_objFunc;
        [SerializeField]
        [Tooltip("功能文字（大）")]
        private UILabel m_uiCurrentLevelTxt;
        [SerializeField]
        [Tooltip("功能背景特效")]
        private UiEffectLoadPanel m_uiEffect;
        [SerializeField]
        [Tooltip("背景BG隐藏动画")]
        private TweenAlpha m_aBgTweenAlpha;
        #endregion

        #region def
        private UiSelfLevelUpLogic m_Logic;

        [SerializeField]
        [Header("本级特效延迟时间")]
        private float OpenLevelEffectDelay = 1f;
        [SerializeField]
        [Header("本级功能文字特效延迟时间")]
        private float OpenFunctionEffectDelay = 1f;
        [SerializeField]
        [Header("下级特效延迟时间")]
        private float NextLevelEffectDelay = 1.5f;
        [Header("背景BG隐藏动画延时")]
        public float m_uiTweenDelayTime = 4.5f;
        [Header("第一阶段关闭时间")]
        public float Auto_Close_Time = 5f;
        [Header("第二阶段关闭时间")]
        public float Auto_Close_Time_2 = 5f;
        [Header("第一阶段强制观看时间")]
        public float Force_Watch_Time = 2f;

        /// <summary>
        /// Stage marker: 0 is the first stage, and AutoHideFirst sets it to 1 when it switches to
        /// the new-function view; the next-level effect, auto-hide and click handler all read it.
        /// </summary>
        private int curState = 0;
        /// <summary>
        /// Set in Init and cleared by ReleaseClickLock after Force_Watch_Time, so clicks on the
        /// anchor do nothing during that window.
        /// </summary>
        private bool bIsClickLocked = false;

        //临时变量记录坐标下降时候，对应的坐标值
        private Vector3 cacheVector3 = new Vector3(-9999, -9999, -9999);
        //这个值已经被隐藏掉了 不用再次隐藏
        private bool IsAlreadyHide = false;

        #endregion

        public override void Init()
        {
            // A direct cast, so Init throws InvalidCastException if UiLogic is any other logic
            // type.
            m_Logic = (UiSelfLevelUpLogic)this.UiLogic;

            if (m_uiAnchor != null)
            {
                UIEventListener.Get(m_uiAnchor).onClick = OnClickClose;
            }

            if (FirstHideObj != null)
            {
                for (int i = 0; i < FirstHideObj.Length; i++)
                {
                    // These objects are re-shown on every Init because AutoHideFirst hides them
                    // when it enters the second stage.
                    FirstHideObj[i].FastSetActive(true);
                }
            }
            SetTheDesigner();

            // Invoke looks methods up by name, so these strings must match the method names and
            // the CancelInvoke strings in Release. With the defaults, the level and function-text
            // effects start at 1s, the next-level effect at 1.5s and the auto-hide at 5s.
            Invoke("PlayOpenLevelEffect", OpenLevelEffectDelay);
            Invoke("PlayOpenFunctionEffect", OpenFunctionEffectDelay);
            Invoke("PlayNextOpenLevelEffect", NextLevelEffectDelay);

            Invoke("AutoHideFirst", Auto_Close_Time);

            // The background fade is only scheduled for a single-stage popup; with a new function
            // the second-stage view takes over instead.
            if (!m_Logic.IsNewFunc)
            {
                Invoke("PlayBgHideTween", m_uiTweenDelayTime);
            }

            bIsClickLocked = true;
            // With the default Force_Watch_Time of 2s, the first click that can close or advance
            // the popup comes 2s after Init.
            Invoke("ReleaseClickLock", Force_Watch_Time);

            // Both handlers are removed in Release; skipping Release would leave them subscribed
            // and add a second pair on the next Init.
            CGameMaster.Instance.UiLoading.EventOpenFinish += HandleLoadingStart;
            CGameMaster.Instance.UiLoading.EventLoadingRealClose += HandleLoadingEnd;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_aBgTweenAlpha != null)
            {
                // Plays the TweenScale on the background object (not the TweenAlpha itself)
                // forward from its start; if there is no TweenScale it does nothing.
                PlayTweenByType<TweenScale>(m_aBgTweenAlpha.gameObject, false);
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            curState = 0;
            bIsClickLocked = false;
            SetHideSceneTween(false);
            CancelInvoke("PlayOpenLevelEffect");
            CancelInvoke("PlayNextOpenLevelEffect");
            CancelInvoke("AutoHideFirst");
            CancelInvoke("AutoClose");
            CancelInvoke("PlayOpenFunctionEffect");
            CancelInvoke("PlayBgHideTween");
            CancelInvoke("ReleaseClickLock");

            if (OpenLevelEffect != null)
            {
                OpenLevelEffect.SetActive(false);
                OpenLevelEffect.Release();
            }
            if (NextLevelEffect != null)
            {
                NextLevelEffect.SetActive(false);
                NextLevelEffect.Release();
            }
            if (OpenFunctionEffect != null)
            {
                OpenFunctionEffect.SetActive(false);
                OpenFunctionEffect.Release();
            }

            CGameMaster.Instance.UiLoading.EventOpenFinish -= HandleLoadingStart;
            CGameMaster.Instance.UiLoading.EventLoadingRealClose -= HandleLoadingEnd;

            // Restores the anchor in case Release comes while a loading screen has it parked
            // off-screen, so the next Init does not start hidden.
            HideGameObjectByZ(m_uiAnchor, false);

            base.Release();

        }

        //设置为当前的界面状态
        void SetTheDesigner()
        {
            // The new-function root stays hidden until AutoHideFirst enters the second stage.
            CTools.SetActive(m_objOpenFuncRoot, false);

            if (m_aBgTweenAlpha != null)
            {
                UIWidget widget = m_aBgTweenAlpha.gameObject.GetComponent<UIWidget>();
                if (widget != null)
                {
                    // Resets the background to fully opaque, because an earlier PlayBgHideTween
                    // may have faded it out.
                    widget.alpha = 1;
                }
            }

            if (m_Logic.IsNewFunc)
            {
                //设置新功能整体
                SetTexture(m_uiFuncBigIcon, m_Logic.NewFunc_icon_path);
                SetLabelText(m_uiCurrentLevelTxt, m_Logic.CurLevel_txt);
            }

            SetHideSceneTween(true);

            SetLabelText(theCurLevel, m_Logic.CurLevel.ToString());
            SetLabelText(theCurLevel_reward_label, m_Logic.CurLevel_txt);
            SetIcon(theCurLevel_sprite, m_Logic.CurLevel_icon_path);

            SetLabelText(theNextLevel_reward_label, m_Logic.NextLevel_txt);
            SetIcon(theNextLevel_sprite, m_Logic.NextLevel_icon_path);

            // The next-level group and the max-level text are opposites: exactly one shows, chosen
            // by whether CurLevel equals levelup_end_level.
            CTools.SetActive(theOpenNext_Obj, !(m_Logic.CurLevel == GameConfigData.Get().levelup_end_level));

            if (theMax_Des != null)
            {
                theMax_Des.gameObject.SetActive(m_Logic.CurLevel == GameConfigData.Get().levelup_end_level);
            }

            if (m_Logic.CurLevel == GameConfigData.Get().levelup_end_level)
            {
                // At the last level there is no next level to show, so NextLevel_txt goes into the
                // max-level label instead.
                SetLabelText(theMax_Des, m_Logic.NextLevel_txt);
            }

            SetRoleCurRankInfo();
        }

        void SetRoleCurRankInfo()
        {

            if (m_traLevel_up_Root != null)
            {
                // The rank block starts shown only outside the battle server; the checks below can
                // still hide it.
                m_traLevel_up_Root.gameObject.SetActive(!CGameMaster.Instance.MoudlePlay.bInBattleServer);
            }
            if (m_uiLabelOutride != null)
            {
                m_uiLabelOutride.gameObject.SetActive(false);
            }
            if (m_uiLabelCurSelfRank != null)
            {
                m_uiLabelCurSelfRank.gameObject.SetActive(false);
            }

            //获得停服最高等级
            int shut_level = GameConfigData.Get().shut_level;
            // The percentage and rank lines appear only up to shut_level. Above it the whole rank
            // root is hidden, whatever the battle-server check set.
            if (m_Logic.CurLevel <= shut_level)
            {
                if (m_uiLabelOutride != null)
                {
                    float per = m_Logic.GetCurLocationByLevel();
                    // The "beaten X%" line shows only for a positive value. GetCurLocationByLevel
                    // is called again for the text, so both calls must return the same value.
                    if (per > 0)
                    {
                        m_uiLabelOutride.gameObject.SetActive(true);
                        m_uiLabelOutride.text = string.Format(CTools.GetTextByStrID(90096453), m_Logic.GetCurLocationByLevel());
                    }
                }
                int rank = m_Logic.GetLevelRank();
                // A rank of -1 means there is no rank to show, so that label stays hidden.
                if (rank != -1 && m_uiLabelCurSelfRank != null)
                {
                    m_uiLabelCurSelfRank.gameObject.SetActive(true);
                    m_uiLabelCurSelfRank.text = string.Format(CTools.GetTextByStrID(90096454), rank.ToString());
                }
            }
            else
            {
                if (m_traLevel_up_Root != null)
                {
                    m_traLevel_up_Root.gameObject.SetActive(false);
                }
            }
        }

        //播放本级质感的特效
        void PlayOpenLevelEffect()
        {
            if (OpenLevelEffect != null)
            {
                OpenLevelEffect.SetActive(true);
            }
        }
        //播放本级级质感文字的特效
        void PlayOpenFunctionEffect()
        {
            if (OpenFunctionEffect != null)
            {
                OpenFunctionEffect.SetActive(true);
            }
        }
        //播放下一级质感的特效
        void PlayNextOpenLevelEffect()
        {
            // Skipped once the popup has moved on to the second stage (curState 1), so the effect
            // cannot appear over the new-function view.
            if (curState == 0 && NextLevelEffect != null)
            {
                NextLevelEffect.SetActive(true);
            }
        }
        //播放背景遮挡动画
        void PlayBgHideTween()
        {
            if (m_aBgTweenAlpha != null)
            {
                // Rewinding first makes the fade start from full opacity each time, even if it has
                // already run.
                m_aBgTweenAlpha.ResetToBeginning();
                m_aBgTweenAlpha.PlayForward();
            }
        }
        //释放点击锁
        void ReleaseClickLock()
        {
            bIsClickLocked = false;
        }

        /// <summary>
        /// Plays the first component of type T on obj from its start, forward or backward; a null
        /// obj or a missing component is ignored.
        /// </summary>
        void PlayTweenByType<T>(GameObject obj, bool bIsReverse = false) where T : UITweener
        {
            if (obj == null)
            {
                return;
            }
            T type_tween = obj.GetComponent<T>();
            if (type_tween == null)
            {
                return;
            }
            type_tween.ResetToBeginning();
            if (bIsReverse)
            {
                type_tween.PlayReverse();
            }
            else
            {
                type_tween.PlayForward();
            }
        }
        /// <summary>
        /// Restarts every UITweener on obj in the chosen direction; with no tweeners the loop just
        /// does nothing.
        /// </summary>
        void PlayObjTweener(GameObject obj, bool bIsReverse = false)
        {
            if (obj == null)
            {
                return;
            }
            UITweener[] tweeners = obj.GetComponents<UITweener>();
            if (tweeners == null)
            {
                return;
            }
            for (int i = 0, imax = tweeners.Length; i < imax; i++)
            {
                tweeners[i].ResetToBeginning();
                if (!bIsReverse)
                {
                    tweeners[i].PlayForward();
                }
                else
                {
                    tweeners[i].PlayReverse();
                }
            }

        }

        void AutoHideFirst()
        {
            // The first stage with a new function moves to the second stage. Every other case,
            // whether single-stage or already in stage 1, closes.
            if (curState == 0 && m_Logic.IsNewFunc)
            {
                curState = 1;
                if (FirstHideObj != null)
                {
                    for (int i = 0; i < FirstHideObj.Length; i++)
                    {
                        FirstHideObj[i].FastSetActive(false);
                    }
                }
                // Stops a pending function-text effect from starting after the switch, in case a
                // click advanced the popup before that effect's delay ran out.
                CancelInvoke("PlayOpenFunctionEffect");
                if (OpenFunctionEffect != null)
                {
                    OpenFunctionEffect.SetActive(false);
                    OpenFunctionEffect.Release();
                }
                CTools.SetActive(m_objOpenFuncRoot, true);
                if (m_uiEffect != null)
                {
                    m_uiEffect.SetActive(true);
                }
                PlayObjTweener(m_objFunc);
                if (m_uiCurrentLevelTxt != null)
                {
                    PlayObjTweener(m_uiCurrentLevelTxt.gameObject);
                }
                // With default timings, the second stage closes 5s after it opens, which is 10s
                // after Init if nobody clicks.
                Invoke("AutoClose", Auto_Close_Time_2);

            }
            else
            {
                AutoClose();
            }
        }

        void AutoClose()
        {
            m_Logic.Close();
        }

        void OnClickClose(GameObject go)
        {
            if (bIsClickLocked)
            {
                return;
            }

            // A click skips the waiting timer of the current stage. The pending call is cancelled
            // first so it cannot run again after the manual advance.
            if (curState == 0 && m_Logic.IsNewFunc)
            {
                CancelInvoke("AutoHideFirst");
                AutoHideFirst();
            }
            else
            {
                CancelInvoke("AutoClose");
                AutoClose();
            }

        }

        // 开始加载界面 -- （具体意义详见UiLoading脚本）
        void HandleLoadingStart()
        {
            HideGameObjectByZ(m_uiAnchor, true);
        }

        //界面达到目标位置
        void HandleLoadingEnd(bool bIsRealClose)
        {
            HideGameObjectByZ(m_uiAnchor, false);
        }

        /// <summary>
        /// Hides by moving the object to -9999 on each axis instead of deactivating it, and caches
        /// the real position. IsAlreadyHide stops a second hide from overwriting the cache with the
        /// off-screen position, and makes a restore without an earlier hide do nothing.
        /// </summary>
        void HideGameObjectByZ(GameObject go, bool isHide)
        {
            if (go != null)
            {
                if (isHide)
                {
                    if (!IsAlreadyHide)
                    {
                        //记录当前坐标
                        cacheVector3 = go.transform.localPosition;
                        //设置目标坐标
                        go.transform.localPosition = new Vector3(-9999, -9999, -9999);
                        IsAlreadyHide = true;
                    }
                }
                else
                {
                    if (IsAlreadyHide)
                    {
                        go.transform.localPosition = cacheVector3;
                        IsAlreadyHide = false;
                    }
                }
            }
        }
    }

}
