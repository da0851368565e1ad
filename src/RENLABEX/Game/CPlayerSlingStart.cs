/*
 * Holds the script until LogicScript invokes the sling-start callback. Enter registers that
 * callback only when the sprite with model 1 and id 1 exists.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CPlayerSlingStart : CScriptBase
  {
    private bool Key;
    public CPlayerSlingStart(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, 1, 1);
      if (aRoamSprite != null)
      {
        this.MoudlePlay.LogicScript.EventSlingStart = this.SlingStart;
      }
    }
    /// <summary>
    /// Sets the flag that Update returns, which releases the step.
    /// </summary>
    private void SlingStart()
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
