/*
 * Drives the chapter detail pop-up. Setting a chapter id looks up that chapter's template in
 * AData<ChapterData> and its reward list in MoudlePlay.LogicTreasure.GetChapterData, and the
 * window reads them through CurTemplateData and CurChpaterServInfo. Open(tid, mainLogic) sets the
 * id, registers handlers for server messages 790 and 833, then queues the prefabs and opens. Those
 * handlers write reward states into the shared chapter data and raise OnChapterRewardEvt,
 * OnChapterUpdateEvt and the treasure logic's OnChapterUnlockEvt so views can refresh. Close
 * unregisters the handlers and asks the server for the chapter list again, and the page methods
 * map page positions to chapter ids in the enumeration order of GetChapterData.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using message;
using LiteExtra;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using LiteCommon;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiChapterProgressLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main book window prefab, queued as the EUi resource in Open; the next three prefabs are
        /// queued as panels.
        /// </summary>
        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Chapter_BookWindow/ui_Chapter_BookWindow_2.prefab";

        const string strPath1 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Chapter_BookWindow/ChapterBook_AntiqueModel_Ding.prefab";

        const string strPath2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Chapter_BookWindow/ChapterBook_AntiqueModel_Jing.prefab";

        const string strPath3 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Chapter_BookWindow/ChapterBook_AntiqueModel_Zhong.prefab";

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_ChapterProgress;
        }

        CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Raised by HandleUpdateChapterReward with (chapterId, eventId, rewardState) after a known
        /// reward entry has been updated.
        /// </summary>
        public UnityAction<int, int, int> OnChapterRewardEvt;

        /// <summary>
        /// Raised at most once per 833 message, and only when at least one reward entry in it
        /// matched local data.
        /// </summary>
        public UnityAction OnChapterUpdateEvt;

        /// <summary>
        /// Stored by Open(tid, mainLogic).
        /// </summary>
        UiChapterProgressMainLogic ChapterMainLogic;

        int m_CurChapterId;

        /// <summary>
        /// Server reward entries for the current chapter, taken from GetChapterData; null when that
        /// chapter has no server entry.
        /// </summary>
        public List<ChapterRewardInfo> CurChpaterServInfo;

        public UiChapterProgressLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;           
        }

        /// <summary>
        /// Setting the id reloads both data sources. Each missing lookup logs an error and sets the
        /// matching property to null, so data from the previous chapter is never kept.
        /// </summary>
        public int CurChapterId
        {
            set
            {
                m_CurChapterId = value;

                if (AData<ChapterData>.Dict.TryGetValue(m_CurChapterId, out var template))
                {
                    CurTemplateData = template;
                }
                else
                {
                    LiteCommon.BLog.E($"Invalid chapter id in template:{m_CurChapterId}");
                    CurTemplateData = null;
                }

                if (MoudlePlay.LogicTreasure.GetChapterData.ContainsKey(m_CurChapterId))
                {
                    CurChpaterServInfo = MoudlePlay.LogicTreasure.GetChapterData[m_CurChapterId];
                }
                else
                {
                    LiteCommon.BLog.E($"Invalid chapter id in servdata:{m_CurChapterId}");
                    CurChpaterServInfo = null;
                }
            }
            get
            {
                return m_CurChapterId;
            }
        }

        /// <summary>
        /// Template row for the current chapter, or null when the id is not in
        /// AData&lt;ChapterData&gt;.
        /// </summary>
        public ChapterData CurTemplateData { get; private set; }

        /// <summary>
        /// The id is set before Open so the data is loaded when the window builds. The handlers are
        /// registered here rather than in Open(), so only this overload registers them.
        /// </summary>
        public void Open(int tid, UiChapterProgressMainLogic mainLogic)
        {
            ChapterMainLogic = mainLogic;
            CurChapterId = tid;
            RegisterEvent();
            Open();
        }

        public override void Open()
        {
            // An already showing window is closed first. That Close also unregisters the 790/833
            // handlers and sends a chapter list request.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strPath1, TUiResourceType.EPanel, false);
            AddNeedResources(strPath2, TUiResourceType.EPanel, false);
            AddNeedResources(strPath3, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            UnregisterEvent();
            base.Close();
            // The chapter list is requested after every close, so server chapter data is fetched
            // again once the window is gone.
            RequestChapterInfo();
        }

        private void RegisterEvent()
        {
            // Handlers are keyed by message id; UnregisterEvent must remove the same id and method
            // pairs.
            ATPackage.Instance.RegistResponseCallback<SUpdateChapterRewardMsg790>(790, HandleUpdateChapterReward);
            ATPackage.Instance.RegistResponseCallback<SChapterDataUpdatetMsg833>(833, HandleChapterUpdateMsg);
        }

        private void UnregisterEvent()
        {
            ATPackage.Instance.UnregistResponseCallBack<SUpdateChapterRewardMsg790>(790, HandleUpdateChapterReward);
            ATPackage.Instance.UnregistResponseCallBack<SChapterDataUpdatetMsg833>(833, HandleChapterUpdateMsg);
        }

        public void RequestChapterInfo()
        {
            CRequestChapterListMsg787 msg = new CRequestChapterListMsg787();
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Claims reward _eventId of the current chapter. CurTemplateData must be non-null, so
        /// CurChapterId must have been set to an id present in the template table.
        /// </summary>
        public void SendReceiveChapterReward(int _eventId)
        {
            CChapterRewardMsg789 msg = new CChapterRewardMsg789();
            msg.chapterId = CurTemplateData.iId;
            msg.eventId = _eventId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        void HandleUpdateChapterReward(SUpdateChapterRewardMsg790 msg)
        {
            // Unknown chapters or event ids are ignored, but OnChapterUnlockEvt below still fires
            // for every 790 message.
            if (MoudlePlay.LogicTreasure.GetChapterData.ContainsKey(msg.chapterId))
            {
                var info = MoudlePlay.LogicTreasure.GetChapterData[msg.chapterId].Find(i => (i.eventId == msg.eventId));
                if (info != null)
                {
                    info.rewardState = msg.rewardState;

                    // Re-reads the current chapter's list, which may not be msg.chapterId, so
                    // CurChpaterServInfo points at the entry now stored in GetChapterData.
                    if (MoudlePlay.LogicTreasure.GetChapterData.ContainsKey(m_CurChapterId))
                    {
                        CurChpaterServInfo = MoudlePlay.LogicTreasure.GetChapterData[m_CurChapterId];
                    }

                    if (this.OnChapterRewardEvt != null)
                    {
                        OnChapterRewardEvt(msg.chapterId, msg.eventId, msg.rewardState);
                    }
                }
            }

            var temp = MoudlePlay.LogicTreasure;
            if (temp.OnChapterUnlockEvt != null)
            {
                temp.OnChapterUnlockEvt();
            }
        }

        void HandleChapterUpdateMsg(SChapterDataUpdatetMsg833 msg)
        {
            // Walks every chapter and reward entry in the message. Null entries are skipped, and
            // so is any chapter or event id not already in GetChapterData. Each matching entry
            // gets both rewardState and eventParam assigned.
            bool update = false;
            for (int i = 0; i < msg.updateInfo.Count; ++i)
            {
                if (msg.updateInfo[i] != null)
                {
                    for (int j = 0; j < msg.updateInfo[i].rewardInfo.Count; ++j)
                    {
                        if (msg.updateInfo[i].rewardInfo[j] != null)
                        {
                            var chapterId = msg.updateInfo[i].chapterId;
                            if (MoudlePlay.LogicTreasure.GetChapterData.ContainsKey(chapterId))
                            {
                                var info = MoudlePlay.LogicTreasure.GetChapterData[chapterId].Find(item => (item.eventId == msg.updateInfo[i].rewardInfo[j].eventId));
                                if (info != null)
                                {
                                    info.rewardState = msg.updateInfo[i].rewardInfo[j].rewardState;
                                    info.eventParam = msg.updateInfo[i].rewardInfo[j].eventParam;
                                    update = true;
                                }
                            }
                        }
                    }
                }
            }
            if (update && OnChapterUpdateEvt != null)
            {
                OnChapterUpdateEvt();
            }
        }

        /// <summary>
        /// Number of chapters in GetChapterData, set by SetupPageIndex.
        /// </summary>
        public int maxPageCount;

        /// <summary>
        /// Finds the position of CurChapterId in GetChapterData's enumeration order, and a key of 0
        /// is never treated as a match. Example: keys enumerate as 0, 101, 102 and CurChapterId is
        /// 102; index goes 0, 1, 2 and breaks at 2. If the id is absent, index ends at Count - 1,
        /// and with no chapters it stays -1.
        /// </summary>
        public void SetupPageIndex()
        {
            maxPageCount = MoudlePlay.LogicTreasure.GetChapterData.Count;
            int index = -1;
            foreach (var kv in MoudlePlay.LogicTreasure.GetChapterData)
            {
                index++;
                if (kv.Key == 0)
                    continue;

                if (kv.Key == CurChapterId)
                    break;
            }
            curPageIndex = index;
        }
        /// <summary>
        /// Stays -1 until SetupPageIndex runs.
        /// </summary>
        public int curPageIndex = -1;

        public int SetNextPage()
        {
            return SetPage(1);
        }

        public int SetPrevPage()
        {
            return SetPage(-1);
        }

        /// <summary>
        /// Moves by the given number of pages, clamped to the chapter range, then returns the key
        /// found at that position, or -1 if none is found. Example with 3 chapters: curPageIndex 2
        /// plus 1 clamps to 2, so SetNextPage stays on the last chapter. With no chapters the loop
        /// finds nothing and -1 is returned.
        /// </summary>
        public int SetPage(int page)
        {
            curPageIndex = Mathf.Clamp(curPageIndex+page, 0, MoudlePlay.LogicTreasure.GetChapterData.Count-1);
            int c = 0;
            int chapterId = -1;
            foreach (var kv in MoudlePlay.LogicTreasure.GetChapterData)
            {
                if (curPageIndex == c++)
                {
                    chapterId = kv.Key;
                    break;
                }
            }
            return chapterId;
        }
    }

}
