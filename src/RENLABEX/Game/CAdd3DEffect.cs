/*
 * Attaches an art effect from the SourceData table to a roaming sprite chosen by model and id, and
 * the step ends on its first Update.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using LiteExtra;
  using UnityEngine;
  internal class CAdd3DEffect : CScriptBase
  {
    public CAdd3DEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Expects three integer parameters: model, id and effect id.
      int Model = int.Parse(arrParas[0]);
      int Id = int.Parse(arrParas[1]);
      int Effectid = int.Parse(arrParas[2]);
      CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
      // Nothing is added if the sprite is not found or the effect id has no SourceData entry.
      if (aRoamSprite != null && AData<SourceData>.Dict.ContainsKey(Effectid))
      {
        aRoamSprite.ModelComponent.AddArtEffect(AData<SourceData>.Dict[Effectid].SourcePath, 0, Vector3.zero, true);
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
