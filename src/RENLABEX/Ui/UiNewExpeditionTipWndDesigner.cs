/*
 * Tip window for expedition progress. It shows the reward win count, the player's rank, the
 * current and next reward items, the rank needed for the next reward, and a role picture chosen by
 * career and sex. Init hooks the close button, and SetUi runs once the window has finished
 * showing. The two item panel lists are kept between calls so Release can hand them to
 * ClearPanelList.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiNewExpeditionTipWndDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("关闭按键")]
        public GameObject m_btnClose = null;
        [SerializeField, Tooltip("角色大图")]
        public UITexture m_RoleTex = null;
        [SerializeField, Tooltip("当前胜场")]
        public UILabel m_curWinNumLabel = null;
        [SerializeField, Tooltip("当前排名")]
        public UILabel m_curRankLabel = null;
        [SerializeField, Tooltip("下级奖励排名")]
        public UILabel m_nextRankLabel = null;
        [SerializeField, Tooltip("当前无奖励显示的UI")]
        public GameObject m_curUnHas = null;
        [SerializeField, Tooltip("下级无奖励显示的UI")]
        public GameObject m_nextUnHas = null;
        [SerializeField, Tooltip("当前奖励Table")]
        public UITable m_curItemsTable = null;
        [SerializeField, Tooltip("下级奖励Table")]
        public UITable m_nextItemsTable = null;
        private UiNewExpeditionTipLogic m_Logic = null;
        /// <summary>
        /// Filled by AddPanelList in SetUi and cleared in Release, so the item panels live only as
        /// long as the window.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_CurSmallItemPanel = null;
        private List<UiCommonSmallItemPanel> m_NextSmallItemPanel = null;

        public override void Init()
        {
            m_Logic = (UiNewExpeditionTipLogic)UiLogic;//内存中记录logic，方便使用

            ToolsForUI.AddClickEvent(m_btnClose, OnClickClose);
			base.Init();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_CurSmallItemPanel, UiLogic);
            ToolsForUI.ClearPanelList(ref m_NextSmallItemPanel, UiLogic);

            m_Logic = null;
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetUi();
        }

        private void SetUi()
        {
            SetLabelText(m_curWinNumLabel, m_Logic.NewExpeditionProgressInfo.RewardChallengeNum.ToString());
            // A positive rank is formatted into one text id, and a rank of 0 or below shows a
            // different text.
            SetLabelText(m_curRankLabel, m_Logic.NewExpeditionProgressInfo.SelfRank > 0 ? CTools.GetTextByStrID(90200561, m_Logic.NewExpeditionProgressInfo.SelfRank) : CTools.GetTextByStrID(90095071));
            // The false argument gives the reward shown as current, and true gives the one shown
            // as next.
            UnionWardSeasonRewardModle curReward = m_Logic.GetRewardModle(false);
            if (m_curItemsTable != null && curReward != null && curReward.ltItem !=null)
            {
                // Creates one small item panel per reward entry. Each panel is initialised, given
                // the item data and quantity, and made clickable.
                ToolsForUI.AddPanelList(ref m_CurSmallItemPanel, UiLogic, curReward.ltItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_curItemsTable.transform, (item, nIndex) =>
                {
                    item.UiLogic = UiLogic;
                    item.Init();
                    item.SetData(curReward.ltItem[nIndex].aItemData, curReward.ltItem[nIndex].nNumber);
                    //点击系列方法
                    item.AddClickEvent(m_Logic.MoudlePlay, m_Logic);
                });
                // Repositions after filling so the table lays out the new panels.
                m_curItemsTable.Reposition();
            }

            // The empty-state object shows when the reward, its item list or its items are
            // missing. A missing table with a non-empty reward shows neither the items nor the
            // empty state.
            CommonDesigner.SetObjectVisable(m_curUnHas,curReward == null || curReward.ltItem == null || curReward.ltItem.Count == 0);

            UnionWardSeasonRewardModle nextReward = m_Logic.GetRewardModle(true);
            if (m_nextItemsTable != null && nextReward != null && nextReward.ltItem != null)
            {
                ToolsForUI.AddPanelList(ref m_NextSmallItemPanel, UiLogic, nextReward.ltItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_nextItemsTable.transform, (item, nIndex) =>
                {
                    item.UiLogic = UiLogic;
                    item.Init();
                    item.SetData(nextReward.ltItem[nIndex].aItemData, nextReward.ltItem[nIndex].nNumber);
                    //点击系列方法
                    item.AddClickEvent(m_Logic.MoudlePlay, m_Logic);
                });
                m_nextItemsTable.Reposition();
            }

            CommonDesigner.SetObjectVisable(m_nextUnHas, nextReward == null || nextReward.ltItem == null || nextReward.ltItem.Count == 0);

            // Shows the next reward's end rank through a text id, or an empty label when there is
            // no next reward.
            SetLabelText(m_nextRankLabel, nextReward != null ? CTools.GetTextByStrID(90200563, nextReward.nEndRank) : string.Empty);

            if(m_RoleTex!=null)
            {
                E_Career career = (E_Career)m_Logic.MoudlePlay.RoleInfo.JobID;
                E_Sex sex = m_Logic.MoudlePlay.RoleInfo.Sex;
                // Careers outside the switch keep this default. Otherwise career and sex pick the
                // picture; for example, Twelve_baiarrow with a girl picks 91205051.
                int icon = 91205048;
                switch(career)
                {
                    case E_Career.Eleven_top:
                        {
                            icon = sex == E_Sex.E_Sex_Boy ? 91205052 : 91205053;
                        }
                        break;
                    case E_Career.Twelve_baiarrow:
                        {
                            icon = sex == E_Sex.E_Sex_Boy ? 91205050 : 91205051;
                        }
                        break;
                    case E_Career.Thirteen_father:
                        {
                            icon = sex == E_Sex.E_Sex_Boy ? 91205048 : 91205049;
                        }
                        break;
                }

                SetTexture(m_RoleTex, icon);
            }
        }
        private void OnClickClose(GameObject go)
        {
            // Closing goes through the owning logic, not the designer.
            UiLogic.Close();
        }
    }
}
