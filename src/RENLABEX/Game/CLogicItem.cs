/*
 * Keeps the client copy of the player's bags, worn equipment slots, item cooldowns, antiques and
 * per-position strengthen and star levels, and turns server item messages into updates of that
 * state. Create registers one handler per server message and builds the eighteen equipment cells.
 * Release unregisters the same handlers and clears the caches, so the two calls belong together.
 * Each add or delete handler changes a CBagInfo, raises EventOnBagUpdate and narrower delegates,
 * and then recomputes the red-point badges that depend on the change through LogicRedPoint.
 * Outgoing requests such as use, sell, wear and authenticate are built here and sent through
 * ATPackage, while the lookup methods scan m_ltBags and m_aryEquiped on demand.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteCommon;
using RENLABEX.Map;
using LiteExtra;


namespace RENLABEX.Game
{
    ///<summary>
    /// 物品逻辑层
    /// 管理所有物品相关操作逻辑
    ///</summary>
    public class CLogicItem : CLogicBase
    {
        /// <summary>
        /// Stores only the owning play module. The equipment cells, the network handlers and the
        /// coin subscription are all set up later in Create, so no handler or slot lookup should
        /// run before Create.
        /// </summary>
        public CLogicItem(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// The add and delete antique handlers edit this cached list in place. Its contents
        /// therefore follow those messages rather than a fresh bag scan, until a full bag list or a
        /// reconnect sets the backing field back to null.
        /// </summary>
        public List<CItemBaseInfo> AntiqueList
        {
            get
            {
                // The list is built on first read from the bag cells, with duplicate uids skipped.
                // Setting it to null anywhere forces a rebuild.
                if (m_antiqueList == null)
                {
                    m_antiqueList = new List<CItemBaseInfo>();
                    // GetAllAntique scans only the cells of m_ltBags. Antiques kept in the
                    // separate spirit stone bag list are never part of this list.
                    CItemBaseCell[] antiques = GetAllAntique();
                    if (antiques != null)
                    {
                        for (int i = 0; i < antiques.Length; i++)
                        {
                            // IsExistByAntiqueId reads AntiqueList again. Because m_antiqueList
                            // was assigned before this loop, that inner read returns the list
                            // under construction instead of recursing, so the uid check sees
                            // entries added earlier in the same pass.
                            if (antiques[i] != null && antiques[i].Meta != null && (!IsExistByAntiqueId(antiques[i].Meta.strUid)))
                            {
                                m_antiqueList.Add(antiques[i].Meta);
                            }
                        }
                    }
                }

                return m_antiqueList;
            }
        }

        // 装备穿戴后红点刷新
        public Action StrengThenRedPoint = null;

        //提升按钮红点
        public Action finingRedPoint;
        /// <summary>
        /// Key into the MeunButtonData table. RefreshHoleOpenLevel requests gem inlay info again
        /// once a new level reaches that entry's open_level. The field is public and writable, so
        /// the key can be changed from outside.
        /// </summary>
        public int JewelOpenLevelId = 79000048;
        #region ItemLogic event

        /// <summary>
        /// Cast directly from the server's integer addType on add messages. ItemIsNew treats only
        /// New and DropItem as new, and GetEquipItemFromToServer reacts only to New. Any other
        /// integer still casts and counts as not new.
        /// </summary>
        public enum EEquipAddType
        {
            None = 0,
            New = 1,
            PutOff = 2,
            DropItem = 3,
            MailItem = 4,
        }

        /// <summary>
        /// Compared with an equipment piece's EquipPart in ComparePowerWithEquiped, where Ring and
        /// Talisman get the two-slot rule and every other part the single-slot rule.
        /// </summary>
        public enum ERolePartType
        {
            None = 0,
            Equip = 1,
            Cloth = 2,
            Glove = 3,
            Belt = 4,
            Shoes = 5,
            Necklace = 6,
            Ring = 7,
            Talisman = 8,
        }

        /// <summary>
        /// Signature shared by EventAddAntiqueList and EventDelAntiqueList, which report an antique
        /// joining or leaving the cached AntiqueList.
        /// </summary>
        public delegate void DelegateAntique(CItemBaseInfo info);

        /// <summary>
        /// Raised by HandleSAddAntiqueItemMsg for every added antique while AntiqueList is
        /// available, even when the uid was already in the list and nothing was appended.
        /// </summary>
        public DelegateAntique EventAddAntiqueList = null;

        /// <summary>
        /// Raised only when a matching uid was actually removed from AntiqueList. The removal runs
        /// inside the check for an EventOnBagUpdate listener, so with no bag listener neither the
        /// removal nor this event happens.
        /// </summary>
        public DelegateAntique EventDelAntiqueList = null;

        public delegate void DelegateReceiveOneRollInfo(CRollItemInfo aRollInfo);
        /// <summary>
        /// Raised once per roll drop message, after the roll window has been opened if it was
        /// closed. The info carries a tick-count deadline built from the server's remaining time.
        /// </summary>
        public DelegateReceiveOneRollInfo EventReceiveOneRollInfo = null;

        public delegate void DelegateUpdateBag(CBagInfo bagInfo, E_BagUpdateType eType);
        /// <summary>
        /// The main bag-change notification. The bag argument is null for Init, which follows a
        /// full bag list or a VIP refresh. Handlers inside this class also subscribe (strengthen,
        /// refining, gem red points), so raising it recalculates several badges as well.
        /// </summary>
        public DelegateUpdateBag EventOnBagUpdate = null;

        public delegate void DelegateNewItem(int nItemModelId, bool bIsBind);
        /// <summary>
        /// Raised after AddItem succeeds. For equipment, antiques and the other unique kinds it
        /// fires only when the add type counts as new. For normal, limited-time and amulet items it
        /// fires on every successful add.
        /// </summary>
        public DelegateNewItem EventNewItem = null;

        public delegate void DelegateUpdateEquip(E_EquipPropUpdateType eUpdateType);
        /// <summary>
        /// Raised with the update type that UpdateEquipItemPropInfo reports, when an authentication
        /// property message matches a piece in a bag or in a worn slot.
        /// </summary>
        public DelegateUpdateEquip EventUpdateEquip = null;

        public delegate void DelegateNewItemBase(CItemBaseInfo aItem, bool bIsDrop, int count, EEquipAddType eAddType = EEquipAddType.None);
        /// <summary>
        /// For normal items count is the stack amount from the message. For unique kinds it is
        /// always 1. Limited-time adds leave eAddType at None because they pass no add type.
        /// </summary>
        public DelegateNewItemBase EventNewItemBase = null;

        /// <summary>
        /// nType is the item type and nTimeS the cooldown in seconds, taken from the item's
        /// Type_CD_S.
        /// </summary>
        public delegate void DelegateNormalItemUseCDTimeUpdate(int nType, int nTimeS);
        /// <summary>
        /// 说明：一般是单个道具操作自动调用
        /// </summary>
        public DelegateNormalItemUseCDTimeUpdate EventNormalItemUseCDTimeUpdate = null;

        public delegate void DelegateEquipedChange(int nEquipPosition, CEquipItemCell aEquipCell);
        /// <summary>
        /// nEquipPosition is the zero-based slot index (position minus one), not the one-based
        /// position stored in the cell.
        /// </summary>
        public DelegateEquipedChange EventEquipedChange = null;

        /// <summary>
        /// Receives the server's result code for each successful authentication, whether it came
        /// alone or as part of a batch.
        /// </summary>
        public Action<int> EventAuthenticateAntiqueComplete = null;
        // 通用武器鉴定出
        public delegate void DelegateAntiqueComplate(CAntiqueItemInfo aAntiqueItemInfo, int nType = -1);
        /// <summary>
        /// Called with null and -1 when authentication fails, so every listener must accept a null
        /// info.
        /// </summary>
        public DelegateAntiqueComplate EventAntiqueComplate = null;

        // 古董批量鉴定
        public delegate void DelegateAntiqueAllAppraisalComplate(List<CAntiqueItemInfo> aAntiqueItemInfos);
        /// <summary>
        /// Receives the antiques whose authentication succeeded in one batch. An entry is added
        /// even when its id was not found in AntiqueList, so listeners can get null elements.
        /// </summary>
        public DelegateAntiqueAllAppraisalComplate EventAntiqueAllAppraisalComplate = null;

        public delegate void DelegateRepairAntiqueResult(bool bIsSccess, float nNewIntegrity);
        /// <summary>
        /// The second argument is the server's repairIntegrity. The event fires whether or not the
        /// repair succeeded.
        /// </summary>
        public DelegateRepairAntiqueResult EventRepairAntiqueResult = null;

        public delegate void DelegateUpdateAntiquePrice(int nNewPrice, int nOldPrice, int nAntiqueCurState = -1);
        /// <summary>
        /// Raised before UpdateAntiqueChangePrice runs. nOldPrice is therefore the antique's change
        /// money before the new float money is applied, and nNewPrice is the incoming float money.
        /// </summary>
        public DelegateUpdateAntiquePrice EventUpdateAntiquePrice = null;

        // 使用道具成功
        public delegate void DelegateUseItemSuccess(int nItemId, bool bBind);
        /// <summary>
        /// bBind is true only when the server reports isBind as 1.
        /// </summary>
        public DelegateUseItemSuccess EventUseItemSuccess = null;
        
        //装备属性改变
        public delegate void DelegateOnRefreshPropertyChange(CEquipItemInfo newEquipItemInfo,CEquipItemInfo oldEquipItemInfo);
        public DelegateOnRefreshPropertyChange EventOnRefreshPropertyChange = null;

        public delegate void DelegateDeleteNormalBag(CNormalItemInfo itemItem);
        /// <summary>
        /// Receives the temporary info built from the delete message (model id, bind flag, limit
        /// time, count), not the object that was stored in the bag.
        /// </summary>
        public DelegateDeleteNormalBag EventOnDeleteNormalBag = null;//删除道具事件

        public delegate void DelegateUpdateMaterial(int nItemId);
        /// <summary>
        /// Fired on both normal-item additions and deletions with the model id, so material
        /// counters can refresh either way.
        /// </summary>
        public DelegateUpdateMaterial EventUpdateMaterial = null;//添加道具事件

        public delegate void DelegatePickItemResult(int modelId);
        /// <summary>
        /// Raised only for successful pickups whose role sprite exists in the world. That sprite
        /// may be any player, not only the local one.
        /// </summary>
        public DelegatePickItemResult EventPickItemResult = null;//拾取道具事件

        public delegate void DelegateUseCDKSuccess();
        /// <summary>
        /// 使用GM时间成功
        /// </summary>
        public DelegateUseCDKSuccess EventUseSuccess = null;

        public delegate void DelegateNewEquipItem(CEquipItemInfo aEquipInfo);
        /// <summary>
        /// Raised only for equipment added with type New, with a fresh info object built from the
        /// message.
        /// </summary>
        public DelegateNewEquipItem EventNewEqupItem = null;

        public delegate void DelegateNewNormalItem(CNormalItemInfo aNormalInfo);
        /// <summary>
        /// Raised for every normal-item add message that carries item info, regardless of bag type,
        /// by a handler separate from the bag bookkeeping in HandleAddNormalItem.
        /// </summary>
        public DelegateNewNormalItem EventNewNormalItem = null;

        public delegate void DelegateItemMetaInfoUpdate(CItemBaseInfo aItemInfo);
        public DelegateItemMetaInfoUpdate EventItemMetaInfoUpdate = null;

        public delegate void DelegateLingzhuangStarUpLevel(CLingzhuangInfo info);
        /// <summary>
        /// Raised after a star-up or soul level-up result updates one of the Lingzhuang entries,
        /// with that entry as argument.
        /// </summary>
        public event DelegateLingzhuangStarUpLevel EventLingzhuangStarUpLevel;

        /// <summary>
        /// Raised after a successful boss-summon item use, once the four-second countdown has been
        /// opened.
        /// </summary>
        public Action EventCallBossEffect;

        /// <summary>
        /// Raised only when the bag window is showing at the moment a boss-summon use succeeds,
        /// before the countdown opens.
        /// </summary>
        public Action EventCallBossCloseBagDes;

        public event DelegateEquipRebuildResult EventEquipRebuildResult;
        public delegate void DelegateEquipRebuildResult(CEquipItemInfo equip);

        #endregion

        #region ItemLogic data 

        /// <summary>
        /// The UI logic objects in these fields are created lazily by the properties below and then
        /// reused. Release clears only the roll point logic, and only when it is showing, and the
        /// select box logic.
        /// </summary>
        private UiRollPointLogic m_iUiRollPointLogic = null;

        private UiGMGiftExchangeLogic m_uiGMGiftExchangeLogic = null;

        private UiItemTipsLogic m_uiCommonItemTipsLogic = null;

        private UiExchangeCoinsLogic m_uiExchangeCoinLogic = null;

        private UiPropertyChanggeLogic m_uiPropertyChanggeLogic = null;

        private UiOperateSelectBoxLogic m_UiSelectBoxLogic = null;

        private CMoudlePlay m_iMoudlePlay = null;

        /// <summary>
        /// Bags from the last full bag list, excluding bag types 5 and 7. HandleBagItemList
        /// replaces its contents and Release clears it. Most lookups and counts in this class scan
        /// only this list.
        /// </summary>
        private List<CBagInfo> m_ltBags = new List<CBagInfo>();

        /// <summary>
        /// Backing field for AntiqueList. A null value means the next read rebuilds it from the bag
        /// cells.
        /// </summary>
        private List<CItemBaseInfo> m_antiqueList;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Shared cooldowns matched by item type. Entries are only appended or reset in place and
        /// are removed only by Release. Expiry is judged by comparing nFinishTime with the current
        /// tick count.
        /// </summary>
        private List<CNormalItemCDTime> m_ltNormalItemCDTime = new List<CNormalItemCDTime>();
        /// <summary>
        /// Per-item cooldowns matched by item id, used for items whose alone_cd is 1.
        /// </summary>
        private List<CNormalItemCDTime> m_ltNormalItemAloneCDTime = new List<CNormalItemCDTime>();

        /// <summary>
        /// Eighteen worn-equipment cells, with index equal to position minus one. The array exists
        /// from construction, but its cells stay null until Create fills them, and the equipment
        /// handlers index it without checking for that.
        /// </summary>
        private CEquipItemCell[] m_aryEquiped = new CEquipItemCell[18];
        /// <summary>
        /// 装备位置信息
        /// </summary>
        public CEquipItemCell[] Equipeds { get { return m_aryEquiped; } }

        /// <summary>
        /// Null until the first position-level message, then rebuilt as ten fresh entries on every
        /// such message. The star-up and soul handlers check it through CTools.Assert before use.
        /// </summary>
        private CLingzhuangInfo[] _arrLingzhuang;

        public CLingzhuangInfo[] Lingzhuangs { get { return _arrLingzhuang; } }



        // 提示红点
        //背包 道具 不绑定
        private MELRATRADictionary<int, bool> m_dicItemNewMapNoBind = new MELRATRADictionary<int, bool>();
        //背包 道具 绑定
        private MELRATRADictionary<int, bool> m_dicItemNewMapBind = new MELRATRADictionary<int, bool>();
        //背包 装备 不绑定
        private MELRATRADictionary<string, bool> m_dicItemNewEquipNoBind = new MELRATRADictionary<string, bool>();
        //背包 装备 绑定
        private MELRATRADictionary<string, bool> m_dicItemNewEquipBind = new MELRATRADictionary<string, bool>();

        //法宝背包
        List<CBagInfo> m_ltSpiritStoneBag = new List<CBagInfo>(); 

        /// <summary>
        /// Reused result list for MountPartList. Release clears it and sets it to null, and the
        /// next call creates it again.
        /// </summary>
        private List<CItemBaseInfo> m_MountPartList;

        /// <summary>
        /// Reused result list for MountSpiritStonePartList, cleared and refilled on each call.
        /// </summary>
        private List<CItemBaseInfo> m_MountSpiritStonePartList;

        /// <summary>
        /// Reused result list for MountPropList. The same object is returned each time with new
        /// contents.
        /// </summary>
        private List<CItemBaseInfo> m_MountPropList;

        /// <summary>
        /// Reused result list for LtFootMarkItem, cleared and refilled on each call.
        /// </summary>
        private List<CItemBaseInfo> m_FootMarkList;

        /// <summary>
        /// Replaced by a new object on every GM gift message and read through CurGMGiftInfo.
        /// </summary>
        private GMGiftInfo m_GMGiftInfo;

        /// <summary>
        /// Suffix of the local-settings key for the special item slots. The role id is prepended,
        /// so each character keeps its own entry.
        /// </summary>
        private string m_strSpecialItemKey = "SpecialItemKey";

        /// <summary>
        /// Filled by GetRoleAllProperty, keyed by property id. The attack property is not stored
        /// under its own id but split into a minimum under 102 and a maximum under 103.
        /// </summary>
        private MELRATRADictionary<int, float> m_ltRolePropertys = new MELRATRADictionary<int, float>();

        /// <summary>
        /// Uid of the last equipment piece whose properties changed through an authentication
        /// property message. Read through StrEquipInfo.
        /// </summary>
        private string m_strEquipInfo;

        #endregion

        #region ItemLogic property
        /// <summary>
        /// 坐骑配件列表
        /// </summary>
        public List<CItemBaseInfo> MountPartList(int nHoleId)
        {
            if (m_MountPartList == null)
            {
                m_MountPartList = new List<CItemBaseInfo>();
            }

            // The cached list is cleared and refilled on every call, so earlier returned
            // references change too.
            if (m_MountPartList != null && m_MountPartList.Count >= 0)
            {
                m_MountPartList.Clear();
            }

            // Only the weapons bag in m_ltBags is scanned. A mount part matches when its item data
            // exists and its para4 equals nHoleId. Other item kinds in the same bag are skipped.
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                if (m_ltBags[i].BagType == (int)EBagType.Weapons)
                {
                    List<CItemBaseInfo> items = m_ltBags[i].Items;
                    for (int x = 0; x < items.Count; x++)
                    {
                        if (items[x] is CMountPartItemInfo && items[x].aModelData != null && items[x].aModelData.para4 == nHoleId)
                        {
                            m_MountPartList.Add(items[x]);
                        }
                    }
                }
            }

            return m_MountPartList;
        }

        //法宝装备物品信息
        public List<CItemBaseInfo> MountSpiritStonePartList(int nHoleId)
        {

            // As in MountPartList, one list object is reused and cleared on every call, so a
            // caller that keeps an earlier result sees its contents change.
            if (m_MountSpiritStonePartList == null)
            {
                m_MountSpiritStonePartList = new List<CItemBaseInfo>();
            }

            if (m_MountSpiritStonePartList != null && m_MountSpiritStonePartList.Count >= 0)
            {
                m_MountSpiritStonePartList.Clear();
            }

            // Only the separate spirit stone bag list is searched, and within it only bags whose
            // type is SpiritStoneEquip. Parts are matched by the hole field of their data.
            for (int i = 0; i < m_ltSpiritStoneBag.Count; i++)
            {
                if (m_ltSpiritStoneBag[i].BagType == (int)EBagType.SpiritStoneEquip)
                {
                    List<CItemBaseInfo> items = m_ltSpiritStoneBag[i].Items;
                    for (int x = 0; x < items.Count; x++)
                    {
                        // The hole field is parsed as an integer, so a non-numeric value throws.
                        if (items[x] is CMountSpiritStonePartItemInfo && items[x].aModelData != null && Int32.Parse((items[x] as CMountSpiritStonePartItemInfo).Data.hole) == nHoleId)
                        {
                            m_MountSpiritStonePartList.Add(items[x]);
                        }
                    }
                }
            }

            return m_MountSpiritStonePartList;
        }

        /// <summary>
        /// 坐骑道具列表
        /// </summary>
        public List<CItemBaseInfo> MountPropList()
        {
            // Rebuilt on each call from GetNormalItemBagInfo, keeping normal items whose nType is
            // RideItem. The same list object is returned every time.
            if (m_MountPropList == null)
            {
                m_MountPropList = new List<CItemBaseInfo>();
            }

            if (m_MountPropList != null)
            {
                m_MountPropList.Clear();
            }

            // GetNormalItemBagInfo already contains only normal items. The cast below only narrows
            // the type, and the null check covers nothing else.
            List<CItemBaseInfo> aItems = GetNormalItemBagInfo();
            if (aItems != null)
            {
                for (int i = 0; i < aItems.Count; i++)
                {
                    CNormalItemInfo normalInfo = aItems[i] as CNormalItemInfo;
                    if (normalInfo != null)
                    {
                        if (normalInfo.nType == (int)EItemType.RideItem)
                        {
                            m_MountPropList.Add(normalInfo);
                        }
                    }
                }
            }

            return m_MountPropList;
        }

        /// <summary>
        /// 足迹配件
        /// </summary>
        public List<CItemBaseInfo> LtFootMarkItem()
        {
            // Same rebuild pattern as MountPropList, but keeping normal items of type
            // E_FootMarkItem.
            if (m_FootMarkList == null)
            {
                m_FootMarkList = new List<CItemBaseInfo>();
            }

            if (m_FootMarkList != null)
            {
                m_FootMarkList.Clear();
            }

            List<CItemBaseInfo> aItems = GetNormalItemBagInfo();
            if (aItems != null)
            {
                for (int i = 0; i < aItems.Count; i++)
                {
                    CNormalItemInfo normalInfo = aItems[i] as CNormalItemInfo;
                    if (normalInfo != null)
                    {
                        if (normalInfo.nType == (int)EItemType.E_FootMarkItem)
                        {
                            m_FootMarkList.Add(normalInfo);
                        }
                    }
                }
            }

            return m_FootMarkList;
        }

        /// <summary>
        /// 强化后刷新背包红点
        /// </summary>
        public void SetStrengThenRedPoint()
        {
            // When strengthening is locked the badge is forced off and the method returns before
            // touching the per-cell flags, which keep whatever they held.
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_Strengthen))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Intensify, false);
                return;
            }

            bool bRedPoint = false;
            // GetAllEquiped returns every non-null cell, so empty slots are visited too. They only
            // get their flag cleared and are skipped by the Meta check.
            CEquipItemCell[] equipCell = GetAllEquiped();
            for (int i = 0; i < equipCell.Length; i++)
            {
                // Each cell's flag is reset before evaluation, so an unworn or emptied slot cannot
                // keep a badge from an earlier pass.
                equipCell[i].m_bStrengThenRedPoint = false;

                if (equipCell[i].Meta == null)
                {
                    continue;
                }

                if (equipCell[i].Meta is CEquipItemInfo)
                {
                    CEquipItemInfo equipInfo = equipCell[i].Meta as CEquipItemInfo;
                    if (equipInfo != null && equipInfo.bIsEquiped)
                    {
                        // The cell computes its own flag using this logic. The overall badge is on
                        // as soon as any worn cell sets its flag, but the loop continues so every
                        // cell's flag is refreshed.
                        equipCell[i].SetStrengThenRedPoint(this);
                        if (equipCell[i].m_bStrengThenRedPoint)
                        {
                            bRedPoint = true;
                        }
                    }
                }
            }
            // The badge is published after the loop, and then StrengThenRedPoint lets open windows
            // redraw their per-slot marks from the flags just set.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Intensify, bRedPoint);
            if (StrengThenRedPoint != null)
            {
                StrengThenRedPoint();
            }
        }

        /// <summary>
        /// Null until the first GM gift message arrives.
        /// </summary>
        public GMGiftInfo CurGMGiftInfo
        {
            get { return this.m_GMGiftInfo; }
        }

        /// <summary>
        /// Created on first access. Release closes and drops it only when it is showing, so a
        /// hidden instance outlives Release and is reused.
        /// </summary>
        public UiRollPointLogic UIRollPoint
        {
            get
            {
                if (m_iUiRollPointLogic == null)
                {
                    m_iUiRollPointLogic = new UiRollPointLogic(m_iMoudlePlay);
                }
                return m_iUiRollPointLogic;
            }
        }

        /// <summary>
        /// Created on first access and opened by HandleSGiftInfo. The CDK success handler closes it
        /// when it is showing.
        /// </summary>
        public UiGMGiftExchangeLogic GMGiftExchangeLogic
        {
            get
            {
                if (m_uiGMGiftExchangeLogic == null)
                {
                    m_uiGMGiftExchangeLogic = new UiGMGiftExchangeLogic(m_iMoudlePlay);
                }
                return m_uiGMGiftExchangeLogic;
            }
        }

        /// <summary>
        /// Shares its backing field with ItemCommonTipsLogic, so both properties return the same
        /// object.
        /// </summary>
        public UiItemTipsLogic ItemTipsLogic
        {
            get
            {
                if (m_uiCommonItemTipsLogic == null)
                {
                    m_uiCommonItemTipsLogic = new UiItemTipsLogic(m_iMoudlePlay);
                }
                return m_uiCommonItemTipsLogic;
            }
        }

        /// <summary>
        /// Returns the same instance as ItemTipsLogic, because both create and read
        /// m_uiCommonItemTipsLogic.
        /// </summary>
        public UiItemTipsLogic ItemCommonTipsLogic
        {
            get
            {
                if (m_uiCommonItemTipsLogic == null)
                {
                    m_uiCommonItemTipsLogic = new UiItemTipsLogic(m_iMoudlePlay);
                }
                return m_uiCommonItemTipsLogic;
            }
        }

        /// <summary>
        /// Created on first access and kept for the life of this logic.
        /// </summary>
        public UiExchangeCoinsLogic ExchangeCoidLogic
        {
            get
            {
                if (m_uiExchangeCoinLogic == null)
                {
                    m_uiExchangeCoinLogic = new UiExchangeCoinsLogic(m_iMoudlePlay);
                }
                return m_uiExchangeCoinLogic;
            }
        }

        /// <summary>
        /// Created on first access and kept for the life of this logic.
        /// </summary>
        public UiPropertyChanggeLogic PropertyChanggeLogic
        {
            get
            {
                if (m_uiPropertyChanggeLogic == null)
                {
                    m_uiPropertyChanggeLogic = new UiPropertyChanggeLogic(m_iMoudlePlay);
                }
                return m_uiPropertyChanggeLogic;
            }
        }

        /// <summary>
        /// 打开选择宝箱
        /// </summary>
        public UiOperateSelectBoxLogic UiSelectBoxLogic
        {
            // Created on first access. Release closes it whenever it exists and drops the
            // reference.
            get
            {
                if (m_UiSelectBoxLogic == null)
                {
                    m_UiSelectBoxLogic = new UiOperateSelectBoxLogic(m_iMoudlePlay);
                }
                return m_UiSelectBoxLogic;
            }
        }

        /// <summary>
        /// Uid stored by the last successful authentication property update, or null before any.
        /// </summary>
        public string StrEquipInfo
        {
            get { return m_strEquipInfo; }
        }
        #endregion

        #region ItemLogic override

        /// <summary>
        /// Registers every server handler this class uses, subscribes to coin changes and builds
        /// the equipment cells. Release unregisters the same handlers, so any handler added here
        /// needs a matching removal there.
        /// </summary>
        public override void Create()
        {
            base.Create();
            //register events
            ATPackage.Instance.RegistResponseCallback<message.SBagItemList112>((int)ProtocolId.Server.SBagItemList112, HandleBagItemList);
            // Normal-item adds are registered here for bag bookkeeping and again below for
            // GetNormalItemFromServer, under the same message id.
            ATPackage.Instance.RegistResponseCallback<message.SAddNormalItemResult116>((int)ProtocolId.Server.SAddNormalItemResult116, HandleAddNormalItem);
            ATPackage.Instance.RegistResponseCallback<message.SAddEquipResult118>((int)ProtocolId.Server.SAddEquipResult118, HandleAddEquipItem);

            ATPackage.Instance.RegistResponseCallback<message.SDelNormalItemResult121>((int)ProtocolId.Server.SDelNormalItemResult121, HandleDelNormalItem);
            ATPackage.Instance.RegistResponseCallback<message.SDelEquipResult123>((int)ProtocolId.Server.SDelEquipResult123, HandleDelEquipItem);
            ATPackage.Instance.RegistResponseCallback<message.SRemoveEquipsMsg676>((int)ProtocolId.Server.SRemoveEquipsMsg676, HandleBatchDelEquipItem);

            ATPackage.Instance.RegistResponseCallback<message.SAuthenticateEquipProMsg129>((int)ProtocolId.Server.SAuthenticateEquipProMsg129, HandleEquipPropUpdate);
            ATPackage.Instance.RegistResponseCallback<message.SRoleUseItemResult143>((int)ProtocolId.Server.SRoleUseItemResult143, HandleUseItemResult);
            ATPackage.Instance.RegistResponseCallback<message.SRoleEquipItemList141>((int)ProtocolId.Server.SRoleEquipItemList141, HandleEquipItemList);
            ATPackage.Instance.RegistResponseCallback<message.SPutOffEquipResultMsg128>((int)ProtocolId.Server.SPutOffEquipResultMsg128, HandlePutOffEquipResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.SPutOnEquipResultMsg126>((int)ProtocolId.Server.SPutOnEquipResultMsg126, HandlePutOnEquipResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.BRollDropMsg130>((int)ProtocolId.Server.BRollDropMsg130, HandleRollDropMsg);
            ATPackage.Instance.RegistResponseCallback<message.SResponseMallSellItemMsg238>((int)ProtocolId.Server.SResponseMallSellItemMsg238, HandleItemInfoUpdate);

            // Second callbacks for the two add messages. They feed EventNewNormalItem and
            // EventNewEqupItem separately from the bag updates done by the handlers above.
            ATPackage.Instance.RegistResponseCallback<message.SAddNormalItemResult116>((int)ProtocolId.Server.SAddNormalItemResult116, GetNormalItemFromServer);
            ATPackage.Instance.RegistResponseCallback<message.SAddEquipResult118>((int)ProtocolId.Server.SAddEquipResult118, GetEquipItemFromToServer);

            ATPackage.Instance.RegistResponseCallback<message.SAddAntiqueItemMsg465>((int)ProtocolId.Server.SAddAntiqueItemMsg465, HandleSAddAntiqueItemMsg);
            ATPackage.Instance.RegistResponseCallback<message.SDelAntiqueItemMsg466>((int)ProtocolId.Server.SDelAntiqueItemMsg466, HandleSDelAntiqueItemMsg);
            ATPackage.Instance.RegistResponseCallback<message.SAuthenticateAntiqueMsg468>((int)ProtocolId.Server.SAuthenticateAntiqueMsg468, HandleSAuthenticateAntiqueMsg);
            ATPackage.Instance.RegistResponseCallback<message.SrepairAntiqueResultMsg619>((int)ProtocolId.Server.SrepairAntiqueResultMsg619, HandleRepairAntiqueResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.SAuthenticateAntiqueListMsg20050>((int)ProtocolId.Server.SAuthenticateAntiqueListMsg20050, HandleSAuthenticateAntiqueListMsg20050);
            ATPackage.Instance.RegistResponseCallback<message.BPickResultMsg134>((int)ProtocolId.Server.BPickResultMsg134, HandlePickItemResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.SAddLitimedTimeItemMsg500>((int)ProtocolId.Server.SAddLitimedTimeItemMsg500, HandleAddLimitedTimeItem);
            ATPackage.Instance.RegistResponseCallback<message.SRemoveLitimedTimeItemMsg501>((int)ProtocolId.Server.SRemoveLitimedTimeItemMsg501, HandleRemoveLimitedTimeItem);
            ATPackage.Instance.RegistResponseCallback<message.SAddAmuletMsg538>((int)ProtocolId.Server.SAddAmuletMsg538, HandleAddAmuletItemMsg);
            ATPackage.Instance.RegistResponseCallback<message.SRemoveAmuletMsg539>((int)ProtocolId.Server.SRemoveAmuletMsg539, HandleRemoveAmuletItemMsg);
            ATPackage.Instance.RegistResponseCallback<message.SAddMountEquipMsg537>((int)ProtocolId.Server.SAddMountEquipMsg537, HandleAddMountEquipMsg);
            ATPackage.Instance.RegistResponseCallback<message.SDelMountEquipMsg542>((int)ProtocolId.Server.SDelMountEquipMsg542, HandleRemoveMountEquip);
            ATPackage.Instance.RegistResponseCallback<message.SReplaceEquipIdMsg617>((int)ProtocolId.Server.SReplaceEquipIdMsg617, OnRefreshRoleProperty);
            ATPackage.Instance.RegistResponseCallback<message.SSendEquipPosLevelMsg729>((int)ProtocolId.Server.SSendEquipPosLevelMsg729, HandleEquipPosLevel);
            ATPackage.Instance.RegistResponseCallback<message.SSendItemCDMsg730>((int)ProtocolId.Server.SSendItemCDMsg730, HandleNormalUseCDList);
            ATPackage.Instance.RegistResponseCallback<message.SAllPosInlayInfoResultMsg710>((int)ProtocolId.Server.SAllPosInlayInfoResultMsg710, RequestAllPartInfoDownMsg);//装备宝石镶嵌信息
            ATPackage.Instance.RegistResponseCallback<message.SSpiritualEquipStarUpResultMsg1574>((int)ProtocolId.Server.SSpiritualEquipStarUpResultMsg1574, HandleEquipStarupResult);
            ATPackage.Instance.RegistResponseCallback<message.SRspLevelUpEquipSoulResultMsg1623>((int)ProtocolId.Server.SRspLevelUpEquipSoulResultMsg1623, HandleRspLevelUpEquipSoulResultMsg);
            ATPackage.Instance.RegistResponseCallback<message.SSpiritualEquipRebuildResultMsg1576>((int)ProtocolId.Server.SSpiritualEquipRebuildResultMsg1576, HandleEquipRebuildResult);
            ATPackage.Instance.RegistResponseCallback<message.SUseCDKMsg1268>((int)ProtocolId.Server.SUseCDKMsg1268, HandleSUseCDKResult);
            ATPackage.Instance.RegistResponseCallback<message.SGMGiftInfo2070>((int)ProtocolId.Server.SGMGiftInfo2070, HandleSGiftInfo);
            ATPackage.Instance.RegistResponseCallback<message.SExtraGradeNumRst2451>((int)ProtocolId.Server.SExtraGradeNumRst2451, HandleSExtraGradeNumRst2451);
            ATPackage.Instance.RegistResponseCallback<message.SEquipAutoStrengthPartResultMsg2444>((int)ProtocolId.Server.SEquipAutoStrengthPartResultMsg2444, HandleSEquipAutoStrengthPartResultMsg2444);
            ATPackage.Instance.RegistResponseCallback<message.SStrengthenEquipPosResultMsg728>((int)ProtocolId.Server.SStrengthenEquipPosResultMsg728, OnReceiveStrengthenPosSuccess);
            ATPackage.Instance.RegistResponseCallback<message.SAddEightDiagramEquipMsg2486>((int)ProtocolId.Server.SAddEightDiagramEquipMsg2486, HandleAddEightDiagramEquipMsg2486);
            ATPackage.Instance.RegistResponseCallback<message.SDelEightDiagramEquipMsg2487>((int)ProtocolId.Server.SDelEightDiagramEquipMsg2487, HandleAddEightDiagramEquipMsg2487);
            ATPackage.Instance.RegistResponseCallback<message.SItemUseCount2534>((int)ProtocolId.Server.SItemUseCount2534, HandleSItemUseCount2534);
            ATPackage.Instance.RegistResponseCallback<message.SResponseBoxPreviewMsg2800>((int)ProtocolId.Server.SResponseBoxPreviewMsg2800, HandleSResponseBoxPreviewMsg2800);
            //法宝背包
            ATPackage.Instance.RegistResponseCallback<message.SAddSpiritStoneEquipMsg20120>((int)ProtocolId.Server.SAddSpiritStoneEquipMsg20120, HandleAddMountSpiritStoneMsg);
            ATPackage.Instance.RegistResponseCallback<message.SDelSpiritStoneEquipMsg20121>((int)ProtocolId.Server.SDelSpiritStoneEquipMsg20121, HandleDelMountSpiritStoneMsg);

            // Energy changes reach the antique appraisal badge through RefreshCoinNumChanged.
            // Release removes this subscription.
            m_iMoudlePlay.EventCoinNumChanged += RefreshCoinNumChanged;

            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                // Cells are numbered 1 to 18, so a cell's position is always its index plus one.
                m_aryEquiped[i] = new CEquipItemCell(i + 1);
            }
        }

        /// <summary>
        /// After the base request, asks the server for the gem inlay info of every position.
        /// RequestAllPartInfoDownMsg stores the reply in the equipment cells.
        /// </summary>
        public override void RequestBaseInfo()
        {
            base.RequestBaseInfo();
            JewelPartListUpMsg();
        }

        /// <summary>
        /// Restores cooldowns from the server. Per-item entries go through SetNormalItemUseCDTime
        /// with the item's type, total and alone_cd flag. Per-type entries are appended directly to
        /// the shared list.
        /// </summary>
        private void HandleNormalUseCDList(message.SSendItemCDMsg730 obj)
        {
            if (obj.itemIdCds != null)
            {
                for (int i = 0; i < obj.itemIdCds.Count; i++)
                {
                    if (obj.itemIdCds[i] != null)
                    {
                        ItemBaseData item = null;
                        // Ids with no item data are skipped, because the cooldown type, total and
                        // alone flag all come from that data.
                        AData<ItemBaseData>.Dict.TryGetValue(obj.itemIdCds[i].itemIdOrType, out item);
                        if (item != null)
                        {
                            // The server time is in milliseconds and is converted to whole seconds
                            // here. SetNormalItemUseCDTime multiplies it back by 1000, so any
                            // sub-second part is lost. For example, 2500 ms becomes 2 s, which
                            // becomes 2000 ms.
                            SetNormalItemUseCDTime(item.type, obj.itemIdCds[i].time / 1000, item.Type_CD_S, (item.alone_cd == 1), obj.itemIdCds[i].itemIdOrType);
                        }
                    }
                }
            }

            if (obj.itemTypeCds != null)
            {
                for (int i = 0; i < obj.itemTypeCds.Count; i++)
                {
                    if (obj.itemTypeCds[i] != null)
                    {
                        if (m_ltNormalItemCDTime != null)
                        {
                            CNormalItemCDTime itemCDTime = new CNormalItemCDTime();
                            int nTickCount = CTools.TickCount();
                            itemCDTime.nItemType = obj.itemTypeCds[i].itemIdOrType;//这个字段含义有变,表示需要cd的道具类型
                            itemCDTime.nStartTime = nTickCount;
                            // Type-based cooldowns are added as raw milliseconds without the
                            // seconds round trip. They are also always appended, never merged with
                            // an existing entry of the same type.
                            itemCDTime.nFinishTime = nTickCount + obj.itemTypeCds[i].time;
                            m_ltNormalItemCDTime.Add(itemCDTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a full snapshot of slot strengthen levels, Lingzhuang star levels and soul
        /// levels, then refreshes the strengthen badge and makes sure that badge follows later bag
        /// updates.
        /// </summary>
        private void HandleEquipPosLevel(message.SSendEquipPosLevelMsg729 msg)
        {
            // Each server position is matched to the cell with the same one-based position. A
            // position with no matching cell is ignored, and the break stops at the first match.
            for (int x = 0; x < msg.posLevels.Count; x++)
            {
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    if (m_aryEquiped[i].position == msg.posLevels[x].pos)
                    {
                        m_aryEquiped[i].strengthenLevel = msg.posLevels[x].level;
                        break;
                    }
                }
            }

            // All ten slots are rebuilt on every position-level message, with positions 1 to 10.
            // Earlier star and soul levels are therefore discarded, and GetLingzhuangByPosition
            // returns null for any position outside 1 to 10.
            _arrLingzhuang = new CLingzhuangInfo[10]; //暂时写死
            for (int i = 0; i < _arrLingzhuang.Length; i++)
            {
                _arrLingzhuang[i] = new CLingzhuangInfo();
                _arrLingzhuang[i].Position = i + 1;
            }

            if (msg.starLevels != null && msg.starLevels.Count > 0)
            {
                for (int i = 0; i < msg.starLevels.Count; i++)
                {
                    // Star levels are looked up by position in the array that was just rebuilt, so
                    // every entry starts at level 0 before this loop.
                    CLingzhuangInfo info = GetLingzhuangByPosition(msg.starLevels[i].pos);
                    // The server sends the star level as one number in units of six sub-levels.
                    // For example, 14 becomes star level 2 with sub-level 2.
                    int nStarLevel = msg.starLevels[i].level / 6;
                    int nSubStarLevel = msg.starLevels[i].level % 6;
                    info.Level = nStarLevel;
                    info.SubLevel = nSubStarLevel;
                }
            }

            if (msg.soulLevels != null && msg.soulLevels.Count > 0)
            {
                for (int i = 0; i < msg.soulLevels.Count; i++)
                {
                    // Soul levels are set directly from the snapshot. The soul level-up handler
                    // instead increments this value by one per result.
                    CLingzhuangInfo info = GetLingzhuangByPosition(msg.soulLevels[i].pos);
                    info.HunLevel = msg.soulLevels[i].level;
                }
            }
            // Recomputed here because the strengthen levels just changed and the badge reads them
            // from the cells.
            SetStrengThenRedPoint();
            // Removing the handler before adding it keeps exactly one subscription, even though
            // this message can arrive many times.
            EventOnBagUpdate -= UpDateStrengThenRedPoint;
            EventOnBagUpdate += UpDateStrengThenRedPoint;
        }

        /// <summary>
        /// Adapter that lets the strengthen badge follow every EventOnBagUpdate. The position-level
        /// handler keeps exactly one subscription.
        /// </summary>
        private void UpDateStrengThenRedPoint(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            SetStrengThenRedPoint();
        }

        /// <summary>
        /// For a successful pickup, spawns a flying effect when the local player picked up an item
        /// with a fly effect, and then reports the picked model id.
        /// </summary>
        private void HandlePickItemResultMsg(message.BPickResultMsg134 msg)
        {
            // Failed pickups produce neither an effect nor an event.
            if (msg.success)
            {
                ItemBaseData itemData = null;
                AData<ItemBaseData>.Dict.TryGetValue(msg.itemModelId, out itemData);

                CSprite itemSprite = m_iMoudlePlay.World.GetSprite(msg.roleId);
                if (itemSprite != null)
                {
                    // Only the local player's pickups get the effect, and only when the item data
                    // has drop_mod.fly_effect. Other players' pickups go straight to the event.
                    if ((itemSprite is CPlayerSelfSprite) && itemData != null && itemData.drop_mod != null && itemData.drop_mod.fly_effect != null)
                    {
                        CEffectSprite FlyEffectSprite = new CEffectSprite(m_iMoudlePlay);
                        FlyEffectSprite.Create((int)EDefaultData.EffectFlyEffect, itemSprite);
                        CAvatar newAvatar = new CAvatar(itemData.drop_mod.fly_effect);
                        FlyEffectSprite.ModelComponent.ChangeAvatar(newAvatar);
                        FlyEffectSprite.MechStatus.ChangeState(CSpriteStatusMechanism.T_SpriteStatus.E_Active);
                        FlyEffectSprite.TemplateData = itemData.drop_mod;
                        FlyEffectSprite.TargetItemTemplateData = itemData;
                        // The effect sprite carries the uuid and count of the pickup, as well as
                        // the drop and item templates, for its own use.
                        FlyEffectSprite.EquipId = msg.uuid;
                        FlyEffectSprite.Count = msg.num;
                        // The server sends the pickup point as x and y on the ground. It becomes
                        // client x and z with height 0, goes through MapConfig and GetScenePos,
                        // and is then raised by 0.7 on the y axis.
                        Vector3 pos = Vector3.zero;
                        MapConfig.Instance.ToClient(new Vector3(msg.pos.x, 0f, msg.pos.y), ref pos);
                        pos = CEngineTools.GetScenePos(pos);
                        FlyEffectSprite.Position = pos + new Vector3(0f, 0.7f, 0f);
                    }

                    // Raised for any sprite found by roleId, so listeners see other players'
                    // pickups too.
                    if (EventPickItemResult != null)
                    {
                        EventPickItemResult(msg.itemModelId);
                    }
                }
            }

        }

        /// <summary>
        /// Unregisters the same handler set Create registered, closes open UI logics, and clears
        /// the bag, cooldown, antique and new-item caches, together with the event subscriptions
        /// added elsewhere in this class.
        /// </summary>
        public override void Release()
        {
            //unregister events 
            ATPackage.Instance.UnregistResponseCallBack<message.SBagItemList112>((int)ProtocolId.Server.SBagItemList112, HandleBagItemList);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddNormalItemResult116>((int)ProtocolId.Server.SAddNormalItemResult116, HandleAddNormalItem);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddEquipResult118>((int)ProtocolId.Server.SAddEquipResult118, HandleAddEquipItem);

            ATPackage.Instance.UnregistResponseCallBack<message.SDelNormalItemResult121>((int)ProtocolId.Server.SDelNormalItemResult121, HandleDelNormalItem);
            ATPackage.Instance.UnregistResponseCallBack<message.SDelEquipResult123>((int)ProtocolId.Server.SDelEquipResult123, HandleDelEquipItem);
            ATPackage.Instance.UnregistResponseCallBack<message.SRemoveEquipsMsg676>((int)ProtocolId.Server.SRemoveEquipsMsg676, HandleBatchDelEquipItem);
    
            ATPackage.Instance.UnregistResponseCallBack<message.SAuthenticateEquipProMsg129>((int)ProtocolId.Server.SAuthenticateEquipProMsg129, HandleEquipPropUpdate);
            ATPackage.Instance.UnregistResponseCallBack<message.SRoleUseItemResult143>((int)ProtocolId.Server.SRoleUseItemResult143, HandleUseItemResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SRoleEquipItemList141>((int)ProtocolId.Server.SRoleEquipItemList141, HandleEquipItemList);
            ATPackage.Instance.UnregistResponseCallBack<message.SPutOffEquipResultMsg128>((int)ProtocolId.Server.SPutOffEquipResultMsg128, HandlePutOffEquipResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SPutOnEquipResultMsg126>((int)ProtocolId.Server.SPutOnEquipResultMsg126, HandlePutOnEquipResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.BRollDropMsg130>((int)ProtocolId.Server.BRollDropMsg130, HandleRollDropMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseMallSellItemMsg238>((int)ProtocolId.Server.SResponseMallSellItemMsg238, HandleItemInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddNormalItemResult116>((int)ProtocolId.Server.SAddNormalItemResult116, GetNormalItemFromServer);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddEquipResult118>((int)ProtocolId.Server.SAddEquipResult118, GetEquipItemFromToServer);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddAntiqueItemMsg465>((int)ProtocolId.Server.SAddAntiqueItemMsg465, HandleSAddAntiqueItemMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SDelAntiqueItemMsg466>((int)ProtocolId.Server.SDelAntiqueItemMsg466, HandleSDelAntiqueItemMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SAuthenticateAntiqueListMsg20050>((int)ProtocolId.Server.SAuthenticateAntiqueListMsg20050, HandleSAuthenticateAntiqueListMsg20050);
            ATPackage.Instance.UnregistResponseCallBack<message.SAuthenticateAntiqueMsg468>((int)ProtocolId.Server.SAuthenticateAntiqueMsg468, HandleSAuthenticateAntiqueMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SrepairAntiqueResultMsg619>((int)ProtocolId.Server.SrepairAntiqueResultMsg619, HandleRepairAntiqueResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.BPickResultMsg134>((int)ProtocolId.Server.BPickResultMsg134, HandlePickItemResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddLitimedTimeItemMsg500>((int)ProtocolId.Server.SAddLitimedTimeItemMsg500, HandleAddLimitedTimeItem);
            ATPackage.Instance.UnregistResponseCallBack<message.SRemoveLitimedTimeItemMsg501>((int)ProtocolId.Server.SRemoveLitimedTimeItemMsg501, HandleRemoveLimitedTimeItem);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddAmuletMsg538>((int)ProtocolId.Server.SAddAmuletMsg538, HandleAddAmuletItemMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SRemoveAmuletMsg539>((int)ProtocolId.Server.SRemoveAmuletMsg539, HandleRemoveAmuletItemMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddMountEquipMsg537>((int)ProtocolId.Server.SAddMountEquipMsg537, HandleAddMountEquipMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SDelMountEquipMsg542>((int)ProtocolId.Server.SDelMountEquipMsg542, HandleRemoveMountEquip);
            ATPackage.Instance.UnregistResponseCallBack<message.SReplaceEquipIdMsg617>((int)ProtocolId.Server.SReplaceEquipIdMsg617, OnRefreshRoleProperty);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendEquipPosLevelMsg729>((int)ProtocolId.Server.SSendEquipPosLevelMsg729, HandleEquipPosLevel);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendItemCDMsg730>((int)ProtocolId.Server.SSendItemCDMsg730, HandleNormalUseCDList);
            ATPackage.Instance.UnregistResponseCallBack<message.SAllPosInlayInfoResultMsg710>((int)ProtocolId.Server.SAllPosInlayInfoResultMsg710, RequestAllPartInfoDownMsg);//装备宝石镶嵌信息
            ATPackage.Instance.UnregistResponseCallBack<message.SSpiritualEquipStarUpResultMsg1574>((int)ProtocolId.Server.SSpiritualEquipStarUpResultMsg1574, HandleEquipStarupResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SRspLevelUpEquipSoulResultMsg1623>((int)ProtocolId.Server.SRspLevelUpEquipSoulResultMsg1623, HandleRspLevelUpEquipSoulResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SSpiritualEquipRebuildResultMsg1576>((int)ProtocolId.Server.SSpiritualEquipRebuildResultMsg1576, HandleEquipRebuildResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SUseCDKMsg1268>((int)ProtocolId.Server.SUseCDKMsg1268, HandleSUseCDKResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SGMGiftInfo2070>((int)ProtocolId.Server.SGMGiftInfo2070, HandleSGiftInfo);
            ATPackage.Instance.UnregistResponseCallBack<message.SExtraGradeNumRst2451>((int)ProtocolId.Server.SExtraGradeNumRst2451, HandleSExtraGradeNumRst2451);
            ATPackage.Instance.UnregistResponseCallBack<message.SEquipAutoStrengthPartResultMsg2444>((int)ProtocolId.Server.SEquipAutoStrengthPartResultMsg2444, HandleSEquipAutoStrengthPartResultMsg2444);
            ATPackage.Instance.UnregistResponseCallBack<message.SStrengthenEquipPosResultMsg728>((int)ProtocolId.Server.SStrengthenEquipPosResultMsg728, OnReceiveStrengthenPosSuccess);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddEightDiagramEquipMsg2486>((int)ProtocolId.Server.SAddEightDiagramEquipMsg2486, HandleAddEightDiagramEquipMsg2486);
            ATPackage.Instance.UnregistResponseCallBack<message.SDelEightDiagramEquipMsg2487>((int)ProtocolId.Server.SDelEightDiagramEquipMsg2487, HandleAddEightDiagramEquipMsg2487);
            ATPackage.Instance.UnregistResponseCallBack<message.SItemUseCount2534>((int)ProtocolId.Server.SItemUseCount2534, HandleSItemUseCount2534);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseBoxPreviewMsg2800>((int)ProtocolId.Server.SResponseBoxPreviewMsg2800, HandleSResponseBoxPreviewMsg2800);
            //法宝背包
            ATPackage.Instance.UnregistResponseCallBack<message.SAddSpiritStoneEquipMsg20120>((int)ProtocolId.Server.SAddSpiritStoneEquipMsg20120, HandleAddMountSpiritStoneMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SDelSpiritStoneEquipMsg20121>((int)ProtocolId.Server.SDelSpiritStoneEquipMsg20121, HandleDelMountSpiritStoneMsg);

            //release events & uis 
            if (m_iUiRollPointLogic != null && m_iUiRollPointLogic.IsShowing)
            {
                // The roll window is closed and dropped only when showing. The select box below is
                // closed whenever it exists.
                m_iUiRollPointLogic.Close();
                m_iUiRollPointLogic = null;
            }
            if(m_UiSelectBoxLogic != null)
            {
                m_UiSelectBoxLogic.Close();
                m_UiSelectBoxLogic = null;
            }
            if (m_ltBags != null)
            {
                // Bags are cleared, but the spirit stone bag list, the Lingzhuang array and the
                // lucky-bag counts are left as they are.
                m_ltBags.Clear();
            }
            if (m_MountPartList != null)
            {
                m_MountPartList.Clear();
                m_MountPartList = null;
            }

            if (m_ltNormalItemCDTime != null)
            {
                m_ltNormalItemCDTime.Clear();
            }

            if (m_ltNormalItemAloneCDTime != null)
            {
                m_ltNormalItemAloneCDTime.Clear();
            }
            if (m_antiqueList != null)
            {
                m_antiqueList.Clear();
                m_antiqueList = null;
            }
            if (m_dicItemNewMapNoBind != null)
            {
                m_dicItemNewMapNoBind.Clear();
            }
            if (m_dicItemNewMapBind != null)
            {
                m_dicItemNewMapBind.Clear();
            }
            if (m_dicItemNewEquipNoBind != null)
            {
                m_dicItemNewEquipNoBind.Clear();
            }
            if (m_dicItemNewEquipBind != null)
            {
                m_dicItemNewEquipBind.Clear();
            }

            // These handlers were added by RegisterRoleInfoEvents and by the gem inlay reply, so
            // they are removed here. The refining and strengthen handlers stay subscribed to
            // EventOnBagUpdate.
            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= RefreshHoleOpenLevel;
            MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= RefreshHoleOpenLevel;
            EventOnBagUpdate -= SetRedBagUpdate;

            m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinNumChanged;
            // Reset so the next antique badge update starts from the off state.
            bAntiqueAppraisal = false;
            base.Release();
        }

        /// <summary>
        /// Only the antique cache is dropped. It rebuilds from the current bags on its next read.
        /// </summary>
        public override void ReconnectSuccess()
        {
            m_antiqueList = null;
            base.ReconnectSuccess();
        }
        #endregion

        /// <summary>
        /// Last computed antique appraisal badge state. It is used together with LogicRedPoint's
        /// own state to skip recalculation in RefreshAntiqueAuthenticateRedPoint.
        /// </summary>
        private bool bAntiqueAppraisal =  false;    //古董鉴定红点 标记

        #region ItemLogic method

        /// <summary>
        /// The first id is always sent as antiqueId, so the list must hold at least one entry.
        /// authenticateType 1 sets the batch type and copies every id, the first included, into
        /// antiqueIds. Any other value sends a single request with type left at its default.
        /// </summary>
        public void SendCAuthenticateAntiqueMsg(List<string> AntiqueId,E_BagType type = E_BagType.Normal,int authenticateType = 0)
        {
            message.CAuthenticateAntiqueMsg467 msg = new message.CAuthenticateAntiqueMsg467();
            msg.antiqueId = AntiqueId[0];
            msg.bagType = (int)type;
            if (authenticateType == 1)
            {
                msg.type = authenticateType;
                for (int i = 0; i < AntiqueId.Count; i++)
                {
                    msg.antiqueIds.Add(AntiqueId[i]);
                }
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 获取背包列表
        /// </summary>
        public List<CBagInfo> GetBagList()
        {
            // Returns the live list itself, so callers see later replacements and must not modify
            // it.
            return m_ltBags;
        }

        /// <summary>
        /// 获取道具信息
        /// </summary>
        public CBagInfo GetBagByType(int nBagType)
        {
            // Returns the first bag of this type. Spirit stone bags are never found here because
            // they are stored in a separate list.
            for (int i = 0; i < m_ltBags.Count; i++)
            {

                if (m_ltBags[i] != null && m_ltBags[i].BagType == nBagType)
                {
                    return m_ltBags[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 获取法宝背包信息
        /// </summary>
        public CBagInfo GetSpiritsStoneBag()
        {
            // Only the first spirit stone bag is used. Null means none was received in the last
            // bag list.
            if (m_ltSpiritStoneBag != null && m_ltSpiritStoneBag.Count > 0)
            {
                return m_ltSpiritStoneBag[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first bag that holds any item with this model id. The count helpers count
        /// only in that bag, and null means no bag in m_ltBags holds the item.
        /// </summary>
        public CBagInfo GetBagByModelId(int modelId)
        {
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                List<CItemBaseInfo> items = m_ltBags[i].Items;
                if (items != null)
                {
                    for (int x = 0; x < items.Count; x++)
                    {
                        if (items[x].nModelId == modelId)
                        {
                            return m_ltBags[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing qualifies. An item qualifies when it
        /// has a nonzero gift id, is usable, and is either unbound or its gift template allows
        /// bound copies.
        /// </summary>
        public List<CItemBaseInfo> GetBagAllGift()
        {
            List<CItemBaseInfo> result = null;
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                List<CItemBaseInfo> bagItems = m_ltBags[i].Items;
                if (bagItems != null)
                {
                    for (int x = 0; x < bagItems.Count; x++)
                    {
                        CItemBaseInfo itemInfo = bagItems[x];
                        if (itemInfo.aModelData != null && itemInfo.aModelData.gift_id != 0 && itemInfo.IsCanUse)
                        {
                            if (itemInfo.aModelData.gift_template.allow_binded || itemInfo.bIsBind == false)
                            {
                                if (result == null)
                                {
                                    result = new List<CItemBaseInfo>();
                                }
                                result.Add(bagItems[x]);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each bag recomputes its VIP-dependent state, then listeners get an Init update with a
        /// null bag, just as after a full bag list.
        /// </summary>
        public override void VipLevelUpRefreshInfo()
        {
            base.VipLevelUpRefreshInfo();

            for (int i = 0; i < m_ltBags.Count; i++)
            {
                m_ltBags[i].VipLevelUpRefreshInfo();
            }

            if (EventOnBagUpdate != null)
            {
                EventOnBagUpdate(null, E_BagUpdateType.Init);
            }
        }

        /// <summary>
        /// Replaces all bag state from a full server snapshot, then notifies listeners with Init
        /// and recomputes every badge that depends on bag contents.
        /// </summary>
        private void HandleBagItemList(message.SBagItemList112 bagItemList)
        {
            // Both lists are cleared first, so bags missing from the new snapshot disappear
            // instead of lingering.
            m_ltBags.Clear();
            m_ltSpiritStoneBag.Clear();
            // Nulling the list makes the AntiqueList getter rebuild it lazily from the new bags on
            // its next read.
            m_antiqueList = null;
            for (int i = 0; i < bagItemList.bagItemInfos.Count; i++)
            {
                if (bagItemList.bagItemInfos[i] != null)
                {
                    // Bag type 7 goes to the separate spirit stone list, and bag type 5 is not
                    // stored in this class at all. Neither type appears in m_ltBags.
                    if (bagItemList.bagItemInfos[i].bagType != 5 && bagItemList.bagItemInfos[i].bagType != 7)
                    {
                        //勋章走自己的逻辑
                        CBagInfo bagInfo = new CBagInfo();
                        bagInfo.SetupFromServer(bagItemList.bagItemInfos[i]);
                        m_ltBags.Add(bagInfo);
                    }
                    else if (bagItemList.bagItemInfos[i].bagType == 7)
                    {
                        CBagInfo bagInfo = new CBagInfo();
                        bagInfo.SetupFromServer(bagItemList.bagItemInfos[i]);
                        m_ltSpiritStoneBag.Add(bagInfo);
                    }
                }
            }

            if (EventOnBagUpdate != null)
            {
                EventOnBagUpdate(null, E_BagUpdateType.Init);
            }

            // Init bypasses the early exits in RefreshAntiqueAuthenticateRedPoint, so the antique
            // badge is fully recalculated from the rebuilt list.
            RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType.Init);

            RdfiningRedPoint();

            CheckTittleRedPoint();
            CheckHideTreasureRedPoint();

            // Removing the handler before adding it stops a second bag-list message from stacking
            // a duplicate handler.
            EventOnBagUpdate -= UpdateRefiningRedPoint;
            EventOnBagUpdate += UpdateRefiningRedPoint;

            // The enchant badge is computed after the bags are rebuilt, because it reads enchant
            // items from them and eligible pieces from the worn slots.
            CheckEquipFumoRedPoint();

            //装备界面红点
            CheckEquipBreakThroughRedPoint();
        }

        /// <summary>
        /// Runs on every bag update once the first bag list has subscribed it, and refreshes the
        /// refining, break-through, title and hidden treasure badges.
        /// </summary>
        void UpdateRefiningRedPoint(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            RdfiningRedPoint();
            CheckEquipBreakThroughRedPoint();
            CheckTittleRedPoint();
            CheckHideTreasureRedPoint();
        }

        /// <summary>
        /// Recomputes the per-property refining flags on every piece returned by RefiningLogic, and
        /// sets the Refinery badge when any worn piece has a property that can be refined now.
        /// </summary>
        public void RdfiningRedPoint()
        {
             // When refining is locked, the badge is forced off without resetting per-property
             // flags.
             if (MoudlePlay.IsOpenFunction(E_UIForType.UI_Refining))
            {
                bool Refining = false;
                // The list may include unworn pieces. They have their property flags cleared but
                // can never raise the badge.
                List<CEquipItemInfo> aEquipItemInfo = m_iMoudlePlay.RefiningLogic.GetAllEquip();

                for (int i = 0; i < aEquipItemInfo.Count; i++)
                {
                    if (aEquipItemInfo[i].ltPropAdd != null && aEquipItemInfo[i].ltPropAdd.Count > 0)
                    {
                        for (int j = 0; j < aEquipItemInfo[i].ltPropAdd.Count; j++)
                        {
                            // Every property flag is cleared first, so unworn pieces never keep an
                            // old badge.
                            aEquipItemInfo[i].ltPropAdd[j].RefiningRedPoint = false;

                            if (aEquipItemInfo[i].bIsEquiped)
                            {
                                // A property whose refining level already reached
                                // refining_color_level_count keeps its cleared flag and is not
                                // evaluated.
                                if (aEquipItemInfo[i].ltPropAdd[j].nPropRefining < aEquipItemInfo[i].aModelData.equip.refining_color_level_count)
                                {

                                    RENLABEX.Data.EquipBaseData equipData = aEquipItemInfo[i].aModelData.equip;

                                    // The cost depends on the property's current refining level.
                                    // With no cost entries the flag stays false for this property.
                                    ItemNeed[] aCost = equipData.GetRefiningCost(aEquipItemInfo[i].ltPropAdd[j].nPropRefining);

                                    if (aCost != null && aCost.Length > 0)
                                    {
                                        bool bRefining = true;
                                        int nQuality = aEquipItemInfo[i].ltPropAdd[j].nPropQuility;
                                        // Properties with a quality below 4, including negative
                                        // ones, never raise the refining badge, whatever materials
                                        // are owned.
                                        if (nQuality < 0)
                                        {
                                            bRefining = false;
                                        }
                                        else if (nQuality < 4)
                                        {
                                            bRefining = false;
                                        }
                                        else
                                        {

                                            for (int m = 0; m < aCost.Length; m++)
                                            {
                                                // Each required material must be owned in full,
                                                // bound and unbound together. One shortage clears
                                                // the flag, and the loop still checks the rest.
                                                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aCost[m].nItemDataID) < aCost[m].nNumber)
                                                {
                                                    bRefining = false;
                                                }
                                            }

                                            int nMoney = 0;

                                            // The count of item 50000001, ignoring bind and
                                            // including currency lookup, is compared below with
                                            // the silverCost entry for this cost level.
                                            nMoney = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001);

                                            int nCrtCostLev = equipData.GetRefiningLevel(aEquipItemInfo[i].ltPropAdd[j].nPropRefining);
                                            // The silver cost is read only when the cost level is
                                            // a valid index. A missing entry is treated as a cost
                                            // of 0.
                                            ItemNeed aCoinCost = equipData.silverCost != null && equipData.silverCost.Length > nCrtCostLev && nCrtCostLev >= 0 ? equipData.silverCost[nCrtCostLev] : null;
                                            if ((aCoinCost != null ? aCoinCost.nNumber : 0) > nMoney)
                                            {
                                                bRefining = false;
                                            }
                                        }

                                        aEquipItemInfo[i].ltPropAdd[j].RefiningRedPoint = bRefining;
                                    }
                                }
                                if (aEquipItemInfo[i].ltPropAdd[j].RefiningRedPoint)
                                {
                                    Refining = true;
                                }
                            }

                        }
                    }
                }

                // The Refinery badge is set once for all pieces, then finingRedPoint lets open
                // refine windows redraw from the per-property flags.
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Refinery, Refining, false);
                if (finingRedPoint != null)
                {
                    finingRedPoint();
                }
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Refinery, false, false);
            }
        }
        /// <summary>
        /// When break-through is locked only the bag entry badge is cleared. The in-page badge is
        /// updated only on the open path.
        /// </summary>
        public void CheckEquipBreakThroughRedPoint()
        {
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_EquipBreakThrough))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThrough, false);
                return;
            }

            // One boolean from the break-through logic drives both the bag entry badge and the
            // in-page badge below.
            bool bRedPoint = MoudlePlay.LogicEquipBreakThrough.EquipBreakThrough.CheckRedPoint();

            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThrough, bRedPoint);//背包入口
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThroughPage, bRedPoint, true);//界面内红点
        }

        // 头衔红点
        public void CheckTittleRedPoint()
        {
            // The title badge is on if any of the four role-info checks reports something new:
            // backpack, title, head frame or chat bubble.
            bool bBacPackTip = MoudlePlay.RoleInfo.CheckBackPackRedPoint();
            bool bTittle = MoudlePlay.RoleInfo.CheckRedPointByTitle();
            bool bHeadFrameTItle = MoudlePlay.RoleInfo.IsHaveHeadFrameRedPoint();
            bool bChatPopTItle = MoudlePlay.RoleInfo.IsHaveChatPopRedPoint();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TittleRedPoint, bBacPackTip || bTittle || bHeadFrameTItle || bChatPopTItle);
        }

        /// <summary>
        /// Sets the enchant badge when some worn, eligible piece has an owned enchant item whose
        /// configured parts include that piece's part.
        /// </summary>
        private void CheckEquipFumoRedPoint()
        {
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_EquipFUMO))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipFumo, false);
                return;
            }
            bool bFumoRedPoint = true;
            //筛选所有可附魔装备
            List<CItemBaseCell> aEquips = new List<CItemBaseCell>();
            List<int> aEquipParts = new List<int>();
            // Only worn slots are considered. Pieces in bags cannot raise this badge.
            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                if (m_aryEquiped[i] != null && m_aryEquiped[i].Meta != null)
                {
                    var aE = m_aryEquiped[i].Meta as CEquipItemInfo;
                    // A piece can be enchanted only if it is not series 2, meets the configured
                    // quality floor, has no special properties yet, and is fully authenticated.
                    if (aE != null && aE.aModelData.equip.series != 2 && aE.aModelData.quality >= GameConfigData.Get().enchant_equip_quality
                        && aE != null && aE.ltPropSpecial != null && aE.ltPropSpecial.Count <= 0 && aE.eAuthenticateType == AuthenticateType.Complete)
                    {
                        aEquips.Add(m_aryEquiped[i]);
                        aEquipParts.Add(aE.EquipPart);
                    }
                }
            }
            // In this method bFumoRedPoint being true means no badge. The final call inverts it.
            bFumoRedPoint = aEquips.Count <= 0;
            if (!bFumoRedPoint)
            {
                //有装备可附魔,判定装备是否有道具
                //得到所有附魔道具
                var fumoItems = GetAllNormalItem();
                //筛选出附魔道具
                fumoItems = fumoItems.FindAll(p => p.Meta.aModelData.type == 58);
                // With eligible pieces but no enchant items, the badge stays off.
                bFumoRedPoint = fumoItems.Count <= 0;
                if (!bFumoRedPoint)
                {
                    //有附魔道具判定是否有装备对应道具
                    bFumoRedPoint = true;
                    for (int i = 0; i < fumoItems.Count; i++)
                    {
                        if (fumoItems[i].Meta != null && fumoItems[i].Meta.aModelData != null)
                        {
                            // para4 of the enchant item is the key into FuMoItemData. Items
                            // without an entry are ignored.
                            var id = fumoItems[i].Meta.aModelData.para4;
                            if (AData<FuMoItemData>.Dict.ContainsKey(id))
                            {
                              // A badge is shown once any enchant item targets at least one part
                              // among the worn eligible pieces.
                              var targetEquips =   aEquipParts.ToArray().Intersect(AData<FuMoItemData>.Dict[id].arr_enchant_part).ToArray();
                                if (targetEquips.Length >= 1)
                                {
                                    //筛选出符合的装备
                                    bFumoRedPoint = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipFumo, !bFumoRedPoint);
        }
        //预检查 物品是否符合附魔 条件
        private bool PreCheckFumoNormalItem(ItemBaseData _data)
        {
            // Lets the add, delete and wear handlers skip the enchant badge recalculation for
            // items that cannot affect it. A null item fails.
            if (_data == null)
                return false;
            if (_data.type != 58)
                return false;
            return true;
        }
        //预检查 装备是否符合附魔 条件
        private bool PreCheckFumoEquip(CEquipItemInfo _equip)
        {
            // Checks only the quality floor. The full test, including series, special properties
            // and authentication, runs in CheckEquipFumoRedPoint.
            if (_equip == null)
                return false;
            if (_equip.aModelData == null)
                return false;
            if (_equip.aModelData.quality < GameConfigData.Get().enchant_equip_quality)
                return false;
            return true;
        }

        /// <summary>
        /// Adds a stackable item to its bag, marks it new, notifies listeners, reports currency
        /// changes and refreshes the dependent badges and the pickup notice.
        /// </summary>
        private void HandleAddNormalItem(message.SAddNormalItemResult116 msg)
        {
            // Medal additions go to the medal logic and never enter a bag here.
            if (msg.bagType == (int)EBagType.MedalBag && msg.itemInfo != null)
            {
                m_iMoudlePlay.LogicMedal.OnAddMedalItem(msg.itemInfo.itemModelId);
                return;
            }

            // An unknown bag type or missing item info makes the whole message a no-op, apart from
            // the medal case above.
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null && msg.itemInfo != null)
            {

                // isbind of 1 means bound. Any other value counts as unbound.
                bool bIsBind = (msg.itemInfo.isbind == 1) ? true : false;

                CNormalItemInfo normalInfo = new CNormalItemInfo(msg.itemInfo);
                normalInfo.nCount = msg.itemInfo.itemCount;
                bool bNew = false;
                // bNew is filled even when AddItem fails. It selects CellAdd over CellUpdate for
                // the bag event below.
                if (bagInfo.AddItem(normalInfo, out bNew))
                {
                    // The new-item badge is keyed by model id and bind state, so adding to an
                    // existing stack marks it new again.
                    ChangeItemNewTip(msg.itemInfo.itemModelId, bIsBind, true);

                    if (EventNewItem != null)
                    {
                        EventNewItem(msg.itemInfo.itemModelId, bIsBind);
                    }
                }

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bNew)
                {
                    eType = E_BagUpdateType.CellAdd;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                // Listeners get their own instance built from the message, not the object that was
                // stored in the bag.
                CNormalItemInfo tempInfo = new CNormalItemInfo(msg.itemInfo);
                tempInfo.nCount = msg.itemInfo.itemCount;
                if (EventNewItemBase != null)
                {
                    // The count passed is the amount from this message, not the stack total.
                    EventNewItemBase(tempInfo, msg.isDropSprite, msg.itemInfo.itemCount, (EEquipAddType)msg.addType);
                }

                if (EventUpdateMaterial != null)
                {
                    EventUpdateMaterial(msg.itemInfo.itemModelId);
                }
                
                // Currency-type items are also reported as coin changes, with the old and new
                // amounts computed from the bag count.
                E_CoinType eCoinType = CTools.GetCurrencyType(msg.itemInfo.itemModelId);
                if (eCoinType != E_CoinType.None && MoudlePlay.EventCoinNumChanged != null)
                {
                    int nLastCoin = bagInfo.GetItemCountIgnoreBind(msg.itemInfo.itemModelId);
                    // The bag count already includes the new items, so the previous amount is the
                    // count minus the amount added. For example, 150 after adding 50 was 100.
                    MoudlePlay.EventCoinNumChanged(eCoinType, nLastCoin - msg.itemInfo.itemCount, nLastCoin);
                }

                // Any added item may affect skill badges, so the skill hook runs for every add,
                // whatever the item type.
                if (m_iMoudlePlay.LogicRedPoint != null && m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint != null)
                {
                    m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint();
                }

                ItemBaseData aItemData = null;
                AData<ItemBaseData>.Dict.TryGetValue(msg.itemInfo.itemModelId, out aItemData);

                // For mount and footmark items, para4 is passed on so the mount or footmark logic
                // can check ownership of that id.
                if (aItemData != null)
                {
                    if(aItemData.type == (int)EItemType.RideItem)
                    {
                        m_iMoudlePlay.LogicMount.ExistMountById(aItemData.para4);
                    }
                    if (aItemData.type == (int)EItemType.E_FootMarkItem)
                    {
                        m_iMoudlePlay.LogicFootMark.ExistFootMarkById(aItemData.para4);
                    }

                }

                // Only items that pass PreCheckFumoNormalItem trigger the enchant badge
                // recomputation, which scans all bags.
                if(PreCheckFumoNormalItem(aItemData))
                {
                    CheckEquipFumoRedPoint();
                }

                //背包红点
                CheckEquipBreakThroughRedPoint();

                CheckTittleRedPoint();
                CheckHideTreasureRedPoint();

                // The pickup notice is skipped for ground drops, when the server sets notShowTips,
                // and while the multi-item gain window is open.
                if (!msg.isDropSprite && !msg.notShowTips && !CGameMaster.Instance.MoudlePlay.GetMulit_ItemLogic.IsShowing)
                {
                    ItemBaseData tempItemData = null;
                    if (AData<ItemBaseData>.Dict.TryGetValue(msg.itemInfo.itemModelId, out tempItemData) && tempItemData != null &&
                        msg.itemInfo != null && tempItemData.name != null)
                    {
                        //获得XX道具x 个
                        string name = TxtData.GetItemNameFormatedByQuality(tempItemData.quality, tempItemData.name);
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), name, msg.itemInfo.itemCount));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a separate info from the message for EventNewNormalItem. It runs for every add
        /// message, independent of the bag bookkeeping.
        /// </summary>
        private void GetNormalItemFromServer(message.SAddNormalItemResult116 msg)
        {
            if (msg.itemInfo != null)
            {
                CNormalItemInfo info = new CNormalItemInfo(msg.itemInfo);
                if (EventNewNormalItem != null)
                {
                    EventNewNormalItem(info);
                }
            }
        }

        /// <summary>
        /// Only add type New produces EventNewEqupItem. Unequipping, drops and mail are ignored
        /// here.
        /// </summary>
        private void GetEquipItemFromToServer(message.SAddEquipResult118 msg)
        {
            if (msg.equipInfo != null && msg.addType == (int)EEquipAddType.New)
            {
                CEquipItemInfo info = new CEquipItemInfo(msg.equipInfo);
                if (EventNewEqupItem != null)
                {
                    EventNewEqupItem(info);
                }
            }
        }

        /// <summary>
        /// Adds one piece of equipment to its bag. Only New and DropItem adds get the new badge,
        /// the new-item events and the pickup notice.
        /// </summary>
        private void HandleAddEquipItem(message.SAddEquipResult118 result)
        {
            CBagInfo bagInfo = GetBagByType(result.bagType);
            if (bagInfo != null)
            {
                CEquipItemInfo equipInfo = new CEquipItemInfo(result.equipInfo);
                if (equipInfo != null)
                {
                    bool bNew = false;
                    if (bagInfo.AddItem(equipInfo, out bNew))
                    {
                        // Only New and DropItem additions count as new. Unequipping and mail
                        // deliveries add the item without a badge or a new-item event.
                        if (ItemIsNew((EEquipAddType)result.addType))
                        {
                            ChangeItemNewTip(equipInfo.strUid, equipInfo.bIsBind, true);

                            if (EventNewItem != null)
                            {
                                EventNewItem(equipInfo.nModelId, equipInfo.bIsBind);
                            }

                            if (EventNewItemBase != null)
                            {
                                EventNewItemBase(equipInfo, result.isDropSprite, 1, (EEquipAddType)result.addType);
                            }
                        }
                    }

                    // The backpack equipment badge is recomputed on every equipment add, new or
                    // not, because an unequipped piece can also be an upgrade.
                    SetRedPointState();

                    E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                    if (bNew)
                    {
                        eType = E_BagUpdateType.CellAdd;
                    }

                    if (EventOnBagUpdate != null)
                    {
                        EventOnBagUpdate(bagInfo, eType);
                    }

                    if (!result.isDropSprite && ItemIsNew((EEquipAddType)result.addType))
                    {
                        ItemBaseData itemData = equipInfo.aModelData;
                        string sName = TxtData.GetItemNameFormatedByQuality(itemData.quality, itemData.name);
                        string sCombine = null;
                        // For combined equipment, the combiner's name is prefixed to the notice.
                        // Otherwise the prefix is null and string concatenation treats it as
                        // empty.
                        if (equipInfo.CombineRoleId != 0)
                        {
                            sCombine = equipInfo.strCombineRoleName;
                        }
                        // No notice is shown while the multi-item gain window is open.
                        if (!CGameMaster.Instance.MoudlePlay.GetMulit_ItemLogic.IsShowing)
                        {
                            m_iMoudlePlay.ShowNotice(sCombine + string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                        }
                    }
                }
            }
        }

        // addType: 1新的装备，2卸载装备，3掉落物品，4邮件物品
        private bool ItemIsNew(EEquipAddType aEquipAddType)
        {
            // Unequipping and mail deliveries return false, as does None and any other value cast
            // from the server's integer.
            if (aEquipAddType == EEquipAddType.DropItem || aEquipAddType == EEquipAddType.New)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the amount given in the message from items that match model id, bind state and
        /// limit time, then mirrors the add handler's events and badge refreshes.
        /// </summary>
        private void HandleDelNormalItem(message.SDelNormalItemResult121 result)
        {
            CBagInfo bagInfo = GetBagByType(result.bagType);
            if (bagInfo != null)
            {
                // Deletion matches by model id, bind state and extended limit time, with the
                // server count as the amount to remove.
                CNormalItemInfo itemInfo = new CNormalItemInfo(result.itemModelId, (result.isbind == 1) ? true : false,result.extendLimitTime);
                itemInfo.nCount = result.itemCount;
                bool bDel = false;
                bagInfo.DelItem(itemInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                // CellDel is reported only when DelItem says a cell was emptied. A partial stack
                // removal reports CellUpdate.
                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                E_CoinType eCoinType = CTools.GetCurrencyType(result.itemModelId);
                if (eCoinType != E_CoinType.None && MoudlePlay.EventCoinNumChanged != null)
                {
                    int nLastCoin = bagInfo.GetItemCountIgnoreBind(result.itemModelId);
                    // The bag count already lacks the removed items, so the previous amount is the
                    // count plus the amount removed. For example, 100 after removing 50 was 150.
                    MoudlePlay.EventCoinNumChanged(eCoinType, nLastCoin + result.itemCount, nLastCoin);
                }

                if (EventOnDeleteNormalBag != null)
                {
                    EventOnDeleteNormalBag(itemInfo);
                }
                if (EventUpdateMaterial != null)
                {
                    EventUpdateMaterial(result.itemModelId);
                }

                // Only items that pass the enchant pre-check trigger the enchant badge
                // recomputation.
                if(PreCheckFumoNormalItem(itemInfo.aModelData))
                {
                    CheckEquipFumoRedPoint();
                }

                //背包红点
                CheckEquipBreakThroughRedPoint();

                CheckTittleRedPoint();
                CheckHideTreasureRedPoint();
            }
        }

        /// <summary>
        /// Deletes one piece by uid. The backpack equipment badge is recomputed only when the bag
        /// is the weapons bag.
        /// </summary>
        private void HandleDelEquipItem(message.SDelEquipResult123 result)
        {
            CBagInfo bagInfo = GetBagByType(result.bagType);
            if (bagInfo != null)
            {
                CEquipItemInfo itemInfo = new CEquipItemInfo(result.itemModelId, false, result.equipId);
                itemInfo.nCount = 1;
                
                bool bDel = false;
                bagInfo.DelItem(itemInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                if (result.bagType == (int)EBagType.Weapons)
                {
                    SetRedPointState();
                }
            }
        }

        /// <summary>
        /// Deletes many pieces by uid from one bag and sends a single bag update for the whole
        /// batch.
        /// </summary>
        private void HandleBatchDelEquipItem(message.SRemoveEquipsMsg676 result)
        {
            CBagInfo bagInfo = GetBagByType(result.bagType);

            if (bagInfo != null)
            {
                bool bDel = false;
                bool bSetDel = false;
                for (int i = 0; i < result.equipId.Count; i++)
                {
                    // A model id of 0 is used because batch deletion matches by equipment uid
                    // only.
                    CEquipItemInfo itemInfo = new CEquipItemInfo(0, false, result.equipId[i]);
                    itemInfo.nCount = 1;

                    bagInfo.DelItem(itemInfo, out bDel);
                    // CellDel is reported if at least one uid emptied a cell, even when later uids
                    // in the batch did not.
                    if (bDel && !bSetDel)
                    {
                        bSetDel = bDel;
                    }
                }
                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bSetDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                if (result.bagType == (int)EBagType.Weapons)
                {
                    SetRedPointState();
                }
            }
        }

        /// <summary>
        /// Routes an authentication property update to whichever copy holds the piece, checking
        /// bags first and worn slots second.
        /// </summary>
        private void HandleEquipPropUpdate(message.SAuthenticateEquipProMsg129 msg)
        {
            E_EquipPropUpdateType eType = E_EquipPropUpdateType.None;

            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    // The first bag that finds the piece ends the search, after the event and the
                    // badge refreshes.
                    if (bagInfo.UpdateEquipItemPropInfo(msg, out eType))
                    {
                        m_strEquipInfo = msg.equipId;
                        if (EventUpdateEquip != null)
                        {
                            EventUpdateEquip(eType);
                        }
                        SetRedPointState();
                        RdfiningRedPoint();
                        return;
                    }
                }
            }

            // Equipment that is in no bag is looked up among the worn slots. Only that path also
            // refreshes the break-through and enchant badges.
            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                CItemBaseCell baseCell = m_aryEquiped[i];
                if (baseCell != null)
                {
                    CEquipItemInfo equipInfo = baseCell.Meta as CEquipItemInfo;
                    if (equipInfo != null && equipInfo.strUid == msg.equipId)
                    {
                        // Worn pieces are not in any bag, so the static overload updates the info
                        // object directly.
                        CBagInfo.UpdateEquipItemPropInfo(equipInfo, msg, out eType);
                        m_strEquipInfo = msg.equipId;
                        if (EventUpdateEquip != null)
                        {
                            EventUpdateEquip(eType);
                        }
                        SetRedPointState();
                        RdfiningRedPoint();
                        CheckEquipBreakThroughRedPoint();

                        if(PreCheckFumoEquip(equipInfo))
                        {
                            CheckEquipFumoRedPoint();
                        }
                        return;
                    }
                }
            }

            // When the uid matched nothing, the equipment and refining badges are still refreshed.
            SetRedPointState();
            RdfiningRedPoint();
        }

        /// <summary>
        /// Reacts to the server's use result by starting the cooldown, running item-specific
        /// effects and playing the use sound. Ids with no item data are ignored entirely.
        /// </summary>
        private void HandleUseItemResult(message.SRoleUseItemResult143 result)
        {
            ItemBaseData item = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(result.itemId, out item))
            {
                if (result.result == (int)MessageUseItemResult.SUCCESS)
                {
 
                    if (item != null)
                    {
                        // A fresh use restarts the full configured cooldown: both left and total
                        // time are Type_CD_S. For example, with 30 the item is blocked for 30 s of
                        // ticks.
                        SetNormalItemUseCDTime(item.type, item.Type_CD_S, item.Type_CD_S, (item.alone_cd == 1), item.iId);
                        if (EventNormalItemUseCDTimeUpdate != null)
                        {
                            EventNormalItemUseCDTimeUpdate(item.type, item.Type_CD_S);
                        }
                    }

                    // Only the string "0" skips the main-window trigger.
                    if (item.loading_info != "0")
                    {
                        m_iMoudlePlay.UIMainWndButton.OnTriggerItemResult(item);
                    }

                    if (EventUseItemSuccess != null)
                    {
                        EventUseItemSuccess(result.itemId, result.isBind == 1);
                    }

                    // Radar use stops the local player, blocks organ operation through a secondary
                    // state, and plays effect 91100733.
                    if (item.type == (int)EItemType.Radar && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
                    {
                        m_iMoudlePlay.World.Self.Stop();
                        m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(
                          CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan);
                        m_iMoudlePlay.World.Self.PlayEffect(91100733);
                    }
                    else if (item.type == (int)EItemType.E_LuckyBag && item.ItemExtendData != null)
                    {
                        //神秘宝箱
                        if (DicLuckyBagItems.ContainsKey(result.itemId))
                        {
                            // The local use count is advanced so that the remaining-use notice is
                            // right before the next server snapshot arrives.
                            DicLuckyBagItems[result.itemId] += result.usenum;
                        }
                        else
                        {
                            DicLuckyBagItems.Add(result.itemId, result.usenum);
                        }

                        if (!item.ItemExtendData.IsUnLimitUse)
                        {
                            // The count read here already includes the use just added, so the
                            // remaining uses are limit minus count, never below 0. For example, a
                            // limit of 5 after 3 uses shows 2.
                            int iNowUse = GetLuckyBagUsedCount(item.iId);
                            int iCanUse = item.ItemExtendData.nUseLimit;
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID((int)STRINGID.STRINGID_STOREBOX_LEFT, System.Math.Max(0, iCanUse - iNowUse)));
                        }
                    }
                    else if (item.type == (int)EItemType.CallBoss && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && result.result == 1)
                    {
                        //诸神召集令（召唤BOSS令），使用成功后，提示“玩家XXX联合期待已久的英雄，开启诛神战”
                        if (MoudlePlay.UIBagLogic.IsShowing && EventCallBossCloseBagDes != null)
                        {
                            EventCallBossCloseBagDes();
                        }
                        // The boss countdown is four seconds long.
                        ShowEnterExpeditionCountDown(4f);
                        if (EventCallBossEffect != null)
                        {
                            EventCallBossEffect();
                        }
                    }
                }

                // The failure notice for photo and video items is shown regardless of the SUCCESS
                // branch above.
                if (item.type == (int)EItemType.E_Photo || item.type == (int)EItemType.Video)
                {
                    if (result.result == (int)MessageUseItemResult.FAILED)
                    {
                        m_iMoudlePlay.ShowNotice(9009187);
                    }
                }

                // The use sound and the title badge run for every known item, whether the use
                // succeeded or failed.
                PlayItemUseSound(item);
                CheckTittleRedPoint();
            }
        }

        /// <summary>
        /// 召唤BOSS进入诛神战倒计时
        /// </summary>
        /// <param name="nLeftTime"></param>
        private void ShowEnterExpeditionCountDown(float nLeftTime)
        {
            float fValue = nLeftTime;
            // The float seconds are also passed truncated to an int as the count, together with
            // 0.7 as the last argument.
            MoudlePlay.UICountDownLogic.Open(fValue, E_CountDownType.StartBattle, (int)fValue, 0.7f);
        }

        /// <summary>
        /// Loads worn equipment from the server. Entries are placed by position and marked worn,
        /// and slots not named in the message keep whatever they held.
        /// </summary>
        private void HandleEquipItemList(message.SRoleEquipItemList141 msg)
        {
            if (msg.equipItemInfos != null)
            {
                for (int i = 0; i < msg.equipItemInfos.Count; i++)
                {
                    message.EquipItemInfo eqInfo = msg.equipItemInfos[i];
                    if (eqInfo != null)
                    {
                        // Server positions are 1-based. Entries outside 1 to 18 are ignored.
                        int index = eqInfo.postion - 1;
                        if (index >= 0 && index < m_aryEquiped.Length)
                        {
                            CEquipItemInfo info = new CEquipItemInfo(eqInfo);
                            info.bIsEquiped = true;
                            m_aryEquiped[eqInfo.postion - 1].SetItem(info);
                        }
                    }
                }

                // This subscribes on every equip list, and SelfEnterScene removes itself the first
                // time it fires.
                m_iMoudlePlay.World.EventSelfEnterScene += SelfEnterScene;
                // The badges that read worn slots are refreshed once after the whole list is
                // applied.
                RdfiningRedPoint();
                CheckEquipFumoRedPoint();
                CheckEquipBreakThroughRedPoint();
            }
        }

        /// <summary>
        /// The bag named in the message must exist, but the piece is looked up only in the worn
        /// slots.
        /// </summary>
        private void HandlePutOffEquipResultMsg(message.SPutOffEquipResultMsg128 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);

            if (m_aryEquiped != null && bagInfo != null)
            {
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    CItemBaseCell baseCell = m_aryEquiped[i];
                    if (baseCell != null)
                    {
                        CEquipItemInfo info = baseCell.Meta as CEquipItemInfo;
                        if (info != null && info.strUid == msg.equipId)
                        {
                            info.bIsEquiped = false;
                            // The slot is emptied before the event, so listeners see the cell
                            // without the removed piece.
                            m_aryEquiped[i].SetItem(null);

                            if (EventEquipedChange != null)
                            {
                                // The event receives the zero-based index and the now empty cell.
                                EventEquipedChange(i, m_aryEquiped[i]);
                            }

                            //更新红点（装备红点、强化红点）
                            RdfiningRedPoint();
                            SetStrengThenRedPoint();
                            if(PreCheckFumoEquip(info))
                            {
                                CheckEquipFumoRedPoint();
                            }
                            CheckEquipBreakThroughRedPoint();
                            return;
                        }
                    }
                }
            }

            // When no slot matched, the refining and strengthen badges are still refreshed.
            RdfiningRedPoint();
            SetStrengThenRedPoint();
        }

        /// <summary>
        /// The bag is derived from the item's model id. The piece is taken from that bag by uid,
        /// marked worn and placed in the slot at the given position.
        /// </summary>
        private void HandlePutOnEquipResultMsg(message.SPutOnEquipResultMsg126 msg)
        {
            CBagInfo bagInfo = GetBagByType(ItemBaseData.GetBagType(msg.itemModelId));
            if (m_aryEquiped != null && bagInfo != null)
            {
                CEquipItemInfo equipInfo = bagInfo.GetByStrId(msg.equipId) as CEquipItemInfo;
                if (equipInfo != null)
                {
                    equipInfo.bIsEquiped = true;
                    // Server positions are 1-based. An out-of-range index still marks the item as
                    // worn but fills no slot.
                    int nEquipIndex = msg.postion - 1;

                    if (nEquipIndex < m_aryEquiped.Length && nEquipIndex >= 0)
                    {
                        m_aryEquiped[nEquipIndex].SetItem(equipInfo);
                        if (EventEquipedChange != null)
                        {
                            EventEquipedChange(nEquipIndex, m_aryEquiped[nEquipIndex]);
                        }
                    }

                    if(PreCheckFumoEquip(equipInfo))
                    {
                        CheckEquipFumoRedPoint();
                    }
                    CheckEquipBreakThroughRedPoint();
                }
            }
        }

        /// <summary>
        /// The deadline is remainTime added to the current tick count, so it uses
        /// CTools.TickCount's units. For example, at tick 5000 a remainTime of 30000 gives 35000.
        /// </summary>
        private void HandleRollDropMsg(message.BRollDropMsg130 msg)
        {
            CRollItemInfo itemInfo = new CRollItemInfo();
            itemInfo.nRollID = msg.dropId;
            itemInfo.nTemplateDataID = msg.itemModelId;
            itemInfo.nNum = msg.num;
            itemInfo.bBind = msg.bind;
            itemInfo.nEndTime = CTools.TickCount() + msg.remainTime;

            // The roll window is opened first, and then the roll is handed to listeners.
            if (!UIRollPoint.IsShowing)
            {
                UIRollPoint.Open();
            }
            
            if (EventReceiveOneRollInfo != null)
            {
                EventReceiveOneRollInfo(itemInfo);
            }
        }

        /// <summary>
        /// Null items are ignored. Non-expired items send nothing.
        /// </summary>
        public void CheckItemInfoUpdate(CItemBaseInfo aItemInfo)
        {
            if (aItemInfo == null)
            {
                return;
            }

            // An expired item makes the client ask the server again, and the reply updates the
            // expiry and float value.
            if (aItemInfo.CheckExpire() == false)
            {
                // 失效通知服务器
                message.CRequestMallSellItemMsg237 msg = new message.CRequestMallSellItemMsg237();
                msg.itemId = aItemInfo.nModelId;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// Only the first bag holding the model id is updated, and every item there with that model
        /// id gets the new expiry and float value.
        /// </summary>
        private void HandleItemInfoUpdate(message.SResponseMallSellItemMsg238 msg)
        {
            CBagInfo aBagInfo = GetBagByModelId(msg.itemId);

            if (aBagInfo == null)
            {
                return;
            }

            List<CItemBaseInfo> items = aBagInfo.Items;
            if (items == null)
            {
                return;
            }

            CItemBaseInfo itemInfo = null;
            for (int i = 0; i < items.Count; i++)
            {
                itemInfo = items[i];
                if (itemInfo != null && itemInfo.nModelId == msg.itemId)
                {
                    // Every stack with this model id gets the same expiry. The event receives the
                    // last item scanned.
                    itemInfo.SetExpireTime(msg.lastUpdateTime);
                    itemInfo.nFloat = msg.floatValue;
                }
            }

            if (EventItemMetaInfoUpdate != null)
            {
                EventItemMetaInfoUpdate(itemInfo);
            }
        }

        /// <summary>
        /// Each dependency is checked in turn, so a missing module, audio player, item or empty
        /// use_sfx just skips the sound.
        /// </summary>
        private void PlayItemUseSound(ItemBaseData aItem)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            if (m_iMoudlePlay.Master == null)
            {
                return;
            }
            if (m_iMoudlePlay.Master.AudioPlay == null)
            {
                return;
            }
            if (aItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(aItem.use_sfx))
            {
                return;
            }
            m_iMoudlePlay.Master.AudioPlay.Play(aItem.use_sfx, CLogicAudioPlay.AudioType.Effect);
        }

        /// <summary>
        /// Looks up the item data and delegates to the other overload. Unknown ids play nothing.
        /// </summary>
        private void PlayItemDelSound(int nId)
        {
            if (AData<ItemBaseData>.Dict == null)
            {
                return;
            }
            if (AData<ItemBaseData>.Dict.ContainsKey(nId) == false)
            {
                return;
            }
            ItemBaseData aItemData = AData<ItemBaseData>.Dict[nId];
            if (aItemData == null)
            {
                return;
            }
            PlayItemDelSound(aItemData);
        }

        private void PlayItemDelSound(ItemBaseData aItem)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            if (m_iMoudlePlay.Master == null)
            {
                return;
            }
            if (m_iMoudlePlay.Master.AudioPlay == null)
            {
                return;
            }
            if (aItem == null)
            {
                return;
            }
            // Unlike use_sfx, only null is rejected here, so an empty off_sfx string is still
            // passed to Play.
            if (aItem.off_sfx == null)
            {
                return;
            }
            m_iMoudlePlay.Master.AudioPlay.Play(aItem.off_sfx, CLogicAudioPlay.AudioType.Effect);
        }

        /// <summary>
        /// Four per-role special item ids, loaded lazily from local settings on first read.
        /// </summary>
        public int[] SpecialItemsArray
        {
            get
            {
                if (m_arySpecialItems == null)
                {
                    m_arySpecialItems = ReadSpecialItems();
                }
                return m_arySpecialItems;
            }
            // The array keeps its length of four. A shorter or null value zeroes the missing
            // slots, and a longer value has its extra entries ignored.
            set
            {
                bool bChange = false;
                if (m_arySpecialItems == null)
                {
                    m_arySpecialItems = ReadSpecialItems();
                }
                // Slots with no matching input are reset to 0. Storage and the update event fire
                // only when some slot actually changed.
                for (int i = 0; i < m_arySpecialItems.Length; i++)
                {
                    if (value == null || i >= value.Length)
                    {
                        m_arySpecialItems[i] = 0;
                        bChange = true;
                    }
                    else if (m_arySpecialItems[i] != value[i])
                    {
                        bChange = true;
                        m_arySpecialItems[i] = value[i];
                    }
                }
                if (bChange)
                {
                    if (EventUpdateSpecialItem != null)
                    {
                        EventUpdateSpecialItem();
                    }
                    StringBuilder ss = new StringBuilder();
                    for (int i = 0; i < m_arySpecialItems.Length; i++)
                    {
                        ss.Append(m_arySpecialItems[i]);
                        ss.Append(",");
                    }
                    // The key is prefixed with the role id, so each character keeps its own list.
                    LocalSettingHelper.SetString(m_iMoudlePlay.RoleInfo.RoleId + m_strSpecialItemKey, ss.ToString());
                }
            }
        }

        /// <summary>
        /// Fixed at four slots, matching the length the setter keeps.
        /// </summary>
        int[] ReadSpecialItems()
        {
            // Four slots are persisted per role as a comma list such as "12,0,7,0,". Extra entries
            // are ignored and missing ones stay 0.
            int[] result = new int[4];
            string sItems = LocalSettingHelper.GetString(m_iMoudlePlay.RoleInfo.RoleId + m_strSpecialItemKey);
            if (sItems != null)
            {
                string[] arySplit = sItems.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arySplit != null)
                {
                    for (int i = 0; i < arySplit.Length; i++)
                    {
                        if (result.Length > i)
                        {
                            // A non-numeric entry makes int.Parse throw, and the exception
                            // propagates to the caller of SpecialItemsArray.
                            result[i] = int.Parse(arySplit[i]);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Backing array for SpecialItemsArray. It is null until first read or write and then
        /// always has length four.
        /// </summary>
        private int[] m_arySpecialItems;

        /// <summary>
        /// Raised by the SpecialItemsArray setter before saving, and only when some slot changed.
        /// </summary>
        public DelegateUpdateSpecialItem EventUpdateSpecialItem = null;

        public delegate void DelegateUpdateSpecialItem();
        /// <summary>
        /// Starts or restarts a cooldown. bAloneCd picks the per-item list, otherwise the per-type
        /// list is used. A matching entry is reset in place, and without one a new entry is
        /// appended.
        /// </summary>
        public void SetNormalItemUseCDTime(int nType, int nLeftTimeS, int nTotalTimeS, bool bAloneCd, int nItemId)
        {
            List<CNormalItemCDTime> aNormalItemCDTime = null;

            if (bAloneCd)
            {
                aNormalItemCDTime = m_ltNormalItemAloneCDTime;
            }
            else
            {
                aNormalItemCDTime = m_ltNormalItemCDTime;
            }

            // Both lists are created with the class and only cleared by Release, so this check
            // always passes in practice.
            if (aNormalItemCDTime != null)
            {
                bool bModify = false;
                CNormalItemCDTime itemCDTime = null;
                for (int i = 0; i < aNormalItemCDTime.Count; i++)
                {
                    itemCDTime = aNormalItemCDTime[i];
                    if (itemCDTime != null)
                    {
                        // Alone cooldowns are keyed by item id and shared cooldowns by item type,
                        // so only one entry per key is ever updated.
                        bool bSameTypeAndId = (bAloneCd && itemCDTime.nItemId == nItemId);
                        if (!bAloneCd && itemCDTime.nItemType == nType)
                        {
                            bSameTypeAndId = true;
                        }
                        if (bSameTypeAndId)
                        {
                            int nTickCount = CTools.TickCount();
                            itemCDTime.nStartTime = nTickCount;
                            // Finish time is measured in tick milliseconds. For example, a 30 s
                            // cooldown started at tick 1000 finishes at tick 31000.
                            itemCDTime.nFinishTime = nTickCount + nLeftTimeS * 1000;
                            itemCDTime.nTotalTime = nTotalTimeS;//单位为秒
                            bModify = true;
                            break;
                        }
                    }
                }

                // A new entry records both id and type, so it can later be matched in either list.
                if (!bModify)
                {
                    itemCDTime = new CNormalItemCDTime();
                    int nTickCount = CTools.TickCount();
                    itemCDTime.nItemId = nItemId;
                    itemCDTime.nItemType = nType;
                    itemCDTime.nStartTime = nTickCount;
                    itemCDTime.nFinishTime = nTickCount + nLeftTimeS * 1000;
                    itemCDTime.nTotalTime = nTotalTimeS;//单位为秒
                    aNormalItemCDTime.Add(itemCDTime);
                }
            }
        }

        /// <summary>
        /// Alone cooldowns are matched by item id. Shared ones are matched by the item's type.
        /// </summary>
        public CNormalItemCDTime GetNormalItemUseCDTime(int nType, bool bAloneCd, int nItemId, int nSameTime = 0)
        {
            // Returns the first matching entry, or null when none exists.
            if (bAloneCd)
            {
                if (m_ltNormalItemAloneCDTime != null)
                {
                    CNormalItemCDTime itemInfoTime = null;
                    for (int i = 0; i < m_ltNormalItemAloneCDTime.Count; i++)
                    {
                        itemInfoTime = m_ltNormalItemAloneCDTime[i];
                        if (itemInfoTime != null && itemInfoTime.nItemId == nItemId)
                        {
                            return itemInfoTime;
                        }
                    }

                }
                return null;
            }
            else
            {
                if (m_ltNormalItemCDTime != null)
                {
                    CNormalItemCDTime itemInfoTime = null;
                    for (int i = 0; i < m_ltNormalItemCDTime.Count; i++)
                    {
                        itemInfoTime = m_ltNormalItemCDTime[i];
                        if (itemInfoTime != null && itemInfoTime.nItemType == nType)
                        {
                            // Every lookup of a shared-type cooldown overwrites its stored total
                            // with the caller's nSameTime.
                            itemInfoTime.nTotalTime = nSameTime;
                            return itemInfoTime;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An item is sellable when its item data has a positive sell value. A null item or missing
        /// data is not sellable.
        /// </summary>
        public bool CheckItemSell(CItemBaseInfo info)
        {
            if (info != null)
            {
                ItemBaseData aItemData = info.aModelData;
                if (aItemData != null && aItemData.sell > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// SkipTimes items pass even if AllowUse is false. nSameTime is Type_CD_S, so checking a
        /// shared cooldown also stores that total on the entry.
        /// </summary>
        public bool CheckItemUse(ItemBaseData itemData)
        {
            if (itemData != null)
            {
                if (itemData.AllowUse || itemData.type == (int)EItemType.SkipTimes)
                {
                    CNormalItemCDTime useCdTime = GetNormalItemUseCDTime(itemData.type, (itemData.alone_cd == 1), itemData.iId, itemData.Type_CD_S);

                    // An item counts as usable once the finish tick is at or before the current
                    // tick, or when it has no entry.
                    if (useCdTime == null || useCdTime.nFinishTime <= CTools.TickCount())
                    {
                        return true;
                    }
                    // On cooldown the notice 90095375 is shown before returning false. Items that
                    // are not allowed return false with no notice.
                    m_iMoudlePlay.ShowNotice(90095375);
                }
            }
            return false;
        }

        /// <summary>
        /// The sale sound plays before sending. The requested count is not checked against the
        /// stack size here.
        /// </summary>
        public void SellNormalItem(CNormalItemInfo info, int nCount)
        {
            if (info != null && CheckItemSell(info))
            {
                message.CSellNormalItem113 msg = new message.CSellNormalItem113();
                msg.itemModelId = info.nModelId;
                msg.itemCount = nCount;
                msg.isbind = (info.bIsBind) ? 1 : 0;
                PlayItemDelSound(info.aModelData);
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        /// <param name="itemData"></param>
        /// <param name="nCount"></param>
        /// <param name="nBind">-1 普通使用 0为不绑定道具优先  1为绑定道具优先</param>
        /// <param name="param"></param>
        private void _UseNormalItem(ItemBaseData itemData, int nCount, int nBind, params int[] param)
        {
            // Every use must pass CheckItemUse first. The item type then selects a special flow,
            // and types that match no branch fall through to a plain use request at the end.
            if (CheckItemUse(itemData))
            {
                // Whether the current world allows this item. Only the photo and video branch
                // reads it.
                bool bIsWorldItem = itemData.CheckWorldCanUse(m_iMoudlePlay.World.DatWorldTemplate.iId);
                if (itemData.type == (int)EItemType.E_Photo || itemData.type == (int)EItemType.Video)
                {
                    if (!bIsWorldItem)
                    {
                        WorldData aWorldData = null;
                        // The refusal notice names the first world in world_limited. With no list
                        // or unknown world data, the refusal is silent.
                        if (itemData.world_limited != null && itemData.world_limited.Length != 0)
                        {
                            AData<WorldData>.Dict.TryGetValue(itemData.world_limited[0], out aWorldData);
                        }
                        if (aWorldData != null)
                        {
                            m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_CANNOT_USE_OTHER_MAP_TIPS), aWorldData.name));
                        }
                    }
                    else
                    {
                        if (itemData.type == (int)EItemType.E_Photo)
                        {
                            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Photo, itemData.iId, nBind);
                        }
                        else if (itemData.type == (int)EItemType.Video)
                        {
                            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Video, itemData.iId, nBind);
                        }
                    }
                }
                else if (itemData.type == (int)EItemType.E_Combine)
                {
                    // Only combine items with a negative para5 are checked and sent from here.
                    // Others fall through without a request.
                    if (itemData.para5 < 0)
                    {//服务器进行配置变更,para5之前是数值的合成道具,现在改成材料兼容消耗道具的形式
                        // Only combine items with a negative para5 get here. para4 is the
                        // CombineItemData key holding materials and gold, silver and vitality
                        // costs.
                        CombineItemData combineCostAndData = AData<CombineItemData>.Dict[itemData.para4];
                        if (combineCostAndData != null)
                        {
                            if (combineCostAndData.ltCombineItemInfo != null && combineCostAndData.ltCombineItemInfo.Length > 0)
                            {
                                for (int i = 0; i < combineCostAndData.ltCombineItemInfo.Length; i++)
                                {
                                    // Each material must be owned in full, bound and unbound
                                    // together. The first shortage shows 90090652 and stops.
                                    if (GetItemCountIgnoreBind(combineCostAndData.ltCombineItemInfo[i].nItemId) < combineCostAndData.ltCombineItemInfo[i].nItemCount)
                                    {
                                        m_iMoudlePlay.ShowNotice(90090652);
                                        return;
                                    }
                                }
                            }
                            //因为合成还需要进行金币消耗,所以先进行一次金币数额有效性检查
                            if(m_iMoudlePlay.RoleInfo.Gold < combineCostAndData.nGold_cost)
                            {
                                m_iMoudlePlay.ShowNotice(90090652);
                                return;
                            }
                            //因为合成还需要进行银币消耗,所以先进行一次银币数额有效性检查
                            if (m_iMoudlePlay.RoleInfo.Silver < combineCostAndData.nCoin_cost)
                            {
                                m_iMoudlePlay.ShowNotice(90090652);
                                return;
                            }
                            //因为合成还需要进行精力消耗,所以先进行一次精力数额有效性检查
                            if (m_iMoudlePlay.RoleInfo.Vitality < combineCostAndData.nVitality_cost)
                            {
                                m_iMoudlePlay.ShowNotice(90090652);
                                return;
                            }
                        }
                        //其他的在服务器侧进行监测
                        SendUseItemToServer(itemData, nCount, nBind);
                    }
                }
                else if (itemData.type == (int)EItemType.EnchantingReel)
                {
                    if (itemData.aUseConfig != null)
                    {
                        // Direct use sends the request. Any other use type opens the configured UI
                        // with its two parameters instead.
                        if (itemData.aUseConfig.eUseType == ItemBaseData.E_ItemUseType.Direct)
                        {
                            SendUseItemToServer(itemData, nCount, nBind);
                        }
                        else
                        {
                            GotoUI aGotoUI = itemData.aUseConfig.aGotoUi;
                            m_iMoudlePlay.OpenUiForType(aGotoUI.eType, aGotoUI.nPara1, aGotoUI.nPara2);
                        }
                    }
                }
                else if (itemData.type == (int)EItemType.BackWingCashbackTicket || itemData.type == (int)EItemType.BackWingChangeReel
                 || itemData.type == (int)EItemType.MountCashbackTicket || itemData.type == (int)EItemType.FootmarkCashbackTicket)
                {
                    // Both existence flags are stored on LogicBackWing before the permanent flag
                    // decides between the confirm box and a direct send.
                    m_iMoudlePlay.LogicBackWing.bExistItem = m_iMoudlePlay.LogicBackWing.IsExistItem(itemData.iId, (EItemType)itemData.type);
                    m_iMoudlePlay.LogicBackWing.bExistPersistantItem = m_iMoudlePlay.LogicBackWing.IsExistPermanentItem(itemData.iId, (EItemType)itemData.type);

                    // A cashback box appears only if a permanent version already exists. Otherwise
                    // the item is used directly.
                    if (m_iMoudlePlay.LogicBackWing.bExistPersistantItem)
                    {
                        UiMessageBoxWithItemLogic.DelegateBtnCallback callBack = delegate()
                        {
                            SendUseItemToServer(itemData, nCount, nBind);
                            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                        };

                        m_iMoudlePlay.LogicBackWing.ShowCashbackBox(itemData, callBack);
                    }
                    else
                    {
                        SendUseItemToServer(itemData, nCount, nBind);
                    }
                }
                else if (itemData.type == (int)EItemType.UseSkill)
                {
                    // Skill items are sent only when the local player has the self skill
                    // mechanism, the skill template exists and a target is selected. The target's
                    // sprite id and type become the two parameters.
                    if (MoudlePlay.World.Self.MechSkill is CSelfSkillMechanism)
                    {
                        SkillTemplate skill = null;
                        if (AData<SkillTemplate>.Dict.TryGetValue(itemData.para4, out skill))
                        {
                            CSprite target = m_iMoudlePlay.InteractionAimLogic.GetSkillSelectedTargets(skill, MoudlePlay.World.Self);
                            if (target != null)
                            {
                                SendUseItemToServer(itemData, nCount, nBind, new int[2] { target.SpriteId, (int)target.SpriteType });
                            }
                        }
                    }
                }
                else if (itemData.type == (int)EItemType.Radar)
                {
                    // If the world requires more feng-shui than the role has, the player is
                    // offered a teleport instead of using the radar.
                    if (MoudlePlay.World.DatWorldTemplate.wb_fengshui > MoudlePlay.RoleInfo.FengShuiLevel)
                    {
                        // true pops the confirmation box before teleporting.
                        TransmitCanDigTreasureMapID(true);
                    }
                    else
                    {
                        SendUseItemToServer(itemData, nCount, nBind, param);
                    }
                }
                else if (itemData.type == (int)EItemType.CallBoss)
                {
                     //诸神召集令（召唤BOSS令），使用后请慎重，防止被玩家指责为“浪费道具”带来游戏体验不佳的情况。
                    m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID((int)STRINGID.STRINGID_CALL_BOSS_ASK), 
                                                                delegate
                                                                {
                                                                    // Sending waits until the player confirms the
                                                                    // boss-summon prompt.
                                                                    SendUseItemToServer(itemData, nCount, nBind, param);
                                                                },"");
                }
                else if (itemData.type == (int)EItemType.ConfirmUseItem)
                {
                    // The prompt shows the item name and para5 as plain text.
                    string sName = CTools.GetTextByStrID(itemData.name_id);
                    string sPara = itemData.para5.ToString();
                    string sHint = CTools.GetTextByStrID((int)STRINGID.STRINGID_ITEM_USE_SKILL_AFTER_WARN, sName, sPara);
                    m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(sHint, delegate
                                                                        {
                                                                            SendUseItemToServer(itemData, nCount, nBind, param);
                                                                        }, "");
                }
                else if (itemData.type == (int)EItemType.ChangeModel)
                {
                    SendUseItemToServer(itemData, nCount, nBind, param);
                }
                else if(itemData.type == (int)EItemType.RideItem)
                {
                    // For mount items, a confirmation is shown only when the same mount is already
                    // permanently owned. Its text lists the costs parsed from para1.
                    bool bOwnPermanent = false;
                    if (MoudlePlay.LogicMount.aMountInfo != null && MoudlePlay.LogicMount.aMountInfo.Mounts != null && MoudlePlay.LogicMount.aMountInfo.Mounts.Count > 0)
                    {
                        List<CMountInfo> ltMounts = MoudlePlay.LogicMount.aMountInfo.Mounts;
                        for (int i = 0; i < ltMounts.Count; i++)
                        {
                            // The confirm box appears only when the same mount is already owned,
                            // open, and permanent (no time left).
                            if (ltMounts[i].MountId == itemData.para4 && ltMounts[i].Open && ltMounts[i].LeftTime <= 0)
                            {
                                bOwnPermanent = true;
                                break;
                            }
                        }
                    }

                    if (!bOwnPermanent)
                    {
                        SendUseItemToServer(itemData, nCount, nBind, param);
                    }
                    else
                    {
                        // A dedicated message box instance is used so the callback closes exactly
                        // this box after sending.
                        UiMessageBoxLogic aBox = new UiMessageBoxLogic();
                        UiMessageBoxLogic.DelegateBtnCallBack callBack = delegate()
                        {
                            SendUseItemToServer(itemData, nCount, nBind, param);
                            aBox.Close();
                        };

                        // If para1 cannot be parsed the item is sent without a prompt. An id with
                        // no item data is left out of the list text.
                        Dictionary<int, int> dicNeedItems = GetItems(itemData);
                        if (dicNeedItems != null)
                        {
                            string sItems = "";
                            foreach (int id in dicNeedItems.Keys)
                            {
                                ItemBaseData data = null;
                                int itemId = id;
                                int itemCount = dicNeedItems[id];
                                if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out data))
                                {
                                    string sDataName = TxtData.GetItemNameFormatedByQuality(data.quality, data.name);
                                    sItems += CTools.GetTextByStrID((int)STRINGID.STRINGID_CHANGE_CONSUME_INFO, sDataName, itemCount);
                                }
                            }
                            //当玩家拥有坐骑的时候，提示玩家使用该道具会消耗将拥有的坐骑上限数提高
                            aBox.OpenAskBox(CTools.GetTextByStrID((int)STRINGID.STRINGID_MOUNT_CASHBACK_OR_CHANGE, sItems), callBack, "");
                        }
                        else
                        {
                            SendUseItemToServer(itemData, nCount, nBind, param);
                        }
                    }
                }
                else if (itemData.type == (int)EItemType.E_FootMarkItem)
                {
                    // When used from the bag while the footmark window is closed, this only opens
                    // the configured UI and sends nothing.
                    if (MoudlePlay.UIBagLogic.IsShowing == true && m_iMoudlePlay.LogicFootMark.UiFootMarkMainLogic.IsShowing == false)
                    {
                        GotoUI gotoUi = itemData.aUseConfig.aGotoUi;
                        m_iMoudlePlay.OpenUiForType(gotoUi.eType, gotoUi.nPara1, gotoUi.nPara2);
                        return;
                    }
                    else if (m_iMoudlePlay.LogicFootMark.UiFootMarkMainLogic.IsShowing == true)
                    {
                        // Inside the footmark window, the same permanent-ownership check as for
                        // mounts applies, against the footmark list.
                        bool bOwnPermanent = false;
                        if (MoudlePlay.LogicFootMark.aFootMarkSystemInfo != null && MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks != null && MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks.Count > 0)
                        {
                            List<CFootMarkInfo> ltFootMarks = MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks;
                            for (int i = 0; i < ltFootMarks.Count; i++)
                            {
                                if (ltFootMarks[i].FootMarkId == itemData.para4 && ltFootMarks[i].Open && ltFootMarks[i].LeftTime <= 0)
                                {
                                    bOwnPermanent = true;
                                    break;
                                }
                            }
                        }

                        if (!bOwnPermanent)
                        {
                            SendUseItemToServer(itemData, nCount, nBind, param);
                        }
                        else
                        {
                            UiMessageBoxLogic aBox = new UiMessageBoxLogic();
                            UiMessageBoxLogic.DelegateBtnCallBack callBack = delegate()
                            {
                                SendUseItemToServer(itemData, nCount, nBind, param);
                                aBox.Close();
                            };
                            Dictionary<int, int> dicNeedItems = GetItems(itemData);
                            if (dicNeedItems != null)
                            {
                                string sItems = "";
                                foreach (int id in dicNeedItems.Keys)
                                {
                                    ItemBaseData data = null;
                                    int itemId = id;
                                    int itemCount = dicNeedItems[id];
                                    if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out data))
                                    {
                                        string sDataName = TxtData.GetItemNameFormatedByQuality(data.quality, data.name);
                                        sItems += CTools.GetTextByStrID((int)STRINGID.STRINGID_CHANGE_CONSUME_INFO, sDataName, itemCount);
                                    }
                                }
                                aBox.OpenAskBox(CTools.GetTextByStrID((int)STRINGID.STRINGID_MOUNT_CASHBACK_OR_CHANGE, sItems), callBack, "");
                            }
                            else
                            {
                                SendUseItemToServer(itemData, nCount, nBind, param);
                            }
                        }
                    }
                }
                else if (itemData.type == (int)EItemType.JiYuan)
                {
                    SendUseItemToServer(itemData, nCount, nBind, param);
                }
                else if (itemData.type == (int)EItemType.ADD_FACADE_TYPE || itemData.type == (int)EItemType.ADD_CHAT_FACADE_TYPE)
                {
                    // bPodAddFaced ends up true only when a confirm box was opened, and in that
                    // case the final direct send below is skipped.
                    bool bPodAddFaced = false;
                    int nWarnId = 0;
                    if (itemData.type == (int)EItemType.ADD_FACADE_TYPE)
                    {
                        nWarnId = 90178341;
                        // A permanent entry is one with nLastTime of -1. Only then does the player
                        // get a confirmation box before the send.
                        bPodAddFaced = m_iMoudlePlay.RoleInfo.LtHeadFrameItemInfos.Exists(p => p.nDataId == itemData.para4 && p.nLastTime == -1);
                    }
                    else if (itemData.type == (int)EItemType.ADD_CHAT_FACADE_TYPE)
                    {
                        nWarnId = 90178340;
                        bPodAddFaced = m_iMoudlePlay.RoleInfo.LtChatPopItemInfos.Exists(p => p.nDataId == itemData.para4 && p.nLastTime == -1);
                    }
                    if (bPodAddFaced)
                    {
                        // Without a configured cost, the item is sent directly, just as if no
                        // permanent entry existed.
                        if (itemData.Para1AsItemNeed != null && itemData != null && itemData.Para1AsItemNeed.Length > 0)
                        {
                            // The warning shows the name and amount of the first para1 cost.
                            ItemNeed itemNeed = itemData.Para1AsItemNeed[0];
                            string sTips = CTools.GetTextByStrID(nWarnId, itemNeed.aItemData.name, itemNeed.nNumber);
                            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(sTips, delegate
                            {
                                SendUseItemToServer(itemData, nCount, nBind, param);
                            }, "");
                            bPodAddFaced = true;
                        }
                        else
                        {
                            bPodAddFaced = false;
                        }
                    }
                    else
                    {
                        bPodAddFaced = false;
                    }
                    if (bPodAddFaced == false)
                    {
                        SendUseItemToServer(itemData, nCount, nBind, param);
                    }
                }
                else if (itemData.type == (int)EItemType.E_LuckyBag && itemData.ItemExtendData != null)
                {
                    // Uses at or over the limit show a zero remaining count and send nothing.
                    if (GetIsCanUseLuckyBag(itemData))
                    {
                        //先检查本次使用数量
                        nCount = Math.Min(nCount, GetLuckyBagCurCostStageCount(itemData));

                        // STRINGID_SPIRIT_GEM text is the fallback cost label when the current
                        // stage has no cost item.
                        string sCostItemStr = CTools.GetTextByStrID((int)STRINGID.STRINGID_SPIRIT_GEM);
                        ItemNeed costItem = GetLuckyBagUseCostCurStage(itemData, nCount);
                        if(costItem != null && costItem.aItemData != null)
                        {
                            sCostItemStr = costItem.nNumber + costItem.aItemData.name;
                        }

                        string askTips = "";
                        if (itemData.ItemExtendData.IsUnLimitUse)
                        {
                            askTips = CTools.GetTextByStrID((int)STRINGID.STRINGID_UI_MESSAGE_STORE_BOX_USE_INFO_UN, nCount, sCostItemStr);
                        }
                        else
                        {
                            //神秘宝箱是否开启
                            askTips = CTools.GetTextByStrID((int)STRINGID.STRINGID_UI_MESSAGE_STORE_BOX_USE_INFO, nCount, sCostItemStr, GetLuckyBagUsedCount(itemData.iId), itemData.ItemExtendData.nUseLimit);
                        }
                        UiMessageBoxLogic message = new UiMessageBoxLogic();
                        message.OpenAskBox(askTips, delegate
                        {
                            // The cost is checked again when the player confirms, because counts
                            // may have changed while the dialog was open.
                            if (costItem == null || IsConsumeItemEnough(costItem.nItemDataID, costItem.nNumber))//如果道具检查通过可开启
                            {
                                SendUseItemToServer(itemData, nCount, nBind, param);
                            }
                        }, CTools.GetTextByStrID((int)STRINGID.STRINGID_ACTIVITY_LUCKDRAW_LUCKY_GET_BTN_TEXT));
                    }
                    else
                    {
                        m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID((int)STRINGID.STRINGID_STOREBOX_LEFT, 0));
                    }
                }
                else if (itemData.aUseConfig != null && itemData.aUseConfig.eUseType == ItemBaseData.E_ItemUseType.UI && itemData.aUseConfig.aGotoUi != null
                    && itemData.aUseConfig.aGotoUi.eType != E_UIForType.E_Invalid)
                {//直接要求使用打开对应画面的道具可以进行补充
                    GotoUI aGotoUI = itemData.aUseConfig.aGotoUi;
                    // These two types open their UI with the item id in place of nPara1.
                    if (itemData.type == (int)EItemType.CyclicCombination || itemData.type == (int)EItemType.CyberdemonHorse)
                    {//此类道具以道具id作为界面参数打开
                        m_iMoudlePlay.OpenUiForType(aGotoUI.eType, itemData.iId, aGotoUI.nPara2);
                    }
                    else if (itemData.type == (int)EItemType.OFF_LINE_ITEM_TYPE)
                    {//离线游戏道具不进行服务器的invalid值判定,因为会出现进入这个分支时已经把界面打开的情况,此时道具已经使用
                        if(m_iMoudlePlay.LogicOffLineGame.OffLineGameMainLogic != null && m_iMoudlePlay.LogicOffLineGame.OffLineGameMainLogic.IsShowing == true)
                        {
                            // With the offline game window already open, the item is sent for use.
                            // Otherwise only the window is opened.
                            SendUseItemToServer(itemData, nCount, nBind, param);
                        }
                        else
                        {
                            m_iMoudlePlay.OpenUiForType(aGotoUI.eType, aGotoUI.nPara1, aGotoUI.nPara2);
                        }
                    }
                    else
                    {
                        m_iMoudlePlay.OpenUiForType(aGotoUI.eType, aGotoUI.nPara1, aGotoUI.nPara2);
                    }
                }
                else
                {
                    // Default for every other type: send the use request with the given
                    // parameters.
                    SendUseItemToServer(itemData, nCount, nBind, param);
                }
            }
        }

        /// <summary>
        /// 拆分字符串
        /// </summary>
        /// <param name="ItemData"></param>
        /// <returns></returns>
        private Dictionary<int, int> GetItems(ItemBaseData ItemData)
        {
            // Parses para1 as comma-separated id:count pairs. For example, "1001:2,1002:5" gives
            // {1001:2, 1002:5}. A malformed pair or a repeated id throws inside the try and
            // returns null.
            Dictionary<int, int> dicItems = new Dictionary<int, int>();
            try
            {
                if (ItemData != null)
                {
                    string[] arrStr = ItemData.para1.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _items in arrStr)
                    {
                        string[] sItems = _items.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        dicItems.Add(int.Parse(sItems[0]), int.Parse(sItems[1]));
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return dicItems;
        }

        /// <summary>
        /// The bag type comes from the item id and nBind is sent unchanged (-1, 0 or 1). Extra
        /// integers go into mParams in their given order.
        /// </summary>
        public void SendUseItemToServer(ItemBaseData itemData, int nCount, int nBind, params int[] param)
        {
            message.CRoleUseItem142 msg = new message.CRoleUseItem142();
            msg.itemId = itemData.iId;
            msg.isBind = nBind;
            msg.itemNum = nCount;
            msg.bagType = ItemBaseData.GetBagType(itemData.iId);
            msg.mParams.Clear();
            if (param != null)
            {
                for (int i = 0; i < param.Length; i++)
                {
                    msg.mParams.Add(param[i]);
                }
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Uses an item by model id with bind mode -1. Unknown ids do nothing.
        /// </summary>
        public void UseNormalItem(int nItemId, int nCount = 1,  params int[] param)
        {
            ItemBaseData itemData = null;
            if (AData<ItemBaseData>.Dict.ContainsKey(nItemId))
            {
                itemData = AData<ItemBaseData>.Dict[nItemId];
            }
            if (itemData == null)
            {
                return;
            }
            _UseNormalItem(itemData, nCount, -1, param);
        }

        public void UseNormalItem(CNormalItemInfo info, int nCount = 1, bool bindFirst = false)
        {
            if (info != null && info.aModelData != null)
            {
                // The bind flag is 1 when bindFirst is set, and otherwise follows the item's own
                // bind state. UseNormalItem by id passes -1.
                _UseNormalItem(info.aModelData, nCount, (bindFirst) ? 1 : (info.bIsBind) ? 1 : 0, new int[0]);
            }
        }

        /// <summary>
        /// Sends the wear request only if the role meets the level limit. Otherwise notice 90097432
        /// is shown, if that text exists.
        /// </summary>
        public void PutOnEquip(CEquipItemInfo info)
        {
            if (info != null)
            {
                if (m_iMoudlePlay.RoleInfo.ComparisonLevel(info.aModelData.level_limited))
                {
                    message.CPutOnEquipMsg125 msg = new message.CPutOnEquipMsg125();
                    msg.equipId = info.strUid;
                    msg.bagType = ItemBaseData.GetBagType(info.nModelId);
                    PlayItemUseSound(info.aModelData);
                    ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                }
                else
                {
                    if (AData<TxtData>.Dict.ContainsKey(90097432))
                    {
                        m_iMoudlePlay.ShowNotice(90097432);
                    }
                }
            }
        }

        public void PutOffEquip(CEquipItemInfo info)
        {
            if (info != null)
            {
                CBagInfo bagInfo = GetBagByType((int)EBagType.Weapons);
                // Unequipping is refused when the weapon bag has no free cell, because the piece
                // returns there.
                if (bagInfo.GetNoEmptyCellCount() >= bagInfo.BagSize)
                {
                    m_iMoudlePlay.ShowNotice((int)STRINGID.STRINGID_BAG_FULL);
                    return;
                }

                // Only the uid is sent. The target bag is decided by the server.
                message.CPutOffEquipMsg127 msg = new message.CPutOffEquipMsg127();
                msg.equipId = info.strUid;
                PlayItemDelSound(info.aModelData);
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// Always reports the weapons bag type, whatever bag the piece is in. The sale sound plays
        /// before sending.
        /// </summary>
        public void SellEquipItem(CEquipItemInfo info)
        {
            if (info != null && CheckItemSell(info))
            {
                message.CSellEquipItem114 msg = new message.CSellEquipItem114();
                message.SellEquipInfo equip = new message.SellEquipInfo();
                equip.equipId = info.strUid;
                equip.bagType = (int)EBagType.Weapons;
                msg.sellEquipList.Add(equip);
                PlayItemDelSound(info.aModelData);
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        public void SellEquipItem(List<CEquipItemInfo> equips)
        {
            // Items that cannot be sold are dropped from the batch. The request is sent even if
            // none remain.
            if (equips == null) return;
            int n = equips.Count;
            message.CSellEquipItem114 msg = new message.CSellEquipItem114();
            for (int i = 0; i < n; i++)
            {
                if (CheckItemSell(equips[i]))
                {
                    message.SellEquipInfo equip = new message.SellEquipInfo();
                    equip.equipId = equips[i].strUid;
                    equip.bagType = (int)EBagType.Weapons;
                    msg.sellEquipList.Add(equip);
                }
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            // The removal sound plays only for batches of more than one piece.
            if (equips.Count > 1)
            {
                PlayItemDelSound(equips[0].aModelData);
            }
        }

        /// <summary>
        /// Asks the server to authenticate one piece in the bag its model id belongs to. The result
        /// arrives through HandleEquipPropUpdate.
        /// </summary>
        public void CheckupEquip(CEquipItemInfo info)
        {
            if (info != null)
            {
                message.CAuthenticateEquip124 msg = new message.CAuthenticateEquip124();
                msg.equipId = info.strUid;
                msg.bagType = ItemBaseData.GetBagType(info.nModelId);
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// Bag type 0 and the normal bag are ignored. Any other bag asks the server to authenticate
        /// all of its pieces.
        /// </summary>
        public void CheckupAll(E_BagType eType)
        {
            if (eType != 0 && eType != E_BagType.Normal)
            {
                message.CAuthenticateMoreEquip139 msg = new message.CAuthenticateMoreEquip139();
                msg.bagType = (int)eType;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// True when the uid is worn in any slot. Matching is by uid, not by object.
        /// </summary>
        public bool IsSelfByEquipId(CEquipItemInfo aEquipItemInfo)
        {
            if (aEquipItemInfo != null && m_aryEquiped != null)
            {
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    if (m_aryEquiped[i].Meta != null && m_aryEquiped[i].Meta.strUid == aEquipItemInfo.strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region red tip...
        public void ChangeItemNewTip(int nItemModelId, bool bIsBind, bool bIsNew)
        {
            if (bIsBind)
            {
                // Badges for stackable items are keyed by model id, with separate maps for bound
                // and unbound copies.
                m_dicItemNewMapBind[nItemModelId] = bIsNew;
            }
            else
            {
                m_dicItemNewMapNoBind[nItemModelId] = bIsNew;
            }
        }
        /// <summary>
        /// Ids never marked return false.
        /// </summary>
        public bool IsNewItem(int nItemModelId, bool bIsBind)
        {
            if (bIsBind)
            {
                if (m_dicItemNewMapBind.ContainsKey(nItemModelId))
                {
                    return m_dicItemNewMapBind[nItemModelId];
                }
            }
            else
            {
                if (m_dicItemNewMapNoBind.ContainsKey(nItemModelId))
                {
                    return m_dicItemNewMapNoBind[nItemModelId];
                }
            }
            return false;
        }
        public void ChangeItemNewTip(string strUid, bool bIsBind, bool IsNew)
        {
            if (bIsBind)
            {
                // Badges for unique items are keyed by uid, again split by bind state.
                m_dicItemNewEquipBind[strUid] = IsNew;
            }
            else
            {
                m_dicItemNewEquipNoBind[strUid] = IsNew;
            }
        }
        /// <summary>
        /// Uids never marked return false.
        /// </summary>
        public bool IsNewItem(string strUid, bool bIsBind)
        {
            if (bIsBind)
            {
                if (m_dicItemNewEquipBind.ContainsKey(strUid))
                {
                    return m_dicItemNewEquipBind[strUid];
                }
            }
            else
            {
                if (m_dicItemNewEquipNoBind.ContainsKey(strUid))
                {
                    return m_dicItemNewEquipNoBind[strUid];
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Unsubscribes itself on its first call and does nothing else, so each subscription made
        /// by the equip list fires at most once.
        /// </summary>
        private void SelfEnterScene()
        {
            m_iMoudlePlay.World.EventSelfEnterScene -= SelfEnterScene;
        }
        


        /// <summary>
        /// The backpack equipment badge is on when any authenticated piece in the weapons bag would
        /// beat what is worn. The first such piece ends the scan.
        /// </summary>
        public void SetRedPointState()
        {
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                if (m_ltBags[i].BagType == (int)EBagType.Weapons)
                {
                    List<CItemBaseInfo> items = m_ltBags[i].Items;
                    for (int x = 0; x < items.Count; x++)
                    {
                        CEquipItemInfo tempEquip = items[x] as CEquipItemInfo;
                        if (tempEquip != null)
                        {
                            if (tempEquip.eAuthenticateType == AuthenticateType.Complete)
                            {
                                if (ComparePowerWithEquiped(tempEquip))
                                {
                                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.BackPack_Equip, true);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.BackPack_Equip, false);
        }

        /// <summary>
        /// Decides whether a piece is an upgrade. The career must fit. An empty slot of its kind
        /// counts when the level fits. Otherwise its GS must beat a worn piece of the same part,
        /// after both are recalculated.
        /// </summary>
        public bool ComparePowerWithEquiped(CEquipItemInfo aEquipInfo)
        {
            // GetEquipedByPart returns null rather than an empty array when nothing of that type
            // is worn, which the null checks below rely on.
            CItemBaseCell[] itemBase = GetEquipedByPart((E_EquipType)aEquipInfo.EquipPart);
            if (CompareCareer(aEquipInfo) == false)
            {
                return false;
            }
            if (aEquipInfo.EquipPart == (int)ERolePartType.Ring || aEquipInfo.EquipPart == (int)ERolePartType.Talisman)
            {
                // Rings and talismans have two slots. If fewer than two are worn, any wearable
                // piece of that kind counts as an upgrade.
                if ((itemBase == null || (itemBase != null && itemBase.Length < 2)) && m_iMoudlePlay.RoleInfo.ComparisonLevel(aEquipInfo.aModelData.level_limited))
                {
                    return true;
                }
            }
            else
            {
                if (itemBase == null && m_iMoudlePlay.RoleInfo.ComparisonLevel(aEquipInfo.aModelData.level_limited))
                {
                    return true;
                }
            }
            if (itemBase != null && itemBase.Length != 0)
            {
                CEquipItemInfo curEquip = null;
                if (itemBase != null && itemBase.Length != 0)
                {
                    for (int i = 0; i < itemBase.Length; i++)
                    {
                        if (itemBase[i] != null)
                        {
                            curEquip = itemBase[i].Meta as CEquipItemInfo;
                            if (curEquip != null && aEquipInfo.EquipPart == curEquip.EquipPart && m_iMoudlePlay.RoleInfo.ComparisonLevel(aEquipInfo.aModelData.level_limited))
                            {
                                int nStrengThenNum = -1;
                                // The strengthen level comes from the slot the piece would occupy,
                                // found through GetEquipCellByType. Without a cell the level stays
                                // -1.
                                CEquipItemCell aEquipCell = GetEquipCellByType(aEquipInfo.nSubType, aEquipInfo.strUid);
                                if (aEquipCell != null)
                                {
                                    nStrengThenNum = aEquipCell.strengthenLevel;
                                }

                                int nJob = -1;
                                RENLABEX.Data.RoleBase dataBase = null;
                                AData<RoleBase>.Dict.TryGetValue(m_iMoudlePlay.RoleInfo.JobID, out dataBase);
                                if (dataBase != null)
                                {
                                    nJob = dataBase.career;
                                }

                                // Both pieces are scored with the same strengthen level and
                                // career, so the GS comparison reflects the item itself and not
                                // the slot.
                                aEquipInfo.SetupStrengthenProp(nStrengThenNum, nJob);
                                curEquip.SetupStrengthenProp(nStrengThenNum, nJob);

                                if (aEquipInfo.nGSValue > curEquip.nGSValue)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the non-null cells of ltSrc to ltDst. A null list on either side does nothing.
        /// </summary>
        private void AddCell(IList<CItemBaseCell> ltDst, IList<CItemBaseCell> ltSrc)
        {
            if (ltDst != null && ltSrc != null)
            {
                for (int i = 0; i < ltSrc.Count; i++)
                {
                    if (ltSrc[i] != null)
                    {
                        ltDst.Add(ltSrc[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取所有普通道具
        /// </summary>
        /// <returns></returns>
        public List<CItemBaseCell> GetAllNormalItem()
        {
            // Collects cells from m_ltBags that hold usable normal items. The spirit stone bag is
            // not included.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CNormalItemInfo
                                    && bagInfo.Cells[x].Meta.IsCanUse)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 获取背包中可出售到黑市的装备
        /// </summary>
        /// <param name="eBagType"></param>
        /// <returns></returns>
        public List<CItemBaseInfo> GetCanBlackMarketSellItems(E_BagType eBagType)
        {
            // Lists unbound items with no limit time whose auction_type allows sale. Antiques also
            // need IsSellAntique, and worn weapons are skipped.
            List<CItemBaseInfo> result = new List<CItemBaseInfo>();
            CBagInfo aBagInfo = GetBagByType((int)eBagType);
            if (aBagInfo != null)
            {
                for (int i = 0; i < aBagInfo.Cells.Count; i++)
                {
                    if (aBagInfo.Cells[i] != null && aBagInfo.Cells[i].Meta != null && aBagInfo.Cells[i].Meta.aModelData != null
                        && aBagInfo.Cells[i].Meta.bIsBind == false && aBagInfo.Cells[i].Meta.nExLimitTime == 0 && aBagInfo.Cells[i].Meta.aModelData.auction_type == (int)EAuction_Type.AllowAucSell)
                    {
                        if(eBagType != E_BagType.Ornaments || IsSellAntique(aBagInfo.Cells[i].Meta))
                        {
                            // Entries sharing a model id are only added when their uid differs
                            // from the first match, so the same object is never listed twice.
                            CItemBaseInfo checkSame = result.Find(
                                  delegate(CItemBaseInfo p)
                                  {
                                      return ((p.aModelData.iId == aBagInfo.Cells[i].Meta.aModelData.iId));
                                  }
                             );
                            if (checkSame == null || checkSame.strUid.CompareTo(aBagInfo.Cells[i].Meta.strUid) != 0)
                            {
                                if (eBagType == E_BagType.Weapons)
                                {
                                    CEquipItemInfo aEquipInfo = aBagInfo.Cells[i].Meta as CEquipItemInfo;
                                    if (aEquipInfo != null && aEquipInfo.bIsEquiped == true)
                                        continue;
                                }
                                result.Add(aBagInfo.Cells[i].Meta);
                            }
                        }
                    }
                }
            }

            // The spirit stone bag is scanned only for the SpiritStone type, with the same
            // filters.
            if(eBagType == E_BagType.SpiritStone)
            {
                CBagInfo spiritSstoneBagInfo = GetSpiritsStoneBag();
                if (spiritSstoneBagInfo != null)
                {
                    for (int i = 0; i < spiritSstoneBagInfo.Cells.Count; i++)
                    {
                        if (spiritSstoneBagInfo.Cells[i] != null && spiritSstoneBagInfo.Cells[i].Meta != null && spiritSstoneBagInfo.Cells[i].Meta.aModelData != null
                            && spiritSstoneBagInfo.Cells[i].Meta.bIsBind == false && spiritSstoneBagInfo.Cells[i].Meta.nExLimitTime == 0 && spiritSstoneBagInfo.Cells[i].Meta.aModelData.auction_type == (int)EAuction_Type.AllowAucSell)
                        {
                            if (eBagType != E_BagType.Ornaments || IsSellAntique(spiritSstoneBagInfo.Cells[i].Meta))
                            {
                                CItemBaseInfo checkSame = result.Find(
                                      delegate (CItemBaseInfo p)
                                      {
                                          return ((p.aModelData.iId == spiritSstoneBagInfo.Cells[i].Meta.aModelData.iId));
                                      }
                                 );
                                if (checkSame == null || checkSame.strUid.CompareTo(spiritSstoneBagInfo.Cells[i].Meta.strUid) != 0)
                                {
                                    if (eBagType == E_BagType.SpiritStone)
                                    {
                                        CEquipItemInfo aEquipInfo = spiritSstoneBagInfo.Cells[i].Meta as CEquipItemInfo;
                                        if (aEquipInfo != null && aEquipInfo.bIsEquiped == true)
                                            continue;
                                    }
                                    result.Add(spiritSstoneBagInfo.Cells[i].Meta);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Non-antiques always pass. Antiques pass only with a completed state of 0, visible info
        /// present and nRealOrFake 0.
        /// </summary>
        private bool IsSellAntique(CItemBaseInfo aBaseInfo)
        {
            if (aBaseInfo == null) return false;
            if(aBaseInfo is CAntiqueItemInfo)
            {
                CAntiqueItemInfo aInfo = aBaseInfo as CAntiqueItemInfo;
                //必须是鉴定过
                if (aInfo != null && aInfo.VislbleDegressInfo != null && aInfo.VislbleDegressInfo.nComplateState == 0 && aInfo.VisibleInfo != null && aInfo.nRealOrFake == 0)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Normal items from every bag in m_ltBags, in bag order, whether usable or not.
        /// </summary>
        public List<CItemBaseInfo> GetNormalItemBagInfo()
        {
            List<CItemBaseInfo> result = new List<CItemBaseInfo>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                List<CItemBaseInfo> items = m_ltBags[i].Items;
                for (int x = 0; x < items.Count; x++)
                {
                    if (items[x] is CNormalItemInfo)
                    {
                        result.Add(items[x]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 所有装备信息
        /// </summary>
        public CEquipItemCell[] GetAllEquiped()
        {
            // Returns the cells themselves, empty ones included, so changes made through them
            // affect the slots.
            List<CEquipItemCell> result = new List<CEquipItemCell>();
            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                if (m_aryEquiped[i] != null)
                {
                    result.Add(m_aryEquiped[i]);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// 获取所有装备信息
        /// </summary>
        public CItemBaseCell[] GetAllEquip()
        {
            // Bag cells come first, then the worn cells that hold equipment.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CEquipItemInfo)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                if (m_aryEquiped[i] != null)
                {
                    if (m_aryEquiped[i].Meta != null && m_aryEquiped[i].Meta is CEquipItemInfo)
                    {
                        result.Add(m_aryEquiped[i]);
                    }
                }
            }

            return result.ToArray();
        }

        //获取所有坐骑配件道具
        public CItemBaseCell[] GetAllMountEquip()
        {
            // Cells holding mount parts, from m_ltBags only.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CMountPartItemInfo)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        public List<CItemBaseCell> GetAllEightDiagramEquip()
        {
            // Cells holding eight diagram equipment, from m_ltBags only.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CEightDiagramEquipInfo)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取所有装备信息(除开已装备的装备)
        /// </summary>
        /// <returns></returns>
        public CItemBaseCell[] GetAllEquipWithoutEquiped()
        {
            // Same scan as the first half of GetAllEquip. Worn slots are never included.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CEquipItemInfo)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 获取所有古董信息
        /// </summary>
        public CItemBaseCell[] GetAllAntique()
        {
            // Cells holding antiques, from m_ltBags only. The AntiqueList getter builds its cache
            // from this result.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CAntiqueItemInfo)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 获取所有古董 真货 信息(藏品同步古董有无)
        /// </summary>
        public List<CAntiqueItemInfo> GetAllAntiqueIsTrue()
        {
            // Keeps authenticated real antiques that LogicAntique reports as collected by their
            // data id.
            List<CAntiqueItemInfo> result = new List<CAntiqueItemInfo>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CAntiqueItemInfo)
                                {
                                    CAntiqueItemInfo info = bagInfo.Cells[x].Meta as CAntiqueItemInfo;
                                    if (info != null && info.nRealOrFake == (int)EAntiqueRealOrFake.Antique_Real && info.bAuthenticate && m_iMoudlePlay.LogicAntique.IsCollectAntiqueByAntiqueModelId(info.AntiqueDataId))
                                    {
                                        result.Add(info);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        public List<CItemBaseCell> GetPetSkillBook()
        {
            // Usable normal items of the pet skill book type.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            int nType = (int)EItemType.E_PetSkillBook;
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null && bagInfo.Cells[x].Meta is CNormalItemInfo
                                    && bagInfo.Cells[x].Meta.IsCanUse && bagInfo.Cells[x].Meta.aModelData != null
                                    && bagInfo.Cells[x].Meta.aModelData.type == nType)
                                {
                                    result.Add(bagInfo.Cells[x]);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        public void InitAllBag()
        {
            // Only reads each bag's Cells property, so any effect comes from that getter.
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    List<CItemBaseCell> list = bagInfo.Cells;
                }
            }
        }
        
        /// <summary>
        /// 获取所有道具信息
        /// </summary>
        public CItemBaseCell[] GetAllItem(bool bIsIncludeExLimitTime = true)
        {
            // With bIsIncludeExLimitTime false, items with a nonzero limit time are dropped.
            // Unusable items are always skipped.
            List<CItemBaseCell> result = new List<CItemBaseCell>();
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                CBagInfo bagInfo = m_ltBags[i];
                if (bagInfo != null)
                {
                    if (bagInfo.Cells != null)
                    {
                        for (int x = 0; x < bagInfo.Cells.Count; x++)
                        {
                            if (bagInfo.Cells[x] != null)
                            {
                                if (bagInfo.Cells[x].Meta != null)
                                {
                                    if (bagInfo.Cells[x].Meta.IsCanUse)
                                    {
                                        if (bIsIncludeExLimitTime || bagInfo.Cells[x].Meta.nExLimitTime == 0)
                                        {
                                            result.Add(bagInfo.Cells[x]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 根据装备ModelId获得同类型Equipped
        /// </summary>
        public CEquipItemInfo[] GetEquipedsByEquippInfo(CEquipItemInfo equipInfo)
        {
            // Null input returns null. Otherwise returns the worn pieces whose equipment type
            // equals the given piece's type.
            if (equipInfo != null && m_aryEquiped != null)
            {
                List<CEquipItemInfo> aList = new List<CEquipItemInfo>();
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    CItemBaseCell baseCell = m_aryEquiped[i];
                    if (baseCell != null)
                    {
                        CEquipItemInfo aEquip = baseCell.Meta as CEquipItemInfo;
                        if (aEquip != null && aEquip.aModelData != null && aEquip.aModelData.equip != null
                            && equipInfo != null && equipInfo.aModelData != null && equipInfo.aModelData.equip != null
                            && aEquip.aModelData.equip.type == equipInfo.aModelData.equip.type)
                        {
                            aList.Add(aEquip);
                        }
                    }
                }
                return aList.ToArray();
            }
            return null;
        }

        /// <summary>
        /// 获取特定ID身上穿的装备
        /// </summary>
        public int GetSuitEquipedCount(int nSuitId)
        {
            // Counts worn pieces with this exact suit id. Duplicates of one model each count.
            int count = 0;
            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                CItemBaseCell baseCell = m_aryEquiped[i];
                if (baseCell != null)
                {
                    CEquipItemInfo aEquip = baseCell.Meta as CEquipItemInfo;
                    if (aEquip != null && aEquip.aModelData != null && aEquip.aModelData.equip != null && aEquip.aModelData.equip.suits_id == nSuitId)
                    {
                        count += 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// 获取其他玩家身上的指定套装装备
        /// </summary>
        /// <param name="nSuitId"></param>
        /// <returns></returns>
        public List<CEquipItemInfo> GetOtherSuitEquiped(int nSuitId)
        {
            // Uses the inspected player's cells when OtherPlayerBasicInfo is set, and this
            // player's own slots otherwise.
            List<CEquipItemInfo> result = new List<CEquipItemInfo>();
            List<CEquipItemCell> aEquipItemCells = null;
            if (m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo != null)
            {
                aEquipItemCells = m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo.m_ltEquipCells;
            }
            else
            {
                aEquipItemCells = m_iMoudlePlay.ItemLogic.Equipeds.ToList();
            }
            if (aEquipItemCells != null)
            {
                for (int i = 0; i < aEquipItemCells.Count; i++)
                {
                    CItemBaseCell itemCell = aEquipItemCells[i] as CItemBaseCell;
                    if (itemCell != null)
                    {
                        CEquipItemInfo aEquip = itemCell.Meta as CEquipItemInfo;
                        if (aEquip != null && aEquip.aModelData != null && aEquip.aModelData.equip != null && aEquip.aModelData.equip.suits_id == nSuitId)
                        {
                            result.Add(aEquip);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取特定ID身上穿的装备
        /// </summary>
        /// <param name="nSuitId"></param>
        /// <returns></returns>
        public List<CEquipItemInfo> GetSuitEquiped(int nSuitId)
        {
            // Uses IsSuitIdCompatible instead of an exact suit id and lists each model id only
            // once.
            List<CEquipItemInfo> result = new List<CEquipItemInfo>();
            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                CItemBaseCell baseCell = m_aryEquiped[i];
                if (baseCell != null)
                {
                    CEquipItemInfo aEquip = baseCell.Meta as CEquipItemInfo;
                    if (aEquip != null && aEquip.aModelData != null && aEquip.aModelData.equip != null && aEquip.aModelData.equip.IsSuitIdCompatible(nSuitId))
                    {
                        bool bSame = false;
                        for (int x = 0; x < result.Count; x++)
                        {
                            if (result[x].nModelId == aEquip.nModelId)
                            {
                                bSame = true;
                            }
                        }
                        if (bSame == false)
                        {
                            result.Add(aEquip);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取指定货币（!服务器特殊货币化道具）数量
        /// </summary>
        public int GetCoin(int nModelId)
        {
            // -1 means the id is not a currency, or that role info is missing. Currencies are read
            // from role info.
            if (m_iMoudlePlay == null || m_iMoudlePlay.RoleInfo == null)
            {
                return -1;
            }
            E_CoinType eCoinType = CTools.GetCurrencyType(nModelId);
            if (eCoinType != E_CoinType.None)
            {
                return m_iMoudlePlay.RoleInfo.GetCurrencyNum(eCoinType, true);
            }
            return -1;
        }

        /// <summary>
        /// 根据道具ModelId查找道具数量
        /// </summary>
        public int NormalItemCount(int nModelId, bool bIsBind, long exLimitTime = 0)
        {
            // Currency ids are counted from role info. -1 from GetCoin means the id is not a
            // currency.
            int nResult = GetCoin(nModelId);
            if (nResult > -1)
            {
                return nResult;
            }

            // Counts only in the first bag that holds this model id, and returns 0 when no bag
            // holds it.
            CBagInfo aBagInfo = GetBagByModelId(nModelId);
            if (aBagInfo == null)
            {
                return 0;
            }
            return aBagInfo.NormalItemCount(nModelId, bIsBind, exLimitTime);
        }

        /// <summary>
        /// 获取道具数量(包括装备不可堆叠类型道具,计算时取绑定和非绑定的总数)
        /// </summary>
        /// <param name="nModelId"></param>
        /// <param name="bInspectCoin"></param>
        /// <returns></returns>
        public int GetItemCountIgnoreBind(int nModelId,bool bInspectCoin = true)
        {
            // bInspectCoin false skips the currency lookup, so currency ids are counted as bag
            // items.
            if (bInspectCoin)
            {
                int nCount = GetCoin(nModelId);
                if (nCount > -1)
                {
                    return nCount;
                }
            }
            CBagInfo aBag = GetBagByModelId(nModelId);
            if (aBag == null)
            {
                return 0;
            }
            return aBag.GetItemCountIgnoreBind(nModelId);
        }

        /// <summary>
        /// 获取指定道具数量（非法宝法阵特定道具身份）,bFourceUnbound指定获取的道具是否强制未绑定
        /// </summary>
        public int GetItemCount(int nModelId, bool bForceUnbound = false)
        {
            // Never checks currencies. bForceUnbound is passed through to the bag count.
            CBagInfo aBag = GetBagByModelId(nModelId);
            if (aBag == null)
            {
                return 0;
            }
            return aBag.GetItemCountIgnoreBind(nModelId, bForceUnbound);
        }

        /// <summary>
        /// 是否有特定ID道具
        /// </summary>
        public bool HaveItem(int nDataId)
        {
            // Any currency id counts as held, even when the amount is zero.
            if (GetCoin(nDataId) > -1)
            {
                return true;
            }

            if (GetBagByModelId(nDataId) == null)
            {
                return false;
            }
            return true;
        }

        public CNormalItemInfo[] GetNormalItemsByType(EItemType eType)
        {
            return GetNormalItemsByType((int)eType);
        }

        /// <summary>
        /// Returns null instead of an empty array when nothing matches.
        /// </summary>
        public CNormalItemInfo[] GetNormalItemsByType(int nType)
        {
            if (m_ltBags != null && m_ltBags.Count > 0)
            {
                List<CNormalItemInfo> aLtResult = new List<CNormalItemInfo>();
                for (int i = 0; i < m_ltBags.Count; i++)
                {
                    if (m_ltBags[i] != null)
                    {
                        CNormalItemInfo[] aAryItemInfo = m_ltBags[i].GetNormalItemsByType(nType);
                        if (aAryItemInfo != null && aAryItemInfo.Length > 0)
                        {
                            aLtResult.AddRange(aAryItemInfo);
                        }
                    }
                }
                if (aLtResult.Count > 0)
                {
                    return aLtResult.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// 根据ModelId，获取普通道具CItemBaseInfo
        /// </summary>
        public CNormalItemInfo GetNormalItemByModelId(int nModelID)
        {
            // Returns the first match in bag order, or null.
            if (m_ltBags != null && m_ltBags.Count > 0)
            {
                CNormalItemInfo aResult = null;
                for (int i = 0; i < m_ltBags.Count; i++)
                {
                    if (m_ltBags[i] != null)
                    {
                        aResult = m_ltBags[i].GetByItemModelId(nModelID);
                        if (aResult != null)
                        {
                            return aResult;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据过滤器在目标物品列表筛选（传入过滤器）
        /// </summary>
        public List<CItemBaseCell> GetItemsByFilter(List<CItemBaseCell> ltItemInfos, CItemFilter aItemFilter)
        {
            // A null filter returns the input list itself, not a copy.
            if (ltItemInfos == null)
            {
                return null;
            }
            if (aItemFilter == null)
            {
                return ltItemInfos;
            }

            List<CItemBaseCell> aResult = new List<CItemBaseCell>();
            CItemBaseCell checkCell = null;
            for (int i = 0; i < ltItemInfos.Count; i++)
            {
                checkCell = ltItemInfos[i];
                if (aItemFilter.Filter(checkCell))
                {
                    aResult.Add(checkCell);
                }
            }
            return aResult;
        }

        public List<CItemBaseCell> GetItemsByFilter(CItemFilter aItemFilter)
        {
            // Null cells in a bag are passed to the filter as well.
            if (m_ltBags == null)
            {
                return null;
            }
            if (aItemFilter == null)
            {
                return null;
            }

            List<CItemBaseCell> aResult = new List<CItemBaseCell>();
            CItemBaseCell checkCell = null;
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                for (int j = 0; j < m_ltBags[i].Cells.Count; j++)
                {
                    checkCell = m_ltBags[i].Cells[j];
                    if (aItemFilter.Filter(checkCell))
                    {
                        aResult.Add(checkCell);
                    }
                }
            }
            return aResult;
        }

        public List<CItemBaseInfo> GetItemsBaseInfoByFilter(CItemBaseInfoFilter aItemFilter)
        {
            if (m_ltBags == null)
            {
                return null;
            }
            if (aItemFilter == null)
            {
                return null;
            }

            List<CItemBaseInfo> aResult = new List<CItemBaseInfo>();
            CItemBaseInfo checkInfo = null;
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                for (int j = 0; j < m_ltBags[i].Items.Count; j++)
                {
                    checkInfo = m_ltBags[i].Items[j];
                    // Unusable items are skipped before the filter runs.
                    if (checkInfo.IsCanUse && aItemFilter.Filter(checkInfo))
                    {
                        aResult.Add(checkInfo);
                    }
                }
            }
            return aResult;
        }

        /// <summary>
        /// Scans only the given bag. A null bag or filter returns null.
        /// </summary>
        public List<CItemBaseCell> GetItemsByFilter(CBagInfo aBagInfo, CItemFilter aItemFilter)
        {
            if (aBagInfo == null)
            {
                return null;
            }
            if (aItemFilter == null)
            {
                return null;
            }

            List<CItemBaseCell> aResult = new List<CItemBaseCell>();
            CItemBaseCell checkCell = null;
            for (int i = 0; i < aBagInfo.Cells.Count; i++)
            {
                checkCell = aBagInfo.Cells[i];
                if (aItemFilter.Filter(checkCell))
                {
                    aResult.Add(checkCell);
                }
            }
            return aResult;
        }

        public List<CItemBaseCell> GetItemsByFilterSplit(CBagInfo aBagInfo, CItemFilter aItemFilter)
        {
            if (aBagInfo == null)
            {
                return null;
            }
            if (aItemFilter == null)
            {
                return null;
            }

            List<CItemBaseCell> aResult = new List<CItemBaseCell>();
            CItemBaseCell checkCell = null;
            
            for (int i = 0; i < aBagInfo.Cells.Count; i++)
            {
                checkCell = aBagInfo.Cells[i];
                if (aItemFilter.Filter(checkCell))
                {
                    // Each stack is expanded into single-count cells, so a stack of 3 gives three
                    // entries.
                    for (int j = 0; j < checkCell.Count; j++)   //不叠加展示
                    {
                        CItemBaseCell aSplitBaseCell = new CItemBaseCell(checkCell.Meta);
                        aSplitBaseCell.Count = 1;
                        aResult.Add(aSplitBaseCell);
                    }
                }
            }
            return aResult;
        }

        /// <summary>
        /// Sorts the bag's items, then lets the bag rebuild from them. When the type is unknown the
        /// event still fires, with a null bag.
        /// </summary>
        public void ReSortBag(int nBagType, bool bSortEvent)
        {
            CBagInfo aBag = GetBagByType(nBagType);
            if (aBag != null && aBag != null)
            {
                //特殊资源排序
                if (nBagType == (int)EBagType.Weapons)
                {
                    // The weapon bag is ordered as follows: upgrades first, then authenticate type
                    // 0, then all other equipment, then non-equipment.
                    aBag = ItemResort(aBag);
                }
                else
                {
                    aBag.Items.Sort(Comparer.Instance);
                }

                aBag.ReSort();
            }

            if (bSortEvent)
            {
                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(aBag, E_BagUpdateType.ReSort);
                }
            }
        }

        public CEquipItemCell GetEquipCellByPos(int position)
        {
            // Positions are 1-based. Both 0 and anything above the slot count return null.
            if (position < 1 || position > Equipeds.Length)
            {
                return null;
            }
            return Equipeds[position - 1];
        }

        //所有武器附加属性科加成类型
        public CEquipItemCell GetEquipCellByType(int type, string strUId = "")
        {
            // For types other than Belt and Glove the type value itself is used as the position,
            // so a type number and a slot position must line up.
            int pos = type;
            if (type == (int)E_EquipType.Belt)//腰带
            {
                if (!string.IsNullOrEmpty(strUId))
                {
                    pos = GetEquipItemPos(strUId);
                    // A belt-type piece that is not found in any worn slot falls back to the Belt
                    // position.
                    if (pos == 0)//找不到宝石所镶嵌的装备的位置时，宝石所在的装备为腰带所镶嵌的
                    {
                        pos = (int)E_EquipType.Belt;
                    }
                }
                else
                {
                    pos = (int)E_EquipType.Belt;
                }
            }
            else if (type == (int)E_EquipType.Glove)//护命石
            {
                if (!string.IsNullOrEmpty(strUId))
                {
                    pos = GetEquipItemPos(strUId);
                    if (pos == 0)
                    {
                        // A glove-type piece that is not found in any worn slot falls back to
                        // position 9.
                        pos = 9;
                    }
                }
                else
                {
                    pos = 9;
                }
            }
            return GetEquipCellByPos(pos);
        }

        /// <summary>
        /// One-based position of the worn uid, or 0 when it is not worn.
        /// </summary>
        private int GetEquipItemPos(string strUId)
        {
            if (m_aryEquiped != null)
            {
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    if (m_aryEquiped[i].Meta != null && m_aryEquiped[i].Meta.strUid == strUId)
                    {
                        return m_aryEquiped[i].position;
                    }
                }
            }
            return 0;
        }

        public CEquipItemInfo GetCaculatedEquip(CEquipItemInfo srcEquip, int level = -1)
        {
            // Works on a clone, so the source piece is not changed. A level of -1 means use the
            // strengthen level of the matching slot.
            CEquipItemInfo result = CEquipItemInfo.Clone(srcEquip);
            int nLevel = level;
            if (level == -1)
            {
                CEquipItemCell aEquipCell = GetEquipCellByType(result.nSubType, srcEquip.strUid);
                if (aEquipCell != null)
                {
                    nLevel = aEquipCell.strengthenLevel;
                }
            }
            int nJob = -1;
            RENLABEX.Data.RoleBase dataBase = null;
            AData<RoleBase>.Dict.TryGetValue(m_iMoudlePlay.RoleInfo.JobID, out dataBase);
            if (dataBase != null)
            {
                nJob = dataBase.career;
            }

            result.SetupStrengthenProp(nLevel, nJob);
            return result;
        }

        public CEquipItemInfo GetEquipItemInfo(string strUid)
        {

            // Looks only in the weapons bag, not in worn slots.
            CBagInfo aBagInfo = GetBagByType((int)EBagType.Weapons);
            if (aBagInfo != null)
            {
                return aBagInfo.GetByStrId(strUid) as CEquipItemInfo;
            }
            return null;
        }

        public CEquipItemInfo GetOtherCaculatedEquip(CEquipItemInfo srcEquip, int level = -1)
        {
            // Level and career come from the inspected player's data instead of this player's.
            CEquipItemInfo result = CEquipItemInfo.Clone(srcEquip);
            int nLevel = level;
            if (level == -1)
            {
                CEquipItemCell aEquipCell = m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo.GetCheckInfoCell(result.nSubType);
                if (aEquipCell != null)
                {
                    nLevel = aEquipCell.strengthenLevel;
                }
            }
            int nJob = m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo.CareerId;

            result.SetupStrengthenProp(nLevel, nJob);
            return result;
        }

        /// <summary>
        /// Returns 0 for null or for a piece that is not worn. The search goes through the item
        /// logic's public Equipeds array.
        /// </summary>
        public int GetEquipedPosition(CEquipItemInfo aEquipInfo)
        {
            if (aEquipInfo == null)
            {
                return 0;
            }
            int result = 0;
            for (int i = 0; i < m_iMoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (m_iMoudlePlay.ItemLogic.Equipeds[i].Meta == aEquipInfo)
                {
                    result = (i + 1);
                    // Matching is by reference, so only the exact worn object is found.
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取已镶嵌装备（未镶嵌get ->null）
        /// </summary>
        public CItemBaseCell GetEquipedByIndex(int nIndex)
        {
            // Zero-based index. An in-range index can still return an empty cell.
            if (nIndex >= m_aryEquiped.Length || nIndex < 0)
            {
                return null;
            }

            return m_aryEquiped[nIndex];
        }

        /// <summary>
        /// 根据部位获取已镶嵌装备
        /// </summary>
        public CItemBaseCell[] GetEquipedByPart(E_EquipType eEquipType)
        {
            // Matches worn pieces whose equipment type equals eEquipType and returns null when
            // none matches.
            List<CItemBaseCell> ltResult = null;
            if (m_aryEquiped != null)
            {
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    if (m_aryEquiped[i] != null
                        && m_aryEquiped[i].Meta != null
                        && m_aryEquiped[i].Meta.aModelData != null
                        && m_aryEquiped[i].Meta.aModelData.equip.type == eEquipType)
                    {
                        if (ltResult == null)
                        {
                            ltResult = new List<CItemBaseCell>();
                        }
                        ltResult.Add(m_aryEquiped[i]);
                    }
                }

            }
            if (ltResult != null)
            {
                return ltResult.ToArray();
            }

            return null;
        }

        #region fast equipment properties  快捷装备属性
        /// <summary>
        /// 装备是否可以穿戴
        /// </summary>
        public bool CanUp(CEquipItemInfo aEquipInfo)
        {
            // Wearable when the career fits, the piece is authenticated and the role meets its
            // level limit.
            if (false == CompareCareer(aEquipInfo))
            {
                return false;
            }
            if (false == IsComplete(aEquipInfo))
            {
                return false;
            }
            if (false == m_iMoudlePlay.RoleInfo.ComparisonLevel(aEquipInfo.aModelData.level_limited))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 是否可以快速鉴定
        /// </summary>
        public bool CanFastAppraisal(CEquipItemInfo aEquipInfo)
        {
            // True when a worn piece of the same part has quality no higher than this one, or
            // failing that weight no higher. False when nothing of that part is worn.
            bool result = false;
            if (false == CompareCareer(aEquipInfo))
            {
                return result;
            }
            if (false == m_iMoudlePlay.RoleInfo.ComparisonLevel(aEquipInfo.aModelData.level_limited))
            {
                return result;
            }

            CItemBaseCell[] aBaseCells = GetEquipedByPart((E_EquipType)aEquipInfo.EquipPart);
            if (aBaseCells != null && aBaseCells.Length != 0)
            {
                EquipBaseData aCurrentData = null;
                EquipBaseData aMapOneData = null;
                if (aEquipInfo.aModelData != null)
                {
                    aCurrentData = aEquipInfo.aModelData.equip;
                }
                CEquipItemInfo aMapOne = null;
                for (int i = 0; i < aBaseCells.Length; i++)
                {
                    aMapOne = aBaseCells[i].Meta as CEquipItemInfo;
                    if (aMapOne != null)
                    {
                        if (aEquipInfo.nQuality >= aMapOne.nQuality)
                        {
                            result = true;
                            break;
                        }
                        else
                        {
                            if (aMapOne.aModelData != null)
                            {
                                aMapOneData = aMapOne.aModelData.equip;
                            }
                            if (aCurrentData != null && aMapOneData != null && aCurrentData.weight >= aMapOneData.weight)
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A profession_limited of 0 accepts any career. Without a world or local player the answer
        /// is false.
        /// </summary>
        public bool CompareCareer(CEquipItemInfo aEquipInfo)
        {
            if (aEquipInfo == null || aEquipInfo.aModelData == null)
            {
                return false;
            }

            if (m_iMoudlePlay.World == null)
            {
                return false;
            }

            if (m_iMoudlePlay.World.Self == null)
            {
                return false;
            }

            //只比较职业
            if (((m_iMoudlePlay.World.Self.DataRoleBase.career == aEquipInfo.aModelData.profession_limited) || aEquipInfo.aModelData.profession_limited == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool CompareWeightWithEquip(CEquipItemInfo aEquipInfo)
        {
            if (m_aryEquiped != null)
            {
                // Sums the weight of everything currently worn.
                int nNowWeight = 0;
                int nMaxWeight = 0;
                for (int i = 0; i < m_aryEquiped.Length; i++)
                {
                    CItemBaseCell aBc = m_aryEquiped[i];
                    if (aBc != null)
                    {
                        if (aBc.Meta != null && aBc.Meta.aModelData != null && aBc.Meta.aModelData.equip != null)
                        {
                            nNowWeight += aBc.Meta.aModelData.equip.weight;
                        }

                    }
                }
                nMaxWeight = (int)m_iMoudlePlay.UIMainWnd.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_BEARLOAD];

                // The new piece must fit within the remaining carrying capacity, and on its own
                // must not weigh more than 15% of it. For example, with a maximum of 200 each
                // piece may weigh at most 30.
                if (((nNowWeight + aEquipInfo.aModelData.equip.weight) <= nMaxWeight) && (aEquipInfo.aModelData.equip.weight <= nMaxWeight * 0.15f))//每新增一件装备,该物品重量不得大于角色最大负重的15%
                {
                    return true;
                }
            }
            return false;
        }

        //判断是否鉴定
        private bool IsComplete(CEquipItemInfo aEquipInfo)
        {
            // Only the Complete authentication state counts.
            if (aEquipInfo != null && aEquipInfo.eAuthenticateType == AuthenticateType.Complete)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 特殊资源排序
        /// <summary>
        /// 装备排序
        /// </summary>
        private CBagInfo ItemResort(CBagInfo aBagInfo)
        {
            // Each group is sorted on its own and Items is rewritten in group order. The caller's
            // ReSort then rebuilds the cells.
            List<CItemBaseInfo> ltCanEquip = new List<CItemBaseInfo>();
            List<CItemBaseInfo> ltComplete = new List<CItemBaseInfo>();
            List<CItemBaseInfo> ltInComplete = new List<CItemBaseInfo>();
            List<CItemBaseInfo> ltOther = new List<CItemBaseInfo>();

            if (aBagInfo.Items != null)
            {
                for (int i = 0; i < aBagInfo.Items.Count; i++)
                {
                    if (aBagInfo.Items[i] != null)
                    {
                        CEquipItemInfo aEquip = aBagInfo.Items[i] as CEquipItemInfo;
                        if (aEquip != null)
                        {

                            // Only authenticated upgrades are placed in the first group.
                            if (ComparePowerWithEquiped(aEquip) && aEquip.eAuthenticateType == AuthenticateType.Complete)
                            {
                                ltCanEquip.Add(aEquip);
                            }
                            else if (aEquip.eAuthenticateType == 0)
                            {
                                ltComplete.Add(aEquip);
                            }
                            else
                            {
                                ltInComplete.Add(aEquip);
                            }
                        }
                        else
                        {
                            ltOther.Add(aBagInfo.Items[i]);
                        }
                    }
                }

                if (ltCanEquip != null)
                {
                    ///装备排序
                    ltCanEquip.Sort(SortGsValue);
                }

                if (ltComplete != null)
                {
                    ///已鉴定排序
                    ltComplete.Sort(SortInComplate);
                }

                if (ltInComplete != null)
                {
                    ltInComplete = GetEquipListBySort(ltInComplete);
                }

                if (ltOther != null)
                {
                    ///耐久度排序
                    ltOther.Sort(SortOtherType);
                }

                aBagInfo.Items.Clear();

                aBagInfo.Items.AddRange(ltCanEquip);
                aBagInfo.Items.AddRange(ltComplete);
                aBagInfo.Items.AddRange(ltInComplete);
                aBagInfo.Items.AddRange(ltOther);
            }

            return aBagInfo;
        }

        /// <summary>
        /// 第二种装备排序备选
        /// </summary>
        private int SortOtherType(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Descending by type, then subtype, then quality.
            if (x.nType > y.nType)
            {
                return -1;
            }
            else if (x.nType < y.nType)
            {
                return 1;
            }

            if (x.nSubType > y.nSubType)
            {
                return -1;
            }
            else if (x.nSubType < y.nSubType)
            {
                return 1;
            }

            if (x.nQuality > y.nQuality)
            {
                return -1;
            }
            else if (x.nQuality < y.nQuality)
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// 装备类型排序
        /// </summary>
        private List<CItemBaseInfo> GetEquipListBySort(List<CItemBaseInfo> ltItem)
        {
            // Sorts in place with SortSpecify and returns the same list.
            if (ltItem != null)
            {

                ltItem.Sort(SortSpecify);
                return ltItem;
            }
            return null;
        }

        /// <summary>
        /// GS值排序
        /// </summary>
        private int SortGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Descending by subtype, then by GS for two pieces of equipment.
            if (x.nSubType > y.nSubType)
            {
                return -1;
            }
            else if (x.nSubType < y.nSubType)
            {
                return 1;
            }
            if (x.GetItemType() == ItemType.Equip && y.GetItemType() == ItemType.Equip)
            {
                CEquipItemInfo aXequip = x as CEquipItemInfo;
                CEquipItemInfo aYequip = y as CEquipItemInfo;

                if (aXequip != null && aYequip != null)
                {
                    if (aXequip.nGSValue > aYequip.nGSValue)
                    {
                        return -1;
                    }
                    else if (aXequip.nGSValue < aYequip.nGSValue)
                    {
                        return 1;
                    }
                    else
                        return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// 职业排序
        /// </summary>
        private int SortInComplate(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Items of the same profession fall through to quality, level, subtype and GS.
            // Otherwise profession 0 comes first, then the player's own career.
            if (x.aModelData.profession_limited == y.aModelData.profession_limited)
            {
                return IsItemType(x, y);
            }

            if (IsProfession(x, y, 0))
            {
                return -1;
            }
            if (IsProfession(y, x, 0))
            {
                return 1;
            }
            if (IsProfession(x, y, CGameMaster.Instance.MoudlePlay.World.Self.DataRoleBase.career))
            {
                return -1;
            }
            if (IsProfession(y, x, CGameMaster.Instance.MoudlePlay.World.Self.DataRoleBase.career))
            {
                return 1;
            }

            return IsItemType(x, y);
        }
        /// <summary>
        /// 品质排序
        /// </summary>
        private int SortItemSort(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Descending by quality, then subtype, then level limit.
            if (x.nQuality > y.nQuality)
            {
                return -1;
            }
            else if (x.nQuality < y.nQuality)
            {
                return 1;
            }

            if (x.nSubType > y.nSubType)
            {
                return -1;
            }
            else if (x.nSubType < y.nSubType)
            {
                return 1;
            }

            if (x.aModelData.level_limited > y.aModelData.level_limited)
            {

                return -1;
            }
            else if (x.aModelData.level_limited < y.aModelData.level_limited)
            {

                return 1;
            }

            return 0;
        }
        /// <summary>
        /// 同一玩家职业的,品质,类型,gs比较
        /// </summary>
        private int SortSpecify(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Quality is compared first, then the same profession rules as SortInComplate.
            if (x != null && y != null)
            {
                if (x.nQuality > y.nQuality)
                {
                    return -1;
                }
                else if (x.nQuality < y.nQuality)
                {
                    return 1;
                }

                if (x.aModelData.profession_limited == y.aModelData.profession_limited)
                {
                    return IsItemType(x, y);
                }

                if (IsProfession(x, y, 0))
                {
                    return -1;
                }
                if (IsProfession(y, x, 0))
                {
                    return 1;
                }
                if (IsProfession(x, y, CGameMaster.Instance.MoudlePlay.World.Self.DataRoleBase.career))
                {
                    return -1;
                }
                if (IsProfession(y, x, CGameMaster.Instance.MoudlePlay.World.Self.DataRoleBase.career))
                {
                    return 1;
                }

                return IsItemType(x, y);
            }
            return 0;
        }

        /// <summary>
        /// True only when x has exactly nJobId and y does not.
        /// </summary>
        private bool IsProfession(CItemBaseInfo x, CItemBaseInfo y, int nJobId)
        {
            if (x.aModelData.profession_limited == nJobId && y.aModelData.profession_limited != nJobId)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 类型品质等级排序
        /// </summary>
        private int IsItemType(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Orders equipment descending by quality, level limit, subtype and GS. Pairs that are
            // not both equipment compare equal.
            int i = 1;
            if (x.GetItemType() == ItemType.Equip && y.GetItemType() == ItemType.Equip)
            {
                CEquipItemInfo aXequip = x as CEquipItemInfo;
                CEquipItemInfo aYequip = y as CEquipItemInfo;

                if (x.nQuality > y.nQuality)
                {
                    return -i;
                }
                else if (x.nQuality < y.nQuality)
                {
                    return i;
                }

                if (x.aModelData.level_limited > y.aModelData.level_limited)
                {

                    return -i;
                }
                else if (x.aModelData.level_limited < y.aModelData.level_limited)
                {

                    return i;
                }

                if (x.nSubType > y.nSubType)
                {
                    return -i;
                }
                else if (x.nSubType < y.nSubType)
                {
                    return i;
                }

                if (aXequip != null && aYequip != null)
                {
                    if (aXequip.nGSValue > aYequip.nGSValue)
                    {
                        return -i;
                    }
                    else if (aXequip.nGSValue < aYequip.nGSValue)
                    {
                        return i;
                    }
                    else
                        return 0;
                }
            }
            return 0;
        }
        #endregion
        /// <summary>
        /// 寻宝功能
        /// 取等级最满足当前风水值的寻宝地点，并传送过去
        /// </summary>
        /// <param name="bPopTipsPanel">是否先弹出确认传送的提示框</param>
        public void TransmitCanDigTreasureMapID(bool bPopTipsPanel = false)
        {
            if (GameConfigData.Get().DigTreasureMapList != null)
            {
                var csv = GameConfigData.Get().DigTreasureMapList;
                int mapId = 0;
                // The list is scanned from the end, taking the last entry whose value the role's
                // level meets. If none qualifies, mapId stays 0.
                for (int n = csv.Count - 1; n >= 0; n--)
                {
                    if (csv[n].nValue <= this.MoudlePlay.RoleInfo.FengShuiLevel)
                    {
                        mapId = csv[n].nID;
                        break;
                    }
                }

                // A running path-find is stopped before the teleport starts.
                if (MoudlePlay.World.Self != null && MoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    MoudlePlay.World.Self.Stop();
                }

                if (bPopTipsPanel)
                {
                    if (m_iMoudlePlay.UiMessageBoxLogic != null)
                    {
                        UiMessageBoxLogic.DelegateBtnCallBack boxCallBack = delegate()
                        {
                            m_iMoudlePlay.DemontowerLogic.CheckShowTips(mapId);

                            // The transmit message is sent only when the loading ends with
                            // bEndLoad true.
                            MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, delegate(bool bEndLoad)
                            {
                                if (bEndLoad == true)
                                {
                                    m_iMoudlePlay.SendTransmitToWorldMsg(mapId);
                                }
                            });
                        };
                        m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox((int)STRINGID.STRINGID_CONFIRM_SKIP_TO_TREASURE_POINT, boxCallBack, "");
                    }
                }
                else
                {//响应寻宝道具使用返回，传送，指引玩家寻宝
                    // Without the prompt, the tips check and loading start at once.
                    m_iMoudlePlay.DemontowerLogic.CheckShowTips(mapId);
                    MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, delegate(bool bEndLoad)
                    {
                        if (bEndLoad == true)
                        {
                            m_iMoudlePlay.SendTransmitToWorldMsg(mapId);
                        }
                    });
                }
                
            }
        }

        #region auto sell equip operation functions
        //自动卖出装备功能

        // 玩家在设置按钮内找到此选项，为此功能的主开关，当此开关打开，玩家才可以设置各个属性
        // 装备鉴定到白，绿，蓝，紫，橙，传说时，直接卖出，无需弹出蒙板进行二次提示
        // 鉴定到白、绿，返还道具1，鉴定到蓝，返还道具2，鉴定到紫，返还道具3，鉴定到橙，返还道具4，鉴定到传说，返还道具5
        public void SendAutoSellStateMsg(List<int> state)
        {
            message.CAutoSellStateMsg634 msg = new message.CAutoSellStateMsg634();
            // Zero states are left out of the request.
            for (int i = state.Count, j = 0; j < i; j++)
            {
                if(state[j] != 0)
                {
                    msg.equipStates.Add(state[j]);
                }
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        #endregion

        #region auto sell equip operation functions

        /// <summary>
        /// Adds an antique to its bag and to AntiqueList. The appraisal badge is recomputed only
        /// when a new uid is appended.
        /// </summary>
        void HandleSAddAntiqueItemMsg(message.SAddAntiqueItemMsg465 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null && msg.antiqueInfo != null)
            {
                CAntiqueItemInfo antiqueInfo = new CAntiqueItemInfo(msg.antiqueInfo);
                antiqueInfo.nCount = 1;
                // Antiques with no model id or no item data are dropped without touching the bag.
                if (antiqueInfo == null || antiqueInfo.nModelId == 0 || antiqueInfo.aModelData == null)
                {
                    return;
                }
                bool bNew = false;
                if (bagInfo.AddItem(antiqueInfo, out bNew))
                {
                    if (ItemIsNew((EEquipAddType)msg.addType))
                    {
                        ChangeItemNewTip(antiqueInfo.strUid, antiqueInfo.bIsBind, true);

                        if (EventNewItem != null)
                        {
                            EventNewItem(antiqueInfo.nModelId, antiqueInfo.bIsBind);
                        }
                        if (EventNewItemBase != null)
                        {
                            EventNewItemBase(antiqueInfo, msg.isDropSprite,1, (EEquipAddType)msg.addType);
                        }
                    }
                }

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bNew)
                {
                    eType = E_BagUpdateType.CellAdd;
                }

                if (!msg.isDropSprite && ItemIsNew((EEquipAddType)msg.addType))
                {
                    string sName = TxtData.GetItemNameFormatedByQuality(antiqueInfo.aModelData.quality, antiqueInfo.GetName());
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                }

                // If the cache is still null here, the getter builds it from bags that may already
                // hold this antique. The uid check then finds it, and nothing is appended.
                if (AntiqueList != null)
                {
                    if (IsExistByAntiqueId(antiqueInfo.strUid) == false)
                    {
                        AntiqueList.Add(antiqueInfo);
                        RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType.CellAdd);
                    }

                    if (EventAddAntiqueList != null)
                    {
                        EventAddAntiqueList(antiqueInfo);
                    }
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
            }
        }

        /// <summary>
        /// Only Energy changes reach the antique badge. A drop is treated as a delete and a rise as
        /// an add.
        /// </summary>
        void RefreshCoinNumChanged(E_CoinType eCoinType, int nLastCoin, int nNowCoin)
        {
            if (eCoinType == E_CoinType.Energy)
            {
                E_BagUpdateType eType = E_BagUpdateType.CellAdd;
                if (nLastCoin > nNowCoin)
                {
                    eType = E_BagUpdateType.CellDel;
                }
                RefreshAntiqueAuthenticateRedPoint(eType);
            }
        }

        /// <summary>
        /// 刷新古董鉴定红点
        /// </summary>
        public void RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType eType)
        {
            switch (eType)
            {
                case E_BagUpdateType.CellAdd:
                    {
                        // On an add, nothing is recalculated if the badge is already on. On a
                        // delete, nothing is recalculated if it is already off.
                        if (m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.Antique_Authenticate) == true || bAntiqueAppraisal == true)
                        {
                            //红点已经显示
                            return;
                        }
                        break;
                    }
                case E_BagUpdateType.CellDel:
                    {
                        if (m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.Antique_Authenticate) == false && bAntiqueAppraisal == false)
                        {
                            //红点已经消失
                            return;
                        }
                        break;
                    }
                default:
                    break;
            }
            // From here the badge is recalculated from the antiques that still need
            // authentication.
            bAntiqueAppraisal = false;
            if (AntiqueList != null)
            {
                //判断未鉴定古董是否存在可鉴定的
                CAntiqueItemInfo aAntiqueInfo = null;
                for (int i = 0; i < AntiqueList.Count; i++)
                {
                    aAntiqueInfo = AntiqueList[i] as CAntiqueItemInfo;

                    if (aAntiqueInfo != null && aAntiqueInfo.bAuthenticate == false)
                    {
                        //判断材料是否充足
                        if (aAntiqueInfo.AntiqueBaseData != null && aAntiqueInfo.AntiqueBaseData.appraisal_cost != null && aAntiqueInfo.AntiqueBaseData.appraisal_cost.Length > 0)
                        {
                            AntiqueBaseData.AppraisalCost aApraisalCost = aAntiqueInfo.AntiqueBaseData.appraisal_cost[0];
                            // A null first cost entry counts as appraisable.
                            if (aApraisalCost == null)
                            {
                                bAntiqueAppraisal = true;
                                break;
                            }

                            // The loop stops at the first unauthenticated antique. If that one
                            // lacks materials, the badge stays off even if a later one could be
                            // appraised.
                            if (GetItemCountIgnoreBind(aApraisalCost.nItemID) < aApraisalCost.nCost)
                            {
                                bAntiqueAppraisal = false;
                                break;
                            }
                        }

                        // An unauthenticated antique with no cost data, or with enough of its
                        // first cost item, turns the badge on.
                        bAntiqueAppraisal = true;
                        break;
                    }
                }
            }

            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Antique_Authenticate, bAntiqueAppraisal);
        }

        /// <summary>
        /// Linear uid search in AntiqueList, which may build the cache on first use.
        /// </summary>
        private bool IsExistByAntiqueId(string strUid)
        {
            if (AntiqueList != null)
            {
                for (int i = 0; i < AntiqueList.Count; i++)
                {
                    if (AntiqueList[i].strUid == strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the cached antique with this uid, or null.
        /// </summary>
        public CAntiqueItemInfo GetAntiqueItemInfo(string strUid)
        {
            if (AntiqueList != null)
            {
                for (int i = 0; i < AntiqueList.Count; i++)
                {
                    if (AntiqueList[i].strUid == strUid)
                    {
                        return AntiqueList[i] as CAntiqueItemInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The stored antique is found by id, and a copy built from its message info is passed to
        /// DelItem.
        /// </summary>
        void HandleSDelAntiqueItemMsg(message.SDelAntiqueItemMsg466 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null && msg.antiqueId != null)
            {
                CAntiqueItemInfo antiqueInfo = bagInfo.GetAntiqueItemByAntiqueStrId(msg.antiqueId);

                if (antiqueInfo == null)
                {
                    return;
                }

                CAntiqueItemInfo tempInfo = new CAntiqueItemInfo(antiqueInfo.MessageAntiqueItemInfo);
                bool bDel = false;
                bagInfo.DelItem(tempInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                    if (AntiqueList != null)
                    {
                        bool bRemove = false;
                        for (int i = 0; i < AntiqueList.Count; i++)
                        {
                            if (AntiqueList[i].strUid == antiqueInfo.strUid)
                            {
                                // The match is removed inside the loop. bRemove reflects only the
                                // last removal.
                                bRemove = AntiqueList.Remove(AntiqueList[i]);
                            }
                        }

                        if (bRemove)
                        {
                            m_iMoudlePlay.LogicAntique.RemoveRedPointById(msg.antiqueId);
                            RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType.CellDel);

                            if (EventDelAntiqueList != null)
                            {
                                EventDelAntiqueList(antiqueInfo);
                            }
                        }
                    }
                }

                if (m_iMoudlePlay != null)
                {
                    // The badge is cleared by KeyAntiqueId here and by the message id above, so
                    // both keys are cleared.
                    m_iMoudlePlay.LogicAntique.RemoveRedPointById(antiqueInfo.KeyAntiqueId);
                }
            }
        }
        /// <summary>
        /// On success, updates the visible info and price of the cached antique and notifies
        /// listeners in order: price, completion, result code, then bag update.
        /// </summary>
        private void HandleSAuthenticateAntiqueMsg(message.SAuthenticateAntiqueMsg468 msg)
        {
            if (msg.authenticateResult)
            {
                if (!string.IsNullOrEmpty(msg.antiqueId))
                {
                    CAntiqueItemInfo antiqueInfo = GetCompleteAntiqueInfo(msg.antiqueId);
                    if (antiqueInfo != null)
                    {
                        antiqueInfo.UpdateAntiqueVisibleInfo(msg.degree, msg.value,msg.currBaseValue);

                        if (EventUpdateAntiquePrice != null)
                        {
                            EventUpdateAntiquePrice(msg.floatMoney, (int)antiqueInfo.nAntiqueChangeMoney, msg.degree.result);
                        }

                        if (EventAntiqueComplate != null)
                        {
                            EventAntiqueComplate(antiqueInfo, msg.result);
                        }

                        antiqueInfo.UpdateAntiqueChangePrice(msg.floatMoney);
                        if (antiqueInfo.bAuthenticate)
                        {
                            // CellDel asks for a recount now that one antique no longer needs
                            // authentication.
                            RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType.CellDel);
                        }
                    }

                    if (EventAuthenticateAntiqueComplete != null)
                    {
                        EventAuthenticateAntiqueComplete(msg.result);
                    }

                    CBagInfo bagInfo = GetBagByType(msg.bagType);
                    if (bagInfo != null && EventOnBagUpdate != null)
                    {
                        EventOnBagUpdate(bagInfo, E_BagUpdateType.CellUpdate);
                    }

                    CheckHideTreasureRedPoint();
                }
            }
            else
            {
                //处理背包类型不一致的情况
                BLog.E("此古董背包类型不一致，相关策划修改itemBase表bag_type");
                // A failed authentication reports null info and -1.
                if (EventAntiqueComplate != null)
                {
                    EventAntiqueComplate(null, -1);
                }
            }
        }

        /// <summary>
        /// Applies the single-authentication steps to each entry, then raises the batch event once.
        /// </summary>
        private void HandleSAuthenticateAntiqueListMsg20050(message.SAuthenticateAntiqueListMsg20050 msg)
        {
            List<CAntiqueItemInfo> aAntiqueInfos = new List<CAntiqueItemInfo>();
            for (int i = 0; i < msg.authenticateAntiqueInfos.Count; i++)
            {
                if (msg.authenticateAntiqueInfos[i].authenticateResult)
                {
                    if (!string.IsNullOrEmpty(msg.authenticateAntiqueInfos[i].antiqueId))
                    {
                        CAntiqueItemInfo antiqueInfo = GetCompleteAntiqueInfo(msg.authenticateAntiqueInfos[i].antiqueId);
                        if (antiqueInfo != null)
                        {
                            antiqueInfo.UpdateAntiqueVisibleInfo(msg.authenticateAntiqueInfos[i].degree, msg.authenticateAntiqueInfos[i].value, msg.authenticateAntiqueInfos[i].currBaseValue);

                            if (EventUpdateAntiquePrice != null)
                            {
                                EventUpdateAntiquePrice(msg.authenticateAntiqueInfos[i].floatMoney, (int)antiqueInfo.nAntiqueChangeMoney, msg.authenticateAntiqueInfos[i].degree.result);
                            }

                            if (EventAntiqueComplate != null)
                            {
                                EventAntiqueComplate(antiqueInfo, msg.authenticateAntiqueInfos[i].result);
                            }

                            antiqueInfo.UpdateAntiqueChangePrice(msg.authenticateAntiqueInfos[i].floatMoney);
                            if (antiqueInfo.bAuthenticate)
                            {
                                RefreshAntiqueAuthenticateRedPoint(E_BagUpdateType.CellDel);
                            }
                        }

                        if (EventAuthenticateAntiqueComplete != null)
                        {
                            EventAuthenticateAntiqueComplete(msg.authenticateAntiqueInfos[i].result);
                        }

                        CBagInfo bagInfo = GetBagByType(msg.authenticateAntiqueInfos[i].bagType);
                        if (bagInfo != null && EventOnBagUpdate != null)
                        {
                            EventOnBagUpdate(bagInfo, E_BagUpdateType.CellUpdate);
                        }
                        aAntiqueInfos.Add(antiqueInfo);
                    }
                }
                else
                {
                    //处理背包类型不一致的情况
                    BLog.E("此古董背包类型不一致，相关策划修改itemBase表bag_type");
                    if (EventAntiqueComplate != null)
                    {
                        EventAntiqueComplate(null, -1);
                    }
                }
            }
            // The batch event fires only if at least one antique was authenticated.
            if (EventAntiqueAllAppraisalComplate != null && aAntiqueInfos.Count > 0)
            {
                EventAntiqueAllAppraisalComplate(aAntiqueInfos);
            }
        }

        /// <summary>
        /// When hidden treasure is locked the badge is forced off. Otherwise the buried treasure
        /// logic decides it.
        /// </summary>
        public void CheckHideTreasureRedPoint()
        {
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_HideTreasure))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.HideTreasure, false);
                return;
            }

            bool bIsFind = CGameMaster.Instance.MoudlePlay.BuriedTreasureLogic.CheckBuriedTreasureRedPoint();

            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.HideTreasure, bIsFind);
        }

        /// <summary>
        /// Same uid lookup as GetAntiqueItemInfo.
        /// </summary>
        private CAntiqueItemInfo GetCompleteAntiqueInfo(string strUid)
        {
            if (AntiqueList != null)
            {
                for (int i = 0; i < AntiqueList.Count; i++)
                {
                    if (AntiqueList[i].strUid == strUid)
                    {
                        return AntiqueList[i] as CAntiqueItemInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Bag listeners are told only on success. The repair result event fires either way.
        /// </summary>
        private void HandleRepairAntiqueResultMsg(message.SrepairAntiqueResultMsg619 obj)
        {
            CBagInfo bagInfo = GetBagByType(obj.bagType);
            if (bagInfo != null && obj.antiqueId != null)
            {
                CAntiqueItemInfo antiqueInfo = bagInfo.GetAntiqueItemByAntiqueStrId(obj.antiqueId);

                if (obj.result && EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, E_BagUpdateType.CellUpdate);
                }

                if (EventRepairAntiqueResult != null)
                {
                    EventRepairAntiqueResult(obj.result, obj.repairIntegrity);
                }
            }
        }

        /// <summary>
        /// Each limited-time item has count 1, and its new badge is keyed by model id.
        /// </summary>
        void HandleAddLimitedTimeItem(message.SAddLitimedTimeItemMsg500 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null)
            {
                CLimitedTimeNoramlItemInfo normalInfo = new CLimitedTimeNoramlItemInfo(msg.itemInfo);
                normalInfo.nCount = 1;
                bool bNew = false;
                if (bagInfo.AddItem(normalInfo, out bNew))
                {
                    ChangeItemNewTip(normalInfo.nModelId, normalInfo.bIsBind, true);

                    if (EventNewItem != null)
                    {
                        EventNewItem(normalInfo.nModelId, normalInfo.bIsBind);
                    }
                }

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bNew)
                {
                    eType = E_BagUpdateType.CellAdd;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                if (EventNewItemBase != null)
                {
                    EventNewItemBase(normalInfo, false, 1);
                }

                if (!msg.isDropSprite)
                {
                    ItemBaseData aItemData = normalInfo.aModelData;
                    if (aItemData != null)
                    {
                        string sName = TxtData.GetItemNameFormatedByQuality(aItemData.quality, normalInfo.GetName());
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                    }
                }
            }
        }

        /// <summary>
        /// Removes one limited-time item by id.
        /// </summary>
        void HandleRemoveLimitedTimeItem(message.SRemoveLitimedTimeItemMsg501 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null)
            {
                CLimitedTimeNoramlItemInfo normalInfo = new CLimitedTimeNoramlItemInfo(msg.id);
                normalInfo.nCount = 1;
                bool bDel = false;
                bagInfo.DelItem(normalInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
            }
        }

        /// <summary>
        /// Amulets are added with count 1, and their new badge is keyed by model id.
        /// </summary>
        void HandleAddAmuletItemMsg(message.SAddAmuletMsg538 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null)
            {
                CAmuletItemInfo normalInfo = new CAmuletItemInfo(msg.amulet);
                normalInfo.nCount = 1;
                bool bNew = false;
                if (bagInfo.AddItem(normalInfo, out bNew))
                {
                    ChangeItemNewTip(normalInfo.nModelId, normalInfo.bIsBind, true);

                    if (EventNewItem != null)
                    {
                        EventNewItem(normalInfo.nModelId, normalInfo.bIsBind);
                    }
                }

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bNew)
                {
                    eType = E_BagUpdateType.CellAdd;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }

                if (EventNewItemBase != null)
                {
                    EventNewItemBase(normalInfo, false, 1, (EEquipAddType)msg.addType);
                }

                if (!msg.isDropSprite)
                {
                    ItemBaseData aItemData = normalInfo.aModelData;
                    if (aItemData != null)
                    {
                        string sName = TxtData.GetItemNameFormatedByQuality(aItemData.quality, normalInfo.GetName());
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                    }
                }
            }
        }

        /// <summary>
        /// Removes one amulet by id.
        /// </summary>
        void HandleRemoveAmuletItemMsg(message.SRemoveAmuletMsg539 msg)
        {
            int nBagType = msg.bagType;
            CBagInfo bagInfo = GetBagByType(msg.bagType);
            if (bagInfo != null)
            {
                CAmuletItemInfo normalInfo = new CAmuletItemInfo(msg.amuletId);
                normalInfo.nCount = 1;
                bool bDel = false;
                bagInfo.DelItem(normalInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
            }
        }

        //用于添加坐骑配件
        void HandleAddMountEquipMsg(message.SAddMountEquipMsg537 msg)
        {
            // The bag comes from the part's item data rather than the message. The notice appears
            // only for New adds, and mount parts are rechecked even when no bag matched.
            if (msg.mountEquip == null)
            {
                return;
            }
            //坐骑装备
            CMountPartItemInfo aMountPartItemInfo = new CMountPartItemInfo(msg.mountEquip);
            if (aMountPartItemInfo != null)
            {
                aMountPartItemInfo.nCount = 1;
                CBagInfo bagInfo = GetBagByType(aMountPartItemInfo.aModelData.bag_type);
                if (bagInfo != null)
                {
                    bool bNew = false;
                    if (bagInfo.AddItem(aMountPartItemInfo, out bNew))
                    {
                        ChangeItemNewTip(aMountPartItemInfo.strUid, aMountPartItemInfo.bIsBind, true);

                        if (EventNewItem != null)
                        {
                            EventNewItem(aMountPartItemInfo.nModelId, aMountPartItemInfo.bIsBind);
                        }
                    }

                    E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                    if (bNew)
                    {
                        eType = E_BagUpdateType.CellAdd;
                    }

                    if (EventOnBagUpdate != null)
                    {
                        EventOnBagUpdate(bagInfo, eType);
                    }

                    if (EventNewItemBase != null)
                    {
                        EventNewItemBase(aMountPartItemInfo, false, 1, (EEquipAddType)msg.addType);
                    }

                    ItemBaseData aItemData = aMountPartItemInfo.aModelData;
                    if (aItemData != null && msg.addType == (int)CLogicItem.EEquipAddType.New)
                    {
                        string sName = TxtData.GetItemNameFormatedByQuality(aItemData.quality, aMountPartItemInfo.aModelData.name);
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                    }
                }
                m_iMoudlePlay.LogicMount.CheckMountPartItem();
            }
        }

        /// <summary>
        /// 坐骑配件装备
        /// </summary>
        public void HandleRemoveMountEquip(message.SDelMountEquipMsg542 msg)
        {
            // Removes one mount part by uid, then rechecks the mount parts.
            CBagInfo bagInfo = GetBagByType(msg.bagType);

            if (m_aryEquiped != null && bagInfo != null)
            {
                // Matching is by the part's uid alone, so the model id and bind flag are
                // placeholders.
                CMountPartItemInfo aMountPartItemInfo = new CMountPartItemInfo(0, false, msg.mountEquip);
                aMountPartItemInfo.nCount = 1;
                bool bDel = false;
                bagInfo.DelItem(aMountPartItemInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
                m_iMoudlePlay.LogicMount.CheckMountPartItem();
            }
        }
        //属性刷新
        void OnRefreshRoleProperty(message.SReplaceEquipIdMsg617 msg)
        {
        }

        /// <summary>
        /// Rebuilds m_ltRolePropertys from the role-info property groups. Only properties with a
        /// nonzero show_change count, and property 1 becomes minimum and maximum attack.
        /// </summary>
        void GetRoleAllProperty(BomberUiLogicBase m_iLogic)
        {
            //清空字典中的值,重新赋值
            if (m_ltRolePropertys != null)
            {
                m_ltRolePropertys.Clear();
            }

            List<List<PropertyData>> arrGroup = m_iMoudlePlay.LogicUi.GetRoleInfoWndPropertyGroup(new int[] {-1});
            List<PropertyData> listItems = new List<PropertyData>();
            if (arrGroup != null && arrGroup.Count > 0)
            {
                for (int n = 0; n < arrGroup.Count; n++)
                {
                    listItems = arrGroup[n];
                    if (listItems != null && listItems.Count > 0)
                    {
                        for (int i = 0; i < listItems.Count; i++)
                        {
                            if (listItems[i].show_change != 0 && m_iMoudlePlay.World.Self != null)
                            {
                                // A RoleAttrPanelInfo is created for each property only to read
                                // its fight mechanism.
                                RoleAttrPanelInfo m_aInfo = new RoleAttrPanelInfo(m_iLogic,
                                                                                m_iMoudlePlay,
                                                      m_iMoudlePlay.World.Self.MechPropertyFight,
                                                      "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_Skill_Model.prefab",
                                                      "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Role_attribute_MODEL.prefab");

                                if (m_aInfo != null)
                                {
                                    if (listItems[i].iId == 1)
                                    {
                                        float tempAttackValue = m_aInfo.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Attack];
                                        float tempMinValue = 0;
                                        float tempMaxValue = 0;
                                        // Minimum and maximum attack are the base attack plus the
                                        // minimum and maximum add values. For example, 100 base
                                        // with 10 and 30 gives 110 and 130.
                                        tempMinValue = tempAttackValue + m_aInfo.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_AttackMinAdd];
                                        m_ltRolePropertys.Add(102, tempMinValue);
                                        tempMaxValue = tempAttackValue + m_aInfo.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_AttackMaxAdd];
                                        m_ltRolePropertys.Add(103, tempMaxValue);
                                    }
                                    else
                                    {
                                        m_ltRolePropertys.Add(listItems[i].iId, m_aInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)listItems[i].iId]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Same flow as mount parts, except that the target is always the spirit stone bag.
        /// </summary>
        void HandleAddMountSpiritStoneMsg(message.SAddSpiritStoneEquipMsg20120 msg)
        {
            if (msg.spiritStoneEquip == null)
            {
                return;
            }
            //坐骑装备
            CMountSpiritStonePartItemInfo aMountPartItemInfo = new CMountSpiritStonePartItemInfo(msg.spiritStoneEquip);
            if (aMountPartItemInfo != null)
            {
                aMountPartItemInfo.nCount = 1;
                CBagInfo bagInfo = GetSpiritsStoneBag();
                if (bagInfo != null)
                {
                    bool bNew = false;
                    if (bagInfo.AddItem(aMountPartItemInfo, out bNew))
                    {
                        ChangeItemNewTip(aMountPartItemInfo.strUid, aMountPartItemInfo.bIsBind, true);

                        if (EventNewItem != null)
                        {
                            EventNewItem(aMountPartItemInfo.nModelId, aMountPartItemInfo.bIsBind);
                        }
                    }

                    E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                    if (bNew)
                    {
                        eType = E_BagUpdateType.CellAdd;
                    }

                    if (EventOnBagUpdate != null)
                    {
                        EventOnBagUpdate(bagInfo, eType);
                    }

                    if (EventNewItemBase != null)
                    {
                        EventNewItemBase(aMountPartItemInfo, false, 1, (EEquipAddType)msg.addType);
                    }

                    ItemBaseData aItemData = aMountPartItemInfo.aModelData;
                    if (aItemData != null && msg.addType == (int)CLogicItem.EEquipAddType.New)
                    {
                        string sName = TxtData.GetItemNameFormatedByQuality(aItemData.quality, aMountPartItemInfo.aModelData.name);
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                    }
                }
                m_iMoudlePlay.LogicMount.CheckMountSpiritStonePartItem();
            }
        }

        /// <summary>
        /// Removes one spirit stone part by id from the spirit stone bag.
        /// </summary>
        void HandleDelMountSpiritStoneMsg(message.SDelSpiritStoneEquipMsg20121 msg)
        {
            CBagInfo bagInfo = GetSpiritsStoneBag();

            if (m_aryEquiped != null && bagInfo != null)
            {
                CMountSpiritStonePartItemInfo aMountPartItemInfo = new CMountSpiritStonePartItemInfo(0, false, msg.spiritStoneEquipId);
                aMountPartItemInfo.nCount = 1;
                bool bDel = false;
                bagInfo.DelItem(aMountPartItemInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
                m_iMoudlePlay.LogicMount.CheckMountSpiritStonePartItem();
            }
        }

        /// <summary>
        /// Same flow as mount parts, ending with an eight diagram badge refresh.
        /// </summary>
        void HandleAddEightDiagramEquipMsg2486(message.SAddEightDiagramEquipMsg2486 msg)
        {
            if (msg.diagramEquip == null)
            {
                return;
            }
            CEightDiagramEquipInfo aMountPartItemInfo = new CEightDiagramEquipInfo(msg.diagramEquip);
            if (aMountPartItemInfo != null)
            {
                aMountPartItemInfo.nCount = 1;
                CBagInfo bagInfo = GetBagByType(aMountPartItemInfo.aModelData.bag_type);
                if (bagInfo != null)
                {
                    bool bNew = false;
                    if (bagInfo.AddItem(aMountPartItemInfo, out bNew))
                    {
                        ChangeItemNewTip(aMountPartItemInfo.strUid, aMountPartItemInfo.bIsBind, true);

                        if (EventNewItem != null)
                        {
                            EventNewItem(aMountPartItemInfo.nModelId, aMountPartItemInfo.bIsBind);
                        }
                    }

                    E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                    if (bNew)
                    {
                        eType = E_BagUpdateType.CellAdd;
                    }

                    if (EventOnBagUpdate != null)
                    {
                        EventOnBagUpdate(bagInfo, eType);
                    }

                    if (EventNewItemBase != null)
                    {
                        EventNewItemBase(aMountPartItemInfo, false, 1, (EEquipAddType)msg.addType);
                    }

                    ItemBaseData aItemData = aMountPartItemInfo.aModelData;
                    if (aItemData != null && msg.addType == (int)CLogicItem.EEquipAddType.New)
                    {
                        string sName = TxtData.GetItemNameFormatedByQuality(aItemData.quality, aMountPartItemInfo.aModelData.name);
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)STRINGID.STRINGID_GET_ITEM__X__NUM_X), sName, 1));
                    }
                }
                m_iMoudlePlay.LogicEightDiagram.SetEightDiagramRedPoint();
            }
        }

        /// <summary>
        /// Removes one eight diagram piece by id.
        /// </summary>
        void HandleAddEightDiagramEquipMsg2487(message.SDelEightDiagramEquipMsg2487 msg)
        {
            CBagInfo bagInfo = GetBagByType(msg.bagType);

            if (m_aryEquiped != null && bagInfo != null)
            {
                CEightDiagramEquipInfo aMountPartItemInfo = new CEightDiagramEquipInfo(msg.diagramEquipId);
                aMountPartItemInfo.nCount = 1;
                bool bDel = false;
                bagInfo.DelItem(aMountPartItemInfo, out bDel);

                E_BagUpdateType eType = E_BagUpdateType.CellUpdate;

                if (bDel)
                {
                    eType = E_BagUpdateType.CellDel;
                }

                if (EventOnBagUpdate != null)
                {
                    EventOnBagUpdate(bagInfo, eType);
                }
            }
        }

        #region 装备星级相关
        /// <summary>
        /// 是否有指定数量的装备强化星级
        /// </summary>
        public bool IsHaveStrengthenStarsNum(int nEquipNum, int nStrengThenNum)
        {
            // This counts worn slots whose strengthen level is at least the threshold. For
            // example, 3 slots at +5 or more satisfy (3, 5).
            return GetHaveStrengthenStarsNum(nStrengThenNum) >= nEquipNum;
        }

        /// <summary>
        /// 所穿的装备的强化星级
        /// </summary>
        public int GetHaveStrengthenStarsNum(int nStrengThenNum)
        {
            // Counts every cell, empty or not, whose slot strengthen level reaches the threshold.
            // The level belongs to the slot, not to the piece.
            int nStarsNum = 0;
            for (int i = 0; i < Equipeds.Length; i++)
            {
                if (Equipeds[i] != null && Equipeds[i].strengthenLevel >= nStrengThenNum)
                {
                    nStarsNum++;
                }
            }

            return nStarsNum;
        }
        #endregion
        #region 装备宝石

        //装备宝石更新部分
        private void RequestAllPartInfoDownMsg(message.SAllPosInlayInfoResultMsg710 vMsg)
        {
            for (int i = 0; i < vMsg.infos.Count; i++)
            {
                // The server position id is offset from 19020001, so 19020001 maps to slot index 0
                // and 19020005 maps to index 4. The index is not range-checked, so an id outside
                // the 18 slots throws.
                CEquipItemCell mEquipJewel = MoudlePlay.ItemLogic.Equipeds[vMsg.infos[i].posId - 19020001];

                if (mEquipJewel != null)
                {
                    mEquipJewel.RefreshJewelServerData(vMsg.infos[i]);
                }
            }
            //第一次刷新红点位置
            ReSetRedPosition();
            // Remove then add, so that repeated inlay messages leave a single SetRedBagUpdate
            // subscription.
            EventOnBagUpdate -= SetRedBagUpdate;
            EventOnBagUpdate += SetRedBagUpdate;
        }

        public int GetInlayJewelByTypeNum(int nJewelType)
        {
            // Sums the per-type gem count over all cells.
            int nNum = 0;
            for (int i = 0; i < MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (MoudlePlay.ItemLogic.Equipeds[i] != null) nNum += MoudlePlay.ItemLogic.Equipeds[i].GetInlayJewelNumByType(nJewelType);
            }
            return nNum;
        }
        /// <summary>
        /// 宝石的等级累积
        /// </summary>
        /// <returns></returns>
        public int GetEquipJewelSumLevel()
        {
            // Sums the gem levels of all cells.
            int nNum = 0;
            for (int i = 0; i < MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (MoudlePlay.ItemLogic.Equipeds[i] != null) nNum += MoudlePlay.ItemLogic.Equipeds[i].GetJewelSumLevel();
            }
            return nNum;
        }
        /// <summary>
        /// Adapter so gem badges follow every bag update.
        /// </summary>
        private void SetRedBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            ReSetRedPosition();
        }
        public void ReSetRedPosition()
        {
            // Refreshes the owned gem list before recomputing the gem badges.
            if (MoudlePlay != null)
            {
                MoudlePlay.PartJewelLogic.GetAllOwnJewel();
                MoudlePlay.PartJewelLogic.ReSetRedPosition();
            }
        }
        /// <summary>
        /// 所有装备宝石镶嵌满
        /// </summary>
        /// <returns></returns>
        public bool BAllEquipHaveFullJewel()
        {
            // Cells with a PartId of 0 or less are skipped. Any empty inlay slot without dragon
            // devour returns false.
            CEquipItemCell mCt;
            for (int i = 0; i < Equipeds.Length; i++)
            {
                mCt = Equipeds[i];
                if (mCt != null && mCt.PartId > 0)
                {
                    for (int j = 0; j < mCt.InlayPosInfo.Count; j++)
                    {
                        // A slot counts as filled if it holds a gem or the cell has any
                        // dragon-devour level.
                        if (mCt.InlayPosInfo[j].JewelId == 0 && mCt.DragonDevourLevel == 0) return false;
                    }
                }
            }
            return true;
        }

        private void JewelPartListUpMsg()
        {
            // Requests all inlay info. RequestAllPartInfoDownMsg handles the reply.
            ATPackage.Instance.SendToServer(new message.CAllPosInlayInfoMsg717(), MoudlePlay.Master.NetGame);
        }

        private void RefreshHoleOpenLevel(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            RENLABEX.Data.MeunButtonData meun = null;
            // Inlay info is requested again on every level or exp update once the level reaches
            // the menu's open level.
            AData<RENLABEX.Data.MeunButtonData>.Dict.TryGetValue(JewelOpenLevelId, out meun);
            if (meun!=null)
            {
                if(nNewLevel >= meun.open_level)
                {
                    JewelPartListUpMsg();
                }
            }
        }

        public void RegisterRoleInfoEvents()
        {
            // Release removes both handlers, so registering more than once adds duplicates.
            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += RefreshHoleOpenLevel;
            MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += RefreshHoleOpenLevel;
        }
        #endregion

        /// <summary>
        /// 消耗道具检查（找不到对应界面或者是货币道具将判定为不足，并弹出提示框跳转对应界面）
        /// </summary>
        /// <param name="nItemID">要逻辑化消耗的道具or货币ID</param>
        /// <param name="nNum">道具数量or货币数量</param>
        /// <returns>消耗检查是否足够,为了按钮红点的逻辑统一，校验不通过弹tip后也会返回false,之后红点可能会一直红</returns>
        public bool IsConsumeItemEnough(int nItemID,int nNum)
        {
            // When the player is short, opens a way to get the missing amount: item tips for plain
            // items, exchange or recharge for four currencies, and an obtain guide for the rest.
            int nOwn = GetItemCountIgnoreBind(nItemID);
            if (nOwn < nNum)
            {
                E_CoinType eCoinType = CTools.GetCurrencyType(nItemID);
                switch (eCoinType)
                {
                    case E_CoinType.None:
                        {
                            // The tips receive the shortfall. For example, 3 owned of 10 needed
                            // passes 7.
                            ItemTipsLogic.OpenWithItemData(nItemID, null, null, false, false, true, false, nNum - nOwn);
                        }
                        break;
                    case E_CoinType.Silver:
                    case E_CoinType.Gold:
                    case E_CoinType.NoBindGold:
                    case E_CoinType.Jade:
                        {
                            MoudlePlay.OpenExchangeOrRecharge(eCoinType, nNum, false);
                        }
                        break;
                    default:
                        {
                            OpenObtainByCurrency(eCoinType, nNum - nOwn);
                        }
                        break;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// [NPC面板不足物品引导]
        /// </summary>
        /// <param name="consumeItems"></param>
        /// <returns></returns>
        public bool CheckConsumeItemEnough(ItemNeed[] consumeItems)
        {
            // Null or empty input counts as enough. The first shortage ends the check.
            bool bEnough = true;

            if (consumeItems != null && consumeItems.Length > 0)
            {
                for (int i = 0; i < consumeItems.Length; i++)
                {
                    if (GetItemCountIgnoreBind(consumeItems[i].nItemDataID) < consumeItems[i].nNumber)
                    {
                        bEnough = false;
                        break;
                    }
                }
            }
            return bEnough;
        }

        /// <summary>
        /// [NPC面板不足物品引导]
        /// </summary>
        /// <param name="consumeItem"></param>
        /// <returns></returns>
        public bool CheckConsumeItemEnough(ItemNeed consumeItem)
        {
            // A null requirement counts as enough.
            bool bEnough = true;

            if (consumeItem != null)
            {
                if (GetItemCountIgnoreBind(consumeItem.nItemDataID) < consumeItem.nNumber)
                {
                    bEnough = false;
                }
            }
            return bEnough;
        }

        /// <summary>
        /// 检测输入物品是否足够
        /// </summary>
        /// <param name="consumeItems"></param>
        /// <returns></returns>
        public bool CheckConsumeItemEnough(List<IdAndIntValue> consumeItems)
        {
            // Null or empty input counts as enough.
            bool bEnough = true;
            if (consumeItems != null && consumeItems.Count > 0)
            {
                for (int i = 0; i < consumeItems.Count; i++)
                {
                    if (GetItemCountIgnoreBind(consumeItems[i].nID) < consumeItems[i].nValue)
                    {
                        bEnough = false;
                        break;
                    }
                }
            }

            return bEnough;
        }


        /// <summary>
        /// 货币类型商城引导(asset item)
        /// </summary>
        /// <param name="eCoinType"></param>
        /// <param name="nNum">defalut 0</param>
        public void OpenObtainByCurrency(E_CoinType eCoinType, int nNum = 0)
        {
            // Currencies not listed do nothing. NoBindGold is listed here, but IsConsumeItemEnough
            // sends it to exchange first.
            switch (eCoinType)
            {
                case E_CoinType.PetLowDrawACardItem:
                    {
                        MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem), nNum, UiQuickBuyItemLogic.EQuickBuyItemType.Default);
                    }
                    break;
                case E_CoinType.PetHighDrawACardItem:
                    {
                        MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem), nNum, UiQuickBuyItemLogic.EQuickBuyItemType.Default);
                    }
                    break;
                case E_CoinType.Physical:
                case E_CoinType.Vitality:
                case E_CoinType.Honor:
                case E_CoinType.Prestige:
                case E_CoinType.Medal:
                case E_CoinType.Experience:
                case E_CoinType.Contribution:
                case E_CoinType.Talent:
                case E_CoinType.Achievement:
                case E_CoinType.UnionMoney:
                case E_CoinType.Energy:
                case E_CoinType.NoBindGold:
                case E_CoinType.Profession_1:
                case E_CoinType.Profession_2:
                case E_CoinType.Profession_3:
                case E_CoinType.Profession_4:
                case E_CoinType.Profession_5:
                case E_CoinType.Profession_6:
                case E_CoinType.Profession_7:
                case E_CoinType.Profession_8:
                case E_CoinType.Profession_9:
                case E_CoinType.UnionExchange:
                case E_CoinType.SelectWheelCoin:
                case E_CoinType.SoulFeatherCoin:
                    { 
                        //asset导向商城
                        ItemTipsLogic.OpenWithItemData(CTools.GetCurrencyId(eCoinType), null, null, false, false, true, false, nNum);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 装备灵饰升星
        /// </summary>
        private void HandleEquipStarupResult(message.SSpiritualEquipStarUpResultMsg1574 obj)
        {
            // Applies one star-level update. Nothing happens when the array is null or no position
            // matches.
            if (CTools.Assert(_arrLingzhuang != null, "List is Null!"))
            {
                for (int i = 0; i < _arrLingzhuang.Length; i++)
                {
                    if (_arrLingzhuang[i].Position == obj.starLevel.pos)
                    {
                        // This uses the same six-per-star split as HandleEquipPosLevel. A level of
                        // 20 gives 3 stars and sub-level 2.
                        int nStarLevel = obj.starLevel.level / 6;
                        int nSubStarLevel = obj.starLevel.level % 6;

                        _arrLingzhuang[i].Level = nStarLevel;
                        _arrLingzhuang[i].SubLevel = nSubStarLevel;

                        if (EventLingzhuangStarUpLevel != null)
                        {
                            EventLingzhuangStarUpLevel(_arrLingzhuang[i]);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 装备灵饰铭文升级
        /// </summary>
        private void HandleRspLevelUpEquipSoulResultMsg(message.SRspLevelUpEquipSoulResultMsg1623 obj)
        {
            // The soul level is incremented by one locally instead of being set from the message.
            if (CTools.Assert(_arrLingzhuang != null, "List is Null!"))
            {
                for (int i = 0; i < _arrLingzhuang.Length; i++)
                {
                    if (_arrLingzhuang[i].Position == obj.pos)
                    {
                        _arrLingzhuang[i].HunLevel += 1;

                        if (EventLingzhuangStarUpLevel != null)
                        {
                            EventLingzhuangStarUpLevel(_arrLingzhuang[i]);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches bags first, then worn slots.
        /// </summary>
        public CItemBaseInfo GetItemByUID(string strUid)
        {
            for (int i = 0; i < m_ltBags.Count; i++)
            {
                List<CItemBaseInfo> bags = m_ltBags[i].Items;
                for (int x = 0; x < bags.Count; x++)
                {
                    if (bags[x].strUid == strUid)
                    {
                        return bags[x];
                    }
                }
            }

            for (int i = 0; i < m_aryEquiped.Length; i++)
            {
                if (m_aryEquiped[i] != null && m_aryEquiped[i].Meta != null && m_aryEquiped[i].Meta.strUid == strUid)
                {
                    return m_aryEquiped[i].Meta;
                }
            }

            return null;
        }

        /// <summary>
        /// 装备重铸结果
        /// </summary>
        private void HandleEquipRebuildResult(message.SSpiritualEquipRebuildResultMsg1576 obj)
        {
            // Replaces the piece's properties and GS with the server's values.
            CEquipItemInfo aEquipInfo = GetItemByUID(obj.equipInfo.equipId) as CEquipItemInfo;
            if (aEquipInfo != null)
            {
                aEquipInfo.SetupProp(obj.equipInfo.propInfo);
                aEquipInfo.nGSValue = obj.equipInfo.GSValue;
                if (EventEquipRebuildResult != null)
                {
                    EventEquipRebuildResult(aEquipInfo);
                }
            }
        }
        #region GMgift
        /// <summary>
        /// A roll entry whose nEndTime is a tick-count deadline.
        /// </summary>
        public class CRollItemInfo
        {
            public int nRollID;
            public int nTemplateDataID;
            public int nNum;
            public bool bBind;
            public int nEndTime;
        }

        /// <summary>
        /// Each message builds a fresh GMGiftInfo and opens the exchange window with it.
        /// </summary>
        public void HandleSGiftInfo(message.SGMGiftInfo2070 msg)
        {
            m_GMGiftInfo = new GMGiftInfo();
            m_GMGiftInfo.GMName = msg.gmName;
            m_GMGiftInfo.GMChat = msg.gmChat;
            m_GMGiftInfo.GMQQ = msg.gmQQ;
            m_GMGiftInfo.ItemId = msg.itemId;
            for (int i = 0; i < msg.itemPairs.Count; i++)
            {
                CItemPair pair = new CItemPair();
                pair.nItemID = msg.itemPairs[i].itemId;
                pair.nItemNum = msg.itemPairs[i].itemNum;
                m_GMGiftInfo.LtRewardItems.Add(pair);
            }
            GMGiftExchangeLogic.Open(m_GMGiftInfo);
        }

        public void HandleSUseCDKResult(message.SUseCDKMsg1268 msg)
        {
            // Only txtid 1 counts as success. Other values are ignored.
            if (msg.txtid == 1)
            {
                if (EventUseSuccess != null)
                {
                    EventUseSuccess();
                }
                if(GMGiftExchangeLogic.IsShowing)
                {
                    GMGiftExchangeLogic.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// 根据神威位置获取刻印信息
        /// </summary>
        /// <param name="nPosition"></param>
        /// <returns></returns>
        public CLingzhuangInfo GetLingzhuangByPosition(int nPosition)
        {
            // Linear search by one-based position. Returns null when no entry matches.
            for (int i = 0; i < _arrLingzhuang.Length; i++)
            {
                if (_arrLingzhuang[i].Position == nPosition)
                {
                    return _arrLingzhuang[i];
                }
            }

            return null;
        }

        //请求加额外背包格子
        public void SendExtraBagMsg()
        {
            // Asks for extra bag cells. HandleSExtraGradeNumRst2451 handles the reply.
            ATPackage.Instance.SendToServer(new message.CExtraGradeNum2450(), MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 加额外背包格子的结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSExtraGradeNumRst2451(message.SExtraGradeNumRst2451 msg)
        {
            // Only success shows a notice.
            if(msg.rst)
            {
                m_iMoudlePlay.ShowNotice(90175379);
            }
        }

        /// <summary>
        /// Forwards the one-key strengthen result to the strengthen logic.
        /// </summary>
        private void HandleSEquipAutoStrengthPartResultMsg2444(message.SEquipAutoStrengthPartResultMsg2444 msg)
        {
            m_iMoudlePlay.EquipStrengthenLogic.OnReceiveOneKeyStrengthenPosSuccess(msg); 
        }

        /// <summary>
        /// Forwards the single strengthen result to the strengthen logic.
        /// </summary>
        private void OnReceiveStrengthenPosSuccess(message.SStrengthenEquipPosResultMsg728 msg)
        {
            m_iMoudlePlay.EquipStrengthenLogic.OnReceiveStrengthenPosSuccess(msg);
        }

        private void HandleSItemUseCount2534(message.SItemUseCount2534 msg)
        {
            // The server sends the full use-count snapshot, so the old counts are cleared instead
            // of merged.
            DicLuckyBagItems.Clear();
            if (msg.itemUseCount != null)
            {
                for (int i = msg.itemUseCount.Count, x = 0; x < i; x++)
                {
                    DicLuckyBagItems.Add(msg.itemUseCount[x].itemId, msg.itemUseCount[x].itemNum);
                }
            }
        }

        /// <summary>
        /// Maps item id to times used. Each server snapshot replaces it, and successful uses bump
        /// it locally.
        /// </summary>
        public Dictionary<int, int> DicLuckyBagItems = new Dictionary<int, int>();

        /// <summary>
        /// Unknown ids return 0.
        /// </summary>
        public int GetLuckyBagUsedCount(int itemId)
        {
            int result = 0;
            DicLuckyBagItems.TryGetValue(itemId, out result);
            return result;
        }

        public bool GetIsCanUseLuckyBag(ItemBaseData itemData)
        {
            // An item with no extend data is never usable.
            if (itemData.ItemExtendData != null)
            {
                int nCanUse = itemData.ItemExtendData.nUseLimit;
                // limit小于零为无限制
                if (nCanUse < 0)
                {
                    return true;
                }
                if (GetLuckyBagUsedCount(itemData.iId) < nCanUse)
                {
                    return true;
                }            
            }
            return false;
        }

        /// <summary>
        /// 神秘宝箱一次开一个
        /// </summary>
        public int GetLuckyBagCurCostStageCount(ItemBaseData itemData)
        {
            // Stages are scanned in order, and the first stage that ends after the used count
            // wins.
            ItemExtendData ItemExtendData = itemData.ItemExtendData;
            int nCanUse = GetLuckyBagUsedCount(itemData.iId);
            if (ItemExtendData != null && ItemExtendData.ltUseCost != null)
            {
                if (nCanUse < ItemExtendData.nUseLimit || ItemExtendData.nUseLimit < 0)
                {
                    for (int i = 0; i < ItemExtendData.ltUseCost.Count; i++)
                    {
                        var listCost = ItemExtendData.ltUseCost[i];
                        if (listCost.nEndRank > nCanUse)
                        {
                            // This returns how many uses remain in the current cost stage. For
                            // example, a stage ending at rank 10 with 7 used gives 3. An
                            // open-ended stage (-1) allows 99 at once.
                            return listCost.nEndRank - nCanUse;
                        }
                        else if (listCost.nEndRank == -1)
                        {
                            return 99;
                        }
                    }
                }          
            }
            return 0;
        }

        //开箱子消耗的物品不为唯一的情况
        public ItemNeed GetLuckyBagUseCostCurStage(ItemBaseData itemData, int useCount)
        {
            // Uses the same stage choice, but also accepts an open-ended stage in the same test.
            ItemExtendData ItemExtendData = itemData.ItemExtendData;
            int nCanUse = GetLuckyBagUsedCount(itemData.iId);
            if (ItemExtendData != null && ItemExtendData.ltUseCost != null)
            {
                if (nCanUse < ItemExtendData.nUseLimit || ItemExtendData.nUseLimit < 0)
                {
                    for (int i = 0; i < ItemExtendData.ltUseCost.Count; i++)
                    {
                        var listCost = ItemExtendData.ltUseCost[i];
                        if (listCost.nEndRank > nCanUse || listCost.nEndRank == -1)
                        {
                            ItemNeed useCost = null;
                            if (listCost.ltItem != null && listCost.ltItem.Count > 0 && listCost.ltItem[0].nNumber > 0)
                            {
                                // The stage's first item is charged once per box. For example, 5
                                // boxes at 20 each need 100.
                                useCost = new ItemNeed(listCost.ltItem[0].nItemDataID, listCost.ltItem[0].nNumber * useCount);
                            }
                            return useCost;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks for a box preview. The reply opens the preview dialog.
        /// </summary>
        public void SendCRequestBoxPreviewMsg2799(int nBoxItemId)
        {
            message.CRequestBoxPreviewMsg2799 msg = new message.CRequestBoxPreviewMsg2799();
            msg.boxId = nBoxItemId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        private void HandleSResponseBoxPreviewMsg2800(message.SResponseBoxPreviewMsg2800 msg)
        {
            // Only result 1 with content opens a preview.
            if (msg.result == 1 && msg.infos != null)
            {
                ItemBaseData boxItemData = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(msg.boxid, out boxItemData) && boxItemData != null && boxItemData.ItemExtendData != null)
                {
                    if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
                    {
                        m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                    }

                    ItemNeed[] itemNeedArr = new ItemNeed[msg.infos.Count];
                    for (int i = 0; i < msg.infos.Count; i++)
                    {
                        // isHad equal to 1 marks a reward as already owned.
                        itemNeedArr[i] = new ItemNeed(msg.infos[i].itemId, msg.infos[i].num, msg.infos[i].isHad == 1);
                    }
                    int nHintId = 0;
                    switch (boxItemData.ItemExtendData.nPreviewType)
                    {
                        // Preview types other than 1 to 3 leave the hint id at 0.
                        case 1:
                            nHintId = (int)STRINGID.STRINGID_SELF_SELECTION_BOX_PREVIEW_HINT;
                            break;
                        case 2:
                            nHintId = 90300332;
                            break;
                        case 3:
                            nHintId = 90300333;
                            break;
                    }
                    UiMessageBoxWithItemLogic.BtnDesc btnDesc = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID((int)STRINGID.STRINGID_UI_COMMON_IOK), null);
                    // Opens the preview with the box name, the hint text and the reward list.
                    m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(boxItemData.name,"", CTools.GetTextByStrID(nHintId), itemNeedArr, btnDesc, null);
                }
            }
        }
    }
}
