/*
 * Fills the union salary window through SetUp, which ShowFinished calls: weekly activity, a
 * progress bar toward the next rating, the player's position, the current rating, the warehouse
 * level, a rating icon and a table of salary award items. Values are read from the salary logic
 * and the union logic at the time of each call. Award item panels are cleared and rebuilt on every
 * SetUp and cleared again in Release. Init runs base.Init before it casts the logic, so a logic of
 * another type throws after base setup is done.
 */
using UnityEngine;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiUnionSalaryDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("周活跃")]
        private UILabel m_aWeekActivity;

        [SerializeField]
        [Tooltip("进度条")]
        private UISlider m_aWeekActivitySlider;

        [SerializeField]
        [Tooltip("距离下一个评级差几分")]
        private UILabel m_aNextLevel;

        [SerializeField]
        [Tooltip("职位")]
        private UILabel m_aMemberPos;

        [SerializeField]
        [Tooltip("评级图片")]
        private UITexture m_aLevelTexture;

        [SerializeField]
        [Tooltip("奖励Tabel")]
        private UITable m_aAwardTabel;

        [SerializeField]
        [Tooltip("帮助")]
        private GameObject m_aHelpBtn;

        [SerializeField]
        [Tooltip("关闭")]
        private GameObject m_aCloseBtn;

        [SerializeField]
        [Tooltip("一段描述")]
        private UILabel m_sText;

        /// <summary>
        /// 当前活跃评级
        /// </summary>
        [SerializeField]
        [Tooltip("当前活跃评级")]
        private UILabel m_uiLabelUnionActivityLevel;

        [SerializeField]
        [Tooltip("公会仓库等级")]
        private UILabel m_uiLabelUnionWarehouseLevel;

        /// <summary>
        /// Award panels built by the latest SetUp call.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_arrItemPanel;

        private UiUnionSalaryLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiUnionSalaryLogic)base.UiLogic;
            ToolsForUI.AddClickEvent(m_aHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(m_aCloseBtn, OnClickClose);
        }

        public override void ShowFinished()
        {
            SetUp();
            base.ShowFinished();
        }
        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        private void OnClickHelp(GameObject go)
        {
            m_iUiLogic.OpenHelpScene();
        }

        /// <summary>
        /// Without a logic nothing is filled. The union info is read once, and its week activity
        /// number drives both the label and the progress bar.
        /// </summary>
        public void SetUp()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            if (m_sText != null)
            {
                m_sText.text = CTools.GetTextByStrID(90097259);
            }
            Game.CUnionInfo unionInfo = m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo;
            int currActive = m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionWeekActiveNum;
            if (m_aWeekActivity != null)
            {
                m_aWeekActivity.text = CTools.GetTextByStrID(90097409, currActive);
            }
            E_UnionRating playerUnionRating = m_iUiLogic.GetUnionRating();
            if (m_aNextLevel != null)
            {
                // S has no next rating, so it shows a fixed text; other ratings show the next
                // rating letter and the points still needed.
                if (playerUnionRating == E_UnionRating.S)
                {
                    m_aNextLevel.text = CTools.GetTextByStrID(90097104);
                }
                else
                {
                    m_aNextLevel.text = CTools.GetTextByStrID(90096475, GetNextLevelStr(playerUnionRating), m_iUiLogic.GetNextRatingPoint((int)playerUnionRating));
                }
            }
            // The bar fills as current over current plus points needed. Example: 300 activity with
            // 200 still needed gives 300 / 500 = 0.6.
            int addActive = m_iUiLogic.GetNextRatingPoint((int)playerUnionRating) + currActive;
            if (m_aWeekActivitySlider != null)
            {
                m_aWeekActivitySlider.value = (float)currActive / (float)addActive;
            }
            if (m_aMemberPos != null)
            {
                // The stored job number is cast to the position type to look up its display
                // string.
                m_aMemberPos.text = m_iUiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)unionInfo.PlayerJob);
            }
            if (m_uiLabelUnionActivityLevel != null)
            {
                int textId = 90097408;
                m_uiLabelUnionActivityLevel.text = CTools.GetTextByStrID(textId, GetCurLevelStr(playerUnionRating));
            }
            if (m_uiLabelUnionWarehouseLevel != null)
            {
                Game.TheUnionBuildingInfo unionBuildingInfo = m_iUiLogic.MoudlePlay.LogicUnion.GetUnionBuildingInfoByBulidType(UnionBulidType.Warehouse);
                if (unionBuildingInfo != null)
                {
                    // If there is no warehouse building info, the label keeps its earlier text.
                    m_uiLabelUnionWarehouseLevel.text = CTools.GetTextByStrID(90097410, unionBuildingInfo.BuildingLevel);
                }
            }
            if (m_aLevelTexture != null)
            {
                // Every grade icon entry is checked, and each whose Level equals the rating number
                // sets the texture, so with duplicates the last match is the one shown.
                int gradeCount = Data.UnionConfigData.GetData().GetGradeIcon.Count;
                for (int i = 0; i < gradeCount; ++i)
                {
                    if (Data.UnionConfigData.GetData().GetGradeIcon[i].Level == (int)playerUnionRating)
                    {
                        SetTexture(m_aLevelTexture, Data.UnionConfigData.GetData().GetGradeIcon[i].IconId);
                    }
                }
            }
            if (m_aAwardTabel != null)
            {
                // Old panels go back to the logic first, so repeated SetUp calls do not pile up
                // items.
                ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_iUiLogic);
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject go = null;
                UiCommonSmallItemPanel panel = null;
                List<Data.ItemNeed> salaryAwardsList = m_iUiLogic.GetSalaryAwards();
                int salaryAwardsCount = salaryAwardsList.Count;
                for (int i = 0; i < salaryAwardsCount; ++i)
                {
                    go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_aAwardTabel.transform);
                    // A failed load stops the remaining awards; an object with no panel component
                    // is removed and the loop moves on to the next award.
                    if (go == null)
                    {
                        break;
                    }
                    panel = go.GetComponent<UiCommonSmallItemPanel>();
                    if (panel == null)
                    {
                        m_iUiLogic.RemovePanel(go);
                        continue;
                    }
                    panel.SetData(salaryAwardsList[i].aItemData, salaryAwardsList[i].nNumber, false, false);
                    m_arrItemPanel.Add(panel);
                }
                // The table lays out the award items once, after all of them are added.
                m_aAwardTabel.Reposition();
            }
        }

        /// <summary>
        /// The next rating is the enum value one below the current one, so this relies on the
        /// rating numbers running down toward S. S itself gives an empty string.
        /// </summary>
        private string GetNextLevelStr(E_UnionRating curRating)
        {
            if (curRating == E_UnionRating.S)
            {
                return string.Empty;
            }
            E_UnionRating nextLevel = (E_UnionRating)((int)curRating - 1);
            string des = GetCurLevelStr(nextLevel);
            return des;
        }

        /// <summary>
        /// None and any value not listed return null.
        /// </summary>
        private string GetCurLevelStr(E_UnionRating curRating)
        {
            switch (curRating)
            {
                case E_UnionRating.None:
                    break;
                case E_UnionRating.S:
                    return "S";
                case E_UnionRating.A:
                    return "A";
                case E_UnionRating.B:
                    return "B";
                case E_UnionRating.C:
                    return "C";
                case E_UnionRating.D:
                    return "D";
            }
            return null;
        }

        public override void Release()
        {
            // Returns the award panels to the logic before base.Release.
            ToolsForUI.ClearPanelList(ref m_arrItemPanel, m_iUiLogic);
            base.Release();
        }
    }
}
