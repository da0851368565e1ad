/*
 * Runs the friend page of the friend window: a left list of roles, the selected role's profile and
 * friendship bar, and the private-chat area with text, emoji, voice and gift messages. Init binds
 * the buttons and social-logic events, then waits two frames before ForHowManyFramesAfterCallBack
 * opens the first tab. Each tab handler points m_ArrFriendTableListFriendInfo at a social-logic
 * list and settles m_logic.m_JumpRoleID. JumpRoleID then finds that role's row and hands it to
 * ClickTheHeadIcon, and ReSetAll rebuilds the recycled cells through OnAddTheFriendItem.
 * ClickTheHeadIcon fills the right side and rebuilds the chat bubbles tracked in m_ArrObj. Release
 * undoes what Init subscribed, leaves Delete mode and destroys every spawned bubble and cell.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using System.Collections.Generic;
using RENLABEX.Ui;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Friend-panel page with two tabs, Recent and MyFriend. The left list is a recycled
    /// RENLABEXListControl bound to m_ArrFriendTableListFriendInfo. The right side shows the selected
    /// role's profile, friendship level and private chat. A Delete mode adds multi-select removal,
    /// and tab switching is refused while it is on.
    /// </summary>
    public class UiFriendMainFriendModelPanel : NGUIPanelBase
    {
        #region 对象参数
        /// <summary>
        /// 面板头
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("UIPanel")]
        private List<UIPanel> m_arrPanel;

        /// <summary>
        /// 好友个数 
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友个数")]
        private UILabel FriendNember;

        /// <summary>
        /// 最近联系人或者好友
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("最近联系人")]
        private UILabel FriendNemberTitle;

        /// <summary>
        /// 最近
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("最近聊天")]
        private UIToggle Recent;

        /// <summary>
        /// 好友
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友")]
        private UIToggle MyFriend;

        /// <summary>
        /// 添加好友
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("添加好友")]
        private GameObject AddFriend;

        /// <summary>
        /// 申请好友
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("申请好友")]
        private GameObject ApplicationFriend;

        /// <summary>
        /// 批量删除
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("批量删除按钮")]
        private GameObject m_objMultiDelete;

        /// <summary>
        /// 确认删除
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("确认删除按钮")]
        private GameObject m_objConfirmDelete;

        /// <summary>
        /// 返回按钮
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("返回按钮")]
        private GameObject m_objRerurn;

        /// <summary>
        /// 最近 或者 好友安置的地点
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友挂点")]
        private RENLABEXListControl FriendTable;

        /// <summary>
        /// 好友头像
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友头像")]
        private UISprite FriendIcon;

        /// <summary>
        /// 好友等级
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友等级")]
        private UILabel FriendLevel;

        /// <summary>
        /// 巅峰等级显示
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("巅峰等级显示")]
        private GameObject PeakLevel;

        /// <summary>
        /// 好友头衔
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("头衔")]
        private UISprite FriendTitle;

        /// <summary>
        /// 好友名字
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("名字")]
        private UILabel FriendName;

        /// <summary>
        /// 性别
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("性别")]
        private UISprite FriendGender;

        /// <summary>
        /// 送礼物
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("送礼物")]
        private GameObject SendGift;

        /// <summary>
        /// 查看信息
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("查看信息")]
        private GameObject LookLook;

        /// <summary>
        /// 删除
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("删除")]
        private GameObject DeleteFriend;

        /// <summary>
        /// 好友当前度
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("当前好友度")]
        private UILabel CurrentFriendDegree;

        /// <summary>
        /// 下一级好友度
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("下一个好友度")]
        private UILabel NextFriendDegree;

        /// <summary>
        /// 好友度值
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友度")]
        private UILabel FriendDegree;

        /// <summary>
        /// 好友度进度条
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友度进度条")]
        private UIProgressBar FriendDegreeBar;

        /// <summary>
        /// 查看好友度
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友度查看")]
        private GameObject FriendDegreeLook;

        /// <summary>
        /// 情侣聊天框背景
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("情侣聊天背景图")]
        private GameObject MateChatBgObj;

        /// <summary>
        /// 聊天记录挂点
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("聊天挂点")]
        private UITable ChatTable;

        /// <summary>
        /// 聊天记录挂点
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("聊天挂点ScrollView")]
        private UIScrollView ChatTableScrollView;

        /// <summary>
        /// Root of the text-input controls. Init and ToEnterRoot show it while VoiceRoot is hidden,
        /// and ToVoiceRoot does the reverse, so at most one of the two input modes is visible.
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("输入总挂点")]
        private GameObject EnterRoot;

        /// <summary>
        /// 语音
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("语音总挂点")]
        private GameObject VoiceRoot;

        /// <summary>
        /// 切换输入切换语音
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("切换到语音")]
        private GameObject SwitchToVoiceRoot;

        /// <summary>
        /// 切换语音切换输入
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("切换到输入")]
        private GameObject SwitchToEnterRoot;

        /// <summary>
        /// 按住说话
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("按住说话")]
        private GameObject PressHold;

        /// <summary>
        /// 对应输入
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("输入")]
        private UIInput Enter;

        /// <summary>
        /// 对应发送
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("发送")]
        private GameObject Send;

        /// <summary>
        /// 表情按钮
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("表情按钮")]
        private GameObject ExpressionButton;

        /// <summary>
        /// 表情挂点
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("表情挂点")]
        private GameObject ExpressionRoot;

        /// <summary>
        /// 好友度隐藏总挂点
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("好友度隐藏总挂点")]
        private GameObject FriendDegreeRoot;

        /// <summary>
        /// 加好友按钮
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("陌生人加好友按钮")]
        private GameObject AddStranger;


        /// <summary>
        /// 好友界面对应的UI逻辑脚本
        /// </summary>
        private UiFriendMainLogic m_logic;

        /// <summary>
        /// 当前好友申请红点展示
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("当前好友申请红点展示_1")]
        private GameObject theRedPoint_ApplyFor_1;

        /// <summary>
        /// 当前好友申请红点展示__数量
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("当前好友申请红点展示__数量_1")]
        private UILabel theRedPoint_ApplyFor_num_1;

        /// <summary>
        /// 最近联系人红点
        /// </summary>
        private UiCommonRedPointPanel m_RecentRedPoint;

        /// <summary>
        /// 我的好友列表红点
        /// </summary>
        private UiCommonRedPointPanel m_MyFriendRedPoint;
        #endregion

        #region 参数
        /// <summary>
        /// 当前界面状态
        /// </summary>
        public FriendMainModelPanel eFriendMainModelPanel;

        /// <summary>
        /// 当前好友界面展示类型
        /// </summary>
        private FriendPanelShowType m_eCurrentFriendPanelType = FriendPanelShowType.Normal;

        /// <summary>
        /// Read-only view of the list mode. Only OnClickMultiDelete, the confirm callback,
        /// ResetToNormal and Release change the backing field, and every change is followed by
        /// ReSetAll or a release so the cells pick up the new mode.
        /// </summary>
        public FriendPanelShowType eCurrentFriendPanelType
        {
            get { return m_eCurrentFriendPanelType; }
        }

        /// <summary>
        /// 我好友的数据
        /// </summary>
        private List<FriendInfo> m_ArrFriendTableListFriendInfo = new List<FriendInfo>();

        /// <summary>
        /// 当前好友信息
        /// </summary>
        private FriendInfo m_ThisFriendInfo = null;

        /// <summary>
        /// 聊天记录生成的物件
        /// </summary>
        private List<GameObject> m_ArrObj = new List<GameObject>();

        /// <summary>
        /// Depth last passed to RefreshDepth. ExpressionButtonDown adds 100 to it when it opens the
        /// emoji picker.
        /// </summary>
        private int m_PanelDepth;

        /// <summary>
        /// Gives each listed UIPanel a depth just above the given base, in list order: a base of 10
        /// with three panels yields 11, 12 and 13. A null entry is skipped but still uses up its
        /// index, so the panels after it keep their slots.
        /// </summary>
        public void RefreshDepth(int PanelDepth)
        {
            m_PanelDepth = PanelDepth;
            if (m_arrPanel != null)
            {
                for (int i = 0; i < m_arrPanel.Count; i++)
                {
                    if (m_arrPanel[i] != null)
                    {
                        m_arrPanel[i].depth = PanelDepth + 1 + i;
                    }
                }
            }
        }
        #endregion

        #region 初始化     
        /// <summary>
        /// 移除好友开关
        /// </summary>
        private bool m_bIsRemove = false;

        /// <summary>
        /// Stays false until the delayed first tab choice has run. While it is false, RecentButton
        /// and JumpRoleID keep whatever m_logic.m_JumpRoleID already holds, so a role chosen before
        /// the window opened can be selected on the Recent tab. Once it is true, JumpRoleID always
        /// moves the selection to the first selectable row.
        /// </summary>
        private bool m_bIsInit = false;
        /// <summary>
        /// Row index that JumpRoleID resolved, or -1 while unresolved. ReSetAll turns any value of
        /// 0 or less into 0 before scrolling the list there.
        /// </summary>
        private int GoToIndex = -1;

        /// <summary>
        /// Must run before any other member, because nearly every handler here reads m_logic, which
        /// is set on the first line. Both flags are reset so each opening starts with no removal
        /// pending and with the first-selection rules of m_bIsInit in force.
        /// </summary>
        public override void Init()
        {
            m_logic = (UiFriendMainLogic)UiLogic;

            m_bIsRemove = false;

            //重置移除开关
            m_bIsInit = false;

            //挂载好友列表回调
            if (FriendTable != null)
                FriendTable.EventSetupObj = OnAddTheFriendItem;

            //仍缓存这样的代码是为了注册解除注册
            //挂载最近回调
            if (Recent != null)
            {
                // The tab objects carry their own red-point components. They are cached here and
                // switched off at once, and SetRedPoint turns them back on when unread private
                // messages exist.
                m_RecentRedPoint = Recent.GetComponent<UiCommonRedPointPanel>();
                if (m_RecentRedPoint != null)
                    m_RecentRedPoint.RedPointStateChange(false);
                UIEventListener.Get(Recent.gameObject).onClick = RecentButton;
            }

            //挂载我的好友列表回调
            if (MyFriend != null)
            {
                m_MyFriendRedPoint = MyFriend.GetComponent<UiCommonRedPointPanel>();
                if (m_MyFriendRedPoint != null)
                    m_MyFriendRedPoint.RedPointStateChange(false);
                UIEventListener.Get(MyFriend.gameObject).onClick = MyFriendButton;
            }

            //移除刷新聊天内容
            m_logic.MoudlePlay.SocialLogic.EventFreshMainFriendPrivateChat -= FreshPrivateChatRole;
            //注册刷新聊天内容
            m_logic.MoudlePlay.SocialLogic.EventFreshMainFriendPrivateChat += FreshPrivateChatRole;
            //移除删除好友回调
            m_logic.MoudlePlay.SocialLogic.EventRemovFriendPrivateChat -= RemovFriendPrivateChat;
            //注册删除好友回调
            m_logic.MoudlePlay.SocialLogic.EventRemovFriendPrivateChat += RemovFriendPrivateChat;

            //注册播放声音
            m_logic.MoudlePlay.SocialLogic.EventStartPlaySound -= OnStartPlaySound;
            // Each handler is removed just before it is added, so running Init again on the same
            // panel leaves one copy per event instead of stacking duplicates.
            m_logic.MoudlePlay.SocialLogic.EventStartPlaySound += OnStartPlaySound;

            //注册停止播放声音
            m_logic.MoudlePlay.SocialLogic.EventEndPlaySound -= OnEndPlaySound;
            m_logic.MoudlePlay.SocialLogic.EventEndPlaySound += OnEndPlaySound;

            //刷新好友红点
            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner -= SetTheFriendRedPointAndNum;
            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner += SetTheFriendRedPointAndNum;

            //情侣关系发生改变
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState -= RefreshMateState;
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState += RefreshMateState;

            //现有好友数目
            if (FriendNember != null)
            {
                // Shown as current over maximum, for example 12/50. MyFriendButton shows this
                // label and RecentButton hides it.
                FriendNember.text = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendListCount
                                      + "/" + CGameMaster.Instance.MoudlePlay.SocialLogic.MaxFriendListCount;
            }

            //激活和隐藏语音页面和输入页面
            if (VoiceRoot != null)
                VoiceRoot.SetActive(false);
            // The panel always starts in text-input mode, with the switch-to-voice button visible
            // and the switch-to-text button hidden, matching what ToEnterRoot sets.
            if (EnterRoot != null)
                EnterRoot.SetActive(true);

            //注册切换按钮
            if (SwitchToVoiceRoot != null)
                UIEventListener.Get(SwitchToVoiceRoot).onClick = ToVoiceRoot;

            if (SwitchToEnterRoot != null)
                UIEventListener.Get(SwitchToEnterRoot).onClick = ToEnterRoot;

            if (SwitchToEnterRoot != null)
                SwitchToEnterRoot.SetActive(false);

            if (SwitchToVoiceRoot != null)
                SwitchToVoiceRoot.SetActive(true);

            // Send, delete, hold-to-talk, add-stranger and emoji buttons are bound by assignment,
            // which replaces any earlier handler instead of adding to it.
            if (Send != null)
                UIEventListener.Get(Send).onClick = SendButton;

            if (DeleteFriend != null)
                UIEventListener.Get(DeleteFriend).onClick = DeleteFriendButton;

            if (PressHold != null)
                UIEventListener.Get(PressHold).onPress = PressHoldButtom;

            if (AddStranger != null)
                UIEventListener.Get(AddStranger).onClick = AddStrangerButton;

            if (ExpressionButton != null)
                UIEventListener.Get(ExpressionButton).onClick = ExpressionButtonDown;

            //注册插入附件
            m_logic.MoudlePlay.SocialLogic.EventInsertAttachment = OnInsertAttachment;

            //移除表情挂点
            if (m_aUiMainChatAttachmentChoosePanel != null)
            {
                // An emoji picker left open by an earlier use of the panel is released and
                // removed, so ExpressionButtonDown starts from the closed state.
                m_aUiMainChatAttachmentChoosePanel.Release();
                UiLogic.RemovePanel(m_aUiMainChatAttachmentChoosePanel.gameObject);
                m_aUiMainChatAttachmentChoosePanel = null;
            }

            //注册好友度更改回调
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor += OnRefreshTheFavor;

            //根据界面进入进行选定跳转
            TimeCallBack.StopAllSelf(this);
            // After clearing this panel's timed callbacks, the tab choice is scheduled to run two
            // frames later in ForHowManyFramesAfterCallBack instead of inside Init.
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 2, ForHowManyFramesAfterCallBack);

            // Multi-delete enters Delete mode, confirm asks before sending the removal, and return
            // leaves Delete mode. RefreshBottomBtns decides which of these buttons is visible.
            ToolsForUI.AddClickEvent(m_objMultiDelete, OnClickMultiDelete);
            ToolsForUI.AddClickEvent(m_objConfirmDelete, OnClickConfirmDelete);
            ToolsForUI.AddClickEvent(m_objRerurn, OnClickDeleteReturn);
            if (AddFriend != null)
            {
                // Opening add, apply, look or gift closes the emoji picker first. The handler is
                // removed before it is added so repeated Init calls keep a single copy on each
                // button.
                UIEventListener.Get(AddFriend).onClick -= RemoveChatAttachmentChoose;
                UIEventListener.Get(AddFriend).onClick += RemoveChatAttachmentChoose;
            }
            if (ApplicationFriend != null)
            {
                UIEventListener.Get(ApplicationFriend).onClick -= RemoveChatAttachmentChoose;
                UIEventListener.Get(ApplicationFriend).onClick += RemoveChatAttachmentChoose;
            }
            if (LookLook != null)
            {
                UIEventListener.Get(LookLook).onClick -= RemoveChatAttachmentChoose;
                UIEventListener.Get(LookLook).onClick += RemoveChatAttachmentChoose;
            }
            if (SendGift != null)
            {
                UIEventListener.Get(SendGift).onClick -= RemoveChatAttachmentChoose;
                UIEventListener.Get(SendGift).onClick += RemoveChatAttachmentChoose;
            }
            // The base Init runs last, after every handler and event is in place.
            base.Init();
        }

        #endregion

        /// <summary>
        /// Closes the emoji picker if it is open: releases it, removes its object and clears the
        /// field, so the next emoji click creates a fresh picker. The argument is ignored, which
        /// lets other methods call it with null.
        /// </summary>
        private void RemoveChatAttachmentChoose(GameObject go)
        {
            if (m_aUiMainChatAttachmentChoosePanel != null)
            {
                m_aUiMainChatAttachmentChoosePanel.Release();
                UiLogic.RemovePanel(m_aUiMainChatAttachmentChoosePanel.gameObject);
                m_aUiMainChatAttachmentChoosePanel = null;
            }
        }

        /// <summary>
        /// An emoji or attachment string is appended only if the input plus the new text stays
        /// within 100 bytes as measured by GetByteCount. An attachment that does not fit is dropped
        /// whole, not cut to size.
        /// </summary>
        private void OnInsertAttachment(string strAttach)
        {
            if (Enter && ToolsForUI.GetByteCount(Enter.value + strAttach) <= 100)
                Enter.value += strAttach;
        }

        /// <summary>
        /// Null means the picker is closed. ExpressionButtonDown and RemoveChatAttachmentChoose
        /// keep this field and the picker's object in step.
        /// </summary>
        private UiMainChatAttachmentChoosePanel m_aUiMainChatAttachmentChoosePanel = null;

        /// <summary>
        /// Toggles the emoji picker. If it is closed, the picker prefab is created under
        /// ExpressionRoot and given the prefab path for its face list. If it is open, it is
        /// released and removed.
        /// </summary>
        private void ExpressionButtonDown(GameObject go)
        {
            if (m_aUiMainChatAttachmentChoosePanel == null)
            {
                //创建自己聊天窗口表情挂点
                if (ExpressionRoot != null)
                {
                    GameObject theOtherChatPanel = m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_faceModel.prefab", ExpressionRoot.transform) as GameObject;
                    if (theOtherChatPanel != null)
                    {
                        theOtherChatPanel.transform.localPosition = Vector3.zero;
                        theOtherChatPanel.transform.localScale = Vector3.one;
                        m_aUiMainChatAttachmentChoosePanel = theOtherChatPanel.GetComponent<UiMainChatAttachmentChoosePanel>();
                        if (m_aUiMainChatAttachmentChoosePanel != null)
                        {
                            m_aUiMainChatAttachmentChoosePanel.strChatFacePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_facelistmodel.prefab";
                            // The picker's depth is 100 above the stored base, which places it
                            // above the panels that RefreshDepth sets just over that base.
                            m_aUiMainChatAttachmentChoosePanel.Init(m_logic, m_PanelDepth + 100);
                        }
                    }
                }
            }
            else
            {
                m_aUiMainChatAttachmentChoosePanel.Release();
                UiLogic.RemovePanel(m_aUiMainChatAttachmentChoosePanel.gameObject);
                m_aUiMainChatAttachmentChoosePanel = null;
            }

        }

        /// <summary>
        /// 申请好友按钮回调
        /// </summary>
        /// <param name="go"></param>
        private void AddStrangerButton(GameObject go)
        {
            // Sends a friend request for the displayed role and marks the first matching entry in
            // RecommendList with bIsApplyFriend, so the recommendation shows as already applied
            // even though the role still has no friendship value. Nothing is sent when no role is
            // selected.
            if (m_ThisFriendInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.SocialLogic.SendApplyFriendMsg(m_ThisFriendInfo.RoleId);
                //很多非好友的推荐好友列表，申请好友后无好友度，所以需要已赠送设定下，做前端显示
                for (int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].RoleId == m_ThisFriendInfo.RoleId)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].bIsApplyFriend = true;
                        break;
                    }
                }
            }
            RemoveChatAttachmentChoose(null);
        }

        /// <summary>
        /// 删除好友按钮回调
        /// </summary>
        /// <param name="go"></param>
        private void DeleteFriendButton(GameObject go)
        {
            // Chooses the removal route by relationship. A real friend goes through
            // m_logic.OnClickDeleate. Any other role is only dropped from the recent-contact list
            // here, and theFriendNumChange fires if something listens to it. The emoji picker
            // closes in every case.
            if (m_ThisFriendInfo != null)
            {
                //判断删除的是好友还是和最近联系人
                if (m_logic.MoudlePlay.SocialLogic.IsMyFriend(m_ThisFriendInfo.RoleId))
                {
                    m_logic.OnClickDeleate();
                }
                else
                {
                    //此处的走向是最近聊天人中直接删除（没有和好友关系）
                    m_logic.MoudlePlay.SocialLogic.RemovRecentFriendInfo(m_ThisFriendInfo.RoleId);
                    if (m_logic.theFriendNumChange != null)
                    {
                        m_logic.theFriendNumChange();
                    }
                }

            }
            RemoveChatAttachmentChoose(null);
        }

        /// <summary>
        /// True from the press until the matching release, so each press ends in at most one
        /// SendRecord or CancelRecord call.
        /// </summary>
        private bool m_bIsRecord = false;

        /// <summary>
        /// 按住说话回调
        /// </summary>
        /// <param name="state"></param>
        private void PressHoldButtom(GameObject go, bool state)
        {
            // Pressing starts a private-channel recording for the displayed role. Releasing while
            // still over this button sends it, and releasing anywhere else cancels it. For
            // example, press, drag off the button and let go leads to CancelRecord. The flag is
            // set on every press, even when no role is selected and nothing started recording.
            if (state)
            {
                if (m_ThisFriendInfo != null)
                    m_logic.MoudlePlay.SocialLogic.RecordSound(E_ChannelType.CHANNEL_PRIVATE, m_ThisFriendInfo.RoleId);
                m_bIsRecord = true;
            }
            else
            {
                if (UICamera.hoveredObject == go)
                {
                    if (m_bIsRecord)
                    {
                        m_bIsRecord = false;
                        m_logic.MoudlePlay.SocialLogic.SendRecord();
                    }
                }
                else
                {
                    if (m_bIsRecord)
                    {
                        m_bIsRecord = false;
                        m_logic.MoudlePlay.SocialLogic.CancelRecord();
                    }
                }
            }
        }

        /// <summary>
        /// 设置按钮的文字，通过txt表的ID
        /// </summary>
        /// <param name="aBtn"></param>
        /// <param name="nStrID"></param>
        protected void SetBtnText(GameObject aBtn, int nStrID)
        {
            // Quietly does nothing for a null button or a text ID missing from TxtData. Otherwise
            // it writes that text into the first UILabel found under the button.
            if (aBtn == null)
                return;

            if (!AData<TxtData>.Dict.ContainsKey(nStrID))
                return;

            UILabel aLabel = aBtn.GetComponentInChildren<UILabel>();

            if (aLabel != null)
                aLabel.text = AData<TxtData>.Dict[nStrID].Txt;
        }

        /// <summary>
        /// 发送按钮回调    
        /// </summary>
        /// <param name="go"></param>
        private void SendButton(GameObject go)
        {
            // Sends only when a role is selected, the input exists and the text is not empty, then
            // clears the input. The emoji picker is closed whether or not anything was sent.
            if (m_ThisFriendInfo != null && Enter != null && !string.IsNullOrEmpty(Enter.value))
            {
                m_logic.MoudlePlay.SocialLogic.SendMessage(E_ChannelType.CHANNEL_PRIVATE, Enter.value, m_ThisFriendInfo.RoleId, string.Empty, 0);
                Enter.value = string.Empty;
            }
            if (m_aUiMainChatAttachmentChoosePanel != null)
            {
                m_aUiMainChatAttachmentChoosePanel.Release();
                UiLogic.RemovePanel(m_aUiMainChatAttachmentChoosePanel.gameObject);
                m_aUiMainChatAttachmentChoosePanel = null;
            }
        }

        /// <summary>
        /// 显示输入，隐藏语音
        /// </summary>
        /// <param name="go"></param>
        private void ToEnterRoot(GameObject go)
        {
            if (VoiceRoot != null)
                VoiceRoot.SetActive(false);

            if (EnterRoot != null)
                EnterRoot.SetActive(true);

            if (SwitchToEnterRoot != null)
                SwitchToEnterRoot.SetActive(false);

            if (SwitchToVoiceRoot != null)
                SwitchToVoiceRoot.SetActive(true);
        }

        /// <summary>
        /// 显示语音，隐藏输入
        /// </summary>
        /// <param name="go"></param>
        private void ToVoiceRoot(GameObject go)
        {
            // Shows the voice controls. The hold-to-talk caption is chosen from two text IDs by
            // IsVoiceUploading, so it matches the upload state each time voice mode is entered.
            if (VoiceRoot != null)
            {
                VoiceRoot.SetActive(true);
                if (PressHold != null)
                {
                    if (m_logic.MoudlePlay.SocialLogic.IsVoiceUploading)
                        SetBtnText(PressHold, 90090821);
                    else
                        SetBtnText(PressHold, 90090823);
                }
            }
            if (EnterRoot != null)
                EnterRoot.SetActive(false);

            if (SwitchToEnterRoot != null)
                SwitchToEnterRoot.SetActive(true);

            if (SwitchToVoiceRoot != null)
                SwitchToVoiceRoot.SetActive(false);
        }

        #region 方法
        /// <summary>
        /// 经过N帧后。选定跳转
        /// </summary>
        /// <param name="iTarget"></param>
        private void ForHowManyFramesAfterCallBack(object iTarget)
        {
            if (eFriendMainModelPanel == FriendMainModelPanel.MyFriend)
            {
                // MyFriendButton returns at once when eFriendMainModelPanel is already MyFriend,
                // so the mode is moved off it first to let the tab be built.
                eFriendMainModelPanel = FriendMainModelPanel.Recent;
                MyFriendButton(null);
                // m_bIsInit turns true only after the first tab is built. From then on JumpRoleID
                // ignores the preset jump id and selects the first selectable row.
                m_bIsInit = true;
            }
            else
            {
                // When recent contacts exist, the Recent tab opens, and the mode is first set to
                // MyFriend so RecentButton does not return early. With no recent contacts, the
                // friend tab opens instead; that path needs no trick because the mode is not
                // MyFriend there.
                if (m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count > 0)
                {
                    eFriendMainModelPanel = FriendMainModelPanel.MyFriend;
                    RecentButton(null);
                }
                else
                    MyFriendButton(null);
                m_bIsInit = true;
            }
        }

        /// <summary>
        /// 进入我的好友列表状态
        /// </summary>
        /// <param name="go"></param>
        private void MyFriendButton(GameObject go)
        {
            // The application badge and red points are refreshed before the early return, so
            // clicking the tab that is already open still updates them.
            SetTheFriendRedPointAndNum();
            if (eFriendMainModelPanel == FriendMainModelPanel.MyFriend)
                return;

            // Tabs cannot change while Delete mode is on. A notice is shown and the other toggle
            // is set back on, so the tab strip keeps showing the current tab.
            if (m_eCurrentFriendPanelType == FriendPanelShowType.Delete)
            {
                m_logic.MoudlePlay.ShowNotice(90162995, (int)ShowNoticeType.ChatInfo);
                if (Recent != null)
                    Recent.Set(true);
                return;
            }

            eFriendMainModelPanel = FriendMainModelPanel.MyFriend;

            if (FriendNember != null)
                FriendNember.gameObject.SetActive(true);

            if (FriendNemberTitle != null)
                FriendNemberTitle.text = CTools.GetTextByStrID(90160975);

            if (MyFriend != null)
                MyFriend.Set(true);

            // The list now comes from SocialLogic.FriendList, so OnAddTheFriendItem and the delete
            // helpers index into friend data from here on.
            m_ArrFriendTableListFriendInfo = m_logic.MoudlePlay.SocialLogic.FriendList;

            // Unless a removal is being handled, the jump target becomes the first selectable
            // friend as chosen by GetSelectRoleIndex. Once m_bIsRemove is set, the existing target
            // is kept.
            if (m_ArrFriendTableListFriendInfo.Count > 0 && !m_bIsRemove)
                m_logic.m_JumpRoleID = m_ArrFriendTableListFriendInfo[GetSelectRoleIndex()].RoleId;

            JumpRoleID();

            ReSetAll();
        }

        /// <summary>
        /// 进入最近联系人状态
        /// </summary>
        /// <param name="go"></param>
        private void RecentButton(GameObject go)
        {
            SetTheFriendRedPointAndNum();
            if (eFriendMainModelPanel == FriendMainModelPanel.Recent)
                return;

            // Same Delete-mode refusal as MyFriendButton, with the friend toggle set back on
            // instead.
            if (m_eCurrentFriendPanelType == FriendPanelShowType.Delete)
            {
                m_logic.MoudlePlay.ShowNotice(90162995, (int)ShowNoticeType.ChatInfo);
                if (MyFriend != null)
                    MyFriend.Set(true);
                return;
            }

            eFriendMainModelPanel = FriendMainModelPanel.Recent;

            if (FriendNember != null)
                FriendNember.gameObject.SetActive(false);


            if (FriendNemberTitle != null)
                FriendNemberTitle.text = CTools.GetTextByStrID(90160974);

            if (Recent != null)
                Recent.Set(true);

            // The list now comes from SocialLogic.RecentFriendInfo, which is the source for cells
            // and deletions on this tab.
            m_ArrFriendTableListFriendInfo = m_logic.MoudlePlay.SocialLogic.RecentFriendInfo;

            // Unlike the friend tab, this also requires m_bIsInit. On the first opening, a jump id
            // set before the window opened is kept and used to select that role.
            if (m_ArrFriendTableListFriendInfo.Count > 0 && !m_bIsRemove && m_bIsInit)
                m_logic.m_JumpRoleID = m_ArrFriendTableListFriendInfo[GetSelectRoleIndex()].RoleId;

            JumpRoleID();

            ReSetAll();
        }

        /// <summary>
        /// 设置红点与其数量
        /// </summary>
        private void SetTheFriendRedPointAndNum()
        {
            // The application badge shows only while ApplyFriendList has entries, and its label
            // shows the count. The tab red points are then recomputed by SetRedPoint.
            if (theRedPoint_ApplyFor_1 != null && CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList != null)
            {
                theRedPoint_ApplyFor_1.SetActive(CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count > 0);
                SetUIlabel(theRedPoint_ApplyFor_num_1, CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count.ToString());
            }
            SetRedPoint();
        }

        /// <summary>
        /// 跳转地址
        /// </summary>
        private void JumpRoleID()
        {
            // With an empty list nothing changes, and the right side keeps the last shown role.
            // Otherwise the target row is found: after init it is the first selectable row; a
            // target id of 0 also means the first selectable row; any other id is searched for by
            // RoleId, falling back to row 0 when absent. For example, with ids 110, 205, 318 and
            // target 318, index 2 is used, and with target 999, index 0 is used.
            if (m_ArrFriendTableListFriendInfo.Count == 0)
                return;

            if (m_bIsInit)
                m_logic.m_JumpRoleID = m_ArrFriendTableListFriendInfo[GetSelectRoleIndex()].RoleId;

            if (FriendTable != null)
            {
                GoToIndex = -1;
                if (m_logic.m_JumpRoleID == 0)
                {
                    GoToIndex = GetSelectRoleIndex();
                }
                else
                {
                    for (int i = 0; i < m_ArrFriendTableListFriendInfo.Count; i++)
                    {
                        if (m_ArrFriendTableListFriendInfo[i].RoleId == m_logic.m_JumpRoleID)
                        {
                            GoToIndex = i;
                            break;
                        }
                    }

                    if (GoToIndex == -1)
                        GoToIndex = 0;
                }
                // The jump id is rewritten from the chosen row, so it always names a role that is
                // in the current list before that role is shown.
                m_logic.m_JumpRoleID = m_ArrFriendTableListFriendInfo[GoToIndex].RoleId;
                //添加当前好友数据
                ClickTheHeadIcon(m_ArrFriendTableListFriendInfo[GoToIndex]);
            }
        }

        /// <summary>
        /// 删除私聊人物
        /// </summary>
        /// <param name="roleID"></param>
        void RemovFriendPrivateChat(int roleID)
        {
            // Marks that a removal is in progress, so later tab switches keep the jump id, and
            // aims at the removed role. After init, JumpRoleID replaces that id with the first
            // selectable row. The list is then rebuilt and scrolled to GoToIndex, with false
            // passed for RefreshCellCount's refresh flag.
            m_bIsRemove = true;
            m_logic.m_JumpRoleID = roleID;

            JumpRoleID();
            ReSetAll(true, false);
        }

        /// <summary>
        /// 刷新私聊人物
        /// </summary>
        /// <param name="roleID"></param>
        void FreshPrivateChatRole(int RoleID, bool isRefreshRedPoint)
        {
            // On the Recent tab, when SocialLogic flags that the contact list changed, the list is
            // reloaded from m_RecentFriendInfo, sorted by LastTimeSort, rebuilt without scrolling
            // and the flag is cleared. Otherwise only the existing cells are refreshed. On the
            // friend tab the cells are rebuilt without scrolling. The displayed role is then
            // redrawn, which rebuilds its chat; if none is selected, ClickTheHeadIcon returns at
            // once.
            if (eFriendMainModelPanel == FriendMainModelPanel.Recent)
            {
                if (m_logic.MoudlePlay.SocialLogic.isRefreshPrivateChatRoleList)
                {
                    //添加最近联系人列表
                    m_ArrFriendTableListFriendInfo = m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo;
                    m_ArrFriendTableListFriendInfo.Sort(m_logic.MoudlePlay.SocialLogic.LastTimeSort);
                    ReSetAll(false);
                    m_logic.MoudlePlay.SocialLogic.isRefreshPrivateChatRoleList = false;
                }
                else
                {
                    if (FriendTable != null)
                        FriendTable.Refresh();
                }
            }
            else
            {
                ReSetAll(false, false);
            }
            ClickTheHeadIcon(m_ThisFriendInfo);
        }

        /// <summary>
        /// 重置列表
        /// </summary>
        private void ReSetAll(bool isGotoIndex = true, bool isRefresh = true)
        {
            // Order matters: button visibility first, then every cell is released through
            // OnReleaseFriendItemPanel, then the cell count is set, which builds cells through
            // OnAddTheFriendItem, then the scroll. isGotoIndex false keeps the current scroll
            // position, and isRefresh is passed on to RefreshCellCount.
            RefreshBottomBtns();

            if (FriendTable != null)
                FriendTable.Release(OnReleaseFriendItemPanel);

            if (FriendTable != null && m_ArrFriendTableListFriendInfo != null)
                FriendTable.RefreshCellCount(m_ArrFriendTableListFriendInfo.Count, isRefresh);

            // Covers the unresolved -1 left when JumpRoleID found an empty list or no FriendTable,
            // so GotoIndex never receives a negative index.
            if (GoToIndex <= 0)
            {
                GoToIndex = 0;
            }


            if (FriendTable != null && isGotoIndex)
                FriendTable.GotoIndex(GoToIndex);
        }


        /// <summary>
        /// 生成新的好友信息单元      
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private GameObject OnAddTheFriendItem(int _nIndex)
        {
            //获取编号位置的物件。
            GameObject newItem = null;
            // A cell waiting in the list's queue is reused; only when none is queued is the row
            // prefab created under FriendTable.
            if (FriendTable != null)
            {
                if (FriendTable.CellQueue.Count > 0)
                {
                    newItem = FriendTable.CellQueue.Dequeue();
                }
            }


            //验证。
            if (newItem == null)
            {
                //创建聊天界面
                newItem = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMain_filtrateListModel.prefab", FriendTable.transform);
            }

            if (newItem != null)
            {
                UiFriendSystemItemPanel FriendInfo = newItem.GetComponent<UiFriendSystemItemPanel>();
                // An object without UiFriendSystemItemPanel cannot show a row, so it is removed
                // and null is returned for this index.
                if (FriendInfo == null)
                {
                    m_logic.RemovePanel(newItem);
                    return null;
                }

                // Clicking the row shows the role through RefreshTheHeadIcon, the head icon opens
                // the role menu, and both close the emoji picker through RemoveChatAttachment. The
                // current mode goes into SetData so Delete mode shows the selection controls.
                FriendInfo.ShowMyFriendInfo = RefreshTheHeadIcon;
                FriendInfo.ClickTheHeadIcon = OnClickTheFriendHeadIcon;
                FriendInfo.RemoveChatAttachment = RemoveChatAttachmentChoose;
                FriendInfo.SetData(theFriendItemType.theFriend, m_ArrFriendTableListFriendInfo[_nIndex], m_eCurrentFriendPanelType);

                // Only the row whose RoleId equals the jump id is highlighted, so the list
                // highlight follows ClickTheHeadIcon, which updates that id.
                if (m_logic.m_JumpRoleID == m_ArrFriendTableListFriendInfo[_nIndex].RoleId)
                {
                    FriendInfo.SetSelect(true);
                }
                else
                {
                    FriendInfo.SetSelect(false);
                }
            }

            return newItem;
        }

        /// <summary>
        /// 点击好友自定义菜单
        /// </summary>
        /// <param name="_info"></param>
        private void OnClickTheFriendHeadIcon(FriendInfo _info)
        {
            // The menu flag is true when the role's friendship value is 0 or below, the same
            // cut-off at which RefreshTheFriendShip hides the friendship section and may offer the
            // add button.
            m_logic.OpenTheFriendMenuBtn(_info, _info.nFavor <= 0);
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        void SetRedPoint()
        {
            // Scans the recent contacts. The displayed role's unread mark is cleared to 0 and the
            // list is refreshed, so viewing a chat counts as reading it. Any other entry still
            // marked turns on the Recent badge, and also the friend-tab badge if that role is a
            // friend. For example, two unread contacts where only one is a friend turn both badges
            // on. The left-menu Relation_Fun red point follows the Recent badge.
            bool isShow = false;
            bool isMyFriend = false;
            for (int i = 0; i < m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count; i++)
            {
                if (m_ThisFriendInfo != null && m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].RoleId == m_ThisFriendInfo.RoleId && m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].PrivateMsgRedKey > 0)
                {
                    m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].PrivateMsgRedKey = 0;
                    FriendTable.Refresh();
                }

                if (m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].PrivateMsgRedKey > 0)
                {
                    if (m_logic.MoudlePlay.SocialLogic.IsMyFriend(m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].RoleId))
                        isMyFriend = true;
                    isShow = true;
                }

            }

            if (m_RecentRedPoint != null)
                m_RecentRedPoint.RedPointStateChange(isShow);

            if (m_MyFriendRedPoint != null)
                m_MyFriendRedPoint.RedPointStateChange(isMyFriend);

            //改变左侧列表红点
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Relation_Fun, isShow);
        }

        /// <summary>
        /// 刷新作者头像与点击时间
        /// </summary>
        /// <param name="_obj"></param>
        private void RefreshTheHeadIcon(FriendInfo obj)
        {
            // Row-click path: shows the role like ClickTheHeadIcon and also refreshes the list so
            // the highlight moves to the clicked row.
            ClickTheHeadIcon(obj, true);
        }

        /// <summary>
        /// 点击作者头像
        /// </summary>
        /// <param name="obj"></param>
        private void ClickTheHeadIcon(FriendInfo obj, bool isRefresh = false)
        {
            // A null role changes nothing. Otherwise the role becomes both the displayed role and
            // the jump target before SetRedPoint runs, so its own unread mark is cleared in that
            // pass.
            if (obj == null)
            {
                return;
            }
            m_ThisFriendInfo = obj;
            m_logic.m_JumpRoleID = m_ThisFriendInfo.RoleId;



            SetRedPoint();

            if (obj != null)
            {
                m_logic.CurSelectFriendInfo = obj;


                // The head icon comes from the RoleBase entry for the role's career, picked by
                // sex; an unknown career leaves the previous icon in place.
                if (AData<RoleBase>.Dict.ContainsKey(obj.Career))
                {
                    RoleBase _roleBase = null;
                    if (AData<RoleBase>.Dict.TryGetValue(obj.Career, out _roleBase))
                    {
                        SetUISprite(FriendIcon, _roleBase.GetHeadIconBySex((E_Sex)obj.Sex));
                    }
                }

                SetHonorIconByID(FriendTitle, obj.nHonorLevel, obj.Career);

                //是否巅峰玩家
                if (obj.Level >= GameConfigData.Get().player_max_level)
                {
                    SetUIlabel(FriendLevel, obj.Peaklevel.ToString());
                    CTools.SetActive(PeakLevel, true);
                }
                else
                {
                    CTools.SetActive(PeakLevel, false);
                    SetUIlabel(FriendLevel, obj.Level.ToString());
                }

                SetUIlabel(FriendName, obj.Name);


                // Sex 0 uses one gender icon ID and every other value uses the second.
                if (obj.Sex == 0)
                {
                    SetIcon(FriendGender, 91202386);
                }
                else
                {
                    SetIcon(FriendGender, 91202387);
                }

                if (FriendGender != null && FriendName != null)
                {
                    // The gender icon sits 20 units past the name label's x plus its width, on the
                    // same row. For example, a name at x 100 that is 80 wide puts the icon at x
                    // 200.
                    FriendGender.transform.localPosition = new Vector3(FriendName.width + FriendName.transform.localPosition.x + 20, FriendName.transform.localPosition.y, FriendName.transform.localPosition.z);
                }


                RefreshTheFriendShip(obj.nFavor);
            }

            // A chat record that exists but is not yet set up is handed to SetCurrPrivateChatRole,
            // and no bubbles are rebuilt here. Any other case, including no record at all,
            // destroys the old bubbles and rebuilds them from ltChatList, which yields an empty
            // chat when there is no record.
            CLogicSocial.CPrivateChatRoleInfo theChatRoleInfo = GetAPrivateChatRoleInfo(obj.RoleId);

            //未拥有聊天信息，则设置聊天信息
            if (theChatRoleInfo != null && !theChatRoleInfo.m_bIsInit)
            {
                m_logic.MoudlePlay.SocialLogic.SetCurrPrivateChatRole(theChatRoleInfo);
            }
            else
            {
                if (m_ArrObj != null)
                {
                    for (int i = 0; i < m_ArrObj.Count; i++)
                    {
                        m_logic.RemovePanel(m_ArrObj[i]);
                    }
                    m_ArrObj.Clear();
                }
                if (ChatTable != null && theChatRoleInfo != null && theChatRoleInfo.ltChatList != null)
                {
                    CLogicSocial.CChatMsgInfo LastMsg = null;
                    for (int i = 0; i < theChatRoleInfo.ltChatList.Count; i++)
                    {
                        //时间模块生产
                        if (LastMsg != null)
                        {
                            //判断时差是否达到配置的间隔，达到则显示时间
                            if ((theChatRoleInfo.ltChatList[i].m_SendTime - LastMsg.m_SendTime) / 60 >= GameConfigData.Get().time_interval)
                            {
                                //创建聊天界面
                                GameObject theOtherChatPanel = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_timeModel.prefab", ChatTable.transform);
                                if (theOtherChatPanel != null)
                                {
                                    theOtherChatPanel.transform.localScale = Vector3.one;
                                    UILabel theText = theOtherChatPanel.GetComponentInChildren<UILabel>();
                                    if (null != theText)
                                    {
                                        // The stamp shows the message's send time as hours and
                                        // minutes in invariant format, for example 09:05.
                                        theText.text = CTools.ConvertIntDateTime(theChatRoleInfo.ltChatList[i].m_SendTime).ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                    }
                                    m_ArrObj.Add(theOtherChatPanel);
                                }
                            }
                            LastMsg = theChatRoleInfo.ltChatList[i];
                        }
                        else
                        {
                            LastMsg = theChatRoleInfo.ltChatList[i];
                        }
                        //礼物生产
                        if (theChatRoleInfo.ltChatList[i].m_eChatShowType == E_ChatShowType.Gift)
                        {

                            GameObject newItem = m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_GiftModel.prefab", ChatTable.transform);
                            if (newItem != null)
                            {
                                UiSystemCharItemPanel aUiSystemCharItemPanel = newItem.GetComponent<UiSystemCharItemPanel>();
                                if (aUiSystemCharItemPanel == null)
                                {
                                    UiLogic.RemovePanel(newItem);
                                    return;
                                }

                                newItem.transform.localPosition = Vector3.zero;
                                newItem.transform.localScale = Vector3.one;
                                aUiSystemCharItemPanel.UiLogic = UiLogic;
                                aUiSystemCharItemPanel.Init();
                                aUiSystemCharItemPanel.ShowFinished();
                                aUiSystemCharItemPanel.SetUpData(theChatRoleInfo.ltChatList[i]);
                                m_ArrObj.Add(newItem);
                            }
                        } //我的聊天信息
                        else if (theChatRoleInfo.ltChatList[i].m_nRoleId == m_logic.MoudlePlay.RoleInfo.RoleId)
                        {
                            //创建聊天界面
                            GameObject theOtherChatPanel = m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_selfChatModel.prefab", ChatTable.transform);
                            if (theOtherChatPanel != null)
                            {
                                theOtherChatPanel.transform.localPosition = Vector3.zero;
                                theOtherChatPanel.transform.localScale = Vector3.one;
                                ChatItem theCharItemUiPanel = theOtherChatPanel.GetComponent<ChatItem>();
                                if (theCharItemUiPanel != null)
                                {
                                    theCharItemUiPanel.SetContent(theChatRoleInfo.ltChatList[i], m_logic, PlayVoice);
                                    // Subscribing TranslateCallBack lets a bubble whose text
                                    // changes after translation trigger a new layout of the chat
                                    // table.
                                    theCharItemUiPanel.EventTranslateCallBackPrivateChat += TranslateCallBack;
                                }
                                m_ArrObj.Add(theOtherChatPanel);
                            }
                        } //其次则为他人聊天信息
                        else
                        {
                            //创建聊天界面
                            GameObject theOtherChatPanel = m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_otherChatModel.prefab", ChatTable.transform);
                            if (theOtherChatPanel != null)
                            {
                                theOtherChatPanel.transform.localPosition = Vector3.zero;
                                theOtherChatPanel.transform.localScale = Vector3.one;
                                ChatItem theCharItemUiPanel = theOtherChatPanel.GetComponent<ChatItem>();
                                if (theCharItemUiPanel != null)
                                {
                                    theCharItemUiPanel.SetContent(theChatRoleInfo.ltChatList[i], m_logic, PlayVoice);
                                    theCharItemUiPanel.EventTranslateCallBackPrivateChat += TranslateCallBack;
                                }
                                m_ArrObj.Add(theOtherChatPanel);
                            }
                        }
                    }

                    //更新聊天挂接点位置
                    ChatTable.Reposition();


                    if (ChatTableScrollView != null)
                    {
                        ChatTableScrollView.ResetPosition();
                        ChatTableScrollView.verticalScrollBar.value = 1;
                    }

                }
            }

            // The couple background shows only when the selected role is the player's mate;
            // RefreshMateState applies the same test when the couple state changes.
            ToolsForUI.FastSetActive(MateChatBgObj, m_logic.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(m_logic.CurSelectFriendInfo.RoleId));

            // Only RefreshTheHeadIcon passes true, so clicks that come from inside the list
            // refresh the cells and other callers avoid an extra refresh.
            if (isRefresh)
            {
                if (FriendTable != null)
                    FriendTable.Refresh();
            }
        }

        /// <summary>
        /// After a translated bubble changes size, the table is laid out again and the scroll bar
        /// is put back to its earlier value, so the reader's place in the chat is kept.
        /// </summary>
        void TranslateCallBack(Transform t)
        {
            ChatTable.Reposition();
            if (ChatTableScrollView != null)
            {
                float w2n = ChatTableScrollView.verticalScrollBar.value;
                ChatTableScrollView.ResetPosition();
                ChatTableScrollView.verticalScrollBar.value = w2n;
            }
        }

        /// <summary>
        /// 播放聊天的声音
        /// </summary>
        /// <param name="aVoice"></param>
        private void PlayVoice(CLogicSocial.CChatMsgInfo aVoice)
        {
            // Hands the clicked voice message to SocialLogic.ClickSound. The bubble animation is
            // started and stopped by OnStartPlaySound and OnEndPlaySound when SocialLogic raises
            // its play events.
            CMoudlePlay aMoudlePlay = m_logic.MoudlePlay;

            aMoudlePlay
            .SocialLogic
            .ClickSound(aVoice);
        }

        void OnStartPlaySound(CLogicSocial.CChatMsgInfo aMsg)
        {
            // A message whose bubble is not on screen, such as one from another role's chat, finds
            // no item and nothing plays.
            ChatItem aChatItem = GetAimChatItem(aMsg);

            if (aChatItem && aChatItem.VoicePanel)
                aChatItem.VoicePanel.Play();
        }

        void OnEndPlaySound(CLogicSocial.CChatMsgInfo aMsg)
        {
            ChatItem aChatItem = GetAimChatItem(aMsg);

            if (aChatItem && aChatItem.VoicePanel)
                aChatItem.VoicePanel.Stop();
        }

        /// <summary>
        /// Matches by reference against the ChatInfo of each spawned object's ChatItem and returns
        /// the first match. Objects without a ChatItem, or whose ChatInfo is null, are skipped;
        /// with no match the result is null.
        /// </summary>
        ChatItem GetAimChatItem(CLogicSocial.CChatMsgInfo aMsg)
        {
            for (int i = 0; i < m_ArrObj.Count; i++)
            {
                ChatItem aChatItem = m_ArrObj[i].GetComponent<ChatItem>();

                if (aChatItem != null && aChatItem.ChatInfo != null)
                    if (aChatItem.ChatInfo == aMsg)
                        return aChatItem;
            }

            return null;
        }


        /// <summary>
        /// 获取一个聊天人
        /// </summary>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        private CLogicSocial.CPrivateChatRoleInfo GetAPrivateChatRoleInfo(int RoleID)
        {
            // Returns the first private-chat record whose m_nRoleId matches, or null when the role
            // has none; ClickTheHeadIcon treats null as an empty chat.
            CLogicSocial.CPrivateChatRoleInfo a = null;
            for (int i = 0; i < m_logic.MoudlePlay.SocialLogic.PrivateChatRoleList.Count; i++)
            {
                if (m_logic.MoudlePlay.SocialLogic.PrivateChatRoleList[i].m_nRoleId == RoleID)
                {
                    return m_logic.MoudlePlay.SocialLogic.PrivateChatRoleList[i];
                }
            }

            return a;
        }

        /// <summary>
        /// 刷新情侣状态
        /// </summary>
        void RefreshMateState()
        {
            // Same couple-background test as ClickTheHeadIcon, run on the role in
            // CurSelectFriendInfo.
            ToolsForUI.FastSetActive(MateChatBgObj, m_logic.MoudlePlay.SocialLogic.MarryLogic.IsMyMate(m_logic.CurSelectFriendInfo.RoleId));
        }

        /// <summary>
        /// 刷新相关友好度界面
        /// </summary>
        void OnRefreshTheFavor(int _friendID, int _FriendValue)
        {
            //更新最近联系人好友度
            if (m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo != null)
            {
                // The new friendship value is written into the first matching entry of the recent
                // list and of the friend list, so both tabs show it. The right side is redrawn
                // only when the change is for the displayed role, and the list cells are refreshed
                // in every case.
                for (int i = 0; i < m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count; i++)
                {
                    if (m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].RoleId == _friendID)
                    {
                        m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo[i].nFavor = _FriendValue;
                        break;
                    }
                }
            }

            //更新好友列表联系人好友度
            if (m_logic.MoudlePlay.SocialLogic.FriendList != null)
            {
                for (int i = 0; i < m_logic.MoudlePlay.SocialLogic.FriendList.Count; i++)
                {
                    if (m_logic.MoudlePlay.SocialLogic.FriendList[i].RoleId == _friendID)
                    {
                        m_logic.MoudlePlay.SocialLogic.FriendList[i].nFavor = _FriendValue;
                        break;
                    }
                }
            }


            if (m_ThisFriendInfo!=null)
            {
                if (_friendID == m_ThisFriendInfo.RoleId)
                {
                    RefreshTheFriendShip(_FriendValue);
                }
            }

            //好友度变化，自己和对方均要刷新列表和商城功能，因为有商城bug
            if (FriendTable != null)
                FriendTable.Refresh();
        }

        /// <summary>
        /// 刷新好友度
        /// </summary>
        void RefreshTheFriendShip(int _friendValue)
        {
            // A value below 1 hides the friendship section and shows the add-stranger button only
            // for role ids below 2000000000; a positive value shows the section and hides the
            // button. Both callers have set m_ThisFriendInfo to a role before calling, and this
            // branch reads its RoleId.
            if (_friendValue < 1)
            {
                if (FriendDegreeRoot != null)
                {
                    FriendDegreeRoot.SetActive(false);
                }

                if (AddStranger != null)
                {
                    AddStranger.SetActive(m_ThisFriendInfo.RoleId < 2000000000);
                }
            }
            else
            {
                if (FriendDegreeRoot != null)
                {
                    FriendDegreeRoot.SetActive(true);
                }

                if (AddStranger != null)
                {
                    AddStranger.SetActive(false);
                }
            }


            string FromFriendName = null, TheNextFriendName = null;
            int CondValue = 0, curentFriendValue = 0;
            // GetTheFriendShipInfo fills in the current tier name, the next tier name and the
            // threshold CondValue through the ref arguments and returns the progress value used
            // for the bar and label.
            curentFriendValue = FriendShipData.GetTheFriendShipInfo(_friendValue, ref FromFriendName, ref TheNextFriendName, ref CondValue);
            SetUIlabel(CurrentFriendDegree, FromFriendName);
            // At the top tier there is no next name, so the next-tier label repeats the current
            // tier name.
            if (!string.IsNullOrEmpty(TheNextFriendName))
            {
                SetUIlabel(NextFriendDegree, TheNextFriendName);
            }
            else
            {
                SetUIlabel(NextFriendDegree, FromFriendName);
            }
            //设定进度条
            if (FriendDegreeBar != null)
            {
                // With a next tier the bar shows progress over the threshold, for example 30 over
                // 120 gives 0.25; at the top tier it is shown full.
                float ThePercentage = 1.0f;
                if (!string.IsNullOrEmpty(TheNextFriendName))
                {
                    ThePercentage = (float)curentFriendValue / CondValue;
                }
                FriendDegreeBar.value = ThePercentage;
            }

            //显示当前好友度
            if (!string.IsNullOrEmpty(TheNextFriendName))
            {
                // The label reads as progress over threshold, for example 30/120, or just the
                // value at the top tier.
                SetUIlabel(FriendDegree, (curentFriendValue) + "/" + CondValue);
            }
            else
            {
                SetUIlabel(FriendDegree, (curentFriendValue).ToString());
            }
        }

        /// <summary>
        /// 设定UISpruit
        /// </summary>
        /// <param name="m_Sprite"></param>
        /// <param name="TheID"></param>
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {

            // A null sprite or null path leaves the sprite unchanged.
            if (m_sprite != null && sourcePath != null)
            {
                SetIcon(m_sprite, sourcePath);
            }
        }

        /// <summary>
        /// 设定Label
        /// </summary>
        /// <param name="m_Label"></param>
        /// <param name="_msg"></param>
        private void SetUIlabel(UILabel m_label, string _msg)
        {

            if (m_label != null)
            {
                // A null message leaves the label's current text, so missing data does not blank
                // what is shown.
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        /// <summary>
        /// 移除被取消的好友面板
        /// </summary>
        /// <param name="aObj"></param>
        private void OnReleaseFriendItemPanel(GameObject aObj)
        {
            // Before the cell is released and removed, its NPC, row-click and emoji-close
            // callbacks are cleared and its highlight is turned off.
            UiFriendSystemItemPanel aTheFriendSystemItemPanel = aObj.GetComponent<UiFriendSystemItemPanel>();
            if (aTheFriendSystemItemPanel != null)
            {
                aTheFriendSystemItemPanel.ShowTheNpcInfo = null;
                aTheFriendSystemItemPanel.ShowMyFriendInfo = null;
                aTheFriendSystemItemPanel.RemoveChatAttachment = null;
                aTheFriendSystemItemPanel.SetSelect(false);
                aTheFriendSystemItemPanel.Release();
            }
            UiLogic.RemovePanel(aObj);
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Delete mode is left and every selection flag in the current list is cleared before
            // teardown, so the next opening starts in Normal mode. The event handlers added in
            // Init are then removed, and the emoji picker, chat bubbles and list cells are
            // destroyed.
            m_eCurrentFriendPanelType = FriendPanelShowType.Normal;
            ClearMultiDeleteInfo();
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventRefreshMateState -= RefreshMateState;
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor -= OnRefreshTheFavor;
            m_logic.MoudlePlay.SocialLogic.EventRemovFriendPrivateChat -= RemovFriendPrivateChat;

            m_logic.MoudlePlay.SocialLogic.EventFreshMainFriendPrivateChat -= FreshPrivateChatRole;

            m_logic.MoudlePlay.SocialLogic.EventInsertAttachment = null;

            m_logic.MoudlePlay.SocialLogic.EventStartPlaySound -= OnStartPlaySound;

            m_logic.MoudlePlay.SocialLogic.EventEndPlaySound -= OnEndPlaySound;

            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner -= SetTheFriendRedPointAndNum;
            //移除表情挂点
            if (m_aUiMainChatAttachmentChoosePanel != null)
            {
                m_aUiMainChatAttachmentChoosePanel.Release();
                UiLogic.RemovePanel(m_aUiMainChatAttachmentChoosePanel.gameObject);
                m_aUiMainChatAttachmentChoosePanel = null;
            }


            if (m_ArrObj != null)
            {
                for (int i = 0; i < m_ArrObj.Count; i++)
                {
                    m_logic.RemovePanel(m_ArrObj[i]);
                }
                m_ArrObj.Clear();
            }

            if (FriendTable != null)
            {
                FriendTable.Release(OnReleaseFriendItemPanel);
            }
            // Dropping the displayed role means the red-point and delete paths treat the panel as
            // having no role selected until a new one is chosen.
            m_ThisFriendInfo = null;
            base.Release();
        }

        /// <summary>
        /// Returns the index of the first row whose RoleId is not 110; an empty list, or one where
        /// every row is 110, gives 0. For example, ids 110, 110, 42 give index 2.
        /// </summary>
        private int GetSelectRoleIndex()
        {
            if (m_ArrFriendTableListFriendInfo != null && m_ArrFriendTableListFriendInfo.Count > 0)
            {
                for (int i = 0; i < m_ArrFriendTableListFriendInfo.Count; i++)
                {
                    if (m_ArrFriendTableListFriendInfo[i].RoleId != 110)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Enters Delete mode, clears any stale selection flags, and rebuilds the list so every
        /// cell receives the new mode through SetData and the bottom buttons swap.
        /// </summary>
        void OnClickMultiDelete(GameObject go)
        {
            //管理类型
            m_eCurrentFriendPanelType = FriendPanelShowType.Delete;
            //清空列表
            ClearMultiDeleteInfo();
            //刷新列表
            ReSetAll();
        }

        void OnClickConfirmDelete(GameObject go)
        {
            // Runs only if the player confirms the question box. It collects the RoleId of every
            // selected row in the current list and sends them with 1 on the friend tab or 2 on the
            // Recent tab. An empty selection still sends an empty list. The mode goes back to
            // Normal before the rebuild so the cells lose their selection controls.
            UiMessageBoxLogic.DelegateBtnCallBack _callBack = () =>
            {
                //管理类型
                m_eCurrentFriendPanelType = FriendPanelShowType.Normal;
                //确认删除
                m_ltDeleteIds.Clear();
                if (m_ArrFriendTableListFriendInfo != null)
                {
                    int count = m_ArrFriendTableListFriendInfo.Count;
                    for (int i = 0; i < count; i++)
                    {
                        FriendInfo friendData = m_ArrFriendTableListFriendInfo[i];
                        if (friendData != null && friendData.bIsSelectDelete)
                        {
                            m_ltDeleteIds.Add(friendData.RoleId);
                        }
                    }
                }

                if (eFriendMainModelPanel == FriendMainModelPanel.MyFriend)
                    CGameMaster.Instance.MoudlePlay.SocialLogic.SendRemoveFriendMsg(m_ltDeleteIds, 1);//发送删除好友请求
                else if (eFriendMainModelPanel == FriendMainModelPanel.Recent)
                    CGameMaster.Instance.MoudlePlay.SocialLogic.SendRemoveFriendMsg(m_ltDeleteIds, 2);//发送删除好友请求

                //清空列表
                ClearMultiDeleteInfo();

                //刷新列表
                ReSetAll();
            };

            // The removal waits for the answer to the question box; closing it without confirming
            // leaves Delete mode and the selections as they are.
            CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162996, _callBack);//是否删除选中的好友？
        }

        void OnClickDeleteReturn(GameObject go)
        {
            ResetToNormal();
        }

        /// <summary>
        /// Public way to leave Delete mode: selections are discarded without sending anything and
        /// the list is rebuilt in Normal mode.
        /// </summary>
        public void ResetToNormal()
        {
            //管理类型
            m_eCurrentFriendPanelType = FriendPanelShowType.Normal;
            //清空列表
            ClearMultiDeleteInfo();
            //刷新列表
            ReSetAll();
        }

        //选择按钮显示状态
        private void RefreshBottomBtns()
        {
            // Normal mode shows multi-delete, add friend and friend applications; Delete mode
            // shows only confirm and return. ReSetAll calls this first on every rebuild.
            bool isNormal = m_eCurrentFriendPanelType == FriendPanelShowType.Normal;
            CTools.SetActive(m_objMultiDelete, isNormal);
            CTools.SetActive(m_objConfirmDelete, !isNormal);
            CTools.SetActive(m_objRerurn, !isNormal);
            CTools.SetActive(AddFriend, isNormal);
            CTools.SetActive(ApplicationFriend, isNormal);

        }


        /// <summary>
        /// Filled fresh inside the confirm callback from the selection flags and cleared again by
        /// ClearMultiDeleteInfo.
        /// </summary>
        private List<int> m_ltDeleteIds = new List<int>();
        //清空选中状态
        private void ClearMultiDeleteInfo()
        {
            // Clears the delete flag on each row of the list currently shown; rows of the other
            // tab keep their flags.
            if (m_ArrFriendTableListFriendInfo != null)
            {
                int count = m_ArrFriendTableListFriendInfo.Count;
                for (int i = 0; i < count; i++)
                {
                    FriendInfo friendData = m_ArrFriendTableListFriendInfo[i];
                    if (friendData != null)
                    {
                        friendData.bIsSelectDelete = false;
                    }
                }
            }
            m_ltDeleteIds.Clear();
        }
        #endregion

    }
}
