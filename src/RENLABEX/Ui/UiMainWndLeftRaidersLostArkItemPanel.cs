/*
 * Fills one row of a ranking list from a RaidersLostArkRank record and the viewer's camp value.
 * Ranks above 3 are shown as number text, and ranks of 3 or below switch to the rank icon. The
 * name gets a colour prefix chosen by camp, and the treasure label shows the record's battleValue.
 */
using UnityEngine;
using UnityEngine.UI;
using message;

namespace RENLABEX.Ui
{
    public class UiMainWndLeftRaidersLostArkItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("名次")]
        private UILabel m_uiRankLabel;   
        [SerializeField]
        [Header("名次Icon")]
        private UISprite m_uiRankIcon;
        [SerializeField]
        [Header("名字")]
        private UILabel m_uiNameLabel;
        [SerializeField]
        [Header("宝藏数量")]
        private UILabel m_uiTreasureCountLabel;
        [SerializeField]
        [Header("选中")]
        private GameObject m_uiSelectObj;

        // 组队颜色
        private const string allianceStr = "[99C9F4FF]";
        // 敌对颜色
        private const string enemyStr = "[E66456FF]";

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// A null rankInfo leaves the row unchanged. A camp of 0 shows the plain name, 1 adds the
        /// alliance colour tag, and any other value adds the enemy colour tag, so camp 2 gives
        /// "[E66456FF]" followed by the name.
        /// </summary>
        public void SetData(RaidersLostArkRank rankInfo, int mbattleCamp)
        {
            if (rankInfo == null) {
                return;
            }
            // 1，2，3名用图标表示
            if (rankInfo.rank > 3) {
                if (m_uiRankLabel != null) {
                    m_uiRankLabel.text = rankInfo.rank.ToString();
                }
            } else {
                // Ranks 1, 2 and 3 each pick their own icon id, while a rank of 0 or below also
                // reaches this branch and passes 0 to SetIcon.
                int iconId = 0;
                if (rankInfo.rank == 1) {
                    iconId = 91202309;
                }
                else if (rankInfo.rank == 2) {
                    iconId = 91202310;
                }
                else if (rankInfo.rank == 3) {
                    iconId = 91202311;
                }
                SetIcon(m_uiRankIcon, iconId);
            }

            if (m_uiNameLabel != null) {
                if (mbattleCamp == 0) {
                    m_uiNameLabel.text = rankInfo.roleName;
                }
                else if (mbattleCamp == 1) {
                    m_uiNameLabel.text = allianceStr + rankInfo.roleName;
                }
                else {
                    m_uiNameLabel.text = enemyStr + rankInfo.roleName;
                }
            }

            // Visibility is set after the text so that exactly one of label or icon shows; rank 4
            // shows the label "4" and hides the icon, and rank 2 does the reverse.
            CommonDesigner.SetObjectVisable(m_uiRankLabel, rankInfo.rank > 3);
            CommonDesigner.SetObjectVisable(m_uiRankIcon, rankInfo.rank <= 3);

            if (m_uiTreasureCountLabel != null) {
                m_uiTreasureCountLabel.text = rankInfo.battleValue.ToString();
            }
        }
    }
}
