/*
 * This is a pickup on the drop layer that the local player eats by touch. Each Update, while the
 * snack is uneaten, active and E_CantEatSnack is not positive, it finds the self sprite. When that
 * player's controller comes within fTouchRadius (1 if the radius is zero or less), it sends a pick
 * request (message 133) once. The reply (message 134) arrives through a callback registered in
 * Create and removed in Destroy. m_bEaten takes the reply's success, so a failed pick can be
 * retried; a success plays the template PickEffect on the player.
 */
using UnityEngine;
using message;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CSnackSprite : CRoamSprite
    {
        private SnackData m_aTemplateData = null;

        /// <summary>
        /// This is set when a request is sent, so no repeat requests go out while the reply is
        /// pending.
        /// </summary>
        private bool m_bEaten = false;

        /// <summary>
        /// This catches only the moment of entering the radius, so after a failed pick the player
        /// must leave and come back to try again.
        /// </summary>
        private bool m_bInDistance = false;

        public SnackData TemplateData
        {
            get { return m_aTemplateData; }
        }
        public override CSprite.ESpriteType SpriteType
        {
            get { return CSprite.ESpriteType.Snack; }
        }

        public override PublicConst.E_Layer SpriteLayer
        {
            get { return PublicConst.E_Layer.Layer_Drop; }
        }

        public CSnackSprite(CMoudlePlay iMoudlePlay, SnackData aTemplateData) : base(iMoudlePlay)
        {
            m_aTemplateData = aTemplateData;
        }

        public override void Create(int nSpriteId)
        {
            base.Create(nSpriteId);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BPickResultMsg134>(
                            134, HandlePickItemResultMsg);
        }

        public override void Destroy()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BPickResultMsg134>(
                            134, HandlePickItemResultMsg);
            base.Destroy();
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);

            if (!m_bEaten
                && MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active
                && MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CantEatSnack] <= 0f)
            {
                // Only the first self sprite in the list is checked; the loop breaks after
                // handling it.
                for (int i = 0; i < m_iMoudlePlay.World.SpriteList.Count; ++i)
                {
                    CSprite aSprite = m_iMoudlePlay.World.SpriteList[i];
                    if (aSprite != null && aSprite.BeSelf())
                    {
                        // we test self
                        float aRadius = m_aTemplateData.fTouchRadius;

                        if (aRadius <= 0)
                        {
                            aRadius = 1.0f;
                        }

                        CPlayerController aController = m_iMoudlePlay.World.GetController(aSprite.SpriteId) as CPlayerController;
                        if (aController != null && Vector3.Distance(aController.Position, Position) < aRadius)
                        {
                            // A player who stays inside the radius after an earlier attempt
                            // triggers no new request.
                            if (m_bInDistance)
                            {
                                break;
                            }
                            m_bInDistance = true;
                            WillBeEaten();
                        }
                        else
                        {
                            m_bInDistance = false;
                        }
                        break;
                    }
                }
            }
        }

        private void WillBeEaten()
        {
            m_bEaten = true;

            CPickItemMsg133 aMsg = new CPickItemMsg133();
            aMsg.spriteIds.Add(SpriteId);
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandlePickItemResultMsg(BPickResultMsg134 msg)
        {
            // Every snack gets every 134 reply, so replies for other sprite ids are ignored.
            if (msg.spriteId != SpriteId)
            {
                return;
            }

            m_bEaten = msg.success;


            if (TemplateData != null
                && !System.String.IsNullOrEmpty(TemplateData.PickEffect)
                && msg.success
                && m_iMoudlePlay.World.Self != null
                && m_iMoudlePlay.World.Self.ModelComponent != null)
            {
                m_iMoudlePlay.World.Self.ModelComponent.AddArtEffect(TemplateData.PickEffect);
            }
        }
    }
}
