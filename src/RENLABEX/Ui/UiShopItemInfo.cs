/*
 * Models shop entries and groups them for display. CShopItemInfoBase holds an entry's data id, its
 * item table row and its purchase limits. CShopItemInfo fills these from a server message and the
 * shop table and adds prices and flags. CShopItems files entries into groups by the item's sort
 * value, each CShopItemByType splits its entries by subtype (or by mall shop types for coin
 * purchases), and each CShopItemBySubType keeps them ordered by show priority. An entry with no
 * item table row is dropped at the top level.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Subclasses supply the show priority that CShopItemBySubType sorts by. They may override the
    /// weight, the shop-type test and the currency name, whose base answers are 0, false and an
    /// empty string.
    /// </summary>
    public abstract class CShopItemInfoBase
    {
        private int m_nDataId;
        private ItemBaseData m_aItemData;
        public abstract int GetShowPriority();
        private int m_nDayLimit;
        private int m_nWeekLimit;
        private int m_nTotalNumber;
        private E_ShopLimitType m_eLimitType;
        private int m_nLimit;

        public int nDataId
        {
            get { return m_nDataId; }
        }
        public int nDaySellLimit
        {
            get { return m_nDayLimit; }
        }
        public int nWeekSellLimit
        {
            get { return m_nWeekLimit; }
        }
        public int nTotalNumber
        {
            get { return m_nTotalNumber; }
        }
        public ItemBaseData aItemData
        {
            get { return m_aItemData; }
        }
        public E_ShopLimitType eLimitType
        {
            get { return m_eLimitType; }
        }
        public virtual int nWeight
        {
            get { return 0; }
        }
        public int nLimit
        {
            get { return m_nLimit; }
        }

        public CShopItemInfoBase(int nDataId, int nItemModelId)
        {
            m_nDataId = nDataId;
            // aItemData stays null when the model id is missing from the item table, and the
            // grouping classes skip such entries.
            AData<ItemBaseData>.Dict.TryGetValue(nItemModelId, out m_aItemData);
        }

        /// <summary>
        /// Chooses the single limit to show: the life limit first, then day (taking the smaller of
        /// day and week when both are set), then week, with -1 meaning no limit. Examples: day 5,
        /// week 3, life -1 gives Day with 3. Day -1, week 10 gives Week with 10. All three at -1
        /// give None with -1.
        /// </summary>
        public void SetupLimit(int nDaySellLimit, int nWeekSellLimit, int nTotalNumber, int nLifeSellLimit = -1)
        {
            m_nDayLimit = nDaySellLimit;
            m_nWeekLimit = nWeekSellLimit;
            m_nTotalNumber = nTotalNumber;
            m_eLimitType = E_ShopLimitType.None;
            m_nLimit = 0;

            if (nDaySellLimit == -1 && nWeekSellLimit == -1 && nLifeSellLimit == -1)
            {
                m_eLimitType = E_ShopLimitType.None;
                m_nLimit = -1;
            }
            else if(nLifeSellLimit >= 0)
            {
                m_eLimitType = E_ShopLimitType.Life;
                m_nLimit = nLifeSellLimit;
            }
            else if (nDaySellLimit >= 0 && nWeekSellLimit >= 0)
            {
                m_eLimitType = E_ShopLimitType.Day;
                m_nLimit = System.Math.Min(nDaySellLimit, nWeekSellLimit);
            }
            else if (nDaySellLimit >= 0)
            {
                m_eLimitType = E_ShopLimitType.Day;
                m_nLimit = nDaySellLimit;
            }
            else
            {
                m_eLimitType = E_ShopLimitType.Week;
                m_nLimit = nWeekSellLimit;
            }
        }

        public void GetShopLimit(out E_ShopLimitType eLimitType, out int nLimit)
        {
            eLimitType = this.eLimitType;
            nLimit = this.nLimit;
        }

        public virtual bool IsHaveShopType(int nShopType)
        {
            return false;
        }

        public virtual string GetConsumeMoneyName()
        {
            return "";
        }
    }

    public class CShopItemInfo : CShopItemInfoBase
    {
        public ShopData aShopData;
        public int nPrice;
        public int nDisCountPrice;
        public bool bIsNew;
        public bool bIsHot;
        public bool bIsDiscount;

        public override int nWeight
        {
            get { return (aShopData == null) ? base.nWeight : aShopData.weight; }
        }

        /// <summary>
        /// A null message gives data id and item id 0. SetupFromServerMsg then returns early, so
        /// limits and prices keep their default values.
        /// </summary>
        public CShopItemInfo(message.ShopItemData aShopItemDataFromMsg)
            : base((aShopItemDataFromMsg == null) ? 0 : aShopItemDataFromMsg.dataId, (aShopItemDataFromMsg == null) ? 0 : aShopItemDataFromMsg.itemId)
        {
            AData<ShopData>.Dict.TryGetValue(nDataId, out aShopData);
            SetupFromServerMsg(aShopItemDataFromMsg);
        }

        public void SetupFromServerMsg(message.ShopItemData aShopItemDataFromMsg)
        {
            if (aShopItemDataFromMsg == null)
            {
                return;
            }

            // No life limit is passed, so the default -1 applies and only the day and week limits
            // decide the limit type.
            SetupLimit(aShopItemDataFromMsg.daySellNum, aShopItemDataFromMsg.weekSellNum, aShopItemDataFromMsg.totalNum);


            nPrice = aShopItemDataFromMsg.baseValue;
            nDisCountPrice = aShopItemDataFromMsg.discountValue;
            bIsHot = aShopItemDataFromMsg.isHot == 1;
            bIsNew = aShopItemDataFromMsg.isNew == 1;
            // A discount is flagged only when the discounted value is strictly below the base
            // price.
            bIsDiscount = (nPrice > nDisCountPrice);
        }

        public int GetDiscount()
        {
            if (nPrice == 0)
            {
                return 0;
            }
            // Gives the discount in tenths of the base price, truncated. Example: price 100 and
            // discounted value 75 give 7.5, returned as 7. A price of 0 returns 0 before any
            // division happens.
            return (int)((float)nDisCountPrice / (float)nPrice * 10.0f);
        }

        /// <summary>
        /// Both the priority and nWeight read the shop table weight, and both are 0 when the shop
        /// row is missing.
        /// </summary>
        public override int GetShowPriority()
        {
            if (aShopData == null)
            {
                return 0;
            }
            return aShopData.weight;
        }

        public override bool IsHaveShopType(int nShopType)
        {
            // Returns true when the shop row lists nShopType; otherwise it falls back to the base,
            // which answers false.
            if (aShopData != null && aShopData.arrShopTypes != null)
            {
                for (int i = 0; i < aShopData.arrShopTypes.Length; ++i)
                {
                    if (aShopData.arrShopTypes[i] == nShopType)
                    {
                        return true;
                    }
                }
            }
            return base.IsHaveShopType(nShopType);
        }

        public override string GetConsumeMoneyName()
        {
            // Looks up the item row of the Jade currency and returns its name, or an empty string
            // when the row is missing.
            int nCurrencyId = CTools.GetCurrencyId(E_CoinType.Jade);
            ItemBaseData aBaseData = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(nCurrencyId, out aBaseData))
            {
                if (aBaseData != null)
                {
                    return aBaseData.name;
                }
            }
            return base.GetConsumeMoneyName();
        }
    }

    public class CShopItemBySubType
    {
        public int nType;
        public int nSubType;
        private List<CShopItemInfoBase> m_ltShopItems = new List<CShopItemInfoBase>();

        public List<CShopItemInfoBase> ShopItems
        {
            get { return m_ltShopItems; }
        }

        /// <summary>
        /// Scans in order and stops at the first hit. An entry with the same nDataId is replaced in
        /// place; otherwise the new entry goes before the first entry of lower priority, or at the
        /// end. Example: with priorities 9, 5, 5, a new 7 lands at index 1, while a new 5 lands
        /// after both 5s, so equal priorities keep arrival order.
        /// </summary>
        public void InsertShopItem(CShopItemInfoBase aShopItem)
        {
            if (aShopItem == null)
            {
                return;
            }

            CShopItemInfoBase aFindItem = null;
            int nShowPriority = aShopItem.GetShowPriority();
            bool bInsertItem = false;
            for (int i = 0; i < m_ltShopItems.Count; ++i)
            {
                aFindItem = m_ltShopItems[i];
                if (aFindItem != null)
                {
                    if (aFindItem.nDataId == aShopItem.nDataId)     //duplicate item
                    {
                        m_ltShopItems.RemoveAt(i);
                        m_ltShopItems.Insert(i, aShopItem);
                        bInsertItem = true;
                        break;
                    }
                    if (nShowPriority > aFindItem.GetShowPriority())
                    {
                        m_ltShopItems.Insert(i, aShopItem);
                        bInsertItem = true;
                        break;
                    }
                }
            }
            if (!bInsertItem)
            {
                m_ltShopItems.Add(aShopItem);
            }
        }
    }

    public class CShopItemByType
    {
        public int nType;
        private List<CShopItemBySubType> m_ltShopItemsBySubType = new List<CShopItemBySubType>();

        public List<CShopItemBySubType> ShopItemsBySubType
        {
            get { return m_ltShopItemsBySubType; }
        }

        public void InsertShopItem(CShopItemInfoBase aShopItem, EMallBuyType eType = EMallBuyType.None)
        {
            if (m_ltShopItemsBySubType == null || aShopItem == null)
            {
                return;
            }
            if (aShopItem.aItemData == null)
            {
                return;
            }
            // The default subtype is the item row's subtype. For a coin purchase of a mall item
            // that has shop types, the entry is instead added once under each listed type, so it
            // can appear in several subgroups.
            int nSubKind = aShopItem.aItemData.subtype;

            if (eType == EMallBuyType.Coin)
            {
                RENLABEX.Game.CMallItemInfo aMallItemInfo = aShopItem as RENLABEX.Game.CMallItemInfo;
                if (aMallItemInfo != null && aMallItemInfo.aMallData != null && aMallItemInfo.aMallData.arrShopTypes != null && aMallItemInfo.aMallData.arrShopTypes.Length > 0)
                {
                    int nArysLen = aMallItemInfo.aMallData.arrShopTypes.Length;
                    for ( int i = 0 ; i < nArysLen ; i++ )
                    {
                        nSubKind = aMallItemInfo.aMallData.arrShopTypes[i];
                        AddShopItemToSubTypeInfo(aShopItem, nSubKind);
                    }
                    return;
                }
            }
            AddShopItemToSubTypeInfo(aShopItem, nSubKind);
        }

        /// <summary>
        /// Keeps subgroups in ascending nSubType order. Example: with 1, 3, 7, a new 5 goes in at
        /// index 2, and a value above all of them goes at the end. The parent type is copied onto
        /// the subgroup on every insert.
        /// </summary>
        private void AddShopItemToSubTypeInfo(CShopItemInfoBase aShopItem,int nSubType)
        {
            CShopItemBySubType aFindSubType = null;
            CShopItemBySubType aSubType = null;
            for (int i = 0; i < m_ltShopItemsBySubType.Count; ++i)
            {
                aSubType = m_ltShopItemsBySubType[i];
                if (aSubType != null)
                {
                    if (nSubType == aSubType.nSubType)
                    {
                        aFindSubType = aSubType;
                        break;
                    }
                    if (nSubType < aSubType.nSubType)       //order by type,从小到大
                    {
                        aFindSubType = new CShopItemBySubType();
                        aFindSubType.nSubType = nSubType;
                        m_ltShopItemsBySubType.Insert(i, aFindSubType);
                        break;
                    }
                }
            }
            if (aFindSubType == null)
            {
                aFindSubType = new CShopItemBySubType();
                aFindSubType.nSubType = nSubType;
                m_ltShopItemsBySubType.Add(aFindSubType);
            }
            aFindSubType.nType = nType;
            aFindSubType.InsertShopItem(aShopItem);
        } 
    }

    public class CShopItems
    {
        private List<CShopItemByType> m_ltShopItemsByType = new List<CShopItemByType>();

        public List<CShopItemByType> ShopItemsByType
        {
            get { return m_ltShopItemsByType; }
        }

        public void InsertShopItem(CShopItemInfoBase aShopItem, EMallBuyType eType = EMallBuyType.None)
        {
            if (m_ltShopItemsByType == null || aShopItem == null)
            {
                return;
            }
            if (aShopItem.aItemData == null)
            {
                return;
            }
            CShopItemByType aFindType = null;
            CShopItemByType aType = null;
            int nType = aShopItem.aItemData.sort;
            // Coin purchases all go into the first existing type group, whatever their sort value.
            // A group is created from this item's sort only when the list is empty.
            if (eType == EMallBuyType.Coin)
            {
                if (m_ltShopItemsByType != null && m_ltShopItemsByType.Count > 0)
                {
                    aFindType = m_ltShopItemsByType[0];
                }
            }
            else
            {
                // Otherwise groups are kept in descending nType order. Example: with 9, 4, a new 6
                // goes in at index 1. A match reuses the existing group, and a value below all of
                // them goes at the end.
                for (int i = 0; i < m_ltShopItemsByType.Count; ++i)
                {
                    aType = m_ltShopItemsByType[i];
                    if (aType.nType == nType)
                    {
                        aFindType = aType;
                        break;
                    }
                    if (nType > aType.nType)
                    {
                        aFindType = new CShopItemByType();
                        aFindType.nType = nType;
                        m_ltShopItemsByType.Insert(i, aFindType);
                        break;
                    }
                }
            }
            
            if (aFindType == null)
            {
                aFindType = new CShopItemByType();
                aFindType.nType = nType;
                m_ltShopItemsByType.Add(aFindType);
            }
            aFindType.InsertShopItem(aShopItem, eType);
        }

        /// <summary>
        /// Drops all groups at once; the entry objects themselves are left unchanged.
        /// </summary>
        public void Clear()
        {
            if (m_ltShopItemsByType != null)
            {
                m_ltShopItemsByType.Clear(); 
            }
        }
    }
}
