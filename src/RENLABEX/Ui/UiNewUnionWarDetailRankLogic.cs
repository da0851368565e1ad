/*
 * Backs the union battle result ranking window. Open loads the window and list item prefabs and
 * requests the full point list. HandleDetailRankMsg2241 turns a rank message into per-union totals
 * and two rank-sorted player lists, then fires EventDetailRankRefresh so the view can redraw. The
 * records and lists are rebuilt on each message and dropped on Close, so they are null after
 * opening until a message is handled. SelfIndex looks up the local player's position in the sorted
 * own-union list.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarDetailRankLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldClearWindow.prefab";
        public const string const_strPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldClear_listmodel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private CNewUnionWarVsRecord m_aSelfRecord;
        private CNewUnionWarVsRecord m_aEnemyRecord;
        private List<CNewUnionWarPlayerRankInfo> m_ltSelfunionRank;
        private List<CNewUnionWarPlayerRankInfo> m_ltEnemyunionRank;
        public delegate void DelegateDetailRankRefresh();
        /// <summary>
        /// Subscribers are dropped in Close, so a view must subscribe again after each Open.
        /// </summary>
        public DelegateDetailRankRefresh EventDetailRankRefresh;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNewUnionWarDetailRankLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public CNewUnionWarVsRecord SelfRecord
        {
            get { return m_aSelfRecord; }
        }
        public CNewUnionWarVsRecord EnemyRecord
        {
            get { return m_aEnemyRecord; }
        }

        public List<CNewUnionWarPlayerRankInfo> LtSelfunionRank
        {
            get { return m_ltSelfunionRank; }
        }

        public List<CNewUnionWarPlayerRankInfo> LtEnemyunionRank
        {
            get { return m_ltEnemyunionRank; }
        }

        /// <summary>
        /// Scans the own-union list for the local role id and returns its position, which after
        /// HandleDetailRankMsg2241 is the position in rank order. It returns 0 when the list is
        /// null or no entry matches, the same value as a match at the top.
        /// </summary>
        public int SelfIndex
        {
            get
            {
                if (m_ltSelfunionRank != null)
                {
                    for (int index = 0; index < m_ltSelfunionRank.Count; index++)
                    {
                        if (m_ltSelfunionRank[index].RoleId == MoudlePlay.RoleInfo.RoleId)
                        {
                            return index;
                        }
                    }
                }
                return 0;
            }
        }

        public override void Open()
        {
            // Closing first resets records, lists and subscribers before the window is reopened.
            if (IsShowing)
                Close();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel, false);

            MoudlePlay.LogicNewUnionWar.SendCRequestUnionBattleTowerPointList2240(E_REQUESTLIST_TYPE.E_All, true);

            base.Open();
        }

        public override void Close()
        {
            EventDetailRankRefresh = null;
            m_aSelfRecord = null;
            m_aEnemyRecord = null;
            // The list is cleared before being released because LtSelfunionRank hands out this
            // same instance, so any holder of it also sees it emptied.
            if (m_ltSelfunionRank != null)
            {
                m_ltSelfunionRank.Clear();
            }
            m_ltSelfunionRank = null;
            if (m_ltEnemyunionRank != null)
            {
                m_ltEnemyunionRank.Clear();
            }
            m_ltEnemyunionRank = null;
            base.Close();
        }

        public void HandleDetailRankMsg2241(SSendUnionBattleTowerRankMsg2241 msg)
        {
            if (m_aSelfRecord == null)
            {
                m_aSelfRecord = new CNewUnionWarVsRecord();
            }
            if (m_aEnemyRecord == null)
            {
                m_aEnemyRecord = new CNewUnionWarVsRecord();
            }
            // Existing lists are cleared and reused, so a repeated message replaces the previous
            // entries rather than adding to them.
            if (m_ltSelfunionRank == null)
            {
                m_ltSelfunionRank = new List<CNewUnionWarPlayerRankInfo>();
            }
            else
            {
                m_ltSelfunionRank.Clear();
            }
            if (m_ltEnemyunionRank == null)
            {
                m_ltEnemyunionRank = new List<CNewUnionWarPlayerRankInfo>();
            }
            else
            {
                m_ltEnemyunionRank.Clear();
            }

            int nSelfKill = 0;
            int nSelfHelpKill = 0;
            int nSelfMoney = 0;
            // A null player list is treated as empty and gives totals of zero; otherwise each
            // entry adds to the sums, e.g. kills of 3 and 5 give a total of 8.
            if (msg.ownerRankInfo != null)
            {
                for (int i = msg.ownerRankInfo.Count, j = 0; j < i; j++)
                {
                    UnionBattleRankInfo num = msg.ownerRankInfo[j];
                    nSelfKill += num.killNum;
                    nSelfHelpKill += num.helpKillNum;
                    nSelfMoney += num.getAllTowerPoint;
                    m_ltSelfunionRank.Add(new CNewUnionWarPlayerRankInfo(num));
                }
            }
            m_aSelfRecord.SetUp(nSelfKill, nSelfHelpKill, nSelfMoney);

            int nEnemyKill = 0;
            int nEnemyHelpKill = 0;
            int nEnemyMoney = 0;
            if (msg.otherRankInfo != null)
            {
                for (int i = msg.otherRankInfo.Count, j = 0; j < i; j++)
                {
                    UnionBattleRankInfo num = msg.otherRankInfo[j];
                    nEnemyKill += num.killNum;
                    nEnemyHelpKill += num.helpKillNum;
                    nEnemyMoney += num.getAllTowerPoint;
                    m_ltEnemyunionRank.Add(new CNewUnionWarPlayerRankInfo(num));
                }
            }
            m_aEnemyRecord.SetUp(nEnemyKill, nEnemyHelpKill, nEnemyMoney);

            // Sorting is ascending by Rank, so ranks 3, 1, 2 become 1, 2, 3; List.Sort is not
            // stable, so entries with equal Rank may swap order.
            if (m_ltSelfunionRank.Count > 1)
            {
                m_ltSelfunionRank.Sort(new Comparison<CNewUnionWarPlayerRankInfo>(SortRank));
            }
            if (m_ltEnemyunionRank.Count > 1)
            {
                m_ltEnemyunionRank.Sort(new Comparison<CNewUnionWarPlayerRankInfo>(SortRank));
            }
            // The event fires only after both lists are filled and sorted, so handlers read final
            // data.
            if (EventDetailRankRefresh != null)
            {
                EventDetailRankRefresh();
            }
        }

        public int SortRank(CNewUnionWarPlayerRankInfo x, CNewUnionWarPlayerRankInfo y)
        {
            return x.Rank.CompareTo(y.Rank);
        }
    }
}
