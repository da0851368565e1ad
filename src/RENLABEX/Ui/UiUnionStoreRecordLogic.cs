/*
 * Loads the guild storage log in pages and keeps it for the record view. Open queues the window
 * and row prefabs. InitLogic subscribes to the treasury log reply. Each RequestItemList call asks
 * for the next page. HandleUpdateItem turns each received UnionTreasuryLog into a
 * CUnionStoreRecord, appends it to ltItem and raises RefreshItemNotify. Close unsubscribes and
 * drops both the listener and the list, so after reopening the paging starts again from index 0.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One log line for the guild storage and exchange record views.
    /// </summary>
    public class CUnionStoreRecord
    {
        public string sItemName;
        public int nItemNum;
        public string sOperateType;
        public string sOperateOwner;
        public int nScore;
        public string sOperateTime;
    }

    public class UiUnionStoreRecordLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/ui_Union_RecordWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefab";
        /// <summary>
        /// Set by the view and invoked after every treasury log reply; Close clears it so a closed
        /// view is not called.
        /// </summary>
        public Action RefreshItemNotify;

        public UiUnionStoreRecordLogic(CMoudlePlay _playmodle)
        {
            PlayMoudle = _playmodle;
        }

        public CMoudlePlay PlayMoudle { get; private set; }
        /// <summary>
        /// Stays null until the first reply that carries a log; RequestItemList and Close both
        /// treat null as no entries held.
        /// </summary>
        public List<CUnionStoreRecord> ltItem { get; private set; }

        #region ui
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Registered in InitLogic but removed in Close, so the reply only reaches this logic
            // while it is open.
            ATPackage.Instance.RegistResponseCallback<SUnionTreasuryLog1940>((int)ProtocolId.Server.SUnionTreasuryLog1940, HandleUpdateItem);
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SUnionTreasuryLog1940>((int)ProtocolId.Server.SUnionTreasuryLog1940, HandleUpdateItem);
            RefreshItemNotify = null;
            // Dropping the list resets the paging, so the next request after reopening asks from
            // index 0 again.
            if (null != ltItem)
            {
                ltItem.Clear();
                ltItem = null;
            }
            base.Close();
        }
        #endregion

        /// <summary>
        /// Paged request: the index is how many entries are already held, and replies are appended.
        /// </summary>
        public void RequestItemList()
        {
            CUnionTreasuryLog1939 msg = new CUnionTreasuryLog1939();
            msg.index = null == ltItem ? 0 : ltItem.Count;
            // The reply is only handled if InitLogic has registered HandleUpdateItem, which is the
            // case only while this logic is open.
            ATPackage.Instance.SendToServer(msg, PlayMoudle.Master.NetGame);
        }

        /// <summary>
        /// A null log still raises the refresh, so the view can stop waiting when no more entries
        /// come.
        /// </summary>
        private void HandleUpdateItem(SUnionTreasuryLog1940 _msg)
        {
            if (null != _msg.log)
            {
                if (null == ltItem)
                {
                    ltItem = new List<CUnionStoreRecord>();
                }
                for (int i = 0; i < _msg.log.Count; i++)
                {
                    UnionTreasuryLog log = _msg.log[i];
                    // Each entry is copied field by field; the DKP value is stored as nScore, and
                    // the log time is kept as the string the server sent.
                    CUnionStoreRecord itemInfo = new CUnionStoreRecord();
                    itemInfo.sItemName = log.itemName;
                    itemInfo.nItemNum = log.count;
                    itemInfo.sOperateType = log.pattern;
                    itemInfo.sOperateOwner = log.operatorName;
                    itemInfo.nScore = log.DKP;
                    itemInfo.sOperateTime = log.logTime;
                    ltItem.Add(itemInfo);
                }
            }
            if(null != RefreshItemNotify)
            {
                RefreshItemNotify.Invoke();
            }
        }
    }
}
