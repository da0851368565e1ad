/*
 * Runs the gift feature: Create registers handlers for two server messages and Release removes
 * them, the open methods ask the server for send-panel data, and the panel-info handler fills and
 * opens the send panel when the reply arrives. Opening the panel takes two steps:
 * OpenGiftSendLogic or OpenGiftSendItemsLogic stores a preselected item or role in the cache
 * fields and sends a request, and HandleSGiveAsPresentPanelInfoMsg reads those cached values when
 * it builds the panel. ReqGiveGift shows a confirmation box whose confirm button calls SendGift,
 * and the box's extra text comes from GetGiftCharmValue, which scales a gift table row by the
 * count.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public class CLogicGift : CLogicBase
    {

        /// <summary>
        /// Owning module, passed to the constructor of every UI logic object this class creates.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 礼物赠送界面
        /// </summary>
        UiGiftSendItemsLogic _uiGiftSendItemsLogic;
        /// <summary>
        /// Stays null until OpenGiftSendLogic or the panel-info handler creates the panel logic.
        /// </summary>
        public UiGiftSendItemsLogic uiGiftSendItemsLogic
        {
            get { return _uiGiftSendItemsLogic; }
        }

        /// <summary>
        /// 收礼详情
        /// </summary>
        UiReceiveGiftDetailsLogic _uiReceiveGiftDetailsLogic;
        /// <summary>
        /// Created on first read and reused afterwards, so callers never get null here.
        /// </summary>
        public UiReceiveGiftDetailsLogic ReceiveGiftDetailsLogic
        {
            get
            {
                if (_uiReceiveGiftDetailsLogic == null)
                    _uiReceiveGiftDetailsLogic = new UiReceiveGiftDetailsLogic(MoudlePlay);
                return _uiReceiveGiftDetailsLogic;
            }
        }

        /// <summary>
        /// 礼物排行界面
        /// </summary>
        UiGiftRankLogic _uiGiftRankLogic;
        /// <summary>
        /// Stays null until OpenGiftRankLogic has run once.
        /// </summary>
        public UiGiftRankLogic uiGiftRankLogic
        {
            get { return _uiGiftRankLogic; }
        }

        public CLogicGift(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            // These two registrations must match the two removals in Release; a handler left
            // registered would keep receiving messages after release.
            ATPackage.Instance.RegistResponseCallback<message.SGainGiftMsg1629>((int)ProtocolId.Server.SGainGiftMsg1629, HandleSGainGiftMsg);
            ATPackage.Instance.RegistResponseCallback<message.SGiveAsPresentPanelInfoMsg1631>((int)ProtocolId.Server.SGiveAsPresentPanelInfoMsg1631, HandleSGiveAsPresentPanelInfoMsg);

            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SGainGiftMsg1629>((int)ProtocolId.Server.SGainGiftMsg1629, HandleSGainGiftMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SGiveAsPresentPanelInfoMsg1631>((int)ProtocolId.Server.SGiveAsPresentPanelInfoMsg1631, HandleSGiveAsPresentPanelInfoMsg);

            base.Release();
        }

        /// <summary>
        /// The cache fields carry the caller's preselection from the request to the server's reply;
        /// each opener sets one and zeroes the other, so a value from an earlier open never carries
        /// over.
        /// </summary>
        int cacheGiftOpenRoleId = 0;
        int cacheGiftOpenItemId = 0;
        public void OpenGiftSendLogic(int itemId)
        {
            if (_uiGiftSendItemsLogic == null)
                _uiGiftSendItemsLogic = new UiGiftSendItemsLogic(MoudlePlay);

            cacheGiftOpenItemId = itemId;
            cacheGiftOpenRoleId = 0;
            message.COpenGiveAsPresentPanelMsg1630 _tmpMsgToServer = new message.COpenGiveAsPresentPanelMsg1630();
            // The item-first path names no recipient, so takerId is 0.
            _tmpMsgToServer.takerId = 0;
            ATPackage.Instance.SendToServer(_tmpMsgToServer, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Unlike OpenGiftSendLogic this does not create the panel logic; the reply handler creates
        /// it if it is still null.
        /// </summary>
        public void OpenGiftSendItemsLogic(int roleId, string roleName)
        {
            cacheGiftOpenItemId = 0;
            cacheGiftOpenRoleId = roleId;
            message.COpenGiveAsPresentPanelMsg1630 _tmpMsgToServer = new message.COpenGiveAsPresentPanelMsg1630();
            _tmpMsgToServer.takerId = roleId;
            ATPackage.Instance.SendToServer(_tmpMsgToServer, CGameMaster.Instance.NetGame);


        }

        /// <summary>
        /// Creates the rank logic on the first call and reopens the same instance on later calls.
        /// </summary>
        public void OpenGiftRankLogic()
        {
            if (_uiGiftRankLogic == null)
                _uiGiftRankLogic = new UiGiftRankLogic(MoudlePlay);
            uiGiftRankLogic.Open();
        }

        /// <summary>
        /// 请求赠送礼物
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="roleName"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        public void ReqGiveGift(int roleId, string roleName, int itemId, int itemNum, string message)
        {

            // The confirm button's delegate captures roleId, itemId, itemNum and message, so the
            // values given to ReqGiveGift are the ones sent when the player confirms; it closes
            // the box only if the box is still showing.
            UiMessageBoxWithItemLogic.BtnDesc btn = new UiMessageBoxWithItemLogic.BtnDesc();
            btn.strBtnText = CTools.GetTextByStrID(90090046);

            UiMessageBoxWithItemLogic.DelegateBtnCallback evt = delegate()
            {
                SendGift(roleId, itemId, itemNum, message);
                if (MoudlePlay.MessageBoxWithItemLogic.IsShowing)
                    MoudlePlay.MessageBoxWithItemLogic.Close();
            };
            btn.EventCallback += evt;


            // A one-entry array so the box can show the gift item and its count.
            ItemNeed[] item = new ItemNeed[] { new ItemNeed(itemId, itemNum) };

            // Both strings stay empty when itemId has no item row, and creat also stays empty when
            // the row has no gift_template.
            string creat = "";
            string itemName = "";

            ItemBaseData itemData;
            if (ItemBaseData.Dict.TryGetValue(itemId, out itemData))
            {
                itemName = itemData.name;
                if (itemData.gift_template != null)
                {
                    creat = GetGiftCharmValue(itemData.gift_template, itemNum);
                }


            }
            // The second button has no callback of its own.
            UiMessageBoxWithItemLogic.BtnDesc btn2 = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90090047), null);

            MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(
                 CTools.GetTextByStrID(90161582),
                 CTools.GetTextByStrID(90161536, roleName),
                 itemName,
                 item,
                 btn2,
                 btn,
                 BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI,
                 -1,
                 true, creat);
        }

        /// <summary>
        /// Each field counts as set when it is nonzero, negatives included, and the seven
        /// combinations of set fields each pick their own text ID, with every set value multiplied
        /// by itemNum. Example: charm_receiver 5, charm_giver 0, add_value_friend 2 and itemNum 3
        /// reach the receiver-and-friend branch, formatted with 15 and 6.
        /// </summary>
        public string GetGiftCharmValue(GiftData giftData, int itemNum)
        {
            string text = "";
            bool friend = giftData.add_value_friend != 0;
            bool sendIsOk = giftData.charm_giver != 0;
            bool acceleIsOk = giftData.charm_receiver != 0;
            if (acceleIsOk && !sendIsOk && !friend)
            {
                text = CTools.GetTextByStrID(90161537, giftData.charm_receiver * itemNum);
            }
            else if (!acceleIsOk && sendIsOk && !friend)
            {
                text = CTools.GetTextByStrID(90161538, giftData.charm_giver * itemNum);
            }
            else if (!acceleIsOk && !sendIsOk && friend)
            {
                text = CTools.GetTextByStrID(90161539, giftData.add_value_friend * itemNum);
            }
            else if (acceleIsOk && sendIsOk && !friend)
            {
                text = CTools.GetTextByStrID(90161540, giftData.charm_receiver * itemNum, giftData.charm_giver * itemNum);
            }
            else if (acceleIsOk && !sendIsOk && friend)
            {
                text = CTools.GetTextByStrID(90161541, giftData.charm_receiver * itemNum, giftData.add_value_friend * itemNum);
            }
            else if (!acceleIsOk && sendIsOk && friend)
            {
                text = CTools.GetTextByStrID(90161542, giftData.charm_giver * itemNum, giftData.add_value_friend * itemNum);
            }
            else if (acceleIsOk && sendIsOk && friend)
            {
                text = CTools.GetTextByStrID(90161543, giftData.charm_receiver * itemNum, giftData.charm_giver * itemNum, giftData.add_value_friend * itemNum);
            }
            // Returns an empty string when all three fields are zero.
            return text;
        }

        public void SendGift(int roleId, int itemId, int itemNum, string message)
        {
            // global:: is needed because the parameter named message hides the message namespace
            // inside this method.
            global::message.CGiveAsPresentMsg1595 _tmpMsgToServer = new global::message.CGiveAsPresentMsg1595();
            _tmpMsgToServer.receiverId = roleId;
            _tmpMsgToServer.giftModelId = itemId;
            _tmpMsgToServer.num = itemNum;
            _tmpMsgToServer.context = message;

            // Sends right away with no local check of count or recipient.
            ATPackage.Instance.SendToServer(_tmpMsgToServer, CGameMaster.Instance.NetGame);

        }

        private void HandleSGainGiftMsg(message.SGainGiftMsg1629 msg)
        {
        }

        /// <summary>
        /// 接收打开礼物赠送界面消息
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSGiveAsPresentPanelInfoMsg(message.SGiveAsPresentPanelInfoMsg1631 msg)
        {
            // Needed when the request came from OpenGiftSendItemsLogic, which does not create the
            // panel logic.
            if (_uiGiftSendItemsLogic == null)
                _uiGiftSendItemsLogic = new UiGiftSendItemsLogic(MoudlePlay);
            // One member per friendData entry, in message order.
            List<GiftSendMember> roleMenbers = new List<GiftSendMember>();
            for (int i = 0; i < msg.friendData.Count; i++)
            {
                GiftSendMember gender = new GiftSendMember(msg.friendData[i]);
                roleMenbers.Add(gender);
            }

            //时装
            List<GiftSendItemInfo> itemInfos = new List<GiftSendItemInfo>();
            //亲密礼物
            List<GiftSendItemInfo> itemInfos2 = new List<GiftSendItemInfo>();
            //他人的礼物
            List<GiftSendItemInfo> itemInfos3 = new List<GiftSendItemInfo>();

            // fashionItem entries fill the first list and friendItem entries fill the second.
            for (int i = 0; i < msg.fashionItem.Count; i++)
            {
                GiftSendItemInfo gender = new GiftSendItemInfo(msg.fashionItem[i]);
                itemInfos.Add(gender);
            }

            for (int i = 0; i < msg.friendItem.Count; i++)
            {
                GiftSendItemInfo gender = new GiftSendItemInfo(msg.friendItem[i]);
                itemInfos2.Add(gender);
            }


            #region 重数据表中取出礼物数据
            // The third list comes from the local gift table, not the message: every non-null row
            // with page_num 3, in dictionary enumeration order.
            if (GiftData.Dict.Count > 0)
            {
                Dictionary<int, GiftData>.Enumerator num = GiftData.Dict.GetEnumerator();
                while (num.MoveNext())
                {
                    if (num.Current.Value != null)
                    {
                        if (num.Current.Value.page_num == 3)
                        {
                            itemInfos3.Add(new GiftSendItemInfo(num.Current.Value));
                        }
                    }
                }
            }
            #endregion

            // All data is set before Open. SetStartRole gets 0 after an item-first open, and
            // SetupParas gets item 0 after a role-first open.
            uiGiftSendItemsLogic.SetRole(roleMenbers);
            uiGiftSendItemsLogic.SetItems(itemInfos, itemInfos2, itemInfos3);
            uiGiftSendItemsLogic.SetStartRole(cacheGiftOpenRoleId);
            uiGiftSendItemsLogic.SetupParas(new object[] { cacheGiftOpenItemId });
            uiGiftSendItemsLogic.Open();
        }
    }
}
