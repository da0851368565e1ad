/*
 * Shows the consume-ranking page of the celebration window. It displays the player's own rank and
 * the activity description. It feeds reward tiers from RewardList into a recycling list control
 * whose cells are UiCelebrationConsumeRankRewardItemPanel rows built by OnSetupCell. The rank
 * button asks the logic to open the full ranking. On Release, each cell is handed to
 * OnReleasePanel through the list control.
 */
using RENLABEX.Game;
using LiteCommon;
using System;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>
    ///  庆典界面消耗排行
    /// </summary>
    public class UiCelebrationConsumeRankPanel : UiCelebrationSubPanelBase
    {

        #region serializefiled
 
        [SerializeField, Header("活动时间")]
        private UILabel m_uiActivityTimeL;



        [SerializeField, Header("玩家自己的排名")]
        private UILabel m_uiSelfRankL;

        [SerializeField, Header("查看排行按钮")]
        private GameObject m_uiBtnOpenRank;

        
        [SerializeField, Header("描述label")]
        private UILabel m_uiDesL;
        
        [SerializeField, Header("排行奖励scrollview")]
        private UIScrollView m_uiRankRewardScrollView;
        
        [SerializeField, Header("排行奖励无限列表挂点")]
        private RENLABEXListControl m_uiRankRewardViewTable;
        #endregion 



        #region Data Members
        CLogicOperateActivity.CCelebrationConsumeRankInfo theCurInfo;

        #endregion




        #region Logic Functions
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }

            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationConsumeRankInfo;
            if (theCurInfo == null)
            {
                BLog.E("庆典消耗排行数据为空!!!");
                return;
            }
          
            if (m_uiSelfRankL != null)
            {
                // No self entry, or a sort of 0, is treated as unranked: the format text 90174980
                // is filled with the text 90174981 instead of a number.
                if (theCurInfo.SelfCeleRankRoleInfo == null || theCurInfo.SelfCeleRankRoleInfo.sort == 0)
                {

                    if (m_uiSelfRankL != null)
                    {
                        m_uiSelfRankL.text = CTools.GetTextByStrID(90174980, CTools.GetTextByStrID(90174981));
                    }

                }
                else
                {
                    if (m_uiSelfRankL != null)
                    {
                        // Otherwise the same format text is filled with the player's sort value.
                        m_uiSelfRankL.text = CTools.GetTextByStrID(90174980, theCurInfo.SelfCeleRankRoleInfo.sort);
                    }
                }
            }

            if(m_uiDesL != null)
            {
                m_uiDesL.text = theCurInfo.ActivityDes;
            }

            if (m_uiRankRewardViewTable != null)
            {
                // The cell builder is assigned before RefreshCellCount so each of the RewardList
                // tiers gets a built cell.
                m_uiRankRewardViewTable.EventSetupObj = OnSetupCell;
                m_uiRankRewardViewTable.RefreshCellCount(theCurInfo.RewardList.Count, true);
            }
            if (m_uiRankRewardScrollView != null)
            {
                m_uiRankRewardScrollView.ResetPosition();
            }

            ToolsForUI.AddClickEvent(m_uiBtnOpenRank, OnOpenRankBtnClick);
        }

        private void OnReleasePanel(GameObject aObj)
        {
            // Looks up the base panel type, so any NGUIPanelBase on the cell is released before
            // the logic removes the object.
            NGUIPanelBase aPanel = aObj.GetComponent<NGUIPanelBase>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_aUiLogic.RemovePanel(aObj);
        }

        GameObject OnSetupCell(int nIndex)
        {
            GameObject NewObj = null;
            if (m_uiRankRewardViewTable != null && m_uiRankRewardViewTable.CellQueue.Count > 0)
            {
                // A queued cell is reused first, and a new prefab instance is created only when
                // none is available.
                NewObj = m_uiRankRewardViewTable.CellQueue.Dequeue();
            }
            if (NewObj == null)
            {
                NewObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_RankingPageModel.prefab", m_uiRankRewardViewTable.transform);
            }

            if (NewObj != null)
            {
                UiCelebrationConsumeRankRewardItemPanel consumeRankingRewardItemPanel = NewObj.GetComponent<UiCelebrationConsumeRankRewardItemPanel>();
                consumeRankingRewardItemPanel.UiLogic = m_aUiLogic;
                // Each row receives the shared RankDes format string, which it fills with its rank
                // or rank range.
                consumeRankingRewardItemPanel.SetUp(theCurInfo.RewardList[nIndex], theCurInfo.RankDes);

            }
            return NewObj;

        }


        private void OnOpenRankBtnClick(GameObject go)
        {
            m_aUiLogic.OpenCelebrationRank();
        }

        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                if (m_uiRankRewardViewTable != null)
                {
                    // The list control is given OnReleasePanel so each cell is released and
                    // removed through the logic.
                    m_uiRankRewardViewTable.Release(OnReleasePanel);
                }
            }
            base.Release();
        }





        #endregion

    }
}
