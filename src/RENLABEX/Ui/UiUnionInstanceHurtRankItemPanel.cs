/*
 * Fills one row of a damage ranking list from a CUnionInstanceMemberInfo. SetData writes the name,
 * rank, formatted damage, union position, level and honour icon, and checks each widget for null
 * so that a prefab may omit any of them. It then calls ShowTopThreeSprite to choose between the
 * rank label and a rank icon. A null info leaves the row as it was.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceHurtRankItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Shown in place of myRank only for ranks 1 to 3, and ShowTopThreeSprite toggles the two.
        /// </summary>
        [SerializeField][Header("前三排名icon")]
        public  UISprite myTopTreeRankIcon;
        [SerializeField][Header("排行")]
        public  UILabel  myRank      ;
        [SerializeField][Header("头衔icon")]
        private UISprite m_uiTitleIcon;
        [SerializeField][Header("姓名")]
        public  UILabel  myName      ;
        [SerializeField][Header("职位")]
        private UILabel  m_uiJob     ;
        [SerializeField][Header("等级")]
        private UILabel  m_aLevel    ;
        [SerializeField][Header("巅峰等级背景")]
        private GameObject m_objPeakLevelBG;
        [SerializeField][Header("伤害值")]
        public  UILabel  mykNumber   ;

        public void SetData(CUnionInstanceMemberInfo info)
        {
            if (null == info)
            {
                return;
            }

            if (null != myName)
            {
                myName.text = info.RoleName;
            }

            if (null != myRank)
            {
                // Rank 0 is shown as "--", and ShowTopThreeSprite also treats 0 as unranked, so
                // the label stays visible.
                if (0 == info.Rank)
                {
                    myRank.text = "--";
                }
                else
                {
                    myRank.text = info.Rank.ToString();
                }
            }

            if (null != mykNumber)
            {
                // The damage text is formatted by CTools.ShowWPipecesOver rather than written as a
                // raw number.
                mykNumber.text = CTools.ShowWPipecesOver(info.Hurt);
            }

            ShowTopThreeSprite(info.Rank);

            if (null != m_uiJob)
            {
                m_uiJob.text =
                    CGameMaster.Instance.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)info.RolePosition);
            }

            if (null != m_aLevel)
            {
                var nLvl = 0;
                // GetOtherPlayerLevel writes the level to show into nLvl, and its return value
                // decides whether the peak-level background appears.
                if (CommonLogicDesigner.GetOtherPlayerLevel(info.RoleLvl, info.RolePeakLvl, ref nLvl))
                {
                    CommonDesigner.SetObjectVisable(m_objPeakLevelBG, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_objPeakLevelBG, false);
                }
                m_aLevel.text = nLvl.ToString();
            }

            if (null != m_uiTitleIcon)
            {
                // The icon stays visible only when SetHonorIconByID reports that it set a sprite.
                CommonDesigner.SetObjectVisable(m_uiTitleIcon,
                    SetHonorIconByID(m_uiTitleIcon, info.HonorLevel, info.RoleCareer));
            }
        }

        public override void Release()
        {
            base.Release();
        }

        private void ShowTopThreeSprite(int nRank)
        {
            if (null == myTopTreeRankIcon)
            {
                return;
            }

            // For example, rank 5 hides the icon and shows the label "5", while rank 2 hides the
            // label and shows the icon loaded from SourceData entry 91202310.
            if (0 == nRank || 3 < nRank)
            {
                CTools.SetActive(myTopTreeRankIcon.gameObject, false);

                if (null != myRank)
                {
                    CTools.SetActive(myRank.gameObject, true);
                }

                return;
            }

            CTools.SetActive(myTopTreeRankIcon.gameObject, true);

            if (null != myRank)
            {
                CTools.SetActive(myRank.gameObject, false);
            }

            // Each of ranks 1, 2 and 3 takes its sprite path from a fixed SourceData key.
            if (1 == nRank)
            {
                SetIcon(myTopTreeRankIcon,  RENLABEX.Data.SourceData.Dict[91202309].SourcePath);
            }
            else if (2 == nRank)
            {
                SetIcon(myTopTreeRankIcon,  RENLABEX.Data.SourceData.Dict[91202310].SourcePath);
            }
            else if (3 == nRank)
            {
                SetIcon(myTopTreeRankIcon,  RENLABEX.Data.SourceData.Dict[91202311].SourcePath);
            }
        }
    }
}
