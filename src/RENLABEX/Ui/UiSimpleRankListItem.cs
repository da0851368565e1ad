/*
 * One rank row that shows either a rank number or a top-three icon, along with a name, points and
 * an away marker. When there is no rank data it shows a tip text instead. The object overload
 * chooses between the data state and the empty state and then delegates to the int overload to
 * fill the labels and pick the rank visual.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiSimpleRankListItem : NGUIPanelBase
    {
        [Header("前三排名icon")]
        [SerializeField]
        public UISprite myTopTreeRankIcon;
        [SerializeField]
        [Header("排行")]
        public UILabel myRank;
        [SerializeField]
        [Header("姓名")]
        public UILabel myName;
        [SerializeField]
        [Header("点数")]
        private UILabel myPoint;
        [SerializeField]
        [Header("无排行数据提示")]
        private UILabel myTip;
        [SerializeField]
        [Header("排行远离")]
        private GameObject m_objAway;

        public override void Release()
        {
            base.Release();
        }

        public void SetData(CSimpleRankInfo info, string strNoRankTip = "")
        {
            // An entry with Id 0 is treated the same as null and shows the empty state.
            if ((info != null) && (info.Id != 0))
            {
                CommonDesigner.SetObjectVisable(this.myTip, false);
                CommonDesigner.SetObjectVisable(this.myName, true);
                CommonDesigner.SetObjectVisable(this.myPoint, true);
                CommonDesigner.SetObjectVisable(this.m_objAway, info.IsAway);
                // The visibility of the rank label and the top-three icon is set by the int
                // overload, not here.
                this.SetData(info.Rank, info.Name, info.StrRankValue);
            }
            else
            {
                CommonDesigner.SetObjectVisable(this.myTip, true);
                CommonDesigner.SetObjectVisable(this.myName, false);
                CommonDesigner.SetObjectVisable(this.myPoint, false);
                // Every data widget, including the away marker, is hidden, so a reused row shows
                // no leftover rank.
                CommonDesigner.SetObjectVisable(this.myTopTreeRankIcon, false);
                CommonDesigner.SetObjectVisable(this.myRank, false);
                CommonDesigner.SetObjectVisable(this.m_objAway, false);
                if (this.myTip != null)
                {
                    this.myTip.text = strNoRankTip;
                }
            }
        }

        public void SetData(int rank, string name, string detail)
        {
            if (this.myRank != null)
            {
                this.myRank.text = rank.ToString();
            }
            if (this.myName != null)
            {
                this.myName.text = name;
            }
            if (this.myPoint != null)
            {
                this.myPoint.text = detail;
            }
            // Any rank of 3 or less counts as top three. Rank 1 uses 91202309, rank 2 uses
            // 91202310, and every other such rank, including 0, uses 91202311. Rank 5 shows the
            // label "5" with the icon hidden.
            bool bTopThree = rank <= 3;
            CommonDesigner.SetObjectVisable(this.myTopTreeRankIcon, bTopThree);
            CommonDesigner.SetObjectVisable(this.myRank, !bTopThree);
            if (bTopThree)
            {
                int tlvId = (rank == 1) ? 91202309 : ((rank == 2) ? 91202310 : 91202311);
                base.SetIcon(this.myTopTreeRankIcon, tlvId, null, false);
            }
        }
    }
}
