/*
 * Runs a tabbed social window with tabs for friends, delegates, the master, marry and brother
 * relations, mail and enemies. Tab clicks first check whether the function is open. They then
 * write the target tab into SocialLogic.CurrentFriendType and call m_logic.OnClickTheToggle. The
 * actual switch happens in ChangeThePanel, which listens to the logic's ChangeThePanelNotice and
 * calls one ChangeTo... method. CurToogleTyep records the tab that is really shown, and every
 * click is compared against it, so a repeated click does nothing. Init subscribes to social,
 * friend-list and logic events, and Release removes them again. The right-hand detail area is
 * shared by the friend and delegate RefreshTheInfo overloads.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.UI;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using LiteExtra;

    /// <summary>
    /// Inherits NGUIDesignerBase. Init, ShowFinished and Release call their base version as the
    /// last step, while SetWindowDepth calls it first and then forwards the depth to the friend
    /// model panel.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiFriendMainDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent under which the friend model prefab is created. Every non-friend tab hides it,
        /// and the friend tab also hides it when there are no friends and no recent contacts.
        /// </summary>
        [SerializeField, Header("好友Panel的父节点")]
        private GameObject theFriendRoot;
        /// <summary>
        /// Detail area for the delegate tab. Only ChangeToTheDelegatePanel activates it, and that
        /// method hides it again when the address book is empty. Every other tab hides it.
        /// </summary>
        [SerializeField, Header("委托人Panel的父节点")]
        private GameObject theFriend_Delegate_Ts;
        /// <summary>
        /// Shared root for the Master, Marry and Brother tabs. All three show it and re-initialise
        /// the same theOtherPanel.
        /// </summary>
        [SerializeField, Header("结义，结婚和师徒界面的父节点")]
        private GameObject theMaster_Marry_Brother_Ts;
        /// <summary>
        /// Activated only by ChangeToFriendPanel and hidden by ChangeToTheDelegatePanel. The other
        /// tabs leave it as it was.
        /// </summary>
        [SerializeField, Header("好友列表")]
        private GameObject theFriendList;
        /// <summary>
        /// Starts hidden in Init. Only the delegate tab activates it.
        /// </summary>
        [SerializeField, Header("委托人列表")]
        private GameObject theDelegateList;
        /// <summary>
        /// Must be assigned, because the three relation tabs call InitPanel on it without checking
        /// for null.
        /// </summary>
        [SerializeField, Header("结婚，结义及师徒Panel")]
        private UiFriendSystemDifferentPanel theOtherPanel;
        /// <summary>
        /// Only ever hidden, which ChangeToFriendPanel does on every friend tab switch.
        /// </summary>
        [SerializeField, Header("友好度按钮")]
        private GameObject theHeartBtn;

        /// <summary>
        /// Its cells are released through OnReleaseFriendItemPanel when the window closes and when
        /// the friend tab is left.
        /// </summary>
        [SerializeField, Header("好友挂点")]
        private RENLABEXListControl m_aListControl_friend;
        /// <summary>
        /// EventSetupObj is set to OnAddTheDelegateItem on each entry to the delegate tab and
        /// cleared in Release. Its CellQueue also serves as the pool that OnAddTheDelegateItem
        /// draws from.
        /// </summary>
        [SerializeField, Header("委托人挂点")]
        private RENLABEXListControl m_aListControl_delegation;

        /// <summary>
        /// Empty-state view. It is shown on the friend tab when there are neither friends nor
        /// recent contacts, and on the delegate tab when the address book is empty. The mail, enemy
        /// and relation tabs hide it.
        /// </summary>
        [SerializeField, Header("无好友或者委托人展示")]
        private GameObject nothingShow;
        /// <summary>
        /// Its text comes from a TxtData entry. If the entry is missing, the label keeps its
        /// previous text.
        /// </summary>
        [SerializeField, Header("无好友展示信息")]
        private UILabel nothingShow_label;

        /// <summary>
        /// The rightInfo_ fields are shared by both RefreshTheInfo overloads, so they hold whatever
        /// the friend or delegate refresh that ran last wrote.
        /// </summary>
        [SerializeField, Header("右侧信息——头像")]
        private UISprite rightInfo_headIcon;
        [SerializeField, Header("右侧信息——称号")]
        private UILabel rightInfo_nickName;
        [SerializeField, Header("右侧信息——性别")]
        private UISprite rightInfo_sexIcon;
        [SerializeField, Header("右侧信息——等级")]
        private UILabel rightInfo_level;
        /// <summary>
        /// After a friend refresh, exactly one of this marker and rightInfo_peaklevelobj is active,
        /// chosen by comparing the level with player_max_level.
        /// </summary>
        [SerializeField, Header("右侧信息——等级标志")]
        private GameObject rightInfo_levelBG;
        [SerializeField, Header("右侧信息——巅峰等级标志")]
        private GameObject rightInfo_peaklevelobj;
        [SerializeField, Header("右侧信息——头衔")]
        private UISprite rightInfo_titleIcon;
        [SerializeField, Header("右侧信息——战力")]
        private UILabel rightInfo_FightNum;
        [SerializeField, Header("右侧信息——名字")]
        private UILabel rightInfo_name;
        /// <summary>
        /// The four friendship widgets are filled by RefreshTheFriendShip for friends, and from
        /// relationship bands by the delegate overload.
        /// </summary>
        [SerializeField, Header("右侧信息——好友度左侧")]
        private UILabel rightInfo_FriendLevel_left;
        [SerializeField, Header("右侧信息——好友度右侧")]
        private UILabel rightInfo_FriendLevel_right;
        [SerializeField, Header("右侧信息——好友度显示")]
        private UILabel rightInfo_FriendLevel_num;
        [SerializeField, Header("右侧信息——好友度显示_进度条")]
        private UIProgressBar rightInfo_FriendLevel_num_bar;
        /// <summary>
        /// Each of the four description labels gets a TxtData prefix. Labels 1 and 2 append the
        /// dragon group name or the home name when present. Labels 3 and 4 always append the
        /// default title text.
        /// </summary>
        [SerializeField, Header("右侧信息——描述 1_好友")]
        private UILabel rightInfo_des_1;
        [SerializeField, Header("右侧信息——描述 2_好友")]
        private UILabel rightInfo_des_2;
        [SerializeField, Header("右侧信息——描述 3_好友")]
        private UILabel rightInfo_des_3;
        [SerializeField, Header("右侧信息——描述 4_好友")]
        private UILabel rightInfo_des_4;
        /// <summary>
        /// Written only by the delegate overload. The friend refresh leaves it untouched.
        /// </summary>
        [SerializeField, Header("右侧信息——Npc_委托人")]
        private UILabel rightInfo_Npc_RpDes;

        /// <summary>
        /// Both apply badges mirror the same ApplyFriendList count. They are visible only when the
        /// count is above zero, but the number label is written even when it is zero.
        /// </summary>
        [SerializeField, Header("当前好友申请红点展示_1")]
        private GameObject theRedPoint_ApplyFor_1;
        [SerializeField, Header("当前好友申请红点展示__数量_1")]
        private UILabel theRedPoint_ApplyFor_num_1;

        [SerializeField, Header("当前好友申请红点展示_2")]
        private GameObject theRedPoint_ApplyFor_2;
        [SerializeField, Header("当前好友申请红点展示__数量_2")]
        private UILabel theRedPoint_ApplyFor_num_2;

        /// <summary>
        /// Reflects the unreceived task count for the currently selected delegate's NPC, as
        /// computed in SetTheDelegationRedPoint.
        /// </summary>
        [SerializeField, Header("当前委托申请红点展示_1")]
        private GameObject theRedPoint_Delegate_1;
        [SerializeField, Header("当前委托申请红点展示_数量_1")]
        private UILabel theRedPoint_Delegate_num_1;

        [SerializeField, Header("好友页签红点儿")]
        private GameObject theFriendTabs_point;
        [SerializeField, Header("委托人页签红点儿")]
        private GameObject theDelegateTabs_point;

        /// <summary>
        /// Set only on the delegate tab, to a fixed literal.
        /// </summary>
        [SerializeField, Header("页签类型")]
        private UILabel theType_Tabs;
        [SerializeField, Header("在线")]
        private UILabel onLine_Label;
        /// <summary>
        /// Holds the friend count or the address book size, depending on the tab. The friend tab
        /// writes it only in its empty branch.
        /// </summary>
        [SerializeField, Header("个数显示")]
        private UILabel theNum_Show;

        [SerializeField, Header("好友页签开关")]
        private UIToggle thePage_toggle_friend;

        /// <summary>
        /// Receives this window's UiLogic and a fresh Init on every entry to the mail tab, and is
        /// released when the window closes.
        /// </summary>
        [SerializeField, Header("邮件父节点")]
        private UiMailPanel theMail;
        [SerializeField, Header("邮件页签开关")]
        private UIToggle theMailToggle;
        /// <summary>
        /// Looked up on the mail toggle's own object in Init. It stays null when that object has no
        /// UiCommonRedPointPanel, and no mail badge is driven then.
        /// </summary>
        UiCommonRedPointPanel m_aMailRedPoint;

        [SerializeField, Header("仇敌页签开关")]
        private UIToggle theEnemyToggle;
        [SerializeField, Header("仇敌节点")]
        private UiEnemyPanel theEnemyPanel;
        /// <summary>
        /// Found the same way on the enemy toggle and bound to the enemy red-point type.
        /// </summary>
        UiCommonRedPointPanel m_aEnemyRedPoint;

        /// <summary>
        /// Wired in Init through ToolsForUI.AddClickEvent to OnClickGiftInfoBtn.
        /// </summary>
        [SerializeField, Tooltip("收礼信息按钮")]
        private GameObject giftInfoButton;

        /// <summary>
        /// Only ever switched on or off to match the open tab. Delegate tab clicks arrive through
        /// OnClickTheDelegateBtn.
        /// </summary>
        [SerializeField, Tooltip("委托人toggle")]
        private UIToggle m_uiToggleDelegate;

        /// <summary>
        /// Filled by OnAddTheFriendItem and searched by RoleId in OnRefreshTheFavor. It is cleared
        /// when the delegate tab opens and in Release.
        /// </summary>
        List<UiFriendSystemItemPanel> CurItemList = new List<UiFriendSystemItemPanel>();      // 当前好友Item数据集合
        /// <summary>
        /// Null until Init runs, and every later method dereferences it, so Init must come first.
        /// </summary>
        private UiFriendMainLogic m_logic;      // 业务逻辑类

        // 查看好友详细信息的委托
        public Action<FriendInfo> refreshTheInfo_Friend;
        // 查看委托人详细信息的委托
        public Action<CConsignerInfo> refreshTheInfo_Delegate;
        // 当前的页签类型
        private CLogicSocial.E_FriendType CurToogleTyep = (CLogicSocial.E_FriendType)(-1);

        // 好友Panel
        private UiFriendMainFriendModelPanel m_aUiFriendMainFriendModelPanel = null;
        // 窗口
        private UIPanel m_aUiPane = null;

        /// <summary>
        /// Order matters here. Handlers and badges are set up before InitTheEvent hooks the tab
        /// switch, and base.Init runs last. InitTheRedPoint runs twice, once directly and once
        /// through SetTheFriendRedPointAndNum.
        /// </summary>
        public override void Init()
        {
            // UiLogic must be a UiFriendMainLogic. Every later m_logic call relies on this cast.
            m_logic = (UiFriendMainLogic)UiLogic;

            // Added with += and removed only at the end of Release. An Init without a matching
            // Release would leave favor changes handled twice.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor += OnRefreshTheFavor;
            if (theMailToggle != null)
            {
                // Setting onClick with = replaces any click handler already on the mail toggle
                // object.
                UIEventListener.Get(theMailToggle.gameObject).onClick = ShowMail;

                // The red point is driven only if the toggle object carries the component.
                m_aMailRedPoint = theMailToggle.gameObject.GetComponent <UiCommonRedPointPanel>();
                if (m_aMailRedPoint != null)
                {
                    // The badge is switched off first. Init then binds it to the mail red-point
                    // type with the play module passed in.
                    m_aMailRedPoint.RedPointStateChange(false);
                    m_aMailRedPoint.Init(m_logic.MoudlePlay, RedPointFunctionType.UiFriendMain_Mail);
                }
            }
            if (theDelegateList != null)
            {
                // Hidden at open. Only ChangeToTheDelegatePanel shows it.
                theDelegateList.SetActive(false);
            }
            if (theEnemyToggle != null)
            {
                // Uses the same = assignment as the mail toggle, so it replaces any click handler
                // already on the enemy toggle object.
                UIEventListener.Get(theEnemyToggle.gameObject).onClick = ShowEnemy;

                m_aEnemyRedPoint = theEnemyToggle.gameObject.GetComponent<UiCommonRedPointPanel>();
                if (m_aEnemyRedPoint != null)
                {
                    m_aEnemyRedPoint.RedPointStateChange(false);
                    m_aEnemyRedPoint.Init(m_logic.MoudlePlay, RedPointFunctionType.UiFriend_Enemy);
                }
            }
            if (theEnemyPanel != null)
            {
                // Stays hidden until SetEnemyVisble shows it after an enemy list arrives.
                theEnemyPanel.gameObject.SetActive(false);
            }

            // Gift info clicks go through ToolsForUI.AddClickEvent instead of the UIEventListener
            // used for mail and enemy.
            ToolsForUI.AddClickEvent(giftInfoButton, OnClickGiftInfoBtn);

            // A change of the selected private-chat role forces the friend view, whatever tab is
            // open. Release removes the subscription.
            m_logic.MoudlePlay.SocialLogic.EventCurrSelectPrivateChatRoleChange += OnCurrSelectPrivateChatRoleChange;

            // Unsubscribe first so a repeated Init leaves only one subscription, and the handler
            // never fires twice per refresh.
            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner -= SetTheFriendRedPointAndNum;
            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner += SetTheFriendRedPointAndNum;

            // The apply badges are drawn once at open, before any tab switch.
            SetTheFriendRedPointAndNum();

            // Hooks ChangeThePanel and theFriendNumChange on the logic. Release calls
            // InitTheEvent(false) to remove them.
            InitTheEvent(true);

            InitTheRedPoint();

            // This is an assignment, not +=, so it replaces any handler already on the notify.
            // Only this window reacts to enemy list updates while it is initialised.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnUpdateEnemyListNotify = SetEnemyVisble;

            // base.Init runs after all of this window's wiring is in place.
            base.Init();
        }

        /// <summary>
        /// Goes straight to the friend view with the model panel reset to None.
        /// SocialLogic.CurrentFriendType is not set and the function-open check is not made.
        /// </summary>
        private void OnCurrSelectPrivateChatRoleChange()
        {
            this.ChangeToFriendPanel(false);
        }

        /// <summary>
        /// Click handler attached in Init. It applies the Frienddispaly_info open check and the
        /// same-tab guard, then routes through OnClickTheToggle like the editor-bound tab buttons.
        /// </summary>
        private void ShowMail(GameObject go)
        {
            bool isOpenFunc = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.Frienddispaly_info, true);
            if (!isOpenFunc)
            {
                // A locked function restores the toggles to the tab that is actually open, undoing
                // NGUI's visual toggle change.
                OnSetToggleSelectState();
                return ;
            }

            // A click on the tab that is already open does nothing, so the panel is not rebuilt.
            if (CurToogleTyep == CLogicSocial.E_FriendType.Mail)
            {
                return;
            }

            // Written before OnClickTheToggle, because ChangeThePanel reads the target tab from
            // this value.
            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Mail;
            OnClickTheToggle();
        }
        /// <summary>
        /// Hides the friend, delegate, relation, empty-state and enemy views, then shows and
        /// re-initialises the mail panel.
        /// </summary>
        private void ChangeToMail()
        {
            CurToogleTyep = CLogicSocial.E_FriendType.Mail;
			// The new-mail notice is removed on entering the tab, as it is again when leaving it
			// and when closing the window.
			m_logic.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.NEW_NEED);

            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(false);
            }
            if (nothingShow != null)
            {
                nothingShow.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                // The enemy panel is released each time another tab is shown, and is rebuilt from
                // a new request on return.
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }

            if (theMailToggle != null)
            {
                // Forces the mail toggle on, so it matches the shown tab even when the switch came
                // from code and not from a click.
                theMailToggle.Set(true);
            }

            if (theMail != null)
            {
                theMail.gameObject.SetActive(true);
                // The mail panel shares this window's logic and is re-initialised on every entry
                // to the mail tab.
                theMail.UiLogic = this.UiLogic;
                theMail.Init();
            }
        }

        /// <summary>
        /// Enemy counterpart of ShowMail, with the Frienddispaly_Feud open check.
        /// </summary>
        private void ShowEnemy(GameObject go)
        {
            bool isOpenFunc = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.Frienddispaly_Feud, true);
            if (!isOpenFunc)
            {
                OnSetToggleSelectState();
                return;
            }

            // The enemy badge is cleared before the same-tab check, so clicking the open enemy tab
            // still clears it.
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UiFriend_Enemy, false);
            if (CurToogleTyep == CLogicSocial.E_FriendType.Enemy)
            {
                return;
            }

            // Set before asking the logic to switch, so ChangeThePanel picks ChangeToEnemyPanel.
            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Enemy;
            OnClickTheToggle();
        }

        /// <summary>
        /// All toggles start off and mail is hidden. The logic's switch then selects the tab.
        /// </summary>
        public override void ShowFinished()
        {
            if (thePage_toggle_friend != null)
            {
                thePage_toggle_friend.Set(false);
            }

            if (m_uiToggleDelegate != null)
            {
                m_uiToggleDelegate.Set(false);
            }

            if (theMailToggle != null)
            {
                theMailToggle.Set(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }

            // The apply window is opened at most once per request, because the flag is cleared
            // right after use.
            if (m_logic.IsNeedOpenTheApplyDesigner == true)
            {
                // The apply window is opened before the tab switch below runs.
                OnClickApplyForBtn();

                m_logic.IsNeedOpenTheApplyDesigner = false;
            }

            // Switches to whatever SocialLogic.CurrentFriendType holds. CurToogleTyep is still -1
            // at this point after a fresh open, so no same-tab guard intervenes.
            OnClickTheToggle();

            base.ShowFinished();
        }

        /// <summary>
        /// Tears down in order: list cells, event subscriptions, the mail notice, the friend model
        /// panel, the mail and enemy panels, the item list, the tab state and the favor handler.
        /// base.Release runs last.
        /// </summary>
        public override void Release()
        {
            if (m_aListControl_friend != null)
            {
                m_aListControl_friend.Release(this.OnReleaseFriendItemPanel);
                // Clearing the setup callback stops the list control from creating cells through
                // this window after it is released.
                m_aListControl_friend.EventSetupObj = null;
            }
            // Matches the -= and += pair in Init.
            m_logic.MoudlePlay.FriendListLogic.RefreshTheDesigner -= SetTheFriendRedPointAndNum;
            if (m_aListControl_delegation != null)
            {
                m_aListControl_delegation.Release(this.OnReleaseDelegateItemPanel);
                m_aListControl_delegation.EventSetupObj = null;
            }

            // The new-mail notice is cleared when the window closes on the mail tab, as it is when
            // the mail tab is entered or left.
            if (CurToogleTyep == CLogicSocial.E_FriendType.Mail)
            {
                m_logic.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.NEW_NEED);
            }

            if (m_aUiFriendMainFriendModelPanel != null)
            {
                // The model panel is released and removed through the logic. The field is then
                // nulled, so the next friend tab creates a new prefab instance.
                m_aUiFriendMainFriendModelPanel.Release();
                m_logic.RemovePanel(m_aUiFriendMainFriendModelPanel.gameObject);
                m_aUiFriendMainFriendModelPanel = null;
            }
            if (theMail != null)
            {
                // Mail and enemy panels are released whatever tab was open.
                theMail.Release();
            }
            if (theEnemyPanel != null)
            {
                theEnemyPanel.Release();
            }

            // Drops the references to the friend item panels whose cells were released above.
            if (CurItemList != null)
                CurItemList.Clear();

            // Removes the private-chat subscription made in Init.
            m_logic.MoudlePlay.SocialLogic.EventCurrSelectPrivateChatRoleChange -= OnCurrSelectPrivateChatRoleChange;

            // Unhooks ChangeThePanel and theFriendNumChange from the logic.
            InitTheEvent(false);

            // Resetting to -1 makes the next open treat no tab as current, so the same-tab checks
            // never skip the first switch.
            CurToogleTyep = (CLogicSocial.E_FriendType)(-1);

            // Removes the favor handler added at the start of Init.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnChangeFavor -= OnRefreshTheFavor;
            base.Release();
        }

        /// <summary>
        /// true subscribes and false unsubscribes, so each Init paired with a Release leaves no
        /// handler behind.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                m_logic.ChangeThePanelNotice += ChangeThePanel;
                m_logic.theFriendNumChange += ChangeToFriendPanel;
            }
            else
            {
                m_logic.ChangeThePanelNotice -= ChangeThePanel;
                m_logic.theFriendNumChange -= ChangeToFriendPanel;
            }
        }

        private void ChangeThePanel()
        {
            // Only the list of the tab being left is released. The other list keeps its cells.
            if (CurToogleTyep == CLogicSocial.E_FriendType.friend && m_aListControl_friend != null)
            {
                m_aListControl_friend.Release(this.OnReleaseFriendItemPanel);
            }
            if (CurToogleTyep == CLogicSocial.E_FriendType.Delegation && m_aListControl_delegation != null)
            {
                m_aListControl_delegation.Release(this.OnReleaseDelegateItemPanel);
            }
            if (CurToogleTyep == CLogicSocial.E_FriendType.Mail)
            {
                m_logic.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.NEW_NEED);
            }

            // The target tab is read from SocialLogic.CurrentFriendType, which the click handlers
            // set before asking the logic to switch. CurToogleTyep still holds the tab being left.
            switch (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType)
            {
                case CLogicSocial.E_FriendType.friend:
                    ChangeToFriendPanel(false);
                    break;
                case CLogicSocial.E_FriendType.Delegation:
                    ChangeToTheDelegatePanel();
                    break;
                case CLogicSocial.E_FriendType.Master:
                    ChangeToTheMasterPanel();
                    break;
                case CLogicSocial.E_FriendType.Marry:
                    ChangeToTheMarryPanel();
                    break;
                case CLogicSocial.E_FriendType.Brother:
                    ChangeToTheBrotherPanel();
                    break;
                case CLogicSocial.E_FriendType.Mail:
                    ChangeToMail();
                    break;
                case CLogicSocial.E_FriendType.Enemy:
                    ChangeToEnemyPanel();
                    break;
                // An unknown tab type leaves the views as they are, although the list release for
                // the old tab above has already run.
                default:
                    break;
            }
        }

        // 切换到好友页签
        private void ChangeToFriendPanel()
        {
            // Passes true, so an existing model panel keeps its current sub-view. Only the
            // private-chat handler and ChangeThePanel pass false.
            ChangeToFriendPanel(true);
        }
        /// <summary>
        /// bIsKeepPanelType false resets an existing model panel to FriendMainModelPanel.None. True
        /// keeps whatever sub-view it was in.
        /// </summary>
        private void ChangeToFriendPanel(bool bIsKeepPanelType)
        {
            // The tab type is recorded before the UIPanel check, so it stays friend even when the
            // method returns early.
            CurToogleTyep = CLogicSocial.E_FriendType.friend;

            // The model panel needs this panel's depth, so nothing is switched without a UIPanel.
            m_aUiPane = this.gameObject.GetComponent<UIPanel>();
            // Returning early leaves every other view exactly as the previous tab left it.
            if (m_aUiPane == null)
            {
                return;
            }

            if (theHeartBtn != null)
            {
                theHeartBtn.SetActive(false);
            }
            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                // The enemy panel is released here as on every non-enemy tab, so returning to
                // enemies starts from a new request.
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(false);
            }
            if (theFriendList != null)
            {
                theFriendList.SetActive(true);
            }
            if (thePage_toggle_friend != null)
            {
                // Forces the friend toggle on, so it matches the shown tab even when the switch
                // came from code.
                thePage_toggle_friend.Set(true);
            }
            if (theDelegateList != null)
            {
                theDelegateList.SetActive(false);
            }

            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(true);
            }
            // The friend model panel is shown if there are either recent contacts or friends. Only
            // when both are empty does the empty-state view replace it.
            if (    (m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo != null && m_logic.MoudlePlay.SocialLogic.m_RecentFriendInfo.Count > 0)
                || (CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Count > 0) )
            {
                // 界面挂节点
                if (theFriendRoot != null && m_aUiFriendMainFriendModelPanel == null)
                {
                    // The prefab is created under theFriendRoot only when no model panel exists
                    // yet. Later calls reuse it through the else-if branch below.
                    GameObject m_aSelf = m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_FriendModel.prefab", theFriendRoot.transform);
                    if (m_aSelf != null)
                    {
                        // The new instance is placed at the parent's origin with unit scale,
                        // whatever transform it was loaded with.
                        m_aSelf.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        m_aSelf.transform.localScale = Vector3.one;

                        m_aUiFriendMainFriendModelPanel = m_aSelf.GetComponent<UiFriendMainFriendModelPanel>();
                        if (m_aUiFriendMainFriendModelPanel != null)
                        {
                            // The logic, the depth taken from this window's UIPanel and the None
                            // sub-view are all assigned before Init is called.
                            m_aUiFriendMainFriendModelPanel.UiLogic = this.UiLogic;
                            m_aUiFriendMainFriendModelPanel.RefreshDepth(m_aUiPane.depth);
                            m_aUiFriendMainFriendModelPanel.eFriendMainModelPanel = FriendMainModelPanel.None;

                            m_aUiFriendMainFriendModelPanel.Init();
                        }
                        else
                        {
                            // A prefab without the expected component is removed again so no
                            // orphan object stays under the root.
                            m_logic.RemovePanel(m_aSelf);
                        }
                    }
                }
                else if (m_aUiFriendMainFriendModelPanel != null)
                {
                    // On reuse, the logic and depth are re-applied on every switch, and Init runs
                    // again.
                    m_aUiFriendMainFriendModelPanel.UiLogic = this.UiLogic;
                    m_aUiFriendMainFriendModelPanel.RefreshDepth(m_aUiPane.depth);

                    if (bIsKeepPanelType == false)
                    {
                        m_aUiFriendMainFriendModelPanel.eFriendMainModelPanel = FriendMainModelPanel.None;
                    }

                    m_aUiFriendMainFriendModelPanel.Init();
                }

                if (nothingShow != null)
                {
                    // The empty-state view is hidden whenever the model panel branch is taken,
                    // even if creating the panel failed.
                    nothingShow.SetActive(false);
                }
            }
            else
            {
                // 界面脱离节点
                if (m_aUiFriendMainFriendModelPanel != null)
                {
                    // When both lists are empty, the model panel is destroyed rather than just
                    // hidden, so the next non-empty switch creates it from the prefab again.
                    m_aUiFriendMainFriendModelPanel.Release();
                    m_logic.RemovePanel(m_aUiFriendMainFriendModelPanel.gameObject);
                    m_aUiFriendMainFriendModelPanel = null;
                }
                if (theFriendRoot != null)
                {
                    theFriendRoot.SetActive(false);
                }

                // 如果列表中没有任何内容的话，展示无任何标志
                if (nothingShow != null)
                {
                    nothingShow.SetActive(true);
                }
                TxtData aTxt;
                // If the text entry is missing, the empty-state label keeps its previous text.
                if (TxtData.Dict.TryGetValue(90094547, out aTxt))
                {
                    SetUIlabel(nothingShow_label, aTxt.Txt);
                }
                // 设置右侧当前个数
                SetUIlabel(theNum_Show, CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Count.ToString());
            }

            // Badges are refreshed on every friend tab switch. This also resets the selected
            // delegate through InitTheRedPoint.
            SetTheFriendRedPointAndNum();
        }
        /// <summary>
        /// Keeps the friend model panel's depth in step with this window whenever the window depth
        /// changes.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);

            if (m_aUiFriendMainFriendModelPanel != null)
            {
                m_aUiFriendMainFriendModelPanel.RefreshDepth(nDepth);
            }
        }

        private void ChangeToTheDelegatePanel()
        {
            // Recorded first. Unlike the friend tab, nothing below returns early.
            CurToogleTyep = CLogicSocial.E_FriendType.Delegation;

            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(true);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }
            if (theFriendList != null)
            {
                theFriendList.SetActive(false);
            }
            if (theDelegateList != null)
            {
                theDelegateList.SetActive(true);
            }

            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }

            if (m_aListControl_delegation != null)
            {
                // The delegate cells are released before the setup callback is re-assigned, so
                // every new cell goes through OnAddTheDelegateItem.
                m_aListControl_delegation.Release(this.OnReleaseDelegateItemPanel);
            }
            // Item references from the previous tab are dropped after the list cells are released.
            CurItemList.Clear();
            if (m_aListControl_delegation != null)
            {
                // Re-assigned on every entry, because Release clears it.
                m_aListControl_delegation.EventSetupObj = this.OnAddTheDelegateItem;
            }
            if (m_aListControl_delegation != null)
            {
                if (nothingShow != null)
                {
                    // The empty-state view is shown exactly when the address book has no entries.
                    nothingShow.SetActive((CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count <= 0));
                }

                if (CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count > 0)
                {
                    // 默认选中第一个
                    m_aListControl_delegation.RefreshCellCount(CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count, true, true);
                    // The first delegate is selected before Refresh, so the cell built for index 0
                    // gets its selected state in OnAddTheDelegateItem.
                    m_logic.CurSelectDelegationInfo = CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners[0];
                    m_aListControl_delegation.Refresh(true);
                }
                else
                {
                    // 如果没有的话，那么将隐藏右侧信息
                    if (theFriend_Delegate_Ts != null)
                    {
                        // With an empty address book, the detail area is hidden again right after
                        // being shown above.
                        theFriend_Delegate_Ts.SetActive(false);
                    }

                    TxtData aTxt;
                    if (TxtData.Dict.TryGetValue(90094546, out aTxt))
                    {
                        SetUIlabel(nothingShow_label, aTxt.Txt);
                    }
                }
            }

            // 类型字段
            SetUIlabel(theType_Tabs, "委托人");
            TxtData aTxtData;
            if (TxtData.Dict.TryGetValue(90094603, out aTxtData))
            {
                SetUIlabel(onLine_Label, aTxtData.Txt);
            }
            // 设置右侧当前个数
            SetUIlabel(theNum_Show, CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count.ToString());

            // 初始化右侧详细信息：选择第一个玩家
            RefreshTheInfo(m_logic.CurSelectDelegationInfo);
        }

        private void ChangeToTheMarryPanel()
        {
            // Master, Marry and Brother differ only in the type stored in CurToogleTyep. All three
            // hide and show the same views and re-initialise the same theOtherPanel.
            CurToogleTyep = CLogicSocial.E_FriendType.Marry;

            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(true);
            }
            if (nothingShow != null)
            {
                nothingShow.SetActive(false);
            }

            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }

            // Called on every entry to the Marry tab, so the shared relation panel is rebuilt each
            // time.
            theOtherPanel.InitPanel();
        }
        private void ChangeToTheMasterPanel()
        {
            CurToogleTyep = CLogicSocial.E_FriendType.Master;
            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(true);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }
            if (nothingShow != null)
            {
                nothingShow.SetActive(false);
            }

            // Same shared panel as Marry and Brother.
            theOtherPanel.InitPanel();
        }
        private void ChangeToTheBrotherPanel()
        {
            CurToogleTyep = CLogicSocial.E_FriendType.Brother;

            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyPanel != null)
            {
                theEnemyPanel.Release();
                theEnemyPanel.gameObject.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(true);
            }
            if (nothingShow != null)
            {
                nothingShow.SetActive(false);
            }

            // Same shared panel as Marry and Master.
            theOtherPanel.InitPanel();
        }

        private void ChangeToEnemyPanel()
        {
            // No view is activated here. The enemy panel stays hidden until the list reply calls
            // SetEnemyVisble.
            CurToogleTyep = CLogicSocial.E_FriendType.Enemy;
            if (theFriend_Delegate_Ts != null)
            {
                theFriend_Delegate_Ts.SetActive(false);
            }
            if (theFriendRoot != null)
            {
                theFriendRoot.SetActive(false);
            }
            if (theMaster_Marry_Brother_Ts != null)
            {
                theMaster_Marry_Brother_Ts.SetActive(false);
            }
            if (nothingShow != null)
            {
                nothingShow.SetActive(false);
            }
            if (theMail != null)
            {
                theMail.gameObject.SetActive(false);
            }
            if (theEnemyToggle != null)
            {
                // Forces the enemy toggle on to match the tab when the switch came from code.
                theEnemyToggle.Set(true);
            }
            if (theEnemyPanel != null)
            {
                // Only the request is sent here. The enemy panel is shown when the list arrives,
                // in SetEnemyVisble.
                CGameMaster.Instance.MoudlePlay.SocialLogic.RequestEnemyList();
            }
        }

        /// <summary>
        /// 设置仇敌列表
        /// </summary>
        private void SetEnemyVisble()
        {
            // A list that arrives after the user left the enemy tab is ignored.
            if (theEnemyPanel != null && CurToogleTyep == CLogicSocial.E_FriendType.Enemy)
            {
                // The logic and Init are applied on every list arrival, so each update rebuilds
                // the panel.
                theEnemyPanel.gameObject.SetActive(true);
                theEnemyPanel.UiLogic = this.UiLogic;
                theEnemyPanel.Init();
            }
        }

        /// <summary>
        /// 改变友好度
        /// </summary>
        private void OnRefreshTheFavor(int _friendID, int _FriendValue)
        {
            // The cached friend entry is updated even when another tab is open, so the favor is
            // current when the friend tab is shown again.
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList != null &&
                CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _friendID) != null)
            {
                // The friend is looked up twice by RoleId, and the second lookup returns the same
                // entry whose nFavor is overwritten.
                CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _friendID).nFavor = _FriendValue;
            }
            // Panel labels and item cells are refreshed only while the friend tab is open.
            if (CurToogleTyep == CLogicSocial.E_FriendType.friend)
            {
                // CurSelectFriendInfo is dereferenced directly, so a friend must be selected
                // whenever the friend tab is open.
                if (m_logic.CurSelectFriendInfo.RoleId == _friendID)
                {
                    m_logic.CurSelectFriendInfo.nFavor = _FriendValue;

                    // The detail labels and bar are redrawn only when the changed friend is the
                    // selected one.
                    RefreshTheFriendShip(_FriendValue);
                }
                if (CurItemList.Find(p => p.m_aFriendInfo.RoleId == _friendID) != null)
                {
                    // Any item cell for the same RoleId also updates its own friendship display.
                    CurItemList.Find(p => p.m_aFriendInfo.RoleId == _friendID).RefreshTheFriendShip(_FriendValue);
                }
            }
        }

        /// <summary>
        /// 刷新友好度
        /// </summary>
        /// <param name="_friendValue"></param>
        private void RefreshTheFriendShip(int _friendValue)
        {
            string strfriendLv = null;
            string strfriendLvNext = null;
            int nfriendLvNextValue = 0;
            int nfriendLvCurValue = 0;

            // Returns the progress value within the level and fills the current level name, the
            // next level name and the next threshold. An empty next name means the top level.
            nfriendLvCurValue = FriendShipData.GetTheFriendShipInfo(_friendValue, ref strfriendLv, ref strfriendLvNext, ref nfriendLvNextValue);
            // The left label always shows the current level name. The right label depends on
            // whether a next level exists.
            SetUIlabel(rightInfo_FriendLevel_left, strfriendLv);
            if (!string.IsNullOrEmpty(strfriendLvNext))
            {
                SetUIlabel(rightInfo_FriendLevel_right, strfriendLvNext);
            }
            else
            {
                // At the top level the right label repeats the current level name, so it never
                // shows a blank.
                SetUIlabel(rightInfo_FriendLevel_right, strfriendLv);
            }
            // 设置进度条
            if (rightInfo_FriendLevel_num_bar != null)
            {
                float _value = 1;

                if (!string.IsNullOrEmpty(strfriendLvNext))
                {
                    // The ratio is only used while a next friendship level exists. At the top
                    // level the bar stays at 1, and the label shows only the raw value without a
                    // denominator.
                    _value = (float)nfriendLvCurValue / (float)nfriendLvNextValue;
                }

                rightInfo_FriendLevel_num_bar.value = _value;
            }
            // 设置数量显示
            if (!string.IsNullOrEmpty(strfriendLvNext))
            {
                // For example, a returned 30 with a next threshold of 120 gives a bar of 0.25 and
                // the text 30/120. At the top level the same 30 gives a full bar and just 30.
                SetUIlabel(rightInfo_FriendLevel_num, nfriendLvCurValue + "/" + nfriendLvNextValue);
            }
            else
            {
                SetUIlabel(rightInfo_FriendLevel_num, nfriendLvCurValue.ToString());
            }
        }

        /// <summary>
        /// 刷新右侧详细信息
        /// </summary>
        /// <param name="aFriendInfo"></param>
        private void RefreshTheInfo(FriendInfo aFriendInfo)
        {
            // A null friend returns before anything is touched, so the previous selection and the
            // labels stay as they were.
            if (aFriendInfo == null)
            {
                return;
            }

            // The selection is stored before drawing, so logic calls made later act on this
            // friend.
            m_logic.CurSelectFriendInfo = aFriendInfo;

            // 设置右侧详细信息
            // v_head_icon
            // sr_sex_icon       
            if (RoleBase.Dict.ContainsKey(aFriendInfo.Career))
            {
                RoleBase aRoleBase = null;
                if (RoleBase.Dict.TryGetValue(aFriendInfo.Career, out aRoleBase))
                {
                    // The head icon depends on both career and sex. An unknown career leaves the
                    // previous sprite.
                    SetUISprite(rightInfo_headIcon, aRoleBase.GetHeadIconBySex((E_Sex)aFriendInfo.Sex));
                }
            }
            // v_title_icon        
            SetHonorIconByID(rightInfo_titleIcon, aFriendInfo.nHonorLevel, aFriendInfo.Career);

            // v_level
            if (aFriendInfo.Level >= GameConfigData.Get().player_max_level)
            {
                SetUIlabel(rightInfo_level, aFriendInfo.Peaklevel.ToString());
                CTools.SetActive(rightInfo_peaklevelobj, true);
                CTools.SetActive(rightInfo_levelBG, false);
            }
            else
            {
                CTools.SetActive(rightInfo_peaklevelobj, false);
                CTools.SetActive(rightInfo_levelBG, true);
                SetUIlabel(rightInfo_level, aFriendInfo.Level.ToString());
            }
            // v_power
            SetUIlabel(rightInfo_FightNum, aFriendInfo.Power.ToString());

            // v_name
            SetUIlabel(rightInfo_name, aFriendInfo.Name);
            // Sex 0 gets the first icon, and every other value gets the second.
            if (aFriendInfo.Sex == 0)
            {
                SetIcon(rightInfo_sexIcon, 91202386);
            }
            else
            {
                SetIcon(rightInfo_sexIcon, 91202387);
            }
            if (rightInfo_sexIcon != null)
            {
                // UpdateAnchors is called after the sprite change so widgets anchored to it follow
                // the new sprite.
                rightInfo_sexIcon.UpdateAnchors();
            }

            // Stays empty when the text entry is missing. It serves both as the nickname fallback
            // and as the filler appended to the description lines.
            string _defaultTitle = string.Empty;
            TxtData aTxt;
            if (TxtData.Dict.TryGetValue(90094544, out aTxt))
            {
                _defaultTitle = aTxt.Txt;
            }
            // v_nick_name
            string _nickName = _defaultTitle;
            TitleData aTitleData;
            if (TitleData.Dict.TryGetValue(aFriendInfo.titleid, out aTitleData))
            {
                // Title type 1 uses the title's head text. Type 3 combines the group name and
                // title name, but only when both are present. Otherwise the default text is kept.
                if (aTitleData.title_type1 == 1)
                {
                    _nickName = CTools.GetTextByStrID(aTitleData.TitleHeadId);
                }
                else if (aTitleData.title_type1 == 3 && !string.IsNullOrEmpty(aFriendInfo.titlename) && !string.IsNullOrEmpty(aFriendInfo.theDragonGroupName))
                {
                    _nickName = aFriendInfo.theDragonGroupName + "·" + aFriendInfo.titlename;
                }
            }
            // Shows either the title text, the combined group and title text, or the default text.
            SetUIlabel(rightInfo_nickName, _nickName);

            // 设置友好度信息
            RefreshTheFriendShip(aFriendInfo.nFavor);


            TxtData aTextDataFamilyTitle;
            // Each description line is written only when its prefix text exists. Otherwise that
            // label keeps its old text.
            if (TxtData.Dict.TryGetValue(90094540, out aTextDataFamilyTitle))
            {
                // When no home name is set, the default text is appended instead of leaving the
                // label blank.
                if (string.IsNullOrEmpty(aFriendInfo.HomeName))
                {
                    SetUIlabel(rightInfo_des_2, aTextDataFamilyTitle.Txt + _defaultTitle);
                }
                else
                {
                    SetUIlabel(rightInfo_des_2, aTextDataFamilyTitle.Txt + aFriendInfo.HomeName);
                }
            }
            TxtData aTextDataLetter;
            if (TxtData.Dict.TryGetValue(90094541, out aTextDataLetter))
            {
                SetUIlabel(rightInfo_des_3, aTextDataLetter.Txt + _defaultTitle);
            }
            TxtData aTextDataDiscription;
            if (TxtData.Dict.TryGetValue(90094542, out aTextDataDiscription))
            {
                SetUIlabel(rightInfo_des_4, aTextDataDiscription.Txt + _defaultTitle);
            }
            TxtData aTextDataDragonTitle;
            if (TxtData.Dict.TryGetValue(90094543, out aTextDataDragonTitle))
            {
                if (string.IsNullOrEmpty(aFriendInfo.theDragonGroupName))
                {
                    SetUIlabel(rightInfo_des_1, aTextDataDragonTitle.Txt + _defaultTitle);
                }
                else
                {
                    SetUIlabel(rightInfo_des_1, aTextDataDragonTitle.Txt + aFriendInfo.theDragonGroupName);
                }
                
            }
        }
        /// <summary>
        /// 刷新右侧详细信息
        /// </summary>
        /// <param name="m_DelegateInfo"></param>
        private void RefreshTheInfo(CConsignerInfo m_DelegateInfo)
        {
            if (m_DelegateInfo == null)
            {
                return;
            }

            // The delegate selection is stored first, because SetTheDelegationRedPoint below reads
            // it.
            m_logic.CurSelectDelegationInfo = m_DelegateInfo;

            // 设置右侧详细信息
            NpcData aNpc = null;
            // With an unknown NPC id the detail labels are left as they were. Only the badge and
            // the list are refreshed.
            if (NpcData.Dict.TryGetValue(m_DelegateInfo.nNpcId, out aNpc))
            {
                if (this.rightInfo_headIcon != null)
                {
                    SetUISprite(this.rightInfo_headIcon, aNpc.npc_icon);
                }

                // v_power
                if (aNpc.npc_power != -1)
                {
                    // A power of -1 is shown as question marks instead of a number.
                    SetUIlabel(rightInfo_FightNum, aNpc.npc_power.ToString());
                }
                else
                {
                    SetUIlabel(rightInfo_FightNum, "? ? ?");
                }

                // v_name
                SetUIlabel(rightInfo_name, aNpc.name);

                if (rightInfo_sexIcon != null)
                {
                    // The sex icon is hidden when sex_id is not positive. Only ids 1 and 2 change
                    // the sprite.
                    ToolsForUI.FastSetActive(rightInfo_sexIcon, aNpc.sex_id > 0);
                    // v_Sex -- sr_sex_icon
                    switch (aNpc.sex_id)
                    {
                        case 1:
                            SetIcon(rightInfo_sexIcon, 91202386);
                            break;
                        case 2:
                            SetIcon(rightInfo_sexIcon, 91202387);
                            break;
                    }
                    rightInfo_sexIcon.UpdateAnchors();
                }

                SetUIlabel(rightInfo_nickName, aNpc.title);

                // The current and next bands are looked up from the same relationship group, using
                // the delegate's friend points.
                Relationship CurrentRelationShip =
                    aNpc.aRelationshipGroup.GetCurrentRelationship(m_DelegateInfo.nFriendPoint);
                Relationship NextRelationShip =
                   aNpc.aRelationshipGroup.GetNextRelationship(m_DelegateInfo.nFriendPoint);

                // When the next relationship is the same level as the current one, there is no
                // further band. The bar is then pinned full.
                bool bIsMax = CurrentRelationShip.nLevel == NextRelationShip.nLevel ? true : false;
                // Progress is measured within the current band. With 150 points, a current minimum
                // of 100 and a next minimum of 300, this gives 50/200 and a bar of 0.25.
                int nCurFriendShip = m_DelegateInfo.nFriendPoint - CurrentRelationShip.nMinFavor;
                int nNextFriendShip = NextRelationShip.nMinFavor - CurrentRelationShip.nMinFavor;
                // 关系
                SetUIlabel(rightInfo_FriendLevel_left, GetCurrentRelationName(m_DelegateInfo));
                // The right label always shows the next band's name, even at the top level.
                SetUIlabel(rightInfo_FriendLevel_right, NextRelationShip.strName);
                // 友好度进度条
                if (rightInfo_FriendLevel_num_bar != null)
                {
                    float _value = 1;
                    if (bIsMax)
                        _value = 1;
                    else
                        _value = (float)nCurFriendShip / (float)nNextFriendShip;
                    rightInfo_FriendLevel_num_bar.value = _value;

                }
                SetUIlabel(rightInfo_FriendLevel_num, nCurFriendShip + "/" + nNextFriendShip);


                // Only the delegate refresh writes the NPC description label.
                SetUIlabel(rightInfo_Npc_RpDes, aNpc.rpdes);
            }

            // 刷新当前左侧红点
            SetTheDelegationRedPoint();

            // 刷新列表信息
            if (m_aListControl_delegation != null)
            {
                // Refresh(false) is called on the delegate list after every selection made through
                // this overload.
                m_aListControl_delegation.Refresh(false);
            }
        }

        /// <summary>
        /// 获取当前关系等级名称
        /// </summary>
        /// <param name="m_aConsignerInfo"> 委托人信息</param>
        /// <returns></returns>
        private string GetCurrentRelationName(CConsignerInfo m_aConsignerInfo = null,FriendInfo m_aFriendInfo = null)
        {
            string strTile = string.Empty;
            bool bIsMax = false; // 默认为否
            Relationship aRelation = null;

            // The result depends on the open tab type, not on which argument is passed. Any other
            // tab returns an empty string, and a missing argument for the open tab returns null.
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.Delegation)
            {
                if (m_aConsignerInfo == null)
                {
                    return null;
                }

                NpcData aNpc = null;
                if (NpcData.Dict.TryGetValue(m_aConsignerInfo.nNpcId, out aNpc))
                {
                    // For example, with bands starting at 0, 100 and 300 and 350 points, the
                    // current band is the one from 300. If that is the max level, the shown name
                    // comes from the band holding 299, the one from 100.
                    aRelation = aNpc.aRelationshipGroup.GetCurrentRelationship(m_aConsignerInfo.nFriendPoint);
                    bIsMax = aNpc.aRelationshipGroup.IsMaxLevel(m_aConsignerInfo.nFriendPoint);
                    strTile = aRelation.strName;

                    if (bIsMax)
                    {
                        // At max level the group's current entry is the top band. The shown name
                        // is the band just below it, found by looking up one point under that
                        // band's minimum favor.
                        strTile = aNpc.aRelationshipGroup.GetCurrentRelationship(aRelation.nMinFavor - 1).strName;
                    }
                }
            }
            else if (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType == CLogicSocial.E_FriendType.friend)
            {
                if (m_aFriendInfo == null)
                {
                    return null;
                }

                // Friends use the group in GameConfigData instead of a per-NPC group, but the
                // max-level rule is the same.
                aRelation = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(m_aFriendInfo.nFavor);
                bIsMax = GameConfigData.Get().aRelationshipGroup.IsMaxLevel(m_aFriendInfo.nFavor);
                strTile = aRelation.strName;

                if (bIsMax)
                {
                    // Same rule as for delegates: at max level the name comes from the band
                    // holding nMinFavor - 1.
                    strTile = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(aRelation.nMinFavor - 1).strName;
                }
            }

            return strTile;
        }

        #region RENLABEX List View

        /// <summary>
        /// 向ListView中添加friend数据
        /// </summary>
        /// <param name="_nIndex"></param>
        /// <returns></returns>
        private GameObject OnAddTheFriendItem(int _nIndex)
        {
            // Starts null and is never filled from a pool, so every friend cell is a new prefab
            // instance under the friend list control.
            GameObject m_aSelfGameObject = null;

            // model从池子中拿出来
            if (m_aSelfGameObject == null)
            {
                m_aSelfGameObject = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMain_filtrateListModel.prefab", m_aListControl_friend.transform);
            }

            if (m_aSelfGameObject != null)
            {
                UiFriendSystemItemPanel aUiFriendSystemItemPanel = m_aSelfGameObject.GetComponent<UiFriendSystemItemPanel>();
                if (aUiFriendSystemItemPanel == null)
                {
                    // A cell without the item component is removed at once, and the list control
                    // gets null.
                    m_logic.RemovePanel(m_aSelfGameObject);
                    return null;
                }

                List<FriendInfo> aLstFriend = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList;
                // With a null friend list, the instance is returned without data or callbacks.
                if (aLstFriend != null)
                {
                    // An index past the end of the list gets no cell. The instance is removed and
                    // null is returned to the list control.
                    if (aLstFriend.Count - 1 >= _nIndex)
                    {
                        if (_nIndex < aLstFriend.Count)
                        {
                            aUiFriendSystemItemPanel.SetData(theFriendItemType.theFriend, aLstFriend[_nIndex], FriendPanelShowType.Normal);
                            // Selecting a cell draws the friend in the detail area, and clicking
                            // its head opens the friend menu.
                            aUiFriendSystemItemPanel.ShowMyFriendInfo = RefreshTheInfo;
                            aUiFriendSystemItemPanel.ClickTheHeadIcon = OnClickTheFriendHeadIcon;

                            // 添加到列表集合
                            CurItemList.Add(aUiFriendSystemItemPanel);
                        }
                    }
                    else
                    {
                        m_logic.RemovePanel(m_aSelfGameObject);
                        return null;
                    }
                }
            }

            return m_aSelfGameObject;
        }
        /// <summary>
        /// 向ListView中添加delegation数据
        /// </summary>
        /// <param name="_nIndex"></param>
        /// <returns></returns>
        private GameObject OnAddTheDelegateItem(int _nIndex)
        {
            // 默认先要到池子里找，有的话直接拿出来添加信息显示，没有的话再新生成
            GameObject m_aSelfGameObject = null;

            // Pooled cells are reused first, and a new prefab instance is loaded only when the
            // queue is empty.
            if (m_aListControl_delegation != null &&
                m_aListControl_delegation.CellQueue.Count > 0)
            {
                m_aSelfGameObject = m_aListControl_delegation.CellQueue.Dequeue();
            }

            // 如果池子里面没有的话，那么直接生成
            if (m_aSelfGameObject == null)
            {
                // Used only when the pool gave nothing. The new instance is parented to the
                // delegate list control.
                m_aSelfGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMain_filtrateListModel.prefab", m_aListControl_delegation.transform);
            }

            if (m_aSelfGameObject != null)
            {
                UiFriendSystemItemPanel aUiFriendSystemItemPanel = m_aSelfGameObject.GetComponent<UiFriendSystemItemPanel>();
                if (aUiFriendSystemItemPanel == null)
                {
                    UiLogic.RemovePanel(m_aSelfGameObject);
                    return null;
                }

                // Same bounds rule as the friend list. An index beyond the address book yields
                // null and the instance is removed.
                if (CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count - 1 >= _nIndex)
                {
                    // The address book entry for this index becomes the cell's data.
                    aUiFriendSystemItemPanel.SetData(theFriendItemType.theDelegation, CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners[_nIndex]);
                    // Selecting a cell draws the delegate in the detail area through the
                    // CConsignerInfo overload.
                    aUiFriendSystemItemPanel.ShowTheNpcInfo = RefreshTheInfo;
                    aUiFriendSystemItemPanel.ClickTheNpcInfo = OnClickTheNpcHeadIcon;

                    // Selection is matched by reference, so only the same CConsignerInfo object is
                    // highlighted.
                    if (m_logic.CurSelectDelegationInfo != null &&
                        m_logic.CurSelectDelegationInfo == CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners[_nIndex])
                    {
                        aUiFriendSystemItemPanel.SetSelect(true);
                    }
                    else
                    {
                        aUiFriendSystemItemPanel.SetSelect(false);
                    }
                }
                else
                {
                    UiLogic.RemovePanel(m_aSelfGameObject);
                    return null;
                }
            }

            return m_aSelfGameObject;
        }

        /// <summary>
        /// 释放好友节点
        /// </summary>
        /// <param name="aObj"></param>
        private void OnReleaseFriendItemPanel(GameObject aObj)
        {
            // Releases the item panel first, then removes the object through the logic.
            UiFriendSystemItemPanel m_aUiFriendSystemItemPanel = aObj.GetComponent<UiFriendSystemItemPanel>();
            if (m_aUiFriendSystemItemPanel != null)
            {
                m_aUiFriendSystemItemPanel.Release();
                // Callbacks are cleared so a released item cannot call back into this window.
                m_aUiFriendSystemItemPanel.ShowTheNpcInfo = null;
                m_aUiFriendSystemItemPanel.ShowMyFriendInfo = null;
            }

            // The object is removed whether or not it carried the item component.
            UiLogic.RemovePanel(aObj);
        }
        /// <summary>
        /// 释放委托人节点
        /// </summary>
        /// <param name="aObj"></param>
        private void OnReleaseDelegateItemPanel(GameObject aObj)
        {
            UiFriendSystemItemPanel m_aUiFriendSystemItemPanel = aObj.GetComponent<UiFriendSystemItemPanel>();
            if (m_aUiFriendSystemItemPanel != null)
            {
                m_aUiFriendSystemItemPanel.Release();
            }

            // As with friend cells, the object is removed even without the component.
            UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// 点击头像的按钮
        /// </summary>
        /// <param name="_info"></param>
        private void OnClickTheNpcHeadIcon(CConsignerInfo _info)
        {
        }
        /// <summary>
        /// 点击头像的按钮
        /// </summary>
        /// <param name="_info"></param>
        private void OnClickTheFriendHeadIcon(FriendInfo _info)
        {
            // The clicked friend's info is handed to the logic, which opens its menu.
            m_logic.OpenTheFriendMenuBtn(_info);
        }

        #endregion


        #region redDot

        /// <summary>
        /// 设置好友的红点儿以及数量
        /// </summary>
        private void SetTheFriendRedPointAndNum()
        {
            // Called from Init, from the friend list logic's RefreshTheDesigner event, and after
            // every friend tab switch.
            if (theRedPoint_ApplyFor_1 != null)
            {
                theRedPoint_ApplyFor_1.SetActive((CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count > 0));
                SetUIlabel(theRedPoint_ApplyFor_num_1, CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count.ToString());
            }
            if (theRedPoint_ApplyFor_2 != null)
            {
                theRedPoint_ApplyFor_2.SetActive((CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count > 0));
                SetUIlabel(theRedPoint_ApplyFor_num_2, CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count.ToString());
            }

            // This also resets the selected delegate and the two tab badges.
            InitTheRedPoint();
        }
        /// <summary>
        /// 设置委托人的红点儿以及数量
        /// </summary>
        private void SetTheDelegationRedPoint()
        {
            // This needs a selected delegate, because its NPC id is read directly.
            int temp = CGameMaster.Instance.MoudlePlay.LogicTask.GetNoReceiveTaskCountByNpcId(m_logic.CurSelectDelegationInfo.nNpcId);

            // The badge shows only for a positive count, while the number label is written even
            // when it is 0.
            if (theRedPoint_Delegate_1 != null)
            {
                theRedPoint_Delegate_1.SetActive(temp > 0 ? true : false);
            }
            if (theRedPoint_Delegate_num_1 != null)
            {
                // Written directly instead of through SetUIlabel, so the label must be assigned
                // when this runs.
                theRedPoint_Delegate_num_1.text = temp.ToString();
            }
        }

        /// <summary>
        /// 当进入界面初始化红点儿
        /// </summary>
        private void InitTheRedPoint()
        {
            // 好友页签红点儿
            if (theFriendTabs_point != null)
            {
                // Same condition as the two apply badges, a non-empty ApplyFriendList.
                theFriendTabs_point.SetActive((CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count > 0));
            }
            // 委托人页签红点儿
            if (theDelegateTabs_point != null)
            {
                //设置默认当前选中的委托人
                if (CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners.Count > 0)
                {
                    // Every call, including each badge refresh, resets the selected delegate to
                    // the first address book entry when one exists.
                    m_logic.CurSelectDelegationInfo = CGameMaster.Instance.MoudlePlay.LogicDelegation.AddressBookConsigners[0];
                }

                // The delegate tab badge depends on the task list being non-empty, not on the
                // selected delegate.
                theDelegateTabs_point.SetActive((CGameMaster.Instance.MoudlePlay.LogicTask.ltTaskInfoList.Count > 0));
            }
        }

        #endregion

        #region Tools

        /// <summary>
        /// 设置lable
        /// </summary>
        /// <param name="m_label"></param>
        /// <param name="_msg"></param>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or a null message leaves the label unchanged, so null relation names
            // keep the old text.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        /// <summary>
        /// 设置精灵图
        /// </summary>
        /// <param name="m_sprite"></param>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // The id is read by indexer rather than TryGetValue, so it is expected to be
                // present in SourceData.Dict.
                if (SourceData.Dict[sourceID] != null)
                {
                    if (SourceData.Dict[sourceID].SourcePath != null)
                    {
                        // The sprite is set from the source entry's path only when that path is
                        // not null.
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        /// <summary>
        /// 设置精灵图
        /// </summary>
        /// <param name="m_sprite"></param>
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            // Both the sprite and the path must be non-null. Otherwise the sprite is left
            // unchanged.
            if (m_sprite != null && sourcePath != null)
            {
                SetIcon(m_sprite, sourcePath);
            }
        }
        /// <summary>
        /// 设置texture
        /// </summary>
        /// <param name="m_texture"></param>
        /// <param name="soureID"></param>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData aSourceData;
            if (SourceData.Dict.TryGetValue(soureID, out aSourceData))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
        }
        #endregion

        /// <summary>
        /// 页签切换之前将一些信息限制
        /// </summary>
        private void OnClickTheToggle()
        {
            // A friend panel left in delete mode is put back to normal before any tab switch.
            if (m_aUiFriendMainFriendModelPanel != null && m_aUiFriendMainFriendModelPanel.eCurrentFriendPanelType == FriendPanelShowType.Delete)
            {
                m_aUiFriendMainFriendModelPanel.ResetToNormal();
            }

            // Hands off to the logic. The visible tab changes later, in ChangeThePanel, when the
            // logic raises its notice.
            m_logic.OnClickTheToggle();
        }

        /// <summary>
        /// 将页签切换为选择的页签
        /// </summary>
        private void OnSetToggleSelectState()
        {
            // All four toggles are cleared, then the one matching CurrentFriendType is set.
            // Master, Marry, Brother and unknown types leave all four off.
            if (thePage_toggle_friend != null)
            {
                thePage_toggle_friend.Set(false);
            }

            if (m_uiToggleDelegate != null)
            {
                m_uiToggleDelegate.Set(false);
            }

            if (theMailToggle != null)
            {
                theMailToggle.Set(false);
            }

            if (theEnemyToggle != null)
            {
                theEnemyToggle.Set(false);
            }

            switch (CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType)
            {
                case CLogicSocial.E_FriendType.Delegation:
                    {
                        if (m_uiToggleDelegate != null)
                        {
                            m_uiToggleDelegate.Set(true);
                        }
                    }
                    break;
                case CLogicSocial.E_FriendType.Enemy:
                    {
                        if (theEnemyToggle != null)
                        {
                            theEnemyToggle.Set(true);
                        }
                    }
                    break;
                case CLogicSocial.E_FriendType.friend:
                    {
                        if (thePage_toggle_friend != null)
                        {
                            thePage_toggle_friend.Set(true);
                        }
                    }
                    break;
                case CLogicSocial.E_FriendType.Mail:
                    {
                        if (theMailToggle != null)
                        {
                            theMailToggle.Set(true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        #region BomberUI 编辑器生成的按钮方法

        /// <summary>
        /// 点击了好友页签
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickTheFriendBtn()
        {
            // The friend tab needs TuanFriend to be open. A closed function restores the toggles
            // and changes nothing else.
            bool isOpenFunc = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.TuanFriend, true);
            if (!isOpenFunc)
            {
                OnSetToggleSelectState();
                return;
            }

            if (CurToogleTyep == CLogicSocial.E_FriendType.friend)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.friend;
            OnClickTheToggle();
        }
        /// <summary>
        /// 点击了委托人页签
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickTheDelegateBtn()
        {
            // The delegate tab checks MCTFriend instead.
            bool isOpenFunc = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.MCTFriend, true);
            if (!isOpenFunc)
            {
                OnSetToggleSelectState();
                return;
            }

            if (CurToogleTyep == CLogicSocial.E_FriendType.Delegation)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Delegation;
            OnClickTheToggle();

        }

        // 师徒页签
        [BomberUiMethodEditor]
        private void OnClickTheMasterBtn()
        {
            // The relation tabs have no function-open check, only the same-tab guard.
            if (CurToogleTyep == CLogicSocial.E_FriendType.Master)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Master;
            OnClickTheToggle();
        }
        // 结义页签
        [BomberUiMethodEditor]
        private void OnClickTheBrotherBtn()
        {
            if (CurToogleTyep == CLogicSocial.E_FriendType.Brother)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Brother;
            OnClickTheToggle();
        }
        // 结婚页签
        [BomberUiMethodEditor]
        private void OnClickTheMarryBtn()
        {
            if (CurToogleTyep == CLogicSocial.E_FriendType.Marry)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType = CLogicSocial.E_FriendType.Marry;
            OnClickTheToggle();
        }

        // 关闭申请界面
        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            // Closing is left entirely to the logic.
            m_logic.Close();
        }

        // 添加好友
        [BomberUiMethodEditor]
        private void OnClickAddBtm()
        {
            m_logic.OnClickTheAddBtn();
        }
        // 申请好友界面
        [BomberUiMethodEditor]
        private void OnClickApplyForBtn()
        {
            // Also called from ShowFinished when the logic requests the apply window at open.
            m_logic.OnClickApolyFor();
        }
        // 点击了准备委托
        [BomberUiMethodEditor]
        private void OnClickDelegateBtn()
        {
            // Without unreceived tasks for the selected NPC, a notice is shown and no request is
            // sent.
            if (CGameMaster.Instance.MoudlePlay.LogicTask.GetNoReceiveTaskCountByNpcId(m_logic.CurSelectDelegationInfo.nNpcId) <=0)
            {
                (CGameMaster.Instance.CurMoudle as CMoudlePlay).ShowNotice(90091217, 0);
                return;
            }
           
            // Reached only when the selected NPC has at least one unreceived task.
            m_logic.OnClickTheRequest();
        }

        /// <summary>
        /// 当选择无三甲时 点击跳转
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickGoto()
        {
            // Tabs other than Marry, Brother and Master pass 0 as the notice id.
            int txt = 0;
            // The three checks are independent, but CurToogleTyep holds one value, so at most one
            // id is chosen.
            if (CurToogleTyep == CLogicSocial.E_FriendType.Marry)
            {
                txt = 90094565;
            }

            if (CurToogleTyep == CLogicSocial.E_FriendType.Brother)
            {
                txt = 90094566;
            }

            if (CurToogleTyep == CLogicSocial.E_FriendType.Master)
            {
                txt = 90094567;
            }

            (CGameMaster.Instance.CurMoudle as CMoudlePlay).ShowNotice(txt, 0);
        }

        #region 中间的小红点儿 -- 好友相关的BTN方法

        /// <summary>
        /// 进入友好度详情界面
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickHeart()
        {
            // The remaining editor-bound buttons forward straight to the matching method on the
            // logic, and that logic decides how to act on the current selection.
            m_logic.OnClickHeatBtn();
        }
        /// <summary>
        /// 查看好友详细信息
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickLook()
        {
            m_logic.OnClickLook();
        }
        /// <summary>
        /// 聊天
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickChat()
        {
            m_logic.OnClcikTheChat();
        }
        /// <summary>
        /// 删除好友
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickDelete()
        {
            m_logic.OnClickDeleate();
        }

        [BomberUiMethodEditor]
        private void OnClickOpenFriendShipIntroduce()
        {
            m_logic.OnClickOpenFriendShipIntroduce();
        }

        /// <summary>
        /// 设置操作面板
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickOpenMenuBtn()
        {
            m_logic.OnClickOpenMenuBtn();
        }

        /// <summary>
        /// 赠送礼物
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickTheGiveGiftBtn()
        {
            m_logic.OnClickGiveGift();
        }

        private void OnClickGiftInfoBtn(GameObject go)
        {
            // Click target registered in Init through ToolsForUI.AddClickEvent. The clicked object
            // is passed in but not used.
            m_logic.OnClickGiftInfo();
        }

        #endregion
        #endregion
    }
}
