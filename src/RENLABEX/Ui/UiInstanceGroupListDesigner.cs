/*
 * Drives the instance-group list window. It fills a table of group item panels from the instance
 * logic's open list, filtered by a normal/special toggle, and shows the currency bar, stamina, the
 * match-in-progress display and a timed item-claim button. Init subscribes to item and instance
 * events and wires the buttons, Release removes those subscriptions and panels, and ShowFinished
 * does the first fill after the window appears. While matching, a repeating one-second
 * TimeCallBack advances the elapsed match time. Update re-checks the claim button every frame,
 * with its own one-second throttle on the countdown text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panel designer for the list. The UI pieces below are assigned in the Unity inspector through
    /// the serialized fields, and many of them are null-checked before use.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiInstanceGroupListDesigner : NGUIDesignerBase
    {
        /* 设计师可视组件 */

        /* 副本组组件 */
        [SerializeField]
        [Header("副本组ScrollView")]
        private UIScrollView m_scrollView = null;

        [SerializeField]
        [Tooltip("副本组Item Table")]
        private UITable m_aTableInstance = null;

        [SerializeField]
        [Tooltip("体力")]
        private UILabel m_aPlayerPhysical = null;

        [SerializeField]
        [Tooltip("取消匹配")]
        private UIButton m_aCancelInstanceMatchBtn = null;

        [SerializeField]
        [Tooltip("取消入侵")]
        private UIButton m_aCancelInvadeMatchBtn = null;

        [SerializeField]
        [Tooltip("匹配时间")]
        private UILabel m_aInstanceMatchingLabel = null;

        [SerializeField]
        [Tooltip("右下角文字提示")]
        private GameObject m_aObjInstanceMatchHint = null;

        [SerializeField]
        [Tooltip("入侵匹配是时间")]
        private UILabel m_aInvadeMatchingLabel = null;

        [SerializeField]
        [Tooltip("正在匹配秘境的名字")]
        private UILabel m_aInstanceMatchingName = null;

        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject m_aHelpBtn = null;

        [SerializeField]
        [Tooltip("货币挂点")]
        private UITable m_uiTableCurrency = null;   // 货币挂点

        [SerializeField]
        [Header("地域令牌图标")]
        private UiCommonSmallItemPanel thePassword = null;

        [SerializeField]
        [Header("按钮上的提示文字")]
        private UILabel theNoticeLabel = null;

        [SerializeField]
        [Header("领取令牌按钮")]
        private GameObject theGetBtn = null;

        [SerializeField]
        [Header("领取令牌按钮上的红点儿")]
        private GameObject theGetBtn_redPoint = null;

        [SerializeField]
        [Header("领取令牌按钮底图")]
        private RenlabexUISprite theGetBtn_bg = null;

        [SerializeField]
        [Header("正常模式")]
        private UIToggle m_normalState = null;

        [SerializeField]
        [Header("正常模式toggle特效")]
        private Transform m_normalToggleEft = null;

        [SerializeField]
        [Header("修罗模式toggle特效")]
        private Transform m_specialToggleEft = null;

        [SerializeField]
        [Header("特殊模式特效")]
        private Transform m_specialEffect = null;

        [SerializeField]
        [Header("正常模式背景图")]
        private Transform NormalBG = null;

        [SerializeField]
        [Header("特殊模式背景图")]
        private Transform SpecialBG = null;

        [SerializeField]
        [Header("特殊模式按钮根节点")]
        private GameObject SpecialRoot = null;

        /* 私有成员 */
        private UiInstanceGroupListLogic m_iUiLogic;                                // UI逻辑对象
        /// <summary>
        /// Same object as m_iUiLogic.MoudlePlay.InstanceLogic, cached in Init and used by the
        /// claim-button code; it stays unset until Init runs.
        /// </summary>
        private CLogicInstance theLogic;

        /* 副本组对象集合 */
        private List<UiInstanceGroupItemPanel> m_ltCopyInsyanceGroupItem = new List<UiInstanceGroupItemPanel>();

        /* 匹配倒计时 */
        private int m_nMatchPassTime;                                               // 经过时间, 毫秒

        /* 货币分类表 */
        Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency;   // 货币分类表

        /// <summary>
        /// Created by the first currency click that opens item tips, then reused for later clicks.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic = null;                                                // UI逻辑物品提示对象
        /// <summary>
        /// Set once the not-counting claim text has been written, so Update does not rewrite it
        /// every frame; cleared while the countdown runs so the text is written again when it
        /// stops.
        /// </summary>
        private bool isTheSameContent = false;
        /// <summary>
        /// Seconds left until the countdown label is next redrawn; Init sets it to 0 so the first
        /// Update redraws at once, and each redraw refills it to 1.
        /// </summary>
        private float theCacheTime = 0;
        /// <summary>
        /// Cached format string of text 90098577, filled on first use; later redraws format it
        /// directly with the remaining time.
        /// </summary>
        private string theTimeTxt = null;

        /// <summary>
        /// Every enable puts the visuals back to the normal-mode look: normal background on, and
        /// the special background, special effect and both toggle effects off. The toggle's value
        /// itself is not changed here.
        /// </summary>
        private void OnEnable()
        {
            CommonDesigner.SetObjectVisable(m_normalToggleEft, false);
            CommonDesigner.SetObjectVisable(m_specialToggleEft, false);
            CommonDesigner.SetObjectVisable(m_specialEffect, false);
            CommonDesigner.SetObjectVisable(NormalBG, true);
            CommonDesigner.SetObjectVisable(SpecialBG, false);
    }

        /* 初始化 */
        public override void Init() {
            base.Init();
            // The cast throws if UiLogic is not a UiInstanceGroupListLogic, so the window must be
            // opened with that logic type.
            m_iUiLogic = (UiInstanceGroupListLogic)UiLogic;
            theLogic = m_iUiLogic.MoudlePlay.InstanceLogic;
            // Each event subscribed here is removed in Release; a second Init without a Release in
            // between would make each handler run twice per event.
            m_iUiLogic.MoudlePlay.ItemLogic.EventNewNormalItem += OnChangeTokens;

            m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceBoxRedPoint += RefreshPanelRedPoint;
            m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh += RefreshPanelRedPoint;
            m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState += RefreshInstanceMatchState;
            if (null != m_aCancelInstanceMatchBtn) {
                // Cancel-button handlers are added only when the button is assigned, matching the
                // guarded removal in Release.
                UIEventListener.Get(m_aCancelInstanceMatchBtn.gameObject).onClick += OnClickCancelMatchBtn;
            }

            if (null != m_aCancelInvadeMatchBtn) {
                UIEventListener.Get(m_aCancelInvadeMatchBtn.gameObject).onClick += OnClickCancelInvadeMatchBtn;
            }

            if (null != m_normalState) {
                // Toggle changes drive ChangePattern, which rebuilds the list for the mode the
                // toggle now selects.
                EventDelegate.Add(m_normalState.onChange, ChangePattern);
            }
            // m_aHelpBtn is used without a null check, so it has to be assigned in the inspector.
            ToolsForUI.AddClickEvent(m_aHelpBtn.gameObject, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(theGetBtn, OnClickTheGetToken);
            theCacheTime = 0;
            // Sets the claim button's first look before any Update runs: grey with no red point
            // and the remaining time while the countdown runs, otherwise coloured with a red point
            // and the cooldown/grant text.
            if (theLogic.IsStartCaculateTheTime)
            {
                if (theGetBtn_bg != null)
                {
                    theGetBtn_bg.gray = true;
                }
                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, false);
                if (theNoticeLabel != null)
                {
                    // The first call fetches the text with the time as its argument and caches the
                    // bare format; later calls reuse the cached format. This path formats time
                    // with GetTimeFormatForItemLimitedtime, while the per-frame redraw uses
                    // GetTheTime.
                    if (theTimeTxt == null)
                    {
                        theTimeTxt = CTools.GetTextByStrID(90098577);
                        theNoticeLabel.text = CTools.GetTextByStrID(90098577, CTools.GetTimeFormatForItemLimitedtime(theLogic.GetInstanceTokenTimeLeft));
                    }
                    else
                    {
                        theNoticeLabel.text = string.Format(theTimeTxt, CTools.GetTimeFormatForItemLimitedtime(theLogic.GetInstanceTokenTimeLeft));
                    }
                }
            }
            else
            {
                if (theGetBtn_bg != null)
                {
                    theGetBtn_bg.gray = false;
                }
                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, true);
                // Integer division by 60, so for example 150 becomes 2 and 59 becomes 0.
                int min = GameConfigData.Get().diyuling_cooltime / 60;
                if (theNoticeLabel != null)
                {
                    theNoticeLabel.text = CTools.GetTextByStrID(90098578, min, GameConfigData.Get().diyuling_grant);
                }
            }

            // Passing null takes the unconditional branch of OnChangeTokens, drawing the item
            // count once before any item event arrives.
            OnChangeTokens(null);

            thePassword.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            // The toggle is shown here and hidden again in Release.
            CommonDesigner.SetObjectVisable(m_normalState, true);

            CommonDesigner.SetObjectVisable(m_normalToggleEft, false);
    }

        /// <summary>
        /// Redraws the item panel for item 50000033 with its current count, ignoring bind state. A
        /// null argument always redraws. A non-null one redraws only when its model id is 50000033,
        /// so other new items leave the panel as it is. The item must exist in the ItemBaseData
        /// table, because the dictionary indexer throws on a missing key.
        /// </summary>
        private void OnChangeTokens(CNormalItemInfo aNormalInfo)
        {
            if (thePassword != null)
            {
                if (aNormalInfo != null)
                {
                    if (aNormalInfo.nModelId == 50000033)
                    {
                        thePassword.SetActive(true);
                        thePassword.UiLogic = UiLogic;
                        thePassword.Init();
                        int itemId = 50000033;
                        int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000033);
                        ItemBaseData tIdata = LiteExtra.AData<ItemBaseData>.Dict[itemId];
                        thePassword.SetNomalItemNums(E_WeightOrLevel.E_EquipRingLevel, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, tIdata, nCount);
                    }
                }
                else
                {
                    thePassword.SetActive(true);
                    thePassword.UiLogic = UiLogic;
                    thePassword.Init();
                    int itemId = 50000033;
                    int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000033);
                    ItemBaseData tIdata = LiteExtra.AData<ItemBaseData>.Dict[itemId];
                    thePassword.SetNomalItemNums(E_WeightOrLevel.E_EquipRingLevel, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, tIdata, nCount);

                }

            }
        }
        /* 释放 */
        public override void Release() {
            // Removes the same set of subscriptions Init added, so a later Init on the reused
            // object starts with single handlers.
            m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState -= RefreshInstanceMatchState;
            m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceBoxRedPoint -= RefreshPanelRedPoint;
            m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh -= RefreshPanelRedPoint;
            m_iUiLogic.MoudlePlay.ItemLogic.EventNewNormalItem -= OnChangeTokens;
            if (null != m_aCancelInstanceMatchBtn) {
                UIEventListener.Get(m_aCancelInstanceMatchBtn.gameObject).onClick -= OnClickCancelMatchBtn;
            }

            if (null != m_aCancelInvadeMatchBtn) {
                UIEventListener.Get(m_aCancelInvadeMatchBtn.gameObject).onClick -= OnClickCancelInvadeMatchBtn;
            }

            if (null != m_normalState) {
                EventDelegate.Remove(m_normalState.onChange, ChangePattern);
            }
            // ChangePattern was removed just above, so resetting the toggle here does not trigger
            // a list rebuild during teardown, and the next open starts with the toggle off.
            m_normalState.value = false;
            CommonDesigner.SetObjectVisable(m_normalState, false);

            // Releases the group item panels through the logic; the list is passed by ref, so the
            // helper can replace the reference.
            ToolsForUI.ClearPanelList(ref m_ltCopyInsyanceGroupItem,m_iUiLogic);
            // Stops the repeating match timer started in RefreshInstanceMatchState, so it cannot
            // fire after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
            
        }

        /* 窗口显示完成 */
        public override void ShowFinished() {
            base.ShowFinished();
            // 货币填充
            InitCurrency();

            // The first fill uses normal-mode filtering, matching the normal look that OnEnable
            // sets.
            RefreshInstanceInfoList(m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList);

            RefreshInstanceMatchState();

            // The special-mode root stays hidden unless the function entry exists and the function
            // is open; each failed check returns early.
            CMainFuncinfo tMainInfo = m_iUiLogic.MoudlePlay.LogicUi.GetMainFuncinfo(E_UIForType.E_UIForType_XiuluoMode);
            if (tMainInfo == null)
            {
                CommonDesigner.SetObjectVisable(SpecialRoot, false);
                return;
            }
           bool isOpen= m_iUiLogic.MoudlePlay.IsOpenFunction(E_UIForType.E_UIForType_XiuluoMode,false);
            if(isOpen == false)
            {
                CommonDesigner.SetObjectVisable(SpecialRoot, false);
                return;
            }
            CommonDesigner.SetObjectVisable(SpecialRoot, true);
        }

        /* 刷新副本组列表 */
        private void RefreshInstanceInfoList(List<CInvadeSwitchModel> instanceGroupIdList,bool isSpecialPatern=false) {
            // A null list returns before clearing, so the items already shown stay in place.
            if (null == instanceGroupIdList) {
                return;
            }
           
            // Old item panels are released and a new list is built on each call, so a mode switch
            // never leaves panels from the other mode behind.
            ToolsForUI.ClearPanelList(ref m_ltCopyInsyanceGroupItem,m_iUiLogic);
            // 建立按钮列表，并且上面的东西
            m_ltCopyInsyanceGroupItem = new List<UiInstanceGroupItemPanel>();
            InstanceGroupData tGroupData = null;
            for (int i = 0; i < instanceGroupIdList.Count; ++i) {
                // Ids missing from the InstanceGroupData table are skipped silently, and so are
                // groups with group_type 1.
                bool isFind = LiteExtra.AData<InstanceGroupData>.Dict.TryGetValue(instanceGroupIdList[i].nID, out tGroupData);
                if (!isFind)
                {
                    continue;
                }
                if (tGroupData.group_type == 1)
                {
                    continue;
                }
                if (isSpecialPatern)
                {
                    // Special mode keeps only group ids above 37000000, the same ids normal mode
                    // drops.
                    if(instanceGroupIdList[i].nID<=37000000)
                    {
                        continue;
                    }
                }
                else
                {
                    // Normal mode drops only ids strictly above 37000000, so an id of exactly
                    // 37000000 shows in normal mode only.
                    if (instanceGroupIdList[i].nID > 37000000)
                    {
                        continue;
                    }
                }
                // If a panel cannot be created, the method returns: later groups are not added and
                // the table is not repositioned or scrolled.
                GameObject aPanelObj = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.StrInstanceItem, m_aTableInstance.transform);
                if (null == aPanelObj) {
                    return;
                }

                UiInstanceGroupItemPanel aItemPanel = aPanelObj.GetComponent<UiInstanceGroupItemPanel>();
                if (null != aItemPanel) {
                    // The extra true argument is chosen from the record's iId, not from the list
                    // entry's nID that the mode filter above tested.
                    if (tGroupData.iId > 37000000)
                    {
                        aItemPanel.Init(m_iUiLogic, tGroupData, instanceGroupIdList[i].bSwitch,true);
                    }
                    else
                    {
                        aItemPanel.Init(m_iUiLogic, tGroupData, instanceGroupIdList[i].bSwitch);
                    }
                    m_ltCopyInsyanceGroupItem.Add(aItemPanel);
                } else {
                    // A prefab without the item script is logged, its instance removed, and the
                    // build stops, keeping the items added so far but skipping the layout below.
                    BLog.E(m_iUiLogic.StrInstanceItem + "Can't Find <UiInstanceGroupItemPanel> Script");
                    m_iUiLogic.RemovePanel(aPanelObj);
                    return;
                }
            }


            // 为了保持格式化排序重置下坐标
            if (null != m_aTableInstance) {
                // Reposition lays out the new items in table order, and ResetPosition then scrolls
                // the view back to its start.
                m_aTableInstance.Reposition();
            }

            if (m_scrollView != null)
            {
                m_scrollView.ResetPosition();
            }
        }

        /* 刷开始匹配状态 */
        private void RefreshInstanceMatchState() {
            // The stamina label shows RoleInfo.Physical, a slash, then the E_Physical fight
            // property cast to int, for example 40/120.
            int nCurPhysical = (int)m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Physical];
            if (null != m_aPlayerPhysical) {
                m_aPlayerPhysical.text = m_iUiLogic.MoudlePlay.RoleInfo.Physical + "/" + nCurPhysical;
            }

            // If any of the six match widgets is unassigned, the method stops after the stamina
            // label and leaves the match display unchanged.
            if (null == m_aObjInstanceMatchHint) {
                return;
            }

            if (null == m_aCancelInstanceMatchBtn) {
                return;
            }

            if (null == m_aCancelInvadeMatchBtn) {
                return;
            }

            if (null == m_aInstanceMatchingLabel) {
                return;
            }

            if (null == m_aInvadeMatchingLabel) {
                return;
            }

            if (null == m_aInstanceMatchingName) {
                return;
            }

            // 默认
            m_aObjInstanceMatchHint.gameObject.SetActive(false);
            // Everything is hidden first, and the branch for the current state then turns on only
            // its own widgets; a state other than the two handled below leaves all of them hidden
            // and the timer untouched.
            m_aCancelInstanceMatchBtn.gameObject.SetActive(false);
            m_aCancelInvadeMatchBtn.gameObject.SetActive(false);
            m_aInstanceMatchingLabel.gameObject.SetActive(false);
            m_aInvadeMatchingLabel.gameObject.SetActive(false);
            m_aInstanceMatchingName.gameObject.SetActive(false);


            // Not matching: the match timer is stopped and only the hint object is shown.
            if (E_MatchStateType.TEAM_INSTANCE_UN == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType) {
                TimeCallBack.StopAllSelf(this);
                CTools.SetActive(m_aObjInstanceMatchHint.gameObject, true);
            } else if (E_MatchStateType.TEAM_INSTANCE_MATCHING == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType) {
                // Elapsed time is taken from the logic, so reopening the window during a match
                // resumes the count instead of starting at zero.
                m_nMatchPassTime = m_iUiLogic.MoudlePlay.InstanceLogic.MatchingPassCDTime;
                if (E_MatchTargetType.TEAM_INSTANCE == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType) {
                    CTools.SetActive(m_aCancelInstanceMatchBtn.gameObject, true);
                    CTools.SetActive(m_aInstanceMatchingLabel.gameObject, true);
                    CTools.SetActive(m_aInstanceMatchingName.gameObject, true);

                    // The name is built as the group name followed by the difficulty in brackets;
                    // if either record is missing, the name label keeps its previous text.
                    InstanceData tInstanceData = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceDataById(
                                                        m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId);
                    if (null != tInstanceData) {
                        InstanceGroupData tGroupData = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceGroupDataById(tInstanceData.belong_group_id);
                        if (null != tGroupData) {
                            if (null != m_aInstanceMatchingName) {
                                m_aInstanceMatchingName.text = string.Format("{0}[{1}]",
                                                                    CTools.GetTextByStrID(tGroupData.instance_group_name),
                                                                    CTools.GetTextByStrID(tInstanceData.difficulty_name));
                            }
                        }
                    }

                    if (null != m_aInstanceMatchingLabel) {
                        m_aInstanceMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                    }
                } else if (E_MatchTargetType.TEAM_INVACE_INSTANCE == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType) {
                    CTools.SetActive(m_aObjInstanceMatchHint.gameObject, false);
                    CTools.SetActive(m_aCancelInvadeMatchBtn.gameObject, true);
                    CTools.SetActive(m_aInvadeMatchingLabel.gameObject, true);
                    if (null != m_aInvadeMatchingLabel) {
                        m_aInvadeMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                    }
                } else if (E_MatchTargetType.WORLD_BOSS == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType) {
                    // A world-boss match returns before the timer starts, so no count runs for it
                    // and every match widget stays hidden.
                    return;
                }
                // 启动匹配倒计时
                TimeCallBack.StopAllSelf(this);
                // Stopping first leaves at most one repeating timer for this designer;
                // refreshMatchingCDTime then runs every 1.0 second.
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, refreshMatchingCDTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /* 刷新匹配倒计时 */
        private void refreshMatchingCDTime(object iTarget) {
            // Adds 1000 per one-second tick, and timeout is reached at worldcopy_match_time *
            // 1000. With a setting of 60 and a resumed count of 45000, the fifteenth tick gives
            // 60000, which stops the timer and sends a cancel. The timeout check runs before the
            // label update, so that last value is not drawn.
            m_nMatchPassTime += 1000;
            if (m_nMatchPassTime >= GameConfigData.Get().worldcopy_match_time * 1000) {
                // 匹配超时
                TimeCallBack.StopAllSelf(this);
                m_iUiLogic.MoudlePlay.InstanceLogic.SendCancelMatchMsg();
            } else if (E_MatchTargetType.TEAM_INSTANCE == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType) {
                if (null != m_aInstanceMatchingLabel) {
                    m_aInstanceMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                }
            } else if (E_MatchTargetType.TEAM_INVACE_INSTANCE == m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType) {
                if (null != m_aInvadeMatchingLabel) {
                    m_aInvadeMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                }
            }
        }

        /* 点击开始匹配 */
        private void OnClickInstaceMatchBtn(GameObject go) {
            // A player in a team who is not its leader gets notice 90091307 instead of starting a
            // match. Anyone else, including the case where the team logic is null, starts one.
            if (null != m_iUiLogic
                && null != m_iUiLogic.MoudlePlay
                && null != m_iUiLogic.MoudlePlay.TeamLogic
                && m_iUiLogic.MoudlePlay.TeamLogic.InTeam()
                && !m_iUiLogic.MoudlePlay.TeamLogic.SelfIsLeader()) {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091307));
            } else {
                if (null != m_iUiLogic) {
                    m_iUiLogic.StartInstaceMatch();
                }
            }
        }

        /* 点击开始入侵匹配 */
        private void OnClickInvadeMatchBtn(GameObject go) {
            if (null != m_iUiLogic) {
                m_iUiLogic.StartInvadeMatch();
            }
        }

        /* 点击取消匹配按钮 */
        private void OnClickCancelMatchBtn(GameObject go) {
            if (null != m_iUiLogic) {
                // Both cancel buttons open a confirmation box, with different text ids but the
                // same CancelMatch callback, so matching is cancelled only after the player
                // confirms.
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090729, CancelMatch);
            }
        }

        /* 点击取消入侵按钮 */
        private void OnClickCancelInvadeMatchBtn(GameObject go) {
            if (null != m_iUiLogic) {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090724, CancelMatch);
            }
        }

        private void OnClickHelpBtn(GameObject go)
        {
            m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_HelpExplain_NanDu);
        }
        /* 取消匹配 */
        private void CancelMatch() {
            // After the logic cancels, the main window's tips-button delegate, when set, is called
            // with true.
            m_iUiLogic.CancelMatch();
            if (null != m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive)
            {
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true);
            }
        }


        /// <summary>
        /// Rebuilds the currency bar from GetShowCurrency. Old panels are removed, then one prefab
        /// instance is added per coin type with a non-zero currency id, filled with the player's
        /// amount and given its click handler. Nothing happens if the logic or the table is
        /// unassigned.
        /// </summary>
        private void InitCurrency()
        {
            // 初始化脚本
            if (m_iUiLogic != null && m_uiTableCurrency != null)
            {
                // 构建数组
                if (m_ltCurrency == null)
                {
                    m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
                }

                GameObject uiInstanceClone = null;
                UiCurrencyPanel uiCurrencyPanel = null;
                int id = 0;
                // 把列表清掉
                ClearCurrency();
                List<E_CoinType> tCurrency = m_iUiLogic.GetShowCurrency();
                for (int i = 0; i < tCurrency.Count; i++)
                {
                    id = CTools.GetCurrencyId(tCurrency[i]);
                    // Coin types whose currency id comes back as 0 get no panel.
                    if (id == 0)
                    {
                        continue;
                    }
                    // 克隆单个对象
                    uiInstanceClone = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                    if (uiInstanceClone != null)
                    {
                        uiCurrencyPanel = uiInstanceClone.GetComponent<UiCurrencyPanel>();
                        if (uiCurrencyPanel != null)
                        {
                            // Dictionary.Add throws on a duplicate key, so a coin type listed
                            // twice by GetShowCurrency would stop the rebuild at its second entry.
                            uiCurrencyPanel.SetUp(id, m_iUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(tCurrency[i]));
                            // 添加列表
                            m_ltCurrency.Add(tCurrency[i], uiCurrencyPanel);

                            SetUpPanelBtnClick(uiCurrencyPanel, tCurrency[i]);
                        }
                    }
                }

                // 刷新格子
                m_uiTableCurrency.Reposition();
            }
        }

        /// <summary>
        /// Removes every tracked currency panel through the logic and empties the map. It needs
        /// m_ltCurrency to exist already, which InitCurrency ensures before calling it.
        /// </summary>
        public void ClearCurrency()
        {
            // 清掉每一个
            foreach (KeyValuePair<E_CoinType, UiCurrencyPanel> key in m_ltCurrency)
            {
                m_iUiLogic.RemovePanel(key.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }
            // The handler is cleared first, so coin types without an assignment below, such as the
            // bonus, physical, bind and ultra types, end up with no click action.
            panel.EventOnClickCurrency = null;

            switch (eCoinType)
            {
                case E_CoinType.E_CoinType_Gold:
                    panel.EventOnClickCurrency = OnClickGold;
                    break;
                case E_CoinType.Honor:
                    panel.EventOnClickCurrency = OnClickHonor;
                    break;
                case E_CoinType.Contribution:
                    panel.EventOnClickCurrency = OnClickContribution;
                    break;
                case E_CoinType.Jade://钻石
                    panel.EventOnClickCurrency = OnClickJade;
                    break;
                case E_CoinType.E_CoinType_Bonus://积分
                    break;
                case E_CoinType.Physical://体力
                    break;
                case E_CoinType.E_CoinType_BindRmb://绑定钻石
                    break;
                case E_CoinType.Silver://绑定
                    panel.EventOnClickCurrency = OnClickSilver;
                    break;
                case E_CoinType.E_CoinType_UltraLiquid://超级活力
                    break;
                default:
                    break;
            }
        }

        // 点击贡献
        private void OnClickContribution(GameObject obj)
        {
            // Opens tips for item 50000008 through a tips logic created on first use; if the item
            // is missing from the table, the click does nothing.
            if (LiteExtra.AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData itemData = LiteExtra.AData<ItemBaseData>.Dict[50000008];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemData, null, null, false, false, true, false,1);
                }
            }
        }

        // 点击荣耀
        private void OnClickHonor(GameObject obj)
        {
            // Same flow as OnClickContribution, but for item 50000006.
            if (LiteExtra.AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData itemData = LiteExtra.AData<ItemBaseData>.Dict[50000006];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemData, null, null, false, false, true, false,1);
                }
            }
        }

        // 点击钻石
        private void OnClickJade(GameObject go)
        {
        }

        // 点击银币
        private void OnClickSilver(GameObject go)
        {
            // Each link in the chain is checked, so any missing module makes the click do nothing;
            // silver opens the exchange window with type Coin, while OnClickGold uses Money.
            if (m_iUiLogic == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay.ItemLogic == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
            {
                return;
            }
            m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Coin);
        }

        // 点击铜币
        private void OnClickGold(GameObject go)
        {
            // Same null-check chain as OnClickSilver, opening the exchange window with type Money.
            if (m_iUiLogic == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay.ItemLogic == null)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
            {
                return;
            }
            m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.Money);
        }

        /// <summary>
        /// Called every frame from Update. While the countdown runs, the button is kept grey with
        /// no red point, and the label is redrawn at most once per second through theCacheTime.
        /// Once it stops, the red point is shown every frame, and the colour and cooldown text are
        /// written once, guarded by isTheSameContent.
        /// </summary>
        private void SetTheTokenTime()
        {
            if(theLogic.IsStartCaculateTheTime)
            {
                if (theGetBtn_bg != null)
                {
                    theGetBtn_bg.gray = true;
                }
                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, false);
                // Cleared so the not-counting text is written again once the countdown ends.
                isTheSameContent = false;
                // At 60 frames per second this drops by about 0.0167 per frame, so after a redraw
                // refills it to 1 the next redraw comes about 60 frames later.
                theCacheTime -= Time.deltaTime;
                if (theCacheTime <= 0)
                {
                    theCacheTime = 1;
                    if (theNoticeLabel != null)
                    {
                        if (theTimeTxt == null)
                        {
                            theTimeTxt = CTools.GetTextByStrID(90098577);
                            theNoticeLabel.text = CTools.GetTextByStrID(90098577, GetTheTime(theLogic.GetInstanceTokenTimeLeft));
                        }
                        else
                        {
                            theNoticeLabel.text = string.Format(theTimeTxt, GetTheTime(theLogic.GetInstanceTokenTimeLeft));
                        }
                    }
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, true);
                if (!isTheSameContent)
                {
                    if (theGetBtn_bg != null)
                    {
                        theGetBtn_bg.gray = false;
                    }
                    isTheSameContent = true;
                    int min = GameConfigData.Get().diyuling_cooltime / 60;
                    if (theNoticeLabel != null)
                    {
                        theNoticeLabel.text = CTools.GetTextByStrID(90098578, min, GameConfigData.Get().diyuling_grant);
                    }

                }
            }
        }

        /// <summary>
        /// The claim request is sent only while no countdown runs; during the countdown, notice
        /// 90098576 is shown instead.
        /// </summary>
        private void OnClickTheGetToken(GameObject go)
        {
            if (!theLogic.IsStartCaculateTheTime)
            {
                theLogic.SendCGetInstanceTokenMsg();
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098576, 0);
            }
        }

        void Update()
        {
            // Reads theLogic, so it relies on Init having run before the first frame in which it
            // is called.
            SetTheTokenTime();
        }

        /// <summary>
        /// Divides the argument by 1000 into seconds, then splits that into days, hours, minutes
        /// and seconds with integer division and remainders. Only one range is shown: days alone,
        /// hours plus minutes, or a padded mm:ss form.
        /// </summary>
        private string GetTheTime(int nMicroSceonds)
        {
            int nSeconds = nMicroSceonds / 1000;
            int day = nSeconds / 86400;
            nSeconds = nSeconds % 86400;
            int hour = nSeconds / 3600;
            nSeconds = nSeconds % 3600;
            int min = nSeconds / 60;
            nSeconds = nSeconds % 60;
            StringBuilder aSb = new StringBuilder();
            TxtData txtData = null;
            // Examples: 3725000 gives 3725 s, that is 1 hour, 2 minutes and 5 seconds, shown as
            // text 90091361 with 1 followed by 2分. 125000 gives 02:05, and 9000 gives 00:09.
            // 90000000 gives 1 day and 1 hour, but only text 90091360 with 1 is shown.
            if (day > 0)
            {
                // If a text id is missing from TxtData, that part is left out; for the day range
                // the result is then an empty string.
                if (LiteExtra.AData<TxtData>.Dict.TryGetValue(90091360, out txtData))
                {
                    aSb.Append(string.Format(txtData.Txt, day));
                }
            }
            else if (hour > 0)
            {
                if (LiteExtra.AData<TxtData>.Dict.TryGetValue(90091361, out txtData))
                {
                    aSb.Append(string.Format(txtData.Txt, hour));
                }
                // Minutes in the hour range are not zero-padded, so 1 hour and 5 minutes ends in
                // 5分.
                aSb.Append(min + "分");
            }
            else if (min > 0)
            {
                if (min < 10)
                {
                    aSb.Append("0");
                }
                aSb.Append(min);
                aSb.Append(":");
                if (nSeconds < 10)
                {
                    aSb.Append("0");
                }
                aSb.Append(nSeconds);
            }
            else
            {
                aSb.Append("00:");
                if (nSeconds < 10)
                {
                    aSb.Append("0");
                }
                aSb.Append(nSeconds);
            }
            return aSb.ToString();
        }

        /// <summary>
        /// Asks every live item panel to refresh its red point; Init hooks this to the box
        /// red-point and first-reward events.
        /// </summary>
        private void RefreshPanelRedPoint()
        {
            if (m_ltCopyInsyanceGroupItem != null)
            {
                int nCount = m_ltCopyInsyanceGroupItem.Count;
                for (int i = 0;i<nCount;i++)
                {
                    if (m_ltCopyInsyanceGroupItem[i] != null)
                    {
                        m_ltCopyInsyanceGroupItem[i].RefreshRedPoint();
                    }
                }
            }
        }

        /// <summary>
        /// A true toggle value selects special mode despite the field name: the special effects and
        /// background turn on, and the list is rebuilt with special filtering. False restores the
        /// normal look and the normal list. Every switch rebuilds the whole list from
        /// OpenInstanceIdList.
        /// </summary>
        private void ChangePattern()
        {
            if (m_normalState.value)//特殊模式
            {
                CommonDesigner.SetObjectVisable(m_specialToggleEft, true);
                CommonDesigner.SetObjectVisable(m_specialEffect, true);
                CommonDesigner.SetObjectVisable(m_normalToggleEft, false);
                CommonDesigner.SetObjectVisable(NormalBG, false);
                CommonDesigner.SetObjectVisable(SpecialBG, true);
                RefreshInstanceInfoList(m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList,true);
            }
            else//正常模式
            {
                CommonDesigner.SetObjectVisable(m_normalToggleEft, true);
                CommonDesigner.SetObjectVisable(m_specialToggleEft, false);
                CommonDesigner.SetObjectVisable(m_specialEffect, false);
                CommonDesigner.SetObjectVisable(NormalBG, true);
                CommonDesigner.SetObjectVisable(SpecialBG, false);
                RefreshInstanceInfoList(m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList);
            }
        }
    }
}
