/*
 * Starts a sling action on a roaming sprite and stores a final position and rotation to apply when
 * the sling ends. Timing, animation names and grasp points come from the template data of the
 * first organ sprite with a given model id. Enter builds a CSlingInfo, registers SlingEnd on one
 * of two LogicScript callbacks chosen by the sprite id, and switches the sprite into the E_Sling
 * secondary state. SlingEnd later converts the stored server position to a scene position and
 * places the sprite there. Update returns true at once, so the script step does not wait for the
 * sling to finish.
 */
namespace RENLABEX.Game
{
  using System.Collections.Generic;
  using RENLABEX.Data;
  using RENLABEX.Engine;
  using UnityEngine;
  internal class CMonsterSling : CScriptBase
  {
    /// <summary>
    /// Sprite being slung. It is set in Enter and read later by SlingEnd.
    /// </summary>
    private CRoamSprite aRoamSprite;
    /// <summary>
    /// End position in server coordinates as parsed in Enter. SlingEnd overwrites it with the
    /// converted scene position.
    /// </summary>
    private Vector3 m_EndPosition = Vector3.zero;
    /// <summary>
    /// Euler angles that SlingEnd applies as the sprite's rotation.
    /// </summary>
    private Vector3 m_EndRotation = Vector3.zero;
    public CMonsterSling(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Takes nine parameters: model, id, organ model id, end position x, y, z and end rotation x,
      // y, z. Any other count does nothing.
      if (arrParas.Length == 9)
      {
        int Model = System.Convert.ToInt32(arrParas[0]);
        int Id = System.Convert.ToInt32(arrParas[1]);
        int OrganModelID = System.Convert.ToInt32(arrParas[2]);
        this.aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
        List<COrganSpriteBase> OrgEle = this.MoudlePlay.World.GetOrganSpriteListByModelId(OrganModelID);
        if (this.aRoamSprite != null && OrgEle != null && OrgEle.Count > 0)
        {
          OrganData aOrganData = OrgEle[0].TemplateData;
          Vector3 HandGraspingPoints = Vector3.zero;
          // For para19 and para20 only x and z are kept, and y is set to zero before
          // GetUnityPosByServer and GetScenePos derive the point. If the parameter does not parse,
          // the point stays at zero and is not converted.
          if (aOrganData.GetVector3Param(aOrganData.para19, ref HandGraspingPoints))
          {
            HandGraspingPoints = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(HandGraspingPoints.x, 0, HandGraspingPoints.z)), false);
          }
          Vector3 EndGraspingPoints = new Vector3();
          if (aOrganData.GetVector3Param(aOrganData.para20, ref EndGraspingPoints))
          {
            EndGraspingPoints = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(EndGraspingPoints.x, 0, EndGraspingPoints.z)), false);
          }
          // para21 and para22 are passed on as read, with no coordinate conversion.
          Vector3 aStartHandGraspingPoints = Vector3.zero;
          aOrganData.GetVector3Param(aOrganData.para21, ref aStartHandGraspingPoints);
          Vector3 aStartEndGraspingPoints = Vector3.zero;
          aOrganData.GetVector3Param(aOrganData.para22, ref aStartEndGraspingPoints);
          CRoamSprite.CSlingInfo aSlingInfo = new CRoamSprite.CSlingInfo();
          aSlingInfo.fStageTime = 0;
          int PrepareTime = 0;
          int.TryParse(aOrganData.para1, out PrepareTime);
          int SlingTime = 0;
          int.TryParse(aOrganData.para2, out SlingTime);
          // para1 and para2 are millisecond strings, and a failed parse leaves 0. para3 is divided
          // directly. Example: "1500" becomes 1.5 seconds.
          aSlingInfo.fPrepareTime = PrepareTime / 1000.0f;
          aSlingInfo.fSlingTime = SlingTime / 1000.0f;
          aSlingInfo.fEndTime = aOrganData.para3 / 1000f;
          aSlingInfo.strPreAniName = aOrganData.para16;
          aSlingInfo.strSlingAniName = aOrganData.para17;
          aSlingInfo.strEndAniName = aOrganData.para18;
          aSlingInfo.v3Atr = HandGraspingPoints;
          aSlingInfo.v3End = EndGraspingPoints;
          aSlingInfo.aStartHandGraspingPoints = aStartHandGraspingPoints;
          aSlingInfo.aStartEndGraspingPoints = aStartEndGraspingPoints;

          // The sprite id chooses which of two LogicScript end callbacks this instance takes. A
          // later instance that uses the same slot replaces this SlingEnd.
          if (Id == 38000515)
          {
            this.MoudlePlay.LogicScript.EventSlingEndHubayi = this.SlingEnd;
          }
          else
          {
            this.MoudlePlay.LogicScript.EventSlingEndWangpangzi = this.SlingEnd;
          }


          // Invariant culture makes a period the decimal separator whatever the device locale.
          this.m_EndPosition = new Vector3(float.Parse(arrParas[3], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[4], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[5], System.Globalization.CultureInfo.InvariantCulture));
          this.m_EndRotation = new Vector3(float.Parse(arrParas[6], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[7], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[8], System.Globalization.CultureInfo.InvariantCulture));

          // Switching state last means the end callback and end transform are already stored when
          // the sprite enters E_Sling.
          this.aRoamSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, aSlingInfo);
        }
      }
    }
    /// <summary>
    /// Runs through the LogicScript callback. It maps the stored server position to Unity space and
    /// then to a scene position, and applies it together with the stored rotation.
    /// </summary>
    private void SlingEnd()
    {
      this.m_EndPosition = this.MoudlePlay.World.GetUnityPosByServer(this.m_EndPosition);
      this.m_EndPosition = CEngineTools.GetScenePos(this.m_EndPosition, false);
      this.aRoamSprite.Position = this.m_EndPosition;
      this.aRoamSprite.TransRotation = Quaternion.Euler(this.m_EndRotation);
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
