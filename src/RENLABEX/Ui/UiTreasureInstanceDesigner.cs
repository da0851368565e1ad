/*
 * Drives a panel that lists instance groups and shows the player's physical value, the current
 * match state with an elapsed-time counter, a strip of currency panels and a token claim button.
 * Init subscribes to item and match-state events and wires the button clicks, and Release removes
 * those subscriptions, destroys the spawned group items and stops the timers registered on this
 * object. ShowFinished builds the currency panels and the group list and then syncs the match
 * indicators. While matching, a repeating one-second callback advances the counter and sends a
 * cancel once the configured limit is reached. Update refreshes the token button every frame and
 * rewrites its countdown text about once per second.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using System;
    using LiteCommon;
    using LiteExtra;
	/// <summary>
	/// BomberGame UI Source Code Generator
	/// UiTreasureInstance(NGUI)
	/// </summary>
    [BomberUiPanelEditor()]
	public class UiTreasureInstanceDesigner : NGUIDesignerBase
	{
        /// <summary>
        /// 副本组Item Table
        /// </summary>
		[SerializeField()]
        [Tooltip("副本组Item Table")]
		private UITable m_aTableInstance;

        /// <summary>
        /// 体力
        /// </summary>
		[SerializeField()]
        [Tooltip("体力")]
		private UILabel m_aPlayerPhysical;

        /// <summary>
        /// 取消匹配
        /// </summary>
		[SerializeField()]
        [Tooltip("取消匹配")]
		private UIButton m_aCancelInstanceMatchBtn;

        /// <summary>
        /// 取消入侵
        /// </summary>
		[SerializeField()]
        [Tooltip("取消入侵")]
		private UIButton m_aCancelInvadeMatchBtn;

        /// <summary>
        /// 匹配时间
        /// </summary>
		[SerializeField()]
        [Tooltip("匹配时间")]
		private UILabel m_aInstanceMatchingLabel;

        /// <summary>
        /// 右下角文字提示
        /// </summary>
		[SerializeField()]
        [Tooltip("右下角文字提示")]
		private GameObject m_aObjInstanceMatchHint;

        /// <summary>
        /// 入侵匹配是时间
        /// </summary>
		[SerializeField()]
        [Tooltip("入侵匹配是时间")]
		private UILabel m_aInvadeMatchingLabel;

        /// <summary>
        /// 正在匹配秘境的名字
        /// </summary>
		[SerializeField()]
        [Tooltip("正在匹配秘境的名字")]
		private UILabel m_aInstanceMatchingName;

        /// <summary>
        /// 帮助按钮
        /// </summary>
		[SerializeField()]
        [Tooltip("帮助按钮")]
		private GameObject m_aHelpBtn;
        // Auto Generate Code End

        [SerializeField()]
        [Tooltip("货币挂点")]
        private UITable m_uiTableCurrency;

        [SerializeField()]
        [Header("地域令牌图标")]
        private UiCommonSmallItemPanel thePassword;

        [SerializeField()]
        [Header("按钮上的提示文字")]
        private UILabel theNoticeLabel;

        [SerializeField()]
        [Header("领取令牌按钮")]
        private GameObject theGetBtn;

        [SerializeField()]
        [Header("领取令牌按钮上的红点儿")]
        private GameObject theGetBtn_redPoint;

        [SerializeField()]
        [Header("领取令牌按钮底图")]
        private RenlabexUISprite theGetBtn_bg;

        [SerializeField()]
        [Header("关闭按钮")]
        private GameObject theCloseBtn;

        public UiTreasureInstanceDesigner() : base()
		{

		}

        /// <summary>
        /// Set in Init by casting UiLogic. Every handler below reaches the game modules through it,
        /// so none of them can run before Init.
        /// </summary>
        private UiTreasureInstanceLogic m_iUiLogic;

        /// <summary>
        /// Cached instance logic, read each frame by the token button code and by its click
        /// handler.
        /// </summary>
        private CLogicInstance theLogic;

        /// <summary>
        /// Elapsed matching time in milliseconds. It is seeded from the logic in
        /// RefreshInstanceMatchState, grows by 1000 per one-second tick and is compared against
        /// worldcopy_match_time * 1000.
        /// </summary>
        private int m_nMatchPassTime;
        /// <summary>
        /// Currency panels keyed by coin type. It is created on the first InitCurrency call and
        /// emptied and refilled on each later call.
        /// </summary>
        private Dictionary<E_CoinType, UiCurrencyPanel> m_ltCurrency;
        /// <summary>
        /// Item tips window logic, created on the first currency click that needs it and reused
        /// after that.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;
        /// <summary>
        /// Spawned group item panels. RefreshInstanceInfoList destroys and rebuilds them, and
        /// Release destroys them.
        /// </summary>
        List<UTreasureiInstanceGroupItemPanel> m_ltCopyInsyanceGroupItem = new List<UTreasureiInstanceGroupItemPanel>();

        #region 开启时间的取得
        /// <summary>
        /// Becomes true once the ready-state text has been written, so SetTheTokenTime does not
        /// rewrite it every frame. It is reset to false on every countdown frame so that the next
        /// switch back to ready writes the text again.
        /// </summary>
        bool isTheSameContent = false;    //判断当前文本框属性
        /// <summary>
        /// Seconds left before the countdown label is next rewritten. At zero, the first countdown
        /// frame rewrites the label at once.
        /// </summary>
        float theCacheTime = 0f;          //缓存时间
        /// <summary>
        /// Format string for text id 90098577. It is fetched on first use and then reused with
        /// string.Format so the lookup is not repeated each second.
        /// </summary>
        string theTimeTxt = null;
        #endregion

        public override void Init()
        {
            base.Init();
            // An explicit cast, so Init throws InvalidCastException if the attached logic is of
            // another type.
            m_iUiLogic = (UiTreasureInstanceLogic)UiLogic;

            theLogic = m_iUiLogic.MoudlePlay.InstanceLogic;
            CLogicItem theItemLogic = m_iUiLogic.MoudlePlay.ItemLogic;
            // Token icon refresh on item changes. Release unsubscribes this same handler.
            theItemLogic.EventNewNormalItem += OnChangeTokens;

            // coder add start
            m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState += RefreshInstanceMatchState;
            // The cancel buttons are optional. Release repeats these null checks when it
            // unsubscribes.
            if (null != m_aCancelInstanceMatchBtn)
            {
                UIEventListener.Get(m_aCancelInstanceMatchBtn.gameObject).onClick += OnClickCancelMatchBtn;
            }
            if (null != m_aCancelInvadeMatchBtn)
            {
                UIEventListener.Get(m_aCancelInvadeMatchBtn.gameObject).onClick += OnClickCancelInvadeMatchBtn;
            }
            // coder add end
            ToolsForUI.AddClickEvent(m_aHelpBtn.gameObject, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(theGetBtn, OnClickTheGetToken);
            ToolsForUI.AddClickEvent(theCloseBtn, OnClickClose);

            // Makes the first countdown frame in Update refresh the label immediately.
            theCacheTime = 0;

            // Puts the token button into its correct state before the first Update. While the
            // countdown runs, the background is grayed, the red dot is hidden and the label shows
            // the remaining time. Otherwise the button is active and the label shows the cooldown
            // and grant values.
            if (theLogic.IsStartCaculateTheTime)
            {
                if (theGetBtn_bg != null)
                {
                    theGetBtn_bg.gray = true;
                }

                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, false);

                if (theNoticeLabel != null)
                {
                    // The first call caches the raw format and formats through GetTextByStrID.
                    // Later calls format the cached string directly, giving the same text.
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


                // Integer division truncates, so a diyuling_cooltime of 150 yields 2.
                int theNum = GameConfigData.Get().diyuling_cooltime / 60;

                if (theNoticeLabel != null)
                {
                    theNoticeLabel.text = CTools.GetTextByStrID(90098578, theNum, GameConfigData.Get().diyuling_grant);
                }
            }

            // A null argument takes the unconditional branch, so the token icon is filled in when
            // the panel opens.
            OnChangeTokens(null);

            // Registers the icon's click with this panel's logic at window level _300.
            thePassword.AddClickEvent(CGameMaster.Instance.MoudlePlay,
                this.UiLogic,
                null,
                false, BomberUiLogicBase.E_UIWindow_Level._300);
        }
        /// <summary>
        /// 货币物品变化
        /// </summary>
        /// <param name="aNormalInfo">Object.</param>
        private void OnChangeTokens(CNormalItemInfo aNormalInfo)
        {
            if (thePassword != null)
            {
                // For an item event, only a change to model id 50000033 refreshes the icon. A null
                // argument always refreshes it. Both branches set up the icon the same way.
                if (aNormalInfo != null)//刷线类型
                {
                    if (aNormalInfo.nModelId == 50000033)
                    {
                        thePassword.SetActive(true);
                        thePassword.UiLogic = this.UiLogic;
                        thePassword.Init();

                        int theID = 50000033;
                        // The count shown is read again from the item logic rather than taken from
                        // the event argument.
                        int nowAmount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000033, true);
                        ItemBaseData itemData = AData<ItemBaseData>.Dict[theID];
                        thePassword.SetNomalItemNums(E_WeightOrLevel.Level, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itemData, nowAmount);
                    }
                }
                else
                {
                    thePassword.SetActive(true);
                    thePassword.UiLogic = this.UiLogic;
                    thePassword.Init();

                    int theID = 50000033;
                    int nowAmount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000033, true);
                    ItemBaseData itemData = AData<ItemBaseData>.Dict[theID];
                    thePassword.SetNomalItemNums(E_WeightOrLevel.Level, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itemData, nowAmount);
                }
            }
        }

        public override void Release()
        {
            // Unsubscribes the same handlers Init added, so this released panel is not called back
            // by the logic objects.
            CLogicInstance logicInstance = m_iUiLogic.MoudlePlay.InstanceLogic;
            logicInstance.EventRefreshMatchState -= RefreshInstanceMatchState;

            CLogicItem theItemLogic = m_iUiLogic.MoudlePlay.ItemLogic;
            theItemLogic.EventNewNormalItem -= OnChangeTokens;
            if (null != m_aCancelInstanceMatchBtn)
            {
                UIEventListener.Get(m_aCancelInstanceMatchBtn.gameObject).onClick -= OnClickCancelMatchBtn;
            }
            if (null != m_aCancelInvadeMatchBtn)
            {
                UIEventListener.Get(m_aCancelInvadeMatchBtn.gameObject).onClick -= OnClickCancelInvadeMatchBtn;
            }
            // Destroys the group item panels through the UI logic and leaves the list reference
            // empty for reuse.
            ToolsForUI.ClearPanelList(ref m_ltCopyInsyanceGroupItem, m_iUiLogic);
            // Stops the matching counter so refreshMatchingCDTime cannot fire after release.
            // base.Release runs last, after this cleanup.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        /// <summary>
        /// Order matters. The currency strip and group list are built first, then the match
        /// indicators are set over them.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            InitCurrency();
            RefreshInstanceInfoList(m_iUiLogic.GetInstanceGroups());
            RefreshInstanceMatchState();
        }

        private void RefreshInstanceInfoList(List<CInvadeSwitchModel> instanceGroupIdList)
        {
            // A null group list leaves any existing items in place.
            if (instanceGroupIdList == null)
            {
                return;
            }
            // Destroys the old items before rebuilding so repeated refreshes do not stack
            // duplicates.
            ToolsForUI.ClearPanelList(ref m_ltCopyInsyanceGroupItem, m_iUiLogic);
            m_ltCopyInsyanceGroupItem = new List<UTreasureiInstanceGroupItemPanel>();
            InstanceGroupData iInstanceGroupData = null;
            //增加副本列表
            for (int i = 0; i < instanceGroupIdList.Count; i++)
            {
                // Ids missing from the InstanceGroupData table are skipped, and groups with
                // group_type 1 are never listed.
                if (!AData<InstanceGroupData>.Dict.TryGetValue(instanceGroupIdList[i].nID, out iInstanceGroupData)) continue;
                if (1 == iInstanceGroupData.group_type) continue;//乱斗模式屏蔽掉
                GameObject objItem = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.StrInstanceItem, m_aTableInstance.transform);
                // If one item fails to load, the build stops there. Later groups are not added and
                // the table is not repositioned.
                if (null == objItem)
                {
                    return;
                }
                UTreasureiInstanceGroupItemPanel item = objItem.GetComponent<UTreasureiInstanceGroupItemPanel>();
                if (item != null)
                {
                    // Each item gets the group's table data and its bSwitch flag from the server
                    // model.
                    item.Init(m_iUiLogic, iInstanceGroupData, instanceGroupIdList[i].bSwitch);
                    m_ltCopyInsyanceGroupItem.Add(item);
                }
                else
                {
                    // If the prefab lacks the item component, an error is logged, the object is
                    // removed and the build stops without repositioning.
                    BLog.E(m_iUiLogic.StrInstanceItem+"Can't Find <UTreasureiInstanceGroupItemPanel> Script");
                    m_iUiLogic.RemovePanel(objItem);
                    return;
                }
            }
            if (null != m_aTableInstance)
            {
                // Lays out the newly added children inside the table.
                m_aTableInstance.Reposition();
            }
        }


        private void RefreshInstanceMatchState()
        {
            // The maximum comes from a fight property and is cast to int, so the label reads for
            // example "45/120".
            int PhysicalMax = (int)m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.PROPERTY_FIGHT_PHYSICAL_MAX];
            if (null != m_aPlayerPhysical)
            {
                m_aPlayerPhysical.text = m_iUiLogic.MoudlePlay.RoleInfo.Physical + "/" + PhysicalMax;
            }

            // If any indicator is unassigned, the method stops after updating the physical label.
            // The checks below repeat this.
            if (null == m_aObjInstanceMatchHint)
            {
                return;
            }
            if (null == m_aCancelInstanceMatchBtn)
            {
                return;
            }

            if (null == m_aCancelInvadeMatchBtn)
            {
                return;
            }

            if (null == m_aInstanceMatchingLabel)
            {
                return;
            }

            if (null == m_aInvadeMatchingLabel)
            {
                return;
            }

            if (null == m_aInstanceMatchingName)
            {
                return;
            }
            // Hides every indicator and stops the counter first, so each state below starts from a
            // blank panel.
            m_aObjInstanceMatchHint.gameObject.SetActive(false);
            m_aCancelInstanceMatchBtn.gameObject.SetActive(false);
            m_aCancelInvadeMatchBtn.gameObject.SetActive(false);
            m_aInstanceMatchingLabel.gameObject.SetActive(false);
            m_aInvadeMatchingLabel.gameObject.SetActive(false);
            m_aInstanceMatchingName.gameObject.SetActive(false);
            TimeCallBack.StopAllSelf(this);

            // When the match state is MatchOver, only the hint is shown and no timer runs.
            if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.MatchOver)
            {
                CTools.SetActive(m_aObjInstanceMatchHint.gameObject, true);
            }
            else if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.Matching)
            {
                // Seeds the counter from the logic's elapsed time so that reopening the panel
                // mid-match continues the count instead of restarting it.
                m_nMatchPassTime = m_iUiLogic.MoudlePlay.InstanceLogic.MatchingPassCDTime;
                if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Instance)
                {
                    CTools.SetActive(m_aCancelInstanceMatchBtn.gameObject, true);
                    CTools.SetActive(m_aInstanceMatchingLabel.gameObject, true);
                    CTools.SetActive(m_aInstanceMatchingName.gameObject, true);

                    InstanceData instanceData = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceDataById(m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId);
                    if (instanceData != null)
                    {
                        InstanceGroupData instanceGroupData = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceGroupDataById(instanceData.belong_group_id);
                        if (instanceGroupData != null)
                        {
                            if (m_aInstanceMatchingName != null)
                            {
                                // Shows the group name with the difficulty in brackets, as
                                // "Name[Difficulty]". It is left unchanged if either table lookup
                                // returns null.
                                m_aInstanceMatchingName.text = string.Format("{0}[{1}]",
                                    CTools.GetTextByStrID(instanceGroupData.instance_group_name),
                                    CTools.GetTextByStrID(instanceData.difficulty_name));
                            }
                        }
                    }
                    if (null != m_aInstanceMatchingLabel)
                    {
                        m_aInstanceMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                    }
                }
                else if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Invade)
                {
                    // The hint is already hidden by the reset above, and this call hides it again.
                    CTools.SetActive(m_aObjInstanceMatchHint.gameObject, false);
                    CTools.SetActive(m_aCancelInvadeMatchBtn.gameObject, true);
                    CTools.SetActive(m_aInvadeMatchingLabel.gameObject, true);
                    if (null != m_aInvadeMatchingLabel)
                    {
                        m_aInvadeMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                    }
                }
                else if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Defend)
                {
                    // A Defend target returns before the timer starts, so nothing is shown and no
                    // counter runs.
                    return;
                }
                // Reached for Instance, Invade and any other target type except Defend, and
                // registers a repeating one-second tick on this object.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, refreshMatchingCDTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void refreshMatchingCDTime(System.Object iTarget)
        {
            // Adds one second per tick, in milliseconds, because the callback repeats every 1.0
            // seconds.
            m_nMatchPassTime = m_nMatchPassTime + 1000;

            // If worldcopy_match_time is 60, the limit is 60000. Starting from 0, the 60th tick
            // reaches it, stops the timer and sends the cancel message. The label keeps its
            // previous value because this return comes before the label update.
            if (m_nMatchPassTime >= GameConfigData.Get().worldcopy_match_time * 1000)
            {
                TimeCallBack.StopAllSelf(this);
                m_iUiLogic.MoudlePlay.InstanceLogic.SendCancelMatchMsg();
                return;
            }

            // The target type is read again on each tick, so a change of target switches which
            // label advances.
            if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Instance)
            {
                if (null != m_aInstanceMatchingLabel)
                {
                    m_aInstanceMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                }
            }
            else if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Invade)
            {
                if (null != m_aInvadeMatchingLabel)
                {
                    m_aInvadeMatchingLabel.text = CTools.Get00_00TimeFormat(m_nMatchPassTime);
                }
            }
        }

        private void OnClickInstaceMatchBtn(GameObject go)
        {
            // A player who is in a team but is not its leader only sees notice 90091307 and cannot
            // start matching.
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.TeamLogic != null && m_iUiLogic.MoudlePlay.TeamLogic.InTeam() && !m_iUiLogic.MoudlePlay.TeamLogic.SelfIsLeader())
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091307));
                return;
            }
            if (m_iUiLogic != null)
            {
                m_iUiLogic.StartInstaceMatch();
            }
        }

        private void OnClickInvadeMatchBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.StartInvadeMatch();
            }
        }

        /// <summary>
        /// Opens a confirmation box with text 90090729. Confirming runs CancelMatch.
        /// </summary>
        private void OnClickCancelMatchBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090729,
                    CancelMatch);
            }
        }

        /// <summary>
        /// Same flow as the instance cancel but with confirmation text 90090724. Both lead to the
        /// same CancelMatch.
        /// </summary>
        private void OnClickCancelInvadeMatchBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090724,
                    CancelMatch);
            }
        }

        private void OnClickHelpBtn(GameObject go)
        {
            m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Instance);
        }

        private void CancelMatch()
        {
            // Asks the UI logic to cancel, then calls the main window's EventHideTipsbuttonActive
            // with true if anything is subscribed.
            m_iUiLogic.CancelMatch();
            if (m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true);
        }

        #region 货币
        private void InitCurrency()
        {
            // Without the UI logic or the currency table, no currency panels are built.
            if (m_iUiLogic == null || m_uiTableCurrency == null)
                return;
            if (m_ltCurrency == null)
            {
                m_ltCurrency = new Dictionary<E_CoinType, UiCurrencyPanel>();
            }

            GameObject theItem = null;
            UiCurrencyPanel theCurrency = null;
            int nCurID = 0;

            // Removes the previous panels before rebuilding so that reopening the panel does not
            // stack duplicates.
            ClearCurrency();
            // The UI logic decides which coin types are shown and in what order.
            List<E_CoinType> ltTheShowTypes = m_iUiLogic.GetShowCurrency();

            for (int i = 0; i < ltTheShowTypes.Count; i++)
            {
                // Coin types whose currency id is 0 get no panel.
                nCurID = CTools.GetCurrencyId(ltTheShowTypes[i]);
                if (nCurID == 0)
                    continue;
                theItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                if (null != theItem)
                {
                    theCurrency = theItem.GetComponent<UiCurrencyPanel>();
                    if (theCurrency != null)
                    {
                        // Each panel shows the currency id and the role's current amount of that
                        // coin type.
                        theCurrency.SetUp(nCurID, m_iUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(ltTheShowTypes[i], true));
                        m_ltCurrency.Add(ltTheShowTypes[i], theCurrency);

                        // Attaches the click handler that matches the coin type.
                        SetUpPanelBtnClick(theCurrency, ltTheShowTypes[i]);
                    }
                }
            }
            m_uiTableCurrency.Reposition();
        }

        public void ClearCurrency()
        {
            // Removes each panel's object through the UI logic, then empties the dictionary so
            // InitCurrency can add the same keys again.
            foreach (var item in m_ltCurrency)
            {
                m_iUiLogic.RemovePanel(item.Value.gameObject);
            }
            m_ltCurrency.Clear();
        }

        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }

            // Clears earlier handlers so a panel ends up with at most one click action.
            panel.EventOnClickCurrency = null;
            switch (eCoinType)
            {
                case E_CoinType.Gold:
                    panel.EventOnClickCurrency += OnClickGold;
                    break;
                case E_CoinType.BindGold:
                    panel.EventOnClickCurrency += OnClickBindGold;
                    break;
                case E_CoinType.Honor:
                    panel.EventOnClickCurrency += OnClickHonor;
                    break;
                case E_CoinType.Contribution:
                    panel.EventOnClickCurrency += OnClickContribution;
                    break;
                case E_CoinType.Jade:
                    panel.EventOnClickCurrency += OnClickJade;
                    break;
                // Soul_power, God, Friendship_power, Dev and any type not listed leave the panel
                // with no click action.
                case E_CoinType.Soul_power:
                    break;
                case E_CoinType.God:
                    break;
                case E_CoinType.Friendship_power:
                    break;
                case E_CoinType.Silver:
                    panel.EventOnClickCurrency += OnClickSilver;
                    break;
                case E_CoinType.Dev:
                    break;
            }
        }

        private void OnClickGold(GameObject obj)
        {
            // Opens the item tip for item 50000002, or does nothing if that id is missing from the
            // item table.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000002];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemData, null);
                }
            }
        }

        private void OnClickContribution(GameObject obj)
        {
            // Same tip flow as gold, for item 50000008.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000008];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemData, null);
                }
            }
        }

        private void OnClickHonor(GameObject obj)
        {
            // Same tip flow as gold, for item 50000006.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData itemData = AData<ItemBaseData>.Dict[50000006];
                if (itemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(itemData, null);
                }
            }
        }

        private void OnClickJade(GameObject go)
        {
            // Jade opens the JadeExchange window instead of an item tip.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.JadeExchange);
        }

        private void OnClickSilver(GameObject go)
        {
            // Each link of the chain is checked in turn, and a null anywhere makes the click do
            // nothing.
            if (m_iUiLogic == null)
                return;
            if (m_iUiLogic.MoudlePlay == null)
                return;
            if (m_iUiLogic.MoudlePlay.ItemLogic == null)
                return;
            if (m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
                return;

            // Silver opens the coin exchange with the SilverToGold_Bag type.
            m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.SilverToGold_Bag);
        }

        private void OnClickBindGold(GameObject go)
        {
            if (m_iUiLogic == null)
                return;
            if (m_iUiLogic.MoudlePlay == null)
                return;
            if (m_iUiLogic.MoudlePlay.ItemLogic == null)
                return;
            if (m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
                return;

            // Bind gold opens the same exchange window with the BindGoldToGold type.
            m_iUiLogic.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.BindGoldToGold);
        }
        #endregion

        #region 领取令牌
        /// <summary>
        /// 开始计算得
        /// </summary>
        private void SetTheTokenTime()
        {
            // Called every frame. While the countdown runs, the button is grayed and its red dot
            // hidden again on each frame, but the label is rewritten only once per elapsed second.
            if (theLogic.IsStartCaculateTheTime)
            {
                if (theGetBtn_bg != null)
                {
                    theGetBtn_bg.gray = true;
                }

                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, false);

                // Makes the next switch to the ready state rewrite the ready text once.
                isTheSameContent = false;
                // Counts down by frame time. At about 60 frames per second, roughly 60 frames pass
                // before theCacheTime drops to zero and the label is rewritten.
                theCacheTime -= Time.deltaTime;

                if (theCacheTime <= 0.0f)
                {
                    theCacheTime = 1.0f;

                    if (theNoticeLabel != null)
                    {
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
            }
            else
            {
                // In the ready state the red dot is shown every frame, while the gray flag and the
                // text are written only on the first ready frame.
                CommonDesigner.SetObjectVisable(theGetBtn_redPoint, true);

                if (!isTheSameContent)
                {
                    if (theGetBtn_bg != null)
                    {
                        theGetBtn_bg.gray = false;
                    }

                    isTheSameContent = true;

                    int theNum = GameConfigData.Get().diyuling_cooltime / 60;

                    if (theNoticeLabel != null)
                    {
                        theNoticeLabel.text = CTools.GetTextByStrID(90098578, theNum, GameConfigData.Get().diyuling_grant);
                    }
                }

            }
        }

        private void OnClickTheGetToken(GameObject go)
        {
            // A claim is sent only when no countdown is running. Otherwise the player sees notice
            // 90098576 and nothing is sent.
            if (!theLogic.IsStartCaculateTheTime)
            {
                theLogic.SendCGetInstanceTokenMsg();
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098576);
            }
        }

        #endregion

        private void OnClickClose(GameObject go)
        {
            // Closing goes through the UI logic, which owns the panel's lifetime.
            m_iUiLogic.Close();
        }

        private void Update()
        {
            // The token button throttle depends on this per-frame call, because it subtracts
            // Time.deltaTime on each call.
            SetTheTokenTime();
        }
    }
}
