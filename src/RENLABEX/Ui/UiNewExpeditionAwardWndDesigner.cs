/*
 * Drives a two-tab reward window that fills one recycled list from either the logic's season
 * reward list or its rank reward list. Init casts UiLogic to the reward logic, subscribes to its
 * reward-state event and wires the toggles and the list callbacks; Release undoes these and puts
 * the tab back to season. ShowFinished and each tab switch call SetUp, which sets both toggles and
 * the texts for the current tab and sizes the list to that tab's reward count; the list control
 * then calls OnSetUpObj per cell and OnSetUpObjCallBack after placing it. m_SeasonOrWeek is the
 * only input GetCurShowRewards uses, so a tab change must be stored before SetUp runs.
 */
using UnityEngine;
using RENLABEX;
using System.Collections.Generic;
using RENLABEX.Game;

//赛季奖励&历史排行榜奖励
namespace RENLABEX.Ui
{
    public class UiNewExpeditionAwardWndDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("赛季奖励")]
        UIToggle m_uiSeasonToggle;
        [SerializeField][Tooltip("排行奖励")]
        UIToggle m_uiRankToggle;
        [SerializeField][Tooltip("ListControl")]
        private RENLABEXListControl m_ListControl = null;
        [SerializeField][Tooltip("排行Tile")]
        UILabel m_uiTitle;
        [SerializeField][Tooltip("描述Des")]
        UILabel m_uiDes;
        [SerializeField][Tooltip("赛季胜点/我的排名")]
        UILabel m_uiSeasonScore;

        /// <summary>
        /// Cast once in Init from UiLogic; every handler reads the reward lists and the rank
        /// through it, so it is only valid between Init and Release.
        /// </summary>
        UiNewExpeditionRewardWndLogic m_Logic;

        /// <summary>
        /// Selected tab: eSeason picks ltSeasonRewards and any other value picks ltRankRewards (the
        /// rank tab stores eWeek); Release resets it so a reopened window starts on the season tab.
        /// </summary>
        SeasonOrWeek m_SeasonOrWeek = SeasonOrWeek.eSeason;

        public override void Init()
        {
            base.Init();
            m_Logic = (UiNewExpeditionRewardWndLogic)UiLogic;
            m_Logic.EventRewardStateRefresh += OnRewardStateRefresh;
            ToolsForUI.AddClickEvent(m_uiSeasonToggle, OnClickSeasonToogle);
            ToolsForUI.AddClickEvent(m_uiRankToggle, OnClickRankToogle);
            if (m_ListControl != null)
            {
                // The list control calls these to build and finish each cell, so they must be in
                // place before ShowFinished triggers the first RefreshCellCount.
                m_ListControl.EventSetupObj = OnSetUpObj;
                m_ListControl.EventSetupObjCallback = OnSetUpObjCallBack;
            }
        }

        public override void Release()
        {
            // Unsubscribing while m_Logic is still set keeps the logic from calling back into a
            // released window; Release therefore has to follow Init.
            m_Logic.EventRewardStateRefresh -= OnRewardStateRefresh;
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.EventSetupObjCallback = null;
                // Cells are released through the same UiLogic that created them in OnSetUpObj.
                m_ListControl.Release(UiLogic);
            }
            m_SeasonOrWeek = SeasonOrWeek.eSeason;
            m_Logic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Runs on each ShowFinished, so texts and list are rebuilt from the logic's current
            // data every time the window finishes showing.
            SetUp();
        }

        void SetUp()
        {
            var bIsSeason = m_SeasonOrWeek == SeasonOrWeek.eSeason;
            // Both toggles are set explicitly so exactly one is on, whichever tab the state says.
            if (m_uiRankToggle != null) m_uiRankToggle.Set(!bIsSeason);
            if (m_uiSeasonToggle != null) m_uiSeasonToggle.Set(bIsSeason);
            if (m_uiTitle != null) m_uiTitle.text = CTools.GetTextByStrID(bIsSeason ? 90200251 : 90200252);
            if (m_uiDes != null) m_uiDes.text = CTools.GetTextByStrID(bIsSeason ? 90200255 : 90200256);
            // A rank of 0 or below passes a fallback text in place of the number, e.g. nRank 3
            // passes "3" and nRank 0 passes the fallback string.
            if (m_uiSeasonScore != null) m_uiSeasonScore.text = CTools.GetTextByStrID(90200254, m_Logic.nRank > 0 ? m_Logic.nRank.ToString() : CTools.GetTextByStrID(90095071));
            // A null reward list gives zero cells instead of an exception; only the count is
            // passed, and cells fetch their data later by index.
            if (m_ListControl != null) m_ListControl.RefreshCellCount(GetCurShowRewards() != null ? GetCurShowRewards().Count : 0, true, true);
        }

        /// <summary>
        /// Takes a queued cell if one is free, otherwise loads a new one from the prefab under the
        /// list's transform; nIndex must lie within the current tab's list, since it indexes
        /// GetCurShowRewards directly.
        /// </summary>
        GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRewardWindow_Model.prefab", m_ListControl.transform);
            }

            if (obj == null) return null;

            UiNewExpeditionAwardListPanel cs = obj.GetComponent<UiNewExpeditionAwardListPanel>();
            // An object lacking the panel component is removed and null returned, so the list gets
            // no cell for this index.
            if (cs == null)
            {
                UiLogic.RemovePanel(obj);
                return null;
            }
            // Logic and Init are applied on every setup, reused cells included, before SetData
            // fills the cell from the reward at nIndex.
            cs.UiLogic = UiLogic;
            cs.Init();

            cs.SetData(GetCurShowRewards()[nIndex]);

            return obj;
        }

        void OnSetUpObjCallBack(GameObject go)
        {
            var cs = go.GetComponent<UiNewExpeditionAwardListPanel>();
            if (cs != null) cs.Reposition();
        }

        List<NewExpeditionRewardInfo> GetCurShowRewards()
        {
            return m_SeasonOrWeek == SeasonOrWeek.eSeason ? m_Logic.ltSeasonRewards : m_Logic.ltRankRewards;
        }

        /// <summary>
        /// Refreshes the button of only the first in-use cell whose nRewardId matches, then
        /// refreshes the whole list with false passed.
        /// </summary>
        void OnRewardStateRefresh(int nRewardId)
        {
            if (m_ListControl != null)
            {
                UiNewExpeditionAwardListPanel cs = null;
                for (int i = 0; i < m_ListControl.LtUsed.Count; i++)
                {
                    if (m_ListControl.LtUsed[i] != null)
                    {
                        cs = m_ListControl.LtUsed[i].GetComponent<UiNewExpeditionAwardListPanel>();
                        if (cs != null && cs.nRewardId == nRewardId)
                        {
                            cs.RefreshBtnState();
                            break;
                        }
                    }
                }
            }

            m_ListControl.Refresh(false);
        }

        /// <summary>
        /// Clicking the tab that is already active does nothing; otherwise the state flips and
        /// SetUp rebuilds texts and list from the other reward list.
        /// </summary>
        void OnClickRankToogle(GameObject go)
        {
            if (m_SeasonOrWeek == SeasonOrWeek.eWeek)
            {
                return;
            }
            m_SeasonOrWeek = SeasonOrWeek.eWeek;
            SetUp();
        }

        void OnClickSeasonToogle(GameObject go)
        {
            if (m_SeasonOrWeek == SeasonOrWeek.eSeason)
            {
                return;
            }
            m_SeasonOrWeek = SeasonOrWeek.eSeason;
            SetUp();
        }
    }
}
