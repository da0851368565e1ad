/*
 * Backs the union war window where members are given map marks. Open closes and stops when the
 * player is not in a union war. Otherwise it copies the own union's player rank list, sorts it by
 * battle power, and rebuilds LogicUnionWar's shared UnionWarMapMarkInfo list from each player's
 * nonzero MarkIndex. SetRoleMark edits that shared list and raises EventRoleMarkRefresh so the
 * view can redraw. OnSetSureClick sends the marks to the server, asks LogicUnionWar to finish
 * marking and refresh the rank list, then closes.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarSetMarkLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldSginWindow.prefab";
        public const string const_strPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSginWindow_listmodel.prefab";
        public const string const_strButtonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSginWindow_SginBtn.prefab";

        public CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Copy of the own union's rank list, made in Open and set to null in Close; its entries
        /// are the same objects as in LogicUnionWar's list.
        /// </summary>
        private List<CUnionWarPlayerRankInfo> m_ltMarkInfos;


        public CUnionWarBattleInfo UnionWarBattleInfo
        {
            get
            {
                return m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo;
            }
        }

        public List<CUnionWarPlayerRankInfo> ltMarkInfos
        {
            get
            {
                return m_ltMarkInfos;
            }
        }

        public List<UnionWarMarkConfigInfo> UnionWarMarkConfigInfos
        {
            get
            {
                // Mark definitions come from union war config, not from server state.
                return UnionWarConfigData.GetData().UnionWarMarkConfigInfos;
            }
        }

        public UiUnionWarSetMarkLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (!RefreshWndIsShow()) { return; }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strButtonItemPath, TUiResourceType.EPanel, false);

            m_ltMarkInfos = new List<CUnionWarPlayerRankInfo>(m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos);
            // Sorts lowest battle power first; List.Sort is not stable, so players with equal
            // power can appear in any order.
            m_ltMarkInfos.Sort((x, y) =>
            {
                if (x.NBattlePower < y.NBattlePower)
                    return -1;
                else if (x.NBattlePower == y.NBattlePower)
                    return 0;
                else
                    return 1;
            });

            // Runs before base.Open and replaces any earlier contents of the shared mark list with
            // the marks stored on the rank entries.
            RefreshMarkInfo();
            base.Open();
        }

        public override void Close()
        {
            m_ltMarkInfos = null;
            base.Close();
        }

        private void OnRoleMarkRefresh(List<BattleMapMarkInfo> markInfos)
        {
            if (m_ltMarkInfos == null) { return; }
            for (int i = 0, n = m_ltMarkInfos.Count; i < n; i++)
            {
                bool isFind = false;
                for (int j = 0, n2 = markInfos.Count; j < n2; j++)
                {
                    if (m_ltMarkInfos[i].RoleId == markInfos[j].RoleId)
                    {
                        m_ltMarkInfos[i].MarkIndex = markInfos[j].MarkIndex;
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    m_ltMarkInfos[i].MarkIndex = 0;
                }
            }
            if (EventRoleMarkRefresh != null)
                EventRoleMarkRefresh();
        }

        private bool RefreshWndIsShow()
        {
            // Closes the window as a side effect when returning false.
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
                return false;
            }
            return true;
        }

        // 刷新成员标志列表
        private void RefreshMarkInfo()
        {
            // Clearing first leaves exactly the players whose MarkIndex is nonzero, since 0 means
            // unmarked.
            m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.Clear();
            for (int i = 0, n = m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.Count; i < n; i++)
            {
                var info = m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos[i];
                if (info.MarkIndex != 0)
                {
                    BattleMapMarkInfo mapMarkInfo = new BattleMapMarkInfo();
                    mapMarkInfo.SetBattleMapMarkInfo(info.RoleId, info.MarkIndex);
                    m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.Add(mapMarkInfo);
                }
            }
        }

        /// <summary>
        /// 设置角色标志
        /// </summary>
        public void SetRoleMark(int roleId, int markIndex)
        {
            int count = m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.Count;
            bool isFind = false;
            // Scans from the end for the first entry that already uses this mark or belongs to
            // this role; only that one entry is changed.
            for (int i = count - 1; i >= 0; i--)
            {
                if (markIndex == m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo[i].MarkIndex
                    || roleId == m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo[i].RoleId)
                {
                    isFind = true;
                    // Role id 0 clears a mark: the matched entry is removed instead of rewritten.
                    if (roleId == 0)
                    {
                        m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.RemoveAt(i);
                        break;
                    }
                    // Rewriting the match moves a mark to another role or gives a role a new mark:
                    // with [(5,1)], SetRoleMark(7,1) yields [(7,1)] and SetRoleMark(5,2) yields
                    // [(5,2)].
                    m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo[i].SetBattleMapMarkInfo(roleId, markIndex);
                    break;
                }
            }
            // With no match the pair is appended as a new entry.
            if (!isFind)
            {
                BattleMapMarkInfo mapMarkInfo = new BattleMapMarkInfo();
                mapMarkInfo.SetBattleMapMarkInfo(roleId, markIndex);
                m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo.Add(mapMarkInfo);
            }
            if (EventRoleMarkRefresh != null)
                EventRoleMarkRefresh();
        }

        public void OnSetSureClick()
        {
            // Sends before the local refresh and before Close, which sets the rank copy to null.
            m_iMoudlePlay.LogicUnionWar.SendAddBattleRoleMapMarkMsg();
            m_iMoudlePlay.LogicUnionWar.SetMarkDoneAndRefreshRankListInfo();
            Close();
        }

        public DelegateRoleMarkRefresh EventRoleMarkRefresh;
        public delegate void DelegateRoleMarkRefresh();

    }

}
