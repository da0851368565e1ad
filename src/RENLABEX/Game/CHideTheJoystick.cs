/*
 * Shows or hides the joystick's designer element from a single integer parameter, and the step
 * ends at once.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CHideTheJoystick : CScriptBase
  {
    public CHideTheJoystick(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length == 1)
      {
        int IsHide = int.Parse(arrParas[0]);
        // Zero calls ShowTheDesigner(false). Any other number calls ShowTheDesigner(true) and
        // then, if a handler is subscribed, passes a fixed effect id to EventAddJoyEffect.
        if (IsHide == 0)
        {
          this.MoudlePlay.UIJoyStick.ShowTheDesigner(false);
        }
        else
        {
          this.MoudlePlay.UIJoyStick.ShowTheDesigner(true);
          if (this.MoudlePlay.UIJoyStick.EventAddJoyEffect != null)
          {
            this.MoudlePlay.UIJoyStick.EventAddJoyEffect(91100392);
          }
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
