/*
 * Removes screen effects with a given id from the common notice UI's effect helper list, and the
 * step ends at once.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  internal class CRemoveScreenEffect : CScriptBase
  {
    public CRemoveScreenEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // Any parameter count other than one does nothing.
      if (arrParas.Length == 1)
      {
        int Effectid = int.Parse(arrParas[0]);
        this.MoudlePlay.UICommonNotice.RemoveEffectHelperListByID(Effectid);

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
