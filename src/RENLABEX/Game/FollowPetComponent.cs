/*
 * Moves a follow pet along a path that trails a marker transform attached to the master's first
 * HUD attachment. SetOffsetPos must run first, because it creates the marker and the path origin;
 * until then Update does only the base movement and facing. Each frame, a marker move of at least
 * 1.5 units replaces the path with the marker's new spot. A jump of at least the configured
 * auto-fight distance teleports the pet instead. The pet's speed is the master's speed times a
 * multiplier that ramps up while the pet is far behind and drops back as it closes in.
 * OnPlayerMoveEnd adds the master's final spot and resets the ramp.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Game
{
    public class FollowPetComponent : MoveBaseComponent
    {
        public CFollowPetSprite m_aFollowPetSprite;
        public SpriteModelComponent SpriteModelComp
        {
            get
            {
                return m_aModelComp;
            }
        }
        private Transform pointTra = null;
        private PathOrigin m_aOrigin = null;
        /// <summary>
        /// Local offset of the marker relative to the master's HUD attachment.
        /// </summary>
        private Vector3 v3OffsetPos = new Vector3(-0.3f, -1.45f, -0.3f);
        private SpriteModelComponent m_aModelComp;
        /// <summary>
        /// Last marker position that caused a path update; marker moves are measured from this
        /// point.
        /// </summary>
        private Vector3 nLastTargetPos = Vector3.zero;
        private const float fMoveDis = 1.5f;
        /// <summary>
        /// Current speed multiplier applied to the master's speed. It starts at fOnceStartSpeed
        /// (0.8) and is capped at fOnceEndSpeed (2.0).
        /// </summary>
        private float fOnceAddNowSpeed;
        private float fOnceStartSpeed = 0.8f;
        private float fOnceEndSpeed = 2.0f;
        private float fOnceAddSpeed = 0.4f;
        /// <summary>
        /// Time spent moving since the last ramp step; a step happens once it reaches
        /// fOnceAddSpeedTime (0.3).
        /// </summary>
        private float fTimeCount;

        private float fDelSpeedDis = 3.0f;
        private float fOnceAddSpeedTime = 0.3f;
        private float fPetTargetDis;


        public FollowPetComponent(CActor aActor) : base(aActor)
        {
            m_aFollowPetSprite = Actor as CFollowPetSprite;
        }

        public override void OnEnable()
        {
            base.OnEnable();
            m_aModelComp = Actor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
        }

        public override void OnDisable()
        {
            base.OnDisable();
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.FollowPetMoveModel;
        }

        public override void Update(float fDeltaTime)
        {
            if (this.pointTra != null && m_aOrigin != null && m_aModelComp != null)
            {
                if (IsMoveByDis(this.pointTra.position))
                {
                    m_aOrigin.ClearPath();
                    m_aOrigin.AddPath(this.pointTra.position);
                }

                if (m_aFollowPetSprite != null &&
                    m_aFollowPetSprite.MasterSprite != null &&
                    m_aFollowPetSprite.MasterSprite.Controller != null &&
                    m_aFollowPetSprite.MasterSprite.Controller.MoveComponent != null)
                {
                    if (Moving)
                    {
                        fTimeCount += fDeltaTime;
                    }
                    MoveBaseComponent callMove = m_aFollowPetSprite.MasterSprite.Controller.MoveComponent;

                    fPetTargetDis = Vector3.Distance(m_aModelComp.Position, this.pointTra.position);

                    // Far case: at 6 units or more (twice fDelSpeedDis), every 0.3 of moving time
                    // adds 0.4, so 0.8 rises to 1.2, 1.6, then 2.0 and stays capped. Between 3 and
                    // 6 units the multiplier is left unchanged.
                    if (fPetTargetDis >= (fDelSpeedDis * 2.0f))
                    {
                        if (fTimeCount >= fOnceAddSpeedTime)
                        {
                            fTimeCount = 0;
                            fOnceAddNowSpeed += fOnceAddSpeed;
                            if (fOnceAddNowSpeed > fOnceEndSpeed)
                            {
                                fOnceAddNowSpeed = fOnceEndSpeed;
                            }
                        }
                    }
                    else if (fOnceAddNowSpeed > 1.0f && fPetTargetDis < fDelSpeedDis)
                    {
                        float fHalfDis = fDelSpeedDis * 0.5f;
                        if (fPetTargetDis >= fHalfDis)
                        {
                            //用速档减速
                            fOnceAddNowSpeed = 1.0f;
                        }
                        else if (fPetTargetDis < fDelSpeedDis)
                        {
                            //逐步减速
                            fOnceAddNowSpeed = 1.0f + (fOnceAddNowSpeed - 1.0f) * 0.5f;
                        }
                    }

                    // The pet's speed follows the master's current move speed, so it scales with
                    // mounts or speed buffs on the master.
                    Speed = callMove.Speed * fOnceAddNowSpeed;
                }
            }
            base.Update(fDeltaTime);
            // When idle, the pet copies the master's facing.
            if (!Moving && m_aFollowPetSprite != null &&
                    m_aFollowPetSprite.MasterSprite != null &&
                    m_aFollowPetSprite.MasterSprite.Controller != null)
            {
                this.m_aModelComp.EularAngle = m_aFollowPetSprite.MasterSprite.Controller.EularAngle;
            }
        }

        private bool IsMoveByDis(Vector3 v3Pos)
        {
            // Returns true only for a marker move of at least 1.5 units but below
            // auto_fight_distance. Any move of at least 1.5 updates nLastTargetPos, including the
            // teleport case, which snaps the pet, clears the path and returns false.
            float tDis = Vector3.Distance(v3Pos, this.nLastTargetPos);
            if (tDis >= fMoveDis)
            {
                nLastTargetPos = v3Pos;
                if (tDis >= GameConfigData.Get().auto_fight_distance)
                {
                    if (this.m_aModelComp != null)
                    {
                        m_aModelComp.Position = nLastTargetPos;
                    }
                    m_aOrigin.ClearPath();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        
        public void SetOffsetPos()
        {
            // Any earlier marker is destroyed first, so repeated calls do not leave extra
            // GameObjects behind.
            if (this.pointTra != null)
            {
                GameObject.Destroy(pointTra.gameObject);
                this.pointTra = null;
            }

            if (m_aFollowPetSprite != null &&
                  m_aFollowPetSprite.MasterSprite != null &&
                  m_aFollowPetSprite.MasterSprite.ModelComponent != null)
            {
                var hudList = m_aFollowPetSprite.MasterSprite.ModelComponent.GetAttachments(TAttachmentType.HUD);
                // Without a HUD attachment on the master, no marker or path origin is created, and
                // Update skips path following.
                if (hudList != null && hudList.Count > 0 && hudList[0] != null)
                {
                    this.bNeedRayComputePosY = false;
                    GameObject go = new GameObject("PetPoint");
                    this.pointTra = go.transform;
                    this.pointTra.parent = hudList[0].transform;
                    this.pointTra.localPosition = this.v3OffsetPos;
                    // Path points live in a circular queue of 100 entries.
                    this.m_aOrigin = new PathOrigin(new CircleQueue<Vector3>(100));
                    SetupPathOrigin(this.m_aOrigin);
                    this.nLastTargetPos = this.pointTra.position;
                    // The pet starts on the marker, facing the same way as the master, with the
                    // multiplier reset to its starting value.
                    if (this.m_aModelComp != null)
                    {
                        m_aModelComp.Position = this.nLastTargetPos;

                        if (m_aFollowPetSprite.MasterSprite.Controller != null)
                        {
                            this.m_aModelComp.EularAngle = m_aFollowPetSprite.MasterSprite.Controller.EularAngle;
                        }
                    }
                    this.fOnceAddNowSpeed = fOnceStartSpeed;
                }
            }
        }

        public void OnPlayerMoveEnd()
        {
            if (m_aOrigin != null && pointTra != null)
            {
                // Adds the master's final spot even when it moved less than the 1.5-unit
                // threshold, so the pet closes the last gap. nLastTargetPos is not updated here.
                if (Vector3.Distance(this.pointTra.position, this.nLastTargetPos) > 0.01f)
                {
                    this.m_aOrigin.AddPath(this.pointTra.position);
                }
            }
            this.fOnceAddNowSpeed = fOnceStartSpeed;
            fTimeCount = 0;
        }

    }
}
