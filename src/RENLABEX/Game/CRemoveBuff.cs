/*
 * Removes a buff by id from a roaming sprite chosen by model and id, and the step ends at once.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Game
{
  class CRemoveBuff : CScriptBase
  {
    public CRemoveBuff(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Takes three integer parameters: model, id and buff id. If the sprite is not found, nothing
      // is removed.
      int Model = int.Parse(arrParas[0]);
      int Id = int.Parse(arrParas[1]);
      int buffID = int.Parse(arrParas[2]);

      CRoamSprite sprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
      if (sprite != null)
      {
        sprite.DeleteBuff(buffID);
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
