/*
 * A plain message-sending organ: it inherits the server trigger from its base, does nothing per
 * frame, and clears its model's effects after Work has run.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Net;
using ProtoBuf;
using LiteExtra;

namespace RENLABEX.Game
{
     // 普通的发送协议机关
    public class COrganSpriteNormal : COrganSpriteSendMsgFunctionBase
    {
        public COrganSpriteNormal(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }

        public override void OnUpdate(float fDeltaTime)
        {
        }

        protected override void Work()
        {
            base.Work();
            ModelComponent.ClearEffect();
        }
    }
}
