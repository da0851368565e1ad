/*
 * Sets the visibility of the main skill UI from one integer parameter, and the step ends at once.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CHideTheSkill : CScriptBase
  {
    public CHideTheSkill(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Zero makes the UI invisible and any other integer makes it visible. Any parameter count
      // other than one leaves visibility unchanged.
      if (arrParas.Length == 1)
      {
        int IsHide = int.Parse(arrParas[0]);
        if (IsHide == 0)
        {
          this.MoudlePlay.UIMainSkill.SetVisible(false);
        }
        else
        {
          this.MoudlePlay.UIMainSkill.SetVisible(true);
        }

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
