/*
 * Main BingYong details window. It wires child panels (list, train, equip, GS, currency) to one
 * shared logic and switches them by UI stage. Init subscribes to stage and selection events on the
 * logic and to BingYong module events, and Release removes the same handlers. ShowFinished opens
 * the list stage. ShowPanel then moves to the train stage if the selected BingYong is unlocked;
 * otherwise it shows the locked view with name and activate button. Module events such as level
 * up, unlock, equip change and red points are forwarded to the matching child panels.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiBingYongDetailsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("返回按钮")]
        private GameObject m_uiBackBtn;

        [SerializeField]
        [Header("帮助按钮")]
        private GameObject m_uiHelpBtn;

        [SerializeField]
        [Header("货币挂点")]
        private UiCommonCurrencyPanel m_uiCommonCurrencyPanel;

        [SerializeField]
        [Header("GS挂点")]
        private UiBingYongGSPanel m_uiUiBingYongGSPanel;

        /// <summary>
        /// Tween group for the equip and train panels.
        /// </summary>
        [SerializeField]
        [Tooltip("兵佣装备，培养Tween互斥组")]
        private UITweener[] m_arrTweenerList;

        [SerializeField]
        [Tooltip("左侧列表动画")]
        private UITweener[] m_leftListArr;

        [SerializeField]
        [Header("兵佣列表")]
        private UiBingYongListPanel m_iBingYongListPanel;

        [SerializeField]
        [Header("兵佣培养")]
        private UiBingYongTrainPanel m_UiBingYongTrainPanel;

        [SerializeField]
        [Header("兵佣装备")]
        private UiBingYongEquipPanel m_iBingYongEquipPanel;

        //需要激活某个兵佣才会显示
        [SerializeField]
        [Header("红点")]
        private GameObject m_redPoint;

        [SerializeField]
        [Header("兵佣Root")]
        private GameObject m_bingYongRootObj;


        [SerializeField]
        [Header("激活按钮")]
        private GameObject m_bingYongActiveBtn;

        [SerializeField]
        [Header("兵佣名字")]
        private UILabel m_bingYongName;

        /// <summary>
        /// Shared logic; it holds the current stage, the selected index and the BingYong module.
        /// </summary>
        private UiBingYongDetailsLogic m_iLogic;


        /// <summary>
        /// Handlers are added as new delegates; Release can remove them with fresh instances
        /// because delegate equality compares target and method.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = (UiBingYongDetailsLogic)UiLogic;
                m_iLogic.EventChangeUiStage += new UiBingYongDetailsLogic.DelegateChangeUiStage(OnChangeUiStage);
                m_iLogic.EventSelectedBingYongItem += new UiBingYongDetailsLogic.DelegateSelectedBingYongItem(OnSelectedBingYongItem);
                m_iLogic.EventSelectedEquipItem += new UiBingYongDetailsLogic.DelegateSelectedEquipItem(OnSelectEquipItem);

                m_iLogic.MoudlePlay.LogicBingYong.EventUnLockBingYong += new Action<int>(OnUnlockBingYong);
                //升级兵佣
                m_iLogic.MoudlePlay.LogicBingYong.EventLevelUpBingYong += new Action<int, bool>(OnUpdateBingYongLevelAndGradeResult);

                m_iLogic.MoudlePlay.LogicBingYong.EventExpeditionBingYong += new Action(OnChangeBingYongUseStatus);
                m_iLogic.MoudlePlay.LogicBingYong.EventChangeBingYongEquipResult += new CLogicBingYong.DelegateChangeBingYongEquipResult(OnChangeEquip);
                m_iLogic.MoudlePlay.LogicBingYong.EventRedPoint += new CLogicBingYong.DelegateRedPoint(OnChangeBingYongRedPoint);
            }

            // All child panels share the same logic. The train panel starts active and the equip
            // panel starts hidden.
            if (m_iLogic != null)
            {
                if (m_iBingYongListPanel != null)
                {
                    m_iBingYongListPanel.UiLogic = UiLogic;
                    m_iBingYongListPanel.Init();
                }

                if (m_UiBingYongTrainPanel != null)
                {
                    m_UiBingYongTrainPanel.UiLogic = UiLogic;
                    m_UiBingYongTrainPanel.Init();
                    CTools.SetActive(m_UiBingYongTrainPanel.gameObject, true);
                }

                if (m_iBingYongEquipPanel != null)
                {
                    m_iBingYongEquipPanel.UiLogic = UiLogic;
                    m_iBingYongEquipPanel.Init();
                    CTools.SetActive(m_iBingYongEquipPanel.gameObject, false);
                }

                if (m_uiUiBingYongGSPanel != null)
                {
                    m_uiUiBingYongGSPanel.UiLogic = UiLogic;
                    m_uiUiBingYongGSPanel.Init();
                }
            }


            ToolsForUI.AddClickEvent(m_uiBackBtn, OnClickBackBtn);
            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(m_bingYongActiveBtn, OnClickActive);

        }

        public override void Release()
        {
            // Child panels are released before the handlers are removed.
            ReleaseAllPanel();

            m_iLogic.EventChangeUiStage -= new UiBingYongDetailsLogic.DelegateChangeUiStage(OnChangeUiStage);
            m_iLogic.EventSelectedBingYongItem -= new UiBingYongDetailsLogic.DelegateSelectedBingYongItem(OnSelectedBingYongItem);
            m_iLogic.EventSelectedEquipItem -= new UiBingYongDetailsLogic.DelegateSelectedEquipItem(OnSelectEquipItem);
            m_iLogic.MoudlePlay.LogicBingYong.EventUnLockBingYong -= new Action<int>(OnUnlockBingYong);
            m_iLogic.MoudlePlay.LogicBingYong.EventLevelUpBingYong -= new Action<int, bool>(OnUpdateBingYongLevelAndGradeResult);
            m_iLogic.MoudlePlay.LogicBingYong.EventExpeditionBingYong -= new Action(OnChangeBingYongUseStatus);
            m_iLogic.MoudlePlay.LogicBingYong.EventChangeBingYongEquipResult -= new CLogicBingYong.DelegateChangeBingYongEquipResult(OnChangeEquip);
            m_iLogic.MoudlePlay.LogicBingYong.EventRedPoint -= new CLogicBingYong.DelegateRedPoint(OnChangeBingYongRedPoint);

            m_iLogic = null;
            if (null != m_uiCommonCurrencyPanel)
            {
                m_uiCommonCurrencyPanel.Release();
            }
            base.Release();
        }

        private void ReleaseAllPanel()
        {
            if (null != m_iBingYongListPanel)
            {
                m_iBingYongListPanel.Release();
            }
            if (null != m_UiBingYongTrainPanel)
            {
                m_UiBingYongTrainPanel.Release();
            }
            if (null != m_iBingYongEquipPanel)
            {
                m_iBingYongEquipPanel.Release();
            }
            if (null != m_uiUiBingYongGSPanel)
            {
                m_uiUiBingYongGSPanel.Release();
            }
        }

        /// <summary>
        /// Stage order matters: the list stage is entered first so ShowPanel can then move on to
        /// train, or stay on list.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (null != m_uiCommonCurrencyPanel)
            {
                m_uiCommonCurrencyPanel.Init(UiLogic);
                // ShowCurrency from the logic is what the currency panel displays.
                m_uiCommonCurrencyPanel.Setup(m_iLogic.ShowCurrency);
            }

            if (UiLogic != null)
            {
                m_iLogic.ChangeUiStage(E_BingYongUIStage.E_BingYongList);
            }

            ShowPanel();

            OnChangeBingYongRedPoint();
        }

        private void ShowPanel(bool bActive=false)
        {
            // A negative selection means nothing is selected; index 0 is used instead.
            int sortIdx = m_iLogic.CurrSelectItemIdx;
            if (sortIdx < 0)
            {
                sortIdx = 0;
            }

            // Any status other than Lock counts as usable: it opens the train stage and the GS
            // panel and hides the locked-view root.
            if (m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[sortIdx].CurBingYongStaus != BingYongStaus.Lock)
            {
                if (null != m_UiBingYongTrainPanel && m_iLogic != null)
                {
                    m_iLogic.ChangeUiStage(E_BingYongUIStage.E_BingYongTrain);
                }

                if (null != m_uiUiBingYongGSPanel)
                {
                    m_uiUiBingYongGSPanel.OpenBingYongGSPanel();
                }
                
                CTools.SetActive(m_bingYongRootObj, false);
            }
            else
            {
                // Locked: shows the root with the name looked up by string ID, returns to the list
                // stage, closes GS and turns skills off on the train panel.
                if (null != m_bingYongRootObj)
                {
                    CTools.SetActive(m_bingYongRootObj, true);

                    if (null != m_bingYongName)
                    {
                        m_bingYongName.text = CTools.GetTextByStrID(m_iLogic.MoudlePlay.LogicBingYong.
                            LtBingYongInfos[sortIdx].CurBingYongBaseData.name);
                    }
                }

                if (null != m_UiBingYongTrainPanel && m_iLogic != null)
                {
                    m_iLogic.ChangeUiStage(E_BingYongUIStage.E_BingYongList);
                }

                if (null != m_uiUiBingYongGSPanel)
                {
                    m_uiUiBingYongGSPanel.CloseBingYongGSPanel();
                }
                m_UiBingYongTrainPanel.SetSkillActive(false);
            }
        }

        private void OnClickBackBtn(GameObject go)
        {
            // Closing goes through the main BingYong logic, not this window's own logic.
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongMainLogic.Close();
        }

        private void OnClickHelpBtn(GameObject go)
        {
            m_iLogic.OnBtnHelpClick();
        }

        private void OnClickActive(GameObject go)
        {
            // The activate button opens the unlock UI for the selected BingYong; an ID of 0 opens
            // nothing.
            int sortIdx = m_iLogic.CurrSelectItemIdx;
            int bingYongId = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[sortIdx].BingYongId;
            if (bingYongId != 0)
            {
                m_iLogic.MoudlePlay.LogicBingYong.UiBingYongListLogic.OpenUnLockBingYongUI(bingYongId);
            }
        }

        /// <summary>
        /// Maps a stage to its panel; None and any unmapped value give null.
        /// </summary>
        private UiBingYongBase GetPanelByUiStage(E_BingYongUIStage eUiStage)
        {
            switch (eUiStage)
            {
                case E_BingYongUIStage.None:
                    return null;

                case E_BingYongUIStage.E_BingYongList:
                    return m_iBingYongListPanel;

                case E_BingYongUIStage.E_BingYongTrain:
                    return m_UiBingYongTrainPanel;

                case E_BingYongUIStage.E_BingYongEquip:
                    return m_iBingYongEquipPanel;
            }

            return null;
        }

        /// <summary>
        /// Hooks run in order: leave on the previous stage's panel, extra leave or enter calls for
        /// the list, equip or train panel, then before and enter on the new panel. The stored stage
        /// is updated last.
        /// </summary>
        private void OnChangeUiStage(E_BingYongUIStage eUiStage)
        {
            if (null == m_iLogic)
                return;

            var previewPanel = GetPanelByUiStage(m_iLogic.BingYongUIStage);
            if (null != previewPanel)
            {
                previewPanel.OnChangedUiStageLeave(eUiStage);
            }

            // Going to equip also makes the list panel leave. For example, Train to Equip: the
            // train panel leaves, the list panel leaves, then the equip panel runs before and
            // enter.
            if (E_BingYongUIStage.E_BingYongEquip == eUiStage)
            {
                var listPanel = GetPanelByUiStage(E_BingYongUIStage.E_BingYongList);
                if (null != listPanel)
                {
                    listPanel.OnChangedUiStageLeave(eUiStage);
                }
            }
            else if (E_BingYongUIStage.E_BingYongTrain == eUiStage)
            {
                var listPanel = GetPanelByUiStage(E_BingYongUIStage.E_BingYongList);
                if (null != listPanel)
                {
                    listPanel.OnChangedUiStageEnter(eUiStage);
                }

                var equipPanel = GetPanelByUiStage(E_BingYongUIStage.E_BingYongEquip);
                if (previewPanel == equipPanel && equipPanel != null)
                {
                    equipPanel.OnChangedUiStageLeave(eUiStage);
                }
            }
            else if (E_BingYongUIStage.E_BingYongList == eUiStage)
            {
                var trainPanel = GetPanelByUiStage(E_BingYongUIStage.E_BingYongTrain);
                if (previewPanel == trainPanel)
                {
                    trainPanel.OnChangedUiStageLeave(eUiStage);
                }
            }

            var curPanel = GetPanelByUiStage(eUiStage);
            if (null != curPanel)
            {
                curPanel.OnChangedUiStageBefore(eUiStage);
                curPanel.OnChangedUiStageEnter(eUiStage);
                
            }

            // Written last so every lookup above sees the old stage.
            m_iLogic.BingYongUIStage = eUiStage;
        }

        private void OnSelectedBingYongItem(int nIdx, bool bDrag)
        {
            // The red point is refreshed for the newly selected index before the panels react.
            OnReSetRedPoint();

            m_iBingYongListPanel.ChangeBingYongIndex(nIdx, bDrag);
            // The equip panel re-reads the sort index after the list panel changes it; ShowPanel
            // then picks the stage from the new selection's lock status.
            m_iBingYongEquipPanel.ChangeBingYongSortIndex();
            ShowPanel();
        }

        private void OnSelectEquipItem(int nIdx)
        {
            if (null != m_iBingYongEquipPanel)
            {
                m_iBingYongEquipPanel.OnSelectedEquipIndex(nIdx);
            }
        }

        /// <summary>
        /// Level or grade changes update the train panel and recompute GS; bAdvance is passed
        /// through to the train panel.
        /// </summary>
        private void OnUpdateBingYongLevelAndGradeResult(int bingYongId, bool bAdvance)
        {
            if (null != m_UiBingYongTrainPanel)
            {
                m_UiBingYongTrainPanel.OnUpdateBingYongLevelAndGradeResult(bingYongId, bAdvance);
            }

            if (null != m_uiUiBingYongGSPanel)
            {
                m_uiUiBingYongGSPanel.RefreshGS();
            }
        }

        /// <summary>
        /// A change in which BingYong are in use refreshes the list and train panels.
        /// </summary>
        private void OnChangeBingYongUseStatus()
        {
            if (null != m_iBingYongListPanel)
            {
                m_iBingYongListPanel.OnChangeBingYongUseStatus();
            }

            if (null != m_UiBingYongTrainPanel)
            {
                m_UiBingYongTrainPanel.OnChangeBingYongUseStatus();
            }
        }

        /// <summary>
        /// After unlocking, ShowPanel runs again, so a selection that is now unlocked moves to the
        /// train stage.
        /// </summary>
        private void OnUnlockBingYong(int bingYongId)
        {
            if (null != m_iBingYongListPanel)
            {
                m_iBingYongListPanel.OnUnlockBingYong(bingYongId);
            }

            ShowPanel(true);
        }

        /// <summary>
        /// bResult and nEquipDataID are not read; any equip result refreshes the equip panel and
        /// GS.
        /// </summary>
        private void OnChangeEquip(bool bResult, int nEquipDataID)
        {
            if (null != m_iBingYongEquipPanel)
            {
                m_iBingYongEquipPanel.OnChangeEquip();
            }

            if (null != m_uiUiBingYongGSPanel)
            {
                m_uiUiBingYongGSPanel.RefreshGS();
            }
        }

        /// <summary>
        /// Called from the red point event and once from ShowFinished; it updates all three child
        /// panels, then the unlock button's own point.
        /// </summary>
        private void OnChangeBingYongRedPoint()
        {
            if (null != m_iBingYongListPanel)
            {
                m_iBingYongListPanel.OnChangeBingYongRedPoint();
            }

            if (null != m_UiBingYongTrainPanel)
            {
                m_UiBingYongTrainPanel.OnChangeBingYongRedPoint();
            }

            if (null != m_iBingYongEquipPanel)
            {
                m_iBingYongEquipPanel.OnChangeBingYongRedPoint();
            }

            OnReSetRedPoint();
        }

        /// <summary>
        /// The red point on the unlock button is shown only when the selected unit can be unlocked
        /// now. A negative selection is treated as the first unit, as in ShowPanel.
        /// </summary>
        private void OnReSetRedPoint()
        {
            int sortIdx = m_iLogic.CurrSelectItemIdx;
            if (sortIdx < 0)
            {
                sortIdx = 0;
            }
            // CanUnLock is asked about the ID at that index in LtBingYongInfos.
            int bingyongID = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[sortIdx].BingYongId;

            if (m_iLogic.MoudlePlay.LogicBingYong.CanUnLock(bingyongID) == true)
            {
                CTools.SetActive(m_redPoint, true);
            }
            else
            {
                CTools.SetActive(m_redPoint, false);
            }
        }
    }
}
