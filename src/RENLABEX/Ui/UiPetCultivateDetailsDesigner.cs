/**
 * 宠物培养界面
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Runs the pet cultivate and breakthrough panel. ShowFinished builds the pet detail view,
    /// wires the buttons and asks the selected pet model to refresh. Pet and bag events from the
    /// logic layer then choose one of two views. The cultivate view shows before and after property
    /// tables, the needed items and the money cost. The breakthrough view shows the next level's
    /// properties, the fragment counts and the breakthrough count. Most members dereference
    /// m_aUiLogic and its selected pet without checks, so they rely on Init having found a
    /// UiPetCultivateDetailsLogic.
    /// </summary>
    public class UiPetCultivateDetailsDesigner : NGUIDesignerBase
    {
        #region 组件
        #region 挂点
        /// <summary>
        /// 宠物详情的挂点
        /// </summary>
        [SerializeField, Tooltip("宠物详情的挂点")]
        private Transform m_uiPetDetailsTraPoint;

        /// <summary>
        /// 宠物详情
        /// </summary>
        [SerializeField, Tooltip("宠物详情")]
        private UiPetDetailsInfoPanel m_uiPetDetails;

        /// <summary>
        /// 培养需要物品的挂点
        /// </summary>
        [SerializeField, Tooltip("培养需要物品的挂点")]
        private UITable m_uiCultivateNeedItem;

        /// <summary>
        /// 突破的消耗的物品
        /// </summary>
        [SerializeField, Tooltip("突破的消耗的物品")]
        private UiCommonSmallItemPanel m_uiBreakThroughItemPanel;

        /// <summary>
        /// 培养消耗的金钱图标
        /// </summary>
        [SerializeField, Tooltip("培养消耗的金钱图标")]
        private UISprite m_uiCultivateNeedMoneyIcon;

        /// <summary>
        /// 培养消耗的金钱数量
        /// </summary>
        [SerializeField, Tooltip("培养消耗的金钱数量")]
        private UILabel m_uiCultivateNeedMoneyNum;

        /// <summary>
        /// 培养或突破的描述
        /// </summary>
        [SerializeField, Tooltip("培养或突破的描述")]
        private UILabel m_uiCultivateOrBreakThroughDepict;

        /// <summary>
        /// Fields under this header show the pet's current state. InitCultivate fills the property
        /// table with the current PetPropertyManage values and the fight label with PetFight.
        /// </summary>
        [Header("培养前")]
        /// <summary>
        /// 战力
        /// </summary>
        [SerializeField, Tooltip("战力")]
        private UILabel m_uiPetAgeFight;

        /// <summary>
        /// 属性的挂点
        /// </summary>
        [SerializeField, Tooltip("属性的挂点")]
        private UITable m_uiPetAgeTable;

        /// <summary>
        /// Fields under this header show a result. InitCultivate fills them with a rolled or stored
        /// cultivate result, and InitBreakThrough fills them with the next breakthrough level. The
        /// table is cleared when there is nothing to show.
        /// </summary>
        [Header("培养后")]
        /// <summary>
        /// 战力
        /// </summary>
        [SerializeField, Tooltip("战力")]
        private UILabel m_uiPetLaterFight;

        /// <summary>
        /// 属性的挂点
        /// </summary>
        [SerializeField, Tooltip("属性的挂点")]
        private UITable m_uiPetLaterTable;

        /// <summary>
        /// 战力的变化箭头
        /// </summary>
        [SerializeField, Tooltip("战力的变化箭头")]
        private UISprite m_uiPetFightUpIcon;
        #endregion

        #region 开关
        /// <summary>
        /// These objects are toggled in groups. SetCanBreakThrough keeps the cultivate and
        /// breakthrough roots opposite, and SetUpFight shows either the save or the unsave object
        /// depending on whether fight went up.
        /// </summary>
        [Header("开关")]
        /// <summary>
        /// 培养总开关
        /// </summary>
        [SerializeField, Tooltip("培养总开关")]
        private GameObject m_uiCultivateSwitch;

        /// <summary>
        /// 培养未培养的时候显示开关
        /// </summary>
        [SerializeField, Tooltip("培养未培养的时候显示开关")]
        private GameObject m_uiNotCultivateSwitch;

        /// <summary>
        /// 培养已经培养过的时候显示开关
        /// </summary>
        [SerializeField, Tooltip("培养已经培养过的时候显示开关")]
        private GameObject m_uiAlreadyCultivateSwitch;

        /// <summary>
        /// 已保存
        /// </summary>
        [SerializeField, Tooltip("已保存")]
        private GameObject m_uiSaveSwitch;

        /// <summary>
        /// 未保存
        /// </summary>
        [SerializeField, Tooltip("未保存")]
        private GameObject m_uiUnSaveSwitch;

        /// <summary>
        /// 培养后的战力开关
        /// </summary>
        [SerializeField, Tooltip("培养后的战力开关")]
        private GameObject m_uiLaterFightSwitch;

        /// <summary>
        /// 突破总开关
        /// </summary>
        [SerializeField, Tooltip("突破总开关")]
        private GameObject m_uiBreakThroughSwitch;

        /// <summary>
        /// 突破未达到最大等级的时候显示开关
        /// </summary>
        [SerializeField, Tooltip("突破未达到最大等级的时候显示开关")]
        private GameObject m_uiUnMaxLevelBreakThroughSwitch;

        /// <summary>
        /// 突破最大等级的时候显示开关
        /// </summary>
        [SerializeField, Tooltip("突破最大等级的时候显示开关")]
        private GameObject m_uiMaxLevelBreakThroughSwitch;

        /// <summary>
        /// 万能碎片的开关
        /// </summary>
        [SerializeField, Tooltip("万能碎片的开关")]
        private GameObject m_uiBreakThroughUseItemSwitch;
        #endregion

        /// <summary>
        /// Handlers for these buttons are assigned in InitBtn on every ShowFinished; a null
        /// reference just leaves that button unwired.
        /// </summary>
        [Header("按钮")]
        #region 按钮
        /// <summary>
        /// 突破按钮
        /// </summary>
        [SerializeField, Tooltip("突破按钮")]
        private GameObject m_uiBtnPetBreakThrough;

        /// <summary>
        /// 培养按钮
        /// </summary>
        [SerializeField, Tooltip("培养按钮")]
        private GameObject m_uiBtnPetCultivate;

        /// <summary>
        /// 一键培养按钮
        /// </summary>
        [SerializeField, Tooltip("一键培养按钮")]
        private GameObject m_uiBtnOnKeyCultivate;

        /// <summary>
        /// 向左按钮
        /// </summary>
        [SerializeField, Tooltip("向左按钮")]
        private GameObject m_uiBtnLeft;

        /// <summary>
        /// 向右按钮
        /// </summary>
        [SerializeField, Tooltip("向右按钮")]
        private GameObject m_uiBtnRight;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        [SerializeField, Tooltip("帮助按钮")]
        private GameObject m_uiBtnHelp;
        #endregion

        /// <summary>
        /// Effect id 91100987 is loaded under this point once per show, on the first cultivate roll
        /// that does not lower fight.
        /// </summary>
        [Header("特效")]
        #region 动效
        /// <summary>
        /// 培养特效的挂点
        /// </summary>
        [SerializeField, Tooltip("培养特效的挂点")]
        private Transform m_uiEffectPoint;
        #endregion

        #endregion

        #region 常规变量
        /// <summary>
        /// Set once the cultivate effect has been loaded under m_uiEffectPoint, so later rolls only
        /// re-toggle its visibility instead of loading it again. Release resets it so the next show
        /// loads the effect afresh.
        /// </summary>
        private bool bInitEffect;

        /// <summary>
        /// Result of casting UiLogic in Init; it stays null if the panel is driven by another logic
        /// type, and only Init, ShowFinished and the button handlers guard against that.
        /// </summary>
        private UiPetCultivateDetailsLogic m_aUiLogic;

        /// <summary>
        /// Panels in the current-state table. InitProperty reuses them in place when their count
        /// equals the property count, and otherwise destroys and rebuilds them.
        /// </summary>
        private List<UiPetPropertyPanel> m_arrPetPropertyBefore;

        /// <summary>
        /// Panels in the result table. They hold either cultivate results or breakthrough-level
        /// properties, and they are cleared when the pet has no result or no next breakthrough.
        /// </summary>
        private List<UiPetPropertyPanel> m_arrPetPropertyLater;

        /// <summary>
        /// Holds one panel per non-coin cultivate need entry. The coin entry feeds the money icon
        /// and label instead, so with exactly one coin entry this list has one fewer panel than the
        /// need list; RefreshNeedItem checks exactly that count before reusing the panels.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_arrPetCultivateNeedItem;

        /// <summary>
        /// Lazily built per-property gain from the current breakthrough level to the next, made by
        /// GetPetBreakProperty. UpdatePetComplete sets it to null on Breaks or Grow so that it is
        /// rebuilt for the new level.
        /// </summary>
        private PetFusionExpModel aPetBreakThroughProperty;

        [Header("新增")]
        /// <summary>
        /// 突破的消耗的万能碎片
        /// </summary>
        [SerializeField, Tooltip("突破的消耗的万能碎片")]
        private UiCommonSmallItemPanel m_uiBreakThroughUseItemNumPanel;

        /// <summary>
        /// 万能碎片和宠物碎片的数量
        /// </summary>
        [SerializeField, Tooltip("万能碎片和宠物碎片的数量")]
        private UILabel m_uiBreakThroughUseItemNum;

        /// <summary>
        /// 突破次数
        /// </summary>
        [SerializeField, Tooltip("突破次数")]
        private UILabel m_uiBreakThroughMaxCount;
        #region 一键培养
        /// <summary>
        /// 一键培养的次数
        /// </summary>
        [SerializeField, Tooltip("一键培养的次数")]
        private UILabel m_uiCultivateCount;

        /// <summary>
        /// 一键培养的消耗
        /// </summary>
        [SerializeField, Tooltip("一键培养的消耗")]
        private UILabel m_uiCultivateCoinCount;

        /// <summary>
        /// 一键培养时，可进行培养的次数
        /// </summary>
        private int m_CultivateCount;
        
        /// <summary>
        /// 一键培养的任务
        /// </summary>
        private Coroutine m_iCoroutine;

        /// <summary>
        /// Coin id and per-roll cost taken from the coin entry of the cultivate need list. It is
        /// created once and then overwritten in place, and RefreshNeedMoney reads it whenever the
        /// coin count changes.
        /// </summary>
        private ItemNeed aNeedMoneyItem;

        /// <summary>
        /// Records which cultivate display is on screen. The click handlers read it to decide
        /// whether to redraw the current table and whether a delayed follow-up must be cancelled
        /// first.
        /// </summary>
        private enum ECultivateType
        {
            /// <summary>
            /// Set by SetUpPet's cultivate branch; this is the one state in which the click
            /// handlers skip redrawing the current table.
            /// </summary>
            UnCultiate = 0,
            /// <summary>
            /// Set while a freshly rolled result is shown; a delayed switch to CultiateEnd may
            /// still be pending.
            /// </summary>
            Cultiateing = 1,
            /// <summary>
            /// Set once a roll has been concluded; if the pet can now break through, the panel has
            /// already switched to the breakthrough view.
            /// </summary>
            CultiateEnd = 2,
            /// <summary>
            /// Starting value, held until InitCultivate first runs.
            /// </summary>
            None = 3,
        }
        /// <summary>
        /// Key object for TimeCallBack, so StopAllSelf cancels only the callbacks this panel
        /// scheduled with it.
        /// </summary>
        private object objCultivateing = new object();
        /// <summary>
        /// The starting value None is not UnCultiate, so a click that comes before any
        /// InitCultivate call still redraws the current table.
        /// </summary>
        private ECultivateType eCultivateType = ECultivateType.None;
        #endregion
        #endregion

        #region 初始化控件
        /// <summary>
        /// Subscribes to the pet, bag and coin events before base.Init. Only the coin handler is
        /// removed before it is added, so calling Init again adds no second copy of that one
        /// handler. Release removes all four handlers.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetCultivateDetailsLogic;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam += UpdatePetComplete;
                m_aUiLogic.MoudlePlay.PetLogic.EventComparePetProperty += UpdateComparePetProperty;
                m_aUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += UpdateBagUpdate;

                m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshNeedMoney;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged += RefreshNeedMoney;
            }
            base.Init();
        }

        /// <summary>
        /// Receives a cultivate roll result from the pet logic. Results for pets other than the
        /// selected one are ignored.
        /// </summary>
        private void UpdateComparePetProperty(string strSpriteID, CComparePetProperty aModel)
        {
            // Events are matched to the selected pet by SpriteID, so updates for other pets in the
            // navigation list do not redraw this panel.
            if (m_aUiLogic.aSelectPetModel != null && m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID))
            {
                InitCultivate(ECultivateType.Cultiateing, aModel);
            }
        }

        /// <summary>
        /// Redraws the view for selected-pet updates. Breaks and Grow rebuild the whole cultivate
        /// or breakthrough view, Exp only refreshes the detail panel, and any other update type is
        /// ignored.
        /// </summary>
        private void UpdatePetComplete(string strSpriteID, E_PetUpdateParamType eType)
        {
            if (m_aUiLogic.aSelectPetModel != null && m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID))
            {
                if (eType == E_PetUpdateParamType.Breaks || eType == E_PetUpdateParamType.Grow)
                {
                    // Dropped before SetUpPet so that GetPetBreakProperty recomputes the gain for
                    // the pet's new breakthrough level instead of returning the old cache.
                    this.aPetBreakThroughProperty = null;
                    SetUpPet();
                }
                else if (eType == E_PetUpdateParamType.Exp)
                {
                    if (m_uiPetDetails != null)
                    {
                        // An Exp change does not alter the cultivate view, so only the detail
                        // panel is redrawn.
                        m_uiPetDetails.SetUp(m_aUiLogic.aSelectPetModel, E_HelpExplain.None, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// The cultivate and breakthrough content is not drawn here. That happens in SetUpPet,
        /// which runs when the pet logic raises a Breaks or Grow update. UpdatePetParam only builds
        /// the detail panel, asks the model to update its complete parameters and sets the arrows.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                UpdatePetParam();

                InitBtn();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// Assigns onClick instead of adding to it, so each ShowFinished leaves exactly one handler
        /// per button.
        /// </summary>
        private void InitBtn()
        {
            if (m_uiBtnPetBreakThrough != null)
            {
                UIEventListener.Get(m_uiBtnPetBreakThrough).onClick = OnClickPetBreakThrough;
            }

            if (m_uiBtnPetCultivate != null)
            {
                UIEventListener.Get(m_uiBtnPetCultivate).onClick = OnClickPetCultivate;
            }

            if (m_uiBtnOnKeyCultivate != null)
            {
                UIEventListener.Get(m_uiBtnOnKeyCultivate).onClick = OnClickOnKeyCultiveta;
            }

            if (m_uiBtnLeft != null)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            }

            if (m_uiBtnRight != null)
            {
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
            }

            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }

            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
        }

        /// <summary>
        /// Shared by ShowFinished and both arrow handlers, so switching pets goes down the same
        /// path as opening the panel.
        /// </summary>
        private void UpdatePetParam()
        {
            InitPetModel();

            if (m_aUiLogic.aSelectPetModel != null)
            {
                m_aUiLogic.aSelectPetModel.UpdatePetCompleteParam();
            }

            UpdateBtnShow();
        }

        /// <summary>
        /// The logic layer fills both flags by reference; they start false, so an arrow stays
        /// hidden unless the logic turns it on.
        /// </summary>
        private void UpdateBtnShow()
        {
            bool bShowLeft = false;
            bool bShowRight = false;
            m_aUiLogic.UpdateArrows(ref bShowLeft, ref bShowRight);
            CommonDesigner.SetObjectVisable(m_uiBtnLeft, bShowLeft);
            CommonDesigner.SetObjectVisable(m_uiBtnRight, bShowRight);
        }

        /// <summary>
        /// Uses the serialized detail panel if one is set. If not, it loads the detail prefab under
        /// the mount point, and the loaded object is removed when it lacks a UiPetDetailsInfoPanel,
        /// leaving the field null so the next call tries again. The panel is re-initialised and set
        /// up on every call.
        /// </summary>
        private void InitPetModel()
        {
            if (m_uiPetDetails == null)
            {
                if (m_uiPetDetailsTraPoint == null)
                {
                    return;
                }

                GameObject goPetModel = UiLogic.AddPanelWithPathAndLoacalData(strPanelPath: "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab", transParent: m_uiPetDetailsTraPoint);
                if (goPetModel == null)
                {
                    return;
                }
                m_uiPetDetails = goPetModel.GetComponent<UiPetDetailsInfoPanel>();
                if (m_uiPetDetails == null)
                {
                    UiLogic.RemovePanel(goPetModel);
                    return;
                }
            }

            m_uiPetDetails.UiLogic = UiLogic;
            m_uiPetDetails.Init();
            // The base class's light list is taken from the detail panel, and Release sets it back
            // to null.
            m_arrLights = m_uiPetDetails.m_arrLights;

            m_uiPetDetails.SetUp(m_aUiLogic.aSelectPetModel, E_HelpExplain.None, false, false);
        }

        /// <summary>
        /// Chooses the view from PetPropertyManage.IsCanBreakThrough. The breakthrough view fills
        /// the current table with no breakthrough gain, so every nAddRate there stays 0. The
        /// cultivate view draws both tables, then the need items, then the cultivate description
        /// text.
        /// </summary>
        private void SetUpPet()
        {
            if (m_aUiLogic == null || m_aUiLogic.aSelectPetModel == null || m_aUiLogic.aSelectPetModel.PetPropertyManage == null)
            {
                return;
            }
            if (m_aUiLogic.aSelectPetModel.PetPropertyManage.IsCanBreakThrough())
            {
                SetCanBreakThrough(true);
                InitBreakThrough();
                // No aBreakProperty is passed, so InitProperty leaves every nAddRate at 0 in this
                // table.
                InitProperty(traPoint: m_uiPetAgeTable, aProperty: m_aUiLogic.aSelectPetModel.PetPropertyManage, arrPanel: ref m_arrPetPropertyBefore);
            }
            else
            {
                SetCanBreakThrough(false);
                InitCultivate(ECultivateType.UnCultiate);
                InitCultivateNeedItem();
                if (m_uiCultivateOrBreakThroughDepict != null)
                {
                    // The description text is fetched by text id 90098043.
                    m_uiCultivateOrBreakThroughDepict.text = CTools.GetTextByStrID(90098043);
                }
            }
        }

        /// <summary>
        /// Refreshes the cultivate need display. It first tries to update the existing panels in
        /// place through RefreshNeedItem, and only when that fails does it destroy and rebuild
        /// them. A coin entry goes to the money icon and label and to the one-key cost, while every
        /// other entry gets a small item panel loaded from a prefab.
        /// </summary>
        private void InitCultivateNeedItem()
        {
            if (m_uiCultivateNeedItem == null)
            {
                return;
            }
            List<PetParamModel> arrPetCultivateNeedItem = m_aUiLogic.aSelectPetModel.GetPetCultivateNeedItem();

            // True means the existing panels were updated in place, so nothing is rebuilt.
            if (RefreshNeedItem(arrPetCultivateNeedItem))
            {
                return;
            }

            // Old panels are destroyed through the UI logic before a fresh list is made, so the
            // rebuilt table holds no leftovers.
            ToolsForUI.ClearPanelList(ref m_arrPetCultivateNeedItem, UiLogic);
            m_arrPetCultivateNeedItem = new List<UiCommonSmallItemPanel>();
            GameObject goItem = null;
            UiCommonSmallItemPanel aItemPanel = null;

            if (arrPetCultivateNeedItem == null)
            {
                return;
            }

            ItemBaseData itemData = null;
            for (int i = 0; i < arrPetCultivateNeedItem.Count; i++)
            {
                // An entry whose id is missing from the item table, or whose type is not Coin,
                // takes the ordinary item-panel branch.
                if (AData<ItemBaseData>.Dict.TryGetValue(arrPetCultivateNeedItem[i].nId, out itemData) && itemData != null &&
                    itemData.type == (int)E_ItemPropType.Coin)
                {
                    #region 设置金钱
                    SetIcon(m_uiCultivateNeedMoneyIcon, itemData.icon);
                    if (aNeedMoneyItem == null)
                    {
                        aNeedMoneyItem = new ItemNeed(arrPetCultivateNeedItem[i].nId, arrPetCultivateNeedItem[i].nValue);
                    }
                    else
                    {
                        aNeedMoneyItem.nItemDataID = arrPetCultivateNeedItem[i].nId;
                        aNeedMoneyItem.nNumber = arrPetCultivateNeedItem[i].nValue;
                    }
                    RefreshNeedMoney();
                    #endregion

                    #region 初始化一键培养消耗的金钱和次数
                    // The one-key figures are built from list entries 0 and 1, whatever index the
                    // coin entry was found at.
                    UiMessageBoxWithItemLogic.ItemDisplayInfo aMoney = new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrPetCultivateNeedItem[0].nId,
                            arrPetCultivateNeedItem[0].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrPetCultivateNeedItem[0].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon);

                    UiMessageBoxWithItemLogic.ItemDisplayInfo aItem = new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrPetCultivateNeedItem[1].nId,
                            arrPetCultivateNeedItem[1].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrPetCultivateNeedItem[1].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon);

                    RefreshOnKeyMoneyAndCount(aItem, aMoney);
                    #endregion

                    // The coin entry gets no panel, which is why the panel count is one less than
                    // the entry count.
                    continue;
                }
                else
                {
                    #region 设置培养需求的Item
                    goItem = UiLogic.AddPanelWithPathAndLoacalData(strPanelPath: "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                        transParent: m_uiCultivateNeedItem.transform);
                    if (goItem == null)
                    {
                        // A failed load is skipped, which leaves the list short; the next refresh
                        // then sees a count mismatch and rebuilds everything.
                        continue;
                    }

                    aItemPanel = goItem.GetComponent<UiCommonSmallItemPanel>();

                    if (aItemPanel == null)
                    {
                        UiLogic.RemovePanel(goItem);
                        continue;
                    }

                    aItemPanel.UiLogic = UiLogic;
                    aItemPanel.Init();
                    aItemPanel.SetData(itemInfo: new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrPetCultivateNeedItem[i].nId,
                            arrPetCultivateNeedItem[i].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrPetCultivateNeedItem[i].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon));
                    aItemPanel.AddClickEvent(m_aUiLogic.MoudlePlay, m_aUiLogic);
                    m_arrPetCultivateNeedItem.Add(aItemPanel);
                    #endregion
                }
            }
            // Lays out the children again after panels were added or destroyed.
            m_uiCultivateNeedItem.Reposition();
        }

        /// <summary>
        /// Matches the EventCoinNumChanged signature; the coin type and both values are ignored,
        /// and the label is recomputed from the current holdings.
        /// </summary>
        private void RefreshNeedMoney(E_CoinType coinType, int lastValue, int newValue)
        {
            RefreshNeedMoney();
        }

        /// <summary>
        /// Shows the per-roll coin cost, prefixed with the NGUI red colour tag when the player
        /// holds less than that. For a cost of 500 with 300 held the label is "[ff0000]500", and
        /// with 600 held it is "500". It does nothing until aNeedMoneyItem has been set.
        /// </summary>
        private void RefreshNeedMoney()
        {
            if (aNeedMoneyItem != null && m_uiCultivateNeedMoneyNum != null)
            {
                int haveCoin = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aNeedMoneyItem.nItemDataID);
                m_uiCultivateNeedMoneyNum.text = (haveCoin >= aNeedMoneyItem.nNumber ? string.Empty : "[ff0000]") +
                    aNeedMoneyItem.nNumber.ToString();
            }
        }

        /// <summary>
        /// Works out how many one-key rolls the player can afford, using integer division. The coin
        /// side is read from aNeedMoneyItem rather than from the aMoney argument, so both callers
        /// set it just before calling. For example, 7 items held at 2 per roll gives 3, and 1000
        /// coins at 400 per roll gives 2, so m_CultivateCount is 2. The coin label then shows
        /// "[ff0000]1200", because 1000 is less than 400×3.
        /// </summary>
        private void RefreshOnKeyMoneyAndCount(UiMessageBoxWithItemLogic.ItemDisplayInfo aMoney, UiMessageBoxWithItemLogic.ItemDisplayInfo aItem)
        {
            int haveCoin = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aNeedMoneyItem.nItemDataID);
            int haveItemNum = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItem.aItem.iId);

            var nItemTimes = haveItemNum / aItem.nNeed;
            var nCoinTimes = haveCoin / aNeedMoneyItem.nNumber;

            // Holds the smaller of the item-limited and coin-limited roll counts.
            m_CultivateCount = nItemTimes > nCoinTimes ? nCoinTimes : nItemTimes;

            // The count label is formatted from the item-limited count, and the coin label below
            // multiplies the per-roll cost by that same count.
            string strCultivateCount = string.Format(CTools.GetTextByStrID(90162675), nItemTimes.ToString());

            if (m_uiCultivateCount != null)
            {
                m_uiCultivateCount.text = strCultivateCount;
            }
            if (m_uiCultivateCoinCount != null)
            {
                m_uiCultivateCoinCount.text = (haveCoin >= aNeedMoneyItem.nNumber * nItemTimes ? string.Empty : "[ff0000]") +
                       (aNeedMoneyItem.nNumber * nItemTimes).ToString();
            }
        }

        /// <summary>
        /// Updates the existing need-item panels in place. It returns false, so that the caller
        /// rebuilds, when no panels exist yet or when the panel count is not one less than the
        /// entry count. Non-coin entries are matched to panels by their order through index, so the
        /// list must keep the same order between calls.
        /// </summary>
        private bool RefreshNeedItem(List<PetParamModel> arrNeedItem)
        {
            if (m_arrPetCultivateNeedItem == null || m_arrPetCultivateNeedItem.Count != arrNeedItem.Count - 1)
            {
                return false;
            }

            UiCommonSmallItemPanel aItemPanel = null;
            ItemBaseData itemData = null;
            var index = 0;
            for (int i = 0; i < arrNeedItem.Count; i++)
            {
                if (AData<ItemBaseData>.Dict.TryGetValue(arrNeedItem[i].nId, out itemData) && itemData != null &&
                    itemData.type == (int)E_ItemPropType.Coin)
                {
                    #region 设置金钱
                    SetIcon(m_uiCultivateNeedMoneyIcon, itemData.icon);
                    if (aNeedMoneyItem == null)
                    {
                        aNeedMoneyItem = new ItemNeed(arrNeedItem[i].nId, arrNeedItem[i].nValue);
                    }
                    else
                    {
                        aNeedMoneyItem.nItemDataID = arrNeedItem[i].nId;
                        aNeedMoneyItem.nNumber = arrNeedItem[i].nValue;
                    }
                    RefreshNeedMoney();
                    #endregion

                    #region 初始化一键培养消耗的金钱和次数
                    UiMessageBoxWithItemLogic.ItemDisplayInfo aMoney = new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrNeedItem[0].nId,
                            arrNeedItem[0].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrNeedItem[0].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon);

                    UiMessageBoxWithItemLogic.ItemDisplayInfo aItem = new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrNeedItem[1].nId,
                            arrNeedItem[1].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrNeedItem[1].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon);

                    RefreshOnKeyMoneyAndCount(aItem, aMoney);
                    #endregion

                    continue;
                }
                else
                {
                    // When the list has no coin entry but passes the count check, there is one
                    // more non-coin entry than there are panels, and this guard skips that last
                    // entry.
                    if (index >= m_arrPetCultivateNeedItem.Count)
                    {
                        continue;
                    }
                    aItemPanel = m_arrPetCultivateNeedItem[index++];
                    if (aItemPanel == null)
                    {
                        continue;
                    }

                    aItemPanel.UiLogic = UiLogic;
                    // Reused panels are initialised again before SetData, just as newly loaded
                    // ones are.
                    aItemPanel.Init();
                    aItemPanel.SetData(itemInfo: new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            arrNeedItem[i].nId,
                            arrNeedItem[i].nValue,
                            m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrNeedItem[i].nId),
                           UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon));
                    aItemPanel.AddClickEvent(m_aUiLogic.MoudlePlay, m_aUiLogic);
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the pet model itself whether it can break through, which is a separate check from
        /// the PetPropertyManage one used in SetUpPet. If it can, the panel shows the next level's
        /// properties in breakthrough mode, the need items and the not-maxed switch. If not, it
        /// shows the max-level switch and clears the result table.
        /// </summary>
        private void InitBreakThrough()
        {
            bool bBreakThrough = m_aUiLogic.aSelectPetModel.IsCanBreakThrough();

            if (m_uiCultivateOrBreakThroughDepict != null)
            {
                m_uiCultivateOrBreakThroughDepict.text = bBreakThrough ? CTools.GetTextByStrID(90098054) : string.Empty;
            }

            CommonDesigner.SetObjectVisable(m_uiLaterFightSwitch, bBreakThrough);
            CommonDesigner.SetObjectVisable(m_uiUnMaxLevelBreakThroughSwitch, bBreakThrough);
            CommonDesigner.SetObjectVisable(m_uiMaxLevelBreakThroughSwitch, !bBreakThrough);

            if (!bBreakThrough)
            {
                ToolsForUI.ClearPanelList(ref m_arrPetPropertyLater, UiLogic);
            }
            else
            {
                InitProperty(traPoint: m_uiPetLaterTable, aProperty: m_aUiLogic.aSelectPetModel.GetBreakThroughProperty(),
                    arrPanel: ref m_arrPetPropertyLater, bIsBreakThroughUp: bBreakThrough);
                RefreshBreakThroughNeedItem();
                if (m_uiPetFightUpIcon != null)
                {
                    // Clears the arrow sprite so no up or down direction from an earlier cultivate
                    // roll is left showing.
                    m_uiPetFightUpIcon.spriteName = null;
                }
            }
        }

        /// <summary>
        /// Only entry 0 of the breakthrough need list is used. Its amount is the requirement for
        /// both the breakthrough item panel and the all-purpose fragment panel, and the combined
        /// held count is compared against it. Nothing here runs when m_uiBreakThroughItemPanel is
        /// null, including the count labels.
        /// </summary>
        private void RefreshBreakThroughNeedItem()
        {
            #region 设置突破需要的万能碎片
            if (m_uiBreakThroughItemPanel != null)
            {
                List<PetParamModel> arrPetBreakThroughNeedItem = m_aUiLogic.aSelectPetModel.GetPetBreakThroughNeedItem();
                if (arrPetBreakThroughNeedItem == null || arrPetBreakThroughNeedItem.Count == 0)
                {
                    // An empty or missing config logs an error and hides the item switch, leaving
                    // the labels as they were.
                    BLog.E("宠物突破需要物品配置错误");
                    CommonDesigner.SetObjectVisable(m_uiBreakThroughUseItemSwitch, false);
                    return;
                }
                else
                {
                    // The switch is shown only when the configured item id is non-zero, but the
                    // panel is still filled in either way.
                    CommonDesigner.SetObjectVisable(m_uiBreakThroughUseItemSwitch, arrPetBreakThroughNeedItem[0].nId != 0);
                    m_uiBreakThroughItemPanel.UiLogic = UiLogic;
                    int nHaveCount = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrPetBreakThroughNeedItem[0].nId);
                    m_uiBreakThroughItemPanel.SetData(itemInfo: new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                        arrPetBreakThroughNeedItem[0].nId, arrPetBreakThroughNeedItem[0].nValue,
                        nHaveCount, UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon));
                    m_uiBreakThroughItemPanel.AddClickEvent(m_aUiLogic.MoudlePlay, m_aUiLogic);

                    #region 宠物碎片显示
                    // The fragment id depends on the pet's quality. An id of 0 hides the fragment
                    // panel and adds nothing to the held total.
                    int nBreakThroughPetFragmentID = PetConfigData.Get().GetOmnipotentPetDebrisByQuality(m_aUiLogic.aSelectPetModel.PetTempLate.nPetQuality);
                    int nBreakThroughPetFragmentNeedCount = 0;
                    if (m_uiBreakThroughUseItemNumPanel != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiBreakThroughUseItemNumPanel.gameObject, nBreakThroughPetFragmentID != 0);
                    }
                    if (nBreakThroughPetFragmentID != 0)
                    {
                        // Despite its name, this is the number of fragments held, and it is added
                        // to the held breakthrough items.
                        nBreakThroughPetFragmentNeedCount = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nBreakThroughPetFragmentID);
                        if (m_uiBreakThroughUseItemNumPanel != null)
                        {
                            m_uiBreakThroughUseItemNumPanel.UiLogic = UiLogic;
                            m_uiBreakThroughUseItemNumPanel.SetData(itemInfo: new UiMessageBoxWithItemLogic.ItemDisplayInfo(
                            nBreakThroughPetFragmentID, arrPetBreakThroughNeedItem[0].nValue,
                            nBreakThroughPetFragmentNeedCount, UiMessageBoxWithItemLogic.EItemShowType.EItem_CurrencySmallIcon));
                            m_uiBreakThroughUseItemNumPanel.AddClickEvent(m_aUiLogic.MoudlePlay, m_aUiLogic);
                        }
                    }
                    #endregion

                    // This flag is true when fragments are short: the required
                    // count exceeds breakthrough items plus all-purpose fragments. While it is
                    // true the held count is shown in red; e.g. need 10, have 3 + 4, gives
                    // "[ff0000]7[-]/10".
                    bool bFragmentShort = arrPetBreakThroughNeedItem[0].nValue > (nBreakThroughPetFragmentNeedCount + nHaveCount);
                    if (m_uiBreakThroughUseItemNum != null)
                    {
                        m_uiBreakThroughUseItemNum.text = bFragmentShort ?
                            "[ff0000]" + (nBreakThroughPetFragmentNeedCount + nHaveCount) + @"[-]/" + arrPetBreakThroughNeedItem[0].nValue :
                            (nBreakThroughPetFragmentNeedCount + nHaveCount) + @"/" + arrPetBreakThroughNeedItem[0].nValue;
                    }
                    #region 可突破的次数
                    if (m_uiBreakThroughMaxCount != null)
                    {
                        // Shown as current breakthroughs over the maximum, for example "2/5".
                        m_uiBreakThroughMaxCount.text = m_aUiLogic.aSelectPetModel.PetBreakThrough + @"/" + m_aUiLogic.aSelectPetModel.nPetBreakThroughMaxNum;
                    }
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Keeps the breakthrough and cultivate roots opposite, so only one of the two views is
        /// visible.
        /// </summary>
        private void SetCanBreakThrough(bool bBrealThrouh)
        {
            CommonDesigner.SetObjectVisable(m_uiBreakThroughSwitch, bBrealThrouh);
            CommonDesigner.SetObjectVisable(m_uiCultivateSwitch, !bBrealThrouh);
        }

        /// <summary>
        /// UnCultiate draws the current table, and draws the result table from the pet's stored
        /// cultivate result if it has one. CultiateEnd switches to the breakthrough view only if
        /// the pet can now break through. Cultiateing shows a fresh roll compared with the values
        /// before it. If fight did not drop, it schedules the effect and the switch to CultiateEnd.
        /// </summary>
        private void InitCultivate(ECultivateType eType, CComparePetProperty aProperty = null)
        {
            switch (eType)
            {
                case ECultivateType.UnCultiate:
                    {
                        InitProperty(traPoint: m_uiPetAgeTable, aProperty: m_aUiLogic.aSelectPetModel.PetPropertyManage,
                            arrPanel: ref m_arrPetPropertyBefore, aBreakProperty: GetPetBreakProperty());
                        if (m_uiPetAgeFight != null)
                        {
                            m_uiPetAgeFight.text = m_aUiLogic.aSelectPetModel.PetFight.ToString();
                        }
                        if (m_aUiLogic.aSelectPetModel.bHasCultivateDetailsProperty && m_aUiLogic.aSelectPetModel.aPetCultivateDetailsProperty != null)
                        {
                            #region 已经培养过
                            InitProperty(traPoint: m_uiPetLaterTable, aProperty: m_aUiLogic.aSelectPetModel.aPetCultivateDetailsProperty.aCultivateDetailsProperty,
                                arrPanel: ref m_arrPetPropertyLater, aComparisonProperty: m_aUiLogic.aSelectPetModel.PetPropertyManage, aBreakProperty: GetPetBreakProperty());
                            // A stored result is always drawn as not up: red fight text, down
                            // arrow and the unsave switch.
                            SetUpFight(false, m_aUiLogic.aSelectPetModel.aPetCultivateDetailsProperty.nFight);
                            CommonDesigner.SetObjectVisable(m_uiAlreadyCultivateSwitch, true);
                            CommonDesigner.SetObjectVisable(m_uiNotCultivateSwitch, false);

                            CommonDesigner.SetObjectVisable(m_uiLaterFightSwitch, true);
                            #endregion
                        }
                        else
                        {
                            #region 未培养过
                            ToolsForUI.ClearPanelList(ref m_arrPetPropertyLater, UiLogic);
                            CommonDesigner.SetObjectVisable(m_uiNotCultivateSwitch, true);
                            CommonDesigner.SetObjectVisable(m_uiAlreadyCultivateSwitch, false);
                            CommonDesigner.SetObjectVisable(m_uiLaterFightSwitch, false);
                            #endregion
                        }
                    }
                    break;
                case ECultivateType.CultiateEnd:
                    {
                        if (m_aUiLogic.aSelectPetModel.PetPropertyManage.IsCanBreakThrough())
                        {
                            SetUpPet();
                        }
                    }
                    break;
                case ECultivateType.Cultiateing:
                    {
                        CommonDesigner.SetObjectVisable(m_uiAlreadyCultivateSwitch, true);
                        CommonDesigner.SetObjectVisable(m_uiNotCultivateSwitch, false);
                        CommonDesigner.SetObjectVisable(m_uiLaterFightSwitch, true);
                        #region 设置属性
                        bool bFightUp = false;
                        if (aProperty != null)
                        {
                            InitProperty(traPoint: m_uiPetLaterTable, aProperty: aProperty.aLaterProperty, arrPanel: ref m_arrPetPropertyLater,
                                aComparisonProperty: aProperty.aAgoProperty, aBreakProperty: GetPetBreakProperty());
                            // Equal fight counts as up; for example 1200 before and 1200 after
                            // shows green with the save switch.
                            bFightUp = aProperty.nAgoFight <= aProperty.nLaterFight;
                        }

                        SetUpFight(bFightUp, nFight: aProperty.nLaterFight);
                        #region 延时后下一种状态显示
                        // Pending callbacks are cancelled before a new one is scheduled, so quick
                        // repeated rolls do not stack follow-ups.
                        TimeCallBack.StopAllSelf(objCultivateing);
                        if (bFightUp)
                        {
                            // Scheduled only when fight did not drop. After a drop the state stays
                            // Cultiateing until the next click handler forces CultiateEnd.
                            TimeCallBack.BeginForNormalCallBack(objCultivateing, 0.01f, (parObj) =>
                            {
                                #region 特效
                                if (m_uiEffectPoint != null)
                                {
                                    if (!bInitEffect)
                                    {
                                        UiLogic.LoadUiEffect(91100987, m_uiEffectPoint.gameObject, 1);
                                        bInitEffect = true;
                                    }
                                    else
                                    {
                                        // On later rolls the already-loaded effect object is
                                        // hidden and then shown again, instead of being loaded a
                                        // second time.
                                        CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, false);
                                    }
                                    CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, true);
                                }
                                #endregion

                                // This nested call runs after the outer call has stored
                                // Cultiateing, so it leaves the state at CultiateEnd.
                                InitCultivate(ECultivateType.CultiateEnd);
                                return;
                            });
                        }
                        #endregion
                        #endregion
                    }
                    break;
            }
            // Stored after the branch has done its work. When a follow-up has been scheduled, that
            // follow-up later overwrites this with CultiateEnd.
            eCultivateType = eType;
        }

        /// <summary>
        /// Colours the result fight green when it went up and red when it did not, and picks icon
        /// 91202307 or 91202308. The arrow's rotation is reset when fight went up and turned 180°
        /// about z when it did not. The save switch is shown when fight went up and the unsave
        /// switch otherwise.
        /// </summary>
        private void SetUpFight(bool bUpFight, int nFight)
        {
            if (m_uiPetLaterFight != null)
            {
                m_uiPetLaterFight.text = (bUpFight ? "[00ff00]" : "[ff0000]") + nFight;
            }
            base.SetIcon(m_uiPetFightUpIcon, bUpFight ? 91202307 : 91202308);

            if (m_uiPetFightUpIcon != null)
            {
                m_uiPetFightUpIcon.transform.eulerAngles = bUpFight ? Vector3.zero : new Vector3(0, 0, -180);
            }
            CommonDesigner.SetObjectVisable(m_uiSaveSwitch, bUpFight);
            CommonDesigner.SetObjectVisable(m_uiUnSaveSwitch, !bUpFight);
        }

        /// <summary>
        /// Fills a property table. When the panel count equals the property count the panels are
        /// updated in place; otherwise they are destroyed and loaded again. Each property is drawn
        /// in one of three ways: as a breakthrough gain, as current and maximum potency, or as a
        /// before-and-after comparison. nAddRate is the maximum potency minus the breakthrough gain
        /// for that property id; for a maximum of 300 and a gain of 50 it is 250, and it is 0 when
        /// there is no gain entry.
        /// </summary>
        private void InitProperty(UITable traPoint, CPetPropertyManage aProperty, ref List<UiPetPropertyPanel> arrPanel, CPetPropertyManage aComparisonProperty = null, bool bIsBreakThroughUp = false,
           PetFusionExpModel aBreakProperty = null)
        {
            // The list is allocated before the early return, so callers get a non-null list back
            // even when nothing is drawn.
            if (arrPanel == null)
            {
                arrPanel = new List<UiPetPropertyPanel>();
            }

            if (traPoint == null || aProperty == null || aProperty.PetProperty == null)
            {
                return;
            }

            UiPetPropertyPanel aPanel = null;

            List<CPetPropertyModel> arrProperty = aProperty.PetProperty;

            int nAddRate = 0;
            PetParamModel aAddAttrModel = null;
            #region 属性添加
            // The in-place path ends without Reposition, because the number of children has not
            // changed.
            if (arrPanel.Count == arrProperty.Count)
            {
                for (int i = 0; i < arrProperty.Count; i++)
                {
                    aPanel = arrPanel[i];
                    if (aPanel == null)
                    {
                        continue;
                    }
                    aPanel.UiLogic = UiLogic;
                    if (bIsBreakThroughUp)
                    {
                        aPanel.SetUpPetBreakThroughUpProperty(aProperty: aProperty.PetProperty[i]);
                    }
                    else
                    {
                        nAddRate = 0;
                        if (aBreakProperty != null)
                        {
                            aAddAttrModel = aBreakProperty.GetPetParamModel(arrProperty[i].nPropertyId);
                            if (aAddAttrModel != null)
                            {
                                nAddRate = arrProperty[i].PropertyMaxPotency - aAddAttrModel.nValue;
                            }
                        }
                        if (aComparisonProperty == null)
                        {
                            aPanel.SetUpProperty(arrProperty[i].TempLate, arrProperty[i].PropertyNowPotency,
                                   arrProperty[i].PropertyMaxPotency, nEndValue: 0, nBasicsValue: nAddRate);
                        }
                        else
                        {
                            // The comparison source is indexed by the same i, so both property
                            // lists must have the same order and at least this many entries.
                            aPanel.SetUpProperty(aComparisonProperty.PetProperty[i],
                                arrProperty[i], true, false, nAddRate);
                        }
                    }
                }
                return;
            }
            #endregion

            // A failed load leaves the list shorter than the property list, so the next call comes
            // here and rebuilds.
            if (arrPanel.Count != 0)
            {
                ToolsForUI.ClearPanelList(ref arrPanel, UiLogic);
                arrPanel = new List<UiPetPropertyPanel>();
            }

            GameObject goPanel = null;
            for (int i = 0; i < arrProperty.Count; i++)
            {
                goPanel = UiLogic.AddPanelWithPathAndLoacalData(
                    strPanelPath: "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model.prefab",
                    transParent: traPoint.transform);
                if (goPanel == null)
                {
                    continue;
                }
                aPanel = goPanel.GetComponent<UiPetPropertyPanel>();
                if (aPanel == null)
                {
                    UiLogic.RemovePanel(goPanel);
                }
                else
                {
                    aPanel.UiLogic = UiLogic;
                    #region 添加属性
                    if (bIsBreakThroughUp)
                    {
                        aPanel.SetUpPetBreakThroughUpProperty(aProperty: aProperty.PetProperty[i]);
                    }
                    else
                    {
                        nAddRate = 0;
                        if (aBreakProperty != null)
                        {
                            aAddAttrModel = aBreakProperty.GetPetParamModel(arrProperty[i].nPropertyId);
                            if (aAddAttrModel != null)
                            {
                                nAddRate = arrProperty[i].PropertyMaxPotency - aAddAttrModel.nValue;
                            }
                        }
                        if (aComparisonProperty == null)
                        {
                            aPanel.SetUpProperty(arrProperty[i].TempLate, arrProperty[i].PropertyNowPotency,
                                   arrProperty[i].PropertyMaxPotency, nEndValue: 0, nBasicsValue: nAddRate);
                        }
                        else
                        {
                            aPanel.SetUpProperty(aComparisonProperty.PetProperty[i],
                                arrProperty[i], true, false, nAddRate);
                        }
                    }
                    #endregion
                    arrPanel.Add(aPanel);
                }
            }
            traPoint.Reposition();
        }

        /// <summary>
        /// Draws a before-and-after comparison of aProperty against aLaterProperty, matching them
        /// by index. It always starts a fresh list and does not destroy panels from an earlier
        /// call. aLaterProperty must be non-null and have at least as many entries as aProperty.
        /// </summary>
        private void InitProperty(UITable traPoint, CPetPropertyManage aProperty, CPetPropertyManage aLaterProperty, out List<UiPetPropertyPanel> arrPanel)
        {
            arrPanel = new List<UiPetPropertyPanel>();
            if (traPoint == null || aProperty == null || aProperty.PetProperty == null)
            {
                return;
            }

            GameObject goPanel = null;
            UiPetPropertyPanel aPanel = null;

            List<CPetPropertyModel> arrProperty = aProperty.PetProperty;
            for (int i = 0; i < arrProperty.Count; i++)
            {
                goPanel = UiLogic.AddPanelWithPathAndLoacalData(
                    strPanelPath: "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model.prefab",
                    transParent: traPoint.transform);
                if (goPanel == null)
                {
                    continue;
                }
                aPanel = goPanel.GetComponent<UiPetPropertyPanel>();
                if (aPanel == null)
                {
                    UiLogic.RemovePanel(goPanel);
                }
                else
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.SetUpProperty(aProperty.PetProperty[i], aLaterProperty.PetProperty[i], false, false, 0);
                    arrPanel.Add(aPanel);
                }
            }
            traPoint.Reposition();
        }

        /// <summary>
        /// Builds, once per cache lifetime, the per-id gain from the current breakthrough level
        /// (PetBreakThrough − 1) to the next one. For example, a current nValue of 30 and a next
        /// value of 50 give 20. An id missing from the current level keeps its full next value. It
        /// returns null only when there is no logic or no selected pet.
        /// </summary>
        private PetFusionExpModel GetPetBreakProperty()
        {
            if (aPetBreakThroughProperty == null)
            {
                if (m_aUiLogic == null || m_aUiLogic.aSelectPetModel == null)
                {
                    return null;
                }

                PetFusionExpModel aCurrentBreakProperty = m_aUiLogic.aSelectPetModel.PetTempLate.arrPetBreakThroughProperty.GetFusionExps(m_aUiLogic.aSelectPetModel.PetBreakThrough - 1);
                PetFusionExpModel aNextBreakProperty = m_aUiLogic.aSelectPetModel.PetTempLate.arrPetBreakThroughProperty.GetFusionExps(m_aUiLogic.aSelectPetModel.PetBreakThrough);
                // The model is created even when the next level has no data. That cached result
                // keeps a null arrExpModel and is returned unchanged until the cache is cleared.
                aPetBreakThroughProperty = new PetFusionExpModel();
                if (aNextBreakProperty != null && aNextBreakProperty.arrExpModel != null)
                {
                    aPetBreakThroughProperty.arrExpModel = new List<PetParamModel>();
                    PetParamModel aModel = null;
                    PetParamModel aComparionModel = null;
                    // When the current level lookup yields nothing, for example for a pet that has
                    // not broken through yet, every gain is the next level's full value.
                    bool bCompare = aCurrentBreakProperty != null && aCurrentBreakProperty.arrExpModel != null;

                    for (int i = 0; i < aNextBreakProperty.arrExpModel.Count; i++)
                    {
                        aModel = new PetParamModel();
                        aModel.nId = aNextBreakProperty.arrExpModel[i].nId;
                        if (bCompare)
                        {
                            aComparionModel = aCurrentBreakProperty.GetPetParamModel(aModel.nId);
                            if (aComparionModel != null)
                            {
                                aModel.fValue = aNextBreakProperty.arrExpModel[i].fValue - aComparionModel.fValue;
                                aModel.nValue = aNextBreakProperty.arrExpModel[i].nValue - aComparionModel.nValue;
                            }
                            else
                            {
                                aModel.fValue = aNextBreakProperty.arrExpModel[i].fValue;
                                aModel.nValue = aNextBreakProperty.arrExpModel[i].nValue;
                            }
                        }
                        else
                        {
                            aModel.fValue = aNextBreakProperty.arrExpModel[i].fValue;
                            aModel.nValue = aNextBreakProperty.arrExpModel[i].nValue;
                        }

                        aPetBreakThroughProperty.arrExpModel.Add(aModel);
                    }
                }
            }
            return aPetBreakThroughProperty;
        }

        /// <summary>
        /// Cancels pending callbacks before destroying the panel lists, because a pending callback
        /// calls back into InitCultivate. It then removes all four event handlers added in Init.
        /// bInitEffect is reset so that the next show loads the effect again.
        /// </summary>
        public override void Release()
        {
            bInitEffect = false;
            if (m_uiPetDetails != null)
            {
                m_uiPetDetails.Release();
            }
            TimeCallBack.StopAllSelf(objCultivateing);
            ToolsForUI.ClearPanelList(ref m_arrPetPropertyBefore, UiLogic);
            ToolsForUI.ClearPanelList(ref m_arrPetPropertyLater, UiLogic);
            ToolsForUI.ClearPanelList(ref m_arrPetCultivateNeedItem, UiLogic);

            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetComplete;
                m_aUiLogic.MoudlePlay.PetLogic.EventComparePetProperty -= UpdateComparePetProperty;
                m_aUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateBagUpdate;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshNeedMoney;
            }
            m_arrLights = null;
            base.Release();
        }

        #endregion

        #region 事件
        /// <summary>
        /// Bag updates of type ItemInChange or ItemOutChange are ignored. Any other type refreshes
        /// the breakthrough need items or the cultivate need items, depending on which view
        /// applies.
        /// </summary>
        private void UpdateBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (eType == E_BagUpdateType.ItemInChange || eType == E_BagUpdateType.ItemOutChange)
            {
                return;
            }

            if (m_aUiLogic.aSelectPetModel.PetPropertyManage.IsCanBreakThrough())
            {
                RefreshBreakThroughNeedItem();
            }
            else
            {
                InitCultivateNeedItem();
            }
        }

        /// <summary>
        /// Opens the help explanation for E_22.
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_22);
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.Close();
            }
        }

        /// <summary>
        /// The logic moves the selection and returns true only when it changed; the whole panel is
        /// then rebuilt for the new pet.
        /// </summary>
        private void OnClickRight(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.OnClickRight())
            {
                UpdatePetParam();
            }
        }

        private void OnClickLeft(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.OnClickLeft())
            {
                UpdatePetParam();
            }
        }

        /// <summary>
        /// After an earlier roll, the current table and fight are redrawn first so they show the
        /// pet's current values. If a roll is still in Cultiateing, its pending follow-up is
        /// cancelled and it is ended right away. After that the logic is asked for a one-key
        /// cultivate.
        /// </summary>
        private void OnClickOnKeyCultiveta(GameObject go)
        {
            if (m_uiEffectPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, false);
            }

            if (eCultivateType != ECultivateType.UnCultiate)
            {
                InitProperty(traPoint: m_uiPetAgeTable, aProperty: m_aUiLogic.aSelectPetModel.PetPropertyManage,
                            arrPanel: ref m_arrPetPropertyBefore, aBreakProperty: GetPetBreakProperty());
                if (m_uiPetAgeFight != null)
                {
                    m_uiPetAgeFight.text = m_aUiLogic.aSelectPetModel.PetFight.ToString();
                }
            }
            if (eCultivateType == ECultivateType.Cultiateing)
            {
                TimeCallBack.StopAllSelf(objCultivateing);
                InitCultivate(ECultivateType.CultiateEnd);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickPetCultivate(true);
            }
        }

        /// <summary>
        /// Same steps as the one-key handler, except that a single cultivate is requested from the
        /// logic.
        /// </summary>
        private void OnClickPetCultivate(GameObject go)
        {
            if (m_uiEffectPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, false);
            }

            if (eCultivateType != ECultivateType.UnCultiate)
            {
                InitProperty(traPoint: m_uiPetAgeTable, aProperty: m_aUiLogic.aSelectPetModel.PetPropertyManage,
                    arrPanel: ref m_arrPetPropertyBefore, aBreakProperty: GetPetBreakProperty());
                if (m_uiPetAgeFight != null)
                {
                    m_uiPetAgeFight.text = m_aUiLogic.aSelectPetModel.PetFight.ToString();
                }
            }
            if (eCultivateType == ECultivateType.Cultiateing)
            {
                TimeCallBack.StopAllSelf(objCultivateing);
                InitCultivate(ECultivateType.CultiateEnd);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickPetCultivate(false);
            }
        }

        /// <summary>
        /// The breakthrough request goes to the logic layer; the view is redrawn when the resulting
        /// Breaks update reaches UpdatePetComplete.
        /// </summary>
        private void OnClickPetBreakThrough(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickPetBreakThrough();
            }
        }
        #endregion
    }
}
