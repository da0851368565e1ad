/*
 * Fills one leaderboard row from a rank entry, writing the ranking, player name and finish time
 * into whichever of the three labels are assigned and skipping any left unset.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// 排行榜每行的prefab panel
    /// </summary>
    public class UiParkourRankItemPanel : NGUIPanelBase
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [SerializeField]
        [Header("当前排名")]
        UILabel m_uiRankLabel = default;

        [SerializeField]
        [Header("玩家名称")]
        UILabel m_uiPlayerNameLabel = default;

        [SerializeField]
        [Header("当前成绩")]
        UILabel m_uiRankResultLabel = default;
        #endregion

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Info is read without a null check, so a null entry throws once any label is assigned.
        /// </summary>
        public void SetUp(CLogicOperateActivity.ParkourRankInfo info)
        {
            if (m_uiRankLabel != null)
            {
                // The ranking is shown as the raw number. A -1 is not filtered out here.
                m_uiRankLabel.text = info.Ranking.ToString();
            }
            if (m_uiPlayerNameLabel != null)
            {
                m_uiPlayerNameLabel.text = info.PlayerName;
            }
            if (m_uiRankResultLabel != null)
            {
                // FinishSecond is shown as minutes and seconds. Example: 75 shows as 1 and 15.
                m_uiRankResultLabel.text = CTools.GetTextByStrID(90178799, info.FinishSecond / 60, info.FinishSecond % 60);
            }
        }
    }
}
