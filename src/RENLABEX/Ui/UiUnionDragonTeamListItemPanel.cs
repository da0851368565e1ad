/*
 * Draws one dragon team row in the union member list. InitData copies a CUnionDragonTeamInfo into
 * the labels and icons and works out bApply. The check button passes the group id and bApply to
 * CheckDragonTeam, and the leader button opens the social menu. Init sets m_logic and registers
 * both click handlers. InitData ignores a null info and keeps the row's previous content.
 */
namespace RENLABEX.Ui
{
    using Data;
    using UnityEngine;
    using System;

    public class UiUnionDragonTeamListItemPanel : MemberListBasePanel
    {
        [SerializeField, Header("巅峰等级Icon")]
        private GameObject m_PeakLevelIcon;
        [SerializeField, Header("等级")]
        private UILabel m_LevelLabel;
        [SerializeField, Header("头像Icon")]
        private UISprite m_HeadIcon;
        [SerializeField, Header("名称")]
        private UILabel m_LeaderNameLabel;
        [SerializeField, Header("角色性别")]
        private UISprite m_uiRoleSex;

        [SerializeField, Header("工会名称")]
        private UILabel m_UnionNameLabel;
        [SerializeField, Header("非筹备期人数")]
        private UILabel m_MemberNumLabel;

        [SerializeField, Header("团队Icon")]
        private UISprite m_TeamlIcon;
        [SerializeField, Header("团队IconBG")]
        private UISprite m_TeamlIconBG;
        [SerializeField, Header("团队名称")]
        private UILabel m_TeamName;
        [SerializeField, Header("团队等级")]
        private UILabel m_TeamLevel;
        [SerializeField, Header("查看按钮")]
        private GameObject m_CheckBtn;
        [SerializeField, Header("点击队长按钮")]
        private GameObject m_LeaderBtn;
        [SerializeField, Header("Vip图标")]
        private UISprite m_spVip;

        UiUnionMemberListLogic m_logic;

        /// <summary>
        /// Set by InitData and read by both click handlers, which always use the latest value.
        /// </summary>
        public Game.CUnionDragonTeamInfo DragonTeamInfo = null;
        private bool bApply;

        public override void Init()
        {
            m_logic = UiLogic as UiUnionMemberListLogic;
            base.Init();
            RegisterEvents();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            CancleEvents();
            base.Release();
        }

        void UpdateApplyDragonGroup(string strDragonTeam)
        {
            if (DragonTeamInfo != null && DragonTeamInfo.groupId.Equals(strDragonTeam))
            {

            }
        }

        public void InitData(Game.CUnionDragonTeamInfo vDragonTeamInfo)
        {
            if (vDragonTeamInfo == null)
            {
                return;
            }
            DragonTeamInfo = vDragonTeamInfo;
            int vLevel = 0;
            // GetOtherPlayerLevel writes the level to display into vLevel and returns whether the
            // peak level icon is shown.
            CommonDesigner.SetObjectVisable(m_PeakLevelIcon, CommonLogicDesigner.GetOtherPlayerLevel(DragonTeamInfo.level, DragonTeamInfo.peaklevel, ref vLevel));
            if (m_LevelLabel != null)
            {
                m_LevelLabel.text = vLevel.ToString();
            }
            // The head icon is chosen from the leader's career and sex. The sex value is cast to
            // E_Sex for both the head icon and the sex icon.
            this.SetIcon(this.m_HeadIcon, CommonLogicDesigner.GetHeadIcon(DragonTeamInfo.leaderCareerId, (E_Sex)DragonTeamInfo.leaderSex));
            SetSexIcon(m_uiRoleSex, (E_Sex)DragonTeamInfo.leaderSex);
            if (m_uiRoleSex != null)
            {
                // Recomputes the sex sprite's anchors after its icon is set.
                m_uiRoleSex.ResetAnchors();
            }

            if (m_UnionNameLabel != null)
            {
                m_UnionNameLabel.text = DragonTeamInfo.leaderUnionName;
            }
            if (m_LeaderNameLabel != null)
            {
                m_LeaderNameLabel.text = DragonTeamInfo.leaderName;
            }
            // For example, a groupSize of 3 with a DragonTeamMaxRoleNum of 10 shows 3/10.
            int nCapacity = RENLABEX.Data.GameConfigData.Get().DragonTeamMaxRoleNum;

            if (m_MemberNumLabel != null)
            {
                m_MemberNumLabel.text = DragonTeamInfo.groupSize.ToString() + "/" + nCapacity;
            }
            if (m_TeamlIcon != null)
            {
                this.SetIcon(this.m_TeamlIcon, DragonTeamInfo.icon);
            }
            if (m_TeamlIconBG != null)
            {
                this.SetIcon(m_TeamlIconBG, DragonTeamInfo.iconBackGround);
            }
            m_TeamName.text = DragonTeamInfo.groupName;
            m_TeamLevel.text = DragonTeamInfo.grouplevel.ToString();
            // bApply is true only when applyState is 1 and the player has RoleInfo but no
            // DragonGroupMajorInfo. In every other case, false goes to CheckDragonTeam.
            bApply = DragonTeamInfo.applyState == 1 && m_logic.MoudlePlay.RoleInfo != null && m_logic.MoudlePlay.RoleInfo.DragonGroupMajorInfo == null;
            if (m_spVip != null)
            {
                // Team rows always hide the VIP icon.
                m_spVip.gameObject.SetActive(false);
            }
        }

        private void OnCheck(GameObject vObj)
        {
            // Passes the cached bApply instead of working it out again, so the value reflects the
            // state when InitData last ran.
            m_logic.CheckDragonTeam(DragonTeamInfo.groupId, bApply);
        }

        private void OnClickLeader(GameObject go)
        {
            // The menu opens only for other players; clicking one's own team leader does nothing.
            if (m_logic.MoudlePlay.World.Self.SpriteId != DragonTeamInfo.leaderId)
            {
                m_logic.MoudlePlay.SocialLogic.OpenMenuList(DragonTeamInfo, Vector2.zero);
            }
        }

        void RegisterEvents()
        {
            ToolsForUI.AddClickEvent(m_CheckBtn, OnCheck);
            ToolsForUI.AddClickEvent(m_LeaderBtn, OnClickLeader);
        }

        void CancleEvents()
        {
        }

        void HideBtns()
        {
            CommonDesigner.SetObjectVisable(m_CheckBtn, false);
        }

        public override int GetObjUiType()
        {
            return 3;
        }

    }
}
