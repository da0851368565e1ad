/*
 * Shows the union quit confirmation tip. Open stores the caller's confirm callback and opens the
 * window. OnClickQuitSure invokes the callback, if set, and then closes. Close always clears the
 * callback, so dismissing the tip any other way never runs it.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Xml.Serialization;
using RENLABEX;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiUnionQuitTipLogic : BomberUiLogicBase
    {
        public delegate void DelegateOnClickSure();
        public DelegateOnClickSure EventQuitUnionSure;

        public const string const_strUnionFoundWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_union_tipWindow.prefab";


        #region open close
        public void Open(DelegateOnClickSure _eventClickSure)
        {
            this.EventQuitUnionSure = _eventClickSure;
            AddNeedResources(const_strUnionFoundWindowPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            // Cleared on every close, so a callback from one opening cannot fire after a later
            // dismiss.
            EventQuitUnionSure = null;
            base.Close();
        }
        #endregion

        public void OnClickQuitSure()
        {
            if (EventQuitUnionSure != null)
                EventQuitUnionSure();
            Close();
        }
    }
}
