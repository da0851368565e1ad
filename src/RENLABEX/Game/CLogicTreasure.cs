/*
 * Keeps the client's record of unlocked chapters and their reward entries, and turns feng shui
 * level and experience changes into gained-experience events and a property-change panel. Create
 * registers the handlers for messages 788 and 791 and hooks the role's feng shui update event,
 * either at once or through EventRoleInfoInit when role info is not ready yet. Release undoes each
 * of these, clears the chapter map and stops any pending delayed callback. RequestBaseInfo sends a
 * 787 request. Its 788 reply replaces the whole chapter map and raises EventOnDataFinish, while
 * each 791 message adds or replaces one chapter and raises OnChapterUnlockEvt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using RENLABEX.Net;
using RENLABEX.Data;

using message;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public class CLogicTreasure : CLogicBase
    {
        public delegate void DelegateOnDataFinish();
        /// <summary>
        /// Raised only after a non-empty 788 chapter list has been stored.
        /// </summary>
        public DelegateOnDataFinish EventOnDataFinish ;
        public Action OnChapterUnlockEvt;
        public Action<int> OnFengshuiExpGet;

        /// <summary>
        /// Set to -1 when a full chapter list arrives, then raised to the highest chapter id that a
        /// 791 message newly adds. A 791 message that replaces an existing chapter leaves it
        /// unchanged.
        /// </summary>
        public int newChapterId { get; set; }
        public List<int> openedChapterIds = new List<int>();
        
        /// <summary>
        /// Keyed by chapter id. The presence of a key is what IsOpenChapterById tests, and each
        /// value is a copy made by MakeRewardList rather than the message's own list.
        /// </summary>
        private Dictionary<int, List<ChapterRewardInfo>> ChapterDataList = new Dictionary<int, List<ChapterRewardInfo>>();
        /// <summary>
        /// Hands out the live dictionary, so changes a caller makes to it alter this object's
        /// chapter state.
        /// </summary>
        public Dictionary<int, List<ChapterRewardInfo>> GetChapterData { get { return ChapterDataList; } }

        /// <summary>
        /// 每天上限以外的次数，发寻宝，翻牌界面需要取这个
        /// </summary>
        public Dictionary<TreasureDataType, int> IndexTreasureDataTypeSweepTimesDic = new Dictionary<TreasureDataType, int>();

        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public CLogicTreasure(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }


        #region 风水
        private UiTreasureFengshuiDetailLogic fengshuiDetailLogic;
        public UiTreasureFengshuiDetailLogic FengshuiDetailLogic
        {
            get
            {
                if (fengshuiDetailLogic == null)
                {
                    // Created on first access. Release closes it and sets the field to null, so
                    // the next access builds a new instance.
                    fengshuiDetailLogic = new UiTreasureFengshuiDetailLogic(MoudlePlay);
                }
                return fengshuiDetailLogic;
            }
        }
        #endregion

        #region 多次延时
        /// <summary>
        /// Used only as the key for TimeCallBack, so StopAllSelf(delayTimeObj) cancels this
        /// object's timers and no others.
        /// </summary>
        private object delayTimeObj = new object();
        #endregion


        public override void Create ()
        {
            ATPackage.Instance.RegistResponseCallback<SResponseChapterListMsg788>(788, HandleChapterListMsg);
			ATPackage.Instance.RegistResponseCallback<SAddNewChapterIdMsg791>(791, HandleNewChapterId);
			
			// Without role info there is nothing to subscribe to yet, so RegisterRoleInfoEvents
			// attaches the feng shui handler once EventRoleInfoInit fires.
			if (MoudlePlay.RoleInfo == null)
            {
                MoudlePlay.EventRoleInfoInit += RegisterRoleInfoEvents;
            }
            else
            {
                MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengshuiExpOrLevelChanged;
            }
            base.Create();
		}

        public override void RequestBaseInfo()
        {
            base.RequestBaseInfo();
            RequestChapterInfo();

        }

        /// <summary>
        /// Runs from EventRoleInfoInit and relies on RoleInfo being set by the time that event
        /// fires.
        /// </summary>
        public void RegisterRoleInfoEvents()
        {
			MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengshuiExpOrLevelChanged;
		}

		public override void Release ()
		{
			ChapterDataList.Clear();
            ATPackage.Instance.UnregistResponseCallBack<SResponseChapterListMsg788>(788, HandleChapterListMsg);
			ATPackage.Instance.UnregistResponseCallBack<SAddNewChapterIdMsg791>(791, HandleNewChapterId);
			// Removing a handler that was never added leaves a C# event unchanged, so this is done
			// whichever branch Create took.
			MoudlePlay.EventRoleInfoInit -= RegisterRoleInfoEvents;

            if (MoudlePlay.RoleInfo != null)
            {
				MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= OnFengshuiExpOrLevelChanged;
			}

			// Cancels a pending property-panel callback so that it cannot open the panel after
			// release.
			TimeCallBack.StopAllSelf(delayTimeObj);

            if(fengshuiDetailLogic != null)
            {
                fengshuiDetailLogic.Close();
                fengshuiDetailLogic = null;
            }
			base.Release();
		}


		public void RequestChapterInfo()
		{
			CRequestChapterListMsg787 request = new CRequestChapterListMsg787();
			// The reply arrives later through HandleChapterListMsg.
			ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame);
		}

		public bool IsOpenChapterById(int nChapterID)
		{
			if(ChapterDataList != null && ChapterDataList.ContainsKey(nChapterID))
			{
				return true;
			}
			return false;
		}

        private void HandleChapterListMsg(SResponseChapterListMsg788 msg)
        {
            // A null message or an empty list leaves the stored chapters as they were and does not
            // raise EventOnDataFinish.
            if (msg == null || msg.chapterDatas.Count == 0)
            {
                return;
            }

            ChapterDataList.Clear();
			for (int i = 0; i < msg.chapterDatas.Count; i++)
			{
                // When a chapter id repeats in one message, the first entry is kept and later ones
                // are skipped.
                if (!ChapterDataList.ContainsKey(msg.chapterDatas[i].chapterId))
                {
				    ChapterDataList.Add(msg.chapterDatas[i].chapterId, MakeRewardList(msg.chapterDatas[i]));
                }
			}
            newChapterId = -1;
            if (EventOnDataFinish != null)
            {
                EventOnDataFinish();
            }
		}

		private void HandleNewChapterId(SAddNewChapterIdMsg791 msg)
		{
            // Example: with newChapterId at -1, a new chapter 5 sets it to 5. A later new chapter
            // 3 leaves it at 5.
            if (!ChapterDataList.ContainsKey(msg.chapterDatas.chapterId))
            {
                ChapterDataList.Add(msg.chapterDatas.chapterId, MakeRewardList(msg.chapterDatas));
                if (newChapterId == -1 ||  newChapterId < msg.chapterDatas.chapterId)
                {
                    newChapterId = msg.chapterDatas.chapterId;
                }
            }
            else
            {
                ChapterDataList[msg.chapterDatas.chapterId] = MakeRewardList(msg.chapterDatas);
            }
            // Raised both when a chapter is added and when an existing one is replaced.
            if (OnChapterUnlockEvt != null)
            {
                OnChapterUnlockEvt();
            }
		}
        
        /// <summary>
        /// Builds new ChapterRewardInfo objects field by field, so the stored list shares no
        /// instances with the network message.
        /// </summary>
        private List<ChapterRewardInfo> MakeRewardList(ChapterDataInfo chapterData)
        {
            List<ChapterRewardInfo> tmpList = new List<ChapterRewardInfo>();
            for (int i = 0; i < chapterData.rewardInfo.Count; i++)
            {
                ChapterRewardInfo item = chapterData.rewardInfo[i];
                ChapterRewardInfo newItem = new ChapterRewardInfo();
                newItem.eventId = item.eventId;
                newItem.rewardId = item.rewardId;
                newItem.rewardState = item.rewardState;
                newItem.eventParam = item.eventParam;
                tmpList.Add(newItem);
            }
            return tmpList;
        }

        /// <summary>
        /// An old level of 0 skips all handling. Otherwise the gain is the new experience minus the
        /// old one within the same level. Across levels it is what the old level still needed, plus
        /// each skipped level's full exp, plus the new experience. Example: level 2 at exp 30 with
        /// level 2 needing 100, then level 4 at exp 20 with level 3 needing 150, gives 70 + 150 +
        /// 20 = 240.
        /// </summary>
        private void OnFengshuiExpOrLevelChanged(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            if (nOldLevel != 0)
            {
                int increasedExp = 0;
                // A change within the same level that does not raise experience reports no gain.
                if (nNewLevel == nOldLevel && nNewExp > nOldExp)
                {
                    increasedExp = nNewExp - nOldExp;
                    OnFengshuiExpIncreased(increasedExp);
                }
                else if (nNewLevel != nOldLevel)
                {
                    // The level's exp value is read as the total needed to complete that level.
                    FengShuiData oldLevelData = FengShuiData.GetFengshuiData(nOldLevel);
                    increasedExp += (oldLevelData.exp - nOldExp);

                    for (int i = nOldLevel + 1; i < nNewLevel; i++)
                    {
                        FengShuiData i_levelData = FengShuiData.GetFengshuiData(i);
                        increasedExp += i_levelData.exp;
                    }
                    increasedExp += nNewExp;
                    OnFengshuiExpIncreased(increasedExp);
                }

                //升级了显示特效
                if (nOldLevel != nNewLevel)
                {
                    // Plays the fixed effect id for 2 seconds at the origin whenever the level
                    // differs.
                    MoudlePlay.UICommonNotice.PlayEffect(91101429, 2f, Vector3.zero);
                }
                
                //属性面板变化值
                if (nNewLevel != nOldLevel)
                {
                    // Collects, for each property key, the new level's value minus the old
                    // level's. Example: old {1:10, 2:5} and new {1:15, 3:4} give {1:5, 2:-5, 3:4}.
                    // Old {1:10} and new {1:10} leave key 1 out entirely.
                    var dictChange = new Dictionary<int, int>();

                    int old_level = nOldLevel;
                    int new_level = nNewLevel;
                    {
                        FengShuiData oldFengshuiData = FengShuiData.GetFengshuiData(old_level);
                        if (oldFengshuiData != null)
                        {
                            KeyValuePair<int, int>[] oldMutipProp = oldFengshuiData.prop;
                            for (int i = 0; i < oldMutipProp.Length; i++)
                            {
                                var key = oldMutipProp[i].Key;
                                var value = -oldMutipProp[i].Value;

                                // Repeated keys within one level's prop array add together instead
                                // of overwriting.
                                if (dictChange.ContainsKey(key))
                                {
                                    dictChange[key] += value;
                                }
                                else
                                {
                                    dictChange.Add(key, value);
                                }
                            }
                        }

                        FengShuiData newFengshuiData = FengShuiData.GetFengshuiData(new_level);
                        if (newFengshuiData != null)
                        {
                            KeyValuePair<int, int>[] newMutipProp = newFengshuiData.prop;
                            for (int i = 0; i < newMutipProp.Length; i++)
                            {
                                var key = newMutipProp[i].Key;
                                var value = newMutipProp[i].Value;

                                if (dictChange.ContainsKey(key))
                                {
                                    dictChange[key] += value;
                                    // A net zero is dropped only here in the second pass, so keys
                                    // found only at the old level keep their negative value.
                                    if (dictChange[key] == 0)
                                    {
                                        dictChange.Remove(key);
                                    }
                                }
                                else
                                {
                                    dictChange.Add(key, value);
                                }
                            }
                        }
                    }

                    // Converts the differences into ItemNeed pairs of key and value, in dictionary
                    // enumeration order.
                    ItemNeed[] changedProps = new ItemNeed[dictChange.Count];
                    int index = 0;
                    foreach (var kvp in dictChange)
                    {
                        changedProps[index] = new ItemNeed(kvp.Key, kvp.Value);
                        index++;
                    }
                    //界面1秒延迟
                    TimeCallBack.StopAllSelf(delayTimeObj);
                    // Timers are stopped just before this starts, so several level changes within
                    // one second show only the last set of changes. The lambda captures
                    // changedProps from this call.
                    TimeCallBack.BeginForNormalCallBack(
                        delayTimeObj,
                        1f,
                        (object obj)=> {
                            // Closing a panel that is already showing lets Open rebuild it with
                            // the new values.
                            if (MoudlePlay.ItemLogic.PropertyChanggeLogic.IsShowing)
                            {
                                MoudlePlay.ItemLogic.PropertyChanggeLogic.Close();
                            }
                            MoudlePlay.ItemLogic.PropertyChanggeLogic.Open(changedProps);
                        },
                        TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        /// <summary>
        /// Reports the computed gain only when something has subscribed to OnFengshuiExpGet.
        /// </summary>
        private void OnFengshuiExpIncreased(int increasedExp)
        {
            if (OnFengshuiExpGet != null)
            {
                OnFengshuiExpGet(increasedExp);
            }
        }
        /// <summary>
        /// Overwrites just these two entries from the sweep message and leaves any other
        /// TreasureDataType keys as they were.
        /// </summary>
        public void ParseSweepTimesMessage(SOneKeySweepMsg2043 msg)
        {
            IndexTreasureDataTypeSweepTimesDic[TreasureDataType.FindAcupoint] = msg.exploreNum;
            IndexTreasureDataTypeSweepTimesDic[TreasureDataType.Shovel] = msg.treasureNum;

        }
	}//Class End
}//Namespace End
