/*
 * Opens a full-scene share-picture window and records which sharing case it shows.
 * Open(E_SharePicUI) stores the case in e_sharePicUI before it calls the plain Open, which
 * registers the single window prefab and calls base.Open. Calling the plain Open directly leaves
 * whatever value e_sharePicUI already holds.
 */
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSharePicLogic : BomberUiLogicBase
    {
        public const string strMainPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/ui_Welfare_InvitationCode_ShareWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Several names share a value: RecallFriend equals Backflow (2), and E_1v1 and Invite
        /// equal InviteFriends (1), so a switch or comparison on this enum cannot tell those
        /// aliases apart.
        /// </summary>
        public enum E_SharePicUI
        {
            None = 0,
            InviteFriends = 1,
            Backflow = 2,
            RecallFriend = Backflow,
            E_1v1 = InviteFriends,
            Invite = InviteFriends,
        }
        public E_SharePicUI e_sharePicUI = E_SharePicUI.None;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiSharePicLogic( CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        public void Open(E_SharePicUI shareType)
        {
            e_sharePicUI = shareType;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strMainPanel, TUiResourceType.EUi, false);
            base.Open();

        }

        public override void Close()
        {
            base.Close();
        }

        public override bool FullScene()
        {
            return true;
        }
    }
}
