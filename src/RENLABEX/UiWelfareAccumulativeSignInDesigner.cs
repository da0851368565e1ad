/*
 * Shows a scrollable list of accumulative sign-in gift bags, one pooled row per GiftBagInfo. Each
 * time the window finishes showing, the list is fetched from the logic and the list control is
 * given the row count. The control then calls SetupObjs for each index to reuse or create a row
 * and fill it. On Release the control hands each row back through ReleaseGiftbagItemsList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWelfareAccumulativeSignInDesigner : NGUIDesignerBase
        {
            [SerializeField][Tooltip("关闭按钮")]
            private GameObject m_aCloseBtn;

            [SerializeField][Tooltip("ScrollView")]
            private UIScrollView m_aScrollView;

            [SerializeField][Tooltip("签到 ListControl")]
            public RENLABEXListControl m_aListControl;

            private List<UiWelfareAccumulativeSignInItemPanel> m_ltAccumulativeSignItemList;
            private List<GiftBagInfo> m_ltGiftbagItemList;
            private UiWelfareAccumulativeSignInLogic m_iLogic;

            public override void Init()
            {
                base.Init();

                if (m_aListControl != null)
                {
                    m_aListControl.m_uiScrollView = m_aScrollView;
                }

                // A direct cast, so a logic of another type throws here rather than leaving
                // m_iLogic null.
                m_iLogic = (UiWelfareAccumulativeSignInLogic)UiLogic;
                ToolsForUI.AddClickEvent(m_aCloseBtn, OnClickCloseBtn);
            }

            public override void ShowFinished()
            {
                base.ShowFinished();

                if (m_ltGiftbagItemList != null)
                {
                    m_ltGiftbagItemList.Clear();
                }

                // The list is fetched again on every show, so the rows reflect the logic's current
                // sign-in data each time the window opens.
                m_ltGiftbagItemList = m_iLogic.GetAccumulativeSignList();

                SetupPanel(m_ltGiftbagItemList.Count);
            }


            private void OnClickCloseBtn(GameObject go)
            {
                m_iLogic.Close();
            }

            public void SetupPanel(int itemsCount)
            {
                if (m_aListControl != null)
                {
                    // The setup callback is assigned before RefreshCellCount so the rows it
                    // creates are filled by SetupObjs.
                    m_aListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetupObjs);
                    m_aListControl.RefreshCellCount(itemsCount, true, true);
                    m_aListControl.Refresh(true);
                }
            }

            private GameObject SetupObjs(int nindex)
            {
                GameObject aCell = null;

                // Rows dequeued from CellQueue are reused; a new row is created from the prefab
                // under the list control only when the queue is empty or yields null.
                if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
                {
                    aCell = m_aListControl.CellQueue.Dequeue();
                }

                if (aCell == null)
                {
                    string CumulativeSignModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_CumulativeSignWindow/CumulativeSign_model.prefab";
                    aCell = UiLogic.AddPanelWithPathAndLoacalData(CumulativeSignModelPath, m_aListControl.transform);
                }
                if (aCell != null)
                {
                    UiWelfareAccumulativeSignInItemPanel aCompt = aCell.GetComponent<UiWelfareAccumulativeSignInItemPanel>();
                    if (aCompt == null)
                    {
                        // A row without the item panel component cannot be filled, so it is
                        // removed and null is returned for that index.
                        UiLogic.RemovePanel(aCell);
                        return null;
                    }
                    aCompt.UiLogic = m_iLogic;
                    // Init also runs on every reused row; the item panel removes its success
                    // handler before adding it, so repeated Init keeps one event subscription.
                    aCompt.Init();

                    // nindex must be below the list's Count, which holds as long as the count
                    // given to SetupPanel came from this same list.
                    aCompt.SetupItemInfo(m_ltGiftbagItemList[nindex]);
                }

                return aCell;
            }

            /// <summary>
            /// Called by the list control's Release once per row object: it releases the row's
            /// panel, then removes the object through the logic.
            /// </summary>
            private void ReleaseGiftbagItemsList(GameObject aObj)
            {
                UiWelfareAccumulativeSignInItemPanel aDesigner = aObj.GetComponent<UiWelfareAccumulativeSignInItemPanel>();
                if (aDesigner != null)
                {
                    aDesigner.Release();
                }

                m_iLogic.RemovePanel(aObj);
            }

            public override void Release()
            {
                if (m_aListControl != null)
                {
                    m_aListControl.Release(ReleaseGiftbagItemsList);
                }

                base.Release();
            }
        }
    }
}
