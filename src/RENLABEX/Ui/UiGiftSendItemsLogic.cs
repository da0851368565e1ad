/*
 * Logic for the gift-sending window plus the member and gift-item records it shows. Callers fill
 * Members with SetRole, the three gift pages with SetItems and the preferred recipient with
 * SetStartRole, and AnalyseParas takes the starting item and toggle index. InitLogic then
 * registers the item-added and gift-result handlers and orders the members. SendGift either
 * requests the gift at once or opens a quick buy and resends after the bought item arrives, and
 * gift results update the recipient's glamour and favor. Close unregisters both handlers and
 * resets all lists and start values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiGiftSendItemsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 赠送礼物界面
        /// </summary>
        private const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/ui_GiftSendWindow.prefab";
        public const string strUiItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/GiftSendWindow_ItemModel.prefab";
        public const string strUiMemberPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/GiftSendWindow_PlayerModel.prefab";

        /// <summary>
        /// 游戏上下文
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        private int startItemid = 0;
        private int startToggleIndex = 0;
        private int startRoleId = 0;

        /// <summary>
        /// 赠送界面起始的ItemID
        /// </summary>
        public int StartItemId
        {
            get { return this.startItemid; }
        }
        /// <summary>
        /// 赠送界面起始的toggle下表
        /// </summary>
        public int StartToggleIndex
        {
            get { return this.startToggleIndex; }
        }
        /// <summary>
        /// 赠送界面起始的Role
        /// </summary>
        public int StartRoleId
        {
            get { return this.startRoleId; }
        }

        /// <summary>
        /// 赠送的对象
        /// </summary>
        public List<GiftSendMember> Members = new List<GiftSendMember>();
        /// <summary>
        /// 礼物列表第一页
        /// </summary>
        public List<GiftSendItemInfo> GiftPage1 = new List<GiftSendItemInfo>();
        /// <summary>
        /// 礼物列表第二页
        /// </summary>
        public List<GiftSendItemInfo> GiftPage2 = new List<GiftSendItemInfo>();
        /// <summary>
        /// 礼物列表第三页
        /// </summary>
        public List<GiftSendItemInfo> GiftPage3 = new List<GiftSendItemInfo>();

        public delegate void DelegateUpdateGlamourOrFriendly();
        public DelegateUpdateGlamourOrFriendly OnUpdateGlamourOrFriendly;

        public UiGiftSendItemsLogic(CMoudlePlay aCMoudlePlay)
        {
            this.m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// Appends rather than replaces; members build up until Close clears the list, and they
        /// must be added before InitLogic for the ordering to apply.
        /// </summary>
        public void SetRole(GiftSendMember member)
        {
            this.Members.Add(member);
        }

        public void SetRole(IEnumerable<GiftSendMember> members)
        {
            this.Members.AddRange(members);
        }

        /// <summary>
        /// Appends to each page and re-sorts it with ShopItemSort, so repeated calls before Close
        /// accumulate items.
        /// </summary>
        public void SetItems(IEnumerable<GiftSendItemInfo> page1, System.Collections.Generic.IEnumerable<GiftSendItemInfo> page2, IEnumerable<GiftSendItemInfo> page3)
        {
            this.GiftPage1.AddRange(page1);
            this.GiftPage2.AddRange(page2);
            this.GiftPage3.AddRange(page3);

            this.GiftPage1.Sort(ShopItemSort);
            this.GiftPage2.Sort(ShopItemSort);
            this.GiftPage3.Sort(ShopItemSort);
        }

        public void SetStartRole(int roleId)
        {
            this.startRoleId = roleId;
        }

        public override void InitLogic()
        {
            ATPackage.Instance.RegistResponseCallback<message.SAddNormalItemResult116>(116, HandleSAddNormalItemResult);
            ATPackage.Instance.RegistResponseCallback<message.SGiveAsPresentResultMsg1596>(1596, HandleSGiveAsPresentResultMsg);

            // Members go highest favor first, then the first member whose RoleId matches
            // startRoleId is moved to the front, leaving the rest in favor order; if none matches,
            // the order is unchanged.
            this.Members.Sort(FavorSort);
            if (this.startRoleId != 0)
            {
                for (int i = 0; i < this.Members.Count; i++)
                {
                    if (this.Members[i].RoleId == this.startRoleId)
                    {
                        GiftSendMember a = this.Members[i];
                        this.Members.RemoveAt(i);
                        this.Members.Insert(0, a);
                        break;
                    }
                }
            }

            base.InitLogic();
        }

        public override void Open()
        {
            AddNeedResources(UiGiftSendItemsLogic.strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(UiGiftSendItemsLogic.strUiItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(UiGiftSendItemsLogic.strUiMemberPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // nPara1 is taken as the starting item ID and nPara2 as the starting toggle index.
            this.startItemid = nPara1;
            this.startToggleIndex = nPara2;

            base.AnalyseParas(nPara1, nPara2);
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SAddNormalItemResult116>(116, HandleSAddNormalItemResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SGiveAsPresentResultMsg1596>(1596, HandleSGiveAsPresentResultMsg);

            // Dropping the waiting flag stops a later item-added message from resending a gift
            // cached before the close.
            this.IsWaitingGiftBuy = false;
            this.Members.Clear();
            this.GiftPage1.Clear();
            this.GiftPage2.Clear();
            this.GiftPage3.Clear();
            this.startToggleIndex = 0;
            this.startItemid = 0;
            this.startRoleId = 0;

            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private bool IsWaitingGiftBuy = false;
        private int cacheRoleId;
        private string cacheRoleName;
        private int cacheItemId;
        private int cacheItemNum;
        private string cacheMessage;
        public void SendGift(int roleId, string roleName, int itemId, int itemNum, string message, bool bCanQuicklyBuy = true)
        {
            // Any pending quick-buy resend is cancelled at the start of every call, so only the
            // latest shortfall request can be resumed.
            this.IsWaitingGiftBuy = false;

            //判断该物品是否为礼物
            ItemBaseData tItemdata;
            if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out tItemdata))
            {
                //判断礼物物品的道具书本数
                bool isBind = false;
                GiftData tGiftData;
                // isBind stays false when the item has no gift row; its negation is the second
                // argument of the bag count.
                if (AData<GiftData>.Dict.TryGetValue(tItemdata.gift_id, out tGiftData))
                {
                    isBind = tGiftData.allow_binded;
                }
                //包裹中的物品数量
                int nItemDataNum = this.MoudlePlay.ItemLogic.GetItemCount(itemId, !isBind);
                // With enough items the gift request goes out directly. Otherwise the arguments
                // are cached and quick buy opens for the shortfall; for example, sending 5 with 2
                // in the bag opens quick buy for 3.
                if (nItemDataNum >= itemNum)
                {
                    MoudlePlay.GiftLogic.ReqGiveGift(roleId, roleName, itemId, itemNum, message);
                }
                else
                {
                    if (bCanQuicklyBuy == true)
                    {
                        this.cacheRoleId = roleId;
                        this.cacheRoleName = roleName;
                        this.cacheItemId = itemId;
                        this.cacheItemNum = itemNum;
                        this.cacheMessage = message;
                        this.IsWaitingGiftBuy = true;

                        MoudlePlay.M_uiQuickBuyItemLogic.Open(itemId, itemNum - nItemDataNum);
                    }
                    else
                    {
                        // When quick buy is not allowed, only a notice is shown and nothing is
                        // sent.
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90192908), 0, true, false);
                    }
                }
            }
            else
            {
                // An item ID missing from the item table only logs an error.
                BLog.E(this, "UiGiftSendItemsLogic.SendGift: Error, the error itemid = " + itemId);
            }
        }

        private void HandleSAddNormalItemResult(message.SAddNormalItemResult116 msg)
        {
            // The cached gift is resent, with its full count, only for an item-added result of the
            // cached item while waiting. Every item-added result clears the flag, so only the
            // first one after the quick buy can trigger the resend.
            if (this.IsWaitingGiftBuy && msg.itemInfo.itemModelId == this.cacheItemId)
            {
                MoudlePlay.GiftLogic.ReqGiveGift(this.cacheRoleId, this.cacheRoleName, this.cacheItemId, this.cacheItemNum, this.cacheMessage);
            }

            this.IsWaitingGiftBuy = false;
        }

        private void HandleSGiveAsPresentResultMsg(message.SGiveAsPresentResultMsg1596 msg)
        {
            // On success the first member with the receiver's ID gets the new glamour and favor,
            // and the update event fires even when no member matched; failed results change
            // nothing.
            if (msg.result)
            {
                for (int i = 0; i < this.Members.Count; i++)
                {
                    if (this.Members[i].RoleId == msg.receiverId)
                    {
                        this.Members[i].Glamour = msg.glamour;
                        this.Members[i].Favor = msg.firendFavor;
                        break;
                    }
                }
                if (OnUpdateGlamourOrFriendly != null)
                {
                    OnUpdateGlamourOrFriendly();
                }
            }
        }

        public void ShowEmptyNotice()
        {
            // Confirming the ask box opens the pay function with a one-element parameter array.
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161588,
                delegate()
                {
                    MoudlePlay.OpenFunction(E_UIForType.UI_Pay, new int[] { 3 });
                },
                CTools.GetTextByStrID(90161582));
        }

        /// <summary>
        /// Sorts by ascending weight, then by ascending GiftId as a tie-break. For example, weights
        /// 5 and 2 put the weight-2 item first, and two items of weight 3 with gift IDs 10 and 4
        /// put ID 4 first.
        /// </summary>
        private int ShopItemSort(GiftSendItemInfo x, GiftSendItemInfo y)
        {
            if (x.Weight > y.Weight)
                return 1;
            else if (y.Weight > x.Weight)
                return -1;
            else if (x.GiftId < y.GiftId)
                return -1;
            else if (y.GiftId < x.GiftId)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Sorts by descending favor; equal favors compare as 0, and List.Sort is not stable, so
        /// their relative order can change.
        /// </summary>
        public int FavorSort(GiftSendMember a, GiftSendMember b)
        {
            if (a.Favor > b.Favor)
                return -1;
            else if (a.Favor < b.Favor)
                return 1;
            return 0;
        }
    }

    /// <summary>
    /// Snapshot of a friend entry used as a gift recipient; favor and glamour are later overwritten
    /// by gift results.
    /// </summary>
    public class GiftSendMember
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public int RoleLevel { get; set; }
        public int PeakLevel { get; set; }
        public int CareerId { get; set; }
        public int RoleSex { get; set; }
        public bool IsOnLine { get; set; }
        public int Favor { get; set; }
        public int Glamour { get; set; }
        public int VipLv { get; set; }

        public GiftSendMember(FriendData friendData)
        {
            this.RoleId = friendData.roleId;
            this.RoleName = friendData.name;
            this.RoleLevel = friendData.level;
            this.PeakLevel = friendData.peaklevel;
            this.CareerId = friendData.career;
            this.RoleSex = friendData.sex;
            // Only an isOnline value of exactly 1 counts as online.
            this.IsOnLine = (friendData.isOnline == 1) ? true : false;
            this.Favor = friendData.favor;
            this.Glamour = friendData.glamour;
            this.VipLv = friendData.viplevel;
        }
    }

    /// <summary>
    /// Gift shown in a page; templates are looked up lazily and cached once found.
    /// </summary>
    public class GiftSendItemInfo
    {
        public int ShopId { get; set; }
        public int ItemId { get; set; }
        public int Price { get; set; }
        public int GiftId { get; set; }
        public int Weight { get; set; }

        private ItemBaseData itemTemplate;
        public ItemBaseData ItemTemplate
        {
            get
            {
                if (itemTemplate == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(this.ItemId, out itemTemplate);
                }

                return itemTemplate;
            }
        }

        private GiftData giftTemplate;
        public GiftData GiftTemplate
        {
            get
            {
                // Derived from the item template's gift_template when not already set; stays null
                // while the item ID is unknown.
                if (giftTemplate == null && ItemTemplate != null)
                {
                    giftTemplate = ItemTemplate.gift_template;
                }

                return giftTemplate;
            }
        }

        public GiftSendItemInfo()
        {
        }

        public GiftSendItemInfo(ShopItemData data)
        {
            this.ItemId = data.itemId;
            this.ShopId = data.dataId;
            this.Price = data.discountValue;
            // Weight stays 0 when the item has no gift template, which ShopItemSort places before
            // any positive weight.
            if (GiftTemplate != null)
            {
                Weight = GiftTemplate.weight;
            }
            else
            {
                BLog.E(this, "Error! 物品没有对应的礼物！Itemid = " + ItemId);
            }
        }

        public GiftSendItemInfo(GiftData giftData)
        {
            // Setting the field directly makes GiftTemplate return this gift without an item
            // lookup; ShopId and Price stay 0 on this path.
            this.giftTemplate = giftData;
            this.ItemId = this.giftTemplate.item_id;
            if (GiftTemplate != null)
            {
                Weight = GiftTemplate.weight;
            }
        }
    }
}
