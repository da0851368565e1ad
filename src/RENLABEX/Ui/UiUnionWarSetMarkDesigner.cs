/*
 * Builds the alliance war map mark-setting window: a virtual list of members on one side and one
 * toggle button per mark config on the other. Init binds to the window logic and wires the
 * buttons, ShowFinished builds both lists and selects the first mark button, and Release tears
 * them down. Clicking a button stores its mark index in m_nMarkIndex. Clicking a member row then
 * assigns that mark to the member, or clears it if the member already holds it. Each button's mark
 * text shows whether any entry in the map mark info uses that button's mark index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战地图报点编辑器
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarSetMarkDesigner : NGUIDesignerBase
    {
        [SerializeField,
        Tooltip("排行列表"),]
        private RENLABEXListControl m_uiRankList;

        [SerializeField,
        Tooltip("会长标记Table")]
        private UITable m_uiTable;

        [Header("按键"),
        SerializeField,
        Tooltip("回到顶部")]
        private GameObject m_aRefreshToTop;

        [SerializeField,
        Tooltip("关闭按键")]
        private GameObject m_aObjClose;

        [SerializeField,
        Tooltip("确定按钮")]
        private GameObject m_aObjSure;

        /// <summary>
        /// Set only in Init. Every later method assumes it holds the window's
        /// UiUnionWarSetMarkLogic.
        /// </summary>
        private UiUnionWarSetMarkLogic m_uiLogic = null;
        /// <summary>
        /// Rebuilt from scratch by InitButtons. The order follows the config list, but entries
        /// whose prefab lacks the button component are skipped.
        /// </summary>
        private List<UiUnionWarSetMarkButtonPanel> m_ltButtonPanels = null;

        /// <summary>
        /// Mark index of the selected button. 0 means nothing is selected, and OnClickMarkItem then
        /// ignores row clicks.
        /// </summary>
        private int m_nMarkIndex = 0;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // If UiLogic is not this logic type, Init returns before wiring events or calling
            // base.Init.
            m_uiLogic = UiLogic as UiUnionWarSetMarkLogic;
            if (null == m_uiLogic)
            {
                return;
            }
            m_uiLogic.EventRoleMarkRefresh += OnRoleMarkRefresh;
            
            ToolsForUI.AddClickEvent(m_aRefreshToTop, OnClickRefreshToTop);
            ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_aObjSure, OnClickSure);

            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_nMarkIndex = 0;
            if(m_uiRankList != null)
                m_uiRankList.Release(UiLogic);

            // Unsubscribes the handler added in Init, so a released window no longer rebuilds rows
            // on refresh events.
            m_uiLogic.EventRoleMarkRefresh -= OnRoleMarkRefresh;

            base.Release();
        }

        public override void ShowFinished()
        {
            //初始化UI
            InitUI();
            base.ShowFinished();
        }

        private void OnRoleMarkRefresh()
        {
            // Rebuilds the rows with the reposition flag false, unlike the first build in InitUI,
            // which passes true.
            InitRankList(false);
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            InitRankList(true);
            InitButtons();

            // Selecting the first button gives m_nMarkIndex a usable value at once. With no
            // buttons it stays 0 and row clicks do nothing.
            if (m_ltButtonPanels != null && m_ltButtonPanels.Count > 0)
            {
                OnClickTag(m_ltButtonPanels[0].gameObject);
            }
        }

        /// <summary>
        /// 更新成员列表
        /// </summary>
        private void InitRankList(bool b_IsReposition)
        {
            // Without member data, no rows are built.
            if (m_uiLogic.ltMarkInfos == null)
            {
                return;
            }
            if (m_uiRankList != null)
            {
                // The setup callback is set before RefreshCellCount so the control can call
                // SetUpObj for each cell index up to the count.
                m_uiRankList.EventSetupObj = SetUpObj;
                m_uiRankList.RefreshCellCount(m_uiLogic.ltMarkInfos.Count, b_IsReposition, true);
            }
        }

        /// <summary>
        /// 更新标记Button面板
        /// </summary>
        private void InitButtons()
        {
            if (m_uiLogic.UnionWarMarkConfigInfos == null)
            {
                return;
            }

            // Old button panels are cleared first, so calling this again does not stack duplicate
            // buttons in the table.
            ToolsForUI.ClearPanelList(ref m_ltButtonPanels, m_uiLogic);
            m_ltButtonPanels = new List<UiUnionWarSetMarkButtonPanel>();

            UiUnionWarSetMarkButtonPanel mMarkButtonPanel = null;
            for (int i = 0, nLen = m_uiLogic.UnionWarMarkConfigInfos.Count; i < nLen; i++)
            {
                mMarkButtonPanel = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSginWindow_SginBtn.prefab", m_uiTable.transform).GetComponent<UiUnionWarSetMarkButtonPanel>();
                if (mMarkButtonPanel != null)
                {
                    mMarkButtonPanel.transform.localScale = Vector3.one;
                    mMarkButtonPanel.transform.localPosition = Vector3.zero;
                    mMarkButtonPanel.UiLogic = m_uiLogic;
                    // Init must run before SetUp so the panel has its logic when it fills itself
                    // from the config entry.
                    mMarkButtonPanel.Init();
                    
                    mMarkButtonPanel.SetUp(m_uiLogic.UnionWarMarkConfigInfos[i]);

                    ToolsForUI.AddClickEvent(mMarkButtonPanel.gameObject, OnClickTag);

                    m_ltButtonPanels.Add(mMarkButtonPanel);
                }
            }

            // Mark states are applied after every button exists, then the table is flagged to lay
            // the buttons out.
            RefreshButtonMarkState();
            m_uiTable.repositionNow = true;
        }

        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;

            // A queued cell from the list control is reused before a new row prefab is loaded.
            if (m_uiRankList.CellQueue.Count > 0)
                go = m_uiRankList.CellQueue.Dequeue();
            else
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSginWindow_listmodel.prefab", m_uiRankList.transform);

            if (go == null)
                return null;

            UiUnionWarSetMarkItemPanel panel = go.GetComponent<UiUnionWarSetMarkItemPanel>();
            // A loaded object without the row component is removed and not returned to the list.
            if (panel == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }

            panel.UiLogic = UiLogic;
            // Init must come first, because the row's SetUp reads the logic reference that Init
            // assigns.
            panel.Init();

            // The row number is 1-based: cell index 0 shows "1". OnClickMarkItem is passed as the
            // row's click callback.
            panel.SetUp(m_uiLogic.ltMarkInfos[nIndex], OnClickMarkItem, nIndex + 1);
            panel.transform.localPosition = Vector3.zero;

            return go;
        }

        /// <summary>
        /// 刷新按钮标记状态
        /// </summary>
        private void RefreshButtonMarkState()
        {
            if (m_ltButtonPanels != null)
            {
                for (int i = 0, nLen = m_ltButtonPanels.Count; i < nLen; i++)
                {
                    int index = m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.Count;

                    // Each button is first set to unmarked. It is switched on if any map mark
                    // entry has the same MarkIndex, and the search stops at the first match.
                    m_ltButtonPanels[i].SetMarkText(false);
                    for (int j = 0; j < index ; j++)
                    {
                        if(m_ltButtonPanels[i].MarkIndex == m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo[j].MarkIndex)
                        {
                            m_ltButtonPanels[i].SetMarkText(true);
                            break;
                        }
                    }
                }
            }
        }

        private void OnClickTag(GameObject go)
        {
            if (m_ltButtonPanels == null)
            {
                return;
            }

            for (int i = 0; i < m_ltButtonPanels.Count; i++)
            {
                // The clicked object is matched by reference. A click on an object that matches no
                // button leaves the selection unchanged.
                if (m_ltButtonPanels[i] != null && m_ltButtonPanels[i].gameObject == go)
                {
                    m_ltButtonPanels[i].aObjToggle.Set(true);
                    m_nMarkIndex = m_ltButtonPanels[i].MarkIndex;
                    break;
                }
            }
        }

        private void OnClickMarkItem(int roleId,int markIndex)
        {
            if (m_nMarkIndex == 0)
            {
                return;
            }
            // Example: with mark 2 selected, a row already marked 2 calls SetRoleMark(0, 2). A row
            // marked 0 or 1 calls SetRoleMark(roleId, 2).
            if (m_nMarkIndex == markIndex)
            {
                m_uiLogic.SetRoleMark(0, m_nMarkIndex);
            }
            else
            {
                m_uiLogic.SetRoleMark(roleId, m_nMarkIndex);
            }
            // Button states are refreshed here. Rows are redrawn only when the logic raises
            // EventRoleMarkRefresh.
            RefreshButtonMarkState();
        }

        private void OnClickRefreshToTop(GameObject go)
        {
            if (m_uiRankList != null)
            {
                m_uiRankList.Refresh(true);
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        private void OnClickSure(GameObject go)
        {
            // Confirming is left entirely to the logic. This window only forwards the click.
            m_uiLogic.OnSetSureClick();
        }
    }
}
