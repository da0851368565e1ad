/*
 * Organ that opens a UI entry, with an empty per-frame update, so all of its triggering comes from
 * COrganSpriteSendMsgFunctionBase.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    //触发UI入口
    public class COrganSpriteTriggerUI : COrganSpriteSendMsgFunctionBase
    {
        public COrganSpriteTriggerUI(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }

        public override void OnUpdate(float fDeltaTime)
        {

        }
    }
}
