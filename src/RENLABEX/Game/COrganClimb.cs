/*
 * This organ walks the local player to a point and then reports its trigger to the server. On
 * trigger it reads the point from para21 and converts it from server coordinates to a scene
 * position. The report is sent once the walk ends on its own, or at once if the player is already
 * within 0.2 of the point or is path-finding. On AfterInit it adds an A* transform node at its
 * position, built from the para22 point and 20f. Destroy removes that node and any pending
 * move-end handler.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// COrganClimb
    /// </summary>
    public class COrganClimb : COrganSpriteBase
    {
        /// <summary>
        /// COrganClimb
        /// </summary>
        public COrganClimb(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }

        /// <summary>
        /// Init
        /// </summary>
        protected override void Init()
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
            Vector3 tempPos = new Vector3();
            // When no point can be read from para21, the trigger does nothing.
            if (TemplateData.GetVector3Param(TemplateData.para21, ref tempPos))
            {
                // Only X and Z of the parameter are used. The server-space point becomes a Unity
                // position and then a scene position.
                tempPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tempPos.x, 0, tempPos.z)));
                if (CTools.IsNearVector(m_iMoudlePlay.World.SelfController.Position, tempPos, 0.2f, false) ||
                    m_iMoudlePlay.World.SelfController.Player.MechStatus.CheckSecondaryStateActivated(
                            CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    OnSelfStopMove(E_MoveControlType.Position, true);
                }
                else
                {
                    // Removing before adding keeps at most one subscription, even when the organ
                    // is triggered again before the walk ends.
                    m_iMoudlePlay.World.SelfController.EventMoveEnd -= this.OnSelfStopMove;
                    m_iMoudlePlay.World.SelfController.EventMoveEnd += this.OnSelfStopMove;
                    m_iMoudlePlay.World.Self.MoveTo(tempPos);
                }
            }
        }

        private void OnSelfStopMove(E_MoveControlType eType          // 移动类型
                , bool bFinish        // true自身主动结束，false被迫结束
                )
        {
            // Unsubscribing first makes the handler fire once. A forced stop (bFinish false) sends
            // no report.
            m_iMoudlePlay.World.SelfController.EventMoveEnd -= this.OnSelfStopMove;
            if (!bFinish)
            {
                return;
            }
            Vector3 tempPos = new Vector3();
            // The server report is sent only when para21 holds a point.
            if (TemplateData.GetVector3Param(TemplateData.para21, ref tempPos))
            {
                tempPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tempPos.x, 0, tempPos.z)));
                TriggerOrganToServer();
            }
        }

        /// <summary>
        /// BroadcastEnterOperateCollision
        /// </summary>
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            // These collision overrides pass straight to the base handlers and add no broadcasting
            // of their own.
            EnterOperateCollision(bShouldOprate);
        }

        /// <summary>
        /// BroadcastEnterItemCollision
        /// </summary>
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            EnterItemCollision(bShouldOprate,itemId, type);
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
            // If para22 holds no point, the node is built with Vector3.zero.
            if (TemplateData.GetVector3Param(TemplateData.para22, ref tempPos))
            {
                tempPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tempPos.x, 0, tempPos.z)));
            }
            AStarNodeObject aNode = new AStarNodeTransformOrganObject(this, tempPos, 20f);
            // The node is keyed by Position, and Destroy removes it by the same key, so Position
            // must match between the two calls.
            CTools.AStarLogicInstance.AddNodeObject(Position, aNode);
        }

        public override void Destroy()
        {
            CTools.AStarLogicInstance.RemoveNodeObject(Position);
            // Self is cleared before the organs when the world is cleared.
            if (m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.EventMoveEnd -= this.OnSelfStopMove;
            }
            base.Destroy();
        }
    }
}
