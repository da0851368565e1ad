/*
 * Runs the union exchange window, which has a paged union storage list, the player's exchangeable
 * bag items and an exchange log. Open subscribes to events, resets filters, sends the rule and
 * goods requests, builds the bag list and builds the dropdown text lists. A storage page reply
 * arrives through UnionExchange.EventPageRefresh: OnStoragePageRefresh wraps the items in cells,
 * then RefreshStorageShowItems applies the local filters and sorting and raises
 * EventStorageRefresh. Exchange results re-pull the page and update the bag. Log replies append to
 * ltItem. Close unsubscribes and resets all of this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using message;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiUnionExchangeLogic:UiFrameViewLogic {
        /// <summary>
        /// Selects which UnionConfigData array GetRules reads and how each value is turned into
        /// text.
        /// </summary>
        public enum E_RuleType
        {
            EquipLevelConfig,
            MemberLevelConfig,
            EquipLevelFilter,
            EquipPosFilter,
        }

        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ExchangeWindow.prefab";
        public const string const_strRecordPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab";
        /// <summary>
        /// 游戏模块
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// 帮派仓库数据
        /// </summary>
        private CUnionExchange m_aUnionExchange;
        /// <summary>
        /// 所有仓库数据
        /// </summary>
        private List<CItemBaseCell> m_ltStorageItemsCelledAll = new List<CItemBaseCell>();
        /// <summary>
        /// 显示的仓库数据
        /// </summary>
        private List<CItemBaseCell> m_ltStorageItemsCelledShow = new List<CItemBaseCell>();
        /// <summary>
        /// 背包数据
        /// </summary>
        private List<CItemBaseCell> m_ltBagItemsCelled;
        /// <summary>
        /// 只显示此职业装备
        /// </summary>
        private bool m_bIsSelfCareer;
        /// <summary>
        /// 只显示当前可兑换装备
        /// </summary>
        private bool m_bIsCanExchange;
        /// <summary>
        /// 刷新冷却时间
        /// </summary>
        private bool bIsBlockRefresh;

        /// <summary>
        /// 装备下拉出售等级阶段id
        /// </summary>
        public int equipLevelIndex;
        /// <summary>
        /// 装备下拉部位筛选id
        /// </summary>
        public int equipPosId;

        /// <summary>
        /// 仓库界面发生变化
        /// </summary>
        public Action EventStorageRefresh;
        /// <summary>
        /// 背包界面发生变化
        /// </summary>
        public Action EventBagRefresh;
        /// <summary>
        /// 记录界面发生变化
        /// </summary>
        public Action EventRecordRefresh;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public CUnionExchange UnionExchange
        {
            get { return m_aUnionExchange; }
        }

        public List<CItemBaseCell> LtStorageItemsCelledShow
        {
            get { return m_ltStorageItemsCelledShow; }
        }

        public List<CItemBaseCell> LtBagItemsCell
        {
            get { return m_ltBagItemsCelled; }
        }

        public bool IsSelfCareer
        {
            get { return m_bIsSelfCareer; }
        }

        public bool IsCanExchange
        {
            get { return m_bIsCanExchange; }
        }

        /// <summary>
        /// Built in Open and set to null in Close, so it is only usable while the window is open.
        /// </summary>
        public List<string> LtStrEquipLvRules
        {
            get;
            private set;
        }
        public List<string> LtStrMemberLvRules
        {
            get;
            private set;
        }
        public List<string> LtStrFilterEquipLvRules
        {
            get;
            private set;
        }
        public List<string> LtStrFilterEquipPosRules
        {
            get;
            private set;
        }


        public UiUnionExchangeLogic(CMoudlePlay aMoudlePlay, CUnionExchange aUnionExchange)
        {
            m_aMoudlePlay = aMoudlePlay;
            m_aUnionExchange = aUnionExchange;
        }

        /// <summary>
        /// Reopening closes first, so events are unsubscribed once before being subscribed again.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            // Subscriptions go in before any request is sent, so the replies to the requests below
            // have handlers when they arrive.
            SetEvents(true);
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strRecordPanelPath, TUiResourceType.EPanel, false);
            //防止从帮派分配界面跳过来的
            equipLevelIndex = 0;
            // Both filters reset to 0, which RefreshStorageShowItems treats as no filtering.
            equipPosId = 0;

            // Sent with false and zero levels, unlike OnClickEquipLevel and OnClickMemberLevel,
            // which send true with chosen levels.
            UnionExchange.SendCModifyRules2213(false, 0, 0);
            SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
            RefreshBagItemsCell();

            LtStrEquipLvRules = GetRules(E_RuleType.EquipLevelConfig);
            LtStrMemberLvRules = GetRules(E_RuleType.MemberLevelConfig);
            LtStrFilterEquipLvRules = GetRules(E_RuleType.EquipLevelFilter);
            // A text entry is inserted at index 0 of both filter lists, so dropdown index 0 lines
            // up with the 0 value that disables the level and position filters.
            LtStrFilterEquipLvRules.Insert(0, CTools.GetTextByStrID(90090405));
            LtStrFilterEquipPosRules = GetRules(E_RuleType.EquipPosFilter);
            LtStrFilterEquipPosRules.Insert(0, CTools.GetTextByStrID(90090405));
            base.Open();
        }

        public override void Close()
        {
            // Unsubscribing also sets the three view events to null, so a view must subscribe
            // again after each Open.
            SetEvents(false);
            m_ltStorageItemsCelledAll.Clear();
            m_ltStorageItemsCelledShow.Clear();
            m_ltBagItemsCelled = null;
            m_bIsSelfCareer = false;
            m_bIsCanExchange = false;
            bIsBlockRefresh = false;

            LtStrEquipLvRules = null;
            LtStrMemberLvRules = null;
            LtStrFilterEquipLvRules = null;
            LtStrFilterEquipPosRules = null;
            // Dropping the log list makes the next RequestItemList ask from offset 0.
            if (null != ltItem)
            {
                ltItem.Clear();
                ltItem = null;
            }
            UnionExchange.ClearStorage();
            // Also closes the confirm dialog, so it cannot outlive this window.
            if (UnionExchange.UnionStoreConfirmLogic.IsShowing)
            {
                UnionExchange.UnionStoreConfirmLogic.Close();
            }
            base.Close();
        }

        /// <summary>
        /// Accepts only items with no expiry time (nExLimitTime of 0) whose model id has a
        /// UnionExchangeItemData row. Null cells or cells with null Meta are rejected.
        /// </summary>
        private class CItemFilterBagExchange : CItemFilter
        {
            public static CItemFilterBagExchange Instance = new CItemFilterBagExchange();
            public override bool Filter(CItemBaseCell aItemBaseCell)
            {
                if (null == aItemBaseCell || null == aItemBaseCell.Meta || aItemBaseCell.Meta.nExLimitTime != 0)
                {
                    return false;
                }
                if (null != UnionExchangeItemData.GetDataByItemId(aItemBaseCell.Meta.nModelId))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Pairs each subscription with its removal. Open passes true and Close passes false.
        /// </summary>
        private void SetEvents(bool IsListen)
        {
            if (IsListen)
            {
                ATPackage.Instance.RegistResponseCallback<SUnionExchangeLog2208>((int)ProtocolId.Server.SUnionExchangeLog2208, HandleUpdateItem);
                UnionExchange.EventPageRefresh += OnStoragePageRefresh;
                UnionExchange.EventExchangeRefresh += OnExchangeRefresh;
            }
            else
            {
                ATPackage.Instance.UnregistResponseCallBack<SUnionExchangeLog2208>((int)ProtocolId.Server.SUnionExchangeLog2208, HandleUpdateItem);
                UnionExchange.EventPageRefresh -= OnStoragePageRefresh;
                UnionExchange.EventExchangeRefresh -= OnExchangeRefresh;
                EventStorageRefresh = null;
                EventBagRefresh = null;
                EventRecordRefresh = null;
            }
        }


        /// <summary>
        /// Turns one config int array into dropdown strings with the same length and order. It
        /// returns null and logs an error when the array is missing.
        /// </summary>
        private List<string> GetRules(E_RuleType nType)
        {
            List<string> ltStrRule = null;
            int[] data = null;
            switch (nType)
            {
                case E_RuleType.EquipLevelConfig:
                    data = UnionConfigData.GetData().exchange_weight_level;
                    break;
                case E_RuleType.MemberLevelConfig:
                    data = UnionConfigData.GetData().exchange_member_level;
                    break;
                case E_RuleType.EquipLevelFilter:
                    data = UnionConfigData.GetData().exchange_weight_level2;
                    break;
                case E_RuleType.EquipPosFilter:
                    data = UnionConfigData.GetData().exchange_weight_level3;
                    break;
                default:
                    break;
            }
            if (null != data)
            {
                ltStrRule = new List<string>(data.Length);
                for (int i = 0; i < data.Length; i++)
                {
                    int nRule = data[i];
                    string strname = "";
                    if (nType == E_RuleType.EquipLevelConfig || nType == E_RuleType.EquipLevelFilter)
                    {
                        // Values of 11 and up map to consecutive text ids from 90012464; for
                        // example, 13 maps to 90012466. Lower values fill text 90095959 with the
                        // value itself.
                        if (nRule >= 11)
                        {
                            strname = CTools.GetTextByStrID(90012464 + (nRule - 11));
                        }
                        else
                        {
                            strname = CTools.GetTextByStrID(90095959, nRule);
                        }
                    }
                    else if (nType == E_RuleType.EquipPosFilter)
                    {
                        // Position values are named through ItemSortData sub-type names under
                        // category 99.
                        strname = ItemSortData.GetSubTypeName(99, nRule);
                    }
                    else
                    {
                        // MemberLevelConfig values are read as union position enums.
                        strname = MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)nRule);
                    }
                    ltStrRule.Add(strname);
                }
            }
            else
            {
                BLog.E("公会配置表配错了exchange_weight_level或者exchange_member_level");
            }
            return ltStrRule;
        }

        /// <summary>
        /// Rebuilds every cell from UnionExchange.LtStorageItems, copying each stack count onto its
        /// cell. It then re-runs the display filter so the shown list always derives from the full
        /// page.
        /// </summary>
        private void OnStoragePageRefresh()
        {
            m_ltStorageItemsCelledAll.Clear();
            int nCount = UnionExchange.LtStorageItems.Count;
            for (int i = 0; i < nCount; i++)
            {
                CItemBaseCell cell = new CItemBaseCell(UnionExchange.LtStorageItems[i]);
                cell.Count = UnionExchange.LtStorageItems[i].nCount;
                m_ltStorageItemsCelledAll.Add(cell);
            }
            RefreshStorageShowItems();
        }

        /// <summary>
        /// Any exchange re-pulls the current page. A pawn removes the matching bag cell locally,
        /// while a get rebuilds the bag from the item module. EventBagRefresh fires in every case.
        /// </summary>
        private void OnExchangeRefresh(E_UnionExchangeType eType, int nItemId, string equipId)
        {
            SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
            if (E_UnionExchangeType.Pawn == eType)
            {
                if (null != m_ltBagItemsCelled)
                {
                    // Matches by model id and either the same uid or an empty equipId. With an
                    // empty id the first stack of that model is removed.
                    CItemBaseCell cell = m_ltBagItemsCelled.Find(p => p.Meta.nModelId == nItemId && ((p.Meta.strUid == equipId) || (string.IsNullOrEmpty(equipId))));
                    if (null != cell)
                    {
                        m_ltBagItemsCelled.Remove(cell);
                    }
                }
            }
            else if (E_UnionExchangeType.Get == eType)
            {
                RefreshBagItemsCell();
            }
            if (null != EventBagRefresh)
            {
                EventBagRefresh.Invoke();
            }
        }

        private void RefreshBagItemsCell()
        {
            // Replaces the bag list with a fresh filtered query each time; sorting is skipped for
            // 0 or 1 items.
            m_ltBagItemsCelled = MoudlePlay.ItemLogic.GetItemsByFilter(UiUnionExchangeLogic.CItemFilterBagExchange.Instance);
            if (null != m_ltBagItemsCelled && m_ltBagItemsCelled.Count > 1)
            {
                m_ltBagItemsCelled.Sort(SortItem);
            }

        }

        /// <summary>
        /// Filters the full page in order: career, affordability, item level, then equipment
        /// position. Each check runs only while the cell is still accepted. Survivors are sorted
        /// and the view is notified.
        /// </summary>
        private void RefreshStorageShowItems()
        {
            m_ltStorageItemsCelledShow.Clear();
            // The affordability check compares against the held count of item 50000207, with
            // binding ignored.
            int nPrice = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000207, true);
            for (int i = 0; i < m_ltStorageItemsCelledAll.Count; i++)
            {
                CItemBaseCell cell = m_ltStorageItemsCelledAll[i];
                bool bIsOk = true;
                if (IsSelfCareer)
                {
                    int nCareer = cell.Meta.aModelData.profession_limited;
                    // A profession_limited of 0 means the item fits any career.
                    if (nCareer != 0)
                    {
                        if (MoudlePlay.RoleInfo.RoleBaseData.career != nCareer)
                        {
                            bIsOk = false;
                        }
                    }
                }
                if (bIsOk && IsCanExchange)
                {
                    UnionExchangeItemData data = UnionExchangeItemData.GetDataByItemId(cell.Meta.nModelId);
                    if (null != data && null != data.exchange_price && data.exchange_price.Length > 0)
                    {
                        int nEquipLv = 0;
                        if (null != cell.Meta as CEquipItemInfo)
                        {
                            nEquipLv = (cell.Meta as CEquipItemInfo).nDevourLevel;
                        }
                        // The price index is the devour level clamped to the last price. For
                        // example, with 3 prices and devour level 5 it uses index 2. Non-equipment
                        // items use index 0.
                        int nDevourLv = nEquipLv < data.exchange_price.Length ? nEquipLv : data.exchange_price.Length - 1;
                        int nCost = data.exchange_price[nDevourLv];
                        if (nCost > nPrice)
                        {
                            bIsOk = false;
                        }
                    }
                    else
                    {
                        // Items without price data are logged but stay visible, because bIsOk is
                        // left true.
                        BLog.E("仓库物品没有UnionExchangeItemData数据，物品id：" + cell.Meta.nModelId);
                    }
                }
                if (bIsOk && equipLevelIndex != 0 && equipLevelIndex != cell.Meta.aModelData.item_level)
                {
                    bIsOk = false;
                }
                // Items without equip data skip the position check, so non-equipment passes any
                // position filter.
                if (bIsOk && equipPosId != 0 && null != cell.Meta.aModelData.equip && equipPosId != (int)cell.Meta.aModelData.equip.type)
                {
                    bIsOk = false;
                }
                if (bIsOk)
                {
                    m_ltStorageItemsCelledShow.Add(cell);
                }
            }
            if (m_ltStorageItemsCelledShow.Count > 1)
            {
                m_ltStorageItemsCelledShow.Sort(SortItem);
            }
            if (null != EventStorageRefresh)
            {
                EventStorageRefresh.Invoke();
            }
        }


        /// <summary>
        /// Two equipment items compare in descending order by equip weight (only when both have
        /// equip data), then by GS value, then by authenticate type, then by quality. Otherwise
        /// equipment sorts ahead of everything else, and two non-equipment items compare equal.
        /// </summary>
        private int SortItem(CItemBaseCell x, CItemBaseCell y)
        {
            CEquipItemInfo equipX = x.Meta as CEquipItemInfo;
            CEquipItemInfo equipY = y.Meta as CEquipItemInfo;
            if (null != equipX && null != equipY)
            {
                if (null != equipX.aModelData && null != equipX.aModelData.equip && null != equipY.aModelData && null != equipY.aModelData.equip && equipX.aModelData.equip.weight != equipY.aModelData.equip.weight)
                {
                    return equipY.aModelData.equip.weight.CompareTo(equipX.aModelData.equip.weight);
                }
                else if (equipX.nGSValue != equipY.nGSValue)
                {
                    return equipY.nGSValue.CompareTo(equipX.nGSValue);
                }
                else if (equipX.eAuthenticateType != equipY.eAuthenticateType)
                {
                    return equipY.eAuthenticateType.CompareTo(equipX.eAuthenticateType);
                }
                else
                {
                    return equipY.nQuality.CompareTo(equipX.nQuality);
                }
            }
            else
            {
                if (x.Meta.GetItemType() == ItemType.Equip)
                {
                    return -1;
                }
                else if (y.Meta.GetItemType() == ItemType.Equip)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// 查询出售物品
        /// </summary>
        /// <param name="nStoragePage"></param>
        private void SendPullUnionExchangeGoodsMsg(int nStoragePage)
        {
            // The current filters travel with the request as well as being applied locally when
            // the page arrives.
            UnionExchange.SendCPullUnionExchangeGoods2205(nStoragePage, equipLevelIndex, equipPosId, IsSelfCareer, IsCanExchange);
        }



        /// <summary>
        /// 设置装备件换兑换等级优先
        /// </summary>
        /// <param name="_nLevel"></param>
        public void OnClickEquipLevel(int _nLevel)
        {
            // Only the president can change this rule, only to a different level, and only once
            // RuleOneLv is non-zero. The member rule keeps its current value.
            if (MoudlePlay.LogicUnion.IsPresident() && _nLevel != UnionExchange.RuleOneLv && UnionExchange.RuleOneLv != 0)
            {
                UnionExchange.SendCModifyRules2213(true, _nLevel, UnionExchange.RuleTwoLv);
            }
        }
        /// <summary>
        /// 设置成员等级兑换优先
        /// </summary>
        /// <param name="_nLevel"></param>
        public void OnClickMemberLevel(int _nLevel)
        {
            // Same guards as the equipment rule, keeping RuleOneLv unchanged.
            if (MoudlePlay.LogicUnion.IsPresident() && _nLevel != UnionExchange.RuleTwoLv && UnionExchange.RuleTwoLv != 0)
            {
                UnionExchange.SendCModifyRules2213(true, UnionExchange.RuleOneLv, _nLevel);
            }
        }




        /// <summary>
        /// 只显示此职业物品
        /// </summary>
        public void OnClickCareer()
        {
            // Only toggles and re-requests. The shown list changes through OnStoragePageRefresh,
            // not here.
            m_bIsSelfCareer = !m_bIsSelfCareer;
            SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
        }

        /// <summary>
        /// 只显示可当价物品
        /// </summary>
        public void OnClickCanExchange()
        {
            m_bIsCanExchange = !m_bIsCanExchange;
            SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
        }

        /// <summary>
        /// 点击等级筛选
        /// </summary>
        /// <param name="index"></param>
        public void OnClickEquipLevelFilter(int index)
        {
            // Picking the current value again sends no request.
            if (equipLevelIndex != index)
            {
                equipLevelIndex = index;
                SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
            }
        }
        /// <summary>
        /// 点击位置筛选
        /// </summary>
        /// <param name="index"></param>
        public void OnClickEquipPosFilter(int index)
        {
            if (equipPosId != index)
            {
                equipPosId = index;
                SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public void OnClickRefresh()
        {
            // While the cooldown is active, the click only shows notice 90173172.
            if (bIsBlockRefresh)
            {
                MoudlePlay.ShowNotice(90173172, 0);
                return;
            }
            SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage);
            bIsBlockRefresh = true;
            // Unblocks once after refresh_button_cold, as passed to TimeCallBack.
            TimeCallBack.BeginForNormalCallBack(this, UnionConfigData.GetData().refresh_button_cold, p => { bIsBlockRefresh = false; },
                TimeCallBack.E_Style.E_Style_Once);
        }
        /// <summary>
        /// Help
        /// </summary>
        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000133);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public void OnClickStorageLastPage()
        {
            // Page 0 is the lowest page requested.
            if (UnionExchange.CurStoragePage > 0)
            {
                SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage - 1);
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        public void OnClickStorageNextPage()
        {
            // A request goes out while CurStoragePage is below TotalStoragePage. For example, with
            // 2 and 3 it asks for page 3.
            if (UnionExchange.CurStoragePage < UnionExchange.TotalStoragePage)
            {
                SendPullUnionExchangeGoodsMsg(UnionExchange.CurStoragePage + 1);
            }
        }

        #region 兑换记录
        /// <summary>
        /// Log records gathered across replies. It is null until the first reply with a log, and
        /// null again after Close.
        /// </summary>
        public List<CUnionStoreRecord> ltItem { get; private set; }

        /// <summary>
        /// Appends each log entry as a record without clearing existing ones. EventRecordRefresh
        /// fires even when the reply carries no log.
        /// </summary>
        private void HandleUpdateItem(SUnionExchangeLog2208 _msg)
        {
            if (null != _msg.log)
            {
                if (null == ltItem)
                {
                    ltItem = new List<CUnionStoreRecord>();
                }
                for (int i = 0; i < _msg.log.Count; i++)
                {
                    UnionTreasuryLog log = _msg.log[i];
                    CUnionStoreRecord itemInfo = new CUnionStoreRecord();
                    itemInfo.sItemName = log.itemName;
                    itemInfo.nItemNum = log.count;
                    itemInfo.sOperateType = log.pattern;
                    itemInfo.sOperateOwner = log.operatorName;
                    itemInfo.nScore = log.DKP;
                    itemInfo.sOperateTime = log.logTime;
                    ltItem.Add(itemInfo);
                }
            }
            if (null != EventRecordRefresh)
            {
                EventRecordRefresh.Invoke();
            }
        }


        public void RequestItemList()
        {
            // The offset is the number of records already held, so repeated calls page further
            // through the log.
            UnionExchange.SendCPullExchangeLog2207(null == ltItem ? 0 : ltItem.Count);
        }
        #endregion
    }
}
