/*
 * Shows the world boss damage ranking on a side panel of the main window, with a player tab and a
 * union tab. Init picks the play module, subscribes RefreshRankInfo to the world boss logic's
 * rank-refresh event, wires the tab clicks and list cell callbacks, then selects the player tab.
 * RefreshRankInfo reads the current combat info and picks the list for the selected tab. It
 * updates the self-rank row and the no-rank marker, stores the list in ltSelectRankInfo and tells
 * the matching list control how many cells to build; the control then calls SetUpObj for each
 * index. Release resets the tab and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMainWndLeftByWorldBossPanel : UiMainWndLeftSubPanel
    {
        [SerializeField]
        [Tooltip("个人伤害排行")]
        UIToggle m_uiPlayerTag = null;
        [SerializeField]
        [Tooltip("工会伤害排行")]
        UIToggle m_uiUnionTag = null;
        [SerializeField]
        [Tooltip("个人排名的列表")]
        RENLABEXListControl m_uiListControl = null;
        [SerializeField]
        [Tooltip("个人排名的列表")]
        RENLABEXListControl m_uiUnionListControl = null;
        [SerializeField]
        [Tooltip("玩家排行的开关")]
        GameObject m_uiPlayerWorldBossSwitch = null;
        [SerializeField]
        [Tooltip("工会排行的开关")]
        GameObject m_uiUnionWorldBossSwitch = null;
        [SerializeField]
        [Tooltip("自己的排行")]
        UiWorldBossRankPanel m_uiSelfWorldBossRank = null;
        [SerializeField]
        [Tooltip("没有自己的排行的时候显示的Ui")]
        GameObject m_uiUnHasRankSwitch = null;

        /// <summary>
        /// Owning logic, set only when UiLogic is a UiMainWndLeftLogic; otherwise it stays null and
        /// the global play module is used instead.
        /// </summary>
        UiMainWndLeftLogic m_aUiLogic;
        /// <summary>
        /// Play module whose world boss logic supplies the rank data and the refresh event; set in
        /// Init and used again by Release to unsubscribe.
        /// </summary>
        CMoudlePlay aMoudlePlay;
        /// <summary>
        /// Currently shown tab; it is None until the first SetUpTag, so the first selection always
        /// refreshes, and Release puts it back to None.
        /// </summary>
        E_WorldBossRankType m_eSelectRankType = E_WorldBossRankType.None;
        /// <summary>
        /// List the cells are built from; it keeps the data of the last refresh that found a list,
        /// so SetUpObj indexes into the same data the cell count came from.
        /// </summary>
        List<WorldBossRankInfo> ltSelectRankInfo;
        /// <summary>
        /// Before Init sets aMoudlePlay this falls back to the global play module, so reading it
        /// does not depend on Init having run.
        /// </summary>
        public WorldBossCombatInfo aWorldBossCombatInfo
        {
            get
            {
                if (aMoudlePlay != null)
                {
                    return aMoudlePlay.LogicWorldBoss.aWorldBossCombatInfo;
                }
                else
                {
                    return CGameMaster.Instance.MoudlePlay.LogicWorldBoss.aWorldBossCombatInfo;
                }
            }
        }

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiMainWndLeftLogic;
            if (m_aUiLogic == null)
            {
                aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }
            else
            {
                aMoudlePlay = m_aUiLogic.MoudlePlay;
            }

            CLogicWorldBoss aLogicWorldBoss = aMoudlePlay.LogicWorldBoss;
            // Removing before adding keeps a single subscription if Init runs more than once.
            aLogicWorldBoss.EventRefreshWorldBossConbatRank -= RefreshRankInfo;
            aLogicWorldBoss.EventRefreshWorldBossConbatRank += RefreshRankInfo;

            if (m_uiPlayerTag != null)
            {
                UIEventListener.Get(m_uiPlayerTag.gameObject).onClick = OnClickPlayerTag;
            }
            if (m_uiUnionTag != null)
            {
                UIEventListener.Get(m_uiUnionTag.gameObject).onClick = OnClickUnionTag;
            }
            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = SetUpObj;
            }
            // With no separate union list, the player list control is reused; the next assignment
            // then replaces SetUpObj with SetUpUnionObj on that shared control, and both resolve
            // to the same control, so cell building is the same either way.
            if (m_uiUnionListControl == null)
            {
                m_uiUnionListControl = m_uiListControl;
            }
            if (m_uiUnionListControl != null)
            {
                m_uiUnionListControl.EventSetupObj = SetUpUnionObj;
            }


            // Selects the player tab by default; because m_eSelectRankType is still None here,
            // SetUpTag goes on to refresh.
            OnClickPlayerTag(null);

            base.Init();
        }
        void OnClickUnionTag(GameObject go)
        {
            if (m_uiUnionTag != null)
            {
                m_uiUnionTag.Set(true);
            }
            SetUpTag(E_WorldBossRankType.Union);
        }
        void OnClickPlayerTag(GameObject go)
        {
            if (m_uiPlayerTag != null)
            {
                m_uiPlayerTag.Set(true);
            }
            SetUpTag(E_WorldBossRankType.Player);
        }
        /// <summary>
        /// Ignores a click on the tab already shown, so repeated clicks do not rebuild the list.
        /// </summary>
        void SetUpTag(E_WorldBossRankType eType)
        {
            if (eType == m_eSelectRankType)
            {
                return;
            }
            m_eSelectRankType = eType;

            RefreshRankInfo();
        }
        void SetUpSwitch(E_WorldBossRankType eType)
        {
            CommonDesigner.SetObjectVisable(m_uiPlayerWorldBossSwitch, eType == E_WorldBossRankType.Player);
            CommonDesigner.SetObjectVisable(m_uiUnionWorldBossSwitch, eType == E_WorldBossRankType.Union);
        }
        public override void Show()
        {
            base.Show();

            RefreshRankInfo();
        }
        /// <summary>
        /// Runs on Show, on each tab change and whenever the world boss logic raises its
        /// rank-refresh event.
        /// </summary>
        void RefreshRankInfo()
        {
            WorldBossCombatInfo aInfo = aWorldBossCombatInfo;

            List<WorldBossRankInfo> ltInfos = null;
            bool bIsSelf = false;
            WorldBossRankInfo aSelfInfo = null;

            if (aInfo != null)
            {
                switch (m_eSelectRankType)
                {
                    case E_WorldBossRankType.Player:
                        ltInfos = aInfo.ltPlayerRankList;
                        aSelfInfo = aInfo.aSelfWorldBossRankInfo;
                        // The self-rank row is shown only on the union tab, and only when the
                        // union has a rank entry; on the player tab it stays hidden.
                        bIsSelf = false;
                        break;
                    case E_WorldBossRankType.Union:
                        ltInfos = aInfo.ltUnionRankList;
                        aSelfInfo = aInfo.aSelfUnionWorldBossRankInfo;
                        bIsSelf = aSelfInfo != null;
                        break;
                }
            }

            if (m_uiSelfWorldBossRank != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSelfWorldBossRank.gameObject, bIsSelf);
                if (bIsSelf)
                {
                    m_uiSelfWorldBossRank.UiLogic = UiLogic;
                    m_uiSelfWorldBossRank.SetUp(aSelfInfo);
                }
            }

            // Example: on the union tab with no union entry, bIsSelf is false, so the no-rank
            // marker shows; on the player tab the marker is always hidden.
            CommonDesigner.SetObjectVisable(m_uiUnHasRankSwitch, !bIsSelf && m_eSelectRankType != E_WorldBossRankType.Player);

            // With no combat info or no list for the tab, the switches, ltSelectRankInfo and the
            // list cells keep their previous state.
            if (ltInfos == null)
            {
                return;
            }

            ltSelectRankInfo = ltInfos;

            SetUpSwitch(m_eSelectRankType);

            // RefreshCellCount receives the list size, so a list of 10 entries asks for 10 cells,
            // each filled through the control's EventSetupObj.
            if (m_eSelectRankType == E_WorldBossRankType.Union)
            {
                if (m_uiUnionListControl!=null)
                {
                    m_uiUnionListControl.RefreshCellCount(ltSelectRankInfo.Count, true);
                }
            }
            else
            {
                if (m_uiListControl!=null)
                {
                    m_uiListControl.RefreshCellCount(ltSelectRankInfo.Count, true);
                }
            }
            
        }
        /// <summary>
        /// Builds or recycles the cell for nIndex; it returns null when the index is past the end
        /// of ltSelectRankInfo, when no object can be obtained, or when that object has no
        /// UiWorldBossRankPanel.
        /// </summary>
        GameObject SetUpObj(int nIndex, RENLABEXListControl aListControl)
        {
            if (ltSelectRankInfo == null||ltSelectRankInfo.Count<=nIndex)
            {
                return null;
            }
            GameObject aPanelObj = null;
            // Reuses a pooled cell from the control's queue before loading a new prefab instance
            // as a child of the control.
            if (aListControl.CellQueue.Count>0)
            {
                aPanelObj = aListControl.CellQueue.Dequeue();
            }
            else
            {
                aPanelObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/mainLeftListwindow_WorldBossList_model.prefab", aListControl.transform);
            }
            if (aPanelObj == null)
            {
                return null;
            }
            var aWorldBossRank = aPanelObj.GetComponent<UiWorldBossRankPanel>();
            // A cell without the rank component is removed again rather than left in the list.
            if (aWorldBossRank == null)
            {
                UiLogic.RemovePanel(aPanelObj);
                return null;
            }
            aWorldBossRank.UiLogic = UiLogic;
            aWorldBossRank.Init();
            aWorldBossRank.SetUp(ltSelectRankInfo[nIndex]);
            // Starts the cell at the control's origin, whether it was recycled or newly created.
            aWorldBossRank.transform.localPosition = Vector3.zero;
            return aPanelObj;
        }

        /// <summary>
        /// Callback shapes for the list controls, binding the index to the player or the union
        /// control.
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            return SetUpObj(nIndex, m_uiListControl);
        }

        GameObject SetUpUnionObj(int nIndex)
        {
            return SetUpObj(nIndex, m_uiUnionListControl);
        }
        public override void Release()
        {
            // Clearing the tab makes the next Init or tab click refresh, even if the same tab is
            // chosen again.
            m_eSelectRankType = E_WorldBossRankType.None;

            if (aMoudlePlay != null)
            {
                CLogicWorldBoss aLogicWorldBoss = aMoudlePlay.LogicWorldBoss;
                aLogicWorldBoss.EventRefreshWorldBossConbatRank -= RefreshRankInfo;
            }

            base.Release();
        }
    }
}
