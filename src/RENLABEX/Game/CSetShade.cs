/*
 * Opens the shade UI, passing one integer parameter through to OpenUiForType, and the step ends at
 * once.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using UnityEngine;
  using System;
  internal class CSetShade : CScriptBase
  {
    public CSetShade(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length == 0)
      {
        return;
      }
      int nKey = Int32.Parse(arrParas[0]);
      // With no parameter, no module or no world, nothing is opened.
      if (MoudlePlay == null || MoudlePlay.World == null)
      {
        return;
      }

      MoudlePlay.OpenUiForType(E_UIForType.UI_Shade, nKey);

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
