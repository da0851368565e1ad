/*
 * Shows the players who robbed an escort, together with a reward list. ShowFinished fills the
 * robber rows from the logic's CurEscortRobber through a DynamicTable. It then rebuilds the reward
 * panels from GetAwardList, releasing the previous ones first. The table's creation callback gives
 * robber rows their detail handler, rather than SetInfo doing it. Release frees both the reward
 * panels and the robber table.
 */
namespace RENLABEX.Ui
{
    #region 依赖

    using UnityEngine;

    using System;

    using Data;

    using Game;

    using LiteCommon;

    using System.Collections.Generic;
    #endregion
    /// <summary>
    /// 劫镖提示界面
    /// </summary>
    public class UiUnionEscortRobTipsDesigner : NGUIDesignerBase
    {
        #region  NGUI 序列化

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("劫镖者ScrollView")]
        private UIScrollView m_rolesScrollView;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("劫镖者Table")]
        private UITable m_rolesTable;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("奖励ScrollView")]
        public UIScrollView m_uiScrollView;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("奖励Table")]
        public UITable m_uiTable;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("关闭")]
        public GameObject m_uiCloseBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("查看劫镖者详情")]
        public GameObject m_uiRobDetailBtn;

        #endregion

        #region  私有变量

        private DynamicTable<UiUnionEscortRobTipsItem> items;

        /// <summary>
        /// This is null if UiLogic is not UiUnionEscortRobTipsLogic. In that case ShowFinished
        /// returns at once and the close button does nothing.
        /// </summary>
        private UiUnionEscortRobTipsLogic m_iUiLogic;

        /// <summary>
        /// The reward panels are tracked so that ReleaseAwardItemList can remove them before each
        /// rebuild and on Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltSmallItemPanel;

        #endregion
        #region  外部调用
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionEscortRobTipsLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            // Here the callback subscribes OnClickRobber on the item it is given, instead of
            // rebinding the handler every time rows are filled.
            items = new DynamicTable<UiUnionEscortRobTipsItem>(this.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscortRobTipsWindow_PersonageModel.prefab", this.m_rolesTable.transform, item =>
            {
                item.EventClickDetail += OnClickRobber;
            });
            base.Init();
        }

        /// <summary>
        /// 显示之后
        /// </summary>
        public override void ShowFinished()
        {
            // With no logic there is no data to show. base.ShowFinished is skipped as well.
            if (null == m_iUiLogic)
            {
                return;
            }
            SetRobbers();
            SetAward();
            base.ShowFinished();
        }
        #endregion
        #region  私有方法

        private void SetRobbers()
        {
            List<EscortRobber> robberList = m_iUiLogic.CurEscortRobber; //获取劫镖者

            // A null list leaves the rows from any earlier fill in place and skips the
            // repositioning.
            if (robberList == null)
            {
                return;
            }
            items.Resize(robberList.Count);
            for (int i = 0; i < robberList.Count; i++)
            {
                items[i].SetInfo(robberList[i]);
            }

            if (null != m_rolesTable)
            {
                m_rolesTable.Reposition();
            }

            if (null != m_rolesScrollView)
            {
                // Moves the scroll view back to its start after the contents change size.
                m_rolesScrollView.ResetPosition();
            }
        }

        private void SetAward()
        {

            // Releasing first keeps repeated ShowFinished calls from stacking duplicate reward
            // panels.
            ReleaseAwardItemList();

            if (null == m_ltSmallItemPanel)
            {
                m_ltSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }

            // If either widget is missing, no rewards are built, and the list stays empty after
            // the release above.
            if (m_uiTable != null && m_uiScrollView != null)
            {
                List<ItemNeed> itemList = m_iUiLogic.GetAwardList(); //获取奖励表
                if (itemList == null)
                {
                    return;
                }
                for (int i = 0; i < itemList.Count; i++)
                {                    
                    var item = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTable.transform);
                    // A panel that fails to load only drops that one reward; the loop goes on.
                    if (null == item) { continue; }

                    var smallItemPanel = item.GetComponent<UiCommonSmallItemPanel>();
                    if (null == smallItemPanel)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab" + "Can't Find <UiCommonSmallItemPanel> Script");
                        base.UiLogic.RemovePanel(item);
                        // A prefab without the script removes its panel and stops the loop. The
                        // rewards after it are not built, and the table is not repositioned.
                        return;
                    }
                    smallItemPanel.gameObject.SetActive(true);
                    // The panel is initialised before its UiLogic and data are set. Its click
                    // event needs both the module and the logic.
                    smallItemPanel.Init();
                    smallItemPanel.UiLogic = base.UiLogic;
                    smallItemPanel.SetData(itemList[i].aItemData, itemList[i].nNumber);

                    smallItemPanel.AddClickEvent(m_iUiLogic.MoudlePlay, base.UiLogic);
                    // A panel is tracked only after full setup, so the next release removes
                    // exactly the panels that were shown.
                    this.m_ltSmallItemPanel.Add(smallItemPanel);
                }


                // One layout pass and one scroll reset after all rewards are added.
                m_uiTable.Reposition();
                m_uiScrollView.ResetPosition();
            }

        }

        private void ReleaseAwardItemList() 
        {
            ToolsForUI.ClearPanelList(ref m_ltSmallItemPanel, UiLogic);
        }

        private void OnClickRobber(EscortRobber info)
        {

        }

        private void OnClickClose(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.Close();
            }

        }

        public override void Release()
        {
            // The reward panels go first, then the robber rows. Nulling items makes a repeated
            // Release skip the table.
            ReleaseAwardItemList();
            if (this.items != null)
            {
                this.items.Clear();
                this.items = null;
            }
            base.Release();
        }
        #endregion
    }
}
