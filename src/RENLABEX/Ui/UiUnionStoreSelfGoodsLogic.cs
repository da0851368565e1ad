/*
 * Shows the player's own deposited guild storage goods and opens a take-back window for the one
 * selected. RequestItemList asks the server for the full list. HandleUpdateItem replaces ltItem
 * with that list, and OnSelectItem records which listing is picked by its server id.
 * OpenTakeOutWindow looks that id up and hands the listing to a reused UiUnionStoreOperateLogic.
 * Later goods updates from the server either remove a listing and raise RefreshItemNotify, or
 * change its count and raise UpdateSingleItem. Both replies are registered in InitLogic and
 * removed in Close, which also closes the operate window and clears the list and the selection.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiUnionStoreSelfGoodsLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/ui_Union_MyDepositWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/MyDepositWindow_MyDepositModel.prefab";
        /// <summary>
        /// Raised after a full list arrives and after a listing is removed; count-only changes use
        /// UpdateSingleItem instead, so the view can redraw one row.
        /// </summary>
        public System.Action RefreshItemNotify;
        public Action<int, int> UpdateSingleItem;

        /// <summary>
        /// Created on the first OpenTakeOutWindow and kept for later calls; Close closes it and
        /// drops it.
        /// </summary>
        private UiUnionStoreOperateLogic OperateLogic;
        /// <summary>
        /// Server id of the selected listing; it is cleared on every new list, on a removal and on
        /// Close.
        /// </summary>
        string CurSelectItemHashID = "";

        public UiUnionStoreSelfGoodsLogic(CMoudlePlay _playmoudle)
        {
            PlayMoudle = _playmoudle;
        }

        public CMoudlePlay PlayMoudle { get; private set; }
        public List<CUnionStoreItemInfo> ltItem { get; private set; }

        #region ui

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            // Both handlers stay registered until Close, so replies only update ltItem while this
            // logic is open.
            ATPackage.Instance.RegistResponseCallback<SMyselfRecord1938>((int)RENLABEX.Net.ProtocolId.Server.SMyselfRecord1938, HandleUpdateItem);
            ATPackage.Instance.RegistResponseCallback<SUpdateGoodsParameter1946>((int)RENLABEX.Net.ProtocolId.Server.SUpdateGoodsParameter1946, HandleExchangeResult);   
            base.InitLogic();
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SMyselfRecord1938>((int)RENLABEX.Net.ProtocolId.Server.SMyselfRecord1938, HandleUpdateItem);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateGoodsParameter1946>((int)RENLABEX.Net.ProtocolId.Server.SUpdateGoodsParameter1946, HandleExchangeResult);
            RefreshItemNotify = null;
            UpdateSingleItem = null;
            if (null != ltItem)
            {
                ltItem.Clear();
                ltItem = null;
            }
            CurSelectItemHashID = "";

            if (null != OperateLogic)
            {
                OperateLogic.Close();
                OperateLogic = null;
            }

            base.Close();
        }
        #endregion

        /// <summary>
        /// The id is not checked here; OpenTakeOutWindow is where it is matched against ltItem.
        /// </summary>
        public void OnSelectItem(string _hashid)
        {
            CurSelectItemHashID = _hashid;
        }

        public void RequestItemList()
        {
            // The request carries no fields and the reply is the whole list, so there is no paging
            // index as in the record logic.
            CMyselfRecord1937 msg = new CMyselfRecord1937();
            ATPackage.Instance.SendToServer(msg, PlayMoudle.Master.NetGame);
        }

        /// <summary>
        /// This reply is a full snapshot, so the list is cleared, not appended, and the selection
        /// is reset.
        /// </summary>
        private void HandleUpdateItem(SMyselfRecord1938 _msg)
        {
            if (null != ltItem)
            {
                ltItem.Clear();
            }
            else
            {
                ltItem = new List<CUnionStoreItemInfo>();
            }

            for (int i = 0; i < _msg.info.Count; i++)
            {
                GoodsParameterMsg info = _msg.info[i];
                // serverId becomes sHashId, the key that selection and later count updates are
                // matched on; createtime and expiration become createMS and disapearMS.
                CUnionStoreItemInfo data = new CUnionStoreItemInfo();
                data.nID = info.itemId;
                data.sHashId = info.serverId;
                data.nCount = info.count;
                data.nPrice = info.price;
                data.createMS = info.createtime;
                data.disapearMS = info.expiration;
                data.bSelfOwner = info.myself;
                ltItem.Add(data);
            }

            CurSelectItemHashID = "";

            if (null != RefreshItemNotify)
            {
                RefreshItemNotify.Invoke();
            }
        }

        /// <summary>
        /// A single operate window is reused; it is closed before opening with the selected item,
        /// and nothing opens if no listing matches the selection.
        /// </summary>
        public void OpenTakeOutWindow()
        {
            if (null != OperateLogic)
            {
                OperateLogic.Close();
            }
            else
            {
                OperateLogic = new UiUnionStoreOperateLogic();
            }
            if (null != ltItem)
            {
                // If ltItem is null, the window is left closed as well, even though it was closed
                // or created above.
                CUnionStoreItemInfo curItemData = ltItem.Find(p => p.sHashId == CurSelectItemHashID);
                if (curItemData != null)
                    OperateLogic.OpenWithInfo(UiUnionStoreOperateLogic.EOperateType.TakeBack, PlayMoudle, curItemData);
            }
        }


        /// <summary>
        /// 执行下架动作：服务器通知
        /// </summary>
        /// <param name="_msg"></param>
        private void HandleExchangeResult(SUpdateGoodsParameter1946 _msg)
        {
            // serverId names the listing, and count is the amount left after the change; 0 means
            // none remain.
            string msgid = _msg.serverId;
            int count = _msg.count;
            if (ltItem != null)
            {
                int index = ltItem.FindIndex(p => p.sHashId == msgid);
                // Updates for listings not in the current list, or arriving before any list was
                // loaded, are ignored.
                if (-1 != index)
                {
                    if (count == 0)
                    {
                        // 整个都被下架了
                        ltItem.RemoveAt(index);
                        // The selection is cleared because the removed listing may have been the
                        // selected one.
                        CurSelectItemHashID = "";
                        // Called without a null check; the view must have set RefreshItemNotify
                        // while this logic is open.
                        RefreshItemNotify();
                    }
                    else
                    {
                        // 数量修改
                        ltItem[index].nCount = count;
                        // Same as above for UpdateSingleItem; index and count are the row and its
                        // new amount.
                        UpdateSingleItem(index, count);
                    }

                }
            }
        }
    }
}
