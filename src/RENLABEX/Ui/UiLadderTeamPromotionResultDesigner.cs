/*
 * Shows a ladder team promotion result. When the window finishes showing, it copies the result
 * model from its logic, fills the stage panel and the explanation text, hooks up the continue
 * button and then schedules a tier effect. After m_nPlayEffectDelay, one timer callback picks the
 * effect point whose list position equals the current sub-level's big-level id minus one, loads
 * that tier's UI effect under its switch and activates it. A second timer fires after that point's
 * play time. Release removes the loaded effects and then calls TimeCallBack.StopAllSelf with the
 * same owner that was used when scheduling.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderTeamPromotionResultDesigner : NGUIDesignerBase
    {
        [SerializeField] [Tooltip("段位管理")] private UiLadderStagePanel m_aStagePanel;
        [SerializeField] [Tooltip("晋级说明")] private UILabel m_uiStageExplain;
        
        [SerializeField] [Tooltip("继续按钮")] private GameObject m_uiBtnNext;
        
        /// <summary>
        /// Entries are indexed by big-level id minus one, so the inspector order must follow the
        /// big-level ids starting from one.
        /// </summary>
        [Header("特效挂点 按照青铜 白银 黄金 钻石 大师 王者的顺序排序")]
        [SerializeField] private List<UiLadderPromote> m_uiLtEffectPoint;
        
        private UiLadderTeamPromotionResultLogic m_iUilogic = null;
        private LadderTeamResultBase m_aResultModel = null;
        /// <summary>
        /// Seconds between ShowFinished and the tier-effect callback.
        /// </summary>
        private float m_nPlayEffectDelay = 0.5f;
        
        /// <summary>
        /// These flags are passed by reference to LoadUiEffect and RemoveUiEffect; the first two
        /// tier indices share RankYin.
        /// </summary>
        private bool RankYin;
        private bool RankJin; 
        private bool RankZuanShi;
        private bool RankDaShi;
        private bool RankZhuiQiang;

        public override void Init()
        {
            // An `as` cast, so a logic of another type leaves m_iUilogic null and ShowFinished
            // then skips all setup.
            m_iUilogic = UiLogic as UiLadderTeamPromotionResultLogic;
            base.Init();
        }
        public override void ShowFinished()
        {
            if (m_iUilogic != null)
            {
                // The model must be captured before InitUi and PlayEffect, because both read
                // m_aResultModel.
                m_aResultModel = m_iUilogic.LadderResult;
                InitUi();
                PlayEffect();
            }
            base.ShowFinished();
        }
        private void PlayEffect()
        {
            SetHideUi(false);
            if (m_aResultModel != null)
            {
                TimeCallBack.DelegateNormalCallBack action = delegate (System.Object obj)
                {
                    int i_nIndex = 0;
                    // With no current sub-level template the index stays 0, so the first effect
                    // point is used.
                    if (m_aResultModel.NowSamllLevelTemplate != null)
                    {
                        // Example: big-level id 3 gives index 2, which is the third entry.
                        i_nIndex = m_aResultModel.NowSamllLevelTemplate.nLadderBigLevelId-1;
                    }
                    
                    // An index past the end of the list plays nothing and goes straight to
                    // SetHideUi(true).
                    if (m_uiLtEffectPoint != null && i_nIndex < m_uiLtEffectPoint.Count)
                    {
                        PlayLevelEffect(m_uiLtEffectPoint[i_nIndex],i_nIndex);
                    }
                    else
                    {
                        SetHideUi(true);
                    }
                };
                TimeCallBack.BeginForNormalCallBack(this, m_nPlayEffectDelay, action, TimeCallBack.E_Style.E_Style_Once);
            }
        }
        private void PlayLevelEffect(UiLadderPromote aLadderPromote,int index)
        {
            if (aLadderPromote != null)
            {
                TimeCallBack.DelegateNormalCallBack action = delegate(System.Object obj)
                {
                    SetHideUi(true);
                };
                // Scheduled before the effect loads; it fires once after this point's nPlayTime
                // seconds.
                TimeCallBack.BeginForNormalCallBack(this, aLadderPromote.nPlayTime, action, TimeCallBack.E_Style.E_Style_Once);
                if (aLadderPromote.uiSwitch != null)
                {
                    switch (index)
                    {
                        // Indices 0 and 1 load the same effect id with the same flag; an index
                        // above 5 loads nothing, but the switch below is still activated.
                        case 0:
                            LoadUiEffect(91100686, aLadderPromote.uiSwitch.transform, ref RankYin);
                            break;
                        case 1:
                            LoadUiEffect(91100686, aLadderPromote.uiSwitch.transform, ref RankYin);
                            break;
                        case 2:
                            LoadUiEffect(91100687, aLadderPromote.uiSwitch.transform, ref RankJin);
                            break;
                        case 3:
                            LoadUiEffect(91100688, aLadderPromote.uiSwitch.transform, ref RankZuanShi);
                            break;
                        case 4:
                            LoadUiEffect(91100689, aLadderPromote.uiSwitch.transform, ref RankDaShi);
                            break;
                        case 5:
                            LoadUiEffect(91100690, aLadderPromote.uiSwitch.transform, ref RankZhuiQiang);
                            break;
                    }
                    aLadderPromote.uiSwitch.SetActive(true);
                }
            }
            else
            {
                SetHideUi(true);
            }
        }
        private void SetHideUi(bool bHide)
        {
        }
        private void InitUi()
        {
            if (m_aResultModel != null)
            {
                if (m_aStagePanel != null)
                {
                    m_aStagePanel.SetUp(m_aResultModel,UiLogic);
                }
                if (m_uiStageExplain != null && m_aResultModel.NowSamllLevelTemplate != null)
                {
                    // The inner call localises the sub-level name, and that text then fills the
                    // outer localised string.
                    m_uiStageExplain.text = CTools.GetTextByStrID(90092201, CTools.GetTextByStrID(m_aResultModel.NowSamllLevelTemplate.nName));
                }
            }
            if (m_uiBtnNext != null)
            {
                // Assigning onClick replaces any earlier handler, so repeated shows do not stack
                // clicks.
                UIEventListener.Get(m_uiBtnNext).onClick = OnClickNext;
            }
        }
        private void OnClickNext(GameObject go)
        {
            m_iUilogic.OnClickNext();
        }

        public override void Release()
        {
            // Only points that have a switch are cleaned up, using the effect ids and flags that
            // PlayLevelEffect loaded for those indices.
            for (int i = 0; i < m_uiLtEffectPoint.Count; i++)
            {
                if (m_uiLtEffectPoint[i].uiSwitch != null)
                {
                    switch (i)
                    {
                        case 0:
                            RemoveUiEffect(91100686, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankYin);
                            break;
                        case 2:
                            RemoveUiEffect(91100687, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankJin);
                            break;
                        case 3:
                            RemoveUiEffect(91100688, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankZuanShi);
                            break;
                        case 4:
                            RemoveUiEffect(91100689, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankDaShi);
                            break;
                        case 5:
                            RemoveUiEffect(91100690, m_uiLtEffectPoint[i].uiSwitch.transform, ref RankZhuiQiang);
                            break;
                    }
                }
            }
            // Called with this, the same owner that was passed to every BeginForNormalCallBack
            // call, after the effects are removed.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }

    /// <summary>
    /// Serializable so that each list entry can be edited in the Unity inspector; nPlayTime is the
    /// delay in seconds, counted from when the switch is shown, before the follow-up callback runs.
    /// </summary>
    [Serializable]
    public class UiLadderPromote
    {
        [Tooltip("特效的开关")] 
        public GameObject uiSwitch;
        
        [Tooltip("特效的时长")]
        public float nPlayTime;
    }
}
