/*
 * Tracks whether the self sprite is touching a dungeon gate and relays gate events to listeners of
 * this main-UI window. Open loads the gate prefab, then subscribes to the static enter, leave and
 * status events of COrganSpriteDungeonGate and to the self sprite's secondary-state events. Close
 * removes the same handlers and clears the stored collision. The enter and leave handlers update
 * m_bInCollison and m_aCollosionSprite before raising this class's own events, so a listener that
 * reads IsInCollision or CollisionSprite during the event sees the new state.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonOpenAndEnterLogic : BomberUiLogicBase
    {
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongIntoWindow/ui_DigongIntoWindow.prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public UiDungeonOpenAndEnterLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// These are plain delegate fields rather than events, so listeners combine with += and an
        /// assignment with = replaces every earlier listener.
        /// </summary>
        public delegate void DelegateDungeonGateStatusChange(COrganSpriteDungeonGate aDungeonGateOrganSprite);
        public DelegateDungeonGateStatusChange EventDungeonGateStatusChange;

        public delegate void DelegateEnterDungeonCollision(COrganSpriteDungeonGate aDungeonGateOrganSprite);
        public DelegateEnterDungeonCollision EventEnterDungeonCollision;

        public delegate void DelegateLeaveDungeonCollision();
        public DelegateLeaveDungeonCollision EventLeaveDungeonCollision;

        private bool m_bInCollison = false;
        public bool IsInCollision {
            get {
                return m_bInCollison;
            }
        }

        private COrganSpriteBase m_aCollosionSprite = null;
        public COrganSpriteBase CollisionSprite
        {
            get
            {
                return m_aCollosionSprite;
            }
        }

        /// <summary>
        /// If the window is already showing, the overridden Close runs first and removes every
        /// handler, so a re-open does not add the subscriptions in Open a second time.
        /// </summary>
        private void _Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strUiPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Open()
        {
            _Open();

            // These events are static, so the handlers hear every gate, and each one must be
            // removed in Close or this instance stays referenced after it closes.
            COrganSpriteDungeonGate.EventEnterDungeonGate += new COrganSpriteDungeonGate.DelegateEnterDungeonGate(OnEnterDungeonGateCollision);
            COrganSpriteDungeonGate.EventLeaveDungeonGate += new COrganSpriteDungeonGate.DelegateLeaveDungeonGate(OnLeaveDungeonGateCollision);
            COrganSpriteDungeonGate.EventDungeonGateStatusChange += new COrganSpriteDungeonGate.DelegateDungeonGateStatusChange(OnDungeonGateStatusChange);

            // The secondary-state hooks are added only when a play module exists;
            // OnSelfSecondStateChanged relies on this and uses m_iMoudlePlay without a null check.
            if (m_iMoudlePlay != null)
            {
                // Both the change and the leave event feed one handler, which rereads the current
                // state instead of using the state passed in.
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateChange += new CSpriteStatusMechanism.SecondaryStateEvt(OnSelfSecondStateChanged);
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateLeave += new CSpriteStatusMechanism.SecondaryStateEvt(OnSelfSecondStateChanged);
            }
        }

        private void OnSelfSecondStateChanged(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            // Example: while E_OrganOprating is active, bShow becomes false; when it leaves, the
            // leave event re-evaluates and passes true.
            SetOrganOperatingMask(!m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating));
        }

        private bool m_bShowOrgan = true;

        public delegate void DelegateMaskOrganOprating();
        public DelegateMaskOrganOprating EventMaskOrganOperating;

        /// <summary>
        /// The flag is stored before EventMaskOrganOperating is raised, and the event carries no
        /// argument.
        /// </summary>
        public void SetOrganOperatingMask(bool bShow)
        {
            m_bShowOrgan = bShow;
            if (EventMaskOrganOperating != null)
            {
                EventMaskOrganOperating();
            }
        }

        public override void Close()
        {
            if (m_iMoudlePlay != null)
            {
                // Removing with a newly built delegate works because delegates compare equal when
                // their target and method match.
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateChange -= new CSpriteStatusMechanism.SecondaryStateEvt(OnSelfSecondStateChanged);
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateLeave -= new CSpriteStatusMechanism.SecondaryStateEvt(OnSelfSecondStateChanged);
            }

            // The collision is cleared here because the leave event can no longer arrive once the
            // handlers are removed.
            m_bInCollison = false;
            m_aCollosionSprite = null;

            COrganSpriteDungeonGate.EventEnterDungeonGate -= new COrganSpriteDungeonGate.DelegateEnterDungeonGate(OnEnterDungeonGateCollision);
            COrganSpriteDungeonGate.EventLeaveDungeonGate -= new COrganSpriteDungeonGate.DelegateLeaveDungeonGate(OnLeaveDungeonGateCollision);
            COrganSpriteDungeonGate.EventDungeonGateStatusChange -= new COrganSpriteDungeonGate.DelegateDungeonGateStatusChange(OnDungeonGateStatusChange);

            base.Close();
        }

        private void OnEnterDungeonGateCollision(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            // A null gate is ignored: the stored state stays as it was and no event is raised.
            if (aDungeonGateOrganSprite != null)
            {
                m_bInCollison = true;
                m_aCollosionSprite = aDungeonGateOrganSprite;

                if (EventEnterDungeonCollision != null)
                {
                    EventEnterDungeonCollision(aDungeonGateOrganSprite);
                }
            }
        }

        private void OnLeaveDungeonGateCollision(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            // The argument is not compared with the stored sprite, so leaving any gate clears the
            // current collision.
            m_bInCollison = false;
            m_aCollosionSprite = null;

            if (EventLeaveDungeonCollision != null)
            {
                EventLeaveDungeonCollision();
            }
        }

        private void OnDungeonGateStatusChange(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            // Status changes are forwarded for every gate, whether or not the self sprite is in
            // collision with it.
            if (EventDungeonGateStatusChange != null)
            {
                EventDungeonGateStatusChange(aDungeonGateOrganSprite);
            }
        }
    }
}
