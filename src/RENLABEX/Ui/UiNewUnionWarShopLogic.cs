/*
 * Drives the union war in-battle shop. MobaShopData rows are filtered to the value returned by
 * CamDifferentiatesListItems and cached, then grouped into deduplicated, ID-sorted main tabs and
 * sub tabs. GetProductInfoList builds ShopDataAndBuyLimit entries for one tab pair, overlays the
 * buy limits and refresh times held in LogicNewUnionWar, and sorts them by the second price field.
 * Buff rows are cached separately to recognise which of the player's buffs came from the shop, and
 * OnClickOpenOrBuyItem sends either the page-open or the buy request. Close drops both caches so
 * the next opening rebuilds them from the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Simple pair of an ID and a value.
    /// </summary>
    public class IdAndDesIdValue
    {
        public int nID;
        public int nValue;

        /// <summary>
        /// Equal only when both fields match. This is an overload rather than an override of
        /// object.Equals, so collections using default equality do not call it.
        /// </summary>
        public bool Equals(IdAndDesIdValue data)
        {
            if (this.nID == data.nID && this.nValue == data.nValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Orders products ascending by commodity_price[1]; nulls and the same instance compare as
    /// equal.
    /// </summary>
    public class ComparerItem : IComparer<ShopDataAndBuyLimit>
    {
        public static ComparerItem Instance = new ComparerItem();
        public int Compare(ShopDataAndBuyLimit x, ShopDataAndBuyLimit y)
        {
            if (x == null || y == null)
            {
                return 0;
            }

            if (x == y)
            {
                return 0;
            }

            // Index 1 of commodity_price is the sort key, so each row's price array must hold at
            // least two entries.
            int xindex = x.ShopData.commodity_price[1];
            int yindex = y.ShopData.commodity_price[1];

            if (xindex > yindex)
            {
                return 1;
            }
            else if (xindex < yindex)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Orders tabs ascending by nID. It returns 1 or -1 for any two distinct instances, and equal
    /// IDs yield -1; the tab lists are deduplicated by ID before sorting.
    /// </summary>
    public class ComparerPage : IComparer<IdAndIntValue>
    {
        public static ComparerPage Instance = new ComparerPage();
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

            int xindex = x.nID;
            int yindex = y.nID;

            if (xindex > yindex)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// 军团战商店逻辑对象
    /// </summary>
    public class UiNewUnionWarShopLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 加载的UI
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldInsideShopWindow.prefab";

        /// <summary>
        /// 一级页签
        /// </summary>
        public const string strMainPageItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_LeftToggleModel.prefab";

        /// <summary>
        /// 二级页签
        /// </summary>
        public const string strChildPageItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_TopToggleModel.prefab";
        /// <summary> 
        /// 物品信息
        /// </summary>
        public const string strProductItemInfoPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_itemSelectModel.prefab";

        /// <summary>
        /// 购买后的Buff信息面板
        /// </summary>
        public const string strBuffInfoPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldInsideShop_DownBuffModel.prefab";

        /// <summary>
        /// Play module that supplies the battle info, the world's self sprite, the server-side shop
        /// state and the network connection.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 获取贡献商店相关数据列表放置属性
        /// </summary>
        private List<MobaShopData> m_MobaShopDataList;

        /// <summary>
        /// buff数据放置属性
        /// </summary>
        private List<MobaShopData> m_MobaShopBuffList;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Holds the list most recently built by GetProductInfoList; each call replaces it.
        /// </summary>
        public List<ShopDataAndBuyLimit> m_ShopDataAndBuyLimit;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aCMoudlePlay"></param>
        public UiNewUnionWarShopLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 获取自己精灵
        /// </summary>
        public CPlayerSelfSprite SelfSprite
        {
            // Returns null when either the play module or its world is missing.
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
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            // The window prefab and four panel prefabs (main tab, sub tab, product entry, buff
            // entry) are registered before the base opens the window.
            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(strMainPageItemPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strChildPageItemPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strProductItemInfoPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strBuffInfoPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            
            base.Open();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // Both caches are cleared and dropped, so the next opening re-filters the table, for
            // instance after the camp changes.
            if (m_MobaShopDataList != null)
            {
                m_MobaShopDataList.Clear();
                m_MobaShopDataList = null;
            }
            if (m_MobaShopBuffList != null)
            {
                m_MobaShopBuffList.Clear();
                m_MobaShopBuffList = null;
            }
            base.Close();
        }

        /// <summary>
        /// 获取商店原始数据
        /// </summary>
        public List<MobaShopData> MobaShopDataList
        {
            get
            {
                // The cache is rebuilt whenever it is empty as well as null, so if no row matches
                // the camp the table is rescanned on every access.
                if (null == m_MobaShopDataList || m_MobaShopDataList.Count <= 0)
                {
                    m_MobaShopDataList = new List<MobaShopData>();
                    if (AData<MobaShopData>.Dict.Count > 0)
                    {
                        IEnumerator<KeyValuePair<int, MobaShopData>> iter = AData<MobaShopData>.Dict.GetEnumerator();
                        while (iter.MoveNext())
                        {
                            if (null != iter.Current.Value)
                            {                                
                                // The camp is looked up per row; with no recognised camp it is -1,
                                // which only matches rows whose camp_type is -1.
                                int nCamp = CamDifferentiatesListItems();  //当前军团阵营
                                if (iter.Current.Value.camp_type == nCamp)
                                {
                                    m_MobaShopDataList.Add(iter.Current.Value);
                                }
                            }
                        }
                    }
                }

                return m_MobaShopDataList;
            }
        }

        public List<MobaShopData> MobaShopBuffList
        {
            get
            {
                // Built once from the camp-filtered list and kept until Close, unlike
                // MobaShopDataList it is not rebuilt when empty.
                if (m_MobaShopBuffList == null)
                {
                    m_MobaShopBuffList = new List<MobaShopData>();
                    if (MobaShopDataList != null)
                    {
                        for (int i = 0, length = MobaShopDataList.Count; i < length; i++)
                        {
                            // Only rows whose commodity_type is the buff type are kept; their
                            // para1[0] holds the buff ID that IsWarBuff and GetWarBuffList compare
                            // against.
                            if (MobaShopDataList[i] != null && MobaShopDataList[i].commodity_type ==(int) MOBA_SHOP_COMMODITY_TYPE.MOBA_SHOP_BUFF)
                            {
                                m_MobaShopBuffList.Add(MobaShopDataList[i]);
                            }
                        }
                    }
                }
                return m_MobaShopBuffList;
            }
        }

        /// <summary>
        /// 军团阵营
        /// </summary>
        /// <returns></returns>
        public int CamDifferentiatesListItems()
        {
            // -1 is returned for any camp other than blue and red.
            int nCamp = -1;
            // Maps E_Blue to the MOBA_SHOP_CAMP_RED value and E_Red to MOBA_SHOP_CAMP_BLUE, and
            // that value is what rows' camp_type is matched against.
            switch (MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType)
            {
                case E_Camp_Type.E_Blue:
                    nCamp = (int)(MOBA_SHOP_CAMP_TYPE.MOBA_SHOP_CAMP_RED);
                    break;
                case E_Camp_Type.E_Red:
                    nCamp = (int)(MOBA_SHOP_CAMP_TYPE.MOBA_SHOP_CAMP_BLUE);
                    break;
            }
            return nCamp;
        }

        /// <summary>
        /// 当页签一数据列表
        /// </summary>
        /// <returns></returns>
        public List<IdAndIntValue> GetMainHomePage()
        {
            // One entry per distinct home_page, carrying the home_page_txt of the first row seen
            // with that page.
            List<IdAndIntValue> CurrMainPageId = new List<IdAndIntValue>();

            for (int i = 0; i < MobaShopDataList.Count; i++)
            {
                if (null != MobaShopDataList[i])
                {
                    IdAndIntValue data = new IdAndIntValue();
                    data.nID = MobaShopDataList[i].home_page;
                    data.nValue = MobaShopDataList[i].home_page_txt;

                    // Keeps the first occurrence only; e.g. rows with pages 2, 1, 2 give entries 2
                    // and 1, which the sort turns into 1, 2.
                    if (-1 == CurrMainPageId.FindIndex((x => x.nID == data.nID)))
                    {
                        CurrMainPageId.Add(data);
                    }
                }
            }

            if (CurrMainPageId != null)
            {
                CurrMainPageId.Sort(ComparerPage.Instance);
            }

            return CurrMainPageId;
        }

        /// <summary>
        /// 切换页签二数据列表
        /// </summary>
        /// <param name="aMainPageID"></param>
        /// <returns></returns>
        public List<IdAndIntValue> GetChildPage(int aMainPageID)
        {
            // Like GetMainHomePage but limited to rows of the given main page and keyed by
            // sub_page and sub_page_txt.
            List<IdAndIntValue> CurrChildPageId = new List<IdAndIntValue>();
            for (int i = 0; i < MobaShopDataList.Count; i++)
            {
                if (null != MobaShopDataList[i] && MobaShopDataList[i].home_page == aMainPageID)
                {
                    IdAndIntValue data = new IdAndIntValue();
                    data.nID = MobaShopDataList[i].sub_page;
                    data.nValue = MobaShopDataList[i].sub_page_txt;
                    if (-1 == CurrChildPageId.FindIndex((x => x.nID == data.nID)))
                    {
                        CurrChildPageId.Add(data);
                    }
                }
            }

            if (CurrChildPageId != null)
            {
                CurrChildPageId.Sort(ComparerPage.Instance);
            }

            return CurrChildPageId;
        }


        /// <summary>
        /// <para>根据ID在数据表中获得 相应 《类型列表》 三级页签ListItem内容数据</para>
        /// </summary>
        /// <param name="aMainPageID">主页ID</param>
        /// <param name="aChildPageID">子页ID</param>
        /// <returns></returns>
        public List<ShopDataAndBuyLimit> GetProductInfoList(int aMainPageID, int aChildPageID)
        {
            // A new list is built each call, seeded with the table's buy_limit as the default
            // remaining count.
            m_ShopDataAndBuyLimit = new List<ShopDataAndBuyLimit>();
            for (int i = 0; i < MobaShopDataList.Count; i++)
            {
                if (null != MobaShopDataList[i] && MobaShopDataList[i].home_page == aMainPageID && MobaShopDataList[i].sub_page == aChildPageID)
                {
                    ShopDataAndBuyLimit data = new ShopDataAndBuyLimit();
                    data.SetUpInfo(MobaShopDataList[i], MobaShopDataList[i].buy_limit);
                    m_ShopDataAndBuyLimit.Add(data);
                }
            }

            // Copies the non-null server-side entries so that matched ones can be removed without
            // touching LogicNewUnionWar's own list.
            List<ShopDataAndBuyLimit> Temp = new List<ShopDataAndBuyLimit>();
            if (null != MoudlePlay.LogicNewUnionWar.aShopItemIdAndLimit)
            {
                for (int m = 0; m < MoudlePlay.LogicNewUnionWar.aShopItemIdAndLimit.Count; m++)
                {
                    if (null != MoudlePlay.LogicNewUnionWar.aShopItemIdAndLimit[m])
                    {
                        Temp.Add(MoudlePlay.LogicNewUnionWar.aShopItemIdAndLimit[m]);
                    }
                }
            }

            if (null != m_ShopDataAndBuyLimit)
            {
                for (int m = 0; m < m_ShopDataAndBuyLimit.Count; m++)
                {
                    if (null != m_ShopDataAndBuyLimit[m])
                    {
                        if (null != Temp)
                        {
                            // Once every server entry has been matched there is nothing left to
                            // overlay, so the outer loop stops.
                            if (Temp.Count <= 0)
                            {
                                break;
                            }
                            for (int n = 0; n < Temp.Count; n++)
                            {
                                // Matching is by table row iId; a matched product takes the
                                // server's remaining count, batch counter and refresh time in
                                // place of the table default.
                                if (Temp[n].ShopData.iId == m_ShopDataAndBuyLimit[m].ShopData.iId)
                                {
                                    m_ShopDataAndBuyLimit[m].buyLimit = Temp[n].buyLimit;
                                    m_ShopDataAndBuyLimit[m].CurBatchBuyNum = Temp[n].CurBatchBuyNum;
                                    m_ShopDataAndBuyLimit[m].NextTime = Temp[n].NextTime;
                                    // The matched server entry is removed so later products do not
                                    // compare against it again.
                                    Temp.Remove(Temp[n]);
                                }
                            }
                        }
                    }
                }
            }

            if (null != m_ShopDataAndBuyLimit)
            {
                // Sorting happens after the overlay, by the second price field through
                // ComparerItem.
                m_ShopDataAndBuyLimit.Sort(ComparerItem.Instance);
            }

            return m_ShopDataAndBuyLimit;
        }       

        /// <summary>
        /// 获取当前打开界面第一个页签默认选中的数据
        /// </summary>
        /// <returns></returns>
        public MobaShopData DefaultSelectMainPageItem()
        {
            // Returns the first non-null row of the camp-filtered list, or null when there is
            // none; the view uses it to choose the initial main tab.
            if (MobaShopDataList.Count > 0)
            {
                for (int i = 0; i < MobaShopDataList.Count; i++)
                {
                    if (null != MobaShopDataList[i])
                    {
                        return MobaShopDataList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取当前打开界面第二个页签默认选中的数据
        /// </summary>
        /// <param name="mainPageID">第一个选中的页签id</param>
        /// <returns></returns>
        public MobaShopData DefaultSelectChildPage(int mainPageID)
        {
            // First row of the given main page, used to pick the default sub tab.
            if (MobaShopDataList.Count > 0)
            {
                for (int i = 0; i < MobaShopDataList.Count; i++)
                {
                    if (null != MobaShopDataList[i] && mainPageID == MobaShopDataList[i].home_page)
                    {
                        return MobaShopDataList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取当前页签默认选中的对应数据
        /// </summary>
        /// <param name="aMainPageID"></param>
        /// <param name="aChildPageID"></param>
        /// <returns></returns>
        public MobaShopData DefaultSelectProduct(int aMainPageID, int aChildPageID)
        {
            // First row matching both tabs, used as the initially selected product.
            for (int i = 0; i < MobaShopDataList.Count; i++)
            {
                if (null != MobaShopDataList[i] && MobaShopDataList[i].home_page == aMainPageID && MobaShopDataList[i].sub_page == aChildPageID)
                {
                    return MobaShopDataList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 本人的buff列表
        /// </summary>
        /// <returns></returns>
        public List<CBuffData> GetAllBuffList()
        {
            // Null only when there is no play module; otherwise the self sprite's own buff list is
            // returned, not a copy.
            if (null == m_aMoudlePlay)
            {
                return null;
            }
            return m_aMoudlePlay.World.Self.BuffList;
        }

        /// <summary>
        /// 添加是军团战购买的buff列表
        /// </summary>
        /// <returns></returns>
        public List<CBuffData> GetWarBuffList()
        {
            // Collects the player's buffs whose ID equals para1[0] of a shop buff row; always
            // returns a list, empty when nothing matches.
            List<CBuffData> CurLBuffData = new List<CBuffData>();
            if (null != GetAllBuffList() && GetAllBuffList().Count > 0)
            {
                for (int i = 0, length = GetAllBuffList().Count; i < length; i++)
                {
                    if (null != MobaShopBuffList)
                    {
                        for (int m = 0, length2 = MobaShopBuffList.Count; m < length2; m++)
                        {
                            // A buff is added once for every shop buff row carrying its ID.
                            if (GetAllBuffList()[i].nBuffID == MobaShopBuffList[m].para1[0])
                            {
                                CurLBuffData.Add(GetAllBuffList()[i]);
                            }
                        }
                    }
                }
            }
            return CurLBuffData;
        }

        /// <summary>
        /// 是否是军团战购买的buff
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsWarBuff(CBuffData data)
        {
            // True as soon as any shop buff row's para1[0] equals the buff's ID.
            if (null != MobaShopBuffList)
            {
                for (int i = 0, length = MobaShopBuffList.Count; i < length; i++)
                {
                    if (null != MobaShopBuffList[i] && MobaShopBuffList[i].para1[0] == data.nBuffID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 本次开启是否超出限制购买次数内
        /// </summary>
        /// <returns></returns>
        public bool CurrItemShowLimit(int id)
        {
            bool res = false;
            List<MobaShopData> Temp = MobaShopDataList;
            return res;
        }

        /// <summary>
        /// By default this sends a page-open request for shop type 0 with no item.
        /// </summary>
        public void OnClickOpenOrBuyItem(int nShopType = 0, int type = (int)ReqBuyContributionBattleItemType.OPEN_PLAYFUCTION_PAGE, int productID = 0, int productNum = 0)
        {
            message.CReqBuyContributionBattleItemMsg2253 msg = new CReqBuyContributionBattleItemMsg2253();

            msg.shopType = nShopType;

            msg.type = type;
            // Item ID and count are filled in only for the contribution purchase type; for any
            // other type they are left unset in the message.
            if (type == (int)ReqBuyContributionBattleItemType.BUY_CHOOSE_ITEM_WITH_CONTRIBUTION)
            {
                msg.itemId = productID;
                msg.itemNum = productNum;
            }

            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
    }

    /// <summary>
    /// 服务器下发商城商品数据Data类
    /// </summary>
    public class ShopDataAndBuyLimit
    {
        /// <summary>
        /// Pairs a MobaShopData row with its remaining buy count, batch buy counter and next
        /// refresh time in milliseconds.
        /// </summary>
        public MobaShopData shopData = null;
        /* 物品剩余可购买次数 */
        public int buyLimit = 0;
        /* 物品剩余刷新次数 */
        private int curBatchBuyNum = 0;
        /* 物品刷新时间 */
        private long nextTime = 0;

        public MobaShopData ShopData {
            get { return shopData; }
            set { shopData = value; }
        }

        public int BuyLimit {
            get { return buyLimit; }
            set { buyLimit = value; }
        }

        public int CurBatchBuyNum {
            get { return curBatchBuyNum; }
            set { curBatchBuyNum = value; }
        }

        public long NextTime {
            get { return nextTime; }
            set { nextTime = value; }
        }

        /// <summary>
        /// Whole seconds left until NextTime against the server clock, truncated toward zero; e.g.
        /// 65000 against 60000 gives 5, and it goes negative once the time has passed.
        /// </summary>
        public int CD { 
            get
            {
                // No refresh pending, so no countdown.
                if (NextTime <= 0)
                {
                    return 0;
                }
                return (int)((NextTime - RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS) / 1000);
            }
        }

        /// <summary>
        /// 放置相关数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="buyLimit"></param>
        public void SetUpInfo(MobaShopData data, int buyLimit)
        {
            // A null row leaves the existing row and limit unchanged.
            if (data != null)
            {
                this.shopData = data;
                this.buyLimit = buyLimit;
            }
        }
    }
}
