/*
 * Provides the base ranking row used for list rows and for the window's own-row. Init shows and
 * wires the info, add-friend and share buttons. SetData stores the entry, takes the window logic
 * from UiLogic on first use, and fills the rank badge or number, head icon, level and peak marker,
 * honor icon, name, grade icon and name, and skill icons. It draws these from the entry and from
 * the data tables. The info and add-friend handlers use the role id of the last entry given to
 * SetData, so they rely on SetData having run.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLadderRankingModelParent : NGUIPanelBase
    {
        [Tooltip("排名前三图标")]
        [SerializeField]
        public RenlabexUISprite m_RankingIcon;

        [Tooltip("排名数字")]
        [SerializeField]
        public UILabel m_RankingNember;

        [Tooltip("头像")]
        [SerializeField]
        public RenlabexUISprite m_HeadIcon;

        [Tooltip("等级")]
        [SerializeField]
        public UILabel m_Lv;

        [Tooltip("名字")]
        [SerializeField]
        public UILabel m_uiName;

        [Tooltip("段位图标")]
        [SerializeField]
        public RenlabexUISprite m_SegmentIcon;

        [Tooltip("段位名字")]
        [SerializeField]
        public UILabel m_SegmentName;

        [Tooltip("技能图标")]
        [SerializeField]
        public System.Collections.Generic.List<RenlabexUISprite> m_SkillIcon = new List<RenlabexUISprite>();

        [Tooltip("叹号按钮")]
        [SerializeField]
        public UIButton m_SighButton;

        [Tooltip("加号按钮")]
        [SerializeField]
        public UIButton m_PlusButton;

        [Tooltip("分享按钮")]
        [SerializeField]
        public UIButton m_ShareItButton;

        [Tooltip("巅峰等级开关")]
        [SerializeField]
        private GameObject m_uiPeakLevelSwitch;

        [Tooltip("南北派")]
        [SerializeField]
        private UISprite m_uiCampIcon;

        [Tooltip("排名前三以外的排名背景")]
        [SerializeField]
        public RenlabexUISprite m_RankingNumBg;


        /// <summary>
        /// The last entry given to SetData. The info and add-friend handlers read its role id.
        /// </summary>
        protected LadderRankInfoModel m_aRankInfo = null;

        /// <summary>
        /// Taken from UiLogic on the first SetData and kept afterwards. The window sets UiLogic
        /// before each SetData call.
        /// </summary>
        protected UiLadderFriendsRankingWindowLogic m_Logic = null;

        public override void Init()
        {
            base.Init();
            if (m_SighButton != null)
            {
                m_SighButton.gameObject.SetActive(true);
                // The click handlers are assigned, which replaces any earlier onClick on these
                // button objects.
                UIEventListener.Get(m_SighButton.gameObject).onClick = SighButton;
            }
            if (m_PlusButton != null)
            {
                m_PlusButton.gameObject.SetActive(true);
                UIEventListener.Get(m_PlusButton.gameObject).onClick = PlusButton;
            }
            if (m_ShareItButton != null)
            {
                m_ShareItButton.gameObject.SetActive(true);
                UIEventListener.Get(m_ShareItButton.gameObject).onClick = ShareItButton;
            }
        }

        //看看信息
        private void SighButton(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.LookRoleParam(m_aRankInfo.nRoleId);
            }
        }

        //加好友
        private void PlusButton(GameObject go)
        {
            m_Logic.iMoudlePlay.SocialLogic.SendApplyFriendMsg(m_aRankInfo.nRoleId);
        }

        private void ShareItButton(GameObject go)
        {

        }

        /// <summary>
        /// 传入插入阶梯赛排行数据
        /// </summary>
        /// <param name="RankInfo"></param>
        public virtual void SetData(LadderRankInfoModel RankInfo)
        {
            // The cast happens only once. Later SetData calls keep the first logic even if UiLogic
            // has changed.
            if (m_Logic == null)
            {
                m_Logic = (UiLadderFriendsRankingWindowLogic)UiLogic;
            }            
            m_aRankInfo = RankInfo;
            //我的信息没有叹号和加号
            if (m_Logic != null && m_aRankInfo != null)
            {
                // An entry counts as the local player when its role id equals the world self's
                // SpriteId. Its info button is then hidden, and it is shown for everyone else.
                bool IsMe = (m_aRankInfo.nRoleId == m_Logic.iMoudlePlay.World.Self.SpriteId);
                if (m_SighButton != null)
                {
                    CommonDesigner.SetObjectVisable(m_SighButton.gameObject, !IsMe);
                }
                // SetData shows the add-friend button for other players and hides it again for
                // the local player and for existing friends.
                if (IsMe)
                {
                    if (m_PlusButton != null)
                    {
                        m_PlusButton.gameObject.SetActive(false);
                    }                                       
                }
                else
                {
                    if (m_PlusButton != null)
                    {
                        m_PlusButton.gameObject.SetActive(true);
                    }
                    if (m_Logic.iMoudlePlay.SocialLogic != null)
                    {
                        List<FriendInfo> FriendInfoList = m_Logic.iMoudlePlay.SocialLogic.FriendList;
                        // A linear scan of the friend list. The first matching role id hides the
                        // add-friend button and ends the scan.
                        for (int i = 0; i < FriendInfoList.Count; i++)
                        {
                            if (RankInfo.nRoleId == FriendInfoList[i].RoleId)
                            {
                                if (m_PlusButton != null)
                                {
                                    m_PlusButton.gameObject.SetActive(false);
                                }
                                break; 
                            }
                        }
                    }
                }
            }

            // 设置背景高亮
            if (m_RankingNumBg != null)
            {
                // The number background shows only for ranks above 3. For example, rank 4 shows
                // it, while ranks 1 to 3 and the own-row placeholder's -1 do not.
                CommonDesigner.SetObjectVisable(m_RankingNumBg.gameObject, RankInfo.nRank > 3);
            }

            //是显示前三的图标的 还是显示数字的
            if (m_RankingIcon != null)
                m_RankingIcon.gameObject.SetActive(false);
            // Ranks 1 to 3 show the icon with one sprite per place and hide the number. Ranks
            // above 3 show the number. Ranks below 1 hide both. Without an icon widget, ranks 1 to
            // 3 leave the number label in whatever state it was in before.
            if (RankInfo.nRank < 1 && m_RankingNember != null)
                m_RankingNember.gameObject.SetActive(false);
            if (RankInfo.nRank > 3)
            {
                if (m_RankingNember != null)
                {
                    //设置数字排名
                    m_RankingNember.gameObject.SetActive(true);
                    m_RankingNember.text = RankInfo.nRank.ToString();
                }
            }
            else
            {
                if (RankInfo.nRank >= 1 && m_RankingIcon != null)
                {
                    if (m_RankingIcon != null)
                    {
                        m_RankingIcon.gameObject.SetActive(true);
                    }
                    if (m_RankingNember != null)
                    {
                        m_RankingNember.gameObject.SetActive(false);
                    }
                    if (RankInfo.nRank == 1)
                    {
                        SetIcon(m_RankingIcon, 91202309);
                    }
                    if (RankInfo.nRank == 2)
                    {
                        SetIcon(m_RankingIcon, 91202310);
                    }
                    if (RankInfo.nRank == 3)
                    {
                        SetIcon(m_RankingIcon, 91202311);
                    }                    
                }
            }            
            if (m_HeadIcon != null)
            {
                // The head icon is set only when the career id is in the RoleBase table; otherwise
                // it keeps its previous sprite.
                if (AData<RoleBase>.Dict.ContainsKey(RankInfo.nCarrer))
                {
                    SetIcon(m_HeadIcon, AData<RoleBase>.Dict[RankInfo.nCarrer].GetHeadIconBySex((E_Sex)RankInfo.nSex));
                }
            }
            if (m_Lv != null)
            {
                int nlv = 0;
                // The helper writes the level to display into nlv, and its bool result switches
                // the peak level marker on or off.
                bool b = CommonLogicDesigner.GetOtherPlayerLevel(RankInfo.nLevel, RankInfo.nPeakLevel, ref nlv);
                m_Lv.text = nlv.ToString();
                if (m_uiPeakLevelSwitch != null)
                {
                    m_uiPeakLevelSwitch.SetActive(b);
                }
            }

            if (m_uiCampIcon != null)
            {
                SetHonorIconByID(m_uiCampIcon, RankInfo.powerRankLevel, RankInfo.nCarrer);
            }
            if (m_uiName != null)
            {
                m_uiName.text = RankInfo.strName;
            }
            LadderSmallLevelData LadderData = null;
            // When the grade is not in the table, the name gets a fallback text and the segment
            // icon keeps its previous sprite.
            AData<LadderSmallLevelData>.Dict.TryGetValue(RankInfo.nLadderGrade, out LadderData);
            if (LadderData != null)
            {
                if (m_SegmentIcon != null)
                {
                    SetIcon(m_SegmentIcon, LadderData.nSmallIcon);
                }
                if (m_SegmentName != null)
                {
                    m_SegmentName.text = CTools.GetTextByStrID(LadderData.nName);
                }
            }
            else
            {
                if (m_SegmentName != null)
                {
                    m_SegmentName.text = CTools.GetTextByStrID(90092245);
                }
            }
            //最多有四个技能
            for (int i = 0; i < m_SkillIcon.Count; i++)
            {
                if (m_SkillIcon[i] != null)
                {
                    if (RankInfo.ltSkillId.Count > i)
                    {
                        m_SkillIcon[i].FastSetActive(true);
                        SkillTemplate sskill = null;
                        AData<SkillTemplate>.Dict.TryGetValue(RankInfo.ltSkillId[i], out sskill);
                        if (sskill != null)
                        {
                            SetIcon(m_SkillIcon[i], sskill.icon);
                        }
                    }
                    else
                    {
                        m_SkillIcon[i].FastSetActive(false);
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
		}
    }
}
