/*
 * Displays the selected treasure's details: its name, the unlock button, the combat power panel,
 * the skill text, and the right-side train, inlay and chart buttons with their red points. Init
 * casts the shared UiLogic to the details logic, subscribes to four result events on
 * NationalTreasureLogic and wires the click handlers. Release unsubscribes and clears that
 * reference. The stage hooks play the check tweens forward or in reverse. The after hook waits for
 * the first tween to finish, then reveals the info block and the prev/next buttons. Selection and
 * result callbacks reload parts of the view through LoadNationalTreasureCheckUI,
 * LoadLeftSkillInfo, LoadRightButton and the GS panel. Red points are refreshed one frame later.
 */
using UnityEngine;
using LiteCommon.Coroutine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    // -------------------------------------------------------------------------
    // 神器查看面板
    // -------------------------------------------------------------------------
    public class UiNationalTreasureCheckPanel : UiNationalTreasurePanelBase
    {
        #region 通用信息
        /// <summary>
        /// Info block root. Init and every stage leave except TrainSub05 hide it; only
        /// DoInfoAttachmentActive shows it again, after the first check tween has finished.
        /// </summary>
        [Header("通用信息")]

        [SerializeField]
        [Tooltip("信息Root")]
        private GameObject m_objInfo;

        [SerializeField]
        [Tooltip("战力Root")]
        private GameObject m_objGSRoot;

        /// <summary>
        /// Init gives it the same UiLogic. LoadGS reruns after each successful level, inlay,
        /// put-off or chart result. Its GameObject is shown only while the loaded treasure is
        /// unlocked.
        /// </summary>
        [SerializeField]
        [Tooltip("当前宝藏战力")]
        private UiNationalTreasureGsPanel m_iGsPanel;

        [SerializeField]
        [Tooltip("当前宝藏属性列表按钮")]
        private GameObject m_objProps;

        [SerializeField]
        [Tooltip("宝藏名称")]
        private UILabel m_lblTreasureName;

        /// <summary>
        /// Shown only while the loaded treasure is locked. Clicking it opens the unlock UI for
        /// CurrSelectItemIdx.
        /// </summary>
        [SerializeField]
        [Tooltip("解锁神器")]
        private GameObject m_objUnLock;

        /// <summary>
        /// ReSetRedPoint drives it from CheckTreasureUnLockStatus, or turns it off when the
        /// treasure has no red point record.
        /// </summary>
        [SerializeField]
        [Tooltip("解锁红点")]
        private UiCommonRedPointPanel m_iRPUnlockPanel;
        #endregion

        #region 宝藏选中
        [Header("宝藏选中")]
        [SerializeField]
        [Tooltip("选中宝藏Root")]
        private GameObject m_objCurrTreasure;

        /// <summary>
        /// Element 0 sets how long DoInfoAttachmentActive waits. Element 1 plays alone for the
        /// TrainSub05 stage and after an unlock. All other stage changes play the whole group.
        /// </summary>
        [SerializeField]
        [Tooltip("选中宝藏Tween组")]
        public UITweener[] m_arrTweenerCheck;

        [SerializeField]
        [Tooltip("技能Icon")]
        public UISprite m_sprTreasureSkillIcon;

        [SerializeField]
        [Tooltip("宝藏技能名称")]
        public UILabel m_lblTreasureSkillName;

        [SerializeField]
        [Tooltip("宝藏技能等级")]
        public UILabel m_lblTreasureSkillLevel;

        [SerializeField]
        [Tooltip("宝藏技能描述")]
        public UILabel m_lblTreasureSkillDesc;

        /// <summary>
        /// Reset after each description load so new text starts from the top of the scroll view.
        /// </summary>
        [SerializeField]
        [Tooltip("宝藏技能描述UIScrollView")]
        public UIScrollView m_iSkillDescScrollView;

        /// <summary>
        /// Visible exactly when the treasure shown on the right side is locked.
        /// </summary>
        [SerializeField]
        [Tooltip("宝藏未解锁描述")]
        public UILabel m_lblUnLock;

        /// <summary>
        /// Shown only when the treasure is unlocked and is not the one currently in use
        /// (UseTreasureID).
        /// </summary>
        [SerializeField]
        [Tooltip("使用神器")]
        private GameObject m_objUseTreasure;

        [SerializeField]
        [Tooltip("正在使用神器")]
        private GameObject m_objUseing;

        /// <summary>
        /// Turned on when the selected treasure's data ID equals UseTreasureID. It is turned off
        /// only in Init, Release, and LoadNationalTreasureCheckUI when a different treasure is
        /// loaded.
        /// </summary>
        [SerializeField]
        [Tooltip("正在使用神器特效")]
        public UiEffectLoadPanel m_iEffectUsing;

        [SerializeField]
        [Tooltip("培养按钮")]
        private GameObject m_objBtnTrain;

        [SerializeField]
        [Tooltip("镶嵌按钮")]
        private GameObject m_objBtnInlay;

        [SerializeField]
        [Tooltip("星盘按钮")]
        private GameObject m_objBtnChart;

        [SerializeField]
        [Tooltip("培养红点")]
        private UiCommonRedPointPanel m_iRPTrainPanel;

        [SerializeField]
        [Tooltip("镶嵌红点")]
        private UiCommonRedPointPanel m_iRPInlayPanel;

        [SerializeField]
        [Tooltip("星盘红点")]
        private UiCommonRedPointPanel m_iRPChartPanel;

        /// <summary>
        /// LoadRightButton shows exactly one of the three bottom borders while the treasure is
        /// unlocked, depending on the grade and whether it has a chart.
        /// </summary>
        [SerializeField]
        [Tooltip("右侧按钮上边框1")]
        private GameObject m_objRightTopBorder1;

        [SerializeField]
        [Tooltip("右侧按钮下边框1")]
        private GameObject m_objRightBottomBorder1;

        [SerializeField]
        [Tooltip("右侧按钮下边框2")]
        private GameObject m_objRightBottomBorder2;

        [SerializeField]
        [Tooltip("右侧按钮下边框3")]
        private GameObject m_objRightBottomBorder3;

        /// <summary>
        /// Hidden in Init and on every stage leave. Shown again together with the info block once
        /// the first tween completes.
        /// </summary>
        [SerializeField]
        [Tooltip("上一个宝藏按钮")]
        private GameObject m_objBtnPrevTreasure;

        [SerializeField]
        [Tooltip("下一个宝藏按钮")]
        private GameObject m_objBtnNextTreasure;
        #endregion

        /// <summary>
        /// UiLogic cast to the details type. It is null before Init and after Release, and most
        /// handlers return early in that case.
        /// </summary>
        private UiNationalTreasureDetailsLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            if (null != UiLogic)
            {
                m_iLogic = (UiNationalTreasureDetailsLogic)UiLogic;

                // These four subscriptions are paired with the unsubscriptions in Release. Without
                // that pairing, NationalTreasureLogic would keep calling this panel after it is
                // released.
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult += OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult += OnChartHoleUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartLevelUpResult += OnChartUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventUseTreasureResult += OnUseTreasureResult;

                // The using effect shares the logic and starts hidden until a treasure that is in
                // use is shown.
                if (null != m_iEffectUsing)
                {
                    m_iEffectUsing.UiLogic = m_iLogic;
                    m_iEffectUsing.Init();
                    m_iEffectUsing.SetActive(false);
                }

                if (null != m_iGsPanel)
                {
                    m_iGsPanel.UiLogic = UiLogic;
                    m_iGsPanel.Init();
                }
            }

            // The info block and navigation buttons start hidden and are revealed by
            // DoInfoAttachmentActive.
            ToolsForUI.FastSetActive(m_objInfo, false);
            ToolsForUI.FastSetActive(m_objBtnPrevTreasure, false);
            ToolsForUI.FastSetActive(m_objBtnNextTreasure, false);

            ToolsForUI.AddClickEvent(m_objProps, OnClickProps);
            ToolsForUI.AddClickEvent(m_objUseTreasure, OnClickUseTreasure);
            ToolsForUI.AddClickEvent(m_objBtnTrain, OnClickTrain);
            ToolsForUI.AddClickEvent(m_objBtnInlay, OnClickInlay);
            ToolsForUI.AddClickEvent(m_objBtnChart, OnClickChart);
            ToolsForUI.AddClickEvent(m_objUnLock, OnClickUnLock);
            ToolsForUI.AddClickEvent(m_objBtnPrevTreasure, OnClickPrev);
            ToolsForUI.AddClickEvent(m_objBtnNextTreasure, OnClickNext);
        }

        /// <summary>
        /// Unsubscribes from the events, releases the child panels, resets the check tweens, and
        /// then releases the base panel.
        /// </summary>
        public override void Release()
        {
            if (null != m_iLogic)
            {
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventUseTreasureResult -= OnUseTreasureResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartLevelUpResult -= OnChartUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult -= OnChartHoleUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult -= OnChangedChartHoleTypeResult;

                m_iLogic = null;
            }

            if (null != m_iGsPanel)
            {
                m_iGsPanel.Release();
            }

            if (null != m_iEffectUsing)
            {
                m_iEffectUsing.SetActive(false);
                m_iEffectUsing.Release();
            }

            DoReset(m_arrTweenerCheck);
            
            base.Release();
        }

        /// <summary>
        /// For TrainSub05, only the second tween is reversed and the info block stays visible. For
        /// any other stage, the whole group reverses and the info block hides. The prev/next
        /// buttons hide in both cases.
        /// </summary>
        public override void OnChangedUiStageLeave(RENLABEX.Game.E_NationalTreasureUIStage eUiStage)
        {
            if (eUiStage == RENLABEX.Game.E_NationalTreasureUIStage.NationalTreasureTrainSub05)
            {
                // The length check keeps the element-1 access within the array bounds.
                if (null != m_arrTweenerCheck && m_arrTweenerCheck.Length > 1)
                {
                    m_arrTweenerCheck[1].PlayReverse();
                }
            }
            else
            {
                DoPlayReverse(m_arrTweenerCheck);
                ToolsForUI.FastSetActive(m_objInfo, false);
            }

            ToolsForUI.FastSetActive(m_objBtnPrevTreasure, false);
            ToolsForUI.FastSetActive(m_objBtnNextTreasure, false);
        }

        /// <summary>
        /// Mirrors the leave hook with forward playback, then asks the logic to play the summon
        /// enter animation.
        /// </summary>
        public override void OnChangedUiStageEnter(RENLABEX.Game.E_NationalTreasureUIStage eUiStage)
        {
            if (eUiStage == RENLABEX.Game.E_NationalTreasureUIStage.NationalTreasureTrainSub05)
            {
                if (null != m_arrTweenerCheck && m_arrTweenerCheck.Length > 1)
                {
                    m_arrTweenerCheck[1].PlayForward();
                }
            }
            else
            {
                DoPlayForward(m_arrTweenerCheck);
            }

            if (null != m_iLogic)
            {
                m_iLogic.SelectNationalTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.TreasureSummonEnterState);
            }
        }

        public override void OnChangedUiStageAfter(RENLABEX.Game.E_NationalTreasureUIStage eUiStage)
        {   
            // Starts the coroutine that delays revealing the info block until the first check
            // tween has finished.
            CoroutineManager.Instance.StartCoroutine(DoInfoAttachmentActive(eUiStage));
        }

        /// <summary>
        /// List selection entry point. It reloads the whole view for index nIdx.
        /// </summary>
        public void OnCheckedNationalTreasureItem(int nIdx)
        {
            LoadNationalTreasureCheckUI(nIdx);
        }

        /// <summary>
        /// On success, the unlock button hides only if the unlocked treasure is the current
        /// selection. The view then reloads at the index found from the data ID, and the second
        /// tween plays forward. A failed result changes nothing.
        /// </summary>
        public void OnUnlockTreasureResult(bool bResult, int nTreasureDataID)
        {
            if (bResult && null != m_iLogic)
            {
                NationalTreasureData iNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_iLogic.CurrSelectItemIdx);
                if (null != iNationalTreasureData && iNationalTreasureData.iId == nTreasureDataID)
                {
                    // bResult is true in this branch, so this always hides the unlock button.
                    ToolsForUI.FastSetActive(m_objUnLock, !bResult);
                }

                int nIndex = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureIndexByDataID(nTreasureDataID);
                LoadNationalTreasureCheckUI(nIndex);

                if (null != m_arrTweenerCheck && m_arrTweenerCheck.Length > 1)
                {
                    m_arrTweenerCheck[1].PlayForward();
                }
            }
        }

        /// <summary>
        /// A level or grade change affects the skill level and the right-side buttons, so only
        /// those and the GS are reloaded. The name and the unlock state are left as they are.
        /// </summary>
        public void OnUpdateTreasureLevelAndGradeResult(bool bResult, int nTreasureDataID, bool bAdvance)
        {
            if (bResult && null != m_iLogic)
            {
                int nIndex = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureIndexByDataID(nTreasureDataID);
                LoadLeftSkillInfo(nIndex);
                LoadRightButton(nIndex);

                if (null != m_iGsPanel)
                {
                    m_iGsPanel.LoadGS();
                }
            }
        }

        /// <summary>
        /// Inlay success only changes combat power, so only the GS panel reloads.
        /// </summary>
        public void OnInlayTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex, int nItemID)
        {
            if (bResult)
            {
                if (null != m_iGsPanel)
                {
                    m_iGsPanel.LoadGS();
                }
            }
        }

        /// <summary>
        /// Taking off a stone also only reloads the GS.
        /// </summary>
        public void OnPutoffTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex)
        {
            if (bResult)
            {
                if (null != m_iGsPanel)
                {
                    m_iGsPanel.LoadGS();
                }
            }
        }

        public void OnChangeTreasureRedPoint()
        {
            ReSetRedPoint();
        }

        /// <summary>
        /// Recomputes from the current selection. The use button shows only if the selected
        /// treasure is not the one now in use, and the using effect turns on if it is. The effect
        /// is never turned off here.
        /// </summary>
        private void OnUseTreasureResult(int nTreasureID)
        {
            if (null == m_iLogic)
            {
                return;
            }

            int iTreasureID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            ToolsForUI.FastSetActive(m_objUseTreasure,iTreasureID != m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID);
            if (null != m_iEffectUsing && iTreasureID == m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID)
            {
                m_iEffectUsing.SetActive(true);
            }
        }

        /// <summary>
        /// The three chart results below only affect combat power, so success reloads the GS panel.
        /// </summary>
        private void OnChangedChartHoleTypeResult(bool bResult, int nTreasureDataID, int nHoloIndex)
        {
            if (bResult && null != m_iGsPanel)
            {
                m_iGsPanel.LoadGS();
            }
        }

        private void OnChartHoleUpgradeResult(bool bResult, int nTreasureDataID, int nHoleIndex)
        {
            if (bResult && null != m_iGsPanel)
            {
                m_iGsPanel.LoadGS();
            }
        }

        private void OnChartUpgradeResult(bool bResult, int nTreasureDataID, int nChartLevel)
        {
            if (bResult && null != m_iGsPanel)
            {
                m_iGsPanel.LoadGS();
            }
        }

        /// <summary>
        /// Waits for tween 0's delay plus duration, for example 0.2 + 0.5 = 0.7 seconds, then shows
        /// the info block and the prev/next buttons. With a null or empty tween array, it exits and
        /// they stay hidden.
        /// </summary>
        private System.Collections.IEnumerator DoInfoAttachmentActive(RENLABEX.Game.E_NationalTreasureUIStage eUiStage)
        {
            if (null == m_arrTweenerCheck || m_arrTweenerCheck.Length == 0)
            {
                yield break;
            }

            float nWait = m_arrTweenerCheck[0].delay + m_arrTweenerCheck[0].duration;
            yield return new WaitForSeconds(nWait);

            ToolsForUI.FastSetActive(m_objInfo, true);
            ToolsForUI.FastSetActive(m_objBtnPrevTreasure, true);
            ToolsForUI.FastSetActive(m_objBtnNextTreasure, true);
        }

        /// <summary>
        /// When data exists, the unlock state chooses between the unlock button and the GS panel.
        /// For example, with treasure 3 unlocked and UseTreasureID 3, the unlock button hides, the
        /// GS shows and the use button hides. With no data, all three hide. The skill info,
        /// buttons, GS and a deferred red point refresh follow in both cases.
        /// </summary>
        private void LoadNationalTreasureCheckUI(int nIdx)
        {
            NationalTreasureData iNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIdx);
            if (null != iNationalTreasureData)
            {
                bool bUnLock = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckNationalTreasureUnLockByIdx(nIdx);

                if (null != m_lblTreasureName)
                {
                    m_lblTreasureName.text = iNationalTreasureData.strName;
                }

                ToolsForUI.FastSetActive(m_objUnLock, !bUnLock);
                ToolsForUI.FastSetActive(m_iGsPanel.gameObject, bUnLock);
                ToolsForUI.FastSetActive(m_objUseTreasure, iNationalTreasureData.iId != m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID && bUnLock);
            }
            else
            {
                ToolsForUI.FastSetActive(m_objUseTreasure, false);
                ToolsForUI.FastSetActive(m_objUnLock, false);
                ToolsForUI.FastSetActive(m_iGsPanel.gameObject, false);
            }

            // This only hides the effect for a treasure not in use. LoadLeftSkillInfo turns it on
            // for the one in use.
            if (null != m_iEffectUsing && null != iNationalTreasureData && iNationalTreasureData.iId != m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID)
            {
                m_iEffectUsing.SetActive(false);
            }

            LoadLeftSkillInfo(nIdx);
            LoadRightButton(nIdx);

            if (null != m_iGsPanel)
            {
                m_iGsPanel.LoadGS();
            }

            // Deferred through DoResetRedPoint so the red points refresh at the end of this frame.
            CoroutineManager.Instance.StartCoroutine(DoResetRedPoint());
        }

        /// <summary>
        /// Reads CurrSelectItemIdx rather than the loaded index when it resolves the red point.
        /// </summary>
        private System.Collections.IEnumerator DoResetRedPoint()
        {
            yield return new WaitForEndOfFrame();

            ReSetRedPoint();
        }

        /// <summary>
        /// Fills the skill icon, name, level and description for index nIdx, then reapplies the
        /// use-button and using-effect rule. It does nothing if the index has no data.
        /// </summary>
        private void LoadLeftSkillInfo(int nIdx)
        {
            NationalTreasureData iNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIdx);
            if (null == iNationalTreasureData)
            {
                return;
            }

            var iSvrNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(iNationalTreasureData.iId);
            var bUnLock = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckNationalTreasureUnLockByID(iNationalTreasureData.iId);

            if (null != m_sprTreasureSkillIcon)
            {
                SetIcon(m_sprTreasureSkillIcon, iNationalTreasureData.nSkillIcon);
            }

            if (null != m_lblTreasureSkillName)
            {
                m_lblTreasureSkillName.text = iNationalTreasureData.strSkillName;
            }

            // The displayed level is the server grade plus one, so grade 2 shows Lv.3. It falls
            // back to 1 when there is no server record. A locked treasure always shows Lv.1.
            int iSkillLevel = null == iSvrNationalTreasureData ? 1 : iSvrNationalTreasureData.grade + 1;
            if (null != m_lblTreasureSkillLevel)
            {
                if (bUnLock)
                {
                    m_lblTreasureSkillLevel.text = StringBuilderEx.Instance.Append("Lv.").Append(iSkillLevel.ToString()).Get();
                }
                else
                {
                    m_lblTreasureSkillLevel.text = "Lv.1";
                }
            }

            if (null != m_lblTreasureSkillDesc)
            {
                // Description priority: the skill description at iSkillLevel, otherwise the buff
                // description when the first buff entry is nonzero, otherwise empty text.
                if (0 != iNationalTreasureData.nSkillID)
                {
                    m_lblTreasureSkillDesc.text = m_iLogic.MoudlePlay.NationalTreasureLogic.GetTreasureSkillDesc(iNationalTreasureData, iSkillLevel);
                }
                else if (0 != iNationalTreasureData.arrBuff[0])
                {
                    m_lblTreasureSkillDesc.text = m_iLogic.MoudlePlay.NationalTreasureLogic.GetTreasureBuffDesc(iNationalTreasureData);
                }
                else
                {
                    m_lblTreasureSkillDesc.text = string.Empty;
                }
            }

            if (null != m_iSkillDescScrollView)
            {
                m_iSkillDescScrollView.ResetPosition();
            }

            // The use-button rule is repeated here so that callers which reload only the skill
            // info, such as the level result handler, also update it.
            bool bTreasureUnLock = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckNationalTreasureUnLockByIdx(nIdx);
            ToolsForUI.FastSetActive(m_objUseTreasure, iNationalTreasureData.iId != m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID && bTreasureUnLock);
            if (null != m_iEffectUsing && iNationalTreasureData.iId == m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID)
            {
                m_iEffectUsing.SetActive(true);
            }
            
        }

        /// <summary>
        /// For an unlocked treasure, the train button always shows. Inlay needs grade &gt; 0, and
        /// chart also needs CheckHaveChart. Grade 0 shows bottom border 1; grade &gt; 0 without a
        /// chart shows border 2; with a chart it shows border 3. A locked treasure hides every
        /// button and border.
        /// </summary>
        private void LoadRightButton(int nIdx)
        {
            NationalTreasureData iNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIdx);
            if (null == iNationalTreasureData)
            {
                return;
            }

            var iSvrNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(iNationalTreasureData.iId);
            var bUnLock = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckNationalTreasureUnLockByID(iNationalTreasureData.iId);

            if (null != m_lblUnLock)
            {
                ToolsForUI.FastSetActive(m_lblUnLock.gameObject, !bUnLock);
            }

            if (bUnLock)
            {
                var bCanTrain = iSvrNationalTreasureData.grade > 0;
                var bHaveChart = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckHaveChart(nIdx);

                ToolsForUI.FastSetActive(m_objBtnTrain, true);
                ToolsForUI.FastSetActive(m_objBtnInlay, bCanTrain);
                ToolsForUI.FastSetActive(m_objBtnChart, bHaveChart && bCanTrain);

                ToolsForUI.FastSetActive(m_objRightBottomBorder1, !bCanTrain);
                ToolsForUI.FastSetActive(m_objRightBottomBorder2, !bHaveChart && bCanTrain);
                ToolsForUI.FastSetActive(m_objRightBottomBorder3, bHaveChart && bCanTrain);
                ToolsForUI.FastSetActive(m_objRightTopBorder1, true);
            }
            else
            {
                ToolsForUI.FastSetActive(m_objBtnTrain, false);
                ToolsForUI.FastSetActive(m_objBtnInlay, false);
                ToolsForUI.FastSetActive(m_objBtnChart, false);

                ToolsForUI.FastSetActive(m_objRightBottomBorder1, false);
                ToolsForUI.FastSetActive(m_objRightBottomBorder2, false);
                ToolsForUI.FastSetActive(m_objRightBottomBorder3, false);
                ToolsForUI.FastSetActive(m_objRightTopBorder1, false);
            }
        }

        private void OnClickProps(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.OpenNationalTreasurePropertyInfo();
            }
        }

        private void OnClickUseTreasure(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.DoUseTreasure();
            }
        }

        /// <summary>
        /// Switches to the train substage and plays the matching treasure animation. The inlay and
        /// chart handlers follow the same pattern with their own stage and animation.
        /// </summary>
        private void OnClickTrain(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.ChangeUiStage(RENLABEX.Game.E_NationalTreasureUIStage.NationalTreasureTrainSub05);
                m_iLogic.SelectNationalTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.TreasureTrainState);
            }
        }

        private void OnClickInlay(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.ChangeUiStage(RENLABEX.Game.E_NationalTreasureUIStage.NationalTreasureEmbedSub06);
                m_iLogic.SelectNationalTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.TreasureInlayState);
            }
        }

        private void OnClickChart(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.ChangeUiStage(RENLABEX.Game.E_NationalTreasureUIStage.NationalTreasureChartSub07);
                m_iLogic.SelectNationalTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.TreasureChartState);
            }
        }

        /// <summary>
        /// Opens the unlock UI for the currently selected item index.
        /// </summary>
        private void OnClickUnLock(GameObject go)
        {
            m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureUnlockLogic.Open(m_iLogic.CurrSelectItemIdx);
        }

        private void OnClickPrev(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.SelectedNationalTreasurePrev();
            }
        }

        private void OnClickNext(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.SelectedNationalTreasureNext();
            }
        }

        /// <summary>
        /// Looks up the red point record for the selected treasure's data ID. With no record, all
        /// four red points turn off. Otherwise each takes its own status check.
        /// </summary>
        private void ReSetRedPoint()
        {
            if (null == m_iLogic)
            {
                return;
            }

            int iTreasureID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            var iRedPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(iTreasureID);
            if (null == iRedPoint)
            {
                if (null != m_iRPUnlockPanel)
                {
                    m_iRPUnlockPanel.RedPointStateChange(false);
                }

                if (null != m_iRPTrainPanel)
                {
                    m_iRPTrainPanel.RedPointStateChange(false);
                }

                if (null != m_iRPInlayPanel)
                {
                    m_iRPInlayPanel.RedPointStateChange(false);
                }

                if (null != m_iRPChartPanel)
                {
                    m_iRPChartPanel.RedPointStateChange(false);
                }
            }
            else
            {
                if (null != m_iRPUnlockPanel)
                {
                    m_iRPUnlockPanel.RedPointStateChange(iRedPoint.CheckTreasureUnLockStatus());
                }

                if (null != m_iRPTrainPanel)
                {
                    m_iRPTrainPanel.RedPointStateChange(iRedPoint.CheckTrainButtonStatus());
                }

                if (null != m_iRPInlayPanel)
                {
                    m_iRPInlayPanel.RedPointStateChange(iRedPoint.CheckInlayButtonStatus());
                }

                if (null != m_iRPChartPanel)
                {
                    m_iRPChartPanel.RedPointStateChange(iRedPoint.CheckChartButtonStatus());
                }
            }
        }
    }
}
