/*
 * Logic for a pop-up-level NPC list window that registers the option-window and NPC-list prefabs
 * when opened. While the window is open it listens to the NPC logic's start-service event and
 * closes itself as soon as a service starts, and Close removes that listener.
 */
namespace RENLABEX.Ui
{
	using System.Runtime.CompilerServices;
	using RENLABEX.Game;
	
	public class UiInRangeNpcListLogic : BomberUiLogicBase
	{
		/********** 成员变量 *********/
		
		private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/ui_TaskOptionWindow.prefab";

        public const string const_strNpcPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskOptionWindow_NPCListModel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiInRangeNpcListLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strNpcPanel, TUiResourceType.EPanel);
            this.m_aMoudlePlay.LogicNpc.EventStartNpcService += new CLogicNpc.DelegateStartNpcService(this.OnStartNpcService);
            
            base.Open();
        }

        public override void Close()
        {
            // Removing a fresh delegate works because delegates compare equal by target and
            // method. It pairs with the += in Open, so repeated open and close cycles do not stack
            // handlers.
            this.m_aMoudlePlay.LogicNpc.EventStartNpcService -= new CLogicNpc.DelegateStartNpcService(this.OnStartNpcService);

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private void OnStartNpcService()
        {
            Close();
        }
	}
}
