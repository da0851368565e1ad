/*
 * Links the local player's automatic-movement states to the routing window. Open queues the window
 * prefab and registers start and end callbacks for six secondary states on the player's status
 * mechanism, and Close removes them along with any move-start listener. While a follow state is
 * active, path-finding callbacks are swapped for a move-start listener, and they are put back when
 * following ends. Every callback raises EventSpriteStatusChange. Views can then query
 * IsPlayerTeamFollow and CanShow.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Raises EventSpriteStatusChange whenever one of the automatic movement states starts or ends.
    /// </summary>
    public class UiSpriteStatusTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Prefab that Open adds as a needed UI resource before calling base.Open.
        /// </summary>
        const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AutomaticRouting/ui_AutomaticRoutingWindow.prefab";

        /// <summary>
        /// Module from the constructor. SpriteSelf, Close and IsPlayerTeamFollow check it for null,
        /// but OnStateChange uses its World and SelfController directly.
        /// </summary>
        CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }
        public UiSpriteStatusTipsLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #region 状态情况

		public delegate void DelegateSpriteStatusChange();
		/// <summary>
		/// Listeners get no arguments, so they must query the current state again. As a public
		/// delegate field rather than an event, assigning it with = replaces every existing
		/// subscriber.
		/// </summary>
		public DelegateSpriteStatusChange  EventSpriteStatusChange;

        /// <summary>
        /// Looked up on every access. It is null until the module has a world, and then Open and
        /// Close register and remove nothing.
        /// </summary>
        public CSprite SpriteSelf
        {
            get
            {
                if (m_aMoudlePlay == null ||
                    m_aMoudlePlay.World == null)
                    return null;
                return m_aMoudlePlay.World.Self;
            }
        }

        #endregion

        public override void Open()
        {
            // Closing first removes the callbacks, so reopening does not register them twice.
            if (IsShowing)
            {
                //强制关闭UI，在开启UI
                Close();
            }
            // The prefab is queued on every Open, including a reopen after the forced Close.
            AddNeedResources(const_strPathUi, BomberUiLogicBase.TUiResourceType.EUi, false);
            
            if(SpriteSelf != null && SpriteSelf.MechStatus != null )
            {
                // Registered states must match the ones removed in Close so no callback outlives
                // the window.
                SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, OnStateChange, OnStateChangeEnd);
                SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.AddSecondaryStateCB (CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoInstance, OnStateChange, OnStateChangeEnd);
			}

            base.Open();
        }
        

        public override void Close()
        {
            if(SpriteSelf != null && SpriteSelf.MechStatus != null )
            {
                SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, OnStateChange, OnStateChangeEnd);
                SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.DelSecondaryStateCB (CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow, OnStateChange, OnStateChangeEnd);
				SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoInstance, OnStateChange, OnStateChangeEnd);
				// Removes the move-start handler that OnStateChange may have added during a follow
				// state.
				if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.SelfController != null) {
					m_aMoudlePlay.World.SelfController.DelEventMoveStart (PlayMoveStart);
				}
			}

            base.Close();
        }


        #region 状态调用

        /// <summary>
        /// param is not read. States outside the three follow cases only raise the event.
        /// </summary>
        private void OnStateChange(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params System.Object[] param)
        {
            //更改逻辑跟随下寻路开始监听
            switch(eSecondState)
            {
				// While following, path-finding callbacks are dropped and move start is watched
				// instead, so every move raises an update.
				case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow:
                case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction:
				case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow:
                    SpriteSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, OnStateChange, OnStateChangeEnd);
					// Each entry into a follow state adds PlayMoveStart again. Close is the only
					// place that removes it.
					m_aMoudlePlay.World.SelfController.AddEventMoveStart(PlayMoveStart);
                    break;
			}
            if(EventSpriteStatusChange != null)
            {
                EventSpriteStatusChange();
            }
        }

        /// <summary>
        /// Mirrors OnStateChange. Leaving a follow state re-registers the path-finding callbacks
        /// that were dropped on entry.
        /// </summary>
        private void OnStateChangeEnd(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params System.Object[] param)
        {
            switch(eSecondState)
            {
				case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow:
                case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction:
				case CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_DartCarFollow:
                    // Restores path-finding callbacks when following ends; the move-start handler
                    // is not removed here.
                    SpriteSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, OnStateChange, OnStateChangeEnd);
                    break;
            }
            if(EventSpriteStatusChange != null)
            {
                EventSpriteStatusChange();
            }
        }

        /// <summary>
        /// Runs on each move start of the player's controller while subscribed, so the window
        /// refreshes on every move during following.
        /// </summary>
        private void PlayMoveStart()
        {
            if( EventSpriteStatusChange  != null)
            {
                EventSpriteStatusChange();
            }
        }
        #endregion

        #region 状态判定
		//判定队伍状态
		public bool IsPlayerTeamFollow()
        {	
			// Team logic wins over follow logic when both exist.
			if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null) {
				// Once TeamLogic exists, its answer is returned even when false. For example, a
				// player who is not team-followed but is in a follow relation still gets false,
				// because FollowLogic is never consulted.
				return m_aMoudlePlay.TeamLogic.IsTeamFollowedState (CLogicTeam.E_FollowedState.FollowedPlayerControls);
			}else if(m_aMoudlePlay != null && m_aMoudlePlay.FollowLogic!=null)
            {
                return m_aMoudlePlay.FollowLogic.IsFollowedState(E_FollowedState.FollowedPlayerControls);
            }
			return false;
		}


		//判断美术资源是否开启
		public bool CanShow() {
            // Always returns true, so callers that check it never hide the window for this reason.
            return true;
		}
        #endregion

		public override E_UIWindow_Level UIWindowLevel()
		{
			// Puts this window at the main-UI level.
			return E_UIWindow_Level.E_UIWindow_Level_MainUI;
		}
    }
}
