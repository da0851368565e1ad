/*
 * Drives the union-war detail ranking panel. Init takes the panel's UiNewUnionWarDetailRankLogic
 * and hooks the list's cell callback, the logic's refresh event and three buttons; Release unhooks
 * them. ShowFinished and every refresh event rebuild the view through InitUI, which picks blue or
 * red decoration from the local camp, fills score and title labels and sizes the list to the
 * longer of the two union rank lists. SetUpObj builds each row from a pooled or newly loaded cell,
 * pairing the self and enemy entries at the same index. The two scroll buttons share one flag,
 * which with its negation picks the one shown.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewUnionWarDetailRankListDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("己方是蓝色方时显示")]
        GameObject m_objBlue;
        [SerializeField]
        [Tooltip("己方是红色方时显示")]
        GameObject m_objRed;

        [SerializeField]
        [Tooltip("排行列表")]
        RENLABEXListControl m_uiRankList;
        [SerializeField]
        [Tooltip("我方战绩")]
        UILabel m_uiSelfForceScore;
        [SerializeField]
        [Tooltip("我方公会名称")]
        UILabel m_uiSelfUnionTitle;
        [SerializeField]
        [Tooltip("敌方战绩")]
        UILabel m_uiEnemyForceScore;
        [SerializeField]
        [Tooltip("敌方公会名称")]
        UILabel m_uiEnemyTitle;

        [Header("按键")]
        [SerializeField]
        [Tooltip("回到顶部")]
        GameObject m_aRefreshToTop;
        [SerializeField]
        [Tooltip("定位到自己")]
        GameObject m_aGotoSelf;
        [SerializeField]
        [Tooltip("关闭按键")]
        GameObject m_aObjClose;

        /// <summary>
        /// True shows the back-to-top button, false the go-to-self button; each of those button
        /// clicks flips it.
        /// </summary>
        bool m_bIsShowRefreshToTop = false;//当前按钮

        /// <summary>
        /// Stays null if the panel logic is not a UiNewUnionWarDetailRankLogic, which makes
        /// NewUnionWarDBattleInfo return null and InitUI do nothing; Release sets it back to null.
        /// </summary>
        UiNewUnionWarDetailRankLogic m_uiLogic = null;//初始化，赋值。假判空

        /// <summary>
        /// 联盟战数据
        /// </summary>
        public CNewUnionWarDanymicBattleInfo NewUnionWarDBattleInfo
        {
            get
            {
                if (m_uiLogic != null)
                {
                    // Read through the logic's module on every access; this class keeps no cached
                    // reference.
                    return m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo;
                }

                return null;
            }
        }




        /// <summary>
        /// 初始化，只调用1次
        /// </summary>
        public override void Init()
        {
            // On a failed cast the method returns before base.Init, so no list callback, event or
            // button gets hooked.
            m_uiLogic = UiLogic as UiNewUnionWarDetailRankLogic;
            if (m_uiLogic == null)
            {
                return;
            }

            if (m_uiRankList != null)
            {
                m_uiRankList.EventSetupObj = SetUpObj;

            }
            // Release removes this handler, so each Init must be matched by a Release before the
            // next Init.
            m_uiLogic.EventDetailRankRefresh += OnDetailRankRefresh;
            //按键
            ToolsForUI.AddClickEvent(m_aRefreshToTop, OnClickRefreshToTop);
            ToolsForUI.AddClickEvent(m_aGotoSelf, OnClickGotoSelf);
            ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
            base.Init();
        }

        /// <summary>
        /// 释放；可以反复调用
        /// </summary>
        public override void Release()
        {
            m_bIsShowRefreshToTop = false;//下次打开恢复成初始状态
            if (m_uiRankList != null)
            {
                m_uiRankList.EventSetupObj = null;
                // Uses UiLogic rather than m_uiLogic, so the list is released even when the cast
                // in Init failed.
                m_uiRankList.Release(UiLogic);
            }
            if (m_uiLogic != null)
            {
                m_uiLogic.EventDetailRankRefresh -= OnDetailRankRefresh;
            }
            m_uiLogic = null;
            base.Release();
        }

        /// <summary>
        /// 显示完成
        /// </summary>
        public override void ShowFinished()
        {
            // Data is first applied once the panel has finished showing, and again on every
            // EventDetailRankRefresh.
            InitUI();
            base.ShowFinished();
        }



        void OnDetailRankRefresh()
        {
            InitUI();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void InitUI()
        {
            if (NewUnionWarDBattleInfo == null)
            {
                return;
            }
            //是否自己为蓝色防御方，影响玩家排位上下
            bool isMyForceBlue = NewUnionWarDBattleInfo.ECampType == E_Camp_Type.E_Blue;
            // Reapplies button state from the flag; after Release resets it to false, a reopened
            // panel shows the go-to-self button.
            CTools.SetActive(m_aRefreshToTop, m_bIsShowRefreshToTop);
            CTools.SetActive(m_aGotoSelf, !m_bIsShowRefreshToTop);
            //排行列表
            InitRankList();
            CTools.SetActive(m_objBlue, isMyForceBlue);
            CTools.SetActive(m_objRed, !isMyForceBlue);
            {
                // Formats as kills/help kills/money, e.g. 12/5/3000, or an empty string when there
                // is no record; the text id depends on the local side's colour.
                string str = m_uiLogic.SelfRecord != null ? (m_uiLogic.SelfRecord.UnionTotalKill + "/" + m_uiLogic.SelfRecord.UnionTotalHelpKill + "/" + m_uiLogic.SelfRecord.UnionTotalMoney) : string.Empty;
                SetLabelText(m_uiSelfForceScore, CTools.GetTextByStrID(isMyForceBlue ? 90173704 : 90173705, str));
            }
            {
                string str = m_uiLogic.EnemyRecord != null ? (m_uiLogic.EnemyRecord.UnionTotalKill + "/" + m_uiLogic.EnemyRecord.UnionTotalHelpKill + "/" + m_uiLogic.EnemyRecord.UnionTotalMoney) : string.Empty;
                // The enemy side uses the opposite text id, so the two score labels never share an
                // id.
                SetLabelText(m_uiEnemyForceScore, CTools.GetTextByStrID(!isMyForceBlue ? 90173704 : 90173705, str));
            }

            // The battle's left union name is always paired with 90173704 and the right with
            // 90173705; with a blue local camp the left name goes to the self title, otherwise to
            // the enemy title.
            SetLabelText(isMyForceBlue ? m_uiSelfUnionTitle : m_uiEnemyTitle, CTools.GetTextByStrID(90173704, NewUnionWarDBattleInfo.LeftUnionName));
            SetLabelText(!isMyForceBlue ? m_uiSelfUnionTitle : m_uiEnemyTitle, CTools.GetTextByStrID(90173705, NewUnionWarDBattleInfo.RightUnionName));
        }
        /// <summary>
        /// 初始化条目
        /// </summary>
        void InitRankList()
        {
            int cellCount = 0;
            // Both lists must exist or the count stays 0; e.g. 7 own entries and 4 enemy entries
            // give 7 rows.
            if (m_uiLogic.LtSelfunionRank != null && m_uiLogic.LtEnemyunionRank != null)
            {
                int countSelf = m_uiLogic.LtSelfunionRank.Count;
                int countEnemy = m_uiLogic.LtEnemyunionRank.Count;
                cellCount = countSelf > countEnemy ? countSelf : countEnemy;
            }
            if (m_uiRankList != null)
            {
                m_uiRankList.RefreshCellCount(cellCount, true);
            }
        }

        /// <summary>
        /// 排行条目设置
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        GameObject SetUpObj(int nIndex)
        {
            GameObject item = null;
            // Reuses a queued cell when one is available and loads the prefab under the list only
            // otherwise.
            if (m_uiRankList.CellQueue.Count > 0)
            {
                item = m_uiRankList.CellQueue.Dequeue();
            }
            else
            {
                item = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldClear_listmodel.prefab", m_uiRankList.transform);
            }
            if (item == null)
            {
                return null;
            }
            UiNewUnionWarDetailRankListItemCombinePanel panel = item.GetComponent<UiNewUnionWarDetailRankListItemCombinePanel>();
            // A loaded object without the row component is removed and the row is reported as
            // null.
            if (panel == null)
            {
                UiLogic.RemovePanel(item);
                return null;
            }
            panel.UiLogic = UiLogic;
            // Init runs every time a cell is set up, reused cells from the queue included.
            panel.Init();
            //刷新
            panel.SetUp(m_uiLogic.LtSelfunionRank.Count > nIndex ? m_uiLogic.LtSelfunionRank[nIndex] : null,
                m_uiLogic.LtEnemyunionRank.Count > nIndex ? m_uiLogic.LtEnemyunionRank[nIndex] : null);
            return item;
        }


        /// <summary>
        /// 定位到自己
        /// </summary>
        /// <param name="go"></param>
        void OnClickGotoSelf(GameObject go)
        {
            if (m_uiRankList != null)
            {
                // Scrolls the list to the row at the logic's SelfIndex.
                m_uiRankList.GotoIndex(m_uiLogic.SelfIndex);
            }
            
            // Flipping after the jump swaps the visible button, so back-to-top appears next.
            m_bIsShowRefreshToTop = !m_bIsShowRefreshToTop;
            CTools.SetActive(m_aRefreshToTop, m_bIsShowRefreshToTop);
            CTools.SetActive(m_aGotoSelf, !m_bIsShowRefreshToTop);
        }
        void OnClickRefreshToTop(GameObject go)
        {
            if (m_uiRankList != null)
            {
                // Refresh is the only list call here; flipping the flag below brings the
                // go-to-self button back.
                m_uiRankList.Refresh();
            }
            
            m_bIsShowRefreshToTop = !m_bIsShowRefreshToTop;
            CTools.SetActive(m_aRefreshToTop, m_bIsShowRefreshToTop);
            CTools.SetActive(m_aGotoSelf, !m_bIsShowRefreshToTop);
        }

        

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            // m_uiLogic is null before a successful Init and after Release.
            m_uiLogic.Close();
        }
    }
}
