/*
 * Holds the mount id and status for the advance-success window. Open(int, E_MountStatusType)
 * stores both values and then calls Open(), which queues the window prefab plus two attribute
 * panel prefabs unless the window is already showing.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMountUpgrateSuccessLogic : BomberUiLogicBase
    {
        private const string str_constMountUpgrateSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AdvanceSucceedWindow/ui_Mounts_AdvanceSucceedWindow.prefab";
        public const string str_constMountUpgrateSuccessPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AdvanceSucceedWindow/Mounts_AdvanceSucceed_AttributeModel.prefab";

        private E_MountStatusType m_eMountStatusType;
        public E_MountStatusType eMountStatusType
        {
            get { return m_eMountStatusType; }
        }
        public override void Open()
        {
            // A repeat call while showing queues nothing, but Open(int, ...) has already
            // overwritten the stored id and status.
            if (IsShowing) { return; }
            AddNeedResources(str_constMountUpgrateSuccessPath, TUiResourceType.EUi);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel2.prefab", TUiResourceType.EPanel);
            AddNeedResources(str_constMountUpgrateSuccessPropertyPath, TUiResourceType.EPanel);
            base.Open();
        }

        private int m_nMountId;
        public int nMountId
        {
            get { return m_nMountId; }
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiMountUpgrateSuccessLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void Open(int nMountId, E_MountStatusType StatusType)
        {
            // Both values are set before Open() so they already hold the new values when the
            // window opens.
            m_nMountId = nMountId;
            m_eMountStatusType = StatusType;
            Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
