/*
 * Starts a speel action on a roaming sprite from the template data of the first organ sprite with
 * a given model id. Enter turns the organ parameters into timings, animation names and several
 * scene points. It sets the direction to up or down by comparing the heights of two points, places
 * the sprite at the entry point and turns it toward the hand point. Finally it hands a CSpeelInfo
 * to the E_Speel secondary state. The step ends on its first Update and does not wait for the
 * action to end.
 */
namespace RENLABEX.Game
{
  using System;
  using System.Collections.Generic;
  using RENLABEX.Data;
  using RENLABEX.Engine;
  using UnityEngine;
  internal class CMonsterSpeel : CScriptBase
  {

    public CMonsterSpeel(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Takes exactly three parameters: model, id and organ model id. Any other count does
      // nothing.
      if (arrParas.Length == 3)
      {
        int Model = System.Convert.ToInt32(arrParas[0]);
        int Id = System.Convert.ToInt32(arrParas[1]);
        int OrganModelID = System.Convert.ToInt32(arrParas[2]);
        CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
        List<COrganSpriteBase> OrgEle = this.MoudlePlay.World.GetOrganSpriteListByModelId(OrganModelID);
        if (aRoamSprite != null && OrgEle != null && OrgEle.Count > 0)
        {
          OrganData aOrganData = OrgEle[0].TemplateData;
          Vector3 HandGraspingPoints = Vector3.zero;
          // Each point read from the organ data keeps only its x and z. It is mapped from server
          // to Unity coordinates and then to a scene position. A point whose parameter fails to
          // parse stays at zero.
          if (aOrganData.GetVector3Param(aOrganData.para19, ref HandGraspingPoints))
          {
            HandGraspingPoints = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(HandGraspingPoints.x, 0, HandGraspingPoints.z)), false);
          }
          Vector3 EndGraspingPoints = new Vector3();
          if (aOrganData.GetVector3Param(aOrganData.para20, ref EndGraspingPoints))
          {
            EndGraspingPoints = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(EndGraspingPoints.x, 0, EndGraspingPoints.z)), false);
          }
          CRoamSprite.CSpeelInfo aSpeelInfo = new CRoamSprite.CSpeelInfo();
          aSpeelInfo.aOrganData = aOrganData;
          aSpeelInfo.fStageTime = 0;
          int PrepareTime = 0;
          int.TryParse(aOrganData.para1, out PrepareTime);
          int SlingTime = 0;
          int.TryParse(aOrganData.para2, out SlingTime);
          // Durations are milliseconds divided by 1000. For example, a para1 of "800" gives 0.8
          // seconds, and a string that does not parse gives 0.
          aSpeelInfo.fPrepareTime = PrepareTime / 1000.0f;
          aSpeelInfo.fSpeelTime = SlingTime / 1000.0f;
          aSpeelInfo.fEndTime = aOrganData.para3 / 1000f;
          // para4 and para5 give the enter and exit collision times, also converted from
          // milliseconds.
          aSpeelInfo.fEnterCollisonTime = aOrganData.para4 / 1000f;
          aSpeelInfo.fExitCollison = aOrganData.para5 / 1000f;
          aSpeelInfo.strPreAniName = aOrganData.para16;
          aSpeelInfo.strSpeelAniName = aOrganData.para17;
          aSpeelInfo.strEndAniName = aOrganData.para18;
          aSpeelInfo.v3ClimbEnd = EndGraspingPoints;
          // The y values compared come from the scene conversion, because the raw y was dropped. A
          // hand point higher than the end gives Down, and equal or lower gives Up.
          if (HandGraspingPoints.y > EndGraspingPoints.y)
          {
            aSpeelInfo.eSpeelType = CRoamSprite.CSpeelInfo.E_SpeelType.Down;
          }
          else
          {
            aSpeelInfo.eSpeelType = CRoamSprite.CSpeelInfo.E_SpeelType.Up;
          }

          Vector3 StartClimb = new Vector3();
          // para19 is parsed again for the climb start, which gives the same point as
          // HandGraspingPoints.
          if (aOrganData.GetVector3Param(aOrganData.para19, ref StartClimb))
          {
            StartClimb = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(StartClimb.x, 0, StartClimb.z)), false);
          }
          aSpeelInfo.v3StartClimb = StartClimb;

          Vector3 EnterCollison = new Vector3();
          if (aOrganData.GetVector3Param(aOrganData.para21, ref EnterCollison))
          {
            EnterCollison = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(EnterCollison.x, 0, EnterCollison.z)), false);
          }
          aSpeelInfo.v3EnterCollison = EnterCollison;
          // The sprite is moved to the entry point and its Euler angles are cleared before LookAt,
          // so the turn toward the hand point starts from zero angles.
          aRoamSprite.Position = EnterCollison;

          aRoamSprite.EularAngle = Vector3.zero;
          aRoamSprite.LookAt(HandGraspingPoints);

          Vector3 ExitCollison = new Vector3();
          if (aOrganData.GetVector3Param(aOrganData.para22, ref ExitCollison))
          {
            ExitCollison = CEngineTools.GetScenePos(this.MoudlePlay.World.GetUnityPosByServer(new Vector3(ExitCollison.x, 0, ExitCollison.z)), false);
          }
          aSpeelInfo.v3ExitCollsion = ExitCollison;
          // The state change comes last so every field of the info is filled before the state
          // receives it.
          aRoamSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, aSpeelInfo);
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
