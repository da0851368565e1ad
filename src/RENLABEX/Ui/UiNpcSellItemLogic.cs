/*
 * Two types for an NPC shop window. GoodsItem wraps one goods entry from the server list: its
 * goods id, remaining count, server index and the NpcSellGoodsData row found by goods id, with the
 * item row loaded lazily. UiNpcSellItemLogic.Open(msg, service) rebuilds the goods list from a
 * service-info message, sorts it by weight and stores the refresh timestamp. It then either opens
 * the window or notifies the view with index -1. Buying sends CNPCSellGoodsMsg588, after a money
 * confirmation box when the goods row asks for one. The SNPCSellGoodsMsg589 reply, handled only
 * while registered between Open and Close, updates the matching item, shows a notice and calls
 * EventUpdateGoodsItem with the item's index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 商品数据实体
    /// </summary>
    public class GoodsItem
    {
        /// <summary>
        /// Goods row id from the server, also the key into NpcSellGoodsData.
        /// </summary>
        public int nGoodsID = 0;
        /// <summary>
        /// Count set from buyTimes at creation and from the reply's stock after a purchase;
        /// UiNpcSellItemLogic.Open never creates items whose buyTimes is 0.
        /// </summary>
        public int nBugCount = 0;


        private NpcSellGoodsData m_data = null;



        public NpcSellGoodsData Template
        {
            get { return m_data; }
        }

        private ItemBaseData m_ItemData = null;

        public ItemBaseData TemplateItemData
        {
            get
            {
                // Loads the ItemBaseData for the goods' item id on first read. It stays null
                // without a template, and a failed lookup is retried on the next read.
                if (m_ItemData == null && Template != null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(Template.nGoods_ItemID, out m_ItemData);
                }
                return m_ItemData;
            }
        }

        /// <summary>
        /// Server-side index of this goods entry; purchases and replies match on it, not on
        /// nGoodsID.
        /// </summary>
        public int nGoodsSpriteId = -1;
        

        public GoodsItem(NpcSellGoodsList model)
        {
            nGoodsID = model.goodsid;
            nBugCount = model.buyTimes;
            nGoodsSpriteId = model.goodsIndex;
            // Leaves m_data null when the goods id is not in the table.
            AData<NpcSellGoodsData>.Dict.TryGetValue(nGoodsID, out m_data);
        }

        public void UpdateGoodsItem(SNPCSellGoodsMsg589 _GameData)
        {
            nBugCount = _GameData.stock;
        }

        /// <summary>
        /// Returns the icon of the ItemBaseData row named by the goods' money type, or null when
        /// there is no template.
        /// </summary>
        public SourceData GetItemMoneyTypeIcon()
        {
            SourceData aSourceData = null;
            if (Template != null)
            {
                ItemBaseData aItemBase = null;
                    AData<ItemBaseData>.Dict.TryGetValue(Template.nGoods_MoneyType, out aItemBase);
                    aSourceData = aItemBase.icon;
                
            }
            return aSourceData;
        }
    }
    
    /// <summary>
    /// NPC出售服务
    /// </summary>
    public class UiNpcSellItemLogic:BomberUiLogicBase
    {
        /// <summary>
        /// NPC出售道具UI
        /// </summary>
        public const string const_strGoodsWindon = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NPC_ShopWindow/ui_NPC_ShopWindow.prefab";

        public const string const_strGoodsItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NPC_ShopWindow/NPC_ShopWindow_commodityModel.prefab";

        /// <summary>
        /// 玩家逻辑
        /// </summary>
        public CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 出售商品集
        /// </summary>
        private List<GoodsItem> m_ltSellGoods;
        /// <summary>
        /// 当前时间
        /// </summary>
        private int m_nNowTime;
        /// <summary>
        /// 刷新时间（设定的时间戳）
        /// </summary>
        private int m_nSellGoodsTime;
        /// <summary>
        /// 商店对象
        /// </summary>
        private CNpcSellService m_iNpcServer;

        /// <summary>
        /// Called with a list index to refresh one entry, and with -1 when Open refreshes a window
        /// already shown.
        /// </summary>
        public DelegateUpdateGoodsItem EventUpdateGoodsItem = null;

        public NpcData NpcTemplate
        {
            get
            {
                // Cached after the first row is found; looked up by the NPC id of the service
                // given to Open.
                if (m_npcData == null && m_iNpcServer != null)
                {
                    AData<NpcData>.Dict.TryGetValue(m_iNpcServer.NpcId, out m_npcData);
                }
                return m_npcData;
            }
        }

        private NpcData m_npcData;


        /// <summary>
        /// 是否显示时间
        /// </summary>
        public bool IsShowSellGoodsTime
        {
            // The timer is hidden when the refresh value is -1.
            get { return m_nSellGoodsTime == -1 ? false : true; }
        }
        /// <summary>
        /// 出售商品的时间
        /// </summary>
        public int SellGoodsTime
        {
            get 
            {
                // The refresh timestamp minus the current server time, times 1000; e.g. refresh
                // 1000 at server time 940 gives 60000.
                return (m_nSellGoodsTime - (int)CGameMaster.Instance.CurServerTime)*1000; 
            }
        }

        public List<GoodsItem> SellGoods
        {
            get
            {
                return m_ltSellGoods;
            }
        }

        public UiNpcSellItemLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strGoodsWindon, TUiResourceType.EUi);

            AddNeedResources(const_strGoodsItem, TUiResourceType.EPanel);

            // The reply handler is registered on each Open and removed in Close, so replies that
            // arrive while the window is closed do not reach it.
            ATPackage.Instance.RegistResponseCallback<SNPCSellGoodsMsg589>((int)ProtocolId.Server.SNPCSellGoodsMsg589,
                       HandleSNPCSellGoodsMsg);
            base.Open();
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SNPCSellGoodsMsg589>((int)ProtocolId.Server.SNPCSellGoodsMsg589,
                       HandleSNPCSellGoodsMsg);
            base.Close();

        }

        public void Open(SNpcServiceInfoResultMsg572 _GameData,CNpcSellService NpcService)
        {
            
            // A message without a goods block closes the window and keeps the previous list and
            // service.
            if (_GameData.goods == null)
            {
                Close();
                return;
            }

                m_iNpcServer = NpcService;

                
                // With sellGoodsList null, the earlier list is kept and sorted again.
                if (_GameData.goods.sellGoodsList != null)
                {
                    if (m_ltSellGoods == null)
                    {
                        m_ltSellGoods = new List<GoodsItem>();
                    }
                    m_ltSellGoods.Clear();

                    for (int i = 0; i < _GameData.goods.sellGoodsList.Count; i++)
                    {
                        // Entries with buyTimes 0 are left out, so list positions differ from
                        // positions in the server list; lookups therefore use nGoodsSpriteId.
                        if (_GameData.goods.sellGoodsList[i].buyTimes != 0)
                        {
                            m_ltSellGoods.Add(new GoodsItem(_GameData.goods.sellGoodsList[i]));
                        }
                        
                    }
                }
                if (m_ltSellGoods != null)
                {
                    m_ltSellGoods.Sort(SellGoodsSort);
                }


            m_nSellGoodsTime = _GameData.goods.refresh;
            m_nNowTime = CTools.TickCount();

            // The first call opens the window; later calls on a shown window only notify the view
            // with -1.
            if (!IsShowing)
            {
                Open();
            }
            else
            {
                EventUpdateGoodsItem(-1);
            }

        }


        //商店物品排序
        private int SellGoodsSort(GoodsItem x, GoodsItem y)
        {

            // Descending by nGoods_Weight: the pair (10, 20) returns 1, which puts the weight 20
            // first.
            if (x.Template.nGoods_Weight < y.Template.nGoods_Weight)
            {

                return 1;

            }
            else if (x.Template.nGoods_Weight > y.Template.nGoods_Weight)
            {

                return -1;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// 兑换
        /// </summary>
        /// <param name="item"></param>
        public void OnClickBuyGoods(GoodsItem item)
        {


            // Goods whose nGoods_Confirm equals IsGoods_Confirm first show a money box with the
            // price type and amount, and the purchase is sent only from that box's button
            // callback; other goods are sent at once.
            if (item.Template.nGoods_Confirm == (int)NpcSellGoodsData.E_GoodsConfirm.IsGoods_Confirm)
            {

                UiMessageBoxMoneyWithItemLogic.DelegateBtnCallback callback = () =>
               {
                   SendSellGoods(item);
               };

                UiMessageBoxMoneyWithItemLogic.BtnDesc BtnDesc2 = new UiMessageBoxMoneyWithItemLogic.BtnDesc(90090046, callback);
                // A new message box logic is created on each click rather than taken from
                // MoudlePlay.
                UiMessageBoxMoneyWithItemLogic aUiMessageBoxMoneyWithItemLogic = new UiMessageBoxMoneyWithItemLogic();
                UiMessageBoxMoneyWithItemLogic.MoneyDesc Desc = new UiMessageBoxMoneyWithItemLogic.MoneyDesc(item.Template.nGoods_MoneyType,item.Template.nGoods_MoneyNum,90094432,0);
                // The content text gets nGoods_MasNum and the item name as format arguments, so
                // TemplateItemData must be non-null here.
                string strContent = CTools.GetTextByStrID(90092080, new object[]{ item.Template.nGoods_MasNum, item.TemplateItemData.name  });
                aUiMessageBoxMoneyWithItemLogic.OpenItemOpen(0, strContent, Desc, BtnDesc2);
            }
            else
            {
                SendSellGoods(item);
            }


        }

        private void SendSellGoods(GoodsItem item)
        {

            CNPCSellGoodsMsg588 message = new CNPCSellGoodsMsg588();


            // The request names the purchase by the NPC's sprite id, the goods' server index and
            // the service id.
            message.npcId = m_iNpcServer.NpcSpriteID;//服务器反馈 NPC的标识
            message.goodsIndex = item.nGoodsSpriteId;//服务器反馈 商品的标识
            message.serviceId = m_iNpcServer.NpcServeiceID; //出售服务ID（从NpcServices表对应NPC获取） 
            ATPackage.Instance.SendToServer(message, m_iMoudlePlay.Master.NetGame);

        }

        /// <summary>
        /// Shows a notice with the item's name; returns without a notice when the item, its data or
        /// the name is missing.
        /// </summary>
        private void SellGoodsDefeated(GoodsItem item)
        {
            if (item==null || item.TemplateItemData ==null || item.TemplateItemData.name == null)
            {return;}
            m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90092230,new object[]{item.TemplateItemData.name}));
        }

        private void HandleSNPCSellGoodsMsg(SNPCSellGoodsMsg589 _GameData)
        {


            // Result 2 shows a notice and sends the service request again through m_iNpcServer;
            // nothing else in the reply is applied.
            if (_GameData.result == 2)//全局物品掉落阈值达到
            {
                m_iMoudlePlay.ShowNotice(90094399);
                m_iNpcServer.SendNpcServiceMsg(m_iMoudlePlay.Master.NetGame);
                return;
            }
            
            // The reply is matched by goods index. index stays -1 when no listed item has that
            // index, and then no item is updated.
            int index = -1;
            for (int i = 0; i < m_ltSellGoods.Count; i++)
            {
                if (m_ltSellGoods[i].nGoodsSpriteId == _GameData.goodsIndex)
                {
                    m_ltSellGoods[i].UpdateGoodsItem(_GameData);
                    index = i;
                    break;
                }
            }

            // Logs when the reply's stock is -1 but the template's inventory is not -1.
            if (_GameData.stock == -1 && index != -1 && _GameData.stock != m_ltSellGoods[index].Template.nGoods_Inventory)
            {
                LiteCommon.BLog.E("出售物品ID 类型不匹配" + m_ltSellGoods[index].Template.iId);
            }



           
            // With result 0 and a found item: if the count has reached 0 and the inventory is not
            // -1, SellGoodsDefeated shows the named-item notice; otherwise a fixed text notice is
            // shown. Items with inventory -1 always take the second branch.
            if (_GameData.result == 0 && index != -1)
            {
                if (m_ltSellGoods[index].nBugCount <= 0 && m_ltSellGoods[index].Template.nGoods_Inventory != (-1))
                {
                    SellGoodsDefeated(m_ltSellGoods[index]);
                }
                else
                {
                    m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094036));
                }
            }
            else if (_GameData.result == 1)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094035));
            }
            
            if (EventUpdateGoodsItem != null)
            {
                // The view is told about the index before a depleted limited item is removed, so
                // it still reads the old entry; the removal shifts later indices down by one.
                // Removal only happens when a listener is set.
                if (index != -1)
                {
                    EventUpdateGoodsItem(index);
                    if ( m_ltSellGoods[index].nBugCount <= 0 
                        && m_ltSellGoods[index].Template.nGoods_Inventory != (-1))
                    {
                        m_ltSellGoods.RemoveAt(index);
                    }
                }
                else
                {
                    LiteCommon.BLog.E(_GameData.goodsIndex + "物品没找到 ");
                }
            }

        }

        public delegate void DelegateUpdateGoodsItem(int Index);

        public void OnClickGoodsItem(GoodsItem item, Transform tra)
        {
            // Opens the item tips with the goods' ItemBaseData and null for both other arguments;
            // a null item does nothing.
            if (item != null)
            {
                m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(item.TemplateItemData, null, null);
            }
        }
    }
}
