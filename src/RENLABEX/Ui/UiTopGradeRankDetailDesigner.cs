/*
 * Drives the full ranking detail window: a virtualized list control shows every cached rank entry
 * and a footer shows the player's own number, time, name and honor icon. Init wires the list
 * control to SetupEquipListObjs with zero cells before RefreshList loads rankInfoList and sets the
 * real count, so cell setup never reads the array before it is assigned. Each cell is a
 * UiTopGradeRankItem that is reused from the control's queue or cloned, then reset and filled for
 * its index.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTopGradeRankDetailDesigner : NGUIDesignerBase
    {
        #region BomberUiDesignerObjEditor
        [SerializeField]
		[Tooltip("排行Table")]
		private UITable rankListTable;
		[SerializeField]
		[Tooltip("排行GCDListControl")]
		private RENLABEXListControl rankListControl;
		[SerializeField]
		[Tooltip("排行列表滚动区域")]
		private UIScrollView rankListScroll;
		[SerializeField]
		[Tooltip("自己的排行位置")]
		private UILabel selfNo;
		[SerializeField]
		[Tooltip("自己的排行头衔")]
		private UISprite selfTitle;
		[SerializeField]
		[Tooltip("自己的排行名臣")]
		private UILabel selfName;
		[SerializeField]
		[Tooltip("自己的排行时间")]
		private UILabel selfTime;
		[SerializeField]
		[Tooltip("自己未上榜的标记")]
		private GameObject selfNotRank;
        #endregion

        private UiTopGradeRankDetailLogic m_logic;

        /// <summary>
        /// Source array for list cells; SetupEquipListObjs indexes it directly, so the cell count
        /// passed to the list control must never exceed its length.
        /// </summary>
        private TopGradeRankInfo[] rankInfoList;

        public override void Init()
        {
            m_logic = UiLogic as UiTopGradeRankDetailLogic;

            if (rankListControl != null)
            {
                rankListControl.enabled = true;
                rankListControl.m_uiScrollView = rankListScroll;
                rankListControl.EventSetupObj = SetupEquipListObjs;
                // Starts at zero cells because rankInfoList is still null here; RefreshList sets
                // the real count afterwards.
                rankListControl.RefreshCellCount(0, true);
                rankListControl.Refresh();
            }

            RefreshList();

            base.Init();
        }

        /// <summary>
        /// Called by the list control for each visible cell index; returns a pooled cell when the
        /// queue has one, otherwise clones the row prefab.
        /// </summary>
        private GameObject SetupEquipListObjs(int nIndex)
        {
            GameObject cloned = null;
            if (rankListControl.CellQueue.Count > 0)
            {
                cloned = rankListControl.CellQueue.Dequeue();
            }
            else
            {
                cloned = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/RankingDetails_listmodel.prefab", rankListControl.transform);
            }

            if (cloned != null)
            {
                UiTopGradeRankItem panel = cloned.GetComponent<UiTopGradeRankItem>();
                if (panel != null && m_logic != null)
                {
                    panel.UiLogic = m_logic;
                    // Release clears the reused row's entry and click handlers, so the
                    // subscription below leaves exactly one handler on it.
                    panel.Release();
                    panel.SetItem(rankInfoList[nIndex]);
                    panel.OnClickEvent += OnClickRankItem;
                    // Lets drags on a row scroll the list instead of being swallowed by the row.
                    panel.SetDragScrollView(rankListScroll);
                }
                return cloned;
            }
            else
            {
                throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRankingWindow_RewardModel.prefabnot found!!!");
            }
        }

        private void OnClickRankItem(TopGradeRankInfo info)
        {
            // Clicking one's own row does nothing; any other row opens the social menu for that
            // account.
            if (info.accId != m_logic.MoudlePlay.RoleInfo.RoleId)
            {
                m_logic.MoudlePlay.SocialLogic.OpenMenuList(info.accId, false);
            }
        }

        private void RefreshList()
        {
            rankInfoList = m_logic.MoudlePlay.TopGradeLogic.GetCachedTopRankList();

            // With no cached list the control keeps its previous count, zero right after Init.
            if (rankInfoList != null && rankListControl != null)
            {
                rankListControl.RefreshCellCount(rankInfoList.Length, true);
                rankListControl.Refresh();
            }

            TopGradeRankInfo myRankInfo = m_logic.MoudlePlay.TopGradeLogic.MyTopRankInfo;
            // A null own entry means the player is not ranked: number and time are blanked and the
            // not-ranked marker is shown.
            if (myRankInfo != null)
            {
                if (selfNo != null)
                {
                    selfNo.text = myRankInfo.rankNo.ToString();
                }
                if (selfTime != null)
                {
                    // time is in seconds; multiplying by 10,000,000 converts to TimeSpan ticks,
                    // e.g. 3725 becomes 1 h 2 min 5 s, shown as hours "1" and minutes "02".
                    TimeSpan span = new TimeSpan(myRankInfo.time * 10000000L);
                    string days;
                    string hours;
                    string minutes;
                    ParseTimeSpanStr(span, out days, out hours, out minutes);
                    selfTime.text = CTools.GetTextByStrID(90098143, days, hours, minutes);
                }
                if (selfNotRank != null)
                {
                    selfNotRank.SetActive(false);
                }
            }
            else
            {
                if (selfNo != null)
                {
                    selfNo.text = string.Empty;
                }
                if (selfTime != null)
                {
                    selfTime.text = string.Empty;
                }
                if (selfNotRank != null)
                {
                    selfNotRank.SetActive(true);
                }
            }

            // Name and honor icon come from the role info and are set whether or not the player is
            // ranked.
            if (selfName != null)
            {
                selfName.text = m_logic.MoudlePlay.RoleInfo.RoleName;
            }
            SetHonorIconByID(selfTitle, m_logic.MoudlePlay.RoleInfo.HonorLevel, m_logic.MoudlePlay.RoleInfo.JobID);
        }

        #region BomberUiMethodEditor
        [BomberUiMethodEditor]
		private void OnClickClose()
		{
		    UiLogic.Close();
		}

		[BomberUiMethodEditor]
		private void OnClickTips()
		{
		}
        #endregion

        /// <summary>
        /// Same formatting as the ranking window: each piece is empty while its leading units are
        /// zero, and smaller units are zero-padded once a larger one is shown, e.g. 2 h 5 min gives
        /// "2" and "05".
        /// </summary>
        private void ParseTimeSpanStr(TimeSpan span, out string days, out string hours, out string minutes)
        {
            days = string.Empty;
            hours = string.Empty;
            minutes = string.Empty;
            if (span.Days > 0)
            {
                days = CTools.GetTextByStrID(90090409, span.Days);
            }
            if (span.Hours > 0 || span.Days > 0)
            {
                hours = CTools.GetTextByStrID(90090410, span.Days > 0 ? span.Hours.ToString().PadLeft(2, '0') : span.Hours.ToString());
            }
            if (span.Minutes > 0 || span.Hours > 0 || span.Days > 0)
            {
                minutes = CTools.GetTextByStrID(90090411, span.Days > 0 || span.Hours > 0 ? span.Minutes.ToString().PadLeft(2, '0') : span.Minutes.ToString());
            }
        }
    }
}
