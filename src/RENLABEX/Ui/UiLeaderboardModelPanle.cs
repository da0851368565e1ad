/*
 * Renders one row of a battle point leaderboard from a LanderBattlePointList entry: rank, player
 * name, career name, level with a peak marker, kills, deaths and points. Ranks above 3 show the
 * number as text and hide the medal sprite. Ranks 1 to 3 hide the number and show a sprite chosen
 * by rank. Each label is skipped when its reference is unset, and the camp sprite is hidden for
 * every row.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLeaderboardModelPanle : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("排名前三图标")]
        public RenlabexUISprite m_RankingIcon;

        [SerializeField]
        [Tooltip("排名数字")]
        public UILabel m_RankingNember;

        [SerializeField]
        [Tooltip("名字")]
        public UILabel m_uiName;

        [SerializeField]
        [Tooltip("职业名字")]
        public UILabel m_uiJobName;

        [SerializeField]
        [Tooltip("等级")]
        public UILabel m_Lv;

        [SerializeField]
        [Tooltip("杀人数")]
        public UILabel m_KillNember;

        [SerializeField]
        [Tooltip("死亡数")]
        public UILabel m_DeathNember;

        [SerializeField]
        [Tooltip("积分")]
        public UILabel m_Score;

        [SerializeField]
        [Tooltip("阵营")]
        public UISprite m_uiCamp;

        [SerializeField]
        [Tooltip("巅峰等级bg开关")]
        public GameObject m_uiPeaklvBg;


        /// <summary>
        /// 数据
        /// </summary>
        private LanderBattlePointList m_aLanderBattlePointList;


        /// <summary>
        /// 设置积分榜
        /// </summary>
        public void SetData(LanderBattlePointList BattlePoint)
        {
            // The entry is stored before the null check, so passing null clears the stored data
            // but leaves the labels showing the previous row.
            m_aLanderBattlePointList = BattlePoint;
            if (null == m_aLanderBattlePointList)
                return;

            //设置名次
            if (m_aLanderBattlePointList.nRank > 3)
            {
                if (m_RankingIcon!=null)
                    ToolsForUI.FastSetActive(m_RankingIcon, false);

                if (m_RankingNember != null)
                {
                    m_RankingNember.gameObject.SetActive(true);
                    m_RankingNember.text = m_aLanderBattlePointList.nRank.ToString();
                }
            }
            else if (m_RankingIcon != null)
            {
                if (m_RankingIcon != null)
                {
                    //设置排名前三的小图标
                    ToolsForUI.FastSetActive(m_RankingIcon, true);
                }

                // A rank of 1 to 3 only reaches this branch when the icon is set; with no icon,
                // the number label keeps its previous visibility and text.
                if (m_RankingNember != null)
                {
                    m_RankingNember.gameObject.SetActive(false);
                }

                // A rank of 0 or below also lands in this branch and matches none of the three
                // cases, so the icon is shown with whatever sprite it already had.
                if (m_aLanderBattlePointList.nRank == 1)
                {
                    SetIcon(m_RankingIcon, 91202309);
                }
                else if (m_aLanderBattlePointList.nRank == 2)
                {
                    SetIcon(m_RankingIcon, 91202310);
                }
                else if (m_aLanderBattlePointList.nRank == 3)
                {
                    SetIcon(m_RankingIcon, 91202311);
                }
            }
          

            //设置名子
            if (m_uiName != null)
                m_uiName.text = m_aLanderBattlePointList.GetPlayerName();

            //设置职业名子
            if (m_uiJobName != null)
            {
                // The career name is looked up by indexing RoleBase.Dict with nCareer directly, so
                // the entry's career must exist in that table.
                m_uiJobName.text = RoleBase.Dict[m_aLanderBattlePointList.nCareer].oName;
            }
            //等级
            if (m_Lv != null)
            {
                bool bPeak = false;
                int nLv = 0;
                // Robots and real players resolve their shown level differently: robots map nLevel
                // through the robot matching helper, while players combine nLevel with nPeakLevel.
                // Either helper writes the level to display into nLv, and the returned flag drives
                // the peak background.
                if (m_aLanderBattlePointList.BIsPlayerRobot())
                {
                    bPeak = CommonLogicDesigner.MathchingRobotLevel(m_aLanderBattlePointList.nLevel, ref nLv);
                }
                else
                {
                    bPeak = CommonLogicDesigner.GetOtherPlayerLevel(m_aLanderBattlePointList.nLevel, m_aLanderBattlePointList.nPeakLevel, ref nLv);
                }
                
                m_Lv.text = nLv.ToString();

                // The peak background is toggled only when the level label exists, because this
                // code sits inside that check.
                if (m_uiPeaklvBg != null)
                    m_uiPeaklvBg.SetActive(bPeak);
            }

            //杀人数
            if (m_KillNember != null)
                m_KillNember.text = m_aLanderBattlePointList.nKillNum.ToString();


            //死亡数
            if (m_DeathNember!=null)
                m_DeathNember.text = m_aLanderBattlePointList.nBeKillNum.ToString();

            //积分
            if (m_Score != null)
                m_Score.text = m_aLanderBattlePointList.nPoint.ToString();

            // The camp sprite is hidden regardless of the entry's data.
            CommonDesigner.SetObjectVisable(this.m_uiCamp, false);
        }



        public override void Init()
        {
            base.Init();
        }


        public override void Release()
        {
            base.Release();
        }
    }
}
