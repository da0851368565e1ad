/*
 * Attaches the asset of a SourceData entry to a roaming sprite chosen by model and id through
 * AddArtEffect with its last flag false, and the step ends on the first Update.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using RENLABEX.Engine;
  using LiteExtra;
  using UnityEngine;
  internal class CAdd3DSoundEffect : CScriptBase
  {
    public CAdd3DSoundEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // With fewer than three parameters the step does nothing.
      if (arrParas.Length >= 3)
      {
        int Model = System.Convert.ToInt32(arrParas[0]);
        int Id = System.Convert.ToInt32(arrParas[1]);
        int SourceId = System.Convert.ToInt32(arrParas[2]);
        CRoamSprite tempRoamSprite = CScriptTools.GetRoamSprite(this.MoudlePlay, Model, Id);
        if (tempRoamSprite != null)
        {
          SourceData source = null;
          // TryGetValue leaves source null for an unknown id, so a missing table entry is skipped
          // without throwing.
          AData<SourceData>.Dict.TryGetValue(SourceId, out source);
          if (source != null)
          {
            tempRoamSprite.ModelComponent.AddArtEffect(source.SourcePath, 0, Vector3.zero, false);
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
