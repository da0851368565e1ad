/*
 * Backs the main dragon vein window. It keeps the play module from its constructor and hands the
 * view the state info held by LogicUnionDragonVein. Two button actions are routed to windows owned
 * by that logic: OnClickSignUp opens the sign-up window, and OnClickTerritoryItem opens the versus
 * detail window for the clicked territory. Open registers one EUi resource and four EPanel
 * resources before the base class opens the window.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinMainWndLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "";
        public const string strSignUpPath    = "";
        public const string strAuctionPath   = "";
        public const string strFightPanel    = "";
        public const string strSettleAccounts = "";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        
        public UiUnionDragonVeinMainWndLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources("", TUiResourceType.EUi);
            AddNeedResources("", TUiResourceType.EPanel);
            AddNeedResources ("", TUiResourceType.EPanel);
            AddNeedResources ("", TUiResourceType.EPanel);
            AddNeedResources ("", TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /******************************** 获取数据 **************************************/

        public DragonVeinStateInfo GetDragonVeinStateInfo()
        {
            // The state is read from the dragon vein logic on each call rather than cached here,
            // so the view always gets whatever state that logic holds at that moment.
            return m_aMoudlePlay.LogicUnionDragonVein.DragonVeinMainWndStateInfo;
        }

        /******************************** 方法 ******************************************/
        public void OnClickViewAward()
        {
 
        }

        public void OnClickTerritoryMap()
        {
            
        }

        public void OnClickTask()
        {

        }

        public void OnClickAuction()
        {

        }

        public void OnClickSignUp()
        {
            m_aMoudlePlay.LogicUnionDragonVein.UnionDragonVeinSignUpLogic.Open();
        }

        public void OnClickEnterBattle()
        {

        }
        public void ViewOtherBattleInfo()
        {

        }

        public void OnClickGetReward()
        {

        }

        public void OnClickTerritoryItem(CUnionTerritoyInfo info)
        {
            // The clicked record is passed unchanged to the detail window's Open(info).
            m_aMoudlePlay.LogicUnionDragonVein.UnionVsDetailLogic.Open(info);
        }
        
    }
}
