/*
 * Test designer for a list control: Init sizes the list to 100 cells and subscribes OnCellUpdate,
 * which supplies a cell object for each requested index, reusing queued cells before loading the
 * Cell prefab under the list.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiTestDesigner : NGUIDesignerBase 
	{
		#region 自动生成的勿动
		// <GenerateUiCodeBegin>

        public RENLABEXListControl m_iListControl;
        public UIScrollBar m_aScrollViewBar;



        // <GenerateUiCodeEnd>
		#endregion
		public override void Init () 
		{
			base.Init();

            if (null != m_iListControl)
            {
                m_iListControl.RefreshCellCount(100, true);
                m_iListControl.EventSetupObj += OnCellUpdate;
            }
            if (null != m_aScrollViewBar)
            {
                m_aScrollViewBar.value = 0.0f;
            }
		}

        private GameObject OnCellUpdate(int nIndex)
        {
            if (null != m_iListControl)
            {
                GameObject aGo = null;                
                // Cells waiting in CellQueue are reused first, and a new one is loaded only when
                // the queue is empty. Each request logs its index.
                if (m_iListControl.CellQueue.Count > 0)
                {
                    aGo = m_iListControl.CellQueue.Dequeue();
                }
                else
                {
                    aGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Test/Cell.prefab", m_iListControl.transform);
                }
                BLog.E("index:" + nIndex);
                return aGo;
            }
            // Returns null when no list control is assigned.
            return null;
        }


		public override void Release () 
		{        
			base.Release();
		}
	}
}
