/*
 * Drives the dragon vein rank list panel. Init takes the panel logic, wires the scroll view into
 * the list control and subscribes to the rank-data event, and ShowFinished asks the logic to send
 * the rank request. When a list arrives, the old cells are released and the control is sized to
 * the entry count. It then fills cells through SetupDragonVeinRankItem, which reuses queued cells
 * before creating new ones, and shows the player's own entry in a separate item. Release undoes
 * the subscriptions and returns the cells.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragenVeinRankListDesigner : NGUIDesignerBase
    {

        #region [ 序列化 ]

        [SerializeField]
        UIScrollView m_aRankScroll;

        [SerializeField]
        RENLABEXListControl m_aRankListControl;

        [SerializeField, Tooltip("自身排名信息")]
        UiDragonVeinRankItemPanel m_uiDragonVeinRankItemPanel;

        [SerializeField,Tooltip("关闭按钮")]
        UIButton m_uiButtonClose;

        #endregion


        #region [ 成员变量 ]

        UiDragonVeinRankListLogic m_iUiLogic;

        List<DragonVeinRankRoleInfo> m_rankList = null;
        #endregion


        #region [ 成员方法 ]

        public override void Init()
        {
            base.Init();
            if(UiLogic!=null)
                m_iUiLogic = (UiDragonVeinRankListLogic)UiLogic;
            // The list control scrolls through this view, so it is set before any refresh lays out
            // cells.
            if(m_aRankListControl!=null)
                m_aRankListControl.m_uiScrollView = m_aRankScroll;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventReceiveDragonVeinRankRoleInfo += refreshDragonVeinRankList;
            }

            if (null != m_uiButtonClose)
            {
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick += OnClickClose;
            }
        }


        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // This mirrors the subscription in Init, so a rank reply that comes after Release
                // no longer reaches this designer.
                m_iUiLogic.EventReceiveDragonVeinRankRoleInfo -= refreshDragonVeinRankList;
            }
            if (null != m_uiButtonClose)
            {
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick -= OnClickClose;
            }
            ReleaseItems();
            base.Release();
        }

        public override void ShowFinished()
        {
            m_iUiLogic.SendMesOfDragonVeinRankList();
        }

        void refreshDragonVeinRankList(List<DragonVeinRankRoleInfo> rankList)
        {
            if (rankList == null)
            {
                return;
            }
            // Old cells are handed back first, so a second reply replaces the rows instead of
            // adding to them.
            ReleaseItems();
            SetupDragonVeinRank(rankList);
            ShowSelfPosition();
        }

        void SetupDragonVeinRank(List<DragonVeinRankRoleInfo> rankList)
        {
            m_rankList = rankList;
            if (m_iUiLogic != null && m_aRankListControl != null)
            {
                m_aRankListControl.EventSetupObj = SetupDragonVeinRankItem;
                // The cell count is the entry count, and SetupDragonVeinRankItem relies on that
                // when it indexes m_rankList with the index it is given.
                m_aRankListControl.RefreshCellCount(rankList.Count);
                if (m_aRankScroll != null)
                {
                    m_aRankScroll.ResetPosition();
                }
                m_aRankListControl.Refresh();
            }
        }

        GameObject SetupDragonVeinRankItem(int nIndex)
        {
            GameObject gObj = null;
            if (m_aRankListControl == null)
                return null;
            // Pooled cells from the queue are reused first, and a new panel is created under the
            // list control only when the queue is empty.
            if (m_aRankListControl.CellQueue.Count > 0)
            {
                gObj = m_aRankListControl.CellQueue.Dequeue();
            }
            else
            {
                gObj = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.strItemPanelPath, m_aRankListControl.transform);
            }
            if (gObj == null)
                return null;
            UiDragonVeinRankItemPanel rankItemPanel = gObj.GetComponent<UiDragonVeinRankItemPanel>();

            // A cell whose entry is null is still returned, but it is left without fresh data.
            if (rankItemPanel != null && m_rankList != null && m_rankList[nIndex]!= null)
            {
                rankItemPanel.gameObject.SetActive(true);
                rankItemPanel.Init(m_iUiLogic,m_rankList[nIndex]);
            }
            return gObj;
        }

        void ShowSelfPosition()
        {
            if (m_uiDragonVeinRankItemPanel != null)
            {
                m_uiDragonVeinRankItemPanel.Init(m_iUiLogic,m_iUiLogic.myDragonVeinRankRoleInfoList);
            }
        }

        public void ReleaseItems()
        {
            // Each cell the list control releases is removed through the panel logic.
            RENLABEXListControl.DelegateReleaseOne deleReleaseOne = (GameObject go) => { m_iUiLogic.RemovePanel(go); };
            if (m_aRankListControl != null)
            {
                m_aRankListControl.Release(deleReleaseOne);
            }
        }

        void OnClickClose(GameObject go)
        {
            if(m_iUiLogic !=null)
            {
                m_iUiLogic.Close();
            }
        }
        #endregion
    }
}
