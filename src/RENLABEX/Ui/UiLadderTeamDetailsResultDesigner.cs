/*
 * Drives a ladder team result screen built with NGUI. Init casts the generic logic to the ladder
 * logic. ShowFinished then calls SetUp, which sets the titles and the win/lose icon, builds one
 * detail panel per player entry and wires the bottom buttons. Players who share the local result
 * go in the left table and the rest go in the right. Two flags record the add-friend/like mode and
 * the overview/data mode. The toggle methods apply a mode to the title pair and to every built
 * panel, but only when the requested mode differs from the stored flag.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The header and button fields are editor-assigned and may be left empty, so each use is
    /// null-checked.
    /// </summary>
    public class UiLadderTeamDetailsResultDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// 团队竞技结算场景标题
        /// </summary>
        [System.Serializable]
        public class LadderTeamResiltTitle
        {
            /// <summary>
            /// The two title objects are used as a pair: SetSwitchActive always turns one on and
            /// the other off.
            /// </summary>
            [SerializeField]
            [Tooltip("伤害标题开关")]
            public GameObject uiDetailSwitch = null;

            [SerializeField]
            [Tooltip("技能战斗表现开关")]
            public GameObject uiPerformanceSwitch = null;

            /// <summary>
            /// 根据bOpenDetailSwitch来控制伤害标题和技能战斗标题的开关
            /// </summary>
            public void SetSwitchActive(bool bOpenDetailSwitch)
            {
                // If both objects are assigned, exactly one is active after the call, with true
                // for the detail object and false for the performance object.
                if (uiDetailSwitch != null)
                {
                    uiDetailSwitch.SetActive(bOpenDetailSwitch);
                }
                if (uiPerformanceSwitch != null)
                {
                    uiPerformanceSwitch.SetActive(!bOpenDetailSwitch);
                }
            }
        }

        /// <summary>
        /// 左侧标题
        /// </summary>
        [SerializeField]
        [Tooltip("左侧标题")]
        UiLadderTeamDetailsResultDesigner.LadderTeamResiltTitle m_uiLeftTitle = null;

        /// <summary>
        /// 右侧标题
        /// </summary>
        [SerializeField]
        [Tooltip("右侧标题")]
        UiLadderTeamDetailsResultDesigner.LadderTeamResiltTitle m_uiRightTitle = null;


        /// <summary>
        /// 任务结局胜利或失败的图标
        /// </summary>
        [SerializeField]
        [Tooltip("胜利或失败的图标")]
        UITexture m_uiLadderResult = null;

        /// <summary>
        /// 左侧挂点
        /// </summary>
        [SerializeField]
        [Tooltip("左侧挂点")]
        UITable m_uiLeftTable = null;

        /// <summary>
        /// 右侧挂点
        /// </summary>
        [SerializeField]
        [Tooltip("右侧挂点")]
        UITable m_uiRightTable = null;


        /// <summary>
        /// 取消
        /// </summary>
        [Header("按钮")]
        [SerializeField]
        [Tooltip("取消")]
        GameObject m_BtnClose = null;

        /// <summary>
        /// 再来一局
        /// </summary>
        [SerializeField]
        [Tooltip("再来一局")]
        GameObject m_BtnNextGame = null;

        /// <summary>
        /// 总览
        /// </summary>
        [SerializeField]
        [Tooltip("总览")]
        GameObject m_BtnAll = null;

        /// <summary>
        /// 数据
        /// </summary>
        [SerializeField]
        [Tooltip("数据")]
        GameObject m_BtnDetail = null;

        /// <summary>
        /// 加好友
        /// </summary>
        [SerializeField]
        [Tooltip("加好友")]
        GameObject m_BtnAddFir = null;

        /// <summary>
        /// 点赞
        /// </summary>
        [SerializeField]
        [Tooltip("点赞")]
        GameObject m_BtnZan = null;

        /// <summary>
        /// Holds the result of casting UiLogic in Init, or null if that cast fails; every later
        /// method that uses it relies on ShowFinished having found it non-null.
        /// </summary>
        UiLadderTeamDetailsResultLogic m_iUiLogic = null;

        /// <summary>
        /// 临时数据
        /// </summary>
        LadderTeamResultBase m_aResultModel = null;

        /// <summary>
        /// Holds the panels built by InitPlayer, in the same order as ltLanderPoint, minus skipped
        /// entries; it stays null until InitPlayer runs, and the toggle methods do nothing while it
        /// is null.
        /// </summary>
        List<UiLadderTeamPlayerDetailPanel> m_ltPlayerPanel = null;

        /// <summary>
        /// 界面是否处于总览
        /// </summary>
        bool m_bIsPandect = false;

        /// <summary>
        /// 界面是否处于加好友状态
        /// </summary>
        bool m_bIsAddFir = false;

        public override void Init()
        {
            // The as-cast gives null instead of throwing when the logic is of another type.
            m_iUiLogic = UiLogic as UiLadderTeamDetailsResultLogic;
            base.Init();
        }

        /// <summary>
        /// 界面动画结束
        /// </summary>
        public override void ShowFinished()
        {
            // Setup and the MVP window run only after the show animation ends and only with valid
            // logic; base.ShowFinished runs either way.
            if (m_iUiLogic != null)
            {
                SetUp();
                m_iUiLogic.OpenLadderMvpWindow();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 初始化界面信息
        /// </summary>
        void SetUp()
        {
            // If the result is missing or of another type, SetUp stops here, so no panels are
            // built and no buttons are wired.
            m_aResultModel = m_iUiLogic.LadderResult as LadderTeamResultBase;
            if (m_aResultModel == null)
            {
                return;
            }

            SetTitleShowDetails(true);

            if (m_uiLadderResult != null)
            {
                SetTexture(m_uiLadderResult, m_aResultModel.GetRewardIconID(), false);
            }

            //生成角色
            InitPlayer();

            // Both flags start false, so on the first SetUp these two calls always pass their
            // guards and push the like/add-friend and overview states into the new panels.
            SetAddFirOrZan(true);

            SetPandectOrDetailn(true);

            InitBtnUi();
        }

        /// <summary>
        /// 初始化角色信息
        /// </summary>
        void InitPlayer()
        {
            // Both tables are needed, because any entry may go to either side.
            if (m_uiLeftTable == null || m_uiRightTable == null)
            {
                return;
            }
            Transform aPanelParent = null;

            GameObject aBattlepPanel = null;

            UiLadderTeamPlayerDetailPanel aDetailsPanel = null;

            bool bIsLocalCharacter = false;
            bool bCanAddFriend = false;

            CRoleInfo iPlayerBaseData = m_iUiLogic.MoudlePlay.RoleInfo;
            int nRoleId = iPlayerBaseData.RoleId;
            int nCampId = iPlayerBaseData.Camp;
            //与本局结果相同的在左边生成，相反的在右边生成。
            string sPath = null;

            // Existing panels are released through the logic before a new list is built, so a
            // repeated call does not stack panels.
            if (m_ltPlayerPanel != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPlayerPanel, m_iUiLogic);
            }
            m_ltPlayerPanel = new List<UiLadderTeamPlayerDetailPanel>();
            for (int i = 0; i < m_aResultModel.ltLanderPoint.Count; i++)
            {
                // Side is chosen by comparing each entry's win flag with the overall result. For
                // example, if the result is a win and the entry is a loss, the entry goes in the
                // right table with the enemy prefab.
                if (m_aResultModel.bIsWin == m_aResultModel.ltLanderPoint[i].bIsWin)
                {
                    aPanelParent = m_uiLeftTable.transform;
                    sPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/alliesbattledata_Model.prefab";
                }
                else
                {
                    aPanelParent = m_uiRightTable.transform;
                    sPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/enemybattledata_Model.prefab";
                }
                // Adding a friend is offered only when the entry's camp equals the local role's
                // camp and the logic also allows that sprite id.
                bCanAddFriend = (m_aResultModel.ltLanderPoint[i].nCampID == nCampId) && m_iUiLogic.CanAddFriend(m_aResultModel.ltLanderPoint[i].spriteId);

                //玩家本人
                bIsLocalCharacter = (nRoleId == m_aResultModel.ltLanderPoint[i].spriteId);

                // If loading fails and this returns null, the entry is skipped with no panel and
                // no list entry.
                aBattlepPanel = m_iUiLogic.AddPanelWithPathAndLoacalData(sPath, aPanelParent);


                if (aBattlepPanel != null)
                {
                    aDetailsPanel = aBattlepPanel.GetComponent<UiLadderTeamPlayerDetailPanel>();
                    if (aDetailsPanel == null)
                    {
                        // A loaded object without the detail component is removed at once so it
                        // does not stay orphaned under the table.
                        m_iUiLogic.RemovePanel(aBattlepPanel);
                        continue;
                    }
                    aDetailsPanel.SetUp(m_aResultModel.ltLanderPoint[i], m_iUiLogic, m_aResultModel.IsResultMaxNum(m_aResultModel.ltLanderPoint[i]), bIsLocalCharacter, bCanAddFriend);
                    m_ltPlayerPanel.Add(aDetailsPanel);
                }
            }
            // The tables are laid out once, after all children are added, and this runs even when
            // no panel was built.
            m_uiRightTable.Reposition();
            m_uiLeftTable.Reposition();
        }

        /// <summary>
        /// 初始化底部按钮
        /// </summary>
        void InitBtnUi()
        {
            if (m_BtnClose != null)
            {
                UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            }

            if (m_BtnNextGame != null)
            {
                UIEventListener.Get(m_BtnNextGame).onClick = OnClickNextGame;
            }

            if (m_BtnAll != null)
            {
                UIEventListener.Get(m_BtnAll).onClick = OnClickShowAll;
            }

            if (m_BtnDetail != null)
            {
                UIEventListener.Get(m_BtnDetail).onClick = OnClickDetail;
            }

            if (m_BtnAddFir != null)
            {
                UIEventListener.Get(m_BtnAddFir).onClick = OnClickAddFir;
            }

            if (m_BtnZan != null)
            {
                UIEventListener.Get(m_BtnZan).onClick = OnClickZan;
            }
        }

        /// <summary>
        /// 设置点赞加好友是否显示
        /// </summary>
        void SetAddFirOrZan(bool _bo)
        {
            // Comparing against the stored flag makes repeated clicks on the same button free, but
            // it also means a panel is updated only when the mode changes.
            if (m_bIsAddFir == _bo || m_ltPlayerPanel == null)
            {
                return;
            }
            for (int i = 0; i < m_ltPlayerPanel.Count; i++)
            {
                m_ltPlayerPanel[i].SetAddFirOrZan(_bo);
            }
            m_bIsAddFir = _bo;
        }

        /// <summary>
        /// 设置是显示简洁还是详细
        /// </summary>
        void SetPandectOrDetailn(bool _bo)
        {
            // Changing mode also flips the title pair, so true shows the detail title and false
            // shows the performance title on both sides.
            if (m_bIsPandect == _bo || m_ltPlayerPanel == null)
            {
                return;
            }
            SetTitleShowDetails(_bo);
            for (int i = 0; i < m_ltPlayerPanel.Count; i++)
            {
                m_ltPlayerPanel[i].SetPandectOrDetailn(_bo);
            }
            m_bIsPandect = _bo;
        }

        /// <summary>
        /// The like button switches panels to the false state, and the add-friend button switches
        /// them back to true.
        /// </summary>
        void OnClickZan(GameObject go)
        {
            SetAddFirOrZan(false);
        }

        void OnClickAddFir(GameObject go)
        {
            SetAddFirOrZan(true);
        }

        /// <summary>
        /// The data button selects the false mode, and the overview button selects the true mode.
        /// </summary>
        void OnClickDetail(GameObject go)
        {
            SetPandectOrDetailn(false);
        }

        void OnClickShowAll(GameObject go)
        {
            SetPandectOrDetailn(true);
        }

        /// <summary>
        /// Next-game and close are handled by the logic, not by this designer.
        /// </summary>
        void OnClickNextGame(GameObject go)
        {
            m_iUiLogic.OnClickNextGame();
        }

        void OnClickClose(GameObject go)
        {
            m_iUiLogic.OnClickClose();
        }

        /// <summary>
        /// 根据输入参数来控制伤害标题和技能战斗标题的开关
        /// </summary>
        /// <param name="bOpenDetailsSwitch"></param>
        void SetTitleShowDetails(bool bOpenDetailsSwitch)
        {
            // The same switch state is applied to both side titles so the left and right headers
            // always match.
            if (m_uiLeftTitle != null)
            {
                m_uiLeftTitle.SetSwitchActive(bOpenDetailsSwitch);
            }
            if (m_uiRightTitle != null)
            {
                m_uiRightTitle.SetSwitchActive(bOpenDetailsSwitch);
            }
        }

        /// <summary>
        /// Only calls the base; the panel list and both mode flags are left as they are.
        /// </summary>
        public override void Release()
        {
            base.Release();
        }
    }
}
