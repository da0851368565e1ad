/*
 * Lets the player pick one food item for the offline game and use it. Init caches the logic and
 * subscribes to the item logic's material update event, which Release removes, so Init must run
 * before Release. Each ShowFinished rebuilds the list: foods with a positive count, sorted by item
 * data id, one panel per entry, with the first panel selected automatically. If there is no food
 * the window closes. Panels report clicks back by item id, which becomes the single selection that
 * the Use button consumes one of.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 离线美食的选择使用界面
    /// </summary>
    public class UiOffLineGameUseItemListDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("table")]
        private UITable m_table;

        [SerializeField, Header("scrollView")]
        private UIScrollView m_scrollView;
        [SerializeField, Header("关闭按钮")]
        private GameObject m_objClose;

        [SerializeField, Header("使用按钮")]
        private GameObject m_objUse;

        private UiOffLineGameUseItemListLogic m_iLogic;

        private List<UiOffLineGameUseItemPanel> m_ltPanels;

        /// <summary>
        /// Source data for the panels, in the same order as m_ltPanels, because OnAddItem reads
        /// ltItemShow[nIndex] for each created panel.
        /// </summary>
        private List<ItemNeed> ltItemShow = new List<ItemNeed>();

        public override void Init()
        {
            base.Init();

            m_iLogic = base.UiLogic as UiOffLineGameUseItemListLogic;

            CLogicItem itemLogic = m_iLogic.MoudlePlay.ItemLogic;
            itemLogic.EventUpdateMaterial += OnUpdateMaterial;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objUse, OnClickUse);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetPage();
        }

        private void SetPage()
        {
            // Rebuilds ltItemShow first, since both the empty check and the panel count depend on
            // it.
            InitItemShowInfo();
            if (ltItemShow.Count > 0)
            {
                InitItemShowList();
            }
            else
            {
                //没有美食直接关了
                base.UiLogic.Close();
            }
        }

        private void InitItemShowInfo()
        {
            // Cleared so that a rebuild after an item runs out starts fresh instead of appending
            // to the old entries.
            ltItemShow.Clear();
            var itemList = m_iLogic.MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.EIT_Food);
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Length; i++)
                {
                    var item = itemList[i];
                    // Null slots and zero counts are skipped, so every shown entry has at least
                    // one item.
                    if (item != null && item.nCount > 0)
                    {
                        ltItemShow.Add(new ItemNeed(item.nModelId, item.nCount));
                    }
                }

                if (ltItemShow.Count > 1)
                {
                    // Descending by item data id; for example, ids 3001, 3005, 3002 become 3005,
                    // 3002, 3001.
                    ltItemShow.Sort((ItemNeed x, ItemNeed y) =>
                    {
                        return y.nItemDataID.CompareTo(x.nItemDataID);
                    });
                }
            }
        }

        /// <summary>
        /// 0 means nothing is selected, and OnClickUse does nothing in that state.
        /// </summary>
        private int m_currentSelcetItemId = 0;
        /// <summary>
        /// 初始化选择列表
        /// </summary>
        private void InitItemShowList()
        {
            // Cleared before the panels are rebuilt so that an id from the old list is not kept if
            // the first-panel click below does not happen.
            m_currentSelcetItemId = 0;
            if (m_table != null)
            {
                // Creates or reuses panels to match the entry count, and OnAddItem fills each one
                // from ltItemShow by its index.
                ToolsForUI.AddPanelList(ref m_ltPanels, base.UiLogic, ltItemShow.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineCardWindow_IconList.prefab", m_table.transform, OnAddItem);
                m_table.Reposition();
            }
            if (m_scrollView != null)
            {
                m_scrollView.ResetPosition();
            }

            if (m_ltPanels != null && m_ltPanels.Count > 0)
            {
                // Clicks the first panel in code, which goes through OnClickPanelItem and selects
                // the food with the highest id.
                m_ltPanels[0].OnClick(null);
            }
        }

        public override void Release()
        {
            CLogicItem itemLogic = m_iLogic.MoudlePlay.ItemLogic;
            // Removes the handler added in Init so the item logic no longer calls into a released
            // window.
            itemLogic.EventUpdateMaterial -= OnUpdateMaterial;

            ltItemShow.Clear();
            m_currentSelcetItemId = 0;
            ToolsForUI.ClearPanelList(ref m_ltPanels, base.UiLogic);

            base.Release();
        }

        private void OnUpdateMaterial(int nItemId)
        {
            if (ltItemShow.Count == 0)
            {
                return;
            }
            // Updates for items that are not already listed are ignored, so a newly gained food
            // only appears after the next rebuild.
            ItemNeed itemNeed = ltItemShow.Find(p => p.nItemDataID == nItemId);
            if (itemNeed != null)
            {
                // The count is read back from the item logic. The panels were given these same
                // ItemNeed entries, so RefreshData below shows the new number.
                itemNeed.nNumber = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, false);
                if (itemNeed.nNumber == 0)
                {
                    //选中的美食用掉了
                    SetPage();
                }
                else
                {
                    if (m_ltPanels != null)
                    {
                        for (int i = 0; i < m_ltPanels.Count; i++)
                        {
                            m_ltPanels[i].RefreshData();
                        }
                    }
                }
            }
        }

        private void OnAddItem(UiOffLineGameUseItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = base.UiLogic;
                aPanel.Init();
                aPanel.SetData(ltItemShow[nIndex], OnClickPanelItem);
            }
        }

        private void OnClickPanelItem(int itemId)
        {
            // Stores the id and highlights only the panels whose ItemId matches it.
            m_currentSelcetItemId = itemId;
            if (m_ltPanels != null)
            {
                for (int i = 0; i < m_ltPanels.Count; i++)
                {
                    UiOffLineGameUseItemPanel panel = m_ltPanels[i];
                    if (panel != null)
                    {
                        bool isShow = panel.ItemId == m_currentSelcetItemId;
                        panel.SetSelectShow(isShow);
                    }
                }
            }
        }


        private void OnClickClose(GameObject go)
        {
            base.UiLogic.Close();
        }


        private void OnClickUse(GameObject go)
        {
            if (m_currentSelcetItemId == 0)
            {
                return;
            }

            //使用美食时，如果离线时间大于等于离线时间上限则直接返回
            COffLineGameInfo offLineGameInfo = m_iLogic.MoudlePlay.LogicOffLineGame.aOffLineGameInfo;
            // Refuses to use food once nLeftTime is at or above the configured max_storage_time
            // times 60; it shows a notice and closes the window.
            if (offLineGameInfo != null && offLineGameInfo.nLeftTime >= OffLineGameConfigData.Get().max_storage_time * 60)
            {
                m_iLogic.MoudlePlay.ShowNotice(90171388, 0);
                base.UiLogic.Close();
                return;
            }

            // Requests use of one unit of the selected item, passing an empty int array.
            m_iLogic.MoudlePlay.ItemLogic.UseNormalItem(m_currentSelcetItemId, 1, new int[0]);
        }
    }

    /// <summary>
    /// One list entry for a food item. It keeps the ItemNeed and click callback given by SetData
    /// and reports its item id when m_objClick is clicked.
    /// </summary>
    public class UiOffLineGameUseItemPanel : UiCommonSmallItemPanel
    {
        [SerializeField, Header("选中显示")]
        public GameObject m_objSelect;

        [SerializeField, Header("点击")]
        public GameObject m_objClick;

        private System.Action<int> m_callBack;
        private ItemNeed m_itemNeed;

        /// <summary>
        /// Returns -1 when no data is bound, so an unbound panel never matches a selected id.
        /// </summary>
        public int ItemId
        {
            get
            {
                if(m_itemNeed != null)
                {
                    return m_itemNeed.nItemDataID;
                }
                else
                {
                    return -1;
                }
            }
        }

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objClick, OnClick);
        }

        public override void Release()
        {
            m_callBack = null;
            m_itemNeed = null;

            base.Release();
        }

        public void SetData(ItemNeed itemNeed, System.Action<int> callBack)
        {
            m_itemNeed = itemNeed;
            m_callBack = callBack;

            // Draws the icon and count, then clears the highlight; the owning list re-highlights
            // through its selection callback.
            RefreshData();
            SetSelectShow(false);
        }

        public void RefreshData()
        {
            if (m_itemNeed != null)
            {
                // Passes the current id and count to the base panel's SetData overload, so a
                // changed nNumber shows up.
                SetData(m_itemNeed.nItemDataID, m_itemNeed.nNumber);
            }
        }

        public void SetSelectShow(bool bIsShow)
        {
            CTools.SetActive(m_objSelect, bIsShow);
        }

        /// <summary>
        /// The GameObject argument is not read, which lets the list call OnClick(null) to select a
        /// panel in code. Nothing happens before SetData has run.
        /// </summary>
        public void OnClick(GameObject go)
        {
            if (m_callBack != null && m_itemNeed != null)
            {
                m_callBack(m_itemNeed.nItemDataID);
            }
        }
    }

}
