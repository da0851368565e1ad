/*
 * CNpcControlState is the NPC's waiting state, and Update takes one of two branches. If the
 * template has actions, the NPC waits for the local player to come within action_distance and for
 * the "interval_time" tick count in the mech data to pass, then switches to the cached "talk"
 * state. If it has none, it sometimes plays "stand02" while standing still and active.
 * CNpcStateTools holds the distance constants used by the follow states and the checked cast from
 * a state mech to its NPC sprite. CNpcTalkState.Exit writes "interval_time", so the waiting time
 * only applies after a talk has run.
 */
using System;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{
    
    /// <summary>
    /// CNpcStateTools
    /// </summary>
    public static class CNpcStateTools
    {
        /// <summary>
        /// The follow states compare NPC-to-target distance against these. Within DistanceMove they
        /// go to "follow_far", beyond DistanceFollow they path toward the target, and beyond
        /// DistanceTransfer the follow control state teleports the NPC.
        /// </summary>
        public const float DistanceMove = 0.5f;
        public const float DistanceFollow = 3f;
        public const float DistanceTransfer = 13.0f;

        /// <summary>
        /// GetSpriteByMech
        /// </summary>
        public static CNpcSprite GetSpriteByMech(StateMechComponent mech)
        {
            // It throws rather than returning null, so a state's Enter fails at once when the mech
            // has no actor or the actor is not a CNpcSprite.
            if (mech == null || mech.Actor == null)
            {
                throw new Exception("Bad Mech Set!");
            }

            CNpcSprite sprite = mech.Actor as CNpcSprite;

            if (sprite == null)
            {
                throw new Exception("Bad sprite in component!");
            }

            return sprite;
        }
    }

    /// <summary>
    /// CNpcControlState
    /// </summary>
    //是否触发对话
    public class CNpcControlState : StateBase
    {
        private CNpcSprite _sprite;
        /// <summary>
        /// This is the radius the player must be within for a talk to start; zero or less means no
        /// range check at all.
        /// </summary>
        private float _actionTriggerDistance;
        /// <summary>
        /// This is true only when the template has a non-empty ActionList, and it decides whether
        /// Update runs the talk branch or the idle animation branch.
        /// </summary>
        private bool _action;

        /// <summary>
        /// This is the tick count after which the next idle animation roll may happen.
        /// </summary>
        private int m_nCurTimeCount = 0;

        private System.Random m_aRandStand02 = null;
        /// <summary>
        /// Enter
        /// </summary>
        public override void Enter(params object[] pars)
        {
            base.Enter(pars);

            _sprite = CNpcStateTools.GetSpriteByMech(Mech);

            // With no TemplateData, _action keeps the false it had from field init or Exit, so
            // only the idle branch runs.
            if (_sprite.TemplateData != null)
            {
                _action = _sprite.TemplateData.ActionList != null && _sprite.TemplateData.ActionList.Length > 0;

                if (_action)
                {
                    _actionTriggerDistance = _sprite.TemplateData.action_distance;
                }
            }

            // The first idle roll comes no sooner than 6000 tick-count units after entering the
            // state.
            m_nCurTimeCount = CTools.TickCount() + 6000;
            m_aRandStand02 = new System.Random();
        }

        /// <summary>
        /// Exit
        /// </summary>
        public override void Exit()
        {
            _sprite = null;
            _actionTriggerDistance = 0;
            m_nCurTimeCount = 0;

            _action = false;
            m_aRandStand02 = null;

            base.Exit();
        }
        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            base.Update();

            //需要触发
            if(_action)
            {
                // With no local player controller nothing happens this frame, and the idle branch
                // is skipped too because _action is true.
                if (CGameMaster.Instance.MoudlePlay.World.SelfController != null)
                {
                    bool trigger = true;

                    //这个任选的，如果检查范围小于0就直接跳过
                    if (_actionTriggerDistance > 0)
                    {
                        //角色要进入了响应的触发范围后才有效
                        trigger = CTools.IsNearVector(_sprite.Controller.Position,
                            CGameMaster.Instance.MoudlePlay.World.SelfController.Position, _actionTriggerDistance, true);
                    }

                    //如果角色进入响应的范围了，还需要检索触发间隔
                    if (trigger)
                    {
                        // This is an absolute tick count set by CNpcTalkState.Exit. When it has
                        // never been set, a talk may start as soon as the range check passes.
                        object actionInterval = Mech.Data.Get("interval_time");
                        if (actionInterval != null)
                        {
                            int targetTime = (int)actionInterval;
                            if (CTools.TickCount() >= targetTime)
                            {
                                trigger = true;
                            }
                            else
                            {
                                trigger = false;
                            }
                        }
                        else
                        {
                            trigger = true;
                        }
                    }

                    if (trigger)
                    {
                        CNpcTalkState talk = Mech.GetStateCached("talk") as CNpcTalkState;
                        Mech.ChangeState(talk, Region.Id);
                        return;
                    }
                }
            }

            else
            {
                // The timer is only reset when the NPC is idle, active and past the time, so it
                // does not advance while the NPC is moving.
                if(!_sprite.MoveComponent.Moving &&
                    CSpriteStatusMechanism.T_SpriteStatus.E_Active == _sprite.MechStatus.Status &&
                    CTools.TickCount()> m_nCurTimeCount)
                {
                    m_nCurTimeCount = CTools.TickCount() + 6000;
                    // Next(1, 10) returns 1 to 9, so only 1 and 2 pass, giving a 2-in-9 chance of
                    // "stand02" per roll.
                    if (m_aRandStand02.Next(1, 10) <= 2)
                    {
                        _sprite.ModelComponent.AnimatorPlay("stand02");
                    }
                }
            }
        }
    }
}
