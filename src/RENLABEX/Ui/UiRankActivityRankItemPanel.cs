/*
 * Fills one row of a rank activity list from a CRankActivityRankInfo. SetData chooses between a
 * numeric rank label and a rank icon with a background. It then writes the name, the server, the
 * Num value and the head icon. A null rankInfo leaves the row untouched. Init, ShowFinished and
 * Release only call the base class.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiRankActivityRankItemPanel : NGUIPanelBase {

        [SerializeField] [Header("排名")]
        private UILabel m_uiRankLabel;

        [SerializeField][Header("排名Icon")]
        private UISprite m_uiRankObj;

        [SerializeField] [Header("排名底")]
        private UISprite m_uiRankBgObj;

        [SerializeField][Header("玩家名字")]
        private UILabel m_uiPlayerNameLabel;
        [SerializeField][Header("玩家服务器")]
        private UILabel m_uiServerNameLabel;
        [SerializeField][Header("消费")]
        private UILabel m_uiCostLabel;
        [SerializeField][Header("头像")]
        private UISprite m_uiPlayerHead;

		public override void Init()
		{
            base.Init();

    	}

		public override void ShowFinished()
		{
            base.ShowFinished();

		}

		public override void Release()
		{
            base.Release();
		}

        public void SetData(CRankActivityRankInfo rankInfo)
        {
            if (rankInfo != null)
            {
                // Ranks below 4 hide the number and show the icon pair, and ranks 1, 2 and 3 each
                // set their own icon and background; e.g. rank 2 uses 91207826 and 91207829. Rank
                // 4 and above hide both sprites and write the rank as text.
                if (rankInfo.Rank < 4)
                {
                    CommonDesigner.SetObjectVisable(m_uiRankLabel, false);
                    CommonDesigner.SetObjectVisable(m_uiRankObj, true);
                    CommonDesigner.SetObjectVisable(m_uiRankBgObj, true);
                    // These are separate ifs rather than else-if, but the ranks are exclusive, so
                    // at most one pair is applied.
                    if (rankInfo.Rank == 1)
                    {
                        SetIcon(m_uiRankObj, 91207825,null,false);
                        SetIcon(m_uiRankBgObj, 91207828,null,false);
                    }
                    if (rankInfo.Rank == 2)
                    {
                        SetIcon(m_uiRankObj, 91207826,null,false);
                        SetIcon(m_uiRankBgObj, 91207829,null,false);
                    }
                    if (rankInfo.Rank == 3)
                    {
                        SetIcon(m_uiRankObj, 91207827,null,false);
                        SetIcon(m_uiRankBgObj, 91207830,null,false);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiRankLabel, true);
                    CommonDesigner.SetObjectVisable(m_uiRankObj, false);
                    CommonDesigner.SetObjectVisable(m_uiRankBgObj, false);
                    if (m_uiRankLabel != null)
                    {
                        m_uiRankLabel.text = rankInfo.Rank.ToString();
                    }
                }
                if (m_uiPlayerNameLabel != null)
                {
                    m_uiPlayerNameLabel.text = rankInfo.RoleName;
                }
                if (m_uiServerNameLabel != null)
                {
                    m_uiServerNameLabel.text = rankInfo.ServerName;
                }
                if (m_uiCostLabel != null)
                {
                    // The cost label shows Num through a plain ToString with no format.
                    m_uiCostLabel.text = rankInfo.Num.ToString();
                }
                if (m_uiPlayerHead != null)
                {
                    SetIcon(m_uiPlayerHead, rankInfo.GetHeadIconPath(),null,false);
                }
            }
        }
	}
}
