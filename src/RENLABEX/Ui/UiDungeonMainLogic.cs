/*
 * Controls the dungeon main window as a three-state machine (Off, On, OnPlayDetails) and owns the
 * entry pop-up. Open loads eight prefabs, registers for message 167, subscribes to dungeon updates
 * and seeds the state from LogicDungeon.OpenDungeon. Close undoes each of those steps and closes
 * the entry pop-up. UpdateDungeon and user actions move the state through SetState, which raises
 * EventDungeonMainState. A 167 reply sends the player's controller along a server-given path and
 * closes every related window.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiDungeonMainLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/ui_DigongMainWindow.prefab";

        public	const	string const_strNodePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_SignBigModel.prefab";

        public	const	string const_strLinePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_Big_xian_0.prefab";

        public	const	string const_strDummyLinePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_xian_xu.prefab";

        public	const	string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public	const	string const_strEventPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_EventModel.prefab";

        public	const	string const_strAwardModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_AwardModel.prefab";

        public	const	string const_strItemPanel_small = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_SignLittleModel.prefab";

		/// <summary>
		/// Current state; only InitDungeonState writes it directly, and every other change goes
		/// through SetState.
		/// </summary>
		private DungeonState m_eStage;

        public	delegate	void DelegateDungeonMainState(DungeonState state);

        public	delegate	void DelegateDungeonMainUpData();

        public	DelegateDungeonMainState EventDungeonMainState;

        public	DelegateDungeonMainUpData EventDungeonMainUpData;

        public	DungeonState State { get { return m_eStage; } }
		
        public	RENLABEX.Game.CMoudlePlay m_MoudlePlay;

		public override void Open()
        {
			m_MoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strNodePanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strLinePanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDummyLinePanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strEventPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strAwardModel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemPanel_small, TUiResourceType.EPanel, false);

			// Close unregisters and unsubscribes once each, so every Open must be matched by a
			// Close to avoid duplicate handlers.
			ATPackage.Instance.RegistResponseCallback<SDungeonEntryPosMsg167>(167, OnReceive);
			m_MoudlePlay.LogicDungeon.EventDungeonUpdate += UpdateDungeon;
		
			// Sets the field without raising EventDungeonMainState, before base.Open runs.
			InitDungeonState();
			
            base.Open();
        }
		
		private	void	UpdateDungeon(CDungeonInfo	aDungeonInfo)
		{
			// On or OnPlayDetails fall to Off when the dungeon closes. Off returns to On when it
			// opens, never straight to OnPlayDetails. Any other state is ignored.
			switch (this.State)
			{
                case DungeonState.On:
			    case DungeonState.OnPlayDetails:
			        if (!aDungeonInfo.IsOpen)
                    {
                        this.SetState(DungeonState.Off);
                    }
                    break;
			    case DungeonState.Off:
			        if (aDungeonInfo.IsOpen)
			        {
			            this.SetState(DungeonState.On);
			        }
			        break;
            }

		}

		private void	InitDungeonState()
		{
		    if (m_MoudlePlay.LogicDungeon.OpenDungeon)
		    {
                this.m_eStage = DungeonState.On;
		    }
		    else
		    {
                this.m_eStage = DungeonState.Off;
            }
		}

		public	void	OnClickClose()
		{
			// OnPlayDetails steps back to On instead of closing; Off and On close the window.
			switch (m_eStage)
			{
				case DungeonState.Off:
					Close();
					break;
                case DungeonState.On:
					Close();
					break;
				case DungeonState.OnPlayDetails:
					SetState(DungeonState.On);
					break;
                default:
				    break;
			}
		}

	    public	void	SetState(DungeonState _state)
		{
			// Setting the current state again raises no event; for example, SetState(On) while On
			// returns here.
			if (m_eStage == _state)
			{
				return;
			}	

			// Details cannot be entered while Off: SetState(OnPlayDetails) from Off leaves the
			// state at Off and raises nothing.
			if (_state == DungeonState.OnPlayDetails && m_eStage == DungeonState.Off)
			{
				return;
			}

            m_eStage = _state;
			
			if(EventDungeonMainState != null)
            {
            	EventDungeonMainState(m_eStage);
            }
		}

		private void	CloseAll()
		{
			// The entry pop-up is closed first, while the reference still exists; Close below then
			// drops it.
			if (m_aUiEnterLogic != null)
			{
				m_aUiEnterLogic.Close();
			}

			Close();

		    m_MoudlePlay.MessageBoxWithItemLogic.Close();
		}

		private	void	OnReceive(SDungeonEntryPosMsg167	_aGameData)
		{
            // The 2D server position maps x to x and y to z, with height 0; the path is applied
            // before any window closes.
            CSPFindPath serverFindPath = new CSPFindPath(_aGameData.worldId, E_FindPathLevel.User, new UnityEngine.Vector3(_aGameData.pos.x, 0, _aGameData.pos.y));
            m_MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, serverFindPath);   	
			CloseAll();
		}

		public override void Close()
		{
			ATPackage.Instance.UnregistResponseCallBack<SDungeonEntryPosMsg167>(167, OnReceive);
            m_MoudlePlay.LogicDungeon.EventDungeonUpdate -= UpdateDungeon;
            // The entry pop-up is closed only if it is showing, then discarded; OpenEnterLogic
            // creates a fresh one next time.
            if (m_aUiEnterLogic != null)
            {
                 if (m_aUiEnterLogic.IsShowing)
                 {
                     m_aUiEnterLogic.Close();
                 }
                m_aUiEnterLogic = null;
            }
			base.Close();
		}

        private UiDungeonEnterLogic m_aUiEnterLogic;

        public void OpenEnterLogic()
        {
            // Created lazily and reused across calls until Close discards it.
            if (m_aUiEnterLogic == null)
            {
                m_aUiEnterLogic = new UiDungeonEnterLogic(this);
            }

            m_aUiEnterLogic.Open();
        }

        public	override	E_UIForType		UIType()
        {
	        return	E_UIForType.UI_DungeonList;
        }
	}
}
