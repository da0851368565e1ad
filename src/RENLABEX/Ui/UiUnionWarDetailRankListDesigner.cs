/*
 * Drives the detailed union-war ranking window. Init takes the panel logic, subscribes to its
 * refresh event and wires the buttons, and ShowFinished fills the score, name and headcount labels
 * along with the list. The list pulls rows on demand through SetUpObj, which reuses queued cells
 * or loads the row prefab and binds each one to CurrentRankInfos by index. The list and the pinned
 * self row are rebuilt together whenever the logic raises its refresh event, and Release
 * unsubscribes from the same logic object that Init subscribed to.
 */
using System;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 详细排行榜界面
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarDetailRankListDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("排行列表")]
        private RENLABEXListControl m_uiRankList;
        [SerializeField]
        [Tooltip("我方积分")]
        private UILabel m_uiSelfForceScore;
        [SerializeField]
        [Tooltip("我方公会名称")]
        private UILabel m_uiSelfUnionTitle;
        [SerializeField]
        [Tooltip("敌方积分")]
        private UILabel m_uiEnemyForceScore;
        [SerializeField]
        [Tooltip("敌方公会名称")]
        private UILabel m_uiEnemyTitle;
        [SerializeField]
        [Tooltip("自身排行")]
        private UiUnionWarDetailRankListItemPanel m_aSelfRankItem;
        [SerializeField]
        [Tooltip("回到顶部")]
        [Header("按键")]
        private GameObject m_aRefreshToTop;
        [SerializeField]
        [Tooltip("切换显示己方或双方排行")]
        private GameObject m_aSwitchShow;
        [SerializeField]
        [Tooltip("会长标记按键")]
        private GameObject m_aObjMark;
        [SerializeField]
        [Tooltip("关闭按键")]
        private GameObject m_aObjClose;
        [SerializeField]
        [Tooltip("人数对比")]
        private UILabel m_uiNumberOfPeople;
        private UiUnionWarDetailRankLogic m_uiLogic;

        /// <summary>
        /// If UiLogic is not a UiUnionWarDetailRankLogic, no handler is wired and base.Init is
        /// skipped, so the panel stays inert.
        /// </summary>
        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionWarDetailRankLogic;

            if (m_uiLogic == null)
            {
                return;
            }
            m_uiLogic.EventDetailRankRefresh += OnDetailRankRefresh;
            ToolsForUI.AddClickEvent(m_aRefreshToTop, OnClickRefreshToTop);
            ToolsForUI.AddClickEvent(m_aSwitchShow, OnClickSwitchShow);
            ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
            //会长标记
            if (m_uiLogic.m_iMoudlePlay.LogicUnion.IsPresident())
            {
                CTools.SetActive(m_aObjMark, true);
                ToolsForUI.AddClickEvent(m_aObjMark, OnClickMark);
            }
            else
            {
                CTools.SetActive(m_aObjMark, false);
            }
            base.Init();
        }
        public override void Release()
        {
            if (m_uiRankList != null)
            {
                m_uiRankList.Release(UiLogic);
            }
            if (m_aSelfRankItem != null)
            {
                m_aSelfRankItem.Release();
            }
            // Removes the handler that Init added, so a released panel is no longer rebuilt by
            // later refresh events.
            m_uiLogic.EventDetailRankRefresh -= OnDetailRankRefresh;
            base.Release();
        }

        /// <summary>
        /// Data is read from the logic only after the show transition ends, not in Init.
        /// </summary>
        public override void ShowFinished()
        {
            InitUI();
        }

        /// <summary>
        /// A refresh rebuilds only the list and the self row; the score, union-name and headcount
        /// labels keep the values set in ShowFinished.
        /// </summary>
        private void OnDetailRankRefresh()
        {
            InitRankList();
        }

        private void InitUI()
        {
            InitRankList();
            SetLabelText(m_uiSelfForceScore, m_uiLogic.UnionWarBattleInfo.OwnerBattlePoint.ToString());
            SetLabelText(m_uiEnemyForceScore, m_uiLogic.UnionWarBattleInfo.EnemyBattlePoint.ToString());
            SetLabelText(m_uiSelfUnionTitle, m_uiLogic.UnionWarBattleInfo.OwnerUnionName);
            SetLabelText(m_uiEnemyTitle, m_uiLogic.UnionWarBattleInfo.EnemyUnionName);
            // The headcount label is left unchanged if either ranking list is missing.
            if (m_uiNumberOfPeople != null
                && m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo != null
                && m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarAllPlayerRankInfos != null
                && m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos != null
                )
            {
                // The first format argument is the number of players outside the own union: with
                // 30 players in total and 12 of them in the own union, the text receives 18 and
                // 12.
                int totalCount = m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarAllPlayerRankInfos.Count;
                int selfCount = m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.Count;
                m_uiNumberOfPeople.text = CTools.GetTextByStrID(90099464, new object[] { totalCount - selfCount, selfCount });
            }

        }
        private void InitRankList()
        {
            // Without current rank data, both the list and the self row are left as they are.
            if (m_uiLogic.CurrentRankInfos == null)
            {
                return;
            }

            if (m_uiRankList != null)
            {
                // The setup callback is assigned before RefreshCellCount so that the list has a
                // row factory while it rebuilds.
                m_uiRankList.EventSetupObj = SetUpObj;
                m_uiRankList.RefreshCellCount(m_uiLogic.CurrentRankInfos.Count, true, true);

            }
            if (m_aSelfRankItem != null)
            {
                m_aSelfRankItem.UiLogic = UiLogic;
                // Init runs on every refresh; it replaces the click handler and removes the
                // map-change handler before adding it again, and only Release removes them.
                m_aSelfRankItem.Init();
                // The self row gets SelfRankInfo, SelfRank and IsSelf true, so its text is shown
                // without the union colour tags.
                m_aSelfRankItem.SetUp(m_uiLogic.SelfRankInfo, m_uiLogic.UnionWarBattleInfo.SelfUnionId, m_uiLogic.SelfRank, true);
            }
        }

        /// <summary>
        /// Row factory for the list. nIndex is zero-based into CurrentRankInfos and the shown rank
        /// is nIndex + 1, so index 0 displays rank 1 with the top-three icon.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;
            // Queued cells are reused first; a new prefab instance is loaded under the list only
            // when the queue is empty.
            if (m_uiRankList.CellQueue.Count > 0)
            {
                go = m_uiRankList.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldRanking_listmodel.prefab", m_uiRankList.transform);
            }
            if (go == null)
            {
                return null;
            }

            UiUnionWarDetailRankListItemPanel item = go.GetComponent<UiUnionWarDetailRankListItemPanel>();
            // A prefab without the item component is removed again, and null is returned instead
            // of a row that cannot be bound.
            if (item == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }

            item.UiLogic = UiLogic;
            // Reused cells run Init again on each setup; the item removes its map-change handler
            // before adding it back, so the handler does not stack.
            item.Init();

            item.SetUp(m_uiLogic.CurrentRankInfos[nIndex], m_uiLogic.UnionWarBattleInfo.SelfUnionId, nIndex + 1, false);
            // Resets the row to its parent's origin.
            item.transform.localPosition = Vector3.zero;
            return go;
        }

        void OnClickSwitchShow(GameObject go)
        {
            m_uiLogic.SwitchShowDetailRankList();
        }
        void OnClickRefreshToTop(GameObject go)
        {
            if (m_uiRankList != null)
            {
                // The back-to-top button works by calling Refresh(true) on the list.
                m_uiRankList.Refresh(true);
            }
        }
        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }
        void OnClickMark(GameObject go)
        {
            m_uiLogic.OnOpenSetMark();
        }
    }
}
