/*
 * Walks the local player to a configured point and then reports the organ's trigger to the server.
 * WhenTrigger reads the para19 point, drops its height, converts it from server to Unity units and
 * grounds it in the scene. It then either triggers at once or orders the self controller to move
 * there and waits for its move-end event. AfterInit registers a pathfinding node at the organ's
 * position that leads to the para20 point, and Destroy removes that node and any pending move-end
 * handler.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Map;

namespace RENLABEX.Game
{
	/// <summary>客户端表现，点击某点，自动行走到配置点，成功触发物件（滑索）</summary>
	public class COrganSpriteHang : COrganSpriteBase
	{
        /// <summary>
        /// The same ref holder is reused for every move request.
        /// </summary>
        private RefValueType<Vector3> refValue = new RefValueType<Vector3>();
        public COrganSpriteHang(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }
        /// <summary>
        /// If para19 cannot be read, nothing happens: there is no move and no trigger.
        /// </summary>
        protected override void WhenTrigger()
        {
            Vector3 aTemplatePoint;
            aTemplatePoint = new Vector3();
            if (TemplateData.GetVector3Param(TemplateData.para19, ref aTemplatePoint))
            {
                // The template point's y is replaced by 0, and the height comes from the scene at
                // the converted position.
                aTemplatePoint = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(aTemplatePoint.x, 0, aTemplatePoint.z)), false);
                // The trigger fires at once if the player is within 0.2 of the para19 point or is
                // already path-finding; otherwise the player walks there first.
                if (CTools.IsNearVector(m_iMoudlePlay.World.SelfController.Position, aTemplatePoint, 0.2f) || 
                    m_iMoudlePlay.World.SelfController.Player.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    // Calls the handler directly with bFinish true, so the trigger is sent without
                    // moving; its unsubscribe does nothing when no handler was added.
                    OnSelfStopMove(E_MoveControlType.Position, true);
                }
                else
                { 
                    // One-shot subscription: OnSelfStopMove unsubscribes itself.
                    m_iMoudlePlay.World.SelfController.EventMoveEnd += OnSelfStopMove;
                    refValue.Assign(aTemplatePoint);
                    m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Move, refValue);
                }
            }
        }
        /// <summary>
        /// Runs when the move ends; a move ended by force, before the point, sends no trigger.
        /// </summary>
        private void OnSelfStopMove(E_MoveControlType eType, bool bFinish)
        {
            // Unsubscribing first means both the finished and the interrupted path release the
            // handler.
            m_iMoudlePlay.World.SelfController.EventMoveEnd -= OnSelfStopMove;
            if (!bFinish)
            {
                return;
            }
            Vector3 aTemplatePoint;
            aTemplatePoint = new Vector3();
            // para19 is read again, and the trigger is sent only if it still parses.
            if (TemplateData.GetVector3Param(TemplateData.para19, ref aTemplatePoint))
            {
                aTemplatePoint = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(aTemplatePoint.x, 0, aTemplatePoint.z)), false);
                TriggerOrganToServer();
            }
        }
		protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
			EnterOperateCollision (bShouldOprate);
		}
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
	        EnterItemCollision (bShouldOprate, itemId, type);
	    }
        protected override void BroadcastLeaveCollision()
        {
            BroadcastLeaveCollisionNormal ();
        }

        public override void AfterInit()
        {
            base.AfterInit();
            Vector3 aGetPos = Vector3.zero;
            // If para20 is absent, the node target stays at Vector3.zero.
            if (TemplateData.GetVector3Param(TemplateData.para20, ref aGetPos))
            {
                aGetPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(aGetPos.x, 0, aGetPos.z)), false);
            }
            AStarNodeObject aNodeObject = new AStarNodeTransformOrganObject(this, aGetPos);
            // The node is keyed by Position, the same key that Destroy uses to remove it.
            CTools.AStarLogicInstance.AddNodeObject(Position, aNodeObject);
        }
        public override void Destroy()
        {
            CTools.AStarLogicInstance.RemoveNodeObject(Position);
            if (m_iMoudlePlay.World.SelfController != null)
            {
                // Drops a handler that is still waiting if the organ is destroyed while the player
                // walks to the point.
                m_iMoudlePlay.World.SelfController.EventMoveEnd -= OnSelfStopMove;
            }
            base.Destroy();
        }

        public override void OnUpdate(float fDeltaTime)
        {
        }
	}
}
