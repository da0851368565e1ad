/*
 * Shows one dragon group as an entry in the platform list and forwards that entry's button clicks
 * to the platform logic. Init must run first. It casts UiLogic, subscribes to the logic's apply
 * event and attaches the click handlers. Release removes the subscription again. InitData then
 * copies a DragonGroupInfo record into the labels, icons and switches, and SetUpBtnActive chooses
 * the action buttons from inviteType and applyState. When the logic raises the apply event with
 * this entry's groupId, the entry hides its apply buttons and stops listening.
 */
using System;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UIDragonPlatformItemPanel : NGUIPanelBase
    {
        #region 控件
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
        private UILabel m_LeaderNameLabel;
        [SerializeField]
        [Header("角色性别")]
        private UISprite m_uiRoleSex;
        [SerializeField]
        [Header("工会名称")]
        private UILabel m_UnionNameLabel;
        [SerializeField]
        [Header("筹备期人数")]
        private UILabel m_MemberPrepareNumLabel;
        [SerializeField]
        [Header("非筹备期人数")]
        private UILabel m_MemberNumLabel;
        [SerializeField]
        [Header("寻龙团状态")]
        private UILabel m_StateLabel;
        [SerializeField]
        [Header("团队Icon")]
        private UISprite m_TeamlIcon;
        [SerializeField]
        [Header("团队IconBG")]
        private UISprite m_TeamlIconBG;
        [SerializeField]
        [Header("团队名称")]
        private UILabel m_TeamName;
        [SerializeField]
        [Header("团队等级")]
        private UILabel m_TeamLevel;
        [SerializeField]
        [Header("查看按钮")]
        private GameObject m_CheckBtn;
        [SerializeField]
        [Header("响应按钮")]
        private GameObject m_ResponseBtn;
        [SerializeField]
        [Header("同意按钮")]
        private GameObject m_AgreeBtn;
        [SerializeField]
        [Header("申请按钮")]
        private GameObject m_uiApplyTeamBtn;
        [SerializeField]
        [Header("已申请按钮")]
        private GameObject m_uiApplyFinishTeamBtn;
        [SerializeField]
        [Header("筹备期开关")]
        private GameObject m_uiPrepareSwitch;
        [SerializeField]
        [Header("非筹备期开关")]
        private GameObject m_uiUnPrepareSwitch;

        #endregion

        #region 变量
        /// <summary>
        /// This is null when UiLogic is not a UIDragonTeamPlatformLogic. In that case no apply
        /// event is subscribed, and the click handlers, which use it unchecked, depend on the cast
        /// having succeeded.
        /// </summary>
        private UIDragonTeamPlatformLogic PlatformLogic;
        /// <summary>
        /// This holds the record from the last non-null InitData call. It stays null until then,
        /// and SetUpBtnActive and UpdateApplyDragonGroup return early while it is null.
        /// </summary>
        public message.DragonGroupInfo DragonTeamInfo;
        /// <summary>
        /// This is the last flag passed to SetApplyActive. OnCheck forwards it to CheckDragonTeam
        /// along with the group id.
        /// </summary>
        private bool bApply;
        #endregion

        #region 初始化/释放
        public override void Init()
        {
            PlatformLogic = UiLogic as UIDragonTeamPlatformLogic;
            if (PlatformLogic != null)
            {
                // Removing the handler before adding it keeps a single subscription if Init runs
                // more than once. Removing a handler that is not subscribed does nothing on a C#
                // event.
                PlatformLogic.EventUpdateApplyDragonGroup -= UpdateApplyDragonGroup;
                PlatformLogic.EventUpdateApplyDragonGroup += UpdateApplyDragonGroup;
            }
            // The base initialisation runs before the click handlers are attached.
            base.Init();
            RegisterEvents();
        }

        /// <summary> 执行动画后 </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            if (PlatformLogic != null)
            {
                // The event is unsubscribed here as well because UpdateApplyDragonGroup only
                // unsubscribes after a matching group id.
                PlatformLogic.EventUpdateApplyDragonGroup -= UpdateApplyDragonGroup;
            }
            CancleEvents();
            base.Release();
        }
        #endregion

        /// <summary>
        /// 点击申请后更改UI表现
        /// </summary>
        void UpdateApplyDragonGroup(string strDragonTeam)
        {
            // The match is by groupId string, so an apply event for another group leaves this
            // entry unchanged.
            if (DragonTeamInfo != null && DragonTeamInfo.groupId.Equals(strDragonTeam))
            {
                SetApplyActive(false);
                if (PlatformLogic != null)
                {
                    // After the first matching event the entry stops listening, so it reacts to at
                    // most one apply until Init subscribes it again.
                    PlatformLogic.EventUpdateApplyDragonGroup -= UpdateApplyDragonGroup;
                }
            }
        }

        void SetPrepareSwitch(bool bPrepare)
        {
            // The two switches are always set to opposite visibility, so exactly one of them
            // shows.
            CommonDesigner.SetObjectVisable(m_uiPrepareSwitch, bPrepare);
            CommonDesigner.SetObjectVisable(m_uiUnPrepareSwitch, !bPrepare);
        }

        #region 设置UI数据

        /// <summary>
        /// 组队列表Item
        /// </summary>
        /// <param name="vDragonTeamInfo"></param>
        public void InitData(message.DragonGroupInfo vDragonTeamInfo)
        {
            if (vDragonTeamInfo == null)
            {
                // A null record returns without touching DragonTeamInfo or any widget, so the
                // previous entry's display stays.
                return;
            }
            DragonTeamInfo = vDragonTeamInfo;

            int nShowLevel = 0;
            // GetOtherPlayerLevel writes the level to show into nShowLevel through ref, and its
            // bool result toggles the peak-level icon.
            CommonDesigner.SetObjectVisable(m_PeakLevelIcon, CommonLogicDesigner.GetOtherPlayerLevel(DragonTeamInfo.level, DragonTeamInfo.peaklevel, ref nShowLevel));
            if (m_LevelLabel != null)
            {
                m_LevelLabel.text = nShowLevel.ToString();
            }

            // leaderSex is cast to E_Sex both for choosing the head icon and for the sex icon.
            SetIcon(m_HeadIcon, CommonLogicDesigner.GetHeadIcon(DragonTeamInfo.leaderCareerId, (E_Sex)DragonTeamInfo.leaderSex));
            SetSexIcon(m_uiRoleSex, (E_Sex)DragonTeamInfo.leaderSex);
            if (m_uiRoleSex != null)
            {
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

            // Both member labels receive the same "size/max" text. For example, groupSize 3 with
            // DragonTeamMaxRoleNum 10 gives "3/10". The prepare switches decide which of the two
            // labels is seen.
            int nMaxSize = GameConfigData.Get().DragonTeamMaxRoleNum;
            if (m_MemberNumLabel != null)
            {
                m_MemberNumLabel.text = DragonTeamInfo.groupSize.ToString() + "/" + nMaxSize;
            }
            if (m_MemberPrepareNumLabel != null)
            {
                m_MemberPrepareNumLabel.text = DragonTeamInfo.groupSize.ToString() + "/" + nMaxSize;
            }

            // groupState 1 is treated as the preparation phase: it shows the state label and turns
            // the prepare switch on. Any other value hides the label and shows the non-prepare
            // switch.
            if (DragonTeamInfo.groupState == 1)
            {
                CommonDesigner.SetObjectVisable(m_StateLabel.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_StateLabel.gameObject, false);
            }
            SetPrepareSwitch(DragonTeamInfo.groupState == 1);

            if (m_TeamlIcon != null)
            {
                SetIcon(m_TeamlIcon, DragonTeamInfo.icon);
            }
            if (m_TeamlIconBG != null)
            {
                SetIcon(m_TeamlIconBG, DragonTeamInfo.iconBackGround);
            }
            m_TeamName.text = DragonTeamInfo.groupName;
            m_TeamLevel.text = DragonTeamInfo.grouplevel.ToString();

            // The buttons are set last so that they reflect the record just stored.
            SetUpBtnActive();
        }

        /// <summary>
        /// 设置上行按钮状态
        /// </summary>
        void SetUpBtnActive()
        {
            if (DragonTeamInfo == null)
            {
                return;
            }
            // For inviteType 0 the response and agree buttons are hidden and applyState drives the
            // apply buttons. A value of 0 hides both, 1 shows the apply button, and any other
            // value shows the applied button.
            if (DragonTeamInfo.inviteType == 0)
            {
                CommonDesigner.SetObjectVisable(m_ResponseBtn, false);
                CommonDesigner.SetObjectVisable(m_AgreeBtn, false);

                if (DragonTeamInfo.applyState == 0) //没有数据
                {
                    CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, false);
                    CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, false);
                }
                else
                {
                    SetApplyActive(DragonTeamInfo.applyState == 1);
                }
            }
            else if (DragonTeamInfo.inviteType == 1)
            {
                CommonDesigner.SetObjectVisable(m_ResponseBtn, true);
                CommonDesigner.SetObjectVisable(m_AgreeBtn, false);
                CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, false);
                CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, false);
            }
            else if (DragonTeamInfo.inviteType == 2)
            {
                CommonDesigner.SetObjectVisable(m_ResponseBtn, false);
                CommonDesigner.SetObjectVisable(m_AgreeBtn, true);
                CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, false);
                CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, false);
            }
            else
            {
                // For any other inviteType only the two apply buttons are hidden. The response and
                // agree buttons keep whatever visibility they already had.
                CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, false);
                CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, false);
            }
        }

        /// <summary>
        /// 是否申请过
        /// </summary>
        /// <param name="_bApply"></param>
        void SetApplyActive(bool _bApply)
        {
            // The flag is stored even when inviteType is not 0, in which case both apply buttons
            // are hidden. This method needs DragonTeamInfo to be non-null.
            bApply = _bApply;
            if (DragonTeamInfo.inviteType == 0)
            {
                CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, bApply);
                CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, !bApply);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiApplyTeamBtn, false);
                CommonDesigner.SetObjectVisable(m_uiApplyFinishTeamBtn, false);
            }
        }
        #endregion

        #region 按键点击事件

        /// <summary> 查看按钮 </summary>
        void OnCheck(GameObject vObj)
        {
            PlatformLogic.CheckDragonTeam(DragonTeamInfo.groupId, bApply);
        }

        /// <summary> 响应寻龙团队按钮 </summary>
        void OnResponse(GameObject vObj)
        {
            // Response and agree send the same request and differ only in the flag:
            // GROUP_RECRUIT_AGREE here and GROUP_INVITE_AGREE in OnAgree.
            PlatformLogic.ResponseDragonTeamUpMsg(DragonTeamInfo.groupId, (int)E_TeamRecruitFlag.GROUP_RECRUIT_AGREE);
        }

        /// <summary> 同意加入寻龙团队按钮 </summary>
        void OnAgree(GameObject vObj)
        {
            PlatformLogic.ResponseDragonTeamUpMsg(DragonTeamInfo.groupId, (int)E_TeamRecruitFlag.GROUP_INVITE_AGREE);
        }

        #endregion


        #region 事件
        void RegisterEvents()
        {
            ToolsForUI.AddClickEvent(m_CheckBtn, OnCheck);
            ToolsForUI.AddClickEvent(m_ResponseBtn, OnResponse);
            ToolsForUI.AddClickEvent(m_AgreeBtn, OnAgree);
            // The applied button gets no handler, so only the apply button sends a request.
            ToolsForUI.AddClickEvent(m_uiApplyTeamBtn, OnApplyTeam);
        }


        void OnApplyTeam(GameObject go)
        {
            // When CheckUnionReward returns false for JOIN_DRAGON_NEST, no request is sent. On
            // success the buttons are not changed here; they change when the logic raises
            // EventUpdateApplyDragonGroup for this group.
            if(!PlatformLogic.MoudlePlay.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.JOIN_DRAGON_NEST))
            {
                return;
            }
            PlatformLogic.ApplyTeam(DragonTeamInfo.groupId);
        }

        void CancleEvents()
        {
        }
        #endregion
        #region 其他

        void HideBtns()
        {
            CommonDesigner.SetObjectVisable(m_CheckBtn, false);
            CommonDesigner.SetObjectVisable(m_ResponseBtn, false);
            CommonDesigner.SetObjectVisable(m_AgreeBtn, false);
        }
        #endregion
    }
}
