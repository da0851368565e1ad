/*
 * Removes an art effect, found by its SourceData asset path, from a roaming sprite chosen by model
 * and id, and the step ends at once.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using LiteExtra;
  using UnityEngine;
  internal class CRemove3DEffect : CScriptBase
  {
    public CRemove3DEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Expects model, id and effect id as integer parameters.
      int Model = int.Parse(arrParas[0]);
      int Id = int.Parse(arrParas[1]);
      int Effectid = int.Parse(arrParas[2]);
      CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, Model, Id);
      // Skipped when the sprite is not found or the effect id has no SourceData entry.
      if (aRoamSprite != null && AData<SourceData>.Dict.ContainsKey(Effectid))
      {
        aRoamSprite.ModelComponent.DelArtEffect(AData<SourceData>.Dict[Effectid].SourcePath);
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
