/*
 * Keeps the client-side state of the offline hang-up feature, and of a parkour run, in step with
 * server messages. CLogicOffLineGame registers response handlers in Create and removes them in
 * Release. Each handler copies its message into COffLineGameInfo, COffLineRewardInfo or the full
 * record list, then raises a matching System.Action so listening screens can redraw. The Send
 * methods build and send requests, and the bless flow first checks a confirm-dialog flag and the
 * configured price. COffLineFriendInfo and COffLineRecordInfo are flat copies of message entries,
 * and CParkourInfo derives elapsed time from a tick stamp taken when its progress message is
 * applied.
 */
using UnityEngine;
using System.Collections.Generic;
using message;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteCommon;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// 离线挂机系统
    /// </summary>
    public class CLogicOffLineGame : CLogicBase
    {
        /// <summary>
        /// Backing field for the lazily built main screen logic; Release clears it only while that
        /// screen is showing.
        /// </summary>
        UiOffLineGameMainLogic m_uiOffLineGameMainLogic;
        /// <summary>
        /// Built on first read with the current MoudlePlay, which the constructor has already set;
        /// every later read returns the same instance.
        /// </summary>
        public UiOffLineGameMainLogic OffLineGameMainLogic
        {
            get
            {
                if (m_uiOffLineGameMainLogic == null)
                {
                    m_uiOffLineGameMainLogic = new UiOffLineGameMainLogic(MoudlePlay);
                }
                return m_uiOffLineGameMainLogic;
            }
        }

        UiOffLineGameRewardLogic m_uiOffLineGameRewardLogic;
        /// <summary>
        /// Same lazy pattern as OffLineGameMainLogic: one shared instance per CLogicOffLineGame,
        /// built on first access.
        /// </summary>
        public UiOffLineGameRewardLogic OffLineGameRewardLogic
        {
            get
            {
                if (m_uiOffLineGameRewardLogic == null)
                {
                    m_uiOffLineGameRewardLogic = new UiOffLineGameRewardLogic(MoudlePlay);
                }
                return m_uiOffLineGameRewardLogic;
            }
        }

        UiOffLineGameRecordLogic m_uiOffLineGameRecordLogic;
        public UiOffLineGameRecordLogic OffLineGameRecordLogic
        {
            get
            {
                if (m_uiOffLineGameRecordLogic == null)
                {
                    m_uiOffLineGameRecordLogic = new UiOffLineGameRecordLogic(MoudlePlay);
                }
                return m_uiOffLineGameRecordLogic;
            }
        }

        UiOffLineCommonConfirmLogic m_uiOffLineCommonConfirmLogic;
        /// <summary>
        /// Confirm dialog used by SendBlessMsgCheckOpenConfirmWnd; built on first access like the
        /// other screen logics.
        /// </summary>
        public UiOffLineCommonConfirmLogic OffLineCommonConfirmLogic
        {
            get
            {
                if (m_uiOffLineCommonConfirmLogic == null)
                {
                    m_uiOffLineCommonConfirmLogic = new UiOffLineCommonConfirmLogic(MoudlePlay);
                }
                return m_uiOffLineCommonConfirmLogic;
            }
        }

        UiOffLineGameUseItemListLogic m_uiOffLineGameUseItemListLogic;
        public UiOffLineGameUseItemListLogic OffLineGameUseItemListLogic
        {
            get
            {
                if (m_uiOffLineGameUseItemListLogic == null)
                {
                    m_uiOffLineGameUseItemListLogic = new UiOffLineGameUseItemListLogic(MoudlePlay);
                }
                return m_uiOffLineGameUseItemListLogic;
            }
        }

        /// <summary>
        /// Module handle given at construction; every screen logic, the item check and every Send
        /// method reach the game through it.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public CLogicOffLineGame(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Main hang-up state; null until a 1951 or 1960 reply is handled, and reset to null in
        /// Release.
        /// </summary>
        public COffLineGameInfo aOffLineGameInfo;
        /// <summary>
        /// Full bless record list; stays null until the first 1956 reply, and 1954 replies only
        /// append to it after that.
        /// </summary>
        List<COffLineRecordInfo> m_ltAllRecord;
        public List<COffLineRecordInfo> LtAllRecord
        {
            get
            {
                return m_ltAllRecord;
            }
        }
        /// <summary>
        /// Reward state from the latest 1952 reply; null before the first one and after Release.
        /// </summary>
        public COffLineRewardInfo aOffLineRewardInfo;
        /// <summary>
        /// When true the bless confirm dialog is skipped; set from the dialog callback's argument
        /// and reset to false in Release.
        /// </summary>
        bool bIsNoPop;//是否屏蔽确认弹框
        /// <summary>
        /// Each handler checks its event for null before invoking, so an event with no subscriber
        /// is simply skipped.
        /// </summary>
        public System.Action EventOffLineMainInfoRefresh;
        public System.Action EventOffLineRewardInfoRefresh;
        /// <summary>
        /// Receives the role id carried by the bless reply, on both success and failure.
        /// </summary>
        public System.Action<int> EventOffLineBlessRefresh;
        public System.Action<bool> EventOffLineAutoBuyRefresh;
        /// <summary>
        /// Receives the new left seconds after a successful hang-up card use.
        /// </summary>
        public System.Action<int> EventOffLineLeftTimeRefresh;
        public System.Action EventOffLineRecordRefresh;
        /// <summary>
        /// Registers each handler under the number that matches its message type suffix; Release
        /// must unregister the same pairs with the same method groups, or a handler would keep
        /// running after teardown.
        /// </summary>
        public override void Create()
        {
            base.Create(); 
            ATPackage.Instance.RegistResponseCallback<SOutlineOnHookResult1951>(1951, HandleSOutlineOnHookResult1951);
            ATPackage.Instance.RegistResponseCallback<SOutlineOnHookRewards1952>(1952, HandleSOutlineOnHookRewards1952);
            ATPackage.Instance.RegistResponseCallback<SBlessingResult1954>(1954, HandleSBlessingResult1954);
            ATPackage.Instance.RegistResponseCallback<SGetBlessingResult1956>(1956, HandleSGetBlessingResult1956);
            ATPackage.Instance.RegistResponseCallback<SOutlineHookRedPoint1957>(1957, HandleSOutlineHookRedPoint1957);
            ATPackage.Instance.RegistResponseCallback<SUseOutLineHookCardResultMsg1958>(1958, HandleSUseOutLineHookCardResultMsg1958);
            ATPackage.Instance.RegistResponseCallback<SAutoBuyHookCardResult1960>(1960, HandleSAutoBuyHookCardResult1960);
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SOutlineOnHookResult1951>(1951, HandleSOutlineOnHookResult1951);
            ATPackage.Instance.UnregistResponseCallBack<SOutlineOnHookRewards1952>(1952, HandleSOutlineOnHookRewards1952);
            ATPackage.Instance.UnregistResponseCallBack<SBlessingResult1954>(1954, HandleSBlessingResult1954);
            ATPackage.Instance.UnregistResponseCallBack<SGetBlessingResult1956>(1956, HandleSGetBlessingResult1956);
            ATPackage.Instance.UnregistResponseCallBack<SOutlineHookRedPoint1957>(1957, HandleSOutlineHookRedPoint1957);
            ATPackage.Instance.UnregistResponseCallBack<SUseOutLineHookCardResultMsg1958>(1958, HandleSUseOutLineHookCardResultMsg1958);
            ATPackage.Instance.UnregistResponseCallBack<SAutoBuyHookCardResult1960>(1960, HandleSAutoBuyHookCardResult1960);

            // A screen is closed and its field dropped only while IsShowing; an instance that
            // exists but is not showing stays cached and is returned again by the lazy property.
            if (m_uiOffLineGameMainLogic != null && m_uiOffLineGameMainLogic.IsShowing)
            {
                m_uiOffLineGameMainLogic.Close();
                m_uiOffLineGameMainLogic = null;
            }
            if (m_uiOffLineGameRewardLogic != null && m_uiOffLineGameRewardLogic.IsShowing)
            {
                m_uiOffLineGameRewardLogic.Close();
                m_uiOffLineGameRewardLogic = null;
            }
            if (m_uiOffLineGameRecordLogic != null && m_uiOffLineGameRecordLogic.IsShowing)
            {
                m_uiOffLineGameRecordLogic.Close();
                m_uiOffLineGameRecordLogic = null;
            }
            if (m_uiOffLineCommonConfirmLogic != null && m_uiOffLineCommonConfirmLogic.IsShowing)
            {
                m_uiOffLineCommonConfirmLogic.Close();
                m_uiOffLineCommonConfirmLogic = null;
            }
            if (m_uiOffLineGameUseItemListLogic != null && m_uiOffLineGameUseItemListLogic.IsShowing)
            {
                m_uiOffLineGameUseItemListLogic.Close();
                m_uiOffLineGameUseItemListLogic = null;
            }
            // Data is cleared after the handlers are unregistered, so no reply handled here can
            // refill it afterwards; the next session starts with null state and the confirm dialog
            // enabled again.
            m_ltAllRecord = null;
            aOffLineGameInfo = null;
            aOffLineRewardInfo = null;
            bIsNoPop = false;
            base.Release();
        }
        #region 业务接口调用
        /// <summary>
        /// 检查是否打开确定弹框，否则检查金钱是否足够
        /// </summary>
        public void SendBlessMsgCheckOpenConfirmWnd(int nRoleId)
        {
            // Until bIsNoPop is true every bless goes through the confirm dialog; its callback
            // stores the returned flag before running the money check, so a true value skips the
            // dialog on every later bless until Release.
            if (!bIsNoPop)
            {
                string szInfo = "";
                ItemNeed aPriceItemNeed = null;
                // The price is the first PriceItemNeed entry; with no config or an empty array
                // szInfo stays empty and the dialog opens with that empty text.
                if (OffLineGameConfigData.Get() != null)
                {
                    var aPriceItemNeeds = OffLineGameConfigData.Get().PriceItemNeed;
                    if (aPriceItemNeeds != null 
                        && aPriceItemNeeds.Length > 0)
                    {
                        aPriceItemNeed = aPriceItemNeeds[0];
                        // The inserted argument is the amount followed directly by the item name,
                        // e.g. nNumber 10 and a name "Coin" give "10Coin".
                        szInfo = CTools.GetTextByStrID(90171357, new object[] { aPriceItemNeed.nNumber + aPriceItemNeed.aItemData.name });
                    }
                }
                OffLineCommonConfirmLogic.OpenWithClickCallback(szInfo, (p) =>
                    {
                        this.bIsNoPop = p;
                        SendBlessMsgCheckMoney(nRoleId);
                    }, true);
            }
            else
            {
                SendBlessMsgCheckMoney(nRoleId);
            }
        }

        /// <summary>
        /// 检查是否足够付款
        /// </summary>
        public void SendBlessMsgCheckMoney(int nRoleId)
        {
            // Reads the same first price entry as the confirm step; if none is configured the
            // bless request is sent with no cost check at all.
            ItemNeed aPriceItemNeed = null;
            if (OffLineGameConfigData.Get() != null)
            {
                var aPriceItemNeeds = OffLineGameConfigData.Get().PriceItemNeed;
                if (aPriceItemNeeds != null
                    && aPriceItemNeeds.Length > 0)
                {
                    aPriceItemNeed = aPriceItemNeeds[0];
                }
            }
            if (aPriceItemNeed != null 
                && !(MoudlePlay.ItemLogic.IsConsumeItemEnough(aPriceItemNeed.nItemDataID, aPriceItemNeed.nNumber)))
            {
                // The notice depends on the currency type of the price item; for any type other
                // than Silver or Gold nothing is shown and no request is sent.
                E_CoinType aCoinType = CTools.GetCurrencyType(aPriceItemNeed.nItemDataID);
                if(aCoinType == E_CoinType.Silver){
                    MoudlePlay.ShowNotice(90090215);
                }
                else if(aCoinType == E_CoinType.Gold){
                    MoudlePlay.ShowNotice(90090214);
                }
            }
            else
            {
                // Reached when no price entry exists or the item logic reports enough of the price
                // item.
                SendCGiveBlessing1953(nRoleId);
            }
        }
        #endregion
        #region 业务接口回调、通知刷新

        void HandleSOutlineOnHookResult1951(SOutlineOnHookResult1951 msg)
        {
            // The main info is created on the first reply and refilled in place afterwards, so
            // references held by listeners stay valid.
            if (aOffLineGameInfo == null)
            {
                aOffLineGameInfo = new COffLineGameInfo();
            }
            aOffLineGameInfo.SetUp(msg);
            if (EventOffLineMainInfoRefresh != null)
            {
                EventOffLineMainInfoRefresh();
            }
        }

        void HandleSOutlineOnHookRewards1952(SOutlineOnHookRewards1952 msg)
        {
            // Same create-or-refill pattern for the reward state, followed by the reward refresh
            // event.
            if (aOffLineRewardInfo == null)
            {
                aOffLineRewardInfo = new COffLineRewardInfo();
            }
            aOffLineRewardInfo.SetUp(msg);
            if (EventOffLineRewardInfoRefresh != null)
            {
                EventOffLineRewardInfoRefresh();
            }
        }

        void HandleSBlessingResult1954(SBlessingResult1954 msg)
        {
            // On success a notice is shown only when the record's type is 1, formatted with the
            // blesser's name and get_hangup_time from the config.
            if (msg.result)
            {
                if (msg.blessInfo != null && msg.blessInfo.type == 1)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171392,
                        new object[] { msg.blessInfo.name, OffLineGameConfigData.Get().get_hangup_time }));
                }
                // Both branches update the main info and raise EventOffLineBlessRefresh with the
                // role id; only the success branch shows a notice and extends the full record
                // list, and UpdateRoleBlessInfo itself changes the left time only on success.
                if (aOffLineGameInfo != null)
                {
                    aOffLineGameInfo.UpdateRoleBlessInfo(msg);
                    if (EventOffLineBlessRefresh != null)
                    {
                        EventOffLineBlessRefresh(msg.roleId);
                    }
                }
                // The record is appended at the end, and only when the full list was already
                // loaded by a 1956 reply; before that no full list exists to extend.
                if (m_ltAllRecord != null && msg.blessInfo != null)
                {
                    COffLineRecordInfo aRecordInfo = new COffLineRecordInfo();
                    aRecordInfo.SetUp(msg.blessInfo);
                    m_ltAllRecord.Add(aRecordInfo);
                    if (EventOffLineRecordRefresh != null)
                    {
                        EventOffLineRecordRefresh();
                    }
                }
            }
            else
            {
                if (aOffLineGameInfo != null)
                {
                    aOffLineGameInfo.UpdateRoleBlessInfo(msg);
                    if (EventOffLineBlessRefresh != null)
                    {
                        EventOffLineBlessRefresh(msg.roleId);
                    }
                }

            }
        }

        void HandleSGetBlessingResult1956(SGetBlessingResult1956 msg)
        {
            // The list object is reused and emptied rather than replaced, so code holding
            // LtAllRecord sees the new contents.
            if (m_ltAllRecord == null)
            {
                m_ltAllRecord = new List<COffLineRecordInfo>();
            }
            else if (m_ltAllRecord.Count > 0)
            {
                m_ltAllRecord.Clear();
            }
            if (msg.blessinfo != null)
            {
                // Entries are copied in reverse of message order: a server list [A, B, C] becomes
                // [C, B, A].
                for (int i = msg.blessinfo.Count - 1; i >= 0; i--)
                {
                    COffLineRecordInfo aRecordInfo = new COffLineRecordInfo();
                    aRecordInfo.SetUp(msg.blessinfo[i]);
                    m_ltAllRecord.Add(aRecordInfo);
                }
            }
            // Raised even when the message has no entries, in which case the list is left empty.
            if (EventOffLineRecordRefresh != null)
            {
                EventOffLineRecordRefresh();
            }
        }

        void HandleSOutlineHookRedPoint1957(SOutlineHookRedPoint1957 msg)
        {

        }

        void HandleSUseOutLineHookCardResultMsg1958(SUseOutLineHookCardResultMsg1958 msg)
        {
            // A card-use reply that arrives before any main info exists is ignored, and a failed
            // result changes nothing and raises no event.
            if (aOffLineGameInfo == null)
            {
                return;
            }
            if (msg.result)
            {
                aOffLineGameInfo.UpdateLeftTime(msg);
                if (EventOffLineLeftTimeRefresh != null)
                {
                    EventOffLineLeftTimeRefresh(aOffLineGameInfo.nLeftTime);
                }
            }
        }

        void HandleSAutoBuyHookCardResult1960(SAutoBuyHookCardResult1960 msg)
        {
            // Unlike the card reply, an auto-buy reply creates the main info when needed, so the
            // flag is stored even before a 1951 reply; the event receives the stored flag, which
            // equals msg.result.
            if (aOffLineGameInfo == null)
            {
                aOffLineGameInfo = new COffLineGameInfo();
            }
            aOffLineGameInfo.UpdateAutoBuy(msg);
            if (EventOffLineAutoBuyRefresh != null)
            {
                EventOffLineAutoBuyRefresh(aOffLineGameInfo.bIsAutoBuy);
            }
        }
        #endregion
        #region 发送业务
        /// <summary>
        /// 发送打开离线挂机界面请求
        /// </summary>
        public void SendCOpenOutlineOnHook1950()
        {
            // Each Send method builds a fresh message and sends it over MoudlePlay.Master.NetGame;
            // replies are seen only through the handlers registered in Create.
            COpenOutlineOnHook1950 msg = new COpenOutlineOnHook1950();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送祝福好友
        /// </summary>
        public void SendCGiveBlessing1953(int nRoleId)
        {
            // Sends with no cost or confirm check; the checked path goes through
            // SendBlessMsgCheckOpenConfirmWnd or SendBlessMsgCheckMoney.
            CGiveBlessing1953 msg = new CGiveBlessing1953();
            msg.roleId = nRoleId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送获取祝福记录请求
        /// </summary>
        public void SendCGetBlessing1955()
        {
            CGetBlessing1955 msg = new CGetBlessing1955();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送自动购买请求
        /// </summary>
        public void SendCAutoBuyHookCard1959(bool bIsAutoBuy)
        {
            CAutoBuyHookCard1959 msg = new CAutoBuyHookCard1959();
            msg.isauto = bIsAutoBuy;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送离线挂机奖励请求
        /// </summary>
        public void SendCOutlineOnHookRewardsMsg1963()
        {
            COutlineOnHookRewardsMsg1963 msg = new COutlineOnHookRewardsMsg1963();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        #endregion
    }
    #region 离线挂机信息
    /// <summary>
    /// Holds left seconds, the auto-buy flag, friends and union members with bless data, and recent
    /// records; SetUp fills it all from one message and the Update methods patch single parts.
    /// </summary>
    public class COffLineGameInfo
    {
        int m_nLeftTime = 0;
        /// <summary>
        /// 剩余时间秒数
        /// </summary>
        public int nLeftTime
        {
            get
            {
                return m_nLeftTime;
            }
        }
        bool m_bIsAutoBuy = false;
        /// <summary>
        /// 自动购买
        /// </summary>
        public bool bIsAutoBuy
        {
            get
            {
                return m_bIsAutoBuy;
            }
        }
        List<COffLineFriendInfo> m_ltFriends;
        /// <summary>
        /// 有奖励的朋友
        /// </summary>
        public List<COffLineFriendInfo> ltFriends
        {
            get
            {
                return m_ltFriends;
            }
        }
        List<COffLineFriendInfo> m_ltUnionMembers;
        /// <summary>
        /// 有奖励的公会成员
        /// </summary>
        public List<COffLineFriendInfo> ltUnionMembers
        {
            get
            {
                return m_ltUnionMembers;
            }
        }
        List<COffLineRecordInfo> m_ltRecentRecord;
        /// <summary>
        /// 最新几条的记录
        /// </summary>
        public List<COffLineRecordInfo> ltRecentRecord
        {
            get
            {
                return m_ltRecentRecord;
            }
        }


        /// <summary>
        /// Replaces every field from one 1951 message; a null message leaves the previous state
        /// untouched.
        /// </summary>
        public void SetUp(SOutlineOnHookResult1951 msg)
        {
            if (msg == null)
            {
                return;
            }
            // Only the value 1 turns auto-buy on; 0 or any other value turns it off.
            m_bIsAutoBuy = msg.autobuycard == 1;
            m_nLeftTime = msg.OutlineHookTime;

            // Each list is created once and cleared on later calls, so a list missing from the
            // message leaves it empty rather than keeping old entries.
            if (m_ltFriends == null)
            {
                m_ltFriends = new List<COffLineFriendInfo>();
            }
            else if (m_ltFriends.Count > 0)
            {
                m_ltFriends.Clear();
            }
            if (msg.outlineFriendData != null)
            {
                int nCount = msg.outlineFriendData.Count;

                for (int i = 0; i < nCount; i++)
                {
                    COffLineFriendInfo aFriendInfo = new COffLineFriendInfo();
                    aFriendInfo.SetUp(msg.outlineFriendData[i]);
                    m_ltFriends.Add(aFriendInfo);
                }
            }

            if (m_ltRecentRecord == null)
            {
                m_ltRecentRecord = new List<COffLineRecordInfo>();
            }
            else if (m_ltRecentRecord.Count > 0)
            {
                m_ltRecentRecord.Clear();
            }
            if (msg.blessInfo != null)
            {
                // Recent records keep message order here, while UpdateRoleBlessInfo later inserts
                // new ones at the front.
                int nCount = msg.blessInfo.Count;
                for (int i = 0; i < nCount; i++)
                {
                    COffLineRecordInfo aRecordInfo = new COffLineRecordInfo();
                    aRecordInfo.SetUp(msg.blessInfo[i]);
                    m_ltRecentRecord.Add(aRecordInfo);
                }
            }

            if (m_ltUnionMembers == null)
            {
                m_ltUnionMembers = new List<COffLineFriendInfo>();
            }
            else if (m_ltUnionMembers.Count > 0)
            {
                m_ltUnionMembers.Clear();
            }
            if (msg.outlineUnionData != null)
            {
                int nCount = msg.outlineUnionData.Count;

                for (int i = 0; i < nCount; i++)
                {
                    COffLineFriendInfo aFriendInfo = new COffLineFriendInfo();
                    aFriendInfo.SetUp(msg.outlineUnionData[i]);
                    m_ltUnionMembers.Add(aFriendInfo);
                }
            }
        }

        /// <summary>
        /// 更新祝福数据
        /// </summary>
        public void UpdateRoleBlessInfo(SBlessingResult1954 msg)
        {
            // The left time is taken from myLastTime only on success; counts and records below are
            // updated either way.
            if (msg.result)
            {
                m_nLeftTime = msg.myLastTime;
            }
            if (m_ltFriends != null)
            {
                // Find returns the first entry with the role id; a role listed both as friend and
                // as union member is updated in both lists.
                var aInfo = m_ltFriends.Find((p) =>
                {
                    return p.roleId == msg.roleId;
                });
                if (aInfo != null)
                {
                    aInfo.blessNum = msg.blessNum;
                    // isblessed follows beBlessNum, not blessNum: 0 gives false and 2 gives true.
                    aInfo.isblessed = msg.beBlessNum > 0;
                }
            }
            if (m_ltUnionMembers != null)
            {
                var aInfo = m_ltUnionMembers.Find((p) =>
                {
                    return p.roleId == msg.roleId;
                });
                if (aInfo != null)
                {
                    aInfo.blessNum = msg.blessNum;
                    aInfo.isblessed = msg.beBlessNum > 0;
                }
            }
            if (msg.blessInfo != null)
            {
                if (m_ltRecentRecord == null)
                {
                    m_ltRecentRecord = new List<COffLineRecordInfo>();
                }
                COffLineRecordInfo aRecordInfo = new COffLineRecordInfo();
                aRecordInfo.SetUp(msg.blessInfo);
                // Inserted at index 0, so the record from the latest bless reply comes first in
                // ltRecentRecord; the list is created here if SetUp never ran.
                m_ltRecentRecord.Insert(0, aRecordInfo);
            }
        }

        /// <summary>
        /// 更新离线挂机时间
        /// </summary>
        public void UpdateLeftTime(SUseOutLineHookCardResultMsg1958 msg)
        {
            // Overwrites the left seconds with the server's current value rather than adding to
            // it.
            m_nLeftTime = msg.currOutlineHookTime;
        }

        /// <summary>
        /// 更新自动购买标志
        /// </summary>
        public void UpdateAutoBuy(SAutoBuyHookCardResult1960 msg)
        {
            // The flag becomes the reply's result directly, true or false.
            m_bIsAutoBuy = msg.result;
        }
    }
    /// <summary>
    /// 朋友或者公会信息
    /// </summary>
    public class COffLineFriendInfo
    {
        public int roleId;
        public string name = "";
        public int sex;
        public int career;
        /// <summary>
        /// 祝福次数
        /// </summary>
        public int blessNum;
        public int powerRankLevel;
        public int level;
        public int peaklevel;
        /// <summary>
        /// 是否有祝福奖励
        /// </summary>
        public bool isblessed;
        public int weight;

        /// <summary>
        /// Copies every field from one OutlineFriendData entry; with a null entry the fields keep
        /// their defaults, such as an empty name and role id 0.
        /// </summary>
        public void SetUp(OutlineFriendData msg)
        {
            if (msg == null)
            {
                return;
            }
            this.roleId = msg.roleId;
            this.name = msg.name;
            this.sex = msg.sex;
            this.career = msg.career;
            this.blessNum = msg.blessNum;
            this.powerRankLevel = msg.powerRankLevel;
            this.level = msg.level;
            this.peaklevel = msg.peaklevel;
            this.isblessed = msg.isblessed;
            this.weight = msg.weight;
        }
    }
    /// <summary>
    /// 记录
    /// </summary>
    public class COffLineRecordInfo
    {
        public int roleId;
        public string name = "";
        public int blessTime;
        public int type;
        /// <summary>
        /// Same copy rule for one BlessInfo entry; type is the value HandleSBlessingResult1954
        /// compares with 1 to decide on a notice.
        /// </summary>
        public void SetUp(BlessInfo msg)
        {
            if (msg == null)
            {
                return;
            }
            this.roleId = msg.roleId;
            this.name = msg.name;
            this.blessTime = msg.blessTime;
            this.type = msg.type;
        }
    }
    /// <summary>
    /// 奖励信息
    /// </summary>
    public class COffLineRewardInfo
    {
        int m_nUseTime;
        /// <summary>
        /// 使用时间
        /// </summary>
        public int nUseTime
        {
            get
            {
                return m_nUseTime;
            }
        }

        int m_nLeftTime;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public int nLeftTime
        {
            get
            {
                return m_nLeftTime;
            }
        }

        /// <summary>
        /// Taken from outlineRedPoint in SetUp; the public setter lets other code change it between
        /// messages.
        /// </summary>
        bool m_bIsHaveBless = false;
        /// <summary>
        /// 是否有祝福
        /// </summary>
        public bool bIsHaveBless
        {
            get
            {
                return m_bIsHaveBless;
            }
            set
            {
                m_bIsHaveBless = value;
            }
        }

        List<ItemNeed> m_ltRewards;
        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<ItemNeed> ltRewards
        {
            get
            {
                return m_ltRewards;
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        public void SetUp(SOutlineOnHookRewards1952 msg)
        {
            // A null message leaves the previous values; otherwise use time, left time and the
            // bless flag are overwritten and the reward list is reused and refilled.
            if (msg == null)
            {
                return;
            }
            m_nUseTime = msg.outlineHookTime;
            m_nLeftTime = msg.outlineHookLastTime;
            m_bIsHaveBless = msg.outlineRedPoint;

            if (m_ltRewards == null)
            {
                m_ltRewards = new List<ItemNeed>();
            }
            else if (m_ltRewards.Count > 0)
            {
                m_ltRewards.Clear();
            }
            if (msg.outlineHookItem != null)
            {
                int nCount = msg.outlineHookItem.Count;
                for (int i = 0; i < nCount; i++)
                {
                    // Each reward becomes an ItemNeed of model id and count, kept in message
                    // order.
                    ItemNeed aItem = new ItemNeed(msg.outlineHookItem[i].itemModelId, msg.outlineHookItem[i].itemNum);
                    m_ltRewards.Add(aItem);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Holds parkour progress from the latest progress message; elapsed time is computed on each
    /// read from the tick stamp saved in SetUp.
    /// </summary>
    public class CParkourInfo
    {
        public ActivityRunData CurRunData;
        public int CurCircleNum { get; private set; }
        public int ConsumeTime { get; private set; }
        public int CountDownTime { get; private set; }
        public int CurTickCount { get; private set; }

        /// <summary>
        /// 已经持续的时间
        /// </summary>
        public int LastingTime
        {
            get
            {
                // The tick difference is treated as milliseconds and truncated to whole seconds
                // before adding ConsumeTime, e.g. ConsumeTime 30 and 5500 ticks elapsed give 5 +
                // 30 = 35.
                return (CTools.TickCount() - CurTickCount) / 1000 + ConsumeTime;
            }
        }

        /// <summary>
        /// 倒计时是否结束
        /// </summary>
        public bool BStartParkour
        {
            get
            {
                // CountDownTime is set only in SetUp and does not decrease by itself, so this
                // value changes only when a new message is applied.
                return CountDownTime <= 0;
            }
        }

        public void SetUp(SUpdateParkourInstanceProgressMsg20109 msg)
        {
            CurCircleNum = msg.curCircleNum;
            ConsumeTime = msg.consumeTime;
            // The stamp is taken when the message is applied, so LastingTime starts from the
            // server's consumeTime at that moment and grows from there.
            CurTickCount = CTools.TickCount();
            // Milliseconds become whole seconds minus one, e.g. 3000 gives 2 and 500 gives -1,
            // which already makes BStartParkour true.
            CountDownTime = msg.countDownTime / 1000 - 1;

            // For an unknown activity id an error is logged and CurRunData is left at the default
            // value TryGetValue assigns; the other fields are still set.
            if (!ActivityRunData.Dict.TryGetValue(msg.parkourActivityId, out CurRunData))
            {
                BLog.E("未找到当前跑酷数据");
            }
        }
    }
}
