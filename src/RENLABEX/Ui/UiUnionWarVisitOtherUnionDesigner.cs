/*
 * Builds the window that lists another union's members. Init binds the close button, subscribes to
 * the logic's refresh event and hands the list control a builder that makes one row per member.
 * ShowFinished and the refresh event both resize the list to the member count and redraw it. Each
 * row is a pooled or newly loaded cell whose panel gets this window's logic, Init and then SetUp
 * with its member. Release undoes Init: it unbinds the builder, releases and removes the pooled
 * cells, and unsubscribes from the event.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 拜访其它联盟界面编辑器
    /// </summary>
    public class UiUnionWarVisitOtherUnionDesigner : NGUIDesignerBase
    {
        [Tooltip("ScrollView")]
        public UIScrollView m_uiScrollView;

        [Tooltip("RENLABEXListControl")]
        public RENLABEXListControl m_uiListControl;

        [Tooltip("人数")]
        public UILabel m_uiOnlineNum;

        [Tooltip("关闭")]
        public GameObject m_uiCloseBtn;

        private UiUnionWarVisitOtherUnionLogic m_uiLogic = null;

        public override void Init()
        {
            // In this window base.Init() runs first, and the row builder is bound once here.
            base.Init();

            // m_uiLogic stays null when UiLogic is not a UiUnionWarVisitOtherUnionLogic, and the
            // event subscription below is then skipped.
            m_uiLogic = UiLogic as UiUnionWarVisitOtherUnionLogic;
                       
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);

            if (m_uiLogic != null)
            {
                // Release removes this handler with the matching -=, so the logic stops calling
                // into the window once it is released.
                m_uiLogic.EventRefreshOtherUnionInfo += RefreshUnionInfo;
            }

            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = SetupObj;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Every link of the chain is checked, so a window shown before any member data exists
            // stays empty and nothing is thrown.
            if (m_uiListControl != null && m_uiLogic != null && m_uiLogic.VisitOtherUnionInfo != null && m_uiLogic.VisitOtherUnionInfo.MemberListInfos != null)
            {
                // Fills the list from data that may already be loaded; later loads arrive through
                // EventRefreshOtherUnionInfo.
                m_uiListControl.RefreshCellCount(m_uiLogic.VisitOtherUnionInfo.MemberListInfos.Count, true, true);
                m_uiListControl.Refresh(true);
            }
        }
        
        private void RefreshUnionInfo(OtherUnionInfo infos)
        {
            if (infos != null && infos.MemberListInfos != null)
            {
                int nLen = infos.MemberListInfos.Count;

                // Shows the member count passed in. The rows are built from VisitOtherUnionInfo,
                // so both have to describe the same union.
                m_uiOnlineNum.text = CTools.GetTextByStrID(90099328, nLen);
                if (m_uiListControl != null)
                {
                    m_uiListControl.RefreshCellCount(nLen, true, true);
                    m_uiListControl.Refresh(true);
                }
            }
        }

        private GameObject SetupObj(int nindex)
        {
            if (m_uiLogic.VisitOtherUnionInfo == null || m_uiLogic.VisitOtherUnionInfo.MemberListInfos == null)
            {
                return null;
            }

            // nindex comes from the cell count set earlier and must stay inside MemberListInfos.
            CUnionMemberInfo info = m_uiLogic.VisitOtherUnionInfo.MemberListInfos[nindex];

            GameObject go = null;

            // A cell waiting in the queue is reused before any prefab is loaded. A new panel is
            // created under the list's transform only when the queue is empty or hands back null.
            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0)
                go = m_uiListControl.CellQueue.Dequeue();

            if (go == null)
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CheckOtherWindow_Model.prefab", m_uiListControl.transform);
            }

            if (go != null)
            {
                UiUnionWarOtherMemberInfoPanel panel = go.GetComponent<UiUnionWarOtherMemberInfoPanel>();
                if (panel != null)
                {
                    // UiLogic is assigned before Init so the row's Init sees this window's logic.
                    // Init and SetUp run on every reuse, not only on first creation.
                    panel.UiLogic = UiLogic;
                    panel.Init();
                    panel.SetUp(info);
                }
            }
            
            // Null when the member data is missing or the prefab does not load.
            return go;
        }

        private void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        public override void Release()
        {
            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = null;
                // Each pooled cell goes through OnReleaseListControlPanel, which releases its
                // panel and then removes it.
                m_uiListControl.Release(OnReleaseListControlPanel);
            }
            if (m_uiLogic != null)
            {
                m_uiLogic.EventRefreshOtherUnionInfo -= RefreshUnionInfo;
            }
            base.Release();
        }


        private void OnReleaseListControlPanel(GameObject go)
        {
            // A cell without this panel component is still removed below, just without a Release
            // call.
            UiUnionWarOtherMemberInfoPanel panel = go.GetComponent<UiUnionWarOtherMemberInfoPanel>();
            if (panel != null)
            {
                panel.Release();
            }
            UiLogic.RemovePanel(go);
        }
    }
}
