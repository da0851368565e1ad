/*
 * Shows a screen effect through the common notice UI, cancels automatic joystick movement and puts
 * the local player into the camera-animating-can-move state. The script step is then held for a
 * given number of seconds.
 */
namespace RENLABEX.Game
{
  using UnityEngine;

  internal class CAddScreenEffect : CScriptBase
  {
    /// <summary>
    /// Seconds left before Update reports that the step is done, counted down by frame time.
    /// </summary>
    private float time;
    public CAddScreenEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Takes exactly five parameters: effect id, x, y, z and duration in seconds. With any other
      // count no effect is shown and time is not set.
      if (arrParas.Length == 5)
      {
        int Effectid = int.Parse(arrParas[0]);
        Vector3 Position = new Vector3(float.Parse(arrParas[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[3], System.Globalization.CultureInfo.InvariantCulture));
        this.MoudlePlay.UICommonNotice.AddEffect(Effectid, Position);
        time = float.Parse(arrParas[4], System.Globalization.CultureInfo.InvariantCulture);

      }
      // These steps run whatever the parameter count.
      this.MoudlePlay.UIJoyStick.CancelAutoJoy();
      if (this.MoudlePlay.World != null && this.MoudlePlay.World.Self != null)
      {
        this.MoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove, new object[0]);
      }
    }

    public override void Exit()
    {
    }

    public override bool Update()
    {
      // Example: a duration of 1.5 at 60 frames per second reaches zero or below after about 90
      // frames.
      time = time - Time.deltaTime;
      if (time <= 0)
      {
        return true;
      }
      return false;
    }
  }
}
