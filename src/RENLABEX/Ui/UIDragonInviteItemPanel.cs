/*
 * Fills one row of a list of players who can be invited to the group, and handles the invite
 * click. InitData copies a CanRespRoleInfo into the level, head, camp, name, sex and union
 * widgets, and shows at most one of three state buttons. Clicking the invite button subscribes to
 * the logic's RefreshInviteSomeoneResult and sends the request. A reply for this row's role
 * unsubscribes the row and switches it to the invited button. Init must run, with UiLogic already
 * set, before any click.
 */
using UnityEngine;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 邀请到寻龙团的Item
    /// </summary>
    public class UIDragonInviteItemPanel : NGUIPanelBase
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
        [Header("阵营Icon")]
        private UISprite m_CampIcon;
        [SerializeField]
        [Header("名称")]
        private UILabel m_NameLabel;
        [SerializeField]
        [Header("性别Icon")]
        private UISprite m_SexIcon;
        [SerializeField]
        [Header("工会名称")]
        private UILabel m_UnionNameLabel;
        [SerializeField]
        [Header("邀请按钮")]
        private GameObject m_InviteBtn;
        [SerializeField]
        [Header("已邀请按钮")]
        private GameObject m_HasInviteBtn;
        [SerializeField]
        [Header("已同意按钮")]
        private GameObject m_HasAgreeBtn;
        [SerializeField]
        [Header("名称Table")]
        private UITable m_NameTable;

        /// <summary>
        /// Taken from UiLogic in Init; it supplies both the invite request and the result event
        /// this row listens to.
        /// </summary>
        private UIDragonTeamInviteListLogic InviteLogic;
        /// <summary>
        /// Kept so the click handler and the result handler both use this row's roleId.
        /// </summary>
        private CanRespRoleInfo InviteRoleInfo;

        public override void Init()
        {
            InviteLogic = UiLogic as UIDragonTeamInviteListLogic;
            base.Init();
            InitEvents();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            // A row released before its reply arrives would otherwise stay subscribed to the
            // logic's event.
            if (InviteLogic != null) InviteLogic.RefreshInviteSomeoneResult -= RefreshInviteResult;
            base.Release();
        }

        public void InitData(CanRespRoleInfo vRoleInfo)
        {
            // A null role leaves whatever the row showed before.
            if (vRoleInfo == null) return;

            InviteRoleInfo = vRoleInfo;

            // Clearing all three buttons first means a reused row shows only the button for its
            // current state.
            HideBtns();

            int vLevel = 0;
            // GetOtherPlayerLevel returns whether the peak icon is shown, and writes the level to
            // display into vLevel.
            CommonDesigner.SetObjectVisable(m_PeakLevelIcon, CommonLogicDesigner.GetOtherPlayerLevel(InviteRoleInfo.level, InviteRoleInfo.peaklevel, ref vLevel));
            m_LevelLabel.text = vLevel.ToString();
            SetIcon(m_HeadIcon, CommonLogicDesigner.GetHeadIcon(InviteRoleInfo.careerId, (E_Sex)InviteRoleInfo.sex));
            if (m_CampIcon != null)
            {
                E_Camp vCamp = (E_Camp)InviteRoleInfo.camp;
                // The sprite is still set when the camp is None; only its object is hidden.
                CommonDesigner.SetObjectVisable(m_CampIcon.gameObject, vCamp != E_Camp.None);
                SetCompIcon(m_CampIcon, vCamp);
            }
            m_NameLabel.text = InviteRoleInfo.name;
            SetIcon(m_SexIcon, CommonLogicDesigner.GetSexIconID((E_Sex)InviteRoleInfo.sex));
            m_UnionNameLabel.text = InviteRoleInfo.unionName;

            //邀请状态0未激活1可邀请2已邀请3已同意
            switch (InviteRoleInfo.inviteState)
            {
                // State 0, or any value other than 1 to 3, leaves all three buttons hidden.
                case 1:
                    CommonDesigner.SetObjectVisable(m_InviteBtn, true);
                    break;
                case 2:
                    CommonDesigner.SetObjectVisable(m_HasInviteBtn, true);
                    break;
                case 3:
                    CommonDesigner.SetObjectVisable(m_HasAgreeBtn, true);
                    break;

            }
            // The name and icons just changed, so the table lays its children out again.
            if (m_NameTable != null) m_NameTable.Reposition();
        }

        private void OnInvite(GameObject vObj)
        {
            // Only rows that actually sent a request listen for results, and the handler removes
            // itself after its own reply.
            InviteLogic.RefreshInviteSomeoneResult += RefreshInviteResult;
            InviteLogic.InviteSomeOneUpMsg(InviteRoleInfo.roleId);
        }

        private void OnHasInvite(GameObject vObj)
        {

        }

        private void InitEvents()
        {
            ToolsForUI.AddClickEvent(m_InviteBtn, OnInvite);
            ToolsForUI.AddClickEvent(m_HasInviteBtn, OnHasInvite);
        }

        private void HideBtns ()
        {
            CommonDesigner.SetObjectVisable(m_InviteBtn, false);
            CommonDesigner.SetObjectVisable(m_HasInviteBtn, false);
            CommonDesigner.SetObjectVisable(m_HasAgreeBtn, false);
        }

        /// <summary>
        /// Only a reply whose role id matches this row's role switches the row to invited.
        /// </summary>
        private void RefreshInviteResult(int nRoleId)
        {
            // Results for other roles are ignored, so every subscribed row can share the one
            // event.
            if (InviteRoleInfo == null || nRoleId != InviteRoleInfo.roleId) return;
            InviteLogic.RefreshInviteSomeoneResult -= RefreshInviteResult;
            HideBtns();
            CommonDesigner.SetObjectVisable(m_HasInviteBtn, true);
        }
    }
}
