/*
 * Plays animations on organ sprites from pairs of model id and animation name. Each name is
 * applied to every sprite with that model id, and the step ends at once.
 */
namespace RENLABEX.Game
{
  using System.Collections.Generic;
  using UnityEngine;
  internal class COrganPlayAnimator : CScriptBase
  {
    public COrganPlayAnimator(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length >= 2)
      {
        // Parameters are read two at a time. For example, "5","open","7","close" plays open on
        // model 5 and then close on model 7.
        for (int i = 0; i < arrParas.Length; i = i + 2)
        {
          int modleid = int.Parse(arrParas[i]);
          string Animator = arrParas[i + 1];
          List<COrganSpriteBase> Appearances = this.MoudlePlay.World.GetOrganSpriteListByModelId(modleid);
          for (int j = 0; j < Appearances.Count; j++)
          {
            Appearances[j].ModelComponent.AnimatorPlay(Animator, false);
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
