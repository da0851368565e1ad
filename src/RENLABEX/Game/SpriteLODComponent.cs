/*
 * Chooses a level-of-detail value for a sprite and reports each change through the callback given
 * to the constructor. The level in effect is the smaller of a server level set from outside and a
 * client level that Update recomputes: 1 when the sprite is within a horizontal distance of the
 * viewer and 0 beyond it. LockHidden forces level 0 and, when released, restores the combined
 * level. All three levels start at int.MaxValue, so the first combined value below that fires the
 * callback.
 */
using System;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    public class SpriteLODComponent : ComponentBase
    {
        public delegate void DelegateLODChange(int nLevel);
        private event DelegateLODChange EventLODChange;
        private CSprite m_aSprite = null;

        private float m_fDis = 20.0f;
        public SpriteLODComponent(CActor aActor, DelegateLODChange onLODChange, float fDis = 20.0f) :
            base(aActor)
        {
            // Update reads this sprite's world and position without a null check, so the actor has
            // to be a CSprite.
            m_aSprite = aActor as CSprite;
            EventLODChange = onLODChange;
            m_fDis = fDis;
        }

        public override int GetLevel()
        {
            return 0;
        }

        private bool m_bLockHidden = false;
        /// <summary>
        /// Locking drops to level 0 only when the current level is above 0; unlocking reapplies the
        /// smaller of the server and client levels.
        /// </summary>
        public bool LockHidden
        {
            get { return m_bLockHidden; }
            set
            {
                m_bLockHidden = value;
                if (m_bLockHidden)
                {
                    if (m_nRealLevel > 0)
                    {
                        SetLevel(0);
                    }
                }
                else
                {
                    SetLevel(Math.Min(m_nServerLevel, m_nClientLevel));
                }
            }
        }
        /// <summary>
        /// int.MaxValue means that no level has been set yet.
        /// </summary>
        private int m_nRealLevel = int.MaxValue;
        private int m_nServerLevel = int.MaxValue;
        private int m_nClientLevel = int.MaxValue;
        public int RealLevel
        {
            get { return m_nRealLevel; }
        }
        public int ServerLevel
        {
            get { return m_nServerLevel; }
            set
            {
                // Repeating the current value does nothing; while locked, a new value is stored
                // and only applied on unlock.
                if (value == m_nServerLevel)
                    return;
                m_nServerLevel = value;
                if (!m_bLockHidden)
                    SetLevel(Math.Min(m_nServerLevel, m_nClientLevel));
            }
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            if (m_bLockHidden)
            {
                return;
            }
            // Returns early when the world exists but has no self yet.
            if (m_aSprite.MoudlePlay != null && m_aSprite.MoudlePlay.World != null && m_aSprite.MoudlePlay.World.Self == null)
            {
                return;
            }

            UnityEngine.Vector3 v3T1;
            UnityEngine.Vector3 v3T2;
            if (m_aSprite.MoudlePlay != null && m_aSprite.MoudlePlay.World != null && m_aSprite.MoudlePlay.World.WorldCamera != null)
            {
                // Example with the default 20: a sprite 25 units away gets 0 when measured from
                // the following player and 1 when measured from a free camera, whose range is
                // doubled to 40.
                float fDis = m_fDis;
                if (m_aSprite.MoudlePlay.World.CameraFollow)
                {
                    if (m_aSprite.MoudlePlay.World.Self == null)
                        return;
                    v3T1 = m_aSprite.MoudlePlay.World.Self.Position;
                    v3T1.y = 0;
                    v3T2 = m_aSprite.Position;
                    v3T2.y = 0;
                }
                else
                {
                    fDis = fDis * 2;

                    v3T1 = m_aSprite.MoudlePlay.World.WorldCamera.transform.position;
                    v3T1.y = 0;
                    v3T2 = m_aSprite.Position;
                    v3T2.y = 0;
                }
                
                // Only x and z count, because both y values were zeroed above.
                if (Vector3.Distance( v3T1, v3T2) > fDis)
                {
                    m_nClientLevel = 0;
                }
                else
                {
                    m_nClientLevel = 1;
                }
            }

            //需要下面这句话，不然刚开始登陆的时候会报错
            SetLevel(Math.Min(m_nClientLevel, m_nServerLevel));
        }

        /// <summary>
        /// Fires the callback only when the level actually changes, so calling it every frame from
        /// Update raises no repeated events.
        /// </summary>
        private void SetLevel(int nLevel)
        {
            if (nLevel == m_nRealLevel)
                return;
            m_nRealLevel = nLevel;

            if (EventLODChange != null)
            {
                EventLODChange(m_nRealLevel);
            }
        }
        public override ComponentType GetComponentType()
        {
            return ComponentType.SpriteLOD;
        }
    }
}
