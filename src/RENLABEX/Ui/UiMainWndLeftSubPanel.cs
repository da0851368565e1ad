/*
 * Base class for the main window's left sub-panels. Init casts base.UiLogic to UiMainWndLeftLogic
 * before base.Init runs, so m_logic is null if the logic is another type. Show and Hide only
 * switch the GameObject on or off.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMainWndLeftSubPanel : NGUIPanelBase
    {

        protected UiMainWndLeftLogic m_logic;

		public MainWndLeftPageType m_aMainWndLeftPageType;

        public override void Init()
        {
            this.m_logic = base.UiLogic as UiMainWndLeftLogic;
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public virtual void Show()
        {
            this.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
