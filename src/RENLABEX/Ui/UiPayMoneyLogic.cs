/*
 * Drives a recharge window that shows paid top-up offers, VIP tiers with purchasable gift
 * packages, a jade shop and a gold mall. Open(msg) builds the VIP and top-up lists from static
 * tables merged with the server's recharge state. Open() then queues the prefabs, hooks the shop
 * events of MoudlePlay.LogicUi and registers network handlers that Close() removes again. Shop
 * tabs load lazily: SetUpMoneyLogicTag asks the server for a tab's menu titles, the reply is
 * grouped into PayShopMenuInfo menus by big type, and item lists are requested per menu and cached
 * inside it. Each change reaches the view through EventRefreshTag, EventShopListUpdate and
 * EventShopItemUpdate.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using LiteExtra;
using RENLABEX.Net;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPayMoneyLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Built by InitTheData from every VipData row with viplevel above 0 and sorted by theVIPID
        /// ascending; entries are updated in place when a gift purchase succeeds.
        /// </summary>
        public List<TheVipInfo> allTheVipInfo = new List<TheVipInfo>();
        /// <summary>
        /// Built by InitTheData from the ThePayData rows that pass its recharge_type filter, in
        /// dictionary enumeration order.
        /// </summary>
        public List<ThePayInfo> allThePayInfo = new List<ThePayInfo>();
        /// <summary>
        /// Holds the recharge_icon values of the listed recharge_type 1 rows, filled only while the
        /// BeIosReviewSvr flag is set; RandomRechargeSpriteBg picks from it.
        /// </summary>
        public List<int> BeIosReviewSvrIconList = new List<int>();

        /// <summary>
        /// Gift state per VIP tier. The implicit values are CanGet 0, NeedLevel 1 and HaveGet 2,
        /// and these three are the only states the shown code assigns.
        /// </summary>
        public enum VipGiftState
        {
            CanGet,
            NeedLevel,
            HaveGet,
            CanNotVIPLeve = 3,
            NoGet = 4,
        }

        /// <summary>
        /// One VIP tier row: theVIPID is the VipData iId and isHaveGetGift is its gift state for
        /// the current role.
        /// </summary>
        public class TheVipInfo
        {
            public int theVIPID;
            public VipGiftState isHaveGetGift;
            public VipData theData;
        }

        /// <summary>
        /// One top-up offer. isHaveTheDouble is true only when the row has double_counts above 0
        /// and its key is absent from the server's doubleList. isHaveDrawCard is false when the
        /// server's addLuckCarList holds the row's gain_jade. nFirstGiveNum is the value paired
        /// with thePayID in the message's keyValuePair list, else 0.
        /// </summary>
        public class ThePayInfo
        {
            public int thePayID;
            public ThePayData theData;
            public bool isHaveTheDouble;
            public bool isHaveDrawCard;
            public int nFirstGiveNum;
        }

        /// <summary>
        /// Values are None 0, Pay 1, VipDetails 2, Jade 3 and Gold 4; the upper-case names are
        /// aliases, except CHARGE_PROMOTION_TYPE 6, which no case here handles. The integers matter
        /// because AnalyseParas casts nPara1 directly and the shop-list code routes on raw 3 and 4.
        /// </summary>
        public enum PayMoneyLogicTagType // 要按照UiPayMoney.prefab中的树控件顺序注意
        {
            None,
            Pay,
            VipDetails,
            Jade,
            Gold,
            CHARGE_TYPE = Pay,
            CHARGE_PROMOTION_TYPE = 6,
            VIP_TYPE = VipDetails,
            JADESHOP_TYPE = Jade,
            GOLDSHOP_TYPE = Gold,
        }

        /// <summary>
        /// VIP tier to show first on the Pay and VipDetails tabs; set in AnalyseParas and reset to
        /// 0 on Close.
        /// </summary>
        public int nShowVIPLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Data row id (ShopData or MallData iId) to preselect on a shop tab, or -1 for none;
        /// derived from the item id passed to AnalyseParas.
        /// </summary>
        public int nDefaultSelectItem
        {
            get;
            private set;
        }

        /// <summary>
        /// Menu to preselect: a big type for a jade item whose shop type exists in ShopTypeData,
        /// otherwise a raw shop type id. It is -1 when unset and 0 when the item was not found.
        /// </summary>
        public int nDefaultSelectMenu
        {
            get;
            private set;
        }

        /// <summary>
        /// Left sub-menu shop type for a jade item; set only when that shop type exists in
        /// ShopTypeData, otherwise left unchanged.
        /// </summary>
        public int nDefaultSelectLeftMenu
        {
            get;
            private set;
        }

        /// <summary>
        /// Tab chosen by the last AnalyseParas call; Close resets it to None.
        /// </summary>
        public PayMoneyLogicTagType eSelectMoneyLogicTagType
        {
            get
            {
                return m_eSelectMoneyLogicTagType;
            }
        }

        #region SHOP

        public enum E_ShopBigType
		{
			E_None = 0,
            E_Clothes = 15,
            E_Weapon = 16,
		}

        /// <summary>
        /// Open queues this window prefab as EUi and every other path below as an EPanel resource.
        /// </summary>
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/ui_RechargeWindow.prefab";
        public const string strItemMoney_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/RechargePage_model.prefab";
        public const string strItemVIPtitle_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/tap_VIP1.prefab";
        public const string strItemVIPDes_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/privilege_LabelModdel.prefab";
        public const string strItem_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

        public const string const_strShopType = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_righttogel.prefab";
        public const string const_strShopItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_itemSelectModel.prefab";

        public const string const_strShopLeftMenuType = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_lefttogel.prefab";
        public const string const_strMallItemPriceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel_Model.prefab";
     
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// View callbacks: EventRefreshTag fires when a tab's data is ready, EventShopListUpdate
        /// after a menu's item list is filled, and EventShopItemUpdate after an item changes.
        /// </summary>
        public DelegateRefreshTag EventRefreshTag;
        public DelegateShopListUpdate EventShopListUpdate;
        public DelegateShopItemUpdate EventShopItemUpdate;

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Created on first use by OpenShowFashionLogic or OpenShowFashionWing and shared by both;
        /// closed together with this window.
        /// </summary>
        private UiShowFashionLogic m_aSHowFashionLogic;
        /// <summary>
        /// True when nShowVIPLevel is above 0, meaning a tier is to be selected directly.
        /// </summary>
        public bool bDirVIPLevel;
        private PayMoneyLogicTagType m_eSelectMoneyLogicTagType;
        /// <summary>
        /// Set by Open(msg); when true, Close reopens the first-recharge UI and clears the flag.
        /// </summary>
        private bool bOpenByFirstRecharge = false;
        /// <summary>
        /// Invoked after a successful VIP gift purchase so the view can redraw the tier list.
        /// </summary>
        public Action RefreshTheVIPinfo;//刷新界面
        /// <summary>
        /// Jade and gold menus from the last 1512 reply, grouped by big type. They are null until
        /// the first reply, and SetUpMoneyLogicTag checks them to avoid sending a second request.
        /// </summary>
        private List<PayShopMenuInfo> m_ltJadeMenuIds;
        private List<PayShopMenuInfo> m_ltGoldMenuIds;
        private PayMoneyLogicTagType eLastSendMenuTagType;
        /// <summary>
        /// Menu matched by the last OnShopListUpdate call, or null when none matched; it is reset
        /// at the start of every such call.
        /// </summary>
        public PayShopMenuInfo aSelectPayShopMenuInfo;


        /// <summary>
        /// Keeps the module used for UI events, the shop cache and the game connection.
        /// </summary>
        public UiPayMoneyLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Reopening an already showing window runs Close first, so its handlers are removed before
        /// they are added again and the defaults are cleared. A fresh open only clears the
        /// defaults. Every handler and event added below has a matching removal in Close.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            else
            {
                ClearDefaultSelectParam();
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(strItemMoney_Path, TUiResourceType.EPanel, false);
            AddNeedResources(strItemVIPtitle_Path, TUiResourceType.EPanel, false);
            AddNeedResources(strItemVIPDes_Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel, false);
            AddNeedResources(strItem_Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_strShopType, TUiResourceType.EPanel, false);
            AddNeedResources(const_strShopItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strShopLeftMenuType, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMallItemPriceItem, TUiResourceType.EPanel, false);

            MoudlePlay.LogicUi.EventShopListUpdate += OnShopListUpdate;
            MoudlePlay.LogicUi.EventShopItemUpdate += OnItemUpdateUpdate;
            MoudlePlay.LogicUi.EventMallListUpdate += RefreshMallListUpdate;
            // Server replies handled: 1512 menu titles, 1510 shop item lists and 210 buy results.
            // The 1180 VIP gift reply is registered by Open(msg) instead.
            ATPackage.Instance.RegistResponseCallback<SRspNewShopTitleMsg1512>(1512, HandleTitleMenu);
            ATPackage.Instance.RegistResponseCallback<SRspTypeShopDataListMsg1510>(1510, HandleShopList);
            ATPackage.Instance.RegistResponseCallback<SShopItemBuyResultMsg210>(210, HandleBuyResult);
            base.Open();
        }

        /// <summary>
        /// analyse the para sent in to logic; usually seen as private data;
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // nPara1 is cast straight to the tab enum, so 3 selects Jade and 4 selects Gold; a
            // value outside the handled cases only sets the tab.
            m_eSelectMoneyLogicTagType = (PayMoneyLogicTagType)nPara1;
            switch (m_eSelectMoneyLogicTagType)
            {
                // 策划要求打开快充界面默认选中点击的VIP等级
                case PayMoneyLogicTagType.Pay:
                case PayMoneyLogicTagType.VipDetails:
                    {
                        // A positive nPara2 is an explicit tier. Zero or less falls back to the
                        // role's current VIP level, which can itself be 0 and then leaves
                        // bDirVIPLevel false.
                        if (nPara2 > 0 )
                        {
                            nShowVIPLevel = nPara2;
                        }
                        else
                        {
                            nShowVIPLevel = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;
                        }

                        bDirVIPLevel = nShowVIPLevel > 0;
                    }

                    break;
                case PayMoneyLogicTagType.Jade:
                case PayMoneyLogicTagType.Gold:
                    {
                        // nPara2 is an item (good) id here. Example: item 5001 found in a ShopData
                        // row with iId 12 and arrShopTypes [30], where ShopTypeData 30 has
                        // nBigType 3, gives nDefaultSelectMenu 3, nDefaultSelectItem 12 and
                        // nDefaultSelectLeftMenu 30. With no match the menu becomes 0 and the item
                        // stays 5001.
                        int nItem = nPara2;
                        if (nItem > 0)
                        {
                            nDefaultSelectMenu = GetShopMenuId(m_eSelectMoneyLogicTagType, ref nItem);
                            nDefaultSelectItem = nItem;
                        }
                    }
                    break;
            }
            
            
            base.AnalyseParas(nPara1, nPara2);
        }

        /// <summary>
        /// Dispatches on the tab; nItem is passed by ref so the finder can swap the item id for the
        /// matched data row id. Other tabs return 0 and leave nItem as it is.
        /// </summary>
        private int GetShopMenuId(PayMoneyLogicTagType eType,ref int nItem)
        {
            int nShopType = 0;
            switch(eType)
            {
                case PayMoneyLogicTagType.Jade:
                    nShopType = GetJadeMenuIdByItemId(ref nItem);
                    break;
                case PayMoneyLogicTagType.Gold:
                    nShopType = GetGoleMenuIdByItemId(ref nItem);
                    break;
            }
            return nShopType;
        }

        /// <summary>
        /// Linear scan over a copy of the ShopData keys for the first row that sells nItem and has
        /// at least one shop type; only arrShopTypes[0] is used. When that shop type has a
        /// ShopTypeData row, the result is its big type and the left menu is recorded; otherwise
        /// the shop type id itself is returned. No match returns 0 with nItem unchanged.
        /// </summary>
        private int GetJadeMenuIdByItemId(ref int nItem)
        {
            List<int> ltKeys = new List<int>(AData<ShopData>.Dict.Keys);
            ShopData aShopData = null;
            for (int i = 0; i < ltKeys.Count;i++ )
            {
                if (AData<ShopData>.Dict.TryGetValue(ltKeys[i], out aShopData)
                    && aShopData != null
                    && aShopData.good_id == nItem
                    && aShopData.arrShopTypes != null
                    && aShopData.arrShopTypes.Length > 0
                    )
                {
                    nItem = aShopData.iId;
                    ShopTypeData aShopTypeData = null;
                    if(AData<ShopTypeData>.Dict.TryGetValue(aShopData.arrShopTypes[0],out aShopTypeData) && aShopTypeData != null)
                    {
                        nDefaultSelectLeftMenu = aShopData.arrShopTypes[0];
                        return aShopTypeData.nBigType;
                    }
                    return aShopData.arrShopTypes[0];
                }
            }
            return 0;
        }

        /// <summary>
        /// Same scan over MallData, limited to rows with price_gold above 0. It returns the first
        /// shop type id directly and never sets the left menu.
        /// </summary>
        private int GetGoleMenuIdByItemId( ref int nItem)
        {
            List<int> ltKeys = new List<int>(AData<MallData>.Dict.Keys);
            MallData aMallData = null;
            for (int i = 0; i < ltKeys.Count; i++)
            {
                if (AData<MallData>.Dict.TryGetValue(ltKeys[i], out aMallData)
                    && aMallData != null
                    && aMallData.price_gold > 0
                    && aMallData.good_id == nItem
                    && aMallData.arrShopTypes != null
                    && aMallData.arrShopTypes.Length > 0
                    )
                {
                    nItem = aMallData.iId;
                    return aMallData.arrShopTypes[0];
                }
            }
            return 0;
        }

        /// <summary>
        /// finish build designer ui; 
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// -1 marks each default as unset.
        /// </summary>
        public void ClearDefaultSelectParam()
        {
            nDefaultSelectItem = -1;
            nDefaultSelectMenu = -1;
            nDefaultSelectLeftMenu = -1;
        }

        /// <summary>
        /// close the logic period;
        /// </summary>
        public override void Close()
        {
            // 清除默认值
            ClearDefaultSelectParam();
            ClearMenuShopInfo();
            
            if (m_aSHowFashionLogic != null)
            {
                m_aSHowFashionLogic.Close();
            }
            // Tab, tier and direct-select flag go back to their closed values so the next
            // AnalyseParas starts from a clean state.
            m_eSelectMoneyLogicTagType = PayMoneyLogicTagType.None;
            nShowVIPLevel = 0;
            bDirVIPLevel = false;

            MoudlePlay.LogicUi.EventShopListUpdate -= OnShopListUpdate;
            MoudlePlay.LogicUi.EventShopItemUpdate -= OnItemUpdateUpdate;
            MoudlePlay.LogicUi.EventMallListUpdate -= RefreshMallListUpdate;
            ATPackage.Instance.UnregistResponseCallBack<SRspNewShopTitleMsg1512>(1512, HandleTitleMenu);
            // 1180 is removed here even though only Open(msg) adds it, so every close drops that
            // handler.
            ATPackage.Instance.UnregistResponseCallBack<SBuyVIPPackageResultMsg1180>(1180, OnSBuyVIPPackageResultMsg1180);
            ATPackage.Instance.UnregistResponseCallBack<SRspTypeShopDataListMsg1510>(1510, HandleShopList);
            ATPackage.Instance.UnregistResponseCallBack<SShopItemBuyResultMsg210>(210, HandleBuyResult);
            
            base.Close();

            // Runs after base.Close so the first-recharge UI opens once this window is gone;
            // clearing the flag limits this to once per Open(msg).
            if(bOpenByFirstRecharge == true)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_FirstRecharge);
                bOpenByFirstRecharge = false;
            }

        }

        /// <summary>
        /// Lazily creates the shared preview logic and opens it for an item id.
        /// </summary>
        public void OpenShowFashionLogic(int nItemId)
        {
            if (m_aSHowFashionLogic == null)
            {
                m_aSHowFashionLogic = new UiShowFashionLogic(MoudlePlay);
            }

            m_aSHowFashionLogic.Open(nItemId);
        }

        /// <summary>
        /// Uses the same shared preview instance, opened for a MallData wing entry.
        /// </summary>
        public void OpenShowFashionWing(MallData nWing)
        {
            if (m_aSHowFashionLogic == null)
            {
                m_aSHowFashionLogic = new UiShowFashionLogic(MoudlePlay);
            }

            m_aSHowFashionLogic.OpenWing(nWing);
        }

        /// <summary>
        /// This window opens at the pop-up level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// The data is built before Open so the view sees fresh lists. The flag is set after Open
        /// because Open may call Close, which acts on the previous flag value. 1180 is registered
        /// last because that nested Close unregisters it.
        /// </summary>
        public void Open(SRechargeInfoMsg1178 msg, bool _fromFirstRecharge = false)
        {
            InitTheData(msg);
            Open();
            bOpenByFirstRecharge = _fromFirstRecharge;
            ATPackage.Instance.RegistResponseCallback<SBuyVIPPackageResultMsg1180>(1180, OnSBuyVIPPackageResultMsg1180);
        }

        /// <summary>
        /// Orders tiers by theVIPID ascending for List.Sort.
        /// </summary>
        private int cmp(TheVipInfo a, TheVipInfo b)
        {
            return a.theVIPID - b.theVIPID;
        }

        /// <summary>
        /// Rebuilds both lists from the static tables merged with the server's recharge message;
        /// Open(msg) is its caller.
        /// </summary>
        private void InitTheData(SRechargeInfoMsg1178 msg)
        {
            allTheVipInfo.Clear();
            for (IEnumerator<KeyValuePair<int, VipData>> it = AData<VipData>.Dict.GetEnumerator(); it.MoveNext(); )
            {
                TheVipInfo atheVipInfo = new TheVipInfo();
                atheVipInfo.theVIPID = it.Current.Value.iId;
                atheVipInfo.theData = it.Current.Value;
                // A tier above the role's VIP level is NeedLevel even if it was bought; otherwise
                // it is HaveGet when boughtVIPPackage holds its key, and CanGet if not.
                if (it.Current.Value.viplevel > RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel)
                {
                    atheVipInfo.isHaveGetGift = VipGiftState.NeedLevel;
                }
                else if (msg.boughtVIPPackage.Contains(it.Current.Key))
                {
                    atheVipInfo.isHaveGetGift = VipGiftState.HaveGet;
                }
                else
                {
                    atheVipInfo.isHaveGetGift = VipGiftState.CanGet;
                }

                // Tiers with viplevel 0 or below get a state but are not listed.
                if (atheVipInfo.theData.viplevel > 0)
                {
                    allTheVipInfo.Add(atheVipInfo);
                }
            }
            allTheVipInfo.Sort(cmp);
            // The shared level-state list gets one false per tier, but only when it is empty, so
            // its length is fixed by the first call. A null list is left as it is.
            if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.allTheVipLevelState != null && RENLABEX.Game.CGameMaster.Instance.MoudlePlay.allTheVipLevelState.Count == 0)
            {
                for (int i = 0; i < allTheVipInfo.Count; i++)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.allTheVipLevelState.Add(false);
                }
            }
            allThePayInfo.Clear();
            BeIosReviewSvrIconList.Clear();
            for (IEnumerator<KeyValuePair<int, ThePayData>> it = AData<ThePayData>.Dict.GetEnumerator(); it.MoveNext(); )
            {

                // When the BeIosReviewSvr flag is set, recharge_type 5 rows pass unconditionally.
                // Every other row, and every row when the flag is clear, must have recharge_type 1
                // and an iId other than 96000204.
                if (it.Current.Value.recharge_type != 5 || RENLABEX.Game.CGameMaster.Instance.BeIosReviewSvr == false)
                {
                    if (it.Current.Value.recharge_type != 1)
                        continue;
                    if (it.Current.Value.iId == 96000204)
                        continue;
                }

                // Icons are taken from the listed type 1 rows only, not from the type 5 ones.
                if(RENLABEX.Game.CGameMaster.Instance.BeIosReviewSvr)
                {
                    if (it.Current.Value.recharge_type == 1)
                        BeIosReviewSvrIconList.Add(it.Current.Value.recharge_icon);
                }

                ThePayInfo atheGoodsInfo = new ThePayInfo();
                atheGoodsInfo.thePayID = it.Current.Value.iId;
                atheGoodsInfo.theData = it.Current.Value;
                atheGoodsInfo.isHaveTheDouble = false;
                // Defaults are no double bonus and draw card available; the message overrides them
                // below.
                atheGoodsInfo.isHaveDrawCard = true;
                if (atheGoodsInfo.theData.double_counts > 0)
                {
                    if (msg.doubleList.Contains(it.Current.Key))
                    {
                        atheGoodsInfo.isHaveTheDouble = false;
                    }
                    else
                    {
                        atheGoodsInfo.isHaveTheDouble = true;
                    }
                }

                // This membership test uses the row's gain_jade value, not its key.
                if (msg.addLuckCarList.Contains(it.Current.Value.gain_jade))
                {
                    atheGoodsInfo.isHaveDrawCard = false;
                }

                // The first pair whose key equals the pay id wins; with no matching pair,
                // nFirstGiveNum keeps its default of 0.
                if (msg.keyValuePair != null)
                {
                    for (int i = 0; i < msg.keyValuePair.Count; i++)
                    {
                        message.KeyValuePair keyIV = msg.keyValuePair[i];
                        if (keyIV.key == atheGoodsInfo.thePayID)
                        {
                            atheGoodsInfo.nFirstGiveNum = keyIV.value;
                            break;
                        }
                    }
                }

                allThePayInfo.Add(atheGoodsInfo);
            }
        }

        /// <summary>
        /// Picks an icon deterministically, not randomly. pid and gid are parsed as integers (0
        /// when empty or unparsable), summed, made non-negative and taken modulo the list size.
        /// Example: pid 7, gid 3 and 4 icons give index 2. Returns 0 when the list is empty or the
        /// picked icon is 0.
        /// </summary>
        public int RandomRechargeSpriteBg()
        {
            if (BeIosReviewSvrIconList != null && BeIosReviewSvrIconList.Count > 0)
            {
                int zid = 0;
                int p = 0;
                if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
                {
                    Int32.TryParse(CGameMaster.Instance.Account.aLoginInfo.pid, out p);
                }

                if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
                {
                    Int32.TryParse(CGameMaster.Instance.Account.aLoginInfo.gid, out zid);
                }

                int pos = Mathf.Abs(p + zid) % BeIosReviewSvrIconList.Count;
                if (BeIosReviewSvrIconList[pos] != 0)
                    return BeIosReviewSvrIconList[pos];
                else
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Sends purchase request 1179 for a VIP tier; the outcome arrives as 1180 in
        /// OnSBuyVIPPackageResultMsg1180, which is registered only when the window is opened
        /// through Open(msg).
        /// </summary>
        public void OnClickBuyGift(int _VIPid)
        {
            CBuyVIPPackageMsg1179 cbMsg = new CBuyVIPPackageMsg1179();
            cbMsg.id = _VIPid;
            ATPackage.Instance.SendToServer(cbMsg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// A failed result changes nothing. A successful one marks the matching tier HaveGet and
        /// fires RefreshTheVIPinfo, which also fires when no tier matches the id.
        /// </summary>
        private void OnSBuyVIPPackageResultMsg1180(SBuyVIPPackageResultMsg1180 msg)
        {
            if (msg.result == true)
            {
                if (allTheVipInfo.Find((TheVipInfo p) => { return p.theVIPID == msg.id; }) != null)
                {
                    allTheVipInfo.Find((TheVipInfo p) => { return p.theVIPID == msg.id; }).isHaveGetGift = VipGiftState.HaveGet;
                }
                if (RefreshTheVIPinfo != null)
                {
                    RefreshTheVIPinfo();
                }
            }
        }

        /// <summary>
        /// Non-shop tabs notify the view at once. Jade and Gold notify only when their menus are
        /// cached; otherwise a 1511 request is sent, and HandleTitleMenu raises EventRefreshTag
        /// when the 1512 reply arrives.
        /// </summary>
        public void SetUpMoneyLogicTag(PayMoneyLogicTagType eType)
        {
            switch (eType)
            {
                case PayMoneyLogicTagType.None:
                case PayMoneyLogicTagType.Pay:
                case PayMoneyLogicTagType.VipDetails:
                    {
                        if (EventRefreshTag != null)
                        {
                            EventRefreshTag(eType);
                        }

                        return;
                    }
                case PayMoneyLogicTagType.Jade:
                    {
                        if (m_ltJadeMenuIds != null && m_ltJadeMenuIds.Count > 0)
                        {
                            if (EventRefreshTag != null)
                            {
                                EventRefreshTag(eType);
                            }
                        }
                        else
                        {
                            SendMenu(PayMoneyLogicTagType.Jade);
                        }
                        break;
                    }
                case PayMoneyLogicTagType.Gold:
                    {
                        if (m_ltGoldMenuIds != null && m_ltGoldMenuIds.Count > 0)
                        {
                            if (EventRefreshTag != null)
                            {
                                EventRefreshTag(eType);
                            }
                        }
                        else
                        {
                            SendMenu(PayMoneyLogicTagType.Gold);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        public delegate void DelegateRefreshTag(PayMoneyLogicTagType eType);
        public delegate void DelegateShopListUpdate(int _nType, int _nSubType);
        public delegate void DelegateShopItemUpdate();

        public List<PayShopMenuInfo> LtJadeMenuIds
        {
            get
            {
                return m_ltJadeMenuIds;
            }
        }

        public List<PayShopMenuInfo> LtGoldMenuIds
        {
            get
            {
                return m_ltGoldMenuIds;
            }
        }

        /// <summary>
        /// Returns the first child shop type whose recommended sex is -1 or the role's sex and
        /// whose recommended job is 0 or the role's job. Child types missing from ShopTypeData are
        /// skipped, and with no match the menu's own nShopTypeID is returned.
        /// </summary>
        public int GetSelfCanSeeShopTyp(PayShopMenuInfo iPayShopMenuInfo)
        {
            List<int> ltShopType = iPayShopMenuInfo.LtChildShopType;
            if (ltShopType != null)
            {
                int nTotalNum = ltShopType.Count;
                for (int i = 0; i < nTotalNum; ++i)
                {
                    ShopTypeData atmpShopTypeData;
                    if (AData<ShopTypeData>.Dict.TryGetValue(ltShopType[i], out atmpShopTypeData) && atmpShopTypeData != null)
                    {
                        if (atmpShopTypeData.nRecommendSex == -1 || RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == (E_Sex)atmpShopTypeData.nRecommendSex)
                        {
                            if (atmpShopTypeData.nRecommendJobID == 0 || RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.JobID == atmpShopTypeData.nRecommendJobID)
                            {
                                return ltShopType[i];
                            }
                        }
                    }
                }
            }

            return iPayShopMenuInfo.nShopTypeID;
        }

        /// <summary>
        /// Releases every cached menu; the coin-buy item cache in LogicUi is cleared only when gold
        /// menus exist.
        /// </summary>
        private void ClearMenuShopInfo()
        {
            if(LtGoldMenuIds != null)
            {
                for(int i=0;i<LtGoldMenuIds.Count;i++)
                {
                    if (LtGoldMenuIds[i] != null)
                    {
                        LtGoldMenuIds[i].Release();
                    }
                }

                MoudlePlay.LogicUi.ClearShopItemsCache(new EMallBuyType[] { EMallBuyType.Coin });
            }

            if(LtJadeMenuIds != null)
            {
                for (int i = 0; i < LtJadeMenuIds.Count; i++)
                {
                    if (LtJadeMenuIds[i] != null)
                    {
                        LtJadeMenuIds[i].Release();
                    }
                }
            }
        }

        /// <summary>
        /// Maps Jade to buyType 1 and Gold to 2, the same codes HandleTitleMenu reads back; other
        /// tabs send nothing.
        /// </summary>
        private void SendMenu(PayMoneyLogicTagType eType)
        {
            int buyType = 0;
            switch(eType)
            {
                case PayMoneyLogicTagType.Jade:
                    buyType = 1;
                    break;
                case PayMoneyLogicTagType.Gold:
                    buyType = 2;
                    break;
                default:
                    return;
            }
            CReqNewShopTitleMsg1511 msg = new CReqNewShopTitleMsg1511();
            msg.buyType = buyType;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Routes the 1512 title list by buyType; any other value is ignored.
        /// </summary>
        private void HandleTitleMenu(SRspNewShopTitleMsg1512 msg)
        {
            if(msg.buyType == 1)
            {
                OnShopMenuUpdate(msg.title);
            }
            else if(msg.buyType == 2)
            {
                OnMallMenuUpdate(msg.title);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Only shop types below 3 that carry an item are handled. Every CShopItemInfo in the jade
        /// menus with the same nDataId is refreshed from the message. LogicUi's item event then
        /// fires and, while this window is open, reaches EventShopItemUpdate through
        /// OnItemUpdateUpdate, even when nothing matched.
        /// </summary>
        private void HandleBuyResult(SShopItemBuyResultMsg210 msg)
        {
            if (msg.shopType >= 3)
            {
                return;
            }
            if (msg.item == null)
            {
                return;
            }
            CShopItemInfo shopItemInfo = null;
            List<CShopItemInfoBase> ltShopItemInfo = null;
            // This runs only over the jade menus; when they are not loaded the loop is
            // skipped.
            for (int i = 0; LtJadeMenuIds != null && i < LtJadeMenuIds.Count; ++i)
            {
                ltShopItemInfo = LtJadeMenuIds[i].m_ltShopItems;
                if (ltShopItemInfo != null)
                {
                    for (int j = 0; j < ltShopItemInfo.Count; ++j)
                    {
                        shopItemInfo = ltShopItemInfo[j] as CShopItemInfo;
                        if (shopItemInfo != null && shopItemInfo.nDataId == msg.item.dataId)
                        {
                            shopItemInfo.SetupFromServerMsg(msg.item);
                        }
                    }
                }
            }

            if (MoudlePlay.LogicUi.EventShopItemUpdate != null)
            {
                MoudlePlay.LogicUi.EventShopItemUpdate();
            }
        }

        /// <summary>
        /// Reply to 1509. Only the first typeList entry is used as the sub-type for finding the
        /// jade menu, and the items are wrapped as CShopItemInfo. Types 3 and above and an empty
        /// typeList are ignored.
        /// </summary>
        private void HandleShopList(SRspTypeShopDataListMsg1510 msg)
        {
            if (msg.type >= 3)
            {
                return;
            }
            if (msg.typeList.Count > 0)
            {
                OnShopListUpdate((int)PayMoneyLogicTagType.Jade, msg.typeList[0], GetShopItemsByType(msg.item));
            }
        }

        /// <summary>
        /// Replaces the gold menus outright; an empty title list yields null, and then no event
        /// fires.
        /// </summary>
        private void OnMallMenuUpdate(List<int> arrTitle)
        {
            m_ltGoldMenuIds = GetPayShopMenuInfo(arrTitle);
            if (m_ltGoldMenuIds != null)
            {
                if (EventRefreshTag != null)
                {
                    EventRefreshTag(PayMoneyLogicTagType.Gold);
                }
            }
        }

        /// <summary>
        /// Jade menus are replaced only for a non-empty title list. An empty reply keeps the
        /// previous menus and still notifies the view if any exist.
        /// </summary>
        private void OnShopMenuUpdate(List<int> arrTitle)
        {
            // 仙玉
            if (arrTitle.Count > 0 )
            {
                m_ltJadeMenuIds = GetPayShopMenuInfo(arrTitle);
            }

            if (m_ltJadeMenuIds != null)
            {
                if (EventRefreshTag != null)
                {
                    EventRefreshTag(PayMoneyLogicTagType.Jade);
                }
            }
        }

        /// <summary>
        /// Relays LogicUi's item event to this window's own subscribers.
        /// </summary>
        private void OnItemUpdateUpdate()
        {
            if (EventShopItemUpdate != null)
            {
                EventShopItemUpdate();
            }
        }

        /// <summary>
        /// Mall list replies for buy type 7, the type that RequestMallItemsByType asks for, are
        /// handled as the gold tab.
        /// </summary>
        private void RefreshMallListUpdate(int _BuyType,int _nType,int _nSubType)
        {
            if(_BuyType == 7)
            {
                OnShopListUpdate(4, _nSubType);
            }
        }

        /// <summary>
        /// Handler for LogicUi.EventShopListUpdate. The tab argument is replaced by 4, which casts
        /// to Gold, and no items are passed because gold items are read from the coin cache.
        /// </summary>
        private void OnShopListUpdate(int _nType, int _nSubType)
        {
            OnShopListUpdate(4, _nSubType, null);
        }

        /// <summary>
        /// Jade menus keep the first item list they receive. A jade menu without items takes
        /// arrItemInfo, or returns early without notifying when none is given; a jade menu that
        /// already has items ignores new ones. Gold menus are handed the coin-cache list for the
        /// sub-type on every call. An unmatched menu returns without notifying, while a tab other
        /// than Jade or Gold skips the lookup and still raises EventShopListUpdate.
        /// </summary>
        private void OnShopListUpdate(int _nType, int _nSubType, List<CShopItemInfoBase> arrItemInfo)
        {
            aSelectPayShopMenuInfo = null;
            switch ((PayMoneyLogicTagType)_nType)
            {
                case PayMoneyLogicTagType.Jade:
                    {
                        aSelectPayShopMenuInfo = GetMenuInfo(m_ltJadeMenuIds, _nSubType);
                        if (aSelectPayShopMenuInfo == null)
                        {
                            return;
                        }
                        if (!aSelectPayShopMenuInfo.IsHaveItemInfo())
                        {
                            if (arrItemInfo == null)
                            {
                                return;
                            }
                            aSelectPayShopMenuInfo.AddShopItems(arrItemInfo);
                        }
                        break;
                    }
                case PayMoneyLogicTagType.Gold:
                    {
                        aSelectPayShopMenuInfo = GetMenuInfo(m_ltGoldMenuIds, _nSubType);
                        if (aSelectPayShopMenuInfo == null)
                        {
                            return;
                        }
                        aSelectPayShopMenuInfo.AddShopItems(GetMallGoldItemsByType(_nType,_nSubType));
                        break;
                    }
            }

            if (EventShopListUpdate != null)
            {
                EventShopListUpdate(_nType, _nSubType);
            }
        }

        /// <summary>
        /// Two passes. The first looks for a menu whose template big type equals the big type of
        /// nSubType's ShopTypeData row; the second looks for a menu whose own nShopTypeID equals
        /// nSubType. Example: sub-type 31 in big type 3 finds the menu built around 30 when both
        /// share big type 3. A null list gives null.
        /// </summary>
        private PayShopMenuInfo GetMenuInfo(List<PayShopMenuInfo> ltInfo, int nSubType)
        {
            if (ltInfo != null)
            {
                ShopTypeData atmpShopTypeData = null;
                if (AData<ShopTypeData>.Dict.TryGetValue(nSubType, out atmpShopTypeData) && atmpShopTypeData != null)
                {
                    int nBigType = atmpShopTypeData.nBigType;
                    for (int i = 0; i < ltInfo.Count; ++i)
                    {
                        if (ltInfo[i].TempLate != null && ltInfo[i].TempLate.nBigType == nBigType)
                        {
                            return ltInfo[i];
                        }
                    }
                }
                for (int i = 0; i < ltInfo.Count; ++i)
                {
                    if (ltInfo[i].nShopTypeID == nSubType)
                    {
                        return ltInfo[i];
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// 转换 服务器发过来的菜单数据；merge所有sub456菜单
        /// </summary>
        private List<PayShopMenuInfo> GetPayShopMenuInfo(List<int> ltMenuIds)
        {
            // Ids are grouped by their ShopTypeData big type: the first id seen for a big type
            // builds the PayShopMenuInfo, and later ids are added as its children. Ids without a
            // ShopTypeData row are dropped. Example: [30, 31, 40], with 30 and 31 in big type 3
            // and 40 in big type 4, gives menus 30 (child 31) and 40. A null or empty list returns
            // null.
            if (ltMenuIds != null && ltMenuIds.Count > 0)
            {
                Dictionary<int, PayShopMenuInfo> DicPayShopMenuInfo = new Dictionary<int, PayShopMenuInfo>();

                ShopTypeData atmpShopTypeData = null;
                for (int i = 0; i < ltMenuIds.Count; ++i)
                {
                    if (AData<ShopTypeData>.Dict.TryGetValue(ltMenuIds[i], out atmpShopTypeData) && atmpShopTypeData != null)
                    {
                        if (DicPayShopMenuInfo.ContainsKey(atmpShopTypeData.nBigType))
                        {
                            DicPayShopMenuInfo[atmpShopTypeData.nBigType].AddChildShopType(ltMenuIds[i]);
                        }
                        else
                        {
                            DicPayShopMenuInfo.Add(atmpShopTypeData.nBigType,new PayShopMenuInfo(ltMenuIds[i]));
                        }
                    }
                }

                List<PayShopMenuInfo> ltPayShopMenuInfo = new List<PayShopMenuInfo>(DicPayShopMenuInfo.Values);
                // Sorts by ascending template nWeight, breaking ties with the higher nShopTypeID
                // first.
                ltPayShopMenuInfo.Sort(delegate(PayShopMenuInfo x, PayShopMenuInfo y)
                {
                    if (x.TempLate.nWeight > y.TempLate.nWeight)
                        return 1;
                    else if (x.TempLate.nWeight < y.TempLate.nWeight)
                        return -1;
                    else if (x.nShopTypeID < y.nShopTypeID)
                        return 1;
                    else if (x.nShopTypeID > y.nShopTypeID)
                        return -1;
                    else
                        return 0;
                });

                return ltPayShopMenuInfo;
            }
            return null;
        }

        /// <summary>
        /// Works on jade menus only. A menu without items requests them with 1509, listing its
        /// child shop types, or just the sub-type when it has none; the 1510 reply lands in
        /// HandleShopList. A menu that already has items is replayed to the view with no new data.
        /// An unknown menu does nothing.
        /// </summary>
        public void RequestShopItemsByType(int _nType, int _nSubType, List<CShopItemInfoBase> arrItem = null)
        {
            PayShopMenuInfo aMenuInfo = GetMenuInfo(m_ltJadeMenuIds, _nSubType);
            if (aMenuInfo == null)
            {
                return;
            }
            if (!aMenuInfo.IsHaveItemInfo())
            {
                CReqTypeShopDataListMsg1509 cMsg = new CReqTypeShopDataListMsg1509();
                if (aMenuInfo.LtChildShopType == null)
                {
                    cMsg.typeList.Add(_nSubType);
                }
                else
                {
                    cMsg.typeList.AddRange(aMenuInfo.LtChildShopType);
                }

                ATPackage.Instance.SendToServer(cMsg, MoudlePlay.Master.NetGame);
            }
            else
            {
                OnShopListUpdate(_nType, _nSubType, null);
            }
        }

        /// <summary>
        /// Asks LogicUi for mall items under buy type 7; the reply comes back through
        /// EventMallListUpdate to RefreshMallListUpdate.
        /// </summary>
        public void RequestMallItemsByType(int _nType, int _nSubType)
        {
            m_aMoudlePlay.LogicUi.RequestMallListByType(7,_nType, _nSubType);
        }

        /// <summary>
        /// Reads the LogicUi coin-buy cache, searching only the first type group for the entry
        /// whose nSubType equals _nSubType. It returns that entry's item list, or null when the
        /// cache, its groups or the sub-type are missing.
        /// </summary>
        public List<CShopItemInfoBase> GetMallGoldItemsByType(int _nType,int _nSubType)
        {
            int nT = -1;
            int nSub = -1;
            CShopItems aShopItems = MoudlePlay.LogicUi.GetShopItemsByBuyType(EMallBuyType.Coin);
            if(aShopItems != null && aShopItems.ShopItemsByType != null)
            {
                nT = 0;
                if (nT != -1 && aShopItems.ShopItemsByType[nT].ShopItemsBySubType != null)
                {
                    for (int i = 0; i < aShopItems.ShopItemsByType[nT].ShopItemsBySubType.Count; ++i)
                    {
                        if (aShopItems.ShopItemsByType[nT].ShopItemsBySubType[i].nSubType == _nSubType)
                        {
                            nSub = i;
                            break;
                        }
                    }
                }
                if (nSub != -1)
                {
                    return aShopItems.ShopItemsByType[nT].ShopItemsBySubType[nSub].ShopItems;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps each server item in a new CShopItemInfo and keeps their order; null input gives
        /// null and an empty list gives an empty list.
        /// </summary>
        public List<CShopItemInfoBase> GetShopItemsByType(List<ShopItemData> arrItemData)
        {
            if(arrItemData != null)
            {
                List<CShopItemInfoBase> ltShopItem = new List<CShopItemInfoBase>();
                for(int i=0;i<arrItemData.Count;++i)
                {
                    ltShopItem.Add(new CShopItemInfo(arrItemData[i]));
                }
                return ltShopItem;
            }
            return null;
        }

        #endregion
    }
}
