/*
 * Shows one union member as a basic row: avatar, name, position, level, power, online state, teach
 * buttons, honor and VIP icon. Init hooks the row's click areas, takes the owning
 * UiUnionMemberListLogic from UiLogic and subscribes UpdateMemberInfo to the union logic's
 * EventInviteIsBeTranResult; Release removes that subscription. Every row receives the event, and
 * each row redraws only when the RoleId matches the member last passed to SetData. The abstract
 * MemberListBasePanel lets list code ask a row which kind it is through GetObjUiType.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会成员基础信息Item
    /// </summary>
    /// 
    public class UiUnionMemberBasicListItemPanel : MemberListBasePanel
    {
        [Tooltip("整条点击区域")]
        public GameObject m_objClickArea;
        [Tooltip("头像")]
        public RenlabexUISprite m_uiSpriteIcon;
        [Tooltip("名字")]
        public UILabel m_uiLabelName;
        [SerializeField][Tooltip("头衔")]
        public UISprite m_uispriteHonor;
        [Tooltip("职位")]
        public UILabel m_uiLabelPosition;
        [Tooltip("等级")]
        public UILabel m_uiLabelLevel;
        [Tooltip("等级对应背景")]
        public GameObject m_uiLevelBg;
        [Tooltip("巅峰等级背景")]
        public GameObject m_uiPeakLevelBg;
        [Tooltip("战力")]
        public UILabel m_uiLabelPower;
        [Tooltip("是否在线")]
        public UILabel m_uiLabelIsOnLine;

        [Tooltip("传功")]
        public GameObject m_uiObjGiveEnergy;
        [Tooltip("被传功")]
        public GameObject m_uiObjReceiveEnergy;

        [Tooltip("寻龙团名称")]
        public UILabel m_uiLabelDragonTeam;

        [Tooltip("自己的背景")]
        public GameObject m_uiSelfBg;
        [Tooltip("他人的背景")]
        public GameObject m_uiOtherMemberBg;
        /// <summary>
        /// The member currently shown; the click handlers and the filter in UpdateMemberInfo read
        /// it, and it stays null until SetData runs.
        /// </summary>
        private CUnionMemberInfo m_cUnionMemberInfo;

        private UiUnionMemberListLogic m_uiLogic;
        /// <summary>
        /// Created on the first teach click and reused by later clicks on this row.
        /// </summary>
        UiUnionTeachRequestLogic mUiUnionTeachRequestLogic;
        //vip图标
        [SerializeField]
        [Header("Vip图标")]
        private UISprite m_spVip;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objClickArea, OnPopUpMenuList);
            ToolsForUI.AddClickEvent(m_uiObjGiveEnergy, OnClickGiveEnergy);
            ToolsForUI.AddClickEvent(m_uiObjReceiveEnergy, OnClickReceiveEnergy);
            // UiLogic has to be a UiUnionMemberListLogic and be assigned before Init, because both
            // the cast and the subscription below depend on it.
            m_uiLogic = (UiUnionMemberListLogic)UiLogic;
            // This subscription is matched by the removal in Release; without that removal the
            // union logic keeps calling this row after it is released.
            m_uiLogic.MoudlePlay.LogicUnion.EventInviteIsBeTranResult += UpdateMemberInfo;
        }

        private void OnClickGiveEnergy(GameObject go)
        {
            // Both teach buttons share one request logic and differ only in the teach type they
            // pass: MemberGive here, MemberGet in OnClickReceiveEnergy.
            if (mUiUnionTeachRequestLogic == null)
            {
                mUiUnionTeachRequestLogic = new UiUnionTeachRequestLogic();
            }
            mUiUnionTeachRequestLogic.Open(m_cUnionMemberInfo, CLogicUnion.UnionTeachType.MemberGive);
        }

        private void OnClickReceiveEnergy(GameObject go)
        {
            if (mUiUnionTeachRequestLogic == null)
            {
                mUiUnionTeachRequestLogic = new UiUnionTeachRequestLogic();
            }
            mUiUnionTeachRequestLogic.Open(m_cUnionMemberInfo, CLogicUnion.UnionTeachType.MemberGet);
        }

        private void OnPopUpMenuList(GameObject go)
        {
            if (m_uiLogic != null && m_cUnionMemberInfo != null)
            {
                // The menu opens only for other members; when the local player's SpriteId equals
                // this row's RoleId, nothing happens.
                if (m_uiLogic.EventShowMenuList != null && m_uiLogic.MoudlePlay.World.Self.SpriteId != m_cUnionMemberInfo.RoleId)
                {
                    m_uiLogic.EventShowMenuList(m_cUnionMemberInfo);
                }
            }
        }

        /// <summary>
        /// 更新成员信息
        /// </summary>
        /// <param name="cUnionMemberInfo"></param>
        private void UpdateMemberInfo(CUnionMemberInfo cUnionMemberInfo)
        {
            if (cUnionMemberInfo == null || m_cUnionMemberInfo == null)
                return;
            // Updates for other members are ignored, and a match redraws the whole row through
            // SetData.
            if (cUnionMemberInfo.RoleId == m_cUnionMemberInfo.RoleId)
            {
                SetData(cUnionMemberInfo);
            }
        }

        /// <summary>
        /// 设置ui数据
        /// </summary>
        /// <param name="cUnionMemberInfo"></param>
        public void SetData(CUnionMemberInfo cUnionMemberInfo)
        {
            // cUnionMemberInfo is read without a null check, so callers must pass a member.
            m_cUnionMemberInfo = cUnionMemberInfo;
            //  头像
            if (m_uiSpriteIcon != null)
            {
                // An unknown career leaves the avatar as it was, but the online graying below is
                // still applied.
                if (AData<RoleBase>.Dict.ContainsKey(cUnionMemberInfo.RoleCareer))
                {
                    RoleBase tempRoleBase;
                    if (AData<RoleBase>.Dict.TryGetValue(cUnionMemberInfo.RoleCareer, out tempRoleBase))
                    {
                        SetIcon(m_uiSpriteIcon, tempRoleBase.GetHeadIconBySex((E_Sex)cUnionMemberInfo.RoleSex), null);
                    }
                }
                m_uiSpriteIcon.gray = !cUnionMemberInfo.RoleIsOnLine;
            }

            // 名字
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = cUnionMemberInfo.RoleName;
            }

            //  职位

            UpdateMemberPositionDisPlay(m_cUnionMemberInfo);

            //  等级
            int nlevel = 0;
            // nlevel starts at 0 and is filled through ref; the return value alone decides whether
            // the peak-level background is shown.
            if (CommonLogicDesigner.GetOtherPlayerLevel(cUnionMemberInfo.RoleLvl, cUnionMemberInfo.RolePeakLvl, ref nlevel))
            {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiPeakLevelBg, false);
            }

            if (m_uiLabelLevel != null)
            {
                m_uiLabelLevel.text = nlevel.ToString();
            }

            // 战力
            if (m_uiLabelPower != null)
            {
                m_uiLabelPower.text = cUnionMemberInfo.RolePower.ToString();
            }

            if (m_uiLabelDragonTeam != null)
            {
                m_uiLabelDragonTeam.text = cUnionMemberInfo.DragonTeamName;
            }

            // 是否在线 最后离线时间
            if (m_uiLabelIsOnLine != null)
            {
                // The label is shown for both states; only its text differs.
                m_uiLabelIsOnLine.gameObject.SetActive(true);
                if (cUnionMemberInfo.RoleIsOnLine)
                {
                    //设置成在线
                    m_uiLabelIsOnLine.text = CTools.GetTextByStrID(90095874);
                }
                else
                {
                    string strTime = string.Empty;
                    // OfflineTime is divided by 60 before GetTime, which treats its input as
                    // minutes; for example, 7200 becomes 120 and falls into the hour branch with
                    // 2.
                    GetTime(cUnionMemberInfo.OfflineTime / 60, out strTime);
                    m_uiLabelIsOnLine.text = strTime;
                }
            }

            if (m_uiSelfBg != null && m_uiOtherMemberBg != null)
            {
                // Here the own row is detected by comparing with RoleInfo.RoleId, while
                // OnPopUpMenuList compares with World.Self.SpriteId.
                if (cUnionMemberInfo.RoleId == m_uiLogic.MoudlePlay.RoleInfo.RoleId)
                {
                    m_uiSelfBg.SetActive(true);
                    m_uiOtherMemberBg.SetActive(false);
                }
                else
                {
                    m_uiSelfBg.SetActive(false);
                    m_uiOtherMemberBg.SetActive(true);
                }
            }

            // While the teach activity is not open, both teach buttons are hidden whatever
            // GetTeachType would return.
            if (!m_uiLogic.MoudlePlay.LogicUnion.CheckUnionActivityOpenState(UnionConfigData.GetData().teach_action_id))
            {
                CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, false);
                CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, false);
            }
            else
            {
                // Default hides both buttons, MemberGive shows only the give button and MemberGet
                // shows only the receive button; any other value leaves both as they were.
                switch (m_uiLogic.MoudlePlay.LogicUnion.GetTeachType(cUnionMemberInfo))
                {
                    case CLogicUnion.UnionTeachType.Default:
                        CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, false);
                        CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, false);
                        break;
                    case CLogicUnion.UnionTeachType.MemberGive:
                        CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, true);
                        CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, false);
                        break;
                    case CLogicUnion.UnionTeachType.MemberGet:
                        CommonDesigner.SetObjectVisable(m_uiObjGiveEnergy, false);
                        CommonDesigner.SetObjectVisable(m_uiObjReceiveEnergy, true);
                        break;
                }
            }
            //头衔
            if (m_uispriteHonor != null)
            {
                // The honor sprite is switched on first, then hidden again when SetHonorIconByID
                // reports no icon for this honor level and career.
                m_uispriteHonor.FastSetActive(true);
                if (!SetHonorIconByID(m_uispriteHonor, cUnionMemberInfo.HonorLevel, cUnionMemberInfo.RoleCareer))
                {
                    m_uispriteHonor.FastSetActive(false);
                }
            }

            //设置vip
            if (m_spVip != null)
            {
                int iconid = VipData.GetIconIdByVipLv(cUnionMemberInfo.RoleVip);
                // An icon id of 0 or below hides the VIP sprite.
                if (iconid > 0)
                {
                    m_spVip.gameObject.SetActive(true);
                    SetIcon(m_spVip, iconid);
                }
                else
                {
                    m_spVip.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="nTime">分钟</param>
        /// <param name="strTime"></param>
        private void GetTime(long nTime, out string strTime)
        {
            // The branches are checked from largest to smallest, and any value above 43200 gets a
            // single fixed text with no number.
            if (nTime > 43200)
            {
                strTime = CTools.GetTextByStrID(90095297);
                return;
            }

            // Integer division truncates: for example, 3000 gives 3000/1440 = 2 in the day text.
            if (nTime >= 24*60)
            {
                strTime = CTools.GetTextByStrID(90095647) + " " +
                          string.Format(CTools.GetTextByStrID(90090409), nTime/(24*60));
                return;
            }

            // Values from 60 to 1439 are shown as whole hours; for example, 150 gives 2.
            if (nTime >= 60)
            {
                strTime = CTools.GetTextByStrID(90095647) + " " +
                          string.Format(CTools.GetTextByStrID(90090410), nTime/60);
                return;
            }

            // Exactly 0 gets its own text. Values from 1 to 59, and any negative value, fall into
            // the minute branch and show the number itself.
            if (nTime == 0)
            {
                strTime = CTools.GetTextByStrID(90095875);
            }
            else
            {
                strTime = CTools.GetTextByStrID(90095647) + " " +
                          string.Format(CTools.GetTextByStrID(90090411), nTime);
            }
        }

        /// <summary>
        /// 更新成员职位显示
        /// </summary>
        public void UpdateMemberPositionDisPlay(CUnionMemberInfo memberInfo)
        {
            // The position text is left unchanged when the label or any link of the logic chain is
            // missing.
            if (m_uiLabelPosition != null && m_uiLogic != null && m_uiLogic.MoudlePlay != null)
            {
                m_uiLabelPosition.text =
                    m_uiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType) memberInfo.RolePosition);
            }
        }

        public override int GetObjUiType()
        {
            // Marks this row as the basic kind, so list code can tell it apart from the detail
            // row.
            return (int) BigMemberType.Basic;
        }

        public override void Release()
        {
            // Relies on Init having run, because m_uiLogic is assigned only there.
            m_uiLogic.MoudlePlay.LogicUnion.EventInviteIsBeTranResult -= UpdateMemberInfo;
            m_cUnionMemberInfo = null;
            base.Release();
        }
    }

    /// <summary>
    /// 工会成员基础信息Item基类
    /// </summary>
    public abstract class MemberListBasePanel : NGUIPanelBase
    {
        /// <summary>
        /// Each concrete row returns its BigMemberType value as an int.
        /// </summary>
        public abstract int GetObjUiType();
    }
}
