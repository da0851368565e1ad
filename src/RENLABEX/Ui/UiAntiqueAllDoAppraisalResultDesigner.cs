/*
 * Shows the antiques held in the logic's ResultAntiqueItemInfos as a scrolling list, with a
 * confirm button and a background mask that both close the window. Init casts the logic, wires the
 * two clicks and sets the title text; ShowFinished then builds the list. The list control calls
 * SetUpObj for each index, which reuses a recycled cell or creates one from the item prefab and
 * binds it to the item at that index. Clicking an item only turns its toggle off, so entries are
 * shown but never kept selected.
 */
using System;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAntiqueAllDoAppraisalResultDesigner : NGUIDesignerBase
    {
        [Tooltip("标题")]
        [SerializeField]
        UILabel m_uiTitleLabel;

        [Tooltip("古董物品列表ListControl")]
        [SerializeField]
        RENLABEXListControl m_uiAntiqueListControl;
        
        [Tooltip("滚动区")]
        [SerializeField]
        UIScrollView m_uiScrollView;
        
        [Tooltip("确定按钮")]
        [SerializeField]
        GameObject m_uiEnterBtn;
        
        [Tooltip("遮罩")]
        [SerializeField]
        GameObject m_uiBG;
        
        private UiAntiqueAllDoAppraisalResultLogic m_aUiLogic;
        
        public override void Init()
        {
            base.Init();
            // UiLogic must be a UiAntiqueAllDoAppraisalResultLogic or this cast throws; every
            // later method relies on m_aUiLogic being set here.
            m_aUiLogic = (UiAntiqueAllDoAppraisalResultLogic) UiLogic;
            
            if (m_uiEnterBtn != null)
                UIEventListener.Get(m_uiEnterBtn).onClick = OnClickEnterBtn;
            if (m_uiBG != null)
                UIEventListener.Get(m_uiBG).onClick = OnClickCancelBtn;
            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.text = CTools.GetTextByStrID(90175737);
            }
        }


        /// <summary>
        /// Handlers are cleared before base.Release so clicks that arrive during or after release
        /// no longer reach this designer.
        /// </summary>
        public override void Release()
        {          
            if (m_uiEnterBtn != null)
                UIEventListener.Get(m_uiEnterBtn).onClick = null;
            if (m_uiBG != null)
                UIEventListener.Get(m_uiBG).onClick = null;
            base.Release();
        }
        
        public override void ShowFinished()
        {
            base.ShowFinished();
            // The list is built only after the show finishes, not in Init.
            InitList();
        }
        
        private void InitList()
        {
            if(m_uiAntiqueListControl != null)
            {
                // The cell factory is assigned before the count refresh, so cells the list control
                // builds for that count come from SetUpObj.
                m_uiAntiqueListControl.EventSetupObj = SetUpObj;
                m_uiAntiqueListControl.RefreshCellCount(m_aUiLogic.ResultAntiqueItemInfos.Count);
            }
            
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
        }
        
        private GameObject SetUpObj(int nIndex)
        {
            // Indices past the data return null, e.g. with 3 results, index 3 yields null.
            if (nIndex >= m_aUiLogic.ResultAntiqueItemInfos.Count)
                return null;

            GameObject go = null;
            // A recycled cell from CellQueue is reused first; a new prefab instance under the list
            // control's transform is made only when the queue is empty.
            if (m_uiAntiqueListControl.CellQueue.Count > 0)
            {
                go = m_uiAntiqueListControl.CellQueue.Dequeue();
            }
            else
            {
                go =
                    m_aUiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab",
                        m_uiAntiqueListControl.transform);
            }

            if (go != null)
            {
                var uiItemPanel = go.GetComponent<UiAntiqueItemPanel>();
                if (uiItemPanel != null)
                {
                    uiItemPanel.UiLogic = UiLogic;
                    uiItemPanel.Init(m_aUiLogic.MoudlePlay);
                    uiItemPanel.EventAntiqueItemPanel = OnClickItem;
                    uiItemPanel.SetAntiqueData(m_aUiLogic.ResultAntiqueItemInfos[nIndex], nIndex);
                }
                return go;
            }
            // Reached only when the queue was empty and instantiating the prefab returned null.
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefabnot found!!!");
        }
                
        private void OnClickItem(UiAntiqueItemPanel panel, int nIndex)
        {
            // Resetting the toggle on click keeps every result row unselected.
            panel.SetToggle(false);
        }
                
        private void OnClickEnterBtn(GameObject go)
        {
            m_aUiLogic.Close();
        }
        
        private void OnClickCancelBtn(GameObject go)
        {
            m_aUiLogic.Close();
        }

    }
}
