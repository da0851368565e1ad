/*
 * Opens the seven-day goal window and its model panel. AnalyseParas stores the first parameter as
 * CurPercent before the base handling runs.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiOperateActivitySevenDayDescLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayGoal.prefab";
        public const string strCommonPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Seven_Goal_model.prefab";

        /// <summary>
        /// This property can be set only inside this class, and only AnalyseParas writes it.
        /// </summary>
        public int CurPercent { private set; get; }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strCommonPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // Only nPara1 is kept here, and nPara2 is handed to the base class unchanged.
            this.CurPercent = nPara1;
            base.AnalyseParas(nPara1, nPara2);
        }
    }
}
