/*
 * Drives a side panel that lists up to five entries of the new union war ranking, with one view
 * for the player's own union and one for both sides, plus a row for the player's own rank. Init
 * subscribes to the rank refresh event, and Show wires the click handlers and starts on the
 * both-sides view. A tab click schedules SwitchState, which changes the requested list type one
 * frame later. While the player is in battle, Update sends a list request every 1500 ticks, or at
 * once after the type changes. Each refresh event fills the pooled rows from the matching list and
 * then the self row from cached self info; Hide clears that cache and Release unsubscribes and
 * removes the rows.
 */
using RENLABEX.Game;
using LiteCommon.Coroutine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{

    [BomberUiPanelEditor]
    public class UiMainWndLeftNewUnionWarPanel : UiMainWndLeftSubPanel
    {
        
        [SerializeField]
        [Tooltip("我方公会排行")]
        public UIToggle unionToggle;

        [SerializeField]
        [Tooltip("双方全部排行")]
        public UIToggle allToggle;

        [SerializeField]
        [Tooltip("滚动列表")]
        private UIScrollView m_aScrollView = null;

        [SerializeField]
        [Tooltip("table挂点")]
        public UITable rankList = null;

        [SerializeField]
        [Tooltip("个人信息")]
        public UiSimpleRankListItemInfoPanel myRankInfo = null;


        [SerializeField]
        [Tooltip("排行榜点击collider")]
        private GameObject m_aObjClick = null;

        private UiMainWndLeftLogic m_Logic;

        private List<UiSimpleRankListItemInfoPanel> itemList = new List<UiSimpleRankListItemInfoPanel>();

        /// <summary>
        /// Starts at -1, outside the named list types, so the first SwitchState always counts as a
        /// change and sets m_bQuick; refresh events that carry -1 are ignored.
        /// </summary>
        private E_REQUESTLIST_TYPE m_eState = (E_REQUESTLIST_TYPE)(-1);

        /// <summary>
        /// Cached by RefreshRankInfo after each list refresh and cleared on Hide;
        /// RefreshSelfRankInfo shows or hides the self row depending on whether it is null.
        /// </summary>
        private CNewUnionWarSimpleRankInfo selfInfo;

        /// <summary>
        /// Tick of the last request sent from Update; polling waits until more than 1500 ticks have
        /// passed since this value.
        /// </summary>
        private int m_nLastTick;

        /// <summary>
        /// Set when the list type actually changes, so the next Update sends a request without
        /// waiting for the interval.
        /// </summary>
        private bool m_bQuick;

        public override void Init()
        {
            base.Init();
            m_Logic = (UiMainWndLeftLogic)UiLogic;
            // Removing the handler before adding it keeps it registered once even if Init runs
            // again.
            m_Logic.MoudlePlay.LogicNewUnionWar.EventSimpleRankRefresh -= RefreshRankListInfo;
            m_Logic.MoudlePlay.LogicNewUnionWar.EventSimpleRankRefresh += RefreshRankListInfo;
        }

        public bool IsShowing { get { return gameObject.activeSelf; } }

        public override void Show()
        {
            base.Show();
            if (m_aScrollView != null)
            {
                UIPanel panel = m_aScrollView.GetComponent<UIPanel>();
                if (panel != null)
                {
                    // One above the window depth, so the scroll view's panel draws over the
                    // window.
                    panel.depth = m_Logic.WindowDepth + 1;
                }
            }
            ToolsForUI.AddClickEvent(m_aObjClick, OnClickOpenDetailRank);
            if (unionToggle != null)
            {
                ToolsForUI.AddClickEvent(unionToggle.gameObject, OnClickUnion);
            }
            if (allToggle != null)
            {
                ToolsForUI.AddClickEvent(allToggle.gameObject, OnClickAll);
            }
            // Every Show starts on the both-sides list; the handler ignores its argument, so null
            // is passed.
            OnClickAll(null);
        }

        public override void Hide()
        {
            base.Hide();
            selfInfo = null;
        }

        public UiSimpleRankListItemInfoPanel GetItem(int index)
        {
            // Grows the pool lazily until it holds index + 1 rows; for example, GetItem(2) on an
            // empty pool creates three rows in turn.
            while (itemList.Count < index + 1)
            {
                GameObject o = m_Logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/mainLeftListwindow_UnionGuildBattleList_model.prefab", rankList.transform);
                if (o == null)
                {
                    // Stops growing if the prefab could not be added.
                    break;
                }
                o.transform.localPosition = Vector3.zero;
                o.transform.localScale = Vector3.one;
                UiSimpleRankListItemInfoPanel item = o.GetComponent<UiSimpleRankListItemInfoPanel>();
                if (item != null)
                {
                    item.Init();
                    itemList.Add(item);
                }
                // Re-lays out the table and resets the scroll after each new row, so rows stay in
                // order and the view returns to its start.
                rankList.Reposition();
                if (m_aScrollView != null)
                {
                    m_aScrollView.ResetPosition();
                }
            }
            // When creation stops short of index, null is returned even if earlier items exist.
            return index < itemList.Count ? itemList[index] : null;
        }

        public override void Release()
        {
            base.Release();
            m_Logic.MoudlePlay.LogicNewUnionWar.EventSimpleRankRefresh -= RefreshRankListInfo;
            // Each pooled row's object is handed back to the logic for removal, and the pool is
            // then emptied.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (m_Logic != null)
                {
                    m_Logic.RemovePanel(itemList[i].gameObject);
                }
            }
            itemList.Clear();
        }

        private void RefreshRankListInfo(E_REQUESTLIST_TYPE type)
        {
            if (type == (E_REQUESTLIST_TYPE)(-1))
            {
                return;
            }
            if (type == E_REQUESTLIST_TYPE.E_RLT_SELF_UNION)
            {
                // Both list types follow the same steps: fill the rows from the matching list,
                // then refresh the self row.
                RefreshRankInfo(m_Logic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.SelfUnionPlayeRankItemInfoList);
                RefreshSelfRankInfo();
            }
            else if (type == E_REQUESTLIST_TYPE.E_RLT_EVERY_ONE)
            {
                RefreshRankInfo(m_Logic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.AllPlayeRankItemInfoList);
                RefreshSelfRankInfo();
            }
        }

        private void RefreshRankInfo(List<CNewUnionWarSimpleRankInfo> list)
        {
            if(list == null)
            {
                return;
            }
            // There are always five row slots. Slots past the list length only hide rows that
            // already exist and never create new ones; for example, a 3-entry list with 5 pooled
            // rows shows rows 0–2 and hides rows 3–4.
            for (int i = 0; i < 5; ++i)
            {
                if (i < list.Count)
                {
                    UiSimpleRankListItemInfoPanel item = GetItem(i);
                    if (item != null)
                    {
                        item.Show();
                        item.SetData(list[i]);
                        // Rows whose union is not the battle's owner union are shown in red.
                        item.SetColorRed(list[i].UnionId != m_Logic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.OwnerUnionId);
                    }
                }
                else if (i < itemList.Count)
                {
                    UiSimpleRankListItemInfoPanel item = GetItem(i);
                    if (item != null)
                    {
                        item.Hide();
                    }
                }
            }
            // The self info is read on every non-null list refresh, even when the list is shorter
            // than five.
            selfInfo = m_Logic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.SelfRankItemInfo;
        }

        private void RefreshSelfRankInfo()
        {
            if (myRankInfo != null)
            {
                if (selfInfo != null)
                {
                    CTools.SetActive(myRankInfo.gameObject, true);
                    myRankInfo.SetData(selfInfo);
                }
                else
                {
                    // When there is no self info, the self row is released before it is
                    // deactivated.
                    myRankInfo.Release();
                    CTools.SetActive(myRankInfo.gameObject, false);
                }
            }
        }

        private void OnClickOpenDetailRank(GameObject go)
        {
            m_Logic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarDetailRankLogic.Open();
        }

        private void OnClickUnion(GameObject go)
        {
            // The switch runs through a coroutine, so it takes effect one frame after the click.
            CoroutineManager.Instance.StartCoroutineSingle(SwitchState(E_REQUESTLIST_TYPE.E_RLT_SELF_UNION), null);
        }

        private void OnClickAll(GameObject go)
        {
            CoroutineManager.Instance.StartCoroutineSingle(SwitchState(E_REQUESTLIST_TYPE.E_RLT_EVERY_ONE), null);
        }

        void Update()
        {
            if (m_Logic == null || !m_Logic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle)
            {
                return;
            }
            // For example, if the last request was at tick 10000, the next one is sent once
            // TickCount passes 11500, or sooner if m_bQuick is set.
            if (CTools.TickCount() - m_nLastTick > 1500 || m_bQuick)
            {
                m_bQuick = false;
                m_nLastTick = CTools.TickCount();
                // The request uses the current list type; the rows change only when
                // EventSimpleRankRefresh fires RefreshRankListInfo.
                m_Logic.MoudlePlay.LogicNewUnionWar.SendCRequestUnionBattleTowerPointList2240(m_eState, false);
            }

        }

        private IEnumerator SwitchState(E_REQUESTLIST_TYPE state)
        {
            //一帧后才开始切换
            yield return null;
            // Only a real change forces an immediate request; clicking the current tab again waits
            // for the normal interval.
            if (m_eState != state)
            {
                m_bQuick = true;
            }
            m_eState = state;
            if (m_eState == E_REQUESTLIST_TYPE.E_RLT_SELF_UNION)
            {
                if (unionToggle != null)
                {
                    // Setting the toggle keeps the tab visuals in step even when the switch comes
                    // from code, as it does in Show.
                    unionToggle.Set(true);
                }
            }
            else if (m_eState == E_REQUESTLIST_TYPE.E_RLT_EVERY_ONE)
            {
                if (allToggle != null)
                {
                    allToggle.Set(true);
                }
            }
        }
    }

}
