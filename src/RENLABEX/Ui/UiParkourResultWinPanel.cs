/*
 * Win panel of the parkour result that adds a limit line, a grade line and a time line to the base
 * win panel. SetUpSpecialUi writes the remaining daily runs, the owned count of the consumed item,
 * or nothing, according to the run's limit type. GetPassTipsText turns the used time into a grade
 * letter through the personal reward table, and GetConsumeTimeText formats the used time and the
 * least time. The countdown is always shown.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// 跑酷胜利面板
    /// </summary>
    public class UiParkourResultWinPanel : UiInstanceResultWinPanelBase
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [Header("跑酷新增部分")]
        [SerializeField]
        [Header("今日剩余次数")]
        UILabel m_uiRemainTimesLabel = default;

        #endregion

        UiParkourResultFinishLogic m_uiLogic = default;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiParkourResultFinishLogic;
        }

        protected override void SetUpSpecialUi(ResultModelBase aModel)
        {
            ParkourResultModel model = aModel as ParkourResultModel;
            switch (model.TempLate.limit.limitType)
            {
                case ActivityRunData.E_ParkourLimitType.Daily:
                    if(m_uiRemainTimesLabel != null)
                    {
                        m_uiRemainTimesLabel.text = CTools.GetTextByStrID(90178801, model.nRemainTimes, model.TempLate.limit.limitParam);
                    }
                    break;
                case ActivityRunData.E_ParkourLimitType.Lazda:
                    if (m_uiRemainTimesLabel != null)
                    {
                        // For the Lazda limit, limitParam is an item id, and the label shows how
                        // many of that item the player holds.
                        m_uiRemainTimesLabel.text = CTools.GetTextByStrID(90178806, m_uiLogic.MoudlePlay.ItemLogic.GetItemCount(model.TempLate.limit.limitParam, false).ToString());
                    }
                    break;
                case ActivityRunData.E_ParkourLimitType.NoLimit:
                    if (m_uiRemainTimesLabel != null)
                    {
                        m_uiRemainTimesLabel.text = string.Empty;
                    }
                    break;
            }
        }

        protected override string GetPassTipsText(ResultModelBase aModel)
        {
            ParkourResultModel model = aModel as ParkourResultModel;
            int grade = 0;
            // The first reward whose time is at least the used time gives the grade. For example,
            // times 60, 120, 180 and 240 with a used time of 100 pick the second entry. If no
            // entry qualifies, the grade stays 0.
            for (int i = 0; i < m_uiLogic.ResultModel.TempLate.personal_reward.Length; i++)
            {
                if(m_uiLogic.ResultModel.nNowUseTime <= m_uiLogic.ResultModel.TempLate.personal_reward[i].time)
                {
                    grade = m_uiLogic.ResultModel.TempLate.personal_reward[i].grade;
                    break;
                }
            }

            string gradeStr = string.Empty;
            // Grades 1 to 4 map to S, A, B and C. Any other value leaves the letter empty.
            switch (grade)
            {
                case 1:
                    gradeStr = "S";
                    break;
                case 2:
                    gradeStr = "A";
                    break;
                case 3:
                    gradeStr = "B";
                    break;
                case 4:
                    gradeStr = "C";
                    break;
            }

            return CTools.GetTextByStrID(90178807, gradeStr);
        }

        protected override string GetConsumeTimeText(ResultModelBase aModel)
        {
            // Both times are multiplied by 1000 before formatting, the same way as the in-combat
            // time label.
            return CTools.GetTextByStrID(90178808,
                CTools.Get00_00TimeFormat(m_uiLogic.ResultModel.nNowUseTime * 1000),
                CTools.Get00_00TimeFormat(m_uiLogic.ResultModel.nLeastTime * 1000));
        }

        protected override bool IsShowCountDown()
        {
            return true;
        }
    }
}
