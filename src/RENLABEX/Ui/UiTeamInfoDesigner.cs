/*
 * Drives the team-info panel, which shows up to five team members as 3D figures with name, level,
 * power, guild frame, honor and sex icons, a background effect and chat bubbles, plus the team's
 * action buttons. InitByTeamList stores the UiTeamListLogic and calls Init. Init wires the
 * buttons, the avatar message and the logic events, then calls ShowFinished. ShowFinished calls
 * ShowTeamBaseInfo, which runs TeamMemberInfo. TeamMemberInfo clears models and slots, hands each
 * member a slot through GetMemberUiInfo and fills it with SetMemberUiInfo. The slot array and
 * m_ltModel are the shared state that later events such as a kick, a pet change or an avatar
 * change update in place, and Release unwinds all of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using LitJson;
using message;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTeamInfoDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Scene references for one member slot, plus its runtime state. bHaveMember and nSpirteId
        /// are reset whenever the slots are cleared and set again when a member is placed.
        /// aMyTeamModelInfo is not touched by that reset, so a slot keeps its loaded figure from
        /// one refresh to the next and can reuse it.
        /// </summary>
        [Serializable]
        public class ST_MemberUiInfo
        {
            [SerializeField] public bool bMiddleMember = false;
            [SerializeField] public Transform transMemberModelAttachment = null;
            [SerializeField, Header("拖拽旋转组件")] public CompUITouchSpinNew aCompUiTouchSpinNew = null;
            [SerializeField] public UILabel aMemberNameLabel = null;
            [SerializeField] public UILabel aMemberGsValueLabel = null;
            [SerializeField] public Transform aTransTeamLeaderIcon = null;
            [SerializeField] public UITable aUiTableTeamLeaderAndName = null;
            [SerializeField] public Transform m_traMemberGsInfo = null;
            [SerializeField] public Transform m_traClickArea = null;
            /// <summary>
            /// Claimed by GetMemberUiInfo while the slots are filled. TeamMemberInfo's last loop
            /// treats a slot still false after the fill as unused and disposes any model it kept.
            /// </summary>
            [HideInInspector] public bool bHaveMember = false;
            /// <summary>
            /// Sprite id of the member shown here, or -1 for an empty slot. The chat, kick, avatar
            /// and click handlers all locate a slot by comparing against this value.
            /// </summary>
            [HideInInspector] public int nSpirteId = -1;
            [SerializeField, Header("玩家等级")] public UILabel m_PlayerLevel;
            [SerializeField, Header("巅峰旗子")] public GameObject m_peakFlag;
            [SerializeField, Header("头衔")] public UISprite m_SchoolIcon;
            [SerializeField, Header("性别Icon")] public UISprite m_SexIcon;
            [SerializeField, Header("公会名称")] public UILabel m_UnionName;
            [SerializeField, Header("战力数值")] public UILabel m_GsLabel;
            [SerializeField, Header("战力刷新Tabel")] public UITable m_GsTable;
            [SerializeField, Header("聊天气泡挂点")] public GameObject chatBubbleHook;
            /// <summary>
            /// Created at runtime by OnReceiveChat and released by ClearSingleMemberUiInfo.
            /// NonSerialized keeps Unity from saving this reference with the prefab.
            /// </summary>
            [NonSerialized] public UiTeamChatPanel chatPanel;
            [SerializeField, Header("背景图特效")] public UiEffectLoadPanel bgEffect;
            [SerializeField, Header("边框图片")] public UISprite unionBoundBgSprite;
            [SerializeField, Header("边框特效")] public UiEffectLoadPanel boundEffect;
            [SerializeField, Header("隐藏总挂点")] public GameObject m_Root;

            /// <summary>
            /// While the slot is shown, the same object is also listed in m_ltModel. Because the
            /// slot reset leaves it alone, SetMemberUiInfo can compare the new member against it
            /// and skip a reload.
            /// </summary>
            public CMyTeamModelInfo aMyTeamModelInfo { get; set; }

            /// <summary>
            /// The avatar check compares references, not contents. Replacing aAvatar with a new
            /// object, as HandleAvatarChange does, is always enough to force a reload.
            /// </summary>
            public bool IsComparisonCanRefresh(CTeamMemberInfo _aMember)
            {
                // _aMember must be non-null; TeamMemberInfo skips null members before it gets
                // here. Example: the slot last held sprite 1001 and the member now assigned to it
                // is 1002, so the sprite-id test is true and SetMemberUiInfo loads a new figure.
                return aMyTeamModelInfo == null
                    || aMyTeamModelInfo.aTeamInfo == null
                    || aMyTeamModelInfo.aTeamInfo.nSpriteID != _aMember.nSpriteID
                    || aMyTeamModelInfo.aTeamInfo.aAvatar != _aMember.aAvatar
                    || aMyTeamModelInfo.cSpriteModel == null;
            }

            /// <summary>
            /// Only drops the reference. The designer's Release calls this on every slot first and
            /// then disposes the models through ClearModel and m_ltModel.
            /// </summary>
            public void Release()
            {
                aMyTeamModelInfo = null;
            }
        }

        /// <summary>
        /// Five slots, matching the team size tested in TeamMemberInfo and ShowButtonsByIsCaptain.
        /// Slots are handed out in member-list order, so slot 0 shows the first non-null member.
        /// </summary>
        [SerializeField] public ST_MemberUiInfo[] m_arrMemberUiInfo = new ST_MemberUiInfo[5];

        /// <summary>
        /// Entry i must be the click area of slot i in m_arrMemberUiInfo, because ModelAreaClick
        /// turns a clicked transform into a slot index by its position in this list.
        /// </summary>
        public List<Transform> m_ltTransClickArea = new List<Transform>();
        [SerializeField] public UILabel m_aSelfTeamNameLabel;

        [SerializeField, Header("前往文字")] UILabel GotoTextLabel;

        /// <summary>
        /// Models on display, in the order SetMemberUiInfo added them. ClearModelByTeamInfo
        /// compares this order by index with the new member list, and the kick, pet and avatar
        /// handlers search it by sprite id.
        /// </summary>
        private List<CMyTeamModelInfo> m_ltModel = new List<CMyTeamModelInfo>();
        public UILabel m_aOtherTeamNameLabel;

        public UIButton m_aBtnExitTeam;
        public UIButton m_aBtnInvite;
        [SerializeField, Header("匹配显示的文本")] private UILabel m_MatchingLabel;
        [SerializeField, Header("目标Btn")] private GameObject m_TargetBtn;
        [SerializeField, Header("显示目标文本")] UILabel m_TargetLabel;
        [SerializeField, Header("队长按钮Obj")] private GameObject m_CaptainBtnObj;
        [SerializeField, Header("跟随按钮")] private GameObject m_FollowingCaptainObj;
        [SerializeField, Header("前往按钮")] private GameObject m_GoToBtnObj;
        [SerializeField, Header("跟随显示的文本")] private UILabel m_FollowLabel;
        [SerializeField, Header("匹配按钮")] private GameObject m_MatchingBtnObj;
        [SerializeField, Header("申请按钮")] GameObject m_aApplyObj;
        public UILabel m_uiLabelPublishOrFollow;
        public UIButton m_aBtnPublishOrFollow;
        UiCommonRedPointPanel m_uiTeamApplyRedPoint;
        [SerializeField, Header("关闭按钮")] private GameObject m_uiClose;

        /// <summary>
        /// Set only by InitByTeamList. Most handlers below read it directly, so they rely on
        /// InitByTeamList having run before any click or event arrives.
        /// </summary>
        private UiTeamListLogic m_iUiLogic = null;

        /// <summary>
        /// Opened at the end of ShowFinished and closed as the first step of Release.
        /// </summary>
        private UiTeamAddonLogic m_aUiAddon = new UiTeamAddonLogic();
        /// <summary>
        /// Stores the logic before calling Init, because Init only subscribes to the logic's events
        /// and click areas when m_iUiLogic is already set.
        /// </summary>
        public void InitByTeamList(UiTeamListLogic _Uilogic)
        {
            m_iUiLogic = _Uilogic;
            Init();
        }

        /// <summary>
        /// The steps run in this order: button handlers, the message handler, logic events and
        /// click areas, the apply red point, and finally ShowFinished, which draws the first view.
        /// </summary>
        public override void Init()
        {
            if (m_aBtnExitTeam != null)
            {
                AddClickEvent(m_aBtnExitTeam.gameObject, OnClickExitTeam);
            }

            if (m_aBtnInvite != null)
            {
                AddClickEvent(m_aBtnInvite.gameObject, OnClickInvite);
            }

            if (m_aBtnPublishOrFollow != null)
            {
                AddClickEvent(m_aBtnPublishOrFollow.gameObject, OnClickPublishOrFollow);
            }

            AddClickEvent(m_aApplyObj, ClickOpenApplyfor);
            AddClickEvent(m_GoToBtnObj, ClickGoto);
            AddClickEvent(m_uiClose, ClickClose);

            // The avatar response for message 162 is registered whenever Init runs and is removed
            // in Release.
            ATPackage.Instance.RegistResponseCallback<BSpriteAvatarMsg162>(
                162,
                HandleAvatarChange);

            if (null != m_iUiLogic)
            {
                // Blanks every slot (ids set to -1, leader icons hidden, chat bubbles removed)
                // before the subscriptions below can trigger any refresh.
                ClearMemberUiInfo();

                // EventShowTeamInfo triggers a full redraw. The kick event clears a single slot,
                // and the follow event only changes the publish or follow label.
                m_iUiLogic.EventShowTeamInfo += ShowTeamBaseInfo;
                m_iUiLogic.EventKickedOutUpdateDisplay += OnKickedOutUpdateDisplay;
                m_iUiLogic.EventFollowStatesChange += OnFollowStatesChange;
                m_iUiLogic.iMoudlePlay.TeamLogic.EventRefreshChangePet += RefreshChangePet;
                m_iUiLogic.iMoudlePlay.SocialLogic.EventReceiveChat += OnReceiveChat;

                for (int i = 0; i < m_ltTransClickArea.Count; i++)
                {
                    Transform aTrans = m_ltTransClickArea[i];
                    if (null != aTrans)
                    {
                        // Assigning onClick replaces any earlier handler on that object instead of
                        // adding another one, so a repeated Init leaves one handler. Release sets
                        // it back to null.
                        UIEventListener.Get(aTrans.gameObject).onClick = ModelAreaClick;
                    }
                }
            }
            if (m_aApplyObj != null)
            {
                m_uiTeamApplyRedPoint = m_aApplyObj.GetComponent<UiCommonRedPointPanel>();
                if (m_uiTeamApplyRedPoint != null)
                {
                    // m_iUiLogic is dereferenced here even when it is null, which happens when
                    // Init is called without InitByTeamList.
                    m_uiTeamApplyRedPoint.Init(m_iUiLogic.iMoudlePlay, RedPointFunctionType.TeamApply);
                }
            }

            // Runs last so the logic events are already in place when the team is drawn and the
            // matching and target subscriptions are added.
            ShowFinished();
        }

        /// <summary>
        /// Only team-channel messages are shown. The bubble panel is created lazily the first time
        /// a member speaks and reused after that.
        /// </summary>
        void OnReceiveChat(E_ChannelType eType, CLogicSocial.CChatMsgInfo aInfo, bool key)
        {
            if (eType != E_ChannelType.E_Channel_Team) return;

            if (m_arrMemberUiInfo != null)
            {
                for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
                {
                    var member = m_arrMemberUiInfo[i];
                    // The chat's role id is compared with the slot sprite ids. Empty slots hold
                    // -1, so a message only reaches a slot that shows a member.
                    if (member.nSpirteId == aInfo.m_nRoleId)
                    {
                        if (member.chatPanel == null && member.chatBubbleHook != null)
                        {
                            // The bubble prefab is parented under the slot's hook. Position and
                            // scale are reset afterwards so it sits at the hook's origin at unit
                            // size.
                            var obj = m_iUiLogic.AddPanelWithPath(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatform_PlayerDialog.prefab",
                                member.chatBubbleHook.transform);
                            if (obj != null)
                            {
                                obj.transform.localPosition = Vector3.zero;
                                obj.transform.localScale = Vector3.one;
                                member.chatPanel = (UiTeamChatPanel) obj.GetComponent(typeof(UiTeamChatPanel));
                                // The bubble shares this designer's UiLogic, the same object
                                // ClearSingleMemberUiInfo later uses to remove it.
                                member.chatPanel.UiLogic = UiLogic;
                            }
                        }

                        if (member.chatPanel != null)
                        {
                            // The text is cut to at most 100 characters with an ellipsis before it
                            // is put into the localized bubble format.
                            string text = ToolsForUI.GetRealText(aInfo.m_strContent, true, 100, "…");
                            text = CTools.GetTextByStrID(90097929, text);
                            // The second argument is true when the message has a sound URL,
                            // meaning a voice message.
                            member.chatPanel.Init(text, !string.IsNullOrEmpty(aInfo.m_strSoundUrl));
                        }

                        // A role id sits in at most one slot, so the search ends at the first
                        // match.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hands the message to the social logic, which plays its sound.
        /// </summary>
        void PlayVoice(CLogicSocial.CChatMsgInfo aVoice)
        {
            // 点击播放语音
            var moudlePlay = m_iUiLogic.iMoudlePlay;
            moudlePlay.SocialLogic.ClickSound(aVoice);
        }

        /// <summary>
        /// Closing goes through the logic. Unlike most other buttons, there is no battle-server
        /// check here.
        /// </summary>
        private void ClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Ignores the passed team and redraws from m_iUiLogic.TeamInfo, like every other refresh
        /// path.
        /// </summary>
        private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            ShowTeamBaseInfo();
        }

        /// <summary>
        /// Undoes everything Init and ShowFinished subscribed. Models are cleared before the slots,
        /// so each model is disposed exactly once through m_ltModel.
        /// </summary>
        public override void Release()
        {
            m_aUiAddon.Close();
            if (m_arrMemberUiInfo != null)
            {
                for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
                {
                    // Drops each slot's model reference. The models are still listed in m_ltModel,
                    // and ClearModel below disposes them.
                    if (m_arrMemberUiInfo[i] != null)
                        m_arrMemberUiInfo[i].Release();
                }
            }

            if (null == m_iUiLogic)
            {
                BLog.E(this, "DEV:uilogic == null");
            }
            else
            {
                // These two subscriptions were made in ShowFinished, not in Init, so they are
                // removed here together with the Init ones.
                m_iUiLogic.iLogicTeam.MathcingResult -= MathchingResult;
                m_iUiLogic.ConfirmChangeTarget -= ConfirmChangeTarget;

                for (int i = 0; i < m_ltTransClickArea.Count; i++)
                {
                    Transform aTrans = m_ltTransClickArea[i];
                    if (null != aTrans)
                    {
                        UIEventListener.Get(aTrans.gameObject).onClick = null;
                    }
                }

                if (m_uiTeamApplyRedPoint != null)
                {
                    m_uiTeamApplyRedPoint.Release(true);
                }

                m_iUiLogic.EventShowTeamInfo -= ShowTeamBaseInfo;
                m_iUiLogic.EventKickedOutUpdateDisplay -= OnKickedOutUpdateDisplay;
                m_iUiLogic.EventFollowStatesChange -= OnFollowStatesChange;
                m_iUiLogic.iMoudlePlay.TeamLogic.EventRefreshChangePet -= RefreshChangePet;

                m_iUiLogic.iMoudlePlay.SocialLogic.EventReceiveChat -= OnReceiveChat;
            }

            // Uses the same id and handler as the registration in Init, so the registration and
            // removal match.
            ATPackage.Instance.UnregistResponseCallBack<BSpriteAvatarMsg162>(
                162,
                HandleAvatarChange);

            // ClearModel disposes every tracked model and empties the list. ClearMemberUiInfo then
            // blanks the slots and removes chat bubbles through UiLogic.
            ClearModel();
            ClearMemberUiInfo();
        }

        public override void ShowFinished()
        {
            // Slots and buttons are drawn first. The matching, target and follow widgets are
            // updated after that.
            ShowTeamBaseInfo();

            // These subscriptions are made on every ShowFinished and removed only in Release.
            // Calling ShowFinished twice would subscribe them twice.
            m_iUiLogic.iLogicTeam.MathcingResult += MathchingResult;
            m_iUiLogic.ConfirmChangeTarget += ConfirmChangeTarget;

            if (m_TargetLabel != null)
            {
                m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();
            }

            ToolsForUI.AddClickEvent(m_TargetBtn, OnOpenTarget);
            ToolsForUI.AddClickEvent(m_FollowingCaptainObj, OnFollowCaptain);
            // The matching button is hidden each time the panel is shown.
            CommonDesigner.SetObjectVisable(m_MatchingBtnObj, false);
            MathchingResult();
            IsShowTeamMatchingBtn();
            // Go-to visibility follows the current target's CanGoMatch. ConfirmChangeTarget
            // repeats this step when the target changes.
            CTools.SetActive(m_GoToBtnObj, m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.CanGoMatch());
            ChangeFollowOrBroadCastText();
            m_aUiAddon.Open();

            if (m_arrMemberUiInfo != null)
            {
                for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
                {
                    if (m_arrMemberUiInfo[i] != null && (m_arrMemberUiInfo[i].aCompUiTouchSpinNew != null))
                    {
                        // Each figure's drag rotation is reset through ResetQuaternion whenever
                        // the panel is shown.
                        m_arrMemberUiInfo[i].aCompUiTouchSpinNew.ResetQuaternion();
                    }
                }
            }
        }

        void ShowButtonsByIsCaptain()
        {
            // A leader sees the leader button unless the team has 5 members, does not see the
            // follow button, and sees go-to when CanGoMatch allows it. Any other member sees only
            // the follow button. Example: a leader of a 3-member team gets the leader button.
            if (m_iUiLogic.iLogicTeam.SelfIsLeader())
            {
                // With 5 members the team is full, so the leader button is hidden.
                if (m_iUiLogic.iLogicTeam.MyTeamInfo.ltMemberList.Count == 5)
                {
                    if (m_CaptainBtnObj != null)
                    {
                        CommonDesigner.SetObjectVisable(m_CaptainBtnObj, false);
                    }
                }
                else
                {
                    if (m_CaptainBtnObj != null)
                    {
                        CommonDesigner.SetObjectVisable(m_CaptainBtnObj, true);
                    }
                }

                if (m_FollowingCaptainObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_FollowingCaptainObj, false);
                }

                if (m_GoToBtnObj != null)
                {
                    if (m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.CanGoMatch())
                        CommonDesigner.SetObjectVisable(m_GoToBtnObj, true);
                    else
                        CommonDesigner.SetObjectVisable(m_GoToBtnObj, false);
                }
            }
            else
            {
                if (m_CaptainBtnObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_CaptainBtnObj, false);
                }

                if (m_FollowingCaptainObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_FollowingCaptainObj, true);
                }

                if (m_GoToBtnObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_GoToBtnObj, false);
                }
            }
        }


        /// <summary>
        /// Menus are blocked on the battle server and while IsInLadder is true.
        /// </summary>
        private void ModelAreaClick(GameObject go)
        {
            // This check runs before the slot lookup, so on the battle server even an empty slot
            // only shows the notice.
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            //点击打开菜单
            int index = m_ltTransClickArea.IndexOf(go.transform);

            // A transform that is not in the list gives -1, and the click is ignored.
            if (index >= 0)
            {
                // A missing play module or ladder logic counts as not being in a ladder, so the
                // menu still opens.
                if (m_iUiLogic.iMoudlePlay == null || m_iUiLogic.iMoudlePlay.LogicLadder == null || !m_iUiLogic.iMoudlePlay.LogicLadder.IsInLadder)
                {
                    ST_MemberUiInfo memberUiInfo = m_arrMemberUiInfo[index];
                    if (memberUiInfo == null) return;

                    // For an empty slot memberInfo stays null. The -1 branch further down returns
                    // before memberInfo is read.
                    CTeamMemberInfo memberInfo = m_iUiLogic.TeamInfo.ltMemberList.Find(P => { return P.nSpriteID == memberUiInfo.nSpirteId; });

                    bool bIsCaptain = false;
                    // Both self and leader are decided by comparing against the local player's
                    // sprite id.
                    bool bIsSelf = (memberUiInfo.nSpirteId == m_iUiLogic.iLogicTeam.iMoudlePlay.World.Self.SpriteId);

                    if (m_iUiLogic.TeamInfo.leaderMember != null)
                    {
                        if (m_iUiLogic.TeamInfo.leaderMember.nSpriteID ==
                            m_iUiLogic.iLogicTeam.iMoudlePlay.World.Self.SpriteId)
                        {
                            bIsCaptain = true;
                        }
                    }

                    // Clicking your own figure opens no menu.
                    if (bIsSelf)
                    {
                        return;
                    }

                    List<E_MenuButtonListItemType> oBtnArray = new List<E_MenuButtonListItemType>();

                    // Only the leader gets KickOut and ChangeCaptain. Both the own-team and
                    // other-team branches add the same items.
                    if (bIsCaptain)
                    {
                        // The > 0 test keeps empty slots (-1) from getting any menu items.
                        if (memberUiInfo.nSpirteId > 0)
                        {
                            if (m_iUiLogic.IsSelfTeam)
                            {
                                oBtnArray.Add(E_MenuButtonListItemType.CheckInformation);
                                oBtnArray.Add(E_MenuButtonListItemType.PrivateChat);
                                oBtnArray.Add(E_MenuButtonListItemType.KickOutTeam);
                                oBtnArray.Add(E_MenuButtonListItemType.TransferOfTheCaptain);
                            }
                            else
                            {
                                oBtnArray.Add(E_MenuButtonListItemType.CheckInformation);
                                oBtnArray.Add(E_MenuButtonListItemType.PrivateChat);
                                oBtnArray.Add(E_MenuButtonListItemType.KickOutTeam);
                                oBtnArray.Add(E_MenuButtonListItemType.TransferOfTheCaptain);
                            }
                        }
                    }
                    else
                    {
                        if (memberUiInfo.nSpirteId > 0)
                        {
                            if (m_iUiLogic.IsSelfTeam)
                            {
                                oBtnArray.Add(E_MenuButtonListItemType.CheckInformation);
                                oBtnArray.Add(E_MenuButtonListItemType.PrivateChat);
                            }
                            else
                            {
                                oBtnArray.Add(E_MenuButtonListItemType.CheckInformation);
                                oBtnArray.Add(E_MenuButtonListItemType.PrivateChat);
                            }
                        }
                    }

                    // A click on an empty slot (id -1) opens the invite screen, but only for the
                    // player's own team. It returns before memberInfo is used, because no member
                    // was found for that slot.
                    if (memberUiInfo.nSpirteId < 0)
                    {
                        if (!m_iUiLogic.IsSelfTeam)
                        {
                            return;
                        }

                        m_iUiLogic.OpenInviteFriendUI(E_OpenTeamType.E_OpenTeamType_TaskTarget);
                        return;
                    }

                    // The menu data is copied from the team member record, not from the slot
                    // labels. The clicked area's world position is passed as vPosition.
                    MenuListInfo oMenuListInfo = new MenuListInfo(
                        memberInfo.nSpriteID,
                        memberInfo.strRoleName,
                        memberInfo.nGsValue);
                    oMenuListInfo.AddMenuItemType(oBtnArray);
                    oMenuListInfo.nCarrer = memberInfo.nJobId;
                    oMenuListInfo.nCamp = (int) memberInfo.CampId;
                    oMenuListInfo.UnionName = memberInfo.UnionName;
                    oMenuListInfo.LevelNum = memberInfo.nLevel;
                    oMenuListInfo.PeakLevel = memberInfo.PeakLevel;
                    oMenuListInfo.vPosition = go.transform.position;
                    oMenuListInfo.bIsOnLine = memberInfo.bIsOnline;
                    oMenuListInfo.eSex = memberInfo.eSex;
                    oMenuListInfo.nVipLv = memberInfo.nVipLv;
                    m_iUiLogic.iLogicTeam.iMoudlePlay.UiMenuListLogic.OpenMenuList(oMenuListInfo);
                }
            }
        }

        void ClearMemberUiInfo()
        {
            // Every slot must be non-null, because ClearSingleMemberUiInfo reads the slot's fields
            // without checking the slot itself.
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                ClearSingleMemberUiInfo(m_arrMemberUiInfo[i]);
            }
        }

        void ClearSingleMemberUiInfo(ST_MemberUiInfo memberUiInfo)
        {
            if (memberUiInfo.aMemberNameLabel != null)
            {
                memberUiInfo.aMemberNameLabel.text = " ";
            }

            if (memberUiInfo.aMemberGsValueLabel != null)
            {
                memberUiInfo.aMemberGsValueLabel.text = " ";
            }

            if (memberUiInfo.aTransTeamLeaderIcon != null)
            {
                // Hidden for every slot. SetMemberUiInfo turns it on again only for the leader.
                memberUiInfo.aTransTeamLeaderIcon.gameObject.SetActive(false);
            }

            if (null != memberUiInfo.m_PlayerLevel)
            {
                memberUiInfo.m_PlayerLevel.text = " ";
            }

            // Frees the slot so GetMemberUiInfo can assign it again on the next fill.
            memberUiInfo.bHaveMember = false;
            // -1 marks an empty slot. ShowTeamBaseInfo and ModelAreaClick both test for it.
            memberUiInfo.nSpirteId = -1;

            if (memberUiInfo.m_UnionName != null)
            {
                ToolsForUI.FastSetActive(memberUiInfo.m_UnionName, false);
            }
            
            // The chat bubble belongs to the slot, so it is released and removed here. This stops
            // it from staying over a different member after the slots are reassigned.
            if (memberUiInfo.chatPanel != null)
            {
                memberUiInfo.chatPanel.Release();
                UiLogic.RemovePanel(memberUiInfo.chatPanel.gameObject);
                memberUiInfo.chatPanel = null;
            }
        }

        /// <summary>
        /// Clears only the kicked member's slot and model, with no full refresh. The loop stops at
        /// the first match because sprite ids are unique per slot.
        /// </summary>
        void OnKickedOutUpdateDisplay(int spriteId)
        {
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (m_arrMemberUiInfo[i].nSpirteId == spriteId)
                {
                    ClearSingleMemberUiInfo(m_arrMemberUiInfo[i]);
                    break;
                }
            }

            // The kicked member's model is found separately by sprite id in m_ltModel, then
            // disposed and removed from the list.
            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i].nSpriteId == spriteId)
                {
                    ClearSingleModel(m_ltModel[i]);
                    // Removing by index is safe here only because the loop breaks right after.
                    m_ltModel.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// With false, the models are only dropped from tracking and are not disposed.
        /// </summary>
        void ClearModel(bool bClearModel = true)
        {
            if (bClearModel)
            {
                for (int i = 0; i < m_ltModel.Count; i++)
                {
                    ClearSingleModel(m_ltModel[i]);
                }
            }

            m_ltModel.Clear();
        }

        /// <summary>
        /// Disposes a cached model only when the member at the same index changed or that index no
        /// longer exists. Surviving models stay referenced from their slot's aMyTeamModelInfo and
        /// are put back into m_ltModel by SetMemberUiInfo.
        /// </summary>
        void ClearModelByTeamInfo(List<CTeamMemberInfo> aTeamInfo)
        {
            // Entries with a null model or null team info are neither disposed nor kept. The Clear
            // below drops them as well.
            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i] != null && m_ltModel[i].aTeamInfo != null)
                {
                    // If the list shrank, for example from 4 members to 3, the model at index 3
                    // has no counterpart and is disposed in the else branch.
                    if (i < aTeamInfo.Count && aTeamInfo[i] != null)
                    {
                        // Example: m_ltModel[1] was built for sprite 2002 and ltMemberList[1] is
                        // now 2003, so that model is disposed. If index 1 still holds 2002, the
                        // model is kept.
                        if (aTeamInfo[i].nSpriteID != m_ltModel[i].aTeamInfo.nSpriteID)
                        {
                            ClearSingleModel(m_ltModel[i]);
                        }
                    }
                    else
                    {
                        ClearSingleModel(m_ltModel[i]);
                    }
                }
            }

            // The list is emptied in every case. Models that are kept come back one by one through
            // SetMemberUiInfo.
            m_ltModel.Clear();
        }

        /// <summary>
        /// teamModelInfo must be non-null. Except for the direct Dispose in SetMemberUiInfo, all
        /// model disposal in this class goes through here.
        /// </summary>
        void ClearSingleModel(CMyTeamModelInfo teamModelInfo)
        {
            teamModelInfo.Dispose();
        }

        void ShowTeamBaseInfo(int nMainWndDepth = 0)
        {
            // Both checks return without changing anything, so the slots keep what they showed
            // before.
            if (null == m_iUiLogic)
            {
                return;
            }

            if (null == m_iUiLogic.TeamInfo)
            {
                return;
            }

            if (null != m_aSelfTeamNameLabel)
            {
                // Exactly one of the two team-name labels is active, chosen by IsSelfTeam. Only
                // the other-team label gets its text here.
                m_aSelfTeamNameLabel.gameObject.SetActive(m_iUiLogic.IsSelfTeam);
            }

            if (null != m_aOtherTeamNameLabel)
            {
                m_aOtherTeamNameLabel.gameObject.SetActive(!m_iUiLogic.IsSelfTeam);
                m_aOtherTeamNameLabel.text = m_iUiLogic.TeamInfo.strTeamName;
            }

            // Fills the slots first, because the loop below reads each slot's nSpirteId to choose
            // between showing power info and showing the click area.
            TeamMemberInfo();

            if (m_arrMemberUiInfo != null)
            {
                for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
                {
                    // A slot missing either transform is left as TeamMemberInfo set it.
                    if (m_arrMemberUiInfo[i].m_traMemberGsInfo != null && m_arrMemberUiInfo[i].m_traClickArea != null)
                    {
                        // An empty slot shows its click area, which lets the player invite
                        // someone. A filled slot shows its power info instead.
                        if (m_arrMemberUiInfo[i].nSpirteId == -1)
                        {
                            //没数据
                            m_arrMemberUiInfo[i].m_traMemberGsInfo.gameObject.SetActive(false);
                            m_arrMemberUiInfo[i].m_traClickArea.gameObject.SetActive(true);
                        }
                        else
                        {
                            //有数据
                            m_arrMemberUiInfo[i].m_traMemberGsInfo.gameObject.SetActive(true);
                            m_arrMemberUiInfo[i].m_traClickArea.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // Buttons are updated after the members, so the member-count test sees the current
            // list.
            ShowButtonsByIsCaptain();
        }

        void TeamMemberInfo()
        {
            // Fewer than 5 slots returns early, since a full team of 5 needs one slot per member.
            if (m_iUiLogic == null || m_iUiLogic.TeamInfo == null || m_arrMemberUiInfo == null ||
                m_arrMemberUiInfo.Length < 5)
            {
                return;
            }

            // The logic's list is used as is, without copying. Its order decides which slot each
            // member gets.
            List<CTeamMemberInfo> ltTeamInfo = m_iUiLogic.TeamInfo.ltMemberList;
            // This runs before ClearMemberUiInfo so the models kept in m_ltModel can still be
            // matched by index against the new member list; m_ltModel is emptied here and filled
            // again by SetMemberUiInfo.
            ClearModelByTeamInfo(ltTeamInfo);
            ClearMemberUiInfo();

            // Every slot is hidden and shown as an empty click area first. SetMemberUiInfo then
            // reveals only the slots that receive a member.
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (null != m_arrMemberUiInfo[i])
                {
                    if (m_arrMemberUiInfo[i].m_Root != null)
                    {
                        CommonDesigner.SetObjectVisable(m_arrMemberUiInfo[i].m_Root, false);
                    }

                    if (m_arrMemberUiInfo[i].m_traClickArea != null)
                    {
                        CommonDesigner.SetObjectVisable(m_arrMemberUiInfo[i].m_traClickArea.gameObject, true);
                    }
                }
            }

            for (int i = 0; i < ltTeamInfo.Count; i++)
            {
                var aMember = ltTeamInfo[i];
                if (aMember == null)
                {
                    continue;
                }
                
                // Slots are handed out in order. Example: with members [A, null, B], A goes to
                // slot 0 and B to slot 1, because a null member does not use up a slot.
                ST_MemberUiInfo aMemberUiInfo = GetMemberUiInfo(aMember);
                if (aMemberUiInfo == null)
                {
                    continue;
                }

                SetMemberUiInfo(aMember, aMemberUiInfo);
            }

            // A slot left empty after the fill may still hold a model from an earlier refresh,
            // because ClearSingleMemberUiInfo keeps aMyTeamModelInfo. That model is disposed here
            // and the reference dropped.
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                ST_MemberUiInfo aSlot = m_arrMemberUiInfo[i];
                if (aSlot != null && !aSlot.bHaveMember && aSlot.aMyTeamModelInfo != null)
                {
                    ClearSingleModel(aSlot.aMyTeamModelInfo);
                    aSlot.aMyTeamModelInfo = null;
                }
            }
        }

        /// <summary>
        /// Resets the slot's drag rotation, builds a UI model from the member's current aAvatar and
        /// attaches it under the slot's attachment point. It returns null when either argument is
        /// null or no model loads, and then nothing is attached.
        /// </summary>
        CSpriteModel LoadCSpriteModel(CTeamMemberInfo aMember, ST_MemberUiInfo aMemberUiInfo)
        {
            if (aMember == null || aMemberUiInfo == null)
            {
                return null;
            }

            if (aMemberUiInfo.aCompUiTouchSpinNew != null)
            {
                aMemberUiInfo.aCompUiTouchSpinNew.ResetQuaternion();
            }

            CSpriteModel sModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI,
                aMember.aAvatar);


            if (null != sModel)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, sModel, aMemberUiInfo.transMemberModelAttachment);
            }

            return sModel;
        }

        void SetMemberUiInfo(CTeamMemberInfo aMember, ST_MemberUiInfo aMemberUiInfo)
        {
            CSpriteModel sModel = null;

            // A model is reloaded when the slot has none yet, the sprite id differs, the avatar
            // object is a different reference, or the cached model is gone. Otherwise the existing
            // model is reused, which avoids reloading an unchanged figure on every refresh.
            if (aMemberUiInfo.IsComparisonCanRefresh(aMember))
            {
                if (aMemberUiInfo.aMyTeamModelInfo != null)
                {
                    aMemberUiInfo.aMyTeamModelInfo.Dispose();
                }
                // When loading yields null, no model info is created and nothing is added to
                // m_ltModel for this member.
                sModel = LoadCSpriteModel(aMember, aMemberUiInfo);
                if (null != sModel)
                {
                    CMyTeamModelInfo aMyTeamModelInfo = new CMyTeamModelInfo(aMember.nSpriteID, sModel, aMember);
                    m_ltModel.Add(aMyTeamModelInfo);
                    aMemberUiInfo.aMyTeamModelInfo = aMyTeamModelInfo;
                }
            }
            else
            {
                // The reused model must be added again because ClearModelByTeamInfo emptied
                // m_ltModel. Without this, avatar, pet and kick handlers would not find it.
                m_ltModel.Add(aMemberUiInfo.aMyTeamModelInfo);
            }

            CommonDesigner.SetObjectVisable(aMemberUiInfo.m_Root, true);
            // Reveals the slot's root and hides its invite click area, the reverse of what
            // TeamMemberInfo set for all slots.
            CommonDesigner.SetObjectVisable(aMemberUiInfo.m_traClickArea.gameObject, false);

            if (aMemberUiInfo.aMemberNameLabel != null)
            {
                aMemberUiInfo.aMemberNameLabel.text = aMember.strRoleName;

                // The local player's name is wrapped in an NGUI color tag so it stands out.
                if (aMember.nSpriteID == m_iUiLogic.iLogicTeam.iMoudlePlay.World.Self.SpriteId)
                {
                    aMemberUiInfo.aMemberNameLabel.text = "[78a4ff]" + aMember.strRoleName + "[-]";
                }
            }

            if (aMemberUiInfo.aMemberGsValueLabel != null)
            {
                aMemberUiInfo.aMemberGsValueLabel.text = aMember.nGsValue.ToString();
            }

            // Storing the sprite id marks the slot as filled for ShowTeamBaseInfo and lets the
            // chat, kick and avatar handlers find it.
            aMemberUiInfo.nSpirteId = aMember.nSpriteID;

            if (aMember.bIsLeader == true)
            {
                // This only turns the icon on. The reset in ClearSingleMemberUiInfo is what keeps
                // it hidden for members who are not the leader.
                aMemberUiInfo.aTransTeamLeaderIcon.gameObject.SetActive(true);
            }

            if (null != aMemberUiInfo.m_PlayerLevel)
            {
                // Players and robots map their level through different helpers. The return value
                // chooses between the peak-level text and the normal level text.
                int nLevelOrderNum = 0;
                bool bIsPeakShow = false;
                if (aMember.bPlayer)
                {
                    bIsPeakShow = CommonLogicDesigner.GetOtherPlayerLevel(aMember.nLevel, aMember.PeakLevel, ref nLevelOrderNum);
                }
                else
                {
                    bIsPeakShow = CommonLogicDesigner.MathchingRobotLevel(aMember.nLevel, ref nLevelOrderNum);
                }

                if (bIsPeakShow)
                {
                    aMemberUiInfo.m_PlayerLevel.text = CTools.GetTextByStrID(90161012, nLevelOrderNum.ToString());
                }
                else
                {
                    aMemberUiInfo.m_PlayerLevel.text = CTools.GetTextByStrID(90161011, nLevelOrderNum.ToString());
                }
            }
            if (aMemberUiInfo.bgEffect != null)
            {
                FashionData aFashionData;
                // The background effect comes from the body fashion's teambg_id, but only when
                // that id exists in TeamBgData. Otherwise 0 is passed, which clears the effect.
                if (aMember.aAvatar != null && aMember.aAvatar.aBody != null 
                    && AData<FashionData>.Dict.TryGetValue(aMember.aAvatar.aBody.m_nAcatarID, out aFashionData))
                {
                    TeamBgData aTeamBgData;
                    // Example: a body fashion with teambg_id 12 and a TeamBgData row 12 sets
                    // effect 12. If the fashion row exists but TeamBgData has no row 12, 0 is set.
                    if (AData<TeamBgData>.Dict.TryGetValue(aFashionData.teambg_id, out aTeamBgData))
                    {
                        aMemberUiInfo.bgEffect.SetEffectIdAndParent(aFashionData.teambg_id);
                    }
                    else
                    {
                        aMemberUiInfo.bgEffect.SetEffectIdAndParent(0);
                    }
                }
                else
                {
                    aMemberUiInfo.bgEffect.SetEffectIdAndParent(0);
                }
            }
            TeamRimData aTeamRimData;
            AData<TeamRimData>.Dict.TryGetValue(0, out aTeamRimData);//默认为0

            // 边框图片
            if (aMemberUiInfo.unionBoundBgSprite != null)
            {
                // nUnionId 0 means no guild, so the frame is hidden. nUnionRankLevel 0 means a
                // guild without rank, which uses the default frame.
                if (0 == aMember.nUnionId) // 暂未有军团
                {
                    CommonDesigner.SetObjectVisable(aMemberUiInfo.unionBoundBgSprite.gameObject, false);
                }
                else if (0 == aMember.nUnionRankLevel) // 军团未参加过过集训
                {
                    CommonDesigner.SetObjectVisable(aMemberUiInfo.unionBoundBgSprite.gameObject, true);
                    SetIcon(aMemberUiInfo.unionBoundBgSprite, 91204071);
                }
                else // 军团有排名等级
                {
                    CommonDesigner.SetObjectVisable(aMemberUiInfo.unionBoundBgSprite.gameObject, true);

                    // The rank level is offset into the UnionWarRankData id range. For example,
                    // rank 3 looks up id 75000503. A missing row leaves the sprite as it was.
                    int id = aMember.nUnionRankLevel + 75000500;
                    UnionWarRankData aData = null;
                    if (AData<UnionWarRankData>.Dict.TryGetValue(id, out aData))
                    {
                        SetIcon(aMemberUiInfo.unionBoundBgSprite, aData.nRankTeamPic);
                    }
                }
            }
            if (aMemberUiInfo.boundEffect != null)
            {
            }
            // 战力数值
            if (aMemberUiInfo.m_GsLabel != null)
            {
                aMemberUiInfo.m_GsLabel.text = aMember.nGsValue.ToString();
            }

            // 头衔图片
            if (aMemberUiInfo.m_SchoolIcon != null)
            {
            }
            // The honor icon is set from the member's honor level and job id.
            SetHonorIconByID(aMemberUiInfo.m_SchoolIcon, aMember.nHonorLevel, aMember.nJobId);
            // 性别图片
            if (aMemberUiInfo.m_SexIcon != null)
            {
                SetIcon(aMemberUiInfo.m_SexIcon, CommonLogicDesigner.GetSexIconID(aMember.eSex));
            }

            // 模型名字table
            if (aMemberUiInfo.aUiTableTeamLeaderAndName != null)
            {
                // NGUI tables lay out their children again after the labels and icons above have
                // changed.
                aMemberUiInfo.aUiTableTeamLeaderAndName.Reposition();
            }

            // 战力数值table
            if (aMemberUiInfo.m_GsTable != null)
            {
                aMemberUiInfo.m_GsTable.Reposition();
            }
            
            // 公会名称公会名称
            if (aMemberUiInfo.m_UnionName != null)
            {
                // A null or empty guild name hides the label instead of showing it blank.
                if (string.IsNullOrEmpty(aMember.UnionName))
                {
                    ToolsForUI.FastSetActive(aMemberUiInfo.m_UnionName, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(aMemberUiInfo.m_UnionName, true);
                    aMemberUiInfo.m_UnionName.text = aMember.UnionName;
                }
            }
        }

        /// <summary>
        /// Returns the first slot whose bHaveMember is false and marks it taken. It returns null
        /// when all slots are in use, and the caller then skips that member. ClearMemberUiInfo must
        /// reset bHaveMember before each fill, or the slots run out.
        /// </summary>
        ST_MemberUiInfo GetMemberUiInfo(CTeamMemberInfo aMember)
        {
            ST_MemberUiInfo aMemberUiInfo = null;
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (m_arrMemberUiInfo[i].bHaveMember)
                {
                    continue;
                }

                aMemberUiInfo = m_arrMemberUiInfo[i];
                aMemberUiInfo.bHaveMember = true;
                break;
            }

            return aMemberUiInfo;
        }

        /// <summary>
        /// Looks up a slot by sprite id. Empty slots hold -1, so a search for -1 matches the first
        /// empty slot.
        /// </summary>
        ST_MemberUiInfo GetMemberUiInfo(int SpriteId)
        {
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (SpriteId == m_arrMemberUiInfo[i].nSpirteId)
                {
                    return m_arrMemberUiInfo[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Exit and invite are enabled only for the player's own team. In the own team the captain
        /// gets text 90090962, a follower 90090963 and a non-follower 90090964. For another team
        /// the button is disabled and shows 90090962.
        /// </summary>
        public void RightBtnGroupSetup()
        {
            if (null != m_aBtnExitTeam)
            {
                m_aBtnExitTeam.isEnabled = m_iUiLogic.IsSelfTeam;
            }

            if (null != m_aBtnInvite)
            {
                m_aBtnInvite.isEnabled = m_iUiLogic.IsSelfTeam;
            }

            if (null != m_aBtnPublishOrFollow)
            {
                if (m_iUiLogic.IsSelfTeam)
                {
                    m_aBtnPublishOrFollow.isEnabled = true;

                    if (m_iUiLogic.IsCaptain())
                    {
                        SetLabelText(m_uiLabelPublishOrFollow, 90090962);
                    }
                    else
                    {
                        if (m_iUiLogic.iLogicTeam.IsFollowed)
                        {
                            SetLabelText(m_uiLabelPublishOrFollow, 90090963);
                        }
                        else
                        {
                            SetLabelText(m_uiLabelPublishOrFollow, 90090964);
                        }
                    }
                }
                else
                {
                    m_aBtnPublishOrFollow.isEnabled = false;
                    SetLabelText(m_uiLabelPublishOrFollow, 90090962);
                }
            }
        }

        /// <summary>
        /// Only the first model with that sprite id is refreshed. An id with no tracked model does
        /// nothing.
        /// </summary>
        void RefreshChangePet(int nSpriteID)
        {
            CMyTeamModelInfo currentMyTeamModelInfo = null;

            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i].nSpriteId == nSpriteID)
                {
                    currentMyTeamModelInfo = m_ltModel[i];
                    break;
                }
            }

            if (null != currentMyTeamModelInfo)
            {
                currentMyTeamModelInfo.RefreshPetModel();
            }
        }

        /// <summary>
        /// The member's avatar is replaced with a new object before the model is reloaded. The next
        /// IsComparisonCanRefresh therefore sees a changed reference and also reloads.
        /// </summary>
        void HandleAvatarChange(BSpriteAvatarMsg162 msg)
        {
            CAvatar oAvatar = new CAvatar();
            oAvatar.GetAvatarListByMessage(msg.avatar);

            CMyTeamModelInfo currentMyTeamModelInfo = null;

            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i].nSpriteId == msg.spriteId)
                {
                    currentMyTeamModelInfo = m_ltModel[i];
                    break;
                }
            }

            CTeamMemberInfo cteammem = null;
            // The model search above runs before this null check, but nothing is changed until a
            // matching member is found.
            if (m_iUiLogic.TeamInfo == null)
            {
                return;
            }

            for (int i = 0; i < m_iUiLogic.TeamInfo.ltMemberList.Count; i++)
            {
                if (m_iUiLogic.TeamInfo.ltMemberList[i].nSpriteID == msg.spriteId)
                {
                    cteammem = m_iUiLogic.TeamInfo.ltMemberList[i];
                    // The member record in the logic's list is changed in place, so later redraws
                    // and the menu also see the new avatar.
                    cteammem.aAvatar = oAvatar;
                    break;
                }
            } 
            if (cteammem == null)
            {
                return;
            }
            // When no slot holds this sprite id, LoadCSpriteModel gets null and returns null
            // without loading.
            ST_MemberUiInfo aMemberUiInfo = GetMemberUiInfo(cteammem.nSpriteID);
            if (aMemberUiInfo == null)
            {
                Debug.LogError("队伍列表 位置为空");
            }
            // The new model goes into the existing CMyTeamModelInfo when one is tracked; otherwise
            // it is only attached to the slot.
            CSpriteModel sModel = LoadCSpriteModel(cteammem, aMemberUiInfo);

            if (null != currentMyTeamModelInfo)
            {
                currentMyTeamModelInfo.SetCspriteModel(sModel);
            }
        }

        /// <summary>
        /// On the battle server it shows notice 90099269 and stops, like the other action buttons.
        /// Otherwise the exit is handed to MakeSureExitTeam.
        /// </summary>
        void OnClickExitTeam(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            if (m_iUiLogic != null) m_iUiLogic.MakeSureExitTeam();
        }

        /// <summary>
        /// Opens invites with the InviteFriend type, while a click on an empty slot uses the
        /// TaskTarget type.
        /// </summary>
        void OnClickInvite(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            if (m_iUiLogic != null) m_iUiLogic.OpenInviteFriendUI(E_OpenTeamType.E_OpenTeamType_InviteFriend);
        }

        /// <summary>
        /// The captain opens the recruit popup on the high 2D camera. Its layer is changed to match
        /// so that camera renders it. If the popup has no designer, it is removed again.
        /// </summary>
        void OnClickPublishOrFollow(GameObject go)
        {
            // Viewing another team does nothing here. In the own team the captain gets the popup
            // and every other member toggles following through the logic.
            if (m_iUiLogic != null && m_iUiLogic.IsSelfTeam)
            {
                if (m_iUiLogic.IsCaptain())
                {
                    // Only the captain path checks the battle server before acting.
                    if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                        return;
                    }

                    if (m_iUiLogic != null)
                    {
                        var obj = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_PoplistWindow.prefab",
                            BomberUiManager.Instance.Camera2DHigh.gameObject.transform);
                        if (obj != null)
                        {
                            CEngineTools.ChangeLayer(obj.transform, BomberUiManager.Instance.Camera2DHigh.gameObject.layer);
                            obj.transform.localScale = Vector3.one;
                            obj.transform.localPosition = Vector3.zero;
                            UITeamPlatformPoplistPanel designer = obj.GetComponent<UITeamPlatformPoplistPanel>();
                            if (designer != null)
                            {
                                designer.Init();
                            }
                            else
                            {
                                m_iUiLogic.RemovePanel(obj);
                            }
                        }
                    }
                }
                else
                {
                    m_iUiLogic.FollowOrCancelLeader();
                }
            }
        }

        /// <summary>
        /// Counterpart of ClickClose with a null check on the logic.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickCloseBtn()
        {
            if (m_iUiLogic != null) m_iUiLogic.Close();
        }

        /// <summary>
        /// Reads IsFollowed from the team logic rather than from the argument it receives.
        /// </summary>
        void OnFollowStatesChange(bool isFollowed)
        {
            if (m_iUiLogic.iLogicTeam.IsFollowed)
            {
                SetLabelText(m_uiLabelPublishOrFollow, 90090963);
            }
            else
            {
                SetLabelText(m_uiLabelPublishOrFollow, 90090964);
            }
        }

        [BomberUiMethodEditor]
        void OnQuitTeam()
        {
            // Calls MakeSureExitTeam without the battle-server check that OnClickExitTeam makes.
            m_iUiLogic.MakeSureExitTeam();
        }

        private void ClickGoto(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            // ClickGoto adds the battle-server check in front of OnGoToTask, which goes to the
            // target without one.
            OnGoToTask();
        }

        [BomberUiMethodEditor]
        void OnGoToTask()
        {
            m_iUiLogic.GotoTeamTarget();
        }

        [BomberUiMethodEditor]
        void OnStartMatching()
        {
            m_iUiLogic.StartMatching();
        }

        /// <summary>
        /// Starts matching with no battle-server check.
        /// </summary>
        void ClickMatchBtn(GameObject go)
        {
            m_iUiLogic.StartMatching();
        }

        [BomberUiMethodEditor]
        void OnOpenApplyfor()
        {
            m_iUiLogic.iLogicTeam.UIApplyTeamLogic.Open();
        }

        /// <summary>
        /// Adds the battle-server check in front of OnOpenApplyfor, which opens the apply list.
        /// </summary>
        void ClickOpenApplyfor(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            OnOpenApplyfor();
        }

        [BomberUiMethodEditor]
        void OnOpenTeamPlatform()
        {
            m_iUiLogic.OpenTarget();
        }

        /// <summary>
        /// Bound to the target button in ShowFinished. It is the checked version of
        /// OnOpenTeamPlatform.
        /// </summary>
        public void OnOpenTarget(GameObject vObj)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }

            m_iUiLogic.OpenTarget();
        }

        public void OnFollowCaptain(GameObject vObj)
        {
            // Toggles following. The label is then set from the state after the toggle.
            if (m_iUiLogic.iLogicTeam.IsFollowed)
            {
                // Follow state is read again after the toggle below, so the label always reflects
                // the logic's current state.
                m_iUiLogic.iLogicTeam.CancelFollowCaptain(false);
            }
            else
            {
                m_iUiLogic.iLogicTeam.FollowCaptain();
            }

            if (m_FollowLabel != null)
            {
                if (m_iUiLogic.iLogicTeam.IsFollowed)
                {
                    m_FollowLabel.text = CommonLogicDesigner.ShowPromptMessage(90090109);
                }
                else
                {
                    m_FollowLabel.text = CommonLogicDesigner.ShowPromptMessage(90090108);
                }
            }
        }

        /// <summary>
        /// Falls back to a placeholder text when the target has no match text or go text
        /// configured.
        /// </summary>
        public void MathchingResult()
        {
            // Returns early without a matching label, which also skips the target and go-to labels
            // below.
            if (m_MatchingLabel == null) return;

            // While matching, the target's match text is shown. In any other matching state, text
            // 90094436 is shown.
            if (m_iUiLogic.iLogicTeam.MatchingType == ETeamMatchingType.eTMT_Matching)
            {
                if (m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.oMatchText != null)
                {
                    m_MatchingLabel.text = m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.oMatchText;
                }
                else
                {
                    m_MatchingLabel.text = "CH很懒，什么都没有留下";
                }
            }
            else
            {
                m_MatchingLabel.text = CTools.GetTextByStrID(90094436);
            }

            // Refreshes the target label too, since this runs from ShowFinished and on every
            // matching result.
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();

           
            if (GotoTextLabel != null)
            {
                if (m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.oGoText != null)
                {
                    GotoTextLabel.text = m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.oGoText;
                }
                else
                {
                    GotoTextLabel.text = "CH很懒，什么都没有留下";
                }
            }
        }

        /// <summary>
        /// Runs when the logic confirms a target change. It refreshes go-to visibility and the
        /// target text, but not the matching label.
        /// </summary>
        private void ConfirmChangeTarget()
        {
            IsShowTeamMatchingBtn();
            CTools.SetActive(m_GoToBtnObj, m_iUiLogic.iLogicTeam.TeamTargetLogic.TargetTemplateData.CanGoMatch());
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();
        }

        public void IsShowTeamMatchingBtn()
        {
        }

        /// <summary>
        /// Makes the same label choice as RightBtnGroupSetup in a single test: another team and the
        /// captain both get 90090962, and only a non-captain in the own team sees the follow text.
        /// </summary>
        public void ChangeFollowOrBroadCastText()
        {
            m_aBtnPublishOrFollow.isEnabled = m_iUiLogic.IsSelfTeam;
            if (!m_iUiLogic.IsSelfTeam || m_iUiLogic.IsCaptain())
            {
                SetLabelText(m_uiLabelPublishOrFollow, 90090962);
            }
            else
            {
                if (m_iUiLogic.iLogicTeam.IsFollowed)
                {
                    SetLabelText(m_uiLabelPublishOrFollow, 90090963);
                }
                else
                {
                    SetLabelText(m_uiLabelPublishOrFollow, 90090964);
                }
            }
        }
    }
}
