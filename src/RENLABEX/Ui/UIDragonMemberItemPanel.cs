/*
 * Fills one row of the group member list from a DragonGroupMember and opens a player action menu
 * when the role area is clicked. InitData writes level and peak icon, head, name, union, battle
 * power, sex, job icon and leader mark, and stores the member for the click handler. The click
 * builds a MenuListInfo from the stored member and passes it to the menu list logic reached
 * through CheckLogic. Init must run, with UiLogic set, before a click, and InitData before the
 * first click.
 */
using System.Collections.Generic;
using UnityEngine;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成员列表的Item
    /// </summary>
    public class UIDragonMemberItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("巅峰等级Icon")]
        private GameObject m_PeakLevelIcon;
        [SerializeField]
        [Header("等级")]
        private UILabel m_LevelLabel;
        [SerializeField]
        [Header("头像Icon")]
        private UISprite m_HeadIcon;
        [SerializeField]
        [Header("名称")]
        private UILabel m_NameLabel;
        [SerializeField]
        [Header("工会名称")]
        private UILabel m_UnionNameLabel;
        [SerializeField]
        [Header("领导Icon")]
        private GameObject m_LeaderObj;
        [SerializeField]
        [Header("战斗力")]
        private UILabel m_BattleValueLabel;
        [SerializeField]
        [Header("性别")]
        private UISprite m_uiRoleSex;
        [SerializeField]
        [Header("角色Obj")]
        private GameObject m_RoleObj;
        [SerializeField]
        [Header("职业图标")]
        private UISprite m_uiRoleJob;
        /// <summary>
        /// Cast from UiLogic in Init; used only to reach the menu list logic on click.
        /// </summary>
        private UIDragonTeamCheckLogic CheckLogic;

        /// <summary>
        /// The member last passed to InitData; the click handler reads every menu field from it.
        /// </summary>
        private DragonGroupMember MemberInfo;

        public override void Init()
        {
            CheckLogic = UiLogic as UIDragonTeamCheckLogic;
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

        public void InitData(DragonGroupMember vRoleInfo)
        {
            // A null member leaves the row's previous contents and click target unchanged.
            if (vRoleInfo == null) return;

            MemberInfo = vRoleInfo;

            int vLevel = 0;
            // GetOtherPlayerLevel decides whether the peak icon shows and writes the level to
            // display into vLevel.
            CommonDesigner.SetObjectVisable(m_PeakLevelIcon, CommonLogicDesigner.GetOtherPlayerLevel(MemberInfo.level, MemberInfo.peaklevel, ref vLevel));
            m_LevelLabel.text = vLevel.ToString();
            SetIcon(m_HeadIcon, CommonLogicDesigner.GetHeadIcon(MemberInfo.careerId, (E_Sex)MemberInfo.roleSex));
            m_NameLabel.text = MemberInfo.name;
            m_UnionNameLabel.text = MemberInfo.unionName;
            m_BattleValueLabel.text = MemberInfo.battlePower.ToString();
            SetSexIcon(m_uiRoleSex, (E_Sex)MemberInfo.roleSex);
            if(m_uiRoleSex != null)
            {
                // Re-anchoring after the sex sprite changes keeps the sprite aligned with the
                // widgets it is anchored to.
                m_uiRoleSex.ResetAnchors();
            }
			RoleBase mRoleBase;
			// The job icon is set only when the career id is found in RoleBase.Dict; otherwise the
			// sprite keeps its previous image.
			if (m_uiRoleJob != null && RoleBase.Dict.TryGetValue(MemberInfo.careerId, out mRoleBase) && mRoleBase != null)
			{
				SetIcon(m_uiRoleJob, mRoleBase.oJobIconBig2);
			}
            if (MemberInfo.isLeader)
            {
                CommonDesigner.SetObjectVisable(m_LeaderObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_LeaderObj, false);
            }

            // Registered on each InitData call; the handler reads MemberInfo at click time, so it
            // always uses the latest member.
            ToolsForUI.AddClickEvent(m_RoleObj, OnClickRoleInfo);
        }

        private void OnClickRoleInfo(GameObject vObj)
        {
            // The menu offers these four actions in this order.
            List<E_MenuButtonListItemType> vMenuList = new List<E_MenuButtonListItemType>();
            vMenuList.Add(E_MenuButtonListItemType.ViewPlayer);
            vMenuList.Add(E_MenuButtonListItemType.InviteToTeam);
            vMenuList.Add(E_MenuButtonListItemType.Chat);
            vMenuList.Add(E_MenuButtonListItemType.InviteToGuild);

            MenuListInfo vMenuListInfo = new MenuListInfo(MemberInfo.roleId, MemberInfo.name, MemberInfo.battlePower, 0);
            vMenuListInfo.AddMenuItemType(vMenuList);
            // Members in this list are always reported to the menu as online.
            vMenuListInfo.bIsOnLine = true;
            vMenuListInfo.nCarrer = MemberInfo.careerId;
            vMenuListInfo.nCamp = MemberInfo.camp;
            vMenuListInfo.UnionName = MemberInfo.unionName;
            vMenuListInfo.LevelNum = MemberInfo.level;
            vMenuListInfo.PeakLevel = MemberInfo.peaklevel;
            // The clicked object's world position is where the menu is placed.
            vMenuListInfo.vPosition = vObj.transform.position;
            vMenuListInfo.eSex = (E_Sex)MemberInfo.roleSex;

            CheckLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(vMenuListInfo);
        }

    }
}
