/*
 * Shows a union war ranking window with two tabs, a normal ranking and a top-100 ranking. Each tab
 * has its own title, toggle, row prefab and panel for the player's own union. Every tab switch
 * goes through OnRefreshRankList, which updates the visible widgets, fetches that tab's list from
 * the window logic, picks the row prefab path and rebuilds the virtual list; the list control then
 * calls SetUpObj for each row. The own-union rank is read when the window finishes showing. The
 * rank refresh event from the union war logic also calls SetSelfRank and switches to the top-100
 * tab; it is subscribed in Init and removed in Release.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiUnionWarMainWndRankListDesigner : NGUIDesignerBase
    {
        // Designer : vvv
        [SerializeField]
        [Tooltip("排行列表")]
        private RENLABEXListControl m_uiItemList;

        [SerializeField]
        [Tooltip("自己公会的排名")]
        private UiUnionWarUnionRankItemPanel m_uiSelfUnion;

        [SerializeField]
        [Tooltip("Top100时自己公会的排名")]
        private UiUnionWarUnionRankItemPanel m_uiSelfUnionTop100;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiCloseBtn;

        [SerializeField]
        [Tooltip("普通排行")]
        private UIToggle m_uiNormalRankToggle;

        [SerializeField]
        [Tooltip("top100排行")]
        private UIToggle m_uiTop100RankToggle;

        [SerializeField]
        [Tooltip("普通的标题")]
        private GameObject m_uiNormalRankTitle;

        [SerializeField]
        [Tooltip("top100的标题")]
        private GameObject m_uiTop100RankTitle;
        // Designer : ^^^

        private UiUnionWarRankWindowLogic m_iUiLogic;

        /// <summary>
        /// 当前的排行榜数据
        /// </summary>
        private List<CUnionBattlePointRank> m_ltRankList;

        /// <summary>
        /// 自己公会的排名
        /// </summary>
        private CUnionBattlePointRank selfUnionBattlePointRank;

        /// <summary>
        /// Prefab path for newly built rows; OnRefreshRankList sets it before the list is rebuilt,
        /// and it keeps its last value for any tab other than Normal or Top100.
        /// </summary>
        private string m_strPanelPath = string.Empty;

        public override void Init()
        {
            // Everything below relies on the logic being a UiUnionWarRankWindowLogic; the "as"
            // cast yields null otherwise.
            m_iUiLogic = UiLogic as UiUnionWarRankWindowLogic;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiNormalRankToggle, OnClickNormalRank);
            ToolsForUI.AddClickEvent(m_uiTop100RankToggle, OnClickTop100Rank);

            var logicUnionWar = m_iUiLogic.MoudlePlay.LogicUnionWar;

            // Subscribed here and removed in Release; without the removal a released window would
            // still be called on rank refreshes.
            logicUnionWar.EventRefreshUnionRankInfo += RefreshRankInfo;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // The own rank is read before SetSelfRank and SetRankState, because SetRankState shows
            // an own-union panel only when this value is not null.
            this.selfUnionBattlePointRank = m_iUiLogic.MoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.GetSelfRank();
            this.SetSelfRank();

            // SetSelfRank has just activated both own-union panels; SetRankState hides the one
            // that does not belong to the normal tab.
            this.SetRankState(UnionWarRankType.Normal);
            this.m_ltRankList = GetBattleRankByType(UnionWarRankType.Normal);

            // Rebuilds the list for the normal tab and scrolls to the own union's row; the state
            // and list steps above are repeated inside this call.
            this.OnClickNormalRank(null);
        }

        public override void Release()
        {
            if (m_uiItemList != null)
            {
                m_uiItemList.Release(UiLogic);
            }

            var logicUnionWar = m_iUiLogic.MoudlePlay.LogicUnionWar;

            logicUnionWar.EventRefreshUnionRankInfo -= RefreshRankInfo;
            base.Release();
        }

        /// <summary>
        /// 设置当前排行榜的状态
        /// </summary>
        /// <param name="type"></param>
        public void SetRankState(UnionWarRankType type)
        {
            // Everything is reset first, so only the widgets of the chosen tab end up visible;
            // with None all titles, toggles and own-union panels stay hidden.
            CTools.SetActive(m_uiNormalRankTitle, false);
            CTools.SetActive(m_uiTop100RankTitle, false);

            if (m_uiNormalRankToggle != null)
            {
                m_uiNormalRankToggle.Set(false);
            }

            if (m_uiTop100RankToggle != null)
            {
                m_uiTop100RankToggle.Set(false);
            }

            if (m_uiSelfUnion != null)
            {
                CTools.SetActive(m_uiSelfUnion.gameObject, false);
            }

            if (m_uiSelfUnionTop100 != null)
            {
                CTools.SetActive(m_uiSelfUnionTop100.gameObject, false);
            }

            switch (type)
            {
                case UnionWarRankType.None:
                    break;
                case UnionWarRankType.Normal:
                    CTools.SetActive(m_uiNormalRankTitle, true);

                    if (m_uiNormalRankToggle != null)
                    {
                        m_uiNormalRankToggle.Set(true);
                    }

                    // The own-union panel stays hidden when there is no own rank entry, for
                    // example when GetSelfRank returned null.
                    if (m_uiSelfUnion != null && this.selfUnionBattlePointRank != null)
                    {
                        CTools.SetActive(m_uiSelfUnion.gameObject, true);
                    }

                    break;
                case UnionWarRankType.Top100:
                    CTools.SetActive(m_uiTop100RankTitle, true);

                    if (m_uiTop100RankToggle != null)
                    {
                        m_uiTop100RankToggle.Set(true);
                    }

                    if (m_uiSelfUnionTop100 != null && this.selfUnionBattlePointRank != null)
                    {
                        CTools.SetActive(m_uiSelfUnionTop100.gameObject, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据当前type，取相应的排行榜
        /// </summary>
        public List<CUnionBattlePointRank> GetBattleRankByType(UnionWarRankType type)
        {
            switch (type)
            {
                case UnionWarRankType.None:
                    break;
                case UnionWarRankType.Normal:
                    return this.m_iUiLogic.GetBattlePointRanks();

                case UnionWarRankType.Top100:
                    return this.m_iUiLogic.GetTop100Ranks();

                default:
                    break;
            }

            // None or any other type gives null, and InitItemList then leaves the cell count
            // untouched.
            return null;
        }

        //设置每个格子
        private GameObject SetUpObj(int nIndex)
        {
            GameObject goCell = null;

            // A cell waiting in the list control's queue is reused; the current prefab is only
            // instantiated under the list when the queue is empty.
            if (this.m_uiItemList.CellQueue.Count > 0)
            {
                goCell = this.m_uiItemList.CellQueue.Dequeue();
            }
            else
            {
                goCell = this.UiLogic.AddPanelWithPathAndLoacalData(m_strPanelPath, this.m_uiItemList.transform);
            }

            if (goCell == null)
            {
                return null;
            }

            var cell = goCell.GetComponent<UiUnionWarUnionRankItemPanel>();

            // An object without the row component cannot be filled, so it is removed again and the
            // row gets no object.
            if (cell == null)
            {
                this.UiLogic.RemovePanel(goCell);

                return null;
            }
            
            cell.UiLogic = this.UiLogic;
            cell.Init();
            // Row data comes from m_ltRankList at the index the list control asks for; the
            // own-union top-100 panel passes true and an in-top-100 result here instead of false
            // and null.
            cell.SetUp(this.m_ltRankList[nIndex], false, null);
            // Reused and newly created cells both start at the list's local origin.
            cell.transform.localPosition = Vector3.zero;
            return goCell;
        }

        private void InitItemList()
        {
            if (this.m_uiItemList != null)
            {
                // Assigned with "=", so it replaces any earlier row callback instead of adding a
                // second one on each tab switch.
                this.m_uiItemList.EventSetupObj = SetUpObj;

                if (this.m_ltRankList != null)
                {
                    // The cell count follows the current list, for example 100 entries give 100
                    // cells.
                    this.m_uiItemList.RefreshCellCount(this.m_ltRankList.Count, true, true);
                }
            }
        }

        public void SetSelfRank()
        {
            // Both own-union panels are filled here whatever the current tab; the SetRankState
            // call that follows in ShowFinished and in the refresh path decides which one stays
            // visible.
            if (this.selfUnionBattlePointRank != null)
            {
                if (m_uiSelfUnion != null)
                {
                    CTools.SetActive(m_uiSelfUnion.gameObject, true);
                    m_uiSelfUnion.UiLogic = this.m_iUiLogic;
                    m_uiSelfUnion.Init();

                    m_uiSelfUnion.SetUp(this.selfUnionBattlePointRank, false, null);
                }
                
                if (m_uiSelfUnionTop100 != null)
                {
                    CTools.SetActive(m_uiSelfUnionTop100.gameObject, true);
                    m_uiSelfUnionTop100.UiLogic = this.m_iUiLogic;
                    m_uiSelfUnionTop100.Init();

                    // The top-100 panel gets true plus whether the own union is inside the top
                    // 100, while the normal panel above gets false and null.
                    m_uiSelfUnionTop100.SetUp(this.selfUnionBattlePointRank, true, m_iUiLogic.MoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.SelfInTop100Rank());
                }
            }
            else
            {
                // Without an own rank entry both panels are hidden.
                if (m_uiSelfUnion != null)
                {
                    CTools.SetActive(m_uiSelfUnion.gameObject, false);
                }

                if (m_uiSelfUnionTop100 != null)
                {
                    CTools.SetActive(m_uiSelfUnionTop100.gameObject, false);
                }
            }

		}

        /// <summary>
        /// 请求数据返回刷新
        /// </summary>
        /// <param name="infos"></param>
        private void RefreshRankInfo(List<CUnionBattlePointRank> infos)
        {
            // Stores the received list and refreshes the own-union panels, then switches to the
            // top-100 tab, whose rebuild loads the list again from the window logic.
            this.m_ltRankList = infos;
			this.SetSelfRank();
           
            this.OnClickTop100Rank(null);
        }

        private void OnClickTop100Rank(GameObject go)
        {
            this.OnRefreshRankList(UnionWarRankType.Top100);
        }

        private void OnClickNormalRank(GameObject go)
        {
            this.OnRefreshRankList(UnionWarRankType.Normal);

            if (this.m_ltRankList != null)
            {
                // Looks up the own union's row by union id in the rebuilt list; FindIndex gives -1
                // when the union is not listed, and the scroll is then skipped.
                int index = this.m_ltRankList.FindIndex(p => p.m_nUnionId == m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId);

                if (index != -1)
                {
                    this.m_uiItemList.GotoIndex(index);
                }
            }
        }

        private void OnRefreshRankList(UnionWarRankType type)
        {
            // The order matters: widgets first, then the tab's data, then the row prefab path, and
            // only then the list is released and rebuilt, so new rows use the new data and prefab.
            this.SetRankState(type);

            this.m_ltRankList = GetBattleRankByType(type);

            switch (type)
            {
                case UnionWarRankType.Normal:
                    m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattleFieldRank_listmodel.prefab";
                    break;
                case UnionWarRankType.Top100:
                    m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattleFieldRank_Bestlistmodel.prefab";
                    break;
                default:
                    break;
            }

            if (this.m_uiItemList != null)
            {
                // Existing cells are released before InitItemList rebuilds the list for the new
                // tab.
                this.m_uiItemList.Release(UiLogic);
            }

            InitItemList();
        }

        void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
    }
}
