/*
 * Keeps a roll wheel activity's client state in sync with three server messages: the full info, a
 * roll result, and an update to item positions. Each handler copies its scalar fields and then
 * syncs the item and record lists in place through MsgInfoListTrans, which reuses existing
 * entries, appends missing ones and trims extras. IsFreeOneRoll and IsActivityOpen compare stored
 * times with CGameMaster.Instance.CurServerTime on every read, so they change without any new
 * message.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CSelectWheelInfo
    {

        public List<CSelectWheelRollItemInfo> ltRollItems;//转盘上的物品
        public List<CSelectWheelRecordInfo> ltRecords;
        public string strImageUrl = "";//大标题背景
        public int nFreeOneRollTime;//免费摇一下的时间
        public ItemNeed aOneRollCost;//摇一下要花费的道具
        public int nMultiRollNum;//摇多次的次数
        public ItemNeed aMultiRollCost;//摇多次花费的道具
        public bool bIsFirstOpen;
        public int nActivityTimeLimit;//活动结束时间
        public int nCurLevel;//转盘玩家当前所处等级
        public bool IsFreeOneRoll
        {
            get
            {
                // Uses <=, so the roll is free from the exact second nFreeOneRollTime is reached;
                // IsActivityOpen uses >, so the activity reads as closed from the exact end time.
                return nFreeOneRollTime <= CGameMaster.Instance.CurServerTime;
            }
        }
        public bool IsActivityOpen
        {
            get
            {
                return nActivityTimeLimit > CGameMaster.Instance.CurServerTime;
            }
        }

        public void SetUp(SResponseTreasureHuntInfoMsg2580 msg)
        {
            bIsFirstOpen = msg.isFirstOpen == 1;
            strImageUrl = msg.titleImage;
            nFreeOneRollTime = msg.onePlayTime;//假如设置 时间 值为0， 则摇一下免费值为当前Server时间
            nMultiRollNum = msg.morePlayNum;
            nActivityTimeLimit = msg.endTime;
            // The cost objects are created once and then overwritten field by field, so references
            // held elsewhere see the new values.
            if (aOneRollCost == null)
                aOneRollCost = new ItemNeed();
            aOneRollCost.nItemDataID = msg.onePlayCost.itemModelId;
            aOneRollCost.nNumber = msg.onePlayCost.itemNum;
            if (aMultiRollCost == null)
                aMultiRollCost = new ItemNeed();
            aMultiRollCost.nItemDataID = msg.morePlayCost.itemModelId;
            aMultiRollCost.nNumber = msg.morePlayCost.itemNum;
            MsgInfoListTrans(msg.rewardItemInfo, ref ltRollItems);
            MsgInfoListTrans(msg.logInfo, ref ltRecords);
            // Records are reversed after each sync, so they appear in the opposite order from the
            // message.
            if (ltRecords != null && ltRecords.Count > 1)
                ltRecords.Reverse();
        }
        public void SetUpByRollResult(SBeginTreasureHuntPlayResultMsg2582 msg)
        {
            // A roll result updates only the free-roll time and the records; roll items keep their
            // state.
            nFreeOneRollTime = msg.onePlayTime;
            MsgInfoListTrans(msg.logInfo, ref ltRecords);
            if (ltRecords != null && ltRecords.Count > 1)
                ltRecords.Reverse();
        }
        public void SetUpByRollItemInfoUpdate(SUpdateTreasureHuntPosItemResultMsg2586 msg)
        {
            MsgInfoListTrans(msg.rewardItemInfo, ref ltRollItems);
        }
        /// <summary>
        /// Keeps the same list instance: 5 local entries and 3 from the message reuse the first 3
        /// and remove the last 2, while 2 local and 4 from the message reuse 2 and append 2. A null
        /// message list clears the local list but leaves a null local list as null.
        /// </summary>
        void MsgInfoListTrans(List<TreasureHuntItemPosInfo> msgInfos, ref List<CSelectWheelRollItemInfo> localnfos)
        {
            if (msgInfos == null)
            {
                if (localnfos != null)
                    localnfos.Clear();
                return;
            }
            if (localnfos == null)
                localnfos = new List<CSelectWheelRollItemInfo>();
            int nMsgCount = msgInfos.Count;
            for (int i = 0; i < nMsgCount; ++i)
            {
                if (localnfos.Count <= i)
                {
                    CSelectWheelRollItemInfo aInfo = new CSelectWheelRollItemInfo();
                    localnfos.Add(aInfo);
                }
                localnfos[i].SetUp(msgInfos[i]);
            }
            int nCount = localnfos.Count;
            if (nCount > nMsgCount)
                localnfos.RemoveRange(nMsgCount, nCount - nMsgCount);
        }
        /// <summary>
        /// Same in-place sync as the roll item overload, applied to log records.
        /// </summary>
        void MsgInfoListTrans(List<TreasureHuntLogInfo> msgInfos, ref List<CSelectWheelRecordInfo> localnfos)
        {
            if (msgInfos == null)
            {
                if (localnfos != null)
                    localnfos.Clear();
                return;
            }
            if (localnfos == null)
                localnfos = new List<CSelectWheelRecordInfo>();
            int nMsgCount = msgInfos.Count;
            for (int i = 0; i < nMsgCount; ++i)
            {
                if (localnfos.Count <= i)
                {
                    CSelectWheelRecordInfo aInfo = new CSelectWheelRecordInfo();
                    localnfos.Add(aInfo);
                }
                localnfos[i].SetUp(msgInfos[i]);
            }
            int nCount = localnfos.Count;
            if (nCount > nMsgCount)
                localnfos.RemoveRange(nMsgCount, nCount - nMsgCount);
        }

    }//end of class CSelectWheelInfo
}//end of namespace
