/*
 * Shows a timed result panel for a special task and closes it on its own. Init takes the logic
 * object, hides both task-type roots and sets the slide tween to 0.5 seconds. Each ShowFinished
 * replays the slide-in tween and then fills the panel from the logic. It shows the description,
 * title textures and root that match the task type, plus up to three reward items. It then arms
 * two chained one-shot timers. After 4.5 seconds the tween plays in reverse, and 0.5 seconds later
 * the logic closes the panel. Release stops both timers and drops the logic reference.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using static TimeCallBack;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCareerTaskDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("title,先忽略")]
        private UILabel                         m_uiLabelTitleName;

        [SerializeField, Tooltip("TitleSprite")]
        private UITexture                       m_uiSpriteTitle;

        [SerializeField, Tooltip("TitleSpriteBg")]
        private UITexture                       m_uiSpriteTitleBg;

        [SerializeField, Tooltip("奖励table")]
        private UITable                         m_uiTableRewards;

        [SerializeField, Tooltip("奖励1信息")]
        private TaskRewardsPanel                m_uiFirstRewardsPanel;

        [SerializeField, Tooltip("奖励2信息")]
        private TaskRewardsPanel                m_uiSecondsRewardsPanel;

        [SerializeField, Tooltip("奖励3信息")]
        private TaskRewardsPanel                m_uiThreeRewardsPanel;

        [SerializeField, Tooltip("通关时间")]
        private UILabel                         m_uiClearanceTime;

        [SerializeField, Tooltip("今日次数")]
        private UILabel                         m_uiLabelTodayTime;

        [SerializeField, Tooltip("des")]
        private UILabel                         m_uiLabelDes;
        
        [SerializeField, Tooltip("tween动画")]
        private UITweener                       m_uiTweenPos;

        [SerializeField, Tooltip("十六卦任务时间和次数root")]
        private Transform                       m_traHexagramsRoot;

        [SerializeField, Tooltip("职业任务root")]
        private Transform                       m_traCareerTaskRoot;

        [SerializeField, Tooltip("职业任务显示次数")]
        private UILabel                         m_uiLabelCareerTime;

        [SerializeField, Tooltip("关闭,先忽略")]
        private GameObject                      m_objCloseCollider;

        /// <summary>
        /// Typed copy of the base UiLogic, set in Init and cleared in Release. Setup returns at
        /// once while it is null, and the close callback skips Close.
        /// </summary>
        private UiCareerTaskLogic               m_iUiLogic                  = null;

        /// <summary>
        /// TweenPosition found on the same GameObject as m_uiTweenPos. It is cached in Init and
        /// looked up again by SetTweenPos and SetDefaultTween if still null.
        /// </summary>
        private TweenPosition                   m_TweenPos                  = null;

        /// <summary>
        /// One-shot timer that fires 4.5 seconds after each show to start the reverse tween.
        /// </summary>
        private Timer                           m_uiBackTimer               = new Timer();

        /// <summary>
        /// One-shot timer armed by the back-timer callback. It fires 0.5 seconds later and closes
        /// the panel.
        /// </summary>
        private Timer                           m_uiCloseTimer              = new Timer();

        #region
        public override void Init()
        {
            if (UiLogic != null)
            {
                // A plain cast, so a UiLogic of any other type throws an InvalidCastException here
                // instead of leaving the field null.
                m_iUiLogic = (UiCareerTaskLogic)UiLogic;
            }

            if (m_objCloseCollider != null)
            {
                m_objCloseCollider.gameObject.AddClickEvent(OnClickClose);
            }

            // Both roots start hidden. Setup turns on only the one that matches the task type, and
            // any other type leaves both hidden.
            if (m_traHexagramsRoot != null)
            {
                m_traHexagramsRoot.gameObject.SetActive(false);
            }

            if (m_traCareerTaskRoot != null)
            {
                m_traCareerTaskRoot.gameObject.SetActive(false);
            }

            if (m_uiTweenPos != null)
            {
                // 0.5 seconds equals the close-timer delay, so the reverse slide finishes about
                // when Close is called.
                m_uiTweenPos.duration = 0.5f;

                m_TweenPos = m_uiTweenPos.GetComponent<TweenPosition>();
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // The order matters: the tween restarts first, Setup then fills the content, and
            // SetClose arms the auto-close countdown last.
            SetTweenPos();

            Setup();

            SetClose();

            base.ShowFinished();
        }

        private void Setup()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            //根据不同任务类型显示不同ui
            if (m_uiLabelDes != null)
            {
                // CareerTask fills its count label directly. Hexagrams fills the today count and
                // clearance time through SetCurTaskProgress. Any other type leaves the
                // description, textures and roots as they were.
                switch (m_iUiLogic.eSpecialTaskType)
                {
                    case E_SpecialTaskType.CareerTask:

                        m_uiLabelDes.text = CTools.GetTextByStrID(90100432);

                        if (m_traCareerTaskRoot != null)
                        {
                            m_traCareerTaskRoot.gameObject.SetActive(true);
                        }

                        if (m_uiSpriteTitleBg != null)
                        {
                            SetTexture(m_uiSpriteTitleBg, 91203178);
                        }

                        if (m_uiSpriteTitle != null)
                        {
                            SetTexture(m_uiSpriteTitle, 91203180);
                        }

                        if (m_uiLabelCareerTime != null)
                        {
                            // The looked-up text is a format string, and its placeholder receives
                            // the logic's finish count.
                            m_uiLabelCareerTime.text = string.Format(CTools.GetTextByStrID(90100433), m_iUiLogic.nFinishCount);
                        }
                        break;
                    case E_SpecialTaskType.Hexagrams:
                        m_uiLabelDes.text = CTools.GetTextByStrID(90100431);

                        if (m_traHexagramsRoot != null)
                        {
                            m_traHexagramsRoot.gameObject.SetActive(true);
                        }

                        SetCurTaskProgress();

                        if (m_uiSpriteTitleBg != null)
                        {
                            SetTexture(m_uiSpriteTitleBg, 91203177);
                        }

                        if (m_uiSpriteTitle != null)
                        {
                            SetTexture(m_uiSpriteTitle, 91203179);
                        }

                        break;
                    default:
                        break;
                }

            }

            // All three panels are reset with SetDefault(false) first, and only a panel that gets
            // an item is set back with SetDefault(true). With two rewards, for example, the third
            // panel keeps the false state from the last show.
            if (m_uiFirstRewardsPanel != null)
            {
                m_uiFirstRewardsPanel.SetDefault(false);
            }

            if (m_uiSecondsRewardsPanel != null)
            {
                m_uiSecondsRewardsPanel.SetDefault(false);
            }

            if (m_uiThreeRewardsPanel != null)
            {
                m_uiThreeRewardsPanel.SetDefault(false);
            }

            //当前任务的奖励信息
            if (m_iUiLogic.ltCareerTaskInfo != null)
            {
                if (m_iUiLogic.ltCareerTaskInfo.Count > 0)
                {
                    // List index 0, 1 and 2 map to the first, second and third panel. Entries past
                    // index 2 are not shown.
                    CTaskRewardsInfo firstItemInfo = m_iUiLogic.ltCareerTaskInfo[0];

                    if (m_uiFirstRewardsPanel != null && firstItemInfo != null
                        && m_uiFirstRewardsPanel.m_uiSpriteItemIcon != null
                        && m_uiFirstRewardsPanel.m_uiLabelItemCount != null)
                    {
                        m_uiFirstRewardsPanel.SetDefault(true);
                        // The icon path comes from the reward's item data. Each panel is filled
                        // only when its icon sprite and count label are both assigned.
                        SetIcon(m_uiFirstRewardsPanel.m_uiSpriteItemIcon, firstItemInfo.aItemData.icon.SourcePath, null, false);
                        m_uiFirstRewardsPanel.m_uiLabelItemCount.text = firstItemInfo.nItemCount.ToString();

                    }
                }

                if (m_iUiLogic.ltCareerTaskInfo.Count > 1)
                {
                    CTaskRewardsInfo secondItemInfo = m_iUiLogic.ltCareerTaskInfo[1];

                    if (m_uiSecondsRewardsPanel != null && secondItemInfo != null 
                        && m_uiSecondsRewardsPanel.m_uiSpriteItemIcon != null
                        && m_uiSecondsRewardsPanel.m_uiLabelItemCount != null)
                    {
                        m_uiSecondsRewardsPanel.SetDefault(true);
                        SetIcon(m_uiSecondsRewardsPanel.m_uiSpriteItemIcon, secondItemInfo.aItemData.icon.SourcePath, null, false);
                        m_uiSecondsRewardsPanel.m_uiLabelItemCount.text = secondItemInfo.nItemCount.ToString();
                    }

                }

                if (m_iUiLogic.ltCareerTaskInfo.Count > 2)
                {
                    CTaskRewardsInfo threeItemInfo = m_iUiLogic.ltCareerTaskInfo[2];

                    if (m_uiThreeRewardsPanel != null && threeItemInfo != null
                        && m_uiThreeRewardsPanel.m_uiSpriteItemIcon != null
                        && m_uiThreeRewardsPanel.m_uiLabelItemCount != null)
                    {
                        m_uiThreeRewardsPanel.SetDefault(true);
                        SetIcon(m_uiThreeRewardsPanel.m_uiSpriteItemIcon, threeItemInfo.aItemData.icon.SourcePath, null, false);
                        m_uiThreeRewardsPanel.m_uiLabelItemCount.text = threeItemInfo.nItemCount.ToString();

                    }
                }

                // Runs after the panels' states change, so the table lays out again around the
                // panels that are now shown.
                if (m_uiTableRewards != null)
                {
                    m_uiTableRewards.Reposition();
                }
            }
        }

        /// <summary>
        /// Resets the tween before playing it forward, so every show slides in from the start point
        /// even if an earlier reverse left it elsewhere.
        /// </summary>
        private void SetTweenPos()
        {
            if (m_uiTweenPos != null)
            {
                if (m_TweenPos == null)
                {
                    m_TweenPos = m_uiTweenPos.GetComponent<TweenPosition>();
                }
               
                m_TweenPos.ResetToBeginning();
                m_TweenPos.PlayForward();
            }

        }

        //设置默认动画
        private void SetDefaultTween()
        {
            if (m_uiTweenPos != null)
            {
                if (m_TweenPos == null)
                {
                    m_TweenPos = m_uiTweenPos.GetComponent<TweenPosition>();
                }
                m_TweenPos.PlayReverse();
            }
        }
        //显示当前进度
        private void SetCurTaskProgress()
        {
            if (m_iUiLogic != null)
            {
                if (m_uiLabelTodayTime != null)
                {
                    TaskTemplate TaskData = AData<TaskTemplate>.Dict[4001];
                    if (TaskData != null && TaskData != null && TaskData.propData != null && TaskData.propData.maxTimesArr != null)
                    {
                        int nCurcount = m_iUiLogic.nFinishCount;
                        int nArrlen = TaskData.propData.maxTimesArr.Length;
                        if (nArrlen <= 0)
                        {
                            // An empty maxTimesArr returns from the whole method, which also skips
                            // the clearance-time label below.
                            return;
                        }
                        int ntotalCount = TaskData.propData.maxTimesArr[nArrlen - 1];
                        m_uiLabelTodayTime.text = nCurcount + "/" + ntotalCount;
                    }
                }
               
                if (m_uiClearanceTime != null && m_iUiLogic.MoudlePlay.World != null)
                {
                    // The world's nContinueTime is passed as the argument to the looked-up text.
                    m_uiClearanceTime.text = CTools.GetTextByStrID(90090824, m_iUiLogic.MoudlePlay.World.nContinueTime);
                }

            }
        }
        //设置关闭界面
        private void SetClose()
        {
            TimeCallBack.StopAllSelf(m_uiBackTimer);

            TimeCallBack.StopAllSelf(m_uiCloseTimer);

            TimeCallBack.DelegateNormalCallBack delegateNormalCallBack = delegate (object obj)
            {
                SetDefaultTween();

                // The back timer is a one-shot, so it is stopped inside its own callback before
                // the close timer is armed.
                TimeCallBack.StopAllSelf(m_uiBackTimer);

                TimeCallBack.DelegateNormalCallBack delegateNormalCloseCallBack = delegate (object Closeobj)
                {
                    // If Release has already cleared the logic, the delayed close does nothing.
                    if (m_iUiLogic != null)
                    {
                        m_iUiLogic.Close();

                        TimeCallBack.StopAllSelf(m_uiCloseTimer);
                    }
                    return;
                };
                TimeCallBack.BeginForNormalCallBack(m_uiCloseTimer, .5f, delegateNormalCloseCallBack, TimeCallBack.E_Style.E_Style_Once);

                return;
            };
            TimeCallBack.BeginForNormalCallBack(m_uiBackTimer, 4.5f, delegateNormalCallBack, TimeCallBack.E_Style.E_Style_Once);

        }
        
        //点击关闭
        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
        //释放
        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_uiBackTimer);

            TimeCallBack.StopAllSelf(m_uiCloseTimer);

            m_iUiLogic = null;

            base.Release();
        }
        #endregion
    }
}
