/*
 * Base for organs that handle collisions locally and report triggering to the server. Each
 * broadcast hook forwards straight to the matching inherited local call, and WhenTrigger sends
 * TriggerOrganToServer.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Net;
using ProtoBuf;
using LiteExtra;

namespace RENLABEX.Game
{
    public abstract class COrganSpriteSendMsgFunctionBase : COrganSpriteBase
    {
        public COrganSpriteSendMsgFunctionBase(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }

        #region 与机关相关

        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            EnterOperateCollision(bShouldOprate);
        }

        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
            EnterItemCollision(bShouldOprate, itemId, type);
        }

        protected override void BroadcastLeaveCollision()
        {
            BroadcastLeaveCollisionNormal();
        }

        /// <summary>
        /// Triggering is sent to the server instead of being applied here.
        /// </summary>
        protected override void WhenTrigger()
        {
            TriggerOrganToServer();
        }
        #endregion
    }
}
