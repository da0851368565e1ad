/*
 * Holds one pay-shop menu: its shop type id, the child shop type ids added through
 * AddChildShopType, and the item list set by AddShopItems, which is kept sorted by weight and then
 * data id. TempLate looks up the shop type's table row from ShopTypeData.Dict on first use and
 * keeps it. GetDefaultSelectChildType picks the first child type whose recommended sex and job fit
 * the current role. GetLtShopItems filters the item list by child type and caches each filtered
 * list in a dictionary that only Release clears, so items should be added before any child-type
 * query.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 二级商店类型信息
    /// </summary>
    public class PayShopMenuInfo 
    {

        /// <summary>
        /// 子商店类型列表( 一级商店可能拥有的二级商店)
        /// </summary>
        private List<int> _ltChildShopType;

        /// <summary>
        /// 商店物品列表
        /// </summary>
        public List<CShopItemInfoBase> m_ltShopItems;
        /// <summary>
        /// 按子类型划分的物品字典
        /// </summary>
        Dictionary<int, List<CShopItemInfoBase>> dicShopItems;

        /// <summary>
        /// 商店类型ID
        /// </summary>
        public int nShopTypeID = -1;

        /// <summary>
        /// Cached table row for nShopTypeID, filled on first TempLate access.
        /// </summary>
        RENLABEX.Data.ShopTypeData aData;
        public PayShopMenuInfo(int _nShopTypeId)
        {
            // Only the id is stored here; the child type list and item list stay null until
            // AddChildShopType and AddShopItems run.
            nShopTypeID = _nShopTypeId;
        }

        /// <summary>
        /// Null until the first AddChildShopType call; when set, its first entry is this menu's own
        /// shop type id.
        /// </summary>
        public System.Collections.Generic.List<int> LtChildShopType
        {
            get { return _ltChildShopType; }
        }
        /// <summary>
        /// 数据源
        /// </summary>
        public RENLABEX.Data.ShopTypeData TempLate
        {
            get {
                // A miss leaves aData null, so the dictionary lookup is repeated on every later
                // access until the id is found.
                if (aData == null)
                    RENLABEX.Data.ShopTypeData.Dict.TryGetValue(nShopTypeID, out aData);
                return aData;
            }
        }
        
        /// <summary>
        /// Empties both lists but keeps the objects, so later AddShopItems and GetLtShopItems calls
        /// reuse them.
        /// </summary>
        public void Release()
        {
            if (m_ltShopItems!=null)
            {
                m_ltShopItems.Clear();
            }
            if (dicShopItems!=null)
            {
                dicShopItems.Clear();
            }
        }

        #region 类型属性

        /// <summary>
        /// 添加二级类型ID
        /// </summary>
        /// <param name="nShopTypeId"></param>
        public void AddChildShopType(int nShopTypeId)
        {
            // On the first call the list is created with this menu's own id (nShopTypeID, not the
            // argument) as its first entry, so the parent type also counts as a selectable child.
            if (_ltChildShopType == null)
            {
                _ltChildShopType = new List<int>();
                _ltChildShopType.Add(nShopTypeID);
            }
            // Duplicate ids are ignored, so the list holds each type once in the order first
            // added.
            if (LtChildShopType.IndexOf(nShopTypeId)==-1)
            {
                LtChildShopType.Add(nShopTypeId);
            }
        }
        public void AddShopItems(List<CShopItemInfoBase> ltItemInfo)
        {
            // A null argument leaves the current items unchanged; a non-null one replaces them.
            if (ltItemInfo== null)
            {
                return;
            }
            if (m_ltShopItems == null)
            {
                m_ltShopItems = new List<CShopItemInfoBase>();
            }
            else
            {
                m_ltShopItems.Clear();
            }
            m_ltShopItems.AddRange(ltItemInfo);
            // Sorting once here lets every filtered list in GetLtShopItems inherit the same order,
            // since filtering keeps relative order.
            m_ltShopItems.Sort(ShopItemSort);

        }

        /// <summary>
        /// 商店物品排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int ShopItemSort(CShopItemInfoBase x, CShopItemInfoBase y)
        {
            // Ascending by nWeight, then ascending by nDataId; for example weights 2 and 1 put the
            // weight-1 item first, and equal weights with ids 30 and 10 put id 10 first.
            if (x.nWeight > y.nWeight)
            {
                return 1;
            }
            if (y.nWeight > x.nWeight)
            {
                return -1;
            }
            if (x.nDataId < y.nDataId)
            {
                return -1;
            }
            if (y.nDataId < x.nDataId)
            {
                return 1;
            }
            return 0;

        }
        #endregion

        /// <summary>
        /// 判断商店是否有物品
        /// </summary>
        /// <returns></returns>
        public bool IsHaveItemInfo()
        {
            if (m_ltShopItems != null && m_ltShopItems.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取打开商店时初始化默认显示的二级类型
        /// </summary>
        /// <returns></returns>
        public int GetDefaultSelectChildType()
        {
            // Returns -1 when no child types were added or none match.
            if (LtChildShopType != null)
            {
                RENLABEX.Data.ShopTypeData aData = null;
                RENLABEX.Game.CRoleInfo aRole = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo;
                for (int i = 0; i < LtChildShopType.Count; i++)
                {
                    //查询职业性别
                    if (RENLABEX.Data.ShopTypeData.Dict.TryGetValue(LtChildShopType[i], out aData))
                    {
                        if (aData != null)
                        {
                            // nRecommendSex -1 means any sex and nRecommendJobID 0 means any job;
                            // the first id in list order passing both checks wins, so the parent's
                            // own id is tried first.
                            if (aData.nRecommendSex == -1 || aData.nRecommendSex == (int)aRole.Sex)
                            {
                                if (aData.nRecommendJobID == 0 || aData.nRecommendJobID == aRole.JobID)
                                {
                                    return LtChildShopType[i];
                                } 
                            }
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取商店物品 为nChildType -1时获取所有
        /// </summary>
        /// <param name="nChildType"></param>
        /// <returns></returns>
        public List<CShopItemInfoBase> GetLtShopItems(int nChildType = -1)
        {
            // Any value other than -1 is treated as a child type; -1 returns the full sorted list.
            if (nChildType != -1)
            {
                if (dicShopItems == null)
                {
                    dicShopItems = new Dictionary<int, List<CShopItemInfoBase>>();
                }
                // A cached list is returned as-is, even if AddShopItems has since replaced the
                // items.
                if (dicShopItems.ContainsKey(nChildType))
                {
                    return dicShopItems[nChildType];
                }
                // With no items or no child types, nothing is cached and the full item list
                // (possibly null) is returned.
                if (m_ltShopItems != null && LtChildShopType != null && LtChildShopType.Count != 0)
                {
                    List<CShopItemInfoBase> ltdata = new List<CShopItemInfoBase>();
                    for (int i = 0; i < m_ltShopItems.Count; i++)
                    {
                        if (m_ltShopItems[i] != null)
                        {
                            if (m_ltShopItems[i].IsHaveShopType(nChildType))
                            {
                                ltdata.Add(m_ltShopItems[i]);
                            }
                        }
                    }
                    // The new list is cached under nChildType; a type that matches no items caches
                    // an empty list.
                    dicShopItems.Add(nChildType, ltdata);
                    return ltdata;
                }
            }
            return m_ltShopItems;
            
        }
    }
}
