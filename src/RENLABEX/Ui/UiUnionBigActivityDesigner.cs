/*
 * Runs the union big-activity window: a recycled list of activity items plus a single detail panel
 * placed under m_uiDetailRoot. ShowFinished takes the activity list from LogicUnion, sizes the
 * list control and selects the activity whose id matches CurrentOpenActivityId, or the first
 * activity when that id is zero. SetupObj builds list cells on demand and reuses dequeued cells,
 * and the list control hands cells back through ReleaseActiveItemList. An item click, or a
 * union-order or dungeon red-point event, rebuilds the detail panel; Release tears down the detail
 * panel, the list and both event subscriptions.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{

    public class UiUnionBigActivityDesigner : NGUIDesignerBase
    {
        public UIScrollView m_uiScrolView;
        public RENLABEXListControl m_uiListControl;
        public GameObject m_uiDetailRoot;

        /// <summary>
        /// Cast from UiLogic in Init, so this designer only works under a UiUnionBigActiviteLogic.
        /// </summary>
        private UiUnionBigActiviteLogic m_iUiLogic;
        /// <summary>
        /// Shared reference to LogicUnion.UnionBigActivityInfo, assigned in ShowFinished; SetupObj
        /// and RefreshDefaultDtial index into it and depend on it being set first.
        /// </summary>
        private System.Collections.Generic.List<CUnionActivityInfo> activeInfoList;
        /// <summary>
        /// At most one detail panel exists at a time; ShowDetail releases the old one before it
        /// creates a new one.
        /// </summary>
        private UiUnionBigActivityDetailBasePanel m_aDetailPanel;

        public override void Init()
        {
            m_iUiLogic = (UiUnionBigActiviteLogic)UiLogic;
            //代码里会调用初始化
            base.Init();
            if (m_uiListControl != null)
            {
                m_uiListControl.m_uiScrollView = m_uiScrolView;
                m_uiListControl.EventSetupObj = SetupObj;
            }

            // Both events go to the same handler, which refreshes the detail without scrolling the
            // list; Release removes both subscriptions.
            m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderActivity += ChangeUnionOrderRedPointState;
            m_iUiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint += ChangeUnionOrderRedPointState;
        }

        public override void Release()
        {
            if (m_aDetailPanel != null)
            {
                m_aDetailPanel.Release();
                m_iUiLogic.RemovePanel(m_aDetailPanel.gameObject);
                m_aDetailPanel = null;
            }
            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj -= SetupObj;
                m_uiListControl.Release(ReleaseActiveItemList);
            }
            m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderActivity -= ChangeUnionOrderRedPointState;
            m_iUiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint -= ChangeUnionOrderRedPointState;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_iUiLogic != null)
            {
                activeInfoList = m_iUiLogic.MoudlePlay.LogicUnion.UnionBigActivityInfo;
            }
            m_uiListControl.RefreshCellCount(activeInfoList.Count, true, true);
            RefreshDefaultDtial();
        }

        //SetupObj 有listControl管理回收，在Release统一释放
        private GameObject SetupObj(int nindex)
        {
            GameObject unionActiveItem = null;
            // A cell from the list control's queue is reused before a new prefab is loaded. Either
            // way, the item panel is initialised again and bound to activeInfoList[nindex].
            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0)
            {
                unionActiveItem = m_uiListControl.CellQueue.Dequeue();
            }
            if (unionActiveItem == null)
            {
                unionActiveItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_model.prefab", m_uiListControl.transform);
            }
            if (unionActiveItem != null)
            {
                var itemLogic = unionActiveItem.GetComponent<UiUnionBigActivityItemPanel>();
                if (itemLogic != null)
                {
                    itemLogic.UiLogic = UiLogic;
                    itemLogic.Init();
                    // Plain assignment replaces any earlier handler, so a reused cell never ends
                    // up with more than one click handler.
                    itemLogic.EventOnActiveItemClick = OnActivityitemClick;
                    itemLogic.SetUp(activeInfoList[nindex]);
                }
            }
            return unionActiveItem;
        }

        //任务状态变化时
        private void ChangeUnionOrderRedPointState()
        {
            RefreshDefaultDtial(false);
        }

        /// <summary>
        /// A zero id means nothing has been chosen yet, so the first activity is picked and
        /// recorded. Otherwise the matching activity is marked viewed and shown, and the list
        /// scrolls to it only when resetPos is true. Example: with id 0 and a list of ids [5, 7],
        /// CurrentOpenActivityId becomes 5 and activity 5 is shown.
        /// </summary>
        private void RefreshDefaultDtial(bool resetPos = true)
        {
            if (m_iUiLogic.CurrentOpenActivityId == 0)
            {
                m_iUiLogic.CurrentOpenActivityId = activeInfoList[0].ActiveId;
                activeInfoList[0].IsViewed = true;
                ShowDetail(activeInfoList[0]);
            }
            else
            {
                for (var i = 0; i < activeInfoList.Count; i++)
                {
                    if (m_iUiLogic.CurrentOpenActivityId == activeInfoList[i].ActiveId)
                    {
                        activeInfoList[i].IsViewed = true;
                        ShowDetail(activeInfoList[i]);

                        if (resetPos)
                            m_uiListControl.GotoIndex(i);
                    }
                }
            }
            // Redraws the visible cells so that changes to IsViewed appear in the list.
            m_uiListControl.Refresh(false);
        }

        private void ShowDetail(CUnionActivityInfo activityInfo)
        {
            if (m_uiDetailRoot == null)
            {
                return;
            }

            if (m_aDetailPanel != null)
            {
                m_aDetailPanel.Release();
                m_iUiLogic.RemovePanel(m_aDetailPanel.gameObject);
                m_aDetailPanel = null;
            }

            GameObject detailGo = null;
            // Boss activities load the boss prefab; Guwu and every other type load the WuZi
            // prefab.
            switch ((E_UnionActivityType)((AData<UnionActivityData>)activityInfo.ActivityData).iId)//这里最好不要改！！！
            {
                case E_UnionActivityType.Boss:
                    detailGo = m_iUiLogic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_UnionBoss.prefab", m_uiDetailRoot.transform);
                    break;
                case E_UnionActivityType.Guwu:
                    detailGo = m_iUiLogic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_WuZi.prefab", m_uiDetailRoot.transform);
                    break;
                default:
                    detailGo = m_iUiLogic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_WuZi.prefab", m_uiDetailRoot.transform);
                    break;
            }

            if (detailGo != null)
            {
                m_aDetailPanel = detailGo.GetComponent<UiUnionBigActivityDetailBasePanel>();
                // Resets position and scale so the new panel sits at the detail root's origin.
                detailGo.transform.localPosition = Vector3.zero;
                detailGo.transform.localScale = Vector3.one;
            }

            if (m_aDetailPanel != null)
            {
                m_aDetailPanel.UiLogic = UiLogic;
                m_aDetailPanel.Init();
                m_aDetailPanel.SetUpInfo(activityInfo);
            }

            // Rechecks the red point after the activity has been marked viewed and its detail
            // shown.
            m_iUiLogic.MoudlePlay.LogicRedPoint.CheckUnionBigActivityRedPoint();
        }

        private void OnActivityitemClick(CUnionActivityInfo activityInfo)
        {
            // Clicking the activity that is already shown does nothing, so its detail panel is not
            // rebuilt.
            if (m_aDetailPanel != null
                && m_aDetailPanel.UnionActivityId == activityInfo.ActiveId)
            { return; }
            ShowDetail(activityInfo);
        }

        //ReleaseOne 为 listControl释放时的回调
        public void ReleaseActiveItemList(GameObject aObj)
        {
            var itemPanel = aObj.GetComponent<UiUnionBigActivityItemPanel>();
            if (itemPanel != null)
            {
                itemPanel.Release();
            }
            m_iUiLogic.RemovePanel(aObj);
        }
    }
}
