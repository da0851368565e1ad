/*
 * Drives an item list window sorted by quality. Init connects the logic's data and close events
 * and the table's cell-setup callback, and hands the embedded detail panel the same logic. SetData
 * clears the selection and sorts the logic's item list by descending quality. It then releases the
 * table's cells through OnReleasePanel, resizes and refreshes the table, resets the scroll view
 * and selects the first item. OnSetupCell reuses a queued cell or loads a new prefab instance, and
 * remembers the cell built for index 0 so its toggle can be switched on after the refresh. Closing
 * goes through ClickMyBack, which starts the hide tween and schedules Close through TimeCallBack
 * with a 0.4f delay.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCommonListWindowDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("ScrollView")]
        public UIScrollView m_uiItemlistView;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("Table挂点")]
        public RENLABEXListControl m_uiItemlistTable;

        public UiDetailHeraldryWindowPanel m_DetailHeraldry;

        /// <summary>
        /// Cached cast of UiLogic. The table cells and the detail panel share this logic object.
        /// </summary>
        private UiCommonListWindowLogic m_Logic;

        /// <summary>
        /// Panel of the cell built for index 0, set in OnSetupCell. SetData resets it to null so
        /// that an old cell is not toggled when the list is empty or cell 0 is not rebuilt.
        /// </summary>
        private UiItemlistModelPanle m_OneModelPanle;

        //! 界面实例化的时候会执行这个方法
        //! Method Description: Init Ui
        public override void Init()
        {
            // The cast throws InvalidCastException if UiLogic is not a UiCommonListWindowLogic.
            m_Logic = (UiCommonListWindowLogic)UiLogic;
            base.Init();

            if (m_uiItemlistTable != null)
            {
                m_uiItemlistTable.EventSetupObj = OnSetupCell;
            }
            m_Logic.EventSetData = SetData;
            m_Logic.EventSetClose = SetClose;

            if(m_DetailHeraldry != null)
            {
                // The detail panel gets the shared logic and a back-reference to this window
                // before its Init. Its Init casts UiLogic and uses the back-reference to wire its
                // close button to CloseClickMyBack.
                m_DetailHeraldry.UiLogic = UiLogic;
                m_DetailHeraldry.m_aCommonListWindow = this;
                m_DetailHeraldry.Init();
            }
        }

        private void SetClose()
        {
            CloseClickMyBack(null);
        }

        public void SetData()
        {
            // The previous selection is cleared first, so an empty list leaves nothing selected.
            m_Logic.SetSelected(null);
            m_OneModelPanle = null;
            if(m_Logic.m_arrItemBaseInfo != null)
            {
                // List.Sort is not stable, so items of equal quality may change their relative
                // order on each call.
                m_Logic.m_arrItemBaseInfo.Sort(ListSort);
            }

            if(m_uiItemlistTable != null && m_Logic.m_arrItemBaseInfo != null)
            {
                // Existing cells are handed back through OnReleasePanel before the cell count
                // changes. RefreshCellCount and Refresh(true) then rebuild the cells, calling
                // OnSetupCell for each index.
                m_uiItemlistTable.Release(OnReleasePanel);
                m_uiItemlistTable.RefreshCellCount(m_Logic.m_arrItemBaseInfo.Count);
                m_uiItemlistTable.Refresh(true);
            }

            if(m_uiItemlistView != null)
            {
                m_uiItemlistView.ResetPosition();
            }

            if (m_Logic.m_arrItemBaseInfo != null && m_Logic.m_arrItemBaseInfo.Count > 0)
            {
                // After the sort, index 0 holds an item of the highest quality, so the first
                // selection is the best item.
                m_Logic.SetSelected(m_Logic.m_arrItemBaseInfo[0].aModelData);
            }

            // This is non-null only if the refresh above built index 0 through OnSetupCell.
            if(m_OneModelPanle != null)
            {
                m_OneModelPanle.SetTogger(true);
            }
        }

        /// <summary>
        /// Comparison for a descending sort by nQuality. For qualities 3 and 5, a=3 and b=5 returns
        /// 1, so b goes first and the result is [5, 3]. Equal qualities return 0.
        /// </summary>
        public int ListSort(CItemBaseInfo a, CItemBaseInfo b)
        {
            //比较两个物品的品质，降序排序
            if (a.nQuality > b.nQuality)
            {
                return -1;
            }
            else if (a.nQuality < b.nQuality)
            {
                return 1;
            }
            return 0;
        }

        //! 界面Show结束后调用
        //! Method Description: Show Finished
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetData();
            // The scene tween is shown only after the list has been filled.
            SetHideSceneTween(true);

            if (m_uiItemlistTable != null && m_Logic.m_arrItemBaseInfo != null)
            {
                m_uiItemlistTable.Release(OnReleasePanel);
                m_uiItemlistTable.RefreshCellCount(m_Logic.m_arrItemBaseInfo.Count);
                m_uiItemlistTable.Refresh(true);
            }

            if (m_Logic.m_arrItemBaseInfo != null && m_Logic.m_arrItemBaseInfo.Count > 0)
            {
                m_Logic.SetSelected(m_Logic.m_arrItemBaseInfo[0].aModelData);

            }

            if (m_OneModelPanle != null)
            {
                m_OneModelPanle.SetTogger(true);
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
            if (UiLogic != null)
            {
                SetHideSceneTween(false);
                // The handle returned by TimeCallBack is kept in aInfo. Nothing happens when
                // UiLogic is null.
                aInfo = TimeCallBack.BeginForNormalCallBack(this, 0.4f, Close);
            }
        }

        /// <summary>
        /// Has the UIEventListener click signature so that it can be used directly as an onClick
        /// handler. The argument is ignored.
        /// </summary>
        public void CloseClickMyBack(GameObject go)
        {
            ClickMyBack(null);
        }       

        private void OnReleasePanel(GameObject aObj)
        {
            // A released cell is returned to the logic, which removes the panel.
            m_Logic.RemovePanel(aObj);
        }

        private GameObject OnSetupCell(int nIndex)
        {
            GameObject aGameObj = null;
            // A pooled cell is dequeued only when the queue is not empty. Otherwise a new instance
            // is loaded below.
            if (m_uiItemlistTable != null && m_uiItemlistTable.CellQueue.Count > 0)
            {
                aGameObj = m_uiItemlistTable.CellQueue.Dequeue();
            }

            if (aGameObj == null)//如果池子里面没有可缓存的格子
            {
                // New cells are created as children of the table's transform.
                aGameObj = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/SkillDetailHeraldryWindow_listModel.prefab", m_uiItemlistTable.transform);
            }
            if (aGameObj != null)
            {
                UiItemlistModelPanle aComPanel = aGameObj.GetComponent<UiItemlistModelPanle>();
                // The component of cell 0 is recorded so that SetData can turn its toggle on after
                // the refresh.
                if (nIndex == 0)
                {
                    m_OneModelPanle = aComPanel;
                }
                // Every cell, whether pooled or newly loaded, gets the shared logic assigned
                // again.
                aComPanel.UiLogic = m_Logic;
            }
            return aGameObj;
        }

        //! 界面删除的时候会调用这个方法
        //! Method Description: Release Ui
        public override void Release()
        {
            // The data event is detached so the logic no longer calls SetData on this window. The
            // detail window logic is closed and the table cells are released before base.Release.
            m_Logic.EventSetData = null;
            m_Logic.MoudlePlay.DetailHeraldryWindowLogic.Close();
            m_uiItemlistTable.Release(OnReleasePanel);
            base.Release();
        }
    }
}
