/*
 * One row of the union teach member list, built from a message.TranerInfo. SetData wraps the data
 * in a CUnionMemberInfo and fills level, peak marker, head icon, name, sex icon, teach count and
 * job. It then shows at most one of the give and receive buttons, chosen by GetTeachType. Each
 * button first checks that the teach activity is open, then sends message 824 with type 0 or 1.
 * Clicking the row opens the player menu for any member other than the local player.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 预约，申请成员。
    /// </summary>
    public class UiunionTeachMemberItemPanel : NGUIPanelBase
    {
        [Tooltip("整条点击区域")]
        public GameObject m_objClickArea = null;


        [SerializeField]
        [Tooltip("玩家的等级")]
        private UILabel m_uiLevelLabel = null;

        [SerializeField]
        [Tooltip("玩家的巅峰等级标志")]
        private GameObject m_uiLevelPeak = null;

        [SerializeField]
        [Tooltip("玩家的头像")]
        private UISprite m_uiHeadSprite = null;

        [SerializeField]
        [Tooltip("玩家的名字")]
        private UILabel m_uiNameLabel = null;

        [SerializeField]
        [Tooltip("玩家的性别")]
        private UISprite m_uiSexSprite = null;

        [SerializeField]
        [Tooltip("玩家的剩余传授次数")]
        private UILabel m_uiCountLabel = null;

        [SerializeField]
        [Tooltip("职位")]
        private UILabel m_uiPlayerJob = null;
        [SerializeField]
        [Tooltip("传功")]
        private GameObject m_uiObjGiveEnergy = null;
        [SerializeField]
        [Tooltip("被传功")]
        private GameObject m_uiObjReceiveEnergy = null;

        private UiUnionTeachMemberListLogic m_uiLogic = null;

        /// <summary>
        /// Null until SetData gets a non-null value. SetSexSprite and both button handlers read it
        /// without a check.
        /// </summary>
        private message.TranerInfo m_aMemberInfo = null;

        private CUnionMemberInfo m_cUnionMemberInfo = null;

        private UiUnionTeachRequestLogic mUiUnionTeachRequestLogic = null;

        public override void Init()
        {
            // Click handlers are registered before base.Init, and m_uiLogic is taken first because
            // the handlers use it.
            m_uiLogic = UiLogic as UiUnionTeachMemberListLogic;
            ToolsForUI.AddClickEvent(m_objClickArea, OnClickPopupMenuList);
            ToolsForUI.AddClickEvent(m_uiObjGiveEnergy, OnClickGiveEnergy);
            ToolsForUI.AddClickEvent(m_uiObjReceiveEnergy, OnClickReceiveEnergy);
            base.Init();
        }

        public void SetData(message.TranerInfo info)
        {
            m_aMemberInfo = info;
            // A null info clears m_aMemberInfo but leaves m_cUnionMemberInfo and every widget from
            // the previous data.
            if (null == m_aMemberInfo)
            {
                return;
            }
            m_cUnionMemberInfo = new CUnionMemberInfo(info);
            int peakNum = 0;
            // The peak marker follows the return value, while the label shows peakNum in both
            // cases.
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_aMemberInfo.level, m_aMemberInfo.peakLevel, ref peakNum))
            {
                CommonDesigner.SetObjectVisable(m_uiLevelPeak, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiLevelPeak, false);
            }
            if (null != m_uiLevelLabel)
            {
                m_uiLevelLabel.text = peakNum.ToString();
            }
            if (null != m_uiHeadSprite)
            {
                if (AData<RoleBase>.Dict.ContainsKey(m_aMemberInfo.career))
                {
                    RoleBase data = null;
                    //加载指定职业人物
                    if (AData<RoleBase>.Dict.TryGetValue(m_aMemberInfo.career, out data))
                    {
                        SetIcon(m_uiHeadSprite, data.GetHeadIconBySex((E_Sex)m_aMemberInfo.sex));
                    }
                }

            }

            if (null != m_uiNameLabel)
            {
                m_uiNameLabel.text = m_aMemberInfo.name;
            }

            SetSexSprite();

            if (null != m_uiCountLabel)
            {
                // {0} is tranNum and {1} is the teach limit for the member's vipLevel, the same
                // pair the request dialog shows.
                m_uiCountLabel.text = CTools.GetTextByStrID(90098011, m_aMemberInfo.tranNum, CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(m_aMemberInfo.vipLevel));
            }
            if (null != m_uiPlayerJob)
            {
                m_uiPlayerJob.text = m_uiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)m_aMemberInfo.job);
            }
            // eNull hides both buttons. There is no default case, so any other enum value leaves
            // both buttons as they were.
            switch (m_uiLogic.MoudlePlay.LogicUnion.GetTeachType(m_cUnionMemberInfo))
            {
                case CLogicUnion.UnionTeachType.eNull:
                    CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, false);
                    CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, false);
                    break;
                case CLogicUnion.UnionTeachType.eToTeacherReq:
                    CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, true);
                    CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, false);
                    break;
                case CLogicUnion.UnionTeachType.eToTrainEenrgyReq:
                    CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, false);
                    CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, true);
                    break;
            }
        }

        public void SetSexSprite()
        {
            if (null != m_uiSexSprite)
            {
                ToolsForUI.FastSetActive(m_uiSexSprite, true);
                // Anchors are refreshed right after activation so the sprite lays out before its
                // icon is set.
                m_uiSexSprite.UpdateAnchors();
            }
            // Sex 0 selects icon 91202386 and any other value selects 91202387, passed straight to
            // SetIcon.
            if (m_aMemberInfo.sex == 0)
            {
                SetIcon(m_uiSexSprite, 91202386);
            }
            else
            {
                SetIcon(m_uiSexSprite, 91202387);
            }
        }

        private void OnClickGiveEnergy(GameObject go)
        {
            // When the activity is closed, notice 90098010 is shown and nothing is sent.
            if (!m_uiLogic.MoudlePlay.LogicUnion.CheckUnionActivityOpenState(UnionConfigData.GetData().teach_action_id))
            {
                m_uiLogic.MoudlePlay.ShowNotice(90098010, (int)UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            // Type 0 here matches the request dialog, which sends 0 for eToTeacherReq.
            m_uiLogic.MoudlePlay.LogicUnion.SendCInviteIsBeTranMsg824(m_aMemberInfo.roleId, 0);
        }
        private void OnClickReceiveEnergy(GameObject go)
        {
            if (!m_uiLogic.MoudlePlay.LogicUnion.CheckUnionActivityOpenState(UnionConfigData.GetData().teach_action_id))
            {
                m_uiLogic.MoudlePlay.ShowNotice(90098010, (int)UiMainNoticeLogic.ENoticeType.Normal);
                return;
            }
            // Type 1 matches the request dialog's value for every other teach type.
            m_uiLogic.MoudlePlay.LogicUnion.SendCInviteIsBeTranMsg824(m_aMemberInfo.roleId, 1);
        }
        private void OnClickPopupMenuList(GameObject go)
        {
            if (null != m_uiLogic && null != m_cUnionMemberInfo)
            {
                // The local player's own row opens no menu.
                if (m_uiLogic.MoudlePlay.World.Self.SpriteId != m_cUnionMemberInfo.RoleId)
                {
                    OpenMenuList();
                }
            }
        }

        public void OpenMenuList()
        {
            MenuListInfo menuListInfo = GetMenuListInfo();

            // menuListInfo is passed by ref so GetGeneralButtonMenuList can change it before
            // OpenMenuList uses it.
            m_uiLogic.MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref menuListInfo, true);

            m_uiLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, m_uiLogic.MoudlePlay.UiMenuListLogic.ExecuteAction);
        }

        public MenuListInfo GetMenuListInfo()
        {
            // The constructor leaves the remaining numeric fields at 0 and the icon null, and the
            // lines below fill them in. bIsOnLine is set true for every member.
            MenuListInfo menuListInfo = new MenuListInfo(m_cUnionMemberInfo.RoleId, m_cUnionMemberInfo.RoleName, m_cUnionMemberInfo.RolePower, 0, null, 0, 0, 0, 0, 0, 0);
            menuListInfo.bIsOnLine = true;
            menuListInfo.eSex = (E_Sex)m_cUnionMemberInfo.RoleSex;
            if (AData<RoleBase>.Dict.ContainsKey(m_cUnionMemberInfo.RoleCareer))
            {
                RoleBase data = null;
                //加载指定职业人物
                if (AData<RoleBase>.Dict.TryGetValue(m_cUnionMemberInfo.RoleCareer, out data))
                {
                    menuListInfo.strIcon = data.GetHeadIconBySex((E_Sex)m_cUnionMemberInfo.RoleSex);
                }
            }
            menuListInfo.nCarrer = m_cUnionMemberInfo.RoleCareer;
            menuListInfo.nCamp = (int)m_cUnionMemberInfo.CampType;
            menuListInfo.LevelNum = m_cUnionMemberInfo.RoleLvl;
            menuListInfo.PeakLevel = m_cUnionMemberInfo.RolePeakLvl;
            // The union name is the local player's own union, read from playerUnionInfo rather
            // than from the member's data.
            menuListInfo.UnionName = m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionName;
            menuListInfo.HonorLevel = m_cUnionMemberInfo.HonorLevel;
            return menuListInfo;
        }

        public override void Release()
        {
            // Clearing m_uiLogic makes OnClickPopupMenuList do nothing after release.
            m_uiLogic = null;
            base.Release();
        }
    }
}
