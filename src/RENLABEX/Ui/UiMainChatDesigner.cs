/*
 * Runs the main chat window. Each channel has two lists kept at the same index: ChatData entries
 * and the row GameObjects spawned for them. When a channel is opened, InitChatList picks the
 * channel layout, and InitChatItemList, AddChatItem and GetOneChatItem build its rows from the
 * logic's history. After that, receive events append rows, delete events trim rows from the head,
 * and a bounds cache tells the UITable how big each row is. UpdateShow switches the bottom input
 * bar through CurrInputType and IsWordChat to suit the current channel and game state, and it runs
 * the World send countdown. The order of calls matters: Init casts the logic and subscribes the
 * horn and question events, ShowFinished builds the attachment panel and the lists and then
 * subscribes the social events, and Release undoes these steps with m_iLogic cleared only at the
 * very end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RENLABEX.Data;
using RENLABEX.Game;

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// base.Init and base.ShowFinished are called at the start of the overrides below, and
    /// base.Release at the end, so the base state exists before this class uses it and is torn down
    /// last.
    /// </summary>
    public class UiMainChatDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Compared against the y part of the drag deltas summed since the press, so only upward
        /// movement counts toward cancelling; sideways or downward drags never cancel.
        /// </summary>
        [Header("拖动取消录音的范围")]
        [SerializeField]
        private float m_fCancleDistance = 70f;
        #region 自定义类

        /// <summary>
        /// Each ChatData row is either a message or a time separator; GetOneChatItem picks the
        /// prefab from this value.
        /// </summary>
        public enum E_ChatDataType
        {
            Chat,
            Time
        }

        /// <summary>
        /// Picks which controls of the bottom bar the CurrInputType setter shows. None matches no
        /// case, so after HideAll nothing is shown.
        /// </summary>
        public enum E_InputType
        {
            None,
            Chat,
            PrivateWaitChoose,
            CantChat,
            UnionBtn,
            DragonTeamBtn,
            Mate
        }

        /// <summary>
        /// One entry of a channel data list. It sits at the same index as its row GameObject in the
        /// matching item list, and GetAimChatItem and RemoveChatItem rely on that pairing.
        /// </summary>
        public class ChatData
        {
            public E_ChatDataType m_eChatType;
            /// <summary>
            /// Null for Time rows, which use only m_aTime.
            /// </summary>
            public CLogicSocial.CChatMsgInfo m_aInfo;
            /// <summary>
            /// Stays 0 for Chat rows. For Time rows it is the send time of the message that
            /// follows, and GetOneChatItem turns it into an HH:mm label.
            /// </summary>
            public int m_aTime;

            /// <summary>
            /// Message row; RemoveChatItem and GetAimChatItem compare m_aInfo by reference.
            /// </summary>
            public ChatData(CLogicSocial.CChatMsgInfo aInfo)
            {
                m_eChatType = E_ChatDataType.Chat;
                m_aInfo = aInfo;
            }

            /// <summary>
            /// Separator row; AddChatItem passes the send time of the message that comes right
            /// after it.
            /// </summary>
            public ChatData(int aTime)
            {
                m_eChatType = E_ChatDataType.Time;
                m_aTime = aTime;
            }
        }

        /// <summary>
        /// One inspector entry per channel layout. Several entries may share a show type and differ
        /// only in m_bParty and m_bShowPre, and InitChatList picks among them.
        /// </summary>
        [System.Serializable]
        public class ChannelChooseItem
        {
            /// <summary>
            /// Matched against m_iLogic.CurrShowType. Loops elsewhere search the array by this
            /// value.
            /// </summary>
            public E_ChannelShowType m_eShowType;
            public UIToggle m_uiToggleChoose;
            public Transform m_trsRoot;
            /// <summary>
            /// Parent of the chat rows. This table gets the OnGetItemBounds hook while its entry is
            /// the current one.
            /// </summary>
            public UITable m_uiTableChat;
            /// <summary>
            /// Its onStoppedMoving, onDragFinished and onDragStarted events drive the scroll lock
            /// in AddEventListener.
            /// </summary>
            public UIScrollView m_uiScrollView;
            public GameObject m_aAtTipBtn;
            /// <summary>
            /// For Family, marks the layout with the guild question panel. For World, marks the GM
            /// question layout.
            /// </summary>
            public bool m_bParty;
            /// <summary>
            /// Marks the World layout chosen when GameConfigData tips_text is 1 and no GM question
            /// is running.
            /// </summary>
            public bool m_bShowPre;
        }

        #endregion
        /// <summary>
        /// Set up in Init. UpdateShow and ShowFinished update its text for the current show type
        /// and raise its panel depth.
        /// </summary>
        [Tooltip("防骗公告Panel")]
        [SerializeField]
        private UiBigChatTopVoicePanel m_TopWorldPrePanel;
        [Tooltip("语音切换按钮")]
        [SerializeField]
        private GameObject m_objVoiceBtn;
        [Tooltip("文字切换按钮")]
        [SerializeField]
        private GameObject m_objWordBtn;
        [Tooltip("输入框")]
        [SerializeField]
        private UIInput m_uiInputBox;
        [Tooltip("加号按钮")]
        [SerializeField]
        private GameObject m_objAddBtn;
        [Tooltip("发送文字按钮")]
        [SerializeField]
        private GameObject m_objSendWordBtn;
        [Tooltip("发送文字文本")]
        [SerializeField]
        private UILabel m_uiLabelSendWord;
        [Tooltip("发送语音按钮")]
        [SerializeField]
        private GameObject m_objSendVoiceBtn;
        [Tooltip("底部提醒模块")]
        [SerializeField]
        private GameObject m_objBottomNotice;
        [Tooltip("底部提醒标签")]
        [SerializeField]
        private UILabel m_uiLabelBottomNotice;
        /// <summary>
        /// Searched by show type in many handlers. OnDeleteOldChat, OnReceivePrivate and the
        /// private handlers take the first match, UpdateShow keeps the last match, and InitChatList
        /// picks the entry whose flags fit the present state.
        /// </summary>
        [Tooltip("左侧标签栏")]
        [SerializeField]
        private ChannelChooseItem[] m_arrChooseList;
        [Tooltip("私聊对象名字Label1")]
        [SerializeField]
        private UILabel m_uiLabelPrivateRoleName1;
        [Tooltip("私聊对象名字Label2")]
        [SerializeField]
        private UILabel m_uiLabelPrivateRoleName2;
        [Tooltip("私聊列表小红点")]
        [SerializeField]
        private GameObject m_objRedPoint;
        [Tooltip("私聊小红点")]
        [SerializeField]
        private GameObject m_objPrivateRedPoint;
        [Tooltip("新文字消息")]
        [SerializeField]
        private GameObject m_objNewChat;
        [Tooltip("新语音消息")]
        [SerializeField]
        private GameObject m_objNewVoice;
        [Tooltip("锁定按钮")]
        [SerializeField]
        private GameObject m_objLockBtn;
        /// <summary>
        /// Driven only by the LockScroll setter. ShowFinished and Release reset it to its from
        /// position, so every opening starts unlocked.
        /// </summary>
        [Tooltip("锁定动画")]
        [SerializeField]
        private TweenPosition m_tweenLock;
        [Tooltip("关闭按钮")]
        [SerializeField]
        private GameObject m_objCloseBtn;
        /// <summary>
        /// Played forward when the window opens and in reverse when it closes. OnTweenFinish runs
        /// at the end of both plays and tells them apart by m_bWillClose.
        /// </summary>
        [Tooltip("窗口打开关闭动画")]
        [SerializeField]
        private TweenPosition m_tweenWindow;
        [Tooltip("附件窗口挂点")]
        [SerializeField]
        private Transform m_trsAttachment;
        /// <summary>
        /// A click issues a Mail red bag. OnEnterSceneHide hides this collider on the battle
        /// server.
        /// </summary>
        [Tooltip("邮件的挂点")]
        [SerializeField]
        private GameObject m_uiMailCollider;
        /// <summary>
        /// RefreshHornChatBtn sets its visibility from the role level and the battle-server flag.
        /// </summary>
        [Tooltip("喇叭按钮")]
        [SerializeField]
        private GameObject m_objHornBtn;

        /// <summary>
        /// Parent for the horn notice panel that ShowHornChatNotice creates.
        /// </summary>
        [Tooltip("喇叭展示挂点")]
        [SerializeField]
        private Transform HornChatNoticeTS;
        /// <summary>
        /// Created the first time a horn message is shown and reused on each change event.
        /// RemoveHornChatNotice releases it and sets it back to null.
        /// </summary>
        private UiHornChatNoticeItemPanel NoticePanel = null;
        
        /// <summary>
        /// Filled by SetupPartyQuesetion while the Family layout with m_bParty is current.
        /// </summary>
        [Tooltip("工会答题")]
        [SerializeField]
        private UiUnionPartyQuestionPanel m_aUnionPartyQuesetionPanel;

        /// <summary>
        /// Filled by SetupGMPartyQuesetion while the World GM layout is current.
        /// </summary>
        [Tooltip("GM答题")]
        [SerializeField]
        private UiUnionPartyQuestionPanel m_aGMPartyQuesetionPanel;

        [Tooltip("频道TapList挂点")]
        [SerializeField]
        private UITable m_uiTapList;

        #region 没有玩法的时候需要显示的内容
        [Header("没有寻龙团的时候  寻龙频道显示的UI")]
        [SerializeField]
        private NoHaveChannel m_NoHaveDragonTeam;

        [Header("没有工会的时候  工会频道显示的UI")]
        [SerializeField]
        private NoHaveChannel m_NoHaveUnion;

        [Header("没有结婚的时候  伴侣频道显示的UI")]
        [SerializeField]
        private NoHaveChannel m_NoHaveMate;

        /// <summary>
        /// Shown in place of the input bar when the player has no team, guild or mate. The
        /// CurrInputType setter calls SetUp to show it with its action, and HideAll calls
        /// SetActive(false).
        /// </summary>
        [Serializable]
        public class NoHaveChannel
        {
            [Tooltip("开关")]
            [SerializeField]
            public GameObject uiSwitch;

            [Tooltip("按钮对象")]
            [SerializeField]
            public UiSwornBtn uiBtnClickObj;

            /// <summary>
            /// Only uiSwitch follows bActive. The button's own SetUp always gets true with the
            /// callback, and bGray only greys it out.
            /// </summary>
            public void SetUp(bool bActive, UIEventListener.VoidDelegate _callBack, bool bGray = false)
            {
                CommonDesigner.SetObjectVisable(uiSwitch, bActive);
                if (uiBtnClickObj != null)
                {
                    uiBtnClickObj.SetUp(true, _callBack, bGray);
                }
            }

            /// <summary>
            /// Toggles only the switch object and leaves the button's callback in place.
            /// </summary>
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(uiSwitch, bActive);
            }
        }

        #endregion

        /// <summary>
        /// Routed to OnClickClose in AddEventListener, so a click on the blank area closes through
        /// the same tween path as the close button.
        /// </summary>
        [SerializeField]
        [Tooltip("点击空白区域 关闭的点击事件")]
        public GameObject m_uiBlankCloseBtn;


        [SerializeField]
        [Tooltip("工会聚会答题挂点")]
        private Transform m_trsUnionPartyQuesetion;

        [SerializeField]
        [Tooltip("GM答题挂载点")]
        private Transform m_trsGMPartyQuesetion;

        /// <summary>
        /// Wired to OnClickAtTipBtn in AddEventListener.
        /// </summary>
        [Header("@提示")]
        [SerializeField]
        private GameObject m_aAtTipBtn;

        /// <summary>
        /// UpdateAtRedPoints writes the mention count of the current channel into this label.
        /// </summary>
        [Header("@提示Label")]
        [SerializeField]
        private UILabel m_aAtTipLabel;

        /// <summary>
        /// UpdateShow shows or hides it per channel, and OnClickWord and OnClickVoice follow the
        /// text or voice mode. A click goes to OnClickAtBtn.
        /// </summary>
        [Header("@按钮")]
        [SerializeField]
        private GameObject m_aAtBtn;

        /// <summary>
        /// Shown while SocialLogic reports unread mentions in World. Init hides it and
        /// UpdateAtRedPoints sets it.
        /// </summary>
        [Header("世界@红点")]
        [SerializeField]
        private GameObject m_aWorldRedAtObj;

        /// <summary>
        /// Same as the World point, but for Family mentions.
        /// </summary>
        [Header("工会@红点")]
        [SerializeField]
        private GameObject m_aUnionRedAtObj;

        #region 东南亚新增
        /// <summary>
        /// These controls choose the language sub-channel used to filter World messages. Init wires
        /// them only when BIsSingleLanguage is false.
        /// </summary>
        [Header("东南亚新增")]
        [Header("当前语言频道文字")]
        [SerializeField]
        private UILabel m_uiCurLangChannelL;
        [Header("多语言频道切换按钮")]
        [SerializeField]
        private GameObject m_uiBtnMutiLangeChange;
        [Header("多语言频道面板根结点")]
        [SerializeField]
        private GameObject m_rootLangChangePanel;
        [Header("多语言频道面板bg 点击隐藏掉多语言面板")]
        [SerializeField]
        private GameObject m_uiBtnLangChangeBg;
        [Header("切换到全部频道")]
        [SerializeField]
        private GameObject m_uiBtnAllChannel;
        [Header("切换到中文频道")]
        [SerializeField]
        private GameObject m_uiBtnChiChannel;
        [Header("切换到英文频道")]
        [SerializeField]
        private GameObject m_uiBtnEngChannel;
        [Header("切换到泰文频道")]
        [SerializeField]
        private GameObject m_uiBtnThaiChannel;
        [Header("切换到越南语频道")]
        [SerializeField]
        private GameObject m_uiBtnVieChannel;

        /// <summary>
        /// Init hides every object in this array when BIsSingleVieLanguage is set.
        /// </summary>
        [Header("越南语需屏蔽的挂点数组")]
        [SerializeField]
        private GameObject[] m_arrVieHideObj;

        #endregion

        /// <summary>
        /// Init gives it UiLogic. ShowFinished and UpdateShow pass it the current show type, and
        /// Release releases it; the last three steps happen only when BIsSingleVieLanguage is
        /// false.
        /// </summary>
        public UiBigChatTopVoicePanel topVoicePanel;
        /// <summary>
        /// Init, ShowFinished, UpdateShow and Release handle it in the same places as
        /// topVoicePanel, but with no language test.
        /// </summary>
        public UiSoundAutoPlayPanel topSoundAutoPlayPanel;

        /// <summary>
        /// Backing field of CurrInputType. Init writes it directly, so no controls change until
        /// UpdateShow assigns the property.
        /// </summary>
        private E_InputType m_eCurrInputType = E_InputType.None;
        /// <summary>
        /// Init sets it to true, so each opening starts in text mode. Because the CurrInputType
        /// setter assigns IsWordChat to itself, the mode is kept across channel switches.
        /// </summary>
        private bool m_bWordChat = true;
        /// <summary>
        /// While true, incoming messages do not move the view. Drags, the lock button and reaching
        /// the bottom change it through LockScroll.
        /// </summary>
        private bool m_bLockScroll = false;

        /// <summary>
        /// One data list per channel, kept at the same index as the item list below. Each list
        /// starts null, AddChatItem creates it, and ClearChatItem sets it back to null.
        /// </summary>
        private List<ChatData> m_ltSystemChatDatas;
        private List<ChatData> m_ltNearbyChatDatas;
        private List<ChatData> m_ltWorldChatDatas;
        private List<ChatData> m_ltFamilyChatDatas;
        private List<ChatData> m_ltTeamChatDatas;
        private List<ChatData> m_ltBattleChatDatas;
        private List<ChatData> m_ltPrivateChatDatas;
        private List<ChatData> m_ltMateChatDatas;

        /// <summary>
        /// Row GameObjects spawned through m_iLogic. They are handed back with
        /// m_iLogic.RemovePanel, so clearing them needs m_iLogic.
        /// </summary>
        private List<GameObject> m_ltSystemChatItems;
        private List<GameObject> m_ltNearbyChatItems;
        private List<GameObject> m_ltWorldChatItems;
        private List<GameObject> m_ltFamilyChatItems;
        private List<GameObject> m_ltTeamChatItems;
        private List<GameObject> m_ltBattleChatItems;
        private List<GameObject> m_ltPrivateChatItems;
        private List<GameObject> m_ltMateChatItems;

        /// <summary>
        /// Role rows for the private chat chooser. ToolsForUI.AddPanelList fills this list, and
        /// ClearPanelList in Release frees it.
        /// </summary>
        private List<UiMainChatPrivatePanel> m_ltPrivateChatPanel;

        /// <summary>
        /// Set in Init from UiLogic and cleared at the end of Release. Most handlers use it without
        /// a null check, so they depend on being unsubscribed before it is cleared.
        /// </summary>
        private UiChatMainLogic m_iLogic;

        /// <summary>
        /// Created in ShowFinished and parented to m_trsAttachment. Release releases it and removes
        /// it through m_iLogic.
        /// </summary>
        private UiMainChatAttachmentChoosePanel m_aAttachPanel = null;

        /// <summary>
        /// Holds the attachments and mention state of the typed text. GetFinalString merges them
        /// with the box text when sending. Created in Init and set to null in Release.
        /// </summary>
        private CChatInputData m_aInputData;
        /// <summary>
        /// The formatted name of the mention that is currently in the text; empty means there is no
        /// mention. OnSendWord resets it after a send.
        /// </summary>
        private string curAtName = string.Empty;
        private bool m_bLockInput = false;
        /// <summary>
        /// The summed height of the rows removed by the last RemoveChatItem call.
        /// SetScrollViewAfterDelete uses it to shift the panel.
        /// </summary>
        private float m_fLastRemoveItemHeight = 0f;
        /// <summary>
        /// Set by OnClickClose. OnTweenFinish reads it to tell the end of the closing tween from
        /// the end of the opening tween.
        /// </summary>
        private bool m_bWillClose = false;
        /// <summary>
        /// The red point component on the mail collider, if it has one. Init turns it off and
        /// Release releases it.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPointPanel = null;

        /// <summary>
        /// Set in Init and cleared when a tween finishes or in Release. While it is true,
        /// OnClickClose ignores clicks.
        /// </summary>
        private bool bPlayerTween = false;

        /// <summary>
        /// The drag summed since the last press or release of the voice button; OnDragRecord
        /// compares its y with m_fCancleDistance.
        /// </summary>
        private Vector2 m_vDragDelta = Vector2.zero;

        /// <summary>
        /// True from the voice press until release or cancel. Only when it is still true on release
        /// is the recording sent.
        /// </summary>
        private bool m_bIsRecord;

        /// <summary>
        /// The channel entry whose table holds the rows on screen. InitChatList chooses it, and
        /// OnReceiveShowChat, TranslateCallBack and the bounds hook use its table.
        /// </summary>
        private ChannelChooseItem m_aCurrToggle;
        /// <summary>
        /// Handle of the World send countdown timer. StopCoolTimeCallBack stops the timer and
        /// clears the handle.
        /// </summary>
        private TimeCallBack.CNormalCallBackInfo m_aCoolTimeData;

        /// <summary>
        /// Setting this hides every input control first and then shows only the set for the new
        /// state; IsWordChat is assigned to itself so that its setter shows the word or voice
        /// controls again.
        /// </summary>
        private E_InputType CurrInputType
        {
            get { return m_eCurrInputType; }
            set
            {
                m_eCurrInputType = value;
                // HideAll runs before the switch, so the controls of the previous state never
                // remain alongside those of the new one.
                HideAll();
                switch (m_eCurrInputType)
                {
                    case E_InputType.Chat:
                        IsWordChat = IsWordChat;
                        break;
                    case E_InputType.PrivateWaitChoose:
                        m_objBottomNotice.SetActive(true);
                        // A bottom notice replaces the input bar while no private chat partner is
                        // chosen.
                        m_uiLabelBottomNotice.text = CTools.GetTextByStrID(90090819);
                        break;
                    case E_InputType.CantChat:
                        m_objBottomNotice.SetActive(true);
                        m_uiLabelBottomNotice.text = CTools.GetTextByStrID(90090820);
                        break;
                    case E_InputType.UnionBtn:
                        if (m_NoHaveUnion != null)
                        {
                            // The join button is grayed while the guild system is closed; it is
                            // still shown.
                            m_NoHaveUnion.SetUp(true, OnClickEnterUnion, !m_iLogic.m_iMoudlePlay.LogicUnion.IsOpenUnion());
                        }
                        break;
                    case E_InputType.DragonTeamBtn:
                        if (m_NoHaveDragonTeam != null)
                        {
                            // The join button is greyed whenever DragonLogic's switch is anything
                            // other than FuncionType_Open.
                            m_NoHaveDragonTeam.SetUp(true, OnClickAddDragonTeam, m_iLogic.m_iMoudlePlay.DragonLogic.OpenThisSystem != (int)E_Function_Switch.FuncionType_Open);
                        }
                        break;
                    case E_InputType.Mate:
                        if (m_NoHaveMate != null)
                        {
                            // The marriage button is greyed while the Marry function is not open.
                            m_NoHaveMate.SetUp(true, OnClickNoHaveMate, !m_iLogic.m_iMoudlePlay.IsOpenFunction(E_UIForType.Marry));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Every control is null-checked here, so HideAll also works on a layout where some
        /// bottom-bar objects are not assigned.
        /// </summary>
        private void HideAll()
        {
            if (m_objVoiceBtn)
            {
                m_objVoiceBtn.SetActive(false);
            }
            if (m_objWordBtn)
            {
                m_objWordBtn.SetActive(false);
            }
            if (m_uiInputBox)
            {
                m_uiInputBox.gameObject.SetActive(false);
            }
            if (m_objAddBtn)
            {
                m_objAddBtn.SetActive(false);
            }
            if (m_objSendWordBtn)
            {
                m_objSendWordBtn.SetActive(false);
            }
            if (m_objSendVoiceBtn)
            {
                m_objSendVoiceBtn.SetActive(false);
            }
            if (m_objBottomNotice)
            {
                m_objBottomNotice.SetActive(false);
            }

            if (m_NoHaveUnion != null)
            {
                m_NoHaveUnion.SetActive(false);
            }
            if (m_NoHaveDragonTeam != null)
            {
                m_NoHaveDragonTeam.SetActive(false);
            }
            if (m_NoHaveMate != null)
            {
                m_NoHaveMate.SetActive(false);
            }
        }

        /// <summary>
        /// Setting this switches between the two input modes: text mode shows the input box, add
        /// button and send button, and voice mode shows only the hold-to-record button.
        /// </summary>
        private bool IsWordChat
        {
            get { return m_bWordChat; }
            set
            {
                // The setter uses the six controls without null checks, so they must all be
                // assigned whenever the input state becomes Chat.
                m_bWordChat = value;
                m_objVoiceBtn.SetActive(m_bWordChat);
                m_objWordBtn.SetActive(!m_bWordChat);
                m_uiInputBox.gameObject.SetActive(m_bWordChat);
                m_objAddBtn.SetActive(m_bWordChat);
                m_objSendWordBtn.SetActive(m_bWordChat);
                m_objSendVoiceBtn.SetActive(!m_bWordChat);
            }
        }

        /// <summary>
        /// The lock tween plays only when the value changes, so assigning the same value twice does
        /// not play it again.
        /// </summary>
        private bool LockScroll
        {
            get
            {
                return m_bLockScroll;
            }
            set
            {
                // Only a real change moves the tween. Repeated unlocks from OnStopMove or
                // SetScrollToEnd therefore cost nothing.
                if (m_bLockScroll != value)
                {
                    m_bLockScroll = value;
                    if (m_tweenLock)
                    {
                        if (m_bLockScroll)
                        {
                            m_tweenLock.PlayForward();
                        }
                        else
                        {
                            m_tweenLock.PlayReverse();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The window tween is played forward and then reset and disabled, which leaves it at its
        /// starting pose; ShowFinished plays it for real.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The cast throws InvalidCastException if UiLogic is not a UiChatMainLogic, so this
            // designer only works with that logic.
            m_iLogic = (UiChatMainLogic)UiLogic;
            // These backing fields are written directly, so no setter runs and no control or tween
            // is touched yet. ShowFinished applies the real state through UpdateShow.
            m_bWordChat = true;
            m_eCurrInputType = E_InputType.None;
            m_bLockScroll = false;
            m_aInputData = new CChatInputData();
            m_bWillClose = false;
            if (m_tweenWindow)
            {
                // Blocks OnClickClose until OnTweenFinish runs at the end of the opening tween
                // that ShowFinished starts.
                bPlayerTween = true;
                m_tweenWindow.PlayForward();
                m_tweenWindow.ResetToBeginning();
                m_tweenWindow.enabled = false;
                // The same callback handles the end of both the opening play and the closing
                // reverse play.
                m_tweenWindow.SetOnFinished(OnTweenFinish);
            }
            // Text that the logic keeps in m_strInputMsg is put back into the box; null or empty
            // leaves the box unchanged.
            if (m_uiInputBox != null && !string.IsNullOrEmpty(m_iLogic.m_strInputMsg))
            {
                m_uiInputBox.value = m_iLogic.m_strInputMsg;
            }
            if (m_uiMailCollider != null)
            {
                // onClick is assigned, not added, so running Init again replaces the handler.
                UIEventListener.Get(m_uiMailCollider).onClick = OnClickMail;
                m_aRedPointPanel = m_uiMailCollider.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointPanel != null)
                {
                    m_aRedPointPanel.RedPointStateChange(false);
                }
            }
            
            // All three use m_iLogic, so they must run after the cast above. Release undoes them
            // with matching Release calls before it clears m_iLogic.
            InitHornChatNotice();
            InitUnionPartyQuesetion();
            InitGMPartyQuesetion();
            if (topVoicePanel != null)
            {
                topVoicePanel.Init(UiLogic);
            }
            if (topSoundAutoPlayPanel != null)
            {
                topSoundAutoPlayPanel.Init(UiLogic);
            }

            if(m_TopWorldPrePanel != null)
            {
                m_TopWorldPrePanel.Init(UiLogic);
            }
            // Both mention points start hidden. UpdateAtRedPoints turns them on once channel
            // mentions are counted.
            CTools.SetActive(m_aWorldRedAtObj, false);
            CTools.SetActive(m_aUnionRedAtObj, false);

            // In the single Vietnamese-language build the objects listed for it are hidden.
            if(CGameMaster.Instance.BIsSingleVieLanguage)
            {
                for (int i = 0; i < m_arrVieHideObj.Length; i++)
                {
                    CTools.SetActive(m_arrVieHideObj[i], false);
                }
            }

            // The language channel switch is wired only when BIsSingleLanguage is false; in both
            // branches its button and panel start hidden, and ShowFinished and OnClickType show
            // the button only in the World channel.
            if (!CGameMaster.Instance.BIsSingleLanguage)
            {
                CTools.SetActive(m_uiBtnMutiLangeChange, false);
                CTools.SetActive(m_rootLangChangePanel, false);
                ToolsForUI.AddClickEvent(m_uiBtnMutiLangeChange, OnLanguageChannelBtnClick);
                ToolsForUI.AddClickEvent(m_uiBtnLangChangeBg, OnChangeLanguagePanelBgClick);
                ToolsForUI.AddClickEvent(m_uiBtnChiChannel, OnChangeChiBtnClick);
                ToolsForUI.AddClickEvent(m_uiBtnEngChannel, OnChangeEngBtnClick);
                ToolsForUI.AddClickEvent(m_uiBtnThaiChannel, OnChangeThaiBtnClick);
                ToolsForUI.AddClickEvent(m_uiBtnVieChannel, OnChangeVieBtnClick);
                ToolsForUI.AddClickEvent(m_uiBtnAllChannel, OnChangeAllBtnClick);
                // The label starts with the sub-channel SocialLogic already holds, so it matches
                // the filter InitChatItemList applies.
                SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            }
            else
            {
                CTools.SetActive(m_uiBtnMutiLangeChange, false);
                CTools.SetActive(m_rootLangChangePanel, false);
            }
        }

        #region 东南亚新增
        /// <summary>
        /// Opens the language picker. A click on its background closes it again.
        /// </summary>
        private void OnLanguageChannelBtnClick(GameObject go)
        {
            CTools.SetActive(m_rootLangChangePanel, true);
        }

        private void OnChangeLanguagePanelBgClick(GameObject go)
        {
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        /// <summary>
        /// Each language button follows the same order: it stores the sub-channel in SocialLogic,
        /// rebuilds the list so InitChatItemList filters World messages by the new value, sets the
        /// label from what SocialLogic now reports, and closes the picker.
        /// </summary>
        private void OnChangeChiBtnClick(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ChangeSubLangChannelType(E_SubLangChannelType.E_SubLangChannelType_Chi);
            InitChatList();
            SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        private void OnChangeEngBtnClick(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ChangeSubLangChannelType(E_SubLangChannelType.E_SubLangChannelType_Eng);
            InitChatList();
            SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        private void OnChangeThaiBtnClick(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ChangeSubLangChannelType(E_SubLangChannelType.E_SubLangChannelType_Thai);
            InitChatList();
            SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        private void OnChangeVieBtnClick(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ChangeSubLangChannelType(E_SubLangChannelType.E_SubLangChannelType_Vie);
            InitChatList();
            SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        /// <summary>
        /// All is also compared for equality in InitChatItemList and OnReceiveShowChat, so it shows
        /// the messages whose m_eSubLangChannelType equals All.
        /// </summary>
        private void OnChangeAllBtnClick(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ChangeSubLangChannelType(E_SubLangChannelType.All);
            InitChatList();
            SetSubChannelByType(m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel);
            CTools.SetActive(m_rootLangChangePanel, false);
        }

        /// <summary>
        /// Maps each sub-channel value to a text id for the label. A value with no case leaves
        /// strid at -1, which is passed to GetTextByStrID unchanged.
        /// </summary>
        private void SetSubChannelByType(E_SubLangChannelType subType)
        {
            int strid = -1;
            switch(subType)
            {
                case E_SubLangChannelType.All:
                    strid = 90192248;
                    break;
                case E_SubLangChannelType.E_SubLangChannelType_Chi:
                    strid = 90192947;
                    break;
                case E_SubLangChannelType.E_SubLangChannelType_Eng:
                    strid = 90192948;
                    break;
                case E_SubLangChannelType.E_SubLangChannelType_Thai:
                    strid = 90192949;
                    break;
                case E_SubLangChannelType.E_SubLangChannelType_Vie:
                    strid = 90192950;
                    break;
            }

            // The label is optional; without it only the switch and the list rebuild take effect.
            if (m_uiCurLangChannelL!=null) { m_uiCurLangChannelL.text = CTools.GetTextByStrID(strid); }
        }
        #endregion

        /// <summary>
        /// Hands the mail red bag request to LogicRedBag; nothing happens if m_iLogic is already
        /// gone.
        /// </summary>
        private void OnClickMail(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.m_iMoudlePlay.LogicRedBag.IssueRedBag(RedBagType.Mail);
            }
        }

        /// <summary>
        /// ShowNotice is called before the null checks below, so m_iLogic must not be null here.
        /// </summary>
        private void OnClickHorn(GameObject go)
        {
            if (m_aAttachPanel)
            {
                // The attachment picker is closed before the notice and the horn window appear.
                m_aAttachPanel.CloseMe();
            }
            m_iLogic.m_iMoudlePlay.ShowNotice(90094958);
            if (m_iLogic != null)
            {
                if (m_iLogic.m_iMoudlePlay != null)
                {
                    m_iLogic.m_iMoudlePlay.UIHornChatLogic.Open();
                }
            }
        }

        /// <summary>
        /// A finished tween closes the window only when a close was asked for; the opening tween
        /// only clears the busy flag.
        /// </summary>
        private void OnTweenFinish()
        {
            bPlayerTween = false;
            if (m_bWillClose)
            {
                if (m_iLogic != null)
                {
                    m_iLogic.Close();
                }
            }
        }

        /// <summary>
        /// ClearTableBounds runs first, while m_aCurrToggle still points at the live table, so its
        /// bounds hook is taken off. m_iLogic is set to null only after every release step that
        /// needs it.
        /// </summary>
        public override void Release()
        {
            ClearTableBounds();
            bPlayerTween = false;
            m_aInputData = null;
            if (m_aRedPointPanel != null)
            {
                m_aRedPointPanel.Release(true);
            }
            curAtName = string.Empty;

            // The countdown lambda calls UpdateShow through m_iLogic, so it is stopped before
            // m_iLogic is cleared below.
            StopCoolTimeCallBack();
            m_bIsRecord = false;

            // The lock tween goes back to its from position, which matches m_bLockScroll being
            // false at the next Init.
            if (m_tweenLock)
            {
                m_tweenLock.enabled = false;
                m_tweenLock.ResetToBeginning();
                m_tweenLock.transform.localPosition = m_tweenLock.from;
            }
            // Row cleanup returns each object through m_iLogic.RemovePanel, so it runs only while
            // the logic is still set.
            if (m_iLogic != null)
            {
                ClearChatItem(ref m_ltSystemChatItems, ref m_ltSystemChatDatas);
                ClearChatItem(ref m_ltNearbyChatItems, ref m_ltNearbyChatDatas);
                ClearChatItem(ref m_ltWorldChatItems, ref m_ltWorldChatDatas);
                ClearChatItem(ref m_ltFamilyChatItems, ref m_ltFamilyChatDatas);
                ClearChatItem(ref m_ltTeamChatItems, ref m_ltTeamChatDatas);
                ClearChatItem(ref m_ltBattleChatItems, ref m_ltBattleChatDatas);
                ClearChatItem(ref m_ltPrivateChatItems, ref m_ltPrivateChatDatas);
                ClearChatItem(ref m_ltMateChatItems, ref m_ltMateChatDatas);
                // Frees the private role rows made by AddPanelList in InitChatList or
                // OnFreshPrivateChatRole.
                ToolsForUI.ClearPanelList(ref m_ltPrivateChatPanel, m_iLogic);
                // Every social subscription made in ShowFinished is removed here, while m_iLogic
                // can still reach the event sources.
                RemoveCallBack();

                // The attachment panel is released before removal. Its field is cleared so a later
                // ShowFinished creates a new one.
                if (m_aAttachPanel)
                {
                    m_aAttachPanel.Release();
                    m_iLogic.RemovePanel(m_aAttachPanel.gameObject);
                    m_aAttachPanel = null;
                }
            }
            // The OnStopMove handlers come off every scroll view. AddEventListener also removes
            // before adding, so reopening the window never stacks them.
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    if (m_arrChooseList[i] != null && m_arrChooseList[i].m_uiToggleChoose)
                    {
                        if (m_arrChooseList[i].m_uiScrollView == null) { continue; }
                        m_arrChooseList[i].m_uiScrollView.onStoppedMoving -= OnStopMove;
                        m_arrChooseList[i].m_uiScrollView.onDragFinished -= OnStopMove;
                    }
                }
            }

            // These three reach their events through m_iLogic, so they run before it is set to
            // null on the next line.
            ReleaseHornChatNotice();
            ReleaseUnionPartyQuesetion();
            ReleaseGMPartyQuesetion();
            m_iLogic = null;

            // The voice panel is released under the same language test used when it is shown.
            if (topVoicePanel != null && !CGameMaster.Instance.BIsSingleVieLanguage)
            {
                topVoicePanel.Release();
            }

            if (topSoundAutoPlayPanel != null)
            {
                topSoundAutoPlayPanel.Release();
            }
            
            base.Release();
        }

        /// <summary>
        /// Mirrors the subscriptions in ShowFinished one for one. EventInsertAttachment is a plain
        /// delegate field, so it is cleared by assignment. Removing a handler that was never added
        /// does nothing for C# events, which is why ShowFinished can call this first.
        /// </summary>
        private void RemoveCallBack()
        {
            if (m_iLogic != null)
            {
                m_iLogic.m_iMoudlePlay.SocialLogic.EventInsertAttachment = null;
                m_iLogic.EventReplaceInput -= OnReplaceInput;
                m_iLogic.EventSetAttachmentWindow -= OnSetAttachmentWindow;
                m_iLogic.EventTeamInfoChange -= OnTeamInfoChange;
                m_iLogic.m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange -= OnFamilyChange;
                m_iLogic.m_iMoudlePlay.DragonLogic.EventUpdateHaveDragonTeam -= OnDragonTeamChange;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventDeleteOldChat -= OnDeleteOldChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventDeleteOldPrivateChat -= OnDeleteOldPrivateChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventFreshPrivateChatRole -= OnFreshPrivateChatRole;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventHistoryListFresh -= OnHistoryListFresh;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceivePrivate -= OnReceivePrivate;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceiveShowChat -= OnReceiveShowChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceivePrivateHistory -= OnReceivePrivateHistory;
                m_iLogic.m_iMoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState -= OnRefreshMateState;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventPlayingSound -= OnPlayingSound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventStartPlaySound -= OnStartPlaySound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventEndPlaySound -= OnEndPlaySound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventVoiceUpload -= OnVoiceUpload;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventNewAtInfos -= OnNewAtInfos;
                m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.EventGetAtRoles -= OnGetAtRoles;

                // The level handler is removed only when World and Self exist; the same test
                // guards the subscription in ShowFinished.
                if (m_iLogic.m_iMoudlePlay.World != null && m_iLogic.m_iMoudlePlay.World.Self != null)
                {
                    m_iLogic.m_iMoudlePlay.World.Self.EventLevelChange -= EvtRefreshHornChatBtn;
                }
            }
        }

        /// <summary>
        /// The mail collider and input bar are refreshed before the base handler runs, because the
        /// battle-server flag and channel rules may differ in the new scene.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            OnEnterSceneHide();
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// Uses m_iLogic without a check, so it must only run while the window is shown and before
        /// Release.
        /// </summary>
        private void OnEnterSceneHide()
        {
            CTools.SetActive(m_uiMailCollider, !m_iLogic.m_iMoudlePlay.bInBattleServer);
            UpdateShow();
        }

        /// <summary>
        /// The flag is not used; UpdateShow reads IsVoiceUploading itself to choose the voice
        /// button text.
        /// </summary>
        private void OnVoiceUpload(bool bState)
        {
            UpdateShow();
        }

        /// <summary>
        /// The attachment panel is made here, not in Init, and the events are subscribed only after
        /// the lists are built. RemoveCallBack runs first so that showing the window again never
        /// adds a second handler.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            // CreateOnePanel returns the depth it gave the new panel through this out value, and
            // the panel's Init then receives that depth.
            int nDepth;
            m_aAttachPanel = ToolsForUI.CreateOnePanel<UiMainChatAttachmentChoosePanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/ui_BigChatSelectedWindow.prefab",
                m_iLogic, m_trsAttachment, this, out nDepth);
            m_aAttachPanel.Init(m_iLogic, nDepth);

            // The lock tween is put back at its start pose here too, since m_bLockScroll is false
            // after Init.
            if (m_tweenLock)
            {
                m_tweenLock.enabled = false;
                m_tweenLock.ResetToBeginning();
                m_tweenLock.transform.localPosition = m_tweenLock.from;
            }
            if (m_iLogic != null)
            {
                // The order matters. Toggles are set from CurrShowType first, then InitChatList
                // chooses m_aCurrToggle and builds its rows, then UpdateShow sets the input bar
                // for that channel.
                InitLeftToggleList();
                InitChatList();
                UpdateShow();

                // The language switch is shown only in World and only when the build has several
                // languages.
                CTools.SetActive(m_uiBtnMutiLangeChange, m_iLogic.CurrShowType == E_ChannelShowType.World && !CGameMaster.Instance.BIsSingleLanguage);

                // All subscriptions are removed before they are added again, so the handlers are
                // never attached twice.
                RemoveCallBack();
                m_iLogic.m_iMoudlePlay.SocialLogic.ResetPointer();
                m_iLogic.EventReplaceInput += OnReplaceInput;
                m_iLogic.EventSetAttachmentWindow += OnSetAttachmentWindow;
                m_iLogic.EventTeamInfoChange += OnTeamInfoChange;
                m_iLogic.m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange += OnFamilyChange;
                m_iLogic.m_iMoudlePlay.DragonLogic.EventUpdateHaveDragonTeam += OnDragonTeamChange;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventDeleteOldChat += OnDeleteOldChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventDeleteOldPrivateChat += OnDeleteOldPrivateChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventFreshPrivateChatRole += OnFreshPrivateChatRole;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventHistoryListFresh += OnHistoryListFresh;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceivePrivate += OnReceivePrivate;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceiveShowChat += OnReceiveShowChat;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventReceivePrivateHistory += OnReceivePrivateHistory;
                m_iLogic.m_iMoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState += OnRefreshMateState;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventPlayingSound += OnPlayingSound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventStartPlaySound += OnStartPlaySound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventEndPlaySound += OnEndPlaySound;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventVoiceUpload += OnVoiceUpload;
                m_iLogic.m_iMoudlePlay.SocialLogic.EventNewAtInfos += OnNewAtInfos;
                m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.EventGetAtRoles += OnGetAtRoles;

                if (m_iLogic.m_iMoudlePlay.World != null && m_iLogic.m_iMoudlePlay.World.Self != null)
                {
                    m_iLogic.m_iMoudlePlay.World.Self.EventLevelChange += EvtRefreshHornChatBtn;
                }

                // Clicks, scroll hooks and input hooks are wired after the social events, still
                // inside the m_iLogic check.
                AddEventListener();
            }

            // Private red points and the horn button are brought up to date once at opening; later
            // updates come from events.
            SetRedPoint();
            RefreshHornChatBtn();

            if (m_tweenWindow)
            {
                // Starts the opening tween; its end runs OnTweenFinish, which clears bPlayerTween
                // and lets close clicks through.
                m_tweenWindow.PlayForward();
            }

            if (topVoicePanel != null && !CGameMaster.Instance.BIsSingleVieLanguage)
            {
                topVoicePanel.ShowFinished();
                topVoicePanel.SetCurrRoomType(m_iLogic.CurrShowType);
            }
            if (topSoundAutoPlayPanel != null)
            {
                topSoundAutoPlayPanel.ShowFinished();
                topSoundAutoPlayPanel.Refresh(m_iLogic.CurrShowType);
            }

            if (m_TopWorldPrePanel != null)
            {
                // This is the same depth rule as in UpdateShow, set once when the window opens.
                if (m_arrUIPanel.Length >= 14)
                {
                    m_arrUIPanel[13].depth = UiLogic.WindowDepth + 10;
                }
                m_TopWorldPrePanel.SetPreventionText(m_iLogic.CurrShowType);
            }

            // Runs UpdateShow once more now that the top panels have their types, and hides the
            // mail collider on the battle server.
            OnEnterSceneHide();
        }

        /// <summary>
        /// Only rows of the channel on screen are found. A message from another channel starts no
        /// row animation, but the new-voice button is still updated.
        /// </summary>
        private void OnStartPlaySound(CLogicSocial.CChatMsgInfo aMsg)
        {
            ChatItem aItem = GetAimChatItem(aMsg);
            if (aItem && aItem.VoicePanel)
            {
                aItem.VoicePanel.Play();
            }
            SetVoiceBtn();
        }

        private void OnEndPlaySound(CLogicSocial.CChatMsgInfo aMsg)
        {
            ChatItem aItem = GetAimChatItem(aMsg);
            if (aItem && aItem.VoicePanel)
            {
                aItem.VoicePanel.Stop();
            }
            SetVoiceBtn();
        }

        private void OnPlayingSound(CLogicSocial.CChatMsgInfo aMsg, int nFactor)
        {
        }

        /// <summary>
        /// The message is found by reference in the current channel's data list. The object list is
        /// read at the same index, so both lists must stay in step.
        /// </summary>
        private ChatItem GetAimChatItem(CLogicSocial.CChatMsgInfo aMsg)
        {
            ChannelChooseItem aCurr = GetCurrToggle();
            if (aCurr != null)
            {
                List<ChatData> aLtData = GetCurrChatDataList();
                List<GameObject> aLtObj = GetCurrChatObjList();
                if (aLtData != null)
                {
                    for (int i = 0; i < aLtData.Count; i++)
                    {
                        if (aLtData[i] != null && aLtData[i].m_eChatType == E_ChatDataType.Chat
                            && aLtData[i].m_aInfo == aMsg && aLtObj != null && i < aLtObj.Count && aLtObj[i] != null)
                        {
                            ChatItem aItem = aLtObj[i].GetComponent<ChatItem>();
                            return aItem;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares roles by reference. The list is rebuilt only when the loaded history belongs to
        /// the role now on screen.
        /// </summary>
        private void OnReceivePrivateHistory(CLogicSocial.CPrivateChatRoleInfo aRole)
        {
            if (m_iLogic.CurrPrivateChatRole == aRole)
            {
                InitChatList();
            }
        }

        /// <summary>
        /// Clicks are assigned with =, so calling this again replaces them. Scroll and input events
        /// are removed and then added for the same effect.
        /// </summary>
        private void AddEventListener()
        {
            if (m_objLockBtn)
            {
                UIEventListener.Get(m_objLockBtn).onClick = OnChangeLock;
            }
            if (m_objCloseBtn)
            {
                UIEventListener.Get(m_objCloseBtn).onClick = OnClickClose;
            }
            if (m_uiBlankCloseBtn != null)
            {
                UIEventListener.Get(m_uiBlankCloseBtn).onClick = OnClickClose;
            }
            if (m_objVoiceBtn)
            {
                UIEventListener.Get(m_objVoiceBtn).onClick = OnClickVoice;
            }
            if (m_objWordBtn)
            {
                UIEventListener.Get(m_objWordBtn).onClick = OnClickWord;
            }
            if (m_objAddBtn)
            {
                UIEventListener.Get(m_objAddBtn).onClick = OnClickAdd;
            }
            if (m_objSendWordBtn)
            {
                UIEventListener.Get(m_objSendWordBtn).onClick = OnSendWord;
            }
            if (m_objSendVoiceBtn)
            {
                // onPress starts and ends recording, and onDrag sums the movement used to cancel
                // it.
                UIEventListener.Get(m_objSendVoiceBtn).onPress = OnStartVoice;
                UIEventListener.Get(m_objSendVoiceBtn).onDrag = OnDragRecord;
            }
            if (m_objNewChat)
            {
                UIEventListener.Get(m_objNewChat).onClick = OnClickToBottom;
            }
            if (m_objNewVoice)
            {
                UIEventListener.Get(m_objNewVoice).onClick = OnClickNewVoice;
            }
            if (m_objHornBtn)
            {
                UIEventListener.Get(m_objHornBtn).onClick = OnClickHorn;
            }
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    if (m_arrChooseList[i] != null && m_arrChooseList[i].m_uiToggleChoose)
                    {
                        UIEventListener.Get(m_arrChooseList[i].m_uiToggleChoose.gameObject).onClick = OnClickType;
                        // None and PrivateWaitChoose entries get no scroll hooks, so the role list
                        // never changes the scroll lock.
                        if (m_arrChooseList[i].m_eShowType != E_ChannelShowType.None &&
                            m_arrChooseList[i].m_eShowType != E_ChannelShowType.PrivateWaitChoose)
                        {
                            if (m_arrChooseList[i].m_uiScrollView == null) { continue; }
                            m_arrChooseList[i].m_uiScrollView.onStoppedMoving -= OnStopMove;
                            m_arrChooseList[i].m_uiScrollView.onDragFinished -= OnStopMove;
                            m_arrChooseList[i].m_uiScrollView.onDragStarted -= OnStartMove;

                            m_arrChooseList[i].m_uiScrollView.onStoppedMoving += OnStopMove;
                            m_arrChooseList[i].m_uiScrollView.onDragFinished += OnStopMove;
                            m_arrChooseList[i].m_uiScrollView.onDragStarted += OnStartMove;
                        }
                    }
                }
            }

            if (m_uiInputBox)
            {
                EventDelegate.Remove(m_uiInputBox.onChange, OnInputBoxChange);
                EventDelegate.Add(m_uiInputBox.onChange, OnInputBoxChange);
                // UIInput calls this hook, and TailorLabel shows the same notice id used when an
                // attachment would break the character limit.
                m_uiInputBox.EventTailorLabel = TailorLabel;
            }
            if (m_aAtBtn != null)
            {
                ToolsForUI.AddClickEvent(m_aAtBtn, OnClickAtBtn);
            }
            if (m_aAtTipBtn != null)
            {
                ToolsForUI.AddClickEvent(m_aAtTipBtn, OnClickAtTipBtn);
            }
        }

        private void TailorLabel()
        {
            if (m_iLogic != null)
            {
                m_iLogic.m_iMoudlePlay.ShowNotice(90161018);
            }
        }

        private void OnClickEnterUnion(GameObject go)
        {
            // Joining a guild is refused on the battle server with a notice, before the guild list
            // is opened.
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            m_iLogic.OpenUnionList();
        }

        private void OnClickAddDragonTeam(GameObject go)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            //没工会
            if (!m_iLogic.m_iMoudlePlay.LogicUnion.InUnion())
            {
                m_iLogic.m_iMoudlePlay.OpenFunction(E_UIForType.UI_Union);
                m_iLogic.m_iMoudlePlay.ShowNotice(90161169);
                return;
            }
            m_iLogic.m_iMoudlePlay.DragonLogic.OpenDragonTeamUpMsg();
        }

        private void OnClickNoHaveMate(GameObject go)
        {
            // The mate placeholder button opens the marriage UI, even when UpdateShow drew it
            // greyed.
            m_iLogic.m_iMoudlePlay.SocialLogic.MarryLogic.UiMarriageLogic.Open();
        }

        void OnInputBoxChange()
        {
            // IsSameIndex stays true unless a held mention has gone missing from the text. For
            // example, with a held name N, "hi @N" keeps it, while editing the text to "hi "
            // clears the mention flag and reverts the selection.
            bool IsSameIndex = true;
            // When no @name is held, this tries to take one from the current selection; with
            // nothing selected it stays empty and the test below is skipped.
            if (curAtName.Equals(string.Empty))
            {
                curAtName = m_aInputData.AddOneAtAttach(m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.GetFormatSelectAtRoleName());
            }

            if (!curAtName.Equals(string.Empty))
            {
                if (!m_uiInputBox.value.Contains("@"))
                {
                    IsSameIndex = false;
                }
                else if (!m_uiInputBox.value.Contains(curAtName))
                {
                    IsSameIndex = false;
                }
            }
            // Reverting the selection in ChatAtFriendLogic and clearing the flag together mean a
            // deleted mention is not sent with the next message.
            if (!IsSameIndex)
            {
                m_aInputData.SetBoolIsAt(false);
                m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.RevertSelect();
            }
        }
        /// <summary>
        /// The new-voice button is shown while SocialLogic has a sound playing and hidden
        /// otherwise.
        /// </summary>
        private void SetVoiceBtn()
        {
            if (m_objNewVoice)
            {
                m_objNewVoice.SetActive(m_iLogic.m_iMoudlePlay.SocialLogic.CurrPlaySound != null);
            }
        }

        /// <summary>
        /// Clears the queued sounds before stopping the current one, so no further voice starts
        /// once the stop finishes.
        /// </summary>
        private void OnClickNewVoice(GameObject go)
        {
            m_iLogic.m_iMoudlePlay.SocialLogic.ClearSoundList();
            m_iLogic.m_iMoudlePlay.SocialLogic.StopSound();
        }

        private void OnClickToBottom(GameObject go)
        {
            // Unlocks first, because SetScrollToEnd moves the view only while scrolling is
            // unlocked.
            LockScroll = false;
            SetScrollToEnd(GetCurrToggle(), false);
        }

        /// <summary>
        /// Any drag the player starts locks auto-scroll, so incoming messages no longer pull the
        /// view away from what is being read.
        /// </summary>
        private void OnStartMove()
        {
            if (!LockScroll)
            {
                LockScroll = true;
            }
        }

        /// <summary>
        /// A scrollbar value of 1 means the view is at the bottom; getting there by hand hides the
        /// new-message button and unlocks auto-scroll.
        /// </summary>
        private void OnStopMove()
        {
            ChannelChooseItem aCurr = GetCurrToggle();
            // aCurr and its vertical scrollbar are used without checks, so every hooked scroll
            // view needs a vertical scrollbar.
            if (aCurr.m_uiScrollView.verticalScrollBar.value >= 1f)
            {

                if (m_objNewChat && m_objNewChat.activeSelf)
                {
                    m_objNewChat.SetActive(false);
                }
                if (LockScroll)
                {
                    LockScroll = false;
                }
            }
        }

        /// <summary>
        /// Switching channel always unlocks auto-scroll, so the new list opens at its newest
        /// message.
        /// </summary>
        private void OnClickType(GameObject go)
        {
            LockScroll = false;
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    // The toggle is matched by its GameObject, and the first entry with that
                    // object wins.
                    if (m_arrChooseList[i] != null && m_arrChooseList[i].m_uiToggleChoose.gameObject == go)
                    {
                        // CurrShowType is set before InitChatList because InitChatList chooses the
                        // layout and the history list from it.
                        m_iLogic.CurrShowType = m_arrChooseList[i].m_eShowType;
                        if (m_arrChooseList[i].m_eShowType == E_ChannelShowType.Mate)
                        {
                            // Without a mate a notice appears, but the switch still happens and
                            // UpdateShow shows the marriage placeholder.
                            if (!m_iLogic.m_iMoudlePlay.SocialLogic.MarryLogic.IsHaveMate())
                            {
                                m_iLogic.m_iMoudlePlay.ShowNotice(90200866);
                            }
                        }
                        InitChatList();
                        break;
                    }
                }
            }
            // These run even when no entry matched, so the input bar, mention points and language
            // switch always follow the current show type.
            UpdateShow();
            OnUpdateAtInfos();
            CTools.SetActive(m_uiBtnMutiLangeChange, m_iLogic.CurrShowType == E_ChannelShowType.World && !CGameMaster.Instance.BIsSingleLanguage);
        }

        /// <summary>
        /// The drag is summed from the press; once it goes up past m_fCancleDistance (70 by
        /// default) the recording is cancelled, and m_bIsRecord is cleared so releasing the button
        /// does not send it.
        /// </summary>
        void OnDragRecord(GameObject go, Vector2 delta)
        {
            m_vDragDelta += delta;
            // Cancels only once per press, since m_bIsRecord becomes false. Example: deltas of 40
            // and then 35 in y give 75, which is above 70, so the second delta cancels.
            if (m_bIsRecord && m_vDragDelta.y > m_fCancleDistance)
            {
                m_iLogic.m_iMoudlePlay.SocialLogic.CancelRecord();
                m_bIsRecord = false;
                m_iLogic.m_iMoudlePlay.ShowNotice(90161014);
            }
        }

        /// <summary>
        /// Each press or release starts the summed drag from zero. On press, recording starts,
        /// aimed at the chosen role in private chat. On release, it is sent only if it was not
        /// cancelled.
        /// </summary>
        private void OnStartVoice(GameObject go, bool state)
        {
            m_vDragDelta = Vector2.zero;
            if (state)
            {
                // In private chat with a chosen role, the recording is addressed to that role's
                // id; in every other case only the talk type is passed.
                if (m_iLogic.CurrShowType == E_ChannelShowType.PrivateChat
                    && m_iLogic.CurrPrivateChatRole != null)
                {
                    m_iLogic.m_iMoudlePlay.SocialLogic.RecordSound(m_iLogic.CurrTalkType, m_iLogic.CurrPrivateChatRole.m_nRoleId);
                }
                else
                {
                    m_iLogic.m_iMoudlePlay.SocialLogic.RecordSound(m_iLogic.CurrTalkType);
                }
                m_bIsRecord = true;
            }
            else
            {
                //停到录音
                if (m_bIsRecord)
                {
                    // The flag is cleared before SendRecord, so a second release event cannot send
                    // twice.
                    m_bIsRecord = false;
                    m_iLogic.m_iMoudlePlay.SocialLogic.SendRecord();
                }
            }
        }

        private void OnSendWord(GameObject go)
        {
            // Nothing is sent without a logic or an input box.
            if (m_iLogic != null)
            {
                if (m_uiInputBox != null)
                {
                    // The input is cleared only when SendMessage returns null or empty; a
                    // non-empty result leaves the text and the attachments in place.
                    string sendMessage = m_iLogic.SendMessage(m_aInputData.GetFinalString(m_uiInputBox.value, curAtName));
                    if (string.IsNullOrEmpty(sendMessage))
                    {
                        if (m_uiInputBox)
                        {
                            m_uiInputBox.value = string.Empty;
                        }
                        curAtName = string.Empty;
                        m_aInputData.SetBoolIsAt(false);
                        m_aInputData.ClearAttach();
                        UpdateShow();
                    }
                }
            }
        }

        private void OnClickAdd(GameObject go)
        {
            // The attachment callback is assigned, not added, so only this designer receives the
            // inserted text. RemoveCallBack clears it.
            m_iLogic.m_iMoudlePlay.SocialLogic.EventInsertAttachment = OnInsertAttachment;
            if (m_aAttachPanel)
            {
                m_aAttachPanel.AutoOpenClose(false);
            }
        }

        private void OnClickWord(GameObject go)
        {
            // The mention button is shown in text mode and hidden in voice mode; UpdateShow
            // applies the same rule in World.
            CTools.SetActive(m_aAtBtn, true);
            IsWordChat = true;
        }

        private void OnClickVoice(GameObject go)
        {
            CTools.SetActive(m_aAtBtn, false);
            IsWordChat = false;
        }

        /// <summary>
        /// Clicks are ignored while the window tween is still playing. With a tween, the real close
        /// happens in OnTweenFinish once the reverse play ends.
        /// </summary>
        private void OnClickClose(GameObject go = null)
        {
            if (bPlayerTween)
            {
                return;
            }
            // Set before the tween is reversed, so OnTweenFinish closes the window when the
            // reverse play ends.
            m_bWillClose = true;
            if (m_tweenWindow != null)
            {
                m_tweenWindow.PlayReverse();
                if (m_aAttachPanel != null)
                {
                    // The attachment picker is closed together with the window.
                    m_aAttachPanel.CloseMe();
                }
            }
            else
            {
                // Without a window tween there is no finish callback, so the logic is closed at
                // once.
                if (m_iLogic != null)
                {
                    m_iLogic.Close();
                }
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
            // The back action takes the same path as the close button, tween included.
            OnClickClose();
        }

        private void OnFinished(System.Object iTarget)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        private void OnChangeLock(GameObject go = null)
        {
            // The setter plays the lock tween forward or in reverse to match the new value.
            LockScroll = !LockScroll;
        }

        private void OnInsertAttachment(string strAttach)
        {
            if (m_uiInputBox)
            {
                // AddOneAttach turns the raw attachment into the text that is appended to the box.
                string finalAttach = m_aInputData.AddOneAttach(strAttach);
                string strResult = m_uiInputBox.value + finalAttach;
                // A characterLimit of 0 or less means no attachment is ever inserted; the notice
                // is shown instead.
                if (m_uiInputBox.characterLimit > 0 && strResult.Length <= m_uiInputBox.characterLimit)
                {
                    m_uiInputBox.value = strResult;
                }
                else
                {
                    if (m_iLogic != null)
                    {
                        m_iLogic.m_iMoudlePlay.ShowNotice(90161018);
                    }
                }
            }
        }

        private void OnReplaceInput(string strReplace)
        {
            if (m_uiInputBox)
            {
                // The whole box text is replaced by what InitInputData returns for the new string.
                m_uiInputBox.value = m_aInputData.InitInputData(strReplace);
            }
        }

        private void OnSetAttachmentWindow(bool bShow)
        {
            // The logic opens or closes the attachment picker through this event; before
            // ShowFinished creates the panel nothing happens.
            if (m_aAttachPanel)
            {
                if (bShow)
                {
                    m_aAttachPanel.OpenMe();
                }
                else
                {
                    m_aAttachPanel.CloseMe();
                }
            }
        }

        /// <summary>
        /// UpdateShow works only on the current channel, so this and the three handlers below
        /// refresh only when the changed channel is the one on screen.
        /// </summary>
        private void OnTeamInfoChange()
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.Team)
            {
                UpdateShow();
            }
        }

        private void OnFamilyChange(CUnionInfo unionInfo)
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.Family)
            {
                UpdateShow();
            }
        }

        private void OnDragonTeamChange()
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.DragonTeam)
            {
                UpdateShow();
            }
        }

        private void OnRefreshMateState()
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.Mate)
            {
                UpdateShow();
            }
        }

        private void OnDeleteOldChat(E_ChannelShowType eType, CLogicSocial.CChatMsgInfo aInfo)
        {
            // Rows of channels that are not on screen stay in their lists under hidden roots, so a
            // deletion is applied to whichever list matches eType, shown or not.
            ChannelChooseItem aCurr = null;
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == eType)
                    {
                        aCurr = m_arrChooseList[i];
                        break;
                    }
                }
            }
            if (aCurr != null)
            {
                // PrivateChat, PrivateWaitChoose and DragonTeam have no case here, so for them
                // only the scroll view is adjusted.
                switch (aCurr.m_eShowType)
                {
                    case E_ChannelShowType.Tips:
                        RemoveChatItem(ref m_ltSystemChatItems, ref m_ltSystemChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.World:
                        RemoveChatItem(ref m_ltWorldChatItems, ref m_ltWorldChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.Battle:
                        RemoveChatItem(ref m_ltBattleChatItems, ref m_ltBattleChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.Mate:
                        RemoveChatItem(ref m_ltMateChatItems, ref m_ltMateChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.Near:
                        RemoveChatItem(ref m_ltNearbyChatItems, ref m_ltNearbyChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.Team:
                        RemoveChatItem(ref m_ltTeamChatItems, ref m_ltTeamChatDatas, aInfo);
                        break;
                    case E_ChannelShowType.Family:
                        RemoveChatItem(ref m_ltFamilyChatItems, ref m_ltFamilyChatDatas, aInfo);
                        break;
                }
                // Runs even when the message was not found; RemoveChatItem then leaves a shift of
                // zero.
                SetScrollViewAfterDelete(aCurr);
            }
            // Removed rows may have held mentions, so the current channel is marked read and the
            // mention points are recounted.
            OnUpdateAtInfos();
        }

        private void SetScrollViewAfterDelete(ChannelChooseItem aCurr)
        {
            if (aCurr == null) { return; }

            if (aCurr.m_uiTableChat)
            {
                // The table is repositioned and the scrollbars updated first, so the bar value
                // read below reflects the content after removal.
                aCurr.m_uiTableChat.Reposition();
            }
            if (aCurr.m_uiScrollView)
            {
                aCurr.m_uiScrollView.UpdateScrollbars();
            }

            float fValue = 0f;
            if (aCurr.m_uiScrollView && aCurr.m_uiScrollView.verticalScrollBar)
            {
                fValue = aCurr.m_uiScrollView.verticalScrollBar.value;
            }

            // When the bar is between the top and the bottom, the panel is moved up by the height
            // removed above it, so the rows the reader is looking at stay in place; the y value is
            // clamped at 0. For example y = 250 with 80 removed gives 170.
            if (fValue > 0 && fValue <= 1)
            {
                Vector3 localPosition = aCurr.m_uiScrollView.panel.transform.localPosition;
                // The Vector3 is built with two arguments, so z becomes 0.
                localPosition = new Vector3(localPosition.x, Math.Max(0, localPosition.y - m_fLastRemoveItemHeight));
                ToolsForUI.SetScrollViewPosition(aCurr.m_uiScrollView, localPosition);
            }
            else if (fValue >= 1)
            {
                if (aCurr.m_uiScrollView)
                {
                    aCurr.m_uiScrollView.UpdatePosition();
                }
            }
        }

        private void SetRedPoint()
        {
            // The list red point shows the total of unread private messages, and the second point
            // shows those of the role now chosen.
            if (m_objRedPoint)
            {
                m_objRedPoint.SetActive(m_iLogic.GetNewPrivateMessageCount() > 0);
            }
            if (m_objPrivateRedPoint)
            {
                if (m_iLogic.CurrPrivateChatRole == null)
                {
                    m_objPrivateRedPoint.SetActive(false);
                }
                else
                {
                    m_objPrivateRedPoint.SetActive(m_iLogic.CurrPrivateChatRole.NewMessageCount > 0);
                }
            }
        }

        private void OnDeleteOldPrivateChat(CLogicSocial.CPrivateChatRoleInfo aRole, List<CLogicSocial.CChatMsgInfo> ltChat)
        {
            // Roles are matched by m_nFromCampId here, while OnReceivePrivate matches by
            // m_nRoleId.
            if (aRole != null && m_iLogic != null && m_iLogic.CurrPrivateChatRole != null && aRole.m_nFromCampId == m_iLogic.CurrPrivateChatRole.m_nFromCampId)
            {
                ChannelChooseItem aCurr = null;
                if (m_arrChooseList != null)
                {
                    for (int i = 0; i < m_arrChooseList.Length; i++)
                    {
                        if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == E_ChannelShowType.PrivateChat)
                        {
                            aCurr = m_arrChooseList[i];
                            break;
                        }
                    }
                }
                // Each listed message is removed on its own; RemoveChatItem drops every row up to
                // that message.
                if (aCurr != null && ltChat != null)
                {
                    for (int i = 0; i < ltChat.Count; i++)
                    {
                        RemoveChatItem(ref m_ltPrivateChatItems, ref m_ltPrivateChatDatas, ltChat[i]);
                    }
                }
                // Called even when no PrivateChat entry exists, since SetScrollViewAfterDelete
                // returns at once for null.
                SetScrollViewAfterDelete(aCurr);
            }
            // The red points are refreshed for every deletion event, including those for other
            // roles.
            SetRedPoint();
        }

        private void OnFreshPrivateChatRole()
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.PrivateWaitChoose)
            {
                ChannelChooseItem aCurr = null;
                if (m_arrChooseList != null)
                {
                    // The role list is refreshed only while the role-choosing view is open.
                    for (int i = 0; i < m_arrChooseList.Length; i++)
                    {
                        if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == E_ChannelShowType.PrivateWaitChoose)
                        {
                            aCurr = m_arrChooseList[i];
                            break;
                        }
                    }
                }
                if (aCurr != null)
                {
                    // The panel list is resized to the role count, and UpdateChatRole fills each
                    // panel from PrivateChatRoleList by index.
                    ToolsForUI.AddPanelList<UiMainChatPrivatePanel>(ref m_ltPrivateChatPanel, m_iLogic,
                        m_iLogic.PrivateChatRoleList.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_socialModel.prefab",
                        aCurr.m_uiTableChat.transform, UpdateChatRole);

                    if (aCurr.m_uiTableChat)
                    {
                        aCurr.m_uiTableChat.Reposition();
                    }
                }
            }
        }

        private void OnHistoryListFresh()
        {
            if (m_aAttachPanel)
            {
                m_aAttachPanel.UpdateHistoryList(m_iLogic);
            }
        }

        private void OnReceivePrivate(CLogicSocial.CPrivateChatRoleInfo aRole, CLogicSocial.CChatMsgInfo aChat)
        {
            if (aRole != null && m_iLogic != null && m_iLogic.CurrShowType == E_ChannelShowType.PrivateChat
                && m_iLogic.CurrPrivateChatRole != null && aRole.m_nRoleId == m_iLogic.CurrPrivateChatRole.m_nRoleId)
            {
                ChannelChooseItem aCurr = null;
                if (m_arrChooseList != null)
                {
                    for (int i = 0; i < m_arrChooseList.Length; i++)
                    {
                        if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == E_ChannelShowType.PrivateChat)
                        {
                            aCurr = m_arrChooseList[i];
                            break;
                        }
                    }
                }
                if (aCurr != null)
                {
                    AddChatItem(ref m_ltPrivateChatItems, ref m_ltPrivateChatDatas, aChat, aCurr.m_uiTableChat.transform, true);

                    // The table is repositioned before SetScrollToEnd so its height test sees the
                    // new row.
                    aCurr.m_uiTableChat.Reposition();

                    if (m_iLogic.CurrShowType == E_ChannelShowType.PrivateChat && aRole == m_iLogic.CurrPrivateChatRole)
                    {
                        // The first argument is the sender and the second is the chat partner, so
                        // the new-message button is raised only when the partner sent the message.
                        SetScrollToEnd(aCurr, aChat.m_nRoleId != aRole.m_nRoleId);
                    }
                }

                // The role on screen has just received and shown the message, so its new-message
                // mark is cleared at once.
                if (m_iLogic.CurrShowType == E_ChannelShowType.PrivateChat && m_iLogic.CurrPrivateChatRole == aRole)
                {
                    aRole.ClearNewMessageSign();
                }
            }
            // Runs for every private message, so red points also update for roles that are not on
            // screen.
            SetRedPoint();
        }

        private void OnReceiveShowChat(E_ChannelShowType eType, CLogicSocial.CChatMsgInfo aInfo)
        {
            // Messages for a channel that is not on screen are ignored; that channel's list is
            // built again from the logic's history when it is opened.
            if (m_iLogic == null || m_iLogic.CurrShowType != eType) { return; }
            if (m_aCurrToggle != null)
            {
                // m_aCurrToggle was chosen by InitChatList for the current show type, so its table
                // is where the new row belongs.
                switch (m_aCurrToggle.m_eShowType)
                {
                    // System rows get no time separators of their own, since bShowTime is false.
                    case E_ChannelShowType.Tips:
                        AddChatItem(ref m_ltSystemChatItems, ref m_ltSystemChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, false);
                        break;
                    case E_ChannelShowType.World:
                        // Inside the World case the first test is always false, so only the
                        // sub-language comparison decides whether the message is added.
                        if (m_aCurrToggle.m_eShowType != E_ChannelShowType.World ||
                            m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel == aInfo.m_eSubLangChannelType)
                        {
                            AddChatItem(ref m_ltWorldChatItems, ref m_ltWorldChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        }
                        break;
                    case E_ChannelShowType.Battle:
                        AddChatItem(ref m_ltBattleChatItems, ref m_ltBattleChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Mate:
                        AddChatItem(ref m_ltMateChatItems, ref m_ltMateChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Near:
                        AddChatItem(ref m_ltNearbyChatItems, ref m_ltNearbyChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Team:
                        AddChatItem(ref m_ltTeamChatItems, ref m_ltTeamChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Family:
                        AddChatItem(ref m_ltFamilyChatItems, ref m_ltFamilyChatDatas, aInfo, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                }

                // Repositioned before scrolling, so SetScrollToEnd measures the table with the new
                // row.
                m_aCurrToggle.m_uiTableChat.Reposition();

                if (m_iLogic.CurrShowType == eType)
                {
                    // A message sent by the local player never raises the new-message button, even
                    // when scrolling is locked.
                    SetScrollToEnd(m_aCurrToggle, m_iLogic.m_iMoudlePlay.World.Self.SpriteId == aInfo.m_nRoleId);
                }
            }
        }

        /// <summary>
        /// Works out the input bar, mention button, send label, voice label and top panels from the
        /// current channel and game state. Channel switches, team, guild, dragon team and mate
        /// changes, voice uploads, scene entry and the end of the countdown all call it.
        /// </summary>
        private void UpdateShow()
        {
            ChannelChooseItem aChannel = null;
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    // The loop does not break, so when several entries share the current type the
                    // last one is used; only its show type is read, so which one it is does not
                    // change the result.
                    if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == m_iLogic.CurrShowType)
                    {
                        aChannel = m_arrChooseList[i];
                    }
                }
            }
            // With no entry of the current type, the input state is left unchanged and no
            // countdown is started.
            if (aChannel != null)
            {
                switch (aChannel.m_eShowType)
                {
                    case E_ChannelShowType.Tips:
                        // The system channel is read-only, so the input is replaced by the notice
                        // and mentions are hidden.
                        CurrInputType = E_InputType.CantChat;
                        CTools.SetActive(m_aAtBtn, false);
                        break;
                    case E_ChannelShowType.DragonTeam:
                        // Without a dragon team the join placeholder is shown; its button is grey
                        // while the dragon system is not open.
                        if (m_iLogic.m_iMoudlePlay.DragonLogic.HaveDragonTeam)
                        {
                            CurrInputType = E_InputType.Chat;
                            CTools.SetActive(m_aAtBtn, true);
                        }
                        else
                        {
                            CurrInputType = E_InputType.DragonTeamBtn;
                            CTools.SetActive(m_aAtBtn, false);
                        }
                        break;
                    case E_ChannelShowType.World:
                        // While LogicLadder reports IsChangeUIInLadder, World takes no input.
                        if (m_iLogic != null && m_iLogic.m_iMoudlePlay.LogicLadder.IsChangeUIInLadder)
                        {
                            CurrInputType = E_InputType.CantChat;                      
                            CTools.SetActive(m_aAtBtn, false);
                        }
                        else
                        {
                            CurrInputType = E_InputType.Chat;                           
                        
                            if (IsWordChat)
                            {
                                CTools.SetActive(m_aAtBtn, true);                       
                            }
                            else
                            {
                                CTools.SetActive(m_aAtBtn, false);                      
                            
                            }
                        }
                        break;
                    case E_ChannelShowType.Family:
                        if (m_iLogic != null)
                        {
                            // Chat is allowed when the player has union info; otherwise the join
                            // placeholder is shown.
                            if (m_iLogic.m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
                            {
                                CurrInputType = E_InputType.Chat;
                                CTools.SetActive(m_aAtBtn, true);
                            }
                            else
                            {
                                CurrInputType = E_InputType.UnionBtn;
                                CTools.SetActive(m_aAtBtn, false);
                            }
                        }
                        break;
                    case E_ChannelShowType.Team:
                        if (m_iLogic != null)
                        {
                            // Team chat needs membership and no ladder UI change; both conditions
                            // must hold.
                            if (m_iLogic.m_iMoudlePlay.TeamLogic.InTeam() && !m_iLogic.m_iMoudlePlay.LogicLadder.IsChangeUIInLadder)
                            {
                                CurrInputType = E_InputType.Chat;
                                CTools.SetActive(m_aAtBtn, true);
                            }
                            else
                            {
                                CurrInputType = E_InputType.CantChat;
                                CTools.SetActive(m_aAtBtn, false);
                            }
                        }
                        break;
                    case E_ChannelShowType.Battle:
                        // The Battle channel takes input only while SocialLogic reports
                        // IsInBattleChannelOpenWorld.
                        if (m_iLogic.m_iMoudlePlay.SocialLogic.IsInBattleChannelOpenWorld)
                        {
                            CurrInputType = E_InputType.Chat;
                            CTools.SetActive(m_aAtBtn, true);
                        }
                        else
                        {
                            CurrInputType = E_InputType.CantChat;
                            CTools.SetActive(m_aAtBtn, false);
                        }
                        break;
                    case E_ChannelShowType.PrivateWaitChoose:
                        CurrInputType = E_InputType.PrivateWaitChoose;
                        // While the chooser lists roles, the bottom notice replaces the input, but
                        // the mention button stays visible.
                        CTools.SetActive(m_aAtBtn, true);
                        break;
                    case E_ChannelShowType.PrivateChat:
                        CurrInputType = E_InputType.Chat;
                        CTools.SetActive(m_aAtBtn, true);
                        break;
                    case E_ChannelShowType.Mate:
                        // Without a mate the marriage placeholder is shown, greyed while the Marry
                        // function is not open.
                        if (m_iLogic.m_iMoudlePlay.SocialLogic.MarryLogic.IsHaveMate())
                        {
                            CurrInputType = E_InputType.Chat;
                            CTools.SetActive(m_aAtBtn, true);
                        }
                        else
                        {
                            CurrInputType = E_InputType.Mate;
                            CTools.SetActive(m_aAtBtn, false);
                        }
                        break;
                }
                // Any running countdown is stopped first, so repeated calls to UpdateShow never
                // leave two timers running.
                StopCoolTimeCallBack();
                // The countdown runs only in the World channel. Every 0.5 s it updates the send
                // label with the remaining whole seconds (RemainTick is in milliseconds, so 4500
                // shows 4), and once the tick reaches 0 it runs UpdateShow again, which then shows
                // the normal label.
                if (m_iLogic.m_iMoudlePlay.SocialLogic.RemainTick > 0 && aChannel.m_eShowType == E_ChannelShowType.World)
                {
                    TimeCallBack.DelegateNormalCallBack aCallBack = (object obj) =>
                    {
                        if (m_iLogic.m_iMoudlePlay.SocialLogic.RemainTick > 0)
                        {
                            SetSendBtnSecond();
                        }
                        else
                        {
                            UpdateShow();
                        }
                    };
                    SetSendBtnSecond();
                    // The returned handle is kept in m_aCoolTimeData, so the next UpdateShow or
                    // Release can stop this timer.
                    m_aCoolTimeData = TimeCallBack.BeginForNormalCallBack(this, 0.5f, aCallBack);
                }
                else
                {
                    // With no cooldown, or outside World, the send button shows its normal label.
                    SetLabelText(m_uiLabelSendWord, 90090822);
                }
            }
            SetVoiceBtn();
            // The voice button shows one label while an upload runs and another otherwise.
            // SetSendBtnSecond writes the countdown there only when no upload runs.
            if (m_iLogic.m_iMoudlePlay.SocialLogic.IsVoiceUploading)
            {
                SetBtnText(m_objSendVoiceBtn, 90090821);
            }
            else
            {
                SetBtnText(m_objSendVoiceBtn, 90090823);
            }

            if (topVoicePanel != null && !CGameMaster.Instance.BIsSingleVieLanguage)
            {
                topVoicePanel.SetCurrRoomType(m_iLogic.CurrShowType);
            }

            if (topSoundAutoPlayPanel != null)
            {
                topSoundAutoPlayPanel.Refresh(m_iLogic.CurrShowType);
            }

            if (m_TopWorldPrePanel != null)
            {
                // The fourteenth panel in m_arrUIPanel is set 10 above the window depth so the
                // warning panel draws over the chat rows; the length check keeps a shorter array
                // from throwing.
                if (m_arrUIPanel.Length >= 14)
                {
                    m_arrUIPanel[13].depth = UiLogic.WindowDepth + 10;
                }
                m_TopWorldPrePanel.SetPreventionText(m_iLogic.CurrShowType);
            }
        }

        private void SetSendBtnSecond()
        {
            // The integer division drops the fraction, so the label shows 0 during the last
            // second.
            string strResult = string.Format(CTools.GetTextByStrID(90090824), m_iLogic.m_iMoudlePlay.SocialLogic.RemainTick / 1000);
            SetLabelText(m_uiLabelSendWord, strResult);
            // While an upload is running the voice button keeps its upload label instead of the
            // countdown.
            if (!m_iLogic.m_iMoudlePlay.SocialLogic.IsVoiceUploading)
            {
                SetBtnText(m_objSendVoiceBtn, strResult);
            }
        }

        private void StopCoolTimeCallBack()
        {
            // The handle is cleared after stopping, so repeated calls do nothing.
            if (m_aCoolTimeData != null)
            {
                TimeCallBack.Stop(m_aCoolTimeData);
                m_aCoolTimeData = null;
            }
        }

        /// <summary>
        /// Keyed by row transform. The cache is shared by every channel but hooked only to the
        /// current table, and ClearTableBounds empties it whenever that table changes.
        /// </summary>
        Dictionary<Transform, Bounds> mCurTableBoundsDict = new Dictionary<Transform, Bounds>();
        /// <summary>
        /// The cache keeps the bounds of each row per transform, so the table does not measure
        /// unchanged rows again on each Reposition; any entry whose row changes size has to be
        /// removed, or the layout uses the old size.
        /// </summary>
        Bounds OnGetItemBounds(UITable table, Transform t)
        {
            if (!mCurTableBoundsDict.ContainsKey(t))
            {
                // The first request for a row measures it once and stores the result; later
                // Reposition calls reuse the stored bounds.
                Bounds bounds = table.GetItemWedgetBounds(t);
                mCurTableBoundsDict.Add(t, bounds);
                return bounds;
            }
            else
            {
                return mCurTableBoundsDict[t];
            }
        }


        //有单个Item删除的时候需要重新计算Item的宽高...
        void RemoveCacheChatItem(Transform t)
        {
            // TranslateCallBack calls this for the single row whose text changed, so only that row
            // is measured again.
            if (mCurTableBoundsDict.ContainsKey(t))
            {
                mCurTableBoundsDict.Remove(t);
            }
        }

        //切换聊天频道的时候需要清除缓存...
        void ClearTableBounds()
        {
            // The hook is taken off the current table before the cache is cleared, so that table
            // never reads from a cache that no longer matches its rows.
            if (m_aCurrToggle != null && m_aCurrToggle.m_uiTableChat != null)
            {
                m_aCurrToggle.m_uiTableChat.OnGetItemBounds = null;
            }
            // Every cached bound is dropped, so the next table that is hooked starts measuring
            // from empty.
            mCurTableBoundsDict.Clear();
        }

        void RemoveTableBounds(Transform t)
        {
            // ClearChatItem calls this for each freed row, so transforms that are about to be
            // removed do not stay in the cache as keys.
            if (mCurTableBoundsDict.ContainsKey(t))
            {
                mCurTableBoundsDict.Remove(t);
            }
        }

        private void InitChatList()
        {
            // The bounds cache belongs to one table; it is cleared before m_aCurrToggle may change
            // to another channel root.
            ClearTableBounds();

            bool bIsParty = false;
            // The guild layout with the question panel is wanted only in Family while the logic
            // holds a current party question.
            if (m_iLogic.CurrShowType == E_ChannelShowType.Family && m_iLogic.CurPartyQuestion != null)
            {
                bIsParty = true;
            }

            bool bIsGMParty = false;
            // The GM question layout is wanted only in World while a GM question is running.
            if (m_iLogic.CurrShowType == E_ChannelShowType.World && m_iLogic.CurGMPartyQuestion != null)
            {
                bIsGMParty = true;
            }

            // tips_text set to 1 selects the World layout that shows the warning panel.
            bool bIsShowPre = (GameConfigData.Get().tips_text == 1) ? true : false;
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    if (m_arrChooseList[i] != null)
                    {
                        // Several entries can share one show type, such as Family with and without
                        // the party panel, or World in its party, warning and plain forms. Only
                        // the entry whose flags match the present state becomes current; the
                        // others with the same type are hidden.
                        if (m_arrChooseList[i].m_eShowType == m_iLogic.CurrShowType)
                        {
                            if (m_arrChooseList[i].m_eShowType == E_ChannelShowType.Family)
                            {
                                if (m_arrChooseList[i].m_bParty == bIsParty)
                                {
                                    m_aCurrToggle = m_arrChooseList[i];
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, true);
                                    }
                                }
                                else
                                {
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, false);
                                    }
                                }
                            }
                            else if (m_arrChooseList[i].m_eShowType == E_ChannelShowType.World)
                            {
                                // World entries are checked in this order: the GM party layout
                                // when a GM question is running, then the warning layout when
                                // tips_text is 1 and no question is running, then the entry whose
                                // two flags both match the present state.
                                if (m_arrChooseList[i].m_bParty == bIsGMParty && bIsGMParty)
                                {
                                    m_aCurrToggle = m_arrChooseList[i];
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, true);
                                    }
                                }
                                else if (m_arrChooseList[i].m_bShowPre == bIsShowPre && bIsShowPre && !bIsGMParty)
                                {
                                    m_aCurrToggle = m_arrChooseList[i];
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, true);
                                    }
                                }
                                else if (m_arrChooseList[i].m_bParty == bIsGMParty && m_arrChooseList[i].m_bShowPre == bIsShowPre)
                                {
                                    m_aCurrToggle = m_arrChooseList[i];
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, true);
                                    }
                                }
                                else
                                {
                                    if (m_arrChooseList[i].m_trsRoot)
                                    {
                                        CommonDesigner.SetObjectVisable(m_arrChooseList[i].m_trsRoot.gameObject, false);
                                    }
                                }
                            }
                            else
                            {
                                // Channels with a single layout: every entry of the current type
                                // is shown, and the last one becomes current.
                                m_aCurrToggle = m_arrChooseList[i];
                                if (m_arrChooseList[i].m_trsRoot)
                                {
                                    m_arrChooseList[i].m_trsRoot.gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // Entries of other types are hidden, but their rows stay in place
                            // until their channel is rebuilt or released.
                            if (m_arrChooseList[i].m_trsRoot)
                            {
                                m_arrChooseList[i].m_trsRoot.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            // With no table on the chosen entry no rows are built, though the private tab is still
            // updated below.
            if (m_aCurrToggle != null && m_aCurrToggle.m_uiTableChat != null)
            {
                switch (m_aCurrToggle.m_eShowType)
                {
                    case E_ChannelShowType.Tips:
                        // System history is built without time rows, since bShowTime is false.
                        InitChatItemList(m_iLogic.SystemChatList, ref m_ltSystemChatItems, ref m_ltSystemChatDatas, m_aCurrToggle.m_uiTableChat.transform, false);
                        break;
                    case E_ChannelShowType.World:
                        InitChatItemList(m_iLogic.WorldChatList, ref m_ltWorldChatItems, ref m_ltWorldChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Battle:
                        InitChatItemList(m_iLogic.BattleChatList, ref m_ltBattleChatItems, ref m_ltBattleChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Mate:
                        InitChatItemList(m_iLogic.MateList, ref m_ltMateChatItems, ref m_ltMateChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Near:
                        InitChatItemList(m_iLogic.NearbyChatList, ref m_ltNearbyChatItems, ref m_ltNearbyChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Team:
                        InitChatItemList(m_iLogic.TeamChatList, ref m_ltTeamChatItems, ref m_ltTeamChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.Family:
                        InitChatItemList(m_iLogic.FamilyChatList, ref m_ltFamilyChatItems, ref m_ltFamilyChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                        break;
                    case E_ChannelShowType.PrivateWaitChoose:
                        // The chooser shows role panels from the logic's role list instead of chat
                        // rows.
                        ToolsForUI.AddPanelList<UiMainChatPrivatePanel>(ref m_ltPrivateChatPanel, m_iLogic,
                           m_iLogic.PrivateChatRoleList.Count,
                           "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_socialModel.prefab",
                           m_aCurrToggle.m_uiTableChat.transform, UpdateChatRole);
                        break;
                    case E_ChannelShowType.PrivateChat:
                        // Without a chosen role no rows are built and the old private rows stay.
                        // With a role, its history is shown and its new-message mark cleared, and
                        // the red points refresh in both cases.
                        if (m_iLogic.CurrPrivateChatRole != null)
                        {
                            InitChatItemList(m_iLogic.CurrPrivateChatRole.ltChatList, ref m_ltPrivateChatItems, ref m_ltPrivateChatDatas, m_aCurrToggle.m_uiTableChat.transform, true);
                            m_iLogic.CurrPrivateChatRole.ClearNewMessageSign();
                        }
                        SetRedPoint();
                        break;
                }

                //在频道内容布局开始前...需要处理特定Item的展示方式...
                m_aCurrToggle.m_uiTableChat.OnGetItemBounds = OnGetItemBounds;

                m_aCurrToggle.m_uiTableChat.Reposition();
                // The role list is shown from the top; every chat channel is scrolled to its
                // newest row.
                if (m_aCurrToggle.m_eShowType == E_ChannelShowType.PrivateWaitChoose)
                {
                    if (m_aCurrToggle.m_uiTableChat)
                    {
                        // A second reposition, then ResetPosition, shows the role list from its
                        // top.
                        m_aCurrToggle.m_uiTableChat.Reposition();
                    }
                    if (m_aCurrToggle.m_uiScrollView)
                    {
                        m_aCurrToggle.m_uiScrollView.ResetPosition();
                    }
                }
                else
                {
                    // Chat channels open at their newest row; LockScroll was cleared by the caller
                    // when the channel was switched.
                    SetScrollToEnd(m_aCurrToggle);
                }

                //添加频道玩法的提示
                if (m_aCurrToggle.m_eShowType == E_ChannelShowType.Family && bIsParty)
                {
                    // The question panel is filled only after the party layout has been picked and
                    // built.
                    SetupPartyQuesetion();
                }
                if (m_aCurrToggle.m_eShowType == E_ChannelShowType.World && bIsGMParty)
                {
                    SetupGMPartyQuesetion();
                }
            }

            // The private tab and its name labels are updated on every rebuild, whatever the
            // channel.
            SetPrivateChatMan();
        }

        private void UpdateChatRole(UiMainChatPrivatePanel aPanel, int nIndex)
        {
            // nIndex is expected to lie within PrivateChatRoleList; each panel receives the select
            // and menu callbacks.
            aPanel.Init(m_iLogic.PrivateChatRoleList[nIndex], m_iLogic, OnSelectPrivateChatRole, OpenMenuList);
        }

        private void OpenMenuList(CLogicSocial.CPrivateChatRoleInfo aInfo)
        {
            // The role menu opens with a zero position passed to SocialLogic.
            m_iLogic.m_iMoudlePlay.SocialLogic.OpenMenuList(aInfo, Vector3.zero);
        }

        private void OnSelectPrivateChatRole(CLogicSocial.CPrivateChatRoleInfo aInfo)
        {
        }

        private void SetPrivateChatMan()
        {
            // The private chat tab appears only while a partner is chosen. Both name labels get
            // the name cut by GetTxtByWordMaxNum with a limit of 3 and an ellipsis.
            if (m_iLogic != null && m_iLogic.CurrPrivateChatRole != null)
            {
                if (m_arrChooseList != null)
                {
                    for (int i = 0; i < m_arrChooseList.Length; i++)
                    {
                        if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == E_ChannelShowType.PrivateChat
                            && m_arrChooseList[i].m_uiToggleChoose != null)
                        {
                            m_arrChooseList[i].m_uiToggleChoose.gameObject.SetActive(true);
                        }
                    }
                }
                if (m_uiLabelPrivateRoleName1)
                {
                    m_uiLabelPrivateRoleName1.text = ToolsForUI.GetTxtByWordMaxNum(m_iLogic.CurrPrivateChatRole.m_strFromName, 3, "…",true);
                }
                if (m_uiLabelPrivateRoleName2)
                {
                    m_uiLabelPrivateRoleName2.text = ToolsForUI.GetTxtByWordMaxNum(m_iLogic.CurrPrivateChatRole.m_strFromName, 3, "…",true);
                }
            }
            else
            {
                // With no chosen partner every PrivateChat toggle is hidden.
                if (m_arrChooseList != null)
                {
                    for (int i = 0; i < m_arrChooseList.Length; i++)
                    {
                        if (m_arrChooseList[i] != null && m_arrChooseList[i].m_eShowType == E_ChannelShowType.PrivateChat
                            && m_arrChooseList[i].m_uiToggleChoose != null)
                        {
                            m_arrChooseList[i].m_uiToggleChoose.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        private void InitLeftToggleList()
        {
            if (m_arrChooseList != null)
            {
                for (int i = 0; i < m_arrChooseList.Length; i++)
                {
                    ChannelChooseItem aItem = m_arrChooseList[i];
                    if (aItem != null)
                    {
                        // optionCanBeNone is allowed only for the moment of setting, so every
                        // toggle, including those turned off, can be set without the group forcing
                        // one to stay on.
                        aItem.m_uiToggleChoose.optionCanBeNone = true;
                        aItem.m_uiToggleChoose.Set(aItem.m_eShowType == m_iLogic.CurrShowType);
                        aItem.m_uiToggleChoose.optionCanBeNone = false;
                    }
                }
            }
        }

        private void InitChatItemList(List<CLogicSocial.CChatMsgInfo> ltInfos,
            ref List<GameObject> ltChatList, ref List<ChatData> ltChatDataList, Transform trsRoot, bool bShowTime)
        {
            // The old rows are released first, and because the lists are passed by ref they are
            // set to null; AddChatItem then makes new ones.
            if (ltChatList != null && ltChatList.Count > 0)
            {
                ClearChatItem(ref ltChatList, ref ltChatDataList);
            }
            // ltInfos must not be null, and m_aCurrToggle must already be set, because its show
            // type decides the language filter.
            for (int i = 0; i < ltInfos.Count; i++)
            {
                // In the World channel only messages of the chosen sub-language channel are added;
                // every other channel shows every message.
                if (m_aCurrToggle.m_eShowType != E_ChannelShowType.World ||
                    m_iLogic.m_iMoudlePlay.SocialLogic.CurSubLangChannel == ltInfos[i].m_eSubLangChannelType)
                {
                    AddChatItem(ref ltChatList, ref ltChatDataList, ltInfos[i], trsRoot, bShowTime);
                }
            }
        }

        private void AddChatItem(ref List<GameObject> ltChatList, ref List<ChatData> ltChatDataList,
            CLogicSocial.CChatMsgInfo aInfo, Transform trsRoot, bool bShowTime)
        {
            // Without a logic no row can be spawned, so the lists are left untouched.
            if (m_iLogic == null)
            {
                return;
            }
            // The lists are made here on first use, since ClearChatItem leaves them null.
            if (ltChatList == null)
            {
                ltChatList = new List<GameObject>();
            }
            if (ltChatDataList == null)
            {
                ltChatDataList = new List<ChatData>();
            }

            ChatData aData = null;
            // Only messages with a positive role id take part in time grouping; system lines with
            // role id 0 or below never get a time row in front of them.
            if (aInfo.m_nRoleId > 0)
            {
                ChatData LastData = null;
                // The search walks backwards and skips time rows and system lines, so the gap is
                // always measured against the last player message, not against the last row.
                for (int i = ltChatDataList.Count - 1; i >= 0; i--)
                {
                    if (ltChatDataList[i].m_eChatType == E_ChatDataType.Chat && ltChatDataList[i].m_aInfo.m_nRoleId > 0)
                    {
                        LastData = ltChatDataList[i];
                        break;
                    }
                }
                // A time row is inserted before this message when it is the first player message
                // in the list, or when time rows are wanted and at least time_interval minutes
                // passed since the previous player message; the send times are divided by 60, so
                // they are in seconds (for example 600 seconds apart gives 10, which passes an
                // interval of 5).
                if (LastData == null || (bShowTime
                    && LastData.m_eChatType == E_ChatDataType.Chat
                    && LastData.m_aInfo != null
                    && LastData.m_aInfo.m_eChannelType != E_ChannelType.COUNT
                    && ((aInfo.m_SendTime - LastData.m_aInfo.m_SendTime) / 60)
                    >= GameConfigData.Get().time_interval))
                {
                    // The LastData == null test sits outside the bShowTime test, so even in Tips a
                    // player message gets a time row when it is the first player message in the
                    // list.
                    aData = new ChatData(aInfo.m_SendTime);
                    ltChatDataList.Add(aData);
                    ltChatList.Add(GetOneChatItem(aData, trsRoot));
                }
            }
            // The message row always goes after any time row just added, which keeps the data list
            // and the object list at the same index.
            aData = new ChatData(aInfo);
            ltChatDataList.Add(aData);
            ltChatList.Add(GetOneChatItem(aData, trsRoot));
        }

        private void RemoveChatItem(ref List<GameObject> ltChatList, ref List<ChatData> ltChatDataList,
            CLogicSocial.CChatMsgInfo aInfo)
        {
            // The height is reset first so that a message that is not found leaves a shift of zero
            // for SetScrollViewAfterDelete.
            m_fLastRemoveItemHeight = 0;
            if (ltChatDataList != null)
            {
                // Messages are compared by reference, so only the same CChatMsgInfo object is
                // matched.
                for (int i = 0; i < ltChatDataList.Count; i++)
                {
                    if (ltChatDataList[i] != null && ltChatDataList[i].m_eChatType == E_ChatDataType.Chat
                        && ltChatDataList[i].m_aInfo == aInfo)
                    {
                        if (ltChatList != null)
                        {
                            // Removal is from the head: every row up to and including the matched
                            // message is dropped, which also takes any time rows that sat in front
                            // of it, and their heights are added up so the scroll view can be
                            // moved back by the same amount.
                            for (int j = 0; j < (i + 1); j++)
                            {
                                if (j >= 0 && j < ltChatList.Count)
                                {
                                    m_fLastRemoveItemHeight += NGUIMath.CalculateRelativeWidgetBounds(ltChatList[j].transform).size.y;
                                    // Each removed row goes back through m_iLogic.RemovePanel.
                                    m_iLogic.RemovePanel(ltChatList[j]);
                                }
                            }
                            // The object list is clamped with Math.Min because it can be shorter
                            // than the data list when an item failed to load; the data list is cut
                            // by i + 1 directly.
                            ltChatList.RemoveRange(0, Math.Min(i + 1, ltChatList.Count));
                        }
                        // The data list loses the same head, so both lists stay in step after the
                        // removal.
                        ltChatDataList.RemoveRange(0, i + 1);
                    }
                }
            }
        }

        private void ClearChatItem(ref List<GameObject> ltChatList, ref List<ChatData> ltChatDataList)
        {
            if (ltChatList != null)
            {
                for (int i = 0; i < ltChatList.Count; i++)
                {
                    if (ltChatList[i] == null) { continue; }
                    // Rows with a BomberUiPanel are released before being handed back through
                    // RemovePanel.
                    BomberUiPanel aPanel = ltChatList[i].GetComponent<BomberUiPanel>();
                    if (aPanel)
                    {
                        aPanel.Release();
                    }

                    //清除Tablebounds对应缓存
                    RemoveTableBounds(ltChatList[i].transform);
                    m_iLogic.RemovePanel(ltChatList[i]);
                }
                // The lists are set to null instead of cleared, so the next AddChatItem makes new
                // ones, and GetCurrChatDataList may return null until then.
                ltChatList = null;
            }
            // The data list is set to null even when the row list was already null.
            ltChatDataList = null;
        }

        private GameObject GetOneChatItem(ChatData aData, Transform trsRoot)
        {
            if (m_iLogic == null)
            {
                return null;
            }
            // Red envelope messages use the mine or other prefab, picked by the owner's name.
            // Messages of type COUNT or from camp 0 use the system prefab, and the rest are self
            // or other, picked by role id. A loaded chat item without a ChatItem component is
            // removed and null is returned.
            switch (aData.m_eChatType)
            {
                case E_ChatDataType.Chat:
                    {
                        GameObject aChat = null;

                        // Red envelope rows return early. With no red bag data, or when loading
                        // fails, null is returned and stored in the row list, which ClearChatItem
                        // and GetAimChatItem skip.
                        if (aData.m_aInfo.m_nMsgType == E_ChatNoticeType.RedBag)
                        {
                            // 是红包
                            if (aData.m_aInfo.m_aCRedBag != null)
                            {
                                // The envelope is treated as the player's own when its owner name
                                // equals the local player's name.
                                if (aData.m_aInfo.m_aCRedBag.RedBagOutInfo.OwnerName == m_iLogic.m_iMoudlePlay.World.Self.Name)
                                {
                                    aChat = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_MineRedBagModel.prefab", trsRoot);
                                }
                                else
                                {
                                    aChat = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_OtherRedBagModel.prefab", trsRoot);
                                }
                                if (aChat != null)
                                {
                                    UiRedBagChatWindowModelPanel aScript = aChat.GetComponent<UiRedBagChatWindowModelPanel>();
                                    if (aScript != null)
                                    {
                                        // UiLogic is set before SetData, so the row has its logic
                                        // when it fills itself.
                                        aScript.UiLogic = UiLogic;
                                        aScript.SetData(aData);
                                    }
                                    return aChat;
                                }
                            }
                        }
                        else
                        {
                            if (aData.m_aInfo != null)
                            {
                                // Camp id 0 or channel type COUNT marks a system line, which uses
                                // the system prefab even when a role id is present.
                                if (aData.m_aInfo.m_eChannelType ==E_ChannelType.COUNT || aData.m_aInfo.m_nFromCampId == 0)
                                {
                                    aChat = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWindow_systemModel.prefab", trsRoot);
                                }
                                else
                                {
                                    if (aData.m_aInfo.m_nRoleId == m_iLogic.m_iMoudlePlay.World.Self.SpriteId)
                                    {
                                        aChat = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/selfChat_Model.prefab", trsRoot);
                                    }
                                    else
                                    {
                                        aChat = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/otherPeopleChat_Model.prefab", trsRoot);
                                    }
                                }

                                if (aChat != null)
                                {
                                    // A row without a ChatItem component cannot be filled, so it
                                    // is handed back at once.
                                    ChatItem aChatItem = aChat.GetComponent<ChatItem>();
                                    if (aChatItem == null)
                                    {
                                        m_iLogic.RemovePanel(aChat);
                                        return null;
                                    }
                                    aChat.transform.localScale = Vector3.one;
                                    ChannelChooseItem ChannelItem = GetCurrToggle();
                                    // The width cap applies only when the current entry has a
                                    // scroll view with a panel; otherwise the item keeps its own
                                    // MaxLineWidth.
                                    if (ChannelItem != null && ChannelItem.m_uiScrollView != null && ChannelItem.m_uiScrollView.panel)
                                    {
                                        // Line width is capped at 60% of the panel width; for a
                                        // 500 wide panel it is 300.
                                        aChatItem.MaxLineWidth = (int)(ChannelItem.m_uiScrollView.panel.width * 0.6f);
                                    }
                                    aChatItem.UiLogic = UiLogic;
                                    // PlayVoice is given to the row, so tapping a voice bubble
                                    // goes through SocialLogic.ClickSound.
                                    aChatItem.SetContent(aData.m_aInfo, m_iLogic, PlayVoice);
                                    // The handlers are removed before being added so that
                                    // rebuilding an item never doubles the callbacks.
                                    aChatItem.EventOpenUrl -= OnOpenUrl;
                                    aChatItem.EventOpenUrl += OnOpenUrl;
                                    aChatItem.EventOpenInfo -= OnOpenInfo;
                                    aChatItem.EventOpenInfo += OnOpenInfo;

                                    // TranslateCallBack receives the row transform after a
                                    // translation, so that row's cached bounds can be dropped.
                                    aChatItem.EventTranslateCallBack += TranslateCallBack;
                                    return aChat;
                                }
                            }
                        }
                    }
                    break;
                case E_ChatDataType.Time:
                    // Time rows use their own prefab and show only the HH:mm label.
                    GameObject aTime = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWndow_timeModel.prefab", trsRoot);
                    if (aTime != null)
                    {
                        aTime.transform.localScale = Vector3.one;
                        UILabel aLabel = aTime.GetComponentInChildren<UILabel>();
                        if (null != aLabel)
                        {
                            // The send time is shown as 24-hour HH:mm with the invariant culture,
                            // so the digits never depend on the device locale.
                            aLabel.text = CTools.ConvertIntDateTime(aData.m_aTime).ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
                            return aTime;
                        }
                        // A time prefab with no label is still returned, so the two lists stay in
                        // step.
                        return aTime;
                    }
                    break;
            }
            return null;
        }

        private void OnOpenInfo(CLogicSocial.CChatMsgInfo aInfo)
        {
            // The menu for the message's sender opens at a zero position.
            m_iLogic.m_iMoudlePlay.SocialLogic.OpenMenuList(aInfo, Vector2.zero);
        }

        private void OnOpenUrl(string strUrl)
        {
            // Links in a row are opened through SocialLogic.OpenUrl.
            m_iLogic.m_iMoudlePlay.SocialLogic.OpenUrl(strUrl);
        }

        void TranslateCallBack(Transform t)
        {
            // A translated row changes its text and so its height; its cached bounds are dropped
            // before the reposition so the new size is measured.
            RemoveCacheChatItem(t); //清除翻译的Item长宽信息...
            // m_aCurrToggle must be set here; only the current table is repositioned.
            m_aCurrToggle.m_uiTableChat.Reposition(); //强制刷新列表...
        }
        /// <summary>
        /// 获取选中的Toggle
        /// </summary>
        private ChannelChooseItem GetCurrToggle()
        {

            // Returns the entry that InitChatList chose, not the toggle that is checked in the UI.
            return m_aCurrToggle;
        }

        private List<ChatData> GetCurrChatDataList()
        {
            // Returns null for PrivateWaitChoose, DragonTeam and any other type without a list, so
            // GetAimChatItem finds nothing there.
            switch (m_iLogic.CurrShowType)
            {
                case E_ChannelShowType.Tips:
                    return m_ltSystemChatDatas;
                case E_ChannelShowType.World:
                    return m_ltWorldChatDatas;
                case E_ChannelShowType.Battle:
                    return m_ltBattleChatDatas;
                case E_ChannelShowType.Mate:
                    return m_ltMateChatDatas;
                case E_ChannelShowType.Near:
                    return m_ltNearbyChatDatas;
                case E_ChannelShowType.Team:
                    return m_ltTeamChatDatas;
                case E_ChannelShowType.Family:
                    return m_ltFamilyChatDatas;
                case E_ChannelShowType.PrivateChat:
                    return m_ltPrivateChatDatas;
            }
            return null;
        }

        private List<GameObject> GetCurrChatObjList()
        {
            // Uses the same mapping as GetCurrChatDataList, so both lists returned for one show
            // type belong to the same channel.
            switch (m_iLogic.CurrShowType)
            {
                case E_ChannelShowType.Tips:
                    return m_ltSystemChatItems;
                case E_ChannelShowType.World:
                    return m_ltWorldChatItems;
                case E_ChannelShowType.Battle:
                    return m_ltBattleChatItems;
                case E_ChannelShowType.Mate:
                    return m_ltMateChatItems;
                case E_ChannelShowType.Near:
                    return m_ltNearbyChatItems;
                case E_ChannelShowType.Team:
                    return m_ltTeamChatItems;
                case E_ChannelShowType.Family:
                    return m_ltFamilyChatItems;
                case E_ChannelShowType.PrivateChat:
                    return m_ltPrivateChatItems;
            }
            return null;
        }

        private void PlayVoice(CLogicSocial.CChatMsgInfo aVoice)
        {
            // Goes through the CGameMaster singleton rather than m_iLogic, so it does not depend
            // on this window's logic field.
            CGameMaster.Instance.MoudlePlay.SocialLogic.ClickSound(aVoice);
        }

        /// <summary>
        /// When scrolling is not locked, the view moves to the bottom, animated over 0.1 s when the
        /// content is taller than the panel and reset when it fits. When it is locked, the view
        /// stays put and the new-message button is shown unless the local player sent the message.
        /// </summary>
        private void SetScrollToEnd(ChannelChooseItem aCurr, bool bIsSelf = false)
        {
            if (aCurr != null && aCurr.m_uiScrollView != null)
            {
                // The scrollbars are updated before the height test below, so the bar value
                // matches the current content.
                aCurr.m_uiScrollView.UpdateScrollbars();
            }
            // This call is outside the null check above, so aCurr and its scroll view must not be
            // null here.
            aCurr.m_uiScrollView.UpdatePosition();

            if (!LockScroll)
            {
                if (aCurr != null && aCurr.m_uiTableChat != null && aCurr.m_uiScrollView != null && aCurr.m_uiScrollView.panel != null)
                {
                    if (NGUIMath.CalculateRelativeWidgetBounds(aCurr.m_uiTableChat.transform).size.y > aCurr.m_uiScrollView.panel.height)
                    {
                        // The bar value is animated from where it is to 1, the bottom, over 0.1 s,
                        // run once.
                        ActionProgressBarValueTo.Begin(
                             aCurr.m_uiScrollView.verticalScrollBar, 0.1f, aCurr.m_uiScrollView.verticalScrollBar.value, 1f,
                             0f, null, ActionEngine.Style.Once);
                    }
                    else
                    {
                        aCurr.m_uiScrollView.ResetPosition();
                    }
                }
                if (m_objNewChat)
                {
                    m_objNewChat.SetActive(false);
                }
                if (LockScroll)
                {
                    LockScroll = false;
                }
            }
            else
            {
                //非本人的自己说的话 出显示新消息按钮
                if (!bIsSelf)
                {
                    // Only a message from someone else raises the new-message button while
                    // scrolling is locked.
                    if (m_objNewChat)
                    {
                        m_objNewChat.SetActive(true);
                    }
                }
            }
        }

		#region 喇叭
		void InitHornChatNotice()
		{
            // Subscribes to horn changes and removal, then shows the current horn message if there
            // is one. Called from Init; ReleaseHornChatNotice undoes it.
            m_iLogic.m_iMoudlePlay.SocialLogic.EvtChangeHornChat += ChangeHornChatNotice;
            m_iLogic.m_iMoudlePlay.SocialLogic.EvtDestoryHornChat += RemoveHornChatNotice;
            ShowHornChatNotice();
		}
		
		void ReleaseHornChatNotice()
		{
            // Unsubscribes first, so no change event can recreate the panel while it is being
            // released.
            m_iLogic.m_iMoudlePlay.SocialLogic.EvtChangeHornChat -= ChangeHornChatNotice;
            m_iLogic.m_iMoudlePlay.SocialLogic.EvtDestoryHornChat -= RemoveHornChatNotice;
			RemoveHornChatNotice();
		}
		
		void ShowHornChatNotice()
		{
			var chatMsg = m_iLogic.m_iMoudlePlay.SocialLogic.GetHornChatInfo();
			// With no horn message an existing panel is left as it is; only EvtDestoryHornChat or
			// Release removes it.
			if (chatMsg == null)
			{
				return;
			}
			if(NoticePanel == null)
			{
                // Created only once; later changes reuse the same panel and only refresh its data.
                NoticePanel = ToolsForUI.CreateOnePanel<UiHornChatNoticeItemPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/HornChat_Model.prefab",
					m_iLogic, HornChatNoticeTS);
			}
			if(NoticePanel != null)
			{
				// The panel is put back at the origin of HornChatNoticeTS before its data is set.
				NoticePanel.transform.localPosition = Vector3.zero;
				// 300 is passed straight to SetData.
				NoticePanel.SetData(m_iLogic, chatMsg, 300, null);
			}
		}
		
		
		void ChangeHornChatNotice()
		{
			// Each change event simply shows the current horn message again.
			this.ShowHornChatNotice();
		}
		
		void RemoveHornChatNotice()
		{
			if(NoticePanel != null)
			{
				// The panel is released before removal, and its field cleared so the next
				// ShowHornChatNotice makes a new one.
				NoticePanel.Release();
				m_iLogic.RemovePanel(NoticePanel.gameObject);
				NoticePanel = null;
			}
		}

        private void EvtRefreshHornChatBtn(CPlayerSpriteBase _sprite)
        {
            // Level changes of the local player can unlock the horn button, so it is checked
            // again.
            RefreshHornChatBtn();
        }

		/// 是否需要屏蔽喇叭
		void RefreshHornChatBtn()
		{
            // Returns early without a logic, so a level event after Release does nothing.
            if (m_iLogic == null || m_iLogic.m_iMoudlePlay == null) { return; }
            int nLevel = m_iLogic.m_iMoudlePlay.RoleInfo.RoleLevel;
            if (m_objHornBtn != null)
            {
                // The horn button shows only from level 13 up and never on the battle server.
                m_objHornBtn.SetActive(nLevel >= 13 && !m_iLogic.m_iMoudlePlay.bInBattleServer);
            }
		}
		#endregion

        private void InitUnionPartyQuesetion()
        {
            // Subscribed from Init and removed in Release, unlike the social events that
            // ShowFinished manages.
            m_iLogic.EventUnionPartyQuesetionStart += OnPartyQuesetionStart;
            m_iLogic.EventUnionPartyQuesetionEnd += OnPartyQuesetionEnd;
        }

        private void ReleaseUnionPartyQuesetion()
        {
            m_iLogic.EventUnionPartyQuesetionStart -= OnPartyQuesetionStart;
            m_iLogic.EventUnionPartyQuesetionEnd -= OnPartyQuesetionEnd;
        }

        /// <summary>
        /// When the question ends the list is built again, which goes back to the entry without the
        /// party panel.
        /// </summary>
        private void OnPartyQuesetionEnd()
        {
            // Only the Family view changes layout when a guild question ends; other channels
            // ignore it.
            if (m_iLogic.CurrShowType == E_ChannelShowType.Family)
            {
                InitChatList();
            }
        }

        private void SetupPartyQuesetion()
        {
            // Passes the logic's current question to the panel; without the panel nothing is
            // shown.
            if (m_aUnionPartyQuesetionPanel != null)
            {
                m_aUnionPartyQuesetionPanel.Setup(m_iLogic.CurPartyQuestion);
            }
        }

        /// <summary>
        /// A question that starts while the party layout is already showing only fills in the
        /// panel; otherwise the whole list is built again so the party layout gets picked.
        /// </summary>
        private void OnPartyQuesetionStart(CUnionPartyBuildInfo.CUnionPartyQuestion aQuestion)
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.Family)
            {
                // GetCurrToggle must not be null here. The m_bParty flag of the current entry
                // tells whether the party layout is already up.
                if (GetCurrToggle().m_bParty)
                {
                    SetupPartyQuesetion();
                }
                else
                {
                    InitChatList();
                }
            }
        }

        private void InitGMPartyQuesetion()
        {
            // Subscribed from Init and removed in Release, matching the guild question events.
            m_iLogic.EventGMPartyQuesetionStart += OnGMPartyQuesetionStart;
            m_iLogic.EventGMPartyQuesetionEnd += OnGMPartyQuesetionEnd;
        }

        private void ReleaseGMPartyQuesetion()
        {
            m_iLogic.EventGMPartyQuesetionStart -= OnGMPartyQuesetionStart;
            m_iLogic.EventGMPartyQuesetionEnd -= OnGMPartyQuesetionEnd;
        }

        private void OnGMPartyQuesetionStart(CGMPartyQuestionInfo aQuestion)
        {
            if (m_iLogic.CurrShowType == E_ChannelShowType.World)
            {
                // Same pattern as the guild question: the panel is filled if the GM layout is
                // current, and the list is rebuilt otherwise.
                if (GetCurrToggle().m_bParty)
                {
                    SetupGMPartyQuesetion();
                }
                else
                {
                    InitChatList();
                }
            }
        }

        private void OnGMPartyQuesetionEnd()
        {
            // When the GM question ends, the World list is rebuilt, so InitChatList drops the GM
            // layout.
            if (m_iLogic.CurrShowType == E_ChannelShowType.World)
            {
                InitChatList();
            }
        }

        private void SetupGMPartyQuesetion()
        {
            // Passes the logic's current GM question to the panel, if the panel exists.
            if (m_aGMPartyQuesetionPanel != null)
            {
                m_aGMPartyQuesetionPanel.SetupGMParty(m_iLogic.CurGMPartyQuestion);
            }
        }



        private void OnClickAtBtn(GameObject go)
        {
            // @ is only offered in the World and guild channels; the others show a notice.
            if (m_iLogic.CurrShowType == E_ChannelShowType.World || m_iLogic.CurrShowType == E_ChannelShowType.Family)
            {
                // Requests the role list for mentions; OnGetAtRoles handles EventGetAtRoles from
                // ChatAtFriendLogic.
                m_iLogic.m_iMoudlePlay.SocialLogic.ReqAssignRoleList2726();
            }
            else
            {
                m_iLogic.m_iMoudlePlay.ShowNotice(90201109);
            }
        }

        private void OnClickAtTipBtn(GameObject go)
        {

        }

        private void OnUpdateAtInfos()
        {
            // The current channel's mentions are marked read before the points are counted, so the
            // channel on screen shows no unread mentions.
            m_iLogic.m_iMoudlePlay.SocialLogic.SetAllReadStatus(m_iLogic.CurrShowType);
            UpdateAtRedPoints();

        }

        private void OnNewAtInfos()
        {
            // New mentions get the same handling: the channel on screen is marked read, then the
            // points are recounted.
            m_iLogic.m_iMoudlePlay.SocialLogic.SetAllReadStatus(m_iLogic.CurrShowType);
            UpdateAtRedPoints();            
        }

        private void OnGetAtRoles()
        {
            List<CAtRoleInfo> aSelectRole = m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.GetSelectAtRoleInfos();
            // With no selected role nothing is inserted.
            if (aSelectRole.Count > 0)
            {
                if (m_uiInputBox)
                { 
                    // The formatted name of the selection is turned by AddOneAtAttach into the
                    // text to append, and the mention flag is set.
                    string curShowPanel = m_aInputData.AddOneAtAttach(m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.GetFormatSelectAtRoleName());
                    m_aInputData.SetBoolIsAt(true);

                    string strResult = m_uiInputBox.value + curShowPanel;

                    string FormatName = m_iLogic.m_iMoudlePlay.SocialLogic.ChatAtFriendLogic.GetFormatSelectAtRoleName();

                    // The length of the formatted name is taken off before comparing with
                    // characterLimit, so that text does not count towards the limit; a limit of 0
                    // or less always refuses and shows the notice.
                    if (m_uiInputBox.characterLimit > 0 && (strResult.Length - FormatName.Length) <= m_uiInputBox.characterLimit)
                    {
                        m_uiInputBox.value = strResult;
                    }
                    else
                    {
                        if (m_iLogic != null)
                        {
                            m_iLogic.m_iMoudlePlay.ShowNotice(90161018);
                        }
                    }
                }
            }
        }

        private void UpdateAtRedPoints()
        {
            // Both counts are read each time, so the World and guild points stay right whichever
            // channel is on screen.
            int nWorldAtCount = m_iLogic.m_iMoudlePlay.SocialLogic.GetAtCountByChannelType(E_ChannelShowType.World);
            int nUnionAtCount = m_iLogic.m_iMoudlePlay.SocialLogic.GetAtCountByChannelType(E_ChannelShowType.Family);

            CTools.SetActive(m_aWorldRedAtObj, nWorldAtCount > 0);
            CTools.SetActive(m_aUnionRedAtObj, nUnionAtCount > 0);

            // The tip count shows the World count only in World; every other channel shows the
            // guild count.
            int nCurrAtCount = (m_iLogic.CurrShowType == E_ChannelShowType.World) ? nWorldAtCount : nUnionAtCount;
            // Example: in World with 3 World mentions and 1 guild mention the label gets 3; in any
            // other channel it gets 1.
            if (m_aAtTipLabel != null)
            {
                m_aAtTipLabel.text = CTools.GetTextByStrID(90201098, nCurrAtCount);
            }
        }
    }
}
