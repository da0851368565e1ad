/*
 * Shows the experience bonus tips window and passes the world's experience-bonus updates on to its
 * view. Open queues the main window and its tips panel and subscribes OnExpPlusUpdate to
 * World.ExpPlusLogic. Close removes that subscription. Both skip the step when the module, the
 * world or the bonus logic is missing, and the ExpPlus getter reads through the same null-guarded
 * chain.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;

    public class UiExpPlusLogic : BomberUiLogicBase
    {
        public DelegateExpPlusUpdate EventExpPlusUpdate;
        private const string const_StrExpPlusPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ExpTipsWindow/ui_exptipswindow.prefab";
        public const string const_StrExpPlusLabelPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ExpTipsWindow/exptipswindow_tipsModel.prefab";
        private CMoudlePlay m_aMoudlePlay;

        public CExpPlus ExpPlus
        {
            get
            {
                // Returns null whenever any link in the chain is missing, so callers have to check
                // the result before using it.
                if (((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null)) && (this.m_aMoudlePlay.World.ExpPlusLogic != null))
                {
                    return this.m_aMoudlePlay.World.ExpPlusLogic.ExpPlus;
                }
                return null;
            }
        }

        public UiExpPlusLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_ExpTipsWindow/ui_exptipswindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_ExpTipsWindow/exptipswindow_tipsModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            if (((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null)) && (this.m_aMoudlePlay.World.ExpPlusLogic != null))
            {
                // The handler is added on every Open and removed on every Close, so each Open
                // needs a matching Close to avoid a second subscription.
                this.m_aMoudlePlay.World.ExpPlusLogic.EventExpPlusUpdate += new CLogicExpPlus.DelegateExpPlusUpdate(this.OnExpPlusUpdate);
            }
            base.Open();
        }

        private void OnExpPlusUpdate()
        {
            if (this.EventExpPlusUpdate != null)
            {
                this.EventExpPlusUpdate();
            }
        }

        public override void Close()
        {
            if (((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null)) && (this.m_aMoudlePlay.World.ExpPlusLogic != null))
            {
                this.m_aMoudlePlay.World.ExpPlusLogic.EventExpPlusUpdate -= new CLogicExpPlus.DelegateExpPlusUpdate(this.OnExpPlusUpdate);
            }
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            // Marks the window as a pop-up rather than a full window.
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public delegate void DelegateExpPlusUpdate();
    }
}
