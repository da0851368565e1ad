/*
 * Moves an actor's sprite model along a queue of waypoints at a speed that acceleration can
 * change. PathOrigin owns the waypoint queue and raises callbacks when a list of points is added,
 * a point is consumed or the path is cleared. Each Update, MoveBaseComponent reads the current aim
 * from it, advances the model by the distance covered this frame, drops every waypoint it reaches
 * and can place the model on the scene ground by raycast. Starting and stopping drive the
 * animator's Speed parameter, an animation playback ratio, a looping walk sound for the player's
 * own sprite, and the move start and end callbacks. SetupPathOrigin must be given a path, and
 * OnEnable must have found the SpriteModel component, before Update can move anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    public class PathOrigin
    {
        //寻路起点
        private CircleQueue<Vector3> m_ltPath = null;

        /// <summary>
        /// Raised by Arrive after the front waypoint is popped, not when ClearPath empties the
        /// queue.
        /// </summary>
        public DeledatePathOrigin EventRemoveFirstPath;
        public DeledatePathOrigin EventClearPath;
        public DeledatePathOrigin EventUpdatePathOrigin;
        public PathOrigin(CircleQueue<Vector3> circlePathList)
        {
            m_ltPath = circlePathList;
        }
        public IEnumerable<Vector3> LtPath
        {
            get { return m_ltPath; }
        }

        /// <summary>
        /// Pushes one point without raising EventUpdatePathOrigin, unlike the list overload.
        /// </summary>
        public void AddPath(Vector3 v3Aim)
        {
            m_ltPath.Push(v3Aim);
        }
        /// <summary>
        /// Appends every point in order, then raises EventUpdatePathOrigin once for the whole
        /// batch.
        /// </summary>
        public void AddPath(System.Collections.Generic.IList<Vector3> ltPath)
        {
            for (int i = 0; i < ltPath.Count; ++i)
            {
                m_ltPath.Push(ltPath[i]);
            }
            UpdatePathOrigin();
        }
        public  void UpdatePathOrigin()
        {
            if (EventUpdatePathOrigin != null)
                EventUpdatePathOrigin();
        }
        public void ClearPath()
        {
            m_ltPath.Clear();
            if (EventClearPath != null)
                EventClearPath();
        }
        public bool HaveAim()
        {
            return !m_ltPath.IsEmpty();
        }
        /// <summary>
        /// Called when the mover reaches the current aim; on an empty queue it does nothing and
        /// raises no event.
        /// </summary>
        public void Arrive()
        {
            if (!m_ltPath.IsEmpty())
            {
                m_ltPath.Pop();
                if (EventRemoveFirstPath != null)
                    EventRemoveFirstPath();
            }
        }
        /// <summary>
        /// Returns Vector3.zero when the queue is empty, so check HaveAim first to tell that apart
        /// from a real waypoint at the origin.
        /// </summary>
        public Vector3 GetCurAim()
        {
            if (!m_ltPath.IsEmpty())
                return m_ltPath.FrontItem();
            return Vector3.zero;
        }
        #region datastruct
        public delegate void DeledatePathOrigin();

        #endregion
    }
	/// <summary>
	/// 精灵的移动行为组件
	/// </summary>
	public class MoveBaseComponent : ComponentBase
	{
		#region interface
		public delegate void DelegateMoveStart();
		public delegate void DelegateMoveEnd();
		#endregion interface

        public DelegateMoveStart EventMoveStart;
		public DelegateMoveEnd EventMoveEnd;

		protected bool m_bMoving = false;
		private float m_fSpeed = 4.0f;
		private bool m_bLeans = true;
		private float m_fAcceleration = .0f;
		protected Vector3 m_v3LastDir;
		/// <summary>
		/// Starts at int.MinValue so readers can tell that no move has computed an angle yet;
		/// afterwards it holds the angle from world forward to the last travel direction.
		/// </summary>
		private float m_fLastAngle = int.MinValue;
		private PathOrigin m_aOrigin = null;
		private SpriteModelComponent m_aModelComp = null;
        /// <summary>
        /// Reference speed at which the walk animation plays at its normal rate; SetSpeedAnimator
        /// divides the current speed by it.
        /// </summary>
        private float m_fSpeedStandard = 4.0f;
        private float m_fSpeedUse;
        /// <summary>
        /// Handle for the animation speed override, created by the first SetSpeedAnimator call and
        /// released in Stop.
        /// </summary>
        private AnimationSpeedHelper aSpeedHelper = null;
        private float m_fDir = -1;
		public float Speed
		{
			get { return m_fSpeed; }
            // Changing speed mid-move reapplies the animator parameters at once; when idle they
            // are set on the next MoveStart.
            set 
            { 
                m_fSpeed = value;
                if ( m_bMoving )
                {
                    SetSpeedAnimator();
                }
            }

		}
        private CAudioHelper m_aAudioHelper = null;

		public float Acceleration { get { return m_fAcceleration; } set { m_fAcceleration = value; } }

		public bool Leans { get { return m_bLeans; } set { m_bLeans = value; } }
        public bool Moving { get { return m_bMoving; } }
        public float LastAngle { get { return m_fLastAngle; } }
        public Vector3 LastDir { get { return m_v3LastDir; } }

        public float StandardSpeed { get { return m_fSpeedStandard; } set { m_fSpeedStandard = value; } }
        private float m_fRotSpeed = 15.0f;
        public float RotSpeed { 
            get 
            { 
                return m_fRotSpeed; 
            } 
            set 
            { 
                m_fRotSpeed = value; 
            } 
        }
		public void SetupPathOrigin(PathOrigin aOrigin)
		{
			m_aOrigin = aOrigin;
		}

        public SpriteModelComponent SpriteModelComp { get { return m_aModelComp; } }

		public MoveBaseComponent(CActor aActor):base(aActor)
		{}

		public float Dir { set { m_fDir = value; } }

		public override int GetLevel()
		{
			return 0;
		}

		public override ComponentType GetComponentType()
		{
			return ComponentType.MoveComponent;
		}

		public override void OnEnable()
		{
			base.OnEnable();
			// Update and Stop use this model component without a null check, so the actor needs a
			// SpriteModel component while this one is enabled.
			m_aModelComp = Actor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
		}
		public override void OnDisable()
		{
			m_aModelComp = null;
			base.OnDisable();
		}
		/// <summary>
		/// Same distance formula as one Update step, s = v·t + a·t²/2, plus a 0.2 margin; with
		/// speed 4, no acceleration and t = 0.5 it gives 2.2.
		/// </summary>
		public float GetWillPassDistance(float fDeltaTime)
		{
			return m_fSpeed * fDeltaTime + m_fAcceleration * fDeltaTime * fDeltaTime / 2.0f + 0.2f;
		}
		/// <summary>
		/// When true, movement is planned on the horizontal plane and the height comes from a scene
		/// raycast; when false the waypoints' own y values are followed.
		/// </summary>
		public bool bNeedRayComputePosY = true;
		public override void Update(float fDeltaTime)
		{
			// Without a path there is nothing to follow, so any running move is ended.
			if (m_aOrigin == null)
			{
				if (m_bMoving)
				{
					Stop();
				}
				return;
			}
			if (m_aOrigin.HaveAim())
			{
				if (!m_bMoving)
				{
					MoveStart();
				}
				Vector3 v3 = m_aModelComp.Position;
				Vector3 v3Target = m_aOrigin.GetCurAim();
				if (bNeedRayComputePosY)
				{
					v3.y = 0;
					v3Target.y = 0;
				}
				// The distance for this frame uses the speed from before this frame's
				// acceleration; the speed is then advanced for the next frame.
				float fDis = m_fSpeed * fDeltaTime + m_fAcceleration * fDeltaTime * fDeltaTime / 2.0f;
				m_fSpeed += m_fAcceleration * fDeltaTime;
				// Spends the frame distance across waypoints: each one within reach is consumed
				// and the leftover carries on to the next, so a fast mover can pass several points
				// in one frame. Example: with 3 units to spend, a point 1 unit away and the next 4
				// units beyond it, the first is reached with 2 left and the model ends 2 units
				// along the second segment.
				while (true)
				{
					float fCurDis = Vector3.Distance(v3, v3Target);
					// Keeps the direction of the segment being walked; it feeds m_fLastAngle and
					// the partial step below.
					m_v3LastDir = (v3Target - v3).normalized;
                    
					if (fCurDis <= fDis)
					{
						m_aOrigin.Arrive();
						fDis -= fCurDis;
						// When the path runs out here, the model ends exactly on the last
						// waypoint; Stop is only called on the next Update, when HaveAim is false.
						if (m_aOrigin.HaveAim())
						{
							// The next segment starts from the waypoint just reached, whose y was
							// already flattened when flattening is on.
							v3 = v3Target;
							v3Target = m_aOrigin.GetCurAim();
							// Flattened only when bNeedRayComputePosY is true.
							if (bNeedRayComputePosY)
								v3Target.y = 0;
							continue;
						}
						else
						{
							break;
						}
					}
					else
					{
                        // There is not enough distance left to reach the aim, so the new position
                        // lies fDis along the current direction.
                        v3Target = v3 + m_v3LastDir * fDis;
						break;
					}
				}
				m_fLastAngle = MoveComponentTools.Angle(Vector3.forward, m_v3LastDir);
				Vector3 v3NewUp = Vector3.up;
				if (bNeedRayComputePosY)
				{
                    RaycastHit aHit;
					// A hit puts the model on the hit point and takes the surface normal as the
					// new up; with no hit the model keeps its current height.
					if( CEngineTools.GetSceneHit(v3Target, out aHit) )
					{
						v3Target = aHit.point;
						v3NewUp = aHit.normal;
					}
					else
					{
						v3Target.y = m_aModelComp.Position.y;
					}
				}
                Quaternion qLastRot;
                Quaternion qNewRot;
				// Leaning builds a target rotation whose up is the ground normal: the double cross
				// product keeps the horizontal heading but makes it perpendicular to that normal.
				if (m_bLeans)
				{
					Vector3 v3F = Vector3.zero;
					// v3 is the last waypoint passed this frame if one was reached, otherwise the
					// start position, so the heading covers only the final segment.
					v3F.x = v3Target.x - v3.x;
                    v3F.z = v3Target.z - v3.z;
                    v3F.y = 0;
                    Vector3 v3R = Vector3.Cross(v3F, v3NewUp);
                    v3F = Vector3.Cross(v3NewUp, v3R);
                    qLastRot = m_aModelComp.TransRotation;
                    qNewRot = Quaternion.LookRotation(v3F, v3NewUp);
                    // Writes back the rotation read above; the actual turn happens through the
                    // interpolation below.
                    m_aModelComp.TransRotation = qLastRot;
				}
				else
				{
                    qLastRot = m_aModelComp.TransRotation;
					// LookAt only computes the facing here; the old rotation is restored so that
					// the turn can be smoothed.
					m_aModelComp.LookAt(v3Target);
                    qNewRot = m_aModelComp.TransRotation;
                    m_aModelComp.TransRotation = qLastRot;
				}
                // Target facing shared with the smoothing steps below and with SyncRot.
                m_qLast = qNewRot;
				m_aModelComp.Position = v3Target;
               
			}
			else
			{
				if (m_bMoving)
				{
					Stop();
				}
			}
            if(m_bMoving)
            {
                // Turns by a fraction fDeltaTime × RotSpeed of the remaining angle each frame
                // instead of snapping.
                m_aModelComp.TransRotation = UnityEngine.Quaternion.Lerp(m_aModelComp.TransRotation, m_qLast, fDeltaTime * m_fRotSpeed);
            }
            
            if (!m_bMoving)
            {
                // After Stop, keeps turning toward the last target at three times the rate until
                // within 0.01 degrees, then ends the settling.
                if (m_bWillCheckRot)
                {
                    if (UnityEngine.Quaternion.Angle(m_qLast, m_aModelComp.TransRotation) >= 0.01f)
                    {
                        m_aModelComp.TransRotation = UnityEngine.Quaternion.Lerp(m_aModelComp.TransRotation, m_qLast, fDeltaTime * m_fRotSpeed * 3.0f);
                    }
                    else
                    {
                        m_bWillCheckRot = false;
                    }
                }
            }
		}

        /// <summary>
        /// Snaps straight to the last target facing and ends the settling that Stop began; does
        /// nothing when no settling is pending.
        /// </summary>
        public void SyncRot()
        {
            if (m_bWillCheckRot)
            {
                m_bWillCheckRot = false;
                m_aModelComp.TransRotation = m_qLast;
            }
        }
        Quaternion m_qLast = Quaternion.identity;
        bool m_bWillCheckRot = false;

        /// <summary>
        /// 获取 Speed 实际生效值
        /// </summary>
        public float SpeedUse
        {
            get
            {
                return m_fSpeedUse;
            }
        }

        /// <summary>
        /// Sets the animator Speed parameter to the raw speed and scales playback by speed divided
        /// by a reference. For NPCs and player-type roaming sprites the reference is the speed
        /// itself below 2 and from 8 up, giving ratio 1, and StandardSpeed in between; with
        /// StandardSpeed 4, speed 6 plays at 1.5 and speed 10 at 1. Other actors always divide by
        /// StandardSpeed.
        /// </summary>
        private void SetSpeedAnimator()
        {
            float fSpeedHolder = m_fSpeedStandard;
            m_aModelComp.AnimatorSetFloat("Speed", m_fSpeed);

            CSprite aSprite = this.Actor as CSprite;
            if (aSprite != null && aSprite.SpriteType == CSprite.ESpriteType.Monster)
            {
                // 如果是怪物就播放奔跑
                m_aModelComp.AnimatorPlay("run", false);
            }

            CRoamSprite aRoamSprite = this.Actor as CRoamSprite;
            if(aRoamSprite != null)
            {
                if (aRoamSprite.SpriteType == CSprite.ESpriteType.Npc
                    || aRoamSprite.SpriteType == CSprite.ESpriteType.PlayerOther
                    || aRoamSprite.SpriteType == CSprite.ESpriteType.PlayerSelf
                    || aRoamSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
                {
                    if (m_fSpeed < 2.0f)
                    {
                        fSpeedHolder = m_fSpeed;
                    }
                    else if (m_fSpeed < 8.0f)
                    {
                        fSpeedHolder = m_fSpeedStandard;
                    }
                    else
                    {
                        fSpeedHolder = m_fSpeed;
                    }
                }
            }

            float fSpeed = m_fSpeed / fSpeedHolder;
            // Reuses one speed override while moving, so repeated Speed changes don't create new
            // ones.
            if (aSpeedHelper != null)
            {
                aSpeedHelper.Speed = fSpeed;
            }
            else
            {
                aSpeedHelper = m_aModelComp.AnimatorSpeed(fSpeed, 1);
            }
            m_fSpeedUse = m_fSpeed;
        }

        //播放走路音效
        protected virtual void PlayWalkSound()
        {
            //只定制主角的走路音效
            CSprite aSprite = this.Actor as CSprite;
            // Only the player's own sprite gets a walk sound.
            if (aSprite == null || aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
            {
                return;
            }

            // A loop that is already playing is kept, so repeated starts don't layer sounds.
            if (m_aAudioHelper != null)
            {
                return;
            }
            // The sound comes from the current stage data; if any link of this chain is missing,
            // no sound plays and a later start can try again.
            if (aSprite.MoudlePlay != null 
                && aSprite.MoudlePlay.Master != null 
                && aSprite.MoudlePlay.World != null
                && aSprite.MoudlePlay.World.DatWorldTemplate != null
                && aSprite.MoudlePlay.World.DatWorldTemplate.aStageData != null)
            {
                m_aAudioHelper = aSprite.MoudlePlay.Master.AudioPlay.Play(aSprite.MoudlePlay.World.DatWorldTemplate.aStageData, CLogicAudioPlay.AudioType.LoopEffect,null);
            }
        }

        //停止走路音效
        protected virtual void StopWalkSound()
        {
            CSprite aSprite = this.Actor as CSprite;
            if (aSprite == null || aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
            {
                return;
            }

            if (m_aAudioHelper != null)
            {
                m_aAudioHelper.Destory();
                m_aAudioHelper = null;
            }
        }


        /// <summary>
        /// The moving flag is set first, so callbacks see Moving as true and any Speed change made
        /// inside them refreshes the animator.
        /// </summary>
        protected virtual void MoveStart()
        {
            m_bMoving = true;
            SetSpeedAnimator();

            if (EventMoveStart != null)
                EventMoveStart();

            PlayWalkSound();
        }

		public virtual void Stop()
		{
            // Arms the rotation settling in Update, so the model finishes turning toward its last
            // target after it stops.
            m_bWillCheckRot = true;
            m_bMoving = false;
            // Zeroes the animator speed and removes the playback override by its index.
            m_aModelComp.AnimatorSetFloat("Speed", 0);
            if ( aSpeedHelper != null )
            {
                m_aModelComp.RemoveAnimatorSpeed(aSpeedHelper.Index);
                aSpeedHelper = null;
            }
            m_fSpeedUse = 0;

            StopWalkSound();

            if (EventMoveEnd != null)
            {
                EventMoveEnd();
            }
        }

        /// <summary>
        /// Predicts where a move along a direction would end after fDeltaTime, using the same
        /// distance formula as Update, without changing speed, position or the path; a zero
        /// direction returns the start.
        /// </summary>
        public Vector3 SimulateMove(Vector3 v3Start, Vector3 v3Dir, float fDeltaTime)
        {
            return v3Start + v3Dir.normalized * (m_fSpeed * fDeltaTime + 0.5f * m_fAcceleration * fDeltaTime * fDeltaTime);
        }
    }
}
