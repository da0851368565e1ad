/*
 * This state decides, each Update, what a following NPC does from its distance to the sprite whose
 * id is stored as "follow_sprite". Beyond DistanceTransfer the NPC is teleported onto the target
 * with an art effect, unless the target position is blocked. Beyond DistanceFollow it switches to
 * the "follow" path-finding state, and within DistanceMove it switches to "follow_far". Between
 * DistanceMove and DistanceFollow it stays here and does nothing.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcFollowControlState
    /// </summary>
    public class CNpcFollowControlState : StateBase
    {
        private CNpcSprite _sprite;
        private CRoamSprite _spriteTarget;

        public override void Enter(params object[] pars)
        {
            base.Enter(pars);

            _sprite = CNpcStateTools.GetSpriteByMech(Mech);
            // The target is resolved once, on Enter. If the id does not give a CRoamSprite,
            // _spriteTarget is null and Update returns at once.
            _spriteTarget = CGameMaster.Instance.MoudlePlay.World.GetSprite((int)Mech.Data.Get("follow_sprite")) as CRoamSprite;
         
        }

        public override void Exit()
        {
            _sprite = null;
            _spriteTarget = null;
            base.Exit();
        }

        public override void Update()
        {
            base.Update();

            if (_spriteTarget == null)
            {
                return;
            }

            //跟随展开
            if (_spriteTarget != null && !_spriteTarget.IsDestroy && _sprite != null)
            {
                if (_spriteTarget.Controller == null || _sprite.Controller == null)
                {
                    return;
                }

                Vector3 tarPos = _spriteTarget.Controller.Position;
                Vector3 self = _sprite.Controller.Position;

                // At 20 units away the NPC is teleported, at 5 it switches to "follow", at 2
                // nothing happens, and at 0.3 it switches to "follow_far".
                if (!CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceTransfer, true))
                {
                    if (CFindPathTools.IsBlock(tarPos))
                    {
                        return;
                    }
                    //当距离过大的时候，强制传递坐标
                    RefValueType<Vector3> v = new RefValueType<Vector3>();

                    v.Assign(tarPos);
                    _sprite.Controller.ApplyControl(CControllerBase.E_ControlType.TransPosition, v);
                    _sprite.ModelComponent.AddArtEffect(SourceData.GetSourcePath(91100095), 0, Vector3.zero, true);
                    return;
                }

                if (!CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceFollow, true))
                {
                    //距离较远的时候，开启寻路状态
                    Mech.ChangeState(Mech.GetStateCached("follow"), Region.Id);
                    return;
                }

                if (CTools.IsNearVector(self, tarPos, CNpcStateTools.DistanceMove, true))
                {
                    Mech.ChangeState(Mech.GetStateCached("follow_far"), Region.Id);
                }
            }
        }
    }
}
