/*
 * Shows a short blocking dialogue box that closes itself 0.7 seconds after it was last opened. A
 * second Open while the box is showing does not load it again, it only restarts the timer. The
 * first timer starts once the prefab has loaded, and Close cancels every timer owned by this
 * object.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNpcTalkBlockerLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDialogue_BoxWindow.prefab";

        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening while the box is shown pushes the close time back. For example,
                // opening at 0 s and again at 0.5 s closes the box at 1.2 s.
                ReFreshCloseTime();
            }
            else
            {
                AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi);
                base.Open();
            }
        }

        public override void DesignerLoadFinish()
        {
            // The timer starts when loading finishes and not in Open, so the 0.7 s are counted
            // from the moment the box can appear.
            ReFreshCloseTime();
            base.DesignerLoadFinish();
        }

        public override void Close()
        {            
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        private void ReFreshCloseTime()
        {
            // Existing timers are stopped first, so at most one close callback of this object is
            // pending.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 0.7f, new TimeCallBack.DelegateNormalCallBack(AutoClose), TimeCallBack.E_Style.E_Style_Once);
        }

        private void AutoClose(object obj)
        {
            Close();
        }
    }
}
