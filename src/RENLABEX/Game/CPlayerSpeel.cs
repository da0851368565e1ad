/*
 * Holds the script until the LogicScript speel-end callback fires. Enter registers SlingEnd for it
 * only when the sprite with model 1 and id 1 exists.
 */
namespace RENLABEX.Game
{
  using UnityEngine;

  internal class CPlayerSpeel : CScriptBase
  {
    private bool Key;
    public CPlayerSpeel(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, 1, 1);
      if (aRoamSprite != null)
      {
        // Assignment replaces any earlier handler in this slot.
        this.MoudlePlay.LogicScript.EventSpeelEnd = this.SlingEnd;
      }
    }


    private void SlingEnd()
    {
      Key = true;
    }

    public override void Exit()
    {
    }

    public override bool Update()
    {
      return Key;
    }
  }
}
