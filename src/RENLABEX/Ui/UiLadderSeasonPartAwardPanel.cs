/*
 * Shows the ladder season's rank-reward tab: a description built from the season's begin and end
 * times, and a recycled list with one reward cell per entry of the logic's ArrLadderSeasonReward.
 * SetUp hooks the list's cell factory and the logic's award-update event. UpdateShow sizes the
 * list, and the list then calls SetUpObj for each index, which reuses queued cells before loading
 * the prefab. Claim clicks in a cell go back through OnClickGet to the logic, and Release
 * unsubscribes the handler that SetUp added.
 */
using UnityEngine;
using RENLABEX.Data;

namespace  RENLABEX.Ui
{
    /// <summary>
    /// UI段位赛 段位奖励
    /// </summary>
    public class UiLadderSeasonPartAwardPanel : UiLadderSeasonAwardParPanel
    {
        #region 编辑器字段
        [SerializeField]
        [Tooltip("描述")]
        private UILabel m_uiAwardDepict;

        [SerializeField]
        [Tooltip("段位奖励的挂点")]
        private RENLABEXListControl m_uiListControl;
        #endregion

        public override void SetUp(UiLadderSeasonInfoWindowLogic aUiLogic)
        {
            // m_aUiLogic is only read after base.SetUp has run.
            base.SetUp(aUiLogic);

            if (m_uiAwardDepict != null)
            {
                LadderSeasonData ladderSeasonData = m_aUiLogic.GetLadderSeasonData();
                if (ladderSeasonData != null)
                {
                    m_uiAwardDepict.text = CTools.GetTextByStrID(90097693,ladderSeasonData.strBeginSeasonTime,ladderSeasonData.strEndSeasonTime);
                }
            }

            if (m_uiListControl!=null)
            {
                m_uiListControl.EventSetupObj = SetUpObj;
            }

            // Removing before adding keeps a single subscription when SetUp runs more than once,
            // so UpdateAward does not fire twice per event.
            m_aUiLogic.EventUpdateAward -= this.UpdateAward;
            m_aUiLogic.EventUpdateAward += this.UpdateAward;
        }

        /// <summary>
        /// The ids only gate the call: a null or empty array does nothing, otherwise every cell in
        /// LtUsed refreshes its own state whatever ids were sent.
        /// </summary>
        private void UpdateAward(int[] arrLadderLevelIds)
        {
            if (m_uiListControl == null || arrLadderLevelIds == null || arrLadderLevelIds.Length <= 0)
            {
                return;
            }

            UiLadderlevelawardlistPanle panel = null;
            for(int i=0;i<m_uiListControl.LtUsed.Count;i++)
            {
                panel = m_uiListControl.LtUsed[i].GetComponent<UiLadderlevelawardlistPanle>();
                panel.UpdateAwardState();
            }
        }

        /// <summary>
        /// nIndex indexes m_aUiLogic.ArrLadderSeasonReward, so it must stay below the count passed
        /// to RefreshCellCount in UpdateShow.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj = null;

            if (m_uiListControl == null)
            {
                return null;
            }

            if (m_uiListControl.CellQueue.Count > 0)
            {
                obj = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaSeasonInfoWindow/StageAwardlist_Model.prefab", m_uiListControl.transform);
            }

            if(null == obj)
            {
                return null;
            }

            UiLadderlevelawardlistPanle uiLadderSeasonRewardPanel = obj.GetComponent<UiLadderlevelawardlistPanle>();
            if (uiLadderSeasonRewardPanel != null)
            {
                uiLadderSeasonRewardPanel.SetData(m_aUiLogic.ArrLadderSeasonReward[nIndex], OnClickGet);
            }
            return obj;
        }

        private void OnClickGet(int nAward)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.GetAward(nAward);
            }
        }

        public override void UpdateShow()
        {
            if (m_aUiLogic == null || m_aUiLogic.ArrLadderSeasonReward == null || m_uiListControl == null)
            {
                return;
            }

            // The cell count is set before base.UpdateShow runs; with a null reward list neither
            // step happens.
            m_uiListControl.RefreshCellCount(m_aUiLogic.ArrLadderSeasonReward.Count, true, true);

            base.UpdateShow();
        }

        public override void Release()
        {
            m_aUiLogic.EventUpdateAward -= this.UpdateAward;

            base.Release();
        }
    }
}
