/*
 * Represents a row of the itemsort table, pairing an item sort and subtype with name text IDs, an
 * icon ID and a black-market flag. Static helpers build a row ID from a type and subtype and
 * return that row's text or icon. ItemTypes groups every row flagged trade_bm 1 by its sort,
 * building the grouping once on first use, and GetBlackMarketItemSortListByType reads from that
 * grouping.
 */
using UnityEngine;
using System.Collections.Generic;

using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 道具/物品 类别配置
    /// </summary>
    [CSVData("itemsort", true)]
    public class ItemSortData : AData<ItemSortData>
    {
        #region 自定义类
        /// <summary>
        /// Groups the second-level sort rows that share one usage type; ItemTypes fills
        /// m_ltSecondType.
        /// </summary>
        public class CItemTypeData
        {
            public EItemUsageType m_eType;

            public List<ItemSortData> m_ltSecondType;

            public CItemTypeData(EItemUsageType eType)
            {
                m_eType = eType;
                m_ltSecondType = new List<ItemSortData>();
            }
        }
        #endregion

        #region 成员
        [ADataAttribute.ParamProperty("sort")]
        public int sort;

        [ADataAttribute.ParamProperty("sort_name")]
        public int nSortNameID;

        [ADataAttribute.ParamProperty("sub_name")]
        public int sub_name_id;

        [ADataAttribute.ParamProperty("subtype")]
        public int sub_type;

        /// <summary>
        /// Only rows with 1 here are added to ItemTypes.
        /// </summary>
        [ADataAttribute.ParamProperty("trade_bm")]
        public int trade_bm;

        [ADataAttribute.ParamProperty("icon")]
        public int nIconID;
        #endregion

        #region 附加属性
        /// <summary>
        /// 道具一级分类
        /// </summary>
        public TxtData sort_name
        {
            get
            {
                TxtData data = null;
                TxtData.Dict.TryGetValue(nSortNameID, out data);
                return data;
            }
        }

        /// <summary>
        /// 道具二级分类
        /// </summary>
        public TxtData sub_name
        {
            get
            {
                TxtData data = null;
                TxtData.Dict.TryGetValue(sub_name_id, out data);
                return data;
            }
        }

        /// <summary>
        /// icon
        /// </summary>
        public SourceData item_sort_icon
        {
            get
            {
                SourceData data = null;
                SourceData.Dict.TryGetValue( nIconID , out data );
                return data;
            }
        }

        /// <summary>
        /// Built once by ItemTypes and never rebuilt, so rows added to Dict after first use are not
        /// included.
        /// </summary>
        static Dictionary<EItemUsageType, CItemTypeData> m_dicItemTypes = null;
        #endregion

        #region 公共函数
        /// <summary>
        /// 根据道具类型,道具的子类型ID获得此道具 类型 的名称
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public static string GetSortName(int nType)
        {
            ItemSortData sortdata = null;
            // The row ID is 53000001 + nType * 1000, the same ID GetSubTypeName builds for subtype
            // 1: nType 2 looks up 53002001.
            if (ItemSortData.Dict.TryGetValue(53000001 + nType * 1000, out sortdata))
            {
                if (sortdata.sort_name != null)
                {
                    return sortdata.sort_name.Txt;
                }
            }
            // Empty string when the row or its text is missing.
            return "";
        }

        /// <summary>
        /// 根据道具类型,道具的子类型ID获得此道具的子类型名称
        /// </summary>
        /// <param name="nType"></param>
        /// <param name="nSubtype"></param>
        /// <returns></returns>
        public static string GetSubTypeName(int nType, int nSubtype)
        {
            ItemSortData sortdata = null;
            // The row ID is 53000000 + nType * 1000 + nSubtype, so type 2 with subtype 5 looks up
            // 53002005.
            if (ItemSortData.Dict.TryGetValue(53000000 + nType * 1000 + nSubtype, out sortdata))
            {
                if (sortdata.sub_name != null)
                {
                    return sortdata.sub_name.Txt;
                }
            }
            return "";
        }

        /// <summary>
        /// Get Sub Type By nType, nSubtype
        /// </summary>
        /// <param name="nType"> Type </param>
        /// <param name="nSubtype"> SubType</param>
        /// <returns> Sub Type Icon </returns>
        public static SourceData GetSubTypeIcon(int nType, int nSubtype)
        {
            ItemSortData sortdata = null;
            if (ItemSortData.Dict.TryGetValue(53000000 + nType * 1000 + nSubtype, out sortdata))
            {
                // The icon is returned only when the row's sub_name text resolves; a row with an
                // icon but no sub_name text gives null.
                if (sortdata.sub_name != null)
                {
                    return sortdata.item_sort_icon;
                }
            }
            return null;
        }
        #endregion
        #region 属性
        public static Dictionary<EItemUsageType, CItemTypeData> ItemTypes
        {
            get
            {
                // Built on first access from all rows in Dict, in its enumeration order.
                if (m_dicItemTypes == null)
                {
                    m_dicItemTypes = new Dictionary<EItemUsageType, CItemTypeData>();

                    IEnumerator<KeyValuePair<int, ItemSortData>> iterator = ItemSortData.Dict.GetEnumerator();
                    EItemUsageType eType = EItemUsageType.E_Coin;
                    while (iterator.MoveNext())
                    {
                        // sort is cast straight to EItemUsageType, so a value with no named member
                        // still becomes a key.
                        eType = (EItemUsageType)iterator.Current.Value.sort;
                        if (iterator.Current.Value.trade_bm == 1)// 可拍卖
                        {
                            if (m_dicItemTypes.ContainsKey(eType) == false)
                            {
                                m_dicItemTypes.Add(eType, new CItemTypeData(eType));
                            }
                            m_dicItemTypes[eType].m_ltSecondType.Add(iterator.Current.Value);
                        }
                    }
                }
                return m_dicItemTypes;
            }
        }

        /// <summary>
        /// 根据道具类型 获得黑市中的子类型
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public static List<ItemSortData> GetBlackMarketItemSortListByType(EItemUsageType eType)
        {
            // Going through ItemTypes first ensures m_dicItemTypes is built before it is indexed.
            // A known type returns the shared cached list, so a caller's changes alter it for
            // everyone; an unknown type returns a fresh empty list on each call.
            if (ItemTypes.ContainsKey(eType) == true)
            {
                return m_dicItemTypes[eType].m_ltSecondType;
            }
            return new List<ItemSortData>();
        }
        #endregion
    }
}
