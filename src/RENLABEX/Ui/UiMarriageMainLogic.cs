/*
 * Main marriage window that fronts child windows owned by CMarriageLogic. It opens the
 * proposal-list and find-mate windows on request and closes both whenever it closes itself. The
 * marriage logic comes from the play module's social logic at construction. Open does nothing
 * while the world has no Self.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageMainLogic : BomberUiLogicBase
    {
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_SingleMainWindow.prefab";

        public CMoudlePlay mPlayMoudle { get; private set; }
        public CMarriageLogic MarriageLogic   {get; private set; }

        public UiMarriageMainLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle;

            if(_moudle!=null)
            {
                MarriageLogic = _moudle.SocialLogic.MarryLogic;   
            }
        }
        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------

        public override void Close()
        {
            // The child windows are closed before base.Close, so neither stays on screen after the
            // main window.
            CloseExpressToMeWindow();
            CloseFindMateWindow();

            base.Close();
        }

        public override void Open()
        {
            if (mPlayMoudle.World.Self == null)
            {
                return;
            }
            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);

            base.Open();
        }

        
        public void OpenExpressToMeWindow()
        {
            // Opening goes through CMarriageLogic.OpenExpressToMeWindow, while closing below calls
            // the list logic's Close directly.
            MarriageLogic.OpenExpressToMeWindow();
        }

        private void CloseExpressToMeWindow()
        {
            MarriageLogic.UiExpressToMeListLogic.Close();
        }
        
        public void OpenFindMateWindow()
        {
            MarriageLogic.FindMateLogic.Open();
        }

        private void CloseFindMateWindow()
        {
            MarriageLogic.FindMateLogic.Close();
        }

    }
}
