/*
 * Fills one row of the union war ranking list from a CNewUnionBattlePointRank record. SetUpInfo
 * first decides the month-only top-four highlight. It then picks how the rank is shown: a sprite
 * for ranks 1 to 3, or the number for higher ranks. Finally it writes the win, draw, loss, weekly
 * placing, score and top-four counts into whichever labels are assigned. Every label is
 * null-checked, so a row prefab may leave out columns it does not show.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using LitJson;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarRankItem : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("前三名")]
        UISprite m_RankingIcon;

        [SerializeField]
        [Tooltip("排名数字")]
        public UILabel m_RankingNember;

        [SerializeField]
        [Tooltip("名称")]
        public UILabel m_RankingUnionName;

        [SerializeField]
        [Tooltip("胜场数")]
        public UILabel m_RankingWinNum;

        [SerializeField]
        [Tooltip("平场数")]
        public UILabel m_RankingFlatNum;

        [SerializeField]
        [Tooltip("失败场数")]
        public UILabel m_RankingFailNum;

        [SerializeField]
        [Tooltip("周冠军")]
        public UILabel m_RankingWeekChampionNum;

        [SerializeField]
        [Tooltip("周亚军")]
        public UILabel m_RankingWeekSecondNum;

        [SerializeField]
        [Tooltip("评分")]
        public UILabel m_RankingBattlePoint;

        [SerializeField]
        [Tooltip("进入前四名")]
        public UILabel m_TopFour;

        [SerializeField]
        [Tooltip("月赛前四")]
        public UISprite m_MonthRankingTopFour;

        /// <summary>
        /// type defaults to None, which, like any value other than Month, hides the top-four
        /// highlight. Only the Month tab shows the highlight, and only for rank 4 or better.
        /// </summary>
        public void SetUpInfo(CNewUnionBattlePointRank aRankInfo,E_GameRecordType type = E_GameRecordType.None)
        {
            //判断是否时月赛页签
            if(type==E_GameRecordType.Month)
            {
                //排名前四显示进入前四名高亮框
                if(aRankInfo.rank<=4)
                {
                    CommonDesigner.SetObjectVisable(m_MonthRankingTopFour, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_MonthRankingTopFour, false);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_MonthRankingTopFour, false);
            }

            // The icon is hidden first on every call, so a row that showed a top-three rank and is
            // refilled with a higher rank does not keep the old sprite.
            if (m_RankingIcon != null)
            {
                m_RankingIcon.gameObject.SetActive(false);
            }

            // Example: rank 7 shows the number label with text 7, and rank 2 shows the icon with
            // its own sprite and hides the number. Rank 0 or below hides the number, and since the
            // icon was hidden above, no rank is shown at all.
            if (aRankInfo.rank>3)
            {
                if (m_RankingNember != null)
                {
                    m_RankingNember.gameObject.SetActive(true);
                    m_RankingNember.text = aRankInfo.rank.ToString();
                }
            }
            else if(aRankInfo.rank>=1 && m_RankingIcon != null)
            {
                if (m_RankingIcon != null)
                {
                    m_RankingIcon.gameObject.SetActive(true);
                }
                if (m_RankingNember != null)
                {
                    m_RankingNember.gameObject.SetActive(false);
                }

                // Each of ranks 1, 2 and 3 passes its own sprite id to SetIcon on the same icon
                // control.
                if (aRankInfo.rank==1)
                {
                    SetIcon(m_RankingIcon, 91202309);
                }
                if (aRankInfo.rank == 2)
                {
                    SetIcon(m_RankingIcon, 91202310);
                }
                if (aRankInfo.rank == 3)
                {
                    SetIcon(m_RankingIcon, 91202311);
                }
            }
            else if (aRankInfo.rank <= 0 && m_RankingNember != null)
            {
                m_RankingNember.gameObject.SetActive(false);
            }
            // The union name is written whenever its label is assigned.
            if (m_RankingUnionName != null)
            {
                m_RankingUnionName.text = aRankInfo.UnionName;
            }
            if (m_RankingWinNum != null)
            {
                m_RankingWinNum.text = aRankInfo.WinNum.ToString();
            }
            if (m_RankingFlatNum != null)
            {
                m_RankingFlatNum.text = aRankInfo.FlatNum.ToString();
            }
            if (m_RankingFailNum != null)
            {
                m_RankingFailNum.text = aRankInfo.FailNum.ToString();
            }
            if (m_RankingWeekChampionNum != null)
            {
                m_RankingWeekChampionNum.text = aRankInfo.WeekChampionNum.ToString();
            }
            if (m_RankingWeekSecondNum != null)
            {
                m_RankingWeekSecondNum.text = aRankInfo.WeekSecondNum.ToString();
            }
            if (m_RankingBattlePoint != null)
            {
                // F1 keeps one decimal place, so a BattlePoint of 87.46 is shown as 87.5.
                string str_point = string.Format("{0:F1}", aRankInfo.BattlePoint);
                m_RankingBattlePoint.text = str_point;
            }
            if (m_TopFour != null)
            {
                m_TopFour.text = aRankInfo.IntoFourCount.ToString();
            }
        }
    }
}
