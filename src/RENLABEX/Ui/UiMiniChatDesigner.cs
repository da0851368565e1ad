/*
 * Drives the small chat panel on the main window, keeping its chat lines, mount button, auto-fight
 * button, voice channel picker, @ reminder and dragon-team widgets in step with game events. Init
 * takes the UiMiniChatLogic from UiLogic and subscribes most game events; ShowFinished binds the
 * chat, settings and input handlers; Release removes both sets, so a subscription added in either
 * place must also be removed there. New chat lines arrive through OnChatFresh, are created under
 * the table, trimmed to Const_Max_Show_Count, and laid out by a zero-delay timer that scrolls to
 * the end when the content overflows. Voice recording follows press, drag and release on the
 * microphone button, on a channel picked from a popup list that closes shortly after the next
 * touch.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using System;
using System.Collections.Generic;

/// <summary>
/// 迷你聊天窗口设计器
/// </summary>
namespace RENLABEX.Ui
{
    /// ************
    /// 注意！【感叹号：！】
    /// 面板编辑请按照标记符【BomberUiPanelEditor】以及【BomberUiMethodEditor】进行编辑···！
    /// 更换面板的View请修改Addpanel···！
    /// 更换面板的Logic请修改NGUILoader···！
    /// 不允许保留原型注册代码和ui注册代码···！
    /// 不允许将Mono访问方法设置成为public方法···！
    /// ************
    [BomberUiPanelEditor]
    public class UiMiniChatDesigner : NGUIDesignerBase
    {
        #region ------属性默认设置--以下内容设置编辑器用

        /// <summary>
        /// Clicking it opens the settings window; the handler is bound in ShowFinished, and only
        /// when m_iLogic is set.
        /// </summary>
        [SerializeField, Tooltip("设置按钮")]
        private UIButton m_uiBtnSetting;

        /// <summary>
        /// Clicking it calls OpenChatWindow with no channel; bound in ShowFinished together with
        /// the other chat buttons.
        /// </summary>
        [SerializeField(), Tooltip("打开大聊天窗口按钮")]
        GameObject m_objOpenBigChat;

        /// <summary>
        /// 回车发送消息
        /// </summary>
        [SerializeField, Tooltip("发送消息")]
        private UIButton m_uiBtnSendMessage;

        /// <summary>
        /// 内容以Table的方式
        /// </summary>
        [SerializeField, Tooltip("盛放聊天内容的Table")]
        private UITable m_uiTableContent;

        /// <summary>
        /// Shown only while the input root is hidden, because OnSetChatWindow always sets the two
        /// to opposite states; WillReposition moves its vertical scroll bar to the end after new
        /// lines arrive.
        /// </summary>
        [SerializeField, Tooltip("盛放聊天内容的ScrollView")]
        private UIScrollView m_uiScrollView;

        /// <summary>
        /// 输入的区域，USE:setActive
        /// </summary>
        [SerializeField(), Tooltip("发送窗口根节点")]
        private Transform m_trsChatWindowRoot;

        /// <summary>
        /// Its length is limited to 50 in Init; onChange stops the send cooldown timer and onSubmit
        /// sends just like the send button. Both handlers are added in ShowFinished and removed in
        /// Release.
        /// </summary>
        [SerializeField, Tooltip("输入窗口")]
        private UIInput m_uiInputChat;

        /// <summary>
        /// 快捷聊天按钮
        /// </summary>
        [SerializeField, Tooltip("聊天按钮")]
        private UIButton m_uiChatButton;

        /// <summary>
        /// 语音聊天按钮
        /// </summary>
        [SerializeField, Tooltip("话筒按钮")]
        private UIButton m_uiAudioButton;

        /// <summary>
        /// Parent of the auto-state effect: SetSkillBuffEffectThis shows or hides it, and the
        /// ShowAutoFightHintEffect load callback places the pooled effect under it and activates
        /// it.
        /// </summary>
        [SerializeField, Tooltip("自动状态的特效")]
        private GameObject m_objAutoFightEffectsSwitch;

        /// <summary>
        /// SetupAutoState activates it for every auto state it handles and deactivates it again for
        /// AutoStateType.None; a click goes to AutoFightButton, which toggles the auto state.
        /// </summary>
        [SerializeField, Tooltip("自动状态的按钮")]
        private GameObject m_objAutoFightButton;

        /// <summary>
        /// Given a different icon by SetupAutoState for AutoBattle and for AutoUpExp.
        /// </summary>
        [SerializeField, Tooltip("自动状态ICON")]
        private UISprite m_spriteAuto;

        #region ------Designer生成代码-----

        /// <summary>
        /// Its click goes to MountButton, which opens the multi-mount logic in Init_MultiMount
        /// state and otherwise asks to mount.
        /// </summary>
        [SerializeField]
        [Header("坐骑点击按钮")]
        private GameObject theMountButton;

        /// <summary>
        /// Active only when SetTheJoyPng receives Init_haveMount_no, meaning the mount system is
        /// open but the player is not riding.
        /// </summary>
        [SerializeField]
        [Header("坐骑按键显示图-坐骑开启-未上")]
        private GameObject theSmallSprite_haveMount;//  theSmallSprite_haveMount

        /// <summary>
        /// Active only when SetTheJoyPng receives Init_NoMount, which InitJoyPng chooses when the
        /// mount system is not open.
        /// </summary>
        [SerializeField]
        [Header("坐骑按键显示图-坐骑未开")]
        private GameObject theSmallSprite_NoMount;//  theSmallSprite_NoMount

        /// <summary>
        /// Active only when SetTheJoyPng receives Init_haveMount_on, chosen when riding anything
        /// that is not a multi mount driven by the local role.
        /// </summary>
        [SerializeField]
        [Header("坐骑按键显示图-坐骑开启-上了")]
        private GameObject theSmallSprite_OnDrag; //  theSmallSprite_OnDrag

        /// <summary>
        /// Active only when SetTheJoyPng receives Init_MultiMount, chosen when the local role
        /// drives a multi mount.
        /// </summary>
        [SerializeField]
        [Header("坐骑按键显示图-坐骑多人坐骑-操作")]
        private GameObject theSmallSprite_OnMulti; //  theSmallSprite_OnMulti

        #endregion

        #region ------新增，动态生成功能-----

        /// <summary>
        /// Laid out again after RefreshMainFuncBtn; BattleServerHideUi sets its active state on
        /// every scene entry.
        /// </summary>
        [SerializeField, Tooltip("功能按钮的Table挂点")]
        private UITable m_MainWndFuncTable;

        /// <summary>
        /// RefreshMainFuncBtn gives each entry this panel's UiLogic, re-runs its Init and then
        /// SetData; Release releases each one. Null entries are skipped in both places.
        /// </summary>
        [SerializeField, Tooltip("功能按钮的挂点")]
        private List<UiMainWndFuncButtonPanle> m_MainWndFuncButton = new List<UiMainWndFuncButtonPanle>();

        #endregion

        #region 自动打坐特效
        /// <summary>
        /// Passed by reference to LoadUiEffect when the auto state is on; no other code in this
        /// class reads or writes it.
        /// </summary>
        private bool AutoFightEffectsSwitchKey = false;

        #endregion
        #endregion

        #region 多队多公会
        /// <summary>
        /// Opens the voice channel popup; hidden while the popup is open and shown again when a
        /// channel is chosen or the popup closes after a touch. ShowFinished keeps it hidden when
        /// BIsSingleVieLanguage is set.
        /// </summary>
        public UIButton m_uiPopBtn;

        /// <summary>
        /// Root of the voice channel popup; opened by OnClickPopChannelListBtn and closed by
        /// OChangeCurrMicChannel or by the delayed callback that Update starts.
        /// </summary>
        public GameObject m_uiPopObj;

        /// <summary>
        /// One popup slot. Its m_eChannel is rewritten every time the popup opens, so it holds the
        /// channel the slot offers at that moment rather than a fixed one.
        /// </summary>
        [Serializable]
        public class PopMicBtn
        {
            public PopMicChannel m_eChannel;
            public UIButton m_uiBtn;
            /// <summary>
            /// Takes the slot's channel icon, drawn at alpha 1 when that channel is usable and 0.3
            /// when it is not.
            /// </summary>
            public RenlabexUISprite m_uiBtnSprite;
        }

        /// <summary>
        /// OnClickPopChannelListBtn fills slots 0 to 2 with the three channels other than the
        /// current one; any further elements keep their old channel. ShowFinished and
        /// OChangeCurrMicChannel index every element and its m_uiBtn without null checks, so none
        /// may be left empty.
        /// </summary>
        public PopMicBtn[] m_uiPopBtnArr;
        #endregion

        #region ------属性默认设置--以上内容设置编辑器用


        /// <summary>
        /// All setup happens in Init and ShowFinished instead of here.
        /// </summary>
        public UiMiniChatDesigner()
        {
        }

        /// <summary>
        /// The voice channels that can be picked for the microphone; World is the first member, so
        /// m_eCurrMicChannel starts as World.
        /// </summary>
        public enum PopMicChannel
        {
            World,
            Team,
            Union,
            Battle
        }

        /// <summary>
        /// Tracks the loaded auto-fight hint effect: strPath is used to release the resource, and
        /// trsRoot stays null until the load callback attaches the pooled instance.
        /// </summary>
        private class ResourceInfo
        {
            public string strPath;
            public Transform trsRoot;
        }

        /// <summary>
        /// SetAudioButtonSprite sets it to the icon of the current voice channel.
        /// </summary>
        [SerializeField, Tooltip("话筒图片")]
        private UISprite m_uiAudioSprite;

        /// <summary>
        /// 好友按钮
        /// </summary>
        [SerializeField, Tooltip("好友按钮")]
        private Transform m_traFriendBtn;

        /// <summary>
        /// Parent for the new-function animation prefab; when it is null StartNewFunctionAnimator
        /// does nothing.
        /// </summary>
        [SerializeField, Tooltip("成为好友特效挂点")]
        private Transform m_traFriendEffectGua;

        /// <summary>
        /// Compared against the length of the drag summed since the press. Example: drags of (40,0)
        /// and then (40,30) sum to (80,30), whose length is about 85.4, which is over 70, so the
        /// recording is cancelled.
        /// </summary>
        [SerializeField, Header("拖动取消录音的范围")]
        float m_fCancleDistance = 70f;

        /// <summary>
        /// 管理聊天文本消息用
        /// </summary>
        private List<ChatItem> m_ltChatItem = new List<ChatItem>();

        /// <summary>
        /// repositon计时器
        /// </summary>
        private TimeCallBack.Timer m_aRepositionTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Reset to zero on each press of the microphone button and grown by each drag delta until
        /// the release.
        /// </summary>
        private Vector2 m_vDragDelta = Vector2.zero;

        /// <summary>
        /// Assigned in Init from UiLogic; many handlers use it without a null check and rely on
        /// Init having run first.
        /// </summary>
        UiMiniChatLogic m_iLogic = null;

        /// <summary>
        /// Hidden by InitDragonUI on each scene entry, and by RefreshCountDown when the countdown
        /// runs out or the logic is gone.
        /// </summary>
        [SerializeField, Header("寻龙团开启倒计时Obj")]
        private GameObject m_DragonCountDownObj;

        /// <summary>
        /// RefreshCountDown writes the remaining DragonLogic.CountDown into it, formatted by
        /// Get00_00_00TimeFormat after multiplying by 1000.
        /// </summary>
        [SerializeField, Header("寻龙团开启倒计时Label")]
        private UILabel m_CountDownLabel;

        /// <summary>
        /// Visible when BDragonTeamRedPoint returns true or IsFirstDragonTeamOpen is set; updated
        /// by RefreshRedPointPrompt.
        /// </summary>
        [SerializeField, Header("寻龙团红点提示")]
        private GameObject m_DragonPrompt;

        /// <summary>
        /// Hidden on the battle server by InitDragonUI; its click forwards to
        /// DragonLogic.ClickDragon.
        /// </summary>
        [SerializeField, Header("寻龙团按钮")]
        private GameObject m_DragonBtn;
        /// <summary>
        /// Shown in Init and hidden as soon as a chat line is added; no code in this class shows it
        /// again after Init.
        /// </summary>
        [SerializeField, Header("聊天显示为空Label挂点")]
        private GameObject m_ContentIsNullLabel;

        /// <summary>
        /// Shown only by OnUpdateAtInfos, and only when an unread @ message from another role names
        /// the local role.
        /// </summary>
        [SerializeField, Header("@提示按钮")]
        private GameObject m_aAtTipBtn;

        /// <summary>
        /// When adding a line brings the list above 4, OnChatFresh removes the oldest line.
        /// Example: four lines plus a new one makes 5, and the first is removed to get back to 4.
        /// </summary>
        const int Const_Max_Show_Count = 4;

        /// <summary>
        /// Set from the moment an effect load starts until ReleaseAutoFightEffect clears it;
        /// ShowAutoFightHintEffect returns early while it is set, so only one load is in progress
        /// at a time.
        /// </summary>
        private ResourceInfo m_aEffect = null;

        /// <summary>
        /// The last state given to SetTheJoyPng; MountButton reads it to choose between the
        /// multi-mount logic and mounting. Release resets it to None.
        /// </summary>
        TheState m_curTheState = TheState.None;
        enum TheState
        {
            None,
            Init_haveMount_on,
            Init_NoMount,
            Init_haveMount_no,
            Init_MultiMount
        }

        /// <summary>
        /// Set when a press refuses to record or a drag cancels the recording; the next release
        /// clears it and returns without sending, and while it is set further drags do nothing.
        /// </summary>
        private bool m_bQuickVoiceTip = false;

        /// <summary>
        /// Sender and receiver of the newest one-to-one line, both 0 until one arrives; read by
        /// OnClickMiniChat and reset to 0 in Release.
        /// </summary>
        private int privateSendRoleId = 0;
        private int privateToRoleId = 0;

        #region ------函数生成区域--以下内容设置编辑器用

        // 仅供反射加载使用
        public override void Init()
        {
            // Runs the base setup first, then binds buttons and game events; every event
            // subscribed here is removed again in Release.
            base.Init();

            // Shown before any line arrives, so an empty panel is visible as empty.
            CTools.SetActive(m_ContentIsNullLabel, true);

            // The as cast yields null when UiLogic is not a UiMiniChatLogic, and the subscriptions
            // below dereference m_iLogic directly.
            m_iLogic = UiLogic as UiMiniChatLogic;

            // Both branches set the panel's visibility explicitly from BeIosReviewSvr, so
            // visibility never depends on an earlier call.
            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                CommonDesigner.SetObjectVisable(gameObject, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(gameObject, true);
            }

            if (null != m_uiChatButton)
            {
                m_uiChatButton.onClick.Add(new EventDelegate(OnClickQuickChat));
            }

            if (null != m_uiAudioButton)
            {
                // Hidden when BIsSingleVieLanguage is set, but the handlers are still attached.
                // The handlers are assigned with = on the UIEventListener, which replaces any
                // earlier press or drag handler on that object.
                CTools.SetActive(m_uiAudioButton.gameObject, !CGameMaster.Instance.BIsSingleVieLanguage);
                UIEventListener.Get(m_uiAudioButton.gameObject).onPress = OnPressQuickVoice;
                UIEventListener.Get(m_uiAudioButton.gameObject).onDrag = OnDragQuickVoice;
            }

            // SetHideSceneTween and StartNewFunctionAnimator are both removed in Release.
            m_iLogic.EventHide += SetHideSceneTween;
            m_iLogic.EventNewFunctionAnimator += StartNewFunctionAnimator;

            if (theMountButton != null)
                UIEventListener.Get(theMountButton).onClick = MountButton;

            if (m_objAutoFightButton != null)
            {
                UIEventListener.Get(m_objAutoFightButton).onClick = AutoFightButton;
            }

            if (null != m_aAtTipBtn)
            {
                ToolsForUI.AddClickEvent(m_aAtTipBtn, OnClickAtTipsBtn);
            }


            // EventSkillEffect is assigned, not added, so it replaces any other handler; Release
            // sets it back to null instead of removing it.
            m_iLogic.MoudlePlay.AutoState.EventUpdate += SetupAutoState;
            m_iLogic.MoudlePlay.UIMainSkill.EventSkillEffect = ShowAutoFightHintEffect;

            m_iLogic.MoudlePlay.LogicUi.ChangeTheMountState += SetTheHaveMountState;

            m_iLogic.MoudlePlay.LogicMount.EventPutOnMountSuccess += OnMountPutOnStateChange;
            m_iLogic.MoudlePlay.LogicMount.EventSelfPutOnMountSuccess += OnSelfPutOnMountSuccess;

            m_iLogic.MoudlePlay.LogicUi.EventUpdateMainFunction += RefreshMainFuncBtn;


            ///离开玩法时情况数据
            m_iLogic.MoudlePlay.LogicLadder.EventLeaveLadder += OnLeaveLadder;
            ///删除聊天信息是刷新@提示
            m_iLogic.MoudlePlay.SocialLogic.EventDeleteOldChat += OnDeleteOldChat;
            ///刷新@提示信息
            m_iLogic.MoudlePlay.SocialLogic.EventUpdateAtInfos += OnUpdateAtInfos;
            ///新增@提示
            m_iLogic.MoudlePlay.SocialLogic.EventNewAtInfos += OnNewAtInfos;

            // Limits the chat input to 50 through ToolsForUI.
            ToolsForUI.RegistWordNumberLimitCallBack(m_uiInputChat, 50);

            // These two calls set the mount icon and the @ button from the current data, so the
            // panel is correct before any change event fires.
            InitJoyPng();

            OnUpdateAtInfos();
        }


        /// <summary>
        /// 显示自动状态的特效
        /// </summary>
        /// <param name="EffectID">特效ID.</param>
        void ShowAutoFightHintEffect(int EffectID)
        {
            // Returns at once while an effect is loading or loaded, so repeated skill-effect
            // events do not stack effects.
            if (m_aEffect != null)
            {
                return;
            }
            RENLABEX.Data.SourceData aSourceData = null;
            // An id missing from the SourceData table, or a null entry, does nothing and leaves
            // m_aEffect null.
            if (LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(EffectID, out aSourceData) && aSourceData != null)
            {
                ResourceManager.DelegateResourceLoaded loadCallBack = delegate(string strResourcePath, UnityEngine.Object objResource)
                {
                    // The load callback checks m_aEffect again because a click may have released
                    // it while the load was in flight; a late load is then not attached and its
                    // resource is released.
                    if (m_aEffect != null && null != m_objAutoFightEffectsSwitch)
                    {
                        // The pooled instance is reparented and its local position and scale are
                        // reset, so it sits at the container origin at unit scale whatever state
                        // the pool left it in.
                        m_aEffect.trsRoot = ResourceManager.Instance.GetPooled
                            (strResourcePath, ResourceManager.E_ResourceTag.UILocal, Vector3.zero, Quaternion.identity, m_objAutoFightEffectsSwitch.transform);
                        m_aEffect.trsRoot.parent = m_objAutoFightEffectsSwitch.transform;
                        m_aEffect.trsRoot.localPosition = new Vector3(0, 0, 0);
                        m_aEffect.trsRoot.localScale = Vector3.one;
                        // The container is activated only after the effect is attached.
                        m_objAutoFightEffectsSwitch.SetActive(true);
                    }
                    else
                    {
                        ResourceManager.Instance.ReleaseResource(strResourcePath);
                    }
                };

                // m_aEffect is set before LoadResource is called, so a callback that runs during
                // the call still finds it set and attaches the effect instead of releasing it.
                m_aEffect = new ResourceInfo();
                m_aEffect.strPath = aSourceData.SourcePath;
                ResourceManager.Instance.LoadResource(aSourceData.SourcePath, ResourceManager.E_ResourcePersistType.Scene, loadCallBack, null, false);
            }
        }


        private void SetupAutoState(params object[] pars)
        {
            // Activated first for every update; only the None case deactivates it again, and a
            // type not in the switch leaves it active with its icon unchanged.
            if (m_objAutoFightButton != null)
            {
                m_objAutoFightButton.SetActive(true);
            }

            AutoStateModel model = m_iLogic.MoudlePlay.AutoState;

            switch (model.CurType)
            {
                // For both auto types the icon is set and the effect follows model.State.
                case AutoStateModel.AutoStateType.AutoBattle:
                    SetIcon(m_spriteAuto, 91203655);
                    SetSkillBuffEffectThis(model.State);
                    break;
                case AutoStateModel.AutoStateType.AutoUpExp:
                    SetIcon(m_spriteAuto, 91203656);

                    SetSkillBuffEffectThis(model.State);
                    break;
                case AutoStateModel.AutoStateType.None:
                    if (m_objAutoFightButton != null)
                    {
                        m_objAutoFightButton.SetActive(false);
                    }
                    break;
            }
        }

        void SetSkillBuffEffectThis(bool key)
        {
            // With key true the container follows AutoState.State, read again from the model, and
            // the effect is loaded only while that is true; with key false the container is simply
            // hidden. Both branches need the container and m_iLogic to be set.
            if (key)
            {
                if (m_objAutoFightEffectsSwitch != null && m_iLogic != null)
                {
                    if (m_iLogic.MoudlePlay.AutoState.State)
                    {
                        LoadUiEffect(91101165, m_objAutoFightEffectsSwitch.transform, ref this.AutoFightEffectsSwitchKey);
                    }

                    m_objAutoFightEffectsSwitch.SetActive(m_iLogic.MoudlePlay.AutoState.State);
                }
            }
            else
            {
                if (m_objAutoFightEffectsSwitch != null && m_iLogic != null)
                {
                    m_objAutoFightEffectsSwitch.SetActive(false);
                }
            }
        }

        private void ReleaseAutoFightEffect()
        {
            // When trsRoot is still null the load has not attached an instance yet, so only the
            // reference is dropped here and freeing the resource is left to the load callback.
            if (m_aEffect != null)
            {
                if (m_aEffect.trsRoot != null)
                {
                    ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UILocal, m_aEffect.trsRoot);
                    ResourceManager.Instance.ReleaseResource(m_aEffect.strPath);
                }

                m_aEffect = null;
            }
        }

        /// <summary>
        /// 自动状态的按钮
        /// </summary>
        public void AutoFightButton(GameObject o)
        {
            // The hint effect is released on every click, even when the toggle below is refused.
            ReleaseAutoFightEffect();

            if (null != m_iLogic)
            {
                // While escorting with gold the auto state is not toggled; notice 90097397 is
                // shown instead.
                if (m_iLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() && m_iLogic.MoudlePlay.LogicUnion.UnionEscort.SelfEscortPlayerState == EscortPlayerState.eStateRoleWithGold)
                {
                    // 运送银票中
                    m_iLogic.MoudlePlay.ShowNotice(90097397);
                    return;
                }
                
                // Order: the auto state is toggled, EventCanShowFight is raised with canShowFight
                // if it has a handler, and then the state is synced.
                m_iLogic.MoudlePlay.SwapAutoStatu();
                if (m_iLogic.MoudlePlay.UiMainNoticeLogic.EventCanShowFight != null)
                {
                    m_iLogic.MoudlePlay.UiMainNoticeLogic.EventCanShowFight(m_iLogic.MoudlePlay.UiMainNoticeLogic.canShowFight);
                }

                m_iLogic.MoudlePlay.SyncAutoFightState();
            }
        }

        private void MountButton(GameObject go)
        {
            ///开启了坐骑系统走下面的逻辑
            if (CGameMaster.Instance.MoudlePlay.LogicMount.bIsOpenMount() && m_iLogic != null && m_iLogic.MoudlePlay != null)
            {
                // In multi-mount state the multi-mount logic opens without the world check below.
                if (m_curTheState == TheState.Init_MultiMount)
                {
                    m_iLogic.OpenMultiMountLogic();
                }
                else
                {
                    // Only a world template with mountbase_allow equal to 0 blocks mounting, with
                    // notice 90161356; a missing template lets the request through.
                    if (m_iLogic.MoudlePlay.World.DatWorldTemplate != null && m_iLogic.MoudlePlay.World.DatWorldTemplate.mountbase_allow == 0)
                    {
                        m_iLogic.MoudlePlay.ShowNotice(90161356);
                        return;
                    }

                    m_iLogic.MoudlePlay.LogicMount.ApplyEnterHourse(true);
                }
            }
        }

        void OnClickAtTipsBtn(GameObject go)
        {
            m_iLogic.MoudlePlay.SocialLogic.OpenQuickAtFriendWindow();
        }

        void SetTheJoyPng(TheState _thestate)
        {
            // Stores the state, then activates only the sprite that matches it; for None all four
            // sprites are hidden.
            m_curTheState = _thestate;

            CTools.SetActive(theSmallSprite_haveMount, _thestate == TheState.Init_haveMount_no);
            CTools.SetActive(theSmallSprite_NoMount, _thestate == TheState.Init_NoMount);
            CTools.SetActive(theSmallSprite_OnDrag, _thestate == TheState.Init_haveMount_on);
            CTools.SetActive(theSmallSprite_OnMulti, _thestate == TheState.Init_MultiMount);
        }

        /// <summary>
        /// 数据改变自动刷新的接口
        /// </summary>
        private void SetTheHaveMountState()
        {
            InitJoyPng();
        }

        void InitJoyPng()
        {
            // Decision order: mount system closed gives Init_NoMount; open but not riding gives
            // Init_haveMount_no; riding gives Init_MultiMount only when the vehicle is a
            // CMountSprite that is a multi mount driven by the local role, otherwise
            // Init_haveMount_on. Example: a passenger on someone else's multi mount has a
            // different DirverId, so the state is Init_haveMount_on.
            if (CGameMaster.Instance.MoudlePlay.LogicMount.bIsOpenMount())
            {
                if (m_iLogic.MoudlePlay.LogicMount.aMountInfo.bIsInMount)
                {
                    bool isMultiMount = false;
                    CPlayerController player = m_iLogic.MoudlePlay.World.SelfController;
                    if (player != null && player.VehicleActor != null && player.VehicleActor is CMountSprite)
                    {
                        CMountSprite mount = player.VehicleActor as CMountSprite;
                        isMultiMount = mount.IsMultiMount && mount.DirverId == m_iLogic.MoudlePlay.RoleInfo.RoleId;
                    }
                    SetTheJoyPng(isMultiMount ? TheState.Init_MultiMount : TheState.Init_haveMount_on);
                }
                else
                {
                    SetTheJoyPng(TheState.Init_haveMount_no);
                }
            }
            else
            {
                SetTheJoyPng(TheState.Init_NoMount);
            }
        }



        // 销毁操作
        public override void Release()
        {
            // Stops the pending popup-hide callback and every timer owned by this, which covers
            // the repeating send cooldown and the dragon countdown.
            TimeCallBack.StopAllSelf(delayHidePopList);
            TimeCallBack.StopAllSelf(this);

            // Also drops the cooldown handle, so a later SetCharCoolDown starts clean.
            StopCoolTimeCallBack();

            RemoveNewFunctionAnimatorPanel();

            // Removes both the handlers added in Init and those added in ShowFinished.
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.LogicMount.EventPutOnMountSuccess -= OnMountPutOnStateChange;
                m_iLogic.MoudlePlay.LogicMount.EventSelfPutOnMountSuccess -= OnSelfPutOnMountSuccess;

                m_iLogic.MoudlePlay.AutoState.EventUpdate -= SetupAutoState;

                m_iLogic.MoudlePlay.LogicUi.ChangeTheMountState -= SetTheHaveMountState;

                m_iLogic.EventMiniChatFresh -= OnChatFresh;
                m_iLogic.EventSetChatWindow -= OnSetChatWindow;

                m_iLogic.MoudlePlay.Master.LogicSetting.EventSettingSave -= SetCharCoolDown;
                m_iLogic.MoudlePlay.Master.LogicSetting.EventSettingSave -= SetAudioButtonSprite;

                m_iLogic.EventHide -= SetHideSceneTween;
                m_iLogic.EventNewFunctionAnimator -= StartNewFunctionAnimator;
                m_iLogic.MoudlePlay.LogicUi.EventUpdateMainFunction -= RefreshMainFuncBtn;

                m_iLogic.MoudlePlay.LogicLadder.EventLeaveLadder -= OnLeaveLadder;
                m_iLogic.MoudlePlay.SocialLogic.EventDeleteOldChat -= OnDeleteOldChat;
                m_iLogic.MoudlePlay.SocialLogic.EventUpdateAtInfos -= OnUpdateAtInfos;
                m_iLogic.MoudlePlay.SocialLogic.EventNewAtInfos -= OnNewAtInfos;
                m_iLogic.MoudlePlay.UIMainSkill.EventSkillEffect = null;

                EventDelegate.Remove(m_uiInputChat.onChange, OnInputChange);
                EventDelegate.Remove(m_uiInputChat.onSubmit, OnSubmit);

                if (null != m_uiTableContent)
                {
                    // Chat lines are cleared through ToolsForUI only when the table exists.
                    ToolsForUI.ClearPanelList(ref m_ltChatItem, m_iLogic);
                }
            }

            #region 寻龙团相关数据销毁

            m_iLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt -= RefreshRedPointPrompt;

            #endregion

            // Each function button releases its own state; null entries are skipped.
            for (int i = 0; i < m_MainWndFuncButton.Count; i++)
            {
                if (m_MainWndFuncButton[i] != null)
                {
                    m_MainWndFuncButton[i].Release();
                }
            }

            ReleaseAutoFightEffect();

            // Resetting these lets a later Init start with no mount state and no one-to-one ids.
            m_curTheState = TheState.None;

            privateSendRoleId = 0;
            privateToRoleId = 0;

            base.Release();
        }

        private void RefreshMainFuncBtn()
        {
            // For each button the order is UiLogic, then Init, then SetData; this runs from
            // ShowFinished and on every EventUpdateMainFunction, so Init runs again on each
            // refresh.
            for (int i = 0; i < m_MainWndFuncButton.Count; i++)
            {
                if (m_MainWndFuncButton[i] != null)
                {
                    m_MainWndFuncButton[i].UiLogic = UiLogic;
                    m_MainWndFuncButton[i].Init();
                    m_MainWndFuncButton[i].SetData(m_iLogic.MoudlePlay);
                }
            }

            // Laid out after all buttons have their data, since their sizes can change.
            if (m_MainWndFuncTable != null)
            {
                m_MainWndFuncTable.Reposition();
            }
        }
        #region 语音聊天
        private static int[] micIconTxtidArr = new int[] { 91203232, 91203235, 91203233 };
        #endregion

        /// <summary>
        /// Both mount events rebuild the mount icon from the current state, whatever bIsSuccess
        /// says.
        /// </summary>
        private void OnMountPutOnStateChange(bool bIsSuccess)
        {
            InitJoyPng();
        }

        private void OnSelfPutOnMountSuccess()
        {
            InitJoyPng();
        }

        private void OnLeaveLadder(global::ELadderType ladderType)
        {
            // Only these two ladder types remove the battle-channel lines when left.
            if (ladderType == global::ELadderType.ELadderType_DemonInvade ||
                ladderType == global::ELadderType.ELadderType_InvadeDarkNest)
            {
                ClearBattleChatItem();
            }
        }

        private void OnUpdateAtInfos()
        {
            // Hidden first, so every early exit below (null AtList, no world or self, empty list)
            // leaves it hidden.
            CTools.SetActive(m_aAtTipBtn, false);
            if (m_iLogic.MoudlePlay.SocialLogic.AtList != null)
            {
                int nCnt = m_iLogic.MoudlePlay.SocialLogic.AtList.Count;
                if (m_iLogic.MoudlePlay.World != null && m_iLogic.MoudlePlay.World.Self != null)
                {
                    int nMyRoleId = m_iLogic.MoudlePlay.World.Self.SpriteId;
                    bool bShow = false;
                    // Shown at the first entry from another role that is unread and whose
                    // ltAssignIds holds the local SpriteId. Example: for [own message, read
                    // message naming me, unread message from role 7 naming me], the third sets
                    // bShow.
                    if (nCnt > 0)
                    {
                        for (int index = 0; index < m_iLogic.MoudlePlay.SocialLogic.AtList.Count; ++index)
                        {
                            RENLABEX.Game.CLogicSocial.CChatMsgInfo aInfo = m_iLogic.MoudlePlay.SocialLogic.AtList[index];
                            if (aInfo.m_nRoleId != nMyRoleId && !aInfo.BRead)
                            {
                                if (aInfo.ltAssignIds.Contains(nMyRoleId))
                                {
                                    bShow = true;
                                    break;
                                }
                            }
                        }

                        CTools.SetActive(m_aAtTipBtn, bShow);
                    }
                }
            }
        }

        private void OnNewAtInfos()
        {
            // Both handlers re-check the whole @ list instead of using their arguments.
            OnUpdateAtInfos();
        }

        private void OnDeleteOldChat(E_ChannelShowType eType, CLogicSocial.CChatMsgInfo aInfo)
        {
            OnUpdateAtInfos();
        }

        private void OnClickQuickChat()
        {
            // Opens the input through MoudlePlay.UIMiniChat instead of m_iLogic, with no
            // arguments.
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.UIMiniChat.SetChatWindow();
            }
        }

        private void OnDragQuickVoice(GameObject go, Vector2 delta)
        {
            // Cancels at most once per press: after the first cancel the flag stops further
            // cancels and notices, and the release then skips sending.
            m_vDragDelta += delta;
            if (!m_bQuickVoiceTip && m_vDragDelta.magnitude > m_fCancleDistance)
            {
                m_iLogic.MoudlePlay.SocialLogic.CancelRecord();
                m_bQuickVoiceTip = true;
                m_iLogic.MoudlePlay.ShowNotice(90161014);
            }
        }

        PopMicChannel m_eCurrMicChannel;
        private void OnPressQuickVoice(GameObject go, bool state)
        {
            // A press resets the drag sum and starts recording on the current channel when the
            // role may use it; otherwise it shows a notice and sets m_bQuickVoiceTip so the
            // release does nothing. World always records.
            if (state)
            {
                m_vDragDelta = Vector2.zero;
                if (m_eCurrMicChannel == PopMicChannel.Team)
                {
                    if (m_iLogic.MoudlePlay.TeamLogic.InTeam())
                    {
                        m_iLogic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.Team, 0);
                    }
                    else
                    {
                        m_bQuickVoiceTip = true;
                        m_iLogic.MoudlePlay.ShowNotice(90097589);
                    }
                }
                else if (m_eCurrMicChannel == PopMicChannel.Union)
                {
                    if (m_iLogic.MoudlePlay.LogicUnion.InUnion())
                    {
                        m_iLogic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.Guild, 0);
                    }
                    else
                    {
                        m_bQuickVoiceTip = true;
                        m_iLogic.MoudlePlay.ShowNotice(90097590);
                    }
                }
                else if (m_eCurrMicChannel == PopMicChannel.World)
                {
                    m_iLogic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.World, 0);
                }
                else if (m_eCurrMicChannel == PopMicChannel.Battle)
                {
                    if (m_iLogic.MoudlePlay.SocialLogic.IsInBattleChannelOpenWorld)
                    {
                        m_iLogic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.Battle, 0);
                    }
                    else
                    {
                        m_bQuickVoiceTip = true;
                        m_iLogic.MoudlePlay.ShowNotice(90162058);
                    }
                }
            }
            else
            {
                // A flagged release only clears the flag, so nothing is sent. Example: on Team
                // channel while not in a team, the press shows 90097589 and sets the flag, and
                // this release returns without calling CancelRecord.
                if (m_bQuickVoiceTip)
                {
                    m_bQuickVoiceTip = false;
                    return;
                }

                // Membership is checked again on release, because the role may have left the team,
                // union or battle channel while holding; the recording is then cancelled instead
                // of sent.
                if (m_eCurrMicChannel == PopMicChannel.Team)
                {
                    if (!m_iLogic.MoudlePlay.TeamLogic.InTeam())
                    {
                        m_iLogic.MoudlePlay.SocialLogic.CancelRecord();
                        return;
                    }
                }
                else if (m_eCurrMicChannel == PopMicChannel.Union)
                {
                    if (!m_iLogic.MoudlePlay.LogicUnion.InUnion())
                    {
                        m_iLogic.MoudlePlay.SocialLogic.CancelRecord();
                        return;
                    }
                }
                else if (m_eCurrMicChannel == PopMicChannel.Battle)
                {
                    if (!m_iLogic.MoudlePlay.SocialLogic.IsInBattleChannelOpenWorld)
                    {
                        m_iLogic.MoudlePlay.SocialLogic.CancelRecord();
                        return;
                    }
                }

                m_iLogic.MoudlePlay.SocialLogic.SendRecord();
            }
        }

        void StartNewFunctionAnimator(E_NewNoticeType newType)
        {
            // Loads the prefab under the effect parent for every notice type, but only FriendBtn
            // gets Init and starts the animation, with the friend button's world position and
            // RemoveNewFunctionAnimatorPanel as the callback.
            if (null != m_traFriendEffectGua)
            {
                const string UiPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/mainwindow_xingongnengkaiqi.prefab";
                GameObject objUIEffect = m_iLogic.AddPanelWithPathAndLoacalData(UiPanel, m_traFriendEffectGua);
                if (null == objUIEffect)
                {
                    return;
                }
                m_uiNewFunctionAnimatorPanel = objUIEffect.GetComponent<UiNewFunctionAnimatorPanel>();
                if (m_uiNewFunctionAnimatorPanel != null && m_traFriendBtn != null && newType == E_NewNoticeType.FriendBtn)
                {
                    m_uiNewFunctionAnimatorPanel.Init(m_traFriendBtn.transform.position, RemoveNewFunctionAnimatorPanel);
                    m_uiNewFunctionAnimatorPanel.StartNewFunctionAnimator();
                }
            }
        }

        void RemoveNewFunctionAnimatorPanel()
        {
            // Releases the panel, removes it through the logic and clears the reference, so a
            // second call, such as from Release after the callback, does nothing.
            if (m_uiNewFunctionAnimatorPanel != null)
            {
                m_uiNewFunctionAnimatorPanel.Release();
                m_iLogic.RemovePanel(m_uiNewFunctionAnimatorPanel.gameObject);
                m_uiNewFunctionAnimatorPanel = null;
            }
        }

        UiNewFunctionAnimatorPanel m_uiNewFunctionAnimatorPanel;

        private void OnInputChange()
        {
            // Any text change stops the cooldown repeat; the send button keeps its last text until
            // SetCharCoolDown runs again.
            if (m_uiInputChat)
            {
                StopCoolTimeCallBack();
            }
        }

        /// <summary>
        /// The tick at which the popup opened; 0 means Update has nothing to watch.
        /// </summary>
        int clickBtnTickCount = 0;

        public override void ShowFinished()
        {
            // All bindings below need m_iLogic; RefreshMainFuncBtn runs either way. Handlers added
            // here with += are removed only in Release, so each ShowFinished must be matched by a
            // Release.
            base.ShowFinished();

            if (m_iLogic != null)
            {
                if (m_uiBtnSetting)
                {
                    UIEventListener.Get(m_uiBtnSetting.gameObject).onClick = OnClickConfig;
                }

                if (m_objOpenBigChat)
                {
                    UIEventListener.Get(m_objOpenBigChat).onClick = OnClickBigChat;
                }

                if (m_uiBtnSendMessage)
                {
                    UIEventListener.Get(m_uiBtnSendMessage.gameObject).onClick = OnClickSendMessage;
                }

                m_iLogic.EventMiniChatFresh += OnChatFresh;
                m_iLogic.EventSetChatWindow += OnSetChatWindow;
                m_iLogic.MoudlePlay.Master.LogicSetting.EventSettingSave += SetCharCoolDown;
                m_iLogic.MoudlePlay.Master.LogicSetting.EventSettingSave += SetAudioButtonSprite;

                m_iLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt += RefreshRedPointPrompt;

                EventDelegate.Add(m_uiInputChat.onChange, OnInputChange);
                EventDelegate.Add(m_uiInputChat.onSubmit, OnSubmit);

                // Applies the logic's current ShowWindow state at once instead of waiting for the
                // next EventSetChatWindow.
                OnSetChatWindow(m_iLogic.ShowWindow);

                if (m_uiScrollView != null)
                {
                    // Passing true snaps the content back inside the view immediately instead of
                    // springing.
                    m_uiScrollView.RestrictWithinBounds(true);
                }

                m_iLogic.MoudlePlay.DragonLogic.SystemOpenUpMsg();
                RefreshRedPointPrompt();

                if (m_uiPopBtn != null)
                {
                    // CTools.SetActive runs last, so BIsSingleVieLanguage decides whether the
                    // popup button is shown.
                    m_uiPopBtn.gameObject.SetActive(true);
                    CTools.SetActive(m_uiPopBtn.gameObject, !CGameMaster.Instance.BIsSingleVieLanguage);
                    UIEventListener.Get(m_uiPopBtn.gameObject).onClick = OnClickPopChannelListBtn;
                }

                if (m_uiPopBtnArr != null)
                {
                    for (int i = 0; i < m_uiPopBtnArr.Length; ++i)
                    {
                        // Every slot shares one handler, which finds its slot by comparing button
                        // objects.
                        UIEventListener.Get(m_uiPopBtnArr[i].m_uiBtn.gameObject).onClick = OChangeCurrMicChannel;
                    }
                }
            }

            RefreshMainFuncBtn();
        }

        private void OChangeCurrMicChannel(GameObject go)
        {
            try
            {
                // The channel comes from the slot as set when the popup opened. Team without team
                // info, Union without union info, or Battle without the battle channel leaves the
                // loop, keeping the channel, the popup and any pending hide unchanged.
                for (int i = 0; i < m_uiPopBtnArr.Length; ++i)
                {
                    if (m_uiPopBtnArr[i].m_uiBtn.gameObject == go)
                    {
                        CTeamInfo teamInfo = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo;
                        if (m_uiPopBtnArr[i].m_eChannel == PopMicChannel.Team && teamInfo == null)
                        {
                            break;
                        }

                        CUnionInfo hUnionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                        if (m_uiPopBtnArr[i].m_eChannel == PopMicChannel.Union && hUnionInfo == null)
                        {
                            break;
                        }

                        if (m_uiPopBtnArr[i].m_eChannel == PopMicChannel.Battle && !CGameMaster.Instance.MoudlePlay.SocialLogic.IsInBattleChannelOpenWorld)
                        {
                            break;
                        }

                        m_eCurrMicChannel = m_uiPopBtnArr[i].m_eChannel;

                        // On success the microphone icon updates, the popup closes, the popup
                        // button returns and the delayed hide from Update is stopped so it cannot
                        // run later.
                        SetAudioButtonSprite();

                        if (m_uiPopObj.activeSelf)
                        {
                            m_uiPopObj.SetActive(false);
                        }
                        if (m_uiPopBtn != null)
                        {
                            m_uiPopBtn.gameObject.SetActive(true);
                        }

                        TimeCallBack.StopAllSelf(delayHidePopList);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the lookup is caught and its text passed to
                // LiteCommon.BLog.E, so it does not leave the click handler.
                LiteCommon.BLog.E(this, ex.ToString());
            }

        }

        private void Update()
        {
            // Does nothing until the popup has been opened, and then waits 300 CTools.TickCount
            // units, so a touch still held from opening the popup does not schedule its close.
            if (clickBtnTickCount == 0)
            {
                return;
            }

            if (CTools.TickCount() - clickBtnTickCount < 300)
            {
                return;
            }

            // Input.touchCount counts only touches, not mouse clicks. The first touch clears the
            // tick so this runs once per opening, then, if the popup is open, hides it 0.30
            // seconds later unless a channel tap stops that timer first.
            if (Input.touchCount >= 1)
            {
                clickBtnTickCount = 0;

                if (m_uiPopObj == null)
                {
                    return;
                }

                if (!m_uiPopObj.activeSelf)
                {
                    return;
                }

                TimeCallBack.BeginForNormalCallBack(delayHidePopList, 0.30f, delegate (object iTarget)
                {
                    try
                    {
                        // Skips the hide when the panel has stopped showing in the meantime.
                        if (UiLogic == null || !UiLogic.IsShowing)
                        {
                            return;
                        }

                        m_uiPopObj.SetActive(false);


                        if (m_uiPopBtn != null)
                        {
                            m_uiPopBtn.gameObject.SetActive(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        LiteCommon.BLog.E(this, ex.ToString());
                    }
                });
            }
        }

        /// <summary>
        /// Used only as the owner key of the delayed popup hide, so that timer can be stopped
        /// without touching timers owned by this.
        /// </summary>
        object delayHidePopList = new object();

        private void OnClickPopChannelListBtn(GameObject go)
        {
            if (m_uiPopObj != null)
            {
                // Opens the popup, hides its button and records the tick that Update waits on.
                m_uiPopObj.SetActive(true);
            }

            if (m_uiPopBtn != null)
            {
                m_uiPopBtn.gameObject.SetActive(false);
            }

            clickBtnTickCount = CTools.TickCount();

            if (m_uiPopBtnArr != null)
            {
                // Each branch offers the three channels other than the current one in a fixed
                // order. Example: with Union current, slots 0 to 2 get World, Team and Battle.
                if (m_eCurrMicChannel == PopMicChannel.World)
                {
                    SetPopChannelListBtn(0, PopMicChannel.Union);
                    SetPopChannelListBtn(1, PopMicChannel.Team);
                    SetPopChannelListBtn(2, PopMicChannel.Battle);
                }
                else if (m_eCurrMicChannel == PopMicChannel.Union)
                {
                    SetPopChannelListBtn(0, PopMicChannel.World);
                    SetPopChannelListBtn(1, PopMicChannel.Team);
                    SetPopChannelListBtn(2, PopMicChannel.Battle);
                }
                else if (m_eCurrMicChannel == PopMicChannel.Team)
                {
                    SetPopChannelListBtn(0, PopMicChannel.World);
                    SetPopChannelListBtn(1, PopMicChannel.Union);
                    SetPopChannelListBtn(2, PopMicChannel.Battle);
                }
                else if (m_eCurrMicChannel == PopMicChannel.Battle)
                {
                    SetPopChannelListBtn(0, PopMicChannel.World);
                    SetPopChannelListBtn(1, PopMicChannel.Union);
                    SetPopChannelListBtn(2, PopMicChannel.Team);
                }
            }
        }

        private void SetPopChannelListBtn(int nPopBtnArrIndex, PopMicChannel ePopMicChannel)
        {
            // An index past the array end or a null slot is ignored.
            if (m_uiPopBtnArr != null && m_uiPopBtnArr.Length > nPopBtnArrIndex)
            {
                PopMicBtn hItemBtn = m_uiPopBtnArr[nPopBtnArrIndex];
                if (hItemBtn != null)
                {
                    // Writes the channel into the slot, which OChangeCurrMicChannel later reads.
                    // World is always usable; Team, Union and Battle depend on team info, union
                    // info and the battle channel.
                    hItemBtn.m_eChannel = ePopMicChannel;
                    int nIconTxtId = 0;
                    bool bFlag = false;
                    switch (ePopMicChannel)
                    {
                        case PopMicChannel.World:
                            nIconTxtId = 91203232;
                            bFlag = true;
                            break;
                        case PopMicChannel.Team:
                            nIconTxtId = 91203235;
                            bFlag = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo != null;
                            break;
                        case PopMicChannel.Union:
                            nIconTxtId = 91203233;
                            bFlag = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null;
                            break;
                        case PopMicChannel.Battle:
                            nIconTxtId = 91203357;
                            bFlag = CGameMaster.Instance.MoudlePlay.SocialLogic.IsInBattleChannelOpenWorld;
                            break;
                    }

                    SetIcon(hItemBtn.m_uiBtnSprite, nIconTxtId);
                    // A channel that cannot be used is dimmed to 0.3 but stays clickable;
                    // OChangeCurrMicChannel then refuses it. Example: with no team, the Team slot
                    // shows at 0.3.
                    float fAlpha = 0.3f;
                    if (bFlag)
                    {
                        fAlpha = 1;
                    }
                    hItemBtn.m_uiBtnSprite.alpha = fAlpha;
                }
            }
        }

        private void RefreshMicrophoneState()
        {
            CUnionInfo hUionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
            CTeamInfo hTeamInfo = CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo;

            // Counts World plus union and team when present; Battle is not counted. Example: a
            // union but no team gives 2, so the popup button is shown; neither gives 1 and hides
            // it.
            int iCurrMicNum = 1;
            if (hUionInfo != null)
            {
                iCurrMicNum += 1;
            }
            if (hTeamInfo != null)
            {
                iCurrMicNum += 1;
            }

            if (iCurrMicNum == 1)
            {
                if (m_uiPopBtn != null)
                {
                    m_uiPopBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                if (m_uiPopBtn != null)
                {
                    m_uiPopBtn.gameObject.SetActive(true);
                }
            }
        }

        public override void OnSelfEnterScene()
        {
            // Battle lines are removed on every scene entry, before the friend, dragon and
            // union-war widgets are set.
            ClearBattleChatItem();

            if (null != m_traFriendBtn)
            {
                // The friend button is hidden on the battle server or in a union war;
                // HideUIInNewUnionWarBattle below also sets its visibility, so the two must be
                // changed together.
                CTools.SetActive(m_traFriendBtn.gameObject, !(m_iLogic.MoudlePlay.bInBattleServer || m_iLogic.MoudlePlay.LogicUnionWar.IsInUnionWar));
            }

            BattleServerHideUi();
            InitDragonUI();

            HideUIInNewUnionWarBattle();

            // In a dragon vein or new union war battle the voice channel is switched to Battle
            // through OChangeCurrMicChannel, and only if some slot's m_eChannel is Battle at that
            // moment; that method can still refuse when the battle channel is not open.
            if (m_iLogic.MoudlePlay.LogicDragonVein.IsInDragonVein || m_iLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
            {
                if (m_uiPopBtnArr != null)
                {
                    for (int i = 0; i < m_uiPopBtnArr.Length; i++)
                    {
                        if (m_uiPopBtnArr[i].m_eChannel == PopMicChannel.Battle)
                        {
                            OChangeCurrMicChannel(m_uiPopBtnArr[i].m_uiBtn.gameObject);
                            break;
                        }
                    }
                }
            }

            base.OnSelfEnterScene();
        }

        private void SetAudioButtonSprite()
        {
            // Called after a channel change and on every EventSettingSave; a null sprite leaves it
            // untouched.
            if (null != m_uiAudioSprite)
            {
                switch (m_eCurrMicChannel)
                {
                    case PopMicChannel.Team:
                        SetSpriteIcon(m_uiAudioSprite, 91203235);
                        break;
                    case PopMicChannel.Union:
                        SetSpriteIcon(m_uiAudioSprite, 91203233);
                        break;
                    case PopMicChannel.World:
                        SetSpriteIcon(m_uiAudioSprite, 91203232);
                        break;
                    case PopMicChannel.Battle:
                        SetSpriteIcon(m_uiAudioSprite, 91203357);
                        break;
                }
            }
        }

        private void OnSubmit()
        {
            // Enter in the input goes through the same path as the send button; go is never read,
            // so null is passed.
            OnClickSendMessage(null);
        }

        private void OnSetChatWindow(bool bShow)
        {
            // bShow shows the input root and hides the history, and false does the reverse; the
            // input is marked selected in both cases.
            if (m_trsChatWindowRoot)
            {
                m_trsChatWindowRoot.gameObject.SetActive(bShow);

                if (m_uiInputChat)
                    m_uiInputChat.isSelected = true;

                // Toggling the window also stops the send cooldown repeat through OnInputChange.
                OnInputChange();
            }

            if (m_uiScrollView)
            {
                m_uiScrollView.gameObject.SetActive(!bShow);
            }
        }

        /// <summary>
        /// Handle of the repeating cooldown timer, null while none runs.
        /// </summary>
        TimeCallBack.CNormalCallBackInfo m_aCoolTimeData = null;

        void SetCharCoolDown()
        {
            // The old repeat is stopped first, so only one cooldown timer runs at a time.
            StopCoolTimeCallBack();

            // A countdown runs only when RemainTick is above 0 and the quick chat channel is
            // World; otherwise the send button gets text 90090822.
            if (m_iLogic.MoudlePlay.SocialLogic.RemainTick > 0 && m_iLogic.MoudlePlay.Master.LogicSetting.ChatConfigSetter.m_aQuickChatChannel == E_ChannelType.World)
            {
                TimeCallBack.DelegateNormalCallBack aNoramlDelegate = delegate (object data)
                {
                    // Every 0.5 seconds the seconds are redrawn; once RemainTick reaches 0 the
                    // delegate calls SetCharCoolDown, which stops this repeat and puts back the
                    // normal text.
                    if (m_iLogic.MoudlePlay.SocialLogic.RemainTick > 0)
                    {
                        SetSendBtnSecond();
                    }
                    else
                    {
                        SetCharCoolDown();
                    }
                };

                SetSendBtnSecond();


                m_aCoolTimeData = TimeCallBack.BeginForNormalCallBack(this, 0.50f, aNoramlDelegate, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                SetBtnText(m_uiBtnSendMessage.gameObject, 90090822);
            }
        }

        void SetSendBtnSecond()
        {
            // RemainTick is divided by 1000 with integer division, so the value is rounded down.
            // Example: 2999 shows 2, and 900 shows 0 until RemainTick reaches 0.
            SetBtnText(m_uiBtnSendMessage.gameObject, string.Format(CTools.GetTextByStrID(90090824), m_iLogic.MoudlePlay.SocialLogic.RemainTick / 1000));
        }

        void StopCoolTimeCallBack()
        {
            if (m_aCoolTimeData != null)
            {
                TimeCallBack.Stop(m_aCoolTimeData);
                m_aCoolTimeData = null;
            }
        }

        void OnChatFresh(CLogicSocial.CChatMsgInfo aInfo)
        {
            // A null message, or a missing logic or table, adds nothing and starts no reposition.
            if (m_iLogic != null && m_uiTableContent != null && aInfo != null)
            {
                // Red-bag lines take their name and colour from the red-bag data instead of
                // GetLittleChatContent.
                if (aInfo.m_nMsgType == E_ChatNoticeType.RedBagNotice)//红包特殊chat
                {
                    // A prefab that fails to load returns without a reposition; an object without
                    // ChatItem is removed again.
                    GameObject objChatItem = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleChatWindow/littleChatWindow_ChatListModel.prefab", m_uiTableContent.transform);

                    if (null == objChatItem)
                    {
                        return;
                    }

                    ChatItem chatItem = objChatItem.GetComponent<ChatItem>() as ChatItem;

                    if (chatItem == null)
                    {
                        m_iLogic.RemovePanel(objChatItem);
                        return;
                    }

                    if (m_ltChatItem == null)
                    {
                        m_ltChatItem = new List<ChatItem>();
                    }

                    chatItem.IsSmallAudioIcon = true;

                    String sNameColor = string.Empty;
                    // When the owner name equals the local player's name, text 90091095 is used in
                    // place of the name.
                    if (m_iLogic != null && m_iLogic.MoudlePlay != null && m_iLogic.MoudlePlay.World != null && m_iLogic.MoudlePlay.World.Self != null
                        && aInfo.m_aCRedBag.RedBagOutInfo.OwnerName == m_iLogic.MoudlePlay.World.Self.Name)
                    {
                        String strName = CTools.GetTextByStrID(90091095);
                        sNameColor = CTools.GetNameColorBySex((E_Sex)aInfo.m_aCRedBag.OwnerSex, strName) + ":" + CTools.GetTextByStrID(90097077);
                    }
                    else
                    {
                        sNameColor = CTools.GetNameColorBySex((E_Sex)aInfo.m_aCRedBag.OwnerSex, aInfo.m_aCRedBag.RedBagOutInfo.OwnerName) + ":" + CTools.GetTextByStrID(90097077);
                    }
                    String sMsgColor = ToolsForUI.GetMiniChatItemLabelColorByChatInfo(aInfo);

                    // The red-bag type is written into aInfo.m_eChannelType itself, so later reads
                    // of this message see Guild, Team or Marry; a world red bag keeps its channel.
                    switch (aInfo.m_aCRedBag.RedBagOutInfo.Type)
                    {
                        case RedBagType.WorldRedBag:
                            break;
                        case RedBagType.UnionRedBag:
                            aInfo.m_eChannelType = E_ChannelType.Guild;
                            break;
                        case RedBagType.TeamRedBag:
                            aInfo.m_eChannelType = E_ChannelType.Team;
                            break;
                        case RedBagType.MarriageRedBag:
                            aInfo.m_eChannelType = E_ChannelType.Marry;
                            break;
                        default:
                            break;
                    }

                    chatItem.SetContent(UiLogic, sNameColor, sMsgColor, aInfo.m_eChannelType);

                    // The collider matches the item's widget bounds and is centred half the width
                    // right and half the height down, for content that extends right and down from
                    // the item origin. Example: bounds of 300 by 40 give size (300, 40) and centre
                    // (150, -20).
                    Bounds cbounds = NGUIMath.CalculateRelativeWidgetBounds(objChatItem.transform);
                    BoxCollider boxCollider = objChatItem.GetComponent<BoxCollider>();
                    if (!boxCollider)
                    {
                        boxCollider = objChatItem.gameObject.AddComponent<BoxCollider>();
                    }
                    boxCollider.size = new Vector3(cbounds.size.x, cbounds.size.y);
                    boxCollider.center = new Vector3(cbounds.size.x / 2f, -cbounds.size.y / 2f);
                    UIEventListener.Get(objChatItem).onClick = OnClickMiniChat;
                    CTools.SetActive(m_ContentIsNullLabel, false);
                    m_ltChatItem.Add(chatItem);
                }
                else
                {
                    // A null ChatMsgList adds nothing and clears every shown line.
                    if (m_iLogic.ChatMsgList != null)
                    {
                        GameObject objChatItem = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleChatWindow/littleChatWindow_ChatListModel.prefab", m_uiTableContent.transform);

                        if (null == objChatItem)
                        {
                            return;
                        }

                        ChatItem chatItem = objChatItem.GetComponent<ChatItem>() as ChatItem;

                        if (chatItem == null)
                        {
                            m_iLogic.RemovePanel(objChatItem);
                            return;
                        }

                        if (m_ltChatItem == null)
                        {
                            m_ltChatItem = new List<ChatItem>();
                        }

                        //切换窗口时
                        if (m_iLogic != null && m_iLogic.ChatMsgList != null && m_uiScrollView != null && m_uiScrollView.panel != null)
                        {
                            chatItem.IsSmallAudioIcon = true;

                            bool bIsSelf = false;
                            if (m_iLogic != null && m_iLogic.MoudlePlay != null && m_iLogic.MoudlePlay.World != null && m_iLogic.MoudlePlay.World.Self != null)
                            {
                                // bIsSelf compares the message's role id with the local SpriteId
                                // to pick the content variant.
                                bIsSelf = (aInfo.m_nRoleId == m_iLogic.MoudlePlay.World.Self.SpriteId);
                            }

                            var chatContent = aInfo.GetLittleChatContent(bIsSelf);
                            var miniChatLabelColor = ToolsForUI.GetMiniChatItemLabelColorByChatInfo(aInfo);

                            chatItem.UiLogic = UiLogic;

                            chatItem.SetContent(UiLogic, chatContent, miniChatLabelColor, aInfo.m_eChannelType);

                            Bounds cbounds = NGUIMath.CalculateRelativeWidgetBounds(objChatItem.transform);
                            BoxCollider boxCollider = objChatItem.GetComponent<BoxCollider>();
                            if (!boxCollider)
                            {
                                boxCollider = objChatItem.gameObject.AddComponent<BoxCollider>();
                            }
                            boxCollider.size = new Vector3(cbounds.size.x, cbounds.size.y);
                            boxCollider.center = new Vector3(cbounds.size.x / 2f, -cbounds.size.y / 2f);

                            // Only the sender and receiver of the most recent one-to-one line are
                            // kept, so a click on any one-to-one line is judged by these last ids,
                            // not by that line's own sender.
                            if (aInfo.m_eChannelType == E_ChannelType.OneToOne)
                            {
                                privateSendRoleId = aInfo.m_nRoleId;
                                privateToRoleId = aInfo.m_nReceiveRoleId;
                            }

                            UIEventListener.Get(objChatItem).onClick = OnClickMiniChat;
                            CTools.SetActive(m_ContentIsNullLabel, false);
                            m_ltChatItem.Add(chatItem);
                        }
                    }
                    else
                    {
                        ToolsForUI.ClearPanelList(ref m_ltChatItem, m_iLogic);
                    }
                }

                // Null entries at the head are dropped first, then one oldest panel is removed.
                // Example: [null, A, B, C, D] has count 5; the null goes, leaving 4, and A is
                // still removed, leaving 3.
                if (m_ltChatItem.Count > Const_Max_Show_Count)
                {
                    while (m_ltChatItem.Count > 0 && m_ltChatItem[0] == null)
                    {
                        m_ltChatItem.RemoveAt(0);
                    }

                    if (m_ltChatItem.Count > 0 && m_ltChatItem[0] != null)
                    {
                        m_iLogic.RemovePanel(m_ltChatItem[0].gameObject);
                        m_ltChatItem.RemoveAt(0);
                    }
                }

                // Any pending reposition is stopped first, so several lines added before it fires
                // lead to one layout pass.
                TimeCallBack.StopAllSelf(m_aRepositionTimer);
                TimeCallBack.BeginForNormalCallBack(m_aRepositionTimer, 0.0f, WillReposition);
            }
        }

        void WillReposition(object iTimer)
        {
            // The table is laid out, the bounds are invalidated so the scroll view measures the
            // new content, and only scrollable content with a scroll bar is moved to the end of
            // the bar.
            if (m_uiTableContent != null)
                m_uiTableContent.Reposition();
            m_uiScrollView.InvalidateBounds();
            bool bCanMove = IsScrollViewCanMove(m_uiScrollView);
            if (bCanMove && m_uiScrollView.verticalScrollBar != null)
            {
                m_uiScrollView.verticalScrollBar.value = 1;
                m_uiScrollView.OnScrollBar();
            }
        }

        void OnClickSendMessage(GameObject go)
        {
            if (m_iLogic != null)
            {
                // When the returned string is null or empty the input is cleared, the window
                // closes and the cooldown display restarts; otherwise the typed text stays, and
                // the window closes only if the input itself is empty.
                string sContent = m_iLogic.SendMessage(m_uiInputChat.value);

                if (string.IsNullOrEmpty(sContent))
                {
                    m_uiInputChat.value = string.Empty;
                    m_iLogic.SetChatWindow(false);
                    SetCharCoolDown();
                }
                else
                {
                    if (string.IsNullOrEmpty(m_uiInputChat.value))
                    {
                        m_iLogic.SetChatWindow(false);
                    }
                }
            }
        }

        /// <summary>
        /// 打开聊天窗口
        /// </summary>
        void OnClickBigChat(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenChatWindow();
            }
        }

        /// 打开设置窗口
        void OnClickConfig(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.OpenSettingWindow();
            }
        }

        [BomberUiMethodEditor]
        private void OnClickFriend()
        {
            // Needs m_iLogic from Init.
            m_iLogic.OpenFriendLogic();
        }

        #region ------自动生成接口------

        #region ------寻龙团开启接口------

        /// <summary>
        /// ui数据刷新
        /// </summary>
        private void InitDragonUI()
        {
            // Runs on every scene entry: the button is hidden on the battle server, the click is
            // bound and the countdown is hidden.
            CTools.SetActive(m_DragonBtn, m_iLogic.MoudlePlay.bInBattleServer == false);
            ToolsForUI.AddClickEvent(m_DragonBtn, OnClickDragon);
            CTools.SetActive(m_DragonCountDownObj, false);
        }

        void OnUnionInvadeStateChange(bool state)
        {
            // The state argument is not used; the table's visibility is just applied again.
            BattleServerHideUi();
        }

        /// <summary>
        /// 加入战场服务器的时候 屏蔽部分ui
        /// </summary>
        void BattleServerHideUi()
        {
            // With bHideUi true the table is deactivated and bNeedReposition is false; Reposition
            // runs only when bHideUi is false and the table was inactive.
            bool bHideUi = true;

            if (m_MainWndFuncTable != null)
            {
                bool bNeedReposition = (!m_MainWndFuncTable.gameObject.activeSelf && !bHideUi);
                CTools.SetActive(m_MainWndFuncTable.gameObject, !bHideUi);
                if (bNeedReposition)
                {
                    m_MainWndFuncTable.Reposition();
                }
            }
        }

        /// <summary>
        /// 刷新倒计时
        /// </summary>
        private void RefreshCountDown(object vObj)
        {
            // Without the logic, every timer owned by this is stopped and the countdown is hidden.
            if (m_iLogic == null)
            {
                TimeCallBack.StopAllSelf(this);
                CommonDesigner.SetObjectVisable(m_DragonCountDownObj, false);
                return;
            }


            // The current value is shown before the decrement. Example: CountDown 3 shows 3000
            // formatted and becomes 2; after showing 1 it becomes 0 and the countdown stops.
            m_CountDownLabel.text = CTools.Get00_00_00TimeFormat(m_iLogic.MoudlePlay.DragonLogic.CountDown * 1000);
            m_iLogic.MoudlePlay.DragonLogic.CountDown--;

            if (m_iLogic.MoudlePlay.DragonLogic.CountDown <= 0)
            {
                // StopAllSelf(this) stops every timer owned by this object, including the send
                // cooldown repeat started in SetCharCoolDown.
                TimeCallBack.StopAllSelf(this);
                CommonDesigner.SetObjectVisable(m_DragonCountDownObj, false);
            }
        }

        /// <summary>
        /// 刷新红点状态
        /// <para>提示系统开启小红点,调用该接口</para>
        /// </summary>
        private void RefreshRedPointPrompt()
        {
            // Visible when either the red-point check or the first-open flag is true.
            CommonDesigner.SetObjectVisable(m_DragonPrompt, m_iLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint() || m_iLogic.MoudlePlay.DragonLogic.IsFirstDragonTeamOpen);
        }

        private void OnClickDragon(GameObject vObj)
        {
            m_iLogic.MoudlePlay.DragonLogic.ClickDragon();
        }

        private void OnClickMiniChat(GameObject go)
        {
            // Lines of other channels open the chat window on their own channel. A one-to-one line
            // opens Couple when the other party of the last stored pair is the local mate, and
            // World otherwise; nothing opens when the world or self is missing.
            var chatItem = go.GetComponent<ChatItem>() as ChatItem;
            if (chatItem && m_iLogic != null)
            {
                if (chatItem.EChannelType == E_ChannelType.OneToOne)
                {
                    if (m_iLogic.MoudlePlay.World != null && m_iLogic.MoudlePlay.World.Self != null)
                    {
                        RENLABEX.Game.CSprite mySelf = m_iLogic.MoudlePlay.World.Self;
                        // Example: the last stored pair is role 12 to the local role and 12 is the
                        // mate, so the sender check below picks Couple.
                        if (mySelf.SpriteId == privateSendRoleId)
                        {
                            if (m_iLogic.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(privateToRoleId))
                            {
                                m_iLogic.OpenChatWindow(E_ChannelType.Couple);
                            }
                            else
                            {
                                m_iLogic.OpenChatWindow(E_ChannelType.World);
                            }
                        }
                        else
                        {
                            if (m_iLogic.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(privateSendRoleId))
                            {
                                m_iLogic.OpenChatWindow(E_ChannelType.Couple);
                            }
                            else
                            {
                                m_iLogic.OpenChatWindow(E_ChannelType.World);
                            }
                        }
                    }

                }
                else
                {
                    m_iLogic.OpenChatWindow(chatItem.EChannelType);
                }

            }
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();

            ///清空遗留的信息提示
            if (m_iLogic != null)
            {
                // SystemOpenUpMsg runs again after a reconnect, as it does in ShowFinished.
                m_iLogic.MoudlePlay.DragonLogic.SystemOpenUpMsg();
            }
        }
        #endregion

        public void HideUIInNewUnionWarBattle()
        {
            bool inNewUW = m_iLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle;

            // The friend button is visible unless the role is in a new union war battle.
            CommonDesigner.SetObjectVisable(m_traFriendBtn, inNewUW == false);
        }

        void ClearBattleChatItem()
        {
            // The logic's battle list is cleared first, then the matching panels.
            m_iLogic.ClearBattleList();

            if (m_ltChatItem != null)
            {
                // Walks backwards so each removal leaves the entries still to be checked at their
                // indices; every removal starts a reposition timer, without stopping a pending one
                // as OnChatFresh does.
                for (int i = m_ltChatItem.Count - 1; i >= 0; i--)
                {
                    if (m_ltChatItem[i].EChannelType == E_ChannelType.Battle)
                    {
                        m_ltChatItem[i].Release();
                        m_iLogic.RemovePanel(m_ltChatItem[i].gameObject);
                        m_ltChatItem.Remove(m_ltChatItem[i]);
                        TimeCallBack.BeginForNormalCallBack(m_aRepositionTimer, 0.0f, WillReposition);
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
