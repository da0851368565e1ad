/*
 * Shows the union dragon vein battle report window. The report list is read through
 * LogicUnionDragonVein each time the property is used. Clicking a territory looks it up in
 * DragonMapInfos by id and opens the territory stay window for it.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Xml.Serialization;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinBattleReportLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryRewardWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryRewardWindow_model.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiUnionDragonVeinBattleReportLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public List<CDragonVeinSingleTerritoryReport> LtDragonVeinBattleReport
        {
            get { return MoudlePlay.LogicUnionDragonVein.LtDragonVeinBattleReport; }
        }

        public override void Open()
        {
            if (this.IsShowing == true)
            {
                // Opening while showing closes first, so the window goes through a full close and
                // reopen.
                this.Close();
            }

            this.AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            this.AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        public void OnClickTerritoryItem(int nTerritoryId)
        {
            CUnionTerritoyInfo aInfo =  MoudlePlay.LogicUnionDragonVein.DragonMapInfos.GetTerritoyInfo(nTerritoryId);
            // An unknown territory id gives null here and leaves the stay window unopened.
            if(aInfo != null)
            {
                MoudlePlay.LogicUnionDragonVein.UnionDragonVeinTerritoryStayLogic.Open(aInfo);
            }
        }
    }
}
