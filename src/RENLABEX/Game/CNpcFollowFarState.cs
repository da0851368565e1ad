/*
 * When entered, picks a point 1 to 2 units away on both the X and Z axes from the sprite named by
 * the "follow_sprite" data entry and has the NPC's controller pathfind there. When that request
 * ends, the state switches to the cached "follow_control" state. Exit removes the path-end handler
 * in case the state is left before the path ends.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcFollowFarState
    /// </summary>
    public class CNpcFollowFarState : StateBase
    {
        private CNpcSprite _sprite;
        private CRoamSprite _spriteTarget;

        public override void Enter(params object[] pars)
        {
            base.Enter(pars);
            _sprite = CNpcStateTools.GetSpriteByMech(Mech);
            _spriteTarget = CGameMaster.Instance.MoudlePlay.World.GetSprite((int)Mech.Data.Get("follow_sprite")) as CRoamSprite;

            float DistX = UnityEngine.Random.Range(1f,2f);
            float DistZ = UnityEngine.Random.Range(1f, 2f);
            // Range(0,100) returns 0 to 99, so only 51 to 99 (49 of 100 values) flip the sign;
            // each axis is decided on its own.
            if (UnityEngine.Random.Range(0,100) > 50)
            {
                DistX = -DistX;
            }
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                DistZ = -DistZ;
            }


            m_aCCP.DstWorldId = 0;
            m_aCCP.Level = E_FindPathLevel.System;
            m_aCCP.V3CP = _spriteTarget.Controller.Position + new Vector3(DistX, 0, DistZ);
            // Subscribed on every Enter and removed when this request ends or on Exit.
            _sprite.Controller.EventFindPathEnd += OnFindPathEnd;

            _sprite.Controller.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aCCP);

           


        }

        private void OnFindPathEnd(bool bArrive,CFindPathParaBase aFindPathPara)
        {
            // Path-end events for other requests on the same controller are ignored.
            if (aFindPathPara == m_aCCP)
            {
                _sprite.Controller.EventFindPathEnd -= OnFindPathEnd;
                // The state switches whether or not bArrive says the NPC reached the point.
                Mech.ChangeState(Mech.GetStateCached("follow_control"), Region.Id);
            }
        }


        public override void Exit()
        {
            _sprite.Controller.EventFindPathEnd -= OnFindPathEnd;
            base.Exit();
        }

        /// <summary>
        /// One request object is reused on every Enter, which is what the reference check in
        /// OnFindPathEnd compares against.
        /// </summary>
        private CCPFindPath m_aCCP = new CCPFindPath();
    }
}
