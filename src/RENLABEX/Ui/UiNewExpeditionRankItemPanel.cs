/*
 * Fills one row of the expedition ranking list, and the same panel also serves as the player's own
 * row in the ranking window. Init casts the owning UiLogic to the rank window logic and hooks the
 * view-role and add-friend buttons. SetData then stores the record and fills the rank badge or
 * number, head icon, level, title, name, power, skill icons and rage marker. Both button handlers
 * read the role id from the stored record when clicked, so SetData with a record must run before
 * any click. Release drops the stored record and the logic reference.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiNewExpeditionRankItemPanel : NGUIPanelBase
    {
        [SerializeField,Tooltip("排名前三图标")]
        public RenlabexUISprite m_RankingIcon = null;
        [SerializeField, Tooltip("排名数字")]
        public UILabel m_RankingNumber = null;
        [SerializeField, Tooltip("头像")]
        public RenlabexUISprite m_HeadIcon = null;
        [SerializeField, Tooltip("等级")]
        public UILabel m_Lv = null;
        [SerializeField, Tooltip("巅峰等级开关")]
        private GameObject m_uiPeakLevelSwitch = null;
        [SerializeField, Tooltip("头衔")]
        private UISprite m_uiCampIcon = null;
        [SerializeField, Tooltip("名字")]
        public UILabel m_uiName = null;
        [SerializeField, Tooltip("魔王图标")]
        public GameObject m_objRage = null;
        [SerializeField, Tooltip("战力")]
        public UILabel m_uiGsNum = null;
        [SerializeField, Tooltip("叹号按钮")]
        public UIButton m_SighButton = null;
        [SerializeField, Tooltip("加号按钮")]
        public UIButton m_PlusButton = null;
        [SerializeField, Tooltip("技能图标")]
        public List<RenlabexUISprite> m_SkillIcon = new List<RenlabexUISprite>();
        [SerializeField, Tooltip("排名前三以外的排名背景")]
        public RenlabexUISprite m_RankingNumBg = null;

        /// <summary>
        /// Record from the last SetData call, kept so the button handlers act on the role currently
        /// shown in this row.
        /// </summary>
        protected NewExpeditionRankInfoModel m_aRankInfo;
        protected UiNewExpeditionRankWndLogic m_Logic = null;
        public override void Init()
        {
            base.Init();
            // UiLogic must already be assigned before Init, and it must be a
            // UiNewExpeditionRankWndLogic or the cast throws.
            m_Logic = (UiNewExpeditionRankWndLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_SighButton, SighButton);
            ToolsForUI.AddClickEvent(m_PlusButton, PlusButton);
        }

        private void SighButton(GameObject go)
        {
            // Asks the logic to show the details of the role in this row.
            m_Logic.LookRoleParam(m_aRankInfo.nRoleId);
        }
        private void PlusButton(GameObject go)
        {
            // The friend request is sent only when the social module exists, so without it the
            // button does nothing.
            if (m_Logic.MoudlePlay.SocialLogic != null)
                m_Logic.MoudlePlay.SocialLogic.SendApplyFriendMsg(m_aRankInfo.nRoleId);
        }

        public virtual void SetData(NewExpeditionRankInfoModel RankInfo)
        {
            m_aRankInfo = RankInfo;
            // With a null record the method returns early, and every widget keeps what the
            // previous SetData put there.
            if (RankInfo == null)
            {
                return;
            }
            // The row is the player's own when its role id equals the local player's sprite id.
            bool isSelf = RankInfo.nRoleId == m_Logic.MoudlePlay.World.Self.SpriteId;
            //查看对方的按钮不显示在自己的排行上
            CommonDesigner.SetObjectVisable(m_SighButton,!isSelf);
            if (isSelf)
            {
                // Your own row hides both the view button and the add-friend button.
                CommonDesigner.SetObjectVisable(m_PlusButton,false);
            }
            else
            {
                // When SocialLogic exists, the plus button is shown, then hidden if the row is a friend.
                if (m_Logic.MoudlePlay.SocialLogic != null)
                {
                    CommonDesigner.SetObjectVisable(m_PlusButton, true);
                    List<FriendInfo> friendList = m_Logic.MoudlePlay.SocialLogic.FriendList;
                    // Linear scan of the friend list. The first matching role id hides the button
                    // and stops the loop.
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (RankInfo.nRoleId == friendList[i].RoleId)
                        {
                            CommonDesigner.SetObjectVisable(m_PlusButton, false);
                            break;
                        }
                    }
                }
                else
                {
                    // With no social module the button still shows, but PlusButton then sends
                    // nothing.
                    CommonDesigner.SetObjectVisable(m_PlusButton, true);
                }

            }

            // Ranks above 3 show the number and its background, and ranks 1 to 3 show a badge
            // instead. Rank 0 or below shows none of the three. For example, rank 5 shows the
            // label "5", rank 2 shows the badge, and rank 0 leaves the rank area empty.
            CommonDesigner.SetObjectVisable(m_RankingNumBg, RankInfo.nRank > 3);
            CommonDesigner.SetObjectVisable(m_RankingNumber,RankInfo.nRank > 3);
            CommonDesigner.SetObjectVisable(m_RankingIcon,RankInfo.nRank <= 3 && RankInfo.nRank > 0);

            if (RankInfo.nRank > 3)
            {
                if(m_RankingNumber!=null)
                    m_RankingNumber.text = RankInfo.nRank.ToString();

            }
            else
            {
                if (RankInfo.nRank >= 1)
                {
                    if(m_RankingIcon!=null)
                    {
                        // Each of ranks 1, 2 and 3 maps to its own sprite id.
                        if (RankInfo.nRank == 1)
                        {
                            //rank 1
                            SetIcon(m_RankingIcon, 91202309);
                        }
                        if (RankInfo.nRank == 2)
                        {
                            //rank 2
                            SetIcon(m_RankingIcon, 91202310);
                        }
                        if (RankInfo.nRank == 3)
                        {
                            //rank 3
                            SetIcon(m_RankingIcon, 91202311);
                        }
                    
                    }
                }
            }

            // The head icon comes from the RoleBase entry for the career, picked by sex. An
            // unknown career leaves the previous icon in place.
            if(m_HeadIcon!=null&&AData<RoleBase>.Dict.ContainsKey(RankInfo.nCarrer))
            {
                SetIcon(m_HeadIcon, AData<RoleBase>.Dict[RankInfo.nCarrer].GetHeadIconBySex((E_Sex)RankInfo.nSex));
            }

            if(m_Lv!=null)
            {
                int replacedLevel = 0;
                // The helper writes the level to display into replacedLevel, and its return value
                // toggles the peak-level marker. Both are skipped when the level label is missing.
                bool show = CommonLogicDesigner.GetOtherPlayerLevel(RankInfo.nLevel, RankInfo.nPeakLevel, ref replacedLevel);
                m_Lv.text = replacedLevel.ToString();
                CommonDesigner.SetObjectVisable(m_uiPeakLevelSwitch, show);
            }

            //头衔
            if (m_uiCampIcon != null) SetHonorIconByID(m_uiCampIcon, RankInfo.powerRankLevel, RankInfo.nCarrer);

            if (m_uiName != null) m_uiName.text = RankInfo.strName;

            if (m_uiGsNum != null) m_uiGsNum.text = RankInfo.powerGs.ToString();

            // Slot i is shown only when the record has more than i skill ids. For example, with 4
            // slots and 2 skills, slots 0 and 1 are shown and slots 2 and 3 are hidden. A skill id
            // missing from the template table leaves its slot visible with its old icon.
            for (int idx = 0; idx < m_SkillIcon.Count; idx++)
            {
                if (m_SkillIcon[idx] != null)
                {
                    if (RankInfo.ltSkillId.Count > idx)
                    {
                        ToolsForUI.FastSetActive(m_SkillIcon[idx],true);
                        SkillTemplate skillTemp = null;
                        AData<SkillTemplate>.Dict.TryGetValue(RankInfo.ltSkillId[idx], out skillTemp);
                        if (skillTemp != null)
                        {
                            SetIcon(m_SkillIcon[idx], skillTemp.icon);
                        }
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_SkillIcon[idx], false);
                    }
                }
            }
            CommonDesigner.SetObjectVisable(m_objRage, RankInfo.bIsRage);
        }
        public override void Release()
        {
            // Clearing both references means the button handlers must not fire again until Init
            // and SetData run again.
            m_aRankInfo = null;
            m_Logic = null;
            base.Release();
        }
    }
}
