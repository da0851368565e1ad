/*
 * Logic for a draw-tips window. Open queues its prefab before the base open, and SetData stores a
 * count and a result for the view to read. Close runs the base close first and then resets both
 * values to zero.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDrawResultLogic : BomberUiLogicBase
    {
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_DrawTipsWindow.prefab";

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public int nResult { get; private set; }

        public int nNum { get; private set; }

        public void SetData(int _num, int _result)
        {
            nResult = _result;
            nNum = _num;
        }

        public override void Close()
        {
            base.Close();
            nResult = 0;
            nNum = 0;
        }
    }
}
