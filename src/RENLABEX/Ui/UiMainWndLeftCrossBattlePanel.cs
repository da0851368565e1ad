/*
 * A main-window side panel for the cross-server battle. It shows a scrollable player rank list,
 * the player's own rank row, who holds the first-knife hit, and the remaining reward count, all
 * read from LogicCrossBattle's CrossBattleInfo. Show installs the list factory, subscribes to the
 * three refresh events, initialises the own-rank row, fills every part and starts a two-second
 * loop. The loop clears rank and first-knife data whenever the player is not near the boss. Hide
 * undoes the timer, subscriptions, own row and list, and Release simply calls Hide. Clicking the
 * first-knife label targets the holder if they are within selection distance.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiMainWndLeftCrossBattlePanel : UiMainWndLeftSubPanel
    {
        [SerializeField]
        [Header("滚动列表")]
        private UIScrollView m_aScrollView;
        [Header("ListControl挂点")]
        [SerializeField]
        public RENLABEXListControl m_ListControl;
        [Header("个人信息")]
        [SerializeField]
        public UiSimpleRankListItem m_uiMyRankInfo;
        [Header("第一刀点击collider")]
        [SerializeField]
        private GameObject m_objFKnife;
        [Header("第一刀文字")]
        [SerializeField]
        private UILabel m_lableFKnife;
        [Header("第一刀图标")]
        [SerializeField]
        private GameObject m_objFKnifeIcon;
        [SerializeField]
        [Header("本层剩余奖励次数")]
        private UILabel m_lableLeftRewardNum;
        [Header("排行榜条数")]
        [SerializeField]
        private int m_nCount = 5;

        public override void Hide()
        {
            TimeCallBack.StopAllSelf(this);
            // Removing a handler that is not subscribed is harmless, so Hide can run again from
            // Release.
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRankRefresh -= new Action(this.OnRankRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventFirstKnifeRefresh -= new Action(this.OnFirstKnifeRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRewardLeftNumRefresh -= new Action(this.RefreshRewardNum);
            if (this.m_uiMyRankInfo != null)
            {
                this.m_uiMyRankInfo.Release();
            }
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = null;
                // The factory is detached before the list control hands its cells back to the
                // logic.
                this.m_ListControl.Release(base.UiLogic);
            }
            base.Hide();
        }

        public override void Release()
        {
            this.Hide();
            base.Release();
        }

        public override void Show()
        {
            base.Show();
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.OnSetUpObj);
                this.m_ListControl.m_uiScrollView = this.m_aScrollView;
            }
            // Each handler is removed and then added, so showing the panel repeatedly keeps
            // exactly one subscription per event.
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRankRefresh -= new Action(this.OnRankRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRankRefresh += new Action(this.OnRankRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventFirstKnifeRefresh -= new Action(this.OnFirstKnifeRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventFirstKnifeRefresh += new Action(this.OnFirstKnifeRefresh);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRewardLeftNumRefresh -= new Action(this.RefreshRewardNum);
            this.m_logic.MoudlePlay.LogicCrossBattle.EventRewardLeftNumRefresh += new Action(this.RefreshRewardNum);
            if (this.m_uiMyRankInfo != null)
            {
                this.m_uiMyRankInfo.UiLogic = base.UiLogic;
                this.m_uiMyRankInfo.Init();
            }
            ToolsForUI.AddClickEvent(this.m_objFKnife, new UIEventListener.VoidDelegate(this.OnClickFKnife));
            // The first fill always refreshes the scroll view; later rank events decide through
            // OnRankRefresh.
            this.RefreshRankList(true);
            this.OnFirstKnifeRefresh();
            this.RefreshRewardNum();
            // The check runs once right away and then every 2 seconds. StopAllSelf before starting
            // keeps a repeated Show from stacking loops.
            this.CheckIfClearData(this);
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 2f, new TimeCallBack.DelegateNormalCallBack(this.CheckIfClearData), TimeCallBack.E_Style.Loop);
        }

        private void CheckIfClearData(object iTarget)
        {
            if (!this.m_logic.MoudlePlay.LogicCrossBattle.CheckIfNearByBoss())
            {
                this.m_logic.MoudlePlay.LogicCrossBattle.ClearRankAndFKnifeData();
            }
        }

        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject target = null;
            if (this.m_ListControl.CellQueue.Count > 0)
            {
                target = this.m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                target = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_ServiceBattleList_listModel.prefab", this.m_ListControl.transform);
            }
            if (target == null)
            {
                return null;
            }
            UiSimpleRankListItem component = target.GetComponent<UiSimpleRankListItem>();
            if (component == null)
            {
                base.UiLogic.RemovePanel(target);
                return null;
            }
            component.UiLogic = base.UiLogic;
            component.Init();
            // nIndex indexes LtPlayerRanks directly. string.Empty means a rank entry that is null
            // or has Id 0 shows an empty tip.
            component.SetData(this.CrossBattleInfo.LtPlayerRanks[nIndex], string.Empty);
            return target;
        }

        private void OnClickFKnife(GameObject go)
        {
            // Nothing happens when there is no holder, meaning a null entry or RoleId 0, or when
            // the holder is the player.
            if ((this.CrossBattleInfo.FirstKnife != null) && (this.CrossBattleInfo.FirstKnife.RoleId != 0))
            {
                // flag marks a holder from the player's own union, and flag2 marks the player
                // themselves.
                bool flag = (this.m_logic.MoudlePlay.LogicUnion.playerUnionInfo != null) && (this.m_logic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId == this.CrossBattleInfo.FirstKnife.UnionId);
                bool flag2 = this.CrossBattleInfo.FirstKnife.RoleId == this.m_logic.MoudlePlay.RoleInfo.RoleId;
                if (!flag2)
                {
                    if (flag)
                    {
                        // A holder in the same union is not targeted; a notice is shown instead.
                        this.m_logic.MoudlePlay.ShowNotice(90173250, 0);
                    }
                    else if (this.m_logic.MoudlePlay.World != null)
                    {
                        CSprite sprite = this.m_logic.MoudlePlay.World.GetSprite(this.CrossBattleInfo.FirstKnife.RoleId);
                        bool flag3 = false;
                        if ((sprite != null) && (this.m_logic.MoudlePlay.World.Self != null))
                        {
                            // The holder must be a visible sprite within select_distance of the
                            // player. With select_distance 10, a distance of 8 targets them, while
                            // 12, or a holder not found in World, shows the notice.
                            float num = Vector3.Distance(sprite.Position, this.m_logic.MoudlePlay.World.Self.Position);
                            if (num <= GameConfigData.Get().select_distance)
                            {
                                flag3 = true;
                            }
                        }
                        if (flag3)
                        {
                            // AimBlock is set before Aim, so the target is set with the block
                            // already on.
                            this.m_logic.MoudlePlay.InteractionAimLogic.AimBlock = true;
                            this.m_logic.MoudlePlay.InteractionAimLogic.Aim = sprite;
                        }
                        else
                        {
                            this.m_logic.MoudlePlay.ShowNotice(90173251, 0);
                        }
                    }
                }
            }
        }

        private void OnFirstKnifeRefresh()
        {
            if (this.m_lableFKnife != null)
            {
                bool flag = ((this.CrossBattleInfo.FirstKnife != null) && (this.CrossBattleInfo.FirstKnife.RoleId != 0)) ? true : false;
                CommonDesigner.SetObjectVisable(this.m_objFKnifeIcon, flag);
                if (flag)
                {
                    string strID = string.Empty;
                    // A holder with a union gets text with both the role and union names. Without
                    // one, only the role name is used.
                    if (this.CrossBattleInfo.FirstKnife.UnionId != 0)
                    {
                        strID = CTools.GetTextByStrID(90173246, new object[] { this.CrossBattleInfo.FirstKnife.RoleName, this.CrossBattleInfo.FirstKnife.UnionName });
                    }
                    else
                    {
                        strID = CTools.GetTextByStrID(90173422, new object[] { this.CrossBattleInfo.FirstKnife.RoleName });
                    }
                    this.m_lableFKnife.text = strID;
                }
                else
                {
                    // With no holder the icon is hidden and a placeholder text is shown.
                    this.m_lableFKnife.text = CTools.GetTextByStrID(90173364, new object[0]);
                }
            }
        }

        private void OnRankRefresh()
        {
            List<CSimpleRankInfo> ltPlayerRanks = this.CrossBattleInfo.LtPlayerRanks;
            int count = (ltPlayerRanks != null) ? ltPlayerRanks.Count : 0;
            // Example: with m_nCount 5, a list of 4 ranks passes true and a list of 8 passes
            // false.
            bool isRefeshScrollView = count <= this.m_nCount;
            this.RefreshRankList(isRefeshScrollView);
        }

        private void RefreshRankList(bool IsRefeshScrollView)
        {
            List<CSimpleRankInfo> ltPlayerRanks = this.CrossBattleInfo.LtPlayerRanks;
            int count = (ltPlayerRanks != null) ? ltPlayerRanks.Count : 0;
            if (this.m_ListControl != null)
            {
                this.m_ListControl.RefreshCellCount(count, IsRefeshScrollView, true);
            }
            if (this.m_uiMyRankInfo != null)
            {
                // SelfPlayerRank may be null or have Id 0. The row then shows the given tip text
                // in place of rank data.
                CSimpleRankInfo selfPlayerRank = this.CrossBattleInfo.SelfPlayerRank;
                this.m_uiMyRankInfo.SetData(selfPlayerRank, CTools.GetTextByStrID(90173248, new object[0]));
            }
        }

        private void RefreshRewardNum()
        {
            if (this.m_lableLeftRewardNum != null)
            {
                this.m_lableLeftRewardNum.text = CTools.GetTextByStrID(90173141, new object[] { this.CrossBattleInfo.RewardLeftNum });
            }
        }

        /// <summary>
        /// Reads through the CGameMaster singleton on every access, so each use sees the current
        /// battle info object.
        /// </summary>
        public CCrossBattleInfo CrossBattleInfo
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay.LogicCrossBattle.CrossBattleInfo;
            }
        }
    }
}
