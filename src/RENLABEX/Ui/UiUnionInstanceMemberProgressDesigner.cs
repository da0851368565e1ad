/*
 * Runs the member progress window, listing each CUnionInstanceMemberInfo in a RENLABEXListControl.
 * Init subscribes RefreshList to RefreshMemberProcessList, and Release removes that handler and
 * releases the list. ShowFinished fills the list once from UnionInstanceProcessList. RefreshList
 * stores the list and sets the cell count, and SetUpObj then fills each cell from the stored entry
 * at its index.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceMemberProgressDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("排行ListControl挂点")]
        private RENLABEXListControl m_aListControl;

        [SerializeField][Header("关闭按钮")]
        private GameObject m_ObjCloseBtn;
        
        private UiUnionInstanceMemberProcessLogic m_uiLogic;
        /// <summary>
        /// A reference to the last non-null list given to RefreshList. Cell indices are used as
        /// indexes into it, so it must match the cell count.
        /// </summary>
        private List<CUnionInstanceMemberInfo> m_ltMemberInfo;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiUnionInstanceMemberProcessLogic;
            // Release removes this handler again, so later list updates stop reaching a released
            // window.
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshMemberProcessList += RefreshList;
                
            ToolsForUI.AddClickEvent(m_ObjCloseBtn, OnClickCloseBtn);
           
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            RefreshList(m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceProcessList);
        }
        
        public override void Release()
        {
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshMemberProcessList -= RefreshList;
            if (null != m_aListControl)
            {
                m_aListControl.Release(UiLogic);
            }

            m_ltMemberInfo = null;
            base.Release();
        }
        
        private void RefreshList(List<CUnionInstanceMemberInfo> cUnionInstanceMemberInfos)
        {
            // A null list is ignored and the old rows stay.
            if (null == cUnionInstanceMemberInfos)
            {
                return;
            }

            m_ltMemberInfo = cUnionInstanceMemberInfos;

            if (null != m_aListControl)
            {
                m_aListControl.EventSetupObj = SetUpObj;
                m_aListControl.RefreshCellCount(m_ltMemberInfo.Count, true, true);

            }
        }

        /// <summary>
        /// Reuses a cell from CellQueue when one is waiting, and otherwise creates the row prefab.
        /// A cell that lacks the item component is removed and gives null. Otherwise the cell gets
        /// UiLogic, then Init, then its data.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {

            GameObject go = null;
            if (m_aListControl.CellQueue.Count > 0)
            {
                go = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/unioncopy_SpeedWindowList.prefab", m_aListControl.transform);
            }

            if (null == go)
            {
                return null;
            }

            var ui  = go.GetComponent<UiUnionInstanceMemberProgressItemPanel>();
            if (null == ui)
            {
                UiLogic.RemovePanel(go);
                return null;
            }

            ui.UiLogic = UiLogic;
            ui.Init();
            
            ui.SetData(m_ltMemberInfo[nIndex]);
            return go;
        }


        private void OnClickCloseBtn(GameObject go)
        {
            m_uiLogic.Close();
        }

       
    }
}
