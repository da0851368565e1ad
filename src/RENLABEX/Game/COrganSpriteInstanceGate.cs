/*
 * An instance gate that turns to face the camera each frame while keeping only its yaw. Its
 * parameters set an open flag, the instance id, and an idle animation chosen by ownership.
 * Entering its operate collision raises a static enter event carrying the gate, leaving raises a
 * static leave event, and a trigger is sent to the server.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// 副本传送门
    /// </summary>
    public class COrganSpriteInstanceGate : COrganSpriteBase
    {
        /// <summary>
        /// Static events are shared by every gate instance, so subscribers receive the gate as an
        /// argument.
        /// </summary>
        public static DelegateOrganInstanceGateCollisonEnter EventOrganInstanceGateCollisonEnter;
        public static DelegateOrganInstanceGateCollisonLeave EventOrganInstanceGateCollisonLeave;

        private bool m_bIsOpen = false;

        /// <summary>
        /// 进库这个Organ所对应得副本ID
        /// </summary>
        private int m_nInstanceId = 0;
        /// <summary>
        /// Stays 0 until AnalyzeParas receives at least two parameters.
        /// </summary>
        public int InstanceId
        {
            get { return m_nInstanceId; }
        }

        public COrganSpriteInstanceGate(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }

        private Transform m_transCamera = null;
        protected override void Init()
        {
            base.Init();
            // The camera may not exist yet at Init, so OnUpdate looks it up again until it is
            // found.
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.WorldCamera != null)
            {
                m_transCamera = m_iMoudlePlay.World.WorldCamera.transform;
            }
        }
        public override void OnUpdate(float fDeltaTime)
        {
            // The current angles are kept so that after LookAt only the y rotation changes and the
            // x and z tilt are restored.
            Vector3 tempEldur = EularAngle;
            if (m_transCamera == null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.WorldCamera != null)
            {
                m_transCamera = m_iMoudlePlay.World.WorldCamera.transform;
            }
            if (m_transCamera != null)
            {
                LookAt(m_transCamera.position);
                EularAngle = new Vector3(tempEldur.x, EularAngle.y, tempEldur.z);
            }
        }

        /// <summary>
        /// The enter event fires only when bShouldOprate is true.
        /// </summary>
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            // A non-short-circuit & is used here; both operands are plain bools, so the result is
            // the same as with &&.
            if (EventOrganInstanceGateCollisonEnter != null & bShouldOprate)
            {
                EventOrganInstanceGateCollisonEnter(this);
            }
        }
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
            EnterItemCollision (bShouldOprate, itemId, type);
        }
        protected override void  BroadcastLeaveCollision()
        {
            // The leave event carries no gate, so subscribers cannot tell which gate was left.
            if (EventOrganInstanceGateCollisonLeave != null)
            {
                EventOrganInstanceGateCollisonLeave();
            }
        }
        /// <summary>
        /// The gate only forwards the trigger to the server.
        /// </summary>
        protected override void WhenTrigger()
        {
            TriggerOrganToServer();
        }

        public override void AnalyzeParas(int[] aryNParas)
        {
            // Base parsing runs first, and then the gate reads its own values from the same array.
            base.AnalyzeParas(aryNParas);

            // With a shorter array, the open flag and instance id keep their earlier values.
            if (aryNParas.Length >= 1)
            {
                // Para 0 holding 0 means the gate is open; any other value means closed.
                m_bIsOpen = aryNParas[0] == 0 ? true : false;
            }
            if (aryNParas.Length >= 2)
            {
                m_nInstanceId = aryNParas[1];
            }
            // Gates with any owner play the "stand" animation, and unowned gates play "stand2".
            if (this.belong_type != E_Sprite_BelongOrUseType.NoOne)
            {
                ModelComponent.AnimatorPlay("stand", true);
            }
            else
            {
                ModelComponent.AnimatorPlay("stand2",false);
            }
        }

        public delegate void DelegateOrganInstanceGateCollisonEnter(COrganSpriteInstanceGate aOrganInstanceGate);
        public delegate void DelegateOrganInstanceGateCollisonLeave();
    }
}
