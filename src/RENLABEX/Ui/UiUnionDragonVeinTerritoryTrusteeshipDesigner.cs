/*
 * Shows a scrollable list of the player entries in the dragon-vein current sign info, plus a
 * notice when that list is empty at Init. Init points the list control at the scroll view, hooks
 * the close button and subscribes to the sign-detail refresh event. ShowFinished then installs the
 * cell callbacks and sizes the list. Each cell is taken from the list control's queue or created
 * from a prefab, then filled with the entry at its index. Release unsubscribes and clears the
 * shared player list.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryTrusteeshipDesigner :NGUIDesignerBase
    {
        #region OUT EXPORT VAR
        [SerializeField] [Tooltip("关闭按钮")] public GameObject m_uiCloseBtn;
        [SerializeField] [Tooltip("空列表说明")] public GameObject m_uiEmptyListDisplay;
        [SerializeField] [Tooltip("空列表文字说明")] public UILabel m_uiEmptyListCharacter;
        [SerializeField] [Tooltip("滑动的ScrollView")] public UIScrollView m_uiTerritoryEventView;
        [SerializeField] [Tooltip("listControl")] public RENLABEXListControl m_aListControl;
        #endregion
        private UiUnionDragonVeinTerritoryTrusteeshipLogic m_iUiLogic;
        public override void Init()
        {
            // The rest of Init uses m_iUiLogic without a check, so UiLogic must already be this
            // logic type.
            m_iUiLogic = UiLogic as UiUnionDragonVeinTerritoryTrusteeshipLogic;
            if (m_aListControl != null)
            {
                if (!m_aListControl.enabled)
                {
                    m_aListControl.enabled = true;
                }
                // Cells are laid out and scrolled inside the territory event view.
                m_aListControl.m_uiScrollView = m_uiTerritoryEventView;
            }
            m_uiEmptyListDisplay.FastSetActive(false);
            if (m_uiEmptyListDisplay != null && m_uiEmptyListCharacter != null)
            {
                // This count is checked only at Init; later refreshes resize the list but leave
                // the notice as it was.
                if (m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList.Count == 0)
                {
                    m_uiEmptyListDisplay.FastSetActive(true);
                    m_uiEmptyListCharacter.text = CTools.GetTextByStrID(90162530);
                }
            }
            m_uiCloseBtn.AddClickEvent(OnClickClose);
            // Paired with the unsubscribe in Release, so the event does not keep calling a
            // released designer.
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshSignDetailInfo += RefreshPlayerStateInfo;
            base.Init();
        }

        public override void Release()
        {
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshSignDetailInfo -= RefreshPlayerStateInfo;
            // Empties the list held by the dragon-vein logic, so any other code that reads it
            // afterwards sees zero entries.
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList.Clear();
            if (m_iUiLogic != null)
            {
                if (m_aListControl != null)
                {
                    m_aListControl.Release(UiLogic);
                }
            }
            base.Release();
        }

        private void RefreshPlayerStateInfo()
        {
            // Only the cell count is updated here; the setup callbacks installed by
            // RefreshListInfo stay in place.
            m_aListControl.RefreshCellCount(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList.Count);
        }
        
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                RefreshListInfo();
            }
            base.ShowFinished();
        }
        public void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        
      
        public void RefreshListInfo()
        {
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = SetupObjs;
                m_aListControl.EventSetupObjCallback = SetupCallBack;
                // The callbacks are assigned before this call, so they are in place for any cells
                // it produces.
                m_aListControl.RefreshCellCount(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList.Count,true);
            }
        }
        
      
        
        /// <summary>
        /// Reuses a queued cell when there is one, otherwise creates the prefab under the list
        /// control. It then gives the item panel the player entry at nIndex, so nIndex must be
        /// below the list's count.
        /// </summary>
        private GameObject SetupObjs(int nIndex)
        {
            GameObject aObj = null;
            if (m_aListControl.CellQueue.Count>0)
            {
                aObj = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                aObj =m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryTrusteeshipWindow_Model.prefab", m_aListControl.transform);
            }
            if (aObj != null)
            {
                var aiPanel= aObj.GetComponent<UiUnionTerritoryTrusteeshipItemPanel>();
                if (aiPanel != null)
                {
                    aiPanel.SetData(m_iUiLogic.MoudlePlay.LogicUnionDragonVein
                        .UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList[nIndex]); 
                }
                
                return (aObj);
            }
            // Reached only when neither the queue nor the prefab load gave an object.
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryTrusteeshipWindow_Model.prefabnot found!!!");
        }

        private void SetupCallBack(GameObject go)
        {
            // Assumes every cell carries the trusteeship item panel; a cell without one fails
            // here.
            var aPanel=go.GetComponent<UiUnionTerritoryTrusteeshipItemPanel>();
            aPanel.RefreshPosition();
        }
        
    }
}
