/*
 * Side panel listing the union invade contest ranking plus the player's own row. Show subscribes
 * to the invade rank event, registers SetUpObj as the list control's cell callback, then draws.
 * Hide drops the data, releases the self row and the list, and unsubscribes; Release simply runs
 * Hide. The rank list is held in ltSelectRankInfo, which SetUpObj reads by index.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeBossContendLeftRankListPanel : UiMainWndLeftSubPanel
    {
        /// <summary>
        /// 个人邦的挂点
        /// </summary>
        [SerializeField]
        [TooltipAttribute("个人排名的列表")]
        private RENLABEXListControl m_uiListControl = null;
        
        /// <summary>
        /// 自己的排行
        /// </summary>
        [SerializeField]
        [TooltipAttribute("自己的排行")]
        private UiUnionInvadeRankListItem m_uiSelfRank = null;

        //数据源
        private List<CUnionInvadeRankInfo> ltSelectRankInfo;

        #region 界面的显示与刷新
        public override void Show()
        {
            base.Show();
            // Removing before adding keeps a single subscription when Show runs more than once.
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= RefreshRankInfo;
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh += RefreshRankInfo;
            if(m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = SetUpObj;
            }
            RefreshRankInfo();
        }

        public override void Hide()
        {
            // With the source nulled, any later SetUpObj call returns null.
            ltSelectRankInfo = null;
            if(m_uiSelfRank != null)
            {
                m_uiSelfRank.Release();
            }
            if (m_uiListControl != null)
            {
                m_uiListControl.Release(m_logic);
            }
            m_logic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= RefreshRankInfo;
            base.Hide();
        }
        
        public override void Release()
        {
            Hide();
            base.Release();
        }

        private void RefreshRankInfo()
        {
            CUnionInvadeBattleInfo _battleInfo = m_logic.MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBossContendBattleInfo;
            
            List<CUnionInvadeRankInfo> _ltRankInfo = _battleInfo.ltInvadeInfos;
            CUnionInvadeRankInfo _selfRankInfo = _battleInfo.SelfRankInfo;
            
            //自身数据
            if(m_uiSelfRank != null)
            {
                m_uiSelfRank.UiLogic = UiLogic;
                // The self row is re-initialised on every refresh before its data is set. Without
                // own rank data, SetSelfWithNoData is used instead.
                m_uiSelfRank.Init();
                if (_selfRankInfo != null)
                {
                    m_uiSelfRank.SetData(_selfRankInfo, false);
                }
                else
                {
                    m_uiSelfRank.SetSelfWithNoData();
                }
            }

            // A null list keeps the previous source and cell count; only the self row was
            // refreshed.
            if (_ltRankInfo == null)
            {
                return;
            }
            
            ltSelectRankInfo = _ltRankInfo;
            
            if (m_uiListControl != null)
            {
                // The cell count matches ltSelectRankInfo, which SetUpObj indexes.
                m_uiListControl.RefreshCellCount(ltSelectRankInfo.Count, true);
            }
        }
        
        private GameObject SetUpObj(int nIndex)
        {
            // Returns null for an index outside the current source. Cells come only from the
            // control's CellQueue, so with an empty queue nothing is built and null is returned.
            if (ltSelectRankInfo == null || nIndex < 0 || ltSelectRankInfo.Count <= nIndex)
            {
                return null;
            }

            GameObject Cell = null;
            if (m_uiListControl.CellQueue.Count > 0)
            {
                Cell = m_uiListControl.CellQueue.Dequeue();
            }

            UiUnionInvadeRankListItem aRankItem = null;
            if (Cell == null)
            {
                return null;
            }

            aRankItem = Cell.GetComponent<UiUnionInvadeRankListItem>();
            if (aRankItem == null)
            {
                // A cell without the rank item component is removed rather than returned.
                UiLogic.RemovePanel(Cell);
                return null;
            }
            aRankItem.UiLogic = UiLogic;
            aRankItem.Init();

            aRankItem.SetData(ltSelectRankInfo[nIndex], false);
            // Resets the cell to its parent's origin.
            aRankItem.transform.localPosition = Vector3.zero;
            
            return Cell;
        }
        #endregion
    }
}
