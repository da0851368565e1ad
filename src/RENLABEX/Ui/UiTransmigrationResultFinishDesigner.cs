
/*
 * Shows a transmigration stage result through a win half and a lose half, each held as a
 * serialisable nested class. In Init the root gives each half a reference to itself so the half
 * can load and remove UI effects. ShowFinished calls InitUi, which activates the half matching
 * ResultModel.bWin, fills it through SetUp and binds its buttons through AddEvent to root handlers
 * that forward to UiTransmigrationResultFinishLogic. On a win with a next stage, both a visible
 * countdown and a separate timer end in challenging the next stage. Every timer here is keyed on
 * aTime, so one StopAllSelf call cancels them all.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTransmigrationResultFinishDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// The win half shows the pass text, the elapsed time, the reward items and the next-stage
        /// button with its countdown. It also loads a victory effect chosen by the pass grade.
        /// </summary>
        [System.Serializable]
        public class InstAnceResultWin
        {
            [SerializeField]
            [Header("胜利的开关")]
            GameObject m_uiShowSwitch;
            
            [Header("文本")]
            [SerializeField]
            [Tooltip("通过提示")]
            UILabel m_uiPassTips;
            [SerializeField]
            [Tooltip("本次耗时：{0} ")]
            UILabel m_uiNowUseTime;
            [SerializeField]
            [Tooltip("挑战第多少关")]
            UILabel m_uiBtnChallengLevelText;

            [SerializeField]
            [Header("奖励物品的挂点")]
            UITable m_uiAwardItem;
            [SerializeField]
            [Tooltip("剩余时间的文字")]
            UILabel m_uiResidueTime;

            [Header("按钮")]
            [SerializeField]
            [Tooltip("查看详情的按钮")]
            GameObject m_uiBtnExamineDetails;
            [SerializeField]
            [Tooltip("离开的按钮")]
            GameObject m_uiBtnLeave;
            [SerializeField]
            [Tooltip("挑战下一关")]
            GameObject m_uiBtnChallengeNextLevel;


            [SerializeField]
            [Header("胜利特效挂点")]
            GameObject m_uiVictoryEffect;

            /// <summary>
            /// Button positions are captured in SetUp. Release moves m_uiBtnLeave back to v3Leave
            /// unless the captured value stayed zero.
            /// </summary>
            Vector3 v3Leave = Vector3.zero;
            Vector3 v3ChallengeNextLevel = Vector3.zero;
            Vector3 v3ChallengeLevel = Vector3.zero;

            UiTransmigrationResultFinishLogic aUiLogic;
            List<UiCommonSmallItemPanel> m_arrItemPanel;
            /// <summary>
            /// Set by the root's Init; both the effect load and the effect removal go through it.
            /// </summary>
            public UiTransmigrationResultFinishDesigner m_aUiInstanceResultFinishDesigner;
            System.Action<bool> EventUpdateRefresh;

            /// <summary>
            /// Passed by ref to both LoadUiEffect and RemoveUiEffect for the effect under
            /// m_uiVictoryEffect.
            /// </summary>
            bool effectkey = false;

            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
             
            }
            /// <summary>
            /// Caches the button positions and fills the text labels. It then shows the next-stage
            /// button and starts the countdown only when a next stage exists, loads the effect for
            /// the pass grade, and builds the reward items.
            /// </summary>
            public void SetUp(
                TransmigrationResultModel aModel, 
                UiTransmigrationResultFinishLogic UiLogic,
                System.Action<UILabel, bool> _callBackResidueTime,
                System.Action<bool> _callBackRefresh)
            {
                v3Leave = Vector3.zero;
                v3ChallengeNextLevel = Vector3.zero;
                v3ChallengeLevel = Vector3.zero;

                if (m_uiBtnChallengeNextLevel != null)
                {
                    v3ChallengeNextLevel = m_uiBtnChallengeNextLevel.transform.localPosition;
                }
                if (m_uiBtnLeave != null)
                {
                    v3Leave = m_uiBtnLeave.transform.localPosition;
                }

                aUiLogic = UiLogic;
                EventUpdateRefresh = _callBackRefresh;
                
                if (m_uiPassTips != null)
                {
                    m_uiPassTips.text = CTools.GetTextByStrID(90172102, CTools.GetTextByStrID(aModel.TempLate.nName));
                }

                if (m_uiNowUseTime != null)
                {
                    // nNowUseTime is formatted as elapsed time, and the same value is divided by
                    // 1000 below for grading.
                    m_uiNowUseTime.text = CTools.GetTextByStrID(90171466,
                        CTools.Get00_00TimeFormat(aModel.nNowUseTime)); 
                }
                bool bShowResidueTime = false;


                if (m_uiResidueTime != null)
                {
                    // Cleared first, so the label stays empty when no countdown is started.
                    m_uiResidueTime.text = string.Empty;
                }

                
                // A non-null NextDate marks a next stage. The challenge button is shown, and the
                // residue callback draws its countdown on m_uiResidueTime.
                if (aModel.NextDate != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeNextLevel, true);
                    bShowResidueTime = true;


                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiBtnChallengeNextLevel, false);
                }

                if (bShowResidueTime && _callBackResidueTime != null)
                {
                    _callBackResidueTime(m_uiResidueTime, true);
                }

                

                // Integer division turns milliseconds into whole seconds before grading, so 83500
                // becomes 83.
                int _passgrade = aUiLogic.MoudlePlay.InstanceLogic.
                    GetPassGrade(aModel.nNowUseTime / 1000);
                if (m_aUiInstanceResultFinishDesigner && m_uiVictoryEffect)
                {
                    // Grades 0 and 1 share one effect ID. A grade outside 0 to 4 leaves effectID
                    // at its previous value.
                    switch(_passgrade)
                    {
                        case 0:
                            {
                                effectID = 91100962;
                                break;
                            }
                        case 1:
                            {
                                effectID = 91100962;
                                break;
                            }
                        case 2:
                            {

                                effectID = 91100961;
                                break;
                            }
                        case 3:
                            {
                                effectID = 91100960;
                                break;
                            }
                        case 4:
                            {
                                effectID = 91100959;
                                break;
                            }
                    }
                    
                }
                // Loaded only when the root designer and m_uiVictoryEffect are assigned.
                if (m_aUiInstanceResultFinishDesigner && m_uiVictoryEffect)
                {
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(effectID, m_uiVictoryEffect.transform , ref effectkey);
                }
                
                InitAward(aModel);
            }
         

            /// <summary>
            /// Release removes the effect by this ID, so the value must still match the effect that
            /// SetUp loaded.
            /// </summary>
            int effectID = 91100962;

            void InitAward(TransmigrationResultModel aModel)
            {
                // Clears the panels from any earlier call first, so running SetUp again does not
                // stack item panels.
                ToolsForUI.ClearPanelList(ref m_arrItemPanel,
                    aUiLogic);

                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();

                GameObject go = null;
                UiCommonSmallItemPanel aTemplateItem = null;
                int nCount = aModel.ArrAwardItems.Count;
                // Six or more rewards show the details button, and only the first five get panels.
                // Eight items show the button and 5 panels; five items hide the button and show
                // all 5.
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, (nCount >= 6));

                if (m_uiBtnExamineDetails != null)
                {
                    // The details button is moved out of the table while item panels are created.
                    // It is put back before Reposition, so the layout includes it.
                    m_uiBtnExamineDetails.transform.parent =
                        m_uiAwardItem.transform.parent;
                }
                if (nCount >= 6)
                {
                    nCount = 5;
                }

                for (int i = 0; i < nCount; i++)
                {
                    go = aUiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                        m_uiAwardItem.transform);

                    // A failed load ends the loop. A panel lacking UiCommonSmallItemPanel is
                    // removed and its item skipped, so fewer than nCount panels can remain.
                    if (go == null)
                    {
                        break;
                    }


                    aTemplateItem = go.GetComponent<UiCommonSmallItemPanel>();

                    if (aTemplateItem == null)
                    {
                        aUiLogic.RemovePanel(go);
                    }
                    else
                    {
                        aTemplateItem.SetData(aModel.ArrAwardItems[i].aItemData,
                            aModel.ArrAwardItems[i].nNumber,
                            false);

                        m_arrItemPanel.Add(aTemplateItem);
                    }
                }
                if (m_uiBtnExamineDetails != null)
                {
                    m_uiBtnExamineDetails.transform.parent =
                        m_uiAwardItem.transform;
                }
                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }
            /// <summary>
            /// Assigns each onClick instead of adding to it, so calling this again replaces the
            /// earlier handlers rather than stacking them.
            /// </summary>
            public void AddEvent(
                UIEventListener.VoidDelegate _callExamine,
                UIEventListener.VoidDelegate _callChallengeNextLevel,
                UIEventListener.VoidDelegate _callLeave,
                UIEventListener.VoidDelegate _ChallengeLevel)
            {
                if (m_uiBtnExamineDetails != null)
                {
                    UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
                }
                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }
                if (m_uiBtnChallengeNextLevel != null)
                {
                    UIEventListener.Get(m_uiBtnChallengeNextLevel).onClick = _callChallengeNextLevel;
                }
            }

            /// <summary>
            /// Restores the leave button position, clears the reward panels, and removes the
            /// victory effect using the same effectID and key that SetUp used.
            /// </summary>
            public void Release(UiTransmigrationResultFinishLogic logic)
            {
                if (m_uiBtnLeave != null && v3Leave != Vector3.zero)
                {
                    m_uiBtnLeave.transform.localPosition = v3Leave;
                }

                if (aUiLogic != null)
                {
                    ToolsForUI.ClearPanelList(ref m_arrItemPanel,
                        aUiLogic);
                }

                if (logic != null && m_aUiInstanceResultFinishDesigner && m_uiVictoryEffect)
                {
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(effectID, this.m_uiVictoryEffect.transform, ref effectkey);
                }
            }
        }

        /// <summary>
        /// The lose half shows the failure switch, the leave and retry buttons, and four buttons
        /// that open improvement windows. It also loads a fixed lose effect.
        /// </summary>
        [System.Serializable]
        public class InstAnceResultLose
        {
            [SerializeField]
            [Header("失败的开关")]
            GameObject m_uiShowSwitch;

            [Header("文本")]
            [SerializeField]
            [Tooltip("通过提示")]
            UILabel m_uiPassTips;

            [Header("按钮")]
            [SerializeField]
            [Tooltip("离开的按钮")]
            GameObject m_uiBtnLeave;

            [SerializeField]
            [Tooltip("等级的按钮")]
            GameObject m_uiBtnLevel;
            [SerializeField]
            [Tooltip("技能的按钮")]
            GameObject m_uiBtnSkill;
            [SerializeField]
            [Tooltip("装备的按钮")]
            GameObject m_uiBtnEquip;
            [SerializeField]
            [Tooltip("坐骑的按钮")]
            GameObject m_uiBtnMount;
            [SerializeField]
            [Tooltip("再次挑战")]
            GameObject m_uiBtnChallenge;


            [SerializeField]
            [Header("失败特效挂点")]
            GameObject m_uiLoseEffect;

            /// <summary>
            /// Supplied by AddEvent. The four improvement buttons call it with their window type.
            /// </summary>
            System.Action<E_UIForType> EventClickToUi;

            public UiTransmigrationResultFinishDesigner m_aUiInstanceResultFinishDesigner;

            bool EffectKey = false;

            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }
            /// <summary>
            /// Empties the pass text and loads the lose effect, but only when both the root
            /// reference and the effect anchor are set.
            /// </summary>
            public void SetUp(TransmigrationResultModel aModel, System.Action<UILabel, bool> _callBackResidueTime)
            {
                if (m_uiPassTips != null)
                {
                    m_uiPassTips.text = string.Empty;
                }
                if (m_aUiInstanceResultFinishDesigner && m_uiLoseEffect)
                {
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(91100963,
                        this.m_uiLoseEffect.transform, ref EffectKey);

                }
            }

            /// <summary>
            /// The leave and retry buttons get the given delegates directly. The level, skill,
            /// equip and mount buttons go through local handlers that call _callToUi.
            /// </summary>
            public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate _callChallenge
                , System.Action<E_UIForType> _callToUi)
            {
                EventClickToUi = _callToUi;

                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }
                if (m_uiBtnLevel != null)
                {
                    UIEventListener.Get(m_uiBtnLevel).onClick = OnClickLevel;
                }
                if (m_uiBtnSkill != null)
                {
                    UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
                }
                if (m_uiBtnEquip != null)
                {
                    UIEventListener.Get(m_uiBtnEquip).onClick = OnClickEquip;
                }
                if (m_uiBtnMount != null)
                {
                    UIEventListener.Get(m_uiBtnMount).onClick = OnClickMount;
                }
                if (m_uiBtnChallenge != null)
                {
                    UIEventListener.Get(m_uiBtnChallenge).onClick = _callChallenge;
                }
            }

            /// <summary>
            /// Each improvement handler passes its own E_UIForType. If no callback was set, the
            /// click does nothing.
            /// </summary>
            void OnClickMount(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.HorsePop_Main);
                }
            }

            void OnClickEquip(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.Equipment_Main);
                }
            }

            void OnClickSkill(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.SkillStudy_Main);
                }
            }

            void OnClickLevel(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.LevelUp_Main);
                }
            }

            public void Release(UiTransmigrationResultFinishLogic logic)
            {
                // Removes the same effect ID that SetUp loaded, under the same anchor and key.
                if (m_aUiInstanceResultFinishDesigner && m_uiLoseEffect)
                {
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(91100963,
                        this.m_uiLoseEffect.transform, ref EffectKey);
                }
            }
        }

        [SerializeField]
        [Header("胜利相关Ui")]
        InstAnceResultWin m_uiResultWin;
        [SerializeField]
        [Header("失败相关Ui")]
        InstAnceResultLose m_uiResultLose;

        UiTransmigrationResultFinishLogic m_iUiLogic;
        /// <summary>
        /// Holds no data; it is the key that ties this panel's timers together for
        /// TimeCallBack.StopAllSelf.
        /// </summary>
        object aTime = new object();
        /// <summary>
        /// The countdown start value and the auto-continue timer's argument.
        /// </summary>
        const int nEndInstanceTime = 10;

        public override void Init()
        {
            base.Init();
            // The cast requires UiLogic to be a UiTransmigrationResultFinishLogic. The
            // back-references set next let each half reach LoadUiEffect and RemoveUiEffect.
            m_iUiLogic = (UiTransmigrationResultFinishLogic)UiLogic;
            if (m_uiResultWin != null)
            {
                m_uiResultWin.m_aUiInstanceResultFinishDesigner = this;
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.m_aUiInstanceResultFinishDesigner = this;
            }
        }

        /// <summary>
        /// Releases both halves first, then stops every aTime timer, so no countdown fires after
        /// the panel is gone.
        /// </summary>
        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release(m_iUiLogic);
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.Release(m_iUiLogic);
            }

            TimeCallBack.StopAllSelf(aTime);
            base.Release();
        }


        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_iUiLogic != null)
            {
                InitUi();
                // InitUi has already started the countdown through SetUp. This adds a second timer
                // under the same key, and whichever fires first challenges the next stage.
                if (m_uiResultWin != null 
                    && m_iUiLogic.ResultModel.bWin
                    && m_iUiLogic.ResultModel.NextDate != null)
                {
                    TimeCallBack.DelegateNormalCallBack aStopHandler = (object obj) =>
                    {
                        // Stops the countdown too, so the next stage is not challenged a second
                        // time.
                        TimeCallBack.StopAllSelf(aTime);
                        OnClickContinueInstanceBtn(null);
                    };

                    TimeCallBack.BeginForNormalCallBack(aTime,
                        nEndInstanceTime,
                        aStopHandler);

                }
            }
        }

        void InitUi()
        {
            // With a null ResultModel, neither half is changed.
            if (m_iUiLogic.ResultModel != null)
            {
                bool bWin = m_iUiLogic.ResultModel.bWin;

                if (m_uiResultWin != null)
                {
                    m_uiResultWin.SetActive(bWin);
                    if (bWin)
                    {

                        // The win half gets UpdateBtnTime as its residue callback, so the
                        // countdown always ends with continuing.
                        m_uiResultWin.SetUp(m_iUiLogic.ResultModel,
                            m_iUiLogic,
                            UpdateBtnTime,
                            null);

                        m_uiResultWin.AddEvent(OnClickLookAwardDetails,
                            OnClickContinueInstanceBtn,
                            OnClickQuitInstanceBtn,
                            null);
                    }
                }
                if (m_uiResultLose != null)
                {
                    m_uiResultLose.SetActive(!bWin);
                    if (!bWin)
                    {
                        // The lose half passes OnClickUpPower as its window callback, which
                        // forwards the chosen type to the logic.
                        m_uiResultLose.SetUp(m_iUiLogic.ResultModel,
                            null);

                        m_uiResultLose.AddEvent(OnClickQuitInstanceBtn,
                            RestartChallenge, OnClickUpPower);
                    }
                }
            }

        }

        /// <summary>
        /// The label the countdown writes to; it is replaced on each UpdateBtnTime call.
        /// </summary>
        UILabel uiLabel;

        /// <summary>
        /// Shows a per-second countdown on the given label. The handler runs once immediately so
        /// the label is filled without a one-second gap. Any earlier countdown, keyed on aTime
        /// like this one, is stopped first.
        /// </summary>
        void UpdateBtnTime(UILabel _uiLabel, bool bWin)
        {
            
            
            uiLabel = _uiLabel;
            TimeCallBack.StopAllSelf(aTime);
            // Trace with 10: the immediate call shows 10. Ticks 1 to 10 show 9 down to 0, and on
            // tick 11 nTime is -1, so it is clamped to 0, the timers stop, and the continue or
            // quit action runs.
            int nTime = nEndInstanceTime;

            TimeCallBack.DelegateNormalCallBack aUpdateHandler = (object obj) =>
            {
                if (nTime<0)
                {
                    nTime = 0;
                    TimeCallBack.StopAllSelf(aTime);
                    if (bWin)
                    {
                        OnClickContinueInstanceBtn(null);
                    }
                    else
                    {
                        OnClickQuitInstanceBtn(null);
                    }
                }
                if (uiLabel != null)
                {
                    // nTime is in seconds, and multiplying by 1000 gives the millisecond value the
                    // formatter also receives for nNowUseTime.
                    uiLabel.text = CTools.GetTextByStrID(90172951, CTools.Get00_00TimeFormat(nTime * 1000));
                }

                nTime--;
            };

            aUpdateHandler(null);
            
            // Repeats every second under the aTime key until a StopAllSelf call on that key.
            TimeCallBack.BeginForNormalCallBack(aTime,
                1f,
                aUpdateHandler,
                TimeCallBack.E_Style.E_Style_Repeat);
        }

        void RestartChallenge(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Retries the same stage ID. A real click passes a GameObject, so bOnClick is
                // true; a null go gives false.
                OnClickChallenge(m_iUiLogic.ResultModel.TempLate.iId, go!=null);
            }
        }

        void OnClickUpPower(E_UIForType eType)
        {
            m_iUiLogic.OnClickUpPower(eType);
        }

        void OnClickLookAwardDetails(GameObject go)
        {
            // Stops the countdown before opening the details, so the stage does not auto-continue
            // behind them.
            StopResidueTime();
            m_iUiLogic.OnClickLookAwardDetails();
        }

        void StopResidueTime()
        {
            TimeCallBack.StopAllSelf(aTime);
        }

        void OnClickContinueInstanceBtn(GameObject go)
        {
            // Continues only when a next stage exists, using the current ID plus one. It passes
            // true even when a timer calls it with null.
            if (m_iUiLogic != null && m_iUiLogic.ResultModel.NextDate!=null)
            {
                OnClickChallenge(m_iUiLogic.ResultModel.TempLate.iId + 1, true);
            }
        }

        void OnClickChallenge(int nTransmigrationId, bool bOnClick)
        {
            m_iUiLogic.OnClickChallenge(nTransmigrationId, bOnClick);
            // Every challenge path stops the aTime timers after forwarding, so a pending countdown
            // cannot start a second challenge.
            StopResidueTime();
        }


        void OnClickQuitInstanceBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Leaves through the logic and then stops the timers. Nothing happens without a
                // logic.
                m_iUiLogic.OnClickLeader();
                StopResidueTime();
            }
        }
    }
}
