/*
 * Shows a ranking list and the player's own rank row, both read from the current treasure-rank
 * info held by the game's LostArk logic. Show attaches the cell factory to the list control,
 * subscribes to the rank update event, fills the own-rank row and sets the list's cell count. The
 * list control then calls OnSetUpObj once per visible index to build or reuse a row. Each rank
 * update event runs the same two refresh steps again, and Hide detaches the event and the factory
 * before releasing the list's cells.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using message;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiMainWndLeftRaidersLostArkDesigner : UiMainWndLeftSubPanel
    {
        [SerializeField, Header("排名数量")]
        private int m_nCount = 5;
        [SerializeField, Header("ListControl挂点")]
        private RENLABEXListControl m_ListControl;
        [SerializeField, Header("Scroll View")]
        private UIScrollView m_uiScrollView;
        [SerializeField, Header("自己的排名挂点")]
        private UiMainWndLeftRaidersLostArkItemPanel m_mySelfRank;
        private List<UiMainWndLeftRaidersLostArkItemPanel> m_ltRaidersLostArkItemPanel;
        private int myBattleCamp;

        /// <summary>
        /// Reads through to the logic on every access, so each row and refresh sees the latest rank
        /// data rather than a copy held by this panel.
        /// </summary>
        private CLogicRaidersLostArk.CTreasureRankInfo curRankInfo =>
            CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.CurTreasureRankInfo;

        public override void Hide()
        {
            // Unsubscribing first stops a rank update from refreshing the list while its cells are
            // being released below.
            CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.EventRankTreasureUpdate -= new Action(this.UpdataAllData);
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = null;
                this.m_ListControl.Release(this.m_logic);
            }
            base.Hide();
        }

        public override void Release()
        {
            // Release runs Hide first, so the event and the list cells are released before the
            // own-rank row and base state are torn down.
            this.Hide();
            if (this.m_mySelfRank != null)
            {
                this.m_mySelfRank.Release();
            }
            this.myBattleCamp = 0;
            base.Release();
        }

        private GameObject OnSetUpObj(int idx)
        {
            GameObject go = null;
            // Cells handed back to the list control's queue are reused before a new prefab
            // instance is loaded under the list's transform.
            if (this.m_ListControl.CellQueue.Count > 0)
            {
                go = this.m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                go = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/mainLeftListwindow_Treasure_model.prefab", this.m_ListControl.transform);
            }
            if (go == null)
            {
                return null;
            }
            UiMainWndLeftRaidersLostArkItemPanel component = go.GetComponent<UiMainWndLeftRaidersLostArkItemPanel>();
            if (component == null)
            {
                // A loaded object without the row component is removed rather than returned, and
                // null tells the list control no cell was made.
                base.UiLogic.RemovePanel(go);
                return null;
            }
            RaidersLostArkRank mySelfRaidersLostArkRank = this.curRankInfo.MySelfRaidersLostArkRank;
            // State 0 marks an entry with no camp, 1 an entry in the player's own camp and 2 any
            // other camp; with the player in camp 3, an entry in camp 3 gets 1, camp 5 gets 2 and
            // camp 0 gets 0.
            int state = 0;
            if (this.curRankInfo.LtRaidersLostArkRanks[idx].battleCamp == 0)
            {
                state = 0;
            }
            else if ((mySelfRaidersLostArkRank != null) && (mySelfRaidersLostArkRank.battleCamp == this.curRankInfo.LtRaidersLostArkRanks[idx].battleCamp))
            {
                state = 1;
            }
            else
            {
                state = 2;
            }
            component.UiLogic = base.UiLogic;
            component.Init();
            component.SetData(this.curRankInfo.LtRaidersLostArkRanks[idx], state);
            return go;
        }

        public override void Show()
        {
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.OnSetUpObj);
                this.m_ListControl.m_uiScrollView = this.m_uiScrollView;
            }
            // Removing before adding keeps a single subscription when Show runs again without a
            // Hide in between.
            CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.EventRankTreasureUpdate -= new Action(this.UpdataAllData);
            CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.EventRankTreasureUpdate += new Action(this.UpdataAllData);
            this.ShowMySelfRank();
            this.RefreshRankList(true);
            base.Show();
        }

        private void RefreshRankList(bool IsRefreshScrollView)
        {
            if ((this.m_ListControl != null) && (this.curRankInfo.LtRaidersLostArkRanks != null))
            {
                // A null rank list leaves the cell count untouched, so rows already built stay on
                // screen.
                this.m_ListControl.RefreshCellCount(this.curRankInfo.LtRaidersLostArkRanks.Count, IsRefreshScrollView, true);
            }
        }

        private void ShowMySelfRank()
        {
            if (this.m_mySelfRank != null)
            {
                RaidersLostArkRank mySelfRaidersLostArkRank = this.curRankInfo.MySelfRaidersLostArkRank;
                int state = 0;
                // The own row uses only states 0 and 1, since the player is always in their own
                // camp.
                if ((mySelfRaidersLostArkRank == null) || (mySelfRaidersLostArkRank.battleCamp == 0))
                {
                    state = 0;
                }
                else
                {
                    state = 1;
                }
                // With no own-rank entry the row is not updated and keeps whatever it last showed.
                if (mySelfRaidersLostArkRank != null)
                {
                    this.myBattleCamp = mySelfRaidersLostArkRank.battleCamp;
                    this.m_mySelfRank.UiLogic = base.UiLogic;
                    this.m_mySelfRank.Init();
                    this.m_mySelfRank.SetData(mySelfRaidersLostArkRank, state);
                }
            }
        }

        private void UpdataAllData()
        {
            List<RaidersLostArkRank> ltRaidersLostArkRanks = this.curRankInfo.LtRaidersLostArkRanks;
            int num = (ltRaidersLostArkRanks != null) ? ltRaidersLostArkRanks.Count : 0;
            // The scroll-view refresh flag is set only when the list fits in m_nCount rows; with
            // the default 5, four entries pass true and eight pass false, while Show always passes
            // true.
            bool IsRefreshScrollView = num <= this.m_nCount;
            this.ShowMySelfRank();
            this.RefreshRankList(IsRefreshScrollView);
        }
    }
}
