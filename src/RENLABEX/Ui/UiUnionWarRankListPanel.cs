/*
 * Small ranking panel in the main window's left area during a union war, showing the top five of
 * either all players or the player's own union, plus the player's own row. Show registers the
 * handler for message 1310 and selects the All tab. While the world type is 12, Update sends a
 * rank request for the current tab every 1500 TickCount units, or at once after a tab change.
 * Responses for other tabs are dropped; matching ones are copied into cached lists capped at five
 * entries and drawn into pooled rows from GetItem, while the self entry fills the personal row.
 * Hide unregisters the handler and drops cached data, and Release also removes the pooled rows.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteNet;
using System;
using ProtoBuf;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using LiteCommon.Coroutine;
using message;

using RENLABEX.Data;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionWarRankListPanel : UiMainWndLeftSubPanel
    {
        /// <summary>
        /// Each value is cast to int for a request's listType and compared against a response's
        /// listType.
        /// </summary>
        public enum E_PanelState
        {
            None = -1,
            /// <summary>
            /// 所有人
            /// </summary>
            All = 0,
            /// <summary>
            /// 公会
            /// </summary>
            Union = 1,
            /// <summary>
            /// 自己
            /// </summary>
            Self = 2,
        }
        /// <summary>
        /// Copy of one UnionBattleRankInfo entry; SetUp refreshes an existing instance in place so
        /// cached lists can be reused.
        /// </summary>
        public class UnionWarRankInfo
        {
            private int rank;
            private int roleId;
            private string roleName;
            private int num1;
            private int points1;
            private int unionId;

            public UnionWarRankInfo(UnionBattleRankInfo info) {
                SetUp(info);
            }

            public int Rank
            {
                get
                {
                    return rank;
                }

                set
                {
                    rank = value;
                }
            }

            public int RoleId
            {
                get
                {
                    return roleId;
                }

                set
                {
                    roleId = value;
                }
            }

            public string RoleName
            {
                get
                {
                    return roleName;
                }

                set
                {
                    roleName = value;
                }
            }

            public int Num1
            {
                get
                {
                    return num1;
                }

                set
                {
                    num1 = value;
                }
            }

            public int Points1
            {
                get
                {
                    return points1;
                }

                set
                {
                    points1 = value;
                }
            }

            public int UnionId
            {
                get
                {
                    return unionId;
                }

                set
                {
                    unionId = value;
                }
            }

            public void SetUp(UnionBattleRankInfo info) {
                this.roleId = info.roleId;
                this.rank = info.rank;
                this.roleName = info.name;
                // killNum is stored as Num1 and battlePoint as Points1.
                this.num1 = info.killNum;
                this.points1 = info.battlePoint;
                this.unionId = info.unionId;
            }
        }

        [SerializeField]
        [Tooltip("我方公会排行")]
        public UIToggle unionToggle;

        [SerializeField]
        [Tooltip("双方全部排行")]
        public UIToggle allToggle;

        [SerializeField]
        [Tooltip("滚动列表")]
        private UIScrollView m_aScrollView;

        [SerializeField]
        [Tooltip("table挂点")]
        public UITable rankList;

        [SerializeField]
        [Tooltip("个人信息")]
        public UiUnionWarRankListItem myRankInfo;

        [SerializeField]
        [Tooltip("排行榜点击collider")]
        private GameObject m_aObjClick;

        private UiMainWndLeftLogic m_Logic;


        /// <summary>
        /// Null until the first response of their type arrives, and again after Hide.
        /// </summary>
        List<UnionWarRankInfo> allPInfoList;
        List<UnionWarRankInfo> unionInfoList;
        UnionWarRankInfo selfInfo;

        /// <summary>
        /// Row pool; it only grows, up to the five rows RefreshRankInfo asks for, until Release
        /// removes every row.
        /// </summary>
        List<UiUnionWarRankListItem> itemList = new List<UiUnionWarRankListItem>();

        /// <summary>
        /// Update casts this to int for the request, so until the first SwitchState finishes the
        /// request carries -1.
        /// </summary>
        E_PanelState m_eState = E_PanelState.None;

        int m_nLastTick = 0;

        /// <summary>
        /// Forces the next Update to send regardless of elapsed time; SwitchState sets it on a tab
        /// change and Update clears it when sending.
        /// </summary>
        bool m_bQuick = false;
        public override void Init()
        {
            base.Init();
            // Direct cast, so a UiLogic of any other type throws InvalidCastException here.
            m_Logic = (UiMainWndLeftLogic)UiLogic;
        }

        public bool IsShowing
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        public override void Show()
        {
            base.Show();
            if(m_aScrollView != null) {
                UIPanel tmpUIPanel = m_aScrollView.GetComponent<UIPanel>();
                if(tmpUIPanel != null) {
                    // Places the scroll view's panel one depth above the window so the rows draw
                    // on top of it.
                    tmpUIPanel.depth = m_Logic.WindowDepth + 1;
                }
            }
            ToolsForUI.AddClickEvent(m_aObjClick,OnClickOpenDetailRank);

            if(unionToggle != null) {
                ToolsForUI.AddClickEvent(unionToggle.gameObject,OnClickUnion);
            }
            if(allToggle != null) {
                ToolsForUI.AddClickEvent(allToggle.gameObject,OnClickAll);
            }
            // Unregisters before registering so repeated Show calls leave a single handler.
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerKillList1310>(1310,OnUnionWarKillList);
            ATPackage.Instance.RegistResponseCallback<SDemonTowerKillList1310>(1310,OnUnionWarKillList);

            // Every Show starts on the All tab.
            OnClickAll(null);
        }

        public override void Hide()
        {
            base.Hide();
            selfInfo = null;
            allPInfoList = null;
            unionInfoList = null;
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerKillList1310>(1310,OnUnionWarKillList);
        }

        public UiUnionWarRankListItem GetItem(int _Index) {
            // Creates rows until the index exists, laying out the table after each one; for
            // example, with two rows and index 4, three rows are created.
            while(itemList.Count < _Index + 1) {
                GameObject itemObj = m_Logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_UnionFightList_model.prefab",rankList.transform);
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;

                UiUnionWarRankListItem item = itemObj.GetComponent<UiUnionWarRankListItem>();
                item.Init();
                itemList.Add(item);
                rankList.Reposition();
                if(m_aScrollView != null) {
                    m_aScrollView.ResetPosition();
                }
            }
            return itemList[_Index];
        }

        public override void Release()
        {
            Hide();
            for(int ii = 0; ii < itemList.Count; ii++) {
                if(m_Logic != null) {
                    m_Logic.RemovePanel(itemList[ii].gameObject);
                }
            }
            itemList.Clear();
            base.Release();
        }

        private void RefreshRankInfo(List<UnionWarRankInfo> _List) {
            // Five fixed slots. With a list of 3 and a pool of 5, rows 0 to 2 are filled and rows
            // 3 and 4 are hidden; slots that have no row yet are not created just to be hidden.
            for(int ii = 0; ii < 5; ii++) {
                if(ii < _List.Count) {
                    UiUnionWarRankListItem item = GetItem(ii);
                    item.Show();
                    item.SetData(_List[ii]);
                    // The name turns red when the entry's union differs from the player's own
                    // union.
                    item.SetColorRed(!(_List[ii].UnionId == m_Logic.MoudlePlay.LogicUnionWar.UnionWarBattleInfo.SelfUnionId));
                } else if(ii < itemList.Count) {
                    UiUnionWarRankListItem item = GetItem(ii);
                    item.Hide();
                }
            }
        }

        private void OnUnionWarKillList(SDemonTowerKillList1310 _Message)
        {
            // Responses with isAll equal to 1 are not handled by this panel.
            if(_Message.isAll == 1) {
                return;
            }
            // A destroyed Unity object compares equal to null, so this stops handling on a
            // destroyed panel.
            if(this.gameObject == null) {
                return;
            }
            if(this.gameObject.activeSelf == false) {
                return;
            }

            // Self passes the next check, but the switch gives it no list, so only the personal
            // row is updated.
            E_PanelState state = (E_PanelState)_Message.listType;
            // Drops lists for a tab that is no longer selected; Self passes this check and only
            // updates the personal row because it has no list.
            if(state != m_eState && state != E_PanelState.Self) {
                return;
            }

            List<UnionWarRankInfo> tempxx = null;
            switch((E_PanelState)_Message.listType) {
                case E_PanelState.All:
                if(allPInfoList == null) {
                    allPInfoList = new List<UnionWarRankInfo>();
                }
                tempxx = allPInfoList;
                break;
                case E_PanelState.Union:
                if(unionInfoList == null) {
                    unionInfoList = new List<UnionWarRankInfo>();
                }
                tempxx = unionInfoList;
                break;
                default:
                break;
            }
            if(tempxx != null) {
                // Only the first five entries are used. With 3 entries and a cache of 5, entries 0
                // to 2 are updated in place and 3 and 4 are removed below.
                int tempxxIndexNow = _Message.killInfos.Count;
                tempxxIndexNow = tempxxIndexNow <= 5 ? tempxxIndexNow : 5;
                for(int ii = 0; ii < tempxxIndexNow; ii++) {
                    if(tempxx.Count <= ii) {
                        tempxx.Add(new UnionWarRankInfo(_Message.killInfos[ii]));
                    } else {
                        tempxx[ii].SetUp(_Message.killInfos[ii]);
                    }
                }
                int tempxxMax = tempxx.Count;
                if(tempxxMax > tempxxIndexNow) {
                    // Removes from the end so the remaining indexes stay valid.
                    for(int ii = tempxxMax - 1; ii >= tempxxIndexNow; ii--) {
                        tempxx.RemoveAt(ii);
                    }
                }
                RefreshRankInfo(tempxx);
            }

            // A response without myself keeps the previous self entry.
            if(_Message.myself != null) {
                if(selfInfo == null) {
                    selfInfo = new UnionWarRankInfo(_Message.myself);
                } else {
                    selfInfo.SetUp(_Message.myself);
                }
            }
            if(myRankInfo != null) {
                if(selfInfo != null) {
                    CTools.SetActive(myRankInfo.gameObject,true);
                    myRankInfo.SetData(selfInfo);
                } else {
                    // With no self entry at all, the personal row is cleared and hidden.
                    myRankInfo.Release();
                    CTools.SetActive(myRankInfo.gameObject,false);
                }
            }
        }

        void OnClickOpenDetailRank(GameObject go)
        {
            m_Logic.MoudlePlay.LogicUnionWar.SendRequestUnionWarRankListMsg(0,1);
        }

        void OnClickUnion(GameObject go)
        {
            CoroutineManager.Instance.StartCoroutineSingle(SwitchState(E_PanelState.Union));
        }

        void OnClickAll(GameObject go)
        {
            CoroutineManager.Instance.StartCoroutineSingle(SwitchState(E_PanelState.All));
        }

        void Update()
        {
            if(m_Logic == null) {
                return;
            }
            // Polling runs only while the world template's world_type is 12.
            if(m_Logic.MoudlePlay.World.DatWorldTemplate.world_type != 12) {
                return;
            }
            // For example, with the last send at 1000 and TickCount now at 2600, 1600 exceeds 1500
            // and a request is sent.
            if(CTools.TickCount() - m_nLastTick > 1500 || m_bQuick) {
                m_bQuick = false;
                m_nLastTick = CTools.TickCount();
                CRequestUnionBattlePointList1309 _tempMsg = new CRequestUnionBattlePointList1309();
                _tempMsg.listType = (int)m_eState;
                ATPackage.Instance.SendToServer(_tempMsg,CGameMaster.Instance.MoudlePlay.Master.NetGame);
            }
        }

        System.Collections.IEnumerator SwitchState(E_PanelState _State) {
            // Waits one frame before the new tab is applied.
            yield return null;
            // Only a real change forces an immediate request; selecting the current tab again
            // waits for the normal interval.
            if(this.m_eState != _State) {
                m_bQuick = true; //m_bQuick设置为可以发送
            }
            // The matching toggle is set so the visible tab follows the state.
            this.m_eState = _State;
            if(m_eState == E_PanelState.Union) {
                if(unionToggle != null) {
                    unionToggle.Set(true);
                }
            } else if(m_eState == E_PanelState.All) {
                if(allToggle != null) {
                    allToggle.Set(true);
                }
            }
        }
    }
}
