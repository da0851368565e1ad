/*
 * Pop-up voice recording window. Open closes an already showing instance, queues the single audio
 * prefab and opens. SetWindow keeps no state and forwards every show or hide request to
 * EventWindowShow subscribers.
 */
using message;
using UnityEngine;
using LiteExtra;
using RENLABEX.Net;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiChatVoiceRecordLogic:BomberUiLogicBase
    {
        public const string strVoicePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatAudioWindow/ui_BigChatAudioWindow.prefab";

        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiChatVoiceRecordLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        public delegate void DelegateSetWindowShow(bool bShow);
        public DelegateSetWindowShow EventWindowShow;

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(UiChatVoiceRecordLogic.strVoicePath, BomberUiLogicBase.TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Raises the event on every call, even when the value repeats, and does nothing when no
        /// subscriber is attached.
        /// </summary>
        public void SetWindow(bool bShow)
        {
            if (EventWindowShow != null)
                EventWindowShow(bShow);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
