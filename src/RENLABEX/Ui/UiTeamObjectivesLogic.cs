/*
 * Drives the team target selection window. Open queues the window prefab and two class panel
 * prefabs before calling base.Open. An id passed to EventOnClick is forwarded to whatever handler
 * is set in EventOnClickItem.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    //队伍目标
    public class UiTeamObjectivesLogic : BomberUiLogicBase //不绑定
    {
        public delegate void DelegateOnClick(int id);

        public const string m_strSelectTargetClass1 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/SelectTarget_Class1.prefab";
        public const string m_strSelectTargetClass2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/SelectTarget_Class2.prefab";

        public DelegateOnClick EventOnClickItem;


        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Forwards the id only when a handler is set; with no handler the click is dropped.
        /// </summary>
        public void EventOnClick(int Id)
        {
            if (EventOnClickItem != null)
            {
                EventOnClickItem(Id);
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        private string m_strTeamObjectivesPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/ui_Team_SelectTargetWindow.prefab";

        /// <summary>
        /// Stores the play module exposed through MoudlePlay; nothing else is set up until Open.
        /// </summary>
        public UiTeamObjectivesLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(m_strTeamObjectivesPath, TUiResourceType.EUi);
            // Both class prefabs load as panels, not as the window itself.
            AddNeedResources(m_strSelectTargetClass1, TUiResourceType.EPanel);
			AddNeedResources(m_strSelectTargetClass2, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
