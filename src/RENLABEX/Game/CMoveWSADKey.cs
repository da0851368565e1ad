/*
 * Sets the local player's WSADKey flag from one parameter, true only when it equals 1, and the
 * step ends at once.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using UnityEngine;
  using System;
  internal class CMoveWSADKey : CScriptBase
  {
    public CMoveWSADKey(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length == 0)
      {
        return;
      }
      int nKey = Int32.Parse(arrParas[0]);
      // With no module, world or local player sprite the step does nothing, but the parameter is
      // parsed before this check.
      if (MoudlePlay == null || MoudlePlay.World == null)
      {
        return;
      }
      CPlayerSelfSprite sprite = MoudlePlay.World.Self;
      if (sprite != null)
      {
        sprite.WSADKey = (nKey==1);
      }
    }

    public override void Exit()
    {
    }

    public override bool Update()
    {
      return true;
    }
  }
}
