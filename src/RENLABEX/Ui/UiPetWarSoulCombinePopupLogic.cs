/*
 * Keeps the soul sprite info for the combine confirmation popup while it is shown, and sends the
 * combine request for a war sprite ID. OpenCombinePopup stores the info and opens the single popup
 * prefab. Close clears the info after the base close.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulCombinePopupLogic : UiFrameViewLogic
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostCheckWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Valid only between OpenCombinePopup and the next Close, which sets it to null.
        /// </summary>
        public CPetSoulSpriteInfo m_aCurSoulSpriteInfo;

        public UiPetWarSoulCombinePopupLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void OpenCombinePopup(CPetSoulSpriteInfo curSoulSpriteInfo)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aCurSoulSpriteInfo = curSoulSpriteInfo;
            Open();
        }

        public override void Open()
        {
            // Reopening while shown closes first, which also clears the stored soul info, so
            // OpenCombinePopup closes first and then sets it before calling Open.
            if (IsShowing)
            {
                Close();
            } 
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
            // Because it is cleared on every close, a stale soul never carries over into the next
            // popup.
            m_aCurSoulSpriteInfo = null;
        }

        public void SendCombinePetWarSpriteMsg2319(int warSpriteId)
        {
            // Sends message 2319 through the master's game connection, carrying only the war
            // sprite id.
            CCombinePetWarSpriteMsg2319 msgContent = new CCombinePetWarSpriteMsg2319();
            msgContent.warSpriteId = warSpriteId;
            ATPackage.Instance.SendToServer(msgContent, MoudlePlay.Master.NetGame);
        }
    }
}
