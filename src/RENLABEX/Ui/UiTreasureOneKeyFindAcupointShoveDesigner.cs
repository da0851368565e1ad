/*
 * Runs the one-key sweep window. It binds serialized NGUI widgets to a
 * UiTreasurOneKeyFindAcupointShovelLogic and fills four areas: the left chapter-map list, the
 * collection panels, the consumable-item selector and the two cost panels. The right side switches
 * between the pre-sweep collection view and a scrolling reward list. Init must run before
 * ShowFinished, because it casts the logic, builds the MapHelper and registers the callbacks that
 * later refreshes depend on; Release removes the same subscriptions. Control flows through the
 * logic's OneKeyStatus: each status change swaps the right panel and rewrites the button text, and
 * each reward result resizes RewardListControl, whose cells read their data from the logic's
 * listItemInfo by index.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer side of the window: owns the widget references and answers the logic's callbacks,
    /// while the logic owns status, selection and sweep results.
    /// </summary>
    public class UiTreasureOneKeyFindAcupointShoveDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("标题")]
        private UILabel titleLabel;

        [SerializeField]
        [Header("左边副本地图ScrollView")]
        private UIScrollView MapChapterScrollView;

        [SerializeField]
        [Header("左边副本地图table")]
        private UITable MapUITable;

        [SerializeField]
        [Header("当前等级")]
        private UILabel CurrentLevel;

        [SerializeField]
        [Header("当前等级Slider")]
        private UISlider CurrentLevelSlider;

        [SerializeField]
        [Header("图鉴容器Table")]
        private UITable ArchiveUIUITable;

        [SerializeField]
        private UITexture MapTexture;

        [SerializeField]
        private RENLABEXListControl RewardListControl;

        [SerializeField]
        [Header("奖励列表点击阻挡")]
        private GameObject goBoxcollider;

        [SerializeField]
        [Tooltip("物品选择UIScrollView")]
        private UIScrollView ArchiveSelectionScrollView;

        [SerializeField]
        [Header("物品选择Table")]
        private UITable ArchiveSelectionTable;

        [SerializeField]
        [Tooltip("货币消耗")]
        private UiCommonSmallItemPanel m_iSmallItemPanelCurrency;

        [SerializeField]
        [Tooltip("体力消耗")]
        private UiCommonSmallItemPanel m_iSmallItemPanelPhysical;

        [SerializeField]
        [Header("一键分金挖宝按钮")]
        private UIButton Button;

        [SerializeField]
        [Header("一键分金挖宝按钮文字")]
        private UILabel Btnlabel;

        [SerializeField]
        [Header("剩余挖宝分金次数")]
        private UILabel LeftNum;

        [SerializeField]
        [Header("点击挖宝前显示的物品集合")]
        private GameObject ArchiveUIContainer;

        [SerializeField]
        [Header("点击挖宝后显示的物品集合")]
        private GameObject RewardContainer;

        [SerializeField]
        private GameObject HelpObj;

        [SerializeField]
        private GameObject CloseObj;

        /// <summary>
        /// Read only in OnClickItem, where anything other than the two listed show types makes the
        /// click stop after the selection highlight.
        /// </summary>
        private UiFindAcupointMapLogic.EFindAcupointShowType lastStateType;//上次状态（用于查看使用道具）

        /// <summary>
        /// Cast from UiLogic in Init; almost every method dereferences it, so it must be set before
        /// any Load method runs.
        /// </summary>
        private UiTreasurOneKeyFindAcupointShovelLogic m_iLogic;
        List<CItemBaseInfo> m_ltItemBaseList;
        private MapHelper m_MapHelper;

        /// <summary>
        /// Created once and reused on every LoadOneKeyConsume call; TryGetValue writes the item
        /// data straight into the cached config's aItemData.
        /// </summary>
        private UiItemConfig m_iConfigCurrency = null;
        private UiItemConfig m_iConfigPhysical = null;

        /// <summary>
        /// Panel lists built by ToolsForUI.AddPanelList; each rebuild clears its list first, and
        /// Release clears all three.
        /// </summary>
        List<UiTreasureMapItemPanel> m_ltUiTreasureMapItemPanel = null;
		List<UiFindAcupointAntiqueCollectPanel> m_ltFindAcupointAntiqueCollectPanel = null;
        List<UiTreasureOneKeyConsumeItemPanel> m_ltFindAcupointCompassList = null;

		/// <summary>
		/// Item model IDs offered in the selector, taken from GameConfigData by LoadUsedItem
		/// according to the treasure type; OnUpdateMaterial matches changed items against it.
		/// </summary>
		int[] arrAcupointItems;

		/// <summary>
		/// Window opened from a collection click, kept so its EventClose handler can be removed
		/// when it closes.
		/// </summary>
		BomberUiLogicBase aUiAntiqueCollect = null;
		//设置选中效果
		UiTreasureOneKeyConsumeItemPanel SelectionMapPanel = null;
        /// <summary>
        /// Wires the logic's delegates, the click handlers and the module events that later
        /// refreshes depend on; widget contents are filled only in ShowFinished.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiTreasurOneKeyFindAcupointShovelLogic;
            }
            // MapHelper is built from the play module and later compares its loaded world ID with
            // the current one, so the map texture is reloaded only on world change.
            m_MapHelper = new MapHelper(m_iLogic.MoudlePlay);

            // Plain assignment, not +=, so this designer is the only receiver of these logic
            // callbacks; Release sets each back to null.
            m_iLogic.UpdateTreasureRewardItemEvent = UpdateRewardItmList;
            m_iLogic.OnClickChapterItemAction = OnChangeChapterID;//点击左边地方图事件回调

            //右上角关闭按钮
            ToolsForUI.AddClickEvent(CloseObj, OnClickClose);
            ToolsForUI.AddClickEvent(HelpObj, OnClickHelp);
            ToolsForUI.AddClickEvent(Button.gameObject, OnClickOneKey);

            // Reward cells are created lazily by RewardListControl through OnSetUpObj and finished
            // by OnSetUpObjCallBack.
            RewardListControl.EventSetupObj = OnSetUpObj;
            RewardListControl.EventSetupObjCallback = OnSetUpObjCallBack;

            m_iLogic.CanCelOnekeyAction = OnCancelOnkey;
            m_iLogic.OnOneKeyStatusChanged = OnOneKeyStatusChanged;
            // These module events use += and are paired with -= in Release; without that a closed
            // window would keep receiving item, sweep, coin and level updates.
            m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            m_iLogic.MoudlePlay.RefreshOneKeyExploreEvent += LoadSurplusSweepCount;
            m_iLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
            
            m_iLogic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengShuiExpOrLevelUpdate;
            // The click blocker over the reward list starts hidden and is shown only while a
            // one-key run is exploring.
            ToolsForUI.FastSetActive(goBoxcollider,false);
        }

        /// <summary>
        /// Any change to feng shui level or experience redraws the whole level bar; the old and new
        /// values are not used.
        /// </summary>
        private void OnFengShuiExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            LoadRoleFengShuiLevel();
        }
        
        /// <summary>
        /// Coin changes of any type recompute both cost panels, since the currency cost shown
        /// depends on what the player holds.
        /// </summary>
        private void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            LoadOneKeyConsume();
        }

        /// <summary>
        /// Called by the logic whenever OneKeyStatus changes; the right panel and the button text
        /// are both derived from that status.
        /// </summary>
        private void OnOneKeyStatusChanged()
        {
            if (m_iLogic == null)
            {
                return;
            }
            SwitchoverRightPanel(m_iLogic.OneKeyStatus);
            LoadOneKeyBtnText();
        }
        //切换显示右边面板  分金解籍后的界面
        private void SwitchoverRightPanel(E_OneKeyStatus eStatus)
        {
            // Idle returns to the collection view and discards old results; Exploring shows the
            // reward list and locks the map scroll and reward clicks; Finished only lifts the
            // click blocker, so the results of the run stay on screen.
            switch (eStatus)
            {
                case E_OneKeyStatus.Idle:
                    {
                        ToolsForUI.FastSetActive(ArchiveUIContainer, true);
                        ToolsForUI.FastSetActive(RewardContainer, false);
                        // Reward cells are released and the logic's result list is cleared
                        // together, so a later run starts from an empty list and cell indexes
                        // match listItemInfo again.
                        ReleaseRewardListControl();
                        if (m_iLogic != null)
                        {
                            m_iLogic.ClearSweepResult();
                        }
                        if (MapChapterScrollView != null)
                        {
                            MapChapterScrollView.enabled = true;
                        }

                        ToolsForUI.FastSetActive(goBoxcollider, false);
                    }
                    break;
                case E_OneKeyStatus.OneKeyExploring:
                    {
                        ToolsForUI.FastSetActive(ArchiveUIContainer, false);
                        ToolsForUI.FastSetActive(RewardContainer, true);
                        if (MapChapterScrollView != null)
                        {
                            MapChapterScrollView.enabled = false;
                        }
                        ToolsForUI.FastSetActive(goBoxcollider, true);
                    }
                    break;
                case E_OneKeyStatus.OneKeyFinished:
                    {
                        ToolsForUI.FastSetActive(goBoxcollider, false);
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Supplies the reward cell for nIndex: a pooled cell from CellQueue if one is waiting,
        /// otherwise a new prefab instance; an object without UITreasureRewardPanel is removed and
        /// null returned.
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            if (RewardListControl.CellQueue.Count > 0)
            {
                obj = RewardListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_OneKeyModel.prefab", RewardListControl.transform);
            }

            if (obj == null)
            {
                return null;
            }
            UITreasureRewardPanel iPanel = obj.GetComponent<UITreasureRewardPanel>();
            if (iPanel == null)
            {
                UiLogic.RemovePanel(obj);
                return null;
            }

            UITreasureRewardPanel iParent = obj.GetComponent<UITreasureRewardPanel>();
            iParent.UiLogic = m_iLogic;
            iParent.Init();
            // Each cell reports when its reward reveal is done, and that report drives the logic's
            // next sweep step through OnShowRewardFinish.
            iParent.EventOnShowRewardFinish = OnShowRewardFinish;
            // nIndex must be below listItemInfo.Count; UpdateRewardItmList passes that count to
            // RefreshCellCount, which bounds the indexes requested.
            iParent.RefreshView(m_iLogic.listItemInfo[nIndex]);
            return obj;
        }

        /// <summary>
        /// Runs after a cell is set up so the panel can lay out its contents at its final size.
        /// </summary>
        private void OnSetUpObjCallBack(GameObject go)
        {
            UITreasureRewardPanel iPanel = go.GetComponent<UITreasureRewardPanel>();
            if (iPanel != null)
            {
                iPanel.Reposition();
            }
        }


        /// <summary>
        /// 更新宝藏详情后，分金结果面板继续下一步的操作。
        /// </summary>
        private void OnShowRewardFinish()
        {
                // Advances the sweep sequence one step per finished reward display.
                if (m_iLogic != null)
                {
                    m_iLogic.DoNextOperation();
                }
        }
        private void ReleaseRewardListControl()
        {
            if (RewardListControl != null)
            {
                // Each cell goes through OnItemRelease, which releases the panel component before
                // its object is removed.
                RewardListControl.Release(OnItemRelease);
            }
        }
        private void OnItemRelease(GameObject aObj)
        {
            UITreasureRewardPanel comp = aObj.GetComponent<UITreasureRewardPanel>();
            if (comp != null)
            {
                comp.Release();
            }
            UiLogic.RemovePanel(aObj);
        }

        //设置发掘结果
        private void UpdateRewardItmList()
        {
            // Called by the logic after each new result. Cell count follows the result list, then
            // the view jumps to the second-to-last entry: with 5 results the index is 3; with 1
            // result it is -1, clamped to 0.
            RewardListControl.RefreshCellCount(m_iLogic.listItemInfo.Count, true, true);
            int nGotoIndex = m_iLogic.listItemInfo.Count - 2;
            nGotoIndex = nGotoIndex < 0 ? 0 : nGotoIndex;
            RewardListControl.GotoIndex(nGotoIndex);
            // Each result uses up a sweep, so the remaining-count label is refreshed together with
            // the list.
            LoadSurplusSweepCount();
        }

        //切换副本地图
        private void OnChangeChapterID(WorldData worldData)
        {
            // Switching chapter clears the chosen consumable, so the button falls back to its
            // no-item text; the collection panels, selector and map are then rebuilt for the new
            // world.
            m_iLogic.SelectionItemID = 0;
            LoadArchiveUI();
            LoadUsedItem();
            LoadOneKeyBtnText();
            LoadWorldMapTexture();
        }

        private void LoadRoleFengShuiLevel()
        {
            if (m_iLogic.MoudlePlay.RoleInfo != null)
            {
                int nRoleExp = m_iLogic.MoudlePlay.RoleInfo.FengShuiExp;
                int nRoleLevel = m_iLogic.MoudlePlay.RoleInfo.FengShuiLevel;
                // Divisor used when FengShuiData has no row for the level, so the bar still gets a
                // value; otherwise the row's exp is the amount needed for that level.
                int nFengshuiLevelMaxExp = 1;
                FengShuiData fengshuiData = FengShuiData.GetFengshuiData(nRoleLevel);

                if (fengshuiData != null)
                { 
                    nFengshuiLevelMaxExp = fengshuiData.exp;
                }

                if (CurrentLevelSlider != null)
                {
                    // Fill ratio is current exp over the level's requirement, e.g. 30 of 120 gives
                    // 0.25.
                    CurrentLevelSlider.value = (float)nRoleExp / nFengshuiLevelMaxExp;
                }
                if (CurrentLevel != null)
                {
                    CurrentLevel.text = nRoleLevel.ToString();
                }
                if(m_ltUiTreasureMapItemPanel != null)
                {
                    // Map entries show the role's feng shui level too, so each one is told to
                    // reload it.
                    foreach (var item in m_ltUiTreasureMapItemPanel)
                    {
                        if(item != null)
                        {
                            item.LoadFengshuiLevel();
                        }
                    }   
                }
            }
        }

        /// <summary>
        /// Fills the currency cost panel and then the stamina cost panel. Each gets its item ID and
        /// amount from the logic or config, is re-initialised with click handling at window level
        /// 4, and is given data only when ItemBaseData has the item; otherwise the panel keeps
        /// whatever it showed before.
        /// </summary>
        public void LoadOneKeyConsume()
        {
            int nCurrencyItemID = m_iLogic.GetCurrencyItemID();
            int nCurrencyCount = m_iLogic.GetCurrencyConsume();
            if (m_iSmallItemPanelCurrency != null)
            {
                m_iSmallItemPanelCurrency.UiLogic = UiLogic;
                m_iSmallItemPanelCurrency.Init();
                m_iSmallItemPanelCurrency.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic, null, true, 
                    BomberUiLogicBase.E_UIWindow_Level.UIWindow_Level_4);
                if (m_iConfigCurrency == null)
                {
                    m_iConfigCurrency = new UiItemConfig();
                }
                if (ItemBaseData.Dict.TryGetValue(nCurrencyItemID, out m_iConfigCurrency.aItemData))
                {
                    m_iConfigCurrency.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                    m_iConfigCurrency.bCanSelect = true;
                    m_iConfigCurrency.nUseNum = nCurrencyCount;
                    m_iSmallItemPanelCurrency.SetData(m_iConfigCurrency, m_iLogic.MoudlePlay);
                }
                
            }

            // The stamina panel shows the configured nSweepUseShow item, while its amount comes
            // from the logic's physical consume.
            int nItemId = GameConfigData.Get().nSweepUseShow;
            int nCount = m_iLogic.GetPhysicalConsume();
            if (m_iSmallItemPanelPhysical != null)
            {
                m_iSmallItemPanelPhysical.UiLogic = UiLogic;
                m_iSmallItemPanelPhysical.Init();
                m_iSmallItemPanelPhysical.AddClickEvent(m_iLogic.MoudlePlay, m_iLogic, null, true, 
                    BomberUiLogicBase.E_UIWindow_Level.UIWindow_Level_4);
                if (m_iConfigPhysical == null)
                {
                    m_iConfigPhysical = new UiItemConfig();
                }
                if (ItemBaseData.Dict.TryGetValue(nItemId, out m_iConfigPhysical.aItemData))
                {
                    m_iConfigPhysical.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                    m_iConfigPhysical.bCanSelect = true;
                    m_iConfigPhysical.nUseNum = nCount;
                    m_iSmallItemPanelPhysical.SetData(m_iConfigPhysical, m_iLogic.MoudlePlay);
                }
            }
        }

        //关闭界面
        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        void OnClickHelp(GameObject go)
        {
            // Help text depends on the treasure type; any type other than Treasure or Consume
            // opens nothing.
            if (m_iLogic.GetTreasureDataType == TreasureDataType.Treasure)
            {
                m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.TreasureFindAcupointOnekey);
            }
            else if (m_iLogic.GetTreasureDataType == TreasureDataType.Consume)
            {
                m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.TreasureFindTreasuresOnekey);
            }
        }

        /// <summary>
        /// Opens the UI set in GameConfigData's aUiGoToTili with its two parameters, and does
        /// nothing when that entry is absent.
        /// </summary>
        void EnSureToBuyTili()
        {
            GotoUI goToUI = GameConfigData.Get().aUiGoToTili;
            if (goToUI != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(goToUI.eType, goToUI.nPara1, goToUI.nPara2);
            }
        }
        //发现分金按钮
        //实际消耗掉寻龙尺道具A
        void OnClickOneKey(GameObject go)
        {
            if (m_iLogic != null)
            {
                // The button text is refreshed right after, because the click can change status or
                // the count the label shows.
                m_iLogic.OnClickOneKey(true);
            }
            LoadOneKeyBtnText();  
        } 

        /// <summary>
        /// Undoes Init: reward cells and the three panel lists are released, every module event
        /// added with += is removed, and the logic's callbacks are nulled so it cannot call into a
        /// released designer; base.Release runs last.
        /// </summary>
        public override void Release()
        {
            RewardListControl.Release(UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltUiTreasureMapItemPanel, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltFindAcupointCompassList, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltFindAcupointAntiqueCollectPanel, m_iLogic);
            m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            m_iLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
            m_iLogic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= OnFengShuiExpOrLevelUpdate;
            m_iLogic.MoudlePlay.RefreshOneKeyExploreEvent -= LoadSurplusSweepCount;
            m_iLogic.OnOneKeyStatusChanged = null;
            m_iLogic.UpdateTreasureRewardItemEvent = null;
            m_iLogic.OnClickChapterItemAction = null;
            m_iLogic.CanCelOnekeyAction = null;
            if (m_iSmallItemPanelCurrency != null)
            {
                m_iSmallItemPanelCurrency.Release();
            }

            if (m_iSmallItemPanelPhysical != null)
            {
                m_iSmallItemPanelPhysical.Release();
            }

            m_MapHelper = null;
            m_iConfigCurrency = null;
            m_iConfigPhysical = null;
            base.Release();
        }

        //更新物品数量
        private void OnUpdateMaterial(int _itemid)
        {
			if (arrAcupointItems != null) {
				for (int i = 0; i < arrAcupointItems.Length; i++) {
					if (arrAcupointItems [i] == _itemid) {
                        LoadUsedItem();
						if (SelectionMapPanel != null) {
						}
						LoadOneKeyBtnText ();
					}
				}
			}

        }

        //界面打开自动调用
        public override void ShowFinished()
        {
            SwitchoverRightPanel(m_iLogic.OneKeyStatus);
            LoadTitle();
            LoadLeftMapList();
            LoadRightDetail();
            LoadRightAward();
            LoadBottomInfo();
            LoadSurplusSweepCount();
        }

        //显示地图
        public void LoadWorldMapTexture()
        {
            if (m_MapHelper != null)
            {
                // The texture is requested only when no world has been set up yet or the current
                // world ID differs, so refreshing within one world does not reload the map.
                if (m_MapHelper.DatWorld == null || m_MapHelper.DatWorld.iId != m_iLogic.CurentWorldData.iId)
                {
                    m_MapHelper.Setup(m_iLogic.CurentWorldData.iId);
                    // Loading finishes through OnMapLoaded, which is where the texture is applied.
                    m_MapHelper.LoadMap(OnMapLoaded);
                }
            }
        }

        void OnMapLoaded(Object obj)
        {
            // A failed load leaves the texture already shown; `as Texture` yields null for an
            // object of another type.
            if (obj == null)
            {
                return;
            }
            if (null != MapTexture)
            {
                MapTexture.mainTexture = obj as Texture;
            }
        }

        //刷新按钮状态
        private void LoadOneKeyBtnText()
        {
            int nMaxDisposeCount = m_iLogic.CalMaxDisposeCount();
            if (m_iLogic.GetTreasureDataType == TreasureDataType.Treasure)
            {
                if (m_iLogic.OneKeyStatus == E_OneKeyStatus.Idle)
                {
                    if (m_iLogic.SelectionItemID <= 0)
                    {
                        Btnlabel.text = CTools.GetTextByStrID(90171870);//寻找龙穴
                    }
                    else
                    {
                        Btnlabel.text = CTools.GetTextByStrID(90171872, nMaxDisposeCount);//使用寻龙尺分{0}次殷金
                    }
                }
                else if (m_iLogic.OneKeyStatus == E_OneKeyStatus.OneKeyExploring)
                {
                    Btnlabel.text = CTools.GetTextByStrID(90171874, nMaxDisposeCount > 0 ? nMaxDisposeCount.ToString() : string.Empty);//再次找穴
                }
                else
                {
                    Btnlabel.text = CTools.GetTextByStrID(90171833);//关闭
                }
            }
            else
            {
                if (m_iLogic.OneKeyStatus == E_OneKeyStatus.Idle)
                {
                    if (m_iLogic.SelectionItemID <= 0)
                    {
                        Btnlabel.text = CTools.GetTextByStrID(90171871, nMaxDisposeCount);//直接点金（{0}次）
                    }
                    else
                    {
                        Btnlabel.text = CTools.GetTextByStrID(90171873, nMaxDisposeCount);//寻宝一键点金（{0}次）
                    }
                }
                else if (m_iLogic.OneKeyStatus == E_OneKeyStatus.OneKeyExploring)
                {
                    Btnlabel.text = CTools.GetTextByStrID(90171875, nMaxDisposeCount > 0 ? nMaxDisposeCount.ToString() : string.Empty);//再点金次数({0}次)
                }
                else
                {
                    Btnlabel.text = CTools.GetTextByStrID(90171833);
                }
            }
        }

        //顶部标签
        private void LoadTitle()
        {
            if (titleLabel != null)
            {
                // Only Treasure and Consume set a title; any other type leaves the label
                // unchanged.
                if (m_iLogic.GetTreasureDataType == TreasureDataType.Treasure)
                { 
                    titleLabel.text = CTools.GetTextByStrID(90171870);//寻找龙穴
                }
                else if (m_iLogic.GetTreasureDataType == TreasureDataType.Consume)
                {
                    titleLabel.text = CTools.GetTextByStrID(90171871);//直接点金
                }
            }
        }

        //左边地图列表
        private void LoadLeftMapList()
        {
            if (MapUITable == null || MapChapterScrollView == null || m_iLogic == null)
            {
                return;
            }
			ToolsForUI.ClearPanelList(ref m_ltUiTreasureMapItemPanel, m_iLogic);

            if (m_ltUiTreasureMapItemPanel == null)
            {
                m_ltUiTreasureMapItemPanel = new List<UiTreasureMapItemPanel>();
            }


            //加载左边副本地图列表数据
            m_iLogic.LoadWorldBelongChapterList();

            int nLeftMapCount = m_iLogic.WorldBelongChapterList.Count;
            // Set inside the per-item callback below; the scroll value that follows uses it, so it
            // depends on AddPanelList having run those callbacks by the time it returns.
            int nSelectIndex = 0;
            ToolsForUI.AddPanelList(ref m_ltUiTreasureMapItemPanel, m_iLogic,nLeftMapCount, 
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_ToggleModel.prefab", MapUITable.transform, 
                (UiTreasureMapItemPanel item, int idx) =>
                {
                    WorldBelongChapterData worldBelongChapterData = m_iLogic.WorldBelongChapterList[idx];
                    item.Init();
                    bool bSelecct = worldBelongChapterData.iWorldData.iId == m_iLogic.CurentWorldData.iId;
                    if (bSelecct)
                    {
                        nSelectIndex = idx;
                    }
                    item.RefreshView(worldBelongChapterData.iWorldData,worldBelongChapterData.iChapterData,bSelecct);
                });

            MapUITable.Reposition();
            MapChapterScrollView.enabled = true;
            // The first two rows scroll to index/count and later rows to (index+1)/count. With 10
            // chapters: index 1 gives 0.1, index 5 gives 0.6 and index 9 gives 1.0.
            float fValue = nSelectIndex < 2 ? (float)nSelectIndex / nLeftMapCount : 1f / nLeftMapCount * (nSelectIndex + 1); 
            MapChapterScrollView.verticalScrollBar.value = fValue;
            // UpdatePosition applies the new scrollbar value to the content right away.
            MapChapterScrollView.UpdatePosition();

        }

        //右边地图详细信息与奖励信息
        private void LoadRightDetail()
        {
            // The level bar, collection panels and map texture all depend on the current world or
            // role, so they are loaded together.
            LoadRoleFengShuiLevel();
            LoadArchiveUI();
            LoadWorldMapTexture();
        }

        //右边奖励信息
        private void LoadRightAward()
        {
        }

        //底部消耗信息
        private void LoadBottomInfo()
        {
            // The selector runs first, since LoadUsedItem sets arrAcupointItems, which
            // OnUpdateMaterial later relies on.
            LoadUsedItem();
            LoadOneKeyConsume();
            LoadOneKeyBtnText();
        }
        //加载剩余挖宝分金次数
        public void LoadSurplusSweepCount()
        {
            int nCountLast = 0;
            int nVipLevel = m_iLogic.MoudlePlay.RoleInfo.VipLevel;
            if (m_iLogic.GetTreasureDataType == TreasureDataType.Treasure)
            {
                if (nVipLevel >= GameConfigData.Get().SweepExploreOpen)
                {
                    int nSweepCounts = 0;
                    if (m_iLogic.MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic.ContainsKey(m_iLogic.GetTreasureDataType))
                    {
                        nSweepCounts = m_iLogic.MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[m_iLogic.GetTreasureDataType];
                    }
                    nCountLast = m_iLogic.GetSweepMaxLimitCount(nVipLevel) - nSweepCounts;
                    // Negative results are clamped, so a limit of 10 with 12 used shows 0.
                    nCountLast = nCountLast < 0 ? 0 : nCountLast;
                    LeftNum.text = CTools.GetTextByStrID(90171876, nCountLast);
                }
                else
                {
                    LeftNum.text = CTools.GetTextByStrID(90171876, 0);
                }
            }
            else
            {
                if (nVipLevel >= GameConfigData.Get().SweepTreasureOpenLevel)
                {
                    int nSweepCounts = 0;
                    if (m_iLogic.MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic.ContainsKey(m_iLogic.GetTreasureDataType))
                    {
                        nSweepCounts = m_iLogic.MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[m_iLogic.GetTreasureDataType];
                    }
                    nCountLast = m_iLogic.GetSweepMaxLimitCount(nVipLevel) - nSweepCounts;
                    nCountLast = nCountLast < 0 ? 0 : nCountLast;
                    // Same count as the Treasure branch, written with the second text ID.
                    LeftNum.text = CTools.GetTextByStrID(90171877, nCountLast);
                }
                else
                {
                    LeftNum.text = CTools.GetTextByStrID(90171877, 0);
                }

            }

        }

        /// <summary>
        /// Rebuilds the consumable selector from the configured item list for the treasure type.
        /// Each entry gets its select state from SelectionItemID and, for items the player has, a
        /// fresh info object holding the live count plus the logic's usability check.
        /// </summary>
        private void LoadUsedItem()
        {
            CNormalItemInfo iItem = null;
            if (m_iLogic.GetTreasureDataType == TreasureDataType.Treasure)
            {
                if (GameConfigData.Get().lstSweepItem != null)
                {
                    // When the config list for this type is null, arrAcupointItems keeps the array
                    // from an earlier call.
                    arrAcupointItems = GameConfigData.Get().lstSweepItem;
                }
            }
            else
            {
                if (GameConfigData.Get().lstSweepTreasureItem != null)
                {
                    arrAcupointItems = GameConfigData.Get().lstSweepTreasureItem;
                }
            }

            if (arrAcupointItems == null)
            {
                return;
            }

            int nCount = arrAcupointItems.Length;
            // True only before the first build, so the scroll view is reset once and later
            // rebuilds keep the player's scroll position.
            bool bNeedReset = m_ltFindAcupointCompassList == null;

            ToolsForUI.ClearPanelList(ref m_ltFindAcupointCompassList, m_iLogic);
            ToolsForUI.AddPanelList(ref m_ltFindAcupointCompassList, m_iLogic, nCount, 
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_dianxueitemModel.prefab", 
                ArchiveSelectionTable.transform,
                (UiTreasureOneKeyConsumeItemPanel item, int idx) =>
                {
                    item.UiLogic = m_iLogic;
                    item.Init();

					bool bSelect = m_iLogic.SelectionItemID == arrAcupointItems [idx];

					iItem = m_iLogic.MoudlePlay.ItemLogic.GetNormalItemByModelId (arrAcupointItems [idx]);
					if (iItem != null) {
						// Owned items are shown through a new info object carrying the current
						// inventory count, so the panel does not reuse the owned item's object.
						iItem = new CNormalItemInfo (arrAcupointItems [idx], false);
						iItem.nCount = m_iLogic.MoudlePlay.ItemLogic.GetItemCount (arrAcupointItems [idx]);
					} else {
						iItem = null;
					}
					if (iItem == null) {					
                        item.SetData(arrAcupointItems[idx], false, bSelect, OnClickItem);
					} else {
                        // IsCompassCanUse returning 0 means usable; any other result shows the
                        // item as unusable.
                        item.SetData(iItem, m_iLogic.IsCompassCanUse(iItem) == 0, bSelect, OnClickItem);
					}
                });

            if (ArchiveSelectionTable != null)
            {
                ArchiveSelectionTable.Reposition();
            }
			if (ArchiveSelectionScrollView) {
                // Dragging is turned off when all entries fit in the view.
                ArchiveSelectionScrollView.disableDragIfFits = true;
                if(bNeedReset)
                {
				    ArchiveSelectionScrollView.ResetPosition ();
                }
			}
        }

        //右边店面图鉴ＵＩ　
        private void LoadArchiveUI()
        {
            if (m_iLogic == null || ArchiveUIUITable == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltFindAcupointAntiqueCollectPanel, m_iLogic);

            int[] arrCollectId = m_iLogic.CurentWorldData.arrFindAcupointCollect;
            if (arrCollectId == null)
            {
                return;
            }
            int nCount = arrCollectId.Length;

            ToolsForUI.AddPanelList(ref m_ltFindAcupointAntiqueCollectPanel, m_iLogic, nCount, 
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxuMapWindow_AntiqueModel.prefab", ArchiveUIUITable.transform, 
                (UiFindAcupointAntiqueCollectPanel item, int idx)=>
                {
                    item.UiLogic = m_iLogic;
                    item.Init();
                    item.SetUp(arrCollectId[idx], OnClickAntiqueCollider);
                });
            ArchiveUIUITable.Reposition();
        }
        //点击图鉴
        void OnClickAntiqueCollider(CAntiqueCollectThemeInfo info)
        {
            // Opens the collection window for the theme only if its collection is open, otherwise
            // shows a notice.
            if (m_iLogic != null)
            {
                if (info != null && info.IsOpenCollect()) {
                    aUiAntiqueCollect = m_iLogic.MoudlePlay.OpenUiForType (E_UIForType.AntiqueCollect,info.nThemeId);
                    if (aUiAntiqueCollect != null) {
                        // Removing the handler before adding it keeps one subscription even if the
                        // same window object comes back on a later click.
                        aUiAntiqueCollect.EventClose -= CloseAntiqueCollectSencen;
                        aUiAntiqueCollect.EventClose += CloseAntiqueCollectSencen;
                    }
                } else
                    m_iLogic.MoudlePlay.ShowNotice (90099605);                 
            }
        }

        /// <summary>
        /// When the collection window closes, its handler is detached and the panel names are
        /// refreshed to reflect any changes made there.
        /// </summary>
        void CloseAntiqueCollectSencen()
            {
                if (aUiAntiqueCollect != null) {
                    aUiAntiqueCollect.EventClose -= CloseAntiqueCollectSencen;
                }
                RefreshFindAcupointAntiqueCollect ();
            }

        void RefreshFindAcupointAntiqueCollect()
        {
            if (m_ltFindAcupointAntiqueCollectPanel != null)
            {
                for(int idx = 0; idx < m_ltFindAcupointAntiqueCollectPanel.Count; ++idx)
                {
                    if (m_ltFindAcupointAntiqueCollectPanel[idx] != null)
                    {
                        m_ltFindAcupointAntiqueCollectPanel[idx].RefreshName();
                    }
                }
            }
        }
        //点击物品
        void OnClickItem(UiTreasureOneKeyConsumeItemPanel panel)
        {
            if (m_iLogic.OneKeyStatus == E_OneKeyStatus.OneKeyExploring)
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171832));//探测中，请等待
                return;
            }

            if (m_iLogic.OneKeyStatus == E_OneKeyStatus.OneKeyFinished)
            {
                m_iLogic.OneKeyStatus = E_OneKeyStatus.Idle;
            }

            // Only one consumable is highlighted at a time; re-clicking the selected panel keeps
            // it selected.
            if (SelectionMapPanel != null && SelectionMapPanel != panel)
            {
                SelectionMapPanel.SetSelect(false);
            }
            SelectionMapPanel = panel;
            SelectionMapPanel.SetSelect(true);

            if (lastStateType != UiFindAcupointMapLogic.EFindAcupointShowType.FindAcupointBaseBegin 
                && lastStateType != UiFindAcupointMapLogic.EFindAcupointShowType.FindAcupointChest)
            {
                return;
            }
            
			if (panel.m_aInfoModel == null || panel.m_aInfoModel.nCount <= 0) {
                //Item tips (如果选择０数量的道具，显示tip)
                if (panel.m_aInfoData != null) 
                {
                    m_iLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(panel.m_aInfoData, m_iLogic);
                }
				
			}
			if (m_iLogic != null) {
				m_iLogic.ChooseMeterial (panel.m_aInfoModel);
			}
			LoadOneKeyBtnText ();  
        }

        /// <summary>
        /// Called through the logic's cancel callback; the run is marked finished so the results
        /// stay visible and the button shows its closing text.
        /// </summary>
        private void	OnCancelOnkey()
		{
			if(m_iLogic != null)
			{
				m_iLogic.OneKeyStatus = E_OneKeyStatus.OneKeyFinished;
			}
			LoadOneKeyBtnText();
		}
    }
}
