/*
 * Tracks organ sprites in the world and notes when the local player's controller comes within each
 * organ's collision range. Sprites enter and leave the tracked list through the world's add and
 * remove events, hooked in Create and unhooked in Release. Each Update compares horizontal
 * distance against GetCollisionSize. Entering range adds the helper to m_ltOrgansWaitOprate and
 * leaving range removes it. The bInCollision flag makes both transitions fire once per entry
 * rather than every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CLogicOrgan : CLogicBase
    {
        /// <summary>
        /// Pairs a tracked organ with whether the player was inside its range at the last Update.
        /// </summary>
        private class COrganHelper
        {
            public COrganSpriteBase aOrgan = null;
            public bool bInCollision = false;
        }

        private CMoudlePlay m_iMoudlePlay;
        private List<COrganHelper> m_ltOrgans = new List<COrganHelper>();
        private List<COrganHelper> m_ltOrgansNeedOprate = new List<COrganHelper>();
        /// <summary>
        /// Holds the organs whose range the player is currently inside, in the order they were
        /// entered.
        /// </summary>
        private List<COrganHelper> m_ltOrgansWaitOprate = new List<COrganHelper>();

        public CLogicOrgan(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            base.Create();
            m_iMoudlePlay.World.EventOnAddSprite += OnAddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite += OnRemoveSprite;
        }

        public override void Release()
        {
            m_iMoudlePlay.World.EventOnAddSprite -= OnAddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite -= OnRemoveSprite;
            base.Release();
        }

        private void OnAddSprite(CSprite aSprite)
        {
            // Only sprites reporting the Organ type are tracked; all others are ignored by both
            // event handlers.
            if (aSprite != null && aSprite.SpriteType == CSprite.ESpriteType.Organ)
            {
                COrganHelper tOrganHelper = new COrganHelper();
                tOrganHelper.aOrgan = aSprite as COrganSpriteBase;
                m_ltOrgans.Add(tOrganHelper);
            }
        }

        private void OnRemoveSprite(CSprite aSprite)
        {
            if (aSprite != null && aSprite.SpriteType == CSprite.ESpriteType.Organ)
            {
                // Matching is by reference against the stored organ sprite.
                for (int i = 0; i < m_ltOrgans.Count; i++)
                {
                    if (m_ltOrgans[i].aOrgan == aSprite)
                    {
                        m_ltOrgans.RemoveAt(i);
                    }
                }
            }
        }

        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            Vector3 tOrganPosition = Vector3.zero;
            Vector3 tCenterPosition = Vector3.zero;
            for (int i = 0; i < m_ltOrgans.Count; i++)
            {
                float tSize = m_ltOrgans[i].aOrgan.GetCollisionSize();
                tOrganPosition = m_ltOrgans[i].aOrgan.Controller.Position;
                tCenterPosition = m_iMoudlePlay.World.SelfController.Position;
                // Zeroing y ignores height. Example: an organ at (3,5,4) and the player at (0,0,0)
                // are 5 apart, so they are in range when the collision size is at least 5.
                tOrganPosition.y = 0;
                tCenterPosition.y = 0;
                if (Vector3.Distance(tOrganPosition, tCenterPosition) <= tSize)
                {
                    //inrange
                    if (!m_ltOrgans[i].bInCollision)
                    {
                        m_ltOrgans[i].bInCollision = true;
                        m_ltOrgansWaitOprate.Add(m_ltOrgans[i]);
                    }
                }
                else
                {
                    //outrange
                    if (m_ltOrgans[i].bInCollision)
                    {
                        m_ltOrgans[i].bInCollision = false;
                        // Clearing the flag lets the organ be queued again the next time the
                        // player enters its range.
                        m_ltOrgansWaitOprate.Remove(m_ltOrgans[i]);
                    }
                }
            }

            for (int i = 0; i < m_ltOrgansWaitOprate.Count; i++)
            {
                COrganSpriteBase tOrgan = m_ltOrgansWaitOprate[i].aOrgan;
            }
        }

        public void OprateOrgan(COrganSpriteBase aOrganSprite)
        {

        }

        private void OnStartOprate()
        {

        }
    }
}
