/*
 * Shows one entry of a ladder battle points list. SetData stores the given rank and entry, then
 * writes the rank number, the name from GetPlayerName and nPoint into the three labels. The labels
 * and the entry must be non-null when SetData is called, since it uses them without checks.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLadderIntegralPanle : NGUIPanelBase
    {

        [Tooltip("排名")]
        [SerializeField]
        private UILabel m_uiRanking;

        [Tooltip("名字")]
        [SerializeField]
        private UILabel m_uiName;

        [Tooltip("积分")]
        [SerializeField]
        private UILabel m_uiScore;
        

        

        private LanderBattlePointList m_LanderBattle = null;

        //排名 
        public int m_nRanking = 0;

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(int Ranking, LanderBattlePointList LanderBattle)
        {
            // The stored rank is the value passed in, not something read from the entry.
            m_nRanking = Ranking;
            m_LanderBattle = LanderBattle;
            m_uiRanking.text = m_nRanking.ToString();
            m_uiName.text = m_LanderBattle.GetPlayerName();
            m_uiScore.text = m_LanderBattle.nPoint.ToString();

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
