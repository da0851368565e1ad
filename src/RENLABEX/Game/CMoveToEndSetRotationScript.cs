/*
 * Sends a roaming sprite along a path to a target x/z point. When pathfinding reports the end, it
 * can set the sprite's rotation and play the stand animation. Enter stops the sprite, subscribes
 * OnFindPathEnd and issues a FindPath control. The callback sets m_bCanPass, which Update returns,
 * so the script step waits until the path ends, whether the sprite arrived or not.
 */
namespace RENLABEX.Game
{
  using System.Collections.Generic;
  using UnityEngine;
  
  internal class CMoveToEndSetRotationScript : CScriptBase
  {
    private CRoamSprite aRoamSprite;
    /// <summary>
    /// A value of 1 applies aQuaternion to the controller when the path ends. Any other value
    /// leaves the rotation alone.
    /// </summary>
    private int m_QuaternionKey;
    private Quaternion aQuaternion = Quaternion.Euler(Vector3.zero);
    /// <summary>
    /// A value of 1 plays the stand animation when the path ends.
    /// </summary>
    private int m_StandKey;
    /// <summary>
    /// Path requests issued by Enter. A non-empty list makes the step wait for the callback.
    /// </summary>
    private List<CSPFindPath> m_ltFindPathPara = new List<CSPFindPath>();
    /// <summary>
    /// Target point. Only x and z are set from the parameters, and y stays zero.
    /// </summary>
    private Vector3 v3T = Vector3.zero;
    private bool m_bCanPass;
    public CMoveToEndSetRotationScript(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override bool Update()
    {
      return this.m_bCanPass;
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length >= 8)
      {
        int Model = System.Convert.ToInt32(arrParas[0]);
        int Id = System.Convert.ToInt32(arrParas[1]);
        this.aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
        if (this.aRoamSprite != null)
        {
          // Stopping first clears any current control before the path request is issued.
          this.aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop, null);
          this.v3T.x = System.Convert.ToSingle(arrParas[2], System.Globalization.CultureInfo.InvariantCulture);
          this.v3T.z = System.Convert.ToSingle(arrParas[3], System.Globalization.CultureInfo.InvariantCulture);
          CSPFindPath FindPath = new CSPFindPath(0, E_FindPathLevel.System, this.v3T);
          // UD_PARA tags the request with this sprite, so OnFindPathEnd can ignore path ends that
          // belong to other requests.
          FindPath.UD_PARA = this.aRoamSprite;
          this.aRoamSprite.Controller.EventFindPathEnd += this.OnFindPathEnd;
          this.aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.FindPath, FindPath);
          this.m_ltFindPathPara.Add(FindPath);
        }
        this.aQuaternion = Quaternion.Euler(float.Parse(arrParas[4], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[5], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[6], System.Globalization.CultureInfo.InvariantCulture));
        this.m_QuaternionKey = int.Parse(arrParas[7]);
        this.m_StandKey = int.Parse(arrParas[8]);
      }
      // If no path was issued, for example because the sprite was not found, the step ends at
      // once.
      if (m_ltFindPathPara.Count > 0)
      {
        m_bCanPass = false;
      }
      else
      {
        m_bCanPass = true;
      }
      // A tenth parameter of any value releases the step at once while the path is still running.
      if (arrParas.Length >= 10)
      {
        m_bCanPass = true;
      }
    }

    private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
    {
      // Ignores path ends that belong to requests for other sprites.
      if (aFindPathPara.UD_PARA != (System.Object)this.aRoamSprite)
      {
        return;
      }

      // A failed path still applies the rotation and animation and releases the step, so the
      // script does not stall on an unreachable target.
      if (bArrive == false)
      {
        Debug.LogError("寻路失败2");
      }

      if (this.m_QuaternionKey == 1 && this.aRoamSprite != null)
      {
        this.aRoamSprite.Controller.TransRotation = this.aQuaternion;
      }
      if (this.m_StandKey == 1)
      {
        this.aRoamSprite.ModelComponent.AnimatorPlay("stand", true);
      }

      if (aFindPathPara.UD_PARA != null)
      {
        CRoamSprite aRoamSprite = aFindPathPara.UD_PARA as CRoamSprite;
        if (aRoamSprite != null)
        {
          // Unsubscribing here stops later path ends on that controller from calling this handler.
          aRoamSprite.Controller.EventFindPathEnd -= this.OnFindPathEnd;
        }
      }

      this.m_bCanPass = true;

    }

    public override void Exit()
    {
    }
  }
}
