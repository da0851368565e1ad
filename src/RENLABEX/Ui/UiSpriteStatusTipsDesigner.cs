/*
 * Shows one status badge for the logic's own sprite, chosen from five scene objects. Init takes
 * the logic from UiLogic, subscribes to its status-change event and redraws at once. Each redraw
 * in OnSpriteStatusChange reads the sprite's secondary status, picks one state and hands it to
 * SetState, which shows the matching badge and hides the rest. Each badge's effect key is shared
 * between the LoadUiEffect call in SetState and the RemoveUiEffect call in Release for the same
 * effect id and transform.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Status badge that shows at most one state. SetState turns off every badge except the chosen
    /// one.
    /// </summary>
    public class UiSpriteStatusTipsDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Each badge field is optional. SetState and Release skip any that are not assigned.
        /// </summary>
        [SerializeField]
        [Tooltip("自动战斗")]
        GameObject m_objAutoFight;
        [SerializeField]
        [Tooltip("队伍跟随")]
        GameObject m_objTeamFollow;
        [SerializeField]
        [Tooltip("寻路中")]
        GameObject m_objFindingPath;
        [SerializeField]
        [Tooltip("跟随镖车")]
        GameObject m_objFollowDartCar;
        [SerializeField]
        [Tooltip("自动副本中")]
        GameObject m_objAutoInstance;

        /// <summary>
        /// Per-badge effect keys start false and are passed by ref to both LoadUiEffect and
        /// RemoveUiEffect, so each key stays paired with one effect id and one badge transform.
        /// </summary>
        bool AutoFightKey = false;
        bool TeamFollowKey = false;
        bool FindingPathKey = false;
        bool FollowDartKey = false;
        bool AutoInstanceKey = false;

        /// <summary>
        /// Null until Init runs. OnSpriteStatusChange and Release check it before use.
        /// </summary>
        UiSpriteStatusTipsLogic m_aUiLogic = null;

        /// <summary>
        /// Init subscribes to status changes and applies the current state at once, so the badge is
        /// correct before any event fires.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The cast result is kept in the field so Release can unsubscribe the same handler
            // from the same logic instance.
            m_aUiLogic = UiLogic as UiSpriteStatusTipsLogic;
            m_aUiLogic.EventSpriteStatusChange += OnSpriteStatusChange;
            OnSpriteStatusChange();
        }

        /// <summary>
        /// Unsubscribes first, so no late event redraws during teardown. Each badge's effect is
        /// then removed with its key.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventSpriteStatusChange -= OnSpriteStatusChange;
            }

            // Every assigned badge is passed to RemoveUiEffect here, whichever state was last
            // shown. The key tells each call what that badge loaded.
            if (m_objAutoFight != null)
            {
                RemoveUiEffect(91101108, m_objAutoFight.transform, ref AutoFightKey);
            }
            if (m_objTeamFollow != null)
            {
                RemoveUiEffect(91101106, m_objTeamFollow.transform, ref TeamFollowKey);
            }
            if (m_objFindingPath != null)
            {
                RemoveUiEffect(91101107, m_objFindingPath.transform, ref FindingPathKey);
            }
            if (m_objFollowDartCar != null)
            {
                RemoveUiEffect(91101105, m_objFollowDartCar.transform, ref FollowDartKey);
            }
            if (m_objAutoInstance != null)
            {
                RemoveUiEffect(91101326, m_objAutoInstance.transform, ref AutoInstanceKey);
            }

            // The base release runs last, after this class has detached its event and effects.
            base.Release();
        }

        private void OnSpriteStatusChange()
        {
            if (m_aUiLogic != null)
            {
                // When CanShow is false, nothing changes and the badges keep their last state.
                if (!m_aUiLogic.CanShow())
                {
                    return;
                }
                else
                {
                    // With no own sprite, or no status mechanism on it, INIT is chosen and every
                    // badge is hidden.
                    CSprite aSelf = m_aUiLogic.SpriteSelf;
                    if (aSelf != null)
                    {
                        if (aSelf.MechStatus != null)
                        {
                            // Priority order: auto teaming, dart car, team follow, auto fight,
                            // then auto pathfinding. The first match wins.
                            if (aSelf.MechStatus.CheckSecondaryStateActivated(
								CSpriteStatusMechanism.T_SpriteSecondaryStatus.AUTO_TEAMING))
                            {
                                SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.AUTO_TEAMING);
                            }
                            else if (aSelf.MechStatus.CheckSecondaryStateActivated(
								CSpriteStatusMechanism.T_SpriteSecondaryStatus.FOLLOW_DART_CAR))
                            {
                                SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.FOLLOW_DART_CAR);
                            }
                            else if (aSelf.MechStatus.CheckSecondaryStateActivated(
								CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow) 
								&& m_aUiLogic.MoudlePlay.TeamLogic.IsFollowed )
                            {
                                // Team follow needs both the secondary state and
                                // TeamLogic.IsFollowed. If the state is set but IsFollowed is
                                // false, the check falls through to auto fight.
                                SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow);
                            }
                            else if (aSelf.MechStatus.CheckSecondaryStateActivated(
								CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight))
                            {
                                SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                            }
                            else
                            {
                                // Here the sprite is assumed to be a CRoamSprite. Only the
                                // controller result is null-checked.
                                CRoamSprite aSelfRoam = aSelf as CRoamSprite;
                                CPlayerController aController = aSelfRoam.Controller as CPlayerController;
                                // Only automatic pathfinding shows the badge. For example,
                                // FIND_PATH with any other FindPathLevel falls to INIT and hides
                                // all badges.
                                if (aSelf.MechStatus.CheckSecondaryStateActivated(
                                    CSpriteStatusMechanism.T_SpriteSecondaryStatus.FIND_PATH) &&
                                    aController != null &&
                                    aController.FindPathLevel == E_FindPathLevel.E_FindPath_Auto)
                                {
                                    SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.FIND_PATH);
                                }
                                else
                                {
                                    // No badge check in SetState compares against INIT, so every
                                    // assigned badge is switched off.
                                    SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.INIT);
                                }
                            }
                        }
                        else
                        {
                            SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.INIT);
                        }
                    }
                    else
                    {
                        SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.INIT);
                    }
                }
            }
        }

        /// <summary>
        /// The effect for a badge loads only when its state is selected. The key passed by ref
        /// records the load per badge.
        /// </summary>
        private void SetState(CSpriteStatusMechanism.T_SpriteSecondaryStatus _type)
        {
            // 自动战斗
            if (m_objAutoFight != null)
            {
                // The effect is loaded before the badge is activated, and only for the chosen
                // state. SetState never removes effects from the badges it hides, so they stay
                // until Release.
                if (_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight)
                {
                    LoadUiEffect(91101108, m_objAutoFight.transform, ref AutoFightKey);
                }

                // The comparison result drives visibility, so a badge is on only when it matches
                // the chosen state and off for every other state.
                m_objAutoFight.SetActive(_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
            }
            // 队伍跟随
            if (m_objTeamFollow != null)
            {
                if (_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow)
                {
                    LoadUiEffect(91101106, m_objTeamFollow.transform, ref TeamFollowKey);
                }

                m_objTeamFollow.SetActive(_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow);
            }
            // 寻路中
            if (m_objFindingPath != null)
            {
                if (_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.FIND_PATH)
                {
                    LoadUiEffect(91101107, m_objFindingPath.transform, ref FindingPathKey);
                }

                m_objFindingPath.SetActive(_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.FIND_PATH);
            }
            // 跟随镖车
            if (m_objFollowDartCar != null)
            {
                if (_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.FOLLOW_DART_CAR)
                {
                    LoadUiEffect(91101105, m_objFollowDartCar.transform, ref FollowDartKey);
                }

                // The dart-car and auto-instance badges are toggled through
                // CommonDesigner.SetObjectVisable, while the other three use SetActive directly.
                CommonDesigner.SetObjectVisable(m_objFollowDartCar, _type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.FOLLOW_DART_CAR);
            }
            // 自动副本中
            if (m_objAutoInstance != null)
            {
                // This badge is driven by the AUTO_TEAMING state, the highest priority state in
                // OnSpriteStatusChange.
                if (_type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.AUTO_TEAMING)
                {
                    LoadUiEffect(91101326, m_objAutoInstance.transform, ref AutoInstanceKey);
                }

                CommonDesigner.SetObjectVisable(m_objAutoInstance, _type == CSpriteStatusMechanism.T_SpriteSecondaryStatus.AUTO_TEAMING);
            }
        }
    }
}
