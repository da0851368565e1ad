/*
 * Backs the in-battle personal shop window. The item list is built once from the static shop
 * table, keeping only rows whose camp_type matches the player's camp. Home pages, sub pages, item
 * lists and the buff subset are all derived from that cached list. GetProductInfoList wraps the
 * matching rows and overwrites their table limits with the server limits held by LogicNewUnionWar,
 * then sorts them by price. Close drops the cached lists, so the next session rebuilds them for
 * the current camp.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Pairs an id with an extra value; Equals compares both fields.
    /// </summary>
    public class PersonalIdAndDesIdValue
    {
        public int nID = 0; 	//常量ID
        public int nValue = 0; //附加值
        /// <summary>
        /// This is an overload taking an IdAndDesIdValue, not an override of object.Equals.
        /// Collections that fall back to object.Equals still compare instances by reference. A null
        /// argument throws on the field access.
        /// </summary>
        public bool Equals(IdAndDesIdValue data) {
            return this.nID == data.nID && this.nValue == data.nValue;
        }
    }

    /// <summary>
    /// Orders shop items by the second element of commodity_price, so every item's price data needs
    /// at least two entries. Equal keys compare as equal.
    /// </summary>
    public class PersonalComparerItem : IComparer<PersonalMobaShopDataAndBuyLimit>
    {
        /// <summary>
        /// This is a shared, stateless instance that can be passed to List.Sort from any caller.
        /// </summary>
        public static PersonalComparerItem Instance = new PersonalComparerItem();
        public int Compare(PersonalMobaShopDataAndBuyLimit x, PersonalMobaShopDataAndBuyLimit y)
        {
            // A null on either side, or the same reference on both sides, ties at 0, so such
            // entries keep no defined relative order.
            if (x == null || y == null)
            {
                return 0;
            }
            if (x == y)
            {
                return 0;
            }
            // For example, prices [9, 30] and [9, 50] read 30 and 50. The comparer returns -1, so
            // the 30 item sorts first and the list runs in ascending order of the second price
            // entry.
            int xId = x.ShopData.commodity_price[1];
            int yId = y.ShopData.commodity_price[1];
            if (xId > yId)
            {
                return 1;
            }
            if (xId < yId)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Orders pages by ascending nID; equal ids give -1, so their order is not defined.
    /// </summary>
    public class PersonalComparerPage : IComparer<IdAndIntValue>
    {
        /// <summary>
        /// This is a shared, stateless instance for sorting page entries.
        /// </summary>
        public static PersonalComparerPage Instance = new PersonalComparerPage();
        public int Compare(IdAndIntValue x, IdAndIntValue y)
        {
            if (x == null || y == null)
            {
                return 0;
            }
            if (x == y)
            {
                return 0;
            }
            // For example, ids 3 and 1 return 1, so the page with id 1 is placed first.
            int xId = x.nID;
            int yId = y.nID;
            if (xId > yId)
            {
                return 1;
            }
            return -1;
        }
    }

    /// <summary>
    /// In-battle personal shop: it filters the static shop table by the player's camp, builds page
    /// and item lists, merges purchase limits from the server and sends open or buy requests.
    /// </summary>
    public class UiNewUnionWarPersonalShopLogic : BomberUiLogicBase
    {
        /// <summary>
        /// The main window prefab is registered as the UI resource, and the other four prefabs are
        /// registered as panel templates in Open.
        /// </summary>
        const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldInsidepersonalShopWindow.prefab";
        public const string strMainPageItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_LeftToggleModel.prefab";
        public const string strChildPageItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_TopToggleModel.prefab";
        public const string strProductItemInfoPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_itemSelectModel.prefab";
        public const string strBuffInfoPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab";

        /// <summary>
        /// This module supplies the battle info, world, player and network used below. It is set
        /// only by the constructor.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        //商品信息数据List
        private List<PersonalMobaShopData> m_ltPersonalMobaShopDataList;

        /// <summary>
        /// This list is the subset of PersonalMobaShopDataList whose commodity_type is 2. It is
        /// cached separately until Close.
        /// </summary>
        private List<PersonalMobaShopData> m_ltMobaShopBuffList;

        /// <summary>
        /// Rebuilt on every GetProductInfoList call, so it only holds the page that was shown last.
        /// </summary>
        public List<PersonalMobaShopDataAndBuyLimit> m_ltPersonalMobaShopDataAndBuyLimit;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiNewUnionWarPersonalShopLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// This returns null when either the module or its World is null. GetAllBuffList does not
        /// go through this check.
        /// </summary>
        public CPlayerSelfSprite SelfSprite
        {
            get
            {
                if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
                {
                    return m_aMoudlePlay.World.Self;
                }
                return null;
            }
        }

        /// <summary>
        /// All five prefabs are queued before base.Open runs.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strMainPath, TUiResourceType.EUi, false);
            AddNeedResources(strMainPageItemPanel, TUiResourceType.EPanel, false);
            AddNeedResources(strChildPageItemPanel, TUiResourceType.EPanel, false);
            AddNeedResources(strProductItemInfoPanel, TUiResourceType.EPanel, false);
            AddNeedResources(strBuffInfoPanel, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Clearing and nulling both cached lists makes the next property read rebuild them from
        /// the table with the camp in effect at that time.
        /// </summary>
        public override void Close()
        {
            if (m_ltPersonalMobaShopDataList != null)
            {
                m_ltPersonalMobaShopDataList.Clear();
                m_ltPersonalMobaShopDataList = null;
            }

            if (m_ltMobaShopBuffList != null)
            {
                m_ltMobaShopBuffList.Clear();
                m_ltMobaShopBuffList = null;
            }
            base.Close();
        }

        //获得所有的商品列表
        public List<PersonalMobaShopData> PersonalMobaShopDataList
        {
            get
            {
                // The list is filtered by camp only when it is built; an empty result is rebuilt
                // on the next read, but a filled one is kept until Close, so a camp change while
                // the shop is open does not show.
                if (m_ltPersonalMobaShopDataList == null || m_ltPersonalMobaShopDataList.Count <= 0)
                {
                    m_ltPersonalMobaShopDataList = new List<PersonalMobaShopData>();
                    if (AData<PersonalMobaShopData>.Dict.Count > 0)
                    {
                        // The items keep the dictionary's enumeration order. The DefaultSelect
                        // methods return the first match in that order. CamDifferentiatesListItems
                        // is called again for each entry, so the battle info chain must be
                        // reachable for every read.
                        var cur = AData<PersonalMobaShopData>.Dict.GetEnumerator();
                        while (cur.MoveNext())
                        {
                            if (cur.Current.Value != null)
                            {
                                // Returns -1 for a camp that is neither blue nor red, so no item
                                // matches and the list stays empty.
                                int campType = CamDifferentiatesListItems();
                                //根据自己商店类型显示所有商品
                                if (cur.Current.Value.camp_type == campType)
                                {
                                    m_ltPersonalMobaShopDataList.Add(cur.Current.Value);
                                }
                            }
                        }
                    }
                }
                return m_ltPersonalMobaShopDataList;
            }
        }

        public List<PersonalMobaShopData> MobaShopBuffList
        {
            get
            {
                // Cached after the first build, even when it comes out empty, until Close.
                if (m_ltMobaShopBuffList == null)
                {
                    // The item list is read through its property, so building the buff list can
                    // also trigger the camp-filtered build of the item list.
                    m_ltMobaShopBuffList = new List<PersonalMobaShopData>();
                    if (PersonalMobaShopDataList != null)
                    {
                        // i holds the count once; an empty item list leaves the buff list empty
                        // and cached.
                        for (int i = PersonalMobaShopDataList.Count, j = 0; j < i; j++)
                        {
                            //将类型为增益的 静态数据BAT_PersonalShop加入
                            if (PersonalMobaShopDataList[j] != null && PersonalMobaShopDataList[j].commodity_type == 2)
                            {
                                m_ltMobaShopBuffList.Add(PersonalMobaShopDataList[j]);
                            }
                        }
                    }
                }
                return m_ltMobaShopBuffList;
            }
        }

        //判断商店类型： 1(蓝方)   2(红方)
        public int CamDifferentiatesListItems()
        {
            // The default of -1 stays for any camp value other than blue or red.
            int campType = -1;
            // No part of MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo is null-checked.
            // All of it must exist before any shop list is read.
            switch (MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType)
            {
                case E_Camp_Type.E_Blue:
                    campType = 1;
                    break;
                case E_Camp_Type.E_Red:
                    campType = 2;
                    break;                
            }
            return campType;
        }

        /// <summary>
        /// 获得首页列表
        /// </summary>   
        public List<IdAndIntValue> GetMainHomePage()
        {
            // Each home_page id appears once. The text id comes from the first item seen with that
            // page. For example, items with home_page 1, 1 and 2 give two entries, and page 1
            // carries the first item's home_page_txt.
            List<IdAndIntValue> retActKeepDrawList = new List<IdAndIntValue>();
            for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
            {
                if (PersonalMobaShopDataList[i] != null)
                {
                    IdAndIntValue personalBat = new IdAndIntValue();
                    personalBat.nID = PersonalMobaShopDataList[i].home_page;
                    personalBat.nValue = PersonalMobaShopDataList[i].home_page_txt;
                    if (!retActKeepDrawList.Exists(x => x.nID == personalBat.nID))
                    {
                        retActKeepDrawList.Add(personalBat);
                    }
                }
            }

            if (retActKeepDrawList != null)
            {
                retActKeepDrawList.Sort(ComparerPage.Instance);
            }
            return retActKeepDrawList;
        }

        /// <summary>
        /// 获得可视页面List
        /// </summary>   
        public List<IdAndIntValue> GetChildPage(int aMainPageID)
        {
            // Only items under aMainPageID are considered, and each sub_page id is kept once. For
            // example, with main page 1 holding items on sub pages 4, 4 and 5, the result is two
            // entries, 4 and 5. An unknown main page id yields an empty list.
            List<IdAndIntValue> retActKeepDrawList = new List<IdAndIntValue>();
            for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
            {
                if (PersonalMobaShopDataList[i] != null && PersonalMobaShopDataList[i].home_page == aMainPageID)
                {
                    IdAndIntValue personalBat = new IdAndIntValue();
                    personalBat.nID = PersonalMobaShopDataList[i].sub_page;
                    personalBat.nValue = PersonalMobaShopDataList[i].sub_page_txt;
                    if (!retActKeepDrawList.Exists(x => x.nID == personalBat.nID))
                    {
                        retActKeepDrawList.Add(personalBat);
                    }
                }
            }

            if (retActKeepDrawList != null)
            {
                retActKeepDrawList.Sort(ComparerPage.Instance);
            }
            return retActKeepDrawList;
        }



        /// <summary>
        /// 根据首页ID、可视页面ID获得商品列表
        /// </summary>   
        public List<PersonalMobaShopDataAndBuyLimit> GetProductInfoList(int aMainPageID, int aChildPageID)
        {
            //获得商品信息
            m_ltPersonalMobaShopDataAndBuyLimit = new List<PersonalMobaShopDataAndBuyLimit>();
            // Each item whose home_page and sub_page both match is wrapped. The table's buy_limit
            // is passed in as the starting limit, and it stays in place unless a server entry
            // replaces it below.
            for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
            {
                if (PersonalMobaShopDataList[i] != null && PersonalMobaShopDataList[i].home_page == aMainPageID && PersonalMobaShopDataList[i].sub_page == aChildPageID)
                {
                    PersonalMobaShopDataAndBuyLimit tempInfo = new PersonalMobaShopDataAndBuyLimit();
                    tempInfo.SetUpInfo(PersonalMobaShopDataList[i], PersonalMobaShopDataList[i].buy_limit);
                    m_ltPersonalMobaShopDataAndBuyLimit.Add(tempInfo);
                }
            }

            //获得消息体的限制信息
            List<PersonalMobaShopDataAndBuyLimit> msgItemInfo = new List<PersonalMobaShopDataAndBuyLimit>();
            // The server entries are copied into a local list, so the matched ones can be removed
            // without touching LogicNewUnionWar's list. The copied entries are the same objects,
            // not clones.
            if (MoudlePlay.LogicNewUnionWar.m_ltPersonalMobaShopItemIdAndLimit != null)
            {
                for (int i = 0; i < MoudlePlay.LogicNewUnionWar.m_ltPersonalMobaShopItemIdAndLimit.Count; i++)
                {
                    if (MoudlePlay.LogicNewUnionWar.m_ltPersonalMobaShopItemIdAndLimit[i] != null)
                    {
                        msgItemInfo.Add(MoudlePlay.LogicNewUnionWar.m_ltPersonalMobaShopItemIdAndLimit[i]);
                    }
                }
            }

            if (m_ltPersonalMobaShopDataAndBuyLimit != null)
            {
                //注入限制
                for (int i = 0; i < m_ltPersonalMobaShopDataAndBuyLimit.Count; i++)
                {
                    if (m_ltPersonalMobaShopDataAndBuyLimit[i] != null)
                    {
                        // With no server limit data left, the remaining items keep their table
                        // limits.
                        if (msgItemInfo == null || msgItemInfo.Count <= 0)
                        {
                            break;
                        }
                        // For example, an item with iId 101 and a server entry for 101 with
                        // buyLimit 3 takes limit 3, batch count and next time from that entry. The
                        // entry then leaves the local list, so later items scan fewer entries.
                        for (int j = 0; j < msgItemInfo.Count; j++)
                        {
                            if (msgItemInfo[j].ShopData.iId == m_ltPersonalMobaShopDataAndBuyLimit[i].ShopData.iId)
                            {
                                m_ltPersonalMobaShopDataAndBuyLimit[i].buyLimit = msgItemInfo[j].buyLimit;
                                m_ltPersonalMobaShopDataAndBuyLimit[i].CurBatchBuyNum = msgItemInfo[j].CurBatchBuyNum;
                                m_ltPersonalMobaShopDataAndBuyLimit[i].NextTime = msgItemInfo[j].NextTime;

                                // Removing an entry inside the forward loop shifts the next entry
                                // into index j, and the loop then skips it; with duplicate server
                                // ids only one is applied.
                                msgItemInfo.Remove(msgItemInfo[j]);
                            }
                        }
                    }
                }
            }

            //排序
            if (m_ltPersonalMobaShopDataAndBuyLimit != null)
            {
                // Sorting happens after the merge, so the price order covers the items as
                // returned, limits included.
                m_ltPersonalMobaShopDataAndBuyLimit.Sort(PersonalComparerItem.Instance);
            }
            return m_ltPersonalMobaShopDataAndBuyLimit;
        }

        //默认设置首页大界面
        public PersonalMobaShopData DefaultSelectMainPageItem()
        {
            // This returns the first non-null item, whose home page serves as the default
            // selection. It returns null when the camp-filtered list is empty.
            if (PersonalMobaShopDataList.Count > 0)
            {
                for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
                {
                    if (PersonalMobaShopDataList[i] != null)
                    {
                        return PersonalMobaShopDataList[i];
                    }
                }
            }
            return null;
        }

        //默认设置可视页面（子页面）
        public PersonalMobaShopData DefaultSelectChildPage(int mainPageID)
        {
            // This returns the first item under mainPageID in list order, or null when that main
            // page has no items.
            if (PersonalMobaShopDataList.Count > 0)
            {
                for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
                {
                    if (PersonalMobaShopDataList[i] != null && mainPageID == PersonalMobaShopDataList[i].home_page)
                    {
                        return PersonalMobaShopDataList[i];
                    }
                }
            }
            return null;
        }

        //默认打开右侧详细
        public PersonalMobaShopData DefaultSelectProduct(int aMainPageID, int aChildPageID)
        {
            // An empty list skips the loop and returns null, so no Count check is needed here.
            for (int i = 0; i < PersonalMobaShopDataList.Count; i++)
            {
                if (PersonalMobaShopDataList[i] != null && PersonalMobaShopDataList[i].home_page == aMainPageID &&
                    PersonalMobaShopDataList[i].sub_page == aChildPageID)
                {
                    return PersonalMobaShopDataList[i];
                }
            }
            return null;
        }
        //获得自身拥有的Buff列表
        public List<CBuffData> GetAllBuffList()
        {
            // Only a null module returns null. Otherwise World and Self are dereferenced directly
            // and must already be set.
            if (m_aMoudlePlay == null)
            {
                return null;
            }
            return m_aMoudlePlay.World.Self.BuffList;
        }
        //获得自身拥有的战斗Buff列表
        public List<CBuffData> GetWarBuffList()
        {
            // Each GetAllBuffList call re-reads Self.BuffList. The result is a new list holding
            // references to the player's own buff objects.
            List<CBuffData> buffLists = new List<CBuffData>();
            // Keeps each of the player's buffs whose id matches a shop buff item; a buff matching
            // two items is added twice.
            if (GetAllBuffList() != null && GetAllBuffList().Count > 0)
            {
                // The buff count is read once. If the player's list changes size during the loop,
                // it runs with the old count.
                for (int i = GetAllBuffList().Count, j = 0; j < i; j++)
                {
                    if (MobaShopBuffList != null)
                    {
                        for (int k = MobaShopBuffList.Count, o = 0; o < k; o++)
                        {
                            // Every buff item needs a non-empty para1, since para1[0] is read
                            // directly.
                            if (GetAllBuffList()[j].nBuffID == MobaShopBuffList[o].para1[0])
                            {
                                buffLists.Add(GetAllBuffList()[j]);
                            }
                        }
                    }
                }
            }
            return buffLists;
        }
        //判断是否是自身拥有的战斗Buff
        public bool IsWarBuff(CBuffData data)
        {
            // The buff list is built from non-null items only, so the null test never fails here.
            // Still, data must be non-null and every buff item needs para1 with at least one
            // entry.
            if (MobaShopBuffList != null)
            {
                for (int i = MobaShopBuffList.Count, j = 0; j < i; j++)
                {
                    if (MobaShopBuffList[j] != null && MobaShopBuffList[j].para1[0] == data.nBuffID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #region SendToServer
        /// <summary>
        /// Sends both the open and the buy request: type 2 carries item and count, any other type
        /// leaves them unset.
        /// </summary>
        public void OnClickPersonalShopOpenOrBuyItem(int nShopType = 1, int type = 1, int productID = 0/*商品ID*/, int productNum = 0/*购买数量*/)
        {
                // A fresh message is built for each click. Nothing is reused between requests.
                CReqBuyContributionBattleItemMsg2253 msg = new CReqBuyContributionBattleItemMsg2253();
                msg.shopType = nShopType;
                msg.type = type;
                // For example, a call with (1, 2, 5001, 3) asks for three of item 5001. The
                // default call with (1, 1) sends the request with itemId and itemNum left at the
                // message's own defaults.
                if (type == 2)
                {
                    msg.itemId = productID;
                    msg.itemNum = productNum;
                }
                // No reply is handled in this method. GetProductInfoList reads whatever limits
                // LogicNewUnionWar holds in m_ltPersonalMobaShopItemIdAndLimit when it is called.
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
         }
        #endregion
    }
}
