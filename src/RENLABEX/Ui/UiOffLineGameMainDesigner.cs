/*
 * Drives the offline-play main window: it fills labels, the time progress bar, the auto-buy toggle
 * and two scrolling lists from the OffLineGameInfo held by the logic module, and redraws them when
 * that module raises its refresh events. Init must run first, since it caches the logic object and
 * hooks the events and list callbacks; Release undoes them. ShowFinished and the main-info event
 * both run SetPage, which redraws everything and ends on the friend tab. The friend and union tabs
 * share one list control and one buffer, ltFriendInfos, which RefreshFriendList rebuilds and
 * OnSetUpFriendItem reads by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOffLineGameMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("详细说明")]
        private UILabel m_labelRule = null;

        [SerializeField]
        [Header("自动购买说明")]
        private UILabel m_labelAutoBuy = null;

        [SerializeField]
        [Header("剩余挂机时间")]
        private UILabel m_labelLeftTime = null;

        [SerializeField]
        [Header("挂机时间进度条")]
        private UIProgressBar m_progressBar = null;

        [SerializeField]
        [Header("花费整体")]
        private GameObject m_objCost = null;

        [SerializeField]
        [Header("花费sprite")]
        private UISprite m_spriteCost = null;

        [SerializeField]
        [Header("花费Label")]
        private UILabel m_labelCost = null;

        [SerializeField]
        [Header("自动买挂机卡toggle")]
        private UIToggle m_toggleAutoBuy = null;

        [SerializeField]
        [Header("祝福记录Listcontrol")]
        private RENLABEXListControl m_listControlRecord = null;
        
        [SerializeField]
        [Header("好友toggle")]
        private UIToggle m_toggleFriend = null;

        [SerializeField]
        [Header("公会toggle")]
        private UIToggle m_toggleUnion = null;

        [SerializeField]
        [Header("好友Listcontrol")]
        private RENLABEXListControl m_listControlFriend = null;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_objClose = null;

        [SerializeField]
        [Header("帮助按钮")]
        private GameObject m_objHelp = null;

        [SerializeField]
        [Header("加号按钮")]
        private GameObject m_objAdd = null;

        [SerializeField]
        [Header("查看详细祝福")]
        private GameObject m_objDetail = null;

        /// <summary>
        /// Typed view of UiLogic, set in Init; every property and handler here goes through it, so
        /// none of them can run before Init.
        /// </summary>
        private UiOffLineGameMainLogic m_iLogic = null;

        /// <summary>
        /// Chooses which source fills ltFriendInfos: false reads ltFriends, true reads
        /// ltUnionMembers.
        /// </summary>
        private bool m_bIsUnion = false;

        /// <summary>
        /// Sorted copy of the current tab's members; friend list cell indexes point into it, so it
        /// must be rebuilt before RefreshCellCount is called on the friend list.
        /// </summary>
        private List<COffLineFriendInfo> ltFriendInfos = new List<COffLineFriendInfo>();

        /// <summary>
        /// Read from the logic module on each access rather than cached, so each handler sees the
        /// latest data and has to null-check it.
        /// </summary>
        public COffLineGameInfo OffLineGameInfo
        {
            get { return m_iLogic.MoudlePlay.LogicOffLineGame.aOffLineGameInfo; }
        }

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiOffLineGameMainLogic;
            // Four subscriptions on the shared logic module; each is matched by a removal in
            // Release, otherwise the module would keep calling into a released window.
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineMainInfoRefresh += OnMainInfoRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineBlessRefresh += OnBlessRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineAutoBuyRefresh += OnAutoBuyRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineLeftTimeRefresh += OnLeftTimeRefresh;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objHelp, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objDetail, OnClickDetail);
            ToolsForUI.AddClickEvent(m_objAdd, OnClickAdd);
            ToolsForUI.AddClickEvent(m_toggleAutoBuy, OnClickToggleAutoBuy);
            ToolsForUI.AddClickEvent(m_toggleFriend, OnClickToggleFriend);
            ToolsForUI.AddClickEvent(m_toggleUnion, OnClickToggleUnion);
            // The list controls ask for cells through EventSetupObj; without these callbacks
            // RefreshCellCount would have nothing to build rows with.
            if (m_listControlRecord != null)
            {
                m_listControlRecord.EventSetupObj = OnSetUpRecord;
            }
            if (m_listControlFriend != null)
            {
                m_listControlFriend.EventSetupObj = OnSetUpFriendItem;
            }
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineMainInfoRefresh -= OnMainInfoRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineBlessRefresh -= OnBlessRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineAutoBuyRefresh -= OnAutoBuyRefresh;
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineLeftTimeRefresh -= OnLeftTimeRefresh;

            // Reset so the next opening starts on the friend tab with an empty buffer.
            m_bIsUnion = false;
            ltFriendInfos.Clear();
            
            // The setup callbacks are cleared before each list releases its cells, so no cell gets
            // built during teardown.
            if (m_listControlRecord != null)
            {
                m_listControlRecord.EventSetupObj = null;
                m_listControlRecord.Release(UiLogic);
            }

            if (m_listControlFriend != null)
            {
                m_listControlFriend.EventSetupObj = null;
                m_listControlFriend.Release(UiLogic);
            }
            
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Runs after the show finishes rather than in Init, so the data is read again each
            // time the window opens.
            SetPage();
        }

        //设置界面
        private void SetPage()
        {
            // Both the game info and the config are needed; if either is null the whole page is
            // left as it was.
            OffLineGameConfigData offlineGameConfig = OffLineGameConfigData.Get();
            if (OffLineGameInfo == null || offlineGameConfig == null)
            {
                return;
            }

            // Passes the stored left time; OnLeftTimeRefresh reads OffLineGameInfo itself in any
            // case.
            OnLeftTimeRefresh(OffLineGameInfo.nLeftTime);

            SetLabelText(m_labelRule, 90171354);//详细说明
         
            if (m_toggleAutoBuy != null)
            {
                m_toggleAutoBuy.Set(OffLineGameInfo.bIsAutoBuy);
            }

            //设置自动购买文字
            if (offlineGameConfig.auto_buy_property != null)
            {
                // The cost icon and count come from aItemCost, while the auto-buy text names the
                // item looked up by nItemId; if that id is not in the item table, the label keeps
                // its old text.
                ItemNeed config = offlineGameConfig.auto_buy_property.aItemCost;
                if (config != null)
                {
                    if (config.aItemData != null)
                    {
                        SetIcon(m_spriteCost, config.aItemData.icon);
                    }
                    SetLabelText(m_labelCost, config.nNumber.ToString());
                }

                ItemBaseData buyItemData = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(offlineGameConfig.auto_buy_property.nItemId,out buyItemData))
                {
                    SetLabelText(m_labelAutoBuy, CTools.GetTextByStrID(90171376,buyItemData.name));
                }
            }

            //设置祝福记录
            if (m_listControlRecord != null && OffLineGameInfo.ltRecentRecord != null)
            {
                // Only the count is set here; the control then asks OnSetUpRecord for each row it
                // builds.
                m_listControlRecord.RefreshCellCount(OffLineGameInfo.ltRecentRecord.Count);
            }

            // Ends each full redraw on the friend tab, so a main-info refresh also switches away
            // from the union tab.
            OnClickToggleFriend(null);
        }

        /// <summary>
        /// Keeps both toggles in step with m_bIsUnion, exactly one of them on, before the list is
        /// rebuilt.
        /// </summary>
        private void RefreshToggleAndList()
        {
            if (m_toggleFriend != null)
            {
                m_toggleFriend.Set(!m_bIsUnion);
            }

            if (m_toggleUnion != null)
            {
                m_toggleUnion.Set(m_bIsUnion);
            }

            RefreshFriendList();
        }

        private void RefreshFriendList()
        {
            // Rebuilt from scratch each time; with no game info or a null source list the tab
            // shows zero rows.
            ltFriendInfos.Clear();

            if (OffLineGameInfo!=null)
            {
                if (m_bIsUnion)
                {
                    if (OffLineGameInfo.ltUnionMembers != null)
                    {
                        ltFriendInfos.AddRange(OffLineGameInfo.ltUnionMembers);
                    }
                }
                else
                {
                    if (OffLineGameInfo.ltFriends != null)
                    {
                        ltFriendInfos.AddRange(OffLineGameInfo.ltFriends);
                    }
                }
            }

            // Moves members who are already blessed, or whose blessNum has reached
            // daily_get_times, to the end. The loop runs backwards so RemoveAt does not shift the
            // indexes still to visit, and the moved entries end up in reverse order: for [A
            // blessed, B, C blessed], C then A are moved, giving [B, C, A]. With one entry or
            // none, nothing needs moving.
            if (ltFriendInfos.Count > 1)
            {
                List<COffLineFriendInfo> ltSort=new List<COffLineFriendInfo>();

                for (int i = ltFriendInfos.Count - 1; i >= 0; i--)
                {
                    COffLineFriendInfo info = ltFriendInfos[i];
                    bool bIsFriendBlessed = info.blessNum >= OffLineGameConfigData.Get().daily_get_times;
                    if (info.isblessed || bIsFriendBlessed)
                    {
                        ltSort.Add(info);
                        ltFriendInfos.RemoveAt(i);
                    }
                }

                ltFriendInfos.AddRange(ltSort);
            }

            if (m_listControlFriend != null)
            {
                m_listControlFriend.RefreshCellCount(ltFriendInfos.Count);
            }
        }

        //设置祝福记录
        private GameObject OnSetUpRecord(int nIndex)
        {
            // Reuses a recycled cell from CellQueue when one is waiting and loads the prefab under
            // the list only otherwise; a cell without the record panel component is removed and
            // null returned.
            GameObject objCell = null;

            if (m_listControlRecord.CellQueue.Count > 0)
            {
                objCell = m_listControlRecord.CellQueue.Dequeue();
            }
            else
            {
                objCell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineWindow_FloorList.prefab", m_listControlRecord.transform);
            }
            if (objCell == null)
            {
                return null;
            }

            var panelRecord = objCell.GetComponent<UiOffLineGameRecordPanel>();
            if (panelRecord == null)
            {
                UiLogic.RemovePanel(objCell);
                return null;
            }

            panelRecord.UiLogic = UiLogic;
            panelRecord.Init();
            // true selects the short text used in the main window; nIndex must lie within
            // ltRecentRecord, whose count was handed to RefreshCellCount.
            panelRecord.SetData(OffLineGameInfo.ltRecentRecord[nIndex], true);

            return objCell;
        }

        /// <summary>
        /// Same pooling as OnSetUpRecord, but with the player row prefab and the sorted
        /// ltFriendInfos as data.
        /// </summary>
        private GameObject OnSetUpFriendItem(int nIndex)
        {
            GameObject objCell = null;

            if (m_listControlFriend.CellQueue.Count > 0)
            {
                objCell = m_listControlFriend.CellQueue.Dequeue();
            }
            else
            {
                objCell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineWindow_PlayerList.prefab", m_listControlFriend.transform);
            }
            if (objCell == null)
            {
                return null;
            }

            var panelFriendItem = objCell.GetComponent<UiOffLineGameFriendItemPanel>();
            if (panelFriendItem == null)
            {
                UiLogic.RemovePanel(objCell);
                return null;
            }

            panelFriendItem.UiLogic = UiLogic;
            panelFriendItem.Init();
            panelFriendItem.SetData(ltFriendInfos[nIndex]);

            return objCell;
        }

        //祝福记录返回刷新
        private void OnMainInfoRefresh()
        {
            SetPage();
        }

        //好友列表数据返回刷新
        private void OnBlessRefresh(int nRoleId)
        {
            if (OffLineGameInfo == null)
            {
                return;
            }

            OnLeftTimeRefresh(OffLineGameInfo.nLeftTime);

            //设置祝福记录
            if (m_listControlRecord != null && OffLineGameInfo.ltRecentRecord != null)
            {
                m_listControlRecord.RefreshCellCount(OffLineGameInfo.ltRecentRecord.Count);
            }
            RefreshFriendList();
        }

        //自动购买设置返回
        private void OnAutoBuyRefresh(bool bIsAutoBuy)
        {
            // Shows the stored flag from OffLineGameInfo rather than the event argument.
            if (m_toggleAutoBuy != null && OffLineGameInfo!=null)
            {
                m_toggleAutoBuy.Set(OffLineGameInfo.bIsAutoBuy);
            }
            
        }

        //剩余时间刷新
        private void OnLeftTimeRefresh(int nLeftTime)
        {
            OffLineGameConfigData offlineGameConfig = OffLineGameConfigData.Get();
            if (OffLineGameInfo == null || offlineGameConfig == null)
            {
                return;
            }

            // The text and the bar both use OffLineGameInfo.nLeftTime, treated as seconds by
            // GetHourAndMinFormatChinese.
            SetLabelText(m_labelLeftTime, CTools.GetTextByStrID(90171370, GetHourAndMinFormatChinese(OffLineGameInfo.nLeftTime)));
            if (m_progressBar != null)
            {
                // max_storage_time is multiplied by 60 before dividing; e.g. max_storage_time 10
                // and 300 left give 300 / 600 = 0.5.
                m_progressBar.value = (float)OffLineGameInfo.nLeftTime / (offlineGameConfig.max_storage_time * 60);
            }
        }

        private void OnClickHelp(GameObject go)
        {
            m_iLogic.OnClickHelp();
        }

        private void OnClickDetail(GameObject go)
        {
            m_iLogic.OnClickDetailRecord();
        }

        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        private void OnClickAdd(GameObject go)
        {
            m_iLogic.OnClickAdd();
        }

        private void OnClickToggleAutoBuy(GameObject go)
        {
            // The request asks for the opposite of the stored flag, not the toggle's own state;
            // the shown toggle is set from stored data again by OnAutoBuyRefresh and SetPage.
            if (OffLineGameInfo!=null)
            {
                m_iLogic.OnSetAutoBuy(!OffLineGameInfo.bIsAutoBuy);
            }
        }

        private void OnClickToggleFriend(GameObject go)
        {
            m_bIsUnion = false;
            RefreshToggleAndList();
        }

        private void OnClickToggleUnion(GameObject go)
        {
            m_bIsUnion = true;
            RefreshToggleAndList();
        }


        /// <summary>
        /// Splits seconds into whole hours and leftover minutes and drops the remaining seconds:
        /// 3725 gives 1 hour, leaves 125 seconds, gives 2 minutes, and 5 seconds are lost. Both
        /// parts are always joined, so 0 hours still produces an hours part.
        /// </summary>
        public string GetHourAndMinFormatChinese(int nSeconds)
        {
            int hours = nSeconds / 3600;        //小时
            nSeconds %= 3600;        		    //余秒
            int minutes = nSeconds / 60;		//多少分钟

            string stringTime = string.Empty;
            string stringMin = string.Empty;
            stringTime = CTools.GetTextByStrID(90091361, hours);//{0}小时
            stringMin = CTools.GetTextByStrID(90091362, minutes);//{0}分钟

            return stringTime + stringMin;
        }

    }

}
