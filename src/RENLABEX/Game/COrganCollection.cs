/*
 * This collectable organ sets IsNeedTrigger from its secondary state. After the base Work handling
 * it stops needing a trigger, and after the base Stand handling it needs one again, so a trigger
 * is wanted only while it stands.
 */
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 收集采集物
    /// </summary>
    public class COrganCollection : COrganSpriteSendMsgFunctionBase
    {
        /// <summary>
        /// COrganCollection
        /// </summary>
        public COrganCollection(CMoudlePlay moudlePlay)
            : base(moudlePlay)
        {
        }

        /// <summary>
        /// OnUpdate
        /// </summary>
        public override void OnUpdate(float fDeltaTime)
        {
        }

        /// <summary>
        /// Work
        /// </summary>
        protected override void Work()
        {
            base.Work();
            IsNeedTrigger = false;
        }

        /// <summary>
        /// Stand
        /// </summary>
        protected override void Stand()
        {
            base.Stand();
            IsNeedTrigger = true;
        }
    }
}
