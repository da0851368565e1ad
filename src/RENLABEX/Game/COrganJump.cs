/*
 * Jump organ. A trigger turns the para19 point into a scene position and sends the trigger to the
 * server right away if the player stands within 0.2 of it. Otherwise the player walks there, and
 * the server is told only when that move ends as finished. AfterInit registers an A* transfer node
 * from the organ's position toward the para20 point. Destroy removes it under the same position
 * and detaches the move-end handler.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 跳跳物体
    /// </summary>
    public class COrganJump : COrganSpriteBase
    {

        /// <summary>
        /// 跳跳物体
        /// </summary>
        public COrganJump(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }

        /// <summary>
        /// OnUpdate
        /// </summary>
        public override void OnUpdate(float fDeltaTime)
        {

        }

        /// <summary>
        /// WhenTrigger
        /// </summary>
        protected override void WhenTrigger()
        {
            // If para19 cannot be read, nothing happens: no walk and no server message.
            Vector3 tempPos = new Vector3();
            if (TemplateData.GetVector3Param(TemplateData.para19, ref tempPos))
            {
                // Only x and z of the parameter are used. The height is set to 0 before the
                // server-to-Unity conversion.
                tempPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tempPos.x, 0, tempPos.z)));
                // Unlike the climb, this has no pathfinding check, and the handler is added here
                // without a prior removal.
                if (CTools.IsNearVector(m_iMoudlePlay.World.SelfController.Position, tempPos, 0.2f, false))
                {
                    // This calls the handler directly as a finished move, so the server trigger
                    // goes out within this call.
                    OnSelfStopMove(E_MoveControlType.Position, true);
                }
                else
                {
                    m_iMoudlePlay.World.SelfController.EventMoveEnd += this.OnSelfStopMove;
                    // The trigger is sent later, from OnSelfStopMove, when the controller raises
                    // EventMoveEnd.
                    m_iMoudlePlay.World.Self.MoveTo(tempPos);
                }
            }
        }

        private void OnSelfStopMove(E_MoveControlType eType          // 移动类型
                , bool bFinish        // true自身主动结束，false被迫结束
                )
        {
            // The handler is removed before checking the result, so a move that is cut short also
            // ends the wait. The next trigger must start a new walk.
            m_iMoudlePlay.World.SelfController.EventMoveEnd -= this.OnSelfStopMove;
            if (!bFinish)
            {
                return;
            }
            // No parameter is read again here; a finished move end while subscribed is enough to
            // notify the server.
            TriggerOrganToServer();
        }

        /// <summary>
        /// BroadcastEnterOperateCollision
        /// </summary>
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            // The collision broadcasts pass straight to the base class handlers with their
            // arguments unchanged.
            EnterOperateCollision(bShouldOprate);
        }

        /// <summary>
        /// BroadcastEnterItemCollision
        /// </summary>
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            EnterItemCollision(bShouldOprate, itemId, type);
        }

        /// <summary>
        /// BroadcastLeaveCollision
        /// </summary>
        protected override void BroadcastLeaveCollision()
        {
            BroadcastLeaveCollisionNormal();
        }

        public override void AfterInit()
        {
            base.AfterInit();
            Vector3 tempPos = Vector3.zero;
            // para20 is the landing point for the A* node, with the same origin fallback as the
            // climb.
            if (TemplateData.GetVector3Param(TemplateData.para20, ref tempPos))
            {
                tempPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tempPos.x, 0, tempPos.z)));
            }
            AStarNodeObject aNode = new AStarNodeTransformOrganObject(this, tempPos, 20f);
            // The node is keyed by the organ's current Position, which Destroy uses again to
            // remove it.
            CTools.AStarLogicInstance.AddNodeObject(Position, aNode);
        }

        public override void Destroy()
        {
            CTools.AStarLogicInstance.RemoveNodeObject(Position);
            // SelfController can already be null when organs are destroyed, so the unsubscribe is
            // guarded.
            if (m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.EventMoveEnd -= this.OnSelfStopMove;
            }
            base.Destroy();
        }
    }
}
