/*
 * Plays a non-positional effect sound when the step is entered, and the step ends on its first
 * Update.
 */
namespace RENLABEX.Game
{
  using System;
  using RENLABEX.Data;
  using RENLABEX.Engine;
  using UnityEngine;

  internal class CAdd2DSoundEffect : CScriptBase
  {
    public CAdd2DSoundEffect(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length >= 3)
      {
        // Only the third parameter, the sound source id, is read, and the first two are ignored.
        int SourceId = Convert.ToInt32(arrParas[2]);
        this.MoudlePlay.Master.AudioPlay.Play(SourceId, CLogicAudioPlay.AudioType.Effect, null);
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
