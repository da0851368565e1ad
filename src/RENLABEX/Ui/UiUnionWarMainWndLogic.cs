/*
 * Runs the union-war main battle HUD and subscribes to the union-war logic's stage and score
 * events while open. Stage changes become an end time, countdown windows and a delayed charge
 * effect. Score updates become milestone notices and score-animation events. Views listen on the
 * public delegates, which this class raises from those handlers. The window opens only during a
 * union war, and Close resets both scores and the first-break flag for the next battle.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarMainWndLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionFightWindow/ui_UnionFightWindow.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        private int m_EndTime = 0;
        /// <summary>
        /// Stage end as a tick-count value. It stays 0 until a stage update or SetEnterStageTime
        /// sets it.
        /// </summary>
        public int EndTime { get { return m_EndTime; } }

        /// <summary>
        /// Score step for the score animation, taken as a percentage of the victory score in
        /// integer math. A victory score of 1000 with a share of 10 gives 100. It is read from
        /// config on each access.
        /// </summary>
        public int ScoreAniPlayNum { get { return RENLABEX.Data.UnionWarConfigData.GetData().unionvictorynum * RENLABEX.Data.UnionWarConfigData.GetData().unionpromptshare / 100; } }

        private int m_nOwnerScore = 0;
        public int OwnerScore
        {
            set
            {
                // The first-break notice needs a non-zero previous score, so the first update
                // after opening never raises it. The flag is shared with EnemyScore, so only the
                // side that reaches the threshold first gets the notice.
                if ((0 != m_nOwnerScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptfirst <= value) && (false == m_bIsFirstBreakShowed))
                {
                    m_bIsFirstBreakShowed = true;
                    ShowNoticeByType(E_UnionWarScoreTipType.OwnerFirstBreak, RENLABEX.Data.UnionWarConfigData.GetData().unionpromptfirst);
                }

                // Fires only on the update that crosses the warning value from below, for example
                // 780 to 820 with a warning of 800.
                if ((0 != m_nOwnerScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning > m_nOwnerScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning <= value))
                {
                    ShowNoticeByType(E_UnionWarScoreTipType.OwnerAboutToFinish, RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning);
                }

                // Integer division puts scores into buckets of ScoreAniPlayNum, and the event
                // fires when the new value lands in a higher bucket. With a step of 100, going
                // from 180 to 210 moves from bucket 1 to bucket 2.
                if ((m_nOwnerScore / ScoreAniPlayNum < value / ScoreAniPlayNum) && (null != EventScoreAniPlay))
                {
                    EventScoreAniPlay.Invoke(true);
                }

                // Stored last so the checks above compare the old value with the new one.
                m_nOwnerScore = value; 
            }
            get { return m_nOwnerScore; }
        }

        private int m_nEnemyScore = 0;
        public int EnemyScore
        {
            set
            {
                // Same rules as OwnerScore, but with the enemy notices and false passed to the
                // animation event.
                if ((0 != m_nEnemyScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptfirst <= value) && (false == m_bIsFirstBreakShowed))
                {
                    m_bIsFirstBreakShowed = true;
                    ShowNoticeByType(E_UnionWarScoreTipType.EnemyFirstBreak, RENLABEX.Data.UnionWarConfigData.GetData().unionpromptfirst);
                }

                if ((0 != m_nEnemyScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning > m_nEnemyScore) && (RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning <= value))
                {
                    ShowNoticeByType(E_UnionWarScoreTipType.EnemyAboutToFinish, RENLABEX.Data.UnionWarConfigData.GetData().unionpromptwarning);
                }

                if ((m_nEnemyScore / ScoreAniPlayNum < value / ScoreAniPlayNum) && (null != EventScoreAniPlay))
                {
                    EventScoreAniPlay.Invoke(false);
                }

                m_nEnemyScore = value;
            }
            get { return m_nEnemyScore; }
        }
        private E_UnionWarBattleStage m_eStage = E_UnionWarBattleStage.None;
        public E_UnionWarBattleStage UnionWarBattleStage { get { return m_eStage; } }

        public CUnionWarBattleInfo UnionWarBattleInfo { get { return m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo; } }

        public delegate void DelegatePointsRefresh(int ownerPoint, int enemyPoint);
        public DelegatePointsRefresh EventPointsRefresh;

        public delegate void DelegateBattleStageChange(RENLABEX.Game.E_UnionWarBattleStage stage);
        public DelegateBattleStageChange EventBattleStageChange;

        public delegate void DelegateScoreAniPlay(bool isSelfForce);
        public DelegateScoreAniPlay EventScoreAniPlay;

        public delegate void DelegatePlayChargeEffect();
        public DelegatePlayChargeEffect EventPlayChargeEffect;

        public UiUnionWarMainWndLogic(CMoudlePlay aMoudlePlay) { m_iMoudlePlay = aMoudlePlay; }

        public override void Open()
        {
            if (!RefreshWndIsShow())
            {
                return;
            }
            // When opening mid-battle with a score already at or past the first threshold, the
            // first-break notice is suppressed.
            if (m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.EnemyBattlePoint >= UnionWarConfigData.GetData().unionpromptfirst
                || m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.OwnerBattlePoint >= UnionWarConfigData.GetData().unionpromptfirst)
            {
                m_bIsFirstBreakShowed = true;
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            m_iMoudlePlay.LogicUnionWar.EventUnionWarStageChang += HandleStageUpdate;
            m_iMoudlePlay.LogicUnionWar.EventUnionWarPointsRefresh += HandlePointsRefresh;
            base.Open();
        }

        public override void Close()
        {
            // Scores are reset through the setters, so the next battle's first update again counts
            // as a first reading.
            OwnerScore = 0;
            EnemyScore = 0;
            m_bIsFirstBreakShowed = false;
            m_iMoudlePlay.LogicUnionWar.EventUnionWarStageChang -= HandleStageUpdate;
            m_iMoudlePlay.LogicUnionWar.EventUnionWarPointsRefresh -= HandlePointsRefresh;
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            RefreshWndIsShow();

            base.OnSelfEnterScene();
        }

        private bool RefreshWndIsShow()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The Open stage keeps the previous end time, and every other stage sets it to now plus
        /// EndTime. EndTime is treated as milliseconds: 5000 gives a 5-second countdown and, for
        /// Ready and HalfTimeNearEnd, a charge effect after 4. Every stage, including those that
        /// start no countdown, is passed on to EventBattleStageChange at the end.
        /// </summary>
        private void HandleStageUpdate(E_UnionWarBattleStage stage, int EndTime)
        {
            m_eStage = stage;

            if (E_UnionWarBattleStage.Open != stage)
            {
                m_EndTime = CTools.TickCount() + EndTime;
            }
            
            if (E_UnionWarBattleStage.Ready == stage)
            {
                StartCountDown((EndTime / 1000), E_CountDownType.StartBattle);
                HandlePlayChargeEffect(((EndTime/ 1000) - 1));
            }
            else if (E_UnionWarBattleStage.BeAboutToHalfTime == stage)
            {
                StartCountDown((EndTime / 1000), E_CountDownType.BeAboutToHalfTime);
            }
            else if (E_UnionWarBattleStage.HalfTimeNearEnd == stage)
            {
                StartCountDown((EndTime / 1000), E_CountDownType.StartBattle);
                HandlePlayChargeEffect(((EndTime / 1000) - 1));
            }
            else if (E_UnionWarBattleStage.BattleNearEnd == stage)
            {
                StartCountDown((EndTime / 1000), E_CountDownType.BeAboutToEnd);
            }
            
            if (null != EventBattleStageChange)
            {
                EventBattleStageChange.Invoke(stage);
            }
        }

        /// <summary>
        /// Listeners get the raw points before the setters run, so notices and the animation event
        /// come after the refresh event.
        /// </summary>
        private void HandlePointsRefresh(int _ownerPoint, int _enemyPoint)
        {
            if (null != EventPointsRefresh)
            {
                EventPointsRefresh.Invoke(_ownerPoint, _enemyPoint);
            }

            OwnerScore = _ownerPoint;
            EnemyScore = _enemyPoint;
        }

        private void HandlePlayChargeEffect(int waitTime)
        {
            // Any pending charge-effect timer is cancelled first, so only the latest stage's
            // effect plays. The callback stops this object's timers again before it raises the
            // event.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, waitTime, delegate(object p)
            {
                TimeCallBack.StopAllSelf(this);

                if (null != EventPlayChargeEffect)
                {
                    EventPlayChargeEffect.Invoke();
                }

            }, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Sets the end time relative to now, in the same milliseconds as stage updates, without
        /// changing the stored stage.
        /// </summary>
        public void SetEnterStageTime(int _nTime)
        {
            m_EndTime = CTools.TickCount() + _nTime;
        }

        /// <summary>
        /// Remaining time in seconds as a float, which turns negative once the end time has passed.
        /// With 2500 ms left it returns 2.5.
        /// </summary>
        public float GetResidueTime()
        {
            return (m_EndTime - CTools.TickCount()) / 1000f;
        }

        /// <summary>
        /// Set once a first-break notice has been shown, or at Open when either side is already
        /// past the threshold. Only Close clears it.
        /// </summary>
        private bool m_bIsFirstBreakShowed = false;
        private void StartCountDown(int countDownTime, E_CountDownType countDownType)
        {
            // Passes both the exact remaining seconds and the whole-second count from the stage
            // message to the countdown window.
            m_iMoudlePlay.UICountDownLogic.Open(GetResidueTime(), countDownType, countDownTime, 0.7f, m_iMoudlePlay.LogicUnionWar.IsInUnionWar);
        }

        private void ShowNoticeByType(E_UnionWarScoreTipType _tipType, int _points)
        {
            // Both first-break cases share one text and both about-to-finish cases share another;
            // only the union name differs. Any other tip type leaves the empty string, which is
            // still passed to the notice.
            string _TipTxtShow = "";
            switch(_tipType)
            {
                case E_UnionWarScoreTipType.OwnerFirstBreak:
                    _TipTxtShow = string.Format(CTools.GetTextByStrID(90098970), m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.OwnerUnionName, _points);
                    break;
                case E_UnionWarScoreTipType.EnemyFirstBreak:
                    _TipTxtShow = string.Format(CTools.GetTextByStrID(90098970), m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.EnemyUnionName, _points);
                    break;
                case E_UnionWarScoreTipType.OwnerAboutToFinish:
                    _TipTxtShow = string.Format(CTools.GetTextByStrID(90098971), m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.OwnerUnionName, _points);
                    break;
                case E_UnionWarScoreTipType.EnemyAboutToFinish:
                    _TipTxtShow = string.Format(CTools.GetTextByStrID(90098971), m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.EnemyUnionName, _points);
                    break;
            }
            m_iMoudlePlay.UICommonNotice.ShowNotice(_TipTxtShow, 0, true, false);
        }

        CAudioHelper aAudioHelper;
        /// <summary>
        /// Keeps only one effect sound. The previous one is destroyed before a new one starts, and
        /// an id of zero or less just stops the current sound.
        /// </summary>
        public void PlayAudio(int nAudioId)
        {
            if (aAudioHelper != null)
            {
                aAudioHelper.Destory();
                aAudioHelper = null;
            }
            if (nAudioId > 0)
            {
                aAudioHelper = m_iMoudlePlay.World.AudioPlay.Play(nAudioId, CLogicAudioPlay.AudioType.Effect);
            }
        }
    }
}
