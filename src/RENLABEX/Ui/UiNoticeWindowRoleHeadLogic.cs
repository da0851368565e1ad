/*
 * Logic for the role-head notice block on the main UI, which keeps a flag for whether the current
 * area is safe. SetCurrAreaSafe stores the flag, opens the block and then calls EventUpData, so a
 * listener can refresh from m_bCurrAreaSafe.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;


namespace RENLABEX.Ui
{
    public class UiNoticeWindowRoleHeadLogic:BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_RoleHead_blockmodel.prefab";

        private CMoudlePlay m_aMoudlePlay;


        public DelegateUpData EventUpData = null;

        public DelegateUpData EventReSetData = null;

        /// <summary>
        /// Public and can be set directly, but only SetCurrAreaSafe notifies EventUpData.
        /// </summary>
        public bool m_bCurrAreaSafe = false;


        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiNoticeWindowRoleHeadLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }

        public void SetCurrAreaSafe(bool CurrAreaSafe)
        {
            m_bCurrAreaSafe = CurrAreaSafe;
            // Open is called on each call, whether the block is shown or not, and it runs before
            // the listener, so the listener sees the new flag.
            Open();
            if (EventUpData != null)
            {
                EventUpData();
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Close()
        {
            base.Close();
        }

        public delegate void DelegateUpData();
    }
}
