/*
 * Lays out one chat message inside a small chat window with NGUI. The message overload of
 * SetContent first calls the text overload, which runs ParseSymbol to split the string into text,
 * face, audio and link pieces; ShowSymbol then places those pieces left to right by moving a
 * shared positionX/positionY cursor, wrapping at GetWidgetWidth. After the text is laid out, the
 * message overload fills the level, head icon, frame, bubble, VIP, name, channel and voice
 * widgets, then sizes the bubble from the measured text bounds. Labels, faces and channel markers
 * are kept in paired current/pool lists that Reset recycles, and every content setter calls Reset
 * first. A translation pass replays the same parsed pieces with a second cursor under its own root
 * and background.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine.UI;
using CChatMsgInfo = RENLABEX.Game.CLogicSocial.CChatMsgInfo;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 用在小窗口上的聊天信息播放器
    /// </summary>
    public class ChatItem : NGUIPanelBase
    {
        /// <summary>
        /// Read from GameConfigData on every access. CreateFace and CreateTranslateFace compare a
        /// parsed {n} token with each entry, so a token is drawn as a face only if this array holds
        /// exactly that string.
        /// </summary>
        [HideInInspector]
        public string[] FaceConfig { get { return GameConfigData.Get().arrFaces; } }

        /// <summary>
        /// Matches a whole [url=...]...[/url] block. The attribute part stops at the first ']' and
        /// the body is lazy, so two links in one message give two separate matches. ParseSymbol
        /// uses this pattern on its own and inside its combined pattern.
        /// </summary>
        public const string strUrl = @"\[url=[^\]]*\].*?\[/url\]";
        /// <summary>
        /// Picks out only the visible link text. The lookbehind requires [url=...][u], optional [c]
        /// tags and one or more six-character color tags before the text. The lookahead requires
        /// [-] tags, optional [/c], then [/u][/url] after it. CreateUrl and CreateTranslateUrl lay
        /// out a block without this shape as plain text.
        /// </summary>
        public const string strUrlShell = @"(?<=\[url=[^\]]*\]\[u\](\[c\])*(\[[0-9,a-f,A-F]{6}\])+).*?(?=(\[-\])+(\[\/c\])*\[/u\]\[/url\])";

        /// <summary>
        /// 拿到当前消息
        /// </summary>
        public E_ChannelType EChannelType { get { return ChannelType; } }

        /// <summary>
        /// Null until SetContent builds a voice panel for a message that has a sound URL; Release
        /// and the next such SetContent remove it through m_iLogic.
        /// </summary>
        public UIMainChatVoicePanel VoicePanel { get { return m_aVoice; } }

        /// <summary>
        /// X where wrapped lines restart, so continuation lines begin after the channel marker's
        /// width; with a 40-wide channel sprite this is -10 + 40 = 30, and with no channel marker
        /// it is -10.
        /// </summary>
        int WordSide { get { return SIDE_SPACE + m_nChannelWidth; } }

        /// <summary>
        /// Every text label laid out for the current message, translated lines included; Reset
        /// empties it.
        /// </summary>
        public List<UILabel> CurLabel { get { return labelCur; } }

        /// <summary>
        /// Audio token widget created by CreateAudio; Reset only hides it, so it is reused for the
        /// next audio token.
        /// </summary>
        public GameObject AudioObj { get { return m_AudioObj; } }

        /// <summary>
        /// 缓存的事件
        /// </summary>
        public DelegateOpenUrl EventOpenUrl;
        /// <summary>
        /// Invoked from the name or head-icon click handler, but only when the player is not on a
        /// battle server.
        /// </summary>
        public DelegateLookInfo EventOpenInfo;
        /// <summary>
        /// Raised with this transform after a translation is laid out, unless the private-chat
        /// variant is set.
        /// </summary>
        public DelegateTranslateCallBack EventTranslateCallBack;
        /// <summary>
        /// Checked first in SetTranslateContent; when it is set, it is the only callback raised and
        /// the scroll-view adjustment is skipped.
        /// </summary>
        public DelegateTranslateCallBack EventTranslateCallBackPrivateChat;

        /// <summary>
        /// Vip图标
        /// </summary>
        [SerializeField, Header("Vip图标")]
        UISprite m_spVip;

        /// <summary>
        /// When true, CreateAudio keeps the audio widget's width and places it at the current
        /// cursor X instead of stretching it by duration.
        /// </summary>
        [HideInInspector]
        public bool IsSmallAudioIcon;

        #region 以下几个属性之所以现在有个奇葩名字，是因为在其他预设里有用到这两个属性，所以就没改变预设
        /// <summary>
        /// SetContent activates this object and m_uidianfengLevel when the relevant peak level is
        /// above zero, and the m_uiLevel pair otherwise; when IsLadderHide is true the shown object
        /// is inactive and its text is blanked.
        /// </summary>
        public GameObject m_uidianfengLevelObj;
        public GameObject m_uiLevelObj;
        public UILabel m_uidianfengLevel;
        public UILabel m_uiLevel;
        public UISprite m_uidianfengLevelBg;
        public UISprite m_uiLevelBg;
        #endregion
        /// <summary>
        /// 信息颜色
        /// </summary>
        [HideInInspector]
        public string infoColor;

        #region 拥有的样式
        /// <summary>
        /// Instantiated by CreateFace and CreateTranslateFace when the face pool is empty; its
        /// local scale is copied onto every face object, pooled ones included.
        /// </summary>
        public GameObject FacePrefab;
        /// <summary>
        /// Instantiated only once by CreateAudio, then reused through m_AudioObj.
        /// </summary>
        public GameObject AudioPrefab;
        /// <summary>
        /// Cloned for the channel marker when its pool is empty; the clone may carry a UISprite or
        /// a UILabel, and CreateChannelSprite handles either.
        /// </summary>
        public GameObject ChannelPrefab;
        [HideInInspector]
        E_ChannelType ChannelType;
        /// <summary>
        /// Template for every text line; CreateTextLabel and CreateTranslateTextLabel clone it
        /// under the chat root or the translation root.
        /// </summary>
        public GameObject Label;
        #endregion

        #region 聊天数据
        /// <summary>
        /// 头像
        /// </summary>
        [SerializeField, Tooltip("头像")]
        private UISprite m_uiSprHeadIcon;

        /// <summary>
        /// 头像框
        /// </summary>
        [SerializeField, Tooltip("头像框")]
        private UISprite m_uiHeadFrameIcon;

        /// <summary>
        /// 头衔
        /// </summary>
        [SerializeField, Tooltip("头衔")]
        private UISprite m_uiSprComp;

        /// <summary>
        /// 名字
        /// </summary>
        [SerializeField, Tooltip("名字")]
        private UILabel m_uiLabelName;

        /// <summary>
        /// 频道
        /// </summary>
        [SerializeField, Tooltip("频道")]
        private UISprite m_uiSprChannel;

        /// <summary>
        /// 聊天背景
        /// </summary>
        [SerializeField, Tooltip("聊天背景")]
        private UISprite m_uiSprBackGround;

        /// <summary>
        /// 聊天文字挂点
        /// </summary>
        [SerializeField, Tooltip("聊天文字挂点")]
        private Transform m_trsChatRoot;

        /// <summary>
        /// 语音模块挂点
        /// </summary>
        [SerializeField, Tooltip("语音模块挂点")]
        private Transform m_trsAudio;

        /// <summary>
        /// 语音和文字的Table
        /// </summary>
        [SerializeField, Tooltip("语音和文字的Table")]
        private UITable m_tblContentTable;

        /// <summary>
        /// SetContent and SetTranslateContent move this node along X so that it starts right after
        /// the name label's measured bounds.
        /// </summary>
        [SerializeField, Tooltip("聊天内容节点")]
        private Transform ChatContentTs;

        /// <summary>
        /// 公告类型图标
        /// </summary>
        [SerializeField, Tooltip("公告类型图标")]
        private UISprite m_uiNoticeTypeIcon;
        #endregion

        #region 谷歌翻译组件
        /// <summary>
        /// Its click goes to OnTranslateBtnClick, wired in Awake; ShowSymbol hides it when the
        /// message has no plain-text piece.
        /// </summary>
        [SerializeField, Tooltip("谷歌翻译按钮")]
        private GameObject m_uiBtnGoogleTranslate;

        /// <summary>
        /// Parent for translated lines; SetTranslateContent computes its position from the main
        /// bubble's height.
        /// </summary>
        [SerializeField, Tooltip("翻译文字挂点")]
        private Transform m_trsChatTranslateRoot;

        /// <summary>
        /// Hidden near the end of each SetContent and shown again only when a translation is laid
        /// out.
        /// </summary>
        [SerializeField, Tooltip("谷歌翻译背景")]
        private UISprite m_uiTranslateBg;
        #endregion

        /// <summary>
        /// 角色逻辑
        /// </summary>
        private BomberUiLogicBase m_iLogic;
        private UIMainChatVoicePanel m_aVoice;

        #region Position
        /// <summary>
        /// Negative margin: positionX starts here, and GetWidgetWidth subtracts it twice, which
        /// widens the usable line from 540 to 560.
        /// </summary>
        const int SIDE_SPACE = -10;

        /// <summary>
        /// Layout cursor for the original text. Each created piece is placed at this point and
        /// advances it; a wrap resets X to WordSide and lowers Y by cellHeight.
        /// </summary>
        int positionX = SIDE_SPACE;
        int positionY = INIT_Y;
        /// <summary>
        /// Separate cursor for the translation pass, so translated lines start from the top without
        /// disturbing the original layout.
        /// </summary>
        int positionXGoogle = SIDE_SPACE;
        int positionYGoogle = INIT_Y;

        [Tooltip("单行文字的高度")]
        public int cellHeight = 36;
        /// <summary>
        /// Starting Y for both cursors; layouts outside the main chat window subtract it again when
        /// they place a label, so their first line sits at Y 0.
        /// </summary>
        const int INIT_Y = 2;

        [Tooltip("最大一行的宽度")]
        public int MaxLineWidth = 540;
        #endregion

        [Header("以下3个大概是录音文件显示的长度")]
        public int AudioShowMinLengthWithSeconds = 5;
        public int AudioShowMidLengthWithSeconds = 10;
        public int AudioShowMaxLengthWithSeconds = 30;

        [Tooltip("表情的图片相对于文字的Y轴偏移")]
        public int FaceOffsetY = 3;

        #region 文字背景长宽偏移值
        [Header("文字背景的偏移")]
        public Rect CharBgOffset = new Rect(3, 3, 10, 5);

        [Header("翻译文字背景的偏移")]
        public Rect TranslateCharBgOffset = new Rect(3, -4, 20, 30);

        [Header("他人翻译文字背景的偏移")]
        public Rect TranslateOtherCharBgOffset = new Rect(20, -4, 20, 30);
        #endregion

        /// <summary>
        /// 颜色
        /// </summary>
        string m_aColor;

        int labelNameWidth;
        /// <summary>
        /// Object pools. The Cur lists hold objects shown for the current message, and the Ceches
        /// lists hold hidden objects waiting for reuse. Reset moves each Cur list into its pool,
        /// except text labels, which it destroys.
        /// </summary>
        List<UILabel> labelCaches;
        List<UILabel> labelCur;  //聊天消息中的每一行
        List<GameObject> prefabCeches;
        List<GameObject> prefabCur;
        List<GameObject> prefabChannelCeches;
        List<GameObject> prefabChannelCur;

        /// <summary>
        /// 信息类型
        /// </summary>
        public enum InfoType
        {
            /// <summary>
            /// Plain text between tokens, and any combined match that ParseSymbol cannot attribute
            /// to another kind.
            /// </summary>
            Text,
            /// <summary>
            /// A {digits} token; CreateFace draws it as text when FaceConfig lacks it.
            /// </summary>
            Face,
            /// <summary>
            /// An {Audio=...} token; the translation pass skips it.
            /// </summary>
            Audio,
            /// <summary>
            /// A [url=...]...[/url] block.
            /// </summary>
            Url,
        }

        /// <summary>
        /// 信息类型
        /// </summary>
        public class LabelType
        {
            public InfoType type;
            public string info;
            /// <summary>
            /// Filled in order by SetTranslateContent for Text entries only; it stays null for
            /// every other kind.
            /// </summary>
            public string translateInfo;

            public LabelType(string text, InfoType tp)
            {
                info = text;
                type = tp;
            }
        }

        /// <summary>
        /// Pieces produced by ParseSymbol in message order; Reset clears the list, and the
        /// translate button and SetTranslateContent read it again later.
        /// </summary>
        List<LabelType> list;

        string m_text;
        GameObject m_AudioObj;
        GameObject m_ChannelObj;
        /// <summary>
        /// Width of the channel marker, which WordSide adds to SIDE_SPACE; Reset sets it back to 0.
        /// </summary>
        int m_nChannelWidth = 0;
        /// <summary>
        /// Width of the audio widget when first instantiated; CreateAudio multiplies this unit by
        /// 1, 2 or 3 according to duration.
        /// </summary>
        int _nAudioOriginalWidth;

        /// <summary>
        /// Set only by SetOneLineContent and cleared only by Release, so it survives Reset and also
        /// affects later content calls.
        /// </summary>
        bool m_bOneLineMode;

        /// <summary>
        /// Set when a piece would need a second line in one-line mode; ShowSymbol then stops at the
        /// next piece, and SetOneLineContent appends an ellipsis.
        /// </summary>
        bool m_bOneLineMore;

        /// <summary>
        /// 需要注册点击事件
        /// </summary>
        bool m_bAddCollider;

        /// <summary>
        /// True once a translation is laid out; OnTranslateBtnClick sends no new request while it
        /// is set, and Reset clears it.
        /// </summary>
        bool m_bTranslate = false;

        /// <summary>
        /// All pools and the piece list are created here, and Reset reads them without null checks,
        /// so no content setter can run before Awake.
        /// </summary>
        void Awake()
        {
            labelCur = new List<UILabel>();
            prefabCur = new List<GameObject>();
            prefabChannelCur = new List<GameObject>();
            labelCaches = new List<UILabel>();
            prefabCeches = new List<GameObject>();
            prefabChannelCeches = new List<GameObject>();
            list = new List<LabelType>();
            if (m_uiBtnGoogleTranslate != null)
            {
                UIEventListener.Get(m_uiBtnGoogleTranslate).onClick = OnTranslateBtnClick;
            }
        }

        /// <summary>
        /// Fills the whole item for a received message. The text overload runs first, then the
        /// level, icons, bubble and voice panel are set, and finally the positions that depend on
        /// measured bounds. voiceCallBack goes to the voice panel. bHorn makes the local player's
        /// own message use the other-sender placement for the voice panel and the text root.
        /// </summary>
        public void SetContent(CChatMsgInfo aInfo,
            BomberUiLogicBase iLogic,
            Action<CChatMsgInfo> voiceCallBack = null,
            bool bHorn = false)
        {
            // Message items always allow link clicks, unlike the text overload, whose default is
            // false.
            m_bAddCollider = true;
            m_iLogic = iLogic;
            m_aChatInfo = aInfo;
            string strcolor = ToolsForUI.GetChatItemLabelColorByChatInfo(aInfo);
            bool aBattle = IsBattleChannel(aInfo);
            // The text is laid out before any bounds are measured below, so the bubble size
            // reflects the new text.
            SetContent(iLogic, aInfo.m_strContent, strcolor, aInfo.m_eChannelType, m_bAddCollider);
            //设置等级
            if (aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
            {
                // For the local player, the level comes from the live role info rather than from
                // the message; a peak level above zero shows the peak widgets and hides the normal
                // level widgets.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel > 0)
                {
                    if (m_uidianfengLevelObj != null)
                    {
                        m_uidianfengLevelObj.SetActive(!IsLadderHide);
                    }
                    if (m_uiLevelObj != null)
                    {
                        m_uiLevelObj.SetActive(false);
                    }
                    if (m_uidianfengLevel != null)
                    {
                        m_uidianfengLevel.text = IsLadderHide ? string.Empty : CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel.ToString();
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
                        m_uiLevelObj.SetActive(!IsLadderHide);
                    }
                    if (m_uiLevel != null)
                    {
                        m_uiLevel.text = IsLadderHide ? string.Empty : CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel.ToString();
                    }
                }
            }
            else if (aInfo.PeakLevelNum > 0)
            {
                // Other senders use the levels carried in the message, with the same choice of
                // peak over normal level.
                if (m_uidianfengLevelObj != null)
                {
                    m_uidianfengLevelObj.SetActive(!IsLadderHide);
                }
                if (m_uiLevelObj != null)
                {
                    m_uiLevelObj.SetActive(false);
                }
                if (m_uidianfengLevel != null)
                {
                    m_uidianfengLevel.text = IsLadderHide ? string.Empty : aInfo.PeakLevelNum.ToString();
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
                    m_uiLevelObj.SetActive(!IsLadderHide);
                }
                if (m_uiLevel != null)
                {
                    m_uiLevel.text = IsLadderHide ? string.Empty : aInfo.LevelNum.ToString();
                }
            }
            //设置头像    
            UIEventListener.VoidDelegate openInfoOnClickDelegate = (go) =>
            {
                // On a battle server, the click shows a notice instead of opening the sender's
                // info.
                if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                }
                else
                {
                    if (EventOpenInfo != null)
                    {
                        EventOpenInfo(aInfo);
                    }
                }
            };
            if (m_uiSprHeadIcon)
            {
                if (aInfo.m_nRoleId == 110)//110是系统的RoleID
                {
                    SetIcon(m_uiSprHeadIcon, 91203504);
                }
                else
                {
                    RoleBase rbData = null;
                    // When the career has no RoleBase entry, SetIcon is not called, so the head
                    // sprite keeps what it showed before.
                    if (AData<RoleBase>.Dict.TryGetValue(aInfo.m_nRoleCareer, out rbData))
                    {
                        SetIcon(m_uiSprHeadIcon, rbData.GetHeadIconBySex(aInfo.m_nFromSex));
                    }
                    // Only non-system senders get the click handler here.
                    UIEventListener.Get(m_uiSprHeadIcon.gameObject).onClick = openInfoOnClickDelegate;
                }
            }
            //设置头像框
            if (m_uiHeadFrameIcon != null)
            {
                // The frame is hidden for id 0 and shown for any other id, even one that has no
                // HeadFrameData entry.
                CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, aInfo.nHeadFrameId != 0);
                if (aInfo.nHeadFrameId != 0)
                {
                    HeadFrameData aHeadFrame = null;
                    if (AData<HeadFrameData>.Dict.TryGetValue(aInfo.nHeadFrameId, out aHeadFrame) && aHeadFrame != null)
                    {
                        SetIcon(m_uiHeadFrameIcon, aHeadFrame.headframe_chat_resource);
                    }
                }
            }
            //设置背景
            if (m_uiSprBackGround != null)
            {
                // A custom bubble id picks its self or other resource by sender; id 0 falls back
                // to one of two fixed sprite ids, chosen the same way.
                if (aInfo.nChatPopId != 0)
                {
                    ChatPopData aBackGround = null;
                    if (AData<ChatPopData>.Dict.TryGetValue(aInfo.nChatPopId, out aBackGround) && aBackGround != null)
                    {
                        if (aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                        {
                            SetIcon(m_uiSprBackGround, aBackGround.pop_self_resource);
                        }
                        else
                        {
                            SetIcon(m_uiSprBackGround, aBackGround.pop_other_resource);
                        }
                    }
                }
                else
                {
                    SetIcon(m_uiSprBackGround, (aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId) ?
                        91207210 : 91207211);
                }
            }
            if (m_uiSprComp != null)
            {
                ToolsForUI.FastSetActive(m_uiSprComp, true);
                // The title sprite stays visible only when IsLadderHide is false and
                // SetHonorIconByID reports success.
                if (IsLadderHide ||
                    !SetHonorIconByID(m_uiSprComp, aInfo.m_nHonorLevel, aInfo.m_nRoleCareer))
                {
                    ToolsForUI.FastSetActive(m_uiSprComp, false);
                }
            }
            if (m_spVip != null)
            {
                if (aInfo.m_eChannelType == E_ChannelType.System)
                {
                    m_spVip.gameObject.SetActive(false);
                }
                else
                {
                    // A VIP level whose icon id is not positive hides the VIP sprite.
                    int IconId = VipData.GetIconIdByVipLv(aInfo.m_nVipLv);
                    if (IconId > 0)
                    {
                        m_spVip.gameObject.SetActive(true);
                        SetIcon(m_spVip, IconId);
                    }
                    else
                    {
                        m_spVip.gameObject.SetActive(false);
                    }
                }
            }
            if (m_uiLabelName)
            {
                m_uiLabelName.text = aInfo.NameWithColor;
                UIEventListener.Get(m_uiLabelName.gameObject).onClick = openInfoOnClickDelegate;
            }

            // Notice types other than these two leave the icon as it was.
            if (m_uiNoticeTypeIcon != null)
            {
                if (aInfo.m_nMsgType == E_ChatNoticeType.Instruction)
                {
                    SetIcon(m_uiNoticeTypeIcon, 91203117);
                }
                else if (aInfo.m_nMsgType == E_ChatNoticeType.SystemNotice)
                {
                    SetIcon(m_uiNoticeTypeIcon, 91203118);
                }
            }
            //设置聊天Logo
            if (m_uiSprChannel)
            {
                ToolsForUI.SetChannelSpr(m_uiSprChannel, aInfo.m_eChannelType, this);
            }
            if (m_trsAudio != null)
            {
                // The voice area is shown only when the message has a sound URL.
                if (string.IsNullOrEmpty(m_aChatInfo.m_strSoundUrl))
                {
                    CTools.SetActive(m_trsAudio.gameObject, false);
                }
                else
                {
                    CTools.SetActive(m_trsAudio.gameObject, true);
                    CMoudlePlay moudlePlay = CGameMaster.Instance.MoudlePlay;
                    // Any panel from the previous message is removed first, so a reused item keeps
                    // only one voice panel.
                    if (m_aVoice)
                    {
                        m_iLogic.RemovePanel(m_aVoice.gameObject);
                        m_aVoice = null;
                    }
                    // The self-side prefab is chosen by comparing the sender with
                    // World.Self.SpriteId.
                    if (aInfo.m_nRoleId == moudlePlay.World.Self.SpriteId)
                    {
                        m_aVoice = ToolsForUI.CreateOnePanel<UIMainChatVoicePanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_MineAudioChatModel.prefab", m_iLogic, m_trsAudio);
                    }
                    else
                    {
                        m_aVoice = ToolsForUI.CreateOnePanel<UIMainChatVoicePanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_OtherAudioChatModel.prefab", m_iLogic, m_trsAudio);
                    }
                    if (m_aVoice)
                    {
                        m_aVoice.UiLogic = iLogic;
                        m_aVoice.Init(aInfo, voiceCallBack, 120);

                        // The local player's own non-horn messages place the panel left of the
                        // anchor; all other messages place it to the right.
                        if (aInfo.m_nRoleId == moudlePlay.World.Self.SpriteId && !bHorn)
                        {
                            m_aVoice.transform.localPosition = new Vector3(-146, -12);
                        }
                        else
                        {
                            m_aVoice.transform.localPosition = new Vector3(36, -12);
                        }
                    }
                }
            }

            if (m_trsChatRoot != null)
            {
                float bgOffX = 0;
                float bgOffY = 0;

                // This holds the height (size.y) of the audio bounds. It is used
                // as a vertical offset so the text sits below the voice panel.
                float audioHeight = NGUIMath.CalculateRelativeWidgetBounds(m_trsAudio).size.y;

                //背景
                if (m_uiSprBackGround)
                {
                    // Measured after layout: the wider of the text root and the voice area sets
                    // the bubble size.
                    Bounds boundText = NGUIMath.CalculateRelativeWidgetBounds(m_trsChatRoot != null ? m_trsChatRoot : transform);
                    Bounds boundAudioText = NGUIMath.CalculateRelativeWidgetBounds(m_trsAudio != null ? m_trsAudio : transform);
                    if (boundText.size.x < boundAudioText.size.x)
                    {
                        boundText = boundAudioText;
                    }
                    m_uiSprBackGround.transform.localScale = Vector3.one;
                    // With a sound URL, the bubble has a fixed size, 150×48 with the default
                    // offsets (140 + 10 by 43 + 5). Without one, it is 20 + text width + 10 wide
                    // and 28 + text height + 5 high.
                    if (!string.IsNullOrEmpty(m_aChatInfo.m_strSoundUrl))
                    {
                        m_uiSprBackGround.width = (int)(140 + CharBgOffset.width);
                    }
                    else
                    {
                        m_uiSprBackGround.width = (int)(20 + boundText.size.x + CharBgOffset.width);
                    }
                    if (!string.IsNullOrEmpty(m_aChatInfo.m_strSoundUrl))
                    {
                        m_uiSprBackGround.height = (int)(43 + CharBgOffset.height);
                    }
                    else
                    {
                        m_uiSprBackGround.height = (int)(28 + boundText.size.y + CharBgOffset.height);
                    }
                    // This inner padding applies only when a bubble exists; without a bubble, the
                    // text offset is CharBgOffset alone.
                    bgOffX = 10;
                    bgOffY = 14;
                }

                // With the defaults, offX = 10 + 3 = 13 and offY = 14 + 3 = 17.
                float offX = bgOffX + CharBgOffset.x;
                float offY = bgOffY + CharBgOffset.y;
                CMoudlePlay moudlePlay = CGameMaster.Instance.MoudlePlay;
                // The local player's own non-horn messages are right-aligned: the root moves left
                // by its own width plus both offsets, so a 200-wide block gives -200 - 10 - 13 =
                // -223. Other messages get 13 + 10 = 23.
                if (moudlePlay.World.Self != null && m_aChatInfo.m_nRoleId == moudlePlay.World.Self.SpriteId && !bHorn)
                {
                    offX = -NGUIMath.CalculateRelativeWidgetBounds(m_trsChatRoot).size.x - bgOffX - offX;
                }
                else
                {
                    offX += bgOffX;
                }

                // When the voice area is active, the text drops below it by its measured height.
                if (m_trsAudio && m_trsAudio.gameObject.activeSelf)
                {
                    m_trsChatRoot.localPosition = new Vector3(offX, -audioHeight - offY);
                }
                else
                {
                    m_trsChatRoot.localPosition = new Vector3(offX, -offY);
                }

                if (ChatContentTs != null)
                {
                    // The content node starts at the name label's X plus the name label's measured
                    // width.
                    var V = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelName.transform);
                    ChatContentTs.localPosition = new Vector3(m_uiLabelName.transform.localPosition.x + V.size.x, ChatContentTs.localPosition.y, ChatContentTs.localPosition.z);
                }
            }

            // A translation from a previous message is hidden here; the end of this method shows
            // it again when this message already carries a translation.
            if (m_uiTranslateBg != null)
            {
                CTools.SetActive(m_uiTranslateBg.gameObject, false);
            }

            // The translate button sits at the bubble's X plus or minus the bubble width and 10
            // more: the minus side for own messages, the plus side for others.
            if (aInfo.m_nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
            {
                if (m_uiBtnGoogleTranslate != null)
                {
                    m_uiBtnGoogleTranslate.transform.localPosition = new Vector3(m_uiSprBackGround.transform.localPosition.x - (m_uiSprBackGround.width + 10), m_uiBtnGoogleTranslate.transform.localPosition.y, m_uiBtnGoogleTranslate.transform.localPosition.z);
                }
            }
            else
            {
                if (m_uiBtnGoogleTranslate != null)
                {
                    m_uiBtnGoogleTranslate.transform.localPosition = new Vector3(m_uiSprBackGround.transform.localPosition.x + (m_uiSprBackGround.width + 10), m_uiBtnGoogleTranslate.transform.localPosition.y, m_uiBtnGoogleTranslate.transform.localPosition.z);
                }
            }

            // A translation already stored on the message is laid out again, so a reused item
            // keeps showing it.
            if (m_aChatInfo.m_strStranslate != null)
            {
                SetTranslateContent(m_aChatInfo.m_strStranslate);
            }
        }

        /// <summary>
        /// 某些界面会根据情况需要隐藏聊天信息中的等级段位
        /// </summary>
        public bool IsLadderHide
        {
            // True only for Battle-channel messages while the ladder UI flag is set; false when no
            // message has been set.
            get
            {
                if (m_aChatInfo != null && m_aChatInfo.m_eChannelType == E_ChannelType.Battle)
                {
                    //在天梯界面，天梯对战频道需要隐藏聊天信息中的等级段位
                    if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Assigned only by the message overload of SetContent; the text-only setters leave the
        /// previous message in place.
        /// </summary>
        CChatMsgInfo m_aChatInfo;
        public CChatMsgInfo ChatInfo { get { return m_aChatInfo; } }

        /// <summary>
        /// Widest text label seen so far, never below 60; Release clears it, but Reset does not.
        /// </summary>
        int m_nTxtLabelWidth;
        public string text { get { return m_text; } }
        /// <summary>
        /// 根据字符串的内容创建
        /// </summary>
        /// <param name="strText">传进来的字符串内容</param>
        /// <param name="aColor">字符串的颜色</param>
        /// <param name="eChannelType">聊天类型</param>
        public void SetContent(BomberUiLogicBase mLogic, string strText, string aColor,
            E_ChannelType eChannelType = E_ChannelType.System, bool CanClick = false)
        {
            // Reset runs first so that the pools, cursors and piece list start empty before
            // parsing.
            Reset();
            m_iLogic = mLogic;
            m_bAddCollider = CanClick;
            m_aColor = aColor;
            m_text = strText;
            ChannelType = eChannelType;
            // ParseSymbol fills list, and ShowSymbol then walks it in order.
            ParseSymbol(strText);
            ShowSymbol(list);
        }
        /// <summary>
        /// Color code carried from one wrapped line to the next; ShowSymbol clears it before each
        /// layout, and the translation pass continues from whatever value is left.
        /// </summary>
        string m_strColorHead;
        /// <summary>
        /// 显示在大窗口的设置聊天深度的UI
        /// </summary>
        public void SetContentDepth()
        {
            // GetComponentsInChildren without arguments skips inactive children, so pooled, hidden
            // objects keep their old depth.
            UILabel[] tempLabels = gameObject.transform.GetComponentsInChildren<UILabel>();
            // Post-increment: this item takes the current shared depth, and the next caller gets a
            // value one higher, so each later item uses a higher depth.
            int tempdepth = UIRoamHeadInfoExDesigner.PlayerDialogDepth++;
            for (int i = 0; i < tempLabels.Length; i++)
            {
                tempLabels[i].depth = tempdepth;
            }
            UISprite[] tempUISprite = gameObject.transform.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < tempUISprite.Length; i++)
            {
                tempUISprite[i].depth = tempdepth;
            }
        }

        /// <summary>
        /// 激活某些历史信息交互的节点
        /// </summary>
        public void SetOneLineContent(string strText, CChatMsgInfo aContent)
        {
            // The color is chosen for no message; it is set before Reset, which does not touch
            // m_aColor.
            m_aColor = ToolsForUI.GetChatItemLabelColorByChatInfo(null);
            Reset();
            m_text = strText;
            ChannelType = E_ChannelType.System;
            ParseSymbol(strText);
            // One-line mode is switched on after parsing and before layout, so ShowSymbol stops at
            // the first piece that would wrap.
            m_bOneLineMode = true;
            m_bOneLineMore = false;
            ShowSymbol(list);
            // When something was cut, an ellipsis label is placed at the cursor where layout
            // stopped.
            if (m_bOneLineMore)
            {
                CreateOnePointLabel();
            }
        }

        /// <summary>
        /// Splits value into Text, Face, Audio and Url pieces and appends them to list in message
        /// order. For example, 'hi{12}there' gives Text 'hi', Face '{12}' and Text 'there'. A
        /// string with no token becomes one Text piece, and a null or empty string adds nothing.
        /// </summary>
        private void ParseSymbol(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            int index = 0;
            int endIndex = 0;
            string text;
            string temp_value = value;

            #region 解析表情
            // Matches a brace pair around one or more digits, such as {7} or {123}.
            string faceRegex = @"\{\d\d*\}";
            string audioRegex = @"\{Audio=.*\}";

            MatchCollection faces = Regex.Matches(value, faceRegex);
            MatchCollection audios = Regex.Matches(value, audioRegex);
            MatchCollection urls = Regex.Matches(value, strUrl);
            // The combined alternation in face, audio, url order yields all tokens in reading
            // order; the per-kind collections are then used to tell which kind each combined match
            // is.
            MatchCollection all = Regex.Matches(value, string.Format("({0})|({1})|({2})", faceRegex, audioRegex, strUrl));
            #endregion

            if (all.Count > 0)
            {
                string sig;
                IEnumerator face = faces.GetEnumerator();
                IEnumerator audio = audios.GetEnumerator();
                IEnumerator url = urls.GetEnumerator();

                Match mFace = null;
                Match mAudio = null;
                Match mUrl = null;

                // Each enumerator's current match is the next unconsumed match of its kind; it
                // advances only when a combined match of that kind is consumed.
                if (face.MoveNext())
                {
                    mFace = (Match)face.Current;
                }
                if (audio.MoveNext())
                {
                    mAudio = (Match)audio.Current;
                }
                if (url.MoveNext())
                {
                    mUrl = (Match)url.Current;
                }

                for (int i = 0; i < all.Count; i++)
                {
                    sig = all[i].Value;
                    // The token is searched for in the unconsumed remainder, so text before it
                    // becomes a Text piece and everything through the token is dropped from
                    // temp_value.
                    index = temp_value.IndexOf(sig);
                    endIndex = index + sig.Length;
                    {
                        if (index > -1)
                        {
                            text = temp_value.Substring(0, index);
                            if (!string.IsNullOrEmpty(text))
                            {
                                list.Add(new LabelType(text, InfoType.Text));
                            }
                            temp_value = temp_value.Substring(endIndex);
                        }
                    }
                    // Faces are tried first; a combined match equal to none of the three current
                    // matches is kept as Text.
                    if (mFace != null && mFace.Value == all[i].Value)
                    {
                        if (!string.IsNullOrEmpty(sig))
                        {
                            list.Add(new LabelType(sig, InfoType.Face));
                        }
                        if (face.MoveNext())
                        {
                            mFace = (Match)face.Current;
                        }
                    }
                    else if (mAudio != null && mAudio.Value == all[i].Value)
                    {
                        if (!string.IsNullOrEmpty(sig))
                        {
                            list.Add(new LabelType(sig, InfoType.Audio));
                        }
                        if (audio.MoveNext())
                        {
                            mAudio = (Match)audio.Current;
                        }
                    }
                    else if (mUrl != null && mUrl.Value == all[i].Value)
                    {
                        if (!string.IsNullOrEmpty(sig))
                        {
                            list.Add(new LabelType(sig, InfoType.Url));
                        }
                        if (url.MoveNext())
                        {
                            mUrl = (Match)url.Current;
                        }
                    }
                    else
                    {
                        list.Add(new LabelType(sig, InfoType.Text));
                    }
                }
                // Any text after the last token becomes the final Text piece.
                if (!string.IsNullOrEmpty(temp_value))
                {
                    list.Add(new LabelType(temp_value, InfoType.Text));
                }
            }
            else
            {
                list.Add(new LabelType(temp_value, InfoType.Text));
            }
        }

        /// <summary>
        /// Lays out list in order with the shared cursor, after an optional channel marker.
        /// bCreated records whether any Text piece was laid out, and that decides whether the
        /// translate button is visible.
        /// </summary>
        private void ShowSymbol(List<LabelType> list)
        {
            bool bCreated = false;
            if (ChannelType != E_ChannelType.System)
            {
                CreateChannelSprite();
            }
            m_strColorHead = null;
            foreach (var va in list)
            {
                // In one-line mode, the first overflow ends layout, and the remaining pieces are
                // not drawn.
                if (m_bOneLineMore)
                {
                    break;
                }
                switch (va.type)
                {
                    case InfoType.Text:
                        //特殊颜色头
                        CreateTextLabel(va.info, false);
                        bCreated = true;
                        break;
                    case InfoType.Face:
                        CreateFace(va.info);
                        break;
                    case InfoType.Audio:
                        CreateAudio(va.info);
                        break;
                    case InfoType.Url:
                        CreateUrl(va.info);
                        break;
                }
            }
            // Url pieces also create labels but do not set bCreated, so a message of only links
            // and faces hides the translate button.
            CTools.SetActive(m_uiBtnGoogleTranslate, bCreated);
        }

        /// <summary>
        /// Takes a channel marker from the pool or clones ChannelPrefab, puts it at the origin of
        /// its parent, and advances positionX by its width. With an empty pool and no prefab, it
        /// draws nothing, and the cursor stays where it was.
        /// </summary>
        void CreateChannelSprite()
        {
            GameObject labelObj;
            if (prefabChannelCeches.Count > 0)
            {
                labelObj = prefabChannelCeches[0];
                prefabChannelCeches.Remove(labelObj);
                CTools.SetActive(labelObj, true);
            }
            else if (ChannelPrefab)
            {
                labelObj = GameObject.Instantiate(ChannelPrefab) as GameObject;
                CTools.SetActive(labelObj, true);
                // Only new clones are parented here; pooled markers keep the parent they were
                // given when created.
                labelObj.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : gameObject.transform;
                labelObj.transform.localScale = ChannelPrefab.transform.localScale;
            }
            else
            {
                return;
            }
            UISprite sp = (UISprite)labelObj.GetComponent(typeof(UISprite));
            if (sp)
            {
                ToolsForUI.SetChannelSpr(sp, ChannelType, this);
                sp.pivot = UIWidget.Pivot.TopLeft;
                labelObj.transform.localPosition = new Vector3(0, 0, 0);

                // Width in parent units, rounded up: a 45-wide sprite at scale 0.9 gives
                // ceil(40.5) = 41.
                int nChannelSpriteWidth = (int)Math.Ceiling(sp.width * sp.transform.localScale.x);
                m_nChannelWidth = nChannelSpriteWidth;
                positionX += nChannelSpriteWidth;
                prefabChannelCur.Add(labelObj);
            }
            else
            {
                // 频道标签
                UILabel nameLabel = (UILabel)labelObj.GetComponent(typeof(UILabel));
                if (nameLabel)
                {
                    nameLabel.text = ToolsForUI.GetChannelNameByChannelType(ChannelType);
                    nameLabel.pivot = UIWidget.Pivot.TopLeft;
                    nameLabel.transform.localScale = Vector3.one;
                    nameLabel.transform.localPosition = new Vector3(0, 0, 0);
                    m_nChannelWidth = nameLabel.width;
                    positionX += nameLabel.width;
                    prefabChannelCur.Add(nameLabel.gameObject);
                }
            }

        }
        /// <summary>
        /// Lays out value as one or more labels from the cursor and returns all of them in order.
        /// NGUIText wraps value to the width left on the current line; this label shows only the
        /// first wrapped line, and a recursive call lays out any remainder from a new line.
        /// bIgnoreColor drops the m_aColor prefix, which link labels use.
        /// </summary>
        List<UILabel> CreateTextLabel(string value, bool bIgnoreColor = false)
        {
            List<UILabel> ValueList = new List<UILabel>();
            UILabel labelTxt;
            if (labelCaches.Count > 0)
            {
                labelTxt = labelCaches[0];
                labelCaches.Remove(labelTxt);
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            else
            {
                GameObject labelObj = GameObject.Instantiate(Label) as GameObject;
                labelObj.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : transform;
                labelTxt = (UILabel)labelObj.GetComponent(typeof(UILabel));
                labelObj.transform.localScale = Vector3.one;
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            ValueList.Add(labelTxt);

            // Copies the label's font settings into the static NGUIText state that WrapText reads.
            labelTxt.UpdateNGUIText();
            string retextstr = string.Empty,
                showtextstr = string.Empty;
            NGUIText.fontSize = labelTxt.fontSize;
            NGUIText.finalSize = labelTxt.fontSize;
            NGUIText.dynamicFont = labelTxt.trueTypeFont;
            // Room left on this line; for the first line, 560 - (-10) = 570. The value is clamped
            // to at least 1 when the cursor is already past the limit.
            NGUIText.rectWidth = GetWidgetWidth() - positionX;
            if (NGUIText.rectWidth < 1)
            {
                NGUIText.rectWidth = 1;
            }
            // Very large line and height limits keep WrapText from stopping early; only the first
            // wrapped line is used here anyway.
            NGUIText.maxLines = 10000;
            NGUIText.rectHeight = 10000;
            // With encoding on, NGUI markup such as color and url tags is parsed rather than
            // measured as visible characters.
            NGUIText.encoding = true;
            NGUIText.Update(false);
            NGUIText.WrapText(value, out retextstr);

            // The first line is the text before the first newline in the wrapped result, whether
            // WrapText inserted it or value already contained it.
            int endindex = retextstr.IndexOf("\n");
            if (endindex > -1)
            {
                showtextstr = retextstr.Substring(0, endindex);
            }
            else
            {
                showtextstr = retextstr;
            }
            // The length is taken before the color prefix is added, so the later Remove cuts only
            // the text this label shows.
            int showtextstrlenth = showtextstr.Length;

            //特殊颜色头
            if (!bIgnoreColor)
            {
                // The color code saved from the previous line is put in front, so a color that
                // spans a wrap continues on this label; GetNotFinishedColorHead's result for this
                // line is saved for the next one.
                if (!string.IsNullOrEmpty(m_strColorHead))
                {
                    showtextstr = m_strColorHead + showtextstr;
                }
                m_strColorHead = ToolsForUI.GetNotFinishedColorHead(showtextstr);
                labelTxt.text = null;
                // The message color goes first, then the text passed through AddColorShellCode.
                labelTxt.text = m_aColor + ToolsForUI.AddColorShellCode(showtextstr);
            }
            else
            {
                //特殊颜色头
                if (!string.IsNullOrEmpty(m_strColorHead))
                {
                    showtextstr = m_strColorHead + showtextstr;
                }
                m_strColorHead = ToolsForUI.GetNotFinishedColorHead(showtextstr);
                labelTxt.text = null;
                labelTxt.text = ToolsForUI.AddColorShellCode(showtextstr);
            }
            // A white tint leaves the color to the markup alone.
            labelTxt.color = UnityEngine.Color.white;
            // In the main chat window, labels sit exactly at the cursor. Elsewhere they shift by
            // +10 in X and -2 in Y, and the cursor advances an extra 10. For example, outside the
            // main chat the first label lands at (0, 0), and a 120-wide label moves positionX from
            // -10 to 120.
            if (m_iLogic != null && m_iLogic is UiChatMainLogic)
            {
                labelTxt.gameObject.transform.localPosition = new Vector3(positionX, positionY, 0);
                positionX += labelTxt.width;
            }
            else
            {
                labelTxt.gameObject.transform.localPosition = new Vector3(positionX - SIDE_SPACE, positionY - INIT_Y, 0);
                positionX += labelTxt.width - SIDE_SPACE;
            }
            // Keeps the widest label width, with a floor of 60.
            if (m_nTxtLabelWidth < labelTxt.width)
            {
                m_nTxtLabelWidth = labelTxt.width;
            }
            if (m_nTxtLabelWidth < 60)
            {
                m_nTxtLabelWidth = 60;
            }
            labelCur.Add(labelTxt);
            if (labelNameWidth == 0)
            {
                labelNameWidth = labelTxt.width;
            }
            // What remains of the wrapped text after the first line; if it is not empty, the text
            // needs another line.
            retextstr = retextstr.Remove(0, showtextstrlenth);
            if (retextstr.Length > 0)
            {
                // One-line mode stops here and flags the overflow instead of wrapping.
                if (m_bOneLineMode)
                {
                    m_bOneLineMore = true;
                }
                else
                {
                    // The next line starts at WordSide, one cellHeight lower; with the default of
                    // 36, Y 2 becomes -34.
                    positionX = WordSide;
                    positionY -= cellHeight;
                    // The rest is cut from the original value rather than from the wrapped text,
                    // and leading newlines are dropped so the next label does not start blank.
                    retextstr = value.Remove(0, showtextstrlenth);
                    while (retextstr.IndexOf("\n", StringComparison.Ordinal) == 0)
                    {
                        retextstr = retextstr.Remove(0, 1);
                    }
                    ValueList.AddRange(CreateTextLabel(retextstr, bIgnoreColor));
                }
            }
            return ValueList;
        }
        /// <summary>
        /// Places an ellipsis label at the cursor where one-line layout stopped, without advancing
        /// the cursor.
        /// </summary>
        void CreateOnePointLabel()
        {
            UILabel labelTxt = null;
            if (labelCaches.Count > 0)
            {
                labelTxt = labelCaches[0];
                labelCaches.Remove(labelTxt);
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            else
            {
                GameObject labelObj = GameObject.Instantiate(Label) as GameObject;
                labelObj.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : transform;
                labelTxt = (UILabel)labelObj.GetComponent(typeof(UILabel));
                labelObj.transform.localScale = Vector3.one;
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            if (labelTxt)
            {
                labelTxt.text = "…";
                labelTxt.gameObject.transform.localPosition = new Vector3(positionX, positionY, 0);
                labelCur.Add(labelTxt);
            }
        }

        /// <summary>
        /// Lays out a link block. ParsePropName turns the visible text found by strUrlShell into a
        /// display name, and CreateTextLabel wraps it without the message color. Each resulting
        /// line is then put back into the link markup, so every wrapped line keeps the url and gets
        /// its own collider and click handler. A block without the expected shell is laid out as
        /// ordinary text.
        /// </summary>
        void CreateUrl(string value)
        {
            MatchCollection m = Regex.Matches(value, strUrlShell);
            if (m.Count > 0)
            {
                if (!string.IsNullOrEmpty(m[0].Value))
                {
                    // Every occurrence of the visible text becomes a {0} slot; for example,
                    // '[url=x][u][ff0000]Sword[-][/u][/url]' becomes
                    // '[url=x][u][ff0000]{0}[-][/u][/url]'.
                    string temp = value.Replace(m[0].Value, "{0}");
                    List<UILabel> ValueList = CreateTextLabel(ParsePropName(m[0].Value), true);
                    for (int i = 0; i < ValueList.Count; i++)
                    {
                        // Each line's text has already passed through AddColorShellCode once, and
                        // the filled shell is passed through it again here.
                        ValueList[i].text = ToolsForUI.AddColorShellCode(string.Format(temp, ValueList[i].text));
                        AttachBoxCollider(ValueList[i]);
                        UIEventListener.Get(ValueList[i].gameObject).onClick = OnClickUrl;
                    }
                }
            }
            else
            {
                CreateTextLabel(value);
            }
        }

        /// <summary>
        /// Turns marked link text into a display name in parentheses and returns unmarked text
        /// unchanged. After the marker is removed, the first character and everything from the last
        /// ')' onward are dropped, and the rest is split on '|'. For example, '(12,34|56)' becomes
        /// the text for 12, then 34, then 56, inside '(' and ')'. A single part is looked up if it
        /// is numeric and used as it stands otherwise.
        /// </summary>
        string ParsePropName(string value)
        {
            string propName = string.Empty;

            if (value.Contains("$Aq%0bO$"))
            {
                value = value.Replace("$Aq%0bO$", string.Empty);

                // A string of one character or none is not trimmed.
                if (value.Length > 1)
                {
                    value = value.Substring(1, value.LastIndexOf(")") - 1);
                }

                string[] args = value.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // With two or more parts, only the first two are used, as ids and suffix; the
                // split removed empty entries, so '12||56' still gives two parts.
                if (args.Length >= 2)
                {
                    if (!string.IsNullOrEmpty(args[0]))
                    {
                        string[] strIDs = args[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < strIDs.Length; i++)
                        {
                            int strID;

                            if (int.TryParse(strIDs[i], out strID))
                            {
                                propName += CTools.GetTextByStrID(strID);
                            }
                            else
                            {
                                // A non-numeric id makes the whole first part the name, discarding
                                // any ids already looked up; the suffix is still appended after
                                // it.
                                propName = args[0];
                                break;
                            }
                        }

                        int suffixID;

                        if (int.TryParse(args[1], out suffixID))
                        {
                            propName += CTools.GetTextByStrID(suffixID);
                        }
                        else
                        {
                            // A non-numeric suffix is appended as written.
                            propName += args[1];
                        }
                    }
                }
                else if (args.Length == 1)
                {
                    int strID;

                    if (int.TryParse(args[0], out strID))
                    {
                        propName = CTools.GetTextByStrID(strID);
                    }
                    else
                    {
                        propName = args[0];
                    }
                }

                propName = string.Concat("(", propName, ")");
            }
            else
            {
                propName = value;
            }

            return propName;
        }

        /// <summary>
        /// Gives a label a click area only while m_bAddCollider is set. It adds a BoxCollider and a
        /// UIDragScrollView when they are missing, so the label takes clicks and still drags its
        /// scroll view. A 100×20 label gets size (100, 34), centred at (50, -10), so the box is 1.7
        /// times the label's height.
        /// </summary>
        void AttachBoxCollider(UILabel aLabel)
        {
            if (aLabel && m_bAddCollider)
            {
                BoxCollider box = aLabel.GetComponent<BoxCollider>();
                if (!box)
                {
                    box = aLabel.gameObject.AddComponent<BoxCollider>();
                }
                UIDragScrollView dragview = aLabel.GetComponent<UIDragScrollView>();
                if (!dragview)
                {
                    dragview = aLabel.gameObject.AddComponent<UIDragScrollView>();
                }
                box.size = new Vector3(aLabel.width, aLabel.height * 1.7f);
                box.center = new Vector3(aLabel.width / 2, -aLabel.height / 2);
            }
        }

        /// <summary>
        /// Finds the url in the clicked label under the last camera hit point and passes it to
        /// EventOpenUrl; a click off any url, or with no subscriber, does nothing.
        /// </summary>
        void OnClickUrl(GameObject go)
        {
            UILabel lb = go.GetComponent<UILabel>();
            if (lb)
            {
                string url = lb.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    if (EventOpenUrl != null)
                    {
                        EventOpenUrl(url);
                    }
                }
            }
        }
        /// <summary>
        /// Lays out a face token as a sprite when FaceConfig contains it, and as text otherwise.
        /// The sprite wraps when it would pass GetWidgetWidth: a 40-wide face at positionX 530
        /// needs 570, which exceeds 560, so it moves to WordSide one cellHeight down.
        /// </summary>
        void CreateFace(string value)
        {
            int imgIndex = -1;
            for (int j = 0; j < FaceConfig.Length; j++)
            {
                if (value == FaceConfig[j])
                {
                    imgIndex = j;
                    break;
                }
            }
            if (imgIndex > -1)
            {
                GameObject faceObj;
                if (prefabCeches.Count > 0)
                {
                    faceObj = prefabCeches[0];
                    prefabCeches.Remove(faceObj);
                    CTools.SetActive(faceObj, true);
                }
                else
                {
                    faceObj = GameObject.Instantiate(FacePrefab) as GameObject;
                    CTools.SetActive(faceObj, true);
                }
                // Reparented each time, because a pooled face may come from either the chat root
                // or the translation root.
                faceObj.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : gameObject.transform;
                faceObj.transform.localScale = FacePrefab.transform.localScale;

                UISprite sp = (UISprite)faceObj.GetComponent(typeof(UISprite));
                SetFaceSpriteByFaceString(value, sp);
                sp.pivot = UIWidget.Pivot.TopLeft;
                if (GetWidgetWidth() < positionX + sp.width * sp.transform.localScale.x)
                {
                    if (m_bOneLineMode)
                    {
                        m_bOneLineMore = true;
                    }
                    else
                    {
                        positionX = WordSide;
                        positionY -= cellHeight;
                    }
                }
                // In one-line mode, an overflowing face goes straight back to the pool, hidden.
                if (m_bOneLineMore)
                {
                    prefabCur.Remove(faceObj);
                    prefabCeches.Add(faceObj);
                    CTools.SetActive(faceObj, false);
                }
                else
                {
                    faceObj.transform.localPosition = new Vector3(positionX, positionY + FaceOffsetY, 0);
                    positionX += (int)(sp.width * sp.transform.localScale.x);
                    prefabCur.Add(faceObj);
                }
            }
            else
            {
                CreateTextLabel(value);
            }
        }
        /// <summary>
        /// Shows the single audio widget for an {Audio=...,seconds} token, writes the whole seconds
        /// on its AudioTimeLabel child, sizes it by duration, and advances the cursor by its width.
        /// For example, '{Audio=a,7.5}' gives 7 seconds, shown as 7", and with the default
        /// thresholds twice the original width.
        /// </summary>
        void CreateAudio(string value)
        {
            UIWidget uiw;
            if (m_AudioObj != null)
            {
                CTools.SetActive(m_AudioObj, true);
                uiw = (UIWidget)m_AudioObj.GetComponent(typeof(UIWidget));
            }
            else
            {
                m_AudioObj = GameObject.Instantiate(AudioPrefab) as GameObject;
                CTools.SetActive(m_AudioObj, true);
                m_AudioObj.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : gameObject.transform;
                m_AudioObj.transform.localScale = AudioPrefab.transform.localScale;
                uiw = (UIWidget)m_AudioObj.GetComponent(typeof(UIWidget));
                _nAudioOriginalWidth = uiw.width;
            }
            ComponentCustomData cdata = ComponentCustomData.Get(m_AudioObj);
            string wavUrl = string.Empty;
            int audioTime = 0;
            int indexEqual = value.IndexOf("=");
            int indexComma = value.IndexOf(",");
            int indexEnd = value.IndexOf("}");
            // A token missing '=', ',' or '}' leaves the time at 0, and so the original width.
            if (indexEqual >= 0 && indexComma >= 0 && indexEnd >= 0)
            {
                wavUrl = value.Substring(indexEqual + 1, indexComma - indexEqual - 1);
                string timeStr = value.Substring(indexComma + 1, indexEnd - indexComma - 1);
                float time = 0;
                // Invariant culture makes a '.' decimal parse the same on any device locale; the
                // cast then drops the fraction.
                if (float.TryParse(timeStr, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out time))
                {
                    audioTime = (int)time;
                }
            }
            Transform timeLabel = m_AudioObj.transform.Find("AudioTimeLabel");
            if (timeLabel != null)
            {
                UILabel timeUILabel = (UILabel)timeLabel.GetComponent(typeof(UILabel));
                if (timeUILabel != null)
                {
                    timeUILabel.text = audioTime.ToString() + "\"";
                }
            }
            uiw.pivot = UIWidget.Pivot.TopLeft;

            if (!IsSmallAudioIcon)
            {
                if (audioTime <= AudioShowMinLengthWithSeconds)
                {
                    uiw.width = _nAudioOriginalWidth;
                }
                else if (audioTime > AudioShowMinLengthWithSeconds && audioTime <= AudioShowMidLengthWithSeconds)
                {
                    uiw.width = _nAudioOriginalWidth * 2;
                }
                else
                {
                    uiw.width = _nAudioOriginalWidth * 3;
                }

                // A wrap here steps down by the widget's own height rather than by cellHeight.
                if (GetWidgetWidth() < positionX + uiw.width)
                {
                    positionX = WordSide;
                    positionY -= uiw.height;
                }

                m_AudioObj.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                m_AudioObj.transform.localPosition = new Vector3(positionX, 0, 0);
            }
            positionX += uiw.width;
        }


        /// <summary>
        /// Returns the item to an empty layout: it restores cursors, channel width, the translation
        /// flag and the channel type, clears the pieces, hides face and channel objects into their
        /// pools, and hides the audio widget. Text labels move into labelCaches, which is then
        /// emptied by destroying each one, so every later line is a fresh clone of Label.
        /// m_bOneLineMode and m_nTxtLabelWidth are left as they are.
        /// </summary>
        void Reset()
        {
            m_nChannelWidth = 0;
            m_bTranslate = false;
            positionX = SIDE_SPACE;
            positionY = INIT_Y;
            positionXGoogle = SIDE_SPACE;
            positionYGoogle = INIT_Y;
            labelNameWidth = 0;
            ChannelType = E_ChannelType.System;
            if (list != null)
            {
                list.Clear();
            }
            while (labelCur.Count > 0)
            {
                UILabel tempUILabel = labelCur[0];
                labelCur.Remove(tempUILabel);
                labelCaches.Add(tempUILabel);
                if (tempUILabel != null)
                {
                    ToolsForUI.FastSetActive(tempUILabel, false);
                }
            }

            while (labelCaches.Count > 0)
            {
                UILabel tempUILabel = labelCaches[0];
                labelCaches.Remove(labelCaches[0]);
                GameObject.Destroy(tempUILabel.gameObject);
            }

            while (prefabCur.Count > 0)
            {
                GameObject cc = prefabCur[0];
                prefabCur.Remove(cc);
                prefabCeches.Add(cc);
                CTools.SetActive(cc, false);
            }

            while (prefabChannelCur.Count > 0)
            {
                GameObject cc = prefabChannelCur[0];
                prefabChannelCur.Remove(cc);
                prefabChannelCeches.Add(cc);
                CTools.SetActive(cc, false);
            }
            if (m_AudioObj != null)
            {
                CTools.SetActive(m_AudioObj, false);
            }
            if (m_ChannelObj != null)
            {
                CTools.SetActive(m_ChannelObj, false);
            }
        }
        /// <summary>
        /// 获得要显示的UILabel 的长度
        /// </summary>
        int GetWidgetWidth()
        {
            // With the default MaxLineWidth, 540 - (-10 × 2) = 560.
            return MaxLineWidth - SIDE_SPACE * 2;
        }

        bool IsBattleChannel(CChatMsgInfo info)
        {
            return info.m_eChannelType == E_ChannelType.Battle;
        }

        /// <summary>
        /// Clears what Reset clears plus the one-line flags, the widest width, the link-collider
        /// flag and all four callbacks. It removes the voice panel through m_iLogic before dropping
        /// that reference, so this order must stay.
        /// </summary>
        public override void Release()
        {
            Reset();
            m_nTxtLabelWidth = 0;
            m_bAddCollider = false;
            m_bOneLineMode = false;
            m_bOneLineMore = false;
            EventOpenUrl = null;
            EventOpenInfo = null;
            EventTranslateCallBack = null;
            EventTranslateCallBackPrivateChat = null;
            if (m_aVoice)
            {
                m_iLogic.RemovePanel(m_aVoice.gameObject);
                m_aVoice = null;
            }
            if (m_spVip != null)
            {
                m_spVip.gameObject.SetActive(false);
            }
            m_iLogic = null;
            base.Release();
        }

        /// <summary>
        /// Sends the Text pieces, in list order, for translation, unless the item is already
        /// translated or has no text. The message and text at request time are captured. If the
        /// item still shows them when the reply arrives, the result is laid out here; otherwise
        /// only the captured message's UpdateData is called.
        /// </summary>
        private void OnTranslateBtnClick(GameObject go)
        {
            List<string> liststrTranslate = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].type == InfoType.Text)
                {
                    liststrTranslate.Add(list[i].info);
                }
            }

            if (!m_bTranslate)
            {
                if (liststrTranslate.Count > 0)
                {
                    CChatMsgInfo requestInfo = m_aChatInfo;
                    string requestText = m_text;
                    GoogleTranslateManager.GetInstance().Translate(liststrTranslate, (info) =>
                    {
                        if (requestInfo == m_aChatInfo && requestText == m_text)
                        {
                            GoogleTranslateFinishCallBack(info);
                        }
                        else if (requestInfo != null && info.m_Text != null)
                        {
                            requestInfo.UpdateData(info.m_Text);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Ignores a reply without text; otherwise it stores the reply on the message and lays it
        /// out.
        /// </summary>
        private void GoogleTranslateFinishCallBack(TranslateInfo info)
        {
            if (info.m_Text == null)
            {
                return;
            }

            m_aChatInfo.UpdateData(info.m_Text);

            SetTranslateContent(info.m_Text);
        }

        /// <summary>
        /// Assigns translations to Text pieces in order, lays them out under the translation root,
        /// and sizes and places the translation background below the main bubble. It then notifies
        /// the owner and scrolls so the background can be seen. Translations beyond the number of
        /// Text pieces are ignored.
        /// </summary>
        private void SetTranslateContent(string[] translates)
        {
            m_bTranslate = true;
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].type == InfoType.Text && index < translates.Length)
                {
                    list[i].translateInfo = translates[index];
                    index++;
                }
            }

            ShowSymbolGoogleTranslate(list);

            if (m_uiTranslateBg != null)
            {
                CTools.SetActive(m_uiTranslateBg.gameObject, true);
            }

            CMoudlePlay moudlePlay = CGameMaster.Instance.MoudlePlay;
            bool bSelf = (moudlePlay.World.Self != null && m_aChatInfo.m_nRoleId == moudlePlay.World.Self.SpriteId);

            if (m_uiTranslateBg != null)
            {
                float bgOffX = 0;
                float bgOffY = 0;
                Rect rectGoogleCharOffset;
                if (bSelf)
                {
                    rectGoogleCharOffset = TranslateCharBgOffset;
                }
                else
                {
                    rectGoogleCharOffset = TranslateOtherCharBgOffset;
                }

                if (m_uiTranslateBg)
                {
                    Bounds boundTranslateText = NGUIMath.CalculateRelativeWidgetBounds(m_trsChatTranslateRoot != null ? m_trsChatTranslateRoot : transform);
                    Bounds boundAudioText = NGUIMath.CalculateRelativeWidgetBounds(m_trsAudio != null ? m_trsAudio : transform);

                    if (boundTranslateText.size.x < boundAudioText.size.x)
                    {
                        boundTranslateText = boundAudioText;
                    }

                    m_uiTranslateBg.transform.localScale = Vector3.one;

                    // With the default own-message offsets, a 200×36 translated block gives 8 +
                    // 200 + 20 = 228 by 2 + 36 + 30 = 68, plus 20 more height when the message has
                    // sound.
                    m_uiTranslateBg.width = (int)(8 + boundTranslateText.size.x + rectGoogleCharOffset.width);
                    if (!string.IsNullOrEmpty(m_aChatInfo.m_strSoundUrl))
                    {
                        m_uiTranslateBg.height = (int)(2 + boundTranslateText.size.y + rectGoogleCharOffset.height + 20);
                    }
                    else
                    {
                        m_uiTranslateBg.height = (int)(2 + boundTranslateText.size.y + rectGoogleCharOffset.height);
                    }

                    if (bSelf)
                    {
                        // Placed 10 units below the main bubble's height and shifted 8 units along
                        // X: left for own messages, right for others.
                        m_uiTranslateBg.transform.localPosition = m_uiSprBackGround.transform.localPosition - new Vector3(8, m_uiSprBackGround.height + 10);
                    }
                    else
                    {
                        m_uiTranslateBg.transform.localPosition = m_uiSprBackGround.transform.localPosition - new Vector3(-8, m_uiSprBackGround.height + 10);
                    }
                    bgOffX = 10;
                    bgOffY = 14;
                }

                float offX = bgOffX + rectGoogleCharOffset.x;
                // offY also skips the main bubble height and a 10-unit gap; for an own message
                // with a 69-high bubble, 14 + (-4) + 69 + 10 = 89.
                float offY = bgOffY + rectGoogleCharOffset.y + m_uiSprBackGround.height + 10;

                if (bSelf)
                {
                    offX = -NGUIMath.CalculateRelativeWidgetBounds(m_trsChatTranslateRoot).size.x - bgOffX - offX;
                }
                else
                {
                    offX += bgOffX;
                }

                if (m_trsAudio && m_trsAudio.gameObject.activeSelf)
                {
                    m_trsChatTranslateRoot.localPosition = new Vector3(offX, -offY);
                }
                else
                {
                    m_trsChatTranslateRoot.localPosition = new Vector3(offX, -offY);
                }

                if (ChatContentTs != null)
                {
                    var V = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelName.transform);
                    ChatContentTs.localPosition = new Vector3(m_uiLabelName.transform.localPosition.x + V.size.x, ChatContentTs.localPosition.y, ChatContentTs.localPosition.z);
                }
            }

            // The private-chat callback takes precedence and returns before the scroll adjustment
            // below.
            if (EventTranslateCallBackPrivateChat != null)
            {
                EventTranslateCallBackPrivateChat(transform);
                return;
            }
            if (EventTranslateCallBack != null)
            {
                EventTranslateCallBack(transform);
            }

            //谷歌翻译的label可能在滚动框外面，需要调整滚动框，使得label显示出来
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            // Only clipped panels are adjusted. pos is the negated position of the background's
            // bottom in panel space, shifted down by half the panel height.
            if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
            {
                UIScrollView scrollView = panel.GetComponent<UIScrollView>();
                Vector3 scrollViewPos = m_uiTranslateBg.transform.localPosition + (Vector3.down * m_uiTranslateBg.height);
                Vector3 pos = -panel.cachedTransform.InverseTransformPoint(m_uiTranslateBg.transform.parent.TransformPoint(scrollViewPos));
                pos += Vector3.down * panel.height / 2;

                // The spring runs only when that target lies further from zero than the scroll
                // view's current offset; on an axis the scroll view cannot move along, the panel
                // keeps its current position.
                if (Mathf.Abs(pos.y) > Mathf.Abs(scrollView.transform.localPosition.y))
                {
                    if (!scrollView.canMoveHorizontally) pos.x = panel.cachedTransform.localPosition.x;
                    if (!scrollView.canMoveVertically) pos.y = panel.cachedTransform.localPosition.y;

                    SpringPanel.Begin(panel.cachedGameObject, pos, 100f);
                }
            }
        }

        /// <summary>
        /// Replays the parsed pieces with the translation cursor: Text uses its translation, faces
        /// and links are redrawn from the original, and audio pieces are skipped.
        /// </summary>
        private void ShowSymbolGoogleTranslate(List<LabelType> list)
        {
            foreach (var va in list)
            {
                switch (va.type)
                {
                    case InfoType.Text:
                        CreateTranslateTextLabel(va.translateInfo);
                        break;
                    case InfoType.Face:
                        CreateTranslateFace(va.info);
                        break;
                    case InfoType.Url:
                        CreateTranslateUrl(va.info);
                        break;
                }
            }
        }

        /// <summary>
        /// Same wrapping and color carry-over as CreateTextLabel, but new labels go under the
        /// translation root, and the pass moves positionXGoogle/positionYGoogle. Its labels are
        /// also added to labelCur, so Reset recycles them together with the original ones.
        /// </summary>
        List<UILabel> CreateTranslateTextLabel(string value, bool bIgnoreColor = false)
        {
            List<UILabel> ValueList = new List<UILabel>();
            UILabel labelTxt;
            if (labelCaches.Count > 0)
            {
                labelTxt = labelCaches[0];
                labelCaches.Remove(labelTxt);
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            else
            {
                GameObject labelObj = GameObject.Instantiate(Label) as GameObject;
                labelObj.transform.parent = m_trsChatTranslateRoot != null ? m_trsChatTranslateRoot : transform;
                labelTxt = (UILabel)labelObj.GetComponent(typeof(UILabel));
                labelObj.transform.localScale = Vector3.one;
                if (labelTxt != null)
                {
                    ToolsForUI.FastSetActive(labelTxt, true);
                }
            }
            ValueList.Add(labelTxt);

            labelTxt.UpdateNGUIText();
            string retextstr = string.Empty,
                showtextstr = string.Empty;
            NGUIText.fontSize = labelTxt.fontSize;
            NGUIText.finalSize = labelTxt.fontSize;
            NGUIText.dynamicFont = labelTxt.trueTypeFont;
            // Room left on the translation line; the first line starts at 570.
            NGUIText.rectWidth = GetWidgetWidth() - positionXGoogle;
            if (NGUIText.rectWidth < 1)
            {
                NGUIText.rectWidth = 1;
            }
            NGUIText.maxLines = 10000;
            NGUIText.rectHeight = 10000;
            NGUIText.encoding = true;
            NGUIText.Update(false);
            NGUIText.WrapText(value, out retextstr);

            int endindex = retextstr.IndexOf("\n");
            if (endindex > -1)
            {
                showtextstr = retextstr.Substring(0, endindex);
            }
            else
            {
                showtextstr = retextstr;
            }
            int showtextstrlenth = showtextstr.Length;

            //特殊颜色头
            if (!bIgnoreColor)
            {
                if (!string.IsNullOrEmpty(m_strColorHead))
                {
                    showtextstr = m_strColorHead + showtextstr;
                }
                m_strColorHead = ToolsForUI.GetNotFinishedColorHead(showtextstr);
                labelTxt.text = null;
                labelTxt.text = m_aColor + ToolsForUI.AddColorShellCode(showtextstr);
            }
            else
            {
                if (!string.IsNullOrEmpty(m_strColorHead))
                {
                    showtextstr = m_strColorHead + showtextstr;
                }
                m_strColorHead = ToolsForUI.GetNotFinishedColorHead(showtextstr);
                labelTxt.text = null;
                labelTxt.text = ToolsForUI.AddColorShellCode(showtextstr);
            }
            labelTxt.color = UnityEngine.Color.white;
            if (m_iLogic != null && m_iLogic is UiChatMainLogic)
            {
                labelTxt.gameObject.transform.localPosition = new Vector3(positionXGoogle, positionYGoogle, 0);
                positionXGoogle += labelTxt.width;
            }
            else
            {
                labelTxt.gameObject.transform.localPosition = new Vector3(positionXGoogle - SIDE_SPACE, positionYGoogle - INIT_Y, 0);
                positionXGoogle += labelTxt.width - SIDE_SPACE;
            }
            if (m_nTxtLabelWidth < labelTxt.width)
            {
                m_nTxtLabelWidth = labelTxt.width;
            }
            if (m_nTxtLabelWidth < 60)
            {
                m_nTxtLabelWidth = 60;
            }
            labelCur.Add(labelTxt);
            if (labelNameWidth == 0)
            {
                labelNameWidth = labelTxt.width;
            }
            retextstr = retextstr.Remove(0, showtextstrlenth);
            if (retextstr.Length > 0)
            {
                if (m_bOneLineMode)
                {
                    m_bOneLineMore = true;
                }
                else
                {
                    positionXGoogle = WordSide;
                    positionYGoogle -= cellHeight;
                    retextstr = value.Remove(0, showtextstrlenth);
                    while (retextstr.IndexOf("\n", StringComparison.Ordinal) == 0)
                    {
                        retextstr = retextstr.Remove(0, 1);
                    }
                    ValueList.AddRange(CreateTranslateTextLabel(retextstr, bIgnoreColor));
                }
            }
            return ValueList;
        }

        /// <summary>
        /// Face layout as in CreateFace, using the translation cursor and root; a face missing from
        /// FaceConfig falls back to a translated text label.
        /// </summary>
        void CreateTranslateFace(string value)
        {
            int imgIndex = -1;
            for (int j = 0; j < FaceConfig.Length; j++)
            {
                if (value == FaceConfig[j])
                {
                    imgIndex = j;
                    break;
                }
            }
            if (imgIndex > -1)
            {
                GameObject faceObj;
                if (prefabCeches.Count > 0)
                {
                    faceObj = prefabCeches[0];
                    prefabCeches.Remove(faceObj);
                    CTools.SetActive(faceObj, true);
                }
                else
                {
                    faceObj = GameObject.Instantiate(FacePrefab) as GameObject;
                    CTools.SetActive(faceObj, true);
                }
                faceObj.transform.parent = m_trsChatTranslateRoot != null ? m_trsChatTranslateRoot : gameObject.transform;
                faceObj.transform.localScale = FacePrefab.transform.localScale;

                UISprite sp = (UISprite)faceObj.GetComponent(typeof(UISprite));
                SetFaceSpriteByFaceString(value, sp);
                sp.pivot = UIWidget.Pivot.TopLeft;
                if (GetWidgetWidth() < positionXGoogle + sp.width * sp.transform.localScale.x)
                {
                    if (m_bOneLineMode)
                    {
                        m_bOneLineMore = true;
                    }
                    else
                    {
                        positionXGoogle = WordSide;
                        positionYGoogle -= cellHeight;
                    }
                }
                if (m_bOneLineMore)
                {
                    prefabCur.Remove(faceObj);
                    prefabCeches.Add(faceObj);
                    CTools.SetActive(faceObj, false);
                }
                else
                {
                    faceObj.transform.localPosition = new Vector3(positionXGoogle, positionYGoogle + FaceOffsetY, 0);
                    positionXGoogle += (int)(sp.width * sp.transform.localScale.x);
                    prefabCur.Add(faceObj);
                }
            }
            else
            {
                CreateTranslateTextLabel(value);
            }
        }

        /// <summary>
        /// Link layout as in CreateUrl, with lines wrapped by the translation cursor under the
        /// translation root.
        /// </summary>
        void CreateTranslateUrl(string value)
        {
            MatchCollection m = Regex.Matches(value, strUrlShell);
            if (m.Count > 0)
            {
                if (!string.IsNullOrEmpty(m[0].Value))
                {
                    string temp = value.Replace(m[0].Value, "{0}");
                    // As in CreateUrl, the matched link text is passed through ParsePropName.
                    List<UILabel> ValueList = CreateTranslateTextLabel(ParsePropName(m[0].Value), true);
                    for (int i = 0; i < ValueList.Count; i++)
                    {
                        ValueList[i].text = ToolsForUI.AddColorShellCode(string.Format(temp, ValueList[i].text));
                        AttachBoxCollider(ValueList[i]);
                        UIEventListener.Get(ValueList[i].gameObject).onClick = OnClickUrl;
                    }
                }
            }
            else
            {
                CreateTranslateTextLabel(value);
            }
        }

        /// <summary>
        /// 翻译界面调用
        /// </summary>
        public delegate void DelegateTranslateCallBack(Transform t);

        /// <summary>
        /// 打开连接的方法
        /// </summary>
        public delegate void DelegateOpenUrl(string strUrl);
        /// <summary>
        /// 打开查看界面的方法
        /// </summary>
        public delegate void DelegateLookInfo(CChatMsgInfo aInfo);
    }
}
