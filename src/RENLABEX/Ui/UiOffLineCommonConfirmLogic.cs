/*
 * Shows a pop-up confirmation with content text, a "no pop" flag and a callback that receives the
 * player's choice. OpenWithClickCallback stores these values and opens the window, and ClickOK
 * calls the callback and then closes. Close clears all three values, so each opening must supply
 * them again.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using message;
namespace RENLABEX.Ui
{
    public class UiOffLineCommonConfirmLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/ui_ProfitTipsWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public string Content { private set;get; }
        public bool IsNoPop { private set; get; }
        private System.Action<bool> ClickOKNotify;

        public UiOffLineCommonConfirmLogic(global::RENLABEX.Game.CMoudlePlay _iMoudle) :base()
        {
            this.m_iMoudlePlay = _iMoudle;
        }

        public void OpenWithClickCallback(string _Content, System.Action<bool> _okcallback,bool bDefaultIsNoPop = false)
        {
            // The old window must be closed before the new values are stored, because Close wipes
            // the callback, the content and the flag.
            if (this.IsShowing)
            {
                this.Close();
            }

            this.ClickOKNotify = _okcallback;
            this.Content = _Content;
            this.IsNoPop = bDefaultIsNoPop;

            this.Open();
        }

        public override void Open()
        {
            // When it is reached through OpenWithClickCallback the window is already closed here,
            // so this check only matters for direct calls to Open.
            if (IsShowing)
            {
                this.Close();
            }
            this.AddNeedResources(strDesigeerPath, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {
            this.ClickOKNotify = null;
            this.Content = null;
            this.IsNoPop = false;

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void ClickOK(bool bIsNoPop)
        {
            if (this.ClickOKNotify != null)
            {
                // The callback runs before Close, because Close sets it to null.
                this.ClickOKNotify(bIsNoPop);
            }
            this.Close();
        }
    }
}
