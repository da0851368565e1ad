/*
 * Organ for a dropped ground item whose per-frame update is empty, so all of its behaviour comes
 * from COrganSpriteSendMsgFunctionBase.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;


namespace RENLABEX.Game
{
    //掉落道具
    public class COrganSpriteGroundItem : COrganSpriteSendMsgFunctionBase
	{
        public COrganSpriteGroundItem(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }

        public override void OnUpdate(float fDeltaTime)
        {
        }
	}
}
