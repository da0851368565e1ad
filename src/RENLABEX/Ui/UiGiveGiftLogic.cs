/*
 * Logic for a gift window aimed at one friend. Open(friendID, online) registers handlers for the
 * gift result message 707 and the item-added message 116, stores the target, then calls the
 * parameterless Open that loads the prefabs; Close unregisters both handlers. InitLogic builds one
 * entry per GiftData row with the count the player holds. OnClickGive sends a give request, and
 * the handlers pass the given gift id and updated item counts to listeners through SendGiftSuc and
 * refreshTheNum.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiGiveGiftLogic : BomberUiLogicBase
    {
        #region Param
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/ui_Friend_GiftsWindow.prefab";
        public const string strGiftItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_GiftsModel.prefab";
        public List<GiftItemInfo> allTheGiftInfo = new List<GiftItemInfo>();        
        #endregion
        
        #region Delegate
        public Action<int> SendGiftSuc=null;        //参数为赠送成功的礼物ID
        public Action<int,int> refreshTheNum=null;        //0 代表礼物ID 1代表现在的剩余数量
        /// <summary>
        /// Set only by Open(int, bool); opening through the parameterless Open keeps the previous
        /// target.
        /// </summary>
        private int m_FriendID;
        private bool isOnLine;
        #endregion

        public class GiftItemInfo
        {
            public int giftID;
            public int HaveNum;
            public GiftData m_data;
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strGiftItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void InitLogic()
        {
            GetTheInitData();
            base.InitLogic();
        }

        public override void Close()
        {
            // Removes the two handlers added in Open(int, bool).
            ATPackage.Instance.UnregistResponseCallBack<SSendGiveGiftResultMsg707>(707, OnAcceptTheMessage);
            ATPackage.Instance.UnregistResponseCallBack<SAddNormalItemResult116>(116, RefreshTheNum);
            base.Close();
        }

        public void Open(int friendID,bool m_isOnline)
        {
            // Handlers are registered before the window opens.
            ATPackage.Instance.RegistResponseCallback<SSendGiveGiftResultMsg707>(707, OnAcceptTheMessage);
            ATPackage.Instance.RegistResponseCallback<SAddNormalItemResult116>(116, RefreshTheNum);
            m_FriendID = friendID;
            isOnLine = m_isOnline;
            Open();
        }

        public void OnClickGive(int _giftid,int _num)
        {
            // Sent without checking the held count locally; the outcome comes back as message 707.
            CReqGiveGiftMsg706 sendMsg = new CReqGiveGiftMsg706();            
            sendMsg.friendId = m_FriendID;
            sendMsg.giftId = _giftid;
            sendMsg.num = _num;
            ATPackage.Instance.SendToServer(sendMsg, CGameMaster.Instance.NetGame);
        }

        private void OnAcceptTheMessage(SSendGiveGiftResultMsg707 _gamedate)
        {
            // On success listeners get the gift id, then a notice is shown; on failure only a
            // notice is shown.
            if (_gamedate.result)
            {
                if (SendGiftSuc != null)
                {
                    SendGiftSuc(_gamedate.giftId);
                }
                CGameMaster.Instance.MoudlePlay.ShowNotice(90094852);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90094834);
            }
        }

        private void RefreshTheNum(SAddNormalItemResult116 _gameData)        //更新数量
        {
            // Finds the first gift whose item id matches the added item and reports the count
            // carried in the message; items that are no gift are ignored.
            for (int i = 0; i < allTheGiftInfo.Count; i++)
            {
                if (_gameData.itemInfo.itemModelId == allTheGiftInfo[i].m_data.item_id)
                {
                    if (refreshTheNum != null)
                    {
                        refreshTheNum(allTheGiftInfo[i].giftID, _gameData.itemInfo.itemCount);
                    }
                    break;
                }
            }
        }

        public int FriendID
        {
            get { return m_FriendID; }
        }

        public bool IsOnline
        {
            get { return isOnLine; }
        }

        #region 初始化数据部分
        private void GetTheInitData()           //获得数据。显示所有礼物列表
        {
            allTheGiftInfo.Clear();
            var dataInfo = AData<GiftData>.Dict.GetEnumerator();
            while (dataInfo.MoveNext())
            {
                var goingInfo = new GiftItemInfo();
                goingInfo.giftID = dataInfo.Current.Value.iId;
                // The count is read once here; later changes reach listeners only through
                // RefreshTheNum.
                goingInfo.HaveNum = GetTheItemNumCurHave(dataInfo.Current.Value.item_id);
                goingInfo.m_data = dataInfo.Current.Value;                
                allTheGiftInfo.Add(goingInfo);
            }
        }

        private int GetTheItemNumCurHave(int _itemID)       //获得身上拥有道具的数量
        {
            return CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_itemID, true);                        
        }
        #endregion
    }
}
