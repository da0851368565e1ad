/*
 * Runs a confirmation dialog for equipment refining: Open(callback) stores the callback and loads
 * the dialog, ClickOK invokes the callback and closes, and ClickCancel only closes.
 */
namespace RENLABEX.Ui
{
    public class UiRefiningWarningBindTipLogic : BomberUiLogicBase
    {
        public delegate void DelegateSelectOk();

        public DelegateSelectOk EventSelectOk;

        public void Open(DelegateSelectOk _OkEvent)
        {
            EventSelectOk = _OkEvent;
            Open();
        }

        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/ui_Equipment_inquiryWindow.prefab";

        public override void Open()
        {
            AddNeedResources(const_strUiPath, BomberUiLogicBase.TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            // Clearing the callback on every close keeps a later dialog from calling an old one.
            EventSelectOk = null;
            base.Close();
        }

        public void ClickOK()
        {
            // The callback runs before Close clears it.
            if (EventSelectOk != null) EventSelectOk();
            Close();
        }

        public void ClickCancel()
        {
            Close();
        }

    }
}
