/*
 * Portal organ that shows the para1 art effect while in Work and removes it on leaving Work. It
 * triggers through the demon tower warning check on para3. When para3 is 0, AfterInit registers
 * the portal in the A* pathfinding as a transport node to a target position. The target comes from
 * para16 when para4 is 0, or from the organ with model ID para4. The node is registered at the
 * portal's centre and at eight points around it, and Destroy removes all of them.
 */
using System; 
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Map;

namespace RENLABEX.Game
{
	/// <summary>send interface message to server logic and show corresponding effect behind door.</summary>
	public class COrganSpritePortal : COrganSpriteSendMsgFunctionBase
	{
        /// <summary>
        /// Holds the eight ring positions added to A*, so Destroy can remove the same keys.
        /// </summary>
        private List<Vector3> m_posTarGetPos = null;
        public COrganSpritePortal(CMoudlePlay moudlePlay) : base(moudlePlay)
        {
        }
        public override void OnUpdate(float fDeltaTime)
        {
            
        }
        protected override void Work()
        {
            base.Work();
            // An empty para1 means no effect is added here and none is removed on leaving Work.
            if (m_aOrganData != null && !String.IsNullOrEmpty(m_aOrganData.para1))
            {
                ModelComponent.AddArtEffect(m_aOrganData.para1);
            }
        }
        protected override void AfterLeaveSecondaryStatus(E_Organ_SecondaryStatus leaveStatus, E_Organ_SecondaryStatus enterStatus)
        {
            base.AfterLeaveSecondaryStatus(leaveStatus, enterStatus);
            if (leaveStatus == E_Organ_SecondaryStatus.Work)
            {
                if (m_aOrganData != null && !String.IsNullOrEmpty(m_aOrganData.para1))
                {
                    ModelComponent.DelArtEffect(m_aOrganData.para1);
                }
            }
        }
        protected override void  WhenTrigger()
		{
            // The base trigger runs only inside the CheckWarning callback, so nothing is sent if
            // that check never calls back.
            CGameMaster.Instance.MoudlePlay.DemontowerLogic.CheckWarning(m_aOrganData.para3, ()=> {
                base.WhenTrigger();
            }, false);
		}
	    /// <summary>
	    /// These overrides send collisions to the base's plain handlers instead of the broadcast
	    /// versions.
	    /// </summary>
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
        /// <summary>
        /// Set before calling the partner portal's AfterInit. The partner then finds this portal
        /// and calls its AfterInit, which returns here at once instead of recursing without end.
        /// </summary>
        bool bfterInit = false;
        public override void AfterInit()
        {
            if (bfterInit)
            {
                return;
            }
            base.AfterInit();
            // A nonzero para3 means the portal gets no pathfinding node.
            if (TemplateData.para3 != 0)
            {
                return;
            }
            Vector3 aGetPos = Vector3.zero;
            if(TemplateData.para4 == 0)
            {
                // If para16 cannot be parsed, aGetPos stays Vector3.zero and that zero target is
                // still registered.
                if (TemplateData.GetVector3Param(TemplateData.para16, ref aGetPos))
                {
                    // Only x and z are taken from para16; the point is converted to Unity space
                    // and then snapped to the scene surface by GetScenePos.
                    aGetPos = CEngineTools.GetScenePos(m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(aGetPos.x, 0, aGetPos.z)), false);
                }
            }
            else
            {
                COrganSpriteBase organBase = m_iMoudlePlay.World.GetOrganSpriteByModelId(TemplateData.para4);
                if (organBase != null)
                {
                    aGetPos = organBase.Position;
                    bfterInit = true;
                    organBase.AfterInit();
                }
                else
                {
                    // If the partner does not exist yet, nothing is registered and bfterInit stays
                    // false, so a later AfterInit can try again.
                    return;
                }
            }

            AStarNodeObject aNodeObject = new AStarNodeTransformOrganObject(this, aGetPos);
            CTools.AStarLogicInstance.AddNodeObject(Position, aNodeObject);
            AStarAddOrganEightDirPos(aNodeObject);
        }
        private void AStarAddOrganEightDirPos(AStarNodeObject aNodeObject)
        {
            float fSize = TemplateData.size;

            m_posTarGetPos = new List<Vector3>();
            float fX = 0;
            float fY = 0;
            Vector3 aCurPos = Position;
            // Goes through the PathGridNearby values from Top to RightTop, which is eight
            // directions if that range has eight members.
            for (int i = (int)PathGridNearby.Top; i <= (int)PathGridNearby.RightTop;i++ )
            {
                MapConfig.GetOffset((PathGridNearby)i, ref fX, ref fY);
                aCurPos = Position + new Vector3(fX, 0, fY);
                // Each grid offset is turned into a direction only, and the point is placed fSize
                // - 0.5 from the centre. For example, size 2 gives points 1.5 units out, whatever
                // the offset's length.
                aCurPos = (aCurPos - Position).normalized * (fSize - 0.5f) +Position;
                // The same node object is registered at every ring point, so pathing onto any of
                // them reaches the same target.
                CTools.AStarLogicInstance.AddNodeObject(aCurPos, aNodeObject);
                m_posTarGetPos.Add(aCurPos);
            }
        }
        public override void Destroy()
        {
            // Removal uses the current Position, which matches the key added in AfterInit only if
            // the portal has not moved since.
            CTools.AStarLogicInstance.RemoveNodeObject(Position);
            if (m_posTarGetPos != null)
            {
                for (int i = 0; i < m_posTarGetPos.Count; i++)
                {
                    CTools.AStarLogicInstance.RemoveNodeObject(m_posTarGetPos[i]);
                }
            }
            base.Destroy();
        }
    }
}
