/*
 * Runs the logic of a shop window whose shop type comes from the first open parameter and is sent
 * as a menu request once the prefab has loaded. The 1512 reply is grouped by big type into sorted
 * PayShopMenuInfo entries kept in m_ltMenuIds. The view then asks for one menu's items through
 * RequestShopItemsByType, which either answers from items already held or sends a 1509 request
 * whose 1510 reply fills that menu. A 210 buy result updates the matching item in place, and both
 * the 1510 and 210 replies find their menu through GetMenuInfo. The view learns of each change
 * through the three events, and Close drops menus, defaults, events and handlers so the next open
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic side of the war event shop. The menus and item lists are requested from the server and
    /// kept per menu until the window closes.
    /// </summary>
    public class UiBattleShopLogic : BomberUiLogicBase
    {
        /// <summary>
        /// EventRefreshTag fires after a menu reply is grouped, EventShopListUpdate after an item
        /// list is ready, and EventShopItemUpdate after one bought item changes.
        /// </summary>
        public delegate void DelegateRefreshTag();
        public delegate void DelegateShopListUpdate();
        public delegate void DelegateShopItemUpdate();


        /// <summary>
        /// The value is cast to int and sent as the shop type in requests, and replies are matched
        /// against it, so each number has to be the server's own shop type number.
        /// </summary>
        public enum E_BattleShopType
        {
            None = 0,
            NewUnionWar = 3,//城战商店
            SelectWheel = 4,
        }

        //路径
        public const string strPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldShopWindow.prefab";
        /// <summary>
        /// These three panel prefabs are loaded together with the window prefab in Open.
        /// </summary>
        public const string const_strShopType = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_righttogel.prefab";//右侧选项
        public const string const_strShopItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_itemSelectModel.prefab";//物品
        public const string const_strShopLeftMenuType = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_lefttogel.prefab";//左侧菜单

        //属性
        private E_BattleShopType m_OpenType;
        public E_BattleShopType eOpenType { get { return m_OpenType; } }
        /// <summary>
        /// Set by AnalyseParas from the item ID, its first shop type and that type's big type. For
        /// example, item 5001 with shop types [12, 15], where type 12 has big type 2, gives 5001,
        /// 12 and 2.
        /// </summary>
        public int nDefaultSelectItemShopId { get; private set; }
        public int nDefaultSelectBigType { get; private set; }
        public int nDefaultSelectLeftTypeId { get; private set; }

        /// <summary>
        /// Null until the first non-empty menu reply arrives and again after Close, and GetMenuInfo
        /// then returns null for every ID.
        /// </summary>
        private List<PayShopMenuInfo> m_ltMenuIds;
        public List<PayShopMenuInfo> LtMenuIds { get { return m_ltMenuIds; } }

        /// <summary>
        /// Close sets all three to null, so a view has to subscribe again after each open.
        /// </summary>
        public DelegateRefreshTag EventRefreshTag;
        public DelegateShopListUpdate EventShopListUpdate;
        public DelegateShopItemUpdate EventShopItemUpdate;



        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Created on first use and reused, then closed and dropped in Close.
        /// </summary>
        private UiShowFashionLogic m_aSHowFashionLogic;/*时装展示界面*/

        /// <summary>
        /// Scratch list that collects the wrapped items of one list reply before they are handed to
        /// a menu.
        /// </summary>
        private List<CShopItemInfoBase> m_ltTempItemInfo = new List<CShopItemInfoBase>();//临时save下数据

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiBattleShopLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            // Reopening while showing goes through Close first, which unregisters the three
            // handlers, so the registrations below do not stack.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(const_strShopType, TUiResourceType.EPanel, false);
            AddNeedResources(const_strShopItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strShopLeftMenuType, TUiResourceType.EPanel, false);

            // The handlers are registered on every open and removed in Close, so they only react
            // while the window is showing.
            ATPackage.Instance.RegistResponseCallback<message.SRspNewShopTitleMsg1512>(1512, HandleTitleMenu);//左侧菜单

            ATPackage.Instance.RegistResponseCallback<message.SRspTypeShopDataListMsg1510>(1510, HandleShopList);//道具list
            ATPackage.Instance.RegistResponseCallback<message.SShopItemBuyResultMsg210>(210, HandleBuyResult);//购买结果返回
            base.Open();
        }

        /// <summary>
        /// 解析参数
        /// </summary>
        /// <param name="nPara1">商店种类</param>
        /// <param name="nPara2">默认选中的商品id</param>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // The cast has no range check, so a number outside the enum is still sent and compared
            // as it is.
            m_OpenType = (E_BattleShopType)nPara1;
            int nDefalutSellitemShopTemplate = nPara2;
            // A value of 0 or less leaves the three defaults as they were: -1 after a Close, or 0
            // on a new instance.
            if (nDefalutSellitemShopTemplate > 0)
            {
                nDefaultSelectItemShopId = nDefalutSellitemShopTemplate;
                ShopData aShopData = null;
                // An item missing from ShopData still sets the item ID but leaves the left type
                // and big type as they were.
                if (AData<ShopData>.Dict.TryGetValue(nDefalutSellitemShopTemplate, out aShopData))
                {
                    if (aShopData.arrShopTypes != null && aShopData.arrShopTypes.Length > 0)
                    {
                        nDefaultSelectLeftTypeId = aShopData.arrShopTypes[0];
                        ShopTypeData aTypeData = null;
                        if (AData<ShopTypeData>.Dict.TryGetValue(aShopData.arrShopTypes[0], out aTypeData))
                        {
                            nDefaultSelectBigType = aTypeData.nBigType;
                        }
                    }
                    
                }
            }
            base.AnalyseParas(nPara1, nPara2);
        }

        /// <summary>
        /// Runs after the prefab has loaded, once Open has registered the handlers.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The menu request waits until the prefab has loaded, so the reply can fill a view
            // that already exists.
            SendGetShopMenuMsg1511(m_OpenType);
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public override void Close()
        {
            nDefaultSelectItemShopId = -1;
            nDefaultSelectBigType = -1;
            nDefaultSelectLeftTypeId = -1;
            EventRefreshTag = null;
            EventShopListUpdate = null;
            EventShopItemUpdate = null;
            // Each menu is released before the list is dropped. The default selections go back to
            // -1, meaning none.
            if (m_ltMenuIds != null)
            {
                for (int i = 0; i < m_ltMenuIds.Count; i++)
                {
                    if (m_ltMenuIds[i] != null)
                    {
                        m_ltMenuIds[i].Release();
                    }
                }
                m_ltMenuIds = null;
            }
            if (m_aSHowFashionLogic != null)
            {
                m_aSHowFashionLogic.Close();
                m_aSHowFashionLogic = null;
            }

            // Emptying the scratch list here stops it from holding items from a closed window.
            m_ltTempItemInfo.Clear();
            m_OpenType = E_BattleShopType.None;

            ATPackage.Instance.UnregistResponseCallBack<message.SRspNewShopTitleMsg1512>(1512, HandleTitleMenu);//左侧标题菜单
            ATPackage.Instance.UnregistResponseCallBack<message.SRspTypeShopDataListMsg1510>(1510, HandleShopList);//道具list
            ATPackage.Instance.UnregistResponseCallBack<message.SShopItemBuyResultMsg210>(210, HandleBuyResult);//购买返回结果
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 处理菜单服务器返回
        /// </summary>
        /// <param name="msg"></param>
        private void HandleTitleMenu(message.SRspNewShopTitleMsg1512 msg)
        {
            // The replies are shared by the other shops, so any reply whose shop type differs from
            // the one opened here is ignored.
            if (msg.buyType == (int)m_OpenType)
            {
                if (msg.title != null && msg.title.Count > 0)
                {
                    // This replaces the whole menu list. An empty title list keeps the old menus
                    // and fires no refresh.
                    m_ltMenuIds = GetShopMenuInfo(msg.title);
                    if (EventRefreshTag != null)
                    {
                        EventRefreshTag();
                    }
                }
            }
        }

        /// <summary>
        /// 处理购买结果返回
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBuyResult(message.SShopItemBuyResultMsg210 msg)
        {
             // If no menus have arrived yet, GetMenuInfo below returns null and the result is
             // ignored.
             if (msg.shopType == (int)m_OpenType)
             {
                 if (msg.item != null)
                 {
                    ShopData aShopData =null;
                     if (AData<ShopData>.Dict.TryGetValue(msg.item.dataId, out aShopData))
                     {
                         if (aShopData.arrShopTypes != null && aShopData.arrShopTypes.Length > 0)
                         {
                            
                             // Only the first shop type of the bought item is searched. Only the
                             // first matching entry is updated.
                             PayShopMenuInfo aMenuInfo = GetMenuInfo(aShopData.arrShopTypes[0]);
                             if (aMenuInfo != null)
                             {
                                 List<CShopItemInfoBase> ltShopItem = aMenuInfo.m_ltShopItems;
                                 CShopItemInfo aItem = null;
                                 if (ltShopItem !=null)
                                 {
                                     for (int i = 0; i < ltShopItem.Count; i++)
                                     {
                                         // A menu can hold entries that are not CShopItemInfo, and
                                         // these are skipped.
                                         aItem = ltShopItem[i] as CShopItemInfo; //可能菜单里面有不能卖的
                                         // Only the first entry with this data ID is updated, and
                                         // no event fires if no entry matches.
                                         if (aItem != null && aItem.nDataId == msg.item.dataId)
                                         {
                                             aItem.SetupFromServerMsg(msg.item);
                                             //刷新单个item显示项
                                             if (EventShopItemUpdate != null)
                                             {
                                                 EventShopItemUpdate();
                                             }
                                            break;
                                         }
                                     }
                                 }
                                
                             }
                         }
                     }
                 }
                 

             }
        }

        /// <summary>
        /// 处理服务器发来的购买item数据
        /// </summary>
        /// <param name="msg"></param>
        private void HandleShopList(message.SRspTypeShopDataListMsg1510 msg)
        {
            // The list update fires even when the reply has no items, so the view can still stop
            // waiting.
            if (msg.type == (int)m_OpenType)
            {
                if (msg.typeList != null && msg.typeList.Count > 0 && msg.item != null && msg.item.Count > 0)
                {
                    // When a parent menu asked for its child list, this first ID is a child, and
                    // GetMenuInfo still resolves it to the parent because it also searches child
                    // IDs.
                    int nTypeShopId = msg.typeList[0];
                    PayShopMenuInfo aMenu = GetMenuInfo(nTypeShopId);
                    // Items are added only to a menu that has none yet. A repeated reply does not
                    // add the same items again.
                    if (aMenu != null && !aMenu.IsHaveItemInfo())
                    {
                        //设置menu的item 数据
                        m_ltTempItemInfo.Clear();
                        // Each server item is wrapped as a CShopItemInfo, so HandleBuyResult can
                        // find it again by its data ID.
                        int nLength = msg.item.Count;
                        for (int i = 0; i < nLength; i++)
                        {
                            m_ltTempItemInfo.Add(new CShopItemInfo(msg.item[i]));
                        }
                        // The temporary list is cleared and reused for each reply.
                        aMenu.AddShopItems(m_ltTempItemInfo);

                        

                    }
                }
                if (EventShopListUpdate != null)
                {
                    EventShopListUpdate();
                }
            }
        }

        /// <summary>
        /// 发送请求服务器菜单消息
        /// </summary>
        /// <param name="eType">商店种类</param>
        private void SendGetShopMenuMsg1511(E_BattleShopType eType)
        {
            message.CReqNewShopTitleMsg1511 msg = new message.CReqNewShopTitleMsg1511();
            msg.buyType = (int)eType;
            // The answer comes back as message 1512 and is handled by HandleTitleMenu, which
            // checks its buyType against the open type.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 获得需要显示菜单的ids
        /// </summary>
        /// <param name="ltMenuIds">需要分类后菜单ids</param>
        /// <returns></returns>
        private List<PayShopMenuInfo> GetShopMenuInfo(List<int> ltMenuIds)
        {
            if (ltMenuIds != null && ltMenuIds.Count > 0)
            {
                // Keyed by big type, so every shop type ID that shares a big type ends up in one
                // menu.
                Dictionary<int, PayShopMenuInfo> dicTemp = new Dictionary<int, PayShopMenuInfo>();

                ShopTypeData aTypeData = null;
                for (int i = 0; i < ltMenuIds.Count; i++)
                {
                    // IDs missing from ShopTypeData are dropped and get no menu.
                    if (AData<ShopTypeData>.Dict.TryGetValue(ltMenuIds[i], out aTypeData) && aTypeData != null)
                    {
                        if (dicTemp.ContainsKey(aTypeData.nBigType))
                        {
                            // The first ID of a big type goes to the PayShopMenuInfo constructor.
                            // Later IDs of the same big type are passed to AddChildShopType.
                            dicTemp[aTypeData.nBigType].AddChildShopType(ltMenuIds[i]);
                        }
                        else
                        {
                            // For example, IDs [101, 102, 201], where 101 and 102 have big type 1
                            // and 201 has big type 2, give a menu for 101 with child 102 and a
                            // menu for 201.
                            dicTemp.Add(aTypeData.nBigType, new PayShopMenuInfo(ltMenuIds[i]));
                        }
                    }
                }
                 
                List<PayShopMenuInfo> ltSortMenu = new List<PayShopMenuInfo>(dicTemp.Values);

                //排序规则  1.权重 2.id
                ltSortMenu.Sort((PayShopMenuInfo x, PayShopMenuInfo y) =>
                {
                    if (x.TempLate.nWeight > y.TempLate.nWeight)
                    {
                        return 1;
                    }
                    else if (x.TempLate.nWeight < y.TempLate.nWeight)
                    {
                        return -1;
                    }
                    else
                    {
                        if (x.nShopTypeID > y.nShopTypeID)
                        {
                            return -1;
                        }
                        else if (x.nShopTypeID < y.nShopTypeID)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                });

                return ltSortMenu;
            }
            // Null only for a null or empty input, which HandleTitleMenu never passes.
            return null;
        }

        /// <summary>
        /// 打开时装展示界面
        /// </summary>
        /// <param name="nItemId"></param>
        public void OpenShowFashionLogic(int nItemId)
        {
            // Later calls reuse the same fashion logic instance and only open it again with the
            // new item.
            if (m_aSHowFashionLogic == null)
            {
                m_aSHowFashionLogic = new UiShowFashionLogic(MoudlePlay);
            }
            m_aSHowFashionLogic.Open(nItemId);
        }

        /// <summary>
        /// 请求道具数据by 菜单id
        /// </summary>
        /// <param name="_nShopTypeId"></param>
        public void RequestShopItemsByType(int _nShopTypeId)
        {
            // An unknown ID returns without a request or an event, so the view gets no list
            // update.
            PayShopMenuInfo aMenuInfo = GetMenuInfo(_nShopTypeId);
            if (aMenuInfo == null)
            {
                return;
            }
            // The request is sent only once per menu. Later calls answer at once from the items
            // already held.
            if (!aMenuInfo.IsHaveItemInfo())
            {
                message.CReqTypeShopDataListMsg1509 msg = new message.CReqTypeShopDataListMsg1509();
                // The reply is matched on this type in HandleShopList, so it must be the type the
                // window was opened with.
                msg.type = (int)m_OpenType;
                // A menu without children asks for its own type. A menu with children asks for the
                // child list only.
                if (aMenuInfo.LtChildShopType == null)
                {
                    msg.typeList.Add(_nShopTypeId);
                }
                else
                {
                    msg.typeList.AddRange(aMenuInfo.LtChildShopType);
                }
                // The 1510 reply fills the menu and fires EventShopListUpdate from HandleShopList.
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            else
            {
                // Items are already held, so the view is told straight away with no server round
                // trip.
                if (EventShopListUpdate != null)
                {
                    EventShopListUpdate();
                }
            }
        }

        /// <summary>
        /// 通过大类商城id获得菜单信息
        /// </summary>
        /// <param name="nShopTypeId"></param>
        /// <returns></returns>
        public PayShopMenuInfo GetMenuInfo(int nShopTypeId)
        {


            // A linear search in sorted order. The first menu whose own ID matches, or whose child
            // list contains the ID, is returned.
            if (m_ltMenuIds != null)
            {
                for (int i = 0; i < m_ltMenuIds.Count; i++)
                {
                    if (m_ltMenuIds[i].nShopTypeID == nShopTypeId||(m_ltMenuIds[i].LtChildShopType!=null && m_ltMenuIds[i].LtChildShopType.Contains(nShopTypeId)))
                    {
                        return m_ltMenuIds[i];
                    }
                }
            }
            return null;
            
        }
    }
}
