/*
 * Fills a left-side ranking list with either ladder camp points or union boss damage, depending on
 * the page type, and shows the local player's own entry in a separate panel. Show subscribes to
 * the union-boss and ladder refresh events and installs OnAddTheItem as the list's cell factory.
 * It then calls RefreshTheList, which rebuilds the rows through GetArrRankData, passes the row
 * count to the list control and updates the own-entry panel. Hide hands every cell back through
 * OnReleaseItemPanel, clears the factory and drops both subscriptions. Release goes through Hide,
 * so cleanup happens even if the panel was never hidden.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMainLeft_BossHurtRankPanel : UiMainWndLeftSubPanel
    {
        [SerializeField]
        [Header("模板挂点")]
        RENLABEXListControl m_aListControl;

        [SerializeField]
        [Header("人物输出伤害列表")]
        GameObject theHurtList_Obj;

        [SerializeField]
        [Header("我的输出")]
        UiUnionHurtForBossItemPanel My_hurtPanel;
        
        [SerializeField]
        [Header("我的panel")]
        UIPanel My_Panel;

        [SerializeField]
        [Header("我的ScrollView")]
        UIScrollView My_ScrollView;
        
        /// <summary>
        /// The local player's entry, rebuilt on every GetArrRankData call; it is never null after
        /// that call, because a placeholder is created when no row matches.
        /// </summary>
        private RankData MySelfRankData;

        /// <summary>
        /// The rows shown in the list. OnAddTheItem indexes it by cell index, so the cell count
        /// given to the list control must equal its Count.
        /// </summary>
        private List<RankData> m_arrRankData = new List<RankData>();

        /// <summary>
        /// Whether the next RefreshCellCount repositions the list. Show sets it to true and the
        /// first non-empty refresh clears it, so later data refreshes keep the scroll position.
        /// </summary>
        private bool m_bNeedReposition = true;

        /// <summary>
        /// Cell factory for the list control. It reuses a queued cell if one exists, otherwise it
        /// loads the score prefab under the list; a cell without UiUnionHurtForBossItemPanel is
        /// removed and null is returned, otherwise the cell is filled with the row at _nIndex.
        /// </summary>
        private GameObject OnAddTheItem(int _nIndex)
        {
            GameObject itm = null;
            if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
            {
                itm = m_aListControl.CellQueue.Dequeue();
            }
            if (itm == null)
            {
                itm = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_RankArena_scoreModel.prefab", m_aListControl.transform);
            }
            if (itm != null)
            {
                UiUnionHurtForBossItemPanel item = itm.GetComponent<UiUnionHurtForBossItemPanel>();
                if (item == null)
                {
                    m_logic.RemovePanel(itm);
                    return null;
                }
                else
                {
                    item.SetData(m_arrRankData[_nIndex]);
                }
            }
            return itm;
        }

        /// <summary>
        /// Release callback for cells: each one is removed through the logic's RemovePanel instead
        /// of being queued for reuse.
        /// </summary>
        private void OnReleaseItemPanel(GameObject aObj)
        {
            if (aObj != null)
            {
                m_logic.RemovePanel(aObj);
            }
        }


        public override void Show()
        {
            //重置reposition标志
            m_bNeedReposition = true;
            // The own panel is drawn one depth above the nearest UIPanel on this object or its
            // parents so it renders on top; for example, a parent depth of 5 gives 6.
            if (My_Panel != null)
            {
                UIPanel fatherPanel = this.gameObject.GetComponentInParent<UIPanel>();
                if (fatherPanel != null)
                {
                    My_Panel.depth = fatherPanel.depth + 1;
                }
            }

            // Removing the handler before adding it keeps a single subscription when Show runs
            // again. Hide removes the same handlers.
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheHurtList -= this.RefreshTheList;
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheHurtList += this.RefreshTheList;


            CGameMaster.Instance.MoudlePlay.LogicLadder.EventUpdateData -= this.LadderRefreshList;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventUpdateData += this.LadderRefreshList;


            if (m_aListControl != null)
            {
                // Assigned before RefreshTheList so the list already has its factory when the cell
                // count is set.
                m_aListControl.EventSetupObj = OnAddTheItem;
            }

            RefreshTheList();

            base.Show();
        }

        /// <summary>
        /// 天梯战斗力刷新
        /// </summary>
        /// <param name="MsgID"></param>
        private void LadderRefreshList(int MsgID)
        {
            RefreshTheList();
        }

        /// <summary>
        /// Rebuilds the rows for the current page type. On ShowTianti, entry 0 of m_campPoints
        /// becomes the own entry and the rest become rows with their own nRank; for example, 4
        /// entries give 3 rows. On ShowBossHurtRank, every member becomes a row ranked by position,
        /// and the member whose role id matches is also copied into MySelfRankData. Any other page
        /// type leaves the list empty.
        /// </summary>
        public void GetArrRankData()
        {
            if (m_arrRankData == null)
            {
                m_arrRankData = new List<RankData>();
            }

            //清空数据.
            m_arrRankData.Clear();
            
            MySelfRankData = null;

            if (m_aMainWndLeftPageType == MainWndLeftPageType.ShowTianti)
            {
                List<LanderBattlePointList> listGradRank = CGameMaster.Instance.MoudlePlay.LogicLadder.aLadderPvPingData.m_campPoints;
                if (listGradRank != null)
                {
                    if (listGradRank.Count > 0)
                    {
                        MySelfRankData = new RankData(listGradRank[0]);
                    }

                    // Starts at 1 because entry 0 is already used as the own entry and is not
                    // listed.
                    for (int iIndex = 1; iIndex < listGradRank.Count; ++iIndex)
                    {
                        RankData aRankData = new RankData(listGradRank[iIndex]);

                        m_arrRankData.Add(aRankData);
                    }
                }
            }

            //使用工会数据列表
            if (m_aMainWndLeftPageType == MainWndLeftPageType.ShowBossHurtRank)
            {
                //自己还在工会里, 且按工会伤害权重排序
                List<UnionBossManager.CUnionBossMemberActInfo> mLisrSelfRank = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList;
                if (mLisrSelfRank != null)
                {
                    for (int iIndex = 0; iIndex < mLisrSelfRank.Count; ++iIndex)
                    {
                        RankData aRankData = new RankData(mLisrSelfRank[iIndex], iIndex);

                        m_arrRankData.Add(aRankData);

                        // When several members share the role id, the last one wins. The own entry
                        // is a separate RankData instance built from the same member.
                        if (mLisrSelfRank[iIndex].m_iRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                            MySelfRankData = new RankData(mLisrSelfRank[iIndex], iIndex);
                    }
                }
            }
            
            //此时应该数据库中有自己的数据
            //不应该出现排序失败的情况
            if (MySelfRankData == null)
            {
                // Fallback own entry with a value of 0 and a rank one past the last row; for
                // example, 7 rows give rank 8.
                RankData aRankData = new RankData();

                aRankData.m_RoleID = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
                aRankData.m_name = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                aRankData.m_iAtcVal = 0;
                aRankData.m_rank = m_arrRankData.Count + 1;

                MySelfRankData = aRankData;
            }
        }

        //重置list
        //重置列表没有必要进行platforminterface更新, 只进行数据本身的更新就可以了
        private void RefreshTheList()
        {
            GetArrRankData();

            if (m_aListControl != null)
            {
                // The count decides how many cells the list asks OnAddTheItem for. Repositioning
                // only happens while m_bNeedReposition is still set.
                m_aListControl.RefreshCellCount(m_arrRankData.Count, m_bNeedReposition, true);

                //之后永远不再重新reposition
                if (m_arrRankData.Count > 0)
                    m_bNeedReposition = false;
            }

            // MySelfRankData is always set by GetArrRankData, so this only depends on My_hurtPanel
            // being assigned.
            if (MySelfRankData != null && My_hurtPanel != null)
            {
                My_hurtPanel.SetData(MySelfRankData);
            }
        }

        public override void Hide()
        {
            if (m_aListControl != null)
            {
                m_aListControl.Release(OnReleaseItemPanel);
                // Clearing the factory stops the list from calling back into this panel while it
                // is hidden.
                m_aListControl.EventSetupObj = null;
            }
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheHurtList -= RefreshTheList;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventUpdateData -= this.LadderRefreshList;
            base.Hide();
        }

        public override void Release()
        {
            this.Hide();
            base.Release();
        }
    }

    /// <summary>
    /// One displayed row: the rank, the name, the value (boss damage or ladder points) and the role
    /// id.
    /// </summary>
    public class RankData
    {
        public int m_rank;
        public string m_name;
        public int m_iAtcVal;
        public int m_RoleID;
        public RankData()
        {

        }
        //公会boose伤害数据
        public RankData(UnionBossManager.CUnionBossMemberActInfo aBossMemberActInfo, int index)
        {
            // The rank is the member's position in the list plus one, so the order of the list
            // defines the ranking.
            m_rank = index + 1;
            m_name = aBossMemberActInfo.m_sName;
            m_iAtcVal = aBossMemberActInfo.m_iAtcVal;
            m_RoleID = aBossMemberActInfo.m_iRoleId;
        }

        public RankData(LanderBattlePointList aLanderBattlePointList)
        {
            // Ladder rows keep the rank from nRank, take the value from nPoint and take the id
            // from spriteId.
            m_rank = aLanderBattlePointList.nRank;
            m_name = aLanderBattlePointList.GetPlayerName();
            m_iAtcVal = aLanderBattlePointList.nPoint;
            m_RoleID = aLanderBattlePointList.spriteId;
        }
    }
}
