/*
 * Moves a pet along a path toward an anchor transform parented under its master's first HUD
 * attachment. OnEnable caches the model component, and SetOffsetPos must then create the anchor
 * and path and snap the pet there; until that happens, Update only runs the base movement. Each
 * Update adds the anchor position as a path point after it has moved 0.5 or more, and teleports
 * the pet on a jump of auto_fight_distance or more. Speed is the master's speed times a multiplier
 * that ramps up while the pet is far away and drops near the anchor. When the pet stops it copies
 * the master's rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Game
{
    public class PetComponent : MoveBaseComponent
    {

        /// <summary>
        /// Anchor transform. Its GameObject is destroyed and rebuilt by SetOffsetPos.
        /// </summary>
        private Transform pointTra;
        private PathOrigin m_aOrigin;
        private SpriteModelComponent m_aModelComp;

        /// <summary>
        /// Minimum anchor movement before a new path point is added.
        /// </summary>
        const float fMoveDis = 0.5f;

        public SpriteModelComponent SpriteModelComp
        {
            get
            {
                return m_aModelComp;
            }
        }

        Vector3 m_v3MasterPosOffset = Vector3.zero;
        /// <summary>
        /// 玩家旋转角度左右移动
        /// </summary>
        Vector3 v3OffsetPos = new Vector3(-0.71f, -1.457f,-0.5f);

        public CPetSprite m_aPetSprite;

        /// <summary>
        /// Multiplier on the master's speed. It is reset to fOnceStartSpeed and capped at
        /// fOnceEndSpeed.
        /// </summary>
        float fOnceAddNowSpeed = 0.0f;

        /// <summary>
        /// Moving time gathered toward the next ramp step.
        /// </summary>
        float fTimeCount = 0;

        float fPetTargetDis = 0;

        /// <summary>
        /// Holds a target point and control type. PetMoveingByPos steps the model a fixed distance
        /// toward the target on each call, snapping and returning true once within that distance.
        /// For example, 1.2 away with step 0.5 goes to 0.7, then 0.2, then snaps and returns true
        /// on the third call.
        /// </summary>
        public class PetMoveControlModel
        {
            public E_MoveControlType eMoveControlType { get; private set; }
            public Vector3 V3Target { get; private set; }

            public PetMoveControlModel(Vector3 _v3Target, E_MoveControlType eType)
            {
                this.eMoveControlType = eType;
                this.V3Target = _v3Target;
            }

            public bool PetMoveingByPos(SpriteModelComponent aModel, float fMoveDis)
            {
                if (aModel != null)
                {

                    Debug.Log("Vector3.Distance(aModel.Position, V3Target) = " + Vector3.Distance(aModel.Position, V3Target));

                    if (Vector3.Distance(aModel.Position, V3Target) <= fMoveDis)
                    {
                        aModel.Position = V3Target;
                        return true;
                    }

                    Debug.Log("(V3Target - aModel.Position).normalized * fMoveDis = " + (V3Target - aModel.Position).normalized * fMoveDis);

                    aModel.Position += (V3Target - aModel.Position).normalized * fMoveDis;

                }

                return false;
            }

        }


        List<PetMoveControlModel> ltPetMoveControModel = new List<PetMoveControlModel>();

        /// <summary>
        /// Anchor position last recorded for the distance check.
        /// </summary>
        Vector3 nLastTargetPos = Vector3.zero;

        public PetComponent(CActor aActor)
            : base(aActor)
        {
            // Null when the actor is not a CPetSprite; Update checks for that.
            m_aPetSprite = this.Actor as CPetSprite;
        }

        /// <summary>
        /// With these values the ramp goes 0.8, 1.2, 1.6, 2.0 (capped), one step per 0.3 seconds of
        /// movement while the pet is at least 1.0 away.
        /// </summary>
        float fOnceStartSpeed = 0.8f;

        float fOnceEndSpeed = 2f;//最大速度倍数

        float fOnceAddSpeed = 0.4f;//逐增倍速

        float fDelSpeedDis = 0.5f;//开始减速

        float fOnceAddSpeedTime = 0.3f;

        public override void OnEnable()
        {
            base.OnEnable();
            // SetOffsetPos and Update both need this cached model component.
            m_aModelComp = this.Actor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
        }

        public override void OnDisable()
        {
            base.OnDisable();
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.PetMoveModel;
        }

        /// <summary>
        /// Speed is set before base.Update so this frame's movement already uses it.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (pointTra != null && m_aOrigin != null && m_aModelComp != null)
            {
                if (IsMoveByDis(pointTra.position))
                {
                    m_aOrigin.ClearPath();
                    m_aOrigin.AddPath(pointTra.position);
                }

                if (m_aPetSprite != null && m_aPetSprite.MasterSprite != null && m_aPetSprite.MasterSprite.Controller != null
                    && m_aPetSprite.MasterSprite.Controller.MoveComponent != null)
                {
                    if (Moving)
                    {
                        fTimeCount += fDeltaTime;
                    }

                    MoveBaseComponent nMasterMoveComponent = m_aPetSprite.MasterSprite.Controller.MoveComponent;

                    fPetTargetDis = Vector3.Distance(m_aModelComp.Position, pointTra.position);

                    if (fPetTargetDis >= fDelSpeedDis * 2)
                    {
                        if (fTimeCount >= fOnceAddSpeedTime)
                        {
                            // Subtracting keeps the leftover time, e.g. 0.35 becomes 0.05 instead
                            // of 0.
                            fTimeCount = fTimeCount - fOnceAddSpeedTime;
                            fOnceAddNowSpeed += fOnceAddSpeed;
                            if (fOnceAddNowSpeed > fOnceEndSpeed)
                            {
                                fOnceAddNowSpeed = fOnceEndSpeed;
                            }
                        }
                    }
                    else if (fOnceAddNowSpeed > 1 && fPetTargetDis < fDelSpeedDis)
                    {

                        // Applies only within 0.5 with a multiplier above 1. Under 0.25 the excess
                        // is halved (1.8 becomes 1.4), and from 0.25 to 0.5 it snaps to 1. Between
                        // 0.5 and 1.0 the multiplier is left as is.
                        float fDelSpeedLine = fDelSpeedDis * 0.5f;
                        if (fPetTargetDis < fDelSpeedLine)
                        {
                            fOnceAddNowSpeed = 1 + (fOnceAddNowSpeed - 1) * 0.5f;
                        }
                        else if (fPetTargetDis >= fDelSpeedLine)
                        {
                            fOnceAddNowSpeed = 1;
                        }

                    }
                    Speed = nMasterMoveComponent.Speed * fOnceAddNowSpeed;

                }

            }



            base.Update(fDeltaTime);

            if (!Moving)
            {
                if (m_aPetSprite != null && m_aPetSprite.MasterSprite != null
                    && m_aPetSprite.MasterSprite.Controller != null)
                {
                    // When stopped, the pet faces the same way as the master's controller.
                    m_aModelComp.EularAngle = m_aPetSprite.MasterSprite.Controller.EularAngle;
                }
            }
        }

        /// <summary>
        /// Anchor position plus the offset rotated by the controller; zero when either is missing.
        /// </summary>
        Vector3 GetPetTargetPos(CRoamController aCotroller)
        {
            if (pointTra != null && aCotroller != null)
            {
                //这里可以调整站位
                return pointTra.position + (aCotroller.TransRotation) * v3OffsetPos;
            }
            return Vector3.zero;
        }


        /// <summary>
        /// 跟随位置移动，通过距离
        /// </summary>
        bool IsMoveByDis(Vector3 v3Pos)
        {
            // Returns true and records the new position once the anchor has moved 0.5 or more.
            // Smaller moves are not recorded, so they add up over frames. On a jump of
            // auto_fight_distance or more it teleports the pet, clears the path and returns false
            // so no path point is added.
            float fDis = Vector3.Distance(v3Pos, nLastTargetPos);
            if (fDis >= fMoveDis)
            {
                nLastTargetPos = v3Pos;

                if (fDis >= GameConfigData.Get().auto_fight_distance)
                {
                    if (m_aModelComp != null)
                    {
                        m_aModelComp.Position = nLastTargetPos;
                    }
                    m_aOrigin.ClearPath();
                    return false;
                }

                return true;

            }


            return false;
        }


        /// <summary>
        /// 设置新的位置偏移
        /// </summary>
        public void SetOffsetPos()
        {

            // The old anchor is destroyed first. If the master has no HUD attachment, the anchor
            // stays null and Update does no path or speed work.
            if (pointTra != null)
            {
                UnityEngine.Object.Destroy(pointTra.gameObject);
                pointTra = null;
            }

            if (m_aPetSprite != null && m_aPetSprite.MasterSprite != null
                && m_aPetSprite.MasterSprite.ModelComponent != null)
            {

                List<GameObject> ltAttachments = m_aPetSprite.MasterSprite.ModelComponent.GetAttachments(TAttachmentType.HUD);

                if (ltAttachments != null && ltAttachments.Count > 0 && ltAttachments[0] != null)
                {

                    bNeedRayComputePosY = false;

                    GameObject nPoint = new GameObject("PetPoint");

                    pointTra = nPoint.transform;

                    pointTra.parent = ltAttachments[0].transform;
                    pointTra.localPosition = v3OffsetPos;

                    // A new path origin with room for 100 points replaces the previous path.
                    m_aOrigin = new PathOrigin(new CircleQueue<Vector3>(100));

                    this.SetupPathOrigin(m_aOrigin);

                    nLastTargetPos = pointTra.position;

                    if (m_aModelComp != null)
                    {
                        m_aModelComp.Position = nLastTargetPos;

                        if (m_aPetSprite.MasterSprite.Controller != null)
                        {
                            m_aModelComp.EularAngle = m_aPetSprite.MasterSprite.Controller.EularAngle;
                        }

                    }
                    // Restarts the speed ramp from the start value.
                    fOnceAddNowSpeed = fOnceStartSpeed;

                }
            }

        }

        public void OnPlayerMoveEnd()
        {
            // Adds the final anchor position when it differs from the last recorded one by more
            // than 0.01, so the pet still reaches the anchor after a final move under 0.5. The
            // ramp is then reset.
            if (m_aOrigin != null && pointTra != null && Vector3.Distance(pointTra.position, nLastTargetPos) > 0.01f)
            {
                m_aOrigin.AddPath(pointTra.position);
            }
            fOnceAddNowSpeed = fOnceStartSpeed;
            fTimeCount = 0;
        }

    }
}
