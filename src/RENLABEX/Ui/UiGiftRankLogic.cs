/*
 * Three pieces for gift display: a pop-up gift-rank window, a PlayerObtainGiftInfo record built
 * from a server present record, and a detail window that fetches one role's gift history. The
 * detail window works as a request/response pair: Open(roleId, name) stores the role, and Open
 * queues four prefabs and registers the 1594 response handler. DesignerLoadFinish then sends the
 * 1593 request, and the handler rebuilds three lists and raises EventRefreshUi. Close clears the
 * lists, unregisters the handler and resets the role ID to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Pop-up window that only loads its window and item-model prefabs; InitLogic and AnalyseParas
    /// just defer to the base class.
    /// </summary>
    public class UiGiftRankLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 收到礼物玩家列表
        /// </summary>
        private const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/ui_Recharge_GiftWindow.prefab";

        public const string strUiItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/RechargeGiftWindow_Model.prefab";

        #region 成员
        /// <summary>
        /// 游戏上下文
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        #endregion

        #region 内部函数

        //! 设置模型数据
        public UiGiftRankLogic(CMoudlePlay aCMoudlePlay)
        {
            this.m_aMoudlePlay = aCMoudlePlay;
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Open()
        {
            AddNeedResources(UiGiftRankLogic.strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(UiGiftRankLogic.strUiItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        //! 关闭
        public override void Close()
        {
            // When the module or its TeamLogic is null, Close returns without calling the base
            // close, so the window is left open.
            if (this.MoudlePlay == null || this.MoudlePlay.TeamLogic == null)
                return;
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion
    }

    /// <summary>
    /// Built from message.PresentRecord: the player name and all Role fields come from the sender
    /// fields, so they describe who sent the gift.
    /// </summary>
    public class PlayerObtainGiftInfo
    {
        /// <summary>
        /// 获取礼物的玩家
        /// </summary>
        public string strObtainPlayerName;
        /// <summary>
        /// 礼物Item的ID
        /// </summary>
        public int nGiftItemId;
        /// <summary>
        /// 礼物数量
        /// </summary>
        public int nGiftCount;
        /// <summary>
        /// 获取的时间
        /// </summary>
        public int nTime;

        public int RoleId;
        public int RoleSex;
        public int RoleCareer;
        public int RoleLevel;
        public int RolePeakLevel;
        public int RoleTitle;
        public bool IsOnline;
        public int Power;
        public string UnionName;

        /// <summary>
        /// Cached item template; a missing ID leaves it null, so the table lookup repeats on every
        /// read.
        /// </summary>
        private ItemBaseData aData;
        /// <summary>
        /// 获得礼物数据信息
        /// </summary>
        public ItemBaseData aGiftItemData
        {
            get
            {
                if (aData == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(nGiftItemId, out aData);
                }
                return aData;
            }
        }

        public PlayerObtainGiftInfo(message.PresentRecord info)
        {
            this.strObtainPlayerName = info.senderName;
            this.nGiftItemId = info.giftId;
            this.nGiftCount = info.num;
            this.nTime = info.time;
            this.RoleId = info.senderId;
            this.RoleSex = info.senderSex;
            this.RoleCareer = info.senderCarrer;
            this.RoleLevel = info.senderLevel;
            this.RolePeakLevel = info.senderPeakLevel;
            this.RoleTitle = info.titleRank;
            this.IsOnline = info.onLine;
            this.Power = info.battlePower;
            this.UnionName = info.unionName;
        }

        public string GetTime()
        {
            // Both times go through the same integer-to-DateTime conversion, and the difference's
            // Days counts whole elapsed days only.
            DateTime curservertime = CTools.ConvertIntDateTime((int)CGameMaster.Instance.CurServerTime);
            DateTime curobtaintime = CTools.ConvertIntDateTime(this.nTime);

            TimeSpan d = curservertime - curobtaintime;

            // Under one full day the receive time's hour and minute are shown, otherwise the day
            // count. For example, 23 hours ago gives the clock time even across midnight, while 30
            // hours ago gives Days = 1.
            if (d.Days == 0)
            {
                return CTools.GetTextByStrID(90161191, curobtaintime.Hour, curobtaintime.Minute);
            }
            else
            {
                return CTools.GetTextByStrID(90161192, d.Days);
            }
        }
    }

    /// <summary>
    /// Gift detail window for one role; nRoleID and strRoleName must be set through Open(int,
    /// string) for a request to be sent.
    /// </summary>
    public class UiPlayerObtainGiftDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 查看获得礼物详情UI的资源路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_PlayerInfo_GiftDetailWindow.prefab";

        /// <summary>
        ///  历史记录UI预设件的路径
        /// </summary>
        public const string const_StrObtainGiftHistoryPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_GiftDetailModel.prefab";

        /// <summary>
        ///  获得的單個礼物UI预设件的路径
        /// </summary>
        public const string const_StrObtainGiftModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// 最近收到高价值礼物UI预设件的路径
        /// </summary>
        public const string const_StrObtainGiftRecentlyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_GiftDetailPlayerModel.prefab";

        #region 成员变量

        /// <summary>
        /// 游戏上下文
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// 收到过的所有物品
        /// </summary>
        public List<ItemNeed> ltObtainAllGift;

        /// <summary>
        /// 最近收到高价值礼物的玩家信息
        /// </summary>
        public List<PlayerObtainGiftInfo> ltObtainGiftRecently;

        /// <summary>
        /// 获取礼物历史记录的玩家信息
        /// </summary>
        public List<PlayerObtainGiftInfo> ltObtainGiftHistory;

        /// <summary>
        /// 给玩家发送的RoleID
        /// </summary>
        public int nRoleID { get; private set; }

        /// <summary>
        /// 查看的玩家ID
        /// </summary>
        public string strRoleName { get; private set; }

        public delegate void DelegateRefreshUi();

        /// <summary>
        /// 刷新界面的委托
        /// </summary>
        public DelegateRefreshUi EventRefreshUi;

        #endregion

        /// <summary>
        /// Item IDs that always head ltObtainAllGift in this order, each with count 0 unless the
        /// response gives one.
        /// </summary>
        private static int[] STATIC_ORDER_ITEMS = { 50000967, 50000968, 50000969, 50000970 };

        /// <summary>
        /// 设置模型数据
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiPlayerObtainGiftDetailsLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(UiPlayerObtainGiftDetailsLogic.const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(UiPlayerObtainGiftDetailsLogic.const_StrObtainGiftHistoryPath, TUiResourceType.EPanel, false);
            AddNeedResources(UiPlayerObtainGiftDetailsLogic.const_StrObtainGiftModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(UiPlayerObtainGiftDetailsLogic.const_StrObtainGiftRecentlyPath, TUiResourceType.EPanel, false);

            // Registered here and removed in Close; the request that triggers this response is
            // sent only after the designer finishes loading.
            ATPackage.Instance.RegistResponseCallback<message.SResGiftDetailMsg1594>(1594, HanldResGiftDetail);

            // Opening the window clears the pending new-gift notice on the main UI.
            MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.NewGift);

            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // The request goes out only once the designer has loaded, after the handler was
            // registered in Open.
            SendPlayerObtainGiftInfo();

        }

        #region 网络数据

        /// <summary>
        /// 获得玩家的礼物接收信息
        /// </summary>
        /// <param name="info"></param>
        private void HanldResGiftDetail(message.SResGiftDetailMsg1594 info)
        {
            // Responses for any role other than the one being viewed are logged and leave the
            // lists untouched.
            if (info.roleId == nRoleID)
            {
                // Each matching response replaces all three lists with fresh ones rather than
                // merging.
                ltObtainAllGift = new List<ItemNeed>();
                ltObtainGiftRecently = new List<PlayerObtainGiftInfo>();
                ltObtainGiftHistory = new List<PlayerObtainGiftInfo>();

                List<ItemNeed> ltSpecial = new List<ItemNeed>();
                List<ItemNeed> ltItemNeeds = new List<ItemNeed>();

                for (int i = 0; i < STATIC_ORDER_ITEMS.Length; i++)
                {
                    ltItemNeeds.Add(new ItemNeed(STATIC_ORDER_ITEMS[i], 0));
                }

                // Splits the server counts: IDs in the fixed set overwrite the seeded count, and
                // all others are appended in server order. Null entries are skipped; a repeated ID
                // in the fixed set keeps its last value, but a repeated ID outside it appears
                // twice. For example, counts {50000969: 3, 7: 2} give 50000967:0, 50000968:0,
                // 50000969:3, 50000970:0, 7:2.
                for (int i = 0; i < info.giftNums.Count; i++)
                {
                    if (info.giftNums[i] != null)
                    {
                        int nItemId = info.giftNums[i].key;
                        bool isExist = false;
                        for (int j = 0; j < STATIC_ORDER_ITEMS.Length; j++)
                        {
                            if (STATIC_ORDER_ITEMS[j] == nItemId)
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (isExist == false)
                        {
                            ltSpecial.Add(new ItemNeed(nItemId, info.giftNums[i].value));
                        }
                        else
                        {
                            for (int j = 0; j < ltItemNeeds.Count; j++)
                            {
                                if (ltItemNeeds[j].nItemDataID == nItemId)
                                {
                                    ltItemNeeds[j].nNumber = info.giftNums[i].value;
                                }
                            }
                        }
                    }
                }

                ltObtainAllGift.AddRange(ltItemNeeds);
                ltObtainAllGift.AddRange(ltSpecial);

                // Big records feed the recent list and ordinary records feed the history list,
                // both in server order with null entries dropped.
                for (int i = 0; i < info.bigRecords.Count; i++)
                {
                    if (info.bigRecords[i] != null)
                    {
                        PlayerObtainGiftInfo aObtain = new PlayerObtainGiftInfo(info.bigRecords[i]);
                        this.ltObtainGiftRecently.Add(aObtain);
                    }
                }
                for (int i = 0; i < info.records.Count; i++)
                {
                    if (info.records[i] != null)
                    {
                        PlayerObtainGiftInfo aObtain = new PlayerObtainGiftInfo(info.records[i]);
                        this.ltObtainGiftHistory.Add(aObtain);
                    }
                }

                // Raised only after all three lists are complete, so subscribers can read them
                // directly.
                if (EventRefreshUi != null)
                    EventRefreshUi();
            }
            else
            {
                BLog.E(this, "SResGiftDetailMsg1594 RoleID is Not");
            }
        }


        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="nRoleId"></param>
        public void Open(int nRoleId, string strRoleName)
        {
            // The role is stored before Open so the later load callback requests data for this
            // role.
            nRoleID = nRoleId;
            this.strRoleName = strRoleName;
            Open();
        }

        /// <summary>
        /// 请求获取信息
        /// </summary>
        private void SendPlayerObtainGiftInfo()
        {
            // Role 0 means no target; since Close resets the ID to 0, a parameterless Open after a
            // close sends no request.
            if (nRoleID == 0)
                return;

            message.CReqGiftDetailMsg1593 packMsg = new message.CReqGiftDetailMsg1593();
            packMsg.roleId = nRoleID;

            // Sent on the module master's NetGame connection; the answer comes back through the
            // 1594 handler.
            ATPackage.Instance.SendToServer(packMsg, MoudlePlay.Master.NetGame, null);
        }
        #endregion

        public override void Close()
        {
            // After Close the lists are null, so view code must not read them until a new response
            // arrives.
            if (ltObtainAllGift != null)
            {
                ltObtainAllGift.Clear();
                ltObtainAllGift = null;
            }
            if (ltObtainGiftRecently != null)
            {
                ltObtainGiftRecently.Clear();
                ltObtainGiftRecently = null;
            }
            if (ltObtainGiftHistory != null)
            {
                ltObtainGiftHistory.Clear();
                ltObtainGiftHistory = null;
            }

            ATPackage.Instance.UnregistResponseCallBack<message.SResGiftDetailMsg1594>(1594, HanldResGiftDetail);
            nRoleID = 0;
            base.Close();
        }
    }
}
