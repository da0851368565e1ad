/*
 * Displays one team ladder ranking row. The base class fills the shared row fields, and then the
 * star label shows "x" plus nLadderStar when the entry is a LadderRankInfoTeamModel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderFriendsRankingModelPanle : UiLadderRankingModelParent
    {
        [Tooltip("星星个数")]
        [SerializeField]
        public UILabel m_StarNember;

        /// <summary>
        /// 传入插入阶梯赛排行数据
        /// </summary>
        /// <param name="RankInfo"></param>
        public override void SetData(LadderRankInfoModel RankInfo)
        {
            base.SetData(RankInfo);
            LadderRankInfoTeamModel RankInfoTeam = RankInfo as LadderRankInfoTeamModel;
            // If the entry is not team data, for example a plain LadderRankInfoModel, the star
            // label is hidden so that a reused row does not keep an old star count.
            if (m_StarNember != null && RankInfoTeam != null)
            {
                m_StarNember.gameObject.SetActive(true);
                m_StarNember.text = "x" + RankInfoTeam.nLadderStar.ToString();
            }
            else if (m_StarNember != null)
            {
                m_StarNember.gameObject.SetActive(false);
            }
        }
    }
}
