/*
 * Shows a list of the passengers of the mount the local player is driving, and keeps it current
 * while the panel is open. When showing finishes, InitTheDesigner reads the passenger ids from the
 * player's vehicle actor and sizes the list. After that, Update polls a static change flag on
 * CMountSprite each frame and rebuilds the list with the position-refresh argument set to false.
 * Each cell is reused from the list's queue or loaded from the logic's panel path, then gets one
 * passenger id.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
   public class UiMountDriverControlDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("ListControl")]
        private RENLABEXListControl m_listControl;

        [SerializeField]
        [Header("点击关闭")]
        private GameObject m_objClose;

        /// <summary>
        /// Overwritten only when a driven mount is found, so it keeps the previous array when the
        /// player has no CMountSprite vehicle.
        /// </summary>
        private int[] m_arrPassengers;
        /// <summary>
        /// Null when UiLogic is not a UiSimpleOpenLogic; OnSetUpObj reads the cell prefab path from
        /// it.
        /// </summary>
        private UiSimpleOpenLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiSimpleOpenLogic;

            if (m_listControl != null)
            {
                // The list calls OnSetUpObj once per cell index whenever it needs a cell object.
                m_listControl.EventSetupObj = OnSetUpObj;
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitTheDesigner(true);
        }

        public override void Release()
        {
            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }

            m_arrPassengers = null ;
            m_iUiLogic = null;

            base.Release();
        }

        void InitTheDesigner(bool bIsRefreshPos)
        {
            // The flag is static and is cleared before reading, so a change raised after this line
            // triggers one more rebuild on a later Update.
            CMountSprite.bIsPassengerChange = false ;
            CMountSprite dMount = GetDriveMount();
            if (dMount != null)
            {
                m_arrPassengers = dMount.ArrPassengers;
            }

            // When the player is not in a mount, the cell count is left unchanged and the old
            // cells stay.
            if (m_arrPassengers != null && CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.bIsInMount)
            {
                if (m_listControl != null)
                {
                    m_listControl.RefreshCellCount(m_arrPassengers.Length, bIsRefreshPos);
                }
            }
           

        }

        void Update()
        {
           CheckRefresh();
        }

        void CheckRefresh()
        {
            if (CMountSprite.bIsPassengerChange == false)
            {
                return;
            }

            InitTheDesigner(false);
        }

        GameObject OnSetUpObj(int nIndex)
        {
            GameObject aUiGameObject = null;

            // Recycled cells are used first, and a new panel is loaded only when the queue is
            // empty.
            if (m_listControl.CellQueue.Count>0)
            {
                aUiGameObject = m_listControl.CellQueue.Dequeue();
            } else {
                aUiGameObject = UiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.strUiPanelPath,m_listControl.transform);
            }

            if (aUiGameObject == null)
            {
                return null;
            }

            UiMountDriverControlItemPanel aPanelScript = aUiGameObject.GetComponent<UiMountDriverControlItemPanel>();

            // A loaded object without the item panel script is removed again, and the list gets
            // null for this index.
            if (aPanelScript == null)
            {
                UiLogic.RemovePanel(aUiGameObject);
                return null;
            }

			aPanelScript.UiLogic = UiLogic;
            aPanelScript.Init();
            // The second argument is true only for the cell at index 0.
            aPanelScript.SetData(m_arrPassengers[nIndex], nIndex == 0);


            return aUiGameObject;
        }


        CMountSprite GetDriveMount()
        {
            // Returns null when there is no controller or vehicle, or when the vehicle is not a
            // CMountSprite.
            if (CGameMaster.Instance.MoudlePlay.World.SelfController != null && CGameMaster.Instance.MoudlePlay.World.SelfController.VehicleActor != null)
            {
                CMountSprite aCMountSprite = CGameMaster.Instance.MoudlePlay.World.SelfController.VehicleActor as CMountSprite;
                if (aCMountSprite != null)
                {
                    return aCMountSprite;
                }
            
            }
            return null;
        }

		void OnClickClose(GameObject go)
		{
			UiLogic.Close();
		}

    }
}
