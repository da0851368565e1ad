/*
 * A table of activity item panels for the union main window. Setup releases the current items,
 * then ToolsForUI.AddPanelList builds one item per activity from a prefab under the table; each
 * item gets the logic object, is initialised, has its click forwarded to OnActiveItemClick and is
 * filled with the activity at its index. UpdateUnionActiveInfo refreshes a single item by activity
 * id, and RefreshActivityEffectState switches effects for configured ids. Init must run before
 * Setup so that the logic handed to each item is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// item组
    /// </summary>
    public class UiUnionMainWindowActivityGroupItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("一个Table")]
        public UITable m_uiTable = null;
        UiUnionMainLogic m_iUiLogic = null;
        /// <summary>
        /// Created on the first Setup, so it is null until then.
        /// </summary>
        List<UiUnionMainWindowActivityItemPanel> m_ltActivityItems = null;
        public override void Init()
        {
            // The cast gives null when UiLogic is not a UiUnionMainLogic, and that null is then
            // handed to every item.
            m_iUiLogic = UiLogic as UiUnionMainLogic;
            base.Init();
        }

        static NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionMainWindowActivityItemPanel> amd;
        public void Setup(List<RENLABEX.Game.CUnionActivityInfo> activityinfo)
        {
            ReleaseRecentItemList();
            if (m_ltActivityItems == null)
            {
                m_ltActivityItems = new List<UiUnionMainWindowActivityItemPanel>();
            }
            // The callback indexes the captured activityinfo list with nindex, so it relies on the
            // item count passed below being activityinfo.Count.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionMainWindowActivityItemPanel> delegateNGUIDesignerUpdateItem = delegate(UiUnionMainWindowActivityItemPanel aPanel, int nindex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = this.m_iUiLogic;
                    aPanel.Init();
                    aPanel.EventOnItemBtnClick = OnActivityitemBtnClick;
                    aPanel.SetupActiveItemInfo(activityinfo[nindex]);
                }
            };
            if (m_uiTable != null && activityinfo != null)
            {
                ToolsForUI.AddPanelList<UiUnionMainWindowActivityItemPanel>(ref m_ltActivityItems,m_iUiLogic, 
                    activityinfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_ActivityModel.prefab", m_uiTable.transform, delegateNGUIDesignerUpdateItem);
            }
            // The table is repositioned even when no activities were given, so the cleared layout
            // is refreshed.
            if(m_uiTable != null)
                m_uiTable.Reposition();
        }

        /// <summary>
        /// 释放item
        /// </summary>
        private void ReleaseRecentItemList()
        {
            // Each old item's own Release runs here, which also removes the event subscriptions
            // that item added in its Init.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiUnionMainWindowActivityItemPanel> delegateNGUIDesignerUpdateItem = delegate(UiUnionMainWindowActivityItemPanel aPanel, int nIndex)
            {
                if (aPanel != null)
                {
                    aPanel.Release();
                }
            };
            ToolsForUI.ClearPanelList<UiUnionMainWindowActivityItemPanel>(ref m_ltActivityItems, this.UiLogic, delegateNGUIDesignerUpdateItem);
        }
        /// <summary>
        /// Clicks carrying no activity data are not passed on to the logic.
        /// </summary>
        private void OnActivityitemBtnClick(RENLABEX.Data.UnionActivityData activityData)
        {
            if (activityData != null)
            {
                m_iUiLogic.OnActiveItemClick(activityData);
            }
        }

        /// <summary>
        /// Expects Setup to have run, since it reads the list's Count directly; only the first item
        /// with the same ActiveId is refreshed, and no match changes nothing.
        /// </summary>
        public void UpdateUnionActiveInfo(RENLABEX.Game.CUnionActivityInfo activeInfo)
        {
            int count = m_ltActivityItems.Count;
            for (int i = 0; i < count; i++)
            {
                if(m_ltActivityItems[i].UnionActiveInfo.ActiveId == activeInfo.ActiveId)
                {
                    m_ltActivityItems[i].SetupActiveItemInfo(activeInfo);
                    return;
                }
            }
        }

        public void RefreshActivityEffectState(bool state)
        {
            // Before the first Setup there are no items to change.
            if(m_ltActivityItems == null)
            {
                return;
            }
            // Sets the effect to state for every item whose activity id appears in the configured list.
            // Items not in the list keep their current effect state.
            int[] ActivityData = RENLABEX.Data.UnionConfigData.GetData().greet_interface_activity_id;
            if(ActivityData != null)
            {
                for(int i=0;i<ActivityData.Length;i++)
                {
                    for(int j=0;j<m_ltActivityItems.Count;j++)
                    {
                        if(m_ltActivityItems[j].ActivityData != null && m_ltActivityItems[j].ActivityData.iId == ActivityData[i])
                        {
                            m_ltActivityItems[j].SetPanelItemEffectState(state);
                            // Only the first item matching each configured id is updated.
                            break;
                        }
                    }
                }
            }
        }
        public override void Release()
        {
            // Items are released before the base panel so their subscriptions are removed first.
            ReleaseRecentItemList();
            base.Release();
        }
    }
}
