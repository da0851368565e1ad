/*
 * Shows one reward row: a title, a table of small item cells built from the reward's item list,
 * and one of three state markers. SetData fills the row but leaves the table hidden; the table
 * appears only when Reposition runs, which the list does after placing the row. RefreshBtnState
 * can be called again later to update the markers without rebuilding the items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSoloWarAwardListPanel:NGUIPanelBase
    {
        [SerializeField][Tooltip("左边Title")]
        private UILabel m_lab_Title;
        [SerializeField][Tooltip("奖励物品挂点")]
        private UITable m_Tab_Award;
        [Tooltip("不可领取")]
        [SerializeField]
        private GameObject m_Obj_NoGet;
        [Tooltip("领取按钮")]
        [SerializeField]
        private GameObject m_Obj_CanGet;
        [Tooltip("已经领取")]
        [SerializeField]
        private GameObject m_Obj_HadGet;
        /// <summary>
        /// Public so the window can find the row belonging to a reward id; set in SetData.
        /// </summary>
        public int nRewardId;

        private SoloWarRewardInfo m_rewardInfo;
        List<UiCommonSmallItemPanel> m_SmallItemPanel;

        private UiSoloWarRewardWndLogic m_uiLogic = null;
        private bool isSeason;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiSoloWarRewardWndLogic;
            ToolsForUI.AddClickEvent(m_Obj_CanGet, OnClickGet);
        }

        public override void Release()
        {
            m_rewardInfo = null;
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, UiLogic);
            base.Release();
        }

        public void SetData(SoloWarRewardInfo info)
        {
            m_rewardInfo = info;
            nRewardId = info.nRewardId;
            isSeason = m_uiLogic.CurType == SoloWarRewardType.Season;
            if (m_rewardInfo!=null)
            {
                if (m_lab_Title!=null)
                {
                    m_lab_Title.text = m_rewardInfo.strTitle;
                }
                // The table stays hidden until Reposition, so the items are not seen before the
                // table has laid them out.
                CommonDesigner.SetObjectVisable(m_Tab_Award,false);
                if (m_Tab_Award != null && m_rewardInfo.ltItems != null)
                {
                    // AddPanelList sizes the item panel list to the item count, with each panel
                    // parented under the table, and the callback fills each cell from the item at
                    // the same index with its id and value.
                    ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_uiLogic, m_rewardInfo.ltItems.Count,"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_Tab_Award.transform, (item, nIndex) =>
                       {
                           item.UiLogic = UiLogic;
                           item.Init();
                           item.SetData(m_rewardInfo.ltItems[nIndex].nID, m_rewardInfo.ltItems[nIndex].nValue);
                           item.AddClickEvent(m_uiLogic.MoudlePlay, m_uiLogic);
                       });
                }
                RefreshBtnState();
            }
        }

        /// <summary>
        /// Visibility is switched on here rather than in SetData, so the table is shown only
        /// together with its layout pass.
        /// </summary>
        public void Reposition()
        {//每个重排下,才能保证顶部对齐
            if (m_Tab_Award!=null)
            {
                CommonDesigner.SetObjectVisable(m_Tab_Award,true);
                m_Tab_Award.Reposition();
            }
        }

        public  void RefreshBtnState()
        {
            if (m_rewardInfo == null)
            {
                return;
            }
            // Exactly one marker is active for each of the three states; any other state hides all
            // three.
            CTools.SetActive(m_Obj_NoGet, m_rewardInfo.eRewardState == SoloWarRewardState.UnAchi);
            CTools.SetActive(m_Obj_CanGet, m_rewardInfo.eRewardState == SoloWarRewardState.UnGeted);
            CTools.SetActive(m_Obj_HadGet, m_rewardInfo.eRewardState == SoloWarRewardState.Geted);
        }

        #region 事件
        private void OnClickGet(GameObject go)
        {
            if (m_uiLogic!=null)
            {
                // Sends the claim request for this row's reward; the markers are not changed here,
                // only later through RefreshBtnState.
                m_uiLogic.SendCGetPVPRewardsMsg2549(m_rewardInfo.nRewardId,0);
            }
        }
        #endregion
    }
}
