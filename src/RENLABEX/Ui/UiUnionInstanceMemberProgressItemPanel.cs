/*
 * Fills one row of the member progress list from a CUnionInstanceMemberInfo, showing the name,
 * union position, level with the peak-level background, honour icon and a progress text. Each
 * widget is checked for null, and a null info leaves the row unchanged.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceMemberProgressItemPanel : NGUIPanelBase
    {
        [SerializeField][Header("头衔icon")]
        private UISprite m_uiTitleIcon;
        [SerializeField][Header("姓名")]
        public UILabel myName;
        [SerializeField][Header("职位Label")]
        private UILabel  m_uiJob;
        [SerializeField][Header("等级")]
        private UILabel m_aLevel;
        [SerializeField][Header("巅峰等级背景")]
        private GameObject m_objPeakLevelBG;
        [SerializeField] [Header("进度Label")] 
        private UILabel m_uiProgress;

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
            
            

            if (null != m_uiJob)
            {
                m_uiJob.text =
                    CGameMaster.Instance.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType) info.RolePosition);
            }

            if (null != m_aLevel)
            {
                var nLvl = 0;
                // The return value of GetOtherPlayerLevel decides whether the peak-level
                // background shows, and nLvl receives the level written to the label.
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

            if (null != m_uiProgress)
            {
                // Shows max minus Process over max. With a max of 5 and a Process of 2, the label
                // reads "3/5".
                m_uiProgress.text = string.Format("{0}/{1}", (UnionInstanceConfigData.GetData().m_nFightMaxNum-info.Process), UnionInstanceConfigData.GetData().m_nFightMaxNum);
            }
        }
    }
}
