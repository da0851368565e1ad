/*
 * Opens the small cross server recharge rank window, loading its main prefab and its list row
 * prefab; Close adds nothing to the base close.
 */
using UnityEngine;
using message;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankActivityRankLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/ui_Recageranksmallwindow_new.prefab";
        public const string const_strItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Cross_server_Window/SmallRecagerank_ListModel.prefab";
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiRankActivityRankLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // An open window is closed first, so Open always runs on a closed window.
            if (IsShowing) { Close(); }
 
			AddNeedResources (const_strMainDesigner, TUiResourceType.EUi);

            AddNeedResources(const_strItem, TUiResourceType.EPanel);
            base.Open();
        }


        public override void Close() 
        {

            base.Close ();
		}
    }
}
