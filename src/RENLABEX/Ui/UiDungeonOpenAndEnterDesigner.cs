/*
 * Shows an open or an enter button while the player stands in a dungeon gate's collision, and
 * triggers that gate when clicked. Init subscribes to the logic's enter, leave and status change
 * events, and Release unsubscribes from them. Every handler passes a gate status to SetupUI, which
 * maps it to button visibility. The gate remembered on entering is the one OnClickBtn triggers,
 * and leaving forgets it.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDungeonOpenAndEnterDesigner : NGUIDesignerBase
    {
        public UIButton m_uiButtonOpen = null;
        public UIButton m_uiButtonEnter = null;

        private COrganSpriteDungeonGate m_aOrganSpriteDungeonGate = null;
        /// <summary>
        /// Stays null when the panel has no UiLogic; then no events are subscribed and the buttons
        /// keep their prefab state.
        /// </summary>
        UiDungeonOpenAndEnterLogic m_iUiLogic = null;

        public UiDungeonOpenAndEnterDesigner()
            : base()
        {

        }

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iUiLogic = (UiDungeonOpenAndEnterLogic)UiLogic;
                m_iUiLogic.EventEnterDungeonCollision += OnEnterCollision;
                m_iUiLogic.EventLeaveDungeonCollision += OnLeaveCollision;
                m_iUiLogic.EventDungeonGateStatusChange += OnOrganDungeonGateStatusChange;

                // When the panel opens while the player is already inside a gate's collision, it
                // is set up from the gate's current status right away. In that case
                // m_aOrganSpriteDungeonGate is taken from that gate, so OnClickBtn works
                // right away.
                if (m_iUiLogic.IsInCollision)
                {
                    m_aOrganSpriteDungeonGate = m_iUiLogic.CollisionSprite as COrganSpriteDungeonGate;
                    SetupUI(m_iUiLogic.CollisionSprite.ESecondaryStatus);
                }
                else
                {
                    SetupButtonVisible(false, false);
                }
            }
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventEnterDungeonCollision -= OnEnterCollision;
                m_iUiLogic.EventLeaveDungeonCollision -= OnLeaveCollision;
                m_iUiLogic.EventDungeonGateStatusChange -= OnOrganDungeonGateStatusChange;
            }

            base.Release();
        }

        /// <summary>
        /// 根据不同的按钮的可视情况摆放按钮
        /// </summary>
        /// <param name="bOpen"></param>
        /// <param name="bEnter"></param>
        void SetupButtonVisible(bool bOpen, bool bEnter)
        {
            if (m_uiButtonOpen != null)
            {
                m_uiButtonOpen.gameObject.SetActive(bOpen);
            }

            if (m_uiButtonEnter != null)
            {
                m_uiButtonEnter.gameObject.SetActive(bEnter);
            }
        }

        /// <summary>
        /// Outside a collision both buttons hide, whatever the status. Inside one, OrganOpening
        /// shows only Enter, Closed shows only Open, and any other status, including the default
        /// None, hides both.
        /// </summary>
        void SetupUI(RENLABEX.Game.COrganSpriteBase.E_Organ_SecondaryStatus eOrganSecStatus = RENLABEX.Game.COrganSpriteBase.E_Organ_SecondaryStatus.None)
        {
            if (m_iUiLogic != null)
            {
                if (!m_iUiLogic.IsInCollision)
                {
                    SetupButtonVisible(false, false);
                }
                else if (eOrganSecStatus == COrganSpriteBase.E_Organ_SecondaryStatus.OrganOpening)
                {
                    SetupButtonVisible(false, true);
                }
                else if (eOrganSecStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Closed)
                {
                    SetupButtonVisible(true, false);
                }
                else
                {
                    SetupButtonVisible(false, false);
                }
            }
        }

        void OnEnterCollision(RENLABEX.Game.COrganSpriteDungeonGate aOrganSpriteDungeonGate)
        {
            if (aOrganSpriteDungeonGate != null)
            {
                m_aOrganSpriteDungeonGate = aOrganSpriteDungeonGate;
                SetupUI(aOrganSpriteDungeonGate.ESecondaryStatus);
            }
        }

        void OnLeaveCollision()
        {
            // Passing None hides both buttons whatever the collision state, and clearing the gate
            // makes later clicks do nothing.
            SetupUI(COrganSpriteBase.E_Organ_SecondaryStatus.None);
            m_aOrganSpriteDungeonGate = null;
        }

        /// <summary>
        /// Only the buttons are refreshed; the remembered gate is not replaced by the one reported
        /// here.
        /// </summary>
        void OnOrganDungeonGateStatusChange(RENLABEX.Game.COrganSpriteDungeonGate aOrganSpriteDungeonGate)
        {
            if (aOrganSpriteDungeonGate != null)
            {
                SetupUI(aOrganSpriteDungeonGate.ESecondaryStatus);
            }
        }

        /// <summary>
        /// After triggering, a gate that still reports Closed hides both buttons at once; for other
        /// statuses the buttons wait for the status change event to refresh them.
        /// </summary>
        [BomberUiMethodEditor]
        void OnClickBtn()
        {
            if (m_aOrganSpriteDungeonGate != null)
            {
                m_aOrganSpriteDungeonGate.TriggerOrgan();
                if (m_aOrganSpriteDungeonGate.ESecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Closed)
                {
                    SetupButtonVisible(false, false);
                }
            }
        }
    }
}
