/*
 * Drives a guild list window: a paged, cell-recycling list of guilds, a separate list of search
 * results and a list of invitations, with a detail pane for whichever guild is selected. Init
 * subscribes to events on UiUnionListLogic and its LogicUnion and wires the buttons, ShowFinished
 * chooses the page and does the first fill, and Release undoes the subscriptions and frees every
 * row. Which page is shown, whether the member page is in list or search mode, and the three
 * separate selections are all stored on UiUnionListLogic, so they outlive a rebuild of this panel.
 * Every path that changes a selection ends in SetSelectUnionInfo, which redraws the detail pane
 * and its action buttons.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using RENLABEX;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionListDesigner : NGUIDesignerBase
    {
        #region 左侧UI相关
        /// <summary>
        /// 列表ScrollView
        /// </summary>
        [SerializeField]
        [Tooltip("列表ScrollView")]
        private UIScrollView m_aListScroll;
        /// <summary>
        /// ListControl
        /// </summary>
        [SerializeField]
        [Tooltip("ListControl")]
        private RENLABEXListControl m_aListControl;
        /// <summary>
        /// 查找用的ScrollView
        /// </summary>
        [SerializeField]
        [Tooltip("查找列表的ScrollView")]
        private UIScrollView m_aSearchListScroll;
        /// <summary>
        /// 查找的列表Table
        /// </summary>
        [SerializeField]
        [Tooltip("查找的列表Table")]
        private UITable m_aSearchListTabel;
        /// <summary>
        /// 无可选列表Label
        /// </summary>
        [SerializeField]
        [Tooltip("无可选列表Label")]
        private GameObject m_aHaveNoListGo;
        /// <summary>
        /// 邀请列表ScrollView
        /// </summary>
        [SerializeField]
        [Tooltip("邀请列表ScrollView")]
        private UIScrollView m_aInviteListScroll;
        /// <summary>
        /// 邀请列表Table
        /// </summary>
        [SerializeField]
        [Tooltip("邀请列表Table")]
        private UITable m_aInviteListTabel;
        /// <summary>
        /// 没有邀请列表Label
        /// </summary>
        [SerializeField]
        [Tooltip("没有邀请列表Label")]
        private GameObject m_aNoInviteListObj;
        #endregion

        /// <summary>
        /// 下面的按钮系列
        /// </summary>
        #region 下面操作按钮
        /// <summary>
        /// 创建公会按钮
        /// </summary>
        [Header("下面操作按钮系列")]
        [SerializeField]
        [Tooltip("创建公会")]
        private GameObject m_aCreateUnion;
        /// <summary>
        /// 查于Input
        /// </summary>
        [SerializeField]
        [Tooltip("查找Input框")]
        private UIInput m_aSearchInput;
        /// <summary>
        /// 查找按钮
        /// </summary>
        [SerializeField]
        [Tooltip("查找按钮")]
        private GameObject m_aSearchBtn;
        /// <summary>
        /// 返回按钮
        /// </summary>
        [SerializeField]
        [Tooltip("搜索后返回按钮")]
        private GameObject m_aBackBtn;
        /// <summary>
        /// Seek上条按钮的
        /// </summary>
        [SerializeField]
        [Tooltip("查询隐藏控制")]
        private GameObject m_aSeek;
        #endregion

        #region 右侧详情
        /// <summary>
        /// 公会名字
        /// </summary>
        [Header("右边详情")]
        [SerializeField]
        [Tooltip("公会名字")]
        private UILabel m_aUnionName;
        /// <summary>
        /// 公会公告
        /// </summary>
        [SerializeField]
        [Tooltip("公会公告")]
        private UILabel m_aUnionNotice;
        /// <summary>
        /// 会长名字
        /// </summary>
        [SerializeField]
        [Tooltip("会长名字")]
        private UILabel m_aUnionPresidentName;
        /// <summary>
        /// 私聊按钮
        /// </summary>
        [SerializeField]
        [Tooltip("私聊按钮")]
        private GameObject m_aUnionPrivateChatBtn;
        /// <summary>
        /// 申请入会
        /// </summary>
        [SerializeField]
        [Tooltip("申请入会")]
        private UIButton m_aApplyUnionBtn;
        /// <summary>
        /// 加入入会
        /// </summary>
        [SerializeField]
        [Tooltip("加入入会")]
        private UIButton m_aJoinToUnionBtn;
        /// <summary>
        /// 已申请状态
        /// </summary>
        [SerializeField]
        [Tooltip("已申请状态")]
        private GameObject m_aApplyingState;
        /// <summary>
        /// 一键加入
        /// </summary>
        [SerializeField]
        [Tooltip("一键加入")]
        private UIButton m_aQuickJoinUnionBtn;
        /// <summary>
        /// 同意邀请
        /// </summary>
        [SerializeField]
        [Tooltip("同意邀请")]
        private UIButton m_aAgreeInviteBtn;
        /// <summary>
        /// 一键忽略
        /// </summary>
        [SerializeField]
        [Tooltip("一键忽略")]
        private UIButton _aIgnoreInviteBtn;
        #endregion
        /// <summary>
        /// 上方两个按钮Toggle
        /// </summary>
        #region 右侧两个Toggle相关
        /// <summary>
        /// 表处理Toggle相关
        /// </summary>
        [Header("右侧两个Toggle相关")]
        [SerializeField]
        [Tooltip("Table")]
        private UITable m_aToggleTable;
        /// <summary>
        /// 成员列表Toggle
        /// </summary>
        [SerializeField]
        [Tooltip("公会列表Toggle")]
        private UIToggle m_aUnionMemberListToggle;
        /// <summary>
        /// 邀请列表Toggle
        /// </summary>
        [SerializeField]
        [Tooltip("公会邀请列表Toggle")]
        private UIToggle m_aUnionInviteListToggle;
        /// <summary>
        /// 公会成员列表界面
        /// </summary>
        [SerializeField]
        [Tooltip("公会列表页面Root")]
        private GameObject m_aUnionListPage;
        /// <summary>
        /// 公会邀请列表界面
        /// </summary>
        [SerializeField]
        [Tooltip("公会邀请列表页面Root")]
        private GameObject m_aUnionInviteListPage;
        /// <summary>
        /// 红点
        /// </summary>
        public UiCommonRedPointPanel UiInviteListRedPoint
        {
            get
            {
                // The component is looked up once on the invitation toggle and then cached; while
                // the toggle reference is null, nothing is cached and every read returns null.
                if (m_uiRedPointPanel == null && m_aUnionInviteListToggle != null)
                {
                    m_uiRedPointPanel = m_aUnionInviteListToggle.GetComponent<UiCommonRedPointPanel>();
                }
                return m_uiRedPointPanel;
            }
        }
        #endregion

        /// <summary>
        /// 关联的Logic
        /// </summary>
        private UiUnionListLogic m_iUiLogic = null;
        /// <summary>
        /// 每一行查找出来的UnionList列表
        /// </summary>
        private List<UiUnionListPanel> m_searchUnionListPanelList;
        /// <summary>
        /// 每一行查找出来的InvitationList列表
        /// </summary>
        private List<UiUnionListPanel> m_ltInvitationListPanel;
        /// <summary>
        /// unionlistInfo内容list的长度
        /// </summary>
        private int m_curListLength;
        /// <summary>
        /// constMaxBufferCount
        /// </summary>
        private const int const_MaxBufferCount = 6;

        /// <summary>
        /// m_lUnionListInfoList
        /// </summary>
        private List<CUnionListInfo> m_lUnionListInfoList;

        /// <summary>
        /// 特权物品列表
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltItemRewards;
        /// <summary>
        /// 红点控件
        /// </summary>
        private UiCommonRedPointPanel m_uiRedPointPanel;
        /// <summary>
        /// input框的值
        /// </summary>
        private string m_strNameValue;

        int curSecond = 0;

        bool isRefresh = false;
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The logic is cast once and kept here because almost every handler below reads or
            // writes state on it; this relies on the base Init having set UiLogic first.
            m_iUiLogic = (UiUnionListLogic)(UiLogic);
            // Each open starts the member page in plain list mode, even if the last session ended
            // in search mode, while the toggle state stays as it was.
            m_iUiLogic.UnionMemberListState = E_UnionListStateType.E_MemberList;
            // Each subscription here is removed in Release in the same order; a handler left
            // subscribed would keep running against released rows after the window closes.
            m_iUiLogic.EventRefreshUnionList += RefreshUnionList;
            m_iUiLogic.MoudlePlay.LogicUnion.EventSearchUnionInfo += HandleReceiveSearchUnionInfo;
            m_iUiLogic.EventRefreshUnionListOneItem += RefreshUnionOneItem;
            m_iUiLogic.MoudlePlay.LogicUnion.EventSendApplyJoinUniono += OnDelegateUnionApplyState;
            m_iUiLogic.MoudlePlay.LogicUnion.EventDelInvitationListUnion += HandleReceiveInviteJoin;

            if (null != m_aSearchBtn)
            {
                ToolsForUI.AddClickEvent(m_aSearchBtn, OnClickSearchUnion);
            }
            if (null != m_aBackBtn)
            {
                ToolsForUI.AddClickEvent(m_aBackBtn, OnClickBackUnion);
            }
            if (null != m_aApplyUnionBtn)
            {
                ToolsForUI.AddClickEvent(m_aApplyUnionBtn.gameObject, OnClickApplyUnion);
            }
            if (null != m_aJoinToUnionBtn)
            {
                ToolsForUI.AddClickEvent(m_aJoinToUnionBtn.gameObject, OnClickApplyUnion);
            }
            if (null != m_aQuickJoinUnionBtn)
            {
                ToolsForUI.AddClickEvent(m_aQuickJoinUnionBtn.gameObject, OnClickQuickJoinUnion);
            }
            ToolsForUI.AddClickEvent(m_aCreateUnion, OnClickCreateUnion);
            ToolsForUI.AddClickEvent(m_aUnionPrivateChatBtn, OnClickChatBtn);
            if (m_aUnionMemberListToggle != null)
            {
                ToolsForUI.AddClickEvent(m_aUnionMemberListToggle.gameObject, OnClickMemberListToggle);
            }
            if (m_aUnionInviteListToggle != null)
            {
                ToolsForUI.AddClickEvent(m_aUnionInviteListToggle.gameObject, OnClickInviteListToggle);
            }
            if (m_aAgreeInviteBtn != null)
            {
                ToolsForUI.AddClickEvent(m_aAgreeInviteBtn.gameObject, OnClickAgreeInviteBtn);
            }
            if (_aIgnoreInviteBtn != null)
            {
                ToolsForUI.AddClickEvent(_aIgnoreInviteBtn.gameObject, OnClickIgnoreInviteBtn);
            }

            // The field limit and the handler below run together: the handler strips characters
            // and trims the text on each change when JudgeBelongPlatform is true, otherwise only
            // when Return submits the field.
            if (null != m_aSearchInput)
            {
                m_aSearchInput.characterLimit = 8;
                m_aSearchInput.value = string.Empty;
                if (ToolsForUI.JudgeBelongPlatform())
                {
                    EventDelegate.Add(m_aSearchInput.onChange, OnInputUnionNameLimit);
                }
                else
                {
                    m_aSearchInput.onReturnKey = UIInput.OnReturnKey.Submit;
                    EventDelegate.Add(m_aSearchInput.onSubmit, OnInputUnionNameLimit);
                }
            }
            // The list control may start disabled in the prefab; it is enabled here and given the
            // scroll view it must drive before RefreshUnionList configures it.
            if (m_aListControl != null)
            {
                if (m_aListControl.enabled == false)
                {
                    m_aListControl.enabled = true;
                }
                m_aListControl.m_uiScrollView = m_aListScroll;
            }
            // Resetting the flag means the next RefreshUnionList wires the list control callbacks
            // again and does a full refresh rather than only a count update.
            firstRefresh = true;
            // Shows the page and sets the toggles from the state kept on the logic, so reopening
            // the window returns to the page that was last chosen.
            SetPageState(m_iUiLogic.UnionListToggleState);

        }
        bool firstRefresh = true;

        public override void ShowFinished()
        {
            // Without a logic, nothing can be read, so the window stays as Init left it.
            if (m_iUiLogic == null)
            {
                return;
            }
            // The invitation toggle is hidden when the window is opened with ShowListType set to
            // the invitation type and shown in every other case.
            if (m_iUiLogic.ShowListType == E_UnionListType.E_InvitationList)
            {
                if (m_aUnionInviteListToggle != null)
                {
                    ToolsForUI.FastSetActive(m_aUnionInviteListToggle, false);
                }
            }
            else
            {
               if (m_aUnionInviteListToggle != null)
                {
                    ToolsForUI.FastSetActive(m_aUnionInviteListToggle, true);
                }
            }
            if (m_aToggleTable != null)
            {
                // The toggle table is repositioned because a child's visibility may have just
                // changed, which would otherwise leave a gap between the toggles.
                m_aToggleTable.Reposition();
            }
            // Forces plain list mode, which hides the search results and back button and sets the
            // create and quick-join buttons from ShowListType.
            ChangeListState(E_UnionListStateType.E_MemberList);
            // Only the visible page is filled; the guild list is drawn only when the logic already
            // holds list data, so an empty or not-yet-loaded list leaves the page untouched here.
            if (m_iUiLogic.UnionListToggleState == E_UnionListToggle.Union)
            {
                if (m_iUiLogic.CurrentUnionListInfo != null)
                {
                    RefreshUnionList(m_iUiLogic.CurrentUnionListInfo, m_iUiLogic.ShowListType);
                }
            }
            else
            {
                RefreshInvitationList();
            }
            // The red point is re-initialised on every show so it reflects the current invitation
            // state.
            CheckInviteListRedPoint();
        }

        /// <summary>
        /// 检测邀请列表的红点
        /// </summary>
        private void CheckInviteListRedPoint()
        {
            if (UiInviteListRedPoint == null)
            {
                return;
            }
            UiInviteListRedPoint.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.Union);
        }
        /// <summary>
        /// 按钮点击事件：成员列表
        /// </summary>
        /// <param name="go"></param>
        private void OnClickMemberListToggle(GameObject go)
        {
            
            // The choice is saved on the logic before the page is redrawn, so the handlers below
            // read the new toggle state.
            m_iUiLogic.UnionListToggleState = E_UnionListToggle.Union;
            SetPageState(E_UnionListToggle.Union);
            // Restores the member page's previous mode, list or search, and then the selection
            // that was stored for that mode, so switching tabs does not lose either.
            ChangeListState(m_iUiLogic.UnionMemberListState);
            if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_MemberList)
            {
                SetSelectUnionInfo(m_iUiLogic.MemberListStateSelectUnion);
            }
            else if(m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_SearchList)
            {
                SetSelectUnionInfo(m_iUiLogic.SearchStateSelectUnion);
            }
        }
        /// <summary>
        /// 按钮点击事件：邀请列表
        /// </summary>
        /// <param name="go"></param>
        private void OnClickInviteListToggle(GameObject go)
        {
            m_iUiLogic.UnionListToggleState = E_UnionListToggle.Invitation;
            SetPageState(E_UnionListToggle.Invitation);
            // The invitation rows are rebuilt from LogicUnion every time the tab is opened, and
            // the first invitation becomes the selection.
            RefreshInvitationList();
        }
        /// <summary>
        /// 设置Toggle状态
        /// </summary>
        /// <param name="state"></param>
        private void SetPageState(E_UnionListToggle state)
        {
            if(m_aUnionListPage != null)
            {
                m_aUnionListPage.SetActive(state == E_UnionListToggle.Union);
            }
            if (m_aUnionMemberListToggle != null)
            {
                m_aUnionMemberListToggle.Set(state == E_UnionListToggle.Union);
            }
            if(m_aUnionInviteListPage != null)
            {
                m_aUnionInviteListPage.SetActive(state == E_UnionListToggle.Invitation);
            }
            if (m_aUnionInviteListToggle != null)
            {
                m_aUnionInviteListToggle.Set(state == E_UnionListToggle.Invitation);
            }
        }
        /// <summary>
        /// 按钮点击事件：打开聊天
        /// </summary>
        /// <param name="go"></param>
        private void OnClickChatBtn(GameObject go)
        {
            m_iUiLogic.OnClcikTheChat();
        }
        /// <summary>
        /// 按钮点击事件：打开公会创建界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCreateUnion(GameObject go)
        {
            m_iUiLogic.OpenCreateUnionUI();
        }

        /// <summary>
        /// 一键加入
        /// </summary>
        /// <param name="go"></param>
        private void OnClickQuickJoinUnion(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Passes 0 in place of a guild id, unlike OnClickApplyUnion, which passes the id
                // of the selected guild.
                m_iUiLogic.MoudlePlay.LogicUnion.SendApplyAddUnionMsg(0);
            }
        }

        /// <summary>
        /// 按钮点击事件：申请加入公会
        /// </summary>
        /// <param name="go"></param>
        private void OnClickApplyUnion(GameObject go)
        {
            // The target is the selection stored for the current mode of the member page, so in
            // search mode a click applies to the selected search result and not to the list
            // selection.
            CUnionListInfo ToUnionInfo = null;
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_MemberList)
                {
                    ToUnionInfo = m_iUiLogic.MemberListStateSelectUnion;
                }
                else if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_SearchList)
                {
                    ToUnionInfo = m_iUiLogic.SearchStateSelectUnion;
                }
            }
            if (ToUnionInfo != null) 
            {
                // A guild at or above the configured Limit_level is asked about first: a confirm
                // box shows text 90162308 formatted with that level, and the request is sent only
                // from its confirm callback; below the level the request goes out at once.
                if (ToUnionInfo.UnionLvl >= UnionConfigData.GetData().Limit_level)
                {
                    UiMessageBoxLogic _useItemLogic = new UiMessageBoxLogic();
                    _useItemLogic.OpenAskBox(CTools.GetTextByStrID(90162308, new object[] { UnionConfigData.GetData().Limit_level }), () => {
                        // The lambda captures ToUnionInfo, so the id sent is the guild selected at
                        // click time even if the selection changes before the player confirms.
                        m_iUiLogic.MoudlePlay.LogicUnion.SendApplyAddUnionMsg(ToUnionInfo.UnionId);
                    }, null);
                }
            else
                {
                    m_iUiLogic.MoudlePlay.LogicUnion.SendApplyAddUnionMsg(ToUnionInfo.UnionId);
                }
            }
           
        }
        /// <summary>
        /// 按钮点击事件：同意邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAgreeInviteBtn(GameObject go)
        {
            // Sends the invitation response with code 1 for the selected invitation; nothing
            // happens when no invitation is selected, as after an empty list was drawn.
            if (m_iUiLogic != null && m_iUiLogic.InviteSelectUnion != null)
            {
                m_iUiLogic.MoudlePlay.LogicUnion.SendChangeInvitation(m_iUiLogic.InviteSelectUnion.UnionId, 1);
            }
        }
        /// <summary>
        /// 处理邀请反馈成功
        /// </summary>
        /// <param name="unionid"></param>
        /// <param name="type"></param>
        private void HandleReceiveInviteJoin(int unionid, int type)
        {
            // Runs when LogicUnion reports a handled invitation; the type value decides whether to
            // close the window, rebuild the whole list or drop one row.
            if (m_iUiLogic == null)
            {
                return;
            }

            if (type == 0 || type == 6)//同意加会或者拒绝
            {
                m_iUiLogic.Close();
            }
            else if (type == 1)//一键全部拒绝
            {
                RefreshInvitationList();
            }
            else//忽略邀请
            {
                // Removes only the first row whose UnionId matches; the loop stops there, so the
                // index shift from RemoveAt never skips an element. Example: type 3 for guild 1005
                // finds that row, releases it, removes it from the list, and the table is then
                // laid out again.
                for (int i = 0; i < m_ltInvitationListPanel.Count; i++)
                {
                    if (m_ltInvitationListPanel[i] != null)
                    {
                        if (m_ltInvitationListPanel[i].UnionId == unionid)
                        {
                            ClearSingleItem(m_ltInvitationListPanel[i]);
                            m_ltInvitationListPanel.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (m_aInviteListTabel != null)
                {
                    m_aInviteListTabel.Reposition();
                }
                RefreshInvitationList();
            }
        }

        private void ClearSingleItem(UiUnionListPanel item)
        {
            // The panel's own Release runs before the logic removes its GameObject, so the row can
            // undo its own setup first.
            item.Release();
            m_iUiLogic.RemovePanel(item.gameObject);
        }

        /// <summary>
        /// 按钮点击事件：拒绝邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnClickIgnoreInviteBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Passes 0 as the guild id with code 3, acting on all invitations at once rather
                // than on the selected one.
                m_iUiLogic.MoudlePlay.LogicUnion.SendChangeInvitation(0, 3);
            }
        }
        /// <summary>
        /// 按钮点击事件：关闭界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }
        /// <summary>
        /// input系列值屏蔽
        /// </summary>
        private void OnInputUnionNameLimit()
        {
            // Strips characters first, then trims by word count: when CutStringByWordNumber
            // reports a cut and returns a string, that string is kept, and in any other case the
            // stripped text is kept unchanged.
            m_aSearchInput.value = ToolsForUI.GetStringValueRemove(m_aSearchInput.value);
            string strCutChat;
            if (ToolsForUI.CutStringByWordNumber(m_aSearchInput.value, 12, out strCutChat, false))
            {
                if (strCutChat != null)
                {
                    m_strNameValue = strCutChat;
                }
                else
                {
                    m_strNameValue = m_aSearchInput.value;
                }
            }
            else
            {
                m_strNameValue = m_aSearchInput.value;
            }
            // Writes the filtered text back so the field never shows what was removed; the search
            // reads the field's value, not m_strNameValue.
            m_aSearchInput.value = m_strNameValue;
        }

        public override void Release()
        {
            // Search and invitation rows are released through OnReleaseUnionList so each panel's
            // Release runs.
            // Events are then unsubscribed before base.Release tears down the logic.
            ToolsForUI.ClearPanelList<UiUnionListPanel>(ref m_searchUnionListPanelList, m_iUiLogic, OnReleaseUnionList);
            ToolsForUI.ClearPanelList<UiUnionListPanel>(ref m_ltInvitationListPanel, m_iUiLogic, OnReleaseUnionList);

            if (m_lUnionListInfoList != null)
            {
                m_lUnionListInfoList.Clear();
            }
            curSecond = 0;
            m_curListLength = 0;
            m_iUiLogic.EventRefreshUnionList -= RefreshUnionList;
            m_iUiLogic.MoudlePlay.LogicUnion.EventSearchUnionInfo -= HandleReceiveSearchUnionInfo;
            m_iUiLogic.EventRefreshUnionListOneItem -= RefreshUnionOneItem;
            m_iUiLogic.MoudlePlay.LogicUnion.EventSendApplyJoinUniono -= OnDelegateUnionApplyState;
            m_iUiLogic.MoudlePlay.LogicUnion.EventDelInvitationListUnion -= HandleReceiveInviteJoin;

            if (null != m_aSearchBtn)
            {
                UIEventListener.Get(m_aSearchBtn).onClick -= OnClickSearchUnion;
            }
            if (null != m_aBackBtn)
            {
                UIEventListener.Get(m_aBackBtn).onClick -= OnClickBackUnion;
            }
            // Stops the time callbacks registered with this panel as their owner, so none fires
            // after the panel is torn down.
            TimeCallBack.StopAllSelf(this);
            if (m_iUiLogic != null && m_aListControl != null)
            {
                // Pooled and visible list cells are handed back one at a time through
                // OnReleaseListControlPanel, which releases each row before the logic removes it.
                m_aListControl.Release(OnReleaseListControlPanel);
            }
            // Base Release comes last because every step above still needs m_iUiLogic and its
            // LogicUnion.
            base.Release();
        }

        /// <summary>
        /// 处理LogicControl的释放回调，统一由这里清除，避免一次对所有BOX处理
        /// </summary>
        /// <param name="go"></param>
        void OnReleaseListControlPanel(GameObject go)
        {
            // The row component may be missing on a cell; the GameObject is still removed so the
            // cell is not left behind.
            UiUnionListPanel tempPanel = go.GetComponent<UiUnionListPanel>();
            if (tempPanel != null)
            {
                tempPanel.Release();
            }
            m_iUiLogic.RemovePanel(go);
        }

        private void OnReleaseUnionList(UiUnionListPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }

        private void SetupButtonActiveState(bool state)
        {
            // Shows or hides the create and quick-join buttons together; each is skipped when its
            // reference is null.
            SetGameObjectActive(m_aCreateUnion, state);
            if (m_aQuickJoinUnionBtn != null)
            {
                SetGameObjectActive(m_aQuickJoinUnionBtn.gameObject, state);
            }
        }

        private void RefreshUnionList(List<CUnionListInfo> listInfo, E_UnionListType listtype)
        {
            // A null or empty list shows the "no list" label and clears the detail pane; the list
            // control is not touched, so it keeps its current cells.
            if (listInfo == null || listInfo.Count == 0)
            {
                SetGameObjectActive(m_aHaveNoListGo, true);
                SetSelectUnionInfo(null);
                return;
            }
            // When nothing has been chosen yet, the first guild becomes both the displayed and the
            // stored selection, so the apply button has a target without a click.
            if (m_iUiLogic.MemberListStateSelectUnion == null)
            {
                SetSelectUnionInfo(m_iUiLogic.CurrentUnionListInfo[0]);
                m_iUiLogic.MemberListStateSelectUnion = m_iUiLogic.CurrentUnionListInfo[0];
            }
            SetGameObjectActive(m_aHaveNoListGo, false);
            if (m_aListControl != null)
            {
                // The first call wires the cell factory and the drag-for-more callback and does a
                // full redraw; later calls, such as after a further page arrives, only pass the
                // new count to the list control.
                if (firstRefresh)
                {
                    m_aListControl.CanDragToGetMore = true;
                    m_aListControl.EventSetupObj = SetupObjs;
                    m_aListControl.EventGetMoreAction = OnGetMoreHandler;
                    m_aListControl.RefreshCellCount(listInfo.Count, true, true);
                    m_aListControl.Refresh(true);
                    firstRefresh = false;
                }
                else
                {
                    m_aListControl.RefreshCellCount(listInfo.Count, false, true);
                }
            }
        }

        private void OnGetMoreHandler()
        {
            // Called by the list control when the player drags past the end, which is enabled
            // through CanDragToGetMore; it asks the logic for more guilds.
            m_iUiLogic.RequestUnionListMsg();
        }
        /// <summary>
        /// 设置单个对象
        /// </summary>
        /// <param name="nIndex"></param>
        private GameObject SetupObjs(int nIndex)
        {
            GameObject tempGameObj = null;
            // Cells scrolled out of view wait in CellQueue and are reused first; a new prefab
            // instance is created only when the queue is empty.
            if (m_aListControl.CellQueue.Count > 0)
            {
                tempGameObj = m_aListControl.CellQueue.Dequeue();
            }
            else 
            {
                tempGameObj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionListWindow/UnionList_ListModel.prefab",
                        m_aListControl.transform);
            }
            if (tempGameObj != null)
            {
                var panelDesign = tempGameObj.GetComponent<UiUnionListPanel>();
                if (panelDesign != null)
                {
                    panelDesign.Init(m_iUiLogic);
                    panelDesign.EventOnClickUnionItem += OnClickUnionItem;
                    // The row is bound to the entry at nIndex in the logic's current list, and the
                    // member-list selection's id, or 0 when there is none, is passed along with
                    // it.
                    panelDesign.SetUnionInfo(m_iUiLogic.CurrentUnionListInfo[nIndex], m_iUiLogic.ShowListType,
                        m_iUiLogic.MemberListStateSelectUnion != null ? m_iUiLogic.MemberListStateSelectUnion.UnionId : 0);
                }
                return tempGameObj;
            }
            else
            {
                // A null instance is treated as fatal, because the list control expects a
                // GameObject back for every index it asks for.
                throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionListWindow/UnionList_ListModel.prefab" + "not found!!!");
            }
        }
        /// <summary>
        /// 选择左侧UnionInfo公会控件回调处理
        /// </summary>
        public void OnClickUnionItem(CUnionListInfo _unionInfo)
        {
            // Each page and mode keeps its own selection: member list, search list and invitations
            // write to separate fields on the logic, which is what lets the tab and back handlers
            // restore them later.
            if (m_iUiLogic.UnionListToggleState == E_UnionListToggle.Union)
            {
                if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_MemberList)
                {
                    m_iUiLogic.MemberListStateSelectUnion = _unionInfo;
                }
                else if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_SearchList)
                {
                    m_iUiLogic.SearchStateSelectUnion = _unionInfo;
                }
            }
            else if(m_iUiLogic.UnionListToggleState == E_UnionListToggle.Invitation)
            {
                m_iUiLogic.InviteSelectUnion = _unionInfo;
            }
            SetSelectUnionInfo(_unionInfo);
        }
        /// <summary>
        /// 设置右侧公会详情信息显示
        /// </summary>
        /// <param name="_unionInfo"></param>
        public void SetSelectUnionInfo(CUnionListInfo _unionInfo)
        {
            // With no guild, the labels are emptied and the apply, join, quick-join and applying
            // markers are hidden; the chat button keeps whatever state it had.
            if (_unionInfo == null)
            {
                if (m_aUnionName != null)
                {
                    m_aUnionName.text = string.Empty;
                }
                if (m_aUnionNotice != null)
                {
                    m_aUnionNotice.text = string.Empty;
                }
                if (m_aUnionPresidentName != null)
                {
                    m_aUnionPresidentName.text = string.Empty;
                }
                if (m_aApplyUnionBtn != null)
                {
                    m_aApplyUnionBtn.gameObject.SetActive(false);
                }
                if (m_aJoinToUnionBtn != null)
                {
                    m_aJoinToUnionBtn.gameObject.SetActive(false);
                }
                if (m_aQuickJoinUnionBtn != null)
                {
                    m_aQuickJoinUnionBtn.gameObject.SetActive(false);
                }
                if (m_aApplyingState != null)
                {
                    m_aApplyingState.SetActive(false);
                }
                return;
            }
            if (m_aUnionName != null)
            {
                m_aUnionName.text = _unionInfo.UnionName;
            }
            if (m_aUnionNotice != null)
            {
                m_aUnionNotice.text = _unionInfo.UnionNotice;
            }
            if (m_aUnionPresidentName != null)
            {
                m_aUnionPresidentName.text = _unionInfo.UnionPresidentName;
            }
            // The chat button is shown for every selected guild and is hidden again below only for
            // the player's own guild in the invitation view.
            CommonDesigner.SetObjectVisable(m_aUnionPrivateChatBtn, true);
            // How the buttons are chosen depends on the window-wide ShowListType, not on which tab
            // is open.
            if (m_iUiLogic.ShowListType == E_UnionListType.E_MemberList)
            {
                SetApplyState(_unionInfo.UnionApplyState,_unionInfo.UnionIsAutoJoin);
            }
            else if (m_iUiLogic.ShowListType == E_UnionListType.E_InvitationList)
            {
                if (m_aApplyUnionBtn != null)
                {
                    m_aApplyUnionBtn.gameObject.SetActive(false);
                }
                if (m_aJoinToUnionBtn != null)
                {
                    m_aJoinToUnionBtn.gameObject.SetActive(false);
                }
                if (m_aApplyingState != null)
                {
                    m_aApplyingState.SetActive(false);
                }
                // In the invitation view, when the selected guild is the player's own and the
                // player is its president, the chat button is hidden.
                if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo != null && m_aUnionPrivateChatBtn!=null)
                {
                    if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId == _unionInfo.UnionId)
                    {
                        if (m_iUiLogic.MoudlePlay.LogicUnion.IsPresident())
                        {
                            CommonDesigner.SetObjectVisable(m_aUnionPrivateChatBtn, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置申请状态
        /// </summary>
        /// <param name="nApplyType"></param>
        public void SetApplyState(int nApplyType,bool bisAutoJoin)
        {
            // All three markers are hidden first, so each call starts from a clean state and at
            // most one marker ends up shown.
            if (m_aApplyUnionBtn != null)
            {
                m_aApplyUnionBtn.gameObject.SetActive(false);
            }
            if (m_aJoinToUnionBtn != null)
            {
                m_aJoinToUnionBtn.gameObject.SetActive(false);
            }
            if (m_aApplyingState != null)
            {
                m_aApplyingState.SetActive(false);
            }
            // E_CanJoin leaves every marker hidden after the reset above.
            if (nApplyType == (int)E_UnionApplyState.E_CanJoin)
            {
                if (m_aApplyingState != null)
                {
                    m_aApplyingState.SetActive(false);
                }
            }
            else if (nApplyType == (int)E_UnionApplyState.E_Applying)
            {
                // E_Applying shows only the "already applied" marker, which takes the place of any
                // apply or join button.
                if (m_aApplyingState != null)
                {
                    m_aApplyingState.SetActive(true);
                }
            }
            else if (nApplyType == (int)E_UnionApplyState.E_Full || nApplyType == (int)E_UnionApplyState.E_MaxApplicat)
            {
                if (bisAutoJoin)
                {
                    if (m_aJoinToUnionBtn != null)
                    {
                        m_aJoinToUnionBtn.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (m_aApplyUnionBtn != null)
                    {
                        m_aApplyUnionBtn.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 设置特权列表
        /// </summary>
        /// <param name="_data"></param>
        public void SetSpecialtyInfo(UnionPositionData _data)
        {
            // Any reward item panels are released before the list is reused, and the list is
            // created when it does not exist yet.
            ReleaseRecentItemList();
            if (m_ltItemRewards == null)
            {
                m_ltItemRewards = new List<UiCommonSmallItemPanel>();
            }
        }

        /// <summary>
        /// 释放最近申请列表
        /// </summary>
        public void ReleaseRecentItemList()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltItemRewards, UiLogic);
        }

        private void OnTimeRefresh(object iTarget)
        {
            curSecond++;
        }
        /// <summary>
        /// 单个kuangRefresh
        /// </summary>
        private void RefreshUnionOneItem()
        {
            // Redraws the list control's cells; the cell count stays as it was.
            m_aListControl.Refresh(false);
        }

        void OnListCtrlRefreshInfo(GameObject aCellObj, int nIndex)
        {

        }

        private void RefreshInvitationList()
        {
            // The old rows are freed before the list is replaced, so rebuilding never leaves
            // orphaned panels under the table.
            ToolsForUI.ClearPanelList<UiUnionListPanel>(ref m_ltInvitationListPanel, m_iUiLogic);
            m_ltInvitationListPanel = new List<UiUnionListPanel>();
            List<CUnionInvitationInfo> tempUnionInfoList = m_iUiLogic.MoudlePlay.LogicUnion.UnionInvitationList;
            int listlength = tempUnionInfoList == null ? 0 : tempUnionInfoList.Count;
            // No invitations means showing the empty label, clearing the stored invitation
            // selection and clearing the detail pane, so Agree then has no target.
            if (m_aNoInviteListObj != null && listlength == 0)
            {
                m_aNoInviteListObj.SetActive(true);
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.InviteSelectUnion = null;
                }
                SetSelectUnionInfo(null);
                return;
            }
            m_aNoInviteListObj.SetActive(false);
            for (int i = 0; i < listlength; i++)
            {
                if (tempUnionInfoList[i] == null)
                {
                    continue;
                }
                // Each non-null invitation gets one row, created from the logic's panel path under
                // the invitation table; null entries are skipped and get no row.
                GameObject pItemObject = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.strPanelPath, m_aInviteListTabel.transform);
                if (pItemObject != null)
                {
                    UiUnionListPanel tempPanel = null;
                    tempPanel = pItemObject.GetComponent<UiUnionListPanel>();
                    if (tempPanel != null)
                    {
                        tempPanel.UiLogic = m_iUiLogic;
                        tempPanel.Init(m_iUiLogic);
                        tempPanel.EventOnClickUnionItem += OnClickUnionItem;
                        // The first invitation's id is passed to every row, which matches the
                        // first row being made the selection below.
                        tempPanel.SetUnionInfo(tempUnionInfoList[i], tempUnionInfoList[0].nUnionId);
                        m_ltInvitationListPanel.Add(tempPanel);
                    }
                    else
                    {
                        // A prefab without the row component is logged and destroyed, and the
                        // rebuild stops, leaving the rows built so far.
                        BLog.E(m_iUiLogic.strPanelPath + "Can't Find <UiUnionListPanel> Script");
                        m_iUiLogic.RemovePanel(pItemObject);
                        return;
                    }
                }
            }
            if (listlength > 0)
            {
                if (m_ltInvitationListPanel != null && m_ltInvitationListPanel.Count > 0)
                {
                    // The first built row's data becomes both the stored invitation selection and
                    // the detail shown.
                    if (m_ltInvitationListPanel[0].UnionInfo != null)
                    {
                        m_iUiLogic.InviteSelectUnion = m_ltInvitationListPanel[0].UnionInfo;
                        SetSelectUnionInfo(m_ltInvitationListPanel[0].UnionInfo);
                    }
                }
            }
            if (m_aInviteListTabel != null)
            {
                // The table is laid out again and the scroll returned to the top after every
                // rebuild, because row count and height may have changed.
                m_aInviteListTabel.Reposition();
            }
            if (m_aInviteListScroll != null)
            {
                m_aInviteListScroll.ResetPosition();
            }
        }
        /// <summary>
        /// 处理搜索公会消息
        /// </summary>
        /// <param name="unionList"></param>
        private void HandleReceiveSearchUnionInfo(List<CUnionListInfo> unionList)
        {
            // A null result is ignored and the page stays in its current mode; an empty list still
            // switches to search mode, with no rows.
            if (unionList == null)
            {
                return;
            }
            ChangeListState(E_UnionListStateType.E_SearchList);
            ToolsForUI.ClearPanelList<UiUnionListPanel>(ref m_searchUnionListPanelList, m_iUiLogic);
            m_searchUnionListPanelList = new List<UiUnionListPanel>();
            for (int i = 0; i < unionList.Count; i++)
            {
                if (unionList[i] == null)
                {
                    continue;
                }
                // Search rows are created under the search table; if one fails to instantiate, the
                // handler returns at once, without selecting a result or laying out the table.
                GameObject pItemObject = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.strPanelPath, m_aSearchListTabel.transform);
                if (null == pItemObject)
                {
                    return;
                }
                UiUnionListPanel tempPanel = null;
                tempPanel = pItemObject.GetComponent<UiUnionListPanel>();
                if (tempPanel != null)
                {
                    tempPanel.Init(m_iUiLogic);
                    tempPanel.EventOnClickUnionItem += OnClickUnionItem;
                    // Each result is drawn with the member-list type and the first result's id, so
                    // the first row matches the selection made after the loop.
                    tempPanel.SetUnionInfo(unionList[i], E_UnionListType.E_MemberList, unionList[0].UnionId);
                    m_searchUnionListPanelList.Add(tempPanel);
                }
                else
                {
                    BLog.E(m_iUiLogic.strPanelPath + "Can't Find <UiUnionListPanel> Script");
                    m_iUiLogic.RemovePanel(pItemObject);
                    return;
                }
            }
            if (unionList.Count > 0)
            {
                // The first result becomes the search-mode selection; the member-list selection is
                // kept for when the player goes back.
                m_iUiLogic.SearchStateSelectUnion = unionList[0];
                SetSelectUnionInfo(unionList[0]);
            }
            if (m_searchUnionListPanelList != null && null != m_aSearchListTabel)
            {
                m_aSearchListTabel.Reposition();
            }
            if (null != m_aSearchListScroll)
            {
                m_aSearchListScroll.ResetPosition();
            }
        }
        /// <summary>
        /// 在公会列表和搜索列表之间切换
        /// </summary>
        /// <param name="type"></param>
        private void ChangeListState(E_UnionListStateType type)
        {
            // The mode is written to the logic first, because the apply, click and tab handlers
            // read it to pick which stored selection to use.
            m_iUiLogic.UnionMemberListState = type;
            if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_MemberList)
            {
                if (null != m_aSearchInput)
                {
                    m_aSearchInput.gameObject.SetActive(true);
                }
                if (null != m_aSearchBtn)
                {
                    m_aSearchBtn.SetActive(true);
                }
                if (null != m_aSearchListScroll)
                {
                    m_aSearchListScroll.gameObject.SetActive(false);
                }
                if (null != m_aBackBtn)
                {
                    m_aBackBtn.SetActive(false);
                }
                if (null != m_aListScroll)
                {
                    m_aListScroll.gameObject.SetActive(true);
                }
                // In list mode, the create and quick-join buttons are hidden only when the window
                // was opened with the invitation list type.
                if (m_iUiLogic.ShowListType == E_UnionListType.E_InvitationList)
                {
                    SetGameObjectActive(m_aCreateUnion, false);
                    if (m_aQuickJoinUnionBtn != null)
                    {
                        SetGameObjectActive(m_aQuickJoinUnionBtn.gameObject, false);
                    }
                }
                else
                {
                    SetGameObjectActive(m_aCreateUnion, true);
                    if (m_aQuickJoinUnionBtn != null)
                    {
                        SetGameObjectActive(m_aQuickJoinUnionBtn.gameObject, true);
                    }
                }
            }
            else
            {
                // Search mode swaps the guild list for the results and shows the back button; the
                // search field and search button stay visible, so the player can search again
                // without going back.
                SetGameObjectActive(m_aCreateUnion, false);
                if (null != m_aListScroll)
                {
                    m_aListScroll.gameObject.SetActive(false);
                }
                if (m_aQuickJoinUnionBtn != null)
                {
                    SetGameObjectActive(m_aQuickJoinUnionBtn.gameObject, false);
                }
                if (null != m_aSearchListScroll)
                {
                    m_aSearchListScroll.gameObject.SetActive(true);
                }
                if (null != m_aBackBtn)
                {
                    m_aBackBtn.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 处理申请失败与否
        /// </summary>
        /// <param name="unionId"></param>
        private void OnDelegateUnionApplyState(int unionId)
        {
            // The logic updates its list data first, then the list cells are redrawn from it.
            m_iUiLogic.SetupListItemApplyState(unionId);
            if (m_aListControl != null)
            {
                m_aListControl.Refresh(false);
            }
            // The matching search row, if any, is marked as applying directly, because search rows
            // are built once and not redrawn from the logic.
            UiUnionListPanel tempPanel = GetUnionListPanel(unionId, m_searchUnionListPanelList);
            if (null != tempPanel)
            {
                tempPanel.SetApplyState((int)E_UnionApplyState.E_Applying);
            }
            // The detail pane is redrawn from the selection of the current mode, so its buttons
            // follow the new apply state.
            if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_MemberList)
            {
                SetSelectUnionInfo(m_iUiLogic.MemberListStateSelectUnion);
            }
            else if (m_iUiLogic.UnionMemberListState == E_UnionListStateType.E_SearchList)
            {
                SetSelectUnionInfo(m_iUiLogic.SearchStateSelectUnion);
            }
        }
        /// <summary>
        /// 根据id找到内容选择框
        /// </summary>
        /// <param name="unionId"></param>
        /// <param name="panelList"></param>
        /// <returns></returns>
        private UiUnionListPanel GetUnionListPanel(int unionId, List<UiUnionListPanel> panelList)
        {
            // Linear scan that returns the first non-null panel with a matching UnionId; null list
            // entries are skipped, and a null list or no match returns null.
            if (panelList == null)
            {
                return null;
            }
            for (int i = 0; i < panelList.Count; i++)
            {
                UiUnionListPanel panel = panelList[i];
                if (null == panel)
                {
                    continue;
                }
                if (unionId == panel.UnionId)
                {
                    return panel;
                }
            }
            return null;
        }
        /// <summary>
        /// 点击搜索按钮
        /// </summary>
        public void OnClickSearchUnion(GameObject go)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            // An empty field shows notice 90091069 and sends nothing; otherwise the field's
            // current text, already filtered by OnInputUnionNameLimit, is sent to LogicUnion.
            if (string.IsNullOrEmpty(m_aSearchInput.value) || m_aSearchInput.value.Length <= 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90091069, 0);
            }
            else
            {
                m_iUiLogic.MoudlePlay.LogicUnion.SendSearchUnionMsg(m_aSearchInput.value);
            }
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        public void OnClickBackUnion(GameObject go)
        {
            // Going back only hides the search results; their rows stay alive until the next
            // search result arrives or Release runs.
            ChangeListState(E_UnionListStateType.E_MemberList);
            // The member-list selection is restored when there is one; otherwise the detail pane
            // keeps showing the last search selection.
            if (m_iUiLogic.MemberListStateSelectUnion != null)
            {
                SetSelectUnionInfo(m_iUiLogic.MemberListStateSelectUnion);
            }
        }

        /// <summary>
        /// 设置对象显隐
        /// </summary>
        /// <param name="go"></param>
        /// <param name="active"></param>
        public void SetGameObjectActive(GameObject go, bool active)
        {
            // Tolerates null so callers can pass optional inspector references without checking
            // them first.
            if (go != null)
            {
                go.SetActive(active);
            }
        }
    }
}
