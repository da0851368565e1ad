/*
 * Plays a movie whose path comes from SourceData and holds the script until the movie player calls
 * back. A third parameter makes the step end at once instead.
 */
namespace RENLABEX.Game
{
  using RENLABEX.Data;
  using RENLABEX.Engine.Movie;
  using LiteExtra;
  using UnityEngine;

  internal class CPlayMovie : CScriptBase
  {
    private bool Key;
    private bool ShadeKey = false;
    public CPlayMovie(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override void Enter(params string[] arrParas)
    {
      // With exactly one parameter, the local player is also switched to the
      // camera-animating-can-move state.
      if (arrParas.Length == 1)
      {
        if (this.MoudlePlay.World != null && this.MoudlePlay.World.Self != null)
        {
          this.MoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove, new object[0]);
        }
      }
      int PlayID = int.Parse(arrParas[0]);
      if (AData<SourceData>.Dict.ContainsKey(PlayID))
      {
        // The callback is set before Play so MoveEnd is in place when playback ends. It replaces
        // any callback already set on the shared manager.
        MoviePlayerManager.Instance.m_BackAction = MoveEnd;
        MoviePlayerManager.Instance.Play(AData<SourceData>.Dict[PlayID].SourcePath, E_PlayType.Overlay, null);

      }
      // With three parameters the step is marked done at once while the movie plays.
      if (arrParas.Length == 3)
      {
        Key = true;
      }
    }

    private void MoveEnd()
    {
      Key = true;
    }
    public override void Exit()
    {
    }

    public override bool Update()
    {
      return Key;
    }
  }
}
