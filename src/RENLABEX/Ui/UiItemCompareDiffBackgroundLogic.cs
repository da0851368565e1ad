/*
 * Holds the state behind an item comparison tooltip window: it fills a list with the equipped
 * items that match the shown item, then the item itself, and records display flags before queuing
 * the window prefab and opening. The black-market buy, sell and resell entry points, the guild
 * store entry point and the guild exchange entry point each close a visible window, set their own
 * context fields, queue extra panels and then hand off to OpenWithItemInfo or OpenWithItemData.
 * The view reads everything back through the public getters. Close empties both lists and most
 * context so the next opening starts clean. Tooltip lookup and positioning go through delegates
 * and do nothing until a handler is assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 提示界面（和之前的逻辑差不多，只是以前的是绑定在mono上的，现在是逻辑）
    /// </summary>
    public class UiItemCompareDiffBackgroundLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 这个界面预设地址
        /// </summary>
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ui_CompareWindow.prefab";

        /// <summary>
        /// 框架核心玩法类
        /// </summary>
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Read-only views of the flags and context set by the open methods. The view reads them
        /// after Open, so each getter reflects the most recent opening.
        /// </summary>
        public bool bUserMore { get { return m_bUseMore; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public bool HiddenButton { get { return m_bHiddenButton; } }
        public bool bSellItem { get { return m_bSell; } }
        public bool HiddenAllButtonAndJewelProp { get { return m_bHiddenAllButtonAndJewelProp; } }
        /// <summary>
        /// Non-null only after the resell overload of OpenWithBlackMarketSell; it tells a resell
        /// apart from a fresh sell, since both set BlackMarketSellInfo.
        /// </summary>
        public UiBlackMarketLogic.CBlackMarketItemInfo BlackMarketResellInfo { get { return m_aBlackMarketResellInfo; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UiItemCompareDiffBackgroundLogic(CMoudlePlay moudlePlay)
        {
            // Only the equipment branch of OpenWithItemInfo checks this for null; the mount and
            // eight-diagram branches dereference it directly.
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // Calling Open directly on a visible window runs Close, which empties both compare
            // lists and clears the black-market and guild context.
            if (IsShowing)
                Close();

            // The main window prefab is queued here, after any extra panels the black-market and
            // guild entry points queued before calling in.
            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);

            base.Open();
        }

        bool m_bHiddenButton = false;
        bool m_bSell = false;
        bool m_bHiddenAllButtonAndJewelProp = false;
        /// <summary>
        /// Defaults match what Close restores for these three flags; m_bHiddenButton is left as set
        /// by the last opening.
        /// </summary>
        bool m_bUseMore = true;
        /// <summary>
        /// 比较部分
        /// </summary>
        private List<CItemBaseInfo> m_ltCompares = new List<CItemBaseInfo>();
        /// <summary>
        /// Order is the matched equipped items first and the shown item last, so the shown item is
        /// always the final entry after an OpenWithItemInfo call.
        /// </summary>
        public List<CItemBaseInfo> Compares { get { return m_ltCompares; } }
        public List<UiItemTipsLogic> m_ltTips = new List<UiItemTipsLogic>();

        /// <summary>
        /// 打开（要显示的不同外观的物品或者装备）
        /// </summary>
        public void OpenWithItemInfo(CItemBaseInfo itemInfo, bool bCompare = true, bool bHiddenButton = false, bool bOnlyShowOneCompare = false, bool bIsSell = false, bool IsCheckSelf = true, bool _bUserMore = true, bool bHiddenAllButtonAndJewelProp = false)
        {
            // A null item returns without closing, so a visible window stays as it is.
            if (itemInfo != null)
            {
                if (IsShowing)
                    Close();
                if (m_ltCompares != null)
                {
                    //以前是同部位对比其他装备
                    if (itemInfo is CEquipItemInfo && bCompare)
                    {
                        // An item already worn gets no comparison entries; only unworn equipment
                        // is compared with worn gear.
                        if (!((CEquipItemInfo)itemInfo).bIsEquiped
                            && m_iMoudlePlay != null
                            && m_iMoudlePlay.ItemLogic != null)
                        {
                            //左右手
                            CEquipItemInfo[] equipInfosOther = m_iMoudlePlay.ItemLogic.GetEquipedsByEquippInfo((CEquipItemInfo)itemInfo);
                            // More than one entry is possible, one for each hand.
                            if (equipInfosOther != null)
                            {
                                //存在多个时，只显示第一个
                                if (!bOnlyShowOneCompare || equipInfosOther.Length <= 1)
                                    m_ltCompares.AddRange(equipInfosOther);
                                else
                                {
                                    var equipInfo = default(CEquipItemInfo);
                                    for (int i = 0; i < equipInfosOther.Length; i++)
                                        if (equipInfosOther[i] != null)
                                        {
                                            // Keeps the entry with the highest nGSValue; for
                                            // example, values 300 and 450 pick 450. Because the
                                            // test is strict, a tie keeps the earlier entry.
                                            if (equipInfo == null || equipInfo.nGSValue < equipInfosOther[i].nGSValue)
                                                equipInfo = equipInfosOther[i];
                                        }
                                    // The chosen entry is added only if CompareCareer accepts it,
                                    // so the list may end up with just the shown item.
                                    if (equipInfo != null && m_iMoudlePlay.ItemLogic.CompareCareer(equipInfo))
                                        m_ltCompares.Add(equipInfo);
                                }
                            }
                        }
                    }
                    //马
                    else if (itemInfo is CMountPartItemInfo && bCompare)
                    {
                        CMountPartItemInfo cMountInfoCompare = itemInfo as CMountPartItemInfo;
                        if (cMountInfoCompare != null)
                        {
                            CMountPartItemInfo cMountInfo = m_iMoudlePlay.LogicMount.GetMountInfoEquip(cMountInfoCompare);
                            // The uid test drops the match when the worn piece is the shown item
                            // itself, so it is not compared with itself.
                            if (cMountInfo != null && cMountInfo.strUid != itemInfo.strUid)
                                m_ltCompares.Add(cMountInfo);
                        }
                    }
                    //马的部件
                    else if (itemInfo is CMountSpiritStonePartItemInfo && bCompare)
                    {
                        CMountSpiritStonePartItemInfo cMountSpiritInfoCompare = itemInfo as CMountSpiritStonePartItemInfo;
                        if (cMountSpiritInfoCompare != null)
                        {
                            CMountSpiritStonePartItemInfo cMountSpiritStoneInfo = m_iMoudlePlay.LogicMount.GetMountSpiritStoneInfoEquip(cMountSpiritInfoCompare);
                            // Same rule as the mount branch: an equipped match with the same uid
                            // is skipped.
                            if (cMountSpiritStoneInfo != null && cMountSpiritStoneInfo.strUid != itemInfo.strUid)
                                m_ltCompares.Add(cMountSpiritStoneInfo);
                        }
                    }
                    //八卦部件的比较
                    else if (itemInfo is CEightDiagramEquipInfo && bCompare)
                    {
                        CEightDiagramEquipInfo cEightDInfoCompare = itemInfo as CEightDiagramEquipInfo;
                        if (cEightDInfoCompare != null)
                        {
                            CEightDiagramEquipInfo cEightDInfo = m_iMoudlePlay.LogicEightDiagram.GetIsEquipEightDiagramInfo(cEightDInfoCompare);
                            // Same uid rule for eight-diagram pieces.
                            if (cEightDInfo != null && cEightDInfo.strUid != itemInfo.strUid)
                                m_ltCompares.Add(cEightDInfo);
                        }
                    }

                    // These flags are written only on this path; OpenWithItemData sets only
                    // m_bHiddenButton.
                    m_bHiddenButton = bHiddenButton;
                    m_bSell = bIsSell;
                    m_bHiddenAllButtonAndJewelProp = bHiddenAllButtonAndJewelProp;
                    // For model data types 57 and 60 the more option is forced off, whatever the
                    // caller passed.
                    if (itemInfo.aModelData.type == 57
                        || itemInfo.aModelData.type == 60)
                        _bUserMore = false;
                    m_bUseMore = _bUserMore;
                    this.m_bIsCheckSelf = IsCheckSelf;

                    //自己要比较物品
                    m_ltCompares.Add(itemInfo);
                }

                //打开界面
                Open();
            }
        }
        /// <summary>
        /// 打开（要显示的不同外观的物品或者装备）显示一个只有基础属性的弹窗
        /// </summary>
        /// <param name="itemdata"></param>
        /// <param name="bCompare">暂时没有执行的,是否是和玩家身上的装备在同类型对比</param>
        public void OpenWithItemData(ItemBaseData itemdata, bool bCompare = true, bool bHiddenButton = false, bool bOnlyShowOneCompare = false)
        {
            // The data list is created lazily. Close clears it between openings.
            if (m_ltComparesData == null)
                m_ltComparesData = new List<ItemBaseData>();

            // A null item leaves both the list and any visible window untouched.
            if (itemdata != null)
            {
                if (IsShowing)
                    Close();
                if (m_ltComparesData != null)
                {
                    m_bHiddenButton = bHiddenButton;
                    m_ltComparesData.Add(itemdata);
                }

                //打开界面
                Open();
            }
        }

        /// <summary>
        /// 设置自己是不是要检查
        /// </summary>
        private bool m_bIsCheckSelf = true;
        public bool IsCheckSelf
        {
            get
            {
                return m_bIsCheckSelf;
            }
        }

        /// <summary>
        /// 比较部分的数据（只有基础数据）
        /// </summary>
        private List<ItemBaseData> m_ltComparesData;
        /// <summary>
        /// Null until the first OpenWithItemData call creates the list.
        /// </summary>
        public List<ItemBaseData> ComparesData
        {
            get
            {
                return m_ltComparesData;
            }
        }

        /// <summary>
        /// 更加详细的打开（修改为了黑市买界面和之前的比较界面的结合）
        /// </summary>
        public void OpenWithBlackMarketBuy(UiBlackMarketLogic.CBlackMarketItemInfo aBlackInfo, UiBlackMarketLogic iBlackMarketLogic)
        {
            // Missing arguments return before Close, so a visible window stays open.
            if (aBlackInfo == null || iBlackMarketLogic == null)
                return;
            if (IsShowing)
                Close();
            m_aBlackMarketBuyInfo = aBlackInfo;
            m_iBlackMarketLogic = iBlackMarketLogic;
            // The extra price panel is queued before OpenWithItemInfo, which calls Open. A
            // visible window is closed before the fields above are set, so they reach the view.
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_BuyPrice_molde.prefab", TUiResourceType.EPanel, false);

            // The item is shown with worn-gear comparison, hidden buttons, only the best-scoring
            // worn match, check-self on and the more option off.
            this.OpenWithItemInfo(aBlackInfo.BaseItemInfo, true, true, true, false, true, false);
        }
        /// <summary>
        /// 上架界面的比较界面
        /// </summary>
        public void OpenWithBlackMarketSell(RENLABEX.Game.CItemBaseInfo aBlackInfo, UiBlackMarketLogic iBlackMarketLogic, int nRecommendPrice)
        {
            if (aBlackInfo == null || iBlackMarketLogic == null)
                return;
            if (IsShowing)
                Close();
            m_aBlackMarketSellInfo = aBlackInfo;
            m_iBlackMarketLogic = iBlackMarketLogic;
            // Kept for the price panel; Close does not reset it, so it holds the last value
            // passed.
            m_nRecommendPrice = nRecommendPrice;
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SellPrice_molde.prefab", TUiResourceType.EPanel, false);
            // A sell queues two extra panels, the sell price panel and the other-players panel,
            // before the main window.
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_OtherPlayerSell_model.prefab", TUiResourceType.EPanel, false);

            // Selling shows the bare item: no worn-gear comparison, hidden buttons and the more
            // option off.
            this.OpenWithItemInfo(aBlackInfo, false, true, false, false, true, false);
        }
        /// <summary>
        /// 重新上架
        /// </summary>
        public void OpenWithBlackMarketSell(UiBlackMarketLogic.CBlackMarketItemInfo aBlackInfo, UiBlackMarketLogic iBlackMarketLogic, int nRecommendPrice)
        {
            if (aBlackInfo == null || iBlackMarketLogic == null)
                return;
            if (IsShowing)
                Close();
            m_aBlackMarketResellInfo = aBlackInfo;
            // Both the wrapper and its base item are stored, so the view can use
            // BlackMarketSellInfo for sell and resell alike.
            m_aBlackMarketSellInfo = aBlackInfo.BaseItemInfo;
            m_iBlackMarketLogic = iBlackMarketLogic;
            m_nRecommendPrice = nRecommendPrice;
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SellPrice_molde.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_OtherPlayerSell_model.prefab", TUiResourceType.EPanel, false);

            // Opens with the base item stored above, using the same options as a fresh sell.
            this.OpenWithItemInfo(m_aBlackMarketSellInfo, false, true, false, false, true, false);
        }

        /// <summary>
        /// 黑市买的数据
        /// </summary>
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aBlackMarketBuyInfo = null;
        public UiBlackMarketLogic.CBlackMarketItemInfo BlackMarketBuyInfo { get { return m_aBlackMarketBuyInfo; } }
        /// <summary>
        /// 黑市卖的数据
        /// </summary>
        private CItemBaseInfo m_aBlackMarketSellInfo = null;
        /// <summary>
        /// 重新上架的信息
        /// </summary>
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aBlackMarketResellInfo = null;
        public CItemBaseInfo BlackMarketSellInfo { get { return m_aBlackMarketSellInfo; } }
        /// <summary>
        /// 黑市的逻辑
        /// </summary>
        private UiBlackMarketLogic m_iBlackMarketLogic = null;
        public UiBlackMarketLogic BlackMarketLogic { get { return m_iBlackMarketLogic; } }
        /// <summary>
        /// 默认推荐价格
        /// </summary>
        private int m_nRecommendPrice = 0;
        public int RecommendPrice { get { return m_nRecommendPrice; } }

        /// <summary>
        /// 点击替换，从其他物品里面提取相同类型材料
        /// </summary>
        public delegate void DelegateChooseMaterialCallBack();
        /// <summary>
        /// Close sets this back to null, so a handler has to be assigned again after each opening.
        /// </summary>
        public DelegateChooseMaterialCallBack EventChooseMaterial = null;

        public delegate UiItemTipsLogic DelegateGetItemTips(CItemBaseInfo itemInfo);
        public DelegateGetItemTips EventGetItemTips = null;
        /// <summary>
        /// Returns null when no handler is assigned; EventGetItemTips is not cleared by Close.
        /// </summary>
        public UiItemTipsLogic GetItemTipsLogic(CItemBaseInfo itemInfo)
        {
            if (EventGetItemTips != null)
            {
                return EventGetItemTips(itemInfo);
            }
            return null;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            //清空内存及数据
            m_iBlackMarketLogic = null;
            m_aBlackMarketBuyInfo = null;
            m_aBlackMarketSellInfo = null;
            // Only this delegate is cleared; EventGetItemTips and EventSetItemTipsPos keep their
            // handlers across openings.
            EventChooseMaterial = null;
            m_aBlackMarketResellInfo = null;
            m_bSell = false;
            m_bHiddenAllButtonAndJewelProp = false;
            m_bUseMore = true;
            // m_bHiddenButton, m_bIsCheckSelf and m_nRecommendPrice are not
            // reset here.
            if (m_ltCompares != null)
                m_ltCompares.Clear();
            if (m_ltComparesData != null)
                m_ltComparesData.Clear();

            //工会仓库和工会兑换
            UnionStoreItemInfo = null;
            UnionStoreOperateLogic = null;
            // None is the value the view reads as an ordinary, non-guild opening.
            UnionExchangeType = E_UnionExchangeType.None;

            // Base Close runs last, after all local state is cleared.
            base.Close();
        }

        public delegate void DelegateSetItemTipsPos();
        public DelegateSetItemTipsPos EventSetItemTipsPos = null;
        /// <summary>
        /// Does nothing when no positioning handler is assigned.
        /// </summary>
        public void SetTipsPos()
        {
            if (EventSetItemTipsPos != null)
            {
                EventSetItemTipsPos();
            }
        }

        /// <summary>
        /// 对工会仓库的进度操作
        /// </summary>
        public CUnionStoreItemInfo UnionStoreItemInfo { get; private set; }
        /// <summary>
        /// 工会仓库的操作逻辑
        /// </summary>
        public UiUnionStoreOperateLogic UnionStoreOperateLogic { get; private set; }

        /// <summary>
        /// 打开界面，展示进度物品信息
        /// </summary>
        public void OpenWithUnionStoreItem(CUnionStoreItemInfo aUnionStoreItemInfo, UiUnionStoreOperateLogic _OperateLogic)
        {
            // Only the store item is checked; a null operate logic is stored as is.
            if (aUnionStoreItemInfo == null)
                return;
            if (IsShowing)
                Close();
            UnionStoreItemInfo = aUnionStoreItemInfo;
            UnionStoreOperateLogic = _OperateLogic;
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/UnionTreasuryWindow_Deposit_molde.prefab", TUiResourceType.EPanel, false);

            // If nID is not in the item table, nothing opens, but the fields above stay set, the
            // deposit panel stays queued and any visible window has already been closed.
            if (AData<ItemBaseData>.Dict.ContainsKey(aUnionStoreItemInfo.nID))
            {
                // Opens with base data only and hidden buttons; the compare and single-compare
                // arguments are passed but only m_bHiddenButton is taken from them.
                OpenWithItemData(AData<ItemBaseData>.Dict[aUnionStoreItemInfo.nID], true, true, false);
            }
        }

        /// <summary>
        /// The last three members are aliases: Buy and UnionExchangeWarehouseItem equal Storage,
        /// and UnionExchangeBagItem equals Bag, so comparing against an alias is the same as
        /// comparing against its base value.
        /// </summary>
        public enum E_UnionExchangeType
        {
            None,       //什么都不是（普通出售）
            Storage,    //工会仓库
            Bag,        //玩家背包
            Buy = Storage,
            UnionExchangeWarehouseItem = Storage,
            UnionExchangeBagItem = Bag,
        }

        /// <summary>
        /// 工会兑换的两个状态：正常接收，转移到工会仓库
        /// </summary>
        public E_UnionExchangeType UnionExchangeType{get;private set;}
        /// <summary>
        /// 显示界面
        /// </summary>
        public void OpenWithUnionExchangeType(CItemBaseInfo itemInfo,E_UnionExchangeType exchangeType)
        {
            // A visible window is closed before the exchange type is set, so it reaches the view.
            // The item is shown with worn-gear comparison, hidden buttons, and the "more"
            // option on.
            if (itemInfo != null && IsShowing)
                Close();
            // With a null item the exchange type is still stored, but OpenWithItemInfo then
            // returns without opening, and a visible window stays open.
            UnionExchangeType= exchangeType;
            this.OpenWithItemInfo(itemInfo,true,true,false,false,true,true,false);
        }

        
    }
}
