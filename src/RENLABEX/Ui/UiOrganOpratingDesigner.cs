/*
 * Drives the progress and item widgets for facility interaction, reacting to events from a
 * UiOrganOpratingLogic: Init subscribes the handlers and Release removes the same ones. When the
 * logic reports an item collision, a quick-use item panel appears; clicking it checks the player's
 * item count against the use rules before asking the logic to use the item or operate. Timed organ
 * operations, item uses and loads each store their duration in fEndTimeSec and start an
 * every-frame TimeCallBack that fills the progress bar and the countdown. When the elapsed time
 * reaches the duration, Reset(true) hides the widgets, stops the timer and tells the logic the
 * load ended. Several hide paths restore the play module's theCurShowState from
 * last_theCurShowState, undoing the UiMapInfo state that RefreshQuickUseItem sets while the item
 * panel is up.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Holds the widget references and reacts to the logic object supplied through UiLogic, which
	/// Init casts to UiOrganOpratingLogic.
	/// </summary>
	[BomberUiPanelEditor]
	public class UiOrganOpratingDesigner : NGUIDesignerBase 
    {
        /// <summary>
        /// Container shown while a timed operation, item use or load is in progress; ItemUser,
        /// OrganOprating and OpenLoad show it, and Reset and ResetBtn hide it.
        /// </summary>
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("拾取总")]
        public GameObject uiOpratButton;
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("使用")]
        public UILabel uiLabelOpratingTxt;
        /// <summary>
        /// Its fillAmount is set to elapsed / fEndTimeSec every frame, so it runs from 0 toward 1
        /// over the operation, and the countdown label reads it back.
        /// </summary>
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("进度条")]
        public UISprite uiProgressOprating;
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("图标")]
        public UISprite uiProgressIcon;
        /// <summary>
        /// Visible from RefreshQuickUseItem until a click that is not stopped by a shortage,
        /// leaving the organ, or the start of a timed display.
        /// </summary>
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("按钮")]
        public UiSpecialItemPanel uiItemQuickUseObj;
        /// <summary>
        /// Shows the remaining seconds with two decimals, derived from the bar's fill rather than
        /// straight from the elapsed time.
        /// </summary>
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("显示进度倒计时")]
        public UILabel uiLabelScheduleTimer;

        /// <summary>
        /// Init binds its click to OnClickGetOnBtn; ResetCarBtn hides it when the logic reports
        /// leaving a car collision.
        /// </summary>
        public UIButton m_uiCarBtn;


        private UiOrganOpratingLogic m_uiLogic;
        /// <summary>
        /// This holds seconds: every writer divides a millisecond duration by
        /// 1000. Zero means no timed operation is running, and the progress callback skips the bar
        /// and countdown then.
        /// </summary>
        private float fEndTimeSec;
        /// <summary>
        /// Created on the first item shortage that needs a source tip and reused for every later
        /// one.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        #region overload methods

		/// <summary>
		/// base.Init runs first so UiLogic is set; the explicit cast throws InvalidCastException if
		/// UiLogic has another type, while a null logic skips all wiring and widget setup.
		/// </summary>
		override public void Init()
		{
            base.Init();

            m_uiLogic = (UiOrganOpratingLogic)UiLogic;
            if (m_uiLogic != null)
            {
                // Each of these thirteen subscriptions has a matching removal in Release; an event
                // added here needs its removal there too, or the logic keeps calling into this
                // panel after release.
                m_uiLogic.EventEnterOrganOperateCollison += SetupButtonOrganOp;
                m_uiLogic.EventEnterOrganItemCollison += RefreshQuickUseItem;
                m_uiLogic.EventLeaveOrganCollison += ResetBtn;
                m_uiLogic.EventOrganOprating += OrganOprating;
                m_uiLogic.EventItemUser += ItemUser;
                m_uiLogic.EventLevelOrganOprating += Reset;
                m_uiLogic.EventMaskOrganOperating += ResetBtnActive;
                m_uiLogic.EventUpdate += UpdateUi;
                m_uiLogic.EventNormalItemUseCDTimeUpdate += OnNormalItemUseCDTimeUpdate;
                m_uiLogic.EventEnterCarCollision += OnEnterCarCollision;
                m_uiLogic.EventLeaveCarCollision += ResetCarBtn;
                m_uiLogic.EventUpdateLoad += OpenLoad;
                m_uiLogic.EventAutoPick += AutoPick;

                if (null != uiOpratButton)
                {
                    // The panel starts with the operation widget hidden and the show state put
                    // back to the saved one.
                    CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
                    uiOpratButton.gameObject.SetActive(false);
                }

                if (m_uiCarBtn != null)
                {
                   UIEventListener.Get( m_uiCarBtn.gameObject).onClick = OnClickGetOnBtn;
                }

                // Covers the panel opening while the player is already inside an item organ's
                // range: the current organ sprite's item id and use type rebuild the quick-use
                // panel at once.
                if (m_uiLogic.ShoudShowOpratingItem)
                {
                    RefreshQuickUseItem(m_uiLogic.CurOrganSprite.TemplateData, m_uiLogic.OragonUseItemId, m_uiLogic.OragonItemUseType);
                }
                else
                {
                    if (null != uiItemQuickUseObj)
                    {
                        uiItemQuickUseObj.gameObject.SetActive(false);
                    }
                }
            }
		}

        /// <summary>
        /// Also reached through OnGetOnResult.
        /// </summary>
        void ResetCarBtn()
        {
            if (m_uiCarBtn != null)
            {
                m_uiCarBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Forwards the get-on click to the logic's OnClickCar.
        /// </summary>
        void OnClickGetOnBtn(GameObject go)
        {
            if (m_uiCarBtn != null)
            {
                m_uiLogic.OnClickCar();
            }
        }

       

        void OnGetOnResult()
        {
            ResetCarBtn();
        }

        void ResetBtnActive()
        {
        }
		

		/// <summary>
		/// Unsubscribes first so no logic event reaches a half-released panel; Reset(false) then
		/// clears the progress widgets and timers without calling LoadingEnd, and ResetBtn hides
		/// the buttons. m_uiLogic is cleared last because Reset still reads it.
		/// </summary>
		override public void Release()
		{
            if (m_uiLogic != null)
            {
                m_uiLogic.EventEnterOrganOperateCollison -= SetupButtonOrganOp;
                m_uiLogic.EventEnterOrganItemCollison -= RefreshQuickUseItem;
                m_uiLogic.EventLeaveOrganCollison -= ResetBtn;
                m_uiLogic.EventItemUser -= ItemUser;
                m_uiLogic.EventOrganOprating -= OrganOprating;
                m_uiLogic.EventLevelOrganOprating -= Reset;
                m_uiLogic.EventMaskOrganOperating -= ResetBtnActive;
                m_uiLogic.EventUpdate -= UpdateUi;
                m_uiLogic.EventNormalItemUseCDTimeUpdate -= OnNormalItemUseCDTimeUpdate;
                m_uiLogic.EventEnterCarCollision -= OnEnterCarCollision;
                m_uiLogic.EventLeaveCarCollision -= ResetCarBtn;
                m_uiLogic.EventUpdateLoad -= OpenLoad;
                m_uiLogic.EventAutoPick -= AutoPick;
            }

            Reset();
            ResetBtn();
            base.Release();

            m_uiLogic = null;
		}

        /// <summary>
        /// Null organ data is ignored; anything else goes to the parameterless overload.
        /// </summary>
        void SetupButtonOrganOp(OrganData organData)
        {
            if (null == organData)
            {
                return;
            }

            SetupButtonOrganOp();
        }
        void SetupButtonOrganOp()
        {
        }
        void OnEnterCarCollision(CarData carData)
        {
            if (null == carData)
            {
                return;
            }
            else
            {
                if (m_uiCarBtn != null)
                {
                }
            }

        }

        /// <summary>
        /// The panel is shown only when the current show state is at or below UiMapInfo in enum
        /// order, and the state is then set to UiMapInfo; a higher state leaves both the panel and
        /// the state untouched.
        /// </summary>
        void RefreshQuickUseItem(OrganData organData, int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            if (null != uiItemQuickUseObj && CGameMaster.Instance.MoudlePlay.theCurShowState<= E_MainCenterBtnState.UiMapInfo)
            {
                CGameMaster.Instance.MoudlePlay.theCurShowState = E_MainCenterBtnState.UiMapInfo;
                uiItemQuickUseObj.gameObject.SetActive(true);
                uiItemQuickUseObj.UiLogic = m_uiLogic;
                uiItemQuickUseObj.Setup(m_uiLogic.MoudlePlay, itemId, 0, OnClickItem, type);
            }
        }
        /// <summary>
        /// Counts the item with binding ignored, then branches on the use type: Interact needs at
        /// least one, Cost needs the count that the current organ's item_costs lists for this item.
        /// A shortage that produces a notice or tip returns early and leaves the panel open; every
        /// other path, including a type that is neither, hides the panel and restores the show
        /// state.
        /// </summary>
        void OnClickItem(int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            if (null == m_uiLogic || null == m_uiLogic.MoudlePlay || null == m_uiLogic.MoudlePlay.ItemLogic)
            {
                return;
            }
            int count = m_uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
            if (type == COrganSpriteBase.E_SpecialItemUseType.Interact)
            {
                if (count < 1)
                {//道具最小数量
                    // With none in stock, Interact shows a fixed notice and, only for items whose
                    // base type is 27, also opens the item tips panel for that item.
                    m_uiLogic.MoudlePlay.ShowNotice(90091175);
                    ItemBaseData baseData = null;
                    if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out baseData))
                    {
                        if (baseData.type == 27)
                        {
                            if (null == m_aItemTipsLogic)
                            {
                                m_aItemTipsLogic = new UiItemTipsLogic(m_uiLogic.MoudlePlay);
                            }
                            m_aItemTipsLogic.OpenWithItemData(baseData, m_uiLogic, null);
                        }
                    }
                    return;
                }
                else
                {
                    // With stock, Interact only asks the logic to use the item; OgranOp is not
                    // called on this path.
                    m_uiLogic.UseItem(itemId);
                }
            }
            else if (type == COrganSpriteBase.E_SpecialItemUseType.Cost)
            {
                // Scans item_costs for the first entry whose itemID matches; if no entry matches,
                // the loop ends without a count check and OgranOp still runs.
                OrganData.OrganTriggerItemStruct[] consts = m_uiLogic.CurOrganSprite.TemplateData.item_costs;
                for (int i = 0; i < consts.Length; ++i)
                {
                    if (consts[i].itemID == itemId)
                    {
                        // Example: an entry with itemCount 3 and 2 in stock. A positive itemWarnID
                        // such as 5 shows that notice and returns, -1 opens the item's tips and
                        // returns, and 0 or any other negative value falls to break, so OgranOp
                        // runs anyway.
                        if (count < consts[i].itemCount)
                        {//道具最小数量
                            if (consts[i].itemWarnID > 0)
                            {
                                m_uiLogic.MoudlePlay.ShowNotice(consts[i].itemWarnID);
                                return;
                            }
                            else if (consts[i].itemWarnID == -1)
                            {
                                //设施提示物品数量不足，自动查询物品来源
                                ItemBaseData baseData = null;
                                if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out baseData))
                                {
                                    if (null == m_aItemTipsLogic)
                                    {
                                        m_aItemTipsLogic = new UiItemTipsLogic(m_uiLogic.MoudlePlay);
                                    }
                                    m_aItemTipsLogic.OpenWithItemData(baseData, m_uiLogic, null);
                                }
                                return;
                            }
                        }
                        // Stops at the first matching entry, so later entries with the same itemID
                        // are never checked.
                        break;
                    }
                }
                m_uiLogic.OgranOp();
            }
            // Hides the quick-use panel after a use or operation request and undoes the UiMapInfo
            // state set by RefreshQuickUseItem.
            if (null != uiItemQuickUseObj)
            {
                uiItemQuickUseObj.gameObject.SetActive(false);
                CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
            }
        }

        /// <summary>
        /// Runs when leaving an organ's range and on Release. The show state is restored only when
        /// the operation widget is assigned, while the quick-use panel is hidden in either case.
        /// </summary>
        void ResetBtn()
        {
            if (uiOpratButton != null)
            {
                uiOpratButton.gameObject.SetActive(false);
                CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
            }

            if (null != uiItemQuickUseObj)
            {
                uiItemQuickUseObj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Starts the progress display for an item with a loading time. loading_info is "0" for
        /// none, otherwise "milliseconds:textIds" with comma-separated text ids, of which only the
        /// first is used. Example: "1500:1001,2" gives fEndTimeSec 1.5 and label text from TxtData
        /// entry 1001.
        /// </summary>
        void ItemUser(ItemBaseData ItemBase)
        {
            if (ItemBase != null)
            {
                if (ItemBase.loading_info != "0")
                {
                    String[] str = ItemBase.loading_info.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Any other part count, such as a value with no colon, is ignored; int.Parse
                    // throws FormatException on a non-numeric duration or text id.
                    if (str.Length == 2)
                    {
                        // A zero duration returns before any widget is touched.
                        if (int.Parse(str[0]) == 0)
                        { 
                            return; 
                        }
                        if (m_uiLogic.MoudlePlay.UiMainOperaBtnLogic!=null && m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.IsShowing)
                        {
                            m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.SetVisible(false);
                        }
                        if (uiLabelOpratingTxt != null && str[1] != String.Empty)
                        {
                            String[] lable = str[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (lable.Length >0)
                            {
                                int idowrd = int.Parse(lable[0]);
                                TxtData aTxtData = null;
                                if (AData<TxtData>.Dict.TryGetValue(idowrd, out aTxtData))
                                {
                                    uiLabelOpratingTxt.gameObject.SetActive(true);
                                    uiLabelOpratingTxt.text = aTxtData.Txt;
                                }
                            }
                        }
                        // The first part gives the duration: 1500 becomes 1.5 seconds, which the
                        // callback started next compares against the elapsed time each frame.
                        fEndTimeSec = int.Parse(str[0]) / 1000f;
                        TimeCallBack.BeginForTotalConsumeTimeCallBack(this, new TimeCallBack.DelegateTotalConsumeTimeCallBack(OpratingProgressRefresh), TimeCallBack.E_Style.E_Style_EveryFrame);
                        if (uiOpratButton != null)
                        {
                            uiOpratButton.gameObject.SetActive(true);

                            if (null != uiItemQuickUseObj)
                            {
                                uiItemQuickUseObj.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same display for a timed organ operation: operate_time is in milliseconds, zero means
        /// nothing is shown, and operate_txt is literal label text rather than a text id. Unlike
        /// ItemUser, it also restores the show state before showing the widget.
        /// </summary>
        void OrganOprating(OrganData organData)
        {
            if (organData != null)
            {
                if (organData.operate_time == 0)
                {
                    return;
                }
                if (m_uiLogic.MoudlePlay.UiMainOperaBtnLogic != null && m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.IsShowing)
                {
                    m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.SetVisible(false);
                }
                if (uiLabelOpratingTxt != null && organData.operate_txt != null)
                {
                    uiLabelOpratingTxt.gameObject.SetActive(true);
                    uiLabelOpratingTxt.text = organData.operate_txt;
                }
                fEndTimeSec = (float)organData.operate_time / 1000;

                TimeCallBack.BeginForTotalConsumeTimeCallBack(this, new TimeCallBack.DelegateTotalConsumeTimeCallBack(OpratingProgressRefresh), TimeCallBack.E_Style.E_Style_EveryFrame);
                if (uiOpratButton != null)
                {
                    CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
                    uiOpratButton.gameObject.SetActive(true);
                    if (null != uiItemQuickUseObj)
                    {
                        uiItemQuickUseObj.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Load display; it needs both a nonzero LoadingTime in milliseconds and a nonzero
        /// LoadType, and the label takes a fixed text id through CTools.
        /// </summary>
        void OpenLoad()
        {
            if (m_uiLogic != null)
            {
                if (m_uiLogic.LoadingTime == 0)
                {
                    return;
                }
                if (m_uiLogic.LoadType == 0)
                {
                    return;
                }
                if (m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.IsShowing)
                {
                    m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.SetVisible(false);
                }
                if (uiLabelOpratingTxt != null)
                {
                    uiLabelOpratingTxt.gameObject.SetActive(true);
                    uiLabelOpratingTxt.text = CTools.GetTextByStrID(90094601);
                }
                // Example: LoadingTime 2500 gives 2.5 seconds.
                fEndTimeSec = (float)m_uiLogic.LoadingTime / 1000;
                // Stops any timer already running for this panel before starting the load timer,
                // so only one callback drives the shared bar and fEndTimeSec.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForTotalConsumeTimeCallBack(this, new TimeCallBack.DelegateTotalConsumeTimeCallBack(OpratingProgressRefresh), TimeCallBack.E_Style.E_Style_EveryFrame);
                if (uiOpratButton != null)
                {
                    uiOpratButton.SetActive(true);
                    if (null != uiItemQuickUseObj)
                    {
                        uiItemQuickUseObj.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Every-frame callback; fTotalConsumeTime is the elapsed seconds since the timer began and
        /// is compared directly with fEndTimeSec. The zero checks keep a cleared duration out of
        /// the division, so no infinite or NaN fill is written.
        /// </summary>
        void OpratingProgressRefresh(TimeCallBack.CCallBackInfo aTime, System.Object iTarget, float fTotalConsumeTime)
        {
            if (uiProgressOprating != null && fEndTimeSec != 0)
            {
                uiProgressOprating.fillAmount = fTotalConsumeTime / fEndTimeSec;
            }
            if (uiLabelScheduleTimer != null && fEndTimeSec != 0)
            {
                uiLabelScheduleTimer.gameObject.SetActive(true);
                // Reads the fill amount back rounded to two places, so the countdown moves in
                // steps of one hundredth of the total. Example: operate_time 5000 gives fEndTimeSec
                // 5; at 1.234 s the fill is about 0.2468, which rounds to 0.25, so the label shows
                // 3.75. This line needs uiProgressOprating to be assigned whenever the timer label
                // is.
                double progress = Math.Round(uiProgressOprating.fillAmount, 2);
                uiLabelScheduleTimer.text = String.Format("{0:F}", (fEndTimeSec * (1 - progress)));
            }
            // Completion: at 1.5 s into a 1.5 s operation the fill is 1, the label reads 0.00, and
            // Reset(true) hides everything, stops the timer and calls LoadingEnd(true). This
            // happens for organ operations and item uses as well as for loads.
            if (fTotalConsumeTime >= fEndTimeSec)
            {
                Reset(true);
            }
        }
        /// <summary>
        /// Bound to EventLevelOrganOprating and used by Release; ends the display without calling
        /// LoadingEnd.
        /// </summary>
        void Reset()
        {
            Reset(false);
        }
        void Reset(bool bEndLoad)
        {
            if (uiLabelOpratingTxt != null)
            {
                uiLabelOpratingTxt.gameObject.SetActive(false);
            }
            if (uiOpratButton != null)
            {
                // Restores the show state the same way ResetBtn does.
                CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
                uiOpratButton.gameObject.SetActive(false);
            }

            if (m_uiLogic != null && m_uiLogic.MoudlePlay.UiMainOperaBtnLogic != null && m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.IsShowing)
            {
                m_uiLogic.MoudlePlay.UiMainOperaBtnLogic.SetVisible(true);
            }

            if (uiLabelScheduleTimer != null)
            {
                uiLabelScheduleTimer.gameObject.SetActive(false);
            }

            fEndTimeSec = 0;
            // Stops the timer after fEndTimeSec is cleared; a late callback then sees zero and
            // leaves the bar alone.
            TimeCallBack.StopAllSelf(this);
            // Only the timer completion in OpratingProgressRefresh passes true.
            if (bEndLoad)
            {
                if (m_uiLogic != null)
                {
                    m_uiLogic.LoadingEnd(true);
                }
            }
        }

        /// <summary>
        /// Runs on each EventUpdate from the logic.
        /// </summary>
        void UpdateUi()
        {
            //专属设施道具
            if (null != m_uiLogic && null != uiItemQuickUseObj && null != uiItemQuickUseObj.ItemData)
            {
                // Refreshes every update; the default use type keeps the Interact or Cost type
                // given at setup.
                uiItemQuickUseObj.Setup(m_uiLogic.MoudlePlay, uiItemQuickUseObj.ItemData.iId, 0, OnClickItem);
            }
        }

        /// <summary>
        /// Refreshes the cooldown overlay from the common cooldown by passing the item's type,
        /// whether its alone_cd equals 1, its id and 0 to GetNormalItemUseCDTime.
        /// </summary>
        void OnNormalItemUseCDTimeUpdate()
        {
            //公共cd
            if (null != m_uiLogic && null != uiItemQuickUseObj && null != uiItemQuickUseObj.ItemData)
            {

                uiItemQuickUseObj.SetupCDTime(m_uiLogic.MoudlePlay.ItemLogic.GetNormalItemUseCDTime(uiItemQuickUseObj.ItemData.type, uiItemQuickUseObj.ItemData.alone_cd == 1, uiItemQuickUseObj.ItemData.iId, 0));
            }
        }
        #endregion

        #region event
        /// <summary>
        /// Click handler for the operation button, marked for the panel editor; it calls the
        /// logic's OgranOp, the same request that AutoPick and a Cost click make.
        /// </summary>
        [BomberUiMethodEditor]
        void OnButtonClick()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OgranOp();
            }
        }
        /// <summary>
        /// Triggered by EventAutoPick; it makes the same OgranOp request with no item count check
        /// here.
        /// </summary>
        void AutoPick()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OgranOp();
            }
        }
        #endregion
    }
}
