/*
 * Shows a ladder result detail screen: the old and new stage, a win or loss icon, the points
 * gained, and progress toward the promotion and demotion thresholds. ShowFinished reads the result
 * model from its logic, fills every panel through InitUi, and then asks PlayEffect whether a tier
 * effect applies. The effect runs only for a non-match result whose grade rose without changing
 * big level. In that case the side UI is hidden and the effect stage is shown. A timer then loads
 * the tier effect, and a second timer, after that point's play time, animates the gained stars and
 * restores the sides. In every other case the stars animate directly on the centre stage.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderTempStageDetailsDesigner : NGUIDesignerBase
    {
        [SerializeField] [Tooltip("左侧段位")] private UiLadderStagePanel m_uiLeftStage;
        [SerializeField] [Tooltip("中间段位")] private UiLadderStagePanel m_uiCenterStage;
        
        [SerializeField] [Tooltip("之前段位")]private UiLadderStagePanel m_uiLadderOldStage;
        [SerializeField] [Tooltip("现在段位2")]private UiLadderStagePanel m_uiLadderNowStage;
        [SerializeField] [Tooltip("胜利或失败的图标")]private UISprite m_uiLadderResult;
        [SerializeField] [Tooltip("奖励物品的数量")]private UILabel m_uiAwardNum;
        [SerializeField] [Tooltip("晋级点数")]private UILabel m_uiPromotionNum;
        [SerializeField] [Tooltip("降级点数")]private UILabel m_uiDemotionNum;
        [SerializeField] [Tooltip("右侧的进入动画")]private TweenPosition m_uiRightTweenPosition;
        
        [SerializeField] [Tooltip("继续按钮")] private GameObject m_uiBtnNext;
        
        /// <summary>
        /// List position is big-level id minus one, which is the same index PlayLevelEffect uses to
        /// pick the effect id.
        /// </summary>
        [Header("特效挂点 按照青铜 白银 黄金 钻石 大师 王者的顺序排序")]
        [SerializeField] private List<UiLadderPromote> m_uiLtEffectPoint;
        
        
        /// <summary>
        /// Stage panel shown only while the tier effect plays; on that path the rising stars are
        /// animated here instead of on the centre stage.
        /// </summary>
        [Header("特效的段位名字和星级")]
        [SerializeField]
        private UiLadderStagePanel m_uiEffectStage;
        
        [Header("需要隐藏Ui的挂点")]
        [SerializeField] [Tooltip("左侧的UI隐藏")] private GameObject m_uiLeftSwitch;
        [SerializeField] [Tooltip("右侧的UI隐藏")] private GameObject m_uiRightSwitch;
        
        private UiLadderTempStageDetailsLogic m_iUiLogic = null;
        private LadderTeamResultBase m_aResultModel = null;
        /// <summary>
        /// Never assigned here, so it stays at its default of zero and the tier-effect timer starts
        /// with no added delay.
        /// </summary>
        private float m_nPlayEffectDelay;
        
        
        
        /// <summary>
        /// Each tier index from 0 to 4 owns one flag, passed by reference to LoadUiEffect and
        /// RemoveUiEffect.
        /// </summary>
        private bool RankTong;
        private bool RankYin;
        private bool RankJin; 
        private bool RankZuanShi;
        private bool RankDaShi;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiLadderTempStageDetailsLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                m_aResultModel = m_iUiLogic.LadderResult;
                if (m_aResultModel != null)
                {
                    InitUi();
                    // A false result means no tier effect was scheduled, so the star rise is shown
                    // on the centre stage right away.
                    if (!PlayEffect())
                    {
                        PlayStarEffect(m_uiCenterStage);
                    }
                }
            }
            base.ShowFinished();
        }

        void SetEffectStageActive(bool bActive)
        {
            if (m_uiEffectStage != null)
            {
                m_uiEffectStage.gameObject.SetActive(bActive);
            }
        }

        private bool PlayEffect()
        {

            // Resets the effect stage and every switch first, so a repeated show does not leave an
            // earlier effect visible.
            SetEffectStageActive(false);
            for (int i = 0; i < m_uiLtEffectPoint.Count; i++)
            {
                if (m_uiLtEffectPoint[i].uiSwitch != null)
                {
                    m_uiLtEffectPoint[i].uiSwitch.SetActive(false);
                }
            }
            if (m_aResultModel != null)
            {
                // Match results never take the effect path.
                if (m_aResultModel.bMatch)
                {
                    return false;
                }
                // Example: a grade rise from 5 to 6 inside the same big level takes the effect
                // path. A rise that changes big level, an unchanged grade, a drop or a missing
                // template returns false.
                if (m_aResultModel.m_nNewLadderGrade > m_aResultModel.m_nOldLadderGrade)
                {
                    if (m_aResultModel.NowSamllLevelTemplate == null || m_aResultModel.OldSamllLevelTemplate == null)
                    {
                        return false;
                    }
                    if (m_aResultModel.NowSamllLevelTemplate.nLadderBigLevelId == m_aResultModel.OldSamllLevelTemplate.nLadderBigLevelId)
                    {
                        if (m_uiEffectStage != null)
                        {
                            SetEffectStageActive(true);
                        }
                        // Hides both side roots and passes false to the centre stage panel while
                        // the effect plays.
                        SetHideUi(false, true);
                        TimeCallBack.DelegateNormalCallBack action = delegate (System.Object obj)
                        {
                            int i_nIndex = 0;
                            if (m_aResultModel.NowSamllLevelTemplate != null)
                            {
                                // Big-level id 2 selects index 1, which is the second effect
                                // point.
                                i_nIndex = m_aResultModel.NowSamllLevelTemplate.nLadderBigLevelId - 1;
                            }

                            if (m_uiLtEffectPoint != null && i_nIndex < m_uiLtEffectPoint.Count)
                            {
                                PlayLevelEffect(m_uiLtEffectPoint[i_nIndex], i_nIndex);
                            }
                        };
                        TimeCallBack.BeginForNormalCallBack(this, m_nPlayEffectDelay, action, TimeCallBack.E_Style.E_Style_Once);
                        return true;
                    }
                }
            }
            
            return false;
        }

        private void PlayLevelEffect(UiLadderPromote aLadderPromote,int index)
        {
            if (aLadderPromote != null)
            {
                TimeCallBack.DelegateNormalCallBack action = delegate (System.Object obj)
                {
                    // Runs after this point's nPlayTime seconds: the stars rise on the effect
                    // stage, then the side UI returns with the centre stage panel kept off.
                    PlayStarEffect(m_uiEffectStage, true);

                };
                TimeCallBack.BeginForNormalCallBack(this, aLadderPromote.nPlayTime, action, TimeCallBack.E_Style.E_Style_Once);
                if (aLadderPromote.uiSwitch != null)
                {
                    // Each index from 0 to 4 has its own effect id and flag; any other index loads
                    // nothing but still activates the switch.
                    switch (index)
                    {
                        case 0:
                            LoadUiEffect(91100691, aLadderPromote.uiSwitch.transform, ref RankTong);
                            break;
                        case 1:
                            LoadUiEffect(91100692, aLadderPromote.uiSwitch.transform, ref RankYin);
                            break;
                        case 2:
                            LoadUiEffect(91100693, aLadderPromote.uiSwitch.transform, ref RankJin);
                            break;
                        case 3:
                            LoadUiEffect(91100694, aLadderPromote.uiSwitch.transform, ref RankZuanShi);
                            break;
                        case 4:
                            LoadUiEffect(91100695, aLadderPromote.uiSwitch.transform, ref RankDaShi);
                            break;
                    }
                    aLadderPromote.uiSwitch.SetActive(true);
                }
            }
        }
        private void PlayStarEffect(UiLadderStagePanel aStage,bool bHideCenter = false)
        {
            // Star difference: for example, old 2 and new 3 give 1, and a negative value is passed
            // through unchanged. m_aResultModel is read without a check, so this may only be
            // reached after the model is set.
            int i_nSub = m_aResultModel.m_nNewLadderStar - m_aResultModel.m_nOldLadderStar ;
            if (aStage != null)
            {
                aStage.PlayRisingStar(i_nSub);
            }

            if (bHideCenter)
            {
                SetHideUi(true,false);
            }
        }
        private void InitUi()
        {
            if (m_aResultModel != null)
            {   SetHideUi(true ,true);
                if (m_uiLeftStage != null)
                {
                    m_uiLeftStage.SetUp(m_aResultModel,UiLogic);
                }
                if (m_uiCenterStage != null)
                {
                    m_uiCenterStage.SetUp(m_aResultModel,UiLogic);
                }
                if (m_uiEffectStage != null)
                {
                    m_uiEffectStage.SetUp(m_aResultModel,UiLogic);
                }
                if (m_uiLadderOldStage != null)
                {
                    // Only the old-stage panel is filled from the pre-result values through
                    // SetUpOld; all the others show the new state.
                    m_uiLadderOldStage.SetUpOld(m_aResultModel,UiLogic);
                }
                
                if (m_uiLadderNowStage != null)
                {
                    m_uiLadderNowStage.SetUp(m_aResultModel,UiLogic);
                }
                if (m_uiLadderResult != null)
                {
                    SetIcon(m_uiLadderResult,m_aResultModel.GetRewardIconID());
                }
                if (m_uiAwardNum != null)
                {
                    m_uiAwardNum.text = m_aResultModel.nAddPoint.ToString();
                }
                if (m_uiPromotionNum != null&&m_aResultModel.NowSamllLevelTemplate != null)
                {
                    // Shows the current ladder exp over the sub-level's promotion score, for
                    // example 120/200; the demotion label below shows the same exp over the
                    // demotion score.
                    m_uiPromotionNum.text = m_aResultModel.m_nNewLadderExp +"/"+m_aResultModel.NowSamllLevelTemplate.nRankScore_up;
                }
                if (m_uiDemotionNum != null&&m_aResultModel.NowSamllLevelTemplate != null)
                {
                    m_uiDemotionNum.text = m_aResultModel.m_nNewLadderExp +"/"+m_aResultModel.NowSamllLevelTemplate.nRankScore_down;
                }
                if (m_uiRightTweenPosition != null)
                {
                    m_uiRightTweenPosition.Play(true);
                }
                // For a match result both side roots are hidden, overriding the SetHideUi call at
                // the top.
                if (m_aResultModel.bMatch)
                {
                    if (m_uiRightSwitch != null)
                    {
                        m_uiRightSwitch.SetActive(false);
                    }
                    if (m_uiLeftSwitch != null)
                    {
                        m_uiLeftSwitch.SetActive(false);
                    }
                }
            }
            if (m_uiBtnNext != null)
            {
                UIEventListener.Get(m_uiBtnNext).onClick = OnClickNextWindow;
            }
        }

        /// <summary>
        /// A true bHide activates the left and right roots, and the centre stage panel receives
        /// bHide and bCenterStage combined. Traced: (true, true) shows everything, (false, true)
        /// hides everything, and (true, false) shows the sides with the centre panel off. The
        /// centre GameObject is forced active before the flag is handed to the panel's own
        /// SetActive.
        /// </summary>
        private void SetHideUi(bool bHide,bool bCenterStage = true)
        {
            if (m_uiRightSwitch != null)
            {
                m_uiRightSwitch.SetActive(bHide);
            }
            if (m_uiLeftSwitch != null)
            {
                m_uiLeftSwitch.SetActive(bHide);
            }
           
            if (m_uiCenterStage != null)
            {
                if (!m_uiCenterStage.gameObject.activeSelf)
                {
                    m_uiCenterStage.gameObject.SetActive(true);
                }
                m_uiCenterStage.SetActive(bHide&&bCenterStage);
            }
        }

        private void OnClickNextWindow(GameObject go)
        {
            m_iUiLogic.OnClickNext();
        }

        public override void Release()
        {
            // Removes the effect loaded for each index whose switch exists, using the same ids and
            // flags as PlayLevelEffect. A null switch is skipped, because PlayLevelEffect loads
            // nothing under a null switch.
            for (int i = 0; i < m_uiLtEffectPoint.Count; i++)
            {
                if (m_uiLtEffectPoint[i].uiSwitch == null)
                {
                    continue;
                }
                switch (i)
                {
                    case 0:
                        RemoveUiEffect(91100691, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankTong);
                        break;
                    case 1:
                        RemoveUiEffect(91100692, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankYin);
                        break;
                    case 2:
                        RemoveUiEffect(91100693, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankJin);
                        break;
                    case 3:
                        RemoveUiEffect(91100694, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankZuanShi);
                        break;
                    case 4:
                        RemoveUiEffect(91100695, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankDaShi);
                        break;
                }
            }
            base.Release();
        }
    }
}
