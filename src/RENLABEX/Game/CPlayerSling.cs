/*
 * Waits until LogicScript.EventSlingEnd becomes true. Enter only looks up the sprite with model 1
 * and id 1.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CPlayerSling : CScriptBase
  {
    public CPlayerSling(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, 1, 1);
    }

    public override void Exit()
    {
    }

    public override bool Update()
    {
      return this.MoudlePlay.LogicScript.EventSlingEnd;
    }
  }
}
