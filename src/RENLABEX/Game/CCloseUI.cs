/*
 * Closes a UI panel chosen by an integer cast to E_UIForType, and the step ends at once. Only the
 * boss-name and jump-over panels are handled, and other values are ignored.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using UnityEngine;
  using System;
  internal class CCloseUI : CScriptBase
  {
    public CCloseUI(CMoudlePlay aMoudlePlay)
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

      switch ((E_UIForType)nKey)
      {
        case E_UIForType.UI_BossName:
          this.MoudlePlay.BossFilmLogic.Close();
          break;
        // The jump-over panel is closed only while the game master reports being in the jump-over
        // server.
        case E_UIForType.UI_JumpOver:
          if (CGameMaster.Instance.IsInJumpOverServer)
          {

            this.MoudlePlay.JumpOverLogic.Close();
          }

          break;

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
