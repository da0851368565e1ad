/*
 * This is the path-finding state of a following NPC. On Enter it resolves the target from
 * "follow_sprite" and picks a random offset, so the NPC heads for a point beside the target rather
 * than onto it. Each Update first checks distance: beyond DistanceTransfer it hands back to
 * "follow_control", which teleports the NPC. Within DistanceFollow it switches to "follow_far"
 * when the target is standing still or the NPC is within DistanceMove. Otherwise it sends a
 * FindPath to target plus offset at most once per 50 ticks, reusing one CCPFindPath instance.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcFollowState
    /// </summary>
    public class CNpcFollowState : StateBase
    {
        private CNpcSprite _sprite;
        private CRoamSprite _spriteTarget;
        private Vector3 _edge;

        private int _last;

        public override void Enter(params object[] pars)
        {
            base.Enter(pars);
            _sprite = CNpcStateTools.GetSpriteByMech(Mech);
            _spriteTarget = CGameMaster.Instance.MoudlePlay.World.GetSprite((int)Mech.Data.Get("follow_sprite")) as CRoamSprite;

            //给予Npc跟随和玩家的间距
            float x = UnityEngine.Random.Range(0.5f, 1f);
            float z = UnityEngine.Random.Range(0.5f, 1f);

            // Range(0, 100) on ints returns 0 to 99, so values 51 to 99 flip the sign, a chance of
            // 49 in 100.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                x = -x;
            }

            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                z = -z;
            }

            _edge = new Vector3(x, 0, z);
        }

        public override void Exit()
        {
            // Zeroing _last makes the first Update after the next Enter send a path request at
            // once.
            _last = 0;
            base.Exit();
        }

        public override void Update()
        {
            base.Update();

            if (_spriteTarget != null && !_spriteTarget.IsDestroy && _sprite != null)
            {
                if(_spriteTarget.Controller == null || _sprite.Controller == null)
                {
                    return;
                }

                Vector3 tarPos = _spriteTarget.Controller.Position;
                Vector3 self = _sprite.Controller.Position;

                //在这里判断距离关系
                if (!CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceTransfer, true))
                {
                    Mech.ChangeState(Mech.GetStateCached("follow_control"), Region.Id);
                    return;
                }

                if (CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceFollow, true))
                {
                    if (!_spriteTarget.Controller.Move)
                    {
                        Mech.ChangeState(Mech.GetStateCached("follow_far"), Region.Id);
                        return;
                    }

                    if (CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceMove, true))
                    {
                        Mech.ChangeState(Mech.GetStateCached("follow_far"), Region.Id);
                        return;
                    }
                }

                //这里添加定时检查是否需要移动，移动发包
                if (CTools.TickCount() > _last)
                {
                    // A blocked target sends nothing and leaves _last as it is, so the check
                    // repeats the next frame.
                    if (CFindPathTools.IsBlock(tarPos))
                    {
                        return;
                    }

                    // This throttles requests to one per 50 tick-count units while the NPC keeps
                    // following.
                    _last = CTools.TickCount() + 50;

                    m_aCCP.DstWorldId = 0;
                    m_aCCP.Level = E_FindPathLevel.System;
                    m_aCCP.V3CP = _spriteTarget.Controller.Position + _edge;
                    _sprite.Controller.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aCCP);
                }
            }
        }


        /// <summary>
        /// This one request object is shared by every call; its fields are overwritten before each
        /// ApplyControl.
        /// </summary>
        private CCPFindPath m_aCCP = new CCPFindPath();
    }
}
