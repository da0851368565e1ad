/*
 * Fills one chat-list entry from the chat data's envelope and sender fields, then binds the click
 * handlers that act on that envelope. Init must run before SetData, because SetData and both
 * handlers read m_iLogic for the player module. SetData stores the envelope in m_aCRedBag, which
 * is the only state the handlers share with it. A head click opens the social menu for another
 * player. An envelope click chooses between viewing the envelope, opening the password dialog and
 * sending a grab request, all through the player module's envelope logic.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// A chat entry for one envelope, showing the sender's avatar, frame, level, bubble and
    /// message, and opening, grabbing or viewing the envelope when clicked.
    /// </summary>
    public class UiRedBagChatWindowModelPanel : NGUIPanelBase
    {
        /// <summary>
        /// The peak-level and normal-level nodes are toggled as a pair, so exactly one of them is
        /// visible after SetData.
        /// </summary>
        [SerializeField]
        [Header("巅峰等级节点")]
        public GameObject m_uidianfengLevelObj;

        [SerializeField]
        [Header("普通等级节点")]
        public GameObject m_uiLevelObj;

        [SerializeField]
        [Header("巅峰等级Level")]
        public UILabel m_uidianfengLevel;

        [SerializeField]
        [Header("普通等级Level")]
        public UILabel m_uiLevel;

        [SerializeField]
        [Header("巅峰等级背景")]
        public UISprite m_uidianfengLevelBg;

        [SerializeField]
        [Header("普通等级背景")]
        public UISprite m_uiLevelBg;

        /// <summary>
        /// The avatar comes from RoleBase, keyed by the envelope owner's career, with the sprite
        /// picked by the owner's sex.
        /// </summary>
        [SerializeField]
        [Header("玩家头像")]
        private RenlabexUISprite m_uiHeadicon;

        [SerializeField]
        [Header("玩家头像框")]
        private UISprite m_uiHeadFrameIcon;

        [SerializeField]
        [Header("玩家名字")]
        private UILabel m_uiPlayerName;

        [SerializeField]
        [Header("频道类型")]
        private UISprite m_uiChannelName;

        [SerializeField]
        [Header("红包留言")]
        private UILabel m_uiLeaveMessage;

        [SerializeField]
        [Header("红包留言背景")]
        private UISprite m_uiMessageBg;

        [SerializeField]
        [Header("红包类型名字")]
        private UILabel m_uiRedBagLabType;

        [SerializeField]
        [Header("按钮点击挂点")]
        private GameObject m_uiRedBagButton;

        [SerializeField]
        [Header("头衔图标")]
        private UISprite m_uiHonorIcon;

        [SerializeField]
        [Header("渠道红包图片")]
        private UISprite m_uiChannelIcon;

        //消息数据
        private CRedBag m_aCRedBag;

        /// <summary>
        /// Set only in Init. SetData's privilege lookup and both click handlers dereference it.
        /// </summary>
        private UiChatMainLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            // This cast throws if the panel's UiLogic is not a UiChatMainLogic, so this entry only
            // works under the chat main window.
            m_iLogic = (UiChatMainLogic)this.UiLogic;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="chatData"></param>
        public void SetData(UiMainChatDesigner.ChatData chatData)
        {
            // Without envelope data the entry keeps its previous contents.
            m_aCRedBag = chatData.m_aInfo.m_aCRedBag;

            // The early return also skips handler binding, so an entry given no envelope keeps the
            // handlers and data from its last SetData.
            if (m_aCRedBag == null)
            {
                return;
            }

            if (m_uiHeadicon != null)
            {
                RoleBase iRoleBase = null;
                if (RoleBase.Dict.TryGetValue(m_aCRedBag.OwnerCareer, out iRoleBase))
                {
                    SetIcon(m_uiHeadicon, iRoleBase.GetHeadIconBySex((E_Sex)m_aCRedBag.OwnerSex));
                    // The honor icon uses the career stored on the found RoleBase row and the
                    // owner's nHonorLevel, so it is updated only when the career lookup succeeds.
                    SetHonorIconByType(m_uiHonorIcon, m_aCRedBag.RedBagOutInfo.nHonorLevel, iRoleBase.career);
                }
                // The head handler is set even when the career isn't in RoleBase, leaving the
                // avatar sprite unchanged.
                UIEventListener.Get(this.m_uiHeadicon.gameObject).onClick = ClickHead;
            }

            //头像框
            if (m_uiHeadFrameIcon != null)
            {
                // The head frame, bubble and level come from the chat message info, not from the
                // envelope.
                int headFrameID = chatData.m_aInfo.nHeadFrameId;
                // Frame ID 0 means no frame, so the frame is hidden.
                CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, headFrameID == 0 ? false : true);
                if (headFrameID != 0)
                {
                    HeadFrameData headFrameData = null;
                    // A nonzero frame ID missing from HeadFrameData leaves the frame visible with
                    // whatever sprite it last had.
                    if (HeadFrameData.Dict.TryGetValue(headFrameID, out headFrameData))
                    {
                        if (headFrameData != null)
                        {
                            SetIcon(m_uiHeadFrameIcon, headFrameData.headframe_chat_resource);
                        }
                    }
                }
            }

            //聊天泡泡
            if (m_uiMessageBg != null)
            {
                int bubbleID = chatData.m_aInfo.nChatPopId;
                // Bubble ID 0 falls back to the default sprites. The player's own entries use a
                // different sprite from other players' entries.
                if (bubbleID != 0)
                {
                    ChatPopData chatPopData = null;
                    if (ChatPopData.Dict.TryGetValue(bubbleID, out chatPopData))
                    {
                        if (chatPopData != null)
                        {
                            // "Own entry" means the chat sender's role ID matches the local
                            // player's, which is a different check from the owner test in
                            // ClickHead.
                            if (chatData.m_aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                            {
                                SetIcon(m_uiMessageBg, chatPopData.pop_self_resource);
                            }
                            else
                            {
                                SetIcon(m_uiMessageBg, chatPopData.pop_other_resource);
                            }
                        }
                    }
                }
                else
                {
                    if (chatData.m_aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                    {
                        // With no bubble set, these two literal sprite IDs are passed straight to
                        // SetIcon.
                        SetIcon(m_uiMessageBg, 91207210);
                    }
                    else
                    {
                        SetIcon(m_uiMessageBg, 91207211);
                    }
                }
            }

            //等级节点嵌套
            if (chatData.m_aInfo.PeakLevelNum > 0)
            {
                // Only the label inside the visible node gets text. The hidden node's label keeps
                // its old value.
                if (m_uidianfengLevelObj != null)
                {
                    m_uidianfengLevelObj.SetActive(true);
                }
                if (m_uiLevelObj != null)
                {
                    m_uiLevelObj.SetActive(false);
                }
                if (m_uidianfengLevel != null)
                {
                    m_uidianfengLevel.text = chatData.m_aInfo.PeakLevelNum.ToString(); ;
                }
            }
            else
            {
                if (m_uidianfengLevelObj != null)
                {
                    m_uidianfengLevelObj.SetActive(false);
                }
                if (m_uiLevelObj != null)
                {
                    m_uiLevelObj.SetActive(true);
                }
                if (m_uiLevel != null)
                {
                    m_uiLevel.text = chatData.m_aInfo.LevelNum.ToString(); ;
                }
            }

            if (m_uiPlayerName != null)
            {
                m_uiPlayerName.text = m_aCRedBag.RedBagOutInfo.OwnerName;
            }

            if (m_uiChannelName != null)
            {
                // Envelope types not listed below fall to default and leave the channel sprite as
                // it was.
                switch (m_aCRedBag.RedBagOutInfo.Type)
                {
                    // World envelopes show the world channel sprite.
                    case RedBagType.World:
                        ToolsForUI.SetChannelSpr(m_uiChannelName, E_ChannelType.World, this);
                        break;
                    case RedBagType.Union:
                        ToolsForUI.SetChannelSpr(m_uiChannelName, E_ChannelType.Guild, this);
                        break;
                    case RedBagType.TEAM:
                        ToolsForUI.SetChannelSpr(m_uiChannelName, E_ChannelType.Team, this);
                        break;
                    case RedBagType.Private:
                        ToolsForUI.SetChannelSpr(m_uiChannelName, E_ChannelType.Private, this);
                        break;
                    default:
                        break;
                }
            }

            // With the envelope privilege, the channel icon replaces the type label, just as on
            // the main-window button.
            var channelPermit = m_iLogic.m_iMoudlePlay.GetChannelPrivilegesData(ChannelPrivilegesType.RedPacket);
            // Any non-null privilege entry counts as having the envelope privilege, and its param1
            // is used as the channel icon's sprite ID.
            if (channelPermit != null)
            {
                if (m_uiRedBagLabType != null)
                {
                    m_uiRedBagLabType.gameObject.SetActive(false);
                }
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(true);
                    SetIcon(m_uiChannelIcon, channelPermit.param1);
                }
            }
            else
            {
                if (m_uiRedBagLabType != null)
                {
                    m_uiRedBagLabType.gameObject.SetActive(true);
                }
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(false);
                }
            }

            // The bubble lookup here repeats the one above, because this block also needs the
            // title colour.
            if (m_uiLeaveMessage != null)
            {
                // The colour prefix stays empty unless a known bubble is set, so plain text is
                // shown then.
                string titleColor = string.Empty;
                int bubbleID = chatData.m_aInfo.nChatPopId;
                if (bubbleID != 0)
                {
                    ChatPopData chatPopData = null;
                    if (ChatPopData.Dict.TryGetValue(bubbleID, out chatPopData))
                    {
                        if (chatPopData != null)
                        {
                            // The colour prefix is text 90201134 formatted with the bubble's title
                            // colour, prepended to the message.
                            titleColor = CTools.GetTextByStrID(90201134, chatPopData.pop_title_color);
                        }
                    }
                }
                // Password envelopes show their command in the message line instead of the note.
                if (m_aCRedBag.RedBagOutInfo.IsCommandRedbag)
                {
                    // The password is formatted into text 90160760, so the message line shows the
                    // command.
                    m_uiLeaveMessage.text = titleColor + CTools.GetTextByStrID(90160760,m_aCRedBag.RedBagOutInfo.Command);
                }
                else
                {
                    m_uiLeaveMessage.text =titleColor+ m_aCRedBag.RedBagOutInfo.RedPacketNote;
                }
            }

            // The type name is written even when the privilege branch hid this label, so it is
            // ready if a later SetData shows it again.
            if (m_uiRedBagLabType != null)
            {
                m_uiRedBagLabType.text = m_aCRedBag.RedBagOutInfo.RedBagNameSmall;
            }

            // Without this hook the entry has no envelope click. The head click is bound
            // separately inside the avatar block.
            if (m_uiRedBagButton != null)
            {
                // onClick is reassigned on every SetData, so a reused entry acts on its current
                // envelope.
                UIEventListener.Get(m_uiRedBagButton).onClick = RedBagButton;
            }
        }

        /// <summary>
        /// 头像点击回调
        /// </summary>
        void ClickHead(GameObject go)
        {
            //查看他人信息
            if (m_aCRedBag != null && m_aCRedBag.OwnerId != m_iLogic.m_iMoudlePlay.RoleInfo.RoleId)
            {
                // The menu opens only for other players' envelopes. Clicking the local player's
                // own avatar does nothing.
                m_iLogic.m_iMoudlePlay.SocialLogic.OpenMenuList(m_aCRedBag.OwnerId, false);
            }
        }

        /// <summary>
        /// 红包按钮点击回调
        /// </summary>
        void RedBagButton(GameObject go)
        {
            // Inside the Can_View_Owner branch the negated comparison is always false, so
            // LookOneRedBag gets false and true as its last two arguments.
            if (m_aCRedBag != null)
            {
                //已抢
                if (m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.Can_View_Owner)
                {
                    //查询请求
                    m_iLogic.m_iMoudlePlay.LogicRedBag.LookOneRedBag(m_aCRedBag,
                        !(m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.Can_View_Owner), true);
                }
                else if (m_aCRedBag.RedBagOutInfo.IsCommandRedbag)
                {
                    // An ungrabbed password envelope opens the password dialog. In any other
                    // state, the grab request is sent directly.
                    if (m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.Not_Grab)
                    {
                        // Only the packet ID is passed. The password dialog gets nothing else from
                        // this entry.
                        m_iLogic.m_iMoudlePlay.LogicRedBag.CommandRedbagLogic.Open(m_aCRedBag.RedBagOutInfo.RedPacketId);
                    }
                    else
                    {
                        // A password envelope in any state other than Not_Grab or Can_View_Owner
                        // goes straight to a grab request, the same as an ordinary envelope.
                        m_iLogic.m_iMoudlePlay.LogicRedBag.GrabRedPacket(m_aCRedBag.RedBagOutInfo.RedPacketId);
                    }
                }
                else
                {
                    // Ordinary envelopes not in Can_View_Owner always send a grab request,
                    // whatever their other state.
                    m_iLogic.m_iMoudlePlay.LogicRedBag.GrabRedPacket(m_aCRedBag.RedBagOutInfo.RedPacketId);
                }
            }
        }

        /// <summary>
        /// Release only calls the base. The envelope reference and click handlers from SetData stay
        /// in place here.
        /// </summary>
        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
    }
}
