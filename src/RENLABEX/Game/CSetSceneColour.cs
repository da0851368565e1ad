/*
 * Sets the fog color and, if a main camera exists, the camera's background color from four channel
 * values in the 0–255 range. The step ends at once.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CSetSceneColour : CScriptBase
  {
    public CSetSceneColour(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {

      float r = float.Parse(arrParas[0], System.Globalization.CultureInfo.InvariantCulture);
      float g = float.Parse(arrParas[1], System.Globalization.CultureInfo.InvariantCulture);
      float b = float.Parse(arrParas[2], System.Globalization.CultureInfo.InvariantCulture);
      float a = float.Parse(arrParas[3], System.Globalization.CultureInfo.InvariantCulture);
      // Each channel is divided by 255 to fit the 0–1 range of Color. For example, 128 becomes
      // about 0.502. Values are parsed with invariant culture.
      RenderSettings.fogColor = new Color((float)r / 255.0f, (float)g / 255.0f, (float)b / 255.0f, (float)a / 255.0f);
      // Camera.main is null when no camera is tagged MainCamera, and then the background is left
      // unchanged.
      Camera nk = Camera.main;
      if (nk != null)
      {
        nk.backgroundColor = new Color((float)r / 255.0f, (float)g / 255.0f, (float)b / 255.0f, (float)a / 255.0f);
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
