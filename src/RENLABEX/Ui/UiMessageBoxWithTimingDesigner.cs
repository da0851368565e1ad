/*
 * Extends the message box designer for a UiMessageBoxWithTimingLogic. Init attaches Timing to the
 * logic's EventTiming before base Init runs, and Release removes it before base Release.
 */
using RENLABEX;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiMessageBoxWithTimingDesigner : UiMessageBoxDesigner
    {
        private UiMessageBoxWithTimingLogic m_iUiMessageBoxWithTimingLogic;

        //--------------------- Editor Start ---------------------------------
        public UILabel m_uiLabelTime;
        //--------------------- Editor End ---------------------------------

        public UiMessageBoxWithTimingDesigner()
        {
            strTypeName = GetType().ToString();
        }

        public override void Init()
        {
            m_iUiMessageBoxWithTimingLogic = (UiMessageBoxWithTimingLogic)UiLogic;
            m_iUiMessageBoxWithTimingLogic.EventTiming += Timing;
            base.Init();
        }

        public override void Release()
        {
            // Removing the handler here pairs with Init, so the logic no longer holds a reference
            // to the released designer.
            m_iUiMessageBoxWithTimingLogic.EventTiming -= Timing;
            base.Release();
        }

        private void Timing()
        {

        }

    }
}
