/*
 * Drives a left-side panel that lists ranking rows, reading all its data from
 * LogicFieldBoss.CallScrollInfo at the moment of use. Show subscribes UpdateAllData to
 * EventCallBossUpdate and wires the list control to build cells through OnSetUpObj. It then fills
 * the list, the self row and the two count labels. Hide undoes the subscription and releases the
 * self row and the list. Each cell comes from the control's queue or a newly loaded prefab, and is
 * filled by UiMainWndLeftCallScrollListModelPanel.SetData with the entry at its index.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMainWndLeftCallScrollPanel : UiMainWndLeftSubPanel
    {
        [SerializeField]
        [Header("人物Scroll")]
        private UIScrollView m_uiModelScroll;
        [SerializeField]
        [Header("召唤者")]
        UILabel m_labCallMaster;
        [SerializeField]
        [Header("ListControl挂点")]
        RENLABEXListControl m_ListControl;
        /// <summary>
        /// This is the threshold used by UpdateAllData: when the list has this many entries or
        /// fewer, true is passed as the scroll view refresh flag.
        /// </summary>
        [SerializeField]
        [Header("排名数量")]
        int m_nCount = 5;
        [SerializeField]
        [Header("我自己排名挂点")]
        UiMainWndLeftCallScrollListModelPanel m_SelfRankPanel;
        [SerializeField]
        [Header("次数奖励")]
        UILabel m_RewardLabel;
        private List<UiMainWndLeftCallScrollListModelPanel> m_ltScrollModelPanel;

        /// <summary>
        /// The property is read through on every access rather than cached, so each refresh sees
        /// whatever the logic module holds at that moment.
        /// </summary>
        private CLogicFieldBoss.CallScrollAllInfo CallScrollAllInfo
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay.LogicFieldBoss.CallScrollInfo;
            }
        }

        public override void Show()
        {
            // This pairs with the unsubscribe in Hide; calling Show twice without a Hide between
            // would add the handler twice.
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventCallBossUpdate += UpdateAllData;
            if (m_ListControl != null)
            {
                // These are assigned before RefreshRankList so the setup callback and scroll view
                // are in place when the cell count is refreshed.
                m_ListControl.EventSetupObj = OnSetUpObj;
                m_ListControl.m_uiScrollView = this.m_uiModelScroll;
            }
            RefreshRankList(true);
            SetCallAndRewardCountData();
            base.Show();
        }

        public override void Hide()
        {
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventCallBossUpdate -= UpdateAllData;
            if (m_SelfRankPanel != null)
            {
                m_SelfRankPanel.Release();
            }
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            base.Hide();
        }

        /// <summary>
        /// For example, with m_nCount at 5, 3 entries give true and 8 entries give false, while a
        /// null list counts as 0 and gives true. Only the rank list and the self row are redrawn
        /// here, so the reward and summoner labels keep the values set in Show.
        /// </summary>
        void UpdateAllData()
        {
            List<CLogicFieldBoss.CallScrollModelInfo> ltCallScrollModelInfos = CallScrollAllInfo.Lt_CallScrollModelInfo;
            int nUpdateCount = ltCallScrollModelInfos != null ? ltCallScrollModelInfos.Count : 0;
            bool isRefresh = nUpdateCount <= m_nCount;
            RefreshRankList(isRefresh);
        }
        void SetSelfRankData()
        {
            if (CallScrollAllInfo.CallScrollSelfModel != null && m_SelfRankPanel != null)
            {
                m_SelfRankPanel.UiLogic = this.UiLogic;
                // Init and SetData run again on every refresh, and when CallScrollSelfModel is
                // null the self row keeps its previous contents.
                m_SelfRankPanel.Init();
                m_SelfRankPanel.SetData(CallScrollAllInfo.CallScrollSelfModel);
            }
        }
        void SetCallAndRewardCountData()
        {
            if (m_RewardLabel != null)
            {
                m_RewardLabel.text = CTools.GetTextByStrID(90176515, CallScrollAllInfo.LeftRewardCount);
            }
            if (m_labCallMaster != null)
            {
                m_labCallMaster.text = CTools.GetTextByStrID(90176586, CallScrollAllInfo.CallMaster);
            }
        }


        void RefreshRankList(bool IsRefeshScrollView)
        {
            // With a null list the cell count is left unchanged, but the self row is still
            // refreshed below.
            if (m_ListControl != null && CallScrollAllInfo.Lt_CallScrollModelInfo != null)
            {
                m_ListControl.RefreshCellCount(CallScrollAllInfo.Lt_CallScrollModelInfo.Count, IsRefeshScrollView, true);
            }
            SetSelfRankData();
        }

        GameObject OnSetUpObj(int idx)
        {
            GameObject obj = null;
            // Cells waiting in CellQueue are reused before a new prefab instance is loaded under
            // the list control's transform.
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/mainLeftListwindow_CallBossList_listModel.prefab", m_ListControl.transform);
            }
            if (null == obj)
                return null;

            UiMainWndLeftCallScrollListModelPanel comp = obj.GetComponent<UiMainWndLeftCallScrollListModelPanel>();
            // An object without the row component is removed through UiLogic so it does not stay
            // under the list, and null is returned for that index.
            if (null == comp)
            {
                UiLogic.RemovePanel(obj);
                return null;
            }
            comp.UiLogic = this.UiLogic;
            comp.Init();
            // Here idx indexes Lt_CallScrollModelInfo directly, so it must stay below the count
            // last passed to RefreshCellCount.
            comp.SetData(CallScrollAllInfo.Lt_CallScrollModelInfo[idx]);
            return obj;
        }
    }
}
