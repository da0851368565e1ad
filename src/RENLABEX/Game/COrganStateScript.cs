/*
 * Waits until an organ sprite reaches a given secondary status. Enter finds the first organ sprite
 * with the model id, stores the wanted status and registers OrganStatus as that sprite's status
 * callback. The callback sets ReturnKey once the wanted status is reported. Update ends early when
 * the sprite is missing or static, is already in the status, or no status was set. If the tracked
 * sprite was destroyed, Update binds to another sprite of the same model id.
 */
namespace RENLABEX.Game
{
  using System.Collections.Generic;
  using RENLABEX.Data;
  using UnityEngine;
  internal class COrganStateScript : CScriptBase
  {
    /// <summary>
    /// Set by the status callback, or by Enter when no sprite is found. Update returns it as its
    /// last fallback.
    /// </summary>
    private bool ReturnKey;
    private int ID;
    private COrganSpriteBase aOrganSprite;
    /// <summary>
    /// Status to wait for. Update treats None as nothing to wait for.
    /// </summary>
    private COrganSpriteBase.E_Organ_SecondaryStatus aOrganSecondaryStatus = COrganSpriteBase.E_Organ_SecondaryStatus.None;
    public COrganStateScript(CMoudlePlay aMoudlePlay)
      : base(aMoudlePlay)
    {
    }

    public override bool Update()
    {
      if (this.aOrganSprite == null)
      {
        return true;
      }

      // When the tracked sprite has been destroyed, the first sprite of the same model id is
      // looked up again and the callback reattached, so a replacement sprite is still followed.
      if (this.aOrganSprite.IsDestroy == true)
      {
        List<COrganSpriteBase> ltOrganSprite = this.MoudlePlay.World.GetOrganSpriteListByModelId(this.ID);
        if (ltOrganSprite != null && ltOrganSprite.Count > 0 && ltOrganSprite[0] != null)
        {
          this.aOrganSprite = ltOrganSprite[0];
          if (this.aOrganSprite != null)
          {
            this.aOrganSprite.EventOrganStatus = this.OrganStatus;
          }
        }
      }

      if (this.aOrganSprite != null && this.aOrganSprite.MechStatus != null && this.aOrganSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Static)
      {
        return true;
      }
      if (this.aOrganSprite != null && this.aOrganSprite.ESecondaryStatus == this.aOrganSecondaryStatus)
      {
        return true;
      }
      if (this.aOrganSecondaryStatus == COrganSpriteBase.E_Organ_SecondaryStatus.None)
      {
        return true;
      }
      return this.ReturnKey;
    }

    public override void Enter(params string[] arrParas)
    {
      if (arrParas.Length >= 2)
      {
        this.ID = int.Parse(arrParas[0]);
        int OrganStatus = int.Parse(arrParas[1]);
        List<COrganSpriteBase> ltOrganSprite = this.MoudlePlay.World.GetOrganSpriteListByModelId(this.ID);
        if (ltOrganSprite != null && ltOrganSprite.Count > 0 && ltOrganSprite[0] != null)
        {
          this.aOrganSprite = ltOrganSprite[0];
        }
        if (this.aOrganSprite != null)
        {
          this.aOrganSecondaryStatus = (COrganSpriteBase.E_Organ_SecondaryStatus)OrganStatus;
          // Plain assignment replaces any callback already set on this sprite.
          this.aOrganSprite.EventOrganStatus = this.OrganStatus;
        }
        else
        {
          this.ReturnKey = true;
        }
      }
    }

    private void OrganStatus(COrganSpriteBase.E_Organ_SecondaryStatus OrganStatus)
    {
      if (OrganStatus == this.aOrganSecondaryStatus)
      {
        this.ReturnKey = true;
        // Clearing the callback stops any further status reports once the target is reached.
        this.aOrganSprite.EventOrganStatus = null;
      }
    }

    public override void Exit()
    {
    }
  }
}
