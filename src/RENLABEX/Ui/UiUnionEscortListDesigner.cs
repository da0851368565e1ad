/*
 * Shows the escort teams a player can apply to join, with one row per team. The rows are rebuilt
 * when the window finishes showing and again whenever the logic raises OnEscortTeamUpdate. Init
 * must run before ShowFinished or Release, because it casts the logic, wires the buttons and
 * creates the row table. Release unsubscribes the two events that Init subscribed. Clicking a
 * row's apply button forwards that team's id to the team logic, and joining any team closes the
 * window.
 */
namespace RENLABEX.Ui
{
    #region 依赖
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System.Collections.Generic;
    using Object = UnityEngine.Object;
    #endregion


    public class UiUnionEscortListDesigner : NGUIDesignerBase
    {
        #region  NGUI 序列化
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("内容ScrollView")]
        private UIScrollView scrollView;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("内容Table")]
        private UITable itemTable;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("无内容时显示")]
        private UnityEngine.GameObject emptyObj;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("前往创建按钮")]
        private UnityEngine.GameObject createBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("关闭按钮")]
        private UnityEngine.GameObject closeBtn;
        #endregion

        #region  私有变量
        private DynamicTable<UiUnionEscortListItem> items;

        private UiUnionEscortListLogic m_logic;
        #endregion

        #region  外部调用
        public override void Init()
        {
            // The cast yields null if UiLogic is another type, and later code uses m_logic without
            // a check, so this designer only works with UiUnionEscortListLogic.
            m_logic = this.UiLogic as UiUnionEscortListLogic;
            ToolsForUI.AddClickEvent(createBtn, OnClickCreateTeam);
            ToolsForUI.AddClickEvent(closeBtn, OnClickClose);
            this.items = new DynamicTable<UiUnionEscortListItem>(this.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscorTeamTipsWindow_TeamModel.prefab", this.itemTable.transform);
            // Pairs with the unsubscribe in Release so the logic never calls back into a released
            // designer.
            m_logic.OnEscortTeamUpdate += UpdateEscortLists;

            CLogicTeam logicTeam = m_logic.MoudlePlay.TeamLogic;
            logicTeam.EventJoinTeam += OnJoinTeam;
            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_logic.OnEscortTeamUpdate -= UpdateEscortLists;

            CLogicTeam logicTeam = m_logic.MoudlePlay.TeamLogic;
            logicTeam.EventJoinTeam -= OnJoinTeam;

            if (this.items != null)
            {
                this.items.Clear();
                this.items = null;
            }
            base.Release();
        }

        /// <summary>
        /// The window closes on any team join, whichever team it is, so the parameter is not read.
        /// </summary>
        private void OnJoinTeam(CTeamInfo aTeamInfo)
        {
            m_logic.Close();
        }

        public override void ShowFinished()
        {
            UpdateEscortLists();
            base.ShowFinished();
        }
        #endregion

        #region  私有方法
        /// <summary>
        /// 更新显示镖车列表
        /// </summary>
        void UpdateEscortLists()
        {
            List<EscortTeamInfo> teamList = m_logic.EscortTeams;
            // After Resize the loop indexes rows 0 to Count-1, so the table must hold exactly one
            // row per team.
            items.Resize(teamList.Count);
            for (int i = 0; i < teamList.Count; i++)
            {
                items[i].SetInfo(teamList[i]);
                // Removing before adding leaves one subscription per row even when
                // UpdateEscortLists runs many times on the same rows. Without it, one click would
                // apply several times.
                items[i].EventClickApply -= OnClickApply;
                items[i].EventClickApply += OnClickApply;
            }
            if (null != itemTable)
            {
                // Rows were added or removed, so the table has to lay them out again.
                itemTable.Reposition();
            }
            if (null != emptyObj)
            {
                // The placeholder shows only when the list is empty, for example 0 teams gives
                // true.
                emptyObj.SetActive(teamList.Count == 0);
            }
        }

        private void OnClickApply(EscortTeamInfo info)
        {
            m_logic.MoudlePlay.TeamLogic.ApplyForOneTeam(info.teamId);
        }

        void OnClickClose(UnityEngine.GameObject go)
        {
            UiLogic.Close();
        }

        void OnClickCreateTeam(UnityEngine.GameObject go)
        {
            m_logic.CreateTeam();
        }
        #endregion
    }
}
