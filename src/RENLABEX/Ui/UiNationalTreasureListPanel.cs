/*
 * Carousel of national treasures on the main window. Init subscribes to the logic's check-button
 * event and the treasure logic's use result. It sets up the curve list with one panel per local
 * treasure, whose callbacks fill panels, release them and report the moved-to index back to the
 * logic. The stage hooks from the base recenter on the logic's selected index before a change and
 * play the shared tween group forward on enter and reverse on leave. Unlock and upgrade results
 * refresh one panel found by data ID. Red point changes refresh the check button and every panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon.Coroutine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureListPanel : UiNationalTreasurePanelBase
    {
        #region UI二进制对象
        [SerializeField, Header("国家宝藏列表")]
        private UiNationalTreasureListCurvePanel m_curveListPanel;

        [SerializeField, Header("宝藏列表"), Tooltip("宝藏列表Root")]
        private GameObject m_objTreasureList;

        [SerializeField, Tooltip("宝藏列表Tween组")]
        private UITweener[] m_arrTweenerList;

        [SerializeField, Tooltip("查看宝藏按钮")]
        private GameObject m_objCheck;

        [SerializeField, Tooltip("红点")]
        private UiCommonRedPointPanel m_iRedPointPanel;
        #endregion

        /// <summary>
        /// The panel currently highlighted. It is deselected before another takes its place, and
        /// cleared when the stage changes.
        /// </summary>
        private UiNationalTreasureItemPanel m_lastSelect;

        private UiNationalTreasureDetailsLogic m_iLogic;

        private bool m_bIsUsing;
        public bool BIsUsing { get { return m_bIsUsing; } }

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = (UiNationalTreasureDetailsLogic)UiLogic;
                m_iLogic.EventSetNationalTreasureButtonActive += SetNationalTreasureButtonActive;

                CLogicNationalTreasure _logic = m_iLogic.MoudlePlay.NationalTreasureLogic;
                _logic.EventUseTreasureResult += OnUseTreasureResult;
            }

            if (m_curveListPanel != null)
            {
                m_curveListPanel.UiLogic = UiLogic;
                m_curveListPanel.Init();
                m_curveListPanel.RegisterEvent(OnSetupNationalTreasurePanel,
                                        OnUnsetupNationalTreasurePanel,
                                        OnMovingNationalTreasurePanel);

                // The number of panels equals the count of LtNationalTreasureLocal, so panel
                // indexes match treasure indexes.
                m_curveListPanel.Setup("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureMainWindow_TreasureModel.prefab",
                                        m_iLogic.MoudlePlay.NationalTreasureLogic.LtNationalTreasureLocal.Count);
            }

            ToolsForUI.AddClickEvent(m_objCheck, OnClickCheck);
        }

        public override void Release()
        {
            // The base is released first, then the curve list. The tweens are reset last so the
            // next opening starts from their from positions.
            base.Release();
            if (m_curveListPanel != null)
            {
                m_curveListPanel.Release();
            }
            DoReset(m_arrTweenerList);

            if (m_iLogic != null)
            {
                m_iLogic.EventSetNationalTreasureButtonActive -= SetNationalTreasureButtonActive;
                CLogicNationalTreasure _logic = m_iLogic.MoudlePlay.NationalTreasureLogic;
                _logic.EventUseTreasureResult -= OnUseTreasureResult;
                m_iLogic = null;
            }
        }

        public override void OnChangedUiStageBefore(E_NationalTreasureUIStage eUiStage)
        {
            if (m_curveListPanel != null)
            {
                // Captured before ResetNationalTreasureList is called, so the index used below is
                // the one from before the reset.
                int nIdx = 0;
                if (m_iLogic != null)
                {
                    nIdx = m_iLogic.CurrSelectItemIdx;
                    m_iLogic.ResetNationalTreasureList();
                }
                if (m_lastSelect != null)
                {
                    m_lastSelect.SetSelectState(false);
                    m_lastSelect = null;
                }

                // An out-of-range index falls back to the first panel; for example, -1 or a value
                // equal to Panels.Count becomes 0.
                if (nIdx < 0 || nIdx >= m_curveListPanel.Panels.Count)
                {
                    nIdx = 0;
                }

                UiNationalTreasureItemPanel iNTIP = m_curveListPanel.Panels[nIdx];
                if (iNTIP != null)
                {
                    m_curveListPanel.CenterOn(iNTIP.transform);
                }
            }
        }

        public override void OnChangedUiStageLeave(E_NationalTreasureUIStage eUiStage)
        {
            DoPlayReverse(m_arrTweenerList);
        }
        public override void OnChangedUiStageEnter(E_NationalTreasureUIStage eUiStage)
        {
            DoPlayForward(m_arrTweenerList);
        }

        /// <summary>
        /// nIdx indexes Panels directly. The old highlight is removed, the new panel is highlighted
        /// and centered, and the check button's red point is recalculated for the new selection.
        /// </summary>
        public void OnSelectedNationalTreasureItem(int nIdx)
        {
            if (m_curveListPanel != null)
            {
                if (m_lastSelect != null)
                {
                    m_lastSelect.SetSelectState(false);
                }
                m_lastSelect = m_curveListPanel.Panels[nIdx];
                m_lastSelect.SetSelectState(true);

                m_curveListPanel.CenterOn(m_lastSelect.transform);

                ReSetRedPoint();
            }
        }
        /// <summary>
        /// Only a successful result refreshes the single panel for that treasure; failures change
        /// nothing.
        /// </summary>
        public void OnUnlockTreasureResult(bool bResult, int nTreasureDataID)
        {
            if (bResult && m_iLogic != null)
            {
                LoadNationalTreasureItemPanel(nTreasureDataID);
            }
        }
        public void OnUpdateTreasureLevelAndGradeResult(bool bResult, int nTreasureDataID, bool bAdvance)
        {
            if (bResult && m_iLogic != null)
            {
                LoadNationalTreasureItemPanel(nTreasureDataID);
            }
        }

        /// <summary>
        /// Refreshes the check button's red point first, then lets each non-null panel redo its
        /// own.
        /// </summary>
        public void OnChangeTreasureRedPoint()
        {
            ReSetRedPoint();
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                foreach (var temp in m_curveListPanel.Panels)
                {
                    if(temp != null)
                    {
                        temp.ReSetRedPoint();
                    }
                }
            }
        }

        public void OnDisposeGuide(int nGuideTreasureIndex)
        {
            CoroutineManager.Instance.StartCoroutine(CoroutineDisposeGuide(nGuideTreasureIndex));
        }

        private IEnumerator CoroutineDisposeGuide(int nGuideTreasureIndex)
        {
            // The checks run after the end-of-frame wait, so they see the list and logic as they
            // are then. An index outside Panels is ignored.
            yield return new WaitForEndOfFrame();
            if (m_iLogic != null && m_curveListPanel != null && m_curveListPanel.Panels != null &&
                nGuideTreasureIndex >= 0 && nGuideTreasureIndex < m_curveListPanel.Panels.Count)
            {
                UiNationalTreasureItemPanel iUiNationalTreasureItemPanel = m_curveListPanel.Panels[nGuideTreasureIndex];
                if (iUiNationalTreasureItemPanel != null)
                {
                    m_curveListPanel.CenterOn(iUiNationalTreasureItemPanel.transform);
                }
            }
        }

        private void LoadNationalTreasureItemPanel(int nTreasureDataID)
        {
            // Maps the data ID to a list index. An index outside Panels, or a null panel at that
            // index, leaves the list unchanged.
            int nIndex = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureIndexByDataID(nTreasureDataID);
            if (m_curveListPanel != null && m_curveListPanel.Panels != null &&
                nIndex >= 0 && nIndex < m_curveListPanel.Panels.Count)
            {
                UiNationalTreasureItemPanel iUiNationalTreasureItemPanel = m_curveListPanel.Panels[nIndex];
                if (iUiNationalTreasureItemPanel == null)
                {
                    return;
                }
                iUiNationalTreasureItemPanel.Setup(m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIndex), nIndex);
            }
        }
        /// <summary>
        /// Called by the curve list when a slot needs content; the slot index is also the index
        /// into the treasure data.
        /// </summary>
        private void OnSetupNationalTreasurePanel(UiNationalTreasureItemPanel iItemPanel, int nIndex)
        {
            iItemPanel.Setup(m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIndex), nIndex);
        }
        private void OnUnsetupNationalTreasurePanel(UiNationalTreasureItemPanel iItemPanel, int nIndex)
        {
            iItemPanel.Release();
        }

        /// <summary>
        /// The index the list moved to is passed to the logic as the new selection.
        /// </summary>
        private void OnMovingNationalTreasurePanel(UiNationalTreasureItemPanel iItemPanel, int nIndex)
        {
            if (m_iLogic != null)
            {
                m_iLogic.SelectedNationalTreasure(nIndex);
            }
        }

        private void OnClickCheck(GameObject go)
        {
            if (UiLogic != null)
            {
                m_iLogic.OnClickCheck();
            }
        }

        /// <summary>
        /// The red point is recalculated only when the button becomes visible.
        /// </summary>
        private void SetNationalTreasureButtonActive(bool bActive)
        {
            ToolsForUI.FastSetActive(m_objCheck, bActive);
            if (bActive)
            {
                ReSetRedPoint();
            }
        }

        private void ReSetRedPoint()
        {
            if (m_iRedPointPanel == null || m_iLogic == null)
            {
                return;
            }

            // Follows the treasure at the logic's current selection index, using
            // CheckTreasureStatus. A treasure without a red point record shows no red point.
            int nTreasureDataID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            NationalTreasureRedPoint rp = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(nTreasureDataID);

            if (rp != null)
            {
                m_iRedPointPanel.RedPointStateChange(rp.CheckTreasureStatus());
            }
            else
            {
                m_iRedPointPanel.RedPointStateChange(false);
            }
        }

        /// <summary>
        /// Every non-null panel refreshes its using status, whichever treasure ID was reported.
        /// </summary>
        private void OnUseTreasureResult(int nTreasureID)
        {
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                foreach (var temp in m_curveListPanel.Panels)
                {
                    if (temp != null)
                    {
                        temp.SetUsingStatus();
                    }
                }
            }
        }
    }
}
